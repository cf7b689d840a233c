/*
 * Manages the full-screen panels in m_Panels, indexed by MainPanelName, and tracks the previous,
 * current and requested panel. Callers request a switch through GoPanelByInt or GoPanelByName, and
 * Update carries it out while m_PMS is STATIC. Switches to TANK_GAME or KING_RETURN happen at
 * once; other panels slide in from x = 1080. The back methods slide the current panel off to the
 * right. During any of these tweens m_PMS stays WAIT_ANIM, so Update and the back methods start
 * nothing new until the tween completes. The class also holds the battle socket, pings it every 30
 * seconds of connected time, and saves the current panel in the static m_staticPanel during a
 * reload.
 */
using System.Timers;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Lean.Touch;

/// <summary>
/// Tank所有主要 面板管理类。
/// </summary> 
public class PanelManage : MonoBehaviour
{
    public GameObject[]             m_Panels;
    /// <summary>
    /// Only one level of history is kept. NULL_PTR in any of these three fields means no panel.
    /// </summary>
    public MainPanelName            m_prePanel;
    public MainPanelName            m_curPanel;
    public MainPanelName            m_nextPanel;
    public GameObject               m_moveBar;
    /// <summary>
    /// Static, so it outlives any single instance. It holds the panel saved by DeClose, and
    /// NULL_PTR means nothing is saved.
    /// </summary>
    public static MainPanelName     m_staticPanel = MainPanelName.MAIN;
    protected BattleSocket          m_socket;
    protected bool                  isSelect;
    /// <summary>
    /// Horizontal finger movement summed since StartSelect. It is positive for a drag to the right.
    /// </summary>
    protected float                 moveValue;
    protected LeanFinger             m_finger;
    protected float                 m_curTime;
    protected MainPanelName         m_MidPanel;
    protected DontDestroyOnLoad     m_DontDesSocket;
    protected SocketManage          m_SM;
    public PMState                  m_PMS;
    /// <summary>
    /// Value copied into the m_dwTime field of each ping.
    /// </summary>
    public static uint              m_PingCode;

    void Awake()
    {
        // Looked up in Awake, so it is already set when other components' Start methods run.
        m_DontDesSocket = GameObject.FindGameObjectWithTag("Socket").GetComponent<DontDestroyOnLoad>();
    }
    // Use this for initialization
    void Start()
    {
        m_prePanel = MainPanelName.NULL_PTR;
        m_curPanel = MainPanelName.MAIN;
        m_nextPanel = MainPanelName.NULL_PTR;
        isSelect = false;
        moveValue = 0;
        m_curTime = 0;
        m_PMS = PMState.STATIC;
        if (m_SM == null)
        {
            m_SM = GameObject.FindGameObjectWithTag("SocketManage").GetComponent<SocketManage>();
        }
    }

    public BattleSocket SetBattle()
    {
        // Replaces any previously held socket reference with a newly created one.
        m_socket = m_DontDesSocket.CreateSocket();

        BattleHandle.PrintLog("NewSocket.log", "NewSocket");
        return m_socket;
    }
    public BattleSocket GetBattle()
    {
        return m_socket;
    }
    public void CloseBattle()
    {
        m_DontDesSocket.EndBattleSocket();
        print("Close");
    }
    public void BackGoLogin()
    {
        m_DontDesSocket.EndBattleSocket();
        SceneManager.LoadScene("Login");
        
    }
    public void OpenMain()
    {
        if (BatReLogin.isBackground == false)
        {
            m_Panels[(int)MainPanelName.MAIN].SetActive(true);
        }
        else
        {
            // Turning the current panel off and on again reruns its OnDisable and OnEnable. After
            // that the background flag is cleared and several components' update flags are turned
            // back on.
            m_Panels[(int)m_curPanel].SetActive(false);
            m_Panels[(int)m_curPanel].SetActive(true);
            BatReLogin.isBackground = false;
            TimeTick.m_bUpdate = true;
            TickTextByTank.m_bUpdate = true;
            KR_Timetick.m_bUpdate = true;
            KRManage.m_bUpdate = true;
           
        }
    }

    void OnDestroy()
    {
        m_DontDesSocket.EndBattleSocket();
    }


