using UnityEngine;
using System;

using UnityEngine.UI;         /// 导入UI控件包

public class StaticTextByJifen : MonoBehaviour
{
    protected Text m_text;       /// Text控件
    public UInt32 m_curJifen;
    // Use this for initialization
    void Start()
    {
        m_text = gameObject.GetComponent<Text>();       /// 获得Text控件 , 方式1
    }

    // Update is called once per frame
    void Update()
    {
        // Text is rewritten only when the points differ from the cached value, so the label is not
        // rebuilt every frame.
        if (m_curJifen != PeopleData.GetInstance().m_Attribute.m_dwGamePoint)
        { 
            m_curJifen = PeopleData.GetInstance().m_Attribute.m_dwGamePoint;
            m_text.text = m_curJifen.ToString();
        }
    }
}
