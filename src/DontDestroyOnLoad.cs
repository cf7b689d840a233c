/*
 * Keeps one object alive across scene loads to own the battle socket, and closes and drops that
 * socket when the socket-end event fires.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    protected BattleSocket m_Socket;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        StateEventMgr.Ins.AddEventListener(EVENTID.EVENTID_SOCKET_END, EndBattleByEvent, gameObject);
    }

    void OnDestroy()
    {
        StateEventMgr.Ins.RemoveListener(EVENTID.EVENTID_SOCKET_END, EndBattleByEvent, gameObject);
    }

    public BattleSocket CreateSocket()
    {
        m_Socket = new BattleSocket();
        return m_Socket;
    }

    public BattleSocket GetBattleSocket()
    {
        return m_Socket;
    }

    public void EndBattleByEvent(GameState gs)
    {
        Debug.Log("EndSocketByEvent");
        EndBattleSocket();
    }
    /// <summary>
    /// Closes the socket only if one exists and then clears the reference, so a second call does
    /// nothing.
    /// </summary>
    public void EndBattleSocket()
    {
        print("End Socket");
        if (m_Socket != null)
        {
            m_Socket.Closed();
        }
        m_Socket = null;
    }
}
