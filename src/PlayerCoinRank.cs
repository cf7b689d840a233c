/*
 * Fills one rank row for the local player from PeopleData: the rank goes in m_txt[0], the name in
 * m_txt[1] and a value in m_txt[2]. Ranks 1 to 3 replace the rank number with a background color
 * and the sprite "1", "2" or "3". Every other rank keeps its number and gets sprite "4".
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCoinRank : MonoBehaviour
{
    public Text[]                           m_txt;
    protected string                        headStr = "ACE_00";
    public Image                            m_Im;
    public Image                            m_BG;

    // Use this for initialization
    void Start()
    {
       
    }
    public void UpdateData()
    {
        m_txt[1].text = PeopleData.GetInstance().m_Attribute.m_strRoleName;
        // uint.MaxValue marks an unranked player. In that case a language-list text is shown
        // instead of a number, and the value comes from the ACET attributes.
        if (PeopleData.GetInstance().m_CoinRR.m_dwRank == uint.MaxValue)
        {
            m_txt[0].text = ParXmlLanguage.LangList[0x3D];
            // The point value is padded to seven digits and only the first four are kept. For
            // example, 4560000 with m_dwACET 5 gives "5.4560", and 123 gives "0000".
            m_txt[2].text = PeopleData.GetInstance().m_Attribute.m_dwACET + "."
                + PeopleData.GetInstance().m_Attribute.m_dwACETPoint.ToString("0000000").Substring(0, 4);
        }
        else
        {
            m_txt[0].text = PeopleData.GetInstance().m_CoinRR.m_dwRank.ToString();
            m_txt[2].text = PeopleData.GetInstance().m_CoinRR.m_dwValue.ToString() + "."
                + PeopleData.GetInstance().m_CoinRR.m_dwBlueVip.ToString("0000000").Substring(0, 4);
        }

        // These checks run after the text above is set, so they overwrite m_txt[0]. m_BG keeps its
        // old color for ranks outside the top three.
        if(PeopleData.GetInstance().m_CoinRR.m_dwRank == 1)
        {
            m_txt[0].text = string.Empty;
            // Color components are given on a 0–255 scale and divided by 255 to get Unity's 0–1
            // range.
            m_BG.color = new Color(216f / 255f, 142f / 255f, 26f / 255f, 255f / 255f);
            m_Im.overrideSprite = Resources.Load("1", typeof(Sprite)) as Sprite;
        }
        else if (PeopleData.GetInstance().m_CoinRR.m_dwRank == 2)
        {
            m_txt[0].text = string.Empty;
            m_BG.color = new Color(164f / 255f, 164f / 255f, 164f / 255f, 255f / 255f);
            m_Im.overrideSprite = Resources.Load("2", typeof(Sprite)) as Sprite;
        }
        else if (PeopleData.GetInstance().m_CoinRR.m_dwRank == 3)
        {
            m_txt[0].text = string.Empty;
            m_BG.color = new Color(180f / 255f, 90f / 255f, 18f / 255f,255f/255f);
            m_Im.overrideSprite = Resources.Load("3", typeof(Sprite)) as Sprite;
        }
        else
        {
            m_Im.overrideSprite = Resources.Load("4", typeof(Sprite)) as Sprite;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
