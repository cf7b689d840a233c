/*
 * Keeps the mail list panel in step with the shared mail collection. On enable it asks the server
 * for the list, draws whatever is already cached and listens for the attachment-result event.
 * Update redraws the list whenever the cached count differs from the count last drawn. It also
 * drains a static status queue, turning an attachment status into an event whose handler spawns a
 * message prefab with matching text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using shaco;
using UnityEngine.UI;

public class OpenEmail : MonoBehaviour 
{
    #region Building field
    public ListView m_List;
    /// <summary>
    /// 删除邮件按钮标识符
    /// </summary>
    public GameObject EDel;
    public GameObject EAcc;
    public GameObject tip2;
    public GameObject m_MsgPrefabs;
    #endregion


    #region Building field


    /// <summary>
    /// Number of mails when the list was last drawn; Update compares against it to detect changes.
    /// </summary>
    protected int m_Number;
    /// <summary>
    /// Static so that entries, and the result fields below, can be set without a reference to this
    /// panel. Update only consumes the front entry.
    /// </summary>
    public static Queue<EmailStatus> m_EmailInfoQueue;
    public static uint m_AccessoryResult;
    public static EmailID m_AccessoryEmailID;
    public PanelManage m_PM;
    #endregion

    // Use this for initialization
    void Start()
    {
        // The queue is created in Start, so it exists before the first Update.
        m_EmailInfoQueue = new Queue<EmailStatus>();
    }

    void OnEnable()
    {
        BattleEmailRequest _SendMsg = new BattleEmailRequest();
        _SendMsg.m_btType = (byte)EmailRequestType.Email_AskEmailList;
        m_PM.GetBattle().SendMessage(_SendMsg, BattleSockeInfo.EMAIL);

        // Added on each enable and removed in OnDisable, so the handler is live only while the
        // panel is shown.
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_GetAccessory, StaticMsg, gameObject);

        updateEmailList();
    }

    public void InitMsg(int code)
    {
        // The prefab's first child must carry a Text component.
        GameObject msgObj = Instantiate(m_MsgPrefabs,transform);
        // The result code picks one of four texts: 0, 4 and 7 each have their own, and any other
        // code shares the last.
        if (code == 0)
        {
            msgObj.transform.GetChild(0).GetComponent<Text>().text = ParXmlLanguage.LangList[119];
        }
        else if (code == 4)
        {
            msgObj.transform.GetChild(0).GetComponent<Text>().text = ParXmlLanguage.LangList[120];
        }
        else if (code == 7)
        {
            msgObj.transform.GetChild(0).GetComponent<Text>().text = ParXmlLanguage.LangList[121];
        }
        else
        {
            msgObj.transform.GetChild(0).GetComponent<Text>().text = ParXmlLanguage.LangList[122];
        }



    }
    public static void StaticMsg(GameState gs)
    {
        //取得面板上显示的物体组件
        GameObject FrontInstance = (GameObject)gs.GetInflu();
        // The event's influ object is cast to a GameObject that must hold an OpenEmail.
        FrontInstance.GetComponent<OpenEmail>().InitMsg(gs.EventCode);
        
    }

    void OnDisable()
    {
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_GetAccessory, StaticMsg, gameObject);
        m_EmailInfoQueue.Clear();
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// 刷新邮件列表
    /// </summary>
    public void updateEmailList()
    {
        // Counted before the rows: a mail the receive thread adds meanwhile makes Update draw the list again.
        m_Number = PeopleData.GetInstance().m_BRM != null ? PeopleData.GetInstance().m_BRM.m_vecEmail.Count : 0;
        this.m_List.clearItem(true);
        //插入新的Item
        if (PeopleData.GetInstance().m_BRM != null)
        {

            // The sort is by ascending send time, so the oldest mail comes first. One row is then
            // inserted per mail.
            lock (PeopleData.GetInstance().m_BRM.m_vecEmail)   // the receive thread walks and fills it (BattleSocket)
                PeopleData.GetInstance().m_BRM.m_vecEmail.Sort((x, y) => x.m_dwSendTime.CompareTo(y.m_dwSendTime));
            for (int _I = 0; _I < PeopleData.GetInstance().m_BRM.m_vecEmail.Count; ++_I)
            {
                this.m_List.oneInsertItem();
            }
        }
        if (PeopleData.GetInstance().m_BRM != null)
        {
            if (PeopleData.GetInstance().m_BRM.m_vecEmail.Count == 0)
            {
                // tip2 shows when there is no mail data or the list is empty.
                tip2.SetActive(true);
            }
            else
            {
                tip2.SetActive(false);
            }
        }
        else
        {
            tip2.SetActive(true);
        }
        
    }
	// Update is called once per frame
	void Update () 
    {
        if (PeopleData.GetInstance().m_BRM != null && m_Number != PeopleData.GetInstance().m_BRM.m_vecEmail.Count)
        {
            updateEmailList();
        }

        if (m_EmailInfoQueue.Count != 0)
        {
            EmailStatus _Stauts = m_EmailInfoQueue.Peek();

            if (_Stauts == EmailStatus.EmailAccessory)
            {
                // Marks the mail's attachment status, then raises the event with the stored result
                // as its code, which reaches StaticMsg.
                PeopleData.GetInstance().SetEmailAccessoryStatus(m_AccessoryEmailID);
                StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_GetAccessory, (int)m_AccessoryResult));
                m_EmailInfoQueue.Dequeue();
            }
            
        }
	}
}
