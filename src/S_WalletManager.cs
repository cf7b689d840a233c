/*
 * Resets the wallet panel's transfer form when the panel is shown, and hides its sub-panels and
 * clears the card selection when the panel is hidden. While the main UI layer is active and
 * b_QRBack is set, which OnEnable does, Escape calls SwitchPanel(false).
 */
using UnityEngine;

public class S_WalletManager : MonoBehaviour
{
	public TransPassJudge m_Message;
	public WalletPanelManager m_Manager;
	public WalletClear m_WalletClear;
	public GameObject m_Pass;
	public static bool b_QRBack = false;
	void OnEnable()
	{
		m_Message.ResetInput();
		m_WalletClear.ClearPassInput();
		b_QRBack = true;

	}
	void OnDisable()
	{
		m_Pass.SetActive(false);
		m_Manager.MyCard.SetActive(false);
		m_Manager.QuaryMyTransPan.SetActive(false);
		ClearCardValue();
		m_Manager.ResetCard();
		m_Manager.StopIE();
	}
	/// <summary>
	/// Clears the static card selection shared with WalletGetCardValue and TransPassJudge.
	/// Resetting b_ReadValue stops TransPassJudge.Update from rebuilding the range tip.
	/// </summary>
	public void ClearCardValue()
	{
		WalletGetCardValue.s_value = string.Empty;
		WalletGetCardValue.e_value = string.Empty;
		WalletGetCardValue.m_CardID = 0;
		WalletGetCardValue.m_CardName = string.Empty;
		WalletGetCardValue.b_ReadValue = false;
	}
	void Update()
	{
		if (SliderControl.m_UIPL == UIPanelLayer.Main)
		{
			if (b_QRBack)
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					m_Manager.SwitchPanel(false);
				}
			}
		}
	}
}
