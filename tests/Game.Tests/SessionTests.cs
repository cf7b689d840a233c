// Gateway session jobs (B1-B7): role login, lobby, ping, background, reconnect, kick, live attributes, back to Login.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A fresh account logged in through the account server and its role brought into the lobby by the
/// Main scene's own scripts (PanelManage.SetBattle → StartSceneLoad/StartBattleEvent/BattleHandle).
/// Shared by the gateway test classes.
/// </summary>
internal sealed class Lobby : IDisposable
{
    public const string Password = "abc12345";
    public uint RoleId;
    public GameObject[] Panels;
    public GameObject Canvas;
    public PanelManage PM;
    public StartSceneLoad SSL;
    public SocketManage SM;
    public DontDestroyOnLoad Holder;
    public LoginError LoginErr;

    public GameServer.Gateway Gateway => TestHost.Server.Gateway;
    public GameServer.Role Role => Gateway.RoleOf(RoleId);

    /// <summary>Changes server-side role state under the gateway lock (its timer then pushes attribute changes).</summary>
    public void Seed(Action<GameServer.Role> change) { lock (Gateway.Sync) change(Role); }

    static byte[] s_XmlConfig, s_TexCn;

    /// <summary>A bundle as XmlDownload/DownloadAsset fetch it from the stand-in's config server.</summary>
    static byte[] Download(string file)
    {
        using (var web = new System.Net.WebClient())
            return web.DownloadData("http://127.0.0.1:" + GameServer.Server.HttpConfigPort + "/Android/" + file);
    }

    /// <summary>A new engine and data folder with the downloaded bundles, the language table (FileLoad scene) and the data tables.</summary>
    public static void NewGame()
    {
        _ = TestHost.Server;                   // started on first use; the bundles come from its config server
        string dir = TestHost.NewGame();
        if (s_XmlConfig == null) { s_XmlConfig = Download("xml_config"); s_TexCn = Download("tex_cn"); }
        Directory.CreateDirectory(Path.Combine(dir, "ConfigData"));
        Directory.CreateDirectory(Path.Combine(dir, "LanguageData"));
        File.WriteAllBytes(Path.Combine(dir, "ConfigData", "xml_config"), s_XmlConfig);
        File.WriteAllBytes(Path.Combine(dir, "LanguageData", "tex_cn"), s_TexCn);
        StartLanguage.GlobalLang = Language.Chinese;
        // FileLoad scene: AssetLoad + ParXmlLanguage fill ParXmlLanguage.LangList; StateValueParse reads the tables.
        TestHost.Make<AssetLoad>(a => a.gameObject.AddComponent<ParXmlLanguage>(), "FileLoad");
        TestHost.Make<StateValueParse>();
        Engine.Frame();
        BattleSocketMsg.Ins.m_Info.Clear();
        BattleSocketMsg.Ins.m_BRA.m_listAttr.Clear();
        TankData.GetInstance().QueueClear();
        JFSocketInfo.Ins.isRecevice = false;
        JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
        LoginError.bGoLogin = false;
        BatReLogin.isBackground = false;
    }

    /// <summary>Registers a unique account on the account server and logs in with a LoginInfo built as MainSceneReload.StartLogin does.</summary>
    public static string AccountLogin(string account = null)
    {
        account = account ?? "gw" + Guid.NewGuid().ToString("N").Substring(0, 10);
        string md5 = LoginAndCreate.Md5Sum(Password);
        if (!TestHost.Server.Accounts.Exists(account))
            Assert.Equal(0, TestHost.Server.Accounts.Register(account, md5));
        PeopleData.GetInstance().m_curAcc = new AccountState(account, (ushort)account.Length, md5, (ushort)md5.Length, 1, 1);
        JFSocketInfo.Ins.isRecevice = false;
        JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
        var login = new LoginInfo
        {
            m_usPacketID = 22001, dwCenterType = 1, dwPlatformType = 2,
            clientversion = StartRead.m_ClientVersion, m_Len_ClientVersion = (ushort)StartRead.m_ClientVersion.Length,
            strMacAddress = NetworkInfo.GetMacAddress(), strPCIP = "", strToken = "", m_strOpenID = "",
            loginTime = 20180319, phoneLogin = 1,
            strAccount = account, m_Len_strAccount = (ushort)account.Length, strPassword = md5, m_Len_Password = (ushort)md5.Length,
        };
        login.m_Len_MacAddress = (ushort)System.Text.Encoding.Default.GetBytes(login.strMacAddress).Length;
        var jf = new JFSocket();
        jf.StartConnect();
        jf.SendMessage(login, SockeInfo.LOGIN);
        Assert.True(Engine.RunUntil(() => JFSocketInfo.Ins.isRecevice && JFSocketInfo.Ins.m_Info == SockeInfo.LOGIN, 10), "no account-server reply");
        Assert.Equal(0, JFSocketInfo.Ins.m_LReInfo.m_btHandleResult);
        JFSocketInfo.Ins.isRecevice = false;
        JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;
        return account;
    }

