/*
 * Drives the phone registration and login screen. Awake builds packet templates for login (ID
 * 22001) and registration (ID 22002). OnEnable shows the first panel and at once tries a token
 * login with the data in UToken.m_UCD. Input setters fill m_UCR. Register_1, Register_2 and
 * StartLogin check it and send packets on a fresh JFSocket. Update polls the shared
 * JFSocketInfo.Ins for replies and either loads the Main scene, opens a follow-up panel, or shows
 * an error and reloads Login.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ULogin : MonoBehaviour
{
    public JFSocket m_JFSocket;
    public LoginInfo m_LInfo;
    public RegisterInfo m_Register;
    public GameObject m_Prefab;
    public Transform m_Par;
    /// <summary>
    /// CodeCtrl must sit on the same GameObject, because Awake fetches it with GetComponent.
    /// </summary>
    protected CodeCtrl m_CC;
    //总的账户保存
    public UChainRegister m_UCR;
    public USendCode m_SendCode;
    /// <summary>
    /// Index 0 is the first screen, 1 opens when the account does not exist, and 2 opens on
    /// register result 29.
    /// </summary>
    public GameObject[] m_Panel;
    // Use this for initialization
    void Awake()
    {
        m_CC = GetComponent<CodeCtrl>();
        m_UCR = new UChainRegister();

        m_LInfo = new LoginInfo();
        //包数据赋值
        {
            m_LInfo.m_usPacketID = 22001;
            m_LInfo.m_ServerType = 0;
            m_LInfo.m_ServerID = 0;
            m_LInfo.m_usPacketTick = 0;
            m_LInfo.dwCenterType = 1;
            m_LInfo.dwPlatformType = 3;
            // Each string has a companion length field that holds its byte count in the platform
            // default encoding, not its character count.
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
            // Fixed value sent with every login from this template.
            m_LInfo.loginTime = 20180908;
            m_LInfo.serverID = 0;
            m_LInfo.isAdult = 0;
            m_LInfo.vipType = 0;
            m_LInfo.phoneLogin = 1;
            m_LInfo.dwExpired = 0;
        }



        m_Register = new RegisterInfo();
        {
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
        }
    }

    private void OnEnable()
    {
        // Every panel is hidden before index 0 is shown, so a re-enable always starts from the
        // first screen.
        for (int i = 0; i < m_Panel.Length; ++i)
        {
            m_Panel[i].SetActive(false);
        }
        m_Panel[0].SetActive(true);

        // A token login is tried on every enable, before the user types anything. Result 37 from
        // it opens the phone registration panel.
        Login();

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Login");
        }
        // The flag and the info type both come from the shared socket state, and each is reset
        // after a reply is handled, so a reply is acted on only once.
        if (JFSocketInfo.Ins.isRecevice && JFSocketInfo.Ins.m_Info != SockeInfo.NULL_INFO)
        {
            if (JFSocketInfo.Ins.m_Info == SockeInfo.LOGIN)
            {
                // Results 0 and 8 both count as a successful login.
                if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 0 || JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 8)
                {
                    GeneText(0);
                    SceneManager.LoadScene("Main");
                }
                else if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 37) ///账号不存在
                {
                    m_Panel[1].SetActive(true);
                }
                else
                {
                    GeneText(5);
                    SceneManager.LoadScene("Login");
                }
                JFSocketInfo.Ins.isRecevice = false;
                JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;

            }
            else if (JFSocketInfo.Ins.m_Info == SockeInfo.REGISTER)
            {
                // Either reply object reporting 0 leads to Main. Result 29 in the register reply
                // opens panel 2, and anything else shows message 5 and reloads Login.
                if (JFSocketInfo.Ins.m_LReInfo.m_btHandleResult == 0)
                {
                    GeneText(0);
                    SceneManager.LoadScene("Main");
                }
                else if (JFSocketInfo.Ins.m_RReInfo.m_btHandleResult == 0)
                {
                    GeneText(0);
                    SceneManager.LoadScene("Main");
                }
                else if (JFSocketInfo.Ins.m_RReInfo.m_btHandleResult == 29)
                {
                    m_Panel[2].SetActive(true);
                }
                else
                {
                    GeneText(5);
                    SceneManager.LoadScene("Login");
                }
                JFSocketInfo.Ins.isRecevice = false;
                JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
            }
        }
    }


    #region No Regiter Login
    /// <summary>
    /// 登录
    /// </summary>
    public void Login()
    {
        // Account and password are emptied, so the server has only the stored token and open ID to
        // go on.
        m_LInfo.m_Len_strAccount = 0;
        m_LInfo.strAccount = string.Empty;
        m_LInfo.strPassword = string.Empty;
        m_LInfo.m_Len_Password = 0;
        m_LInfo.m_LenToken = UToken.m_UCD.m_LenToken;
        m_LInfo.strToken = UToken.m_UCD.m_strTokenKey;
        m_LInfo.m_LenOpenID = UToken.m_UCD.m_LenOpenID;
        m_LInfo.m_strOpenID = UToken.m_UCD.m_strTokenOpenID;
        // Each send makes a new JFSocket and connects it before sending; the earlier socket
        // reference is dropped.
        m_JFSocket = new JFSocket();
        m_JFSocket.StartConnect();
        m_JFSocket.SendMessage(m_LInfo, SockeInfo.LOGIN);
    }
    #endregion


    #region Register

    /// <summary>
    /// 注册 第一轮注册 - 电话号码
    /// </summary>
    public void Register_1()
    {
        // The order of checks decides the message: an empty phone shows entry 37, then a wrong or
        // missing code shows entry 29.
        if (!m_UCR.CheckNullAccount())
        {
            GeneText(37);
            return;
        }

        //should check gene check or not pass
        {//检查验证码是否通过 - 发送发送验证码的时候需要检查 - 并操之
            if (!m_UCR.CheckCode())
            {
                GeneText(29);
                return;
            }
        }

        m_Register.m_Len_PhoneNumber = m_UCR.m_Len_PhoneNumber;
        m_Register.m_PhoneNumber = m_UCR.m_strPhoneNumber;
        // The first round sends the phone number with an empty password; Register_2 later sends
        // the hashed password.
        m_Register.m_Password = string.Empty;
        m_Register.m_Len_Password = 0;
        m_Register.l_OpenID = UToken.m_UCD.m_LenOpenID;
        m_Register.str_OpenID = UToken.m_UCD.m_strTokenOpenID;
        m_JFSocket = new JFSocket();
        m_JFSocket.StartConnect();
        m_JFSocket.SendMessage(m_Register, SockeInfo.REGISTER);
    }
    /// <summary>
    /// 注册 第二轮注册 - 密码
    /// </summary>
    public void Register_2()
    {
        // An empty entry in either password field shows entry 36 before the match check, which
        // shows entry 2.
        if (!m_UCR.CheckNullNewPassword() || !m_UCR.CheckNullOldPassword())
        {
            GeneText(36);
            return;
        }

        if (!m_UCR.CheckPassword())///检查新旧密码是否一致
        {
            GeneText(2);
            return;
        }
        m_Register.m_Len_PhoneNumber = m_UCR.m_Len_PhoneNumber;
        m_Register.m_PhoneNumber = m_UCR.m_strPhoneNumber;
        m_Register.m_Password = LoginAndCreate.Md5Sum(m_UCR.m_strPassword_New);
        // The length is the byte count of the hash string, not of the plain password.
        byte[] t_data = System.Text.Encoding.Default.GetBytes(m_Register.m_Password);
        m_Register.m_Len_Password = (ushort)t_data.Length;
        m_Register.l_OpenID = UToken.m_UCD.m_LenOpenID;
        m_Register.str_OpenID = UToken.m_UCD.m_strTokenOpenID;
        m_JFSocket = new JFSocket();
        m_JFSocket.StartConnect();
        m_JFSocket.SendMessage(m_Register, SockeInfo.REGISTER);
    }

    //set phone number
    public void SetPhoneNumber(string str)
    {
        m_UCR.m_strPhoneNumber = str;
        byte[] t_data = System.Text.Encoding.Default.GetBytes(str);
        m_UCR.m_Len_PhoneNumber = (ushort)t_data.Length;
        // Eleven characters are needed before code sending is allowed; the send button's state is
        // handed to USendCode through m_UnClick.
        if(str.Length ==11)
        {
            m_SendCode.m_UnClick = 1;
        }
    }
    //set password 1
    public void SetPasswordOld(string password)
    {
        m_UCR.m_strPassword_Old = password;
        byte[] t_data = System.Text.Encoding.Default.GetBytes(password);
        m_UCR.m_Len_Password_Old = (ushort)t_data.Length;
    }
    //set password 2
    public void SetPasswordNew(string passeword)
    {
        m_UCR.m_strPassword_New = passeword;
        byte[] t_data = System.Text.Encoding.Default.GetBytes(passeword);
        m_UCR.m_Len_Password_New = (ushort)t_data.Length;
    }
    //register enter
    public void StartLogin()
    {
        if (!m_UCR.CheckNullAccount())
        {
            GeneText(37);
            return;
        }

        //should check gene check or not pass
        {//检查验证码是否通过 - 发送发送验证码的时候需要检查 - 并操之
            if (!m_UCR.CheckCode())
            {
                GeneText(29);
                return;
            }
        }

        {//检查密码的可行性
            // StartLogin runs all of Register_1's and Register_2's checks in the same order before
            // sending a login with the phone as the account.
            if (!m_UCR.CheckNullNewPassword() || !m_UCR.CheckNullOldPassword())
            {
                GeneText(36);
                return;
            }
            if (!m_UCR.CheckPassword())///检查新旧密码是否一致
            {
                GeneText(2);
                return;
            }
        }

        m_LInfo.m_Len_strAccount = m_UCR.m_Len_PhoneNumber;
        m_LInfo.strAccount = m_UCR.m_strPhoneNumber;
        m_LInfo.strPassword = LoginAndCreate.Md5Sum(m_UCR.m_strPassword_New);
        // Here the length is taken from the character count of the hash string.
        m_LInfo.m_Len_Password = (ushort)m_LInfo.strPassword.Length;
        m_LInfo.m_LenToken = UToken.m_UCD.m_LenToken;
        m_LInfo.strToken = UToken.m_UCD.m_strTokenKey;
        m_LInfo.m_LenOpenID = UToken.m_UCD.m_LenOpenID;
        m_LInfo.m_strOpenID = UToken.m_UCD.m_strTokenOpenID;
        m_JFSocket = new JFSocket();
        m_JFSocket.StartConnect();
        m_JFSocket.SendMessage(m_LInfo, SockeInfo.LOGIN);

    }

    //SetCodeMsg
    public void SetCode(string code)
    {
        m_UCR.m_WriteCode = code;
    }
    //SendCode
    public void SendCode()
    {
        // The code is requested only if a phone number has been entered. The returned code is kept
        // as the expected value, and the send button is put into a 60-second wait.
        if (m_UCR.m_Len_PhoneNumber != 0)
        {
            m_UCR.m_GeneCode = m_CC.SendCode(m_UCR.m_strPhoneNumber);
            m_SendCode.m_UnClick = 2;
            m_SendCode.m_backTime = 60;
        }
        else
        {
            GeneText(37);
        }

    }
    /// <summary>
    /// The index selects a language table entry. A new text object is spawned under m_Par for each
    /// call.
    /// </summary>
    public void GeneText(int index)
    {
        GameObject t_Obj = GameObject.Instantiate<GameObject>(m_Prefab, m_Par);
        Text t_Text = t_Obj.GetComponent<Text>();
        t_Text.text = ParXmlLanguage.LangList[index];
    }
    #endregion

}
