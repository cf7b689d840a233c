/*
 * Animates the bag open and closed with DOTween scale tweens and shows or hides the KnapsackPanel
 * alongside. m_inFlag stops a second animation from starting while one runs. m_curBagState flips
 * only when a tween chain finishes, so a BagClick made mid-animation sees the old state and its
 * call is ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BagMoveAnim : MonoBehaviour
{
    public bool m_inFlag;
    public bool m_curBagState;
    public Transform m_Bag;
    public KnapsackPanel m_KP;
    // Use this for initialization
    void Start()
    {
        m_inFlag = false;
        m_curBagState = false;
    }
    /// <summary>
    /// 打开背包
    /// </summary>
    public void OpenBag()
    {
        // The parent is activated even while an animation runs. The scale then starts from zero: X
        // grows over 0.2 s, then Y over 0.3 s.
        m_Bag.parent.gameObject.SetActive(true);
        if (!m_inFlag)
        {
            m_Bag.localScale = new Vector3(0f, 0f, 0f);
            m_KP.ShowPanel();
            m_inFlag = true;
            m_Bag.DOScaleX(1f, 0.2f).OnComplete(() => {
                m_Bag.DOScaleY(1f, 0.3f).OnComplete(() => {
                    m_inFlag = false;
                    m_curBagState = true;
                });
            });
        }
    }
    /// <summary>
    /// 背包栏点击
    /// </summary>
    public void BagClick()
    {
        if (m_curBagState)
        {
            CloseBag();
        }
        else
        {
            OpenBag();
        }
    }
    /// <summary>
    /// 关闭背包
    /// </summary>
    public void CloseBag()
    {
        if (!m_inFlag)
        {
            m_KP.HidePanel();
            m_inFlag = true;
            // This runs in the reverse order: Y shrinks to 0.01 over 0.3 s, then X to 0 over 0.2
            // s, and only then is the parent deactivated.
            m_Bag.DOScaleY(0.01f, 0.3f).OnComplete(() => {
                m_Bag.DOScaleX(0f, 0.2f).OnComplete(() => {
                    m_inFlag = false;
                    m_curBagState = false;
                    m_Bag.parent.gameObject.SetActive(false);
                });
            });
        }
    }
    //Update is called once per frame
    void Update()
    {
    }
}
