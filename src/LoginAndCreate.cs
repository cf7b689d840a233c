/*
 * Builds the request packets a login screen sends: registration, login and password change. Start
 * creates the three packet objects once and fills their fixed header fields. The setter methods
 * then fill in user strings along with their byte lengths. The button handlers check static state
 * held by other panels and, if every check passes, open a fresh JFSocket and send one packet.
 * Passwords are stored as lowercase MD5 hex. Login also reads and writes the current account kept
 * in PeopleData. Two small holder classes follow: RC4-style key state and shared static key
 * buffers.
 */
using System;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// login
/// </summary>
public class LoginAndCreate:MonoBehaviour
{
    /// <summary>
    /// Replaced by a new instance on every send, so only the socket from the latest request stays
    /// reachable, including in OnApplicationQuit.
    /// </summary>
    public JFSocket mJFSocket;
    /// <summary>
    /// Each string field in these packets is paired with a ushort length field. That length is the
    /// string's byte count under Encoding.Default, not its character count, so multibyte characters
    /// make it larger than string.Length.
    /// </summary>
    protected RegisterInfo m_Register;
    protected LoginInfo m_Login;
    protected ChangePasswordInfo m_CP_Info;


    public static bool m_OnCode = false;
    /// <summary>
    /// Prefab cloned under m_Pos for every validation message; it must carry a Text component and a
    /// RectTransform.
    /// </summary>
    public GameObject m_Msg;
    public Transform m_Pos;


    /// <summary>
    /// Must run before any setter or button handler, because they all dereference m_Register,
    /// m_Login or m_CP_Info; calling one earlier throws NullReferenceException.
    /// </summary>
    void Start()
    {
        //协议对象赋值
        #region REGISTER
        m_Register = new RegisterInfo();

        m_Register.m_CenterType = 1;
        m_Register.m_clientVersion = StartRead.m_ClientVersion;
        byte[] temp_Client = System.Text.Encoding.Default.GetBytes(m_Register.m_clientVersion);
        // Casting to ushort keeps only the low 16 bits, so a string longer than 65535 bytes gets a
        // wrapped length; for example, 70000 bytes becomes 4464.
        m_Register.m_Len_ClientVersion = (ushort)temp_Client.Length;
        m_Register.m_macAddress = NetworkInfo.GetMacAddress();
        byte[] temp_Mac = System.Text.Encoding.Default.GetBytes(m_Register.m_macAddress);
        m_Register.m_Len_MacAddress = (ushort)temp_Mac.Length;

        // Optional strings are sent as an empty value with a zero length rather than left null.
        m_Register.m_Len_PCIP = 0;
        m_Register.m_PCIP = string.Empty;

        m_Register.m_phoneLogin = 1;
        m_Register.m_Platformtype = 2;
        m_Register.m_ServerID = 0;
        m_Register.m_ServerType = 0;

        // The three packets differ only by this ID here: 22002 for register, 22001 for login and
        // 22003 for change password.
        m_Register.m_usPacketID = 22002;
        m_Register.m_usPacketTick = 0;

        m_Register.m_Len_strInvitecode = 0;
        m_Register.m_strInvitecode = string.Empty;
        #endregion

        #region LOGIN
        m_Login = new LoginInfo();
        m_Login.m_usPacketID = 22001;
        m_Login.m_ServerType = 0;
        m_Login.m_ServerID =0;
        m_Login.m_usPacketTick = 0;
        m_Login.dwCenterType = 1;
        m_Login.dwPlatformType = 2;
        m_Login.clientversion = StartRead.m_ClientVersion;
        byte[] temp_Client_Login = System.Text.Encoding.Default.GetBytes(m_Login.clientversion);
        m_Login.m_Len_ClientVersion =(ushort)temp_Client_Login.Length;
        m_Login.strMacAddress = NetworkInfo.GetMacAddress();
        byte[] temp_Mac_Login = System.Text.Encoding.Default.GetBytes(m_Login.strMacAddress);
        m_Login.m_Len_MacAddress = (ushort)temp_Mac_Login.Length;
        m_Login.m_Len_PCIP = 0;
        m_Login.strPCIP = string.Empty;
        m_Login.m_LenToken = 0;
        m_Login.strToken = string.Empty;
        m_Login.m_LenOpenID = 0;
        m_Login.m_strOpenID = string.Empty;
        m_Login.ullBigAccountIDClient =0;
        m_Login.loginTime = 20180319;
        m_Login.serverID = 0;
        m_Login.isAdult = 0;
        m_Login.vipType = 0;
        m_Login.phoneLogin = 1;
        m_Login.dwExpired =0;
        #endregion

        #region CHANGE_PASSWORD
        // Only header fields are set here; account, password, old password and the change type are
        // filled in later by the SetCP setters and the handlers.
        m_CP_Info = new ChangePasswordInfo();
        m_CP_Info.m_usPacketID = 22003;
        m_CP_Info.m_ServerType = 0;
        m_CP_Info.m_ServerID=0;
        m_CP_Info.m_usPacketTick = 0;
        #endregion
    }
    /// <summary>
    /// register phone
    /// </summary>
    public void SetRegisterAmount(string amount)
    {
        m_Register.m_PhoneNumber = amount;
        // A null amount does not match string.Empty, so it reaches Encoding.GetBytes, which throws
        // ArgumentNullException.
        if (amount==string.Empty)
        {
            m_Register.m_Len_PhoneNumber = 0;
        }
        else
        {
            byte[] temp_Phone = System.Text.Encoding.Default.GetBytes(m_Register.m_PhoneNumber);
            m_Register.m_Len_PhoneNumber = (ushort)temp_Phone.Length;
        }
    }


