/*
 * Runs the client version check. Start registers the version and network-error listeners, then
 * sends a login packet with the client version over a new JFSocket. Update polls the shared
 * JFSocketInfo singleton for the login reply, turns it into a VERSION_FALSE or VERSION_TRUE event,
 * and clears the reply so it is handled once. The static VersionTrue and VersionFalse handlers
 * only set the IsStartRead flags, which IsStartRead reads on its own frames. While m_bReStart is
 * true, the packet is sent again every five seconds.
 */
using System.Text;
using UnityEngine;

public class JudgeVersion : MonoBehaviour {

	public JFSocket mJFSocket;
	public LoginInfo m_Login;
	public static bool m_bReStart = false;
	private float m_curTime;

	// Use this for initialization
	void Start () {
		m_bReStart = false;
		m_curTime = 0.0f;
		StateEventMgr.Ins.AddEventListener (EVENTID.EVENTID_VERSION_TRUE, VersionTrue, this.gameObject);
		StateEventMgr.Ins.AddEventListener (EVENTID.EVENTID_VERSION_FALSE, VersionFalse, this.gameObject);
        StateEventMgr.Ins.AddEventListener (EVENTID.EVENTID_NETWORK_ERROR, SetLogin.NetwordError, gameObject);
        StartVersionJudge ();
	}
	
	// Update is called once per frame
	void Update () {


		// The timer grows only while m_bReStart holds. At 60 fps it passes 5 after roughly 300
		// frames, sends again, and restarts from zero; if the flag drops, it is zeroed.
		if (m_bReStart) {
			m_curTime += Time.deltaTime;
			if (m_curTime > 5f) {
				m_curTime = 0.0f;
				StartVersionJudge ();
			}
		} else {
			m_curTime = 0.0f;
		}

		if( JFSocketInfo.Ins.m_Info == SockeInfo.LOGIN )
		{
			// A handle result of 6 becomes VERSION_FALSE; every other value, including 0, becomes
			// VERSION_TRUE.
			if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 6){

				StateEventMgr.Ins.DispatchEvent (new GameState (EVENTID.EVENTID_VERSION_FALSE, 0));
			} else {
                StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_VERSION_TRUE, 0));
            }
			// Resetting both fields marks the reply as consumed, so the event is dispatched once
			// per reply rather than on every frame.
			JFSocketInfo.Ins.isRecevice = false;
			JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
		}
	}

	public void StartVersionJudge(){
		m_Login = new LoginInfo ();
		m_Login.m_usPacketID = 22001;
		m_Login.m_ServerType = 0;
		m_Login.m_ServerID = 0;
		m_Login.m_usPacketTick = 0;
		m_Login.dwCenterType = 1;
		m_Login.dwPlatformType = 2; // 移动平台
		m_Login.clientversion = StartRead.m_ClientVersion;
		// The length field is the byte count under Encoding.Default, which can differ from the
		// character count when the version string has non-ASCII characters.
		byte[] temp = System.Text.Encoding.Default.GetBytes (m_Login.clientversion);
		m_Login.m_Len_ClientVersion = (ushort)temp.Length;


		m_Login.m_Len_MacAddress = 0;
		m_Login.strMacAddress = string.Empty;
		m_Login.m_Len_PCIP = 0;
		m_Login.strPCIP = string.Empty;

		m_Login.m_LenToken = 0;
		m_Login.strToken = string.Empty;


		m_Login.ullBigAccountIDClient = 0;
		m_Login.loginTime = 20180319;
		m_Login.serverID = 0;
		m_Login.isAdult = 0;
		m_Login.vipType = 0;
		m_Login.phoneLogin = 1; // 移动平台

		m_Login.dwExpired = 0;
		m_Login.m_Len_strAccount = 0;
		m_Login.strAccount = string.Empty;
		m_Login.strPassword = string.Empty;
		m_Login.m_Len_Password = 0;

		// Each call creates and connects a new JFSocket before sending, so each resend uses a new
		// connection object.
		mJFSocket = new JFSocket ();
		mJFSocket.StartConnect ();
		mJFSocket.SendMessage (m_Login, SockeInfo.LOGIN);
	}

	public static void VersionTrue(GameState gs)
    {
        IsStartRead.IsGoToStartRead = true;
        IsStartRead.GoToStartRead = true;
    }

    public static void VersionFalse(GameState gs)
    {
        IsStartRead.IsGoToStartRead = true;
        IsStartRead.GoToStartRead = false;
    }
}