    static GameObject s_Prefabs;

    /// <summary>A prefab: an active object kept under an inactive holder, so its clones come out active.</summary>
    public static GameObject Prefab(string name, params Type[] comps)
    {
        if (s_Prefabs == null) { s_Prefabs = new GameObject("Prefabs"); s_Prefabs.SetActive(false); }
        var go = new GameObject(name);
        go.SetActive(false);                   // no Awake/OnEnable on the template itself
        go.transform.SetParent(s_Prefabs.transform);
        foreach (var c in comps) go.AddComponent(c);
        go.SetActive(true);
        return go;
    }

    /// <summary>A floating-tip prefab as StartSceneLoad/UIEvent instantiate it (a Text on a RectTransform).</summary>
    public static GameObject TipPrefab() => Prefab("TipPrefab", typeof(RectTransform), typeof(Text));

    /// <summary>Builds the Main scene's infrastructure; StartSceneLoad.OnEnable sends LOGIN_ROLE. Does not wait.</summary>
    public static Lobby Build()
    {
        var l = new Lobby();
        l.Canvas = new GameObject("Canvas");
        // The socket holder survives scene loads (DontDestroyOnLoad), so a reloaded Main scene finds the old one.
        l.Holder = GameObject.FindGameObjectWithTag("Socket")?.GetComponent<DontDestroyOnLoad>() ?? TestHost.Make<DontDestroyOnLoad>(null, "SocketHolder", "Socket");
        l.Panels = Enumerable.Range(0, 20).Select(i => { var p = new GameObject("Panel" + i); p.transform.SetParent(l.Canvas.transform); p.SetActive(false); return p; }).ToArray();
        l.PM = TestHost.Make<PanelManage>(p => p.m_Panels = l.Panels, "PanelManage", "PanelManage");
        TestHost.Make<BattleHandle>();
        TestHost.Make<BattleState>();          // keeps attribute changes applied after StartSceneLoad hides itself
        l.LoginErr = TestHost.Make<LoginError>(e => { e.m_Pos = TestHost.Off("AlreadyLoggedIn"); e.m_PingError = TestHost.Off("PingError"); });
        l.SSL = TestHost.Make<StartSceneLoad>(s =>
        {
            s.m_PM = l.PM;
            s.m_Prefabs = TipPrefab();
            s.transform.SetParent(l.Canvas.transform);
            s.gameObject.AddComponent<StartBattleEvent>();
        }, "StartSceneLoad");
        // SocketManage caches PanelManage's socket in OnEnable, so it comes after the socket exists.
        l.SM = TestHost.Make<SocketManage>(null, "SocketManage", "SocketManage");
        return l;
    }

    /// <summary>Account login, then the Main scene brings the role into the lobby.</summary>
    public static Lobby Enter()
    {
        NewGame();
        AccountLogin();
        var l = Build();
        Assert.True(Engine.RunUntil(() => l.Panels[0].activeSelf, 10), "lobby not entered");
        l.RoleId = PeopleData.GetInstance().m_Attribute.m_dwRoleID;
        Assert.NotNull(l.Role);
        return l;
    }

    /// <summary>A script on a GameObject parented under the canvas (a panel's child).</summary>
    public T Add<T>(Action<T> setup = null, GameObject parent = null, string tag = null) where T : Component =>
        TestHost.Make<T>(x => { x.transform.SetParent((parent ?? Canvas).transform); setup?.Invoke(x); }, null, tag);

