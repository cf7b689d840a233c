/*
 * Enumerations and plain data structs for the garage, vehicle production and mopping-up features:
 * local states, operation kinds, server operation and response codes, vehicle movement states, and
 * role and reward records. Several enums rely on implicit numbering, so inserting a member in the
 * middle renumbers everything after it.
 */
using UnityEngine;
using System;

#region SingleTank

/// <summary>
/// 车库初始信息
/// </summary>
public enum GarageState
{
    /// <summary>
    /// Implicit numbering gives UNLOCKED 0, IDLE 1, BUILDING 2 and BUILD_COMPLETE 3.
    /// </summary>
    UNLOCKED = 0,   //未解锁
    IDLE,           //闲置
    BUILDING,       //生产中
    BUILD_COMPLETE, //生产完成，未取走
}

/// <summary>
/// 机械单位生产状态
/// </summary>
public enum TankState
{
    NULLTANK = 0,
    BUILDING = 1,
    COMPLETE = 2,
}

#endregion

/// <summary>
/// 兵工厂类型
/// </summary>
public enum GarageOpration
{
    /// <summary>
    /// The values 0 to 3 line up by number with GarageType's None, Buy_Garage, Buy_Item and
    /// Buy_Vehicle.
    /// </summary>
    GARAGE_NONE = 0,          //兵工厂空闲
    GARAGE_BUY_GARAGE ,       //兵工厂建造
    GARAGE_BUY_ITEM,          //兵工厂组装
    GARAGE_BUY_VEHICLE,       //购买机械单位
}

/// <summary>
/// 车库序号 (five garages)
/// </summary>
public enum GarageIndex
{
    One = 0,
    Two,
    Three,
    Four,
    Five,
    /// <summary>
    /// MAX is 5, one past Five (4), so it equals the number of garages and fits as an array length
    /// or loop bound.
    /// </summary>
    MAX,
}

#region 服务器通信响应代码

/// <summary>
/// 车库服务器通信响应
/// </summary>
public enum GarageType
{
    Garage_Operation_Type_None = 0,             //空操作
    Garage_Operation_Type_Buy_Garage = 1,       //购买车库
    Garage_Operation_Type_Buy_Item = 2,         //购买物品
    Garage_Operation_Type_Buy_Vehicle = 3,      //购买机械单位

    Garage_Operation_Type_Get_Reward = 4,       //获取奖励

    Garage_Operation_Type_Load_Garage = 5,      //载入车库数据
    Garage_Operation_Type_Load_MoppingUp = 6,   //载入扫荡数据

    Garage_Operation_Type_Load_Vehicles = 7,    //载入机械单位数据
    Garage_Operation_Type_Start_MoppingUp = 8,   //开始扫荡
    Garage_Operation_Type_Get_MoppingUp_Reward = 9, //扫荡奖励
}

/// <summary>
/// 车库服务器响应结果
/// </summary>
public enum GarageResponse
{
    /// <summary>
    /// Success codes run implicitly from 0 (Load) to 14 (UnLock_Vehicle_Success). Errors start at
    /// the explicit 100, so a value of 100 or more marks an error.
    /// </summary>
    Garage_Response_Load ,                                  //载入车库数据成功->返回成功载入的结果数据
    Garage_Response_Buy_Garage_Success,                     //购买车库成功
    Garage_Response_Buy_Item_Success,                       //购买物品成功(单辆机械单位)
    Garage_Response_Buy_Vehicle_Success,                    //购买机械单元成功
    Garage_Response_Item_TimeUp ,                           //生产完成

    Garage_Response_Vehicle_Create_Success,                 //生产用请求响应 rcv CreateVehicle
    Garage_Response_Get_Vehicle_Reward_Success,             //获取信息车辆奖励 rcv GetVehicleReward

    Garage_Response_MoppingUp_Load,                         //加载MoppingUp数据 rcv garageMopppingUpInfo
    Garage_Response_MoppingUp_Start_Success,               //开始扫荡成功
    Garage_Response_MoppingUp_Success,                      //扫荡完成

    Garage_Response_Get_MoppingUp_Reward_Success,           //获取扫荡信息 rcv MoppingUpRewardInfo

