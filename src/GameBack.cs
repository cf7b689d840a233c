/*
 * Turns server result codes for login, registration, network errors and password changes into
 * popup messages. Each handler creates m_Prefabs under this object's parent, sets its Text to an
 * entry of ParXmlLanguage.LangList and moves it to the end of the sibling list so it draws on top.
 * Successful login loads the Main scene, and successful registration or password change moves the
 * tagged PanelManage object to a result panel. A version error only activates m_DownloadTips.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameBack : MonoBehaviour
{
    /// <summary>
    /// Optional; VersionError does nothing while this is unassigned.
    /// </summary>
    public GameObject m_DownloadTips;

    /// <summary>
    /// Popup prefab; its root needs a Text and a RectTransform, because every handler reads both.
    /// </summary>
    public GameObject m_Prefabs;

    /// <summary>
    /// Code 0 means success. Codes 1, 2, 3, 5 and 19 map to fixed messages, with 3 and 19 drawn in
    /// red, and any other code shows its number, so 42 becomes Error Code:42.
    /// </summary>
    public void SetLoginStateClick(int state)
    {
        if (state == 0)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text=ParXmlLanguage.LangList[0];
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            System.GC.Collect();
            SceneManager.LoadScene("Main");
        }
        else
        {
            string str = string.Empty;
            if (state == 1)
            {
                str = ParXmlLanguage.LangList[1];
            }
            else if (state == 2)
            {
                str = ParXmlLanguage.LangList[2];
            }
            else if(state== 3)
            {
                str = "<color=#FF0000>"+ParXmlLanguage.LangList[3]+"</color>";
            }
            else if (state == 5)
            {
                str = ParXmlLanguage.LangList[4];
            }
            else if (state == 19)
            {
                str = "<color=#FF0000>"+ ParXmlLanguage.LangList[5] + "</color>";
            }
            else if (state == 36||state==37)
            {
                // For codes 36 and 37 an external authorization page opens in the browser, and str
                // stays empty, so the popup below is still created with no text.
                Application.OpenURL("https://open.youchainapi.com/connect/oauth2/authorize?appid=YOUR_APP_ID&redirect_uri=http://203.0.113.10:8081/appServer/youChainCall&response_type=code&scope=snsapi_base&state=STATE");
            }
            else
                str = "Error Code:" + state;

            GameObject tem = GameObject.Instantiate(m_Prefabs, transform.parent);
            tem.GetComponent<Text>().text = str;
            tem.GetComponent<RectTransform>().SetAsLastSibling();
        }
    }

    /// <summary>
    /// Every code, failures included, first clears ButtonWaitTime.m_bFlag, and every popup from
    /// this handler is placed at local y 600.
    /// </summary>
    public void SetRegisterBack(int code)
    {
        ButtonWaitTime.m_bFlag = false;
        if (code == 0)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[6];
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            // On success the account just sent through JFSocketInfo.Ins is copied into the current
            // account record together with its length, and LoginAndCreate.m_StartReg is raised
            // before switching to the success panel.
            PeopleData.GetInstance().m_curAcc.m_Account = JFSocketInfo.Ins.m_Account;
            PeopleData.GetInstance().m_curAcc.m_Len_Account = JFSocketInfo.Ins.m_Len_Account;
            LoginAndCreate.m_StartReg = true;
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelMaange>().SetNexPanelByName(PanelName.SUCCESS_REGISTER);
        }
        else if (code == 1)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[7];
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else if (code == 2)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[8];
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else if (code == 3)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[9];
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else if (code == 27)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[10];
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else if (code == 28)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[11];
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else
        {
            // Any code not listed above, such as 4, shows LangList[12].
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[12];
            temp.GetComponent<Transform>().localPosition = new Vector3(0, 600, 0);
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
    }
    /// <summary>
    /// Only code 0 produces a popup, and other codes are ignored. Like the two handlers below, it
    /// is virtual, so a subclass can change the reaction.
    /// </summary>
    virtual public void NetwordError(int code)
    {
        if (code == 0)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[13];
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
    }
    virtual public void VersionError()
    {
        if (m_DownloadTips != null)
            m_DownloadTips.SetActive(true);
    }
    /// <summary>
    /// Codes 1 and 2 have their own messages, and any other nonzero code gets a fixed literal
    /// message instead of a LangList entry.
    /// </summary>
    virtual public void SetChangePasswordBack(int code)
    {
        if (code == 0)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[14];
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            // Moves to the success panel (the Login scene's; Main's panel 10 has none) and deletes
            // the stored password, so it has to be entered again.
            PanelMaange pm = GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelMaange>();
            if (pm != null) pm.SetNexPanelByName(PanelName.SUCCESS_CHANGE);
            PeopleData.GetInstance().DeleteInfoPassWord();
        }
        else if (code == 1)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[15];
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else if (code == 2)
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[16];
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
        else
        {
            GameObject temp = GameObject.Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = "未知错误";
            temp.GetComponent<RectTransform>().SetAsLastSibling();
        }
    }
}
