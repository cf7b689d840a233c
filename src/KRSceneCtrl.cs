/*
 * Keeps the clearing scene in step with the active vehicle's CarControl state. ReGet reads the
 * index, busy flag and countdown from m_KRM and sets the car state. Update watches for the two
 * midway states and swaps the base and ruins sets, the camera and the text overlay. Reward and
 * no-coin replies from KRManage also arrive here.
 */
using UnityEngine;

public class KRSceneCtrl : MonoBehaviour
{
    public CarControl[] m_CCtrl;
    public GameObject m_Base;
    public GameObject m_Ruins;
    public Transform m_KR_Camera;
    public KRManage m_KRM;
    public GameObject m_NoCoin_Obj;
    public GameObject m_NoAcet_obj;
    public GameObject m_UpText;

    public KRAudioCtrl m_KR_Ctrl;

    /// <summary>
    /// Update indexes m_CCtrl with this every frame, so it must stay within the array's bounds;
    /// ReGet and SetIndex overwrite it.
    /// </summary>
    public int m_curIndex;

    public float m_MaxTime;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(m_CCtrl[m_curIndex].m_curState== CarState.MID_MASK_BASE)
        {
            m_CCtrl[m_curIndex].m_curState= CarState.RUN_IN_ROAD;
            m_Base.SetActive(false);
            // At the base midpoint the car is handed to the road and the camera moves to the road
            // view. At the ruins midpoint the car is placed at local x -17 and sent back to the
            // base.
            m_KR_Camera.localPosition = new Vector3(0, -2, -30);
            m_Ruins.SetActive(true);
            m_UpText.SetActive(true);
        }
        else if(m_CCtrl[m_curIndex].m_curState== CarState.MID_MASK_RUINS)
        {
            m_CCtrl[m_curIndex].transform.localPosition = new Vector3(-17, m_CCtrl[m_curIndex].transform.localPosition.y, m_CCtrl[m_curIndex].transform.localPosition.z);
            m_CCtrl[m_curIndex].m_curState = CarState.BACK_LIBRARY;
            m_Base.SetActive(true);
            m_Ruins.SetActive(false);
            m_UpText.SetActive(false);
        }
    }
    public void ResetCar()
    {
        m_CCtrl[m_curIndex].ResetCurUpdate();
    }
    public void ReGet(bool toClear = false)
    {
        // toClear takes precedence over the busy flag; it only sets OUT_LIBRAYR and leaves the
        // base and ruins objects as they are.
        m_curIndex = m_KRM.m_curCarIndex;

        if (toClear)
            m_CCtrl[m_KRM.m_curCarIndex].m_curState = CarState.OUT_LIBRAYR;
        else if (m_KRM.m_curCarState)
        {
            // A finished run, marked by the sentinel countdown, keeps the car visible. A car on
            // the road turns to RUN_OUT_ROAD, a parked or waiting car waits for a tap, and any
            // other car heads back to the base.
            if (m_KRM.m_curMoppingUpCountDownTime == uint.MaxValue)
            {
                m_CCtrl[m_KRM.m_curCarIndex].gameObject.SetActive(true);
                if (m_CCtrl[m_KRM.m_curCarIndex].m_curState == CarState.RUN_ROAD)
                {
                    m_CCtrl[m_KRM.m_curCarIndex].m_curState = CarState.RUN_OUT_ROAD;
                    m_Base.SetActive(false);
                    m_Ruins.SetActive(true);
                    m_UpText.SetActive(true);
                }
                else if (m_CCtrl[m_KRM.m_curCarIndex].m_curState == CarState.STATIC_IN_LIBRARY
                    || m_CCtrl[m_KRM.m_curCarIndex].m_curState == CarState.WAIT_TAP)
                {
                    m_CCtrl[m_KRM.m_curCarIndex].m_curState = CarState.WAIT_TAP;
                    m_Base.SetActive(true);
                    m_Ruins.SetActive(false);
                    m_UpText.SetActive(false);
                }
                else
                {
                    m_CCtrl[m_KRM.m_curCarIndex].m_curState = CarState.BACK_LIBRARY;
                    m_Base.SetActive(true);
                    m_Ruins.SetActive(false);
                    m_UpText.SetActive(false);
                }
            }
            else
            {
                // A running countdown puts the car on the road at local x 0 and shows the ruins
                // view.
                m_CCtrl[m_KRM.m_curCarIndex].gameObject.SetActive(true);
                m_CCtrl[m_curIndex].m_curState = CarState.RUN_ROAD;
                m_CCtrl[m_curIndex].transform.localPosition = new Vector3(0, m_CCtrl[m_curIndex].transform.localPosition.y, m_CCtrl[m_curIndex].transform.localPosition.z);
                m_Base.SetActive(false);
                m_KR_Camera.localPosition = new Vector3(0, -2, -30);
                m_Ruins.SetActive(true);
                m_UpText.SetActive(true);
            }
        }
        else
        {
            // With m_curCarState false the car is parked and the base view shown, but a car hidden
            // by GetRewardSuccess is not reactivated here.
            m_CCtrl[m_KRM.m_curCarIndex].m_curState = CarState.STATIC_IN_LIBRARY;
            m_Base.SetActive(true);
            m_Ruins.SetActive(false);
            m_UpText.SetActive(false);
        }
    }
    public void OpenMsg_NoCoin(int updateType)
    {
        // Codes other than these two shortage responses show nothing.
        if (updateType == (int)GarageResponse.Garage_Response_Error_Poor_RMB)
            m_NoCoin_Obj.SetActive(true);
        else if (updateType == (int)GarageResponse.Garage_Response_Error_Poor_ACET)
            m_NoAcet_obj.SetActive(true);
    }

    public void MsgDownToOpenAnimator(RewardType RT)
    {
        m_KR_Ctrl.StopBg();
        // The background track stops, then vehicle rewards play clip 2 and all other rewards play
        // clip 0.
        if(RT== RewardType.VEHICLE)
            m_KR_Ctrl.PlayClip(2);
        else
            m_KR_Ctrl.PlayClip(0);
        m_CCtrl[m_KRM.m_curCarIndex].WaitMsgOutGetreward();
    }
    public void GetRewardSuccess()
    {
        m_CCtrl[m_KRM.m_curCarIndex].gameObject.SetActive(false);
    }
    public void SetIndex(int index)
    {
        m_curIndex = index;
    }
    public void SetOutBase()
    {
        // Has no effect unless the car is parked.
        if (m_CCtrl[m_curIndex].m_curState == CarState.STATIC_IN_LIBRARY)
            m_CCtrl[m_curIndex].m_curState = CarState.OUT_LIBRAYR;
    }
}
