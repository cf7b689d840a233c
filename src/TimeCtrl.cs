/*
 * Sends one lottery check request on the first enable after Awake. Every frame it shows
 * m_ActiveObj exactly when StartDrawReward.m_StartOpen is true.
 */
using UnityEngine;

public class TimeCtrl : MonoBehaviour
{
    public PanelManage m_PM;
    public GameObject m_ActiveObj;
    BattleSocket m_Socket;
    bool m_isFirst=true;
    void Awake()
    {
        StartDrawReward.m_StartOpen = false;
        m_isFirst = true;
    }
    // Use this for initialization
    void Start()
    {
    }
    void OnEnable()
    {
        // m_isFirst turns false after the first send, so re-enabling the object sends nothing
        // more.
        if (m_isFirst)
        {
            m_Socket = m_PM.GetBattle();
            BattleGiftCode BGC = new BattleGiftCode();
            BGC.m_btHandleType = (byte)GiftCodeType._Check_Lottery_Reward_;
            m_Socket.SendMessage(BGC, BattleSockeInfo.GIFE_CODE);
            m_isFirst = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (StartDrawReward.m_StartOpen)
        {
            m_ActiveObj.SetActive(true);
        }
        else
        {
            m_ActiveObj.SetActive(false);
        }
    }
}
