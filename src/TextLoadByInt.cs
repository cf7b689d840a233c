/*
 * Sets its Text to the Number prefix followed by the LangList string at m_curID, so "3" and "Gold"
 * give "3Gold". It can also override the font size.
 */
using UnityEngine;
using UnityEngine.UI;
public class TextLoadByInt : MonoBehaviour
{
    public string Number;
    public int m_curID;

    protected Text m_curText;

    public bool SetSize;
    public int Size;
    // Use this for initialization
    void Start()
    {
        m_curText = GetComponent<Text>();
        m_curText.text = Number + ParXmlLanguage.LangList[m_curID];
        if (SetSize)
        {
            m_curText.fontSize = Size;
        }
    }
}
