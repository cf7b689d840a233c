/*
 * Search panel over every indexed auction item. On first activation it builds one hidden
 * SelectItem row per entry of StateValueParse.m_IndexList and names each row by its id. A search
 * asks the index for matching ids and shows the rows whose names equal those ids. OnEnable
 * restores the text kept in m_AM.m_FindContent and reruns that search. The manager's find mode is
 * reset to FindType.FindNull when the text is empty or the search finds no ids.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SearchCtrl : MonoBehaviour
{
    public InputField m_IF;
    public GameObject m_Prefabs;
    public Transform m_Par;
    public List<GameObject> m_Objs;
    public List<uint> m_curList;
    public AuctionManage m_AM;
    public GameObject m_Obj;
    // Use this for initialization
    void Start()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        if (m_IF == null)
        {
            m_IF = GetComponent<InputField>();
        }
        // Unity calls OnEnable before Start, so the OnEnable copy of this loop normally builds the
        // rows and this count check then skips. The check keeps the rows from being built twice.
        if (m_Objs.Count == 0)
        {
            for (int i = 0; i < StateValueParse.m_IndexList.m_List.Count; i++)
            {
                GameObject item = Instantiate(m_Prefabs, m_Par);
                item.GetComponent<SelectItem>().SetAttribute((int)StateValueParse.m_IndexList.m_List[i].m_Id, StateValueParse.m_IndexList.m_List[i].m_AT);
                // If the prefab is active, its OnEnable already ran inside Instantiate before any
                // id was set. Init is called again so the row loads with its real id.
                item.GetComponent<SelectItem>().Init();
                // The row name is the id as text. SetChange and SetChange2 find rows by comparing
                // this name with each returned id.
                item.name = StateValueParse.m_IndexList.m_List[i].m_Id.ToString();
                m_Objs.Add(item);
                item.SetActive(false);
            }
        }
    }

    void OnEnable()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        if (m_IF == null)
        {
            m_IF = GetComponent<InputField>();
        }
        if (m_Objs.Count == 0)
        {
            for (int i = 0; i < StateValueParse.m_IndexList.m_List.Count; i++)
            {
                GameObject item = Instantiate(m_Prefabs, m_Par);
                item.GetComponent<SelectItem>().SetAttribute((int)StateValueParse.m_IndexList.m_List[i].m_Id, StateValueParse.m_IndexList.m_List[i].m_AT);
                item.GetComponent<SelectItem>().Init();
                item.name = StateValueParse.m_IndexList.m_List[i].m_Id.ToString();
                m_Objs.Add(item);
                item.SetActive(false);
            }
        }
        m_IF.text = m_AM.m_FindContent;
        if (m_IF.text == string.Empty)
        {
            FlashCtrl();
        }
        else
        {
            // A false result means no ids were found, which clears the find mode the same way an
            // empty text does.
            if (SetChange2(m_AM.m_FindContent) == false)
                FlashCtrl();
        }
    }
    public void FlashCtrl()
    {
        m_AM.m_FT = FindType.FindNull;
    }
    public void BackMainList()
    {
        m_AM.m_FT = FindType.FindNull;
        m_AM.m_FindContent = string.Empty;
        m_AM.SetInputField();
        // Hides the parent object, closing the panel this control sits in, after clearing the
        // saved search on the manager.
        transform.parent.gameObject.SetActive(false);
    }
    public void PressSetChange()
    {
        SetChange(m_IF.text);
    }
    public void ClearNull()
    {
        m_IF.text = string.Empty;
        SetChange(string.Empty);
    }
    /// <summary>
    /// Runs the same search as SetChange but reports whether ids were found. It returns false for
    /// empty text or an empty result and turns m_Obj on in those cases. Otherwise it returns true
    /// and turns m_Obj off.
    /// </summary>
    public bool SetChange2(string str)
    {
        if (str == string.Empty)
        {
            for (int i = 0; i < m_Objs.Count; i++)
            {
                m_Objs[i].SetActive(false);
            }
            m_Obj.SetActive(true);
            return false;
        }
        // FindAuctionByStr fills the index's m_curList, which is read on the next line, so this
        // call must come first.
        StateValueParse.m_IndexList.FindAuctionByStr(str);
        m_curList = StateValueParse.m_IndexList.m_curList;

        for (int i = 0; i < m_Objs.Count; i++)
        {
            m_Objs[i].SetActive(false);
        }
        if (m_curList.Count == 0)
        {
            m_Obj.SetActive(true);
            return false;
        }
        // Each returned id is compared with every row name, and a duplicate id only reactivates
        // the same row. Example: ids 1001 and 20005 show the rows named "1001" and "20005" and
        // leave all others hidden.
        for (int i = 0; i < m_curList.Count; i++)
        {
            for (int j = 0; j < m_Objs.Count; j++)
            {
                if (m_Objs[j].name == m_curList[i].ToString())
                {
                    m_Objs[j].SetActive(true);
                }
            }
        }
        m_Obj.SetActive(false);
        return true;
    }
    public void SetChange(string str)
    {
        if (str == string.Empty)
        {
            for (int i = 0; i < m_Objs.Count; i++)
            {
                m_Objs[i].SetActive(false);
                m_Obj.SetActive(true);
            }
        }
        else
        {
            StateValueParse.m_IndexList.FindAuctionByStr(str);
            m_curList = StateValueParse.m_IndexList.m_curList;

            for (int i = 0; i < m_Objs.Count; i++)
            {
                m_Objs[i].SetActive(false);
            }
            if (m_curList.Count == 0)
            {
                m_Obj.SetActive(true);
                return;
            }
            for (int i = 0; i < m_curList.Count; i++)
            {
                for (int j = 0; j < m_Objs.Count; j++)
                {
                    if (m_Objs[j].name == m_curList[i].ToString())
                    {
                        m_Objs[j].SetActive(true);
                    }
                }
            }
            m_Obj.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