    /// <summary>
    /// register nicname
    /// </summary>
    public void SetRegisterName(string idname)
    {
        m_Register.m_strName = idname;
        if (idname==string.Empty)
        {
            m_Register.m_Len_strName = 0;
        }
        else
        {
            byte[] temp_Name = System.Text.Encoding.Default.GetBytes(m_Register.m_strName);
            m_Register.m_Len_strName = (ushort)temp_Name.Length;
        }
    }

    public void SetRegisterID(string id)
    {
        m_Register.m_strID = id;
        if (id == string.Empty)
        {
            m_Register.m_Len_strID = 0;
        }
        else
        {
            byte[] tempID = System.Text.Encoding.Default.GetBytes(m_Register.m_strID);
            m_Register.m_Len_strID = (ushort)tempID.Length;
        }
    }

    /// <summary>
    /// application exit and abort socket
    /// </summary>
    void OnApplicationQuit()
    {
        // Both conditions guard against quitting before any request was sent, when mJFSocket is
        // still null or has no thread.
        if (mJFSocket != null && mJFSocket.m_thread!=null)
        {
            mJFSocket.m_thread.Abort();
            mJFSocket.Closed();

        }
    }
    /// <summary>
    /// register psd
    /// </summary>
    public void SetRegisterPassword(string password)
    {
        // The hash is computed before the empty check, so an empty password still stores the MD5
        // of "" while its length is set to 0. A non-empty password always yields a length of 32,
        // because the hex digest is fixed-size.
        m_Register.m_Password = Md5Sum(password);
        if (password==string.Empty)
        {
            m_Register.m_Len_Password = 0;
        }
        else
        {
            byte[] temp_Password = System.Text.Encoding.Default.GetBytes(m_Register.m_Password);
            m_Register.m_Len_Password =(ushort)temp_Password.Length;     
        }
    }

    /// <summary>
    /// login phone
    /// </summary>
    public void SetLoginAmount(string amount)
    {
        // Also written to PeopleData so that LoginAccount can later read the account back from
        // there.
        PeopleData.GetInstance().m_curAcc.m_Account = amount;
        m_Login.strAccount = amount;
        if (amount == string.Empty)
        {
            m_Login.m_Len_strAccount = 0;
        }
        else
        {
            byte[] temp_Phone = System.Text.Encoding.Default.GetBytes(m_Login.strAccount);
            m_Login.m_Len_strAccount = (ushort)temp_Phone.Length;
        }
    }

