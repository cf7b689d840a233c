/*
 * Runs the three-box lottery panel. On enable it redraws the progress text and sliders, gets the
 * socket from m_PM and sends a check request. Replies are read from the static queue m_QueGift,
 * one per frame in Update. A role-state reply fills m_curDrawState, the point values and the limit
 * types, then redraws the sliders. A result reply shows the matching m_EndObj with the reward
 * level, marks that box as drawn (2) and plays sound clip 2. The box components poll
 * m_curDrawState and call SendLottery.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartDrawReward : MonoBehaviour
{
    static public bool m_StartOpen = false;

    public PanelManage m_PM;
    public GameObject m_SystemMsg;
    public Transform m_Pos;

    public int m_curPanelID;
    BattleSocket m_Socket;
    //可抽奖状态 1 不可抽奖状态 0 已抽奖过 2
    public int[] m_curDrawState = new int[3];
    private uint[] m_curGamePoint = new uint[3]; //当前积分，点券，等级
    protected LotteryValueType[] m_LitmitTypes = new LotteryValueType[3];//表示那三次转盘对应的限制类型
    public SetRewardIndex[] m_EndObj;
    /// <summary>
    /// Box index 0 to 2 maps to gift code IDs 6 to 8 in both directions. For example,
    /// SendLottery(1) sends ID 7, and a result or state entry with ID 8 updates index 2. IDs
    /// outside 6 to 8 fall outside the three-entry arrays.
    /// </summary>
    int m_IDInterval = 6;//GiftCodeID抽奖时逻辑偏移量
    public Text[] m_TxtOBj;
    public Slider[] m_sliderObj;
    bool m_bFlag;
    public DR_AudioCtrl m_Audio;
    static public Queue<BattleReceviceGift> m_QueGift = new Queue<BattleReceviceGift>();
    // Use this for initialization
    void Awake()
    {
        m_StartOpen = false;
    }
    void OnEnable()
    {
        FlashSlider();
        m_bFlag = false;        
        m_Socket = m_PM.GetBattle();
        SendCheck();
    }

    void OnDisable()
    {
    }

    public void SendCheck()
    {
        BattleGiftCode BGC = new BattleGiftCode();
        BGC.m_btHandleType = (byte)GiftCodeType._Check_Lottery_Reward_;
        m_Socket.SendMessage(BGC, BattleSockeInfo.GIFE_CODE);
    }

    public void ClickSend()
    {
        m_bFlag = true;
    }
    // rewardID:0-2
    public void SendLottery(int rewardID)
    {
        BattleGiftCode BGC = new BattleGiftCode();
        BGC.m_btHandleType = (byte)GiftCodeType._Get_Lottery_Reward_;
        BGC.m_dwRewardID = (uint)(rewardID + m_IDInterval);
        BGC.m_wLimitType = (ushort)m_LitmitTypes[rewardID];
        m_Socket.SendMessage(BGC, BattleSockeInfo.GIFE_CODE);
    }
    void LateUpdate()
    {
    }

    public void FlashSlider()
    {
        // Dividing by a float keeps the fraction, and each value is capped at 1. For the first
        // box, 150 points gives 0.75 and 300 points gives 1.5, which is capped to 1. The three
        // boxes use thresholds of 200, 2000 and 20000.
        float point1 = m_curGamePoint[0]/200f;
        if(point1>1f)
        {
            point1 = 1f;
        }
        float point2 = m_curGamePoint[1]/2000f;
        if (point2 > 1f)
        {
            point2 = 1f;
        }
        float point3 = m_curGamePoint[2]/20000f;
        if (point3 > 1f)
        {
            point3 = 1f;
        }
        m_TxtOBj[0].text = m_curGamePoint[0] + " / 200 " + GetLitmitTypeByIndex(m_LitmitTypes[0]);
        m_TxtOBj[1].text = m_curGamePoint[1] + " / 2000 " + GetLitmitTypeByIndex(m_LitmitTypes[1]);
        m_TxtOBj[2].text = m_curGamePoint[2] + " / 20000 " + GetLitmitTypeByIndex(m_LitmitTypes[2]);
        m_sliderObj[0].value = point1;
        m_sliderObj[1].value = point2;
        m_sliderObj[2].value = point3;
    }

    /// <summary>
    /// Returns a label for the two recognised limit types and an empty string for any other type.
    /// </summary>
    public string GetLitmitTypeByIndex(LotteryValueType type)
    {
        string str = string.Empty;
        if(type == LotteryValueType._Lottery_Value_Type_Consum_RMB_Point_)
        {
            str = "消耗点券";
        }
        else if(type == LotteryValueType._Lottery_Value_Type_Game_Point_)
        {
            str = "积分";
        }

        return str;
    }

    // Update is called once per frame
    void Update()
    {
        // Only one queued reply is handled per frame, and later replies wait for the next frames.
        if (m_QueGift.Count != 0)
        {
            BattleReceviceGift BRG = m_QueGift.Dequeue();
            Debug.Log(BRG.m_btValue);
            switch (BRG.m_btValue)
            {
                case (byte)GifeCodeReceType.Lottery_Can_Lottery_:
                    Debug.Log("CanLottery");
                    break;
                case (byte)GifeCodeReceType.Lottery_No_Lottery_:
                    Debug.Log("NoLottery");
                    break;
                case (byte)GifeCodeReceType.Lottery_Lottery_Reward_Result:
                    m_EndObj[BRG.m_dwGiftCodeID - m_IDInterval].gameObject.SetActive(true);
                    m_EndObj[BRG.m_dwGiftCodeID - m_IDInterval].SetIm(BRG.m_btLotteryLev);
                    m_curDrawState[BRG.m_dwGiftCodeID - m_IDInterval] = 2;
                    m_Audio.PlayAC(2);
                    break;
                case (byte)GifeCodeReceType.Lottery_Aready_Lottery_:
                    Debug.Log("AlreadyLottery");
                    break;
                case (byte)GifeCodeReceType.Lottery_Error_:
                    Debug.Log("ErrorLottery");
                    break;
                case (byte)GifeCodeReceType.Role_Lottery_State_:
                    SetDrawState(BRG);
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Each entry's status code becomes 1, 0 or 2, and an unrecognised code leaves it at 0. The
    /// state is stored at the index derived from the entry's gift code ID, but points and limit
    /// types are stored by list position i. The list must therefore hold at most three entries, in
    /// box order.
    /// </summary>
    public void SetDrawState(BattleReceviceGift BRG)
    {
        for (int i = 0; i < BRG.m_ListGiftCodeState.Count; i++)
        {
            int tempState = 0;
            if (BRG.m_ListGiftCodeState[i].dwGiftCodeState == (uint)GifeCodeReceType.Lottery_Can_Lottery_)
            {
                tempState = 1;
            }
            else if (BRG.m_ListGiftCodeState[i].dwGiftCodeState == (uint)GifeCodeReceType.Lottery_No_Lottery_)
            {
                tempState = 0;
            }
            else if (BRG.m_ListGiftCodeState[i].dwGiftCodeState == (uint)GifeCodeReceType.Lottery_Aready_Lottery_)
            {
                tempState = 2;
            }
            m_curDrawState[BRG.m_ListGiftCodeState[i].dwGiftCodeID - m_IDInterval] = tempState;
            m_curGamePoint[i] = BRG.m_ListGiftCodeState[i].dwLimitValue;
            m_LitmitTypes[i] = (LotteryValueType)BRG.m_ListGiftCodeState[i].dwLimitType;
        }
        FlashSlider();
    }
}
