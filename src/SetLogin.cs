using UnityEngine;

/// <summary>
/// Login-scene controller: reads the account server's replies from JFSocketInfo and shows them
/// through GameBack's result methods; network errors arrive as EVENTID_NETWORK_ERROR events.
/// </summary>
public class SetLogin : GameBack
{
    /// <summary>
    /// Set on the first frame a reply is flagged; the reply is read on the next frame.
    /// </summary>
    protected bool m_bSeen;

    void OnEnable()
    {
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_NETWORK_ERROR, NetwordError, gameObject);
    }

    void OnDisable()
    {
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_NETWORK_ERROR, NetwordError, gameObject);
    }

    /// <summary>
    /// Event handler: the state's GameObject (the one stored with the listener) shows the error
    /// through its GameBack; an object without one shows nothing.
    /// </summary>
    public static void NetwordError(GameState gs)
    {
        GameObject go = (GameObject)gs.GetInflu();
        GameBack back = go != null ? go.GetComponent<GameBack>() : null;
        if (back != null)
        {
            back.NetwordError(gs.EventCode);
        }
    }

    void Update()
    {
        if (JFSocketInfo.Ins.isRecevice && JFSocketInfo.Ins.m_Info != SockeInfo.NULL_INFO)
        {
            // The receive thread raises isRecevice before it decodes the reply, and a register
            // request marks m_Info before it is sent, so the reply is read one frame later.
            if (!m_bSeen)
            {
                m_bSeen = true;
                return;
            }
            m_bSeen = false;
            SockeInfo info = JFSocketInfo.Ins.m_Info;
            JFSocketInfo.Ins.isRecevice = false;
            JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
            if (info == SockeInfo.LOGIN)
            {
                // The password sent is kept with the current account, as the reload login resends it.
                if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 0)
                {
                    PeopleData.GetInstance().m_curAcc.m_Len_Password = JFSocketInfo.Ins.m_Len_Password;
                    PeopleData.GetInstance().m_curAcc.m_Password = JFSocketInfo.Ins.m_Password;
                }
                SetLoginStateClick(JFSocketInfo.Ins.m_LReInfo.m_btHandleResult);
            }
            else if (info == SockeInfo.REGISTER)
            {
                // A login-type reply to a registration (m_regTrue) carries the result in m_LReInfo.
                if (JFSocketInfo.Ins.m_regTrue)
                {
                    JFSocketInfo.Ins.m_regTrue = false;
                    SetRegisterBack(JFSocketInfo.Ins.m_LReInfo.m_btHandleResult);
                }
                else
                {
                    SetRegisterBack(JFSocketInfo.Ins.m_RReInfo.m_btHandleResult);
                }
            }
            else if (info == SockeInfo.FORGET_PASSWORD || info == SockeInfo.CHANGE_PASSWORD)
            {
                SetChangePasswordBack(JFSocketInfo.Ins.m_CPaInfo.m_btHandleResult);
            }
        }
        else
        {
            m_bSeen = false;
        }
    }
}
