using UnityEngine;

/// <summary>
/// 情请求类型
/// </summary>
public enum EmailRequestType
{
    /// <summary>
    /// Email_Unknow is 0. The rest count up from 1 in order, so Email_ReadByApp is 7.
    /// </summary>
    Email_Unknow = 0,
    Email_AskEmailList,     //请求列表      
    Email_Read,             //阅读邮件    
    Email_GetAccessory,     //获取部分附件
    Email_GetAccessoryBox,  //获取全部附件
    Email_DeleteSome,       //删除部分
    Email_DeleteAll,        //删除全部
    Email_ReadByApp,        //应用内阅读邮件
};

#region Emial逻辑数据

/// <summary>
/// 邮件界面状态
/// </summary>
public enum EmailStatus
{
    EmailList,          //列表
    EmailAdd,           //增加邮件
    EmailDetail,        //邮件详情
    EmailAccessory,     //附件
}
#endregion