    //循环处理
    public void FixedUpdate()
    {
        // In FixedUpdate, Time.deltaTime gives the fixed step, so m_curTime counts seconds. It
        // advances only while the socket is connected, and a ping goes out once it passes 30,
        // after which the count restarts.
        if (m_socket != null && m_socket.clientSocket != null)
        {
            if (m_socket.clientSocket.Connected)
            {
                m_curTime += Time.deltaTime;
                if (m_curTime > 30)
                {
                    m_SM.OutBg();
                    BattlePing Bpg = new BattlePing();
                    Bpg.m_dwTime = m_PingCode;
                    Bpg.m_RoleID = PeopleData.GetInstance().m_Attribute.m_dwRoleID;
                    m_socket.SendMessage(Bpg, BattleSockeInfo.PING);
                    m_curTime = 0;
                }
            }

        }

    }
    public uint GetCurTime()
    {
        // Seconds since 1970-01-01 UTC, with the fraction dropped by the cast to uint.
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
        return (uint)(DateTime.UtcNow - epoch).TotalSeconds;
    }
    void Update()
    {
        if(m_PMS ==PMState.STATIC)
        {
            // A request for the panel already showing is skipped here and cleared just below.
            if (m_nextPanel != MainPanelName.NULL_PTR && m_curPanel != m_nextPanel)
            {
                // These two panels appear at once at the origin, and the old panel is hidden in
                // the same frame.
                if (m_nextPanel == MainPanelName.TANK_GAME || m_nextPanel == MainPanelName.KING_RETURN)
                {
                    int nextIndex = (int)m_nextPanel;

                    m_Panels[nextIndex].SetActive(true);

                    m_Panels[nextIndex].transform.localPosition = new Vector3(0, 0, 0);
                    if (m_curPanel == MainPanelName.NULL_PTR)
                    {
                        print("Null Panel");
                    }
                    else
                    {
                        m_Panels[(int)m_curPanel].SetActive(false);
                    }
                    m_prePanel  = m_curPanel;
                    m_curPanel  = m_nextPanel;
                    m_nextPanel = MainPanelName.NULL_PTR;


                }
                else
                {  
                    // WAIT_ANIM is set before the tween so Update starts no other switch during
                    // the 0.3 s slide. The lines after the tween shift the history at once; for
                    // example, MAIN to SHOP leaves m_prePanel as MAIN, and the callback then hides
                    // MAIN.
                    m_PMS = PMState.WAIT_ANIM;
                    int nextIndex = (int)m_nextPanel;
                    m_Panels[nextIndex].SetActive(true);
                    m_Panels[nextIndex].transform.localPosition = new Vector3(1080, 0, 0);
                    m_Panels[nextIndex].transform.DOLocalMoveX(0, 0.3f).OnComplete(() =>
                    {
                        if (m_prePanel == MainPanelName.NULL_PTR)
                        {
                            print("Null Panel");
                        }
                        else
                        {
                            m_Panels[(int)m_prePanel].SetActive(false);
                        }
                        m_PMS = PMState.STATIC;
                    });
                    m_prePanel    = m_curPanel;
                    m_curPanel    = m_nextPanel;
                    m_nextPanel   = MainPanelName.NULL_PTR;
                }
            }

            if(m_curPanel == m_nextPanel)
            {
                m_nextPanel = MainPanelName.NULL_PTR;
            }
            // Each frame, the current panel is moved by the finger's horizontal screen delta, and
            // the same delta is added to moveValue.
            if (isSelect)
            {                             
                m_Panels[(int)m_curPanel].transform.Translate(m_finger.ScreenDelta.x, 0, 0);
                moveValue += m_finger.ScreenDelta.x;
            }
        }
     


    }

