/*
 * Chat reply: a chat type byte and a message with its length.
 */
using UnityEngine;
using Battle_Message;

public class BattleReceviceChat : SocketBassClass
{
    public byte m_btChatType;
    public ushort m_Len_strChatMsg;
    public string m_strChatMsg;
}
