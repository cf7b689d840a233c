using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Login-scene notice for why the game came back to Login: a lost ping (LoginError) or a
/// gateway login refused because the account is on another server (StartSceneLoad, code 15).
/// </summary>
public class SystemError : MonoBehaviour
{
    public static bool m_curErrorState = false;
    public static bool m_MacError = false;
    public GameObject m_Prefabs;

    void Start()
    {
        if (m_MacError)
        {
            Show(ParXmlLanguage.LangList[11]);
        }
        else if (m_curErrorState)
        {
            Show(ParXmlLanguage.LangList[13]);
        }
        // Each notice is shown once.
        m_MacError = false;
        m_curErrorState = false;
    }

    void Show(string str)
    {
        GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
        temp.GetComponent<Text>().text = str;
        temp.GetComponent<RectTransform>().SetAsLastSibling();
    }
}
