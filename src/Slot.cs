using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shows one goods item as the GoodsUI at child 0. It is created on the first StoreGoods and reused
/// afterwards.
/// </summary>
public class Slot : MonoBehaviour {

    public uint m_SlotIndex;
    public GameObject m_ChildObj;  //UI上的商品提示         bool值控制开关
    public GameObject m_Fill;
    public GameObject GoodsPrefab;

    void OnEnable()
    {
        m_ChildObj.SetActive(false);
    }
    void OnDisable()
    {
        GetCurID.BagCardIndex = 0;
    }
    public bool isFill()
    {
        // Assumes the slot already holds a child. The slot counts as full once amount reaches the
        // goods' capacity.
        GoodsUI goods = transform.GetChild(0).GetComponent<GoodsUI>();
        if (goods.m_Goods.m_Property.capacity <= goods.amount)
            return true;
        else
            return false;
    }

    public void StoreGoods(KnapsackGoods good, int amount = 1)
    {
        
        if (this.transform.childCount == 0)
        {
            GameObject itemObj = GameObject.Instantiate(GoodsPrefab);
            itemObj.transform.SetParent(this.transform);
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            GoodsUI goodsUI = itemObj.GetComponent<GoodsUI>();
            goodsUI.SetGoods(good, amount);

        }
        else
        {
            // A reused child may have been hidden, so show it again before loading the new goods.
            this.transform.GetChild(0).GetComponent<GoodsUI>().Show();
            GoodsUI goodsUI = this.transform.GetChild(0).GetComponent<GoodsUI>();
            goodsUI.SetGoods(good, amount);
        }
    }
    //被拍卖品 ID
    public int GetGoodsID()
    {
        // -1 marks an empty slot.
        if (this.transform.childCount == 0)
            return -1;
            GoodsUI goodsUI = this.transform.GetChild(0).GetComponent<GoodsUI>();
        return goodsUI.m_Goods.m_Property.ID;
    }
    //显示描述
    public string GetGoodsDesc()
    {
        string desc = KnapsackManager.GetIns.GetGoodsWithID(GetGoodsID()).m_Property.description;
        // Side effect: records the shown item's ID for later use. OnDisable resets it to 0.
        GetCurID.BagCardIndex = (uint)GetGoodsID();

        Debug.Log("拍卖场物品ID" + GetCurID.BagCardIndex);
        return desc;
    }
    //输出描述
    public void SetPointerDown()
    {
        if (this.transform.childCount == 0)
            return;
        // Text is filled only when the tip opens, so repeated presses on an open tip do nothing.
        if (m_ChildObj != null && !m_ChildObj.activeSelf)
        {
            m_ChildObj.SetActive(true);
            // Expects the description Text at child 1, then child 0, of the tip object.
            Text text = m_ChildObj.transform.GetChild(1).GetChild(0).GetComponent<Text>();
            text.text = GetGoodsDesc();
        }
    }
    //关闭描述
    public void CloseItemTips()
    {
        if (m_ChildObj != null && m_ChildObj.activeSelf)
        {
            m_ChildObj.SetActive(false);
        }
    }

}
