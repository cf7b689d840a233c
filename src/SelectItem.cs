/*
 * One row in a price list. SetAttribute gives it an id and an AuctionType, and it shows that
 * item's icon and its ACET and gold median prices from m_AM.m_AllGoodsList. Init asks the manager
 * for the price and then fills the row with UpdateData. Because the answer can arrive later,
 * Update keeps looking the median up while it is null. It also redraws whenever the median's
 * m_isPair flag is set, clearing the flag so each signal redraws once. Subclasses change how Init
 * picks the id and what a click does.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectItem : MonoBehaviour
{
    public AuctionType m_AT;
    public AuctionManage m_AM;
    public Text m_ID;
    public Image m_TankBg;
    public Image m_GoodsBg;
    public Text m_MidPrice_Acet;
    public Text m_MidPrice_Gold;
    public int m_curId;
    public MidPrice m_midPrice;
    /// <summary>
    /// White makes the chosen background image fully visible. The alpha copy hides the unused image
    /// without deactivating it.
    /// </summary>
    Color Color_White = new Color(1, 1, 1, 1);
    Color Color_Alpha = new Color(1, 1, 1, 0);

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
        // Init runs again on every enable, so the price is requested each time the row is shown.
        Init();
    }
    public void SetAttribute(int id, AuctionType at)
    {
        m_curId = id;
        m_AT = at;
    }
    public virtual void Init()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        // Id 0 means no item is set yet. No request is sent, and UpdateData returns at once.
        if (m_curId != 0)
        {
            m_AM.GetAuctionPrice((uint)m_curId);
        }
        UpdateData();
    }
    public void UpdateData()
    {
        if (m_curId == 0)
        {
            return;
        }
        // Assets take their icon from the asset bundle by the asset's m_Icon name. Every other
        // type loads auction_Icon from Resources. Only the chosen background is made visible.
        if (m_AT == AuctionType.Assets)
        {
            m_TankBg.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(StateValueParse.GetAssetData(m_curId).m_Icon);
            m_TankBg.color = Color_White;
            m_GoodsBg.color = Color_Alpha;
            m_midPrice = m_AM.m_AllGoodsList.FindMidPriceById(m_curId);
            if (m_midPrice == null)
            {
                m_MidPrice_Acet.text = "- -";
                m_MidPrice_Gold.text = "- -";
            }
            else
            {
                // Only prices above zero are printed, so a zero price and a missing median both
                // show "- -". Example: an ACET median of 0 and a gold median of 350 show "- -" and
                // "350".
                if (m_midPrice.m_MidPrice_Acet > 0)
                {
                    m_MidPrice_Acet.text = m_midPrice.m_MidPrice_Acet.ToString();
                }
                else
                {
                    m_MidPrice_Acet.text = "- -";
                }

                if (m_midPrice.m_MidPrice_Gold > 0)
                {
                    m_MidPrice_Gold.text = m_midPrice.m_MidPrice_Gold.ToString();
                }
                else
                {
                    m_MidPrice_Gold.text = "- -";
                }
            }
        }
        else
        {
            m_GoodsBg.overrideSprite = Resources.Load(StateValueParse.GetGoodsDataByID(m_curId).auction_Icon, typeof(Sprite)) as Sprite;
            m_GoodsBg.color = Color_White;
            m_TankBg.color = Color_Alpha;
            m_midPrice = m_AM.m_AllGoodsList.FindMidPriceById(m_curId);
            if (m_AM.m_AllGoodsList == null || m_midPrice == null)
            {
                m_MidPrice_Acet.text = "- -";
                m_MidPrice_Gold.text = "- -";
            }
            else
            {
                if (m_midPrice.m_MidPrice_Acet > 0)
                {
                    m_MidPrice_Acet.text = m_midPrice.m_MidPrice_Acet + "";
                }
                else
                {
                    m_MidPrice_Acet.text = "- -";
                }
                if (m_midPrice.m_MidPrice_Gold > 0)
                {
                    m_MidPrice_Gold.text = m_midPrice.m_MidPrice_Gold.ToString();
                }
                else
                {
                    m_MidPrice_Gold.text = "- -";
                }
            }
        }
    }
    /// <summary>
    /// Unlike UpdateData, this has no id 0 check and does not load the icon. It only resets the
    /// background colours and price texts, which is all the polling in Update needs.
    /// </summary>
    public void UpdateView()
    {
        if (m_AT == AuctionType.Assets)
        {
            m_TankBg.color = Color_White;
            m_GoodsBg.color = Color_Alpha;
            m_midPrice = m_AM.m_AllGoodsList.FindMidPriceById(m_curId);
            if (m_midPrice == null)
            {
                m_MidPrice_Acet.text = "- -";
                m_MidPrice_Gold.text = "- -";
            }
            else
            {
                if (m_midPrice.m_MidPrice_Acet > 0)
                {
                    m_MidPrice_Acet.text = m_midPrice.m_MidPrice_Acet + "";
                }
                else
                {
                    m_MidPrice_Acet.text = "- -";
                }

                if (m_midPrice.m_MidPrice_Gold > 0)
                {
                    m_MidPrice_Gold.text = m_midPrice.m_MidPrice_Gold.ToString();
                }
                else
                {
                    m_MidPrice_Gold.text = "- -";
                }
            }
        }
        else
        {
            m_GoodsBg.color = Color_White;
            m_TankBg.color = Color_Alpha;
            m_midPrice = m_AM.m_AllGoodsList.FindMidPriceById(m_curId);
            if (m_AM.m_AllGoodsList == null || m_midPrice == null)
            {
                m_MidPrice_Acet.text = "- -";
                m_MidPrice_Gold.text = "- -";
            }
            else
            {

                if (m_midPrice.m_MidPrice_Acet > 0)
                {
                    m_MidPrice_Acet.text = m_midPrice.m_MidPrice_Acet + "";
                }
                else
                {
                    m_MidPrice_Acet.text = "- -";
                }
                if (m_midPrice.m_MidPrice_Gold > 0)
                {
                    m_MidPrice_Gold.text = m_midPrice.m_MidPrice_Gold.ToString();
                }
                else
                {
                    m_MidPrice_Gold.text = "- -";
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // While no median is known, this lookup and a redraw run every frame, and the row shows "-
        // -" until a median appears.
        if (m_midPrice == null)
        {
            m_midPrice = m_AM.m_AllGoodsList.FindMidPriceById(m_curId);
            UpdateView();
        }
        // The flag is cleared before the redraw, so one set of m_isPair causes exactly one
        // UpdateView.
        if (m_midPrice != null && m_midPrice.m_isPair)
        {
            m_midPrice.m_isPair = false;
            UpdateView();
        }
    }

    /// <summary>
    /// 点击执行函数
    /// </summary>
    public virtual void ClickGo()
    {
        // The price is requested again just before the detail view opens for this id.
        m_AM.GetAuctionPrice((uint)m_curId);
        m_AM.OpenPriceDetail(m_curId);
    }
}
