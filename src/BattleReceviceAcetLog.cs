/********************************************************************
生成日期:	4，10，2017  
类    名: 	strRoleLog 
*********************************************************************/
using UnityEngine;
using System.Collections.Generic;
using Battle_Message;

/// <summary>
/// One per-role log row: a change date, the day's game points and the ACET change split into value
/// and point parts.
/// </summary>
public class strRoleLog
{
    public uint m_changeDate;
    public uint m_gamePointEveryDay;
    public uint m_changeACET;
    public uint m_changeACETPoint;
}
/********************************************************************
生成日期:	4，10，2017  
类    名: 	strDayLog 
*********************************************************************/
public class strDayLog
{
    /// <summary>
    /// One per-day summary row: date, total game points and player count.
    /// </summary>
    public uint m_changeDate;
    public uint m_totalGamePoint;
    public uint m_playerNumber;
}
/********************************************************************
生成日期:	4，10，2017  
类    名: 	BattleReceviceAcetLog 
描    述:	返回数据
*********************************************************************/
public class BattleReceviceAcetLog : SocketBassClass
{
    public byte m_btHandleType;
    public ushort m_Len_RoleLog;
    public List<strRoleLog> m_vecRoleLog;
    public ushort m_Len_DayLog;
    public List<strDayLog> m_vecDayLog;
    /// <summary>
    /// Allocates both lists so rows can be appended directly; the two length fields are not set
    /// here and stay 0 until assigned.
    /// </summary>
    public BattleReceviceAcetLog()
    {
        m_vecRoleLog = new List<strRoleLog>();
        m_vecDayLog = new List<strDayLog>();

    }
}
