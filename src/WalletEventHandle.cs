/*
 * Turns wallet replies into UI changes. Each frame, Update takes at most one queued value from
 * BattleSocketMsg and passes it to InitTransMsg, which reads the details from the shared m_BRTM
 * record on the same singleton. Depending on the reply, it flags a first-time wallet opening,
 * fills the transaction-log rows, stores the trade target, sets static state flags, or shows a
 * notice cloned from the Tip prefab under Pos. Start clears the flags, so they reflect only
 * replies handled since this component started.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class WalletEventHandle : MonoBehaviour {

    /// <summary>
    /// Static flags set by replies: FirstPassSet after a password is set, TransOK after a trade
    /// query succeeds, and TransConfirm after a trade succeeds to another role. In this class
    /// TransPassCreatOK is only reset, in Start.
    /// </summary>
    public static bool FirstPassSet;
    public static bool TransPassCreatOK;
    public static bool TransOK;
    public static bool TransConfirm;

    /// <summary>
    /// True when the server reports the wallet has not been opened yet; set together with showing
    /// SafeTipPan.
    /// </summary>
    public static bool FirstOpen = false;
    /// <summary>
    /// Prefab of the notice text, cloned under Pos for every handled reply.
    /// </summary>
    public GameObject Tip;
    public Transform Pos;

    /// <summary>
    /// Parent of the log rows: row i is child i, and its six text fields are the children of that
    /// row's child 1.
    /// </summary>
    public Transform TransLogTransform;

    /// <summary>
    /// Panel shown when the wallet is opened for the first time.
    /// </summary>
    public GameObject SafeTipPan;


    /// <summary>
    /// ID and Name keep the target of the last successful trade query; UpdateTrade displays Name.
    /// </summary>
    public static uint ID;            // 交易目标ID
    public static string Name;        // 交易目标名字
    // Use this for initialization
    void Start () {
        FirstOpen = false;
        FirstPassSet = false;
        TransPassCreatOK = false;
        TransOK = false;
        TransConfirm = false;
    }

    /// <summary>
    /// Runs once per dequeued reply. RWI is the queued value, while counts, names, amounts and the
    /// handle type come from BattleSocketMsg.Ins.m_BRTM.
    /// </summary>
    public void InitTransMsg(RecieveWalletInfo RWI)
    {
         // A notice is cloned for every reply and starts at zero scale, so it stays invisible
         // unless a branch below sets its text and scales it to 1.
         GameObject notice = GameObject.Instantiate(Tip, Pos);
         notice.GetComponent<Transform>().localScale = new Vector3(0, 0, 0);
        // Some branches compare the queued RWI and others the handle type in m_BRTM. The first
        // match wins, so the outcome depends on both the queue entry and the latest record.
        if (BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Open_)
        {
            Debug.Log("不是第一次登陆");
            FirstOpen = false;
        }
        else if (BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Not_Open_)
        {
            Debug.Log("第一次登陆");
            FirstOpen = true;
            SafeTipPan.SetActive(true);
        }
        else if (RWI == RecieveWalletInfo._Transaction_Result_Log_)
        {
            // Fills one row per log entry, so TransLogTransform must have at least
            // m_lenTransactionLog children.
            for (int i = 0; i < BattleSocketMsg.Ins.m_BRTM.m_lenTransactionLog;i++)
            {
                TransLogTransform.GetChild(i).gameObject.SetActive(true);
                // The trade time counts seconds from the Unix epoch; adding 3600 * 8 = 28800
                // seconds shifts it by eight hours before formatting.
                System.DateTime time = new System.DateTime(1970, 1, 1, 0, 0, 0);     //前面几个数字分别是年月日时分秒的意思  
                time = time.AddSeconds(BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_dwTradeTime);
                time = time.AddSeconds(3600 * 8);
                string Time = time.ToString("yyyy-MM-dd HH:mm:ss");
                string ACETStr;
                // The fraction field is padded to seven digits and its first four are kept. With
                // m_dwACET 5 and m_dwACETPoint 12345 this gives "0012345", then "5.0012"; a zero
                // fraction gives "5.0000".
                if(BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_dwACETPoint == 0)
                {
                    ACETStr = BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_dwACET+ ".0000";
                }
                else
                {
                    string point = BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_dwACETPoint.ToString("0000000");
                    point = point.Substring(0, 4);
                    ACETStr = BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_dwACET + "."+ point;
                }

                // A row whose sender is the current role is shown as outgoing with a minus sign;
                // any other row is shown as incoming with a plus. Both branches fill the same six
                // text children in the same order.
                if (BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_dwSenderRoleId==PeopleData.GetInstance().m_Attribute.m_dwRoleID)
                {
                    TransLogTransform.GetChild(i).GetChild(1).GetChild(0).GetComponent<Text>().text = Time;
                    TransLogTransform.GetChild(i).GetChild(1).GetChild(1).GetComponent<Text>().text = "转出";

                    TransLogTransform.GetChild(i).GetChild(1).GetChild(2).GetComponent<Text>().text = "-"+ACETStr;

                    // Substring(3) drops the first three characters of the sender and target
                    // names, so each name must be at least three characters long.
                    TransLogTransform.GetChild(i).GetChild(1).GetChild(3).GetComponent<Text>().text =
                                                         BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_strSender.Substring(3);

                    TransLogTransform.GetChild(i).GetChild(1).GetChild(4).GetComponent<Text>().text =
                                                        BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_strTarget.Substring(3);

                    TransLogTransform.GetChild(i).GetChild(1).GetChild(5).GetComponent<Text>().text ="成功";

                }
                else
                {
                    TransLogTransform.GetChild(i).GetChild(1).GetChild(0).GetComponent<Text>().text = Time;
                    TransLogTransform.GetChild(i).GetChild(1).GetChild(1).GetComponent<Text>().text = "转入";

                    TransLogTransform.GetChild(i).GetChild(1).GetChild(2).GetComponent<Text>().text = "+"+ACETStr;

                    TransLogTransform.GetChild(i).GetChild(1).GetChild(3).GetComponent<Text>().text =
                                                         BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_strSender.Substring(3);

                    TransLogTransform.GetChild(i).GetChild(1).GetChild(4).GetComponent<Text>().text =
                                                        BattleSocketMsg.Ins.m_BRTM.m_stTransactionLog[i].m_strTarget.Substring(3);

                    TransLogTransform.GetChild(i).GetChild(1).GetChild(5).GetComponent<Text>().text = "成功";
                }
            }
            // Rows past the log length are hidden, so entries from an earlier, longer log do not
            // stay visible.
            for (int i = BattleSocketMsg.Ins.m_BRTM.m_lenTransactionLog; i < TransLogTransform.childCount; i++)
            {
                TransLogTransform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else if(RWI == RecieveWalletInfo._Transaction_Result_SetPassword_Success_)
        {
            // FirstPassSet stays true until Start runs again.
            FirstPassSet = true;
            notice.GetComponent<Text>().text = "密码设置成功";
            // Each shown notice is scaled to full size and moved to the last sibling so it draws
            // over the others. It is placed at a fixed local y: -296 for password set, reset and
            // reset errors, -485 for "already exists" and the transfer messages.
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
            Debug.Log("设置交易密码成功");
        }
        else if(RWI == RecieveWalletInfo._Transaction_Result_Error_Already_Password)
        {
            notice.GetComponent<Text>().text = "密码已存在";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            Debug.Log("密码已存在");
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_ResetPassword_Success_)
        {
            notice.GetComponent<Text>().text = "密码重置成功";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
            Debug.Log("重置交易密码成功");
        }
        else if (BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_Old_Password_Wrong_)
        {
            notice.GetComponent<Text>().text = "旧密码错误";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
            Debug.Log("重置密码错误，旧密码不一致");
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_No_OldPassword)
        {
            notice.GetComponent<Text>().text = "未设置旧密码";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -296, 0);
            Debug.Log("重置密码错误，没有旧密码");
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Query_Trade_Success_)
        {
            Debug.Log("转账确认消息成功");
            // The target ID and name are kept in static fields, where UpdateTrade reads Name, and
            // TransOK records that the query passed.
            ID = BattleSocketMsg.Ins.m_BRTM.dwTargetRolkeID;
            Name = BattleSocketMsg.Ins.m_BRTM.m_strTarget;
            TransOK = true;
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_Not_More_Than_)
        {
            notice.GetComponent<Text>().text = "转账数量过低";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            Debug.Log("转账确认失败，转账金额低于指定数值");
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_Source_Not_Enough_)
        {
            notice.GetComponent<Text>().text = "您的余额不足，无法转账请重新输入";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            Debug.Log("转账确认失败，转账账户金额不足");
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType ==(byte)RecieveWalletInfo._Transaction_Result_Error_Target_Not_Exist_)
        {
            notice.GetComponent<Text>().text = "转账目标不存在";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            Debug.Log("转账目标不存在");
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_Max_Transaction_)
        {
            notice.GetComponent<Text>().text = "累积转账数量超出今日转出额度，请明日再行操作";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            Debug.Log("额度上限");
        }
        else if (BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_MoreThan_MaxTransaction_)
        {
            string ACETStr;
            // Uses the same seven-digit fraction rule as the log rows, applied to dwACET and
            // dwACETPoint, which are shown as today's tradable balance.
            if (BattleSocketMsg.Ins.m_BRTM.dwACETPoint == 0)
            {
                ACETStr = BattleSocketMsg.Ins.m_BRTM.dwACET + ".0000";
            }
            else
            {
                string point = BattleSocketMsg.Ins.m_BRTM.dwACETPoint.ToString("0000000");
                point = point.Substring(0,4);

                ACETStr = BattleSocketMsg.Ins.m_BRTM.dwACET + "."+point;
            }

            notice.GetComponent<Text>().text = "今日可交易余额"+ ACETStr + "ACET";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            Debug.Log("额度上限");
        }
        else if (BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_TargetIsSelf)
        {
            notice.GetComponent<Text>().text = "转账目标不能是自己";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);          
            Debug.Log("转账目标不能是自己");
        }
        else if (BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Trade_Success_)
        {
            Debug.Log("密码验证通过，转账成功");
            // TransConfirm is set only when the target name differs from the current role's name;
            // a transfer naming the role itself leaves it false.
            if(BattleSocketMsg.Ins.m_BRTM.m_strTarget == PeopleData.GetInstance().m_Attribute.m_strRoleName)
            {
                TransConfirm = false;
            }else
            {
                TransConfirm = true;
            }
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_Pass_Incorrect_)
        {
            // A wrong-input count of 2 or less shows a plain error. From 3 on, e.g. 3, the notice
            // shows the count and warns of a lock after five tries.
            if (BattleSocketMsg.Ins.m_BRTM.m_btWrongInputTime <= 2)
            {
                notice.GetComponent<Text>().text = "密码错误";
                notice.transform.localScale = new Vector3(1, 1, 1);
                notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
                notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                Debug.Log("交易密码不正确");

            }
            else
            {
                notice.GetComponent<Text>().text = "当前已输错"+ BattleSocketMsg.Ins.m_BRTM.m_btWrongInputTime +"次,超出五次密码将锁定";
                notice.transform.localScale = new Vector3(1, 1, 1);
                notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
                notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
                Debug.Log("交易密码不正确");
            }
        }
        else if(BattleSocketMsg.Ins.m_BRTM.m_btHandleType == (byte)RecieveWalletInfo._Transaction_Result_Error_Max_Passwd_Input_)
        {
            notice.GetComponent<Text>().text = "密码错误次数达到今日上限，请明日再试。";
            notice.transform.localScale = new Vector3(1, 1, 1);
            notice.GetComponent<RectTransform>().SetAsLastSibling(); //	Sets as last sibling.
            notice.GetComponent<Transform>().localPosition = new Vector3(0, -485, 0);
            // Reached when the daily wrong-password limit is hit; the count appears only in the
            // log line, not in the notice.
            Debug.Log("输错交易密码达到最大上限" + BattleSocketMsg.Ins.m_BRTM.m_btWrongInputTime + "次数");
        }
    }

    // Update is called once per frame

    void Update () {
        // Handles at most one queued reply per frame. The entry is peeked, handled and only then
        // dequeued, so an exception inside InitTransMsg leaves it at the head to be handled again
        // next frame.
        if(BattleSocketMsg.Ins.m_Msg_RWI.Count != 0)
        {
            InitTransMsg(BattleSocketMsg.Ins.m_Msg_RWI.Peek());
            BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
        }
    }
}
