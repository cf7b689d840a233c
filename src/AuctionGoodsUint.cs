/*
 * Represents one auction listing as the client sees it, along with a page of listings that can be
 * sorted. Prices are kept as a whole part plus a fraction in units of 1e-7, and only the ACET coin
 * uses the fraction when producing a float or text. CompareTo puts the most remaining time first,
 * and AuctionListUint uses that order or its own comparers to sort a page.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class AuctionGoodsUint : IComparable
{

    #region 基础数据
    //拍卖的ID    ==0 为初次预览使用
    public uint m_uid;
    //物品ID
    public uint m_id;
    // 秘宝的类型 --序号  如果为物品的话 默认为0
    public uint m_index;
    // 物品的类型
    public AuctionType m_AT;
	public AuctionState m_AS;

    #endregion
    #region 显示数据
    public string icon;
    public string name;
    public int num;
    public uint remainTime;

    public string peopleName;
	//是否一口价 1代表是 0代表拍卖
    public bool isFixed;
	//字符串
    public string strFixed;

    /// <summary>
    /// curPrice is the whole part and curPricePoint the fraction × 10^7; 12 and 3400000 mean 12.34.
    /// </summary>
    public uint curPrice;
    public uint curPricePoint;

    public uint maxPrice;
    public uint maxPricePoint;
    //是否修改过
    public bool isRepair;

    //是否为详细界面
    public bool isDeatilPair = false;

    public MoneyType m_CoinType;


    #endregion
    /// <summary>
    /// List.Sort without a comparer uses this, placing larger remainTime first. A null or foreign
    /// obj causes a failure that is rethrown as a plain Exception carrying only the message.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            int val;
            var agu = obj as AuctionGoodsUint;
            if (remainTime > agu.remainTime)
            {
                val = -1;
            }
            else if (remainTime == agu.remainTime)
            {
                val = 0;
            }
            else { val = 1; }
            return val;
        }
        catch (Exception ex)
        {

            throw new Exception(ex.Message);
        }

    }
    /// <summary>
    /// Copies every field except isDeatilPair.
    /// </summary>
    public void CopyData(AuctionGoodsUint agu)
    {
        this.m_uid = agu.m_uid;
        this.m_id = agu.m_id;
        this.m_index = agu.m_index;
        this.m_AT = agu.m_AT;
		this.m_AS = agu.m_AS;
		this.icon = agu.icon;
        this.name = agu.name;
        this.num = agu.num;
        this.remainTime = agu.remainTime;
        this.peopleName = agu.peopleName;
        this.isFixed = agu.isFixed;
        this.strFixed = agu.strFixed;
        this.curPrice = agu.curPrice;
        this.curPricePoint = agu.curPricePoint;
        this.maxPrice = agu.maxPrice;
        this.maxPricePoint = agu.maxPricePoint;
        this.isRepair = agu.isRepair;
        this.m_CoinType = agu.m_CoinType;
    }
    public float GetCurPrice()
    {
        if (m_CoinType == MoneyType.ACET)
        {
            // For example, 12 and 3400000 give 12 + 0.34 = 12.34. Other coins ignore the fraction.
            return (float)(curPrice + curPricePoint * 1e-7);
        }
        else
            return curPrice;
    }
    public string GetCurPriceStr()
    {
        if (m_CoinType == MoneyType.ACET)
        {
            string pricePoint;
            if (curPricePoint == 0)
            {
                pricePoint = "0000";
            }
            else
            {
                // The fraction is padded to 7 digits and cut to 4, so 500000 becomes "0500" and
                // the result reads "1.0500".
                pricePoint = curPricePoint.ToString("0000000").Substring(0, 4);
            }
            return curPrice.ToString() + "." + pricePoint;
        }
        else
            return GetCurPrice().ToString();
    }
    /// <summary>
    /// Same rule as GetCurPrice, applied to the buyout price.
    /// </summary>
    public float GetMaxPrice()
    {
        if (m_CoinType == MoneyType.ACET)
        {
            return (float)(maxPrice + maxPricePoint * 1e-7);
        }
        else
            return maxPrice;
    }
    public string GetMaxPriceStr()
    {
        if (m_CoinType == MoneyType.ACET)
        {
            string pricePoint;
            if (maxPricePoint == 0)
            {
                pricePoint = "0000";
            }
            else
            {
                // Same 4-digit cut as GetCurPriceStr, so 5000000 gives "5000".
                pricePoint = maxPricePoint.ToString("0000000").Substring(0, 4);
            }
            return maxPrice.ToString()+ "." + pricePoint;
        }
        else
            return GetMaxPrice().ToString();
    }
}
[System.Serializable]
public class AuctionListUint
{
    /// <summary>
    /// Page number that AuctionGoodsList uses as the cache key.
    /// </summary>
    public uint m_Index;
    /// <summary>
    /// 小于6个的时候则要重新加载
    /// 加载后进行缓存
    /// 查询时 要进行搜索 缓存
    /// 是根据当前的时间进行缓存 缓存标识符为前缀添加一个字符
    /// 每次进入时重新缓存 -- 每次进入时 请求那个界面的内容
    /// </summary>
    public List<AuctionGoodsUint> m_AguList;

    public AuctionListUint()
    {
        m_AguList = new List<AuctionGoodsUint>();
    }
    /// <summary>
    /// 根据时间对当前列表进行排序
    /// </summary>
    /// <param name="reverse"></param>
    public void SortCurListByTime(bool reverse)
    {
        // true sorts by ascending remaining time through PreSortListTime; false uses CompareTo,
        // which sorts descending.
        if (reverse)
        {
            m_AguList.Sort(PreSortListTime );
        }
        else
        {
            m_AguList.Sort();
        }
    }

    /// <summary>
    /// 根据价格对 当前列表进行排序
    /// </summary>
    /// <param name="reverse"></param>
    public void SortCurListByPrice(bool reverse)
    {
        // Both comparers compare curPrice first and then curPricePoint, and ignore the coin type.
        if (reverse) //  降序
        {
            m_AguList.Sort(SortListPrice);
        }
        else // 升序
        {
            m_AguList.Sort(PreSortListPrice);
        }
    }

    // 时间升序
    protected int PreSortListTime(AuctionGoodsUint agu_a, AuctionGoodsUint agu_b)
    {
        int ret;
        if (agu_a.remainTime > agu_b.remainTime)
        {
            ret = 1;
        }
        else if (agu_a.remainTime == agu_b.remainTime)
        {
            ret = 0;
        }
        else
        {
            ret = -1;
        }
        return ret;
    }
    // 默认是 从大到小
    protected int SortListPrice(AuctionGoodsUint agu_a, AuctionGoodsUint agu_b)
    {
        // For example, (12, 3400000) against (12, 500000) returns -1, so 12.34 comes before 12.05.
        if (agu_a.curPrice > agu_b.curPrice)
        {
            return -1;
        }
        else if (agu_a.curPrice == agu_b.curPrice)
        {
            if (agu_a.curPricePoint > agu_b.curPricePoint)
            {
                return -1;
            }
            else if (agu_a.curPricePoint == agu_b.curPricePoint)
            {
                return 0;
            }
            else
                return 1;
        }
        else
            return 1;
    }
    protected int PreSortListPrice(AuctionGoodsUint agu_a, AuctionGoodsUint agu_b)
    {
        if (agu_a.curPrice > agu_b.curPrice)
        {
            return 1;
        }
        else if (agu_a.curPrice == agu_b.curPrice)
        {
            if (agu_a.curPricePoint > agu_b.curPricePoint)
            {
                return 1;
            }
            else if (agu_a.curPricePoint == agu_b.curPricePoint)
            {
                return 0;
            }
            else
                return -1;
        }
        else
            return -1;
    }
}
