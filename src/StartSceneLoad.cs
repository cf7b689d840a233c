/*
 * Logs the player in when the object is enabled. It gets a socket from m_PM, builds the login,
 * create-role and enter-lobby messages, and sends the login. The public Set…Succed and Set…Failed
 * handlers continue the sequence: a successful login or role creation sends enter-lobby, and a
 * successful enter-lobby copies the lobby data into PeopleData, hides this object and opens the
 * main panel. Login failures branch on the code, and most of them show a text prefab and return to
 * the Login scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartSceneLoad : MonoBehaviour
{
    public GameObject m_Prefabs;
    public PanelManage m_PM;
    public BattleSocket m_batSocket;
    protected BattleLogin m_batLogin;
    protected BattleCreateRoleID m_batCreateRoleID;
    protected BattleEnterLobby m_batEnterLobby;
    public float m_curTime;
    public bool m_Start;
    // Use this for initialization
    void Start()
    {
        m_Start = false;
        m_curTime = 0.0f;
    }

    void OnEnable()
    {
        m_batSocket = m_PM.SetBattle();
        m_batLogin = new BattleLogin();
        m_batCreateRoleID = new BattleCreateRoleID();
        m_batCreateRoleID.SetRoleName(string.Empty);
        m_batEnterLobby = new BattleEnterLobby();

        //账号分支
        if (LoginAndCreate.m_StartReg && LoginAndCreate.m_OnCode)
        {
            LoginAndCreate.m_StartReg = false;
            LoginAndCreate.m_OnCode = false;
        }

        SendLoginInfo();
    }

    void OnApplicationQuit()
    {
        if (m_batSocket != null)
        {
            m_batSocket.Closed();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // While m_Start is true and the object is active, Update waits 1.5 s. It then closes the
        // socket, takes a new one from m_PM and sends the login again, resetting the timer so this
        // happens once per m_Start.
        if (m_Start)
        {
            m_curTime += Time.deltaTime;
            if (m_curTime > 1.5f)
            {
                m_Start = false;
                m_curTime = 0.0f;
                m_batSocket.Closed();
                m_batSocket = m_PM.SetBattle();
                SendLoginInfo();
            }
        }
    }

    public void SendLoginInfo()
    {
        m_batLogin.SetOther();
        m_batSocket.StartConnect();
        m_batSocket.SendMessage(m_batLogin,BattleSockeInfo.LOGIN_ROLE);
    }

    public void SendCreateRoleIDInfo()
    {
        m_batSocket.SendMessage(m_batCreateRoleID,BattleSockeInfo.CREATE_ACCOUNT);
    }

    public void SendEnterLobbyInfo()
    {
        m_batSocket.SendMessage(m_batEnterLobby, BattleSockeInfo.ENTER_LOBBY);
    }

    public void SetLoginSucced()
    {
        SendEnterLobbyInfo();
    }
    public void SetLoginFailed(int code)
    {
        if (code == 1)
        {
            // Code 1 builds the create-role request from the login's role ID and indulge flag plus
            // two values from BattleSocketMsg.Ins.m_BRL, then sends it. A successful reply leads
            // on to enter-lobby.
            m_batCreateRoleID.SetOther(m_batLogin.m_dwRoleID, BattleSocketMsg.Ins.m_BRL.m_btForce, BattleSocketMsg.Ins.m_BRL.m_btAvatarID, m_batLogin.m_bIndulge);
            SendCreateRoleIDInfo();
        }
        else if (code == 2)
        {
            GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().BackGoLogin();
            var temp = Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[125];
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            SceneManager.LoadScene("Login");
        }
        else if (code == 15)
        {
            LoginError.bGoLogin = true;
            // Code 15 shows language entry 11 immediately, sets the LoginError and SystemError
            // flags, and loads the Login scene only after 3 s through WaitToLogin.
            Invoke("WaitToLogin", 3f);
            var temp = Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[11];
            temp.GetComponent<RectTransform>().SetAsLastSibling();

            SystemError.m_MacError = true;
        }
        else
        {
            var temp = Instantiate(m_Prefabs, transform.parent);
            temp.GetComponent<Text>().text = ParXmlLanguage.LangList[123];
            temp.GetComponent<RectTransform>().SetAsLastSibling();
            SceneManager.LoadScene("Login");
        }
    }

    public void WaitToLogin()
    {
        SceneManager.LoadScene("Login");
    }

    public void SetCreateRoleIDSucced()
    {
        SendEnterLobbyInfo();
    }
    public void SetCreateRoleIDFailed(int code)
    {
        var temp = Instantiate(m_Prefabs, transform.parent);
        temp.GetComponent<Text>().text = string.Empty;
        temp.GetComponent<RectTransform>().SetAsLastSibling();
    }

    public void SetEnterLobbySucced()
    {
        PeopleData.GetInstance().SetAttri(BattleSocketMsg.Ins.m_BREL.m_Attribute);
        PeopleData.GetInstance().m_outChange = true;
        PeopleData.GetInstance().SetReward(BattleSocketMsg.Ins.m_BREL.m_Reward);
        // The invite code arrives as a char array and is turned into a string here.
        PeopleData.GetInstance().m_InviteCode = new string(BattleSocketMsg.Ins.m_BREL.m_szInviteCode);
        PeopleData.GetInstance().m_FriendNum = BattleSocketMsg.Ins.m_BREL.m_btInviteFriendNum;

        m_Start = true;
        // m_Start is set before the object is deactivated. Because Update does not run while
        // inactive, the reconnect timer only counts once the object is enabled again.
        gameObject.SetActive(false);

        GameObject.FindGameObjectWithTag("PanelManage").GetComponent<PanelManage>().OpenMain();
    }

    public void SetEnterLobbyFailed(int code)
    {
        var temp = Instantiate(m_Prefabs, transform.parent);
        temp.GetComponent<Text>().text = ParXmlLanguage.LangList[123];
        temp.GetComponent<RectTransform>().SetAsLastSibling();
        SceneManager.LoadScene("Login");
    }
}
