/*
 * Enumerations used by the auction screens and their server exchanges: callback and list request
 * kinds, result codes, panel, state and item kinds, sort orders and currencies. Every member
 * carries an explicit number, so values stay fixed if members are reordered or added.
 */
using UnityEngine;
using System;

/// <summary>
/// 服务器回调的数据类型
/// </summary>
public enum AuctionMsgType
{
    /// <summary>
    /// Numbering starts at 1, so default(AuctionMsgType) or a cast from 0 gives an unnamed value;
    /// the same holds for AuctionListType and ResultAuction.
    /// </summary>
    _Auction_Type_SellGoods_ = 1,
    _Auction_Type_BuyGoods_ = 2,
    _Auction_Type_UpdataAll = 3,
    _Auction_Type_UpdataSingle = 4,
    _Auction_Type_GetAuctionGoods = 5,
    _Auction_Type_GetMySellingGoods_ = 6,
    _Auction_Type_GetMyBuyingingGoods_ = 7,
    _Auction_Type_GetAuctionJoinerNum = 8,
    _Auction_Type_GetSinglePageList_ = 9,
    _Auction_Type_GetSearchResult_ = 10
}

/// <summary>
/// 拍卖列表请求类型
/// </summary>
public enum AuctionListType
{
    _AuctionList_Type_GetList_ = 1,
    _AuctionList_Type_GetSingleGoods_ = 2,
    _AuctionList_Type_GetJoinerDetail_ = 3,
    _AuctionList_Aceret_And_MoneyType_ = 4,
}

public enum ResultAuction
{
    /// <summary>
    /// Leading zeros such as 01 or 09 are ordinary decimal literals in C#, so these are simply 1 to
    /// 9.
    /// </summary>
    _AuctionGoods__Result_PendingSuccess_ = 01,//挂单成功
    _AuctionGoods__Result_PendingFailed_ = 02,// 挂单失败
    _AuctionGoods__Result_SellSuccess_ = 03,// 出售商品成功
    _AuctionGoods__Result_SellOutSuccess_ = 04,// 全部出售成功
    _AuctionGoods__Result_SellFailed_ = 05,// 出售商品失败
    _AuctionGoods__Result_JoinAuction_ = 06,// 参与.出价成功

    _AuctionGoods__Result_BuyGoodsNotExist_ = 07, //要购买商品不存在
    _AuctionGoods__Result_BuySuccess_ = 08,// 购买成功
    _AuctionGoods__Result_BuyFailed_ = 09,// 购买失败
    _AuctionGoods__Result_AcetLock = 10, //锁定失败
    _AuctionGoods__Result_AcetunLock = 11,//解锁失败
    _AuctionGoods__Result_PendingTimeOver = 12,//挂单过期
    _AuctionGoods__Result_AcetNotEnough = 13, //acet不足

    _AuctionGoods__Result_HadJoinedBuyOut = 14,    //您参与了一口价
    _AuctionGoods__Result_BuyPriceLowerThanBefore = 15,  //出价高于之前
    _AuctionGoods__Result_WrongBuyOutPrice = 16, //一口价不对
    _AuctionGoods__Result_FiestBuyOutChangeTime = 17,//首次一口价且改变挂单时长

    _AuctionGoods__Result_JoinAuctionCannotBuyOwnGoods_ = 18,//出价但不能购买自己的商品
    _AuctionGoods__Result_JoinAuctionBuyPriceHigherThanBuyOutPrice_ = 19,//出价高于卖家的一口价,购买成功
    _AuctionGoods__Result_JoinAuctionBuyOutSuccess_ = 20,//达到一口价购买成功

    /// <summary>
    /// These four names repeat members of AuctionMsgType with different numbers. For example,
    /// GetAuctionJoinerNum is 8 there and 22 here, so a code must be read against the enum it
    /// belongs to.
    /// </summary>
    _Auction_Type_GetMyAuctionGoods_=21,//拍卖个人拍卖物品
    _Auction_Type_GetAuctionJoinerNum=22,//拍卖参与人数
    _Auction_Type_GetSinglePageList_=23,//拍卖物品分页列表
    _Auction_Type_GetSearchResult_=24,//拍卖查询
    _AuctionGoods__Result_GoldNotEnough=25,//gold加上 冻结的gold不够
    _AuctionGoods__Result_GoldOrAcetWrong=26,//gold或acet锁定数目错误
    /// <summary>
    /// Worked case of the stated rule: a buyout of 550 is above 500 and divisible by 50. A buyout
    /// of 520 is not a multiple of 50, and 500 is not above 500.
    /// </summary>
    _AuctionGoods__Result_BuyOutPriceMustHigher=27,//要求一口价大于500G且为50的倍数后面都会用到
    _AuctionGoods__Result_PleaseCheckGoodsNumOrGoodsPrice=28,//一口价为0 请检查物品数量和初始创建价格
    _AuctionGoods__Result_SellFailed_OffLine_=29,// 出售商品失败
    _AuctionGoods__Result_SellSuccess_OffLine_=30,// 出售商品成功
    _AuctionGoods__Result_SellOutSuccess_OffLine_=31,// 全部出售成功
    _AuctionGoods__Result_JoinAuctionLowerThan1Percent_=32//出价低于之前价的1%
}

/// <summary>
/// 拍卖界面类型
/// </summary>
public enum AuctionPanelType
{
    NONE = 0,
    BUY = 1,
    SELL = 2
}

/// <summary>
/// 拍卖状态
/// </summary>
public enum AuctionState
{
    General = 0,
    Preemption = 1,
    Fixed = 2
}

/// <summary>
/// 拍卖物品类型
/// </summary>
[Serializable]
public enum AuctionType
{
    Assets = 0,
    Goods = 1
}

/// <summary>
/// 排序方式
/// </summary>
public enum SortType
{
    Time = 0,
    PreTime = 1,
    Price = 2,
    PrePrice = 3
}

/// <summary>
/// 货币类型
/// </summary>
public enum MoneyType
{
    ACET = 0,
    GOLD = 1
}
