/*
 * Holds a serializable list of AppCost entries. A name lookup returns the first match, or a new
 * empty AppCost when no entry matches.
 */
using System.Collections.Generic;
using DotNetXmlClient;
using System;

[Serializable]
public class CostList{
	public List<AppCost> m_CostList;
	public CostList()
	{
		m_CostList = new List<AppCost>();
	}

	public AppCost FindCostByName(string name)
	{
		for(int i=0;i<m_CostList.Count;i++) {
			if(m_CostList[i].name == name)
			{
				return m_CostList[i];
			}
		}
		return new AppCost();
	}
}
