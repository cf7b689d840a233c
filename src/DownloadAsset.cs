/*
 * Downloads the language text file for the current platform and language, showing progress on a
 * slider and a label. On success it saves the file under LanguageData and records the chosen
 * language in SelectLanguage.json. Init builds the URL from a base address, a per-platform folder
 * and a tex_ file name, so it must be called before ActiceDownFIle, which starts the
 * LoadBundleFile coroutine. A download error only turns on the error panel; nothing is written and
 * the saved language choice stays as it was.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine.UI;
public class DownloadAsset : MonoBehaviour
{
    //游戏面板管理
    public GameObject m_DownloadPanel;
    public GameObject m_DownloadError;
    public GameObject m_DownloadSuccess;
    public Slider m_DownloadSlider;
    public Text m_DownloadText;
    //配置文件存放路径，对应设备名字
    private string DL_URL = "http://203.0.113.10:8080/";
    private string DL_URL_MID = "Android/";
    //配置文件名字
    private string DL_URL_TAIL = "tex_cn";
    void Start()
    {
    }
    public void Init()
    {
        // Platforms other than these four keep the previous folder, which starts as Android/.
        if (Application.platform == RuntimePlatform.Android)
        {
            DL_URL_MID = "Android/";
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DL_URL_MID = "Apple/";
        }
        else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            DL_URL_MID = "Window/";
        }
        // Server type 7 points the base URL at the local machine instead of the remote host.
        if (JFSocket.m_serverType == 7)
            DL_URL = "http://127.0.0.1:8080/"; // 本机
        if (StartLanguage.GlobalLang == Language.Chinese)
            DL_URL_TAIL = "tex_cn";
        else if (StartLanguage.GlobalLang == Language.English)
            DL_URL_TAIL ="tex_en";

    }
    //激活函数
    public void ActiceDownFIle()
    {
        // With no network the method returns without showing any panel or reporting anything.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        if (m_DownloadPanel != null)
            m_DownloadPanel.SetActive(true);
        StartCoroutine(LoadBundleFile());
    }
    //加载配置文件
    public IEnumerator LoadBundleFile()
    {
        //连接网络上的配置资源
        using (WWW www = new WWW(DL_URL+DL_URL_MID+DL_URL_TAIL))
        {
            while (!www.isDone)//判断配置文件是否下载完成
            {
                //设置滚动条
                m_DownloadSlider.value = www.progress * 19;
                if (StartLanguage.GlobalLang == Language.Chinese)
                    m_DownloadText.text = "<color=#02E41B>正在下载 ... " + (int)(www.progress * 100) + "%</color>";
                else
                    m_DownloadText.text = "<color=#02E41B>Downloading ... " + (int)(www.progress * 100) + "%</color>";
                // Yielding a plain value waits one frame before the progress is polled again.
                yield return 1;
            }
            m_DownloadSlider.value = 19;
            if (StartLanguage.GlobalLang == Language.Chinese)
                m_DownloadText.text = "<color=#02E41B>下载完成</color>";
            else
                m_DownloadText.text = "<color=#02E41B>Download completes</color>";
            yield return www;//加载完成
            if (www.error != null)//加载有报错
            {
                //设置报错面板
                m_DownloadError.SetActive(true);
            }
            else
            {
                //替换或者创建配置资源
                File.WriteAllBytes(Application.persistentDataPath + "/LanguageData/" + DL_URL_TAIL, www.bytes);
                // The file is saved under the same tex_ name used in the URL, which is the name
                // FileCtrl checks for. The LanguageData folder must already exist, as
                // StartLanguage creates it, or these writes throw.
                StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/LanguageData/SelectLanguage.json");
                if (StartLanguage.GlobalLang == Language.Chinese)
                {
                    sw.WriteLine("CHINESE");
                }
                else if (StartLanguage.GlobalLang == Language.English)
                {
                    sw.WriteLine("ENGLISH");
                }
                sw.Close();
                m_DownloadSuccess.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
