using UnityEngine;

public class BattleState : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    private void OnEnable()
    {
        // Registering here pairs with removal in OnDisable, so only enabled objects receive battle
        // attribute changes.
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_ATTRIBUTE_CHANGE, BattleHandle.AttributeChange, this.gameObject);
    }

    private void OnDisable()
    {
        // Must pass the same event id, handler and object used when adding, or removal will not
        // match.
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_ATTRIBUTE_CHANGE, BattleHandle.AttributeChange, this.gameObject);
    }
    // Update is called once per frame
    void Update () {
	
	}
}
