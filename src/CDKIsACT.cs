/*
 * Tracks whether the current role has an activated CDK in the static CDK_Act flag, and shows or
 * hides the activation marks to match. At start it sends a CDK message with the fixed code "000"
 * and checks a local record file. Update then takes the first reply from the queue it shares with
 * CDK_ReciveMsg, and an ALREADYACT result also sets the flag.
 */
using UnityEngine;
using System.IO;
using System;

public class CDKIsACT : MonoBehaviour
{
    protected BattleCDKMsg m_BCDK = null;
    protected BattleSocket m_BattleSocket = null;

    public static bool CDK_Act;

    public GameObject MainIsActIma;
    public bool b_StartSendMsg;
    private void Start()
    {
        CDK_Act = false;
        b_StartSendMsg = true;
        MsgStartSend();//发送消息
        Read_bCDK();//读b_CDK文件
    }
    public void Update()
    {
        // Only one reply is consumed per start, because b_StartSendMsg turns false after it; later
        // replies stay in the queue.
        if (b_StartSendMsg && CDK_ReciveMsg.m_QueenCDK.Count != 0)
        {
            BattleRecieveCDKMsg TempCDK = CDK_ReciveMsg.m_QueenCDK.Dequeue();
            b_StartSendMsg = false;
            if (TempCDK.m_bResult == (int)CDK_ReciveMsg.CDK_RecieveMsgType.ALREADYACT)
            {
                CDK_Act = true;
            }
        }
        if (CDK_Act)
        {
            MainIsActIma.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            MainIsActIma.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void Read_bCDK()
    {
        if (File.Exists(Application.persistentDataPath + "/b_CDK.yy"))//这个文件存在
        {
            StreamReader Read = new StreamReader(Application.persistentDataPath + "/b_CDK.yy");
            string TempBData = Read.ReadToEnd();
            Read.Close();

            // Records look like {roleID_1} written back to back. For example, "{42_1}{7_1}"
            // becomes "|42_1|7_1|", and splitting it gives empty first and last parts that the
            // loop skips.
            string[] TempStrList = TempBData.Replace("}{", "|").Replace("}", "|").Replace("{", "|").Split(new char[] { '|' });
            for (int i = 1; i < TempStrList.Length - 1; i++)
            {
                string[] Temp = TempStrList[i].Split(new char[] { '_' });
                if (Temp[0] == PeopleData.GetInstance().m_Attribute.m_dwRoleID.ToString())
                {
                    if (Temp[1] == "1")
                    {
                        CDK_Act = true;
                    }
                    break;
                }
            }
        }
    }
    private void MsgStartSend()
    {
        m_BCDK = new BattleCDKMsg();
        m_BCDK.m_strCDK = "000";
        m_BCDK.m_strAcc = PeopleData.GetInstance().m_curAcc.m_Account;
        m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
        m_BattleSocket.SendMessage(m_BCDK, BattleSockeInfo.CDK);
    }
}
