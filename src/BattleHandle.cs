using UnityEngine;
using System;
//处理正确的网络信息返回

public class BattleHandle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Handles at most one queued reply per frame: peek the type, dequeue it, dispatch an
		// event. The reply data comes from the shared m_BRL, m_BRCI, m_BREL and m_BRA fields, so
		// each type keeps only its latest reply. A type missing from these branches is never
		// dequeued and holds up the queue, so new types must be handled here.
		if (BattleSocketMsg.Ins.m_Info.Count > 0)
		{
            BattleSockeInfo tempInfo = BattleSocketMsg.Ins.m_Info.Peek();
			if(tempInfo == BattleSockeInfo.LOGIN_ROLE)
			{
                // Result 0 means success and 2 means the user is already online. Any other value
                // is sent as the failure event code.
                if (BattleSocketMsg.Ins.m_BRL.m_btHandleResult == 0)
				{
                    BattleSocketMsg.Ins.m_Info.Dequeue();
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_BATTLE_LOGIN_SUCCED));
                    PrintLog("LoginBattle.log", "LoginTrue-" + BattleSocket.GetSystemTime());
                }
				else if(2 == BattleSocketMsg.Ins.m_BRL.m_btHandleResult)   //用户已经在线
				{
                    BattleSocketMsg.Ins.m_Info.Dequeue();
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_BATTLE_ALREADY_LOGIN));
                    PrintLog("LoginBattle.log", "ALreadyLogin-" + BattleSocket.GetSystemTime());
                }
				else
				{
                    BattleSocketMsg.Ins.m_Info.Dequeue();
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_BATTLE_LOGIN_FAILED,BattleSocketMsg.Ins.m_BRL.m_btHandleResult));
				}
				
			}
			else if(tempInfo == BattleSockeInfo.CREATE_ACCOUNT)
			{
                if (BattleSocketMsg.Ins.m_BRCI.m_btHandleResult == 0)
				{
					BattleSocketMsg.Ins.m_Info.Dequeue();
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_BATTLE_CREATE_ROLEID_SUCCED));
				}
				else
				{
					BattleSocketMsg.Ins.m_Info.Dequeue();
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_BATTLE_CREATE_ROLEID_FAILED,BattleSocketMsg.Ins.m_BRCI.m_btHandleResult));
				}
			}
			else if(tempInfo == BattleSockeInfo.ENTER_LOBBY)
			{
				if(BattleSocketMsg.Ins.m_BREL.m_btHandleResult == 0)
				{
					BattleSocketMsg.Ins.m_Info.Dequeue();
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_BATTLE_ENTER_LOBBY_SUCCED));
				}
				else
				{
					BattleSocketMsg.Ins.m_Info.Dequeue();
					StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_BATTLE_ENTER_LOBBY_FAILED,BattleSocketMsg.Ins.m_BREL.m_btHandleResult));
				}
			}
			else if (tempInfo == BattleSockeInfo.ATTRCHANGE)
			{
                BattleSocketMsg.Ins.m_Info.Dequeue();
				// The event code carries how many attribute changes to apply.
				StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_BATTLE_ATTRIBUTE_CHANGE,BattleSocketMsg.Ins.m_BRA.m_listAttr.Count));
			}
			else if(tempInfo == BattleSockeInfo.PING)
			{
                BattleSocketMsg.Ins.m_Info.Dequeue();
				// Every PING entry is reported as a ping error.
				StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_PING_ERROR));
			}

        }
	}

	//游戏消息处理
	//登陆成功
	public static void LoginSucced(GameState gs)
	{
        // GetInflu must return a GameObject or the cast throws. The handlers act only when it has
        // a StartSceneLoad.
        GameObject obj = (GameObject)gs.GetInflu ();
		if(obj.GetComponent<StartSceneLoad>() != null)
		{
			obj.GetComponent<StartSceneLoad>().SetLoginSucced();
		}
    }

	public static void LoginFailed(GameState gs)
	{
		GameObject obj = (GameObject)gs.GetInflu ();
        Debug.Log("Failed" + gs.EventCode);
        
        if (obj.GetComponent<StartSceneLoad> () != null)
		{
			obj.GetComponent<StartSceneLoad>().SetLoginFailed(gs.EventCode);
		}
    }

	public static void CreateRoleIDSucced(GameState gs)
	{
		GameObject obj = (GameObject)gs.GetInflu ();
        
        if (obj.GetComponent<StartSceneLoad>() != null)
		{
			obj.GetComponent<StartSceneLoad>().SetCreateRoleIDSucced();
		}
    }

	public static void CreateRoleIDFailed(GameState gs)
	{
		GameObject obj = (GameObject)gs.GetInflu ();
        if (obj.GetComponent<StartSceneLoad> () != null)
		{
			obj.GetComponent<StartSceneLoad>().SetCreateRoleIDFailed(gs.EventCode);

        }
    }

	public static void EnterLobbySucced(GameState gs)
	{
		GameObject obj = (GameObject)gs.GetInflu ();
		if(obj.GetComponent<StartSceneLoad>() != null)
		{
			obj.GetComponent<StartSceneLoad>().SetEnterLobbySucced();
		}
    }

	public static void EnterLobbyFailed(GameState gs)
	{
		GameObject obj = (GameObject)gs.GetInflu ();
		if(obj.GetComponent<StartSceneLoad>() != null)
		{
			obj.GetComponent<StartSceneLoad>().SetEnterLobbyFailed(gs.EventCode);
		}
    }

    public static void AttributeChange(GameState gs)
	{
		// Applies min(EventCode, list count) changes and stops early if the list is shorter.
		for(int i=0;i<gs.EventCode;i++)
		{
			if(i < BattleSocketMsg.Ins.m_BRA.m_listAttr.Count)
			{
				PlayerAttrChange changeInfo = BattleSocketMsg.Ins.m_BRA.m_listAttr[i];
                if (changeInfo.attrType == 62)
                {
                    // Computed before SetDataByAttribute overwrites m_dwGamePoint. Example: old
                    // 100, new 150 gives m_Data = 50.
                    UIHandle.m_Data = (uint)((int)changeInfo.newValue - PeopleData.GetInstance().m_Attribute.m_dwGamePoint);
                }
                PeopleData.GetInstance().SetDataByAttribute(changeInfo.attrType, changeInfo.newValue);
			}
			else
			{
				break;
			}
		}
        // Cleared after applying, so the next attribute reply starts from an empty list.
        BattleSocketMsg.Ins.m_BRA.m_listAttr.Clear ();
	}

	//记录日志
	public static void PrintLog(String names, String content)
	{
    }
}
