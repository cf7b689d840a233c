/*
 * Publishes the clicked card's ID, name and value range through static fields that TransPassJudge
 * and the wallet clears read, and highlights the slot whose goods ID matches the selection.
 */
using UnityEngine;

public class WalletGetCardValue : MonoBehaviour
{
	public static string s_value;
	public static string e_value;
	public static int m_CardID;
	public static string m_CardName;
	public static bool b_ReadValue;
	/// <summary>
	/// Replaces brackets with '-' and splits: "[10,50]" becomes "-10,50-", whose only non-empty
	/// part gives s_value "10" and e_value "50". Each non-empty part must contain a comma, and the
	/// last such part wins.
	/// </summary>
	public void OnClick()
	{
		string range = base.gameObject.GetComponent<GoodsUI>().m_Goods.m_Property.value;
		string[] parts = range.Replace('[', '-').Replace(']', '-').Split('-');
		for (int i = 0; i < parts.Length; i++)
		{
			if (parts[i] != string.Empty)
			{
				string[] bounds = parts[i].Split(',');
				s_value = bounds[0];
				e_value = bounds[1];
			}
		}
		m_CardID = base.gameObject.GetComponent<GoodsUI>().m_Goods.m_Property.ID;
		m_CardName = base.gameObject.GetComponent<GoodsUI>().m_Goods.m_Property.name;
		b_ReadValue = true;
	}
	/// <summary>
	/// This runs every frame on every slot, so the child at index 3 follows the current selection.
	/// </summary>
	void Update()
	{
		if (m_CardID == base.gameObject.GetComponent<GoodsUI>().m_Goods.m_Property.ID)
		{
			transform.GetChild(3).gameObject.SetActive(true);
		}
		else
		{
			transform.GetChild(3).gameObject.SetActive(false);
		}
	}
}
