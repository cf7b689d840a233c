/*
 * Price detail panel for the id in m_AM.m_SelectGoodsId. OnEnable resets the price bounds and
 * finds the two trend LineRenderers on the tagged overlap camera. It shows the tank or goods
 * detail container and draws both trend lines if the manager already has the item's GoodsInfo.
 * Otherwise, Update keeps looking the info up and draws once it appears. SetLine scales both lines
 * by one shared power of ten, labels the ten axis ticks, and shows the latest ACET and gold prices
 * with their bidder names. OnDisable empties both lines and hides both containers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;

/// <summary>
/// 设置详细列表
/// </summary>
public class SetDetailPrice : MonoBehaviour
{

    /// <summary>
    /// Highest and lowest trend values for each currency. OnEnable resets them to 0, and they stay
    /// 0 for a currency with no trend values.
    /// </summary>
    [SerializeField]
    private uint m_Max_Acet = 0;
    [SerializeField]
    private uint m_Min_Acet = 0;
    [SerializeField]
    private uint m_Max_Gold = 0;
    [SerializeField]
    private uint m_Min_Gold = 0;

    /// <summary>
    /// acet连线
    /// </summary>
    public LineRenderer m_Line_Acet;
    /// <summary>
    /// 点券连线
    /// </summary>
    public LineRenderer m_Line_Gold;
    /// <summary>
    /// X坐标轴刻度
    /// </summary>
    public float[] XPos = new float[11] { 0f, -0.462f, -0.926f, -1.39f, -1.854f, -2.318f, -2.781f, -3.243f, -3.709f, -4.172f, -4.63f };

    /// <summary>
    /// The ten axis labels. SetLine fills them with the multiples 1 to 10 of one step.
    /// </summary>
    public Text[] m_AllText = new Text[10];
    /// <summary>
    /// 拍卖管理
    /// </summary>
    public AuctionManage m_AM;

    /// <summary>
    /// 父级容器-坦克
    /// </summary>
    public GameObject m_Tank;
    /// <summary>
    /// 父级容器-物品
    /// </summary>
    public GameObject m_Goods;

    /// <summary>
    /// 当前出价玩家，ACET货币
    /// </summary>
    public Text m_curPriceName_ACET;
    /// <summary>
    /// 当前出价玩家，金币
    /// </summary>
    public Text m_curPriceName_Gold;
    /// <summary>
    /// 当前出价, ACET货币
    /// </summary>
    public Text m_curPrice_Acet;
    /// <summary>
    /// 当前出价，金币
    /// </summary>
    public Text m_curPrice_Gold;

    /// <summary>
    /// 价格走势信息
    /// </summary>
    public GoodsInfo m_curPriceInfo;
    /// <summary>
    /// 当前ID
    /// </summary>
    public int m_curSelectId;
    // Use this for initialization
    void Start()
    {
        if (m_Line_Acet == null)
        {
            m_Line_Acet = GameObject.FindGameObjectWithTag("OverlapCamera").GetComponent<OverlapCamCtrl>().m_Line_Acet.GetComponent<LineRenderer>();
        }
        if (m_Line_Gold == null)
        {
            m_Line_Gold = GameObject.FindGameObjectWithTag("OverlapCamera").GetComponent<OverlapCamCtrl>().m_Line_Gold.GetComponent<LineRenderer>();
        }
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
    }
    public void OnEnable()
    {
        m_Max_Acet = 0;
        m_Max_Gold = 0;
        m_Min_Acet = 0;
        m_Min_Gold = 0;
        if (m_Line_Acet == null)
        {
            m_Line_Acet = GameObject.FindGameObjectWithTag("OverlapCamera").GetComponent<OverlapCamCtrl>().m_Line_Acet.GetComponent<LineRenderer>();
        }
        if (m_Line_Gold == null)
        {
            m_Line_Gold = GameObject.FindGameObjectWithTag("OverlapCamera").GetComponent<OverlapCamCtrl>().m_Line_Gold.GetComponent<LineRenderer>();
        }
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        // The id is copied here, so SetLine and Update keep using it even if the manager's
        // selection changes while the panel is open.
        m_curSelectId = m_AM.m_SelectGoodsId;
        m_curPriceInfo = m_AM.m_AllGoodsList.FindGoodsInfoById((uint)m_curSelectId);
        UpdateData();
    }

    public void UpdateData()
    {
        // A five-digit id opens the tank container, and any other length opens the goods
        // container; each gets Init with the id. Example: 10023 opens the tank, and 507 opens the
        // goods. This method only activates a container, so OnDisable hiding both is what keeps
        // the other one off next time.
        if (m_AM.m_SelectGoodsId.ToString().Length != 5)
        {
            m_Goods.SetActive(true);
            m_Goods.GetComponent<SetItemDetail>().Init(m_curSelectId);
        }
        else
        {
            m_Tank.SetActive(true);
            m_Tank.GetComponent<SetItemDetail>().Init(m_curSelectId);
        }
        if (m_curPriceInfo != null)
        {
            SetLine();
        }
    }

    public void SetLine()
    {
        m_Line_Acet.positionCount = 11;
        m_Line_Gold.positionCount = 11;
        if (m_curPriceInfo.m_Trend_Acet.m_ListTrendValue.Count != 0)
        {

            m_Max_Acet = m_curPriceInfo.m_Trend_Acet.m_ListTrendValue.Max();
            m_Min_Acet = m_curPriceInfo.m_Trend_Acet.m_ListTrendValue.Min();
        }
        if (m_curPriceInfo.m_Trend_Gold.m_ListTrendValue.Count != 0)
        {

            m_Max_Gold = m_curPriceInfo.m_Trend_Gold.m_ListTrendValue.Max();
            m_Min_Gold = m_curPriceInfo.m_Trend_Gold.m_ListTrendValue.Min();
        }
        // The scale comes from the digit count of the larger of the two maxima. Example: an ACET
        // max of 3500 (4 digits) and a gold max of 120 (3 digits) give 4 digits. That makes
        // deltaHeight 1000, the labels read 1000 to 10000, and a value of 2500 is drawn at height
        // 2500 / 1000 × 0.285 = 0.7125. With both maxima at 0, the count is 1 and the step is 1.
        int deltaLenth = m_Max_Acet.ToString().Length > m_Max_Gold.ToString().Length ? m_Max_Acet.ToString().Length : m_Max_Gold.ToString().Length;
        float deltaHeight = Mathf.Pow(10, deltaLenth - 1);
        uint step = (uint)deltaHeight;
        for (int i = 0; i < 10; i++)
        {
            m_AllText[i].text = ((i + 1) * step).ToString();
        }
        // Each line always has 11 points, with the newest value last. Point 0 and every point
        // before the data begins sit at height 0. Example: with 4 values, points 1 to 6 are 0 and
        // points 7 to 10 take values 0 to 3 through i - 11 + 4. With 11 or more values, points 1
        // to 10 take the last ten values.
        for (int i = 0; i < 11; i++)
        {
            if (i == 0 || i <= (10 - m_curPriceInfo.m_Trend_Acet.m_ListTrendValue.Count))
            {
                m_Line_Acet.SetPosition(i, new Vector3(0, 0, XPos[i]));
            }
            else
            {
                m_Line_Acet.SetPosition(i, new Vector3(0, m_curPriceInfo.m_Trend_Acet.m_ListTrendValue[i - 11 + m_curPriceInfo.m_Trend_Acet.m_ListTrendValue.Count] / deltaHeight * 0.285f, XPos[i]));
            }
        }
        for (int i = 0; i < 11; i++)
        {
            if (i == 0 || i <= (10 - m_curPriceInfo.m_Trend_Gold.m_ListTrendValue.Count))
            {
                m_Line_Gold.SetPosition(i, new Vector3(0, 0, XPos[i]));
            }
            else
            {
                m_Line_Gold.SetPosition(i, new Vector3(0, m_curPriceInfo.m_Trend_Gold.m_ListTrendValue[i - 11 + m_curPriceInfo.m_Trend_Gold.m_ListTrendValue.Count] / deltaHeight * 0.285f, XPos[i]));
            }
        }
        // The bidder name for each currency is taken from the GoodsInfo and shown as text.
        m_curPriceName_ACET.text = m_curPriceInfo.m_PlayerName_acet.ToString();
        m_curPriceName_Gold.text = m_curPriceInfo.m_PlayerName_gold.ToString();
        // The current price is the last trend value. An empty trend leaves the label blank instead
        // of showing 0.
        if (m_curPriceInfo.m_Trend_Acet.m_ListTrendValue.Count != 0)
        {
            m_curPrice_Acet.text = m_curPriceInfo.m_Trend_Acet.m_ListTrendValue[m_curPriceInfo.m_Trend_Acet.m_ListTrendValue.Count - 1] + " ACET";
        }
        else
        {
            m_curPrice_Acet.text = string.Empty;
        }
        if (m_curPriceInfo.m_Trend_Gold.m_ListTrendValue.Count != 0)
        {
            m_curPrice_Gold.text = m_curPriceInfo.m_Trend_Gold.m_ListTrendValue[m_curPriceInfo.m_Trend_Gold.m_ListTrendValue.Count - 1] + " " + ParXmlLanguage.LangList[50];
        }
        else
        {
            m_curPrice_Gold.text = string.Empty;
        }
    }
    /// <summary>
    /// Setting the point count to 0 removes both trends from view, and the null checks cover lines
    /// that were never found. Both containers are hidden so the next UpdateData shows only the
    /// right one.
    /// </summary>
    public void OnDisable()
    {
        if (m_Line_Acet != null)
            m_Line_Acet.positionCount = 0;
        if (m_Line_Gold != null)
            m_Line_Gold.positionCount = 0;
        m_Tank.SetActive(false);
        m_Goods.SetActive(false);
    }
    private void Update()
    {
        // Waits for the trend data to arrive, then draws it once for each m_isPair signal.
        if (m_curPriceInfo == null)
        {
            m_curPriceInfo = m_AM.m_AllGoodsList.FindGoodsInfoById((uint)m_curSelectId);
        }
        if (m_curPriceInfo != null && m_curPriceInfo.m_isPair)
        {
            SetLine();
            m_curPriceInfo.m_isPair = false;
        }
    }
}
