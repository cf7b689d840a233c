/*
 * Holds the player's own selling and buying listings, rebuilt from server records. AddDataByMAG
 * lets the first record's m_uSellOrBuy decide which list a batch refills. It converts each record
 * into an AuctionGoodsUint, deriving state, ids, kind, name, icon and coin. The delete and find
 * methods then work on either list by uid.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class  MySellAndBuy
{
    // 我正在卖的物品
    public List<AuctionGoodsUint> m_MySellList;

    //我正在购买的物品
    public List<AuctionGoodsUint> m_MyBuyList;
    
    public MySellAndBuy()
    {
        m_MySellList = new List<AuctionGoodsUint>();
        m_MyBuyList = new List<AuctionGoodsUint>();
    }
    
    public void ClearAll()
    {
        m_MySellList.Clear();
        m_MyBuyList.Clear();
    }

    /// <summary>
    /// 将当前的列表数据 转换成来显示 加载时进行调用
    /// </summary>
    /// <param name="curMAG"></param>
    public void AddDataByMAG(List<stMyAuctionGoods> curMAG)
    {
        // An empty batch leaves both lists as they were.
        if(curMAG.Count != 0)
        {
            // Flag 0 on the first record refills only the sell list, keeping records flagged 0.
            // Any other flag refills only the buy list with every record. The other list is left
            // untouched.
            if(curMAG[0].m_uSellOrBuy == 0)
            {
                // 将卖的添加到 List里面
                m_MySellList.Clear();
                for (int i = 0; i < curMAG.Count; i++)
                {
                    if (curMAG[i].m_uSellOrBuy == 0)
                    {
                        AuctionGoodsUint agu = new AuctionGoodsUint();
	                    agu.curPrice = curMAG[i].m_AuctionPrice;
	                    agu.curPricePoint = curMAG[i].m_AuctionPricePoint;
	                    agu.isRepair = false;
	                    agu.maxPrice = curMAG[i].m_AuctionBuyOutPrice;
	                    agu.maxPricePoint = curMAG[i].m_AuctionBuyoutPricePoint;
                        // A buyout is set when its whole part or fraction is nonzero. If it is set
                        // and its whole part equals the current whole part, the state is
                        // Preemption. If it is set with a different whole part, the state is
                        // Fixed. Without a buyout, the state is General. For example, max 50 and
                        // cur 50 give Preemption, and max 50 and cur 20 give Fixed.
                        if((agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0)) && agu.maxPrice == agu.curPrice)
                        {
                            agu.m_AS = AuctionState.Preemption;
		                    agu.isFixed = true;
                        }
                        else if(agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0))
                        {
                            agu.m_AS = AuctionState.Fixed;
		                    agu.isFixed = true;
                        }
                        else
                        {                          
                            agu.m_AS = AuctionState.General;
                            agu.isFixed = false;
                        }

	                    agu.m_uid = curMAG[i].m_UID;
                        uint id = curMAG[i].m_AuctionGoodsID;
                        // Nine-digit ids pack the item id and the index: 123450007 gives m_id
                        // 12345 and m_index 7. Ids of any other length are used whole, and m_index
                        // stays 0.
                        if (id.ToString().Length == 9)
                        {
                            agu.m_index = id % 10000;
                            agu.m_id = id / 10000;
                        }
                        else
                            agu.m_id = id;
                        // A five-digit item id marks Assets, with name and icon taken from the
                        // asset table. Every other id is treated as goods and looked up in the
                        // goods table.
                        if (agu.m_id.ToString().Length == 5)
                        {
                            agu.m_AT = AuctionType.Assets;
                            agu.name = StateValueParse.GetAssetData((int)agu.m_id).m_Name;
                            agu.icon = StateValueParse.GetAssetData((int)agu.m_id).m_auctionIcon;
                        }
                        else
                        {
                            agu.m_AT = AuctionType.Goods;
                            agu.name = StateValueParse.GetGoodsDataByID((int)agu.m_id).name;
                            agu.icon = StateValueParse.GetGoodsDataByID((int)agu.m_id).auction_Icon;
                        }
	                    agu.num = (int)curMAG[i].m_GoodsNum;
	                    agu.peopleName = curMAG[i].m_strName;
	                    agu.remainTime = curMAG[i].m_RemaingTime;
                        // Any state other than General gets the fixed-price label.
                        if (agu.m_AS != AuctionState.General)
                            agu.strFixed = "一口价";
                        else
                            agu.strFixed = string.Empty;
	                    // A flag of 0 means ACET, and any other value means GOLD.
	                    agu.m_CoinType = (curMAG[i].m_uAcetOrGold == 0 ? MoneyType.ACET : MoneyType.GOLD);
                        m_MySellList.Add(agu);

                    }
                }

            }
            else
            {
                m_MyBuyList.Clear();
                // 将买的添加到 List 里面
                for (int i = 0; i < curMAG.Count; i++)
                {
                    // Same conversion as the sell branch, but here records are not filtered by
                    // their sell-or-buy flag.
                    AuctionGoodsUint agu = new AuctionGoodsUint();
	                agu.curPrice = curMAG[i].m_AuctionPrice;
	                agu.curPricePoint = curMAG[i].m_AuctionPricePoint;
	                agu.isRepair = false;
	                agu.maxPrice = curMAG[i].m_AuctionBuyOutPrice;
	                agu.maxPricePoint = curMAG[i].m_AuctionBuyoutPricePoint;
                    if ((agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0)) && agu.maxPrice == agu.curPrice)
                    {
                        agu.m_AS = AuctionState.Preemption;
                        agu.isFixed = true;
                    }
                    else if(agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0))
                    {
                        agu.m_AS = AuctionState.Fixed;
                        agu.isFixed = true;
                    }
                    else
                    {
                        agu.m_AS = AuctionState.General;
                        agu.isFixed = false;
                    }

                    agu.m_uid = curMAG[i].m_UID;
                    uint id = curMAG[i].m_AuctionGoodsID;
                    if (id.ToString().Length == 9)
                    {
                        agu.m_index = id % 10000;
                        agu.m_id = id / 10000;
                    }
                    else
                        agu.m_id = id;
                    if (agu.m_id.ToString().Length == 5)
                    {
                        agu.m_AT = AuctionType.Assets;
                        agu.name = StateValueParse.GetAssetData((int)agu.m_id).m_Name;
                        agu.icon = StateValueParse.GetAssetData((int)agu.m_id).m_auctionIcon;
                    }
                    else
                    {
                        agu.m_AT = AuctionType.Goods;
                        agu.name = StateValueParse.GetGoodsDataByID((int)agu.m_id).name;
                        agu.icon = StateValueParse.GetGoodsDataByID((int)agu.m_id).auction_Icon;
                    }
	                agu.num = (int)curMAG[i].m_GoodsNum;
	                agu.peopleName = curMAG[i].m_strName;
	                agu.remainTime = curMAG[i].m_RemaingTime;
                    if (agu.m_AS != AuctionState.General)
                        agu.strFixed = "一口价";
                    else
                        agu.strFixed = string.Empty;
                    agu.m_CoinType = (curMAG[i].m_uAcetOrGold == 0 ? MoneyType.ACET : MoneyType.GOLD);
                    m_MyBuyList.Add(agu);
                }
            }
        }
    }

    /// <summary>
    /// Removes only the first match; an unknown uid does nothing.
    /// </summary>
    public void DeleteToSell(uint uid)
    {
        int index = -1;
        for (int i = 0; i < m_MySellList.Count; i++)
        {
            if (m_MySellList[i].m_uid == uid)
            {
                index = i;
                break;
            }
        }
        if (index > -1)
            m_MySellList.RemoveAt(index);
    }
    /// <summary>
    /// Same rule as DeleteToSell, applied to the buy list.
    /// </summary>
    public void DeleteToBuy(uint uid)
    {
        int index = -1;
        for (int i = 0; i < m_MyBuyList.Count; i++)
        {
            if (m_MyBuyList[i].m_uid == uid)
            {
                index = i;
                break;
            }
        }
        if (index > -1)
            m_MyBuyList.RemoveAt(index);
    }
    /// <summary>
    /// Returns the stored object itself, so changes to it change the list entry.
    /// </summary>
    public AuctionGoodsUint FindAguBySell(uint uid)
    {
        for (int i = 0; i < m_MySellList.Count; i++)
        {
            if (m_MySellList[i].m_uid == uid)
            {
                return m_MySellList[i];
            }
        }
        return null;
    }
    public AuctionGoodsUint FindAguByBuy(uint uid)
    {
        for (int i = 0; i < m_MyBuyList.Count; i++)
        {
            if (m_MyBuyList[i].m_uid == uid)
            {
                return m_MyBuyList[i];
            }
        }
        return null;
    }

}
