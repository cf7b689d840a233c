/*
 * Bag messages: a request that only fixes its packet ID, a reply that lists bag slots, and an
 * update reply with a result, operation data and the changed slots.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle_Message;

public class BattleBagMsg: SocketBassClass
{
    public BattleBagMsg()
    {
        m_usPacketID = 41812;
    }
}


/// <summary>
/// 返回格子的类
/// </summary>
public class RecieveBagMsg : SocketBassClass
{
    public bool bEnd;
    public ushort map_length;
    public List<BagSlot> map;
    public RecieveBagMsg()
    {
        map = new List<BagSlot>();
    }
    /// <summary>
    /// Scans every slot and returns the largest m_SlotIndex, so indices 3, 7 and 5 give 7; map[0]
    /// throws ArgumentOutOfRangeException on an empty list, so call it only once a slot exists.
    /// </summary>
    public uint GetMaxIndex()
    {
        uint MaxIndex = map[0].m_SlotIndex;
        for (int i = 0; i < map.Count; i++)
        {
            if (MaxIndex < map[i].m_SlotIndex)
            {
                MaxIndex = map[i].m_SlotIndex;
            }
        }
        return MaxIndex;
    }
}
public class ItemTotalInfor
{
    public uint itemNum;
    public uint remainCount;
    public uint uniqueItemID;
    public uint dwItemID;
    public uint startTime;

    /// <summary>
    /// Zeroes every field, the same values the defaults would give.
    /// </summary>
    public ItemTotalInfor()
    {
        itemNum = 0;
        remainCount = 0;
        uniqueItemID = 0;
        dwItemID = 0;
        startTime = 0;
    }
}

/// <summary>
/// 刷新格子的类
/// </summary>
public class RecieveUpdateBagMsg : SocketBassClass
{
    public uint dwResult;
    public int operationType;
    public uint dwOperationValue;
    public uint dwOperationID;
    public ushort map_Length;
    public List<BagSlot> map;
    public ushort EmptyMap_Length;
    public RecieveUpdateBagMsg()
    {
        map = new List<BagSlot>();
    }
}
