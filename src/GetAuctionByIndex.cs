/*
 * Shows one auction entry as a row in one of the auction lists. ReLoad uses m_AuctionCtl to pick a
 * list on the tagged AuctionManage and takes the entry at m_curIndex. UpdateView then paints the
 * name, count, remaining time, seller, currency icon, fixed-price mark and prices. The Preemption
 * state gets its own background and colours. FixedUpdate counts a local timer down, and Update
 * repaints when the shared entry's isRepair flag is set. Once the timer runs out, Update asks the
 * manager for that single entry again and hides the row. Clicking stores the entry on the manager
 * as its current selection before the detail panels open.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GetAuctionByIndex : MonoBehaviour
{
    public AuctionControl m_AuctionCtl;

    /// <summary>
    /// Position of the entry inside whichever list m_AuctionCtl selects.
    /// </summary>
    public int m_curIndex;
    public AuctionGoodsUint m_curAGU;//每个竞拍物品的数据
    protected AuctionManage m_AM;

    public Image m_Bg;
    public Image m_HeadIm;
    public Text m_NameText;
    public Text m_Num;

    public Text m_RemainTime;

    public Text m_SellName;

    public Image m_isFixed;

    public Text m_UpPrice;
    public Text m_OutPrice;
    public Image m_PriceUint;

    /// <summary>
    /// Local countdown in seconds, seeded from remainTime in UpdateView and lowered in FixedUpdate.
    /// </summary>
    public float m_curTime;

    protected DateTime m_Dt;
    /// <summary>
    /// The default DateTime, used as a zero point so that adding a TimeSpan yields day, hour,
    /// minute and second fields.
    /// </summary>
    protected DateTime m_ZeroDt;

    /// <summary>
    /// Number of expiry requests since the row was enabled; one is enough to hide the row.
    /// </summary>
    protected int Count = 0;

    public Color ColorTime_Max;
    public Color ColorHead_Max;
    public Color ColorContent_Max;

    /// <summary>
    /// These colours are set in Awake, so they replace any values set in the inspector.
    /// </summary>
    void Awake()
    {
        ColorTime_Max = new Color(0.133f, 1f, 0.337f);
        ColorHead_Max = new Color(0.87f, 0.678f, 0.376f);
        ColorContent_Max = new Color(1f, 0.266f, 0.317f);
    }

    void Start()
    {
        Count = 0;
        m_ZeroDt = new DateTime();
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }

        if (m_Bg == null)
        {
            m_Bg = this.GetComponent<Image>();
        }
    }

    void OnEnable()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }

        if (m_Bg == null)
        {
            m_Bg = this.GetComponent<Image>();
        }

        ReLoad();
    }

    public void ReLoad()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }

        if (m_Bg == null)
        {
            m_Bg = this.GetComponent<Image>();
        }
        // Auctioning and Find read from the page list of the matching manager list. MyBuy and
        // MySell read only when their list is not empty. If no branch assigns an entry, m_curAGU
        // keeps its previous value.
        if (m_AuctionCtl == AuctionControl.Auctioning)
        {
            if (m_AM.m_AGList != null)
            {
                m_curAGU = m_AM.m_AGList.m_curList.m_AguList[m_curIndex];
            }
        }
        else if (m_AuctionCtl == AuctionControl.MyBuy)
        {
            if (m_AM != null && m_AM.m_MyBS != null && m_AM.m_MyBS.m_MyBuyList.Count > 0)
            {
                m_curAGU = m_AM.m_MyBS.m_MyBuyList[m_curIndex];
            }
        }
        else if (m_AuctionCtl == AuctionControl.MySell)
        {
            if (m_AM != null && m_AM.m_MyBS != null && m_AM.m_MyBS.m_MySellList.Count > 0)
            {
                m_curAGU = m_AM.m_MyBS.m_MySellList[m_curIndex];
            }
        }
        else if (m_AuctionCtl == AuctionControl.Find)
        {
            if (m_AM.m_FindList != null)
            {
                m_curAGU = m_AM.m_FindList.m_curList.m_AguList[m_curIndex];
            }
        }

        if (m_AM != null)
        {
            UpdateView();
        }
    }

    /// <summary>
    /// 入口更新界面
    /// </summary>
    public void UpdateView()
    {
        // An id of 0 counts as an empty entry, and the row is left unpainted.
        if (m_curAGU.m_id != 0)
        {
            m_HeadIm.overrideSprite = AssetLoad.ABFile.LoadAsset<Sprite>(m_curAGU.icon);
            m_HeadIm.SetNativeSize();
            m_NameText.text = m_curAGU.name;
            m_NameText.color = Color.white;
            m_Num.text = m_curAGU.num.ToString();
            m_Num.color = Color.white;
            // remainTime is in seconds, as FixedUpdate counts it down.
            TimeSpan ts = TimeSpan.FromSeconds(m_curAGU.remainTime);
            // For example, 90061 seconds lands on day 2 at 01:01:01, which the format below shows
            // as 25:01:01.
            m_Dt = m_ZeroDt + ts;
            // Restarts the local countdown from the server value each time the row is repainted.
            m_curTime = m_curAGU.remainTime;
            // Days are folded into hours so the display does not wrap at 24 hours; the zero date is
            // day 1.
            m_RemainTime.text = string.Format("{0:d2}:{1:d2}:{2:d2}", ((m_Dt.Day - 1) * 24 + m_Dt.Hour), m_Dt.Minute, m_Dt.Second);
            m_RemainTime.color = Color.white;
            m_SellName.text = m_curAGU.peopleName;
            m_SellName.color = Color.white;
           
            // ACET prices use the "r1" icon and every other currency uses "r2".
            if (m_curAGU.m_CoinType == MoneyType.ACET)
            {
                m_PriceUint.overrideSprite = Resources.Load("r1", typeof(Sprite)) as Sprite;
            }
            else
            {
                m_PriceUint.overrideSprite = Resources.Load("r2", typeof(Sprite)) as Sprite;
            }


                if (m_curAGU.isFixed)
            {
                m_isFixed.enabled = true;
            }
            else
            {
                m_isFixed.enabled = false;
            }
            // A Preemption entry shows a fixed text in the upper price field and the max price
            // below it, in the highlight colours.
            if (m_curAGU.m_AS == AuctionState.Preemption)
            {
                m_Bg.overrideSprite = Resources.Load("K1", typeof(Sprite)) as Sprite;
                m_RemainTime.color = ColorTime_Max;
                m_UpPrice.text = ParXmlLanguage.LangList[553];
                m_UpPrice.color = Color.white;
                m_UpPrice.color = ColorHead_Max;
                // When both the max price and the max point price are 0, the placeholder "- - -"
                // is shown.
                if (m_curAGU.maxPrice != 0 || m_curAGU.maxPricePoint != 0)
                {
                    if (m_curAGU.m_CoinType == MoneyType.ACET)
                    {
                        m_OutPrice.text = m_curAGU.GetMaxPriceStr();
                    }
                    else
                    {
                        m_OutPrice.text = m_curAGU.GetMaxPriceStr();
                    }
                }
                else
                {
                    m_OutPrice.text = "- - -";
                }
                m_OutPrice.color = ColorContent_Max;
            }
            else
            {
                // Every other state shows the current price above and the max price below, all in
                // white.
                m_Bg.overrideSprite = Resources.Load("K0", typeof(Sprite)) as Sprite;
                if (m_curAGU.m_CoinType == MoneyType.ACET)
                {
                    m_UpPrice.text = m_curAGU.GetCurPriceStr();
                }
                else
                {
                    m_UpPrice.text = m_curAGU.GetCurPriceStr();
                }
                m_UpPrice.fontSize = 30;
                m_RemainTime.color = Color.white;
                m_UpPrice.color = Color.white;
                m_OutPrice.color = Color.white;

                if (m_curAGU.maxPrice != 0 || m_curAGU.maxPricePoint != 0)
                {
                    if (m_curAGU.m_CoinType == MoneyType.ACET)
                    {
                        m_OutPrice.text = m_curAGU.GetMaxPriceStr();
                    }
                    else
                    {
                        m_OutPrice.text = m_curAGU.GetMaxPriceStr();
                    }
                }
                else
                {
                    m_OutPrice.text = "- - -";
                }
            }
            // Both branches end with the same lower price font size.
            m_OutPrice.fontSize = 40;
        }
    }

    #region HotFix
    /// <summary>
    /// Resets the expiry count so a re-enabled row starts visible; OnEnable then calls ReLoad,
    /// which reseeds the timer.
    /// </summary>
    private void OnDisable()
    {
        Count = 0;
    }

    /// <summary>
    /// Repaints only the parts that depend on state and price: background, colours and price texts.
    /// Name, count, seller and time are not touched. Update calls this when isRepair is set on the
    /// shared entry.
    /// </summary>
    public void UpdateDataView()
    {
        if (m_curAGU.m_AS == AuctionState.Preemption)
        {
            m_Bg.overrideSprite = Resources.Load("K1", typeof(Sprite)) as Sprite;
            m_RemainTime.color = ColorTime_Max;
            m_UpPrice.text = ParXmlLanguage.LangList[553];
            m_UpPrice.color = ColorHead_Max;
            if (m_curAGU.maxPrice != 0 || m_curAGU.maxPricePoint != 0)
            {
                if (m_curAGU.m_CoinType == MoneyType.ACET)
                {
                    m_OutPrice.text = m_curAGU.GetMaxPriceStr();
                }
                else
                {
                    m_OutPrice.text = m_curAGU.GetMaxPriceStr();
                }
            }
            else
            {
                m_OutPrice.text = "- - -";
            }
            m_OutPrice.color = ColorContent_Max;
        }
        else
        {
            m_Bg.overrideSprite = Resources.Load("K0", typeof(Sprite)) as Sprite;
            if (m_curAGU.m_CoinType == MoneyType.ACET)
            {
                m_UpPrice.text = m_curAGU.GetCurPriceStr();
            }
            else
            {
                m_UpPrice.text = m_curAGU.GetCurPriceStr();
            }
            m_UpPrice.fontSize = 30;
            m_RemainTime.color = Color.white;
            m_UpPrice.color = Color.white;
            m_OutPrice.color = Color.white;
            
            if (m_curAGU.maxPrice != 0 || m_curAGU.maxPricePoint != 0)
            {
                if (m_curAGU.m_CoinType == MoneyType.ACET)
                {
                    m_OutPrice.text = m_curAGU.GetMaxPriceStr();
                }
                else
                {
                    m_OutPrice.text = m_curAGU.GetMaxPriceStr();
                }
            }
            else
            {
                m_OutPrice.text = "- - -";
            }
        }
        m_OutPrice.fontSize = 40;
    }

    public void ClickJoin()
    {
        // Must be stored before the detail opens, since GoodsDetailManage reads m_curSelectAGU
        // when it is enabled.
        m_AM.m_curSelectAGU = m_curAGU;
        GoDetail();
    }

    public void GoDetail()
    {
        // The joiner count is requested before the buy panel opens; GoodsDetailManage shows joiner
        // info through the handler it adds to the manager's AuctionMsg.
        m_AM.GetAuctionJoinerNum(m_curAGU.m_uid);
        m_AM.OpenAuctionPanel_Buy(m_curAGU);
    }

    public void JoinFixed()
    {
        m_AM.OpenDetail();
    }
    #endregion

    void Update()
    {
        // A row with no entry keeps calling ReLoad every frame until one is assigned.
        if (m_curAGU != null)
        {
            // The flag is cleared after repainting, so each change is painted once.
            if (m_curAGU.isRepair)
            {
                UpdateDataView();
                m_curAGU.isRepair = false;
            }
            // Once time is out, a request is sent and counted. With Count at 1 the row hides in
            // the same frame, which stops further requests.
            if (m_curTime <= 0)
            {
                Count++;
                m_AM.GetAuctionSingle(m_curAGU.m_uid);
            }
            if (Count >= 1)
            {
                this.gameObject.SetActive(false);
            }
        }
        else {
            ReLoad();
        }
    }

    private void FixedUpdate()
    {
        if (m_curAGU != null)
        {
            // The timer drops by fixedDeltaTime, and the cast drops the fraction, so 59.7 seconds
            // shows as 59.
            if (m_curTime >0)
            {
                m_curTime -= Time.fixedDeltaTime;
                m_RemainTime.text = TimeTick.EasyTimeToTick((uint)m_curTime);
               
            }
            else
            {
                // On expiry the shared entry's remainTime is also set to 0, so a later UpdateView
                // does not restart the timer.
                m_RemainTime.text = "00:00:00";
                m_curAGU.remainTime = 0;
            }
        }
    }
}
