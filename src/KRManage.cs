/*
 * Runs the client side of a timed clearing run for one vehicle. It sends load, start and reward
 * requests through the battle socket taken from m_PM. Its handlers store the vehicle index,
 * countdown and reward from each reply, update TankAllTime and notifications, and queue banner
 * strings into productslider.DanMuStrings. Each handler then asks m_KRSC to rebuild the scene. A
 * countdown of uint.MaxValue marks a finished run that is waiting for its reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class KRManage : MonoBehaviour
{
    public PanelManage m_PM;
    /// <summary>
    /// Assigned in OnEnable, and StartClear, GetReward and Update use it, so they rely on OnEnable
    /// having run first.
    /// </summary>
    BattleSocket m_Socket;
    public int m_curCarIndex;
    public uint m_curMoppingUpCountDownTime;
    /// <summary>
    /// True while a run is active or waiting to be collected; within this class only
    /// KR_GetReward_MoppingUp clears it.
    /// </summary>
    public bool m_curCarState;
    public KRSceneCtrl m_KRSC;

    public RewardType m_RT;
    public uint m_Value;
    public uint m_ValueEx;

    private string headStr;

    // Use this for initialization
    void Awake()
    {
        // Built in Awake, so OnEnable on the first activation already sees the prefix.
        headStr = " " + ParXmlLanguage.LangList[141] + ": ";
        m_bUpdate = false;
    }
    private void OnEnable()
    {
        m_Socket = m_PM.GetBattle();
        GameInfoSend GIS = new GameInfoSend();
        GIS.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Load_MoppingUp;
        GIS.m_mIndexGarage = 0;
        m_Socket.SendMessage(GIS, BattleSockeInfo.GAME_STATE);
        // Each activation requests the current run state and queues a banner.
        string str = headStr + ParXmlLanguage.LangList[90];
        productslider.DanMuStrings.Enqueue(str);
    }
    public void StartClear(int index)
    {
        GameInfoSend GIS = new GameInfoSend();
        GIS.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Start_MoppingUp;
        GIS.m_mIndexGarage = 0;
        // The byte cast keeps only the low 8 bits, so indexes above 255 wrap around.
        GIS.m_mVehicleIndex = (byte)index;

        m_Socket.SendMessage(GIS, BattleSockeInfo.GAME_STATE);
    }
    public void GetReward()
    {
        GameInfoSend GIS = new GameInfoSend();
        GIS.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Get_MoppingUp_Reward;
        GIS.m_mIndexGarage = 0;
        GIS.m_mVehicleIndex = (byte)m_curCarIndex;

        m_Socket.SendMessage(GIS, BattleSockeInfo.GAME_STATE);
    }
    public void KR_Data_Load(ReceviceGameInfo RGI)
    {
        m_curCarIndex = RGI.m_VehicleIndex;
        m_curMoppingUpCountDownTime = RGI.m_dwMoppingUpCountDownTime;
        // A zero countdown leaves m_curCarState as it was, and any positive value, the sentinel
        // included, marks the vehicle busy. For example, 300 sets the flag and a 300 timer, while
        // uint.MaxValue resets the timer to 0 and queues a banner naming the vehicle.
        if (m_curMoppingUpCountDownTime>0)
            m_curCarState = true;
        if (m_curMoppingUpCountDownTime == uint.MaxValue)
        {
            TankAllTime.Ins().ReSetKR_MaxTime (0);
            string str=headStr + ParXmlLanguage.LangList[107] + StateValueParse.GetKR_CarName(RGI.m_VehicleIndex) + ParXmlLanguage.LangList[369];
            productslider.DanMuStrings.Enqueue(str);
        }
        else
            TankAllTime.Ins().ReSetKR_MaxTime (m_curMoppingUpCountDownTime);
        m_KRSC.ReGet();
    }
    public void MoppingUpStartSuccess(ReceviceGameInfo RGI)
    {
        NotificationManager.Instance.UpdateTankTime(ParXmlLanguage.LangList[107] + StateValueParse.GetKR_CarName(RGI.m_VehicleIndex) + ParXmlLanguage.LangList[369] + "!", RGI.m_dwMoppingUpCountDownTime);
		m_curCarState = true;
        m_curCarIndex = RGI.m_VehicleIndex;
        m_curMoppingUpCountDownTime = RGI.m_dwMoppingUpCountDownTime;
        // The countdown passes through GetDateTime before SetKR_Max_Time stores it, and
        // ReGet(true) puts the car in state OUT_LIBRAYR.
        TankAllTime.Ins().SetKR_Max_Time(TankAllTime.Ins().GetDateTime(m_curMoppingUpCountDownTime));
        m_KRSC.ReGet(true);
    }
    public void KR_MoppingUp_TimeUp(ReceviceGameInfo RGI)
    {
        TankAllTime.Ins().ReSetKR_MaxTime(0);
        m_curCarIndex = RGI.m_VehicleIndex;
        // Storing the sentinel makes ReGet treat the vehicle as finished and place it in a return
        // state instead of on the road.
        m_curMoppingUpCountDownTime = uint.MaxValue;
        TankAllTime.Ins().ReSetKR_MaxTime(0);
        m_KRSC.ReGet();
    }
    public void KR_GetReward_MoppingUp(ReceviceGameInfo RGI)
    {
        m_curCarState = false;
        m_KRSC.MsgDownToOpenAnimator((RewardType)RGI.m_mRewardType);

        m_RT = (RewardType)RGI.m_mRewardType;
        m_Value = RGI.m_mRewardValue;
        m_ValueEx = RGI.m_mRewardValueEx;

        string str = headStr;
        // ACET rewards are built from two uints by GetStrBy2Uint, and game points show m_Value
        // alone. Other reward types update the state and the scene without queuing a banner.
        if (m_RT == RewardType.ACET)
        {
            str += ParXmlLanguage.LangList[91] + " + <color=#f2b100>" + PeopleData.GetInstance().GetStrBy2Uint(m_Value, m_ValueEx, true) + "</color>";

            productslider.DanMuStrings.Enqueue(str);
        }
        else if (m_RT == RewardType.GAME_POINT)
        {
            str += ParXmlLanguage.LangList[92] + " + <color=#f2b100>" + m_Value + "</color>";
            productslider.DanMuStrings.Enqueue(str);
        }
        else if (m_RT == RewardType.VEHICLE)
        {
            string label = string.Empty;
            // For vehicles m_ValueEx picks the label: 1 uses LangList[25], a value equal to the
            // asset's m_Amount uses LangList[26], and anything else leaves the label empty.
            if (m_ValueEx == 1)
            {
                label = ParXmlLanguage.LangList[25];
            }
            else if (m_ValueEx == StateValueParse.GetAssetData((int)m_Value).m_Amount)
            {
                label = ParXmlLanguage.LangList[26];
            }
            str += ParXmlLanguage.LangList[24] + "<color=#f2b100>" + label + " " + StateValueParse.GetAssetData((int)m_Value).m_Name + "</color>";
            productslider.DanMuStrings.Enqueue(str);
        }
        m_KRSC.ReGet();
    }
    public void SetTimeZero()
    {
        m_curMoppingUpCountDownTime = 0;
    }
    public void NoGameCoin(ReceviceGameInfo RGI)
    {
        Debug.Log("NoCoin"+ RGI.m_mIndexGarage);
        m_KRSC.OpenMsg_NoCoin(RGI.m_btUpdateType);
    }
    // Update is called once per frame
    void Update()
    {
        // m_bUpdate is static, so any code can set it to trigger one reload and car reset on the
        // next frame. It is cleared afterwards so each request fires only once.
        if(m_bUpdate)
        {
            GameInfoSend GIS = new GameInfoSend();
            GIS.m_btUpdateType = (byte)GarageType.Garage_Operation_Type_Load_MoppingUp;
            GIS.m_mIndexGarage = 0;
            m_Socket.SendMessage(GIS, BattleSockeInfo.GAME_STATE);
            m_KRSC.ResetCar();
            m_bUpdate = false;
        }
    }
    static public bool m_bUpdate = false;
}
