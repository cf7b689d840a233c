/*
 * Holds one bidder's offer, with its price as a whole part plus a 7-digit fraction, and a list of
 * bidders keyed by m_Uid with replace-or-append updates.
 */
using UnityEngine;
using System.Collections.Generic;

// 竞拍者列表
[System.Serializable]
public class AuctionJoiner
{
    public uint m_Uid;
    public uint m_AuctionGoodsID;
    public uint m_AuctionGoodsPrice;
    public uint m_AuctionGoodsPricePoint;
    public uint m_BuyNum;
    public string m_RoleName;
    public MoneyType m_AT;
    public bool m_isPair = false;
    public float GetPrice()
    {
        float retPrice;
        if (this.m_AT == MoneyType.ACET)
        {
            // For ACET, 3 and 2500000 give 3 + 0.25 = 3.25, computed in float. Other coins use the
            // whole part only.
            retPrice = m_AuctionGoodsPrice + m_AuctionGoodsPricePoint * 1e-7f;
        }
        else {
            retPrice = m_AuctionGoodsPrice;
        }
        return retPrice;
    }
    public string GetPriceStr()
    {
        if (m_AT == MoneyType.ACET)
        {
            string pricePoint;
            if (m_AuctionGoodsPricePoint == 0)
            {
                pricePoint = "0000";
            }
            else
            {
                // Pads to 7 digits and keeps 4, so 2500000 shows "3.2500".
                pricePoint = m_AuctionGoodsPricePoint.ToString("0000000").Substring(0, 4);
            }
            return m_AuctionGoodsPrice.ToString()+ "." + pricePoint;
            
        }
        else
        {
            return GetPrice().ToString();
        }
    }
}

[System.Serializable]
public class AuctionJoinerList
{
    // 数据已经先进行了排序
    public List<AuctionJoiner> m_List;
    public AuctionJoinerList()
    {
        m_List = new List<AuctionJoiner>();
    }

    /// <summary>
    /// Returns the first bidder with this uid, or null.
    /// </summary>
    public AuctionJoiner FindJoinerInfoByUid(uint uid)
    {
        for (int n = 0; n < m_List.Count; n++)
        {
            if (m_List[n].m_Uid == uid)
            {
                return m_List[n];
            }
        }
        return null;
    }

    public void UpdateData(AuctionJoiner AJ)
    {
        // A known uid is replaced at its current position. A new one is appended at the end
        // without re-sorting.
        for (int i = 0; i < m_List.Count; i++)
        {
            if (m_List[i].m_Uid == AJ.m_Uid)
            {
                m_List[i] = AJ;
                return;
            }
        }
        m_List.Add(AJ);
    }
}
