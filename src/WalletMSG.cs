/*
 * Builds wallet requests as BattleTransMsg objects, sends them over the BattleSocket on the WALLET
 * channel, and shows validation tips for the wallet password and trade screens. Each request
 * method puts a fresh message in the shared m_BRTM field. It sets m_btHandleType to a
 * WalletMSGInfo value, fills only the fields that request needs and sends it. The validating
 * methods ask the TransPassJudge on the same GameObject for an ErrorType. On failure they spawn a
 * Tips copy under the WalletTips transform; on success they call WalletPanelManager or send the
 * request. A trade runs as Trade, which checks the password and shows the confirm panel, then
 * TradeMsg, which sends it.
 */
using System;
using UnityEngine;
using System.Text;
using UnityEngine.UI;
public class WalletMSG : MonoBehaviour
{
    /// <summary>
    /// Each send method replaces this with a new message instead of clearing the old one, so no
    /// field carries over between requests.
    /// </summary>
    protected BattleTransMsg m_BRTM;
    protected BattleSocket m_BattleSocket = null;
    public GameObject Tips;
    Transform Pos;
    private TransPassJudge m_Message;
    private WalletPanelManager m_Manager;
    //交易ID
    public static string m_dwTargerID;
    private void OnEnable()
    {
        // Both components are looked up on this same GameObject, so TransPassJudge and
        // WalletPanelManager must sit beside this script.
        m_Message = this.gameObject.GetComponent<TransPassJudge>();
        m_Manager = this.gameObject.GetComponent<WalletPanelManager>();
        // Every tip spawned below is parented to this transform.
        Pos = GameObject.FindGameObjectWithTag("WalletTips").transform;

        // The socket must be fetched before TransActionOpen, which sends through it, so every
        // enable sends an Open query.
        m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
        TransActionOpen();
    }
    //显示是否有钱包
    public void TransActionOpen()
    {
        m_BRTM = new BattleTransMsg();
        m_BRTM.m_btHandleType = (byte)WalletMSGInfo._Transaction_Type_Open_;
        m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
    }
    //请求钱包记录
    public void TransActionLog()
    {
        m_BRTM = new BattleTransMsg();
        m_BRTM.m_btHandleType = (byte)WalletMSGInfo._Transaction_Type_Log_;
        m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
    }

