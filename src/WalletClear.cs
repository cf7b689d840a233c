/*
 * Clears the transfer form state held by a TransPassJudge, including its static address and the
 * static card selection, and runs both clears whenever the component is disabled.
 */
using UnityEngine;

public class WalletClear : MonoBehaviour
{
	public TransPassJudge m_Message;
	public void ClearPassInput()
	{
		m_Message.TransPass = string.Empty;
		m_Message.Confirm_TransPass = string.Empty;
		m_Message.TransPhoneCode = string.Empty;
	}
	/// <summary>
	/// Sets the shared code to an empty string, whereas PassChange.PhoneCodeClear sets it to null.
	/// </summary>
	public void ClearPhoneCode()
	{
		PhoneCode.m_Code = string.Empty;
	}
	public void ClearTransDetiles()
	{
		TransPassJudge.TransLoaction = string.Empty;
		m_Message.TransAmount = string.Empty;
		m_Message.m_Fee.text = string.Empty;
		m_Message.m_AmountTip.text = string.Empty;
		WalletGetCardValue.m_CardID = 0;
		WalletGetCardValue.m_CardName = string.Empty;
	}
	void OnDisable()
	{
		ClearPassInput();
		ClearTransDetiles();
	}


}
