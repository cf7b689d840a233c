/*
 * Mirrors the bag contents from server messages as a list of BagSlot entries keyed by m_SlotIndex.
 * Incoming slots are merged by index, slots to drop are flagged through m_delete, and
 * DeleteByCount then removes every flagged slot. AddSlotByMsg prunes only when the message has
 * bEnd set, and UpdateSlotByMsg prunes slots whose count reached zero.
 */
using System.Collections.Generic;
//背包数据
public class BagSlot {
    public uint m_SlotIndex = 0;
    public ItemTotalInfor m_SlotItem = null;
    /// <summary>
    /// New slots start flagged for deletion; AddSlotItemBySlotIndex clears the flag when a slot is
    /// passed in.
    /// </summary>
    public bool m_delete = true;
    public BagSlot() {
        m_SlotItem = new ItemTotalInfor();
        m_delete = true;
    }

    public void SetItemInfo(ItemTotalInfor ITI) {
        m_SlotItem = ITI;
    }
}

public class BagList {
    public List<BagSlot> m_curList;

    public BagList() {
        m_curList = new List<BagSlot>();
    }

    public void AddSlotItemBySlotIndex(BagSlot bs) {
        bs.m_delete = false;
        for (int i = 0; i < m_curList.Count; ++i) {
            // A slot index that is already present keeps its entry and only takes the new item
            // info, so the list holds one entry per index.
            if (m_curList[i].m_SlotIndex == bs.m_SlotIndex) {
                m_curList[i].SetItemInfo(bs.m_SlotItem);
                return;
            }
        }
        m_curList.Add(bs);
    }

    public void DeleteByCount() {
        for (int i = 0; i < m_curList.Count; ++i) {
            if (m_curList[i].m_delete == true) {
                m_curList.RemoveAt(i);
                // Resetting to -1 restarts the loop at 0 after each removal, so the element that
                // shifted into position i is not skipped.
                i = -1;
            }
        }
    }

    public void SetItemDelete(RecieveBagMsg RBM) {
        for (int a = 0; a < m_curList.Count; ++a) {
            if (RBM.map.Count == 0) {
                m_curList[a].m_delete = true;
            }
            // A slot is flagged only when the last map entry is reached without a match. For
            // example, with map indices 2 and 5, slot 7 is flagged at b = 1, while slot 5 breaks
            // out of the loop. An empty map flags every slot through the check above.
            for (int b = 0; b < RBM.map.Count; ++b) {
                if (m_curList[a].m_SlotIndex == RBM.map[b].m_SlotIndex) {
                    break;
                }
                else if (b == RBM.map.Count - 1) {
                    m_curList[a].m_delete = true;
                }
            }
        }
    }

    public ItemTotalInfor FindBagSlotByIndex(uint index) {
        for (int a = 0; a < m_curList.Count; ++a) {
            if (m_curList[a].m_SlotIndex == index) {
                return m_curList[a].m_SlotItem;
            }
        }

        return new ItemTotalInfor();
    }

    public void AddSlotByMsg(RecieveBagMsg RBM) {
        if (RBM.bEnd) {
            for (int i = 0; i < RBM.map_length; ++i) {
                AddSlotItemBySlotIndex(RBM.map[i]);
            }
            SetItemDelete(RBM);
            DeleteByCount();
        }
        else {
            for (int i = 0; i < RBM.map_length; ++i) {
                AddSlotItemBySlotIndex(RBM.map[i]);
            }
        }
    }

    public void UpdateSlotByMsg(RecieveUpdateBagMsg RUBM) {
        for (int i = 0; i < RUBM.map_Length; ++i) {
            AddSlotItemBySlotIndex(RUBM.map[i]);
        }

        for (int i = 0; i < m_curList.Count; ++i) {
            for (int j = 0; j < RUBM.map_Length; ++j) {
                if (m_curList[i].m_SlotIndex == RUBM.map[j].m_SlotIndex) {
                    m_curList[i].SetItemInfo(RUBM.map[j].m_SlotItem);
                }
                // Slots whose count is zero are flagged here and removed by DeleteByCount below.
                // This check sits inside the inner loop, so it runs only when the message has at
                // least one entry.
                if(m_curList[i].m_SlotItem.itemNum == 0) {
                    m_curList[i].m_delete = true;
                }
            }
        }

        DeleteByCount();
    }

    //索引
    public uint GetNumberById(uint id) {
        uint num = 0;

        for (int i = 0; i < m_curList.Count; ++i) {
            if (m_curList[i].m_SlotItem.dwItemID == id) {
                // Sums the count across every slot holding the item; for example, slots holding 3
                // and 5 give 8. If nothing matches, the result is 0.
                num += m_curList[i].m_SlotItem.itemNum;
            }
        }

        return num;
    }
}
