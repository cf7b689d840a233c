/*
 * Shows the end-of-run reward popup. Every frame it rebuilds the background sprite and text from
 * KRManage's reward type and value. When HangUp.m_isHandUp is set, it sends the next start request
 * through SystemCostSet one second after opening and then closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndImaAnim : MonoBehaviour {

    public KRManage m_KRM;
    public Text m_Text;

    public Animator m_Anim;

    public Image m_BgImage;

    public SystemCostSet m_SysCost;

    float m_curTime;
	// Use this for initialization
	void Start () {
		
	}
    private void OnEnable()
    {
        m_Anim.Play("EndWin_Pop");
    }
    void OnDisable()
    {
        // Restores the default popup background and clears the timer, so the next opening starts
        // from zero.
        m_BgImage.overrideSprite = Resources.Load("PopWinBG", typeof(Sprite)) as Sprite;
        m_curTime = 0;
    }
    // Update is called once per frame
    void Update () {
        if (m_KRM.m_RT == RewardType.GAME_POINT)
            {
            m_BgImage.overrideSprite = Resources.Load("integral", typeof(Sprite)) as Sprite;
			m_Text.text = ParXmlLanguage.LangList[39] + " + " + m_KRM.m_Value;
        }
        else if (m_KRM.m_RT == RewardType.ACET)
        {
            m_BgImage.overrideSprite = Resources.Load("acet",typeof(Sprite)) as Sprite;
            m_Text.text = "ACET + " + m_KRM.m_Value;
            if (m_KRM.m_ValueEx > 0)
            {
                // The fraction is padded to seven digits and cut to its own digit count, capped at
                // four; 1234567 gives "0000000" format "1234567" and shows ".1234".
                m_Text.text += "." + (m_KRM.m_ValueEx.ToString().Length >= 4 ? m_KRM.m_ValueEx.ToString("0000000").Substring(0, 4) : m_KRM.m_ValueEx.ToString("0000000").Substring(0, m_KRM.m_ValueEx.ToString().Length));
            }
        }
        else if (m_KRM.m_RT == RewardType.VEHICLE)
        {
            m_BgImage.overrideSprite = Resources.Load(StateValueParse.GetAssetData((int)m_KRM.m_Value).m_smallicon,typeof(Sprite)) as Sprite;
            m_Text.text = StateValueParse.GetAssetData((int)m_KRM.m_Value).m_Name + " X " + 1;
        }
	}
    private void LateUpdate()
    {
        // m_curTime counts only while HangUp.m_isHandUp is set. A value of 0 or less in
        // HangUp.m_curID is sent as 1.
        if (HangUp.m_isHandUp)
        {
            m_curTime += Time.deltaTime;
            if (m_curTime > 1)
            {
                m_curTime = 0;
                m_SysCost.SetText(HangUp.m_curID > 0 ? HangUp.m_curID : 1);
                m_SysCost.SetSendMsg();
                this.gameObject.SetActive(false);
            }
        }
    }
}