    /// <summary>
    /// The plain text is always saved to m_NoMD5_Password, even when it is null. A null value
    /// leaves the packet's password untouched. An empty value clears the packet fields but not
    /// m_curAcc.m_Password. A non-empty value stores the hash in both the packet and
    /// m_curAcc.m_Password.
    /// </summary>
    public void SetLoginPassword(string password)
    {
        PeopleData.GetInstance().m_curAcc.m_NoMD5_Password = password;
        if (password != null)
        {
            if (password == string.Empty)
            {
                m_Login.strPassword = string.Empty;
                m_Login.m_Len_Password = 0;
            }
            else
            {
                m_Login.strPassword = Md5Sum(password);
                byte[] temp_Password = System.Text.Encoding.Default.GetBytes(m_Login.strPassword);
                m_Login.m_Len_Password = (ushort)temp_Password.Length;
                PeopleData.GetInstance().m_curAcc.m_Password = m_Login.strPassword;
            }
        }
    }

    /// <summary>
    /// Copies an already hashed password as is; LoginAccount uses this when only the stored hash is
    /// available.
    /// </summary>
    public void SetLoginPasswordNoMD5(string password)
    {
        m_Login.strPassword = password;
        if (password == string.Empty)
        {
            m_Login.m_Len_Password = 0;
        }
        else
        {
            byte[] temp_Password = System.Text.Encoding.Default.GetBytes(m_Login.strPassword);
            m_Login.m_Len_Password = (ushort)temp_Password.Length;
        }
    }

    public void SetWriteLogin(bool curAcc)
    {
        if (true == curAcc)
        {
            PeopleData.GetInstance().m_curAcc.isSafeAccount = 1;
        }
        else
        {
            PeopleData.GetInstance().m_curAcc.isSafeAccount = 0;
        }
    }
    /// <summary>
    /// True sets both flags, but false clears only isSafePassword and leaves isSafeAccount
    /// unchanged.
    /// </summary>
    public void SetWritePassword(bool curPass)
    {
        if (true == curPass)
        {
            PeopleData.GetInstance().m_curAcc.isSafeAccount = 1;
            PeopleData.GetInstance().m_curAcc.isSafePassword = 1;
        }
        else
        {
            PeopleData.GetInstance().m_curAcc.isSafePassword = 0;
        }
    }

    /// <summary>
    /// Clears both stored password forms on every saved account whose name matches, including
    /// duplicates; if nothing matches, nothing changes.
    /// </summary>
    public void ClearLoginPassword(string acc)
    {
        foreach (var item in PeopleData.GetInstance().m_AccLists)
        {
            if (item.m_Account == acc)
            {
                item.m_NoMD5_Password = string.Empty;
                item.m_Password = string.Empty;
            }
        }
    }

    public void SetCPAmount(string amount)
    {
        m_CP_Info.m_strAccount = amount;
        if (amount==string.Empty)
        {
            m_CP_Info.m_Len_strAccount = 0;
        }
        else
        {
            byte[] temp_Phone = System.Text.Encoding.Default.GetBytes(m_CP_Info.m_strAccount);
            m_CP_Info.m_Len_strAccount = (ushort)temp_Phone.Length;
        }
    }

    public void SetCPPassword(string password)
    {
        m_CP_Info.m_strPassword = Md5Sum(password);
        if (password==string.Empty)
        {
            m_CP_Info.m_Len_strPassword = 0;
        }
        else
        {
            byte[] temp_Password = System.Text.Encoding.Default.GetBytes(m_CP_Info.m_strPassword);
            m_CP_Info.m_Len_strPassword = (ushort)temp_Password.Length;
        }
    }

    public void SetInviteCode(string code)
    {
        m_Register.m_strInvitecode = code;
        if (code==string.Empty)
        {
            m_Register.m_Len_strInvitecode = 0;
        }
        else
        {
            byte[] temp_Code = System.Text.Encoding.Default.GetBytes(m_Register.m_strInvitecode);
            m_Register.m_Len_strInvitecode = (ushort)temp_Code.Length;
        }
    }