    public void Dispose()
    {
        // The next test's Engine.Reset destroys the objects; the socket is closed here so the gateway sees it go.
        try { Holder.EndBattleSocket(); } catch { }
        BattleSocketMsg.Ins.m_Info.Clear();
    }
}

public class SessionTests
{
    static Text[] Tips(GameObject under) => under.GetComponentsInChildren<Text>(true).Where(t => t.gameObject.name.StartsWith("TipPrefab")).ToArray();

    [Fact]
    public void B1_NewRoleIsCreatedAndEntersTheLobby()
    {
        using (var l = Lobby.Enter())
        {
            var p = PeopleData.GetInstance();
            Assert.True(l.Panels[0].activeSelf);                 // main panel shown
            Assert.False(l.SSL.gameObject.activeSelf);           // the loading object hides itself
            Assert.Equal(JFSocketInfo.Ins.m_LReInfo.m_dwRoleID, l.RoleId);
            Assert.Equal(l.Role.Name, p.m_Attribute.m_strRoleName);
            Assert.Equal(l.Role.InviteCode, p.m_InviteCode);
            Assert.True(TestHost.Server.Gateway.IsOnline(l.RoleId));
        }
    }

    [Fact]
    public void B1_RoleLoginNotProvenByTheAccountServerGoesBackToLogin()
    {
        Lobby.NewGame();
        Lobby.AccountLogin();
        var info = JFSocketInfo.Ins.m_LReInfo;
        info.m_dwAccountRand ^= 0x5A5A5A5A;              // a stale account rand: the gateway refuses the role login
        JFSocketInfo.Ins.m_LReInfo = info;
        using (var l = Lobby.Build())
        {
            UnityEngine.Object.DontDestroyOnLoad(l.Canvas);   // keep the tip layer to read it after the scene switch
            Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Login"), 10));
            Assert.False(l.Panels[0].activeSelf);
            Assert.Contains(Tips(l.Canvas), t => t.text == ParXmlLanguage.LangList[123]);
        }
    }

    [Fact]
    public void B2_PingEvery30sIsAnsweredAndAWrongRoleGetsThePingErrorPanel()
    {
        using (var l = Lobby.Enter())
        {
            PanelManage.m_PingCode = 0;
            Time.timeScale = 10;                              // 30 game seconds pass in about 3 s
            Assert.True(Engine.RunUntil(() => PanelManage.m_PingCode != 0, 10), "ping not answered");
            Assert.NotEqual(0u, l.Role.PingTime);
            Assert.False(l.LoginErr.m_PingError.activeSelf);

            PeopleData.GetInstance().m_Attribute.m_dwRoleID += 1;   // the next ping names another role
            Assert.True(Engine.RunUntil(() => l.LoginErr.m_PingError.activeSelf, 10));
            Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Login"), 5));
        }
    }

    [Fact]
    public void B3_BackgroundAndForegroundAreReportedToTheGateway()
    {
        using (var l = Lobby.Enter())
        {
            l.Add<BatReLogin>(b => b.m_SSL = l.PM);
            Engine.Frame();
            Engine.Broadcast("OnApplicationPause", true);
            Assert.True(Engine.RunUntil(() => l.Role.InBackground, 5));
            Assert.True(BatReLogin.isBackground);
            TimeTick.m_bUpdate = false;
            Engine.Broadcast("OnApplicationPause", false);
            Assert.True(Engine.RunUntil(() => !l.Role.InBackground, 5));
            Assert.True(TimeTick.m_bUpdate);                 // timers refresh on return
            Assert.False(BatReLogin.isBackground);
        }
    }

