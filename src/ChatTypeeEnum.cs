using UnityEngine;

/// <summary>
/// 聊天消息类型
/// </summary>
public enum ChatTypeeEnum
{
    /// <summary>
    /// 世界聊天
    /// </summary>
    Chat_Type_World,
    /// <summary>
    /// 联盟
    /// </summary>
    Chat_Type_Legion,
    /// <summary>
    /// 战队
    /// </summary>
    Chat_Type_Contingent,
    /// <summary>
    /// 战斗
    /// </summary>
    Chat_Type_PVP_Match,
    /// <summary>
    /// 任务
    /// </summary>
    Chat_Type_Mission,
    /// <summary>
    /// 任务组队
    /// </summary>
    Chat_Type_Mission_In_Team,
    /// <summary>
    /// 私聊
    /// </summary>
    Chat_Type_Whisper,
    /// <summary>
    /// 角色公告
    /// </summary>
    Chat_Type_System,
    /// <summary>
    /// 系统提示
    /// </summary>
    Chat_Type_System_Msg,
    /// <summary>
    /// 公共消息
    /// </summary>
    Chat_Type_Public,
    /// <summary>
    /// 角色等级提升
    /// </summary>
    Chat_Type_RoleLevel,
    /// <summary>
    /// 装备升级
    /// </summary>
    Chat_Type_PartLevelUp,
    /// <summary>
    /// 技能升级
    /// </summary>
    Chat_Type_SkillLevelUp,
    /// <summary>
    /// 服务器发言
    /// </summary>
    Chat_Type_SeverMsg,
    /// <summary>
    /// 战场积分
    /// </summary>
    Chat_Type_BattleScore,
    /// <summary>
    /// 系统喇叭
    /// </summary>
    Chat_Type_Loudspeak,
}
