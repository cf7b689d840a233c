using UnityEngine;

/// <summary>
/// Battle登录请求
/// </summary>
public struct LoginInfo
{
    /// <summary>
    /// The first five fields form the header that every request and reply struct in these files
    /// starts with.
    /// </summary>
    public ushort m_usPacketSize;
    public ushort m_usPacketID;
    public ushort m_ServerType;
    public ushort m_ServerID;
    //网络包序号，可用于过滤检查等
    public ushort m_usPacketTick;

    //平台
    public ushort dwCenterType;
    //登录类型
    public ushort dwPlatformType;
    //账户长度
    public ushort m_Len_strAccount;
    //账户名
    public string strAccount;
    //账户密码长度
    public ushort m_Len_Password;
    //账户密码
    public string strPassword;
    //客户端版本号长度
    public ushort m_Len_ClientVersion;
    //客户端版本号
    public string clientversion;
    //Mac地址长度
    public ushort m_Len_MacAddress;
    //MacAddress;//对方MAC 
    public string strMacAddress;
    //对方的实际IP地址，有些客户端可能本身做过代理
    public ushort m_Len_PCIP;
    //ip
    public string strPCIP;
    //token
    public ushort m_LenToken;
    public string strToken;
    //openId
    public ushort m_LenOpenID;
    public string m_strOpenID;
    //账户ID
    public long ullBigAccountIDClient;
    //登录时间
    public long loginTime;
    //登录区服
    public uint serverID;
    //是否成年: 1 是, 0 不是
    public byte isAdult;
    //会员类型
    public byte vipType;
    //是否是 手机号登录
    public byte phoneLogin;
    //有效截至期，如是长期有效，就填MAXINT
    public uint dwExpired;
}

/// <summary>
/// RegisterMeassage reuses many of these names under other numbers. From eVersionError on the two
/// differ: 6 here against 5 there. eUnknownError is 29 here and 27 there.
/// </summary>
public enum LoginMessage
{
    eSuccess = 0,//成功登录
    eAccountNotExit = 1,//账户不存在
    eAccountOrPasswordError = 2,//账户与密码不匹配--
    eAccountLock = 3,//该账户被锁定
    eAccountNotTest = 4,//该账户不是测试账户
    eAccountLogining = 5,//次账户已登陆
    eVersionError = 6,//版本错误
    eAlreadLoginOtherCenter = 7,//已经登录到另一个中心
    eAlreadLoginThisCenter = 8,//已经登录到这个中心
    eNoGateWayConnect = 9,//还没有连接到gateway
    eOutErrorRequest = 10,//错误的请求
    eOutErrorAccountNotExit = 11,//账户不存在
    eOutErrorPasswordError = 12,//账户密码错误
    eOutErrorAccountLock = 13,//账户被锁定
    eOutErrorExchangeLock = 14,//该账户的交易被锁定
    eOutErrorPersonIDLock = 15,//身份证与该账户不匹配，不允许登录
    eOutErrorGameLock = 16,//账户游戏锁定
    eOutErrorNotActiveGame = 17,//游戏没有激活
    phone_NumberNotActived = 18,//手机号没有被激活
    active_Success = 19,//激活成功
    eOutErrorHasNullParameter = 20,//请求包中有空参数
    eOutErrorHasErrorParameter = 21,//请求包中有错误参数
    eOutErrorAPIKEYIllegal = 22,//apikey参数不合法
    eOutErrorParameterSignError = 23,//参数sign错误
    eOutErrorParameterOutDateRequest = 24,//参数过期请求
    eOutErrorServerIPLimit = 25,//服务器ip被限制
    eOutErrorCallBackTimeLimit = 26,//回调时间限制
    eOutErrorCreateAccount = 27,//不能创建账号
    eErrorCreateAccountRoleMap = 28,//创建rolemap错误
    eUnknownError = 29,//未知错误
    eErrorRoleNotExist = 30,//角色不存在
    eFightOtherCenter = 31,//已登录其他区服
    eOutErrorPayTimeEnd = 32,//支付时间到期 请重新选择支付方式来延长游戏时限
    eOutErrorTokenInvalidate = 33,//token失效
    eOutErrorTencentLoginFailed = 34,//腾讯登录失败
    eOutErrorTencentLoginError = 35,//腾讯登录错误
    eOutErrorYouChainLoginError = 36,//优链登录错误
    eYouChainAccountNotExit = 37, //优链账户不存在
}
/// <summary>
/// Reply header as in LoginInfo. m_Len_GWIP and m_Len_Str are the lengths of the strings after
/// them.
/// </summary>
public struct LoginReceviceInfo
{
    public ushort m_usPacketSize;
    public ushort m_usPacketID;
    public ushort m_ServerType;
    public ushort m_ServerID;
    public ushort m_usPacketTick;
    public byte m_btPlatformType;
    public byte m_btHandleResult;
    public uint m_dwRoleID;
    public uint m_dwAccountRand;
    public bool m_bIndulge;
    public int m_nGWPort;
    public ushort m_Len_GWIP;
    public string m_strGWIP;
    public ulong m_ulBigAccountID;
    public ushort m_Len_Str;
    public string m_Account;
}


/// <summary>
/// 角色属性及账户信息变化类型
/// </summary>
public enum PlayerAttrChangeType
{
    /// <summary>
    /// The codes run without gaps from 0 to 64.
    /// </summary>
    attrVip = 0,//会员类别
    attrLevel = 1,//玩家级别
    attrGlobalExp = 2,//全角色系统经验
    attrExp = 3,//* 角色经验
    attrExpFactor = 4,//* 经验加成
    attrSilverCoin = 5,//* 游戏币
    attrSilverCoinPoint = 6,//* 点卷
    attrGoldCoin = 7,//* 充值得到的金币
    attrTotalChzhGoldCoin = 8,//* 总共充值得到的金币

