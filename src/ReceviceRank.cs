/********************************************************************
生成日期:	27，10，2017  
类    名: 	ReceviceRank 
描    述:	返回Rank
*********************************************************************/
using UnityEngine;
using System.Collections.Generic;
using Battle_Message;


/// <summary>
/// Rank reply derived from PacketHead rather than SocketBassClass; its field initializer creates
/// the rank list, so the list starts empty rather than null.
/// </summary>
public class ReceviceRank : PacketHead
{
    public byte m_btTargetType;
    public byte m_btRankType;
    public uint m_dwRank;
    public uint m_dwValue;
    public uint m_dwBlueVip;
    public uint m_dwVersion;
    public ushort m_Len_RankList;
    public List<PlayerRankItem> m_listRank = new List<PlayerRankItem>();
}
