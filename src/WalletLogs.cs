/*
 * Renders the transaction history into a fixed set of child rows. A receiver fills the static
 * c_MyLog through SetMyLog, which raises m_End; Update sees the flag, clears it and calls GetLog
 * once. GetLog sorts the records newest first and writes the icon, shortened counterparty address,
 * time, signed amount and status of record i into row i. It hides the rows past the record count.
 * MyLogLocation keeps each row's full counterparty address in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using SocketProtocolFunc;
public class WalletLogs : MonoBehaviour
{
	public static m_TransLog c_MyLog = new m_TransLog();
	public static MyTransLogItem SucLogItem;
	public List<string> MyLogLocation;
	void Update()
	{
		if (c_MyLog.m_End)
		{
			c_MyLog.m_End = !c_MyLog.m_End;
			GetLog();
		}
	}
	public void GetLog()
	{
		// This is c_MyLog's own list, so the sort reorders it in place.
		List<st_TransactionLog> Records_List = c_MyLog.m_TransLogLst;
		ListSortByTime(Records_List);
		MyLogLocation = new List<string>();
		for (int i = 0; i < Records_List.Count; i++)
		{
			// Trade time is counted in seconds from the Unix epoch, shifted by 8 hours and
			// formatted as text.
			DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0);
			startTime = startTime.AddSeconds(Records_List[i].m_dwTradeTime);
			startTime = startTime.AddHours(8);
			string T_Time = startTime.ToString("yyyy-MM-dd HH:mm:ss");
			string T_AllACET;
			// The fraction is padded to seven digits and its first four are kept. m_dwACET 12 with
			// m_dwACETPoint 250000 gives "0250000", then "12.0250", and a zero fraction prints
			// "12.0000".
			if (Records_List[i].m_dwACETPoint == 0)
			{
				T_AllACET = Records_List[i].m_dwACET + ".0000";
			}
			else
			{
				string point = Records_List[i].m_dwACETPoint.ToString("0000000");
				point = point.Substring(0, 4);
				T_AllACET = Records_List[i].m_dwACET + "." + point;
			}

			// A record whose sender is this wallet's address counts as outgoing: the target is the
			// counterparty and the amount is red with a minus sign. Otherwise the sender is the
			// counterparty and the amount is green with a plus sign.
			if (Records_List[i].m_strSender == WalletQR.QR_WalletLocation)
			{
				MyLogLocation.Add(Records_List[i].m_strTarget);
				transform.GetChild(i).GetChild(0).gameObject.GetComponent<Image>().sprite = Resources.Load("转出图标", typeof(Sprite)) as Sprite;
				transform.GetChild(i).GetChild(1).gameObject.GetComponent<Text>().text = GetLocation(Records_List[i].m_strTarget);
				transform.GetChild(i).GetChild(2).gameObject.GetComponent<Text>().text = T_Time;
				transform.GetChild(i).GetChild(3).gameObject.GetComponent<Text>().text = "<color=#fd6363>" + "-" + T_AllACET + "ACET" + "</color>";
				// Status 4 shows LangList[375] in green; 5 shows LangList[464], and any other
				// value LangList[465], both in red.
				if (Records_List[i].m_btTradeStatus == 4)
				{
					transform.GetChild(i).GetChild(4).gameObject.GetComponent<Text>().text = "<color=#a8fd63>" + ParXmlLanguage.LangList[375] + "</color>";
				}
				else if (Records_List[i].m_btTradeStatus == 5)
				{
					transform.GetChild(i).GetChild(4).gameObject.GetComponent<Text>().text = "<color=#fd6363>" + ParXmlLanguage.LangList[464] + "</color>";
				}
				else
				{
					transform.GetChild(i).GetChild(4).gameObject.GetComponent<Text>().text = "<color=#fd6363>" + ParXmlLanguage.LangList[465] + "</color>";
				}
			}
			else
			{
				MyLogLocation.Add(Records_List[i].m_strSender);
				transform.GetChild(i).GetChild(0).gameObject.GetComponent<Image>().sprite = Resources.Load("转入图标", typeof(Sprite)) as Sprite;
				transform.GetChild(i).GetChild(1).gameObject.GetComponent<Text>().text = GetLocation(Records_List[i].m_strSender);
				transform.GetChild(i).GetChild(2).gameObject.GetComponent<Text>().text = T_Time;
				transform.GetChild(i).GetChild(3).gameObject.GetComponent<Text>().text = "<color=#a8fd63>" + "+" + T_AllACET + "ACET" + "</color>";
				if (Records_List[i].m_btTradeStatus == 4)
				{
					transform.GetChild(i).GetChild(4).gameObject.GetComponent<Text>().text = "<color=#a8fd63>" + ParXmlLanguage.LangList[375] + "</color>";
				}
				else if (Records_List[i].m_btTradeStatus == 5)
				{
					transform.GetChild(i).GetChild(4).gameObject.GetComponent<Text>().text = "<color=#fd6363>" + ParXmlLanguage.LangList[464] + "</color>";
				}
				else
				{
					transform.GetChild(i).GetChild(4).gameObject.GetComponent<Text>().text = "<color=#fd6363>" + ParXmlLanguage.LangList[465] + "</color>";
				}
			}
			// GetChild throws if there are more records than child rows.
			transform.GetChild(i).gameObject.SetActive(true);
		}
		for (int i = Records_List.Count; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}

	}
	/// <summary>
	/// Once a string has at least 14 characters, it keeps the first and last seven around "...", so
	/// a 20-character address becomes 17 characters. Shorter strings pass through unchanged, and
	/// null becomes empty.
	/// </summary>
	public string GetLocation(string str)
	{
		if (str != null)
		{
			if (str.Length >= 14)
			{
				str = str.Substring(0, 7) + "..." + str.Substring(str.Length - 7, 7);
			}
		}
		else
		{
			str = string.Empty;
		}
		return str;
	}
	/// <summary>
	/// Puts the larger m_dwTradeTime first; it never returns 0 and gives 1 for equal times.
	/// </summary>
	Comparison<st_TransactionLog> newestFirst = delegate (st_TransactionLog x, st_TransactionLog y)
	{
		if (x.m_dwTradeTime > y.m_dwTradeTime)
		{
			return -1;
		}
		else
		{
			return 1;
		}
	};
	public void ListSortByTime(List<st_TransactionLog> m_list)
	{
		m_list.Sort(newestFirst);
	}
}

public class MyTransLogItem
{
	public System.UInt64 i64TransactionOrderID;
	public uint m_dwTradeTime;// 交易时间
	public uint m_dwACET; // 交易额ACET
	public uint m_dwACETPoint;//小数点；

	public uint m_dwSenderRoleId;			// 源角色ID
	public uint m_dwTargetRoleId;			// 目标角色ID

	public byte m_btTradType;					// 交易类型	[3,3]
	public byte m_btTradeStatus;				// 逆转交易状态	[2,5]

	public ushort m_lenSender;					// 源交易账户地址的字节数
	public string m_strSender;	// 源交易账户地址

	public ushort m_lenTarget;					// 目标交易账户地址的字节数
	public string m_strTarget;
}
/// <summary>
/// Hands data from the receiver to WalletLogs: SetMyLog stores the list it is given and raises
/// m_End, which WalletLogs.Update clears before redrawing.
/// </summary>
public class m_TransLog
{
	public bool m_End;
	public string str_Sender;
	public string str_Target;
	public List<st_TransactionLog> m_TransLogLst;
	public m_TransLog()
	{
		m_End = false;
		m_TransLogLst = new List<st_TransactionLog>();
	}
	public void SetMyLog(List<st_TransactionLog> RecieveLst)
	{
		m_End = true;
		m_TransLogLst = RecieveLst;
	}
}
