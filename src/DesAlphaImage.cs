/*
 * Each time the object is enabled, DOTween fades the image and/or text to transparent white over
 * m_MaxTime seconds. Once that time has passed, Update destroys or deactivates the object
 * according to m_bDes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DesAlphaImage : MonoBehaviour
{
    public float m_MaxTime;
    public bool m_bDes;
    float m_curTime;

    public Image m_Im;
    public Text m_Txt;
    void Start ()
    {
    }

    private void OnEnable()
    {
        m_curTime = 0.0f;
        if(m_Im != null)
        {
            m_Im.DOColor(new Color(1, 1, 1, 0), m_MaxTime);
        }
        if (m_Txt != null)
        {
            m_Txt.DOColor(new Color(1, 1, 1, 0), m_MaxTime);
        }
    }
    /// <summary>
    /// Deactivation also comes through here, so the object ends up destroyed in both branches of
    /// Update.
    /// </summary>
    void OnDisable()
    {
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update ()
    {
        m_curTime += Time.deltaTime;
        if (m_curTime > m_MaxTime)
        {
            if (m_bDes)
            {
                Destroy(this.gameObject);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

    }
}
