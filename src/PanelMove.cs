/*
 * Slides a strip of three pages horizontally with tweened arrow moves and updates its arrows and
 * lights every frame. m_curNum (0 to 2) picks the target x from m_Pos. RightMove and LeftMove step
 * it by one and tween there over 0.2 s, and do nothing at either end. Update hides the left arrow
 * on page 0 and the right arrow on page 2. It turns every m_LightObj on only when the draw state
 * of the visible page equals 2.
 */
using DG.Tweening;
using UnityEngine;

public class PanelMove : MonoBehaviour
{
    public RectTransform m_AllPanel;
    /// <summary>
    /// Page index to panel x position. For example, index 1 moves the strip to x 0, and index 2
    /// moves it to x -1080.
    /// </summary>
    int[] m_Pos = { 1080, 0, -1080 };
    public int m_curNum;
    public GameObject m_LeftObj;
    public GameObject m_RightObj;
    public StartDrawReward m_SDR;
    public GameObject[] m_LightObj;
    // Use this for initialization
    void Start()
    {
        m_curNum = 0;
    }
    void OnEnable()
    {
        // Snaps to x 1080 without a tween whenever the panel is enabled, so the position matches
        // m_curNum 0 before the first frame.
        m_AllPanel.localPosition = new Vector3(1080, m_AllPanel.localPosition.y, m_AllPanel.localPosition.z);
        m_curNum = 0;
    }
    public void RightMove()
    {
        if (m_curNum != 2)
        {
            m_curNum++;
            m_AllPanel.DOLocalMoveX(m_Pos[m_curNum], 0.2f);
        }
    }

    public void LeftMove()
    {
        if (m_curNum != 0)
        {
            m_curNum--;
            m_AllPanel.DOLocalMoveX(m_Pos[m_curNum], 0.2f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // m_curNum is used directly as the index into m_curDrawState, so page i shows the lights
        // for box i.
        if (m_curNum == 0)
        {
            m_LeftObj.SetActive(false);
            m_RightObj.SetActive(true);
            if (m_SDR.m_curDrawState[0] == 2)
            {
                for (int i = 0; i < m_LightObj.Length; i++)
                {
                    m_LightObj[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < m_LightObj.Length; i++)
                {
                    m_LightObj[i].SetActive(false);
                }
            }
        }
        else if (m_curNum == 2)
        {
            m_RightObj.SetActive(false);
            m_LeftObj.SetActive(true);
            if (m_SDR.m_curDrawState[2] == 2)
            {
                for (int i = 0; i < m_LightObj.Length; i++)
                {
                    m_LightObj[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < m_LightObj.Length; i++)
                {
                    m_LightObj[i].SetActive(false);
                }
            }
        }
        else
        {
            if (!m_LeftObj.activeSelf)
            {
                m_LeftObj.SetActive(true);
            }
            if (!m_RightObj.activeSelf)
            {
                m_RightObj.SetActive(true);
            }
            if (m_SDR.m_curDrawState[1] == 2)
            {
                for (int i = 0; i < m_LightObj.Length; i++)
                {
                    m_LightObj[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < m_LightObj.Length; i++)
                {
                    m_LightObj[i].SetActive(false);
                }
            }
        }
    }
}
