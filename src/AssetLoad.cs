/*
 * Keeps two static asset bundles that other classes read: a per-language texture bundle and a
 * shared XML config bundle, both loaded from persistentDataPath. SwitchLanguage, also reached
 * through ReLoadAB, unloads the old pair and loads a fresh pair for StartLanguage.GlobalLang.
 * Quitting unloads both.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssetLoad : MonoBehaviour
{
    private string path;
    public static AssetBundle ABFile;//图片
    public static AssetBundle ABXmlFile;//xml语言
    void Start()
    {

    }
    public void ReLoadAB()
    {
        SwitchLanguage();
    }
    public void SwitchLanguage()//切换语言包供其他类调用
    {
        // Unload(false) frees the bundle but leaves assets already taken from it alive, so UI
        // still showing old-language images keeps working.
        if (ABFile != null)
        {
            ABFile.Unload(false);
        }
        if (ABXmlFile != null)
        {
            ABXmlFile.Unload(false);
        }
        ABFile = null;
        ABXmlFile = null;
        if (StartLanguage.GlobalLang == Language.Chinese)
        {
            path = Application.persistentDataPath + "/LanguageData/tex_cn";
        }
        else if (StartLanguage.GlobalLang == Language.English)
        {
            path = Application.persistentDataPath + "/LanguageData/tex_en";
        }
        ABFile = AssetBundle.LoadFromFile(path);
        ABXmlFile = AssetBundle.LoadFromFile(Application.persistentDataPath + "/ConfigData/xml_config");
    }
    void OnApplicationQuit()
    {
        if (ABFile != null)
        {
            ABFile.Unload(false);
        }
        ABFile = null;
        if (ABXmlFile != null)
        {
            ABXmlFile.Unload(false);
        }
        ABXmlFile = null;
    }
    void Update()
    {

    }
}
