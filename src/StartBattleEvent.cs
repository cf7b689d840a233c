/*
 * Wires seven BattleHandle callbacks for login, role creation, lobby entry and attribute-change
 * results to the event manager while this object is enabled, tagging each with this gameObject.
 */
using UnityEngine;

public class StartBattleEvent : MonoBehaviour {

    /// <summary>
    /// Runs on every enable, so an object that is switched off and on subscribes again each time;
    /// the removals in OnDisable balance that.
    /// </summary>
    void OnEnable()
    {
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_LOGIN_SUCCED, BattleHandle.LoginSucced, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_LOGIN_FAILED, BattleHandle.LoginFailed, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_CREATE_ROLEID_SUCCED, BattleHandle.CreateRoleIDSucced, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_CREATE_ROLEID_FAILED, BattleHandle.CreateRoleIDFailed, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_ENTER_LOBBY_SUCCED, BattleHandle.EnterLobbySucced, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_ENTER_LOBBY_FAILED, BattleHandle.EnterLobbyFailed, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_ATTRIBUTE_CHANGE, BattleHandle.AttributeChange, gameObject);
    }

    /// <summary>
    /// Mirrors OnEnable pair for pair with the same three arguments; any event added there needs a
    /// matching removal here.
    /// </summary>
    void OnDisable()
    {
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_LOGIN_SUCCED, BattleHandle.LoginSucced, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_LOGIN_FAILED, BattleHandle.LoginFailed, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_CREATE_ROLEID_SUCCED, BattleHandle.CreateRoleIDSucced, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_CREATE_ROLEID_FAILED, BattleHandle.CreateRoleIDFailed, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_ENTER_LOBBY_SUCCED, BattleHandle.EnterLobbySucced, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_ENTER_LOBBY_FAILED, BattleHandle.EnterLobbyFailed, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_ATTRIBUTE_CHANGE, BattleHandle.AttributeChange, gameObject);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
