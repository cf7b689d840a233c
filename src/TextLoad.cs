//字体加载
using UnityEngine;
using UnityEngine.UI;
//根据语言来加载字体
public class TextLoad : MonoBehaviour
{
    /// <summary>
    /// Index into ParXmlLanguage.LangList; an index outside the list throws in Start.
    /// </summary>
    public int m_curID;
    //加载的文字
    protected Text m_curText;
    //修改字体大小
    public bool SetSize;
    public int Size;
    // Use this for initialization
    void Start()
    {
        m_curText = GetComponent<Text>();
        m_curText.text = ParXmlLanguage.LangList[m_curID];
        // When SetSize is off, the font size already set on the Text is kept.
        if (SetSize)
        {
            m_curText.fontSize = Size;
        }
    }
}
