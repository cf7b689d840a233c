/*
 * Draws the countdown ring and text for one mission slot while KRManage reports a car out on that
 * slot. The remaining time comes from TankAllTime and is counted down every physics step. It is
 * reloaded when the slot first becomes active and whenever the static m_bUpdate flag is raised.
 * Other slots hide their ring and clear their text.
 */
using UnityEngine;
using UnityEngine.UI;
using OurGame.GlobalVariable;

public class KR_Timetick : MonoBehaviour {
    /// <summary>
    /// Set from outside when fresh data arrives; the first active slot that sees it reloads its
    /// time and clears it.
    /// </summary>
    public static bool m_bUpdate = false;//是否收到数据，刷新

    public KRManage m_KRM;
    public int m_curIndex;
    public Text m_Txt;
    public Image m_curIm;
    public int m_MaxTime;
    public float m_curTime;

    protected bool m_flag;
    // Use this for initialization
    void Start () {
        m_curIm = GetComponent<Image>();
    }

    void GetTime()
    {
      
        m_MaxTime = StateValueParse.m_KRData.m_KRDataList[m_curIndex].m_createTime;
    }
	private void OnEnable()
	{
        m_flag = false;
        m_curTime = TankAllTime.Ins().GetResidue_KR_Time();
	}
    public void ResetTime()
    {
        
        m_curTime = TankAllTime.Ins().GetResidue_KR_Time();
    }
    // Update is called once per frame
    void Update () {
        
    }
    private void FixedUpdate()
    {
        if (m_KRM.m_curCarState)
        {
            if (m_KRM.m_curCarIndex == m_curIndex)
            {
                // m_flag makes the reload happen once per activation; it is cleared whenever this
                // slot is not the running one.
                if (!m_flag)
                {
                    ResetTime();
                    m_flag = true;
                }
                GetTime();
                if (m_curTime > 0)
                {
                    if (!m_curIm.enabled)
                    {
                        m_curIm.enabled = true;
                    }
                    m_curTime -= Time.fixedDeltaTime;
                    if (m_bUpdate)
                    {
                        ResetTime();
                        m_bUpdate = false;
                    }
                    // A fill of 1800 s left out of 3600 gives 0.5. GetTime reloads m_MaxTime every
                    // step from the slot's m_createTime.
                    m_curIm.fillAmount = m_curTime / m_MaxTime;
                    m_Txt.text = TimeTick.TimeToTick((uint)m_curTime);
                }
                else
                {
                    // At zero or below the ring empties and language entry 373 replaces the time.
                    m_curIm.fillAmount = 0;
					m_Txt.text = ParXmlLanguage.LangList[373];
                }
            }
            else
            {
                m_flag = false;
                m_Txt.text = string.Empty;
                if (m_curIm.enabled)
                {
                    m_Txt.text = string.Empty;
                    m_curIm.fillAmount = 0;
                    m_curIm.enabled = false;
                }  
            }
        }
        else
        { 
            m_flag = false;
            m_Txt.text = string.Empty;
            if (m_curIm.enabled)
            {
                m_Txt.text = string.Empty;
                m_curIm.fillAmount = 0;
                m_curIm.enabled = false;
            }
        }
    }
}
