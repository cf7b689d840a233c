using UnityEngine;

public class WalletGetCardValue : MonoBehaviour
{
	public static string s_value;
	public static string e_value;
	public static int m_CardID;
	public static string m_CardName;
	public static bool b_ReadValue;
	public void OnClick()
	{
		string a = base.gameObject.GetComponent<GoodsUI>().m_Goods.m_Property.value;
		string[] d = a.Replace('[', '-').Replace(']', '-').Split('-');
		for (int i = 0; i < d.Length; i++)
		{
			if (d[i] != string.Empty)
			{
				string[] j = d[i].Split(',');
				s_value = j[0];
				e_value = j[1];
			}
		}
		m_CardID = base.gameObject.GetComponent<GoodsUI>().m_Goods.m_Property.ID;
		m_CardName = base.gameObject.GetComponent<GoodsUI>().m_Goods.m_Property.name;
		b_ReadValue = true;
	}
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
