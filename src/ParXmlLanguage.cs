/*
 * Fills the static LangList with the UI strings for the current language from language.xml. It
 * prefers a downloaded copy in ConfigData and falls back to the one in the loaded asset bundle.
 * The work runs in Awake, so TextLoad, TextLoadCEN, TextLoadByInt and AddStringToDrogdown, which
 * index LangList in Start, find it filled. Each child of the language root adds one string, so a
 * string's index is its element's position.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.IO;
public class ParXmlLanguage : MonoBehaviour
{
    public static List<string> LangList = new List<string>();
    protected AssetLoad m_AL;

    protected TextAsset m_LanguageXml;
    // Use this for initialization
    void Awake()
    {
        m_AL = GetComponent<AssetLoad>();
        m_AL.SwitchLanguage();

        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver keeps the parser from fetching external DTDs or entities named in the
        // file.
        xmlDoc.XmlResolver = null;
        if(File.Exists(Application.persistentDataPath + "/ConfigData/language.xml"))
        {
            xmlDoc.Load(Application.persistentDataPath + "/ConfigData/language.xml");
            // The list is static and survives scene loads, so it is cleared before refilling to
            // drop strings from an earlier load.
            LangList.Clear();
            Debug.Log("App True");
        }
        else
        {
            m_LanguageXml = AssetLoad.ABXmlFile.LoadAsset<TextAsset>("language.xml");
            LangList.Clear();
            xmlDoc.LoadXml(m_LanguageXml.text);
        }
        XmlNodeList Nodes_xml = xmlDoc.SelectSingleNode("language").ChildNodes;
        for (int i = 0; i < Nodes_xml.Count; i++)
        {
            if (StartLanguage.GlobalLang == Language.Chinese)
            {
                // A child without the attribute for the current language throws here.
                LangList.Add(Nodes_xml[i].Attributes["content_CHN"].Value);
            }
            else if (StartLanguage.GlobalLang == Language.English)
            {
                LangList.Add(Nodes_xml[i].Attributes["content_ENG"].Value);
            }
        }

    }

    public static void ReadXml()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
