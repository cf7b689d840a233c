using UnityEngine;
using UnityEngine.SceneManagement;
using System.Threading;

/// <summary>
/// Watches the battle connection. After a 1.5 s start delay, a missing battle, missing socket or
/// closed socket loads the ReLoad scene 1.5 s later.
/// </summary>
public class BatReLogin : MonoBehaviour {

    public bool isPause;
    public bool isFocus;

    public PanelManage m_SSL;

    public int m_Count;
    //Thread线程
    public Thread m_thread;
    public static bool m_rest = false;
    public static bool isBackground = false;

    public float m_StartTime = 0;
    public GameObject m_ReloadPanel;

    public GameObject m_LoadPanel;

    protected SocketManage m_SM;
    private static bool bFocus = false;
    // Use this for initialization
    void Start()
    {
        if (m_SM == null)
        {
            m_SM = GameObject.FindGameObjectWithTag("SocketManage").GetComponent<SocketManage>();
        }
    }

    void OnEnable()
    {
        isPause = false;
        isFocus = false;
        // The static flags are shared, so they are reset on every enable.
        m_rest = false;
        isBackground = false;
        m_Count = 420;
        m_StartTime = 0;
        if (m_SM == null)
        {
            m_SM = GameObject.FindGameObjectWithTag("SocketManage").GetComponent<SocketManage>();
        }
    }

    void OnApplicationPause(bool pause)
    {
        // While bFocus is set, pause and focus events are ignored.
        if (bFocus == true)
        {
            return;
        }
        Debug.Log("OnApplicationPause" + pause);

        if (pause)
        {
            PauseTime();
        }
        else
        {
            ResumeList();
        }
    }
    void OnApplicationFocus(bool focus)
    {
        if (bFocus == true)
        {
            return;
        }
        //官方说Focus事件发生在Pause和Resume之后
        Debug.Log("OnApplicationFocus" + focus);
    }

    void OnDestroy()
    {
        isBackground = false;
        if (m_SSL.GetBattle() != null)
        {
            m_SSL.GetBattle().Closed();
        }
    }

    //数值挂掉的处理方案
    //1.IOS到后台重新连接：一进入后台就清空队列,一出后台就重置队列
    //2.Android到后台重新连接
    public void PauseTime()
    {
        // Marks background first so Update stops its connection checks before the socket manager
        // reacts.
        isBackground = true;
        m_SM.InBg();
    }

    public void ResumeList()
    {
        isBackground = false;
        m_SM.OutBg();
        // Turns the timer updates back on after returning from the background.
        TimeTick.m_bUpdate = true;
        TickTextByTank.m_bUpdate = true;
        KR_Timetick.m_bUpdate = true;
        KRManage.m_bUpdate = true;
    }
    // Update is called once per frame
    void Update()
    {

        // m_StartTime stops growing past 1.5 s, so the delay applies once per enable.
        if (m_StartTime > 1.50f)
        {
            // Checks are skipped in the background, so a connection that drops there does not
            // trigger a reload.
            if (isBackground == false)
            {
                if (m_SSL.GetBattle() == null)   //当战斗场景为空了还能进入update函数
                {
                    BattleHandle.PrintLog("ReturnLog.log", "Battle == null");
                    // This repeats every frame while the check fails; m_rest lets only the first
                    // one queue a delayed call.
                    ReloadScene();
                }
                else if ((m_SSL.GetBattle().clientSocket== null))
                {
                    BattleHandle.PrintLog("ReturnLog.log", "Battle.clientSocket == null");
                    ReloadScene();
                }
                else if ((m_SSL.GetBattle().clientSocket.Connected == false))
                {
                    BattleHandle.PrintLog("ReturnLog.log", "Battle.clientSocket.Connected == false");
                    ReloadScene();
                }
            }

        }
        else
        {
            m_StartTime += Time.deltaTime;
        }

    }

    public void ReloadScene()
    {

        if (m_rest) return;
        m_rest = true;
        Invoke("WaitCloseBattle", 1.5f);

    }

    public void WaitCloseBattle()
    {
        // No reload while LoginError.bGoLogin is set.
        if (LoginError.bGoLogin == false)
        {
            SceneManager.LoadScene("ReLoad");
        }
    }
}
