/*
 * Handles taps on the bag button. A pointer-down marks a drag, and a click that counts as a tap
 * either toggles the bag through the BagMoveAnim on this object or opens a real-name window,
 * depending on the player's ID-card verification value. Whether the bag is open is judged by
 * whether an active object tagged KnapsackPanel exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class BagMove : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
{
    //拖拽按钮
    public bool m_isDrag;
    //刷新大小
    protected RectTransform m_RTS;
    //拖拽初始时间
    protected float m_DragTime;
    //动画控件
    protected Animator m_Anim;
    private GetBagRequest GetBagItem;
    private GameObject BagPanel;
    public void OnPointerClick(PointerEventData eventData)
    {
        // The click ends any drag, and m_DragTime is zeroed at the end whichever branch ran; only
        // a value of at most 0.2 counts as a tap.
        m_isDrag = false;
        if (m_DragTime <= 0.2f)
        {
            RealNameType realNameType = new RealNameType();
            realNameType.Init();
            // Values 1 and 2 toggle the bag, 0 and 4 open real-name window 1, and any other value
            // opens window 2.
            if (PeopleData.GetInstance().m_Attribute.m_btIDCardVerify == 1 || PeopleData.GetInstance().m_Attribute.m_btIDCardVerify == 2)
            {
                BagPanel = GameObject.FindGameObjectWithTag("KnapsackPanel");
                if (BagPanel == null)
                {
                    gameObject.GetComponent<BagMoveAnim>().OpenBag();
                }
                else
                {
                    gameObject.GetComponent<BagMoveAnim>().CloseBag();
                }
            }
            else if (PeopleData.GetInstance().m_Attribute.m_btIDCardVerify == 0 || PeopleData.GetInstance().m_Attribute.m_btIDCardVerify == 4)
            {
                realNameType.m_OtherPan.OpenWinByID(4);
                realNameType.RealNamePanMan.OpenWin(1);
            }
            else
            {
                realNameType.m_OtherPan.OpenWinByID(4);//为实现关闭所有窗口
                realNameType.RealNamePanMan.OpenWin(2);
            }
        }
        m_DragTime = 0;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        m_isDrag = true;
    }
    // Use this for initialization
    void Start()
    {
        m_Anim = GetComponent<Animator>();
        m_DragTime = 0;
        m_isDrag = false;
        m_RTS = GetComponent<RectTransform>();
        GetBagItem = new GetBagRequest();
    }

}
