/*
 * Keeps countdown deadlines for garage items, vehicles and a separate KR timer as whole seconds
 * counted from m_MinTime, shared through a lazily created singleton. Set* methods convert an
 * absolute DateTime into that count, and ReSet* methods store now plus a duration. The residue
 * getters subtract the current count and clamp the result at zero.
 */
using System;
using UnityEngine;

public class TankAllTime {
	public ulong[] m_ItemTime;
	public ulong[] m_VehicleTime;
	public ulong m_KR_Time;
	public DateTime m_MinTime;
	static TankAllTime instance;
	public TankAllTime()
	{
		// This is the origin for every stored count, and each array has one slot per GarageIndex
		// value below MAX.
		m_MinTime = new DateTime(2015,1,1,0,0,0);
		m_ItemTime = new ulong[(int)GarageIndex.MAX];
		m_VehicleTime = new ulong[(int)GarageIndex.MAX];
	}
	
	public static TankAllTime Ins()
	{
		if(instance == null)
			instance = new TankAllTime();
		return instance;
	}
	
	public ulong GetCurTime()
	{
		TimeSpan ts = System.DateTime.Now - m_MinTime;
		return (ulong)ts.TotalSeconds;
	}

	/// <summary>
	/// Turns a duration into an absolute time, so SetMaxTime(i, true, GetDateTime(60)) stores a
	/// deadline one minute from now.
	/// </summary>
	public DateTime GetDateTime(uint seconds)
	{
		TimeSpan ts = TimeSpan.FromSeconds(seconds);
		return System.DateTime.Now + ts;
	}

	public void SetKR_Max_Time(DateTime max)
	{
		TimeSpan ts = max - m_MinTime;
		m_KR_Time = (ulong)ts.TotalSeconds;
	}
	
	public void ReSetKR_MaxTime(uint deduceTime)
	{
		var cur = GetCurTime();
		var max = cur + deduceTime;
		m_KR_Time = max;
	}

	public ulong GetResidue_KR_Time()
	{
		var cur = GetCurTime();
		ulong residue;
		// A deadline that has already passed yields 0 instead of underflowing the unsigned
		// subtraction.
		if(m_KR_Time < cur)
		{
			residue = 0;
		}
		else
		{
			residue = m_KR_Time - cur;
		}
		return residue;
	}

	public void SetMaxTime(int index,bool bItem,DateTime max)
	{
		if(bItem)
		{
			TimeSpan ts = max - m_MinTime;
			m_ItemTime[index] = (ulong)ts.TotalSeconds;
		}
		else
		{
			TimeSpan ts = max - m_MinTime;
			m_VehicleTime[index] = (ulong)ts.TotalSeconds;
		}
	}
	public void ReSetMaxTime(int index,bool bItem,uint deduceTime)
	{
		if(bItem)
		{
			var cur = GetCurTime();
			var max = cur + deduceTime;
			m_ItemTime[index] = max;
		}
		else
		{
			var cur = GetCurTime();
			var max = cur + deduceTime;
			m_VehicleTime[index] = max;
		}
	}

	public ulong GetResidueTime(int index,bool bItem)
	{
		if(bItem)
		{
			// A stored 0 means no deadline, so it returns at once. Example: a deadline of 1000 at
			// a current count of 940 leaves 60.
			if(m_ItemTime[index] == 0)
				return 0;
			var cur = GetCurTime();
			ulong residue;
			if(m_ItemTime[index]<cur)
			{
				residue = 0;
			}
			else
			{
				residue = m_ItemTime[index] - cur;
			}
			return residue; 
		}
		else
		{
			if(m_VehicleTime[index] == 0)
				return 0;
			var cur = GetCurTime();
			ulong residue;
			if(m_VehicleTime[index]<cur)
			{
				residue = 0;
			}
			else
			{
				residue = m_VehicleTime[index] - cur;
			}
			return residue;
		}
	}

	/// <summary>
	/// Moving m_MinTime changes the base of every stored value, so the deadline kept in m_KR_Time
	/// is moved to the new origin with the same remaining time.
	/// </summary>
	public void ClearTime()
	{
		var krResidue = GetResidue_KR_Time();
		for(int i=0; i<(int)GarageIndex.MAX; ++i)
		{
			m_ItemTime[i] = 0;
			m_VehicleTime[i] = 0;
		}

		m_MinTime = System.DateTime.Now;
		m_KR_Time = GetCurTime() + krResidue;
	}
}
