/*
 * Ping request carrying a time and a role ID, plus a reply with a handle type and a time.
 */
using UnityEngine;
using Battle_Message;


public class BattlePing : SocketBassClass
{
    public uint m_dwTime;
    public uint m_RoleID;

    public BattlePing()
    {
        m_usPacketID = 41806;
    }
}
public class BattleRecevicePing : SocketBassClass
{
    public byte m_btHandleType;
    public uint m_dwTime;
}
