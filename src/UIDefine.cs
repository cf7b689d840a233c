/*
 * Enumerations for main-screen panels, tabs, layers, display data, rankings, search, auction lists
 * and avatar picking. Several end with a sentinel whose number equals the count of the members
 * before it.
 */
using UnityEngine;
using System;

/// <summary>
/// 主界面面板
/// </summary>
[SerializeField]
public enum MainPanelName
{
    MAIN = 0,
    RUN_PAN = 1,
    SET_PASSWORD = 2,
    OPEN_WALLET_WAIT = 3,
    Auction = 4,
    ACCOUNT_SAFE = 5,
    TRANSACTION_DETAILS = 6,
    PREPAID_COUPONS = 7,
    TANK_GAME = 8,
    BIT_IN = 9,
    CHANGE_PASSWORD = 10,
    CHANGE_TRANS_PASSWORD = 11,
    ABOUT_US = 12,
    GameCode = 13,
    RELOAD = 14,
    RULE = 15,
    KING_RETURN = 16,
    TANK_ASSET = 17,
    RealName = 18,
    DrawReward = 19,
    /// <summary>
    /// NULL_PTR is 20, exactly the number of panels 0 to 19, so it can size per-panel arrays.
    /// </summary>
    NULL_PTR = 20,
}

/// <summary>
/// 面板层级
/// </summary>
public enum UIPanelLayer
{
    Main = 0,
    Two = 1,
}

/// <summary>
/// 主界面页签
/// </summary>
public enum MainPM
{
    WALLET = 0,
    RANK = 1,
    GAME = 2,
    COMMOUNITY = 3,
    MY = 4,
    /// <summary>
    /// NIL is 5, one past MY, matching the five tabs.
    /// </summary>
    NIL = 5,
}

/// <summary>
/// 页签状态
/// </summary>
public enum PMState
{
    STATIC = 0,
    WAIT_ANIM = 1,
}

/// <summary>
/// 界面显示数据类型
/// </summary>
[Serializable]
public enum DataType
{
    ROLENAME = 0,
    LEVEL = 1,
    ACET = 2,
    GOLD = 3,
    GAMEPOINT = 4,
    ACCOUNT = 5,
    TANK_ASSET = 6,
    READ = 7,
    ROLEID = 8,
    LOCKED_ACET = 9,
    LOCKED_GOLD = 10,
    Avator = 11,
    /// <summary>
    /// NULL is 12, the count of the display kinds above it; RankInfo.NULL is likewise 2.
    /// </summary>
    NULL = 12,
}

/// <summary>
/// 排行榜类型
/// </summary>
public enum RankInfo
{
    RANK = 0,
    COIN = 1,
    NULL = 2,
}

/// <summary>
/// 查找状态
/// </summary>
public enum FindType
{
    Finding = 0,
    FindNull = 1,
}

/// <summary>
/// 拍卖条目所在列表
/// </summary>
public enum AuctionControl
{
    Auctioning = 0,
    MyBuy = 1,
    MySell = 2,
    Find = 3,
}

/// <summary>
/// 头像示例类型
/// </summary>
public enum AvatarSampleType
{
    Null = 0,
    RealName = 1,
    QRCode = 2,
}

/// <summary>
/// 头像选取结果
/// </summary>
public enum ENUM_AVATAR_RESULT
{
    /// <summary>
    /// Explicit values run from 0 to 5, so default(ENUM_AVATAR_RESULT) is eResult_Failed.
    /// </summary>
    eResult_Failed = 0,
    eResult_Camera = 1,
    eResult_Picture = 2,
    eResult_Cancel = 3,
    eResult_Success = 4,
    eResult_Finish = 5,
}
