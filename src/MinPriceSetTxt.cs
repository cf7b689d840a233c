/*
 * Works out the lowest allowed next bid for the manager's selected entry each time it is enabled.
 * It writes that bid into the AuctionCtrl on the same tagged object and shows it with the currency
 * name. The step is the "price" cost ratio times the current price, never less than 1. The bid is
 * the current price plus the step, rounded up. In every state except General, the bid is also
 * capped at the max price.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinPriceSetTxt : MonoBehaviour
{
    public Text m_Txt;
    public Text m_Tail;
    public AuctionManage m_AM;
    public AuctionCtrl m_AC;
    private float m_curSkr;
    private float m_curMinPrice;

    void Start()
    {
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        if (m_Txt == null)
        {
            m_Txt = this.GetComponent<Text>();
        }
        if (m_AC == null)
        {
            m_AC = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionCtrl>();
        }
    }

    private void OnEnable()
    {
        if (m_AC == null)
        {
            m_AC = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionCtrl>();
        }
        if (m_AM == null)
        {
            m_AM = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionManage>();
        }
        if (m_Txt == null)
        {
            m_Txt = this.GetComponent<Text>();
        }

        // For example, a ratio of 0.05 on a current price of 100 gives a step of 5 and a minimum
        // of 105. On a price of 10 the step of 0.5 is raised to 1, giving 11.
        m_curSkr = StateValueParse.GetCostByName("price").cost * m_AM.m_curSelectAGU.GetCurPrice();
        if (m_curSkr <= 1)
        {
            m_curSkr = 1;
        }
        m_curMinPrice = m_AM.m_curSelectAGU.GetCurPrice() + m_curSkr;
        m_AC.m_curMinPrice = Mathf.Ceil(m_curMinPrice);//直接给Input进行赋值，确保当前价有值
        // For example, current 100 plus step 5 with a max of 103 makes 103 the minimum.
        if (m_AM.m_curSelectAGU.m_AS != AuctionState.General && m_AC.m_curMinPrice > m_AM.m_curSelectAGU.GetMaxPrice())
        {
            m_AC.m_curMinPrice = m_AM.m_curSelectAGU.maxPrice;
            m_curMinPrice = m_AC.m_curMinPrice;
        }
        // The label shows the rounded-up value, followed by " ACET" or the language entry for the
        // other currency.
        m_Txt.text = ParXmlLanguage.LangList[477] + Mathf.Ceil(m_curMinPrice) + (m_AM.m_curSelectAGU.m_CoinType == MoneyType.ACET ? " ACET" : " " + ParXmlLanguage.LangList[50]);
        m_Tail.text = m_AM.m_curSelectAGU.m_CoinType == MoneyType.ACET ? "ACET" : ParXmlLanguage.LangList[50];
    }

    void Update()
    {
    }
}
