/********************************************************************
生成日期:	11，10，2017  
类    名: 	BattleReceviceSystemMsg 
描    述:	系统消息		
*********************************************************************/

using UnityEngine;
using Battle_Message;

/// <summary>
/// System message reply whose constructor, unlike most reply classes shown, fixes a packet ID; it
/// carries an event type, a role ID, two values and two strings with lengths.
/// </summary>
public class BattleReceviceSystemMsg : SocketBassClass
{
    public BattleReceviceSystemMsg()
    {
        m_usPacketID = 42011;
    }
    public byte m_btEventType;
    public uint m_dwEventRoleID;
    public uint m_dwValue;
    public uint m_dwValueEX;
    public ushort m_Len_strEventRoleName;
    public string m_strEventRoleName;
    public ushort m_Len_strSystemMsg;
    public string m_strSystemMsg;
}
