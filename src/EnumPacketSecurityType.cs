/*
 * Packet security modes, implicitly numbered 0 for none and 1 for RC4.
 */
using UnityEngine;

public enum EnumPacketSecurityType
{
    PacketSecurityType_Non,
    PackSecurityType_RC4,
}
