/*
 * Defines the message objects exchanged with the gateway. Every message derives from
 * SocketBassClass, which holds the shared header fields. Outgoing classes set their own packet ID
 * in the constructor and fill variable-length strings along with a byte-count field, while
 * incoming classes are filled by the converter and handed out by BattleSocket.CreatePackage.
 * RankSendPacket uses the smaller PacketHead header instead.
 */
using CellEncryptTemp.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;

#region 协议基类

//协议基类
public class SocketBassClass
{
    /// <summary>
    /// For several received messages BattleSocket overwrites this with the total frame length,
    /// header included.
    /// </summary>
    public ushort m_usPacketSize;
    /// <summary>
    /// Outgoing constructors set IDs in the 418xx range, while received messages carry IDs in the
    /// 420xx range that BattleSocket dispatches on.
    /// </summary>
    public ushort m_usPacketID;
    public ushort m_ServerType;
    public ushort m_ServerID;
    public ushort m_usPacketTick;
}
#endregion
#region 登陆类
public class BattleLogin : SocketBassClass
{
    public byte m_btConnectType;//0:CenterPlayer login 1：RaceCenter login
    public uint m_dwClientVersion;
    public uint m_dwCenterType;
    public uint m_dwRoleID;
    public ulong m_ulBigAccountID;
    public uint m_dwAccountRand;
    public bool m_bIndulge;
    public ushort m_Len_MacAddress;
    public string m_strMacAddress;

    public ushort m_Len_PCIP;
    public string m_strPCIP;
    public byte m_btPlatformType;
    public ushort m_Len_Channel;
    public string m_strChannel;
    public ushort m_Len_Site;
    public string m_strSite;

    /// <summary>
    /// The MAC length is the Encoding.Default byte count, not the character count, so multi-byte
    /// characters are counted fully.
    /// </summary>
    public BattleLogin()
    {
        m_usPacketID = 41801;
        m_btConnectType = 0;
        m_dwClientVersion = 0;
        m_dwCenterType = 1;
        m_strMacAddress = NetworkInfo.GetMacAddress();
        byte[] tmpb = System.Text.Encoding.Default.GetBytes(m_strMacAddress);
        m_Len_MacAddress = (ushort)tmpb.Length;
        m_Len_PCIP = 0;
        m_strPCIP = string.Empty;
        m_Len_Channel = 0;
        m_strChannel = string.Empty;
        m_Len_Site = 0;
        m_strSite = string.Empty;
    }
    /// <summary>
    /// Role, account, indulge and platform fields stay at their defaults until this copies them
    /// from the stored login result.
    /// </summary>
    public void SetOther()
    {
        m_dwRoleID = JFSocketInfo.Ins.m_LReInfo.m_dwRoleID;
        m_ulBigAccountID = JFSocketInfo.Ins.m_LReInfo.m_ulBigAccountID;
        m_dwAccountRand = JFSocketInfo.Ins.m_LReInfo.m_dwAccountRand;
        m_bIndulge = JFSocketInfo.Ins.m_LReInfo.m_bIndulge;
        m_btPlatformType = JFSocketInfo.Ins.m_LReInfo.m_btPlatformType;
    }
}

public class BattleReceviceLogin : SocketBassClass//登陆接收消息
{
    public byte m_btHandleResult;
    public uint m_dwRoleID;
    public ulong m_ulBigAccountID;
    public ushort m_Len_RoleName;
    public string m_strRoleName;
    public byte m_btAvatarID;
    public ulong m_ulExitAvatar;//前三位代表是否拥有，后三位代表装备

    public byte m_btForce;

    public byte m_btOnceOp;
    public bool m_bPreventindulge;
    public bool m_bFirstGame;
    public byte m_RenameCount;
}
#endregion

