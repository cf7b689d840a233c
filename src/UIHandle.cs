/*
 * Turns the static m_Data value into an event. While enabled it listens for EVENTID_INTEGRAL_UI
 * with UIEvent.Integral_UI_Dis, and each Update dispatches any non-zero m_Data once with this
 * GameObject, then clears it.
 */
using UnityEngine;

public class UIHandle : MonoBehaviour
{
    public static uint m_Data = 0;
    void Start ()
    {

	}
    private void OnEnable()
    {
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_INTEGRAL_UI, UIEvent.Integral_UI_Dis, this.gameObject);
    }
    private void OnDisable()
    {
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_INTEGRAL_UI, UIEvent.Integral_UI_Dis, this.gameObject);
    }
    void Update ()
    {
        if(m_Data != 0)
        {
            StateEventMgr.Ins.DispatchEvent(new GameState(EVENTID.EVENTID_INTEGRAL_UI, (int)m_Data, this.gameObject));
            m_Data = 0;
        }
        
	}
}
