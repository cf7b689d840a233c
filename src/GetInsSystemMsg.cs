/*
 * Shows broadcast messages from the shared SystemIns queue one at a time as animated text objects.
 * Update reads the head of the queue only while m_SMT is Queue. It builds a colour-tagged string
 * from language table entries and the event fields, spawns m_PreFabs, and switches to WaitAnim. A
 * delayed DeQue then removes the head and switches back, so the next message waits until the
 * current one has had its time. The shared queue is cleared whenever this component is enabled or
 * destroyed.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 得到游戏的消息总和(及系统消息)
/// </summary>
public class GetInsSystemMsg : MonoBehaviour
{
    //固定参数
    public static string m_DR;

    //系统消息的预制体
    public GameObject m_PreFabs;

    //系统消息的状态 - 初始为队列
    public SystemMsgType m_SMT;

    /// <summary>
    /// Assigned in the inspector, but no method here reads it.
    /// </summary>
    public SysBoard m_SystemMsgPanel;

    // Use this for initialization
    void Start()
    {
        // Read in Start, so ParXmlLanguage.LangList must already be loaded by then. The text is
        // reused for every lottery message.
        m_DR = ParXmlLanguage.LangList[378];
        m_SMT = SystemMsgType.Queue;

    }

    private void OnEnable()
    {
        SystemIns.GetInstance().m_queMsg.Clear();
    }

    private void OnDestroy()
    {
        SystemIns.GetInstance().m_queMsg.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_SMT == SystemMsgType.Queue && SystemIns.GetInstance().m_queMsg.Count != 0)
        {
            //拿到单条系统消息
            BattleReceviceSystemMsg bri = SystemIns.GetInstance().m_queMsg[0];

            //调整系统消息的状态
            m_SMT = SystemMsgType.WaitAnim;

            //速度
            float speed = 1;

            //修改 消息
            String txt = String.Empty;

            // A plain system message leaves txt empty, yet still spawns an object and holds the
            // queue for the default time.
            if (bri.m_btEventType == (byte)SystemEventType._Event_Type_Broadcast_System_Message_)//系统消息:
            {
            }
            else if (bri.m_btEventType == (byte)SystemEventType._Event_Type_Broadcast_Got_MoppingUp_Vehicle_)//内容物品获得:	???在开启#获得物品
            {
                txt = "<color=#ffae00>【" + ParXmlLanguage.LangList[22] + "】</color>";
                txt += "<color=#00deff>" + ParXmlLanguage.LangList[23] + "</color>";
                txt += "<color=#ff7e00>" + bri.m_strEventRoleName + "</color>";
                txt += "<color=#00deff>" + ParXmlLanguage.LangList[24] + "</color>";
                txt += "<color=#ff0054>";

                // m_dwValue packs two numbers in its decimal digits: the last four are the count
                // and the rest are the asset id. For example, 1050003 gives asset "105" and count
                // "0003", which is 3. The value needs at least four digits, because Substring
                // throws on a negative length.
                String str = bri.m_dwValue + String.Empty;

                //获取物品类型 - 后四位之前
                String strAssetId = str.Substring(0, str.Length - 4);
                //获取数量 - 后四位
                string strCount = str.Substring(str.Length - 4, 4);

                int assetId;
                Int32.TryParse(strAssetId, out assetId);
                int count;
                Int32.TryParse(strCount, out count);
                // A single item gets one wording. Otherwise, a count equal to the asset's m_Amount
                // gets another. Any other count gets no prefix before the name.
                if (assetId != 0 && count == 1)
                {
                    txt += ParXmlLanguage.LangList[25];
                }
                else if (count == StateValueParse.GetAssetData(assetId).m_Amount)
                {
                    txt += ParXmlLanguage.LangList[26];
                }

                txt += StateValueParse.GetAssetData(assetId).m_Name + "</color>";
            }
            else if (bri.m_btEventType == (byte)SystemEventType._Event_Type_Broadcast_Got_MoppingUp_ACET_)//内容道具获得:  ~~~正在开启#获得#ace代币#名称
            {
                txt = "<color=#ffae00>【" + ParXmlLanguage.LangList[22] + "】</color>";
                txt += "<color=#00deff>" + ParXmlLanguage.LangList[23] + "</color>";
                txt += "<color=#ff7e00>" + bri.m_strEventRoleName + "</color>";
                txt += "<color=#00deff>" + ParXmlLanguage.LangList[377] + "</color>";
                txt += "<color=#a2ff00>" + ParXmlLanguage.LangList[27] + "</color>";
                txt += "<color=#00deff>" + ParXmlLanguage.LangList[24] + "</color>";
                txt += "<color=#ff0054> ";
                txt += bri.m_dwValue + " </color>";
                txt += "<color=#00deff>" + "ACET" + "</color>";
            }
            else if (bri.m_btEventType == (byte)SystemEventType._Event_Type_Broadcast_Got_Lottery_ACET_) //内容道具获得:  ~~~正在开启#获得#ace代痕迹#名称 4
            {
                txt = "<color=#ffae00>【" + ParXmlLanguage.LangList[22] + "】</color>";
                txt += "<color=#00deff>" + ParXmlLanguage.LangList[23] + "</color>";
                txt += "<color=#ff7e00>" + bri.m_strEventRoleName + "</color>";
                txt += "<color=#00deff>" + ParXmlLanguage.LangList[377] + "</color>";
                txt += "<color=#a2ff00>" + m_DR + "</color>";
                txt += "<color=#00deff>" + ParXmlLanguage.LangList[24] + "</color>";
                txt += "<color=#ff0054> ";
                txt += bri.m_dwValue + " </color>";
                txt += "<color=#00deff>" + "ACET" + "</color>";
            }
            else if (bri.m_btEventType == (byte)SystemEventType._Event_Type_Chat)
            {
                txt = "<color=#ff0000>";
                txt += bri.m_strEventRoleName + "</color>";
                // Only chat messages slow down: one unit per 20 characters. For example, a
                // 60-character line gives speed 3.
                speed = bri.m_strEventRoleName.Length / 20f;
            }
            // Clamped to at least 1, so short text never plays faster than normal.
            if (speed <= 1)
            {
                speed = 1;
            }

            GameObject msgObj = GameObject.Instantiate<GameObject>(m_PreFabs, transform);
            // The prefab must have a child at index 1 that holds both the Animator and the Text.
            msgObj.transform.GetChild(1).GetComponent<Animator>().speed = 1 / speed;
            // With speed 3, the animator runs at one third speed, the object lives 35 seconds, and
            // DeQue fires after 33 seconds. The queue therefore moves on before the object is
            // removed.
            msgObj.GetComponent<DesByTime>().m_MaxTime = speed * 10 + 5;
            Invoke("DeQue", 10 * speed + 3);
            msgObj.transform.GetChild(1).GetComponent<Text>().text = txt;
        }

    }
    /// <summary>
    /// Called only by the Invoke in Update. It drops the shown message, if one is still there after
    /// a clear, and lets Update take the next one.
    /// </summary>
    public void DeQue()
    {
        if (SystemIns.GetInstance().m_queMsg.Count != 0)
        {
            SystemIns.GetInstance().m_queMsg.RemoveAt(0);
        }

        m_SMT = SystemMsgType.Queue;
    }

}
