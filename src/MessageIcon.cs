using UnityEngine;
using System.Collections;

/// <summary>
/// 系统消息类型
/// </summary>
public enum SystemEventType
{
    /// <summary>
    /// Broadcast kinds start at 1 and chat sits apart at 100. No member is 0.
    /// </summary>
    _Event_Type_Broadcast_System_Message_ = 1,//全角色系统广播
    _Event_Type_Broadcast_Got_MoppingUp_Vehicle_ = 2,//扫荡获取1600机器人机械单位
    _Event_Type_Broadcast_Got_MoppingUp_ACET_ = 3,//扫荡获取1600机器人ACET
    _Event_Type_Broadcast_Got_Lottery_ACET_ = 4,//抽奖获取1600机器人ACET
    _Event_Type_Chat = 100,//聊天
}

/// <summary>
/// 系统消息显示方式
/// </summary>
public enum SystemMsgType
{
    WaitAnim = 0,
    Queue = 1,
}
