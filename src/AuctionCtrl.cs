/*
 * Builds one pending auction message in m_MsgGoods from UI input and passes it to AuctionManage
 * for sell and buy requests, and switches between the buy and sell panels. OnEnable starts a fresh
 * message, the Set* methods fill its type, id, quantity, prices, sale time and coin, and SendSell
 * or SendBuy hands it on. SetGoodsType must run before SetGoodsNum and SetGoodsIdSell, because
 * both branch on the stored goods type. Update redraws the page counter every frame from the
 * manager's paging state.
 */
using UnityEngine;
using UnityEngine.UI;

// 拍卖行主要控制器 负责发送 转向拍卖的各种信息
public class AuctionCtrl : MonoBehaviour
{
    public GameObject m_BuyPanel;
    public GameObject m_SellPanel;

    /// <summary>
    /// Panel mode last passed to SetType.
    /// </summary>
    public AuctionPanelType m_curAuctionType;
    /// <summary>
    /// Listing chosen by SetSelect; ClickGoAuction sends this object, not m_MsgGoods.
    /// </summary>
    public AuctionGoodsUint m_Select;

    public float m_curMinPrice;


    protected AuctionManage m_AM;
    /// <summary>
    /// Message under construction. OnEnable and ClearGoodsData replace it with a blank one, so any
    /// values set earlier are dropped.
    /// </summary>
    public AuctionGoodsUint m_MsgGoods;
    public Text m_PageNum;
    protected BagMoveAnim m_BMA;
    void Start()
    {
        m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
    }
    void OnEnable()
    {
        // OnEnable runs before Start on the first enable, so the lookup here makes m_AM available
        // to the setters before Start repeats it.
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        m_MsgGoods = new AuctionGoodsUint();
    }
    /// <summary>
    /// 转向卖的界面
    /// </summary>
    public void GoSell()
    {
        // The bag is looked up on each call; this only opens the bag and does not change which
        // panel is shown.
        m_BMA = GameObject.FindGameObjectWithTag("BagInter").GetComponent<BagMoveAnim>();
        m_BMA.OpenBag();
    }
    /// <summary>
    /// 改变 当前控制类 的类型
    /// </summary>
    /// <param name="APT"></param>
    public void SetType(AuctionPanelType APT)
    {
        m_curAuctionType = APT;
        // NONE hides both panels, and BUY or SELL shows its own panel and hides the other. The
        // activeSelf checks skip SetActive calls that would change nothing. Other enum values only
        // store the type.
        switch (APT)
        {
            case AuctionPanelType.NONE:
                {
                    if (m_BuyPanel.activeSelf)
                    {
                        m_BuyPanel.SetActive(false);
                    }
                    if (m_SellPanel.activeSelf)
                    {
                        m_SellPanel.SetActive(false);
                    }
                }
                break;
            case AuctionPanelType.BUY:
                {
                    if (!m_BuyPanel.activeSelf)
                    {
                        m_BuyPanel.SetActive(true);
                    }
                    if (m_SellPanel.activeSelf)
                    {
                        m_SellPanel.SetActive(false);
                    }
                }
                break;
            case AuctionPanelType.SELL:
                {
                    if (!m_SellPanel.activeSelf)
                    {
                        m_SellPanel.SetActive(true);
                    }
                    if (m_BuyPanel.activeSelf)
                    {
                        m_BuyPanel.SetActive(false);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// 设置货币类型
    /// </summary>
    /// <param name="mt"></param> 
    public void SetMoneyType(MoneyType mt)
    {
        m_MsgGoods.m_CoinType = mt;
    }
    /// <summary>
    /// 清空物品信息
    /// </summary>
    public void ClearGoodsData()
    {
        m_MsgGoods = new AuctionGoodsUint();
    }
    /// <summary>
    /// 发送 请求
    /// </summary>
    public void SendSell()
    {
        // A remaining time of 0 means none was set and is replaced by 28800. Assets are forced to
        // a quantity of 1, and other kinds are raised to at least 1. The sell panel closes after
        // sending.
        if (m_MsgGoods.remainTime == 0)
            m_MsgGoods.remainTime = 28800;
        if (m_MsgGoods.m_AT == AuctionType.Assets)
            m_MsgGoods.num = 1;
        if (m_MsgGoods.num < 1)
            m_MsgGoods.num = 1;
        m_AM.SendSellMessage(m_MsgGoods);

        m_SellPanel.SetActive(false);
        
    }
    /// <summary>
    /// 发送 请求
    /// </summary>
    public void SendBuy()
    {
        // Unlike SendSell, no defaults are applied here; the message goes out exactly as the
        // setters left it.
        m_AM.SendBuyMessage(m_MsgGoods);
    }
    /// <summary>
    ///  设置物品类型
    /// </summary>
    /// <param name="at"></param>
    public void SetGoodsType(AuctionType at)
    {
        m_MsgGoods.m_AT = at;
    }
    /// <summary>
    /// 设置物品数量
    /// </summary>
    /// <param name="num"></param>
    public void SetGoodsNum(int num)
    {
        // Assets always carry a quantity of 1, so the goods type has to be set before this call.
        if (m_MsgGoods.m_AT == AuctionType.Assets)
        {
            m_MsgGoods.num = 1;
        }
        else
        {
            m_MsgGoods.num = num;
        }
    }
    /// <summary>
    /// 设置物品ID---为买的时候
    /// </summary>
    /// <param name="id"></param>
    public void SetGoodsIDBuy(uint id)
    {
        m_MsgGoods.m_uid = id;
    }
    /// <summary>
    /// 设置物品Id 为卖的时候
    /// </summary>
    /// <param name="id"></param>
    public void SetGoodsIdSell(uint id)
    {
        // For Assets, the id packs the item id and the index. For example, 123450007 gives m_id
        // 12345 and m_index 7. Other kinds use the id for both m_uid and m_id and leave m_index
        // unchanged.
        if (m_MsgGoods.m_AT == AuctionType.Assets)
        {
            m_MsgGoods.m_uid = id;
            m_MsgGoods.m_id = id / 10000;
            m_MsgGoods.m_index = id % 10000;
        }
        else
        {
            m_MsgGoods.m_uid = id;
            m_MsgGoods.m_id = id;
        }
    }

    /// <summary>
    /// 设置物品的当前价格 将小数点后各位分开
    /// </summary>
    /// <param name="floatStr"></param>
    public void SetGoodsPriceByStr(string floatStr)
    {
        // The text is split at the dot. The fraction is stored as a 7-digit fixed-point number,
        // scaled by the length of the typed fraction so leading zeros are kept. "12.34" gives 12
        // and 34 × 10^5 = 3400000, and "1.05" gives 1 and 500000. A part that fails to parse
        // becomes 0.
        string[] parts = floatStr.Split('.');
        // 整数部分
        uint integerPart;
        uint.TryParse(parts[0], out integerPart);
        m_MsgGoods.curPrice = integerPart;
        // With no dot the fraction is 0.
        if (parts.Length > 1)
        {
            uint pointPart;
            uint.TryParse(parts[1], out pointPart);
            if (pointPart != 0)
            {
                m_MsgGoods.curPricePoint = pointPart * (uint)Mathf.Pow(10f, 7 - parts[1].Length);
            }
            else
            {
                m_MsgGoods.curPricePoint = 0;
            }
        }
        else
        {
            m_MsgGoods.curPricePoint = 0;
        }
        // A current price marks the message General; SetMaxPriceByStr marks it Fixed instead, so
        // the last price setter called decides the state.
        m_MsgGoods.m_AS = AuctionState.General;
    }

    /// <summary>
    /// 设置物品最高价格 将小数点后各位分开
    /// </summary>
    /// <param name="floatStr"></param>
    public void SetMaxPriceByStr(string floatStr)
    {
        // Same parsing as SetGoodsPriceByStr, applied to the buyout price. For example, "7.5"
        // gives 7 and 5000000.
        string[] parts = floatStr.Split('.');
        uint integerPart;
        uint.TryParse(parts[0], out integerPart);
        m_MsgGoods.maxPrice = integerPart;
        if (parts.Length > 1)
        {
            uint pointPart;
            uint.TryParse(parts[1], out pointPart);
            if (pointPart != 0)
            {
                m_MsgGoods.maxPricePoint = pointPart * (uint)Mathf.Pow(10f, 7 - parts[1].Length);
            }
            else
            {
                m_MsgGoods.maxPricePoint = 0;
            }
        }
        else
        {
            m_MsgGoods.maxPricePoint = 0;
        }
        m_MsgGoods.m_AS = AuctionState.Fixed;
    }

    /// <summary>
    /// 设置物品当前价格 为设置为卖的然后单击卖的物品时 设定
    /// </summary>
    /// <param name="maxPrice"></param>
    public void SetGoodsMaxPriceBySell(float maxPrice)
    {
        m_MsgGoods.maxPrice = (uint)maxPrice;
        // The fraction is taken to 4 decimal places and then multiplied by 1000 to reach the
        // 7-digit scale. For example, 12.5f gives maxPrice 12, Point 5000 and maxPricePoint
        // 5000000.
        decimal Point = ((decimal)maxPrice - m_MsgGoods.maxPrice) * 10000;
        m_MsgGoods.maxPricePoint = (uint)Point * 1000;
        Debug.Log(Point);
        m_MsgGoods.m_AS = AuctionState.Fixed;
    }

    /// <summary>
    ///  设置物品当前价格 为买的时候 滑动条设定
    /// </summary>
    /// <param name="curPrice"></param>
    public void SetGoodsPrice(float curPrice)
    {
        m_MsgGoods.curPrice = (uint)curPrice;
        // Same conversion as SetGoodsMaxPriceBySell, applied to the current price, with the state
        // set to General.
        decimal Point = ((decimal)curPrice - m_MsgGoods.curPrice) * 10000;

        m_MsgGoods.curPricePoint = (uint)Point * 1000;
        Debug.Log(Point);
        m_MsgGoods.m_AS = AuctionState.General;
    }
    /// <summary>
    /// 买物品时 将最大价格设置为物品最大价格 可以保证成交
    /// </summary>
    public void SetGoodsMaxPrice()
    {
        // Copies the buyout price of the listing currently selected in the manager, so
        // m_curSelectAGU must already be set.
        m_MsgGoods.maxPrice = m_AM.m_curSelectAGU.maxPrice;
        m_MsgGoods.maxPricePoint = m_AM.m_curSelectAGU.maxPricePoint;
        m_MsgGoods.m_AS = AuctionState.Fixed;
    }

    /// <summary>
    /// 设置物品最大的寄售 时间 参数为字符串
    /// </summary>
    /// <param name="MaxTime"></param>
    public void SetGoodsMaxTime(string MaxTime)
    {
        uint value;
        // Text that does not parse gives 0, which SendSell later replaces with its 28800 default.
        uint.TryParse(MaxTime, out value);
        SetGoodsMaxTime(value);
    }

    /// <summary>
    /// 设置物品最大的寄售 时间
    /// </summary>
    /// <param name="maxTime"></param>
    public void SetGoodsMaxTime(uint maxTime)
    {
        m_MsgGoods.remainTime = maxTime;
    }


    /// <summary>
    /// 确认购买 当选中某物品的时候 确定数值
    /// </summary>
    /// <param name="agu"></param>
    public void SetSelect(AuctionGoodsUint agu)
    {
        // Keeps a reference to the chosen listing but copies its fields into the message, so later
        // edits to the message leave the listing unchanged.
        m_Select = agu;
        m_MsgGoods.CopyData(agu);
    }
    /// <summary>
    /// 发送购买
    /// </summary>
    public void ClickGoAuction()
    {
        m_AM.PutAugGoAuction(m_Select);
    }

    void Update()
    {
        // Shows the page as current index + 1 over the total page count. The browse list is used
        // when m_FT is FindNull, otherwise the search list. For example, m_curNum 0 with 5 pages
        // shows "1/5".
        m_PageNum.text = (m_AM.m_curNum + 1) + "/" + (m_AM.m_FT == FindType.FindNull ? m_AM.m_AGList.m_PageNum : m_AM.m_FindList.m_PageNum);
    }
}
