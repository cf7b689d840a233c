/*
 * Base inventory view. When enabled it collects the Slot components under childList; it then
 * places goods into them by ID or by KnapsackGoods. It also fades childList's CanvasGroup toward a
 * target alpha that ShowPanel and HidePanel set. Storing returns false when the goods are null or
 * no slot fits.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {

    public Slot[] slotList;
    CanvasGroup cg;
    public Transform childList;
    float m_TargetAlpha = 1f;
    float lerpSpeed = 2.0f;
    protected void OnEnable()
    {
        // GetComponentsInChildren skips inactive objects here, so slots that are hidden when the
        // panel is enabled are not in slotList.
        slotList = childList.GetComponentsInChildren<Slot>();
        cg = childList.GetComponent<CanvasGroup>();
	}

    void Update()
    {
        if (m_TargetAlpha != cg.alpha)
        {
            // Lerp with factor lerpSpeed * deltaTime closes a share of the gap each frame: alpha 0
            // heading to 1 with deltaTime 0.02 moves to 0.04. This never lands on the target
            // exactly, so the snap below is needed.
            cg.alpha = Mathf.Lerp(cg.alpha, m_TargetAlpha, lerpSpeed * Time.deltaTime);

            if (Mathf.Abs(cg.alpha - m_TargetAlpha) <= 0.01f)
                cg.alpha = m_TargetAlpha;
        }
    }

    /// <summary>
    /// 给予物品方法
    /// </summary>
    /// <param name="ID">物品ID</param>
    /// <param name="amount">物品数量</param>
    /// <returns>背包是否足够放入物品</returns>
    public bool StoreGoods(int ID, int amount = 1)
    {
        KnapsackGoods Goods = KnapsackManager.GetIns.GetGoodsWithID(ID);
        return StoreGoods(Goods, amount);
    }

    public bool StoreGoods(KnapsackGoods Goods, int amount = 1)
    {
        if (Goods == null)
        {
            return false;
        }
        // Goods with capacity 1 always take a new empty slot and store exactly one, ignoring
        // amount; other goods first try to stack.
        if (Goods.m_Property.capacity == 1)
        {
            Slot slot = FindEmptySlot();
            if (slot != null)
            {
                slot.StoreGoods(Goods, 1);
            }
            else
            {
                return false;
            }
        }
        else
        {
            Slot slot = FindFreeSlot(Goods.m_Property.ID);
            if (slot != null)
            {
                slot.StoreGoods(Goods, amount);
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    Slot FindFreeSlot(int slotID)
    {
        foreach (var item in slotList)
        {
            if(item.transform.childCount>0)
            {
                // Stacking matches a slot's m_SlotIndex against the goods ID and needs the slot to
                // have a child and not be full; if no slot fits, the first empty slot is used.
                if (item.m_SlotIndex == slotID && !item.isFill())
                {

                    return item;
                }
            }
        }
        return FindEmptySlot();
    }

    Slot FindEmptySlot()
    {
        foreach (var item in slotList)
        {
            // A slot counts as empty when it has no child or is inactive in the hierarchy; the
            // first one in slotList order wins.
            if (item.transform.childCount == 0 || !item.transform.gameObject.activeInHierarchy)
            {
                return item;
            }
        }
        return null;
    }
    //设置显示或者隐藏
    public void ShowPanel()
    {
        m_TargetAlpha = 1f;
        // Raycast blocking switches at once while alpha fades in Update, so a hidden panel stops
        // taking clicks before it has faded.
        cg.blocksRaycasts = true;
    }
    public void HidePanel()
    {
        m_TargetAlpha = 0f;
        cg.blocksRaycasts = false;
    }
}
