/*
 * Holds the state of the wallet transfer and trade-password form. Input callbacks store the
 * address, amount, passwords and verification code, and WriteAmount normalizes the amount to four
 * decimals and derives the fee and total. The three GetErrorType methods validate different
 * subsets of these fields. The destination address is static, so every instance shares it and
 * WalletClear clears it. Update reacts to a card picked through WalletGetCardValue by clearing the
 * amount and showing that card's range.
 */
using UnityEngine;
using UnityEngine.UI;
public class TransPassJudge : MonoBehaviour
{


	public ErrorType m_Type;
	public static string TransLoaction = string.Empty;
	public string TransAmount;
	public string TransPass = string.Empty;
	public string Confirm_TransPass = string.Empty;
	public string TransPhoneCode = string.Empty;
	public InputField m_Amount;
	public Text m_Fee;
	public Text m_AllAmount;
	public Text m_AmountTip;
	public Text TransOUTTips;
	/// <summary>
	/// WalletGetCardValue.OnClick sets b_ReadValue and this clears it, so the tip is rebuilt once
	/// per pick.
	/// </summary>
	void Update()
	{
		if (WalletGetCardValue.b_ReadValue)
		{
			m_Amount.text = null;
			m_AmountTip.text = ParXmlLanguage.LangList[454] + WalletGetCardValue.s_value + "-" + WalletGetCardValue.e_value + " ACET";
			WalletGetCardValue.b_ReadValue = false;
		}
	}
	public void WriteLocation(string str)
	{
		TransLoaction = str;
	}
	/// <summary>
	/// Example with a transactionFee cost of 0.01: "12.5" becomes "12.5000", the fee 0.125 formats
	/// as "0.1250" and the total as "12.6250". An empty input sets fee and total to zero and
	/// re-activates the field's first child.
	/// </summary>
	public void WriteAmount(string str)
	{
		if (str != string.Empty)
		{
			string value = GetNumber(str);
			TransAmount = value;
			m_Amount.text = value;
			m_Fee.text = GetNumber((float.Parse(value) * StateValueParse.GetCostByName("transactionFee").cost).ToString("#0.0000"));
			m_AllAmount.text = GetNumber((float.Parse(m_Fee.text) + float.Parse(m_Amount.text)).ToString("#0.0000"));
		}
		else
		{
			TransAmount = string.Empty;
			m_Fee.text = "0.0000";
			m_Amount.text = string.Empty;
			m_Amount.transform.GetChild(0).gameObject.SetActive(true);
			m_AllAmount.text = "0.0000";
		}
	}
	public void WritePass(string str)
	{
		TransPass = str;
	}
	public void WriteConfirmPass(string str)
	{
		Confirm_TransPass = str;
	}
	public void WritePhoneCode(string str)
	{
		TransPhoneCode = str;
	}
	/// <summary>
	/// Splits on '.'. A whole number gets ".0000", and a fraction is padded with zeros and cut to
	/// four digits, so "7.25" gives "7.2500" and "7.123456" gives "7.1234". More than one dot
	/// returns an empty string.
	/// </summary>
	public string GetNumber(string str)//将输入的转换位标标准格式 1000.0000
	{
		string[] Arry_value = str.Split('.');
		if (Arry_value.Length == 1)
		{
			str = Arry_value[0] + ".0000";
		}
		else if (Arry_value.Length == 2)
		{
			string fraction = Arry_value[1] + "0000";
			str = Arry_value[0] + "." + fraction.Substring(0, 4);
		}
		else
		{
			str = string.Empty;
		}
		return str;
	}

	public void TransOut()
	{
		//转出Tips
		TransOUTTips.text = "    " + ParXmlLanguage.LangList[573] + TransLoaction + ParXmlLanguage.LangList[574] + m_Amount.text + " ACET ,  " + ParXmlLanguage.LangList[17] + ":" + m_Fee.text + " ACET," + ParXmlLanguage.LangList[575] + WalletGetCardValue.m_CardName;
	}
	/// <summary>
	/// Checks in order, and the first failure wins: both passwords exactly six characters, then
	/// equal, then the code equal to PhoneCode.m_Code. Every input reaches one of the later
	/// branches, so neither this method nor the other two checks ever returns Error.
	/// </summary>
	public ErrorType GetErrorType_1() // 交易验证
	{
		m_Type = ErrorType.Error;
		if (TransPass == null || Confirm_TransPass == null || TransPass.Length != 6 || Confirm_TransPass.Length != 6)
		{
			m_Type = ErrorType.Null;
		}
		else if (Confirm_TransPass != TransPass)
		{
			m_Type = ErrorType.NotSame;
		}
		else if (TransPhoneCode == null || TransPhoneCode != PhoneCode.m_Code)
		{
			m_Type = ErrorType.CodeError;
		}
		else
		{
			m_Type = ErrorType.Suc;
		}
		return m_Type;
	}
	/// <summary>
	/// Same as GetErrorType_1 without the confirmation field.
	/// </summary>
	public ErrorType GetErrorType_2()//重设交易密码验证
	{
		m_Type = ErrorType.Error;
		if ((TransPass == null || TransPass.Length != 6))
		{
			m_Type = ErrorType.Null;
		}
		else if (TransPhoneCode == null || TransPhoneCode != PhoneCode.m_Code)
		{
			m_Type = ErrorType.CodeError;
		}
		else
		{
			m_Type = ErrorType.Suc;
		}
		return m_Type;
	}
	/// <summary>
	/// A card ID of 0, the value that ClearCardValue and ClearTransDetiles set, is reported as
	/// CodeError.
	/// </summary>
	public ErrorType GetErrorType_3() // 转出验证
	{
		m_Type = ErrorType.Error;
		if ((TransAmount == null || TransLoaction == null) || (TransAmount == string.Empty || TransLoaction == string.Empty))
		{
			m_Type = ErrorType.Null;
		}
		else if (WalletGetCardValue.m_CardID == 0)
		{
			m_Type = ErrorType.CodeError;
		}
		else
		{
			m_Type = ErrorType.Suc;
		}
		return m_Type;
	}
	/// <summary>
	/// Resets only the displayed amount, tip, fee and total; WalletClear clears TransAmount and the
	/// password fields.
	/// </summary>
	public void ResetInput()
	{
		m_Amount.text = string.Empty;
		m_AmountTip.text = null;
		m_Fee.text = "0.0000";
		m_AllAmount.text = "0.0000";
	}
	public enum ErrorType
	{
		Error,
		Null,
		NotSame,
		CodeError,
		Suc
	}

}
