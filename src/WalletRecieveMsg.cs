/*
 * Handles wallet replies from the shared queue BattleSocketMsg.Ins.m_Msg_RWI. On each frame where
 * the queue is not empty, Update sets ButtonClick.m_Click and passes the head of the queue to
 * InitTransMsg. InitTransMsg reads reply details from BattleSocketMsg.Ins.m_BRTM. Depending on the
 * reply, it opens panels through WalletPanelManager, reloads the transaction log through
 * WalletMSG, clears inputs through WalletClear, or shows a tip. Every branch dequeues the head, so
 * one reply is handled per frame and the queue drains. Start caches the sibling components and the
 * tip anchor that InitTransMsg uses.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ATM信息管理类
/// </summary>
public class WalletRecieveMsg : MonoBehaviour
{
    //信息板预制体
    public GameObject Tip;

    //信息板生成点
    private Transform Pos;

    //界面管理器
    private WalletPanelManager m_WalletPanelManager;

    //重新读取账目
    private WalletMSG m_WalletMessage;

    //清除内容
    private WalletClear m_MessageClear;

    // One-shot flags WalletWindowsSet reads and clears. FirstOpen and FirstPassSet are set by their reply
    // branches; TransOK and TransConfirm stay unset: the transfer page answers those replies itself (OpenPass,
    // OpenSuc, whose panel closes on its own), and WalletWindowsSet would reopen both later and leave Escape off.
    public static bool FirstOpen;
    public static bool FirstPassSet;
    public static bool TransOK;
    public static bool TransConfirm;
    private void Start()
    {
        // WalletPanelManager, WalletMSG and WalletClear are all fetched from this same GameObject.
        m_WalletPanelManager = this.gameObject.GetComponent<WalletPanelManager>();
        m_WalletMessage = this.gameObject.GetComponent<WalletMSG>();
        m_MessageClear = this.gameObject.GetComponent<WalletClear>();
        // Tips are parented under the object tagged "WalletTips".
        Pos = GameObject.FindGameObjectWithTag("WalletTips").transform;
    }

    //执行ATM信息
    public void InitTransMsg(RecieveWalletInfo RWI)
    {
        // A tip is created for every reply and starts at zero scale, so it stays invisible. Only
        // the branches that set its text scale it to 1.
        GameObject notice = Instantiate(Tip, Pos);

        notice.GetComponent<Transform>().localScale = new Vector3(0, 0, 0);
       
        //没开通钱包
        if (RWI == RecieveWalletInfo._Transaction_Result_Not_Open_)
        {
            // The safe tip is opened and FirstOpen is raised for the flag reader described above.
            m_WalletPanelManager.OpenSafeTip();
            FirstOpen = true;
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //表示首次请求 注册钱包
        else if (RWI == RecieveWalletInfo._Transaction_Result_Open_)
        {
            
            // The address from m_BRTM is stored in the shared static before the log request, so
            // the QR display can use it.
            WalletQR.QR_WalletLocation = BattleSocketMsg.Ins.m_BRTM.str_Adress;
            m_WalletMessage.TransActionLog();
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易日志发放结束
        else if(RWI == RecieveWalletInfo._Transaction_Result_Log_)
        {
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //由于交易提醒发生后 需要修改交易状态
        else if(RWI == RecieveWalletInfo._Transaction_Result_Update_Trade_Status_)
        {
            m_WalletMessage.TransActionLog();
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //首次请求，密码强度不够
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_The_Same_Password_)
        {
            // Each tip branch follows the same pattern: localized text, full scale, moved to last
            // sibling so it draws on top, then a fixed position.
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[35];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            // The vertical offset differs by case: -250 here, -296 after setting the password, and
            // -485 for transfer errors.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //没有足够的金钱，第一输入密码和第二次输入密码不一致
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Not_Enough_Gold_)
        {
            m_WalletPanelManager.NoMoney.SetActive(true);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //请求成功第一次设置密码
        else if (RWI == RecieveWalletInfo._Transaction_Result_SetPassword_Success_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[500];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
            WalletQR.QR_WalletLocation = BattleSocketMsg.Ins.m_BRTM.str_Adress;
            // After the first password is set, the ticket panel is closed, FirstPassSet is raised,
            // and the password and phone-code inputs are cleared.
            m_WalletPanelManager.CloseTicketsPan();
            FirstPassSet = true;
            m_MessageClear.ClearPassInput();
            m_MessageClear.ClearPhoneCode();
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();

        }
        //请求查询交易密码是否成功
        else if(RWI == RecieveWalletInfo._Transaction_Result_Query_Trade_Success_)
        {
            m_WalletPanelManager.OpenPass();
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易信息已经处理
        else if(RWI == RecieveWalletInfo._Transaction_Result_Target_Transaction_Already_Handle_)
        {
            m_WalletPanelManager.QuaryMyTransPan.SetActive(true);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 错误的交易地址/
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Target_Address_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[501];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 没有该笔交易
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_No_Transaction_Item_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[502];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 交易不足2条
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Max_Transaction_Item_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[503];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 交易数额不低于0.0001ACET
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Not_More_Than_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[76];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 你的余额不足
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Source_Not_Enough_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[77];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //就该地址的用户不存在或未开通钱包
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Target_Not_Exist_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[78];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //最多可交易三条交易
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Max_Transaction_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[79];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //大于单次交易额 提示已为你交换最大交易额
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_MoreThan_MaxTransaction_)
        {
            string str_Gold;
            // The fraction is padded to 7 digits and its first 4 are kept. With dwACET 12 and
            // dwACETPoint 5000, "0005000" gives "12.0005". With dwACETPoint 1234567 it gives
            // "12.1234". A value of 0 gives "12.0000".
            if (BattleSocketMsg.Ins.m_BRTM.dwACETPoint == 0)
            {
                str_Gold = BattleSocketMsg.Ins.m_BRTM.dwACET + ".0000";
            }
            else
            {
                string str = BattleSocketMsg.Ins.m_BRTM.dwACETPoint.ToString("0000000");
                str = str.Substring(0, 4);
                str_Gold = BattleSocketMsg.Ins.m_BRTM.dwACET + "." + str;
            }

            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[80] + str_Gold + "ACET";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 交易不能为自己
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_TargetIsSelf)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[81];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 没有实名验证
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_No_IdCard_Verify_)
        {
            notice.GetComponent<Text>().text = "没有实名验证";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();

        }
        //交易关闭
        else if(RWI == RecieveWalletInfo._Transaction_Result_Error_TradeClosed)
        {
            notice.GetComponent<Text>().text = "交易服务未开放";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易提醒
        else if (RWI == RecieveWalletInfo._Transaction_Result_Trade_Success_)
        {
            // The success panel opens only when the logged sender matches this wallet's address.
            // In every case the log is reloaded and the inputs are cleared.
            if(WalletLogs.SucLogItem.m_strSender == WalletQR.QR_WalletLocation)
            {
                m_WalletPanelManager.OpenSuc();
            }
            m_WalletMessage.TransActionLog();
            
            m_MessageClear.ClearPassInput();
            m_MessageClear.ClearTransDetiles();
            m_MessageClear.ClearPhoneCode();
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 交易密码输入错误
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Pass_Incorrect_)
        {
            // Up to 2 wrong inputs shows LangList[2]. From 3 on, the count is placed between
            // LangList[82] and LangList[83], for example 3.
            if (BattleSocketMsg.Ins.m_BRTM.m_btWrongInputTime <= 2)
            {
                notice.GetComponent<Text>().text = ParXmlLanguage.LangList[2];
                notice.transform.localScale = new Vector3(1, 1, 1);
                notice.GetComponent<RectTransform>().SetAsLastSibling();
                notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            }
            else
            {
                notice.GetComponent<Text>().text = ParXmlLanguage.LangList[82] + BattleSocketMsg.Ins.m_BRTM.m_btWrongInputTime + ParXmlLanguage.LangList[83];
                notice.transform.localScale = new Vector3(1, 1, 1);
                notice.GetComponent<RectTransform>().SetAsLastSibling();
                notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            }
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //交易失败 密码输入达到上限
        else if (RWI == RecieveWalletInfo._Transaction_Result_Error_Max_Passwd_Input_)
        {
            notice.GetComponent<Text>().text = ParXmlLanguage.LangList[84];
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling();
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        //查询交易密码成功
        else if (RWI == RecieveWalletInfo._Transaction_Result_Query_Pwd_Success_)
        {
            // bHasTradePwd decides whether to open the change-password panel or other window 1.
            if (BattleSocketMsg.Ins.m_BRTM.bHasTradePwd)
            {
                GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GoPanelByInt((int)MainPanelName.CHANGE_TRANS_PASSWORD);
            }
            else
            {
                GameObject.FindGameObjectWithTag("OtherPanel").GetComponent<OtherPanelManage>().OpenWinByID(1);
            }
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        else
        {
            // Unknown replies are dequeued without feedback, so the queue cannot stall on them.
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        //如果有ATM相关信息 执行ATM相关消息
        if (BattleSocketMsg.Ins.m_Msg_RWI.Count != 0)
        {
            // This is set on every frame that has a reply, before the reply is handled.
            ButtonClick.m_Click = true;
            InitTransMsg(BattleSocketMsg.Ins.m_Msg_RWI.Peek());
        }

    }
}
