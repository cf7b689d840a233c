/*
 * Drives one car-selection button. Start fills in the name and price from the StateValueParse
 * entry at m_curIndex. PitchOn and PitchOut show or hide the car and its detail panel. Update
 * enables or locks the button from KRManage's state and picks one of three sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtShowCar : MonoBehaviour
{
    public GameObject m_CarObj;

    public CarMsgDataGet m_CMDG;

    public int m_curIndex = 0;

	public KRManage m_KRM;

    public Image m_curIm;
    public Sprite[] m_Spr;

    protected Button m_Bt;

	public KRAudioCtrl m_KR_AC;

	public Text m_Head_Name;
	public Text m_Head_Cost;

    void Start ()
	{
        m_Bt = GetComponent<Button>();
		m_Head_Name.text = StateValueParse.m_KRData.m_KRDataList[m_curIndex].m_name;

		var moneyNum = StateValueParse.m_KRData.m_KRDataList [m_curIndex].m_money;
		var rmbNum = StateValueParse.m_KRData.m_KRDataList [m_curIndex].m_rmb;

		// A money price wins over an rmb price, and when both are zero a localized text replaces
		// the price.
		if(moneyNum != 0)
		{
			m_Head_Cost.text = moneyNum + "<size=25>ACET</size>";
		}
		else if(rmbNum != 0)
		{
			m_Head_Cost.text = rmbNum+"<size=25>"+ParXmlLanguage.LangList[142]+"</size>";
		}else{
			m_Head_Cost.text = ParXmlLanguage.LangList[371];
		}
    }

    public void PitchOn()
    {
        m_CarObj.SetActive(true);
        m_CMDG.gameObject.SetActive(true);
        m_CMDG.SetIndex(m_curIndex);
        m_curIm.overrideSprite = m_Spr[2];

		m_KR_AC.ClickPlay (m_curIndex);
    }

    public void PitchOut()
    {
        m_CarObj.SetActive(false);
        
        m_curIm.overrideSprite = m_Spr[0];
    }

    void Update ()
	{
        // With no active car and a zero countdown, the button is usable and keeps the selected
        // look (sprite 2). Otherwise it is locked: the running car's button shows sprite 0 and
        // every other button shows sprite 1.
        if (m_KRM.m_curCarState == false && m_KRM.m_curMoppingUpCountDownTime == 0)
        {
            m_Bt.enabled = true;
            if (m_curIm.overrideSprite != m_Spr[2])
            {
                m_curIm.overrideSprite = m_Spr[0];
            }
        }
        else
        {
            m_Bt.enabled = false;
            if(m_KRM.m_curCarIndex == m_curIndex)
            {
                m_curIm.overrideSprite = m_Spr[0];
            }
            else
            {
                m_curIm.overrideSprite = m_Spr[1];
            }
        }
    }
}
