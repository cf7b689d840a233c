/*
 * Handles a password reset form. Input callbacks store the new password, its confirmation and a
 * verification code; Send checks them locally, and Msg sends the password over the battle socket's
 * wallet channel. Results come back through the shared BattleSocketMsg.Ins.m_Msg_RWI queue, which
 * Update peeks each frame and passes to RecMsg. RecMsg shows a localized tip under the WalletTips
 * object and removes from the queue only the two results it recognises. ButtonClick.m_Click is
 * cleared when a request goes out and set again while a result is queued.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class PassChange : MonoBehaviour
{
	protected BattleTransMsg m_BRTM;
	protected BattleSocket m_BattleSocket;
	public GameObject m_Pre;
	Transform WalletTips;
	PanelManage m_PanManager;
	//--------------------------
	public string Pass;
	public string ConfirmPass;
	public string m_PhoneCode;
	/// <summary>
	/// Finds the tip parent and the panel manager by tag each time the component is enabled;
	/// RecMsg, Send and SendPhoneCode depend on both, and this throws if either tagged object is
	/// missing.
	/// </summary>
	void OnEnable()
	{
		WalletTips = GameObject.FindGameObjectWithTag("WalletTips").transform;
		m_PanManager = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();

	}

	/// <summary>
	/// Peeks rather than dequeues, so RecMsg decides whether to remove the entry; Query_Pass polls
	/// the same shared queue in the same way.
	/// </summary>
	void Update()
	{
		if (BattleSocketMsg.Ins.m_Msg_RWI.Count != 0)
		{
			RecMsg(BattleSocketMsg.Ins.m_Msg_RWI.Peek());
			ButtonClick.m_Click = true;
		}
	}
	/// <summary>
	/// Each call instantiates a tip from m_Pre at zero scale and enlarges it only for the two
	/// handled results. A success also clears the typed inputs and the shared PhoneCode.m_Code and
	/// returns to the previous panel; any other result is logged and not dequeued.
	/// </summary>
	public void RecMsg(RecieveWalletInfo RWI)
	{
		GameObject obj = GameObject.Instantiate(m_Pre, WalletTips);
		obj.GetComponent<Transform>().localScale = new Vector3(0, 0, 0);
		if (RWI == RecieveWalletInfo._Transaction_Result_Error_The_Same_Password_)
		{
			BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
			obj.GetComponent<Text>().text = ParXmlLanguage.LangList[35];
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);

		}
		else if (RWI == RecieveWalletInfo._Transaction_Result_ResetPassword_Success_)
		{
			BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
			obj.GetComponent<Text>().text = ParXmlLanguage.LangList[75];
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.GetComponent<Transform>().localPosition = new Vector3(0, -296f, 0);
			InputClear();
			PhoneCodeClear();
			m_PanManager.backPrePanel();
		}
		else
		{
			Debug.Log("ResetPassError" + RWI);
		}
	}
	/// <summary>
	/// m_lenPassword holds the byte count of the value returned by LoginAndCreate.Md5Sum under
	/// Encoding.Default, or 0 when that value is null or empty.
	/// </summary>
	public void Msg()
	{
		m_BRTM = new BattleTransMsg();
		m_BRTM.m_btHandleType = 4;
		m_BRTM.m_strPassword = LoginAndCreate.Md5Sum(Pass);//密码
		if (m_BRTM.m_strPassword == string.Empty || m_BRTM.m_strPassword == null)
		{
			m_BRTM.m_lenPassword = 0;
		}
		else
		{
			byte[] temp_Password = System.Text.Encoding.Default.GetBytes(m_BRTM.m_strPassword);
			m_BRTM.m_lenPassword = (ushort)temp_Password.Length;
		}

		// The socket is looked up again through the tagged panel manager on every send.
		m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
		m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
		ButtonClick.m_Click = false;
	}
	/// <summary>
	/// Checks run in order and the first failure decides the tip: both entries must be exactly six
	/// characters, then equal, then the code must equal PhoneCode.m_Code. Only when all pass is Msg
	/// called, so "123456" with "12345" shows the length tip, not the mismatch tip.
	/// </summary>
	public void Send()
	{
		GameObject obj = GameObject.Instantiate(m_Pre, WalletTips);
		obj.transform.localScale = new Vector3(0, 0, 0);
		if ((Pass == null || ConfirmPass == null) || (Pass == string.Empty || ConfirmPass == string.Empty) || Pass.Length != 6 || ConfirmPass.Length != 6)
		{
			obj.GetComponent<Text>().text = ParXmlLanguage.LangList[65];
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
		}
		else if (Pass != ConfirmPass)
		{
			obj.GetComponent<Text>().text = ParXmlLanguage.LangList[66];
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
		}
		else if (m_PhoneCode == null || m_PhoneCode != PhoneCode.m_Code)
		{
			obj.GetComponent<Text>().text = ParXmlLanguage.LangList[71];
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.GetComponent<Transform>().localPosition = new Vector3(0, -250, 0);
		}
		else
		{
			Msg();
		}
	}
	public void WritePass(string str)
	{
		Pass = str;
	}
	public void WriteConfirmPass(string str)
	{
		ConfirmPass = str;
	}
	public void WriteCode(string str)
	{
		m_PhoneCode = str;
	}
	/// <summary>
	/// Shows the account text from index 7 onward between two localized strings. An 11-character
	/// account shows its last 4 characters, and an account shorter than 7 characters makes
	/// Substring throw.
	/// </summary>
	public void SendPhoneCode()
	{
		GameObject obj = GameObject.Instantiate(m_Pre, WalletTips);
		obj.GetComponent<Text>().text = ParXmlLanguage.LangList[72] + (PeopleData.GetInstance().m_curAcc.m_Account.Substring(7)) + ParXmlLanguage.LangList[73];
		obj.transform.localPosition = Vector3.zero;
		// Making it the last sibling draws it above earlier tips under WalletTips before its final
		// position is set.
		obj.GetComponent<RectTransform>().SetAsLastSibling();
		obj.GetComponent<Transform>().localPosition = new Vector3(0f, -485, 0f);
	}

	public void InputClear()
	{
		Pass = string.Empty;
		ConfirmPass = string.Empty;
		m_PhoneCode = string.Empty;
	}
	/// <summary>
	/// With the shared code set to null, any typed code fails the check in Send until
	/// PhoneCode.m_Code is assigned again.
	/// </summary>
	public void PhoneCodeClear()
	{
		PhoneCode.m_Code = null;
	}
	/// <summary>
	/// Clears only this component's inputs and leaves the shared PhoneCode.m_Code as it is.
	/// </summary>
	void OnDisable()
	{
		InputClear();
	}
}