    //创建密码判断
    public void CreatTransPass()
    {
        switch (m_Message.GetErrorType_1())
        {
            // Error produces no tip and no request.
            case TransPassJudge.ErrorType.Error:
                break;
            case TransPassJudge.ErrorType.Null:
                // Each failure tip follows the same steps: copy Tips under Pos, set its Text from
                // a LangList entry and place it at local (0, -485, 0).
                GameObject NullTip = Instantiate(Tips, Pos);
                Text N_TipText = NullTip.GetComponent<Text>();
                N_TipText.text = ParXmlLanguage.LangList[65];
                NullTip.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                break;
            case TransPassJudge.ErrorType.NotSame:
                GameObject NotSameTip = Instantiate(Tips, Pos);
                Text NotS_TipText = NotSameTip.GetComponent<Text>();
                NotS_TipText.text = ParXmlLanguage.LangList[66];
                NotSameTip.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                break;
            case TransPassJudge.ErrorType.CodeError:
                GameObject CodeTip = Instantiate(Tips, Pos);
                Text CodeTipText = CodeTip.GetComponent<Text>();
                CodeTipText.text = ParXmlLanguage.LangList[67];
                CodeTip.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                break;
            case TransPassJudge.ErrorType.Suc:
                // Passing validation sends nothing yet; it only moves the UI from the password
                // window to the open-wallet window.
                m_Manager.OpenWallet();
                break;
            default:
                break;
        }
    }
    //创建钱包
    public void SendCreatMsg()
    {
        m_BRTM = new BattleTransMsg();
        m_BRTM.m_btHandleType = (byte)WalletMSGInfo._Transaction_Type_SetPassword_;
        // The password field carries the Md5Sum result of the confirmed password, not the typed
        // text.
        m_BRTM.m_strPassword = (LoginAndCreate.Md5Sum(m_Message.Confirm_TransPass));
        // An empty or null result sends a length of zero.
        if (m_BRTM.m_strPassword == string.Empty || m_BRTM.m_strPassword == null)
        {
            m_BRTM.m_lenPassword = 0;
        }
        else
        {
            // The length is counted in bytes under Encoding.Default, not in characters.
            byte[] passbyte = System.Text.Encoding.Default.GetBytes(m_BRTM.m_strPassword);
            m_BRTM.m_lenPassword = (ushort)passbyte.Length;
        }
        m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
        // Clears the shared ButtonClick.m_Click flag once the request is sent.
        ButtonClick.m_Click = false;
    }
    //交易二级密码
    public void TradeConfirm()
    {
        switch (m_Message.GetErrorType_3())
        {
            case TransPassJudge.ErrorType.Null:
                GameObject NullTip = Instantiate(Tips, Pos);
                Text N_TipText = NullTip.GetComponent<Text>();
                N_TipText.text = ParXmlLanguage.LangList[504];
                NullTip.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                break;
            case TransPassJudge.ErrorType.CodeError:
                GameObject CodeTip = Instantiate(Tips, Pos);
                Text CodeTipText = CodeTip.GetComponent<Text>();
                CodeTipText.text = ParXmlLanguage.LangList[469];
                CodeTip.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                break;
            case TransPassJudge.ErrorType.Suc:
                m_BRTM = new BattleTransMsg();
                m_BRTM.m_btHandleType = (byte)WalletMSGInfo._Transaction_Type_Query_Trade_;
                //判断地址长度
                m_BRTM.m_lenTarget = (ushort)TransPassJudge.TransLoaction.Length;
                // The target is the static TransPassJudge.TransLoaction, which WalletQR writes
                // from scan results, and its length is the string's character count.
                m_BRTM.m_strTarget = TransPassJudge.TransLoaction;
                // The card ID is read as hexadecimal text, so "1A" becomes 26, and ToInt32 throws
                // on text that is not hex.
                m_BRTM.m_dwTransactionItemID = (uint)Convert.ToInt32(WalletGetCardValue.m_CardID.ToString(), 16);
                char dot = '.'; //点号
                // For example "12.5" gives ACET 12 and point 5 × 1000 = 5000, while "12." and "12"
                // both give 12 and 0.
                string[] Num = m_Message.TransAmount.Split(dot); 
                        if (Num.Length == 2)
                        {
                            m_BRTM.m_dwACET = uint.Parse(Num[0]);
                            if (Num[1] == string.Empty)
                            {
                                 m_BRTM.m_dwACETPoint = 0;
                            }
                            else
                            {
                                 m_BRTM.m_dwACETPoint = uint.Parse(Num[1]) * 1000;
                            }
                        }
                        else  if (Num.Length == 1)
                        {
                            m_BRTM.m_dwACET = uint.Parse(Num[0]);
                            m_BRTM.m_dwACETPoint = 0;
                        }
                        else
                        {
                            // More than one dot, such as "1.2.3", sends a zero amount.
                            m_BRTM.m_dwACET =0;
                            m_BRTM.m_dwACETPoint = 0;
                        }
                // The socket is fetched again here, while the other senders use the one stored in
                // OnEnable.
                m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
                m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
                ButtonClick.m_Click = false;
                break;
            default:
                break;
        }
    }
    //交易
    public void Trade()
    {
        switch (m_Message.GetErrorType_2())
        {
            // Error and NotSame leave the UI unchanged.
            case TransPassJudge.ErrorType.Error:
                break;
            case TransPassJudge.ErrorType.Null:
                GameObject N_PassTip = Instantiate(Tips, Pos);
                Text NTipText = N_PassTip.GetComponent<Text>();
                NTipText.text = ParXmlLanguage.LangList[70];
                N_PassTip.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                break;
            case TransPassJudge.ErrorType.NotSame:
                break;
            case TransPassJudge.ErrorType.CodeError:
                GameObject TipObj = Instantiate(Tips, Pos);
                Text TipText = TipObj.GetComponent<Text>();
                TipText.text = ParXmlLanguage.LangList[67];
                TipObj.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                break;
            case TransPassJudge.ErrorType.Suc:
                // Success only swaps panels; TradeMsg later sends the trade and hides
                // QuartMyTransPanAgain again.
                m_Manager.TradePass.SetActive(false);
                m_Manager.QuartMyTransPanAgain.SetActive(true);
                break;
            default:
                break;
        }

    }
    public void TradeMsg()
    {
        m_BRTM = new BattleTransMsg();
        m_BRTM.m_btHandleType = (byte)WalletMSGInfo._Transaction_Type_Trade_;
        m_BRTM.m_lenTarget = (ushort)TransPassJudge.TransLoaction.Length;
        m_BRTM.m_strTarget = (TransPassJudge.TransLoaction);
        //银票ID
        m_BRTM.m_dwTransactionItemID =(uint)Convert.ToInt32(WalletGetCardValue.m_CardID.ToString(), 16);
        //交易ID
        m_BRTM.m_dwTargerID =(uint.Parse(m_dwTargerID));
        char dot = '.'; //点号
        // Same split as in TradeConfirm, but with no branch for more than one dot, so such input
        // leaves the amount fields as the new message has them.
        string[] Num = m_Message.TransAmount.Split(dot);
        if (Num.Length == 2)
        {
            m_BRTM.m_dwACET = uint.Parse(Num[0]);
            if (Num[1] == string.Empty)
            {
                m_BRTM.m_dwACETPoint = 0;
            }
            else
            {
                m_BRTM.m_dwACETPoint = uint.Parse(Num[1])*1000;
            }
        }
        else if (Num.Length == 1)
        {
            m_BRTM.m_dwACET = uint.Parse(Num[0]);
            m_BRTM.m_dwACETPoint = 0;
        }
        //二级密码
        m_BRTM.m_strPassword=(LoginAndCreate.Md5Sum(m_Message.TransPass));
        if (m_BRTM.m_strPassword==string.Empty ||m_BRTM.m_strPassword==null)
        {
            m_BRTM.m_lenPassword = 0;
        }
        else
        {
            byte[] passbyte = System.Text.Encoding.Default.GetBytes(m_BRTM.m_strPassword);
            m_BRTM.m_lenPassword = (ushort)passbyte.Length;
        }
       // 发送消息
        m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
        m_Manager.QuartMyTransPanAgain.SetActive(false);
    }
    //忘记密码发送验证码
    public void ForgetPassWordJudge()
    {
        m_BRTM = new BattleTransMsg();
        m_BRTM.m_btHandleType = (byte)WalletMSGInfo._Transaction_Type_QueryHasPassword_;
        // Only this sender checks the socket, so the request is skipped silently when none was
        // found.
        if (m_BattleSocket != null)
        {
            m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
        }
    }
    public void SendPhoneCode()
    {
        GameObject NullTip = Instantiate(Tips, Pos);
        Text N_TipText = NullTip.GetComponent<Text>();
        // Joins two LangList entries around the account from its eighth character on; an account
        // shorter than seven characters makes Substring throw.
        N_TipText.text = ParXmlLanguage.LangList[72]+(PeopleData.GetInstance().m_curAcc.m_Account).Substring(7)+ParXmlLanguage.LangList[73];
        NullTip.transform.localPosition = Vector3.zero;
        // SetAsLastSibling puts the tip last under Pos so it draws over earlier tips, and it then
        // gets the same (0, -485, 0) position as the others.
        NullTip.GetComponent<RectTransform>().SetAsLastSibling();
       
        NullTip.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
    }
}
