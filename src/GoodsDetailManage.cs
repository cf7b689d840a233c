/*
 * Detail view for the auction entry the manager holds as its current selection. Each time the view
 * is enabled, it copies that entry and sets the two bid buttons by auction state. It also fills
 * the head item and the prices, and looks up the entry's joiner info by uid. While enabled, a
 * handler on the manager's AuctionMsg replaces the joiner info with the one for the uid it
 * receives. Update repaints when the entry's isDeatilPair flag or the joiner's m_isPair flag is
 * set, and then clears that flag. Disabling the view removes the handler and clears the joiner
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsDetailManage : MonoBehaviour
{
    public GameObject m_AuctionWin;
    public GameObject m_FixedAuctionWin;
    public GameObject m_Par;
    public SelectItem m_HeadItem;

    public AuctionJoiner m_Joiner;

    public Text m_curPrice;
    public Text m_maxFixed;
    public Text m_JoinerNum;
    public Text m_JoinerPrice;
    public Text m_JoinerPriceName;

    public Button m_curBt;
    public Button m_maxBt;

    public Sprite m_SprOpen;
    public Sprite m_SprClose;

    [SerializeField]
    protected AuctionGoodsUint m_Seletct;

    protected AuctionManage m_AM;

    /// <summary>
    /// Built once and reused, so the same delegate instance added in OnEnable can be removed with
    /// -= in OnDisable.
    /// </summary>
    private System.Action<uint> m_JoinerHandler;

    void Start()
    {
        m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
    }

    void OnEnable()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }

        // Must run first, because the joiner lookup below uses the uid of the entry it selects.
        UpdateData();
        m_Joiner = m_AM.m_AllJoinerList.FindJoinerInfoByUid(m_Seletct.m_uid);
        if (m_Joiner != null)
        {
            UpdateJoiner();
        }
        if (m_JoinerHandler == null)
        {
            m_JoinerHandler = delegate (uint x) {
                // The lookup uses the uid passed in the message, not m_Seletct's uid.
                m_Joiner = m_AM.m_AllJoinerList.FindJoinerInfoByUid(x);
                UpdateJoiner();
            };
        }
        // Added on every enable; OnDisable removes it again, so the handler is not stacked.
        m_AM.AuctionMsg += m_JoinerHandler;
    }
    public void Flash()
    {
        m_AM.GetAuctionJoinerNum(m_Seletct.m_uid);
    }

    void OnDisable()
    {
        m_AM.AuctionMsg -= m_JoinerHandler;
        m_JoinerNum.text = string.Empty;
        m_JoinerPrice.text = string.Empty;
        m_JoinerPriceName.text = string.Empty;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateData()
    {
        m_Seletct = m_AM.m_curSelectAGU;
        // General enables only the current-price button and Preemption enables only the max-price
        // button. Any other state enables both. Each disabled button gets the closed sprite.
        if (m_Seletct.m_AS == AuctionState.General)
        {
            m_maxBt.image.overrideSprite = m_SprClose;
            m_maxBt.enabled = false;

            m_curBt.image.overrideSprite = m_SprOpen;
            m_curBt.enabled = true;
        }
        else if(m_Seletct.m_AS== AuctionState.Preemption) {
            m_maxBt.image.overrideSprite = m_SprOpen;
            m_maxBt.enabled = true;
            m_curBt.image.overrideSprite = m_SprClose;
            m_curBt.enabled = false;
        }
        else {
            m_maxBt.image.overrideSprite = m_SprOpen;
            m_maxBt.enabled = true;

            m_curBt.image.overrideSprite = m_SprOpen;
            m_curBt.enabled = true;
        }

        m_HeadItem.SetAttribute((int)m_Seletct.m_id, m_Seletct.m_AT);
        m_HeadItem.Init();
        m_curPrice.text = m_Seletct.GetCurPriceStr();
        // A General entry has no max price, so the placeholder is shown instead.
        if (m_Seletct.m_AS == AuctionState.General)
        {
            m_maxFixed.text ="- - -";
        }
        else
        {
            m_maxFixed.text = m_Seletct.GetMaxPriceStr();
        }
        // Clears the repaint flag on the shared entry, so GetAuctionByIndex.Update does not also
        // repaint for this change.
        m_Seletct.isRepair = false;
    }
    /// <summary>
    /// 更新拍卖人
    /// </summary>
    public void UpdateJoiner()
    {
        m_JoinerNum.text = m_Joiner.m_BuyNum.ToString();
        // ACET gets the " ACET" suffix and every other currency gets the fixed " 点券" suffix.
        m_JoinerPrice.text = m_Joiner.GetPriceStr() + (m_Joiner.m_AT == MoneyType.ACET ? " ACET" : " 点券");
        m_JoinerPriceName.text = m_Joiner.m_RoleName;
    }

    /// <summary>
    /// 开启竞拍窗
    /// </summary>
    public void OpenAuctionWindow()
    {
        // Preemption entries do not open the bidding window; message 459 is shown through
        // IniListText instead.
        if(m_AM.m_curSelectAGU.m_AS != AuctionState.Preemption)
        {
            m_AuctionWin.SetActive(true);
        }
        else
        {
            m_AM.IniListText(459);
        }
    }
    /// <summary>
    /// 开启一口价界面
    /// </summary>
    public void OpenFixedAuctionWin()
    {
        m_FixedAuctionWin.SetActive(true);
    }

    /// <summary>
    /// 返回列表
    /// </summary>
    public void GoBackList()
    {
        // Shows the parent list again before this view hides itself.
        m_Par.SetActive(true);
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        // Polled every frame; each flag is cleared after its repaint, so each change is painted
        // once.
        if (m_Seletct.isDeatilPair)
        {
            UpdateData();
            m_Seletct.isDeatilPair = false;
        }
        if (m_Joiner != null && m_Joiner.m_isPair)
        {
            UpdateJoiner();
            m_Joiner.m_isPair = false;
        }
    }
}
