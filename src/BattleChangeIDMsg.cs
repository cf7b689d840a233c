/********************************************************************
生成日期:	11，10，2017  
类    名: 	BattleChangeIDMsg 
*********************************************************************/
using UnityEngine;
using Battle_Message;

/// <summary>
/// Outgoing role-name change request with a fixed packet ID, a handle type and the new name with
/// its length.
/// </summary>
public class BattleChangeIDMsg: SocketBassClass
{
    public BattleChangeIDMsg()
    {
        m_usPacketID = 41810;
    }
    public byte m_HandleTpe;
    public ushort m_lenstrRoleName;
    public string m_strRoleName;
}
/// <summary>
/// Reply with a result byte and a role name with its length.
/// </summary>
public class BattleReceiveChangeIDMsg: SocketBassClass
{
    public byte m_bResult;
    public ushort m_lenstrRoleName;
    public string m_strRoleName;
}
