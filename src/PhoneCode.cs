/*
 * Runs SMS verification for a phone input field. A six-digit code is drawn from a cryptographic
 * random generator, sent as a JSON POST by the PhonePost coroutine, and compared with what the
 * user types. The m_UnClick value on m_SC_Code or m_PhoneCode gates sending: 0 blocks it, 1 allows
 * it, and 2 marks a code as already sent. A sent code expires after 300 seconds, counted down in
 * Update, and the static fields expose the last phone, code and typed code.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using LitJson;
using UnityEngine.Networking;
using System;
using System.Security.Cryptography;

public class PhoneCode : MonoBehaviour {

	bool m_bAlSend = false;
	protected InputField m_Input;
	public LoginAndCreate m_LAC;
    public SendCode m_SC_Code;
    public PhoneCodeTimer m_PhoneCode;
    public Panduan m_pan;
	public bool m_RegiBt;
	public static string m_WritePhone;
	public static string m_Code;
	public static string m_WriteCode;
	public Transform True_;
	string m_url = "http://203.0.113.26:8086/sms/v2/std/single_send";
	string m_userid = "YOUR_SMS_USER_ID";
	string m_password = "YOUR_SMS_PASSWORD";
	string m_sign = "示例工作室";
	string m_Letter = "0123456789";
	string m_Mobile = string.Empty;
	string m_strRandom =string.Empty;
	string m_strWrite = string.Empty;
	float m_backTime = 300;
	public bool PhoneCodeExist;
	void Awake() {
		m_Input = GetComponent<InputField>();
	}

	void OnEnable() {
		if (m_RegiBt) {
			m_WritePhone = string.Empty;
		}
	}
	public string RandomString()
	{
		string str = string.Empty;
		byte[] buffer = new byte[4];
		using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
		{
			for (int i = 0; i < 6; i ++)
			{
				rng.GetBytes(buffer);
				// Each digit is a random 32-bit value modulo 10 used as a position in m_Letter;
				// for example, 1234567893 gives position 3.
				int digit = (int)(BitConverter.ToUInt32(buffer, 0) % 10);
				str += m_Letter.Substring(digit, 1);
			}
		}
		if (str != string.Empty) {
			// The code is also stored in the static m_Code, which Update clears when the code
			// expires.
			m_Code = str;
			return str;
		}
		else {
			throw new Exception("Phone Code 26");
		}
	}

	public void SendCode() {
		if (m_RegiBt) {
			m_WritePhone = m_Mobile;
		}
        // Sends only in state 1; switching to 2 keeps SetMobile from re-enabling sending for this
        // code.
        if (m_SC_Code.m_UnClick == 1) {
            m_strRandom = RandomString();
            m_SC_Code.m_UnClick = 2;
            m_bAlSend = true;
            m_backTime = 300;
            // The percent-encoded text around the code is sent unchanged as the message content.
            string pszMsg = "%c4%fa%b5%c4%d1%e9%d6%a4%c2%eb%ca%c7%a3%ba" + m_strRandom + "%a3%ac%d3%d0%d0%a7%ca%b1%bc%e45%b7%d6%d6%d3%a1%a3%c7%eb%ce%f0%cf%f2%c8%ce%ba%ce%c8%cb%cc%e1%b9%a9%c4%fa%ca%d5%b5%bd%b5%c4%d1%e9%d6%a4%c2%eb";
            StartCoroutine(PhonePost(m_Mobile, pszMsg));
		}
	}

    public void SendCode_() {
        // This variant sends to the logged-in account name instead of a typed number and is gated
        // by m_PhoneCode.
        m_Mobile = PeopleData.GetInstance().m_curAcc.m_Account;
        if (m_PhoneCode.m_UnClick == 1) {
            
            m_strRandom = RandomString();
            m_PhoneCode.m_UnClick = 2;
            m_bAlSend = true;
            m_backTime = 300;
            string pszMsg = "%c4%fa%b5%c4%d1%e9%d6%a4%c2%eb%ca%c7%a3%ba" + m_strRandom + "%a3%ac%d3%d0%d0%a7%ca%b1%bc%e45%b7%d6%d6%d3%a1%a3%c7%eb%ce%f0%cf%f2%c8%ce%ba%ce%c8%cb%cc%e1%b9%a9%c4%fa%ca%d5%b5%bd%b5%c4%d1%e9%d6%a4%c2%eb";
            StartCoroutine(PhonePost(m_Mobile, pszMsg));
            PhoneCodeTimer.ResetPhoneCodeTime();
        }
    }

	public void SetMobile(string Mobile) {
		m_Mobile = Mobile;
		m_WritePhone = Mobile;
		// An 11-character number enables sending unless a code was already sent; any other length
		// disables it.
		if (Mobile.Length != 11) {
			m_SC_Code.m_UnClick = 0;
		}
		else {
			if (m_SC_Code.m_UnClick != 2) {
				m_SC_Code.m_UnClick = 1;
			}
		}
	}

	public void WriteCode(string code) {
		m_strWrite = code;
		m_WriteCode = code;
		m_pan.isTrue = CalcEqu();
		if (m_pan.isTrue) {
			m_LAC.SetRegisterAmount( m_Mobile);
		}
		if (True_ != null) {
			True_.localScale = new Vector3(1,1,1);
		}
	}
	public void WriteCPCode( string code) {
		m_strWrite = code;
		m_WriteCode = code;
		m_pan.isTrue = CalcEqu();
		if (m_pan.isTrue) {
			m_LAC.SetCPAmount( m_Mobile);
		}
		if (True_ != null ) {
			True_.localScale = new Vector3(1,1,1);
		}
	}

	public bool CalcEqu() {		
		// The empty check matters because m_strRandom is empty after expiry, and an empty entry
		// would otherwise count as a match.
		if (m_strWrite == string.Empty ) {	
			return false;
		}	
		else if (m_strWrite == m_strRandom) {		
			return true;		
		}		
		return false;		
	}

	public void Update() {
		if (m_bAlSend) {
			m_backTime -= Time.deltaTime;
			if (m_backTime <= 0) {
				m_bAlSend = false;
				// m_Code is static, so it is cleared only if it still holds this instance's code
				// and not one written by another PhoneCode.
				if (m_Code == m_strRandom) m_Code = null;
				m_strRandom = string.Empty;
				m_backTime = 300;
			}
		}

        if(PhoneCodeExist == false && m_Input.text == string.Empty) {
            m_SC_Code.m_UnClick = 0;
        }
	}
    /// <summary>
    /// 发送验证码
    /// </summary>
    /// <param name="pszMobis">手机号码数据</param>
    /// <param name="pszMsg">发送信息</param>
    /// <returns></returns>
    public IEnumerator PhonePost(string pszMobis, string pszMsg)
    {
        // Server type 7 switches to a local address, and that address stays in m_url for later
        // calls.
        if (JFSocket.m_serverType == 7)
            m_url = "http://127.0.0.1:8086/sms/v2/std/single_send"; // 本机
        UnityWebRequest request = new UnityWebRequest(m_url, "POST");
        JsonData data = new JsonData();
        data["userid"] = m_userid;
        // The timestamp pads the local month, day, hour, minute and second to two digits each,
        // giving ten characters. The same string is sent as a field and hashed into pwd.
        string timestamp = string.Format("{0:D2}{1:D2}{2:D2}{3:D2}{4:D2}", System.DateTime.Now.Month,
            System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);

        string skey = m_userid + "00000000" + m_password + timestamp;

        data["pwd"] = LoginAndCreate.Md5Sum(skey);
        data["mobile"] = pszMobis;
        data["content"] = pszMsg;
        data["timestamp"] = timestamp;

        data["svrtype"] = "SMS001";
        data["exno"] = "0006";
        data["custid"] = "YOUR_SMS_CUST_ID";
        data["exdata"] = "exdata000002";
        byte[] postBytes = Encoding.Default.GetBytes(data.ToJson());

        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();

        request.SetRequestHeader("Content-Type", "application/json");
        Debug.Log(request.uploadHandler.contentType);

        yield return request.SendWebRequest();

        // Only a 200 response is logged, other status codes are not reported, and the request is
        // disposed either way.
        if (request.responseCode == 200)
        {
            Debug.Log(request.downloadHandler.text);
        }
        request.Dispose();

    }
}