#region 游戏刷新帧请求
public class GameInfoSend : SocketBassClass
{
    public byte m_btUpdateType;
    public byte m_mIndexGarage;
    public byte m_mItemIndex;
    public byte m_mVehicleIndex;
    public GameInfoSend()
    {
        m_usPacketID = 41804;
    }
}

public class ReceviceGameInfo : SocketBassClass
{
    public byte m_btUpdateType;
    //登陆返回
    public uint m_Garage;
    public uint m_dwMoppingUpCountDownTime;
    /// <summary>
    /// Fixed 5x5 and 5-element arrays are allocated up front, so the converter fills them in place.
    /// </summary>
    public uint[,] m_dwItemStartTime = new uint[5, 5];
    public byte[] m_dwAPPVehicleIndex = new byte[5];
    public uint[] m_dwAPPVehicleStartTime = new uint[5];
    public uint m_dwVehicleRespin;

    //开启仓库
    public byte m_mIndexGarage;
    //开启机械臂
    //道具到期
    public byte m_ItemIndex;
    public uint m_ItemCountDownTime;
    //载具到期
    public byte m_VehicleIndex;
    public uint m_VehicleCountDownTime;

    public byte m_mRewardType;
    public uint m_mRewardValue;
    public uint m_mRewardValueEx;

    public ushort m_Len_VehicleList;
    /// <summary>
    /// Each entry encodes an academy ID followed by a four-digit tank number in decimal, which
    /// BattleSocket splits apart.
    /// </summary>
    public List<uint> m_VehicleList = new List<uint>();
}
#endregion

#region 创建角色类
//创建角色类
public class BattleCreateRoleID : SocketBassClass
{
    public uint m_dwRoleID;
    public byte m_btForce;
    public byte m_btAvatarID;
    public bool m_bIndulge;
    public ushort m_Len_RoleName;
    public string m_strRoleName;
    public ushort m_Len_MacAddress;
    /*
     * APPLE 设备序列号：16个字节的字符串
     * 其他设备 MAC 地址
     */
    public string m_strMacAddress;

    public ushort m_Len_PCIP;
    public string m_strPCIP;
    public BattleCreateRoleID()
    {
        m_usPacketID = 41802;
        m_Len_MacAddress = 0;
        m_strMacAddress = string.Empty;
        m_Len_PCIP = 0;
        m_strPCIP = string.Empty;
    }
    public void SetOther(uint roleid, byte force, byte avatarId, bool indulge)
    {
        m_dwRoleID = roleid;
        m_btForce = force;
        m_btAvatarID = avatarId;
        m_bIndulge = indulge;
    }
    /// <summary>
    /// Empty names get length 0; otherwise the length is the Encoding.Default byte count of the
    /// name.
    /// </summary>
    public void SetRoleName(string roleName)
    {
        m_strRoleName = roleName;
        if (roleName == string.Empty)
        {
            m_Len_RoleName = 0;
        }
        else
        {
            byte[] tmpb = System.Text.Encoding.Default.GetBytes(roleName);
            m_Len_RoleName = (ushort)tmpb.Length;
        }
    }
}
//创建角色反馈类
public class BattleReceviceCreateID : SocketBassClass
{
    public byte m_btHandleResult;//1 ：成功 非1都是失败
    public uint m_dwRoleID;
    public ushort m_Len_Role;
    public string m_strRoleName;
    public byte m_btAvatarID;
}
#endregion

#region 进入大厅
//进入大厅类
public class BattleEnterLobby : SocketBassClass//进入大厅
{
    /// <summary>
    /// The invite code is six characters, all set to '\0' by the constructor.
    /// </summary>
    public char[] szInviteCode = new char[6];
    public BattleEnterLobby()
    {
        for (int i = 0; i < 6; i++)
        {
            szInviteCode[i] = '\0';
        }
        m_usPacketID = 41803;
    }
}

