/*
 * Mirrors one garage's state from TankManage into its scene: animators, vehicle model, mechanic
 * object, completion button and a local countdown. ReGet runs on each enable and reads
 * TankManage's per-garage arrays at m_curIndex. From them it derives m_isBuild, m_curTime and
 * m_curState, and FixedUpdate then counts m_curTime down while building. GetRewardSuccess clears
 * the finished vehicle and plays the reward display, and OnDisable hides every vehicle model.
 */
using UnityEngine;

public class GarageManage : MonoBehaviour {
    public GarageState m_curState;
    public int m_curIndex;
    public Animator[] m_Anim;
    public GameObject m_other;
    public GoldPsMove m_PS;
    public GameObject m_curBt;
    public GameObject m_End2;
    public GameObject[] m_Tank;
    public GameObject m_Msg;
    public TimeTick m_JixieControl;

    /// <summary>
    /// 当前的时间计时
    /// </summary>
    public float m_curTime;

    /// <summary>
    /// 是否开始倒计时
    /// </summary>
    public bool m_isBuild;

    /// <summary>
    /// 所有字段收集管理器
    /// </summary>
    protected TankManage m_TM;

    /// <summary>
    /// 用来进行判断的时间
    /// </summary>
    protected uint m_GetTime;

    /// <summary>
    /// ReGet in OnEnable replaces this value, so it holds only before the first enable.
    /// </summary>
    private void Awake() {
        m_curState = GarageState.IDLE;
    }

    // Use this for initialization
    private void OnEnable() {
        m_isBuild = false;
        m_TM = GameObject.FindGameObjectWithTag("TankManage").GetComponent<TankManage>();
        ReGet();
    }

    public void OnDisable() {
        AllTankClose();
    }

    /// <summary>
    /// 加载数据和更新加载数据
    /// </summary>
    public void ReGet() {
        m_JixieControl.ReSetTime();

        // 机械师数据
        if (m_TM.m_curItemState[m_curIndex])
            if (!m_other.activeSelf)
                m_other.SetActive(true);

        // The vehicle time encodes the phase: 0 means nothing is building, uint.MaxValue means
        // finished, and any other value seeds the countdown in seconds.
        m_GetTime = m_TM.m_curVehicleTime[m_curIndex];

        if (m_TM.m_curGarageState[m_curIndex]) {
            // 机械师
            if (m_TM.m_curItemState[m_curIndex])
                foreach (var Anim in m_Anim)
                    Anim.SetBool("GoStart", true);
            else
                for (var i = 0; i < m_Anim.Length - 1; i++)
                    m_Anim[i].SetBool("GoStart", true);

            // The vehicle index taken from TankManage must lie within m_Tank.
            m_Tank[m_TM.m_curVehicleGarage[m_curIndex]].SetActive(true);

            //当前状态下时间处于等待状态，为完成状态
            if (m_GetTime == uint.MaxValue) {
                m_isBuild = false;
                m_curTime = 0;
                m_curBt.SetActive(true);
                m_curBt.GetComponent<PhotoTxt>().SetGame(m_curIndex, m_TM.m_curVehicleGarage[m_curIndex]);
                foreach (var Anim in m_Anim)
                    Anim.SetBool("GoStart", false);
            }
            else if (m_GetTime == 0) {
                Debug.Log("Error Time Or GarageState");
                // 错误情况，停止
                m_isBuild = false;
                m_curTime = 0;
            }
            else {
                m_isBuild = true;
                m_curTime = m_GetTime;
            }
        }
        else {
            // A free garage with a non-zero time is logged as an error and stopped, though
            // uint.MaxValue still shows the completion button first.
            if (m_GetTime != 0) {
                // buildComplete
                if (m_GetTime == uint.MaxValue) {
                    m_isBuild = false;
                    m_curBt.SetActive(true);
                    m_curBt.GetComponent<PhotoTxt>().SetGame(m_curIndex, m_TM.m_curVehicleGarage[m_curIndex]);
                }

                Debug.Log("Error Time Or GarageState ");
                // 错误情况，停止
                m_isBuild = false;
                m_curTime = 0;
            }
            else {
                m_isBuild = false;
                m_curTime = 0;
            }

            foreach (var Anim in m_Anim)
                if (Anim.enabled)
                    Anim.SetBool("GoStart", false);
        }

        // 进行机枪数据
        if (m_TM.m_OpenGarageState[m_curIndex]) {
            if (m_GetTime == 0)
                m_curState = GarageState.IDLE;
            else if (m_GetTime == uint.MaxValue)
                m_curState = GarageState.BUILD_COMPLETE;
            else
                m_curState = GarageState.BUILDING;
        }
        else {
            m_curState = GarageState.UNLOCKED;
        }
    }

    private void Update() { }

    private void FixedUpdate() {
        // The countdown can step below zero once before it is clamped: 0.01 left with a 0.02 step
        // gives −0.01, and the next step sets 0. Reaching 0 changes neither m_isBuild nor
        // m_curState.
        if (m_isBuild)
            if (m_curTime > 0)
                m_curTime -= Time.fixedDeltaTime;
            else
                m_curTime = 0;
    }

    public void AllTankClose() {
        for (var i = 0; i < m_Tank.Length; i++) m_Tank[i].SetActive(false);
    }

    /// <summary>
    /// 给停止任务添加
    /// </summary>
    public void OpenGameObj() {
        m_Msg.SetActive(true);
    }

    /// <summary>
    /// 发送领取
    /// </summary>
    public void GetRewardSuccess(uint vehicleIndex, int id = 0) {
        // An id of 0 plays the gold effect; any other id opens m_End2 and hands the id to its
        // EndImage as the asset to show.
        if (id == 0) {
            m_curBt.SetActive(false);
            m_Tank[vehicleIndex].SetActive(false);
            m_PS.Play();
        }
        else {
            m_curBt.SetActive(false);
            m_Tank[vehicleIndex].SetActive(false);
            m_End2.SetActive(true);
            m_End2.GetComponent<EndImage>().m_curIndex = id;
        }
    }
}
