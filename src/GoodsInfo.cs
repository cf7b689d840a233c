/*
 * Stores the price history of each goods id in both currencies, together with the mean price of
 * each history. AddGoodsInfo computes both means into a MidPrice and upserts it. It then either
 * overwrites the existing detail for that id in place or appends the new record.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MidPrice
{
    public uint m_GoodsId;
    public uint m_MidPrice_Acet;
    public uint m_MidPrice_Gold;
    public bool m_isPair = false;
}
[System.Serializable]
public class GoodsInfo
{
    public uint m_GoodsId;
    public string m_PlayerName_acet;
    public string m_PlayerName_gold;
    public uint m_PlayerPrice;
    public uint m_PlayerPricePoint;
    public GoodsTrend m_Trend_Acet;
    public GoodsTrend m_Trend_Gold;
    public bool m_isPair = false;

    public GoodsInfo()
    {
        m_Trend_Acet = new GoodsTrend();
        m_Trend_Gold = new GoodsTrend();
    }
    /// <summary>
    /// Copies the scalar fields and refills both trends with copies of the values; m_isPair is not
    /// copied.
    /// </summary>
    public void CopyData(GoodsInfo gi)
    {
        this.m_GoodsId = gi.m_GoodsId;
        this.m_PlayerName_acet = gi.m_PlayerName_acet;
        this.m_PlayerName_gold = gi.m_PlayerName_gold;
        this.m_PlayerPrice = gi.m_PlayerPrice;
        this.m_PlayerPricePoint = gi.m_PlayerPricePoint;
        this.m_Trend_Acet.CopyData(gi.m_Trend_Acet);

        this.m_Trend_Gold.CopyData(gi.m_Trend_Gold);
    }
}
[System.Serializable]
public class GoodsInfoList
{
    public List<GoodsInfo> m_InfoList;
    public List<MidPrice> m_midPriceList;

    public GoodsInfoList()
    {
        m_InfoList = new List<GoodsInfo>();
        m_midPriceList = new List<MidPrice>();
    }
    public void AddGoodsInfo(GoodsInfo Gi)
    {
        MidPrice p_MidPrice = new MidPrice();
        p_MidPrice.m_GoodsId = Gi.m_GoodsId;
        p_MidPrice.m_MidPrice_Acet = Gi.m_Trend_Acet.GetMidPrice();
        p_MidPrice.m_MidPrice_Gold = Gi.m_Trend_Gold.GetMidPrice();
        // The new MidPrice replaces any earlier object stored for the same id.
        p_MidPrice.m_isPair = true;

        AddMidPrice(p_MidPrice);
        Gi.m_isPair = true;

        for (int i = 0; i < m_InfoList.Count; i++)
        {
            if (m_InfoList[i].m_GoodsId == Gi.m_GoodsId)
            {
                // The stored object is kept and overwritten, so references held elsewhere see the
                // new data. Gi itself is only stored when the id is new.
                m_InfoList[i].CopyData(Gi);
                m_InfoList[i].m_isPair = true;
                return;
            }
        }
        m_InfoList.Add(Gi);
    }
    public void AddMidPrice(MidPrice mp)
    {
        for (int n = 0; n < m_midPriceList.Count; n++)
        {
            if (m_midPriceList[n].m_GoodsId == mp.m_GoodsId)
            {
                m_midPriceList[n] = mp;
                return;
            }
        }
        m_midPriceList.Add(mp);
    }

    public GoodsInfo FindGoodsInfoById(uint index)
    {
        for (int n = 0; n < m_InfoList.Count; n++)
        {
            if (m_InfoList[n].m_GoodsId == index)
            {
                return m_InfoList[n];
            }
        }
        return null;
    }
    /// <summary>
    /// The int is compared with the uint id after both are widened to long, so a negative index
    /// never matches.
    /// </summary>
    public MidPrice FindMidPriceById(int index)
    {
        for (int n = 0; n < m_midPriceList.Count; n++)
        {
            if (m_midPriceList[n].m_GoodsId == index)
            {
                return m_midPriceList[n];
            }
        }
        return null;
    }
}
[System.Serializable]
public class GoodsTrend
{
    public bool m_isRepair;
    public List<uint> m_ListTrendValue;

    public GoodsTrend()
    {
        m_isRepair = false;
        m_ListTrendValue = new List<uint>();
    }
    public uint GetMidPrice()
    {
        // The sum is taken in float, divided by the count and truncated. [10, 11] gives 10.5 and
        // then 10. An empty list gives 0.
        float TotalPrice = 0;
        for (int n = 0; n < m_ListTrendValue.Count; n++)
        {
            TotalPrice += m_ListTrendValue[n];
        }
        if (m_ListTrendValue.Count != 0)
        {
            TotalPrice /= m_ListTrendValue.Count;
        }
        return (uint)TotalPrice;
    }
    public void CopyData(GoodsTrend gt)
    {
        // A null source, or this trend itself, leaves this trend unchanged.
        if (gt == null || gt == this)
        {
            return;
        }
        this.m_isRepair = gt.m_isRepair;
        // Clears the list before copying, so the two trends do not share values afterwards.
        m_ListTrendValue.Clear();
        foreach (uint Index in gt.m_ListTrendValue)
        {
            m_ListTrendValue.Add(Index);
        }
    }
}
