/*
 * Runs the rename panel. Each frame it writes the rename fee labels and handles any reply that
 * BattleSocketMsg has stored in m_Msg_IC. A reply spawns a tip under the WalletTips-tagged object.
 * Depending on its type, it shows a message, opens the payment child at index 1, opens the top-up
 * prompt at index 2, or completes the rename. The button methods open and close those children and
 * can jump to the PREPAID_COUPONS panel.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 改名字界面
/// </summary>
public class ID_Change : MonoBehaviour {

    /// <summary>
    /// Declaration order fixes the values 0 to 8 noted beside the members; Null_Msg marks that no
    /// reply is waiting.
    /// </summary>
    public enum ChangeIDMsg//消息
    {
        Repeated_Role_Need,//需要 0
        Repeated_Role_Success,//成功 1
        Repeated_Role_Exist,//已经存在 2
        Repeated_Role_NoRight,//无权改名 3
        Repeated_Role_Now,//正在改名 4
        Repeated_Role_Invalidate, //失效 5
        Repeated_Role_Failed, //未知原因 6
        Repeated_Role_NoMoney,//点券不足7
        Repeated_Role_Name_OK,//可以改名8
        Null_Msg,
    }

    public enum SendMsg
    {
        _HandleType_Confirm_Name_, //请求是否可以改名
        _HandleType_Pay_For_ReName_,//修改角色名字
    }

    public GameObject Tip;

    Transform Pos;

    public Text CHANG_Fee;
    public Text PAY_Fee;
    public Text FeeTip;

    /// <summary>
    /// Looked up on every enable, so an object tagged WalletTips must exist whenever the panel
    /// opens.
    /// </summary>
    private void OnEnable()
    {
        Pos = GameObject.FindGameObjectWithTag("WalletTips").transform;    
    }


    private void Update()
    {
        // A nonzero rename count shows the renameFee cost; otherwise both labels show 0, and
        // FeeTip is left as it was.
        if (BattleSocketMsg.Ins.m_BRL.m_RenameCount != 0)
        {
            CHANG_Fee.text = "<color=#F5A700>" + ParXmlLanguage.LangList[140] + "</color><color=#F5A700>" + StateValueParse.GetCostByName("renameFee").cost + "</color><color=#F5A700>"+ ParXmlLanguage.LangList[142] + "</color>";
            PAY_Fee.text = "<color=#F5A700>" + ParXmlLanguage.LangList[140] + "：</color><color=#F5A700>" + StateValueParse.GetCostByName("renameFee").cost + "</color><color=#F5A700>" + ParXmlLanguage.LangList[142] + "</color>";
            FeeTip.text = "";
        }
        else
        {
            CHANG_Fee.text= "<color=#F5A700>"+ ParXmlLanguage.LangList[140] + "0" + ParXmlLanguage.LangList[142] + "</color>";
            PAY_Fee.text = "<color=#F5A700>"+ ParXmlLanguage.LangList[140] + "0" + ParXmlLanguage.LangList[142] + "</color>";
        }

        // The reset must follow the call, because the handler reads m_Msg_IC again rather than its
        // parameter. Clearing it afterwards means each reply is handled once.
        if (BattleSocketMsg.Ins.m_Msg_IC != ChangeIDMsg.Null_Msg)
        {
            ReceiveIDChangeMSG(BattleSocketMsg.Ins.m_Msg_IC);
            BattleSocketMsg.Ins.m_Msg_IC = ChangeIDMsg.Null_Msg;
        }
    }

    void ReceiveIDChangeMSG(ChangeIDMsg MSG)
    {
        GameObject Obj;
        //Instant 通知 坐标
        Obj = Object.Instantiate(Tip, Pos);
        // The tip starts at zero scale, so it stays invisible for replies that never rescale it,
        // such as Name_OK and Failed.
        Obj.GetComponent<Transform>().localScale = new Vector3(0, 0, 0);
        if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_Need)
        { 
           Obj.GetComponent<Text>().text = "";
           // Each visible tip is scaled to 1, moved in front of its siblings and placed at (0,
           // -296).
           Obj.transform.localScale = new Vector3(1, 1, 1);
           Obj.GetComponent<RectTransform>().SetAsLastSibling();
           Obj.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);   
        }
        else if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_Name_OK)
        {
            OPEN_Pay();
        }
        else if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_Success)
        {
            Obj.GetComponent<Text>().text = ParXmlLanguage.LangList[51];
            Obj.transform.localScale = new Vector3(1, 1, 1);
            Obj.GetComponent<RectTransform>().SetAsLastSibling();
            Obj.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);

            // On success, the stored role name takes the server's name, and the panel closes. The
            // rename count rises, so the fee labels show the renameFee cost when the panel runs
            // again.
            PeopleData.GetInstance().m_Attribute.m_strRoleName = BattleSocketMsg.Ins.m_BRCIM.m_strRoleName;
            SuccessIDChange();

            BattleSocketMsg.Ins.m_BRL.m_RenameCount++;
        }
        else if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_Exist)
        {
            Obj.GetComponent<Text>().text = ParXmlLanguage.LangList[52];
            Obj.transform.localScale = new Vector3(1, 1, 1);
            Obj.GetComponent<RectTransform>().SetAsLastSibling();
            Obj.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);

            Debug.Log("已经存在");
        }
        else if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_NoRight)
        {
            Obj.GetComponent<Text>().text = ParXmlLanguage.LangList[53];
            Obj.transform.localScale = new Vector3(1, 1, 1);
            Obj.GetComponent<RectTransform>().SetAsLastSibling();
            Obj.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);

            Debug.Log("无权改名");
        }
        else if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_Now)
        {
            Obj.GetComponent<Text>().text = ParXmlLanguage.LangList[54];
            Obj.transform.localScale = new Vector3(1, 1, 1);
            Obj.GetComponent<RectTransform>().SetAsLastSibling();
            Obj.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);

            Debug.Log("正在更名，请稍后");
        }
        else if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_Invalidate)
        {
            Obj.GetComponent<Text>().text = ParXmlLanguage.LangList[55];
            Obj.transform.localScale = new Vector3(1, 1, 1);
            Obj.GetComponent<RectTransform>().SetAsLastSibling();
            Obj.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
        }
        else if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_Failed)
        {
            Debug.Log("未知原因");
        }
        else if (BattleSocketMsg.Ins.m_Msg_IC == ChangeIDMsg.Repeated_Role_NoMoney)
        {
            Obj.GetComponent<Text>().text = ParXmlLanguage.LangList[56];
            Obj.transform.localScale = new Vector3(1, 1, 1);
            Obj.GetComponent<RectTransform>().SetAsLastSibling();
            Obj.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);

            Debug.Log("点券不足");
            // Besides the tip, Repeated_Role_NoMoney also opens the top-up prompt at child 2.
            GoPay();
        }
    }

    /// <summary>
    /// 成功 修改ID界面关闭
    /// </summary>
    public void Close_IDChangePanel()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Child 1 is the payment confirmation; the Repeated_Role_Name_OK reply opens it.
    /// </summary>
    public void OPEN_Pay()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void CLOSE_Pay()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the payment child along with the panel, so it starts closed when the panel next opens.
    /// </summary>
    public void SuccessIDChange()
    {
        transform.GetChild(1).gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    private void GoPay() 
    {
        transform.GetChild(2).gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes both children and the panel before PanelManage switches to the PREPAID_COUPONS panel.
    /// </summary>
    public void GoPayPanel()
    {
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
        gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GoPanelByInt((int)MainPanelName.PREPAID_COUPONS);
    }

    public void CancelPayPanel()
    {
        transform.GetChild(2).gameObject.SetActive(false);
    }
}
