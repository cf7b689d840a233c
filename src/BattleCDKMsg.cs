/********************************************************************
生成日期:	11，10，2017  
类    名: 	BattleCDKMsg 
描    述:	CDK校验	
*********************************************************************/
using UnityEngine;
using Battle_Message;

/// <summary>
/// Outgoing CDK message with a fixed packet ID; the CDK and account strings each have a length
/// field beside them.
/// </summary>
public class BattleCDKMsg: SocketBassClass
{
    public BattleCDKMsg()
    {
        m_usPacketID = 41811;
    }
    public byte m_HandleType;
    public ushort m_lenCDK;
    public string m_strCDK;
    public ushort m_lenAcc;
    public string m_strAcc;
}
/// <summary>
/// Reply holding only a result byte.
/// </summary>
public class BattleRecieveCDKMsg : SocketBassClass
{
    public byte m_bResult;
}
