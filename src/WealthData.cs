/*
 * Fills one row of the coin ranking from PeopleData's m_CoinRR list when it starts, setting the
 * rank number, the name, a value string and a head sprite. Rows count from the end of the list.
 * The top three ranks hide their number and get their own background color and sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class WealthData : MonoBehaviour
{
    public int index;
    public Text[] m_Txt;
    public Image m_Head;
    public PlayerRankItem m_curRank;

    Image m_BG;

    void Start ()
    {
        m_BG = GetComponent<Image>();
        // The rank is Count - index and the item sits at Count - index - 1. With Count 10, index 9
        // gives rank 1 and item 0, and index 0 gives rank 10 and item 9.
        m_curRank = PeopleData.GetInstance().GetCoinItemByIndex(PeopleData.GetInstance().m_CoinRR.m_listRank.Count - index - 1);
        m_Txt[0].text = string.Empty + (PeopleData.GetInstance().m_CoinRR.m_listRank.Count - index);
        m_Txt[1].text = m_curRank.m_strName;
        string str;
        if (m_curRank.m_dwBlueVip == 0)
        {
            str = "0000";
        }
        else
        {
             // The value is padded to at least seven digits and the first four are kept: 1234
             // becomes "0001234" and then "0001", while 12345678 becomes "1234".
             str = m_curRank.m_dwBlueVip.ToString("0000000").Substring(0 , 4);
        }
        // The value and those four digits are joined with a dot, so 5 and "0001" give "5.0001".
        m_Txt[2].text = m_curRank.m_dwValue.ToString() + "."+ str;
        if (PeopleData.GetInstance().m_CoinRR.m_listRank.Count - index == 1)
        {
            m_Txt[0].text = string.Empty;
            m_BG.color = new Color(216.0f / 255.0f, 142.0f / 255.0f, 26.0f / 255.0f, 1);
            m_Head.overrideSprite = Resources.Load("1", typeof(Sprite)) as Sprite;
        }
        else if (PeopleData.GetInstance().m_CoinRR.m_listRank.Count - index == 2)
        {
            m_Txt[0].text = string.Empty;
            m_BG.color = new Color(164.0f / 255.0f, 164.0f / 255.0f, 164.0f / 255.0f, 1);
            m_Head.overrideSprite = Resources.Load("2", typeof(Sprite)) as Sprite;
        }
        else if (PeopleData.GetInstance().m_CoinRR.m_listRank.Count - index == 3)
        {
            m_Txt[0].text = string.Empty;
            m_BG.color = new Color(180.0f / 255.0f, 90.0f / 255.0f, 18.0f / 255.0f, 1);
            m_Head.overrideSprite = Resources.Load("3", typeof(Sprite)) as Sprite;
        }
        else
        {
            // Ranks below three keep their number and the default background.
            m_Head.overrideSprite = Resources.Load("4", typeof(Sprite)) as Sprite;
        }
    }

    void Update ()
    {

    }
}
