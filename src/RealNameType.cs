/*
 * Shows and acts on the player's identity-verification state, read from
 * PeopleData.m_Attribute.m_btIDCardVerify. Update compares that value with the cached
 * i_RealNameType and, only when it changes, swaps sprites and enables or disables this object's
 * button and the m_Pass button. GetResultType routes a click, given as a Type value, to a main
 * panel through PanelManage or to a child window of the RealNamePanelManager under the OtherPanel
 * object. Which route it takes depends on both the state and the button. The manager references
 * are looked up in OnEnable and again in Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class RealNameType : MonoBehaviour{

    /// <summary>
    /// Passed as ints to GetResultType; declaration order sets the numbers (Null is 0, Bag is 6),
    /// so reordering changes the values callers must pass.
    /// </summary>
    public enum Type
    {
        Null,
        RealName,       //实名认证
        TankAsst,       //坦克助手
        Wallet,         //钱包
        PassWord,       //密码设置
        AuctionPanel,   //拍卖行
        Bag,            //背包
    }

    public OtherPanelManage m_OtherPan;

    public PanelManage m_PanMan;

    public RealNamePanelManager RealNamePanMan;

    public RealNameType m_RealName;

    /// <summary>
    /// Second button whose sprite and clickability follow the verification state.
    /// </summary>
    public GameObject m_Pass;

    public int i_RealNameType;

    private void Awake()
    {
        // Starts at -1 so the first Update, for any state other than -1, applies the visuals.
        i_RealNameType = -1;
    }

    void Update()
    {
        // Runs only on a change, so sprites load once per state change rather than every frame.
        if (i_RealNameType != PeopleData.GetInstance().m_Attribute.m_btIDCardVerify)
        {
            i_RealNameType=PeopleData.GetInstance().m_Attribute.m_btIDCardVerify;
            // States 1 and 2 share one look: this button gets the verified sprite, hides its first
            // child and stops taking clicks, while m_Pass becomes clickable. Every other state
            // reverses this.
            if (i_RealNameType==1 || i_RealNameType == 2)
            {
                if (gameObject.GetComponent<RealNameType>() != null)
                {
                    // This sprite comes from the AssetLoad.ABFile bundle while the others come
                    // from Resources, so the bundle must be loaded before the state becomes 1 or
                    // 2.
                    gameObject.GetComponent<Image>().sprite = AssetLoad.ABFile.LoadAsset<Sprite>("已认证");
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    gameObject.GetComponent<Button>().enabled = false;
                }

                m_Pass.GetComponent<Image>().sprite = Resources.Load("通用小按钮", typeof(Sprite)) as Sprite;
                m_Pass.GetComponent<Button>().enabled = true;
            }
            else
            {
                if (gameObject.GetComponent<RealNameType>() != null)
                {
                    gameObject.GetComponent<Image>().sprite = Resources.Load("矩形2副本拷贝2", typeof(Sprite)) as Sprite;
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    gameObject.GetComponent<Button>().enabled = true;
                }

                m_Pass.GetComponent<Image>().sprite = Resources.Load("按钮灰色", typeof(Sprite)) as Sprite;
                m_Pass.GetComponent<Button>().enabled = false;
            }

            
        }
    }


    //进入加载
    private void OnEnable()
    {
        m_OtherPan = GameObject.FindGameObjectWithTag("OtherPanel").GetComponent<OtherPanelManage>();
        m_PanMan = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();

        // Expects the RealNamePanelManager on child index 4 of the OtherPanel object;
        // GetResultType passes the same 4 to OpenWinByID.
        RealNamePanMan = GameObject.FindGameObjectWithTag("OtherPanel").transform.GetChild(4).GetComponent<RealNamePanelManager>();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Same lookups as OnEnable, for callers that need the references before this object is
        // enabled.
        m_OtherPan = GameObject.FindGameObjectWithTag("OtherPanel").GetComponent<OtherPanelManage>();
        m_PanMan = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();

        RealNamePanMan = GameObject.FindGameObjectWithTag("OtherPanel").transform.GetChild(4).GetComponent<RealNamePanelManager>();
    }

    /// <summary>
    /// 通过按钮id获取
    /// </summary>
    public void GetResultType(int Index)
    {

        // Outer switch on the verification state, inner switch on the button; a state outside 0 to
        // 4 does nothing. For example, state 0 with Index 1 opens the real-name main panel, while
        // state 0 with Index 3 opens window 4 at child 1.
        switch (PeopleData.GetInstance().m_Attribute.m_btIDCardVerify)
        {
            case 0:
                switch (Index)
                {
                    // In state 0 only the RealName button opens a main panel; the five other named
                    // buttons all show child 1, and Index 0 does nothing.
                    case (int)Type.RealName:
                        m_PanMan.GoPanelByInt((int)MainPanelName.RealName);
                        break;
                    case (int)Type.TankAsst:
                        m_OtherPan.OpenWinByID(4);
                        RealNamePanMan.OpenWin(1);
                        break;
                    case (int)Type.Wallet:
                        m_OtherPan.OpenWinByID(4);
                        RealNamePanMan.OpenWin(1);
                        break;
                    case (int)Type.PassWord:
                        m_OtherPan.OpenWinByID(4);
                        RealNamePanMan.OpenWin(1);
                        break;
                    case (int)Type.AuctionPanel:
                        m_OtherPan.OpenWinByID(4);
                        RealNamePanMan.OpenWin(1);
                        break;
                    case (int)Type.Bag:
                        m_OtherPan.OpenWinByID(4);
                        RealNamePanMan.OpenWin(1);
                        break;
                }
                break;
            // States 1 and 2 behave the same: RealName shows child 0, three buttons open main
            // panels, and PassWord and Bag do nothing.
            case 1:
                switch (Index)
                {
                    case (int)Type.RealName:
                        m_OtherPan.OpenWinByID(4);
                        RealNamePanMan.OpenWin(0);
                        break;
                    case (int)Type.TankAsst:
                        m_PanMan.GoPanelByInt((int)MainPanelName.TANK_ASSET);
                        break;
                    case (int)Type.Wallet:
                        m_PanMan.GoPanelByInt((int)MainPanelName.BIT_IN);
                        break;
                    case (int)Type.PassWord:   //空
                        break;
                    case (int)Type.AuctionPanel:
                        m_PanMan.GoPanelByInt((int)MainPanelName.Auction);
                        break;
                    case (int)Type.Bag:   //空
                        break;
                    default:
                        break;
                }
                break;
            case 2:
                switch (Index)
                {
                    case (int)Type.RealName:
                        m_OtherPan.OpenWinByID(4);
                        RealNamePanMan.OpenWin(0);
                        break;
                    case (int)Type.TankAsst:
                        m_PanMan.GoPanelByInt((int)MainPanelName.TANK_ASSET);
                        break;
                    case (int)Type.Wallet:
                        m_PanMan.GoPanelByInt((int)MainPanelName.BIT_IN);
                        break;
                    case (int)Type.PassWord:   //空
                        break;
                    case (int)Type.AuctionPanel:
                        m_PanMan.GoPanelByInt((int)MainPanelName.Auction);
                        break;
                    case (int)Type.Bag:   //空
                        break;
                    default:
                        break;
                }
                break;
            // State 3 ignores Index and always shows child 2; HttpMsgBack sets this state after a
            // successful reply.
            case 3:
                m_OtherPan.OpenWinByID(4);
                RealNamePanMan.OpenWin(2);
                break;
            // State 4: the RealName button shows child 3, and every other Index, including 0,
            // shows child 1.
            case 4:
                if (Index == (int)Type.RealName)
                {
                    m_OtherPan.OpenWinByID(4);
                    RealNamePanMan.OpenWin(3);
                }
                else
                {
                    m_OtherPan.OpenWinByID(4);
                    RealNamePanMan.OpenWin(1);
                }
                break;
            default:
                break;
        }
    }
}
