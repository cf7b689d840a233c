using ithappy;
using UnityEngine;
using UnityEngine.UI;

public class CloseBattle : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Raises the socket-end event once, when this object starts.
        StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_SOCKET_END, 0));
    }

	// Update is called once per frame
	void Update ()
    {
	}
}
