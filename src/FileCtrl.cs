/*
 * Confirm handler of the language-switch dialog. It switches to whichever language is not current,
 * but only if that language's tex_ file has already been downloaded into LanguageData. On success
 * it saves the choice to SelectLanguage.json, shows the success panel and reloads the FileLoad
 * scene one second later. Otherwise it shows the second apply panel and changes nothing.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;
//对游戏两种语言文件控制
public class FileCtrl : MonoBehaviour
{
    public GameObject m_ChangePanel;
    //应用面板
    public GameObject m_ApplyPanel2;
    public GameObject m_SuccessPanel;
    // Use this for initialization
    void Start()
    {

    }
    //确认选择语言
    public void SelectYes()
    {
        //如果需要更改为英文
        if (StartLanguage.GlobalLang == Language.Chinese)
        {
            //如果英文文件存在
            if (File.Exists(Application.persistentDataPath + "/LanguageData/tex_en"))
            {
                StartLanguage.GlobalLang = Language.English;
                //向目录下添加Json文件
                StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/LanguageData/SelectLanguage.json");
                sw.WriteLine("ENGLISH");
                sw.Close();
                m_SuccessPanel.SetActive(true);
                // Invoke finds the method by its name string, so renaming SceneLoad breaks this
                // delayed reload.
                Invoke("SceneLoad", 1.0f);
            }
            else
            {
                m_ApplyPanel2.SetActive(true);
            }

        }
        else
        {
            //如果中文文件存在
            if (File.Exists(Application.persistentDataPath + "/LanguageData/tex_cn"))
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
    //场景跳转
    public void SceneLoad()
    {
        SceneManager.LoadScene("FileLoad");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
