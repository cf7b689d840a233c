/*
 * Keeps the downloadable configuration in step with the server. XmlDownload reads the previous
 * ConfigData/Config.xml into m_TConfig.m_preConfig and downloads the current one into m_curConfig.
 * For the Config and Icon entries, TimeConfigData compares versions, and the xml_config or flag
 * file is downloaded when its file is missing or its version changed. Each entry that is current
 * or freshly downloaded adds one to count, and Update loads AssetLoad once both have; a download
 * error loads FileLoad instead.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine.SceneManagement;
//配置文件的完整信息
public class ConfigData
{
    /// <summary>
    /// Lookup key, such as Config, Icon or a language name passed in by callers.
    /// </summary>
    public string name;
    /// <summary>
    /// File name of the resource inside LanguageData or ConfigData, taken from the resource
    /// attribute.
    /// </summary>
    public string resName;
    /// <summary>
    /// Versions are only compared as strings for equality between runs, never ordered.
    /// </summary>
    public string version;
}
//语言配置
//LanguageData文件夹
public class LanguageConfigData
{
    public List<ConfigData> m_LanguageDataList;
    public LanguageConfigData()
    {
        m_LanguageDataList = new List<ConfigData>();
    }
    //查找特定名称的资源名称
    public string FindResNameByName(string name)
    {
        // Returns the first match. An unknown name gives an empty string, which callers append to
        // a folder path that File.Exists then reports as missing.
        foreach (ConfigData cd in m_LanguageDataList)
        {
            if (cd.name == name)
            {
                return cd.resName;
            }
        }
        return string.Empty;
    }
}
//热更新配置信息
//ConfigData文件夹
public class XmlConfigData
{
    public List<ConfigData> m_ConfigList;
    public XmlConfigData()
    {
        m_ConfigList = new List<ConfigData>();
    }
    //通过文件名查找资源名
    public string FindResNameByName(string name)
    {
        // Same lookup as the language list, over the config entries; the first match wins and an
        // unknown name gives an empty string.
        foreach (ConfigData cd in m_ConfigList)
        {
            if (cd.name == name)
            {
                return cd.resName;
            }
        }
        return string.Empty;
    }
}
//整体配置信息
public class AllConfig
{
    public XmlConfigData m_Config;
    public LanguageConfigData m_LangConfig;
    public AllConfig()
    {
        m_Config = new XmlConfigData();
        m_LangConfig = new LanguageConfigData();
    }
}
//当前配置文件和上次运行的配置文件对比
public class TimeConfigData
{
    /// <summary>
    /// Parsed from the Config.xml just downloaded in this run.
    /// </summary>
    public AllConfig m_curConfig;
    /// <summary>
    /// Parsed from the Config.xml left by the previous run; it stays empty when none existed, and
    /// the checks treat that as a first run.
    /// </summary>
    public AllConfig m_preConfig;
    public TimeConfigData()
    {
        m_curConfig = new AllConfig();
        m_preConfig = new AllConfig();
    }
    //检查本次版本信息与上次版本信息是否相同
    public bool CheckVersionByNameInLanguage(string curName)
    {
        //面板语言文件不存在
        if (!File.Exists(Application.persistentDataPath + "/LanguageData/" + m_curConfig.m_LangConfig.FindResNameByName(curName)))
        {
            // An unknown name maps to the bare LanguageData folder path, and File.Exists is false
            // for a folder, so unknown names fail here.
            return false;
        }
        //首次运行函数
        if (m_preConfig.m_LangConfig.m_LanguageDataList.Count == 0)
        {
            // With no previous language entries, a present file counts as current whatever its
            // version.
            return true;
        }
        // Past the first-run case, the entry must appear in both configs with the same version
        // string. For example, current 3 against previous 2, or an entry missing from either side,
        // returns false, and the caller downloads again.
        string CurVersion = FindVersionByNameInLanguageCur(curName);
        string PreVersion = FindVersionByNameInLanguagePre(curName);
        if (CurVersion == string.Empty || PreVersion == string.Empty || CurVersion != PreVersion)
        {
            return false;
        }
        return true;
    }
    //检查Config文件夹里的文件的版本信息与上次的版本信息是否相同
    public bool CheckVersionByNameInConfig(string curName)
    {
        // Same rules as the language check, applied to the config section and the ConfigData
        // folder.
        if (!File.Exists(Application.persistentDataPath + "/ConfigData/" + m_curConfig.m_Config.FindResNameByName(curName)))
        {
            return false;
        }
        //首次运行函数
        if (m_preConfig.m_Config.m_ConfigList.Count == 0)
        {
            return true;
        }
        string CurVersion = FindVersionByNameInConfigCur(curName);
        string PreVersion = FindVersionByNameInConfigPre(curName);
        if (CurVersion == string.Empty || PreVersion == string.Empty || CurVersion != PreVersion)
        {
            return false;
        }
        return true;
    }
    //查找对应文件名称的版本编号
    public string FindVersionByNameInLanguageCur(string curName)
    {
        // Linear scan in file order; the first entry with the name wins, and no match gives an
        // empty string.
        for (int i = 0; i < m_curConfig.m_LangConfig.m_LanguageDataList.Count; i++)
        {
            if (m_curConfig.m_LangConfig.m_LanguageDataList[i].name == curName)
            {
                return m_curConfig.m_LangConfig.m_LanguageDataList[i].version;
            }
        }
        return string.Empty;
    }
    public string FindVersionByNameInLanguagePre(string curName)
    {
        for (int i = 0; i < m_preConfig.m_LangConfig.m_LanguageDataList.Count; i++)
        {
            if (m_preConfig.m_LangConfig.m_LanguageDataList[i].name == curName)
            {
                return m_preConfig.m_LangConfig.m_LanguageDataList[i].version;
            }
        }
        return string.Empty;
    }
    public string FindVersionByNameInConfigCur(string curName)
    {
        for (int i = 0; i < m_curConfig.m_Config.m_ConfigList.Count; i++)
        {
            if (m_curConfig.m_Config.m_ConfigList[i].name == curName)
            {
                return m_curConfig.m_Config.m_ConfigList[i].version;
            }
        }
        return string.Empty;
    }
    public string FindVersionByNameInConfigPre(string curName)
    {
        for (int i = 0; i < m_preConfig.m_Config.m_ConfigList.Count; i++)
        {
            if (m_preConfig.m_Config.m_ConfigList[i].name == curName)
            {
                return m_preConfig.m_Config.m_ConfigList[i].version;
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Names follow the order of Language entries in the current Config.xml; an index at or beyond
    /// the count gives an empty string.
    /// </summary>
    public string FindLanguageNameByIndex(int index)
    {
        if (index < m_curConfig.m_LangConfig.m_LanguageDataList.Count)
        {
            return m_curConfig.m_LangConfig.m_LanguageDataList[index].name;
        }
        return string.Empty;
    }
}
//下载配置文件
public class XmlDownload : MonoBehaviour
{
    //游戏配置信息
    public static TimeConfigData m_TConfig;
    //配置文件存放路径，对应设备名字
    private string DL_URL = "http://203.0.113.10:8080/";
    private string DL_URL_MID = "Android/";
    //配置文件名字
    private string DL_URL_TAIL = "xml_config";
    /// <summary>
    /// Counts how many of the two checked entries, Config and Icon, are ready; Update changes scene
    /// once it reaches 2.
    /// </summary>
    private int count;
    //上次的Config.xml,后续下载失败时写回,下次启动再下载
    private byte[] m_PreBytes;
    // Use this for initialization
    void Start()
    {
        count = 0;
        // m_TConfig is replaced on every Start, so other scripts see fresh, empty configs until
        // this method parses the files.
        m_TConfig = new TimeConfigData();
        if (!Directory.Exists(Application.persistentDataPath + "/ConfigData"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/ConfigData");
        }
        // Other platforms keep the Android/ folder the field starts with.
        if (Application.platform == RuntimePlatform.Android)
        {
            DL_URL_MID = "Android/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DL_URL_MID = "Apple/";
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            DL_URL_MID = "Window/";
        }
        // Server type 7 switches the base URL to the local machine.
        if (JFSocket.m_serverType == 7)
            DL_URL = "http://127.0.0.1:8080/"; // 本机

        //如果Config文件夹里的Config.xml文件存在
        if (File.Exists(Application.persistentDataPath + "/ConfigData/Config.xml"))
        {
            //从文件夹里读取Config.xml文件解析
            m_TConfig.m_preConfig = ParConfigXml(Application.persistentDataPath + "/ConfigData/Config.xml");
            // The raw bytes are kept so a failed follow-up download can write this exact file
            // back.
            m_PreBytes = File.ReadAllBytes(Application.persistentDataPath + "/ConfigData/Config.xml");
        }
        // With no network this returns at once; count never increments and no scene change starts
        // from this script.
        DownloadXmlCfg();

    }
    //激活函数
    public void DownloadXml()
    {
        // All three starters follow this pattern: with no network they log and start no coroutine.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("false");
            return;
        }
        StartCoroutine(DownloadXmlIE());
    }
    public void DownloadXmlCfg()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("false");
            return;
        }
        StartCoroutine(DownloadXmlConfig());
    }
    public void DownLoadIconFig()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("false");
            return;
        }
        StartCoroutine(DownloadIcon());
    }
    //从服务器上加载配置文件Config信息
    public IEnumerator DownloadXmlConfig()
    {
        //连接网络上的配置资源
        using (WWW www = new WWW(DL_URL + "Config/Config.xml"))
        {
            // Yielding the WWW object suspends the coroutine until the request finishes.
            yield return www;//加载完成
            // On error the previous Config.xml on disk is left untouched, so the game continues
            // with the files it already has.
            if (www.error != null)//加载是否有报错
            {
                //用已有的文件继续
                SceneManager.LoadScene("FileLoad");
            }
            else
            {
                //替换或者创建配置资源
                File.WriteAllBytes(Application.persistentDataPath + "/ConfigData/Config.xml", www.bytes);
                // The new Config.xml is saved before the dependent files are fetched, which is why
                // the follow-up downloads put m_PreBytes back when they fail; m_preConfig still
                // holds the old entries in memory.
                m_TConfig.m_curConfig = ParConfigXml(Application.persistentDataPath + "/ConfigData/Config.xml");
                //比较配置文件是否改变，决定是否重新下载配置文件
                if (m_TConfig.CheckVersionByNameInConfig("Config"))
                {
                    // For example, Config unchanged (count 1) plus Icon downloaded successfully
                    // (count 2) lets Update load AssetLoad.
                    count ++;
                }
                else
                {
                    Debug.Log("Config");
                    // A changed or missing Config entry fetches xml_config, whose successful
                    // download adds to the count instead.
                    DownloadXml();
                }
                //如果icon.flag配置文件不同，则重新下载icon.flag配置文件
                if (m_TConfig.CheckVersionByNameInConfig("Icon"))
                {
                    count ++;
                }
                else
                {
                    Debug.Log("Icon");
                    // Likewise, a changed or missing Icon entry fetches the flag file, which
                    // counts only on success.
                    DownLoadIconFig();
                }
            }
        }
    }
    //解析Config.xml文件
    public AllConfig ParConfigXml(string path)
    {
        // Expects a Root element whose Language and config children hold entries with name,
        // resource and version attributes. Other children are skipped, and a missing attribute
        // throws.
        AllConfig aConfig = new AllConfig();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(path);
        XmlNodeList Nodes_xml = xmlDoc.SelectSingleNode("Root").ChildNodes;
        for (int i = 0; i < Nodes_xml.Count; i++)
        {
            // Section names are matched case-sensitively, with Language capitalised and config
            // not.
            if (Nodes_xml[i].Name == "Language")
            {
                foreach (XmlElement node in Nodes_xml[i])
                {
                    ConfigData mConfigData = new ConfigData();
                    mConfigData.name = node.Attributes["name"].Value;
                    mConfigData.resName = node.Attributes["resource"].Value;
                    mConfigData.version = node.Attributes["version"].Value;
                    aConfig.m_LangConfig.m_LanguageDataList.Add(mConfigData);
                }
            }
            else if (Nodes_xml[i].Name == "config")
            {
                foreach (XmlElement node in Nodes_xml[i])
                {
                    ConfigData mConfigData = new ConfigData();
                    mConfigData.name = node.Attributes["name"].Value;
                    mConfigData.resName = node.Attributes["resource"].Value;
                    mConfigData.version = node.Attributes["version"].Value;
                    aConfig.m_Config.m_ConfigList.Add(mConfigData);
                }
            }
        }
        // A section absent from the file leaves its list empty, which the version checks read as a
        // first run.
        return aConfig;
    }
    //从服务器上加载配置文件Xml信息
    public IEnumerator DownloadXmlIE()
    {
        //连接网络上的配置资源
        using (WWW www = new WWW(DL_URL + DL_URL_MID + DL_URL_TAIL))
        {
            yield return www;//加载完成
            if (www.error != null)//加载是否有报错
            {
                //版本写回上次的,用已有的文件继续
                if (m_PreBytes != null)
                    File.WriteAllBytes(Application.persistentDataPath + "/ConfigData/Config.xml", m_PreBytes);
                // With no earlier bytes, the new Config.xml stays. The next launch still fails the
                // check, because the File.Exists test finds xml_config missing, and downloads it
                // again.
                SceneManager.LoadScene("FileLoad");
            }
            else
            {
                Debug.Log("Xml true");
                // A successful download counts this entry toward the two that are needed.
                count ++;
                // 删除旧文件
                if (File.Exists(Application.persistentDataPath + "/ConfigData/" + DL_URL_TAIL))
                {
                    File.Delete(Application.persistentDataPath + "/ConfigData/" + DL_URL_TAIL);
                }
                //创建新文件
                File.WriteAllBytes(Application.persistentDataPath + "/ConfigData/" + DL_URL_TAIL, www.bytes);
            }
        }
    }
    //下载服务器上的Icon.flag文件
    public IEnumerator DownloadIcon()
    {
        //连接网络上的配置资源
        using (WWW www = new WWW(DL_URL + DL_URL_MID + "flag"))
        {
            yield return www;//加载完成
            if (www.error != null)//加载是否有报错
            {
                //版本写回上次的,用已有的文件继续
                if (m_PreBytes != null)
                    File.WriteAllBytes(Application.persistentDataPath + "/ConfigData/Config.xml", m_PreBytes);
                // Same recovery as the xml_config download: restore the old Config.xml if there is
                // one, then continue in FileLoad.
                SceneManager.LoadScene("FileLoad");
            }
            else
            {
                // A successful flag download counts the Icon entry toward the two that are needed.
                count ++;
                Debug.Log("Flag true");
                // 删除旧文件
                if (File.Exists(Application.persistentDataPath + "/ConfigData/flag"))
                {
                    File.Delete(Application.persistentDataPath + "/ConfigData/flag");
                }
                //写入新文件
                File.WriteAllBytes(Application.persistentDataPath + "/ConfigData/flag", www.bytes);
                
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Logs count every frame.
        Debug.Log(count);
        // Once both entries are ready, Update loads AssetLoad on the frame it sees the second
        // increment.
        if(count >= 2)
        {
            SceneManager.LoadScene("AssetLoad");
        }
    }
}
