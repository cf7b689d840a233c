/*
 * Keeps one lazily created shared instance holding two queues, one of received auction goods
 * messages and one of received auction list messages, which QueueClear empties together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AuctionMessage
{
    public Queue<BattleReceviceAuctionGoods> m_queBRAG = new Queue<BattleReceviceAuctionGoods>();
    public Queue<BattleReceviceAuctionList> m_queBRAL = new Queue<BattleReceviceAuctionList>();

    /// <summary>
    /// Created on the first GetIns call and reused from then on.
    /// </summary>
    static AuctionMessage _ins = null;
    public static AuctionMessage GetIns()
    {
        if (_ins == null)
        {
            _ins = new AuctionMessage();
        }
        return _ins;
    }

    public void QueueClear()
    {
        m_queBRAG.Clear();
        m_queBRAL.Clear();
    }
}
