/*
 * Caches listing pages by page index and keeps the page that is currently shown. Incoming pages
 * replace a cached page with the same index, and full cached pages can be shown again without a
 * new request.
 */
using UnityEngine;
using System.Collections.Generic;
// 拍卖列表管理
[System.Serializable]
public class AuctionGoodsList
{
    // 显示 总页数
    public uint m_PageNum;

    // 仅缓存最近的若干个界面
    public List<AuctionListUint> m_curCacheList;

    // 当前显示的列表
    public AuctionListUint m_curList;

    public AuctionGoodsList()
    {
        m_curCacheList = new List<AuctionListUint>();
        m_curList = new AuctionListUint();
    }

    public void ClearAll()
    {
        m_curCacheList.Clear();
        // After this, m_curList is null, so UpdateCurByAgu and SetAguByUid throw until a page is
        // assigned again.
        m_curList = null;
        
    }

    /// <summary>
    /// 向缓存中加入进来的物品列表ALU
    /// </summary>
    /// <param name="ALU"></param>
    public void AddAuctionListUint(AuctionListUint ALU)
    {
        // A page with the same index is replaced in place. Otherwise the oldest entry is dropped
        // once there are more than 10, so the cache holds at most 11 pages.
        for (int i = 0; i < m_curCacheList.Count; i++)
        {
            if (m_curCacheList[i].m_Index == ALU.m_Index)
            {
                m_curCacheList[i] = ALU;
                return;
            }
        }
        if (m_curCacheList.Count > 10)
        {
            m_curCacheList.RemoveAt(0);
        }
        m_curCacheList.Add(ALU);
    }

    /// <summary>
    /// 在缓存中查找对应页的物品列表
    /// 如果存在 则直接跳转不用发送
    /// </summary>
    /// <param name="index"></param>
    public bool FindALUByIndex(int index)
    {
        for (int i = 0; i < m_curCacheList.Count; i++)
        {
            // Only pages holding exactly 6 items count as hits; shorter pages are fetched again.
            if (m_curCacheList[i].m_Index == index && m_curCacheList[i].m_AguList.Count == 6)
            {
                m_curList = m_curCacheList[i];
                return true;
            }
        }
        return false;
    }

    public void UpdateCurByAgu(AuctionGoodsUint agu)
    {
        // Every entry with the matching uid is replaced, not just the first.
        for (int i = 0; i < m_curList.m_AguList.Count; i++)
        {
            if (m_curList.m_AguList[i].m_uid == agu.m_uid)
            {
                m_curList.m_AguList[i] = agu;
            }
        }
    }

    /// <summary>
    /// Only looks up the item by uid; returns the stored object, or null when it is not on the
    /// current page.
    /// </summary>
    public AuctionGoodsUint SetAguByUid(uint uid)
    {
        for (int i = 0; i < m_curList.m_AguList.Count; i++)
        {
            if (m_curList.m_AguList[i].m_uid == uid)
            {
                return m_curList.m_AguList[i];
            }
        }
        return null;
    }
}