    /// <summary>
    /// Only the first request is kept until Update consumes it; later requests are ignored. The int
    /// is cast with no range check.
    /// </summary>
    public void GoPanelByInt(int next)
    {
        if (m_nextPanel == MainPanelName.NULL_PTR)
        {
            m_nextPanel = (MainPanelName)next;
        }
    }
    public void GoPanelByName(MainPanelName MPN)
    {
        if (m_nextPanel == MainPanelName.NULL_PTR)
        {
            m_nextPanel = MPN;
        }
    }
    /// <summary>
    /// The previous panel is shown underneath while the current panel slides to x = Screen.width.
    /// When the tween completes, the previous panel becomes current and the history is cleared.
    /// </summary>
    public void backPrePanel()
    {
        if(m_PMS ==PMState.STATIC)
        {
             m_PMS =PMState.WAIT_ANIM;
            m_Panels[(int)m_prePanel].SetActive(true);
            m_Panels[(int)m_curPanel].transform.DOLocalMoveX(Screen.width, 0.3f).OnComplete(() =>
            {
                m_Panels[(int)m_curPanel].SetActive(false);
                m_curPanel = m_prePanel;
                m_prePanel = MainPanelName.NULL_PTR;
                m_PMS = PMState.STATIC;
            });
        }
    }
    /// <summary>
    /// Same as backPrePanel but always returns to MAIN, in 0.2 s.
    /// </summary>
    public void BackMain()
    {
     
        if (m_PMS == PMState.STATIC)
        {
            m_Panels[(int)MainPanelName.MAIN].SetActive(true);                              
            m_PMS = PMState.WAIT_ANIM;
            m_Panels[(int)m_curPanel].transform.DOLocalMoveX(Screen.width, 0.2f).OnComplete(() => {
                m_PMS = PMState.STATIC;
                m_Panels[(int)m_curPanel].SetActive(false);
                m_curPanel = MainPanelName.MAIN;
                m_prePanel = MainPanelName.NULL_PTR;
            });
        }
    }
    /// <summary>
    /// Switches at once without checking m_PMS, and clears all history, including any pending
    /// request.
    /// </summary>
    public void GameToMain()
    {
        m_Panels[(int)MainPanelName.MAIN].SetActive(true);
        m_Panels[(int)m_curPanel].SetActive(false);
        m_curPanel  = MainPanelName.MAIN;
        m_prePanel  = MainPanelName.NULL_PTR;
        m_nextPanel = MainPanelName.NULL_PTR;
    }
    public void StartSelect(LeanFinger finger)
    {
        m_finger = finger;
        isSelect = true;
        moveValue = 0;
        // The previous panel is shown behind, so it is visible while the current panel is dragged
        // aside.
        m_Panels[(int)m_prePanel].SetActive(true);
    }
    /// <summary>
    /// Saves the current panel and marks RELOAD as current without showing the reload panel. The
    /// guard keeps a second call from overwriting the saved panel with RELOAD.
    /// </summary>
    public void DeClose()
    {
        if(m_curPanel != MainPanelName.RELOAD)
        {
            m_Panels[(int)m_curPanel].SetActive(false);
            m_staticPanel = m_curPanel;
            m_curPanel = MainPanelName.RELOAD;
        }
    }
    public void SetReload()
    {
        // The reload panel is shown only when DeClose has saved a panel.
        if(m_staticPanel != MainPanelName.NULL_PTR)
        {
            m_Panels[(int)MainPanelName.RELOAD].SetActive(true);
        }
    }
    /// <summary>
    /// Restores the panel DeClose saved and clears the saved value, so a second call does nothing.
    /// </summary>
    public void ReloadBack()
    {
        if(m_staticPanel != MainPanelName.NULL_PTR)
        {
            m_Panels[(int)MainPanelName.RELOAD].SetActive(false);
            m_Panels[(int)m_staticPanel].SetActive(true);
            m_curPanel = m_staticPanel;
            m_staticPanel = MainPanelName.NULL_PTR;
            BatReLogin.m_rest = false;
        }
        
    }
    /// <summary>
    /// Goes to MAIN whatever panel was saved.
    /// </summary>
    public void ReloadMain()
    {
        m_Panels[(int)MainPanelName.RELOAD].SetActive(false);
        m_Panels[(int)MainPanelName.MAIN].SetActive(true);
        m_curPanel = MainPanelName.MAIN;
        m_staticPanel = MainPanelName.NULL_PTR;
        BatReLogin.m_rest = false;
    }
    public void EndSelect()
    {
        if (m_PMS == PMState.STATIC)
        {
            isSelect = false;
            m_finger = null;
            // Example: with Screen.width 1080, moveValue 600 is more than 540, so the panel slides
            // out and the previous panel becomes current. With 400 the panel snaps back to 0 and
            // the previous panel is hidden. Any leftward drag is negative and always snaps back.
            if (moveValue > Screen.width / 2f)
            {
                m_PMS = PMState.WAIT_ANIM;
                m_Panels[(int)m_curPanel].transform.DOLocalMoveX(Screen.width, 0.1f).OnComplete(() =>
                {
                    m_PMS = PMState.STATIC;
                    m_Panels[(int)m_curPanel].SetActive(false);
                    m_curPanel = m_prePanel;
                    m_prePanel = MainPanelName.NULL_PTR;
                });
            }
            else
            {
                m_PMS = PMState.WAIT_ANIM;
                m_Panels[(int)m_curPanel].transform.DOLocalMoveX(0, 0.1f).OnComplete(() =>
                {
                    m_PMS = PMState.STATIC;
                    m_Panels[(int)m_prePanel].SetActive(false);
                });
            }
        }
    }
}
