/********************************************************************
生成日期:	2017/10/26  
类    名: 	PlayerRankItem 
描    述:	PlayerRanking			
*********************************************************************/
using UnityEngine;
using Battle_Message;

/// <summary>
/// One ranking row: rank, role ID, blue VIP and value numbers, plus a name with its length; it has
/// no constructor, so the name starts null.
/// </summary>
public class PlayerRankItem
{
    public ushort m_ID;
    public uint m_dwRank;
    public uint m_dwRoleID;
    public uint m_dwBlueVip;
    public uint m_dwValue;
    public ushort m_Len_Name;
    public string m_strName;
}
