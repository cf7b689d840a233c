using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazily created on the first Ins access. It holds the parsed replies whose types are queued in
/// m_Info.
/// </summary>
public class BattleSocketMsg
{
    private static BattleSocketMsg instance = null;
    public bool isRecevice;

    public Queue<BattleSockeInfo> m_Info;
    public Queue<RecieveWalletInfo> m_Msg_RWI;
    public ID_Change.ChangeIDMsg m_Msg_IC;

    public BattleReceviceLogin m_BRL;

    public BattleReceviceCreateID m_BRCI;

    public BattleReceviceEnterLobby m_BREL;

    public BattleReceviceAttribute m_BRA;

    public BattleReceviceAcetLog m_BRAL;

    public BattleReceiveTransMsg m_BRTM;

    public BattleReceviceMail m_BRM;

    public BattleReceiveChangeIDMsg m_BRCIM;

    public RecieveBagMsg m_RBM;

    public BattleSocketMsg()
    {
        isRecevice = false;
        // Only m_Info, m_BRA and m_Msg_RWI are created here. The other reply fields stay null
        // until assigned.
        m_Info = new Queue<BattleSockeInfo>();
        m_BRA = new BattleReceviceAttribute();
        m_Msg_RWI = new Queue<RecieveWalletInfo>();
        m_Msg_IC = ID_Change.ChangeIDMsg.Null_Msg;
    }
    public static BattleSocketMsg Ins
	{
		get
		{
			if(instance == null)
				instance = new BattleSocketMsg();
			return instance;
		}
	}

    /// <summary>
    /// Empties the mail lists here and in PeopleData, skipping any that are null. The queues are
    /// left untouched.
    /// </summary>
    public void ClearMsg()
    {
        isRecevice = false;
        if (m_BRM!=null&& m_BRM.m_vecEmail!=null)
        {
            m_BRM.m_vecEmail.Clear();
        }
        if (PeopleData.GetInstance().m_BRM != null && PeopleData.GetInstance().m_BRM.m_vecEmail != null)
        {
            PeopleData.GetInstance().m_BRM.m_vecEmail.Clear();
        }
    }
}
