//给下拉菜单添加选项
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AddStringToDrogdown : MonoBehaviour
{
    public List<int> m_DrogdownIndex;
    //下拉菜单内部的选项
    protected List<string> m_DrogdownStr;
    public Dropdown m_Dp;
    // Use this for initialization
    void Start()
    {
        m_DrogdownStr = new List<string>();
        m_Dp = GetComponent<Dropdown>();
        // Each entry is a position in LangList, so [4, 7] adds two options. AddOptions appends
        // after any options already on the dropdown.
        for(int i = 0;i < m_DrogdownIndex.Count; i++)
        {
            m_DrogdownStr.Add(ParXmlLanguage.LangList[m_DrogdownIndex[i]]);
        }
        m_Dp.AddOptions(m_DrogdownStr);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
