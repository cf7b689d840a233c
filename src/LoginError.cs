/*
 * Sends the player back to the Login scene after an already-logged-in or ping-error event, showing
 * the matching panel first and setting the static bGoLogin flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoginError : MonoBehaviour {

    public GameObject m_Pos;
    public GameObject m_PingError;
    static public bool bGoLogin = false;
    void Start () {
        bGoLogin = false;
    }

	void OnEnable () {
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_BATTLE_ALREADY_LOGIN, Already_Login, gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_PING_ERROR, CurrentPingError, gameObject);
    }
    void OnDisable()
    {
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_BATTLE_ALREADY_LOGIN, Already_Login, gameObject);
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_PING_ERROR, CurrentPingError, gameObject);
    }
    /// <summary>
    /// The event's influ value is cast to GameObject and must carry a LoginError component, or the
    /// handler throws.
    /// </summary>
    static public void Already_Login(GameState gs)
    {
        GameObject go = (GameObject)gs.GetInflu();
        go.GetComponent<LoginError>().BackLogin();
    }
    static public void CurrentPingError(GameState gs)
    {
        Debug.Log("PingError");
        GameObject go = (GameObject)gs.GetInflu();
        go.GetComponent<LoginError>().ErrorPingBackLogin();
    }
    public void BackLogin()
    {
        m_Pos.SetActive(true);
        bGoLogin = true;
        // Invoke finds WaitToLogin by name, so renaming that method silently stops the scene
        // change; ping errors wait 1.5 s instead of 1 s.
        Invoke("WaitToLogin",1f);
    }
    public void ErrorPingBackLogin()
    {
        SystemError.m_curErrorState = true;
        m_PingError.SetActive(true);
        bGoLogin = true;
        Invoke("WaitToLogin", 1.5f);
    }
    public void WaitToLogin()
    {
        SceneManager.LoadScene("Login");
    }
}
