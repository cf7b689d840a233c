/*
 * Transfer messages: BattleTransMsg is the outgoing request with a fixed packet ID, carrying old
 * and new passwords, a target name and ID, an ACET amount split into value and point, and an item
 * ID. st_TransactionLog is one log row, and BattleReceiveTransMsg is the reply that can carry a
 * list of those rows plus the details of a single transfer.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle_Message;

public class BattleTransMsg : SocketBassClass
{
    public BattleTransMsg()
    {
        m_usPacketID = 41808;
    }
    public byte m_btHandleType;
    public ushort m_lenOldPassword;
    public string m_strOldPassword;
    public ushort m_lenPassword;
    public string m_strPassword;
    public ushort m_lenTarget;
    public string m_strTarget;
    public uint m_dwTargerID;
    public uint m_dwACET;
    public uint m_dwACETPoint;
    public uint m_dwTransactionItemID;
    
}
public class st_TransactionLog
{
    /// <summary>
    /// The order ID is a 64-bit ulong, in this row and in the reply alike.
    /// </summary>
    public ulong i64TransactionOrderID;    //交易单号
    public uint m_dwTradeTime;       //交易时间
    public uint m_dwACET;            //转账数目
    public uint m_dwACETPoint;       //转账回合点数
    public uint m_dwSenderRoleId;    //发送者ID
    public uint m_dwTargetRoleId;    //接收者ID
    public byte m_btTradType;        //转账类型
    public byte m_btTradeStatus;     //转账状态
    public ushort m_lenSender;       //发送者名字长度
    public string m_strSender;       //发送者名字
    public ushort m_lenTarget;       //接收者名字长度
    public string m_strTarget;       //接收者名
}
/// <summary>
/// Has no constructor, so m_stTransactionLog is null until assigned and must be created before rows
/// are added; every string field starts null.
/// </summary>
public class BattleReceiveTransMsg : SocketBassClass
{
    public byte m_btHandleType;
    public ushort m_lenTransactionLog;
    public List<st_TransactionLog> m_stTransactionLog;
    public byte m_btWrongInputTime;
    public ushort m_lenTarget;              //转账对象名字长度
    public string m_strTarget;              //目的地名字
    public uint dwTradeTime;                //交易时间
    public uint dwTargetRolkeID;            //对象角色ID
    public uint dwACET;                     //转账数
    public uint dwACETPoint;                //转账点数
    public byte m_btTradeType;              //发送
    public byte m_btTradeStaus;             //输出显示转账结果
    public ushort m_lenSender;              //送者名字长度
    public string m_strSender;              //发送者名字
    public bool bHasTradePwd;
    public ushort len_Adress;
    public string str_Adress;
    public ulong i64TransactionOrderID;     //交易单号

}
