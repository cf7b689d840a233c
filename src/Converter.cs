/*
 * Turns outgoing request objects into byte arrays for the account and battle servers, and turns
 * reply byte arrays back into typed reply objects. SomeObjetToByte and BattleObjectToByte choose
 * an encoder by message kind; each encoder casts the object and appends its fields in a fixed
 * order with BitConverter, so multi-byte values use the host's byte order. Each decoder moves a
 * running offset through the buffer, starting with the packet ID at offset 0, and reads a handle
 * or result byte to decide which fields follow. Some methods also write into shared objects
 * (JFSocketInfo.Ins, PeopleData, WalletLogs, WalletMSG) as they run, so those hold values from the
 * most recent message converted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;




/// <summary>
/// Keeps no fields of its own, so one instance can serve every call; the only state it touches
/// belongs to the shared objects some methods write to.
/// </summary>
public class Converter
{

    /// <summary>
    /// Dispatches account-server requests by kind. Forget-password and change-password both use
    /// CPToByte, so they share one wire layout and differ only in the fields the caller fills in.
    /// </summary>
    public byte[] SomeObjetToByte(System.Object obj,SockeInfo type)
    {
        // Each encoder casts obj to its own class, so an object that does not match the kind
        // throws InvalidCastException inside that encoder rather than here.
        if (type == SockeInfo.LOGIN)
        {
            return LoginToByte(obj);
        }
        else if (type == SockeInfo.REGISTER)
        {
            return RegisterToByte(obj);
        }
        else if (type == SockeInfo.FORGET_PASSWORD || type == SockeInfo.CHANGE_PASSWORD)
        {
            return CPToByte(obj);
        }
        // Any other kind returns null rather than an empty array, so the caller must check for
        // null before sending.
        return null;
    }
    /// <summary>
    /// Dispatches battle-server requests by kind to one encoder per kind. RankSendToByte and
    /// StructToBytes are not reached from here, and a kind that matches no branch returns null.
    /// </summary>
    public byte[] BattleObjectToByte(System.Object obj,BattleSockeInfo type)
    {
        if (type == BattleSockeInfo.LOGIN_ROLE)
        {
            return BatLoginToByte(obj);
        }
        else if(type == BattleSockeInfo.CREATE_ACCOUNT)
        {
            return BatCreateRoleIDToByte(obj);
        }
        else if(type == BattleSockeInfo.ENTER_LOBBY)
        {
            return BatEnterLobbyToByte(obj);
        }
        else if(type == BattleSockeInfo.GAME_STATE)
        {
            return GameInfoToByte(obj);
        }
        else if(type == BattleSockeInfo.ACET_LOG)
        {
            return BattleACETLogToByte(obj);
        }
        else if(type == BattleSockeInfo.PING)
        {
            return BPToByte(obj);
        }
        else if(type == BattleSockeInfo.EMAIL)
        {
            return ReadEmailToByte(obj);
        }
        else if(type == BattleSockeInfo.WALLET)
        {
            return BRMToByte(obj);
        }
        else if(type == BattleSockeInfo.GIFE_CODE)
        {
            return GCToByte(obj);
        }
        else if(type == BattleSockeInfo.ID_CHANGE)
        {
            return BCIMToByte(obj);
        }
        else if(type == BattleSockeInfo.CDK)
        {
            return BCDKToByte(obj);
        }
        else if(type == BattleSockeInfo.BAG)
        {
            return BAGToByte(obj);
        }
        else if(type == BattleSockeInfo.Auction)
        {
            return BAToByte(obj);
        }
        else if(type == BattleSockeInfo.AuctionList)
        {
            return BALToByte(obj);
        }
        else if(type == BattleSockeInfo.Background)
        {
            return BSToByte(obj);
        }
        // Reached only when no branch matches; the caller gets null and must not send it.
        return null;
    }

    /// <summary>
    /// 排行榜转Byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] RankSendToByte(System.Object obj)
    {
        // Neither dispatcher routes to this encoder. Wire order: length slot, ID, target type
        // byte, rank type byte, role ID, version.
        RankSendPacket msg = (RankSendPacket)obj;
        var byteTemp = new List<byte>();
        // The length slot takes whatever value the object already holds; this method does not
        // compute the final packet size, so that value is sent unchanged.
        byteTemp.AddRange(BitConverter.GetBytes(msg.m_usLength));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(msg.m_usID));
        // Single-byte fields are appended as they are; fields wider than a byte go through
        // BitConverter.GetBytes, whose width follows each field's declared type.
        byteTemp.Add(msg.m_btTargetType);
        byteTemp.Add(msg.m_btRankType);
        byteTemp.AddRange(BitConverter.GetBytes(msg.m_dwRoleID));
        byteTemp.AddRange(BitConverter.GetBytes(msg.m_dwVersion));

        return byteTemp.ToArray();

    }

    /// <summary>
    /// 接受到的排行榜转为明文
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public ReceviceRank ByteToRR(byte[] bytes)
    {
        // Fixed part: ID at 0–1, target type at 2, rank type at 3, rank 4–7, value 8–11, blue VIP
        // 12–15, version 16–19, list count 20–21. Entries start at offset 22.
        ReceviceRank rr = new ReceviceRank();
        // num is the read cursor. Each read is followed by an advance equal to that field's width,
        // so if one width is wrong, every later field is read from the wrong place.
        int num = 0;
        // Decoders start with the ID at offset 0, while encoders put a length slot first. The
        // array passed in must therefore begin after any length prefix.
        rr.m_usID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        rr.m_btTargetType = bytes[num];
        num += 1;
        rr.m_btRankType = bytes[num];
        num += 1;
        rr.m_dwRank = BitConverter.ToUInt32(bytes, num);
        num += 4;
        rr.m_dwValue = BitConverter.ToUInt32(bytes, num);
        num += 4;
        rr.m_dwBlueVip = BitConverter.ToUInt32(bytes, num);
        num += 4;
        rr.m_dwVersion = BitConverter.ToUInt32(bytes, num);
        num += 4;
        rr.m_Len_RankList = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // Entries have no size of their own and vary in length because each carries a name. They
        // are read strictly in sequence, so a count larger than the data throws once the cursor
        // passes the end.
        for (int i = 0; i < rr.m_Len_RankList; i++)
        {
            PlayerRankItem pri = new PlayerRankItem();
            pri.m_dwRank = (uint)i;
            num += 4;
            pri.m_dwRoleID = BitConverter.ToUInt32(bytes, num);
            num += 4;
            pri.m_dwBlueVip = BitConverter.ToUInt32(bytes, num);
            num += 4;
            pri.m_dwValue = BitConverter.ToUInt32(bytes, num);
            num += 4;
            // The name length counts bytes, not characters. A three-character name in a script
            // that takes three bytes per character has length 9.
            pri.m_Len_Name = BitConverter.ToUInt16(bytes, num);
            num += 2;
            // Encoding.UTF8.GetString throws ArgumentOutOfRangeException if offset plus length
            // runs past the end of the array.
            pri.m_strName = Encoding.UTF8.GetString(bytes, num, pri.m_Len_Name);
            num += pri.m_Len_Name;
            // Entries are added to the list the new ReceviceRank already holds, so that list must
            // exist when the object is constructed.
            rr.m_listRank.Add(pri);
        }
        return rr;
    }

    /// <summary>
    /// 赛场登录转Byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BatLoginToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleLogin.
        BattleLogin battleLogin = (BattleLogin)obj;

        var byteTemp = new List<byte>();
        // The length slot is written from the stored value, the same as in every other encoder
        // here.
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_usPacketID));
        // Server type, server ID and tick follow the ID in every battle encoder, so decoders on
        // the other side can read them in one fixed order.
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_usPacketTick));
        // The connect type is appended as one raw byte, between the tick and the client version.
        byteTemp.Add(battleLogin.m_btConnectType);
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_dwClientVersion));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_dwCenterType));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_dwRoleID));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_ulBigAccountID));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_dwAccountRand));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_bIndulge));
        // Every length prefix comes from the object's m_Len_ field, not from the encoded string.
        // The caller must set each field to the byte count that StringToByte produces, or the
        // reader will split the following fields in the wrong places.
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_Len_MacAddress));
        // StringToByte uses the runtime's default encoding, and a null string throws inside
        // Encoding.GetBytes.
        byteTemp.AddRange(StringToByte(battleLogin.m_strMacAddress));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_Len_PCIP));
        byteTemp.AddRange(StringToByte(battleLogin.m_strPCIP));
        // The platform type is a raw byte placed between the PC IP string and the channel string.
        byteTemp.Add(battleLogin.m_btPlatformType);
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_Len_Channel));
        byteTemp.AddRange(StringToByte(battleLogin.m_strChannel));
        byteTemp.AddRange(BitConverter.GetBytes(battleLogin.m_Len_Site));
        byteTemp.AddRange(StringToByte(battleLogin.m_strSite));

        return byteTemp.ToArray();
    }

    /// <summary>
    /// 赛场角色登录服务器转Byte
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="Length"></param>
    /// <returns></returns>
    public BattleReceviceLogin ByteToBatLogin(byte[] bytes, int Length)
    {
        // The Length parameter is not read; the layout alone decides how far the cursor goes.
        BattleReceviceLogin battlerecevielogin = new BattleReceviceLogin();
        int num = 0;
        battlerecevielogin.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battlerecevielogin.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battlerecevielogin.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battlerecevielogin.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // The result byte sits at offset 8. Role ID at 9–12 and big account ID at 13–20 are read
        // whatever the result.
        battlerecevielogin.m_btHandleResult = bytes[num];
        num += 1;
        battlerecevielogin.m_dwRoleID = BitConverter.ToUInt32(bytes, num);
        num += 4;
        battlerecevielogin.m_ulBigAccountID = BitConverter.ToUInt64(bytes, num);
        num += 8;
        // Only result 0 carries the role details. Any other result returns with just the header,
        // result, role ID and account ID set, and the other fields keep their defaults.
        if (battlerecevielogin.m_btHandleResult == 0)
        {
            // On success the avatar is at offset 21 and the exit-avatar value at 22–29.
            battlerecevielogin.m_btAvatarID = bytes[num];
            num += 1;
            battlerecevielogin.m_ulExitAvatar = BitConverter.ToUInt64(bytes, num);
            num += 8;
            battlerecevielogin.m_btForce = bytes[num];
            num += 1;
            battlerecevielogin.m_btOnceOp = bytes[num];
            num += 1;
            // BitConverter.ToBoolean reads one byte, and any nonzero value gives true.
            battlerecevielogin.m_bPreventindulge = BitConverter.ToBoolean(bytes, num);
            num += 1;
            battlerecevielogin.m_bFirstGame = BitConverter.ToBoolean(bytes, num);
            num += 1;
            // The role name length at 34–35 is a UTF-8 byte count. The name starts at 36, and the
            // rename count follows right after it.
            battlerecevielogin.m_Len_RoleName = BitConverter.ToUInt16(bytes, num);
            num += 2;
            battlerecevielogin.m_strRoleName = Encoding.UTF8.GetString(bytes, num, battlerecevielogin.m_Len_RoleName);
            num += battlerecevielogin.m_Len_RoleName;
            // The rename count's position depends on the name length: for a 5-byte name it is at
            // offset 41.
            battlerecevielogin.m_RenameCount = bytes[num];
            num += 1;
        }
        return battlerecevielogin;
    }

    /// <summary>
    /// 赛场创建角色ID转byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BatCreateRoleIDToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleCreateRoleID.
        BattleCreateRoleID battlecreateroleid = (BattleCreateRoleID)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_usPacketTick));
        // The role ID is followed by force and avatar as single bytes, then the indulge flag.
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_dwRoleID));
        byteTemp.Add(battlecreateroleid.m_btForce);
        byteTemp.Add(battlecreateroleid.m_btAvatarID);
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_bIndulge));
        // As in the login encoder, the name, MAC and PC IP length prefixes are taken from stored
        // fields and must match the bytes that StringToByte produces.
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_Len_RoleName));
        byteTemp.AddRange(StringToByte(battlecreateroleid.m_strRoleName));
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_Len_MacAddress));
        byteTemp.AddRange(StringToByte(battlecreateroleid.m_strMacAddress));
        byteTemp.AddRange(BitConverter.GetBytes(battlecreateroleid.m_Len_PCIP));
        byteTemp.AddRange(StringToByte(battlecreateroleid.m_strPCIP));
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 赛场创建角色ID返回信息
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceCreateID ByteToBatBRC(byte[] bytes)
    {
        // Layout: header 0–7, result 8, role ID 9–12, name length 13–14, name, then one avatar
        // byte.
        BattleReceviceCreateID battlecreateid = new BattleReceviceCreateID();
        int num = 0;
        battlecreateid.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battlecreateid.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battlecreateid.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battlecreateid.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // The result is stored but does not change what is read; every reply is parsed with the
        // full layout.
        battlecreateid.m_btHandleResult = bytes[num];
        num += 1;
        battlecreateid.m_dwRoleID = BitConverter.ToUInt32(bytes, num);
        num += 4;
        battlecreateid.m_Len_Role = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battlecreateid.m_strRoleName = Encoding.UTF8.GetString(bytes, num, battlecreateid.m_Len_Role);
        num += battlecreateid.m_Len_Role;
        // The avatar offset is 15 plus the name length: for a 6-byte name the name fills 15–20 and
        // the avatar is at 21.
        battlecreateid.m_btAvatarID = bytes[num];
        num += 1;
        return battlecreateid;
    }

    /// <summary>
    /// 请求选择大厅转byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BatEnterLobbyToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleEnterLobby.
        BattleEnterLobby battleenterlobby = (BattleEnterLobby)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(battleenterlobby.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(battleenterlobby.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(battleenterlobby.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(battleenterlobby.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(battleenterlobby.m_usPacketTick));
        // Sends exactly six invite-code bytes. Each char is cast to a byte, which keeps only its
        // low eight bits, so only single-byte characters go out unchanged. An array shorter than
        // six throws IndexOutOfRangeException.
        for (int i = 0; i < 6; i++)
        {
            byteTemp.Add((byte)battleenterlobby.szInviteCode[i]);
        }

        return byteTemp.ToArray();
    }

    /// <summary>
    /// 求选择大厅服务器返回转Byte
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceEnterLobby ByteToBatBREL(byte[] bytes)
    {
        // Reads one fixed layout regardless of the result byte. The total size is 79 plus the
        // role-name length: for a 10-byte name, the whole reply is 89 bytes.
        BattleReceviceEnterLobby battleenter = new BattleReceviceEnterLobby();
        int num = 0;
        battleenter.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleenter.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleenter.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleenter.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // The result at offset 8 is stored but not checked; the attribute and reward fields are
        // read on every reply.
        battleenter.m_btHandleResult = bytes[num];
        num += 1;
        battleenter.m_Attribute.m_dwRoleID = BitConverter.ToUInt32(bytes, num);
        num += 4;
        // The role name length at 13–14 sets where every later field in the reply begins.
        battleenter.m_Attribute.m_Len_roleName = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleenter.m_Attribute.m_strRoleName = Encoding.UTF8.GetString(bytes, num, battleenter.m_Attribute.m_Len_roleName);
        num += battleenter.m_Attribute.m_Len_roleName;
        // After the name come level and avatar (one byte each), four 32-bit currency values, an
        // 8-byte reader coin and a one-byte ID-card flag: 27 bytes in all.
        battleenter.m_Attribute.m_btLevel = bytes[num];
        num += 1;
        battleenter.m_Attribute.m_btAvatar = bytes[num];
        num += 1;
        battleenter.m_Attribute.m_dwACET = BitConverter.ToUInt32(bytes, num);
        num += 4;
        battleenter.m_Attribute.m_dwACETPoint = BitConverter.ToUInt32(bytes, num);
        num += 4;
        battleenter.m_Attribute.m_dwGold = BitConverter.ToUInt32(bytes, num);
        num += 4;
        battleenter.m_Attribute.m_dwGamePoint = BitConverter.ToUInt32(bytes, num);
        num += 4;
        // The reader coin is read as an unsigned 64-bit value, the widest field in this reply.
        battleenter.m_Attribute.m_i64ReaderCoin = BitConverter.ToUInt64(bytes, num);
        num += 8;
        battleenter.m_Attribute.m_btIDCardVerify = bytes[num];
        num += 1;
        // The six reward values are 32-bit floats read with BitConverter.ToSingle, 24 bytes in
        // all. Three 16-bit end values follow.
        battleenter.m_Reward.m_firstReward = BitConverter.ToSingle(bytes, num);
        num += 4;
        battleenter.m_Reward.m_secondReward = BitConverter.ToSingle(bytes, num);
        num += 4;
        battleenter.m_Reward.m_thirdReward = BitConverter.ToSingle(bytes, num);
        num += 4;
        battleenter.m_Reward.m_fourthReward = BitConverter.ToSingle(bytes, num);
        num += 4;
        battleenter.m_Reward.m_fivthReward = BitConverter.ToSingle(bytes, num);
        num += 4;
        battleenter.m_Reward.m_sixthReward = BitConverter.ToSingle(bytes, num);
        num += 4;
        battleenter.m_Reward.m_fourthEnd = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleenter.m_Reward.m_fivthEnd = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleenter.m_Reward.m_sixthEnd = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // The invite code is six raw bytes, each widened to char, which mirrors how
        // BatEnterLobbyToByte sends it. m_szInviteCode must already hold at least six slots.
        for (int i = 0; i < 6; i++)
        {
            battleenter.m_szInviteCode[i] = (char)bytes[num];
            num += 1;
        }
        // The invite friend count is the last byte read; any bytes after it are ignored.
        battleenter.m_btInviteFriendNum = bytes[num];
        num += 1;
        return battleenter;
    }

    /// <summary>
    /// 角色属性返回转byte
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceAttribute ByteToBatBRA(byte[] bytes)
    {
        // Layout: header 0–7, attribute count at 8–9, then 8 bytes per entry. With two entries the
        // reply is 26 bytes.
        BattleReceviceAttribute battleattribute = new BattleReceviceAttribute();
        int num = 0;
        battleattribute.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleattribute.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleattribute.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleattribute.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleattribute.m_Count_Attr = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // A fresh list replaces whatever the object held, so the result contains only this reply's
        // entries.
        battleattribute.m_listAttr = new List<PlayerAttrChange>();
        for (int i = 0; i < battleattribute.m_Count_Attr; i++)
        {   
            // Each entry is copied into an 8-byte scratch array before it is read. Array.Copy
            // throws ArgumentException when fewer than eight bytes remain, so a short packet fails
            // here before the entry is filled.
            byte[] temp = new byte[8];
            Array.Copy(bytes, num, temp, 0, 8);
            PlayerAttrChange pacObj = new PlayerAttrChange();
            // The attribute type comes from the first four scratch bytes and the new value from
            // the last four. The cursor moves 4 bytes after each read, 8 per entry in all.
            pacObj.attrType = BitConverter.ToUInt32(temp,0);
            num += 4;
            pacObj.newValue = BitConverter.ToUInt32(temp,4);
            num += 4;
            battleattribute.m_listAttr.Add(pacObj);
        }
        return battleattribute;
    }

    /// <summary>
    /// 转账Server返回包
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceMail ByteToBRM(byte[] bytes)
    {
        // Reads a mail reply. The byte at offset 8 selects the layout: 1 or 2 is a mail list, 3 is
        // one detailed mail, 4 is a bare mail ID. Any other value returns after the header.
        BattleReceviceMail reciveEmail = new BattleReceviceMail();
        int num = 0;
        reciveEmail.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        reciveEmail.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        reciveEmail.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        reciveEmail.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        reciveEmail.m_btByte = bytes[num];
        num += 1;
        // For 1 or 2, each list entry takes 22 bytes plus its title and content lengths. An entry
        // with a 10-byte title and a 40-byte content uses 72 bytes.
        if (reciveEmail.m_btByte == 1||reciveEmail.m_btByte==2)
        {
            reciveEmail.m_Len_Email = BitConverter.ToUInt16(bytes, num);
            num += 2;
            for (int i = 0; i < reciveEmail.m_Len_Email; i++)
            {
                SimpleEmialInfo simpleEmail = new SimpleEmialInfo();
                simpleEmail.m_bStatus = bytes[num];
                num += 1;
                // The attachment flag is one byte, and any nonzero value means true.
                simpleEmail.m_bAccessory = BitConverter.ToBoolean(bytes, num);
                num += 1;
                EmailID emailID = new EmailID();
                // The mail type sits in a four-byte slot. Only the first byte is read, and the
                // cursor then skips all four before reading the 32-bit ID.
                emailID.m_btType = bytes[num];
                num += 4;
                emailID.m_dwID = BitConverter.ToUInt32(bytes, num);
                num += 4;
                simpleEmail.m_objID = emailID;
                simpleEmail.m_dwSendTime = BitConverter.ToUInt32(bytes, num);
                num += 4;
                simpleEmail.m_dwExistTime = BitConverter.ToUInt32(bytes, num);
                num += 4;
                // The title and the content each have their own 16-bit UTF-8 byte count, read just
                // before the text.
                simpleEmail.m_Len_Tittle = BitConverter.ToUInt16(bytes, num);
                num += 2;
                simpleEmail.m_strTittle = Encoding.UTF8.GetString(bytes, num, simpleEmail.m_Len_Tittle);
                num += simpleEmail.m_Len_Tittle;
                simpleEmail.m_Len_Content = BitConverter.ToUInt16(bytes, num);
                num += 2;
                simpleEmail.m_strContent = Encoding.UTF8.GetString(bytes, num, simpleEmail.m_Len_Content);
                num += simpleEmail.m_Len_Content;
                // Entries are appended to the list the new BattleReceviceMail already holds.
                reciveEmail.m_vecEmail.Add(simpleEmail);
            }
        }
        else if (reciveEmail.m_btByte == 3)
        {
            // For 3, a status byte and a 32-bit result come first, then the mail ID in the same
            // four-byte type slot plus a 32-bit ID.
            reciveEmail.m_btStatus = bytes[num];
            num += 1;
            reciveEmail.m_dwResult = BitConverter.ToUInt32(bytes, num);
            num += 4;
            DetailedEmailInfo de = new DetailedEmailInfo();
            EmailID emailID = new EmailID();
            emailID.m_btType = bytes[num];
            num += 4;
            emailID.m_dwID = BitConverter.ToUInt32(bytes, num);
            num += 4;
            de.m_objID = emailID;
            // The attachment count byte comes before the show-box value, time and content, but the
            // attachments themselves are read only after the content.
            de.m_btAccessorySize = bytes[num];
            num += 1;
            de.m_dwAccessoryShowBox = BitConverter.ToUInt32(bytes, num);
            num += 4;
            de.m_dwTime = BitConverter.ToUInt32(bytes, num);
            num += 4;
            de.m_Len_strContent = BitConverter.ToUInt16(bytes, num);
            num += 2;
            de.m_strContent = Encoding.UTF8.GetString(bytes, num, de.m_Len_strContent);
            num += de.m_Len_strContent;
            for (int i = 0; i < de.m_btAccessorySize; i++)
            {
                EmailAccessory ea = new EmailAccessory();
                ea.m_btType = bytes[num];
                // Each attachment's type also uses a four-byte slot read from its first byte,
                // followed by four 32-bit parameters: 20 bytes per attachment.
                num += 4;
                for (int j = 0; j < 4; j++)
                {
                    // m_dwParam must already hold four entries; it is indexed, not appended.
                    ea.m_dwParam[j] = BitConverter.ToUInt32(bytes, num);
                    num += 4;
                }
                // mm_objAccess is indexed, not appended, so DetailedEmailInfo must create it with
                // room for at least m_btAccessorySize entries or this line throws
                // IndexOutOfRangeException.
                de.mm_objAccess[i] = ea;
            }
            reciveEmail.m_sttEmailInfo = de;
        }
        else if (reciveEmail.m_btByte ==4)
        {
            // For 4, only status, result and the mail ID are present, and the ID goes to
            // m_objEmailID.
            reciveEmail.m_btStatus = bytes[num];
            num += 1;
            reciveEmail.m_dwResult = BitConverter.ToUInt32(bytes, num);
            num += 4;
            EmailID emailID = new EmailID();
            emailID.m_btType = bytes[num];
            num += 4;
            emailID.m_dwID = BitConverter.ToUInt32(bytes, num);
            num += 4;
            reciveEmail.m_objEmailID = emailID;
        }
        return reciveEmail;
    }

    /// <summary>
    /// 邮件请求转byte
    /// </summary>
    /// <returns></returns>
    public byte[] ReadEmailToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleEmailRequest.
        BattleEmailRequest readEmail = (BattleEmailRequest)obj;
        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(readEmail.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(readEmail.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(readEmail.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(readEmail.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(readEmail.m_usPacketTick));
        byteTemp.Add(readEmail.m_btType);
        // Only request types 7 and 3 carry a mail ID. Every other type ends right after the type
        // byte.
        if (readEmail.m_btType==7||readEmail.m_btType==3)
        {
            // The ID's type and number are each passed through BitConverter.GetBytes, so their
            // widths follow the declared field types of m_EmailID.
            byteTemp.AddRange(BitConverter.GetBytes(readEmail.m_EmailID.m_btType));
            byteTemp.AddRange(BitConverter.GetBytes(readEmail.m_EmailID.m_dwID));
        }
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 物品、载具状态更新
    /// </summary>
    /// <returns></returns>
    public byte[] GameInfoToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a GameInfoSend.
        GameInfoSend obj_Send = (GameInfoSend)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(obj_Send.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(obj_Send.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(obj_Send.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(obj_Send.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(obj_Send.m_usPacketTick));
        // The update type and the garage index are sent for every request.
        byteTemp.Add(obj_Send.m_btUpdateType);
        byteTemp.Add(obj_Send.m_mIndexGarage);
        // Type 2 adds one item index byte.
        if (obj_Send.m_btUpdateType == 2)
        {
            byteTemp.Add( obj_Send.m_mItemIndex);
        }
        else if (obj_Send.m_btUpdateType == 3 || obj_Send.m_btUpdateType == 4 || obj_Send.m_btUpdateType == 8 || obj_Send.m_btUpdateType == 9)
        {
            // Types 3, 4, 8 and 9 add one vehicle index byte. Any other type sends only the update
            // type and the garage index.
            byteTemp.Add(obj_Send.m_mVehicleIndex);
        }

        return byteTemp.ToArray();
    }

    /// <summary>
    /// 系统消息转名文
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceSystemMsg ByteToBRSM(byte[] bytes)
    {
        // Reads a fixed layout with no branches: header, event type, role ID, two 32-bit values,
        // then two length-prefixed UTF-8 strings.
        BattleReceviceSystemMsg obj_Sysmsg = new BattleReceviceSystemMsg();
        int num = 0;

        // Each field and its cursor advance share one line here; the widths are the same as in the
        // other decoders.
        obj_Sysmsg.m_usPacketID = BitConverter.ToUInt16(bytes, num); num += 2;
        obj_Sysmsg.m_ServerType = BitConverter.ToUInt16(bytes, num); num += 2;
        obj_Sysmsg.m_ServerID = BitConverter.ToUInt16(bytes, num); num += 2;
        obj_Sysmsg.m_usPacketTick = BitConverter.ToUInt16(bytes, num); num += 2;
        // The event type at offset 8 is stored but does not change the layout that follows.
        obj_Sysmsg.m_btEventType = bytes[num]; num += 1;
        obj_Sysmsg.m_dwEventRoleID = BitConverter.ToUInt32(bytes, num); num += 4;
        obj_Sysmsg.m_dwValue = BitConverter.ToUInt32(bytes, num); num += 4;
        obj_Sysmsg.m_dwValueEX = BitConverter.ToUInt32(bytes, num); num += 4;
        obj_Sysmsg.m_Len_strEventRoleName = BitConverter.ToUInt16(bytes, num); num += 2;
        // The system message length starts right after the role name, so its offset is 23 plus the
        // name length.
        obj_Sysmsg.m_strEventRoleName = Encoding.UTF8.GetString(bytes, num, obj_Sysmsg.m_Len_strEventRoleName); num += obj_Sysmsg.m_Len_strEventRoleName;
        obj_Sysmsg.m_Len_strSystemMsg = BitConverter.ToUInt16(bytes, num); num += 2;
        obj_Sysmsg.m_strSystemMsg = Encoding.UTF8.GetString(bytes, num, obj_Sysmsg.m_Len_strSystemMsg); num += obj_Sysmsg.m_Len_strSystemMsg;

        return obj_Sysmsg;
    }

    /// <summary>
    /// 聊天消息转名文
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceChat ByteToBRC(byte[] bytes)
    {
        // The chat type at offset 8 decides whether any text follows.
        BattleReceviceChat obj_Sysmsg = new BattleReceviceChat();
        int num = 0;

        obj_Sysmsg.m_usPacketID = BitConverter.ToUInt16(bytes, num); num += 2;
        obj_Sysmsg.m_ServerType = BitConverter.ToUInt16(bytes, num); num += 2;
        obj_Sysmsg.m_ServerID = BitConverter.ToUInt16(bytes, num); num += 2;
        obj_Sysmsg.m_usPacketTick = BitConverter.ToUInt16(bytes, num); num += 2;
        obj_Sysmsg.m_btChatType = bytes[num]; num += 1;
        // Only chat type 7 carries a length-prefixed message. Every other type returns with only
        // the header and the chat type set.
        if (obj_Sysmsg.m_btChatType == 7)
        {
            obj_Sysmsg.m_Len_strChatMsg = BitConverter.ToUInt16(bytes, num); num += 2;
            obj_Sysmsg.m_strChatMsg = Encoding.UTF8.GetString(bytes, num, obj_Sysmsg.m_Len_strChatMsg); num += obj_Sysmsg.m_Len_strChatMsg;
        }
        return obj_Sysmsg;
    }

    /// <summary>
    /// 物品、载具状态更新转名文
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public ReceviceGameInfo ByteToBGI(byte[] bytes)
    {
        // The update type at offset 8 selects one of several layouts. Types 15 through 99 match no
        // branch and return after the type byte.
        ReceviceGameInfo obj_GameInfo = new ReceviceGameInfo();
        int num = 0;

        obj_GameInfo.m_usPacketID = BitConverter.ToUInt16(bytes, num);num += 2;
        obj_GameInfo.m_ServerType = BitConverter.ToUInt16(bytes, num);num += 2;
        obj_GameInfo.m_ServerID = BitConverter.ToUInt16(bytes, num);num += 2;
        obj_GameInfo.m_usPacketTick = BitConverter.ToUInt16(bytes, num);num += 2;
        obj_GameInfo.m_btUpdateType = bytes[num]; num += 1;
        // Type 0 is a full snapshot: garage value (4 bytes), 25 item start times (100), 5 vehicle
        // index bytes (5), then 5 vehicle start times (20), so 129 bytes follow the type byte.
        if (obj_GameInfo.m_btUpdateType == 0)
        {
            obj_GameInfo.m_Garage = BitConverter.ToUInt32(bytes, num); num += 4;
            // m_dwItemStartTime must be a 5 by 5 array. It is filled row by row: i is the outer
            // index and j the inner, so the wire order is [0,0], [0,1] … [4,4].
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    obj_GameInfo.m_dwItemStartTime[i,j] = BitConverter.ToUInt32(bytes, num); num += 4;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                // The five vehicle index values are single bytes, unlike the 32-bit start times
                // that come after them.
                obj_GameInfo.m_dwAPPVehicleIndex[i] = bytes[num]; num += 1;
            }
            for (int i = 0; i < 5; i++)
            {
                obj_GameInfo.m_dwAPPVehicleStartTime[i] = BitConverter.ToUInt32(bytes, num); num += 4;
            }
        }
        else if (obj_GameInfo.m_btUpdateType == 1)
        {
            // Type 1 carries only the garage index.
            obj_GameInfo.m_mIndexGarage = bytes[num]; num += 1; 
        }
        else if (obj_GameInfo.m_btUpdateType == 2)
        {
            // Type 2 carries garage index, item index and a 32-bit countdown: 6 bytes.
            obj_GameInfo.m_mIndexGarage = bytes[num]; num += 1;
            obj_GameInfo.m_ItemIndex = bytes[num]; num += 1;
            obj_GameInfo.m_ItemCountDownTime = BitConverter.ToUInt32(bytes, num); num += 4;
        }
        else if (obj_GameInfo.m_btUpdateType == 3 || obj_GameInfo.m_btUpdateType == 5 || obj_GameInfo.m_btUpdateType == 6)
        {
            // Types 3, 5 and 6 share one layout: garage index, vehicle index and a 32-bit
            // countdown.
            obj_GameInfo.m_mIndexGarage = bytes[num]; num += 1;
            obj_GameInfo.m_VehicleIndex = bytes[num]; num += 1;
            obj_GameInfo.m_VehicleCountDownTime = BitConverter.ToUInt32(bytes, num); num += 4;
        }
        else if (obj_GameInfo.m_btUpdateType == 4)
        {
            // Type 4 carries garage and item index but no countdown.
            obj_GameInfo.m_mIndexGarage = bytes[num]; num += 1;
            obj_GameInfo.m_ItemIndex = bytes[num]; num += 1;
        }
        else if (obj_GameInfo.m_btUpdateType == 7 || obj_GameInfo.m_btUpdateType == 8 || obj_GameInfo.m_btUpdateType == 9)
        {
            // Types 7, 8 and 9 have no garage index; they begin with the vehicle index.
            obj_GameInfo.m_VehicleIndex = bytes[num]; num += 1;
            obj_GameInfo.m_dwMoppingUpCountDownTime = BitConverter.ToUInt32(bytes, num); num += 4;
        }
        else if (obj_GameInfo.m_btUpdateType == 10)
        {
            // Type 10 carries vehicle index, reward type byte and two 32-bit reward values: 10
            // bytes.
            obj_GameInfo.m_VehicleIndex = bytes[num]; num += 1;
            obj_GameInfo.m_mRewardType = bytes[num]; num += 1;
            obj_GameInfo.m_mRewardValue = BitConverter.ToUInt32(bytes, num); num += 4;
            obj_GameInfo.m_mRewardValueEx = BitConverter.ToUInt32(bytes, num); num += 4;
        }
        else if (obj_GameInfo.m_btUpdateType == 11 || obj_GameInfo.m_btUpdateType == 12||obj_GameInfo.m_btUpdateType == 13 || obj_GameInfo.m_btUpdateType == 14)
        {
            // Types 11 to 14 carry a 16-bit count followed by that many 32-bit vehicle values,
            // which are appended to the list the object already holds.
            obj_GameInfo.m_Len_VehicleList = BitConverter.ToUInt16(bytes, num); num += 2;
            for (int i = 0; i < obj_GameInfo.m_Len_VehicleList; i++)
            {
                obj_GameInfo.m_VehicleList.Add(BitConverter.ToUInt32(bytes, num)); num += 4;
            }
        }
        else if (obj_GameInfo.m_btUpdateType >= 100)
        {
            // Any type of 100 or more carries only the garage index.
            obj_GameInfo.m_mIndexGarage = bytes[num]; num += 1;
        }

        return obj_GameInfo;
    }

    /// <summary>
    /// ACET货币流水请求
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BattleACETLogToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleACETLog. Only the header and the
        // handle type are sent.
        BattleACETLog acetlog = (BattleACETLog)obj;
        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(acetlog.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(acetlog.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(acetlog.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(acetlog.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(acetlog.m_usPacketTick));
        byteTemp.Add(acetlog.m_btHandleType);
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 赛场ACET货币流水返回Bytes转名文
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceAcetLog ByteToBRAL(byte[] bytes)
    {
        // The handle type at offset 8 selects the layout: 100 is a per-role log list, 101 a
        // per-day log list. Any other value returns after the header.
        BattleReceviceAcetLog acetlog = new BattleReceviceAcetLog();
        int num = 0;
        acetlog.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        acetlog.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        acetlog.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        acetlog.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        acetlog.m_btHandleType = bytes[num];
        num += 1;
        // Type 100 entries are four 32-bit values, 16 bytes each. Three entries give a reply of 9
        // + 2 + 48 = 59 bytes.
        if (acetlog.m_btHandleType == 100)
        {
            acetlog.m_Len_RoleLog = BitConverter.ToUInt16(bytes, num);
            num += 2;
            // A new list is created only in this branch, so for type 101 m_vecRoleLog keeps
            // whatever the constructor gave it.
            acetlog.m_vecRoleLog = new List<strRoleLog>();
            for (int i = 0; i < acetlog.m_Len_RoleLog; i++)
            {
                strRoleLog strlog = new strRoleLog();
                strlog.m_changeDate = BitConverter.ToUInt32(bytes, num);
                num += 4;
                strlog.m_gamePointEveryDay = BitConverter.ToUInt32(bytes, num);
                num += 4;
                strlog.m_changeACET = BitConverter.ToUInt32(bytes, num);
                num += 4;
                strlog.m_changeACETPoint = BitConverter.ToUInt32(bytes, num);
                num += 4;
                acetlog.m_vecRoleLog.Add(strlog);
            }
        }
        else if (acetlog.m_btHandleType == 101)
        {
            // Type 101 entries are three 32-bit values, 12 bytes each, after a 16-bit count.
            acetlog.m_Len_DayLog = BitConverter.ToUInt16(bytes, num);
            num += 2;
            acetlog.m_vecDayLog = new List<strDayLog>();
            for (int i = 0; i < acetlog.m_Len_DayLog; i++)
            {
                strDayLog strDlog = new strDayLog();
                strDlog.m_changeDate = BitConverter.ToUInt32(bytes, num);
                num += 4;
                strDlog.m_totalGamePoint = BitConverter.ToUInt32(bytes, num);
                num += 4;
                strDlog.m_playerNumber = BitConverter.ToUInt32(bytes, num);
                num += 4;
                acetlog.m_vecDayLog.Add(strDlog);
            }
        }
        return acetlog;
    }

    /// <summary>
    /// 礼包请求转byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] GCToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleGiftCode.
        BattleGiftCode gc = (BattleGiftCode)obj;
        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(gc.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(gc.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(gc.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(gc.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(gc.m_usPacketTick));
        byteTemp.Add(gc.m_btHandleType);
        // Type 0 sends the code with its stored length prefix, which must match the bytes from
        // StringToByte.
        if (gc.m_btHandleType==0)
        {
            byteTemp.AddRange(BitConverter.GetBytes(gc.m_Len_strCode));
            byteTemp.AddRange(StringToByte(gc.m_strCode));
        }
        else if (gc.m_btHandleType == 2)//大转盘抽卡
        {
            // Type 2 sends the reward ID and the limit type. Any other type stops after the handle
            // type.
            byteTemp.AddRange(BitConverter.GetBytes(gc.m_dwRewardID));
            byteTemp.AddRange(BitConverter.GetBytes(gc.m_wLimitType));
        }        
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 赛场礼包信息返回转名文
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceGift ByteToBRGC(byte[] bytes)
    {
        // Fixed part: header 0–7, value byte 8, lottery level 9, reward type 10, value 11–14, gift
        // code ID 15–18.
        BattleReceviceGift rg = new BattleReceviceGift();
        int num = 0;
        rg.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        rg.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        rg.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        rg.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        rg.m_btValue = bytes[num];
        num += 1;
        rg.m_btLotteryLev = bytes[num];
        num += 1;
        rg.m_btRewardType = bytes[num];
        num += 1;
        rg.m_dwValue = BitConverter.ToUInt32(bytes, num);
        num += 4;
        rg.m_dwGiftCodeID = BitConverter.ToUInt32(bytes, num);
        num += 4;
        // Only value 15 carries a list: a 16-bit count at 19–20, then 20-byte entries starting at
        // 21.
        if (rg.m_btValue==15)
        {
            rg.m_Len_ListGiftCode = BitConverter.ToUInt16(bytes, num);
            num += 2;
            for (int i = 0; i < rg.m_Len_ListGiftCode; i++)
            {
                ClassGiftCodeLotteryData classgift = new ClassGiftCodeLotteryData();
                classgift.dwGiftCodeID = BitConverter.ToUInt32(bytes, num);
                num += 4;
                classgift.dwGiftCodeState = BitConverter.ToUInt32(bytes, num);
                num += 4;
                classgift.dwCount = BitConverter.ToUInt32(bytes, num);
                num += 4;
                classgift.dwLimitType = BitConverter.ToUInt32(bytes, num);
                num += 4;    
                classgift.dwLimitValue = BitConverter.ToUInt32(bytes, num);
                num += 4;
                // Entries are appended to the list the new BattleReceviceGift already holds.
                rg.m_ListGiftCodeState.Add(classgift);

            }        
        }
        return rg;
    }

    /// <summary>
    /// 测试测速转Byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BPToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattlePing. The time and the role ID follow
        // the header.
        BattlePing batPing = (BattlePing)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(batPing.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(batPing.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(batPing.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(batPing.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(batPing.m_usPacketTick));
        // The time value goes out unchanged, and the reply decoder reads a 32-bit time back at
        // offset 9.
        byteTemp.AddRange(BitConverter.GetBytes(batPing.m_dwTime));
        byteTemp.AddRange(BitConverter.GetBytes(batPing.m_RoleID));

        return byteTemp.ToArray();
    }

    /// <summary>
    /// 测试测速返回转Byte
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleRecevicePing ByteToBRP(byte[] bytes)
    {
        // Reads 13 bytes: header 0–7, handle type at 8, and a 32-bit time at 9–12.
        BattleRecevicePing Brp = new BattleRecevicePing();
        int num = 0;
        Brp.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        Brp.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        Brp.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        Brp.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        Brp.m_btHandleType = bytes[num];
        num += 1;
        Brp.m_dwTime = BitConverter.ToUInt32(bytes, num);
        num += 4;
        return Brp;
    }

    /// <summary>
    /// 钱包Account系统转Bytes
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BRMToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleTransMsg. The handle type decides
        // which fields follow the header.
        BattleTransMsg battleTrans = (BattleTransMsg)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_usPacketTick));
        byteTemp.Add(battleTrans.m_btHandleType);
        
        // Types 2 and 4 send only the password, with its stored length prefix.
        if (battleTrans.m_btHandleType == 2 || battleTrans.m_btHandleType ==4 )
        {
            byteTemp.AddRange(BitConverter.GetBytes( battleTrans.m_lenPassword));
            byteTemp.AddRange(StringToByte(battleTrans.m_strPassword));
        }
        else if (battleTrans.m_btHandleType == 3)//设置交易密码
        {
            // Type 3 sends the old password, then the new one, each with its stored length.
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_lenOldPassword));
            byteTemp.AddRange(StringToByte(battleTrans.m_strOldPassword));
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_lenPassword));
            byteTemp.AddRange(StringToByte(battleTrans.m_strPassword));
        }
        else if (battleTrans.m_btHandleType == 6)//单独转账
        {
            // Type 6 takes the target length from the stored field, while type 7 below recomputes
            // it from the string.
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_lenTarget));
            byteTemp.AddRange(StringToByte(battleTrans.m_strTarget));
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_dwACET));
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_dwACETPoint));
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_dwTransactionItemID));
        }
        else if (battleTrans.m_btHandleType == 7)//带验证码转账
        {
            // For type 7 the target length is computed from the UTF-8 bytes and written back into
            // the object, replacing the caller's value. A 4-letter ASCII target gives 4, and three
            // characters that each take three bytes give 9.
            byte[] bytes = Encoding.UTF8.GetBytes(battleTrans.m_strTarget);
            // Casting to ushort keeps only the low 16 bits, so a target longer than 65535 bytes
            // gets a wrapped length.
            battleTrans.m_lenTarget = (ushort)bytes.Length;
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_lenTarget));
            byteTemp.AddRange(bytes);
            // The target role ID goes only into type 7, placed between the target string and the
            // amounts.
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_dwTargerID));
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_dwACET));
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_dwACETPoint));
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_dwTransactionItemID));
            // The password here is still encoded with StringToByte and its stored length, unlike
            // the UTF-8 target just above.
            byteTemp.AddRange(BitConverter.GetBytes(battleTrans.m_lenPassword));
            byteTemp.AddRange(StringToByte(battleTrans.m_strPassword));
        }
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 交易系统Server返回包
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceiveTransMsg ByteToBRTM(byte[] bytes)
    {
        // The handle type at offset 8 selects the layout. Some branches put their results into
        // static wallet objects instead of the returned object.
        BattleReceiveTransMsg battleRecive = new BattleReceiveTransMsg();
        int num = 0;
        battleRecive.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleRecive.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleRecive.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleRecive.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleRecive.m_btHandleType = bytes[num];
        num += 1;
        // Type 2 is a record list. Each record is 34 bytes plus its sender and target name
        // lengths, so a record with 6-byte and 8-byte names uses 48 bytes.
        if (battleRecive.m_btHandleType == 2 )//获取交易记录
        {
            // The count is 16 bits on the wire even though it is held in a uint.
            uint recordNum = BitConverter.ToUInt16(bytes, num);
            num += 2;
            List<st_TransactionLog>temp = new List<st_TransactionLog>();
            for (int i = 0; i < recordNum;i++ )
            {
                st_TransactionLog myRecord = new st_TransactionLog();
                myRecord.i64TransactionOrderID = BitConverter.ToUInt64(bytes, num);
                num += 8;
                myRecord.m_dwTradeTime = BitConverter.ToUInt32(bytes, num);
                num += 4;
                myRecord.m_dwACET = BitConverter.ToUInt32(bytes, num);
                num += 4;
                myRecord.m_dwACETPoint = BitConverter.ToUInt32(bytes, num);
                num += 4;
                myRecord.m_dwSenderRoleId = BitConverter.ToUInt32(bytes, num);
                num += 4;
                myRecord.m_dwTargetRoleId = BitConverter.ToUInt32(bytes, num);
                num += 4;
                myRecord.m_btTradType = bytes[num];
                num += 1;
                myRecord.m_btTradeStatus = bytes[num];
                num += 1;
                // In list records the sender name comes before the target name; the single-record
                // branch below reads them in the opposite order.
                myRecord.m_lenSender = BitConverter.ToUInt16(bytes, num);
                num += 2;
                myRecord.m_strSender = Encoding.UTF8.GetString(bytes, num, myRecord.m_lenSender);
                num += myRecord.m_lenSender;
                myRecord.m_lenTarget = BitConverter.ToUInt16(bytes, num);
                num += 2;
                myRecord.m_strTarget = Encoding.UTF8.GetString(bytes, num, myRecord.m_lenTarget);
                num += myRecord.m_lenTarget;
                temp.Add(myRecord);

                
            }
            // The parsed records are handed to WalletLogs.c_MyLog.SetMyLog and are not kept on the
            // returned object.
            WalletLogs.c_MyLog.SetMyLog(temp);
        }
        else if (battleRecive.m_btHandleType == 136)//转账操作剩余次数
        {
            // Type 136 carries one byte, stored as m_btWrongInputTime.
            battleRecive.m_btWrongInputTime = bytes[num];
            num += 1;
        }
        else if (battleRecive.m_btHandleType == 140)//获取转账资金
        {
            // Type 140 carries two 32-bit amounts.
            battleRecive.dwACET = BitConverter.ToUInt32(bytes, num);
            num += 4;
            battleRecive.dwACETPoint = BitConverter.ToUInt32(bytes, num);
            num += 4;
        }
        else if (battleRecive.m_btHandleType == 5)
        {//发送单独转账请求成功
            // Type 5 carries the target name, target role ID and two amounts.
            battleRecive.m_lenTarget = BitConverter.ToUInt16(bytes, num);
            num += 2;
            battleRecive.m_strTarget = Encoding.UTF8.GetString(bytes, num, battleRecive.m_lenTarget);
            num += battleRecive.m_lenTarget;
            battleRecive.dwTargetRolkeID = BitConverter.ToUInt32(bytes, num);
            // The target role ID is also written to the static WalletMSG.m_dwTargerID as a decimal
            // string, so that value changes on every type 5 reply.
            WalletMSG.m_dwTargerID = battleRecive.dwTargetRolkeID.ToString();
            num += 4;
            battleRecive.dwACET = BitConverter.ToUInt32(bytes, num);
            num += 4;
            battleRecive.dwACETPoint = BitConverter.ToUInt32(bytes, num);
            num += 4;
        }
        else if (battleRecive.m_btHandleType ==6)//查看单条交易记录
        {
            // Type 6 is one record. Here the target name comes before the sender name, and the
            // role ID is the target's.
            MyTransLogItem logItem = new MyTransLogItem();
            logItem.i64TransactionOrderID = BitConverter.ToUInt64(bytes, num);
            num += 8;
            logItem.m_dwTradeTime = BitConverter.ToUInt32(bytes, num);
            num += 4;
            logItem.m_dwTargetRoleId = BitConverter.ToUInt32(bytes, num);
            num += 4;
            logItem.m_dwACET = BitConverter.ToUInt32(bytes, num);
            num += 4;
            logItem.m_dwACETPoint = BitConverter.ToUInt32(bytes, num);
            num += 4;
            logItem.m_btTradType = bytes[num];
            num += 1;
            logItem.m_btTradeStatus = bytes[num];
            num += 1;
            logItem.m_lenTarget = BitConverter.ToUInt16(bytes, num);
            num += 2;
            logItem.m_strTarget = Encoding.UTF8.GetString(bytes, num, logItem.m_lenTarget);
            num += logItem.m_lenTarget;
            logItem.m_lenSender = BitConverter.ToUInt16(bytes, num);
            num += 2;
            logItem.m_strSender = Encoding.UTF8.GetString(bytes, num, logItem.m_lenSender);
            num += logItem.m_lenSender;
            WalletLogs.SucLogItem = new MyTransLogItem();
            // The record ends up only in WalletLogs.SucLogItem, not on the returned object.
            WalletLogs.SucLogItem = logItem;
        }
        else if (battleRecive.m_btHandleType == 10)//获取是否设置交易密码
        {
            // Type 10 carries one flag byte, and any nonzero value means true.
            battleRecive.bHasTradePwd = BitConverter.ToBoolean(bytes, num);
            num += 1;

        }
        else if (battleRecive.m_btHandleType == 0)//获取绑定邮箱
        {
            // Types 0 and 3 share the same layout: a 16-bit length and a UTF-8 address.
            battleRecive.len_Adress = BitConverter.ToUInt16(bytes, num);
            num += 2;
            battleRecive.str_Adress = Encoding.UTF8.GetString(bytes, num, battleRecive.len_Adress);
            num += battleRecive.len_Adress;
        }
        else if (battleRecive.m_btHandleType == 3)
        {
            battleRecive.len_Adress = BitConverter.ToUInt16(bytes, num);
            num += 2;
            battleRecive.str_Adress = Encoding.UTF8.GetString(bytes, num, battleRecive.len_Adress);
            num += battleRecive.len_Adress;
        }
        else if (battleRecive.m_btHandleType ==7)
        {

        }
        return battleRecive;
    }

  

    /// <summary>
    /// 改名请求
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BCIMToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleChangeIDMsg.
        BattleChangeIDMsg battlechangeID = (BattleChangeIDMsg)obj;
        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(battlechangeID.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(battlechangeID.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(battlechangeID.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(battlechangeID.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(battlechangeID.m_usPacketTick));
        byteTemp.Add(battlechangeID.m_HandleTpe);
        // The name length is recomputed from the UTF-8 bytes and written back into the object, so
        // the stored m_lenstrRoleName is ignored. For example, "Ace" gives 3.
        byte[] bytes = Encoding.UTF8.GetBytes(battlechangeID.m_strRoleName);
        battlechangeID.m_lenstrRoleName = (ushort)bytes.Length;
        byteTemp.AddRange(BitConverter.GetBytes(battlechangeID.m_lenstrRoleName));
        byteTemp.AddRange(bytes);
        return byteTemp.ToArray();

    }

    /// <summary>
    /// 改名Server返回包转Byte
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceiveChangeIDMsg ByteToBRCIM(byte[] bytes)
    {
        // Layout: header, result byte at 8, name length at 9–10, name from 11. The name is read
        // whatever the result.
        BattleReceiveChangeIDMsg battleChangeIDMsg=new BattleReceiveChangeIDMsg();
        int num = 0;
        battleChangeIDMsg.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleChangeIDMsg.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleChangeIDMsg.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleChangeIDMsg.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleChangeIDMsg.m_bResult = bytes[num];
        num += 1;
        battleChangeIDMsg.m_lenstrRoleName = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleChangeIDMsg.m_strRoleName = Encoding.UTF8.GetString(bytes, num, battleChangeIDMsg.m_lenstrRoleName);
        num += battleChangeIDMsg.m_lenstrRoleName;
        return battleChangeIDMsg;

    }

    /// <summary>
    /// CDK激活请求
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BCDKToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleCDKMsg.
        BattleCDKMsg battleCDK = (BattleCDKMsg)obj;
        var byteTemp=new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(battleCDK.m_usPacketSize));
        byteTemp.AddRange(BitConverter.GetBytes(battleCDK.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(battleCDK.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(battleCDK.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(battleCDK.m_usPacketTick));
        byteTemp.Add(battleCDK.m_HandleType);
        // The account and CDK lengths are recomputed from UTF-8 bytes and written back into the
        // object, replacing any stored lengths.
        byte[] byteAcc= Encoding.UTF8.GetBytes(battleCDK.m_strAcc);
        battleCDK.m_lenAcc=(ushort)byteAcc.Length;
        byteTemp.AddRange(BitConverter.GetBytes(battleCDK.m_lenAcc));
        byteTemp.AddRange(byteAcc);
        byte[] byteCDK=Encoding.UTF8.GetBytes(battleCDK.m_strCDK);
        battleCDK .m_lenCDK=(ushort)byteCDK.Length;
        byteTemp.AddRange(BitConverter.GetBytes(battleCDK.m_lenCDK));
        byteTemp.AddRange(byteCDK);
        return byteTemp.ToArray();
    }

    /// <summary>
    /// Reads 9 bytes: the header and one result byte. Anything after offset 8 is ignored.
    /// </summary>
    public BattleRecieveCDKMsg ByteToBCDK(byte[] bytes)
    {
        BattleRecieveCDKMsg battleRCDK=new BattleRecieveCDKMsg();
        int num=0;
        battleRCDK.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleRCDK.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleRCDK.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleRCDK.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleRCDK.m_bResult = bytes[num];
        num += 1;
        return battleRCDK;
    }


    /// <summary>
    /// 背包系统发消息Bytes
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BAGToByte(System.Object obj)
    {
        // Sends the header only, with no handle type byte.
        BattleBagMsg battleBag = (BattleBagMsg)obj;
        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(battleBag.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(battleBag.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(battleBag.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(battleBag.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(battleBag.m_usPacketTick));
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 背包Server返回的包
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public RecieveBagMsg ByteToRBM(byte[] bytes)
    {
        // Layout: header, a four-byte end-flag slot at 8–11, a 16-bit slot count at 12–13, then
        // 24-byte entries from 14. Three entries give 86 bytes.
        RecieveBagMsg recieveBag=new RecieveBagMsg();
        int num = 0;
        recieveBag.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recieveBag.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recieveBag.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recieveBag.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // ToBoolean uses only the first byte of this slot, and the cursor skips all four.
        recieveBag.bEnd = BitConverter.ToBoolean(bytes, num);
        num += 4;
        recieveBag.map_length = BitConverter.ToUInt16(bytes, num);
        num += 2;
        for (int i = 0; i < recieveBag.map_length;i++ )
        {
            // Each entry begins with a 32-bit slot index, followed by five 32-bit item values.
            uint index = BitConverter.ToUInt32(bytes, num);
            num += 4;
            ItemTotalInfor infor=new ItemTotalInfor();
            infor.itemNum = BitConverter.ToUInt32(bytes, num);
            num += 4;
            infor.remainCount = BitConverter.ToUInt32(bytes, num);
            num += 4;
            infor.uniqueItemID = BitConverter.ToUInt32(bytes, num);
            num += 4;
            infor.dwItemID = (uint)BitConverter.ToInt32(bytes, num);
            infor.dwItemID = uint.Parse(Convert.ToString(infor.dwItemID, 16));
            num += 4;
            infor.startTime = BitConverter.ToUInt32(bytes, num);
            num += 4;
            // Each slot pairs the index with its item and is appended to the map list the new
            // object already holds.
            BagSlot bagSlot = new BagSlot(); 
            bagSlot.m_SlotIndex = index;
            bagSlot.m_SlotItem = infor;
            recieveBag.map.Add(bagSlot);
        }
        return recieveBag;
    }

    /// <summary>
    /// 背包服务器返回的更新操作
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public RecieveUpdateBagMsg ByteToRUBM(byte[] bytes)
    {
        // Entries use the same 24-byte layout as ByteToRBM, but they follow a 16-byte operation
        // block, so the count sits at 24–25 and entries begin at 26.
        RecieveUpdateBagMsg recieveUBag = new RecieveUpdateBagMsg();
        int num = 0;
        recieveUBag.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recieveUBag.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recieveUBag.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recieveUBag.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recieveUBag.dwResult = BitConverter.ToUInt32(bytes, num);
        num += 4;
        // The operation type is read as a signed 32-bit value, unlike the unsigned values around
        // it.
        recieveUBag.operationType = BitConverter.ToInt32(bytes, num);
        num += 4;
        recieveUBag.dwOperationValue = BitConverter.ToUInt32(bytes, num);
        num += 4;
        recieveUBag.dwOperationID = BitConverter.ToUInt32(bytes, num);
        num += 4;
        recieveUBag.map_Length = BitConverter.ToUInt16(bytes, num);
        num += 2;
        for (int i = 0; i < recieveUBag.map_Length; i++)
        {
            uint index = BitConverter.ToUInt32(bytes, num);
            num += 4;
            ItemTotalInfor infor = new ItemTotalInfor();
            infor.itemNum = BitConverter.ToUInt32(bytes, num);
            num += 4;
            infor.remainCount = BitConverter.ToUInt32(bytes, num);
            num += 4;
            infor.uniqueItemID = BitConverter.ToUInt32(bytes, num);
            num += 4;
            infor.dwItemID = (uint)BitConverter.ToInt32(bytes, num);
            infor.dwItemID = uint.Parse(Convert.ToString(infor.dwItemID, 16));
            num += 4;
            infor.startTime = BitConverter.ToUInt32(bytes, num);
            num += 4;
            BagSlot bagSlot = new BagSlot();
            bagSlot.m_SlotIndex = index;
            bagSlot.m_SlotItem = infor;
            recieveUBag.map.Add(bagSlot);
        }
        return recieveUBag;
    }



    /// <summary>
    /// 拍卖物品转byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BAToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleAuctionGoods. Handle types other than
        // 1, 2, 8, 9 and 10 send only the header and the type.
        BattleAuctionGoods auctionGoods = (BattleAuctionGoods)obj;
        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_usPacketTick));
        byteTemp.Add(auctionGoods.m_btHandleType);
        // Type 1 sends the goods ID, currency choice, two price pairs, deposit time and quantity.
        if (auctionGoods.m_btHandleType == 1)//添加拍卖品
        {
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwAuctionGoodsID));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_uAcetOrGold));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwSellingPrice));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwSellingPricePoint));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwSellOutPrice));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwSellOutPricePoint));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwDepositTime));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwGoodsNum));
        }
        else if (auctionGoods.m_btHandleType==2)//出价
        {
            // Type 2 sends the goods ID, currency choice, bid price pair and the buy-now value.
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwAuctionGoodsID));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_uAcetOrGold));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwBuyingPrice));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwBuyingPricePoint));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwBuyNow));
        }
        else if (auctionGoods.m_btHandleType==8)
        {
            // Type 8 sends only the goods ID.
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwAuctionGoodsID));
        }
        else if (auctionGoods.m_btHandleType == 9 || auctionGoods.m_btHandleType == 10)
        {
            // Types 9 and 10 add the first and last page numbers after the goods ID.
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwAuctionGoodsID));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwPageFirst));
            byteTemp.AddRange(BitConverter.GetBytes(auctionGoods.m_dwPageLast));
        }
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 拍卖返回包转明文
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceAuctionGoods ByteToBRAG(byte[] bytes)
    {
        // The result byte at offset 8 selects the layout. Results that match no branch return
        // after it.
        BattleReceviceAuctionGoods battleAuctionGood = new BattleReceviceAuctionGoods();
        int num = 0;
        battleAuctionGood.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleAuctionGood.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleAuctionGood.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleAuctionGood.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        battleAuctionGood.m_btAuctionResult = bytes[num];
        num += 1;
        // Results 15, 6, 17 and 20 carry goods ID and a price pair: 12 bytes.
        if (battleAuctionGood.m_btAuctionResult ==15||battleAuctionGood.m_btAuctionResult==6||battleAuctionGood.m_btAuctionResult==17||battleAuctionGood.m_btAuctionResult==20)
        {
            battleAuctionGood.m_dwAuctionGoodsID = BitConverter.ToUInt32(bytes, num);
            num += 4;
            battleAuctionGood.m_dwAuctionGoodsPrice = BitConverter.ToUInt32(bytes, num);
            num += 4;
            battleAuctionGood.m_dwAuctionGoodsPricePoint = BitConverter.ToUInt32(bytes, num);
            num += 4;
        }
        else if (battleAuctionGood.m_btAuctionResult == 21)//个人拍卖品列表
        {
            // Here the list count is 32 bits, not the 16 bits used elsewhere in this class.
            battleAuctionGood.m_Len_vecMyAuctionGoods = BitConverter.ToUInt32(bytes, num);
            num += 4;
            for (int i = 0; i < battleAuctionGood.m_Len_vecMyAuctionGoods; i++)
            {
                stMyAuctionGoods stgood = new stMyAuctionGoods();
                // The name length leads each entry but the name itself comes last. Each entry is
                // 40 fixed bytes plus the name, so a 9-byte name makes a 49-byte entry.
                stgood.m_Len_strName = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stgood.m_uSellOrBuy = BitConverter.ToUInt16(bytes,num);
                num += 2;
                stgood.m_uAcetOrGold = BitConverter.ToUInt16(bytes, num);
                num += 2;
                stgood.m_AuctionGoodsID = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stgood.m_AuctionPrice = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stgood.m_AuctionPricePoint = BitConverter.ToUInt32(bytes,num);
                num += 4;
                stgood.m_AuctionBuyOutPrice = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stgood.m_AuctionBuyoutPricePoint = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stgood.m_RemaingTime = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stgood.m_GoodsNum = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stgood.m_UID = BitConverter.ToUInt32(bytes, num);
                num += 4;
                // The uint length is cast to int; a value above int.MaxValue turns negative and
                // makes GetString throw.
                stgood.m_strName = Encoding.UTF8.GetString(bytes,num,(int)(stgood.m_Len_strName));
                num += (int)stgood.m_Len_strName;
                battleAuctionGood.m_vecMyAuctionGoods.Add(stgood);
            }
        }
        else if (battleAuctionGood.m_btAuctionResult == 22)//成功请求拍卖品竞拍人数
        {
            // Result 22 is one record: 42 fixed bytes, then the role name whose length was read
            // first.
            stAuctionJoinerNum auctionNum = new stAuctionJoinerNum();
            auctionNum.m_Len_strRoleName = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_uAcetOrGold = BitConverter.ToUInt16(bytes, num);
            num += 2;
            auctionNum.m_Uid = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_AuctionGoodsID = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_AuctionGoodsPrice = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_AuctionGoodsPricePoint = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_AuctionBuyOutPrice = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_AuctionBuyOutPricePoint = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_BuyNum = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_BuyOutNum = BitConverter.ToUInt32(bytes, num);
            num += 4;
            auctionNum.m_curRoleName = Encoding.UTF8.GetString(bytes, num, (int)(auctionNum.m_Len_strRoleName));
            num += (int)auctionNum.m_Len_strRoleName;
            battleAuctionGood.m_ObjAuctionJoinerNum = auctionNum;
        }
        else if (battleAuctionGood.m_btAuctionResult == 23||battleAuctionGood.m_btAuctionResult==24)//拍卖一览
        {
            // Results 23 and 24 carry the last page, the page total and a 32-bit count, then
            // entries of 38 fixed bytes plus a role name.
            battleAuctionGood.m_PageLast = BitConverter.ToUInt32(bytes, num);
            num += 4;
            battleAuctionGood.m_AllPage = BitConverter.ToUInt32(bytes, num);
            num += 4;
            battleAuctionGood.m_Len_vecAuctionPageList = BitConverter.ToUInt32(bytes, num);
            num += 4;
            for (int i = 0; i < battleAuctionGood.m_Len_vecAuctionPageList; i++)
            {
                stAuctionPageList stapl=new stAuctionPageList();
                stapl.m_Len_strRoleName = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stapl.m_usAcetOrGold = BitConverter.ToUInt16(bytes, num);
                num += 2;
                stapl.m_AuctionGoodsId = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stapl.m_AuctionGoodsPrice = BitConverter.ToUInt32(bytes,num);
                num += 4;
                stapl.m_AuctionGoodsPricePoint = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stapl.m_AuctionBuyOutPrice = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stapl.m_AuctionButOuyPricePoint = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stapl.m_RemaingTime = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stapl.m_GoodsNum = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stapl.m_Uid = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stapl.m_strRoleName = Encoding.UTF8.GetString(bytes, num, (int)stapl.m_Len_strRoleName);
                num += (int)stapl.m_Len_strRoleName;
                battleAuctionGood.m_vecAuctionPageList.Add(stapl);
            }
        }
        return battleAuctionGood;
    }

    /// <summary>
    /// 拍卖列表请求转byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BALToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BattleAuctionList.
        BattleAuctionList auctionList = (BattleAuctionList)obj;
        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(auctionList.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(auctionList.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(auctionList.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(auctionList.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(auctionList.m_usPacketTick));
        byteTemp.Add(auctionList.m_btHandleType);
        // Only handle types 2 and 3 add the goods ID field.
        if (auctionList.m_btHandleType==2||auctionList.m_btHandleType==3)
        {
            byteTemp.AddRange(BitConverter.GetBytes(auctionList.m_dwAuctionGoodsIDs));
        }
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 拍卖列表请求返回包转明文
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public BattleReceviceAuctionList ByteToBRAGL(byte[] bytes)
    {
        // The handle type at offset 8 selects the layout. Values that match no branch return after
        // it.
        BattleReceviceAuctionList receiveAuctionList = new BattleReceviceAuctionList();
        int num = 0;
        receiveAuctionList.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        receiveAuctionList.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        receiveAuctionList.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        receiveAuctionList.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        receiveAuctionList.m_btHandleType=bytes[num];
        num += 1;
        // Types 1 and 2 carry a 16-bit count and 34-byte entries (one 16-bit currency value and
        // eight 32-bit values), so five entries take 172 bytes.
        if (receiveAuctionList.m_btHandleType==1||receiveAuctionList.m_btHandleType==2)
        {
            receiveAuctionList.m_Len_vecAuctionListAll = BitConverter.ToUInt16(bytes, num);
            num += 2;
            for (int i=0;i<receiveAuctionList.m_Len_vecAuctionListAll;i++)
            {
                stAuctionListAll stAuctionAll = new stAuctionListAll();
                stAuctionAll.m_uAcetOrGold = BitConverter.ToUInt16(bytes, num);
                num += 2;
                stAuctionAll.m_AuctionGoodsID = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stAuctionAll.m_AuctionGoodsPrice = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stAuctionAll.m_AuctionGoodsPricePoint = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stAuctionAll.m_AuctionBuyOutPrice = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stAuctionAll.m_AuctionBuyOutPricePoint = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stAuctionAll.m_RemaingTime = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stAuctionAll.m_GoodsNum = BitConverter.ToUInt32(bytes, num);
                num += 4;
                stAuctionAll.m_UID = BitConverter.ToUInt32(bytes, num);
                num += 4;
                receiveAuctionList.m_vecAuctionListAll.Add(stAuctionAll);
            }
        }
        else if(receiveAuctionList.m_btHandleType==3)//请求拍卖品平台出价记录
        {
            // Type 3 carries a goods ID, two length-prefixed names, and two lists of 32-bit
            // prices, each with its own 16-bit count.
            receiveAuctionList.m_AuctionGoodsID = BitConverter.ToUInt32(bytes, num);
            num += 4;
            receiveAuctionList.m_Len_strName_Acet = BitConverter.ToUInt16(bytes, num);
            num += 2;
            receiveAuctionList.m_strName_Acet = Encoding.UTF8.GetString(bytes, num, receiveAuctionList.m_Len_strName_Acet);
            num += receiveAuctionList.m_Len_strName_Acet;
            receiveAuctionList.m_Len_strName_Gold = BitConverter.ToUInt16(bytes, num);
            num += 2;
            receiveAuctionList.m_strName_Gold = Encoding.UTF8.GetString(bytes, num, receiveAuctionList.m_Len_strName_Gold);
            num += receiveAuctionList.m_Len_strName_Gold;
            receiveAuctionList.m_Len_vecAuctionPriceChanges = BitConverter.ToUInt16(bytes, num);
            num += 2;
            for (int i=0;i<receiveAuctionList.m_Len_vecAuctionPriceChanges;i++)
            {
                // The prices are appended to lists the object already holds.
                receiveAuctionList.m_vecAuctionPriceChanges.Add(BitConverter.ToUInt32(bytes, num));
                num += 4;
            }
            receiveAuctionList.m_Len_vecAuctionPriceChanges_Gold = BitConverter.ToUInt16(bytes, num);
            num += 2;
            for (int i = 0; i < receiveAuctionList.m_Len_vecAuctionPriceChanges_Gold; i++)
            {
                receiveAuctionList.m_vecAuctionPriceChanges_Gold.Add(BitConverter.ToUInt32(bytes, num));
                num += 4;
            }
        }
        else if (receiveAuctionList.m_btHandleType == 4)//请求竞拍资金锁定部分
        {
            // Type 4 carries three 32-bit locked amounts.
            receiveAuctionList.m_dwGoldLock = BitConverter.ToUInt32(bytes, num);
            num += 4;
            receiveAuctionList.m_dwAcetLock = BitConverter.ToUInt32(bytes, num);
            num += 4;
            receiveAuctionList.m_dwAcetLockPoint = BitConverter.ToUInt32(bytes, num);
            num += 4;
        }
        else if (receiveAuctionList.m_btHandleType == 0)//单个拍卖品
        {
            // Type 0 carries only a goods ID.
            receiveAuctionList.m_AuctionGoodsID = BitConverter.ToUInt32(bytes, num);
            num += 4;
        }
        return receiveAuctionList;
    }



    /// <summary>
    /// 后台存调资料专用客户端
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] BSToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a BackgroundSocket. Only the header and the
        // handle type are sent.
        BackgroundSocket BS = (BackgroundSocket)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(BS.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(BS.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(BS.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(BS.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(BS.m_usPacketTick));
        byteTemp.Add(BS.m_btHandleType);
        return byteTemp.ToArray();
    }

    /// <summary>
    /// 第一个账号登录转Byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] LoginToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a LoginInfo. Besides building the packet, it
        // stores account and password in JFSocketInfo.Ins.
        LoginInfo s0 = (LoginInfo)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_usPacketTick));
        // The center and platform type values follow the header, before the account string.
        byteTemp.AddRange(BitConverter.GetBytes(s0.dwCenterType));
        byteTemp.AddRange(BitConverter.GetBytes(s0.dwPlatformType));
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_Len_strAccount));
        byteTemp.AddRange(StringToByte(s0.strAccount));
        // JFSocketInfo.Ins is updated before the password is encoded. If a later StringToByte call
        // throws on a null string, the shared values are still changed.
        JFSocketInfo.Ins.m_Len_Account = s0.m_Len_strAccount;
        JFSocketInfo.Ins.m_Account = s0.strAccount;
        JFSocketInfo.Ins.m_Len_Password = s0.m_Len_Password;
        JFSocketInfo.Ins.m_Password = s0.strPassword;
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_Len_Password));
        byteTemp.AddRange(StringToByte(s0.strPassword));
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_Len_ClientVersion));
        byteTemp.AddRange(StringToByte(s0.clientversion));
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_Len_MacAddress));
        byteTemp.AddRange(StringToByte(s0.strMacAddress));
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_Len_PCIP));
        byteTemp.AddRange(StringToByte(s0.strPCIP));
        byteTemp.AddRange(BitConverter.GetBytes(s0.m_LenToken));
        byteTemp.AddRange(StringToByte(s0.strToken));

        // Only platform type 3 inserts an OpenID between the token and the big account ID, so with
        // this type every later field moves.
        if (s0.dwPlatformType == 3)//额外添加OpenID
        {
            byteTemp.AddRange(BitConverter.GetBytes(s0.m_LenOpenID));
            byteTemp.AddRange(StringToByte(s0.m_strOpenID));
        }

        // Big account ID, login time and server ID come after the strings, followed by three
        // single bytes and the expiry value.
        byteTemp.AddRange(BitConverter.GetBytes(s0.ullBigAccountIDClient));
        byteTemp.AddRange(BitConverter.GetBytes(s0.loginTime));
        byteTemp.AddRange(BitConverter.GetBytes(s0.serverID));
        byteTemp.Add(s0.isAdult);
        byteTemp.Add(s0.vipType);
        byteTemp.Add(s0.phoneLogin);//0, 账号登录，1, 手机账号登录
        byteTemp.AddRange(BitConverter.GetBytes(s0.dwExpired));

        return byteTemp.ToArray();
    }

    /// <summary>
    /// 注册转Byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] RegisterToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a RegisterInfo.
        RegisterInfo RI = (RegisterInfo)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_usPacketTick));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_CenterType));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Platformtype));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Len_PhoneNumber));
        byteTemp.AddRange(StringToByte(RI.m_PhoneNumber));
        // The phone number is stored as the account in JFSocketInfo.Ins, and the password is
        // stored the same way as in login.
        JFSocketInfo.Ins.m_Len_Account = RI.m_Len_PhoneNumber;
        JFSocketInfo.Ins.m_Account = RI.m_PhoneNumber;
        JFSocketInfo.Ins.m_Len_Password = RI.m_Len_Password;
        JFSocketInfo.Ins.m_Password = RI.m_Password;
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Len_Password));
        byteTemp.AddRange(StringToByte(RI.m_Password));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Len_ClientVersion));
        byteTemp.AddRange(StringToByte(RI.m_clientVersion));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Len_MacAddress));
        byteTemp.AddRange(StringToByte(RI.m_macAddress));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Len_PCIP));
        byteTemp.AddRange(StringToByte(RI.m_PCIP));
        // The ID, name and invite code strings each use a stored length prefix, which must match
        // the bytes from StringToByte.
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Len_strID));
        byteTemp.AddRange(StringToByte(RI.m_strID));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Len_strName));
        byteTemp.AddRange(StringToByte(RI.m_strName));
        byteTemp.AddRange(BitConverter.GetBytes(RI.m_Len_strInvitecode));
        byteTemp.AddRange(StringToByte(RI.m_strInvitecode));
        byteTemp.Add(RI.m_phoneLogin);
        // Unlike login, the OpenID length and string are always sent, after the phone-login byte.
        byteTemp.AddRange(BitConverter.GetBytes(RI.l_OpenID));
        byteTemp.AddRange(StringToByte(RI.str_OpenID));



        return byteTemp.ToArray();
    }

    /// <summary>
    /// 把信息转成自定义结构体服务器返回包
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="Lenght"></param>
    /// <returns></returns>
    public RegisterReceviceInfo ByteToRegister(byte[] bytes, int Lenght)
    {
        // The Lenght parameter is not read. Fixed fields run to offset 25, and later fields depend
        // on the result.
        RegisterReceviceInfo recevieRI;
        recevieRI = new RegisterReceviceInfo();

        int num = 0;
        recevieRI.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieRI.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieRI.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieRI.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // Offsets: result 8, role ID 9–12, big account ID 13–20, account rand 21–24, indulge byte
        // 25.
        recevieRI.m_btHandleResult = bytes[num];
        num += 1;
        recevieRI.m_uiRoleID = BitConverter.ToUInt32(bytes, num);
        num += 4;
        recevieRI.m_ulBigAccountID = BitConverter.ToUInt64(bytes, num);
        num += 8;
        recevieRI.m_uiAccountRand = BitConverter.ToUInt32(bytes, num);
        num += 4;
        // Any nonzero indulge byte counts as true.
        recevieRI.m_bIndulge = bytes[num] == 0 ? false : true;
        num += 1;
        //为游客而写
        if (recevieRI.m_btHandleResult == 0 || recevieRI.m_btHandleResult == 7)
        {
            // Results 0 and 7 add the gateway port at 26–29, the IP length at 30–31 and the IP
            // from 32. Other results end at the indulge byte.
            recevieRI.m_nGWPort = BitConverter.ToInt32(bytes, num);
            num += 4;
            recevieRI.m_Len_strGWIP = BitConverter.ToUInt16(bytes, num);
            num += 2;
            // The IP is the last field read, so the cursor is not advanced past it.
            recevieRI.m_strGWIP = Encoding.UTF8.GetString(bytes, num, recevieRI.m_Len_strGWIP);
        }
        return recevieRI;
    }

    /// <summary>
    /// 把登录信息转成自定义结构体服务器返回
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="Length"></param>
    /// <returns></returns>
    public LoginReceviceInfo ByteToLogin(byte[] bytes, int Length)
    {
        // The Length parameter is not read. Here platform type comes before the result, so offsets
        // differ from ByteToRegister.
        LoginReceviceInfo recevieLI;
        recevieLI = new LoginReceviceInfo();

        int num = 0;
        recevieLI.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieLI.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieLI.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieLI.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        // Offsets: platform 8, result 9, role ID 10–13, account rand 14–17, indulge 18.
        recevieLI.m_btPlatformType = bytes[num];
        num += 1;
        recevieLI.m_btHandleResult = bytes[num];
        num += 1;
        recevieLI.m_dwRoleID = BitConverter.ToUInt32(bytes, num);
        num += 4;
        recevieLI.m_dwAccountRand = BitConverter.ToUInt32(bytes, num);
        num += 4;
        recevieLI.m_bIndulge = bytes[num] == 0 ? false : true;
        num += 1;

        //为游客而写
        if (recevieLI.m_btHandleResult == 0 || recevieLI.m_btHandleResult == 8 || recevieLI.m_btHandleResult == 3)
        {
            recevieLI.m_nGWPort = BitConverter.ToInt32(bytes, num);
            num += 4;
            recevieLI.m_Len_GWIP = BitConverter.ToUInt16(bytes, num);
            num += 2;
            recevieLI.m_strGWIP = Encoding.UTF8.GetString(bytes, num, recevieLI.m_Len_GWIP);
            num += recevieLI.m_Len_GWIP;
            // The big account ID comes after the variable-length IP, so its offset is 25 plus the
            // IP length.
            recevieLI.m_ulBigAccountID = BitConverter.ToUInt64(bytes, num);
            num += 8;
            recevieLI.m_Len_Str = BitConverter.ToUInt16(bytes, num);
            num += 2;
            recevieLI.m_Account = Encoding.UTF8.GetString(bytes, num, recevieLI.m_Len_Str);
            num += recevieLI.m_Len_Str;
            // For these results the account name and its length are also written to
            // PeopleData.GetInstance().m_curAcc, replacing the current account.
            PeopleData.GetInstance().m_curAcc.m_Len_Account = recevieLI.m_Len_Str;
            PeopleData.GetInstance().m_curAcc.m_Account = recevieLI.m_Account;
        }
        return recevieLI;
    }

    /// <summary>
    /// 修改密码转Byte
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public byte[] CPToByte(System.Object obj)
    {
        // Throws InvalidCastException if obj is not a ChangePasswordInfo.
        ChangePasswordInfo CPI = (ChangePasswordInfo)obj;

        var byteTemp = new List<byte>();
        byteTemp.AddRange(BitConverter.GetBytes(CPI.m_usPacketSize));//用Length预留一个地方
        byteTemp.AddRange(BitConverter.GetBytes(CPI.m_usPacketID));
        byteTemp.AddRange(BitConverter.GetBytes(CPI.m_ServerType));
        byteTemp.AddRange(BitConverter.GetBytes(CPI.m_ServerID));
        byteTemp.AddRange(BitConverter.GetBytes(CPI.m_usPacketTick));
        // The change type byte comes before the account, and the same layout serves both password
        // kinds.
        byteTemp.Add(CPI.m_byChangePasswordType);
        byteTemp.AddRange(BitConverter.GetBytes(CPI.m_Len_strAccount));
        byteTemp.AddRange(StringToByte(CPI.m_strAccount));
        // The account and the new password, not the old one, are stored in JFSocketInfo.Ins.
        JFSocketInfo.Ins.m_Len_Account = CPI.m_Len_strAccount;
        JFSocketInfo.Ins.m_Account = CPI.m_strAccount;
        JFSocketInfo.Ins.m_Len_Password = CPI.m_Len_strPassword;
        JFSocketInfo.Ins.m_Password = CPI.m_strPassword;
        // The old-password length is always sent. When it is zero only the prefix goes out and
        // StringToByte is not called, so a null old password is allowed then.
        byteTemp.AddRange(BitConverter.GetBytes(CPI.m_Len_strOldPassword));
        if (CPI.m_Len_strOldPassword != 0)
        {
            byteTemp.AddRange(StringToByte(CPI.m_strOldPassword));
        }
        byteTemp.AddRange(BitConverter.GetBytes(CPI.m_Len_strPassword));
        byteTemp.AddRange(StringToByte(CPI.m_strPassword));

        return byteTemp.ToArray();
    }

    /// <summary>
    /// 修改密码返回数据转明文
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="Length"></param>
    /// <returns></returns>
    public ReceviceChangePasswordInfo ByteToCP(byte[] bytes, int Length)
    {
        // The Length parameter is not read. It reads 9 bytes: the header and one result byte at
        // offset 8.
        ReceviceChangePasswordInfo recevieCPI;
        recevieCPI = new ReceviceChangePasswordInfo();

        int num = 0;
        recevieCPI.m_usPacketID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieCPI.m_ServerType = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieCPI.m_ServerID = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieCPI.m_usPacketTick = BitConverter.ToUInt16(bytes, num);
        num += 2;
        recevieCPI.m_btHandleResult = bytes[num];
        num += 1;

        return recevieCPI;
    }


    /// <summary>
    /// 字串转Byte
    /// </summary>
    /// <returns></returns>
    public static byte[] StringToByte(string str)
    {

        // Uses Encoding.Default, which follows the runtime and can differ from the UTF-8 that
        // every decoder uses. ASCII text gives the same bytes either way. A null string throws.
        return Encoding.Default.GetBytes(str);

    }

    /// <summary>
    /// 通过反射确认内存空间
    /// </summary>
    /// <returns></returns>
    public byte[] StructToBytes(object structure)
    {
        // Marshal.SizeOf gives the unmanaged size of the value, which can differ from its managed
        // size because of layout and marshalling rules.
        int size = Marshal.SizeOf(structure);
        // Logs the size through the engine's console on every call.
        Debug.Log(size);
        // Unmanaged memory from AllocHGlobal must be freed by hand; the finally block below does
        // that even when marshalling throws.
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try
        {
            // fDeleteOld is false because the buffer is new and holds no earlier structure to
            // release.
            Marshal.StructureToPtr(structure, buffer, false);
            byte[] bytes = new byte[size];
            Marshal.Copy(buffer, bytes, 0, size);
            return bytes;
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }

    /// <summary>
    /// The reverse of StructToBytes: it copies the first SizeOf bytes into unmanaged memory and
    /// marshals them into a new boxed instance of the given type.
    /// </summary>
    public object BytesToStruct(byte[] bytes, Type strcutType)
    {
        int size = Marshal.SizeOf(strcutType);
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try
        {
            // bytes must hold at least size elements or Marshal.Copy throws; any extra bytes are
            // ignored.
            Marshal.Copy(bytes, 0, buffer, size);
            return Marshal.PtrToStructure(buffer, strcutType);
        }
        finally
        {
            // Frees the buffer after PtrToStructure has copied the data out, including when it
            // throws.
            Marshal.FreeHGlobal(buffer);
        }
    }
}
