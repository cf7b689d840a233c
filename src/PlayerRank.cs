/*
 * Fills the player's own ranking row from the PeopleData singleton, putting rank, role name, score
 * and reward into the m_txt slots and giving ranks 1 to 3 a medal sprite and tinted background.
 * Nothing refreshes on its own; callers must invoke UpdateData.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerRank : MonoBehaviour {

	/// <summary>
	/// Used by index: 0 rank, 1 role name, 2 score, 3 reward, so at least four entries are needed.
	/// </summary>
	public Text[] m_txt ;
	public Image m_Im;
	public Image m_BG;

	protected string headStr="ACE_00";

	// Use this for initialization
	void Start () {

	}

	public void UpdateData()
	{
        // uint.MaxValue means unranked: dashes, zero reward and GetRoleTop text replace the stored
        // values.
        if (PeopleData.GetInstance().m_RR.m_dwRank == uint.MaxValue)
        {
            m_txt[0].text = "- -";
            m_txt[3].text = "+0.0000";
            m_txt[2].text = PeopleData.GetInstance().GetRoleTop();
        }
        else
        {
            m_txt[0].text = PeopleData.GetInstance().m_RR.m_dwRank.ToString();
			// Four decimals, so a reward of 1.5 shows as "+1.5000".
			m_txt[3].text = "+" + PeopleData.GetInstance().GetRewardValue((int)PeopleData.GetInstance().m_RR.m_dwRank).ToString("#0.0000");
            m_txt[2].text = PeopleData.GetInstance().m_RR.m_dwValue.ToString();
        }

        m_txt[1].text = PeopleData.GetInstance().m_Attribute.m_strRoleName;

        // The top three hide the rank number and load a Resources sprite named after the rank.
        if (PeopleData.GetInstance().m_RR.m_dwRank==1)
        {
			m_txt [0].text = string.Empty;
			m_BG.color = new Color (216.0f/255.0f, 142.0f/255.0f, 26.0f/255.0f, 255.0f/255.0f);
            m_Im.overrideSprite = (Resources.Load("1", typeof(Sprite)) as Sprite);
        }
        else if (PeopleData.GetInstance().m_RR.m_dwRank == 2)
        {
			m_txt [0].text = string.Empty;
			m_BG.color = new Color (164.0f/255.0f, 164.0f/255.0f, 164.0f/255.0f, 255.0f/255.0f);
            m_Im.overrideSprite = (Resources.Load("2", typeof(Sprite)) as Sprite);
        }
        else if (PeopleData.GetInstance().m_RR.m_dwRank == 3)
        {
			m_txt [0].text = string.Empty;
			m_BG.color = new Color (180.0f/255.0f, 90.0f/255.0f, 18.0f/255.0f, 255.0f/255.0f);
            m_Im.overrideSprite = (Resources.Load("3", typeof(Sprite)) as Sprite);
        }
        else
        {
            // Any other rank, unranked included, keeps the current background color.
            m_Im.overrideSprite = (Resources.Load("4", typeof(Sprite)) as Sprite);
        }
	}

	// Update is called once per frame
	void Update () {
	
	}
}
