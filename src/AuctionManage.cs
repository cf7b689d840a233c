/*
 * Drives an auction-house screen. It sends list, page, search, bid, sale and money requests over
 * the battle socket taken from PanelManage, and turns the server's replies into AuctionGoodsUint
 * entries cached in AuctionGoodsList pages. Replies enter through UpdateListAll, UpdateSingle and
 * ParseMessageType. ParseMessageType dispatches on the result code to UpdatePageList,
 * UpdateFindList or the joiner update, then shows a floating text for that code. m_curNum and m_FT
 * are shared by the paging buttons, the request builders and the reply handlers. OnEnable must run
 * before any request, because it is the only place m_Socket is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Expects an AuctionCtrl on the same GameObject, since Start and OnEnable fall back to
/// GetComponent for it. Also expects objects tagged PanelManage and SocketManage in the scene.
/// </summary>
public class AuctionManage : MonoBehaviour
{
    //panel管理类
    public PanelManage m_PM;
    //当前选择物品
    public AuctionGoodsUint m_curSelectAGU;
    //拍卖界面控制类
    public AuctionCtrl m_AuCtrl;

    /// <summary>
    /// List view that draws the cached pages. ReloadView and ReloadFindView only forward to it.
    /// </summary>
    public AuctionList m_AL;
    //战斗通讯管理类
    private BattleSocket m_Socket;

    /// <summary>
    /// Static request flag. Any code can set it to true; the next Update of this component then
    /// runs OpenAuctionSell and clears it. This lets a sale panel be opened from outside without a
    /// reference to this instance.
    /// </summary>
    public static bool isOpenSell = false;

    /// <summary>
    /// Cache of main-list pages keyed by page index. m_curList is the page last received, and
    /// m_PageNum is the page count the server last reported. RightNum and BestRight use that count
    /// as the upper bound.
    /// </summary>
    public AuctionGoodsList m_AGList;
    /// <summary>
    /// 累计查找物品类
    /// </summary>
    public GoodsInfoList m_AllGoodsList;
    /// <summary>
    /// 选择物品id
    /// </summary>
    public int m_SelectGoodsId;
    /// <summary>
    /// 物品详情物体
    /// </summary>
    public GameObject m_Detail;
    /// <summary>
    /// 售卖中和竞购中的物品
    /// </summary>
    public MySellAndBuy m_MyBS;
    /// <summary>
    /// 全部竞拍者
    /// </summary>
    public AuctionJoinerList m_AllJoinerList;
    /// <summary>
    /// 拍卖物品出价详情，回收用
    /// </summary>
    public GameObject m_GoodsPriceDetail;
    /// <summary>
    /// 浮空文字拷贝材料
    /// </summary>
    public GameObject m_TextPrab;
    /// <summary>
    /// 浮空文字父节点
    /// </summary>
    public Transform m_Par;

    /// <summary>
    /// 当前页数
    /// </summary>
    public uint m_curNum;

    /// <summary>
    /// socket管理类
    /// </summary>
    private SocketManage m_SM;
    /// <summary>
    /// 拍卖行Window类
    /// </summary>
    public MyAuctionList m_MyAuction;

    /// <summary>
    /// 详情面板触发回调
    /// </summary>
    public UnityEvent Detail;
    /// <summary>
    /// 拍卖行管理面板触发回调
    /// </summary>
    public UnityEvent myEvent;

    /// <summary>
    /// 拍卖查找类型
    /// </summary>
    public FindType m_FT;
    /// <summary>
    /// 拍卖查找内容
    /// </summary>
    public string m_FindContent;

    /// <summary>
    /// 拍卖行查找小按钮
    /// </summary>
    public uint m_FindSelectId;

    /// <summary>
    /// 拍卖行查找列表
    /// </summary>
    public AuctionGoodsList m_FindList;

    /// <summary>
    /// Search controller whose input field and list switching SetInputField drives.
    /// </summary>
    public FindCtrl m_FC;
    /// <summary>
    /// 拍卖行物品展示事件委托
    /// </summary>
    public event System.Action<uint> AuctionMsg;

    // Use this for initialization
    void Start()
    {

        // Same lazy setup as OnEnable. Unity runs OnEnable before Start on first activation, so on
        // that path these checks find the fields already set. Each check leaves an existing
        // reference or list untouched.
        if (m_PM == null)
        {
            // An object tagged PanelManage must exist, because GetComponent is called directly on
            // the result of FindGameObjectWithTag.
            m_PM = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
        }
        if (m_SM == null)
        {
            m_SM = GameObject.FindGameObjectWithTag("SocketManage").GetComponent<SocketManage>();
        }
        if (m_AGList == null)
        {
            m_AGList = new AuctionGoodsList();
        }
        if (m_AuCtrl == null)
        {
            m_AuCtrl = GetComponent<AuctionCtrl>();
        }
        if (m_AllGoodsList == null)
        {
            m_AllGoodsList = new GoodsInfoList();
        }
        if (m_MyBS == null)
        {
            m_MyBS = new MySellAndBuy();
        }
        if (m_AllJoinerList == null)
        {
            m_AllJoinerList = new AuctionJoinerList();
        }
        if (m_FindList == null)
        {
            m_FindList = new AuctionGoodsList();
        }
    }
    /// <summary>
    /// Runs on every activation, including the first one, before Start.
    /// </summary>
    void OnEnable()
    {
        // The null checks keep references assigned in the Inspector and lists kept from an earlier
        // enable, so cached pages survive a disable/enable cycle. Only the search state and the
        // page index are reset below.
        if (m_PM == null)
        {
            m_PM = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>();
        }
        if (m_SM == null)
        {
            m_SM = GameObject.FindGameObjectWithTag("SocketManage").GetComponent<SocketManage>();
        }
        if (m_AGList == null)
        {
            m_AGList = new AuctionGoodsList();
        }
        if (m_AuCtrl == null)
        {
            m_AuCtrl = GetComponent<AuctionCtrl>();
        }
        if (m_AllGoodsList == null)
        {
            m_AllGoodsList = new GoodsInfoList();
        }
        if (m_MyBS == null)
        {
            m_MyBS = new MySellAndBuy();
        }
        if (m_AllJoinerList == null)
        {
            m_AllJoinerList = new AuctionJoinerList();
        }
        if (m_FindList == null)
        {
            m_FindList = new AuctionGoodsList();
        }
        // Each enable starts in main-list mode on page 0, so the paging buttons read m_AGList
        // until a search is set.
        m_FT = FindType.FindNull;
        m_FindContent = string.Empty;
        m_curNum = 0;
        // The battle socket is fetched on every enable. Every send method dereferences m_Socket,
        // so none of them can run before the first OnEnable.
        m_Socket = m_PM.GetBattle();
        // Requests the full list, which UpdateListAll stores as page 0, and the money data. The
        // first single-page request comes from Update, because OnDisable cleared m_isStart.
        GetAuctionList(0);
        GetLockAcet();
    }

    /// <summary>
    /// 满足条件前一页
    /// </summary>
    public void LeftNum()
    {
        // m_curNum is unsigned, so this guard keeps it from wrapping below zero. On page 0 nothing
        // is sent.
        if (m_curNum != 0)
        {
            m_curNum--;
            GetPage();
        }
    }

    /// <summary>
    /// 最左页
    /// </summary>
    public void BestLeft()
    {
        // Sends a request only when the view is not already on the first page.
        if (m_curNum != 0)
        {
            m_curNum = 0;
            GetPage();
        }
    }

    /// <summary>
    /// 最右页
    /// </summary>
    public void BestRight()
    {
        // Picks the page count for the active mode: the main cache when no search is set, the
        // search cache otherwise. Example: m_PageNum 5 with m_curNum 1 sets m_curNum to 4 and
        // sends one request. Already on 4, it sends nothing.
        if (m_FT == FindType.FindNull)
        {
            if (m_AGList.m_PageNum != 0)
            {
                if (m_curNum != m_AGList.m_PageNum - 1)
                {
                    m_curNum = m_AGList.m_PageNum - 1;
                    GetPage();
                }
            }
            else
            {
                // With no pages known, the index is only reset and no request goes out.
                m_curNum = 0;
            }
        }
        else
        {
            if (m_FindList.m_PageNum != 0)
            {
                if (m_curNum != m_FindList.m_PageNum - 1)
                {
                    m_curNum = m_FindList.m_PageNum - 1;
                    GetPage();
                }
            }
            else
            {
                m_curNum = 0;
            }
        }

    }

    /// <summary>
    /// 满足条件向后一页
    /// </summary>
    public void RightNum()
    {
        // Clamps instead of moving past the last page. Example with 3 pages: from index 1 it moves
        // to 2 and requests that page. From 2, or any larger leftover index, it is set to 2 and
        // nothing is sent.
        if (m_FT == FindType.FindNull)
        {
            if (m_AGList.m_PageNum == 0)
            {
                m_curNum = 0;
            }
            else if (m_curNum >= m_AGList.m_PageNum - 1)
            {
                m_curNum = m_AGList.m_PageNum - 1;
            }
            else
            {
                m_curNum++;
                GetPage();
            }
        }
        else
        {
            // Same bounds check, made against the page count of the search results.
            if (m_FindList.m_PageNum == 0)
            {
                m_curNum = 0;
            }
            else if (m_curNum >= m_FindList.m_PageNum - 1)
            {
                m_curNum = m_FindList.m_PageNum - 1;
            }
            else
            {
                m_curNum++;
                GetPage();
            }
        }

    }

    /// <summary>
    /// 面板关闭时要点
    /// </summary>
    void OnDisable()
    {
        // Clearing this makes Update request page 0 again the next time the panel is enabled.
        m_isStart = false;
    }
    /// <summary>
    /// 对象销毁时操作
    /// </summary>
    void OnDestroy()
    {
        // Empties the cached main-list pages when the component is destroyed.
        m_AGList.ClearAll();
    }

    /// <summary>
    /// 刷新当前列表界面
    /// </summary>
    public void ReloadView()
    {
        // Redraws from the current page of m_AGList through the list view.
        m_AL.ReloadView();
    }

    /// <summary>
    /// 刷新查找列表
    /// </summary>
    public void ReloadFindView()
    {
        m_AL.ReloadFindView();
    }

    /// <summary>
    /// 获取翻页信息
    /// </summary>
    public void GetPage()
    {
        // Money data is refreshed on every page turn, before the page request itself.
        GetLockAcet();
        // m_FT picks the mode. FindNull pages the main list at six entries per page; any other
        // value pages the search for m_FindSelectId at four per page.
        if (m_FT == FindType.FindNull)
        {
            GetPageList((int)m_curNum);
        }
        else
        {
            GetFindBageList((int)m_curNum, m_FindSelectId);
        }     
    }

    /// <summary>
    /// 按索引获取拍卖行
    /// </summary>
    /// <param name="index"></param>
    public void GetAuictionByIndex(int index)
    {
        // Serves a page already in the cache without a network round trip. Otherwise it asks the
        // server for the full list.
        if (m_AGList.FindALUByIndex(index))
        {
            ReloadView();
        }
        else
        {
            GetAuctionList(index);
        }
    }

    /// <summary>
    /// 获取自己上架的物品
    /// </summary>
    public void GetMySellAuction()
    {
        // The request carries only the handle type; no goods id or page range is set.
        BattleAuctionGoods bag = new BattleAuctionGoods();
        bag.m_btHandleType = (byte)AuctionMsgType._Auction_Type_GetMySellingGoods_;
        m_Socket.SendMessage(bag, BattleSockeInfo.Auction);
    }

    /// <summary>
    /// 获取自己竞拍的物品
    /// </summary>
    public void GetMyBuyAuction()
    {
        // Same shape as GetMySellAuction, with the buying handle type.
        BattleAuctionGoods bag = new BattleAuctionGoods();
        bag.m_btHandleType = (byte)AuctionMsgType._Auction_Type_GetMyBuyingingGoods_;
        m_Socket.SendMessage(bag, BattleSockeInfo.Auction);
    }

    /// <summary>
    /// 获取拍卖竞拍信息
    /// </summary>
    /// <param name="uid"></param>
    public void GetAuctionJoinerNum(uint uid)
    {
        // ParseMessageType handles the matching _Auction_Type_GetAuctionJoinerNum result. It
        // updates the item's cached price and m_AllJoinerList.
        BattleAuctionGoods bag = new BattleAuctionGoods();
        bag.m_btHandleType = (byte)AuctionMsgType._Auction_Type_GetAuctionJoinerNum;
        bag.m_dwAuctionGoodsID = uid;
        m_Socket.SendMessage(bag, BattleSockeInfo.Auction);
    }

    /// <summary>
    /// 查找列表
    /// </summary>
    /// <param name="index"></param>
    public void GetFindBageList(int index, uint id)
    {
        // The search cache is emptied before every search page request. Only the page that comes
        // back through UpdateFindList stays cached.
        m_FindList.ClearAll();
        BattleAuctionGoods bag = new BattleAuctionGoods();
        bag.m_btHandleType = (byte)AuctionMsgType._Auction_Type_GetSearchResult_;
        bag.m_dwAuctionGoodsID = id;
        // Search pages hold four entries in an inclusive range. For example, index 2 sends first 8
        // and last 11.
        bag.m_dwPageFirst = (uint)(index * 4);
        bag.m_dwPageLast = (uint)((index + 1) * 4 - 1);
        m_Socket.SendMessage(bag, BattleSockeInfo.Auction);
    }

    /// <summary>
    /// 分页查找信息
    /// </summary>
    /// <param name="index"></param>
    public void GetPageList(int index)
    {
        BattleAuctionGoods bag = new BattleAuctionGoods();
        bag.m_btHandleType = (byte)AuctionMsgType._Auction_Type_GetSinglePageList_;
        // Main-list pages hold six entries in an inclusive range. Index 2 sends 12 to 17, and
        // UpdatePageList recovers the index as 17 / 6 = 2.
        bag.m_dwPageFirst = (uint)(index * 6);
        bag.m_dwPageLast = (uint)((index + 1) * 6 - 1);
        m_Socket.SendMessage(bag, BattleSockeInfo.Auction);
    }

    /// <summary>
    /// 获取全部拍卖物品
    /// </summary>
    /// <param name="index"></param>
    public void GetAuctionList(int index)
    {
        // UpdateListAll stores the list built from the full-list reply as page index 0.
        BattleAuctionList bal = new BattleAuctionList();
        bal.m_btHandleType = (byte)AuctionListType._AuctionList_Type_GetList_;
        m_Socket.SendMessage(bal, BattleSockeInfo.AuctionList);
    }

    /// <summary>
    /// 获取单个物品信息
    /// </summary>
    /// <param name="GoodsID"></param>
    public void GetAuctionSingle(uint GoodsID)
    {
        BattleAuctionList bal = new BattleAuctionList();
        bal.m_btHandleType = (byte)AuctionListType._AuctionList_Type_GetSingleGoods_;
        // The listing uid goes in m_dwAuctionGoodsIDs, the id field of the list message.
        // UpdateSingle reads element 0 of a reply holding that item.
        bal.m_dwAuctionGoodsIDs = GoodsID;
        m_Socket.SendMessage(bal, BattleSockeInfo.AuctionList);
    }

    /// <summary>
    /// 获取单个物品出价信息
    /// </summary>
    /// <param name="GoodsID"></param>
    public void GetAuctionPrice(uint GoodsID)
    {
        BattleAuctionList bal = new BattleAuctionList();
        bal.m_btHandleType = (byte)AuctionListType._AuctionList_Type_GetJoinerDetail_;
        // OpenAuctionSell calls this with the goods id it derived, not with a listing uid.
        bal.m_dwAuctionGoodsIDs = GoodsID;
        m_Socket.SendMessage(bal, BattleSockeInfo.AuctionList);
    }

    /// <summary>
    /// 获取金钱数
    /// </summary>
    public void GetLockAcet()
    {
        // Refreshes the money and lock data. Many result codes in SetStrByResult call this again
        // after a trade so the shown balances follow it.
        BattleAuctionList bal = new BattleAuctionList();
        bal.m_btHandleType = (byte)AuctionListType._AuctionList_Aceret_And_MoneyType_;
        m_Socket.SendMessage(bal, BattleSockeInfo.AuctionList);
    }

    /// <summary>
    /// 发送竞价信息
    /// </summary>
    /// <param name="agu"></param>
    public void SendBuyMessage(AuctionGoodsUint agu)
    {
        BattleAuctionGoods bag = new BattleAuctionGoods();
        bag.m_btHandleType = (byte)AuctionMsgType._Auction_Type_BuyGoods_;
        bag.m_dwAuctionGoodsID = agu.m_uid;
        // The currency is sent as 0 for ACET and 1 for anything else.
        bag.m_uAcetOrGold = (ushort)(agu.m_CoinType == MoneyType.ACET ? 0 : 1);
        Debug.Log(bag.m_dwAuctionGoodsID + " Buy");
        // A General listing is bid at the curPrice set on agu. Preemption and Fixed listings are
        // bought at the buy-out price maxPrice, with no buy-now field filled.
        if (agu.m_AS == AuctionState.General)
        {
            bag.m_dwBuyingPrice = agu.curPrice;
            Debug.Log(bag.m_dwBuyingPrice + " Buy");
            bag.m_dwBuyingPricePoint = agu.curPricePoint;
            // For a General auction the buy-now field is filled from the cached listing's current
            // price, or from the selected listing when it is not on the main list's page (a search
            // result, one of my sales or bids).
            bag.m_dwBuyNow = (m_AGList.SetAguByUid(agu.m_uid) ?? m_curSelectAGU).curPrice;
        }
        else 
        {
            bag.m_dwBuyingPrice = agu.maxPrice;
            Debug.Log(bag.m_dwBuyingPrice + " Buy");
            bag.m_dwBuyingPricePoint = agu.maxPricePoint;
        }
        // The one message carries the id, currency, price and point parts together.
        m_Socket.SendMessage(bag, BattleSockeInfo.Auction);
    }

    /// <summary>
    /// 发送售卖信息
    /// </summary>
    /// <param name="agu"></param>
    public void SendSellMessage(AuctionGoodsUint agu)
    {
        BattleAuctionGoods bag = new BattleAuctionGoods();
        bag.m_btHandleType = (byte)AuctionMsgType._Auction_Type_SellGoods_;
        bag.m_dwAuctionGoodsID = agu.m_uid;
        bag.m_uAcetOrGold = (ushort)(agu.m_CoinType == MoneyType.ACET ? 0 : 1);
        // For a new listing, curPrice becomes the starting price and maxPrice the sell-out price,
        // each with its point part. remainTime becomes the deposit time and num the quantity.
        bag.m_dwSellingPrice = agu.curPrice;
        bag.m_dwSellingPricePoint = agu.curPricePoint;
        bag.m_dwSellOutPrice = agu.maxPrice;
        bag.m_dwSellOutPricePoint = agu.maxPricePoint;
        bag.m_dwDepositTime = agu.remainTime;
        bag.m_dwGoodsNum = (uint)agu.num;
        m_Socket.SendMessage(bag, BattleSockeInfo.Auction);
    }
    /// <summary>
    /// 更新ALl列表
    /// </summary>
    /// <param name="BRAL"></param>
    public void UpdateListAll(BattleReceviceAuctionList BRAL)
    {
        // The list from the full-list reply is stored as page 0 and becomes the current page.
        AuctionListUint a_l = new AuctionListUint();
        a_l.m_Index = 0;
        for (int i = 0; i < BRAL.m_Len_vecAuctionListAll; i++)
        {
            AuctionGoodsUint agu = new AuctionGoodsUint();
            agu.curPrice = BRAL.m_vecAuctionListAll[i].m_AuctionGoodsPrice;
            agu.curPricePoint = BRAL.m_vecAuctionListAll[i].m_AuctionGoodsPricePoint;
            agu.isRepair = false;
            agu.maxPrice = BRAL.m_vecAuctionListAll[i].m_AuctionBuyOutPrice;
            agu.maxPricePoint = BRAL.m_vecAuctionListAll[i].m_AuctionBuyOutPricePoint;
            // Same classification as in UpdatePageList.
            if ((agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0)) && agu.maxPrice == agu.curPrice)//判断是否有一口价，且拍卖价和一口价相同
            {
                agu.m_AS = AuctionState.Preemption;
                agu.isFixed = true;
            }
            else if (agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0))//有一口价且拍卖价格与一口价不同
            {
                agu.m_AS = AuctionState.Fixed;
                agu.isFixed = true;
            }
            else
            {
                agu.m_AS = AuctionState.General;
                agu.isFixed = false;
            }
            agu.m_uid = BRAL.m_vecAuctionListAll[i].m_UID;
            uint goodsId = BRAL.m_vecAuctionListAll[i].m_AuctionGoodsID;
            // Same id split and asset/goods lookup as UpdatePageList.
            if (goodsId.ToString().Length == 9)//判断改物品是不是装备
            {
                agu.m_index = goodsId % 10000;
                agu.m_id = goodsId / 10000;
            }
            else
            {
                agu.m_id = goodsId;
            }
            if (agu.m_id.ToString().Length == 5)//判断是不是资产
            {
                agu.m_AT = AuctionType.Assets;
                agu.name = StateValueParse.GetAssetData((int)agu.m_id).m_Name;
                agu.icon = StateValueParse.GetAssetData((int)agu.m_id).m_auctionIcon;
            }
            else
            {
                agu.m_AT = AuctionType.Goods;
                agu.name = StateValueParse.GetGoodsDataByID((int)agu.m_id).name;
                agu.icon = StateValueParse.GetGoodsDataByID((int)agu.m_id).auction_Icon;
            }
            agu.num = (int)BRAL.m_vecAuctionListAll[i].m_GoodsNum;
            agu.peopleName = BRAL.m_vecAuctionListAll[i].m_strRoleName;
            agu.remainTime = BRAL.m_vecAuctionListAll[i].m_RemaingTime;
            if (agu.m_AS != AuctionState.General)
            {
                agu.strFixed = "一口价";
            }
            else
            {
                agu.strFixed = string.Empty;
            }
            // Currency code 0 maps to ACET and any other value to GOLD. This mirrors the 0/1
            // encoding the send methods use.
            agu.m_CoinType = BRAL.m_vecAuctionListAll[i].m_uAcetOrGold == 0 ? MoneyType.ACET : MoneyType.GOLD;
            a_l.m_AguList.Add(agu);
        }
        // An empty reply leaves the cache and the current page as they were and skips the redraw.
        if (BRAL.m_Len_vecAuctionListAll != 0)
        {
            m_AGList.AddAuctionListUint(a_l);
            m_AGList.m_curList = a_l;
            ReloadView();
        }
    }

    /// <summary>
    /// 更新分页列表数据
    /// </summary>
    /// <param name="BAG"></param>
    public void UpdatePageList(BattleReceviceAuctionGoods BAG)
    {
        AuctionListUint a_l = new AuctionListUint();
        // The page index comes from the inclusive last position: 17 / 6 = 2. m_PageNum is updated
        // even when the page is empty, so the paging bounds follow the server's count.
        a_l.m_Index = BAG.m_PageLast / 6;
        m_AGList.m_PageNum = BAG.m_AllPage;
        for (int i = 0; i < BAG.m_Len_vecAuctionPageList; i++)
        {
            AuctionGoodsUint agu = new AuctionGoodsUint();
            agu.curPrice = BAG.m_vecAuctionPageList[i].m_AuctionGoodsPrice;
            agu.curPricePoint = BAG.m_vecAuctionPageList[i].m_AuctionGoodsPricePoint;
            agu.isRepair = false;
            agu.maxPrice = BAG.m_vecAuctionPageList[i].m_AuctionBuyOutPrice;
            agu.maxPricePoint = BAG.m_vecAuctionPageList[i].m_AuctionButOuyPricePoint;
            // A buy-out exists when maxPrice is positive, or when it is zero with a positive point
            // part. Preemption means that buy-out's integer part equals curPrice; the point parts
            // are not compared. Examples: cur 50, max 50 gives Preemption; cur 30, max 50 gives
            // Fixed; max 0 with point 0 gives General. Preemption and Fixed both set isFixed.
            if ((agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0)) && agu.maxPrice == agu.curPrice)//判断是否有一口价，且拍卖价和一口价相同
            {
                agu.m_AS = AuctionState.Preemption;
                agu.isFixed = true;
            }
            else if (agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0))//有一口价且拍卖价格与一口价不同
            {
                agu.m_AS = AuctionState.Fixed;
                agu.isFixed = true;
            }
            else
            {
                agu.m_AS = AuctionState.General;
                agu.isFixed = false;
            }
            agu.m_uid = BAG.m_vecAuctionPageList[i].m_Uid;
            uint goodsId = BAG.m_vecAuctionPageList[i].m_AuctionGoodsId;
            // A nine-digit goods id is split: 123456789 gives m_index 6789 and m_id 12345. Any
            // nine-digit value divided by 10000 has five digits, so such ids always land in the
            // Assets branch below. Shorter or longer ids are used whole.
            if (goodsId.ToString().Length == 9)//判断改物品是不是装备
            {
                agu.m_index = goodsId % 10000;
                agu.m_id = goodsId / 10000;
            }
            else
            {
                agu.m_id = goodsId;
            }
            // A five-digit m_id is looked up in the asset table and any other length in the goods
            // table. Name and icon both come from that lookup.
            if (agu.m_id.ToString().Length == 5)//判断是不是资产
            {
                agu.m_AT = AuctionType.Assets;
                agu.name = StateValueParse.GetAssetData((int)agu.m_id).m_Name;
                agu.icon = StateValueParse.GetAssetData((int)agu.m_id).m_auctionIcon;
            }
            else
            {
                agu.m_AT = AuctionType.Goods;
                agu.name = StateValueParse.GetGoodsDataByID((int)agu.m_id).name;
                agu.icon = StateValueParse.GetGoodsDataByID((int)agu.m_id).auction_Icon;
            }
            agu.num = (int)BAG.m_vecAuctionPageList[i].m_GoodsNum;
            agu.peopleName = BAG.m_vecAuctionPageList[i].m_strRoleName;
            agu.remainTime = BAG.m_vecAuctionPageList[i].m_RemaingTime;
            // Preemption and Fixed entries get the buy-out label; General entries get an empty
            // one.
            if (agu.m_AS != AuctionState.General)
            {
                agu.strFixed = "一口价";
            }
            else
            {
                agu.strFixed = string.Empty;
            }
            agu.m_CoinType = BAG.m_vecAuctionPageList[i].m_usAcetOrGold == 0 ? MoneyType.ACET : MoneyType.GOLD;
            a_l.m_AguList.Add(agu);
        }
        if (BAG.m_Len_vecAuctionPageList != 0)
        {
            m_AGList.AddAuctionListUint(a_l);
            m_AGList.m_curList = a_l;
            // m_curNum is set from the reply, so the page index matches the page just shown.
            m_curNum = a_l.m_Index;
            ReloadView();
        }
    }

    /// <summary>
    /// 更新查找列表数据
    /// </summary>
    /// <param name="BRAG"></param>
    public void UpdateFindList(BattleReceviceAuctionGoods BRAG)
    {
        AuctionListUint a_l = new AuctionListUint();
        // Search pages are four wide: last position 11 gives index 2. GetFindBageList emptied the
        // search cache, so it holds just this page.
        a_l.m_Index = BRAG.m_PageLast / 4;
        m_FindList.m_PageNum = BRAG.m_AllPage;
        for (int i = 0; i < BRAG.m_Len_vecAuctionPageList; i++)
        {
            AuctionGoodsUint agu = new AuctionGoodsUint();
            agu.curPrice = BRAG.m_vecAuctionPageList[i].m_AuctionGoodsPrice;
            agu.curPricePoint = BRAG.m_vecAuctionPageList[i].m_AuctionGoodsPricePoint;
            agu.isRepair = false;
            agu.maxPrice = BRAG.m_vecAuctionPageList[i].m_AuctionBuyOutPrice;
            agu.maxPricePoint = BRAG.m_vecAuctionPageList[i].m_AuctionButOuyPricePoint;
            if ((agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0)) && agu.maxPrice == agu.curPrice)//判断是否有一口价，且拍卖价和一口价相同
            {
                agu.m_AS = AuctionState.Preemption;
                agu.isFixed = true;
            }
            else if (agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0))//有一口价且拍卖价格与一口价不同
            {
                agu.m_AS = AuctionState.Fixed;
                agu.isFixed = true;
            }
            else
            {
                agu.m_AS = AuctionState.General;
                agu.isFixed = false;
            }
            agu.m_uid = BRAG.m_vecAuctionPageList[i].m_Uid;

            uint goodsId = BRAG.m_vecAuctionPageList[i].m_AuctionGoodsId;
            if (goodsId.ToString().Length == 9)//判断改物品是不是装备
            {
                agu.m_index = goodsId % 10000;
                agu.m_id = goodsId / 10000;
            }
            else
            {
                agu.m_id = goodsId;
            }

            if (agu.m_id.ToString().Length == 5)//判断是不是资产
            {
                agu.m_AT = AuctionType.Assets;
                agu.name = StateValueParse.GetAssetData((int)agu.m_id).m_Name;
                agu.icon = StateValueParse.GetAssetData((int)agu.m_id).m_auctionIcon;
            }
            else
            {
                agu.m_AT = AuctionType.Goods;
                agu.name = StateValueParse.GetGoodsDataByID((int)agu.m_id).name;
                agu.icon = StateValueParse.GetGoodsDataByID((int)agu.m_id).auction_Icon;
            }
            agu.num = (int)BRAG.m_vecAuctionPageList[i].m_GoodsNum;
            agu.peopleName = BRAG.m_vecAuctionPageList[i].m_strRoleName;
            agu.remainTime = BRAG.m_vecAuctionPageList[i].m_RemaingTime;
            if (agu.m_AS != AuctionState.General)
            {
                agu.strFixed = "一口价";
            }
            else
            {
                agu.strFixed = string.Empty;
            }
            agu.m_CoinType = BRAG.m_vecAuctionPageList[i].m_usAcetOrGold == 0 ? MoneyType.ACET : MoneyType.GOLD;
            a_l.m_AguList.Add(agu);
        }
        if (BRAG.m_Len_vecAuctionPageList != 0)
        {
            m_FindList.AddAuctionListUint(a_l);
            m_FindList.m_curList = a_l;
            // The search shares m_curNum with the main list. In search mode the paging buttons
            // bound it by m_FindList.m_PageNum instead.
            m_curNum = a_l.m_Index;
            ReloadFindView();
        }
    }

    /// <summary>
    /// 打开价格详情
    /// </summary>
    /// <param name="id"></param>
    public void OpenPriceDetail(int id)
    {
        // m_SelectGoodsId keeps the chosen id while the price detail object is shown.
        m_SelectGoodsId = id;
        m_GoodsPriceDetail.SetActive(true);
    }

    /// <summary>
    /// 更新单个物品信息
    /// </summary>
    /// <param name="BRAL"></param>
    public void UpdateSingle(BattleReceviceAuctionList BRAL)
    {
        // Rebuilds one listing from element 0 of the reply, so the reply must hold at least one
        // entry. isRepair and isDeatilPair are set true here, whereas the list builders set
        // isRepair false.
        AuctionGoodsUint agu = new AuctionGoodsUint();
        agu.curPrice = BRAL.m_vecAuctionListAll[0].m_AuctionGoodsPrice;
       
        agu.curPricePoint = BRAL.m_vecAuctionListAll[0].m_AuctionGoodsPricePoint;
        agu.isRepair = true;
        agu.isDeatilPair = true;
        agu.maxPrice = BRAL.m_vecAuctionListAll[0].m_AuctionBuyOutPrice;
        agu.maxPricePoint = BRAL.m_vecAuctionListAll[0].m_AuctionBuyOutPricePoint;
        if ((agu.maxPrice > 0 ||(agu.maxPrice == 0 && agu.maxPricePoint > 0)) && agu.maxPrice == agu.curPrice)//判断是否有一口价，且拍卖价和一口价相同
        {
            agu.m_AS = AuctionState.Preemption;
            agu.isFixed = true;
        }
        else if (agu.maxPrice > 0 || (agu.maxPrice == 0 && agu.maxPricePoint > 0))//有一口价且拍卖价格与一口价不同
        {
            agu.m_AS = AuctionState.Fixed;
            agu.isFixed = true;
        }
        else
        {
            agu.m_AS = AuctionState.General;
            agu.isFixed = false;
        }
        agu.m_uid = BRAL.m_vecAuctionListAll[0].m_UID;
        
        uint goodsId = BRAL.m_vecAuctionListAll[0].m_AuctionGoodsID;
        if(goodsId.ToString().Length == 9)//判断改物品是不是装备
        {
            agu.m_index = goodsId % 10000;
            agu.m_id = goodsId / 10000;
        }
        else
        {
            agu.m_id = goodsId;
        }
       
        if (agu.m_id.ToString().Length == 5)//判断是不是资产
        {
            agu.m_AT = AuctionType.Assets;
            agu.name = StateValueParse.GetAssetData((int)agu.m_id).m_Name;
            agu.icon = StateValueParse.GetAssetData((int)agu.m_id).m_auctionIcon;
        }
        else
        {
            agu.m_AT = AuctionType.Goods;
            agu.name = StateValueParse.GetGoodsDataByID((int)agu.m_id).name;
            agu.icon = StateValueParse.GetGoodsDataByID((int)agu.m_id).auction_Icon;
        }
        agu.num = (int)BRAL.m_vecAuctionListAll[0].m_GoodsNum;
        // The seller name is not read from this reply. It is copied from the matching cached
        // entry, so the uid must already be on a cached main-list page.
        agu.peopleName = m_AGList.SetAguByUid(agu.m_uid).peopleName;
        agu.remainTime = BRAL.m_vecAuctionListAll[0].m_RemaingTime;
        if (agu.m_AS != AuctionState.General)
        {
            agu.strFixed = "一口价";
        }
        else
        {
            agu.strFixed = string.Empty;
        }
        agu.m_CoinType = BRAL.m_vecAuctionListAll[0].m_uAcetOrGold == 0 ? MoneyType.ACET : MoneyType.GOLD;
        // Replaces the cached entry, then notifies the detail listeners and redraws the list.
        m_AGList.UpdateCurByAgu(agu);
        Detail.Invoke();
        ReloadView();
    }

    /// <summary>
    /// 打开售卖界面
    /// </summary>
    /// <param name="agu"></param>
    public void OpenAuctionPanel_Sell(AuctionGoodsUint agu)
    {
        // Switches the shared panel to sell mode and hands it the entry to show.
        m_AuCtrl.SetType(AuctionPanelType.SELL);
        m_AuCtrl.SetSelect(agu);
    }

    /// <summary>
    /// 打开买入界面
    /// </summary>
    /// <param name="agu"></param>
    public void OpenAuctionPanel_Buy(AuctionGoodsUint agu)
    {
        m_AuCtrl.SetType(AuctionPanelType.BUY);
        m_AuCtrl.SetSelect(agu);
    }

    public void OpenAuctionSell()
    {

        AuctionGoodsUint tagu = new AuctionGoodsUint();
        // The uid comes from GetCurID.BagCardIndex. A nine-digit value is split as in the list
        // builders (123456789 gives m_id 12345, m_index 6789) and marked Assets. Shorter values
        // are used whole as Goods.
        tagu.m_uid = GetCurID.BagCardIndex;//如果uid等于装备卡片id，那么出售类型为物品
        if (tagu.m_uid.ToString().Length == 9)
        {
            tagu.m_AT = AuctionType.Assets;
            tagu.m_id = tagu.m_uid / 10000;
            tagu.m_index = tagu.m_uid % 10000;
        }
        else
        {
            tagu.m_AT = AuctionType.Goods;
            tagu.m_id = tagu.m_uid;
        }
        // The temporary entry becomes the selection before the price request goes out and the sell
        // panel opens.
        m_curSelectAGU = tagu;
        GetAuctionPrice(tagu.m_id);//获取该物品的出价信息
        OpenAuctionPanel_Sell(tagu);
    }

    /// <summary>
    /// 将物品放入拍卖行
    /// </summary>
    /// <param name="agu"></param>
    public void PutAugGoAuction(AuctionGoodsUint agu)
    {
        // Only records the selection; nothing is sent.
        m_curSelectAGU = agu;
    }

    /// <summary>
    /// 分析拍卖行消息
    /// </summary>
    /// <param name="BRAG"></param>
    public void ParseMessageType(BattleReceviceAuctionGoods BRAG)
    {
        // The result code decides which data is updated. Whatever the branch, SetStrByResult runs
        // at the end and can send requests of its own.
        ResultAuction rs = (ResultAuction)BRAG.m_btAuctionResult;
        // These four codes report that a bid or buy-out changed an item's price. A joiner-number
        // request is sent for the uid, and the new price is written into each cache holding it:
        // the main list, my sales and my bids.
        if (rs == ResultAuction._AuctionGoods__Result_BuyPriceLowerThanBefore ||
            rs == ResultAuction._AuctionGoods__Result_JoinAuction_ || 
            rs == ResultAuction._AuctionGoods__Result_FiestBuyOutChangeTime ||
            rs == ResultAuction._AuctionGoods__Result_JoinAuctionBuyOutSuccess_)
        {
            uint id = BRAG.m_dwAuctionGoodsID;
            GetAuctionJoinerNum(id);
            // SetAguByUid returns null when the uid is not on a cached main-list page, so each
            // cache lookup is checked before its writes.
            if (m_AGList.SetAguByUid(id) != null)//检测是否存在于拍卖行通知中，并更新拍卖行数据
            {
                m_AGList.SetAguByUid(id).curPrice = BRAG.m_dwAuctionGoodsPrice;
                m_AGList.SetAguByUid(id).curPricePoint = BRAG.m_dwAuctionGoodsPricePoint;
                m_AGList.SetAguByUid(id).isRepair = true;
                ReloadView();
            }
            if (m_MyBS.FindAguBySell(id) != null)//检测是否存在于售卖中的物品中
            {
                m_MyBS.FindAguBySell(id).curPrice = BRAG.m_dwAuctionGoodsPrice;
                m_MyBS.FindAguBySell(id).curPricePoint = BRAG.m_dwAuctionGoodsPricePoint;
                m_MyBS.FindAguBySell(id).isRepair = true;
            }
            if (m_MyBS.FindAguByBuy(id) != null)//检测是否在出价中的物品中
            {
                m_MyBS.FindAguByBuy(id).curPrice = BRAG.m_dwAuctionGoodsPrice;
                m_MyBS.FindAguByBuy(id).curPricePoint = BRAG.m_dwAuctionGoodsPricePoint;
                m_MyBS.FindAguByBuy(id).isRepair = true;
            }
            Detail.Invoke();
        }
        else if(rs == ResultAuction._Auction_Type_GetMyAuctionGoods_)
        {
            // Loads my sales and bids from the reply, then fires myEvent for the management panel.
            m_MyBS.AddDataByMAG(BRAG.m_vecMyAuctionGoods);//添加我的竞拍的物品
            myEvent.Invoke();
        }
        else if(rs == ResultAuction._Auction_Type_GetSinglePageList_)
        {
            UpdatePageList(BRAG);
        }
        else if(rs == ResultAuction._Auction_Type_GetAuctionJoinerNum)
        {
            // Builds a joiner record from the joiner object in the reply, with m_isPair set true.
            AuctionJoiner joiner = new AuctionJoiner();
            joiner.m_AuctionGoodsID = BRAG.m_ObjAuctionJoinerNum.m_AuctionGoodsID;
            joiner.m_isPair = true;
            joiner.m_RoleName = BRAG.m_ObjAuctionJoinerNum.m_curRoleName;
            joiner.m_Uid = BRAG.m_ObjAuctionJoinerNum.m_Uid;
            joiner.m_AT = BRAG.m_ObjAuctionJoinerNum.m_uAcetOrGold == 0 ? MoneyType.ACET : MoneyType.GOLD;
            // Both the integer and the point parts must match the buy-out to take this branch. For
            // example, price 50 point 3 against buy-out 50 point 7 goes to the else branch as an
            // ordinary bid.
            if (BRAG.m_ObjAuctionJoinerNum.m_AuctionGoodsPrice == BRAG.m_ObjAuctionJoinerNum.m_AuctionBuyOutPrice &&
                BRAG.m_ObjAuctionJoinerNum.m_AuctionGoodsPricePoint == BRAG.m_ObjAuctionJoinerNum.m_AuctionBuyOutPricePoint)//修复Point价时会误判为一口价
            {
                joiner.m_AuctionGoodsPrice = BRAG.m_ObjAuctionJoinerNum.m_AuctionBuyOutPrice;
                joiner.m_AuctionGoodsPricePoint = BRAG.m_ObjAuctionJoinerNum.m_AuctionGoodsPricePoint;
                // In the buy-out branch the buy-out count is recorded instead of the bid count.
                joiner.m_BuyNum = BRAG.m_ObjAuctionJoinerNum.m_BuyOutNum;
                // The item is updated in the cached main list only when it is there: a search
                // result or one of my sales or bids may not be on the current page.
                if (m_AGList.SetAguByUid(joiner.m_Uid) != null)
                {
                    m_AGList.SetAguByUid(joiner.m_Uid).curPrice = joiner.m_AuctionGoodsPrice;
                    m_AGList.SetAguByUid(joiner.m_Uid).curPricePoint = joiner.m_AuctionGoodsPricePoint;
                    // A reached buy-out turns the cached entry into Preemption with both prices
                    // equal. This matches how the list builders classify cur equal to max.
                    m_AGList.SetAguByUid(joiner.m_Uid).maxPrice = joiner.m_AuctionGoodsPrice;
                    m_AGList.SetAguByUid(joiner.m_Uid).maxPricePoint = joiner.m_AuctionGoodsPricePoint;
                    m_AGList.SetAguByUid(joiner.m_Uid).m_AS = AuctionState.Preemption;
                }
                Detail.Invoke();
                ReloadView();
            }
            else
            {
                joiner.m_AuctionGoodsPrice = BRAG.m_ObjAuctionJoinerNum.m_AuctionGoodsPrice;
                joiner.m_AuctionGoodsPricePoint = BRAG.m_ObjAuctionJoinerNum.m_AuctionGoodsPricePoint;
                joiner.m_BuyNum = BRAG.m_ObjAuctionJoinerNum.m_BuyNum;
                if (m_AGList.SetAguByUid(joiner.m_Uid) != null)
                {
                    m_AGList.SetAguByUid(joiner.m_Uid).curPrice = joiner.m_AuctionGoodsPrice;
                    m_AGList.SetAguByUid(joiner.m_Uid).curPricePoint = joiner.m_AuctionGoodsPricePoint;
                }
                Detail.Invoke();
                ReloadView();
            }
            
            // m_AllJoinerList is updated in either branch.
            m_AllJoinerList.UpdateData(joiner);
            // AuctionMsg is raised only for the selected listing. m_curSelectAGU is read here, so
            // a selection must exist before joiner replies arrive.
            if (joiner.m_Uid == m_curSelectAGU.m_uid)
            {
                AuctionMsg(joiner.m_Uid);
                //更新出价详情显示
            }
        }
        else if(rs == ResultAuction._Auction_Type_GetSearchResult_)
        {
            UpdateFindList(BRAG);
        }
        
        // Every result ends here. An empty string, returned for unlisted codes and for the lock
        // code, spawns no text.
        string _text = SetStrByResult(rs);
        if (_text != string.Empty)
        {
            // The floating text copy is parented to m_Par and placed at its local origin.
            GameObject tempText = Instantiate(m_TextPrab, m_Par);
            tempText.transform.localPosition = Vector3.zero;
            tempText.GetComponent<Text>().text = _text;
        }
    }


    /// <summary>
    /// 低门槛生成浮空文字
    /// </summary>
    /// <param name="num"></param>
    public void IniListText(int num)
    {
        // Spawns the same floating text from a language-list index the caller gives directly.
        GameObject tempText = Instantiate(m_TextPrab, m_Par);
        tempText.transform.localPosition = Vector3.zero;
        tempText.GetComponent<Text>().text = ParXmlLanguage.LangList[num];
    }
    /// <summary>
    /// 根据结果索引返回浮空文字
    /// </summary>
    /// <param name="ra"></param>
    /// <returns></returns>
    public string SetStrByResult(ResultAuction ra)
    {
        // Maps each result code to a language-list entry. Codes that change money or ownership
        // also refresh the money data through GetLockAcet. A successful listing reloads the
        // current page through GetPage. Calling this therefore has network side effects besides
        // returning text.
        switch (ra)
        {
            case ResultAuction._AuctionGoods__Result_AcetLock:
                GetLockAcet();//更新数据
                return string.Empty;
            case ResultAuction._AuctionGoods__Result_AcetNotEnough:
                return ParXmlLanguage.LangList[436];
            case ResultAuction._AuctionGoods__Result_BuyFailed_:
                GetLockAcet();//更新数据
                return ParXmlLanguage.LangList[437];
            case ResultAuction._AuctionGoods__Result_BuyGoodsNotExist_:
                return ParXmlLanguage.LangList[438];
            case ResultAuction._AuctionGoods__Result_BuyPriceLowerThanBefore:
                return ParXmlLanguage.LangList[439];
            case ResultAuction._AuctionGoods__Result_BuySuccess_:
                GetLockAcet();//更新数据
                return ParXmlLanguage.LangList[440];
            case ResultAuction._AuctionGoods__Result_HadJoinedBuyOut:
                return ParXmlLanguage.LangList[441];
            case ResultAuction._AuctionGoods__Result_JoinAuction_:
                GetLockAcet();//更新数据
                return ParXmlLanguage.LangList[442];
            case ResultAuction._AuctionGoods__Result_PendingFailed_:
                return ParXmlLanguage.LangList[443];
            case ResultAuction._AuctionGoods__Result_PendingSuccess_:
                GetPage();//重新拉取列表
                return ParXmlLanguage.LangList[444];
            case ResultAuction._AuctionGoods__Result_PendingTimeOver:
                return ParXmlLanguage.LangList[445];
            case ResultAuction._AuctionGoods__Result_SellFailed_:
                GetLockAcet();//更新数据
                return ParXmlLanguage.LangList[446];
            case ResultAuction._AuctionGoods__Result_SellOutSuccess_:
                GetLockAcet();//更新数据
                return ParXmlLanguage.LangList[447];
            case ResultAuction._AuctionGoods__Result_SellSuccess_:
                GetLockAcet();//更新数据
                return ParXmlLanguage.LangList[448];
            case ResultAuction._AuctionGoods__Result_WrongBuyOutPrice:
                return ParXmlLanguage.LangList[449];
            case ResultAuction._AuctionGoods__Result_FiestBuyOutChangeTime:
                GetLockAcet();//更新数据
                return ParXmlLanguage.LangList[460];
            case ResultAuction._AuctionGoods__Result_JoinAuctionCannotBuyOwnGoods_:
                return ParXmlLanguage.LangList[461];
            case ResultAuction._AuctionGoods__Result_JoinAuctionBuyPriceHigherThanBuyOutPrice_:
                return ParXmlLanguage.LangList[462];
            case ResultAuction._AuctionGoods__Result_JoinAuctionBuyOutSuccess_:
                GetLockAcet();//更新数据
                return ParXmlLanguage.LangList[463];
            case ResultAuction._AuctionGoods__Result_GoldNotEnough:
                return ParXmlLanguage.LangList[513];
            case ResultAuction._AuctionGoods__Result_GoldOrAcetWrong:
                return ParXmlLanguage.LangList[517];
            case ResultAuction._AuctionGoods__Result_BuyOutPriceMustHigher:
                return ParXmlLanguage.LangList[518];
            case ResultAuction._AuctionGoods__Result_PleaseCheckGoodsNumOrGoodsPrice:
                return ParXmlLanguage.LangList[519];
            case ResultAuction._AuctionGoods__Result_JoinAuctionLowerThan1Percent_:
                return ParXmlLanguage.LangList[548];
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 打开详情
    /// </summary>
    public void OpenDetail()
    {
        m_Detail.SetActive(true);
    }

    /// <summary>
    /// 设置查找
    /// </summary>
    public void SetInputField()
    {
        // Restores the stored search text into the input field. It opens the main list when that
        // text is empty and the search list otherwise.
        m_FC.m_IF.text = m_FindContent;
        if (m_FindContent == string.Empty)
        {
            m_FC.OpenMainList();
        }
        else
        {
            m_FC.OpenFindList();
        }
    }
    /// <summary>
    /// False after construction and after every OnDisable. Update uses it to send one page-0
    /// request per enable.
    /// </summary>
    private bool m_isStart = false;
    // Update is called once per frame
    void Update()
    {
        // Handles the static request once: opens the sale panel, then clears the flag so it is not
        // reopened every frame.
        if (isOpenSell)
        {
            OpenAuctionSell();
            isOpenSell = false;
        }

        if (!m_isStart)
        {
            // Requests page 0 of the main list regardless of m_FT. This relies on m_Socket, which
            // OnEnable sets before the first Update.
            GetPageList(0);
            m_isStart = true;
        }
    }
}
