/*
 * Panel for putting the selected item up for sale. Each enable defaults the currency to ACET and
 * shows the gold option only when the "closegold" cost is non-zero. It then pushes the item's
 * type, uid and an 8-hour duration into AuctionCtrl, requests the price and looks up the median.
 * The currency and duration toggles call SetGoodsType and SetMaxTime, which update AuctionCtrl and
 * the labels. Update redraws the median text once each time its m_isPair flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SetAuction : MonoBehaviour
{
    /// <summary>
    /// 当前物品
    /// </summary>
    public AuctionGoodsUint m_curAgu;
    /// <summary>
    /// 坦克显示item
    /// </summary>
    public GameObject m_TankItemObj;
    /// <summary>
    /// 物品显示Item
    /// </summary>
    public GameObject m_GoodsItem;
    /// <summary>
    /// 消耗text
    /// </summary>
    public Text m_UseTxt;
    /// <summary>
    /// 当前中位价
    /// </summary>
    public Text m_MidPrice;
    /// <summary>
    /// 出售时间看板
    /// </summary>
    public ToggleGroup m_TG;
    /// <summary>
    /// 货币看板
    /// </summary>
    public ToggleGroup m_Mon_TG;
    /// <summary>
    /// 当前物品中位价
    /// </summary>
    public MidPrice m_curMidPrice;
    /// <summary>
    /// 货币尾巴
    /// </summary>
    public Text m_curTail;
    /// <summary>
    /// 最高一口价尾巴
    /// </summary>
    public Text m_maxTail;
    /// <summary>
    /// 选择竞送形象货币类型
    /// </summary>
    public GameObject m_GoldObj;
    /// <summary>
    /// 当前拍卖管理
    /// </summary>
    protected AuctionManage m_AM;
    protected AuctionCtrl m_AC;
    protected UnityAction m_MidEvent;
    /// <summary>
    /// Currency chosen for the listing. UpdateMidPrice reads it to pick which median to show, and
    /// OnEnable resets it to ACET.
    /// </summary>
    protected MoneyType m_MT;
    protected AppCost m_Cost;
    // Use this for initialization
    void Start()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
    }
    void OnEnable()
    {
        m_MT = MoneyType.ACET;
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        if (m_AC == null)
        {
            m_AC = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionCtrl>();
        }
        m_Cost = StateValueParse.GetCostByName("closegold");
        if (m_Cost.cost == 0)
        {
            m_GoldObj.SetActive(false);
        }
        else
        {
            m_GoldObj.SetActive(true);
        }
        // UpdateData replaces m_curAgu with m_curSelectAGU first, so the price request and the
        // median lookup are for the item being listed.
        UpdateData();
        m_AM.GetAuctionPrice(m_curAgu.m_id);
        FindMidPrice();
    }

    void OnDisable()
    {

    }
    /// <summary>
    /// The lookup returns null until the manager holds a median for this id, and Update keeps
    /// calling this until it does.
    /// </summary>
    public void FindMidPrice()
    {
        m_curMidPrice = m_AM.m_AllGoodsList.FindMidPriceById((int)m_curAgu.m_id);
        UpdateMidPrice();
    }
    /// <summary>
    /// 刷新中位价
    /// </summary>
    public void UpdateMidPrice()
    {
        // With no median yet, the label keeps its previous text. ACET values get an "ACET" suffix
        // with no space, and gold values get none; for example, 1200 ACET shows "1200ACET".
        if (m_curMidPrice != null)
        {
            if (m_MT == MoneyType.ACET)
            {
                m_MidPrice.text = m_curMidPrice.m_MidPrice_Acet + "ACET";
            }
            else if (m_MT == MoneyType.GOLD)
            {
                m_MidPrice.text = m_curMidPrice.m_MidPrice_Gold.ToString();
            }
        }
    }
    #region 页面打开刷新数据
    /// <summary>
    /// 刷新数据
    /// </summary>
    public void UpdateData()
    {
        // m_curAgu must be read from the manager first, because every later step uses it. m_AC
        // must already be set, which OnEnable ensures before calling this.
        m_curAgu = m_AM.m_curSelectAGU;
        m_AC.SetGoodsType(m_curAgu.m_AT);
        m_AC.SetGoodsIdSell(m_curAgu.m_uid);
        // The default duration is 8 hours, sent as 28800 seconds. Its cost comes from the cost
        // entry named "8", the same naming SetMaxTime uses for toggle names.
        System.TimeSpan timeSpan = new System.TimeSpan(8, 0, 0);
        m_AC.SetGoodsMaxTime((uint)timeSpan.TotalSeconds);
        // Cost type 1 is labelled ACET, and any other type gets the other label.
        m_UseTxt.text = StateValueParse.GetCostByName("8").cost + (StateValueParse.GetCostByName("8").type == 1 ? " ACET" : " 点券");
        // Exactly one preview is active afterwards: the tank item for Assets or the goods item for
        // every other type. Whichever is shown is filled from m_curAgu.
        if (m_curAgu.m_AT == AuctionType.Assets)
        {
            if (!m_TankItemObj.activeSelf)
            {
                m_TankItemObj.SetActive(true);
            }
            m_GoodsItem.SetActive(false);
            m_TankItemObj.GetComponent<GetAssetDataByNumber>().InitAssetData(m_curAgu);
        }
        else
        {
            if (!m_GoodsItem.activeSelf)
            {
                m_GoodsItem.SetActive(true);
            }
            m_TankItemObj.SetActive(false);
            m_GoodsItem.GetComponent<GetAssetDataByNumber>().InitAssetData(m_curAgu);
        }
    }
    #endregion

    public void OpenPriceDetail()
    {
        m_AM.OpenPriceDetail((int)m_curAgu.m_id);
    }
    /// <summary>
    /// 货币选择
    /// </summary>
    public void SetGoodsType()
    {
        // Only a toggle named "ACET" selects ACET. A toggle with any other name selects gold,
        // labelled with ParXmlLanguage.LangList[50]. The median text is refreshed for the new
        // currency.
        IEnumerable<Toggle> toggles = m_Mon_TG.ActiveToggles();
        foreach (var item in toggles)
        {
            if (item.isOn)
            {
                if (item.name == "ACET")
                {
                    m_curTail.text = "  ACET";
                    m_maxTail.text = "  ACET";
                    m_AC.SetMoneyType(MoneyType.ACET);
                    m_MT = MoneyType.ACET;
                }
                else
                {
                    m_curTail.text = "  " + ParXmlLanguage.LangList[50];
                    m_maxTail.text = "  " + ParXmlLanguage.LangList[50];
                    m_AC.SetMoneyType(MoneyType.GOLD);
                    m_MT = MoneyType.GOLD;
                }
                UpdateMidPrice();
            }
        }
    }
    /// <summary>
    /// 时间选择
    /// </summary>
    public void SetMaxTime()
    {
        // The toggle name is both the hour count and the cost key, and the first toggle that is on
        // wins. Example: a toggle named "24" sends 86400 seconds and shows the cost of entry "24".
        // A name that is not a whole number leaves time at 0, so 0 seconds is sent.
        IEnumerable<Toggle> toggles = m_TG.ActiveToggles();
        foreach (var item in toggles)
        {
            if (item.isOn)
            {
                int time;
                int.TryParse(item.name, out time);
                print(item.name);
                m_UseTxt.text = StateValueParse.GetCostByName(item.name).cost + (StateValueParse.GetCostByName(item.name).type == 1 ? " ACET" : " 点券");
                System.TimeSpan timeSpan = new System.TimeSpan(time, 0, 0);
                m_AC.SetGoodsMaxTime((uint)timeSpan.TotalSeconds);
                return;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Polls every frame until the median exists. After that, it redraws once for each m_isPair
        // signal and clears the flag.
        if (m_curMidPrice == null)
        {
            FindMidPrice();
        }
        if (m_curMidPrice != null && m_curMidPrice.m_isPair)
        {
            UpdateMidPrice();
            m_curMidPrice.m_isPair = false;
        }
    }

}