public class BattleReceviceEnterLobby : SocketBassClass
{
    public byte m_btHandleResult;
    public Attri m_Attribute;
    public RewardAll m_Reward;
    public byte m_btInviteFriendNum;
    public char[] m_szInviteCode = new char[6];
}
#endregion
#region 属性变化
public class BattleReceviceAttribute : SocketBassClass
{
    public ushort m_Count_Attr;
    public List<PlayerAttrChange> m_listAttr;

    public BattleReceviceAttribute()
    {
        m_listAttr = new List<PlayerAttrChange>();
    }
}
#endregion
#region 邮箱消息
public class BattleReceviceMail : SocketBassClass
{
    public ushort m_Len_Email;
    public List<SimpleEmialInfo> m_vecEmail;
    public DetailedEmailInfo m_sttEmailInfo;
    public byte m_btByte;

    public byte m_btStatus;
    public uint m_dwResult; //不是限定结果,可能是物品ID
    public EmailID m_objEmailID;

    public BattleReceviceMail()
    {
        m_vecEmail = new List<SimpleEmialInfo>();
        m_sttEmailInfo = new DetailedEmailInfo();
        m_objEmailID = new EmailID();
    }
}
public class SimpleEmialInfo
{
    public byte m_bStatus;	//1
    public bool m_bAccessory; //1
    public EmailID m_objID;   //8
    public uint m_dwSendTime;//4
    public uint m_dwExistTime;//4
    public ushort m_Len_Tittle;//2
    public string m_strTittle;
    public ushort m_Len_Content;//2
    public string m_strContent;

}
//8
[System.Serializable]
public class EmailID
{
    public uint m_btType;
    public uint m_dwID;
    public EmailID()
    {
        // The ID starts at uint.MaxValue rather than 0, so a newly built ID does not equal an
        // email whose ID is 0.
        m_dwID = uint.MaxValue;
    }
}
//1+16
public class EmailAccessory//1+16
{
    public byte m_btType;	//0:none,1:item,2:vehicle,3:gift box 4Gold 5:Akmani 6:acet 7:ushort
    public uint[] m_dwParam = new uint[4]; //itemTypeID tankTypeID day,tankTypeID day,giftboxID,GoldNum,AkmNum,acetNum,Repirt Num
}
//45+1+16*12=238
public class DetailedEmailInfo
{
    public EmailID m_objID;//8
    public byte m_btAccessorySize;//1
    public uint m_dwAccessoryShowBox;//4					//Quest 0x00000001   Email20000 0x00000002(func:swith(event) case 0x12)
    public uint m_dwTime;//4
    public ushort m_Len_strContent;
    public string m_strContent;
    /// <summary>
    /// All 12 slots start as null; BattleSocket caps the accessory count at 12 before copying into
    /// them.
    /// </summary>
    public EmailAccessory[] mm_objAccess = new EmailAccessory[12];//16*12=192
    public DetailedEmailInfo()
    {
        m_objID = new EmailID();
    }
}

public class BattleEmailRequest : SocketBassClass
{
    public byte m_btType;
    public EmailID m_EmailID;

    public BattleEmailRequest()
    {
        m_usPacketID = 41807;
        m_EmailID = new EmailID();
    }
}
#endregion

#region 其他类
public class PlayerAttrChange
{
    public uint attrType;
    public uint newValue;
}

/// <summary>
/// A separate 4-byte header (length and ID) used by RankSendPacket instead of SocketBassClass.
/// </summary>
public class PacketHead
{
    public ushort m_usLength;
    public ushort m_usID;
}
#endregion

public class RankSendPacket : PacketHead
{
    public byte m_btTargetType;
    public byte m_btRankType;
    public uint m_dwRoleID;
    public uint m_dwVersion;

    public RankSendPacket()
    {
        // 14 is the header's 4 bytes plus 1 + 1 + 4 + 4 for the two bytes and two uints below.
        m_usLength = 14;
        m_usID = 1;
        m_btTargetType = 0;
        m_btRankType = 8;
        m_dwVersion = 0;
    }
}
