/*
 * Background message with a fixed packet ID and one handle-type byte.
 */
using UnityEngine;
using Battle_Message;

public class BackgroundSocket : SocketBassClass
{
    public BackgroundSocket()
    {
        m_usPacketID = 41815;
    }

    public byte m_btHandleType;
}
