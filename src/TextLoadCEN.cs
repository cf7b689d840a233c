//字体加载
//针对两种语言的字体大小修改
using UnityEngine;
using UnityEngine.UI;
//修改字体大小
public class TextLoadCEN : MonoBehaviour
{
    /// <summary>
    /// Index into LangList that supplies the text.
    /// </summary>
    public int m_curID;
    public int m_EN_Size;
    public int m_CN_Size;

    protected Text m_curText;
    // Use this for initialization
    void Start()
    {
        m_curText = GetComponent<Text>();
        m_curText.text = ParXmlLanguage.LangList[m_curID];
        // Font size is m_CN_Size under Chinese and m_EN_Size under any other language.
        if(StartLanguage.GlobalLang == Language.Chinese)
        {
            m_curText.fontSize = m_CN_Size;
        }
        else
        {
            m_curText.fontSize = m_EN_Size;
        }
    }
}
