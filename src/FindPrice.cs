/*
 * Builds one selectable item for each entry of StateValueParse.m_IndexList and filters those items
 * by the typed text. At Start, Assets entries go into the tank group and are shown; all other
 * entries go into the goods group and are hidden. Each item is named after its id, and SetChange
 * uses that name to match search results back to items. Search results also decide which of the
 * two group toggles can be used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FindPrice : MonoBehaviour {
    public InputField m_IF;
    public List<uint> m_curList;
    public List<GameObject> m_Objs;
    public GameObject m_Prefabs;
    public Transform m_Par;
    public Toggle m_Tank;
    public Toggle m_Goods;
    public SetOpenAndClose m_TankSet;
    public SetOpenAndClose m_GoodsSet;
    void Start () {
        if (m_IF == null)
        {
            m_IF = GetComponent<InputField>();
        }

        for (int i = 0; i < StateValueParse.m_IndexList.m_List.Count; i++)
        {
            // Every item is created once here and later only shown or hidden.
            GameObject p = GameObject.Instantiate(m_Prefabs, m_Par);
            p.GetComponent<SelectItem>().SetAttribute((int)(StateValueParse.m_IndexList.m_List[i].m_Id), StateValueParse.m_IndexList.m_List[i].m_AT);
            p.GetComponent<SelectItem>().Init();
            // The id string becomes the object name; SetChange compares names against result ids
            // to find the items.
            p.name = StateValueParse.m_IndexList.m_List[i].m_Id.ToString();
            m_Objs.Add(p);
            if (StateValueParse.m_IndexList.m_List[i].m_AT == AuctionType.Assets)
            {
                m_TankSet.m_obj.Add(p);
            }
            else {
                m_GoodsSet.m_obj.Add(p);
                // Goods items start hidden, so only Assets items are visible at first.
                p.SetActive(false);
            }
        }
    }

    private void OnEnable()
    {
        if (m_IF == null)
        {
            m_IF = GetComponent<InputField>();
        }

        // Only Assets items are switched back on; goods items keep whatever state they had.
        for (int i = 0; i < m_Objs.Count; i++)
        {
            if (m_Objs[i].GetComponent<SelectItem>().m_AT == AuctionType.Assets)
            {
                m_Objs[i].SetActive(true);
            }
        }
    }

    private void OnDisable()
    {
        // Clears the field so the filter starts empty the next time the panel opens.
        m_IF.text = string.Empty;
    }

    //文本更改触发
    public void PressSetChange()
    {
        SetChange(m_IF.text);
    }

    public void SetChange(string str)
    {
        if (str == string.Empty)
        {
            for (int i = 0; i < m_Objs.Count; i++)
            {
                // Empty text shows the first eight items in creation order, whichever group they
                // are in, and hides the rest.
                if (i < 8)
                {
                    m_Objs[i].SetActive(true);
                }
                else {
                    m_Objs[i].SetActive(false);
                }
            }
        }
        else {
            // FindAuctionByStr fills m_curList with the matching ids, which are read straight
            // back.
            StateValueParse.m_IndexList.FindAuctionByStr(str);
            m_curList = StateValueParse.m_IndexList.m_curList;
            // Every item is hidden first, so only the matches end up visible.
            for (int i = 0; i < m_Objs.Count; i++)
            {
                m_Objs[i].SetActive(false);
            }

            bool existTank = false;
            bool existGoods = false;

            for (int i = 0; i < m_curList.Count; i++)
            {
                for (int j = 0; j < m_Objs.Count; j++)
                {
                    // Each result id is checked against every item name, so 3 results over 40
                    // items cost 120 comparisons.
                    if (m_Objs[j].name == m_curList[i].ToString())
                    {
                        // Tank versus goods is decided by the entry's own attribute.
                        if (m_Objs[j].GetComponent<SelectItem>().m_AT != AuctionType.Assets)
                        {
                            existGoods = true;
                        }
                        else {
                            existTank = true;
                        }
                        m_Objs[j].SetActive(true);
                    }
                }
            }
            // Both groups matched enables both toggles, and only goods matched disables the tank
            // toggle. Only tanks matched, or nothing matched, enables the tank toggle and disables
            // the goods toggle.
            if (existTank && existGoods)
            {
                m_Tank.interactable = true;
                m_Goods.interactable = true;
            }
            else if (!existTank && existGoods)
            {
                m_Tank.interactable = false;
                m_Goods.interactable = true;
            }
            else
            {
                m_Tank.interactable = true;
                m_Goods.interactable = false;
            }

        }
    }

    /// <summary>
    /// Only empties the field and does not refilter.
    /// </summary>
    public void ClearStr()
    {
        m_IF.text = string.Empty;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
