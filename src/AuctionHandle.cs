/*
 * Each frame, takes at most one message from each of the two AuctionMessage queues and routes it
 * to AuctionManage. Goods messages go to ParseMessageType. List messages are dispatched by handle
 * type to a full page update, a single-item update, bidder detail storage, or, for type 0,
 * GetPage.
 */
using UnityEngine;
// 处理拍卖的消息队列
public class AuctionHandle : MonoBehaviour
{

    public AuctionManage m_AM;
    void Start()
    {
        // Requires AuctionManage on the same object; Update uses it without a check.
        m_AM = GetComponent<AuctionManage>();
    }

    void Update()
    {
        // 物品列表
        if (AuctionMessage.GetIns().m_queBRAG.Count > 0)
        {
            // Only one message per queue per frame, so a backlog drains over several frames.
            BattleReceviceAuctionGoods BRAG = AuctionMessage.GetIns().m_queBRAG.Dequeue();
            m_AM.ParseMessageType(BRAG);
        }
        // 卖的出价列表
        if (AuctionMessage.GetIns().m_queBRAL.Count > 0)
        {
            BattleReceviceAuctionList BRAL = AuctionMessage.GetIns().m_queBRAL.Dequeue();
            // 修改分页
            if (BRAL.m_btHandleType == (byte)AuctionListType._AuctionList_Type_GetList_)
            {
                m_AM.UpdateListAll(BRAL);
            }
            else if (BRAL.m_btHandleType == (byte)AuctionListType._AuctionList_Type_GetSingleGoods_)
            {
                m_AM.UpdateSingle(BRAL);
            }
            else if (BRAL.m_btHandleType == (byte)AuctionListType._AuctionList_Type_GetJoinerDetail_)
            {
                // 修改详细信息
                GoodsInfo GI = new GoodsInfo();
                GI.m_GoodsId = BRAL.m_AuctionGoodsID;
                GI.m_PlayerName_acet = BRAL.m_strName_Acet;
                GI.m_PlayerName_gold = BRAL.m_strName_Gold;
                GoodsTrend GT_acet = new GoodsTrend();
                for (int i = 0; i < BRAL.m_Len_vecAuctionPriceChanges; i++)
                {
                    GT_acet.m_ListTrendValue.Add(BRAL.m_vecAuctionPriceChanges[i]);
                }
                GT_acet.m_isRepair = true;
                GI.m_Trend_Acet = GT_acet;
                // gold
                GoodsTrend GT_gold = new GoodsTrend();
                for (int i = 0; i < BRAL.m_Len_vecAuctionPriceChanges_Gold; i++)
                {
                    GT_gold.m_ListTrendValue.Add(BRAL.m_vecAuctionPriceChanges_Gold[i]);
                }
                GT_gold.m_isRepair = true;
                GI.m_Trend_Gold = GT_gold;
                m_AM.m_AllGoodsList.AddGoodsInfo(GI);
            }
            else if (BRAL.m_btHandleType == 0)
            {
                m_AM.GetPage();
            }

        }

    }
}
