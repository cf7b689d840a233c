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

/// <summary>
/// 邮件附件类型 (EmailAccessory.m_btType: 0 none, 1 item, 2 vehicle, 3 gift box, 4 gold, 5 points, 6 acet)
/// </summary>
public enum EmailAccess
{
    ext_tempitem = 1,   //物品
    ext_vehicle = 2,    //机械单位
    ext_gold = 4,       //点券
    ext_jf = 5,         //积分
    ext_sk = 6,         //ACET
}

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
