/*
 * Re-logs in with the account stored in PeopleData each time this object is enabled, then waits
 * for the reply. OnEnable registers three event handlers and calls StartLogin, which opens a
 * JFSocket and sends a LoginInfo packet. Update polls the shared JFSocketInfo.Ins for a LOGIN
 * reply and dispatches a success or failure event. The static handler for that event finds this
 * component again through the event's GetInflu object. Success shows m_LoadPanel and deactivates
 * this object; failure, a network error, missing credentials or more than six seconds without
 * finishing all load the "Login" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
///  返回这个场景的时候快速登陆
/// </summary>
public class MainSceneReload : MonoBehaviour
{
    public JFSocket                 mJFSocket;
    public LoginInfo                m_Login;
    public GameObject               m_LoadPanel;
    public float                    m_timeDelta;

    void Start()
    {
    }
    void OnEnable()
    {
        // Reset here so the six-second limit in Update counts from each enable, not from the first
        // one.
        m_timeDelta = 0;
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_LOGIN_SUCCED, LoginSucced, this.gameObject);
        //注册其他事件
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_LOGIN_FAILED, LoginFailed, this.gameObject);
        //网络错误
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_NETWORK_ERROR, LoginEnd, this.gameObject);

        // Listeners are registered before the login starts, so they are in place when Update later
        // dispatches the result events.
        StartLogin();
    }
    void OnDisable()
    {
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_LOGIN_SUCCED, LoginSucced, this.gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_LOGIN_FAILED, LoginFailed, this.gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_NETWORK_ERROR, LoginEnd, this.gameObject);
    }
    /// <summary>
    /// Static so it can be registered as a callback. It casts the event's GetInflu value to a
    /// GameObject and lets the MainSceneReload on that object do the work; it throws if that object
    /// has no such component.
    /// </summary>
    public static void LoginSucced(GameState gs)
    {
        GameObject go = (GameObject)gs.GetInflu();
        go.GetComponent<MainSceneReload>().LoadOtherScene();
    }   
    public static void LoginEnd(GameState gs)
    {
        GameObject go = (GameObject)gs.GetInflu();
        go.GetComponent<MainSceneReload>().LoadLogin();
    }
    public static void LoginFailed(GameState gs)
    {
        GameObject go = (GameObject)gs.GetInflu();
        go.GetComponent<MainSceneReload>().LoadLogin();
    }
    public void LoadOtherScene()
    {
        print("Load Success");
        m_LoadPanel.SetActive(true);
        // Deactivating this object runs OnDisable, which removes the listeners, and stops Update,
        // so the six-second fallback no longer fires.
        this.gameObject.SetActive(false);
    }
    public void LoadLogin()
    {
        print("Load Failed");
        SceneManager.LoadScene("Login");
    }
    public void StartLogin()
    {
        mJFSocket = new JFSocket();
        mJFSocket.StartConnect();
        m_Login = new LoginInfo();
        m_Login.m_usPacketID                 = 22001;
        m_Login.m_ServerType                 = 0;
        m_Login.m_ServerID                   = 0;
        m_Login.m_usPacketTick               = 0;
        m_Login.dwCenterType                 = 1;
        m_Login.dwPlatformType               = 2;
        m_Login.clientversion                = StartRead.m_ClientVersion;
        // The length fields hold encoded byte counts, not character counts, so a string with
        // multi-byte characters gets a length larger than its Length.
        byte[] temp_Client = System.Text.Encoding.Default.GetBytes(m_Login.clientversion);
        m_Login.m_Len_ClientVersion          = (ushort)temp_Client.Length;
        m_Login.strMacAddress                = NetworkInfo.GetMacAddress();
        byte[] temp_Mac = System.Text.Encoding.Default.GetBytes(m_Login.strMacAddress);
        m_Login.m_Len_MacAddress             = (ushort)temp_Mac.Length;
        m_Login.m_Len_PCIP                   = 0;
        m_Login.strPCIP                      = string.Empty;
        m_Login.m_LenToken                   = 0;
        m_Login.strToken                     = string.Empty;
        m_Login.m_LenOpenID                  = 0;
        m_Login.m_strOpenID                  = string.Empty;
        m_Login.ullBigAccountIDClient        = 0;
        m_Login.loginTime                    = 20180319;
        m_Login.serverID                     = 0;
        m_Login.isAdult                      = 0;
        m_Login.vipType                      = 0;
        m_Login.phoneLogin                   = 1;
        m_Login.dwExpired                    = 0;


        m_Login.m_Len_strAccount             = PeopleData.GetInstance().m_curAcc.m_Len_Account;
        m_Login.strAccount                   = PeopleData.GetInstance().m_curAcc.m_Account;
        m_Login.m_Len_Password               = PeopleData.GetInstance().m_curAcc.m_Len_Password;
        m_Login.strPassword                  = PeopleData.GetInstance().m_curAcc.m_Password;
             
        // An empty or null account or password aborts before anything is sent: the connection
        // already started above is closed and the Login scene is loaded instead.
        if(m_Login.strAccount ==string.Empty|| m_Login.strAccount == null
            ||m_Login.strPassword == string.Empty|| m_Login.strPassword ==null)
        {
            SceneManager.LoadScene("Login");
            mJFSocket.Closed();
            return;
        }
        mJFSocket.SendMessage(m_Login, SockeInfo.LOGIN);
    }

    void Update()
    {
        // Only LOGIN replies are consumed here; a reply of any other type is left in JFSocketInfo
        // untouched.
        if(JFSocketInfo.Ins.isRecevice)
        {
            if(JFSocketInfo.Ins.m_Info != SockeInfo.NULL_INFO)
            {
                if(JFSocketInfo.Ins.m_Info ==SockeInfo.LOGIN)
                {
                    // Result codes 0x00 and 0x08 both count as success; any other code counts as
                    // failure.
                    if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 0x00)
                    {
                        StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_LOGIN_SUCCED));
                    }
                    else if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 0x08)
                    {
                        StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_LOGIN_SUCCED));
                    }
                    else
                    {
                        StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_LOGIN_FAILED));
                    }
                    // Clearing both flags marks the reply as handled, so the same reply is not
                    // dispatched again on the next frame.
                    JFSocketInfo.Ins.isRecevice = false;
                    JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
                }
               
            }
           
        }
        // This runs every frame whatever the socket state. For example, after 6.02 s with this
        // object still active, the Login scene is loaded.
        m_timeDelta += Time.deltaTime;
          if (m_timeDelta > 6)
          {
             SceneManager.LoadScene("Login");
          }
    }
}
