//启动语言加载
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using LitJson;
using UnityEngine.UI;
//语言类型
public enum Language
{
    /// <summary>
    /// Chinese has the underlying value 0, so it is also GlobalLang's value before anything sets
    /// it.
    /// </summary>
    Chinese,
    English,
}
/// <summary>
/// Startup controller. It settles the language from SelectLanguage.json or the system language,
/// then goes to FileLoad if that language's file is current, or downloads it otherwise.
/// </summary>
public class StartLanguage : MonoBehaviour
{
    //确定仍应用语言
    public static Language GlobalLang;
    protected DownloadAsset m_DA;
    //对应加载的文件名前缀
    protected string FileName = "tex_";
    void Awake()
    {
        m_DA = GetComponent<DownloadAsset>();
    }
    // Use this for initialization
    void Start()
    {
        // The folder must exist before SelectLanguage.json or a downloaded tex_ file is written
        // into it.
        if (!Directory.Exists(Application.persistentDataPath + "/LanguageData"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/LanguageData");
        }
        SelectLanguage();
    }
    public void SelectLanguage()
    {
        // The file holds a single line, CHINESE or ENGLISH; a missing file or any other first line
        // is replaced using the system language.
        if (!File.Exists(Application.persistentDataPath + "/LanguageData/SelectLanguage.json"))
        {
            WriteLanguage();
        }
        else
        {
            // 打开文件
            StreamReader sr = new StreamReader(Application.persistentDataPath + "/LanguageData/SelectLanguage.json");
            string strLanguage = sr.ReadLine();
            sr.Close();
            if (strLanguage == "CHINESE")
            {
                GlobalLang = Language.Chinese;
            }
            else if (strLanguage == "ENGLISH")
            {
                GlobalLang = Language.English;
            }
            else
            {
                WriteLanguage();
            }
        }
        // This relies on XmlDownload.m_TConfig already existing. The check passes only if the
        // language's file is present and its version matches the previous run, or if there is no
        // earlier config.
        if (GlobalLang == Language.Chinese)
        {
            if(XmlDownload.m_TConfig.CheckVersionByNameInLanguage("中文"))
            {
                SceneManager.LoadScene("FileLoad");
            }
            else
            {
                DownloadLanguage();
            }
        }
        else if (GlobalLang == Language.English)
        {
            if (XmlDownload.m_TConfig.CheckVersionByNameInLanguage("英文"))
            {
                SceneManager.LoadScene("FileLoad");
            }
            else
            {
                DownloadLanguage();
            }
        }
    }

    /// <summary>
    /// Downloads the tex_ file for GlobalLang; on success DownloadAsset rewrites
    /// SelectLanguage.json with the same language.
    /// </summary>
    public void DownloadLanguage()
    {
        m_DA.Init();
        m_DA.ActiceDownFIle();
    }
    //写入语言配置文件
    public void WriteLanguage()
    {
        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/LanguageData/SelectLanguage.json");

        // Simplified and Traditional Chinese map to Chinese and English maps to English; every
        // other system language falls back to Chinese.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            GlobalLang = Language.Chinese;
                sw.WriteLine("CHINESE");
                break;
            case SystemLanguage.ChineseTraditional:
            GlobalLang = Language.Chinese;
                sw.WriteLine("CHINESE");
                break;
            case SystemLanguage.English:
            GlobalLang = Language.English;
                sw.WriteLine("ENGLISH");
                break;
            default:
            GlobalLang = Language.Chinese;
                sw.WriteLine("CHINESE");
                break;
        }
        sw.Close();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
