/*
 * Flips the global language between Chinese and English when the object starts, then downloads the
 * text file for the new language through the attached DownloadAsset. ReTry repeats that download
 * for the already-flipped language.
 */
using UnityEngine;

//打开面板
public class ChangeLanguage : MonoBehaviour
{
    public DownloadAsset m_DA;
    // Use this for initialization
    void Start()
    {
        m_DA = GetComponent<DownloadAsset>();
        
        if (StartLanguage.GlobalLang == Language.Chinese)
        {
            StartLanguage.GlobalLang = Language.English;
        }
        else if(StartLanguage.GlobalLang == Language.English)
        {
            StartLanguage.GlobalLang = Language.Chinese;
        }
        // Init must run first because it builds the download URL from the language just set.
        m_DA.Init();
        m_DA.ActiceDownFIle();

    }
    public void ReTry()
    {
        m_DA.Init();
        m_DA.ActiceDownFIle();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
