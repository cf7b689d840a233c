/*
 * Logs in with an account token and open ID saved to a file, or opens the browser authorization
 * page when no usable file exists. Start builds the login packet template. CheckUloginPass reads
 * the file through CheckUloginPassBack and, on success, sends the login with SendULoginMsg, which
 * uses GetMsg to set the byte lengths. Test sends a registration packet with the phone, password
 * and open ID left empty.
 */
using UnityEngine;
using System.IO;

public class ULoginControl : MonoBehaviour
{

    private string ULogin_Url;
    //暂存的帐号信息            
    private string m_strTokenKey;
    /// <summary>
    /// Byte counts of the token and open ID strings, filled by GetMsg just before sending.
    /// </summary>
    private ushort l_Token;
    private string m_strTokenOpenID;
    private ushort l_TokenOpenID;

    public JFSocket m_JFSocket;
    public LoginInfo m_LInfo;
    public RegisterInfo m_Register;
    // Use this for initialization
    void Start()
    {
        m_LInfo = new LoginInfo();
        // Opened in the system browser by CheckUloginPass when no usable saved token is found.
        ULogin_Url = "https://open.youchainapi.com/connect/oauth2/authorize?appid=YOUR_APP_ID&redirect_uri=http://203.0.113.20:8081/appServer/youChainCall&response_type=code&scope=snsapi_base&state=STATE";
        {
            m_LInfo.m_usPacketID = 22001;
            m_LInfo.m_ServerType = 0;
            m_LInfo.m_ServerID = 0;
            m_LInfo.m_usPacketTick = 0;
            m_LInfo.dwCenterType = 1;
            m_LInfo.dwPlatformType = 3;
            m_LInfo.clientversion = StartRead.m_ClientVersion;
            byte[] t_data = System.Text.Encoding.Default.GetBytes(m_LInfo.clientversion);
            m_LInfo.m_Len_ClientVersion = (ushort)t_data.Length;

            m_LInfo.strMacAddress = NetworkInfo.GetMacAddress();
            byte[] t_mac = System.Text.Encoding.Default.GetBytes(m_LInfo.strMacAddress);
            m_LInfo.m_Len_MacAddress = (ushort)t_mac.Length;

            m_LInfo.m_Len_PCIP = 0;
            m_LInfo.strPCIP = string.Empty;

            m_LInfo.m_LenToken = 0;
            m_LInfo.strToken = string.Empty;

            m_LInfo.m_LenOpenID = 0;
            m_LInfo.m_strOpenID = string.Empty;

            m_LInfo.ullBigAccountIDClient = 0;
            // Fixed value, the same as in ULogin's login template.
            m_LInfo.loginTime = 20180908;
            m_LInfo.serverID = 0;
            m_LInfo.isAdult = 0;
            m_LInfo.vipType = 0;
            m_LInfo.phoneLogin = 1;
            m_LInfo.dwExpired = 0;
        }
    }
    /// <summary>
    /// 1.检查文件是否存在
    /// </summary>
    public void CheckUloginPass()
    {
        // Start must have run first, since both branches rely on fields it sets.
        if (CheckUloginPassBack())
        {
            SendULoginMsg();
        }
        else
        {
            Application.OpenURL(ULogin_Url);
        }
    }
    /// <summary>
    /// 文件是否存在 存在的话读入账号数据登陆服务器
    /// </summary>
    /// <returns></returns>
    public bool CheckUloginPassBack()
    {
        
        // The file lives in Unity's persistent data folder and holds the token and open ID joined
        // by a single '@'.
        if (System.IO.File.Exists(Application.persistentDataPath + "/UChain.yy"))
        {
            StreamReader t_sr = new StreamReader(Application.persistentDataPath + "/UChain.yy");
            string t_str = t_sr.ReadToEnd();
            t_sr.Close();

            if (t_str!=null)
            {
                // Exactly two parts are required. For example, "abc@xyz" gives token "abc" and
                // open ID "xyz", while an empty file or "a@b@c" returns false.
                string[] t_Param = t_str.Split('@');
             if (t_Param.Length == 2)
                {
                    m_strTokenKey = t_Param[0];
                    m_strTokenOpenID = t_Param[1];
                    // The parsed values are also copied into the shared PeopleData instance for
                    // other code to use.
                    PeopleData.GetInstance().uChainData.m_strTokenKey = m_strTokenKey;
                    PeopleData.GetInstance().uChainData.m_strTokenOpenID = m_strTokenOpenID;
                    return true;
                }
                else
                {
                    return false;
                }

            }
            else
            {
                return false;
            }
            
            

        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 直接发送登陆消息
    /// </summary>
    public void SendULoginMsg()
    {
        // This needs CheckUloginPassBack to have filled the token fields first. GetMsg encodes
        // both strings, and encoding a null string throws.
        GetMsg(m_strTokenKey, m_strTokenOpenID);
        m_LInfo.m_LenToken = l_Token;
        m_LInfo.strToken = m_strTokenKey;
        m_LInfo.m_LenOpenID = l_TokenOpenID;
        m_LInfo.m_strOpenID = m_strTokenOpenID;
        m_LInfo.m_Len_strAccount = 0;
        m_LInfo.strAccount = string.Empty;
        m_LInfo.strPassword = string.Empty;
        m_LInfo.m_Len_Password = 0;
        m_JFSocket = new JFSocket();
        m_JFSocket.StartConnect();
        m_JFSocket.SendMessage(m_LInfo, SockeInfo.LOGIN);
    }

    //set all thing
    public void GetMsg(string Token,string TokenOpenID)
    {
        m_strTokenKey = Token;
        byte[] t_data = System.Text.Encoding.Default.GetBytes(Token);
        l_Token = (ushort)t_data.Length;
        m_strTokenOpenID = TokenOpenID;
        byte[] t_openID = System.Text.Encoding.Default.GetBytes(TokenOpenID);
        l_TokenOpenID = (ushort)t_openID.Length;
    }




    /// <summary>
    /// Builds a fresh registration packet like ULogin's template, but leaves the phone, password
    /// and open ID empty, then sends it on a new socket.
    /// </summary>
    public void Test()
    {
        {
            m_Register = new RegisterInfo();
            m_Register.m_CenterType = 1;
            m_Register.m_clientVersion = StartRead.m_ClientVersion;
            byte[] t_data = System.Text.Encoding.Default.GetBytes(m_Register.m_clientVersion);
            m_Register.m_Len_ClientVersion = (ushort)t_data.Length;

            m_Register.m_macAddress = NetworkInfo.GetMacAddress();
            byte[] t_mac = System.Text.Encoding.Default.GetBytes(m_Register.m_macAddress);
            m_Register.m_Len_MacAddress = (ushort)t_mac.Length;
            m_Register.m_Len_PCIP = 0;
            m_Register.m_PCIP = string.Empty;
            m_Register.m_phoneLogin = 1;
            m_Register.m_Platformtype = 3;
            m_Register.m_ServerID = 0;
            m_Register.m_ServerType = 0;
            m_Register.m_usPacketID = 22002;
            m_Register.m_usPacketTick = 0;
            m_Register.m_Len_strInvitecode = 0;
            m_Register.m_strInvitecode = string.Empty;
            m_Register.m_Len_strName = 0;
            m_Register.m_strName = string.Empty;
            m_Register.m_Len_strID = 0;
            m_Register.m_strID = string.Empty;
            m_Register.m_Len_strInvitecode = 0;
            m_Register.m_strInvitecode = string.Empty;

            m_Register.m_Len_PhoneNumber = 0;
            m_Register.m_PhoneNumber = string.Empty;
            m_Register.m_Password = string.Empty;
            m_Register.m_Len_Password = 0;
            m_Register.l_OpenID = 0;
            m_Register.str_OpenID = string.Empty;
            m_JFSocket = new JFSocket();
            m_JFSocket.StartConnect();
            m_JFSocket.SendMessage(m_Register, SockeInfo.REGISTER);

        }
    }
}
