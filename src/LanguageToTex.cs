/*
 * Opens the language-change panel and sets its title to a question, in the current language,
 * asking whether to switch to the other language. m_curTextLang only records the language seen at
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
//界面修改语言的弹窗
public class LanguageToTex : MonoBehaviour
{
    //修改语言的面板
    public GameObject m_ChangePanel;
    //修改面板的标题
    public Text m_ApplyPanelText;
    public Language m_curTextLang;
    // Use this for initialization
    void Start()
    {
        m_curTextLang = StartLanguage.GlobalLang;
    }
    //激活修改语言面板
    public void ChangeLanguage()
    {
        m_ChangePanel.SetActive(true);
        if (StartLanguage.GlobalLang == Language.Chinese)
        {
            m_ApplyPanelText.text = "是否把语言切换为英文";
        }
        else if (StartLanguage.GlobalLang == Language.English)
        {
            m_ApplyPanelText.text = "Do switch the language to Chinese";
        }
    }
}