    /// <summary>
    /// Hashes the password even when it is empty, following the same pattern as
    /// SetRegisterPassword.
    /// </summary>
    public void SetCPPOldassword(string password)
    {
        m_CP_Info.m_strOldPassword = Md5Sum(password);
        if (password==string.Empty)
        {
            m_CP_Info.m_Len_strOldPassword =0;
        }
        else
        {
            byte[] temp_Password = System.Text.Encoding.Default.GetBytes(m_CP_Info.m_strOldPassword);
            m_CP_Info.m_Len_strOldPassword = (ushort)temp_Password.Length;
        }
    }
    /// <summary>
    /// md5
    /// </summary>
    public static string Md5Sum(string input)
    {
        // Create a new MD5 instance.
        System.Security.Cryptography.MD5 md5Hasher =  System.Security.Cryptography.MD5.Create();
        // Convert the input string to a byte array and compute the hash.
        byte[] data = md5Hasher.ComputeHash(Encoding.ASCII.GetBytes(input));
        // Create a new Stringbuilder to collect the bytes and create a string.
        StringBuilder builder = new StringBuilder();
        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            // "x2" pads each byte to two lowercase digits, for example 0x0A becomes "0a", which
            // keeps the output at exactly 32 characters.
            builder.Append(data[i].ToString("x2"));
        }
        // Return the hexadecimal string.
        return builder.ToString();
    }

    /// <summary>
    /// button sure get phone msg
    /// </summary>
    public void RegisterAccount()
    {

        // Checks run in a fixed order, and only the first failure is shown. The typed phone must
        // be exactly 11 characters, and the packet's phone field must also be set. The checks then
        // cover the verification code, password strength, password match, nickname, ID check and
        // invite code, read from static flags on other panels.
        if (PhoneCode.m_WritePhone == null || PhoneCode.m_WritePhone == string.Empty || PhoneCode.m_WritePhone.Length != 11)
        {
            // The message clone is parented to m_Pos, its scale is reset to one, it is placed 600
            // units up, and it is moved to last sibling so it draws above the other children.
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[28];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }


        else
        if (m_Register.m_PhoneNumber == null || m_Register.m_PhoneNumber == string.Empty)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[174];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else
        if (PhoneCode.m_Code != PhoneCode.m_WriteCode)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[29];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else if (PasswordBitPan.m_PasswordBit == false)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[30];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }

        else if (PasswordPan.m_bOldAndNew == false)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[31];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }

        else if (m_Register.m_Len_strName == 0)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[32];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }

        else if(IDCode.m_curIDQue == false)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[33];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else if (m_Register.m_Len_strInvitecode != 0 && m_Register.m_Len_strInvitecode != 6)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[34];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else
        {
            // The open-ID fields are not set in Start; they are cleared here just before sending.
            m_Register.l_OpenID = 0;
            m_Register.str_OpenID = string.Empty;
            // Every request creates and connects a new socket; the earlier mJFSocket reference is
            // overwritten, not closed here.
            mJFSocket = new JFSocket();
            mJFSocket.StartConnect();
                mJFSocket.SendMessage(m_Register, SockeInfo.REGISTER);
        }
    }
    public static bool m_StartReg = false;

    /// <summary>
    /// Runs the same phone, code and password checks as registration, but without the packet-phone,
    /// name, ID and invite checks. The account and new password must already be in m_CP_Info from
    /// SetCPAmount and SetCPPassword.
    /// </summary>
    public void ForgetPassword()
    {

        if (PhoneCode.m_WritePhone == null || PhoneCode.m_WritePhone == string.Empty || PhoneCode.m_WritePhone.Length != 11)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[28];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }

        else
        if (PhoneCode.m_Code != PhoneCode.m_WriteCode)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[29];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else if (PasswordBitPan.m_PasswordBit == false)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[30];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }

        else if (PasswordPan.m_bOldAndNew == false)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[31];
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else
        {
            // Type 1 marks a reset through phone verification; ChangePassword sends the same
            // packet with type 2.
            m_CP_Info.m_byChangePasswordType = 1;
            mJFSocket = new JFSocket();
            mJFSocket.StartConnect();
            mJFSocket.SendMessage(m_CP_Info, SockeInfo.FORGET_PASSWORD);
        }
    }

    /// <summary>
    /// ChangePwMsg is called first so that PwMsg is current. The values 0, 1 and 2 each show a
    /// message and stop; any other value sends the request. PwMsg is reset to 0 on every path so
    /// the next click starts from zero.
    /// </summary>
    public void ChangePassword()
    {
        PasswordPan.ChangePwMsg();
        if (PasswordPan.PwMsg == 1)
        {
            PasswordPan.PwMsg = 0;
            // Messages from this handler and LoginAccount end up 250 units below m_Pos, while
            // registration messages sit 600 above.
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[35];
            temp.transform.localPosition = Vector3.one;
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            temp.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
        }

        else if(  PasswordPan.PwMsg == 2)
        {
            PasswordPan.PwMsg = 0;
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[31];
            temp.transform.localPosition = Vector3.one;
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            temp.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
        }
        else if (PasswordPan.PwMsg == 0)
        {
            PasswordPan.PwMsg = 0;
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[36];
            temp.transform.localPosition = Vector3.one;
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            temp.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
        }
        else
        {
            PasswordPan.PwMsg = 0;
            m_CP_Info.m_byChangePasswordType = 2;
            // The account is taken from the current PeopleData account, overwriting anything
            // SetCPAmount stored earlier.
            m_CP_Info.m_Len_strAccount = PeopleData.GetInstance().m_curAcc.m_Len_Account;
            m_CP_Info.m_strAccount = PeopleData.GetInstance().m_curAcc.m_Account;
            mJFSocket = new JFSocket();
            mJFSocket.StartConnect();
            Debug.Log("连接成功");
            // Change and forget share the FORGET_PASSWORD message type; only
            // m_byChangePasswordType tells them apart.
            mJFSocket.SendMessage(m_CP_Info, SockeInfo.FORGET_PASSWORD);
        }

    }
    /// <summary>
    /// button login
    /// </summary>
    public void LoginAccount()
    {

        // Login requires both a current account name and a stored hashed password in PeopleData,
        // whether set by the setters or loaded with a saved account.
        if (PeopleData.GetInstance().m_curAcc.m_Account == null || PeopleData.GetInstance().m_curAcc.m_Account == string.Empty)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[37];
            temp.transform.localPosition = Vector3.one;
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            temp.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
        }
        else if (PeopleData.GetInstance().m_curAcc.m_Password == null || PeopleData.GetInstance().m_curAcc.m_Password == string.Empty)
        {
            GameObject temp = Instantiate(m_Msg, m_Pos);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[38];
            temp.transform.localPosition = Vector3.one;
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            temp.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
        }

        else
        {

            // The packet is rebuilt from PeopleData on every click, so earlier setter calls on
            // m_Login are overwritten.
            SetLoginAmount(PeopleData.GetInstance().m_curAcc.m_Account);
            SetLoginPassword(PeopleData.GetInstance().m_curAcc.m_NoMD5_Password);
            // SetLoginPassword leaves the packet untouched when no plain text is stored, so the
            // saved hash is copied in directly instead. This lets a remembered account log in
            // without its plain password.
            if (PeopleData.GetInstance().m_curAcc.m_NoMD5_Password == null)
            {
                SetLoginPasswordNoMD5(PeopleData.GetInstance().m_curAcc.m_Password);
            }
            mJFSocket = new JFSocket();
            mJFSocket.StartConnect();
                mJFSocket.SendMessage(m_Login, SockeInfo.LOGIN);
        }
    }
}

/// <summary>
/// State for an RC4-style key schedule: two indices plus a table. Nothing in this file creates or
/// reads it.
/// </summary>
public class rc4_key_st
{
    public uint x, y;
    /// <summary>
    /// One entry per possible byte value, held as uint.
    /// </summary>
    public uint[] data = new uint[256];
    public rc4_key_st()
    {
    }
};

/// <summary>
/// Four static 256-byte buffers, one each for the send and receive directions in two variants.
/// Being static, they are shared by every user in the process.
/// </summary>
public class SecurityCode
{
    public SecurityCode()
    {
    }
    // Key placeholders: supply the real key material from configuration.
    public static byte[] szSecuritySendKeyAT = new byte[256];
    public static byte[] szSecurityRecvKeyAT = new byte[256];
    public static byte[] szSecurityRecvKey = new byte[256];
    public static byte[] szSecuritySendKey = new byte[256];
}
