/*
 * Shows the build countdown for vehicle slot m_index of one garage as a radial fill and hh:mm:ss
 * text. The remaining time is read from TankAllTime and then decremented locally each physics
 * step. It is shown only while TankManage reports that garage building this vehicle, and the
 * shared m_bUpdate flag forces one resync.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DotNetXmlClient;

public class TickTextByTank : MonoBehaviour {
	public int m_GarageIndex;
	public TankManage m_TM;
	public Image m_curIm;
	public int m_index;
	public int m_MaxTime;
	public float m_curTime;

	public Text m_tex;
	protected  bool m_flag = false;
	public static bool m_bUpdate = false;
	// Use this for initialization
	void Start () {
		m_curIm = GetComponent<Image> ();
	}
	
	void GetTime()
	{
		// The total build time is the denominator of the fill ratio.
		m_MaxTime = StateValueParse.GetCarToCreateTime(m_GarageIndex,m_index);
	}

	void OnEnable()
	{
		m_flag = false;
		m_curTime = TankAllTime.Ins ().GetResidueTime (m_GarageIndex, false);
	}

	public void ResetTime()
	{
		m_curTime = TankAllTime.Ins ().GetResidueTime (m_GarageIndex, false);
	}
	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate()
	{
		if(m_TM.m_curGarageState[m_GarageIndex] == true)
		{
			if(m_TM.m_curVehicleGarage[m_GarageIndex] == m_index)
			{
				// m_flag limits the resync from TankAllTime to once each time this slot becomes
				// the active build.
				if(!m_flag){
					ResetTime ();
					m_flag = true;
				}

				GetTime();
				if(m_curTime > 0)
				{
					if(!m_curIm.enabled){
						m_curIm.enabled = true;
					}
					m_curTime -= Time.fixedDeltaTime;
					
					if(TickTextByTank.m_bUpdate == true)
					{
						this.ResetTime();
						Debug.Log("Reset:"+m_curTime);
						TickTextByTank.m_bUpdate = false;
					}

					// Example: 900 seconds left of 3600 gives a fill of 0.25.
					m_curIm.fillAmount = (float)(m_curTime/m_MaxTime);

					m_tex.text = TimeTick.TimeToTick((uint)m_curTime);
				}
				else
				{
					m_tex.text = "00:00:00";
				}
			}
			else
			{
				m_flag = false;
				m_tex.text = string.Empty;
				if(m_curIm.enabled)
				{
					m_tex.text = string.Empty;
					m_curIm.fillAmount = 1;
					m_curIm.enabled = false;
				}
			}
		}
		else
		{
			m_flag = false;
			m_tex.text = string.Empty;
			if(m_curIm.enabled)
			{
				m_tex.text = string.Empty;
				m_curIm.fillAmount = 1;
				m_curIm.enabled = false;
			}
		}
	}
}
