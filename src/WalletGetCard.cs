/*
 * Builds the card picker from the player's bag. On enable it checks four fixed item IDs, keeps
 * those with a non-zero count, looks up their goods data and creates one clickable slot per item
 * from m_Pre. It then pads the grid with blank m_BackPre cells up to a multiple of six. Each slot
 * carries a WalletGetCardValue whose click publishes the chosen card through static fields.
 * Disabling destroys the slots and fillers that were created.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WalletGetCard : MonoBehaviour
{
	List<BagSlot> Item = new List<BagSlot>();
	public List<M_Item> MyItem = new List<M_Item>();
	public List<GameObject> m_Obj;
	public List<KnapsackGoods> MyGoods = new List<KnapsackGoods>();
	public List<int> Number = new List<int>();
	public GameObject m_Pre;
	public GameObject m_BackPre;
	public GameObject[] m_BackPreLst;
	public GameObject m_NoItemTips;
	void OnEnable()
	{
		Item = PeopleData.GetInstance().m_BagItem.m_curList;
		MyItem = new List<M_Item>();
		m_Obj = new List<GameObject>();
		MyGoods = new List<KnapsackGoods>();
		Number = new List<int>();
		GetItem();
	}
	void OnDisable()
	{
		for (int i = 0; i < m_Obj.Count; i++)
		{
			Destroy(m_Obj[i]);
		}
		for (int i = 0; i < m_BackPreLst.Length; i++)
		{
			Destroy(m_BackPreLst[i]);
		}
		m_NoItemTips.SetActive(false);
	}
	public void GetItem()
	{
		uint value = 0;
		if ((value = PeopleData.GetInstance().m_BagItem.GetNumberById(70040001)) != 0)
		{
			M_Item data = new M_Item();
			data.ID = 70040001;
			data.Number = (int)value;
			MyItem.Add(data);
		}
		if ((value = PeopleData.GetInstance().m_BagItem.GetNumberById(70040101)) != 0)
		{
			M_Item data = new M_Item();
			data.ID = 70040101;
			data.Number = (int)value;
			MyItem.Add(data);
		}
		if ((value = PeopleData.GetInstance().m_BagItem.GetNumberById(70040201)) != 0)
		{
			M_Item data = new M_Item();
			data.ID = 70040201;
			data.Number = (int)value;
			MyItem.Add(data);
		}
		if ((value = PeopleData.GetInstance().m_BagItem.GetNumberById(70040301)) != 0)
		{
			M_Item data = new M_Item();
			data.ID = 70040301;
			data.Number = (int)value;
			MyItem.Add(data);
		}
		// MyGoods and Number stay in the same index order as MyItem, which the slot loop below
		// relies on.
		for (int i = 0; i < MyItem.Count; i++)
		{
			KnapsackGoods goods = KnapsackManager.GetIns.GetGoodsWithID((int)MyItem[i].ID);
			MyGoods.Add(goods);
			Number.Add(MyItem[i].Number);
		}
		for (int i = 0; i < MyGoods.Count; i++)
		{
			// OnEnable empties m_Obj, so after enabling every slot is newly created; existing
			// slots are reused only when GetItem runs again without re-enabling.
			if (m_Obj.Count <= i)
			{
				GameObject obj = GameObject.Instantiate(m_Pre, m_Pre.transform.parent);
				obj.AddComponent<WalletGetCardValue>();
				// The listener reads the component from the captured slot, so each button selects
				// its own card.
				obj.AddComponent<Button>().onClick.AddListener(delegate { obj.GetComponent<WalletGetCardValue>().OnClick(); });
				obj.SetActive(true);
				obj.transform.GetChild(0).GetComponent<Image>().SetNativeSize();
				obj.GetComponent<GoodsUI>().NewGoods(MyGoods[i], Number[i]);
				m_Obj.Add(obj);
			}
			else
			{
				m_Obj[i].SetActive(true);
				m_Obj[i].GetComponent<GoodsUI>().NewGoods(MyGoods[i], Number[i]);
			}
		}
		// Fills the last row, so 4 slots give 6 - 4 = 2 fillers. Because only four IDs are
		// checked, after OnEnable Count is 6 only when no slot exists, and then the empty tip is
		// shown instead of fillers.
		int Count = 6 - m_Obj.Count % 6;
		m_BackPreLst = new GameObject[Count];
		if (Count == 6)
		{
			m_NoItemTips.SetActive(true);
		}
		else
		{
			for (int i = 0; i < Count; i++)
			{
				GameObject obj = GameObject.Instantiate(m_BackPre, m_BackPre.transform.parent);
				obj.transform.SetAsLastSibling();
				obj.name = "BackPre" + i;
				obj.SetActive(true);
				m_BackPreLst[i] = obj;
			}
		}

	}
	/// <summary>
	/// An item ID with its count in the bag.
	/// </summary>
	public class M_Item
	{
		public uint ID;
		public int Number;
	}
}
