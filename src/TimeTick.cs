/*
 * Drives an item timer button. FixedUpdate counts down the time read from TankAllTime while the
 * item is active, shows it as hh:mm:ss and locks the button. Update restores the button once the
 * item is inactive. The static formatters here are also used by TickTextByTank.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DotNetXmlClient;

public class TimeTick : MonoBehaviour
{
	public int m_GarageIndex;
	public DataGet m_ItemData;
	public TankManage TM;
	public Sprite[] m_spr;
	public Button m_Bt;
	public Text m_TimeTxt;
	public int index;
	public float m_curTime;
	public bool m_isAct = false;
	public GameObject m_obj;
	public static bool m_bUpdate = false;

    protected ulong m_GetReduTime;

	void Start ()
	{
		m_isAct = false;
	}

	public void SetData()
	{
		m_ItemData.SetUIData(m_GarageIndex,index);
	}

	void OnEnable()
	{
		m_GetReduTime = TankAllTime.Ins ().GetResidueTime (index, true);
		m_curTime = m_GetReduTime;
	}
	
	public void ReSetTime()
	{
		m_GetReduTime = TankAllTime.Ins ().GetResidueTime (index, true);
		m_curTime = m_GetReduTime;
	}
	
	void Update ()
	{
		// Item state is read from the GarageIndex.One slot, whatever m_GarageIndex holds.
		if(!TM.m_curItemState[(int)GarageIndex.One])
		{
			if(m_curTime<=0)
			{
				if(m_obj.activeSelf)
					m_obj.SetActive(false);
				// The button is hidden while slot index is building a vehicle that is not yet
				// finished (not uint.MaxValue).
				if(TM.m_curGarageState[index]  && TM.m_curVehicleTime[(int)GarageIndex.One] != uint.MaxValue)
				{
					GetComponent<Image>().enabled = false;
					m_Bt.enabled = false;
					m_TimeTxt.enabled = false;
				}
				else
				{
					GetComponent<Image>().enabled = true;
					m_Bt.enabled = true;
					m_TimeTxt.enabled = true;
				}
				m_isAct = false;
				m_Bt.image.sprite = m_spr[0];
			}
			else
			{
				// If time remains while the item is inactive, the countdown is zeroed so the next
				// frame takes the reset branch.
				m_curTime = 0;
			}
		}
	}
	void FixedUpdate()
	{
		if(TM.m_curItemState[(int)GarageIndex.One]  && m_curTime>0)
		{
			if(!m_obj.activeSelf)
				m_obj.SetActive(true);
			if(m_Bt.enabled)
			{
				m_Bt.image.sprite = m_spr[1];
				m_Bt.enabled = false;
			}
			m_curTime -= Time.fixedDeltaTime;
			
			// The first instance that sees the shared flag resyncs from TankAllTime and clears the
			// flag.
			if(TimeTick.m_bUpdate == true)
			{
				this.ReSetTime();
				Debug.Log("Reset:"+m_curTime);
				TimeTick.m_bUpdate = false;
			}
			
			if(m_curTime > 0)
			{
				m_TimeTxt.text = TimeToTick((uint)m_curTime);
			}
			else
			{
				m_TimeTxt.text = "00:00:00";
			}
		}
	}


	public static string EasyTimeToTick(uint curTime)
	{
		string str;
		// Uses the largest unit and truncates: 7300 gives "2 h", while exactly 3600 gives "60 m".
		if(curTime > 3600)
		{
			str = curTime / 3600+" h";
		}
		else if(curTime > 60)
		{
			str = curTime / 60 + " m";
		}
		else
		{
			str = curTime + " s";
		}
		return str;
	}

	public static string TimeToTick(uint curTime)
	{
		string strTick = string.Empty;
		// Example: 3725 seconds gives 01:02:05, and hours above 99 keep all their digits.
		uint hour = curTime/3600;
		uint minute = (curTime%3600)/60;
		uint second = (curTime%3600)%60;
		string hourStr;
		string minuteStr;
		string secondStr;
		
		if(hour == 0)
		{
			hourStr = "00";
		}
		else
		{
			hourStr = hour.ToString();
			if(hourStr.Length < 2)
			{
				hourStr = "0" + hourStr;
			}
		}
		
		if(minute == 0)
		{
			minuteStr = "00";
		}
		else
		{
			minuteStr = minute.ToString();
			if(minuteStr.Length < 2)
			{
				minuteStr = "0" + minuteStr;
			}
		}
		
		if(second == 0)
		{
			secondStr = "00";
		}
		else
		{
			secondStr = second.ToString();
			if(secondStr.Length < 2)
			{
				secondStr = "0" + secondStr;
			}
		}
		
		strTick = strTick + hourStr + ":" + minuteStr + ":" + secondStr;
		return strTick;
	}
}
