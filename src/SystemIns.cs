/*
 * Holds a lazily created shared instance exposing a public list of battle system messages, which
 * QueueClear empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class SystemIns
{		
	public List<BattleReceviceSystemMsg> m_queMsg;
	private static SystemIns instance;
	public SystemIns()
	{
		m_queMsg = new List<BattleReceviceSystemMsg>();
	}
	public static SystemIns GetInstance()
	{
		// The first call creates the instance, and later calls return that same one.
		if (instance == null)
		{
			instance = new SystemIns();
		}
		return instance;
	}

	public void QueueClear()
	{
		this.m_queMsg.Clear();
	}
}
