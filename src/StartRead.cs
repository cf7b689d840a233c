/*
 * Drives the startup screen. It deletes a leftover file, loads saved accounts from a
 * brace-delimited file in persistent storage, and logs in at once if the newest saved entry is
 * flagged for both account and password. StartLogin fills a login packet from the newest account,
 * opens a new JFSocket connection and sends the packet. Update then reads the shared socket state
 * for the login reply and raises a success, version-error or failure event. The handlers either
 * set countdown.Gow, which the countdown screen reads to pick the next scene, or show the download
 * tips.
 */
using System;
using System.Text;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// 开始读取数据
/// </summary>
public class StartRead : MonoBehaviour
{
    /// <summary>
    /// Sent as the login packet's client version string.
    /// </summary>
    public static string m_ClientVersion = "2.0";
    public JFSocket mJFSocket;
    

    public LoginInfo m_Login;

    public GameObject m_DownloadTips;

    /// <summary>
    /// True when guide.yy exists; countdown uses it to choose between the guide scene and the login
    /// scenes.
    /// </summary>
    public static bool m_bGuide;


    // Use this for initialization
	void Start () 
    {
        if (File.Exists(Application.persistentDataPath + "/codet.yy") == true)
        {
            File.Delete(Application.persistentDataPath + "/codet.yy");
        }
        if (File.Exists(Application.persistentDataPath + "/count.yy") == true)
        {
            StreamReader mStream = new StreamReader(Application.persistentDataPath + "/count.yy");
            string mString = mStream.ReadToEnd();
            mStream.Close();

            // Records are stored back to back as {…}{…}. For example,
            // "{1&1&3&abc&2&xy&}{0&0&1&d&1&e&}" becomes "1&1&3&abc&2&xy&|0&0&1&d&1&e&" once the
            // record joins are replaced and the remaining braces removed.
            string _Separated = mString.Replace("}{", "|");

            string _NoOpenBrace = _Separated.Replace("{", string.Empty);

            string _NoBraces = _NoOpenBrace.Replace("}", string.Empty);

            string[] _Strings = _NoBraces.Split('|');

            if (_Strings.Length == 1)
            {
                _Strings[0] = _NoBraces;
            }

            // An empty or brace-only file leaves one empty string and loads no accounts.
            if (_Strings[0] != string.Empty)
            {
                for (int i = 0; i < _Strings.Length; ++i )
                {
                    // Each record must have at least seven '&' fields: two flags, account length,
                    // account, password length, password, and an optional unhashed password.
                    // Numbers that fail to parse stay 0.
                    string[] _Str = _Strings[i].Split('&');

                    AccountState _ApplyState = new AccountState();
                    ushort.TryParse(_Str[0], out _ApplyState.isSafeAccount);
                    ushort.TryParse(_Str[1], out _ApplyState.isSafePassword);
                    ushort.TryParse(_Str[2], out _ApplyState.m_Len_Account);
                    _ApplyState.m_Account = _Str[3];
                    ushort.TryParse(_Str[4], out _ApplyState.m_Len_Password);
                    _ApplyState.m_Password = _Str[5];
                    // An empty seventh field leaves m_NoMD5_Password at its default.
                    if (_Str[6] != string.Empty)
                    {
                        _ApplyState.m_NoMD5_Password = _Str[6];
                    }
                    // Entries are appended in file order, so the last record in the file is
                    // treated as the current account.
                    PeopleData.GetInstance().m_AccLists.Add(_ApplyState);
                }
                int _ListCount = PeopleData.GetInstance().m_AccLists.Count;

                if (_ListCount >= 1)
                {
                    int _Index = _ListCount - 1;
                    // Auto login needs both flags set to 1 on the last entry. With only the
                    // account flag set, the fields are copied but no login starts.
                    if (PeopleData.GetInstance().m_AccLists[_Index].isSafeAccount == 1)
                    {
                        PeopleData.GetInstance().m_curAcc.m_Account = PeopleData.GetInstance().m_AccLists[_Index].m_Account;
                        PeopleData.GetInstance().m_curAcc.m_Len_Account = PeopleData.GetInstance().m_AccLists[_Index].m_Len_Account;
                        PeopleData.GetInstance().m_curAcc.m_Password = PeopleData.GetInstance().m_AccLists[_Index].m_Password;
                        PeopleData.GetInstance().m_curAcc.m_Len_Password = PeopleData.GetInstance().m_AccLists[_Index].m_Len_Password;
                        PeopleData.GetInstance().m_curAcc.isSafeAccount = PeopleData.GetInstance().m_AccLists[_Index].isSafeAccount;
                        PeopleData.GetInstance().m_curAcc.isSafePassword = PeopleData.GetInstance().m_AccLists[_Index].isSafePassword;
                        PeopleData.GetInstance().m_curAcc.m_NoMD5_Password = PeopleData.GetInstance().m_AccLists[_Index].m_NoMD5_Password;
                        if (PeopleData.GetInstance().m_AccLists[_Index].isSafePassword == 1)
                        {
                            //重新开始连接登陆
                            StartLogin();
                        }
                    }
                }
            }
        }
        else
        {
            // With no saved file, countdown.Gow is false, so the countdown leads to a login scene
            // rather than Main.
            countdown.Gow = false;
        }
        if (File.Exists(Application.persistentDataPath + "/guide.yy") == true)
        {

            m_bGuide = true;
        }
        else
        {
            m_bGuide = false;
        }
        
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_LOGIN_SUCCED, LoginSucced, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_LOGIN_FAILED, LoginFailed, gameObject);
        // Network and version errors share one handler, and both show the download tips.
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_NETWORK_ERROR, VersionError, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_VERSION_ERROR, VersionError, gameObject);
	}

    void OnDestroy()
    {
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_LOGIN_SUCCED, LoginSucced, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_LOGIN_FAILED, LoginFailed, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_NETWORK_ERROR, VersionError, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_VERSION_ERROR, VersionError, gameObject);
    }
    public void GoUChain()
    {
        
    }

    /// <summary>
    /// 开始连接
    /// </summary>
    public void StartLogin()
    {     
        //初始化登录参数
        m_Login = new LoginInfo();

        m_Login.m_usPacketID = 22001;

        m_Login.m_ServerType = 0;
        m_Login.m_ServerID = 0;
        m_Login.m_usPacketTick = 0;
        m_Login.dwCenterType = 0x1;
        m_Login.dwPlatformType = 0x2;


        {
            m_Login.clientversion = m_ClientVersion;
            byte[] _ClientVersion = System.Text.Encoding.Default.GetBytes(m_Login.clientversion);
            // Lengths are byte counts in Encoding.Default, not character counts. The password
            // length below is recomputed the same way, while the account length is taken as stored
            // in the file.
            m_Login.m_Len_ClientVersion = (ushort)_ClientVersion.Length;

            m_Login.strMacAddress = NetworkInfo.GetMacAddress();
            byte[] _MacAddress = System.Text.Encoding.Default.GetBytes(m_Login.strMacAddress);
            m_Login.m_Len_MacAddress = (ushort)_MacAddress.Length;


            m_Login.m_Len_PCIP = 0;
            m_Login.strPCIP = string.Empty;

            m_Login.m_LenToken = 0;
            m_Login.strToken = string.Empty;

            m_Login.m_LenOpenID = 0;
            m_Login.m_strOpenID = string.Empty;

            m_Login.ullBigAccountIDClient = 0;
            m_Login.loginTime = 20180319;
            m_Login.serverID = 0x0;
            m_Login.isAdult = 0;
            m_Login.vipType = 0;
            m_Login.phoneLogin = 1;
            m_Login.dwExpired = 0x0;
            int _ListCount = PeopleData.GetInstance().m_AccLists.Count;
            // Uses the last saved account, so m_AccLists must not be empty when this runs.
            m_Login.m_Len_strAccount = PeopleData.GetInstance().m_AccLists[_ListCount - 1].m_Len_Account;
            m_Login.strAccount = PeopleData.GetInstance().m_AccLists[_ListCount - 1].m_Account;
            m_Login.strPassword = PeopleData.GetInstance().m_AccLists[_ListCount - 1].m_Password;

            byte[] _PassWd = System.Text.Encoding.Default.GetBytes(m_Login.strPassword);
            m_Login.m_Len_Password = (ushort)_PassWd.Length;

        }
      
        Debug.Log("Start Login");
        
        // A new socket is made on every call, and only the latest is kept for shutdown in
        // OnApplicationQuit.
        mJFSocket = new JFSocket();
        mJFSocket.StartConnect();

        mJFSocket.SendMessage(m_Login, SockeInfo.LOGIN);
    }

    public static void LoginSucced(GameState gs)
    {
        Debug.Log("LoginSucced");
        countdown.Gow = true;
    }

    public static void LoginFailed(GameState gs)
    {
        Debug.Log("LoginFailed");
        countdown.Gow = false;
    }

    public static void VersionError(GameState gs)
    {
        GameObject FrontInstance = (GameObject)gs.GetInflu();

        // The event's influ object must be a GameObject holding a StartRead.
        FrontInstance.GetComponent<StartRead>().m_DownloadTips.SetActive(true);
    }

    void OnApplicationQuit() 
    {
        if (mJFSocket != null && mJFSocket.m_thread != null)
        {
            // The receive thread is aborted before the socket is closed.
            mJFSocket.m_thread.Abort();
            mJFSocket.Closed();
        }
    }
    // Update is called once per frame
    void Update () 
    {
        // Reacts only to a received login reply; other message kinds are left untouched.
        if (JFSocketInfo.Ins.isRecevice == true && JFSocketInfo.Ins.m_Info != SockeInfo.NULL_INFO && JFSocketInfo.Ins.m_Info == SockeInfo.LOGIN)
        {
            // Results 0 and 8 both count as success, 6 raises the version error, and any other
            // value is a failure.
            if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 0 || JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 8)
            {
                //登录成功
                StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_LOGIN_SUCCED, 0));
            }
            else if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 6)
            {
                StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_VERSION_ERROR, 0));
            }
            else
            {
                StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_LOGIN_FAILED, 0));
            }
            // Clearing the flags makes each reply produce exactly one event.
            JFSocketInfo.Ins.isRecevice = false;
            JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
        }
	}
}
