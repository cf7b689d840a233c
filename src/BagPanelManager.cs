/*
 * Drives the bag panel while it is enabled. Enabling switches the slider layer, shows the
 * side-swipe closer, fills the goods grid from the player's bag list and hides both detail panes.
 * Disabling undoes the layer and swipe state, resets the tabs to the first one and destroys the
 * placeholder cells. Each frame, Escape closes the bag through the BagMoveAnim on BagClose, and
 * the tab visuals are refreshed from the toggles. The grid reuses slot children across openings,
 * adding only what the bag list needs and hiding the rest.
 */
using UnityEngine;
using UnityEngine.UI;
public class BagPanelManager : MonoBehaviour
{
    //侧滑关闭
    public GameObject SwapDirection;
    public GameObject BagClose;
    public Toggle[] m_Toggle;

    public GameObject[] Item;

    public GameObject Pre_Slot;
    //货物滑动界面
    public Transform Goods;
    //物品详情界面
    public GameObject[] DetilesPan;
    //背包占位预制体
    public GameObject m_BackPre;
    public GameObject[] m_BackPreLst;
    //提示背包为空预制体
    public GameObject m_NoItemTips;
    private void OnEnable()
    {
        //位置调整
        SliderControl.m_UIPL = UIPanelLayer.Two;
        //打开侧滑栏
        SwapDirection.SetActive(true);
        CreatBag();
        // Each opening starts with both detail panes closed.
        DetilesPan[0].SetActive(false);
        DetilesPan[1].SetActive(false);
    }
    private void OnDisable()
    {
        SliderControl.m_UIPL = UIPanelLayer.Main;
        SwapDirection.SetActive(false);
        // Resetting the toggles here makes the next opening start on the first tab.
        m_Toggle[0].isOn = true;
        m_Toggle[1].isOn = false;

        // Only the placeholders are destroyed; slot children stay under Goods so the next CreatBag
        // can reuse them.
        for (int i = 0; i < m_BackPreLst.Length; i++)
        {
            Destroy(m_BackPreLst[i]);
        }
        m_NoItemTips.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BagClose.GetComponent<BagMoveAnim>().CloseBag();
        }
        // ToggleChange runs every frame, so the tab sprites and labels always follow the toggle
        // state, and both sprites are reloaded through Resources.Load each time.
        ToggleChange();
    }
    public void ToggleChange()
    {
        // The first toggle alone decides which of the two Item views shows; the active tab gets
        // one sprite and label color, and the other tab gets the opposite pair.
        if (m_Toggle[0].isOn)
        {
            Item[0].SetActive(true);
            Item[1].SetActive(false);
            m_Toggle[0].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("标签选中", typeof(Sprite)) as Sprite;
            m_Toggle[0].transform.GetChild(1).GetComponent<Text>().text = "<color=#ade7ff>" + ParXmlLanguage.LangList[404] + "</color>";

            m_Toggle[1].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("标签未选中", typeof(Sprite)) as Sprite;
            m_Toggle[1].transform.GetChild(1).GetComponent<Text>().text = "<color=#06a8eb>" + ParXmlLanguage.LangList[425] + "</color>";
        }
        else
        {
            Item[0].SetActive(false);
            Item[1].SetActive(true);
            m_Toggle[1].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("标签选中", typeof(Sprite)) as Sprite;
            m_Toggle[1].transform.GetChild(1).GetComponent<Text>().text = "<color=#ade7ff>" + ParXmlLanguage.LangList[425] + "</color>";

            m_Toggle[0].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("标签未选中", typeof(Sprite)) as Sprite;
            m_Toggle[0].transform.GetChild(1).GetComponent<Text>().text = "<color=#06a8eb>" + ParXmlLanguage.LangList[404] + "</color>";
        }
    }

    #region 物品背包

    public void CreatBag()
    {
        int GoodsCount = PeopleData.GetInstance().m_BagItem.m_curList.Count;
        // With 5 bag entries and 3 existing children, two slots are created; with 2 entries and 3
        // children none are created, and the third child is hidden below.
        int childcount = Goods.childCount;
        // Only the missing slots are created; existing children are reused, and those past the
        // bag list's end are hidden.
        for (int i = 0; i < GoodsCount - childcount; i++)
        {
            GameObject pre = GameObject.Instantiate(Pre_Slot, Goods);
            pre.name = pre.name + i;
            pre.SetActive(true);
        }
        childcount = Goods.childCount;
        // Every child up to the bag list's end is shown and filled from the bag list by index.
        for (int i = 0; i < childcount; i++)
        {
            Slot slot = Goods.GetChild(i).GetComponent<Slot>();
            slot.gameObject.SetActive(i < GoodsCount);
            if (i >= GoodsCount)
                continue;
            slot.m_SlotIndex = PeopleData.GetInstance().m_BagItem.m_curList[i].m_SlotIndex;
            // GetGoodsWithID returns null for an ID not in the item table, and the slot then
            // receives that null together with the entry's count.
            KnapsackGoods goods = KnapsackManager.GetIns.GetGoodsWithID((int)PeopleData.GetInstance().m_BagItem.m_curList[i].m_SlotItem.dwItemID);
            slot.StoreGoods(goods, (int)PeopleData.GetInstance().m_BagItem.m_curList[i].m_SlotItem.itemNum);
        }
        // Placeholders pad the last row to nine cells: 5 entries give 4 placeholders, 12 give 3,
        // and an exact multiple such as 9 adds a full row of 9.
        int remaining = PeopleData.GetInstance().m_BagItem.m_curList.Count % 9;
        int placeholderCount = 9 - remaining;
        m_BackPreLst = new GameObject[placeholderCount];
        // Both branches create the same placeholders once the list is non-empty; for an empty list
        // the array is still sized to nine but left with null entries.
        if (PeopleData.GetInstance().m_BagItem.m_curList.Count <= 9)
        {
            // An empty bag shows the empty hint instead of placeholders.
            if (PeopleData.GetInstance().m_BagItem.m_curList.Count == 0)
            {
                m_NoItemTips.SetActive(true);

            }
            else
            {
                for (int i = 0; i < placeholderCount; i++)
                {
                    GameObject pre = GameObject.Instantiate(m_BackPre, Goods);
                    // Moving each placeholder to the end keeps it after every slot.
                    pre.transform.SetAsLastSibling();
                    pre.name = "BackPre" + i;
                    pre.SetActive(true);
                    m_BackPreLst[i] = pre;
                }
            }
        }
        else
        {
            for (int i = 0; i < placeholderCount; i++)
            {
                GameObject pre = GameObject.Instantiate(m_BackPre, Goods);
                pre.transform.SetAsLastSibling();
                pre.name = "BackPre" + i;
                pre.SetActive(true);
                m_BackPreLst[i] = pre;
            }
        }
    }
    #endregion
}
