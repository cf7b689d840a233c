/*
 * Fills the purchase confirmation text for the auction item currently selected in AuctionManage.
 * On each enable it also copies that item's uid, maximum price and coin type into AuctionCtrl.
 * Missing references are resolved from the AuctionManage-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;
using TankClient;

public class SetInfoStr : MonoBehaviour
{
    public AuctionManage m_AM;
	public Text m_Text;
    public AuctionCtrl m_AC;
    // Use this for initialization
    void Start ()
    {
		if (m_Text == null)
        {
			m_Text = GetComponent<Text> ();
		}
		if (m_AM == null)
        {
			m_AM = GameObject.FindGameObjectWithTag ("AuctionManage").GetComponent<AuctionManage>();
		}
        if (m_AC == null)
        {
            m_AC = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionCtrl>();
        }
    }

    void OnEnable()
    {
		// These lookups repeat those in Start because Unity calls OnEnable before Start, and the
		// calls below need them on the first enable.
		if (m_Text == null)
        {
			m_Text = GetComponent<Text> ();
		}
		if (m_AM == null)
        {
			m_AM = GameObject.FindGameObjectWithTag ("AuctionManage").GetComponent<AuctionManage>();
		}
        if (m_AC == null)
        {
            m_AC = GameObject.FindGameObjectWithTag("AuctionManage").GetComponent<AuctionCtrl>();
        }
        // AuctionCtrl is updated before the text is built, each time the object is enabled.
        m_AC.SetGoodsIDBuy(m_AM.m_curSelectAGU.m_uid);
        m_AC.SetGoodsMaxPrice();
        m_AC.SetMoneyType(m_AM.m_curSelectAGU.m_CoinType);
        // Coin prices have a whole part and a fractional part in 1e-7 units shown to four digits, e.g. maxPrice
        // 15 with maxPricePoint 500000 shows as 15.0500.
        if (m_AM.m_curSelectAGU.m_CoinType== MoneyType.ACET)
        {
            // For ACET the price goes through GetMaxPriceStr with a literal ACET suffix; other
            // coin types print maxPrice as is, followed by LangList[50].
            m_Text.text = ParXmlLanguage.LangList[420] + m_AM.m_curSelectAGU.name + ParXmlLanguage.LangList[421] + m_AM.m_curSelectAGU.GetMaxPriceStr() + "ACET" + ParXmlLanguage.LangList[422];
        }
        else
        {
            m_Text.text =ParXmlLanguage.LangList[420]+ m_AM.m_curSelectAGU.name + ParXmlLanguage.LangList[421] + m_AM.m_curSelectAGU.maxPrice + ParXmlLanguage.LangList[50] + ParXmlLanguage.LangList[422];
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