    [Fact]
    public void B4_DroppedSocketReloadsLogsInAgainAndReentersTheLobby()
    {
        Lobby l = Lobby.Enter();
        uint role = l.RoleId;
        l.Add<BatReLogin>(b => b.m_SSL = l.PM);
        Engine.RunFor(2);
        TestHost.Server.Gateway.DropAll();
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("ReLoad"), 10), "ReLoad not loaded");
        l.Dispose();

        // ReLoad scene: MainSceneReload logs the saved account in again, then shows the loading panel.
        var loadPanel = new GameObject("LoadPanel");
        loadPanel.SetActive(false);
        var reload = TestHost.Make<MainSceneReload>(m => m.m_LoadPanel = loadPanel);
        Assert.True(Engine.RunUntil(() => loadPanel.activeSelf, 10));
        Assert.False(reload.gameObject.activeSelf);

        // Back in Main: the existing role logs in (no creation) and enters the lobby.
        using (var again = Lobby.Build())
        {
            Assert.True(Engine.RunUntil(() => again.Panels[0].activeSelf, 10));
            Assert.Equal(role, PeopleData.GetInstance().m_Attribute.m_dwRoleID);
            Assert.True(TestHost.Server.Gateway.IsOnline(role));
        }
    }

    [Fact]
    public void B4_ReloadWithAWrongSavedPasswordGoesToLogin()
    {
        Lobby.NewGame();
        Lobby.AccountLogin();
        var acc = PeopleData.GetInstance().m_curAcc;
        acc.m_Password = LoginAndCreate.Md5Sum("not-the-password");
        var loadPanel = new GameObject("LoadPanel");
        loadPanel.SetActive(false);
        TestHost.Make<MainSceneReload>(m => m.m_LoadPanel = loadPanel);
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Login"), 5));
        Assert.False(loadPanel.activeSelf);
    }

    [Fact]
    public void B5_LoggingInElsewhereShowsTheNoticeAndGoesToLogin()
    {
        using (var l = Lobby.Enter())
        {
            l.Add<BatReLogin>(b => b.m_SSL = l.PM);
            TestHost.Server.Gateway.Kick(l.RoleId);
            Assert.True(Engine.RunUntil(() => l.LoginErr.m_Pos.activeSelf, 5));
            Assert.True(LoginError.bGoLogin);
            Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains("Login"), 5));
            Engine.RunFor(3);
            Assert.DoesNotContain("ReLoad", Engine.LoadedScenes);   // no reconnect after a kick
        }
    }

    [Fact]
    public void B6_AttributeChangesReachPeopleDataAndTheLabels()
    {
        using (var l = Lobby.Enter())
        {
            var label = l.Add<StaticTextByJifen>(s => s.gameObject.AddComponent<Text>(), l.Panels[0]);
            var ui = l.Add<UIHandle>(u => { var e = u.gameObject.AddComponent<UIEvent>(); e.m_Prefabs = Lobby.TipPrefab(); });
            uint points = l.Role.GamePoint;
            l.Seed(r => { r.Gold += 500; r.GamePoint += 25; r.Acet += 3; });
            Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_Attribute.m_dwGamePoint == points + 25, 5));
            Engine.RunFrames(3);
            var a = PeopleData.GetInstance().m_Attribute;
            Assert.Equal(l.Role.Gold, a.m_dwGold);
            Assert.Equal(l.Role.Acet, a.m_dwACET);
            Assert.Equal((points + 25).ToString(), label.GetComponent<Text>().text);
            Assert.Contains(ui.GetComponentsInChildren<Text>(true), t => t.text == ParXmlLanguage.LangList[39] + "+25");
        }
    }

    [Fact]
    public void B7_BackToLoginClosesTheSession()
    {
        using (var l = Lobby.Enter())
        {
            l.PM.BackGoLogin();
            Assert.Contains("Login", Engine.LoadedScenes);
            Assert.Null(l.Holder.GetBattleSocket());
            Assert.True(Engine.RunUntil(() => !TestHost.Server.Gateway.IsOnline(l.RoleId), 5));
        }
    }

    [Fact]
    public void B7_LoginSceneCloseBattleEndsALeftoverSocket()
    {
        using (var l = Lobby.Enter())
        {
            TestHost.Make<CloseBattle>();      // Login scene's object: Start dispatches SOCKET_END
            Engine.Frame();
            Assert.Null(l.Holder.GetBattleSocket());
            Assert.True(Engine.RunUntil(() => !TestHost.Server.Gateway.IsOnline(l.RoleId), 5));
        }
    }
}
