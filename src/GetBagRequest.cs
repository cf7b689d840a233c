/*
 * Sends the bag-list request over the battle socket held by the PanelManage-tagged object, and
 * empties the player's shared bag list when destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TankClient;

public class GetBagRequest : MonoBehaviour
{
    protected BattleBagMsg m_BBM;
    protected BattleSocket m_BattleSocket;
    public void Start()
    {
    }
    /// <summary>
    /// 获取背包列表并打开背包界面
    /// </summary>
    public void SendMsg()
    {
        //玩家点击背包栏发送请求背包物品列表协议
        m_BBM = new BattleBagMsg();
        m_BattleSocket = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().GetBattle();
        m_BattleSocket.SendMessage(m_BBM, BattleSockeInfo.BAG);
    }

    void OnDestroy()
    {
        // Each entry is found in the list by its own Contains check, so the predicate matches all
        // of them and the list ends up empty.
        PeopleData.GetInstance().m_BagItem.m_curList.RemoveAll(BagSlot => PeopleData.GetInstance().m_BagItem.m_curList.Contains(BagSlot));
    }
}
