using UnityEngine;
using Battle_Message;

/********************************************************************
生成日期:	4，10，2017  
类    名: 	BattleACETLog 
描    述:	请求数据	
*********************************************************************/

public class BattleACETLog : SocketBassClass
{
    /// <summary>
    /// The reply type BattleReceviceAcetLog carries the same m_btHandleType field.
    /// </summary>
    public byte m_btHandleType;//请求起终始日期和ACET影响
}