    Garage_Response_Get_Vehicle_List_Success,               //获取机械单位信息
    Garage_Response_Add_Vehicle_List_Success,               //添加机械单位成功
    Garage_Response_Lock_Vehicle_Success,                   //锁定机械单位成功
    Garage_Response_UnLock_Vehicle_Success,                 //解锁机械单位

    /**
     * ==============================================
     * 以下为错误响应结果
     * ==============================================
     */
    Garage_Response_Error = 100,
    /// <summary>
    /// Counting on from 100, these run from 101 (Poor) to 110 (Poor_ACET).
    /// </summary>
    Garage_Response_Error_Poor,                             //错误:资源不足(暂时不可用，不区分ACET不足和RMB不足)
    Garage_Response_Error_Index,                                //错误:不能迁跃(参数错误，不可忽略的错误)
    Garage_Response_Error_Already_Buy ,                         //错误:已经购买(购买时，实际状态为购买状态)
    Garage_Response_Error_In_Create ,                           //错误:正在生产中(重复请求生产)
    Garage_Response_Error_Create_Param,                     //载具数据错误(机械单位数据错误，不可忽略的错误)
    Garage_Response_Error_Garage_Index,                         //车库索引错误

    Garage_Response_Error_In_Count_Down,                        //错误:正在生产中(领取奖励时，机械单位时间未到)
    Garage_Response_Error_Not_In_Create,                        //错误:没有在生产中(领取奖励时，机械单位时间已到，但实际状态不是机械单位生产完成状态)
    Garage_Response_Error_Poor_RMB,                             //错误:RMB 不足
    Garage_Response_Error_Poor_ACET,                            //错误:ACET 不足
}

#endregion

/// <summary>
/// 机械单位行进状态
/// </summary>
public enum CarState
{
    OUT_LIBRAYR = 0,
    RUN_ROAD = 1,
    BACK_LIBRARY = 2,
    STATIC_IN_LIBRARY = 3,
    RUN_IN_ROAD = 4,
    RUN_OUT_ROAD = 5,
    MID_MASK_BASE = 6,
    MID_MASK_RUINS = 7,
    WAIT_TAP = 8,
    /// <summary>
    /// Movement states use 0 to 8, and the animation states sit apart from 100 upward. ANIMn equals
    /// 100 + n, so ANIM3 is 103.
    /// </summary>
    WAIT_ANIMATOR = 100,
    ANIM1 = 101,
    ANIM2 = 102,
    ANIM3 = 103,
    ANIM4 = 104,
    ANIM5 = 105,
}

/// <summary>
/// 解析数据类型
/// </summary>
[Serializable]
public enum ParseDataType
{
    /// <summary>
    /// Unity stores serialized enum fields by integer value, so changing these numbers alters the
    /// meaning of data already saved.
    /// </summary>
    CAR = 0,
    ITEM = 1,
    GARAGE = 2,
}

#region 扫荡

public enum RewardType
{
    NULL_PTR = 0,
    GAME_POINT,
    ACET,
    VEHICLE,
}

/// <summary>
/// 角色属性 (a struct: Converter.ByteToBatBREL fills it in place)
/// </summary>
public struct Attri
{
    /// <summary>
    /// Being a struct, Attri is copied on assignment, so filling a copy leaves the original
    /// unchanged.
    /// </summary>
    public uint m_dwRoleID;
    public ushort m_Len_roleName;
    public string m_strRoleName;
    public byte m_btLevel;
    public byte m_btAvatar;
    public uint m_dwACET;
    public uint m_dwACETPoint;
    public uint m_dwGold;
    public uint m_dwGamePoint;
    public ulong m_i64ReaderCoin;
    /// <summary>
    /// Per its note, only 1 and 2 mean verified, so the default 0 of a fresh struct reads as
    /// unverified.
    /// </summary>
    public byte m_btIDCardVerify;   //1,2 已认证
}

/// <summary>
/// Holds six float coefficients and ushort end values for only the fourth to sixth tiers; each end
/// value ranges from 0 to 65535.
/// </summary>
public struct RewardAll
{
    //**********************系数*************************//
    public float m_firstReward;
    public float m_secondReward;
    public float m_thirdReward;
    public float m_fourthReward;
    public float m_fivthReward;
    public float m_sixthReward;
    //**********************时间***********************//
    public ushort m_fourthEnd;
    public ushort m_fivthEnd;
    public ushort m_sixthEnd;
}

#endregion
