/*
 * Runs the startup version check. Awake picks a graphics tier from system memory, loads or creates
 * the saved language, then picks the notice title sprite. Start builds the version URL from the
 * server type and starts ToVersionCode, which posts to it and parses the JSON reply. Depending on
 * the reply it shows a version error, a notice panel or the loading object. Update loads the
 * FileLoad scene if no successful reply has arrived within three seconds.
 */
using System.Collections;
using System.IO;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VersionCode : MonoBehaviour {
    // 网络加载
    public GameObject m_XmlLoad;

    // 错误下载
    public GameObject m_VersionError;

    // 系统更新公告
    public GameObject m_SystemUpdateIns;

    // 公告
    public Text m_SystemStr;

    public Image m_SystemTitle;

    public Sprite[] Head;

    private float m_curTime;

    private bool m_getMsg;

    protected string m_Head = string.Empty;

    protected string m_VersionUrl = "http://192.168.1.25:8081/appServer/version"; // 测试服

    private void Awake() {
        m_getMsg = false;
        m_curTime = 0;
        // systemMemorySize is in megabytes, so 6000 and above gets Tier3 and anything less gets
        // Tier2.
        if (SystemInfo.systemMemorySize >= 6000) {
            Graphics.activeTier = GraphicsTier.Tier3;
        }
        else {
            Graphics.activeTier = GraphicsTier.Tier2;
        }

        // SwitchLang has to run first because the title sprite below depends on the language it
        // sets.
        SwitchLang();
        if (StartLanguage.GlobalLang == Language.English)
            m_SystemTitle.sprite = Head[1];
        else
            m_SystemTitle.sprite = Head[0];
        m_SystemTitle.SetNativeSize();
    }

    // 读取语言设置
    private void SwitchLang() {
        // The folder is created first so that the StreamWriter in WriteLanguage can create the
        // file.
        if (!Directory.Exists(Application.persistentDataPath + "/LanguageData"))
            Directory.CreateDirectory(Application.persistentDataPath + "/LanguageData");

        if (!File.Exists(Application.persistentDataPath + "/LanguageData/SelectLanguage.json"))
            WriteLanguage();
        else {
            var sr = new StreamReader(Application.persistentDataPath + "/LanguageData/SelectLanguage.json");
            // Only the first line counts, and it must be exactly CHINESE or ENGLISH; anything
            // else, including an empty file, rewrites the setting from the system language.
            var strLanguage = sr.ReadLine();
            sr.Close();
            if (strLanguage == "CHINESE")
                StartLanguage.GlobalLang = Language.Chinese;
            else if (strLanguage == "ENGLISH")
                StartLanguage.GlobalLang = Language.English;
            else
                WriteLanguage();
        }
    }

    // 读写设置初始语言
    public void WriteLanguage() {
        var sw = new StreamWriter(Application.persistentDataPath + "/LanguageData/SelectLanguage.json");
        // Every system language other than Chinese and English falls back to Chinese.
        switch (Application.systemLanguage) {
            case SystemLanguage.Chinese:
                StartLanguage.GlobalLang = Language.Chinese;
                sw.WriteLine("CHINESE");
                break;
            case SystemLanguage.English:
                StartLanguage.GlobalLang = Language.English;
                sw.WriteLine("ENGLISH");
                break;
            default:
                StartLanguage.GlobalLang = Language.Chinese;
                sw.WriteLine("CHINESE");
                break;
        }

        sw.Close();
    }

    private void Start() {
        // A server type outside 1 to 7 leaves m_Head empty, so the URL gets no host.
        if (JFSocket.m_serverType == 1)
            m_Head = "203.0.113.10";
        else if (JFSocket.m_serverType == 2)
            m_Head = "192.168.1.25";
        else if (JFSocket.m_serverType == 3)
            m_Head = "203.0.113.10";
        else if (JFSocket.m_serverType == 4)
            m_Head = "192.168.1.25";
        else if (JFSocket.m_serverType == 5)
            m_Head = "192.168.1.25";
        else if (JFSocket.m_serverType == 6)
            m_Head = "192.168.1.25";
        else if (JFSocket.m_serverType == 7)
            m_Head = "127.0.0.1"; // 本机

        m_VersionUrl = "http://" + m_Head + ":8081/appServer/version";
        StartCoroutine(ToVersionCode());
    }

    // 版本验证
    public IEnumerator ToVersionCode() {
        var form = new WWWForm();

        print(m_VersionUrl);
        // Passing a form makes WWW send a POST; this form carries no fields.
        var www = new WWW(m_VersionUrl, form);
        yield return www;
        // The error path shows m_XmlLoad but leaves m_getMsg false, so the timer in Update keeps
        // running.
        if (www.error != null) {
            m_XmlLoad.SetActive(true);
        }
        else {
            m_getMsg = true;
            print(www.text);
            var dataJson = JsonMapper.ToObject(www.text);
            var status = (int) dataJson["status"];
            var message = (string) dataJson["message"];
            var datas = dataJson["datas"];

            var version = (string) datas["version"];
            var noticeZhCN = (string) datas["noticeZhCN"];
            var noticeEnUS = (string) datas["noticeEnUS"];
            // A version mismatch wins over any notice. The notice panel opens if either language's
            // text is non-empty, but it shows only the text for the current language, which may be
            // blank.
            if (version != StartRead.m_ClientVersion)
                m_VersionError.SetActive(true);
            else if (noticeZhCN != string.Empty || noticeEnUS != string.Empty) {
                m_SystemUpdateIns.SetActive(true);
                m_SystemUpdateIns.transform.GetChild(1).DOScale(Vector3.one, 0.6f).SetEase(Ease.OutCirc);
                if (StartLanguage.GlobalLang == Language.Chinese)
                    m_SystemStr.text = noticeZhCN;
                else
                    m_SystemStr.text = noticeEnUS;
            }
            else {
                m_XmlLoad.SetActive(true);
            }
        }
    }

    private void Update() {
        // The coroutine waits for the whole download, so a reply that arrives after three seconds
        // is too late; at 60 fps that is about 180 frames before the scene loads.
        if (m_getMsg == false) {
            m_curTime += Time.deltaTime;
            if (m_curTime > 3) SceneManager.LoadScene("FileLoad");
        }
        else {
            m_curTime = 0;
        }
    }
}
