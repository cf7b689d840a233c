using UnityEngine;

//礼包码返回类型
public enum GifeCodeReceType
{
    /// <summary>
    /// Implicit from 0: success is 0 and Role_Lottery_State_ is 15. Gift code and lottery results
    /// share this one numbering, so reordering renumbers both.
    /// </summary>
    ERROR_GIFTCODE_SUCCESS,//成功
    ERROR_GIFTCODE_NOCODE,//没有找到礼包码
    ERROR_GIFTCODE_RANGE,//礼包码已被使用
    ERROR_GIFTCODE_PAUSECLOSE,//礼包码使用期限已过
    ERROR_GIFTCODE_GETCODE,//礼包码已经领取过了
    ERROR_GIFTCODE_MAILFAILED,//奖励发放失败
    ERROR_GIFTCODE_INVALIDATE,//奖品失效
    Lottery_Lottery_Not_Open,//开奖未开始
    Lottery_Lottery_Close,//开奖已结束
    Lottery_Can_Lottery_,//可以开奖
    Lottery_No_Lottery_,//不可以开奖
    Lottery_Lottery_Reward_Result,//发送开奖结果
    Lottery_Lottery_Dont_Have,//没有中奖
    Lottery_Aready_Lottery_,//已经开奖
    Lottery_Error_,//出现错误
    Role_Lottery_State_,//查询开奖状态
}

public enum GiftCodeType
{
    /// <summary>
    /// _Get_Gift_Code_Reward_ is 0, so an unset request type reads as this one.
    /// </summary>
    _Get_Gift_Code_Reward_,//商家礼包领取奖励
    //官方礼包
    _Check_Lottery_Reward_,//查询开奖状态
    _Get_Lottery_Reward_,//领取开奖奖励 
}
/// <summary>
/// 抽奖方式
/// </summary>
public enum LotteryValueType
{
    //游戏积分
    _Lottery_Value_Type_Game_Point_,
    //充值rmb消费
    _Lottery_Value_Type_Consum_RMB_Point_,
}
