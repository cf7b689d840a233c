//语言字体下拉框的修改
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;
/// <summary>
/// Drives the language dropdown, where option 0 stands for Chinese and option 1 for English; a user
/// change opens the apply panel and tries to switch to the other language.
/// </summary>
public class LangugeChange : MonoBehaviour
{
    //选项按钮对应的图片
    public Sprite[] sprite;
    //语言下拉框
    public Dropdown DropdownItem;
    //应用面板
    public GameObject ChangePanel;
    public GameObject m_SuccessPanel;

    public GameObject m_ApplyPanel2;
    //该脚本激活禁用
    public bool Act;
    /// <summary>
    /// Setting DropdownItem.value fires the dropdown's change event when the value differs. Act is
    /// still false here on first enable and after OnDisable, so the sync in UpDateDropdwonItem does
    /// not start a switch.
    /// </summary>
    private void OnEnable()
    {
        DropdownItem = gameObject.GetComponent<Dropdown>();
        UpDateDropdwonItem();
    }
    //更新下拉按钮
    private void UpDateDropdwonItem()
    {
        if(StartLanguage.GlobalLang == Language.Chinese)
        {
            DropdownItem.value = 0;
        }
        else if(StartLanguage.GlobalLang == Language.English)
        {
            DropdownItem.value = 1;
        }
        // Only from here on can user changes trigger a switch; LoseChange clears and restores this
        // flag around its own resets.
        Act = true;
    }
    //监听下拉菜单选择内容的变化
    public void OnValueChanged(int lang)
    {
        // The switch target is always the opposite of GlobalLang, whatever option was picked.
        if (Act)
        {
            ChangePanel.SetActive(true);
            if (StartLanguage.GlobalLang == Language.Chinese)
            {
                // The switch needs the English entry to pass CheckVersionByNameInLanguage: its
                // file exists and its version is unchanged since the last run, or there was no
                // earlier config. Otherwise the second apply panel is shown and the language
                // stays.
                if(XmlDownload.m_TConfig.CheckVersionByNameInLanguage("英文"))
                {
                    StartLanguage.GlobalLang = Language.English;
                    //向目录下添加Json文件
                    StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/LanguageData/SelectLanguage.json");
                    sw.WriteLine("ENGLISH");
                    sw.Close();
                    m_SuccessPanel.SetActive(true);
                    // Invoke looks the method up by name, so SceneLoad must keep this name.
                    Invoke("SceneLoad", 1.0f);
                }
                else
                {
                    m_ApplyPanel2.SetActive(true);
                }
                
            }
            else
            {
                if(XmlDownload.m_TConfig.CheckVersionByNameInLanguage("中文"))
                {
                    StartLanguage.GlobalLang = Language.Chinese;
                    //向目录下添加Json文件
                    StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/LanguageData/SelectLanguage.json");
                    sw.WriteLine("CHINESE");
                    sw.Close();
                    m_SuccessPanel.SetActive(true);
                    Invoke("SceneLoad", 1.0f);
                }
                else
                {
                    m_ApplyPanel2.SetActive(true);
                }

            }
        }
    }
    //场景跳转
    public void SceneLoad()
    {
        SceneManager.LoadScene("FileLoad");
    }
    //当前脚本禁用
    private void OnDisable()
    {
        Act = false;
    }

}
