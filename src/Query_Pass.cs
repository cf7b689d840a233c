/*
 * Asks the server whether the account has a trade password and routes the player on the answer.
 * SendMsg sends the query on the wallet channel, Update peeks the shared result queue each frame,
 * and RecMsg acts only on a query-success result, reading bHasTradePwd from
 * BattleSocketMsg.Ins.m_BRTM.
 */
using UnityEngine;

public class Query_Pass : MonoBehaviour
{
	PanelManage m_Pan;
	public GameObject HasPass;
	protected BattleTransMsg m_BRTM;
	protected BattleSocket m_BattleSocket;
	// Use this for initialization
	void Start()
	{
		m_Pan = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
	}
	public void SendMsg()
	{
		m_BRTM = new BattleTransMsg();
		m_BRTM.m_btHandleType = (byte)WalletMSGInfo._Transaction_Type_QueryHasPassword_;
		m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
		m_BattleSocket.SendMessage(m_BRTM, BattleSockeInfo.WALLET);
		ButtonClick.m_Click = false;
	}
	/// <summary>
	/// If a password is set it opens the change-password panel; if not, it activates HasPass. In
	/// both cases the result is dequeued, and other results are left in the queue.
	/// </summary>
	public void RecMsg(RecieveWalletInfo RWI)
	{
		if (RWI == RecieveWalletInfo._Transaction_Result_Query_Pwd_Success_)
		{
			if (BattleSocketMsg.Ins.m_BRTM.bHasTradePwd)
			{
				BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
				m_Pan.GoPanelByInt((int)MainPanelName.CHANGE_TRANS_PASSWORD);
			}
			else
			{
				BattleSocketMsg.Ins.m_Msg_RWI.Dequeue();
				HasPass.SetActive(true);
			}
		}
	}
	void Update()
	{
		if (BattleSocketMsg.Ins.m_Msg_RWI.Count != 0)
		{
			RecMsg(BattleSocketMsg.Ins.m_Msg_RWI.Peek());
			ButtonClick.m_Click = true;
		}
	}

}
