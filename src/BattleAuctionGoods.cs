/*
 * Auction message classes: BattleAuctionGoods and BattleAuctionList are outgoing requests whose
 * constructors fix their packet IDs. The BattleRecevice classes hold the replies, made of a
 * result, prices and lists of the st-prefixed row classes. Amounts come as a value plus a matching
 * Point field, and each list or string has its own length field beside it. The constructors only
 * allocate collections and set no length field, so each length field stays 0 until the code that
 * fills the message assigns it.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle_Message;
/// <summary>
/// 物品 数量，出售价格，购买价格
/// </summary>
public class BattleAuctionGoods : SocketBassClass
{
    public byte m_btHandleType;
    public uint m_dwAuctionGoodsID;
    public uint m_dwSellingPrice;
    public uint m_dwSellingPricePoint;
    public uint m_dwSellOutPrice;
    public uint m_dwSellOutPricePoint;
    public uint m_dwDepositTime;
    public uint m_dwBuyingPrice;
    public uint m_dwBuyingPricePoint;
    public uint m_dwBugOutPrice;
    public uint m_dwBugOutPricePoint;
    public uint m_dwBuyNow;

    public uint m_dwGoodsNum;
    public uint m_dwPageFirst;
    public uint m_dwPageLast;

    public ushort m_uAcetOrGold; //1 acet 2金币
    public BattleAuctionGoods()
    {
        m_usPacketID = 41813;
    }
}


/// <summary>
/// Holds only a handle type and one goods ID; SocketManage.GetLockAcet sends it with handle type 4
/// and leaves the ID at 0.
/// </summary>
public class BattleAuctionList : SocketBassClass
{
    public byte m_btHandleType;//Client 
    public uint m_dwAuctionGoodsIDs;
    public BattleAuctionList()
    {
        m_usPacketID = 41814;
    }
}
/// <summary>
/// Plain row with no constructor, so its numbers start at 0 and the role name starts at null until
/// assigned; stMyAuctionGoods and stAuctionJoinerNum below work the same way.
/// </summary>
public class stAuctionPageList
{
    public ushort m_usAcetOrGold;
    public uint m_AuctionGoodsId;
    public uint m_GoodsNum;
    public uint m_AuctionGoodsPrice;
    public uint m_AuctionGoodsPricePoint;
    public uint m_AuctionBuyOutPrice;
    public uint m_AuctionButOuyPricePoint;
    public uint m_RemaingTime;
    public uint m_Uid;
    public uint m_Len_strRoleName;
    public string m_strRoleName;
}
public class stMyAuctionGoods
{
    public uint m_UID;
    public uint m_AuctionGoodsID;
    public uint m_GoodsNum;
    public uint m_AuctionPrice;
    public uint m_AuctionPricePoint;
    public uint m_AuctionBuyOutPrice;
    public uint m_AuctionBuyoutPricePoint;
    public uint m_RemaingTime;
    public uint m_Len_strName;
    public string m_strName;
    public ushort m_uSellOrBuy;
    public ushort m_uAcetOrGold;
}
public class stAuctionJoinerNum
{
    public uint m_AuctionGoodsID;
    public uint m_AuctionGoodsPrice;
    public uint m_AuctionGoodsPricePoint;
    public uint m_AuctionBuyOutPrice;
    public uint m_AuctionBuyOutPricePoint;
    public uint m_Uid;
    public uint m_BuyNum;
    public uint m_BuyOutNum;
    public uint m_Len_strRoleName;
    public string m_curRoleName;
    public ushort m_uAcetOrGold; //1 acet ,2金币
}

//- 拍卖信息返回
public class BattleReceviceAuctionGoods : SocketBassClass
{
    public byte m_btAuctionResult;//1 成功 0 失败
    public uint m_dwAuctionGoodsPrice;
    public uint m_dwAuctionGoodsPricePoint;
    public uint m_dwSellOutPrice;
    public uint m_dwSellOutPricePoint;

    public uint m_dwAuctionGoodsID;
    public uint m_dwGoodsNum;
    public ushort m_uAcetOrGold; //1 acet 2金币

    public uint m_Len_vecMyAuctionGoods;//我的商品数量
    public List<stMyAuctionGoods> m_vecMyAuctionGoods;//返回对应的物品数据
    public uint m_PageLast;//显示的第几页
    public uint m_AllPage;//总共页数
    public uint m_Len_vecAuctionPageList;//页面显示的数量
    public List<stAuctionPageList> m_vecAuctionPageList;//对应页面需要传出去的数据
    public stAuctionJoinerNum m_ObjAuctionJoinerNum;//对一个物品的请求
    /// <summary>
    /// Allocates both lists and the joiner object up front, so code filling the reply can call Add
    /// or set fields without null checks; the lists start empty.
    /// </summary>
    public BattleReceviceAuctionGoods()
    {
        m_vecMyAuctionGoods = new List<stMyAuctionGoods>();
        m_ObjAuctionJoinerNum = new stAuctionJoinerNum();
        m_vecAuctionPageList = new List<stAuctionPageList>();
    }
}


// ------------------------ 拍卖列表
public class BattleReceviceAuctionList : SocketBassClass
{
    public byte m_btHandleType;
    //ACET-----------------
    public uint m_dwAcetLock;
    public uint m_dwAcetLockPoint;

    //金币-----------------
    public uint m_dwGoldLock;

    /// <summary>
    /// The length fields here are ushort, unlike the uint length fields of
    /// BattleReceviceAuctionGoods, so a count above 65535 cannot be stored in them.
    /// </summary>
    public ushort m_Len_vecAuctionListAll;
    public List<stAuctionListAll> m_vecAuctionListAll;
    public uint m_AuctionGoodsID;

    public ushort m_Len_strName_Acet;
    public string m_strName_Acet;

    public ushort m_Len_strName_Gold;
    public string m_strName_Gold;

    public ushort m_Len_vecAuctionPriceChanges;
    public List<uint> m_vecAuctionPriceChanges;

    public ushort m_Len_vecAuctionPriceChanges_Gold;
    public List<uint> m_vecAuctionPriceChanges_Gold;
    /// <summary>
    /// Only the three lists are allocated; both name strings stay null until assigned.
    /// </summary>
    public BattleReceviceAuctionList()
    {
        m_vecAuctionListAll = new List<stAuctionListAll>();
        m_vecAuctionPriceChanges = new List<uint>();
        m_vecAuctionPriceChanges_Gold = new List<uint>();
    }
}
public class stAuctionListAll
{
    public uint m_AuctionGoodsID;
    public string m_strRoleName;
    public uint m_AuctionGoodsPrice;
    public uint m_AuctionGoodsPricePoint;
    public uint m_AuctionBuyOutPrice;
    public uint m_AuctionBuyOutPricePoint;
    public uint m_RemaingTime;
    public uint m_UID;
    public uint m_GoodsNum;
    public ushort m_uAcetOrGold;//1 acet 2金币
}
