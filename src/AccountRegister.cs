using UnityEngine;
using System;

#region 注册请求服务器信息

/// <summary>
/// 注册信息
/// </summary>
public struct RegisterInfo
{
    /// <summary>
    /// Same five-field header as LoginInfo. Every m_Len_ field is the length of the string declared
    /// right after it.
    /// </summary>
    public ushort m_usPacketSize;
    public ushort m_usPacketID;
    public ushort m_ServerType;
    public ushort m_ServerID;
    public ushort m_usPacketTick;

    //平台
    public ushort m_CenterType;
    //平台
    public ushort m_Platformtype;
    //输入的账户（手机号）长度
    public ushort m_Len_PhoneNumber;
    //输入的账户（手机号）
    public string m_PhoneNumber;
    //输入的密码长度
    public ushort m_Len_Password;
    //输入的密码
    public string m_Password;
    //输入的客户端版本号长度
    public ushort m_Len_ClientVersion;
    //输入的客户端版本号
    public string m_clientVersion;
    //Mac地址长度
    public ushort m_Len_MacAddress;
    //MacAddress;//对方MAC
    public string m_macAddress;
    //对方的实际IP地址，有些客户端可能本身做过代理
    public ushort m_Len_PCIP;
    //IP地址
    public string m_PCIP;
    //对方的身份证
    public ushort m_Len_strID;
    //身份证号码
    public string m_strID;
    //对方的真实姓名
    public ushort m_Len_strName;
    //真实姓名
    public string m_strName;
    //邀请码
    public ushort m_Len_strInvitecode;
    //邀请码
    public string m_strInvitecode;
    //是否是 手机号登录
    public byte m_phoneLogin;
    //openId
    public ushort l_OpenID;
    //openId
    public string str_OpenID;
}


/// <summary>
/// 注册返回信息
/// </summary>
public struct RegisterReceviceInfo
{
    /// <summary>
    /// Holds the same kinds of field as LoginReceviceInfo but has no platform byte and puts
    /// m_ulBigAccountID before m_uiAccountRand. The two layouts cannot be read with each other.
    /// </summary>
    public ushort m_usPacketSize;
    public ushort m_usPacketID;
    public ushort m_ServerType;
    public ushort m_ServerID;
    public ushort m_usPacketTick;
    public byte m_btHandleResult;

    public uint m_uiRoleID;
    public ulong m_ulBigAccountID;
    public uint m_uiAccountRand;
    public bool m_bIndulge;
    public int m_nGWPort;
    public ushort m_Len_strGWIP;
    public string m_strGWIP;

}

/// <summary>
/// 修改密码信息
/// </summary>
public struct ChangePasswordInfo
{
    /// <summary>
    /// Carries the old and new passwords, each preceded by its own length field.
    /// </summary>
    public ushort m_usPacketSize;
    public ushort m_usPacketID;
    public ushort m_ServerType;
    public ushort m_ServerID;
    public ushort m_usPacketTick;
    //是否在注册时修改密码
    public byte m_byChangePasswordType;
    //账户长度
    public ushort m_Len_strAccount;
    //账户
    public string m_strAccount;
    //密码长度
    public ushort m_Len_strOldPassword;
    //密码
    public string m_strOldPassword;
    //密码长度
    public ushort m_Len_strPassword;
    //密码
    public string m_strPassword;
}

/// <summary>
/// 修改密码服务器返回信息
/// </summary>
public struct ReceviceChangePasswordInfo
{
	/// <summary>
	/// After the shared header the only payload is one result byte.
	/// </summary>
	public ushort m_usPacketSize;
	public ushort m_usPacketID;
	public ushort m_ServerType;
	public ushort m_ServerID;
	public ushort m_usPacketTick;
	//结果
	public byte m_btHandleResult;
}

#endregion

/// <summary>
/// 注册服务器返回类型
/// </summary>
public enum RegisterMeassage
{
    /// <summary>
    /// These numbers differ from LoginMessage for the same names from eVersionError on, so they
    /// must be read with this enum only.
    /// </summary>
    eSuccess = 0,//账户注册成功0
    eAccountExist = 1,//账户已经存在1
    eAccountNotFix = 2,//账户格式不对2
    ePasswordNotFix = 3,//密码格式不对3
    eAccountNotTest = 4,//该账户不是测试账户4
    eVersionError = 5,//版本错误5
    eAlreadLoginOtherCenter = 6,//已经在另一个中心登录6
    eAlreadLoginThisCenter = 7,//已登陆这个中心7
    eNoGateWayConnect = 8,//尚未连接到gateway
    eOutErrorRequest = 9,//错误的请求
    eOutErrorAccountNotExit = 10,//账户不存在
    eOutErrorPasswordError = 11,//账户密码错误
    eOutErrorAccountLock = 12,//账户被锁定
    eOutErrorExchangeLock = 13,//该账户的交易被锁定
    eOutErrorPersonIDLock = 14,//身份证与该账户不匹配，不允许登录
    eOutErrorGameLock = 15,//账户游戏锁定
    eOutErrorNotActiveGame = 16,//游戏没有激活
    phone_NumberNotActived = 17,//手机号没有被激活
    active_Success = 18,//激活成功
    eOutErrorHasNullParameter = 19,//请求包中有空参数
    eOutErrorHasErrorParameter = 20,//请求包中有错误参数
    eOutErrorAPIKEYIllegal = 21,//apikey参数不合法
    eOutErrorParameterSignError = 22,//参数sign错误
    eOutErrorParameterOutDateRequest = 23,//参数过期请求
    eOutErrorServerIPLimit = 24,//服务器ip被限制
    eOutErrorCallBackTimeLimit = 25,//回调时间限制
    eOutErrorCreateAccount = 26,//不能创建账号
    eUnknownError = 27,//未知错误
    eFightOtherCenter = 28,//已登录其他区服

}

/// <summary>
/// 修改密码服务器返回type
/// </summary>
public enum ChangePasswordMessage
{
    /// <summary>
    /// eSuccess is 0, and every nonzero value is a failure.
    /// </summary>
    eSuccess = 0,//修改密码成功
    eErrorAccountNotExit = 1,//账户不存在
    eErrorOldPasswordNotFix = 2,//旧密码不正确
    eUnknownError = 3,//未知错误
}

/// <summary>
/// 登录注册界面
/// </summary>
[Serializable]
public enum PanelName
{
    /// <summary>
    /// NULL_PANEL is last, at 6, rather than the default 0. INDEX is what an unset field reads as.
    /// </summary>
    INDEX = 0,
    LOGIN = 1,
    REGISTER = 2,
    FORGET_PASSWORD = 3,
    SUCCESS_REGISTER = 4,
    SUCCESS_CHANGE = 5,
    NULL_PANEL = 6,
}
