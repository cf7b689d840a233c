/*
 * Switches the auction screen between the main list and the search list through the tagged
 * AuctionManage. Each switch resets the manager's page counter and asks it for a page. Text
 * changes store the search text and set FindType.Finding on the manager. Clearing the text after a
 * search resets all search fields and returns to the main list.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindCtrl : MonoBehaviour
{
    public AuctionManage m_AM;
    public InputField m_IF;
    public RectTransform m_HeadAuction;
    public Transform m_Mid;
    public GameObject m_FindList;
    public GameObject m_MainList;
    public GameObject m_FindPanel;

    void Start()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }

        if (m_IF == null)
        {
            m_IF = this.GetComponent<InputField>();
        }
    }

    /// <summary>
    /// 打开主列表
    /// </summary>
    public void OpenMainList()
    {
        // Height 0 collapses the search header; the search list sets it to 230 to show it.
        m_HeadAuction.sizeDelta = new Vector2(1080f, 0);
        m_HeadAuction.GetComponent<Button>().enabled = false;
        m_Mid.localScale = Vector3.zero;
        m_MainList.SetActive(true);
        m_FindList.SetActive(false);
        // The page counter goes back to 0 before GetPage, so the list restarts from its first
        // page.
        m_AM.m_curNum = 0;
        m_AM.GetPage();
    }
    /// <summary>
    /// 打开搜索列表
    /// </summary>
    public void OpenFindList()
    {
        m_HeadAuction.GetComponent<SelectItem_Head>().Init();
        m_HeadAuction.sizeDelta = new Vector2(1080f, 230);
        m_HeadAuction.GetComponent<Button>().enabled = false;
        m_Mid.localScale = Vector3.one;
        m_MainList.SetActive(false);
        m_FindList.SetActive(true);
        m_AM.m_curNum = 0;
        m_AM.GetPage();
    }

    public void ResetTex()
    {
        m_IF.text = string.Empty;
        m_AM.m_FindContent = string.Empty;
        m_AM.m_FindSelectId = 0;
        m_AM.m_FT = FindType.FindNull;
        OpenMainList();
    }
    /// <summary>
    /// 文本变化直接调用
    /// </summary>
    public void PressTextChange()
    {
        OnTextChange(m_IF.text);

    }
    /// <summary>
    /// 文本变化
    /// </summary>
    /// <param name="str"></param>
    public void OnTextChange(string str)
    {
        if (str == string.Empty)
        {
            // Empty text resets only while a search is active, so clearing a field that was never
            // searched does nothing.
            if (m_AM.m_FT == FindType.Finding)
            {
                ResetTex();
            }
        }
        else
        {
            // Non-empty text only records the search and shows the find panel; no page is
            // requested here.
            m_AM.m_FT = FindType.Finding;
            m_AM.m_FindContent = str;
            m_FindPanel.SetActive(true);
        }
    }

    void Update()
    {

    }
}