    attrSkillPoint = 9,//* 技能点数

    attrGarageSize = 10,//车库数量

    attrEfficiencyValue = 11,//效率指数
    attrMaxUniqueItemID = 12,//机械单位最大ID

    attrTotalSilverCoin = 13,//总共游戏币
    attrTotalGoldCoin = 14,//总共勋章
    attrTotalVehicleExp = 15,//* 机械单位总经验
    attrTotalFinishTask = 16,//完成任务总数
    attrTotalOnlineTime = 17,//在线总分钟数
    attrTotalResearchVehicle = 18,//研究过的机械单位总数
    attrCommonlyUsedVehicle = 19,//常用机械单位GlobalID
    ////成就相关信息
    attrTotalMedal = 20,//勋章总数
    attrTotalAchievement = 21,//成就绩点总数目
    attrTotalGameNumber = 22,//游戏总数目
    attrTotalWinNumber = 23,//胜利总数目
    attrTotalLoseNumber = 24,//失败总数目
    attrTotalEscapeNumber = 25,//逃跑总数目
    attrTotalDamage = 26,//总伤害输出
    attrTotalAssist = 27,//总助攻次数
    attrTotalDetect = 28,//总侦察次数
    attrTotalKillNumber = 29,//总击杀数
    attrMaxDamage = 30,//最大伤害输出
    attrMaxAssist = 31,//最大助攻次数
    attrMaxDetect = 32,//最大侦察次数
    attrMaxKill = 33,//单场最大击杀数
    attrMaxTotalPoint = 34,//最大敌方损失总分
 

    attrExchangeDonationsTime=35,//赠送金币次数 
    attrExchangeSilverCoinValue = 36,//今天兑换游戏币的值
    attrExchangeLastLoginTime = 37,//上次登录时间
    attrExchangeLastLogoutTime = 38,//上次登出时间
    attrExchangeBattleHistory = 39,//上次的战报
    attrExchangeLockLevelRecord0 = 40,//0交易锁定级别
    attrExchangeLockLevelRecord1 = 41,//1交易锁定级别
    attrExchangeLockLevelRecord2 = 42,//2交易锁定级别
    attrExchangeLockLevelRecord3 = 43,//3交易锁定级别
    attrExchangeSupplyHistory = 44,//订单记录

    attrLockVehicleID=45,//lock vehicle

    attrLamstertTitleCount=46,//lamstert title count
    attrLamsterEndTime=47,//lamster end time

    attrLastResetTime=48,//键重置时间
    attrLastResetWeek=49,//上次重置周
    attrLastResetMonth=50,//上次重置月

    attrOrderId=51,//订单id 
    attrOnceOp=52,//订单挂单次数
    attrChzhGoldCoin=53,//金币
    attrSignUp=54,//报名官渡次数
    attrVipTime=55,//vip时间
    attrFirstWin=56,//首胜
    attrVehicleBag=57,//机械单位背包

    attrJpGoldCoin=58,//积分

    attrOfExpEveryday=59,//上一次玩超过2小时的游戏时所赠送的5%箱子经验
    attrOfDiamond =60,//当期竞拍所退回的钻石 
    attrOfTotalDiamond=61,//一个战局内该玩家的所有话费
    attrOfGamePointEveryDay=62,//昨日积分排名
    attrOfCaculateGamePointEveryDay=63,//当日积分排名
    attrOfLastAppLoginTime = 64,//app 上次登录时间
    /// <summary>
    /// Equals the number of codes 0..64, which is 65. It is the size an array indexed by these
    /// codes needs.
    /// </summary>
    attrTotleSize = 65,
    /// <summary>
    /// Lies far outside 0..attrTotleSize, so it cannot be used as an index into such an array.
    /// </summary>
    baseOfidcard_verify=1000,//身份证已验证
}
#region 服务器属性变化消息
/// <summary>
/// NULL_INFO is 0 here and in BattleSockeInfo, so an unset value means no message in both.
/// </summary>
public enum SockeInfo
{
    NULL_INFO = 0,
    LOGIN = 1,
    REGISTER = 2,
    FORGET_PASSWORD = 3,
    CHANGE_PASSWORD = 4,
    ERROR_BACK = 5,
};
public enum BattleSockeInfo
{
    NULL_INFO = 0,
    LOGIN_ROLE = 1,
    CREATE_ACCOUNT = 2,
    ENTER_LOBBY = 3,
    ATTRCHANGE = 4,//玩家属性变化
    GAME_STATE = 5,
    ACET_LOG = 6,
    PING = 7,
    EMAIL = 8,
    WALLET = 9,
    GIFE_CODE = 10,
    ID_CHANGE = 11,
    CDK = 12,
    BAG = 13,
    Auction = 14,
    AuctionList = 15,//更新列表
    Background = 16,
    UpdateBag = 17,
};
#endregion


#region 服务器回调的数据类型
#region Ping包接收数据
/// <summary>
/// ping包返回数据
/// </summary>
public enum ReturnPing
{
    /// <summary>
    /// _Result_OK_ is 0. The errors start at 100 and the members after it take 101 and 102
    /// implicitly, so inserting a member renumbers them.
    /// </summary>
    _Result_OK_ = 0,
    _Result_Error_ = 100,
    _Result_Error_Wrong_Time_Stamp_,
    _Result_Error_Role_ID_,
};
#endregion
#endregion
