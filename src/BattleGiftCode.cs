using UnityEngine;
using System.Collections.Generic;
using Battle_Message;

public class BattleGiftCode: SocketBassClass
{
    // 1 gift_code 校验
    // 2 gift_code 更新
    public byte m_btHandleType;
    public ushort m_Len_strCode;
    public string m_strCode;

    public uint m_dwRewardID;
    public ushort m_wLimitType;

    public BattleGiftCode()
    {
        // 41809 is the packet ID for gift code requests.
        m_usPacketID = 41809;
    }
}
/// <summary>
/// One gift code's state, held in BattleReceviceGift.m_ListGiftCodeState.
/// </summary>
public class ClassGiftCodeLotteryData
{
    public uint dwGiftCodeID;
    public uint dwGiftCodeState;
    public uint dwCount;
    public uint dwLimitType;
    public uint dwLimitValue;
}
public class BattleReceviceGift: SocketBassClass
{
    // 0 校验奖励
    // 1 抽取奖励 -- 已领取
    // 2 抽取奖励 -- 今日已达到领取总额度上线
    // 3 抽取奖励 -- 今日已达到领取总次数上限
    // 4 抽取奖励  -- 奖项抽完
    public byte m_btValue;
    public byte m_btLotteryLev;      // 领取的 奖项  A B C D
    public byte m_btRewardType;      //奖励类型 1 GOLD 2 ACET
    public uint m_dwValue;           //转入到首次设备上的值
    public uint m_dwGiftCodeID;     //对应的ID

    public ushort m_Len_ListGiftCode;
    public List<ClassGiftCodeLotteryData> m_ListGiftCodeState;

    /// <summary>
    /// The list starts empty, so it is not null on a fresh reply.
    /// </summary>
    public BattleReceviceGift()
    {
        m_ListGiftCodeState = new List<ClassGiftCodeLotteryData>();
    }
}
