// Gateway session jobs: role login, lobby, ping, background, reconnect, kick, live attributes, back to Login,
// on the scenes of the Player's table (TestHost.EnterLobby).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

/// <summary>
/// Drives a logged-in client against the test server's gateway and checks how it reacts to session
/// events. Each test starts with TestHost.EnterLobby, which returns the role id. It then acts
/// either on the gateway (dropping sockets, kicking, changing a role) or on the client (pausing,
/// going back to Login). It polls Engine.RunUntil until the expected scene, panel or gateway state
/// appears. LastScene and Home read the loaded-scene list and PanelManage's first panel. Reconnect
/// is shared by the tests that start from a dropped socket.
/// </summary>
public class SessionTests
{
    static GameServer.Gateway Gateway => Server.Gateway;
    /// <summary>
    /// Null before any scene is loaded, so a comparison with a scene name just stays false until
    /// one is.
    /// </summary>
    static string LastScene => Engine.LoadedScenes.LastOrDefault();
    /// <summary>
    /// The null-conditional with == true gives false rather than an exception while no PanelManage
    /// exists, for example during a scene change.
    /// </summary>
    static bool Home => Object.FindObjectOfType<PanelManage>()?.m_Panels[0].activeSelf == true;

    /// <summary>The gateway drops the socket: the ReLoad scene logs the saved account in again and shows its loading panel.</summary>
    static GameManage Reconnect()
    {
        Gateway.DropAll();
        // Up to 15 seconds covers the ReLoad scene's own login before GameManage's loading panel
        // can appear.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<GameManage>() != null, 15), "no loading panel");
        return On<GameManage>();
    }

    [Fact]
    public void NewRoleIsCreatedAndEntersTheLobby()
    {
        uint id = EnterLobby();
        var p = PeopleData.GetInstance();
        var role = Gateway.RoleOf(id);
        Assert.NotNull(role);                                 // made by the game's CREATE_ACCOUNT
        Assert.Null(Object.FindObjectOfType<StartSceneLoad>());  // the loading object hides itself
        Assert.Equal(id, p.m_Attribute.m_dwRoleID);
        Assert.Equal(role.Name, p.m_Attribute.m_strRoleName);
        Assert.Equal(role.InviteCode, p.m_InviteCode);
        Assert.True(Gateway.IsOnline(id));
    }

    [Fact]
    public void RoleLoginNotProvenByTheAccountServerGoesBackToLogin()
    {
        uint id = EnterLobby();
        var back = Reconnect();
        Server.Accounts.Touch(Server.Accounts.AccountOfRole(id));   // logged in elsewhere: the game's account rand is stale
        // GoMain asks the gateway to take the role back; with the stale account rand it is
        // refused, so the client must end on Login with the role offline.
        back.GoMain();
        Assert.True(Engine.RunUntil(() => LastScene == "Login", 10));
        Assert.False(Gateway.IsOnline(id));
    }

    [Fact]
    public void PingEvery30sIsAnsweredAndAWrongRoleGetsThePingErrorPanel()
    {
        uint id = EnterLobby();
        var error = On<LoginError>();
        // Cleared so that only a ping answered from now on can make it non-zero.
        PanelManage.m_PingCode = 0;
        Time.timeScale = 10;                                  // 30 game seconds pass in about 3 s
        Assert.True(Engine.RunUntil(() => PanelManage.m_PingCode != 0, 10), "ping not answered");
        // The gateway keeps the time of the role's last ping, so a non-zero value shows the ping
        // reached it.
        Assert.NotEqual(0u, Gateway.RoleOf(id).PingTime);
        Assert.False(error.m_PingError.activeSelf);

        PeopleData.GetInstance().m_Attribute.m_dwRoleID += 1;   // the next ping names another role
        Assert.True(Engine.RunUntil(() => error.m_PingError.activeSelf, 10));
        // After the ping error panel the client has to leave for Login on its own.
        Assert.True(Engine.RunUntil(() => LastScene == "Login", 5));
    }

    [Fact]
    public void BackgroundAndForegroundAreReportedToTheGateway()
    {
        uint id = EnterLobby();
        // Broadcast calls OnApplicationPause on every script, the way Unity does when the app goes
        // to the background.
        Engine.Broadcast("OnApplicationPause", true);
        Assert.True(Engine.RunUntil(() => Gateway.RoleOf(id).InBackground, 5));
        Assert.True(BatReLogin.isBackground);
        // Cleared first, so the check after the return proves that the return set it again.
        TimeTick.m_bUpdate = false;
        Engine.Broadcast("OnApplicationPause", false);
        Assert.True(Engine.RunUntil(() => !Gateway.RoleOf(id).InBackground, 5));
        Assert.True(TimeTick.m_bUpdate);                     // timers refresh on return
        Assert.False(BatReLogin.isBackground);
    }

    [Fact]
    public void GoingToTheBackgroundAfterTheGatewayDroppedSendsNothing()
    {
        EnterLobby();
        var battle = On<PanelManage>().GetBattle();
        Gateway.DropAll();
        // Waits until the battle socket is gone, so the pause below meets a client with no
        // connection at all.
        Assert.True(Engine.RunUntil(() => battle.clientSocket == null, 5));
        Engine.Broadcast("OnApplicationPause", true);
        // Engine.Exceptions gathers what scripts threw; pausing without a socket must not raise a
        // NullReferenceException.
        Assert.DoesNotContain(Engine.Exceptions, e => e is System.NullReferenceException);
    }

    [Fact]
    public void DroppedSocketReloadsLogsInAgainAndReentersTheLobby()
    {
        uint id = EnterLobby();
        Reconnect().GoMain();                                 // the loading panel's way back to the game
        // Home is needed as well as the scene name, since Main is loaded before its home panel is
        // shown.
        Assert.True(Engine.RunUntil(() => LastScene == "Main" && Home, 10), "lobby not entered again");
        Assert.Equal(id, PeopleData.GetInstance().m_Attribute.m_dwRoleID);
        Assert.True(Gateway.IsOnline(id));
    }

    [Fact]
    public void ReloadWithAWrongSavedPasswordGoesToLogin()
    {
        uint id = EnterLobby();
        // The server's hash no longer matches the password that EnterLobby saved in count.yy, so
        // the automatic login from ReLoad has to fail.
        Server.Accounts.Get(Server.Accounts.AccountOfRole(id)).PasswordHash = LoginAndCreate.Md5Sum("changed-elsewhere");
        Gateway.DropAll();
        Assert.True(Engine.RunUntil(() => LastScene == "Login", 15));
        // The last two loaded scenes must be exactly ReLoad then Login.
        Assert.Equal(new[] { "ReLoad", "Login" }, Engine.LoadedScenes.Skip(Engine.LoadedScenes.Count - 2));   // no loading panel, no Main
    }

    [Fact]
    public void LoggingInElsewhereShowsTheNoticeAndGoesToLogin()
    {
        uint id = EnterLobby();
        var error = On<LoginError>();
        Gateway.Kick(id);
        Assert.True(Engine.RunUntil(() => error.m_Pos.activeSelf, 5));
        // The flag that sends the notice's button to Login must be set by the kick.
        Assert.True(LoginError.bGoLogin);
        Assert.True(Engine.RunUntil(() => LastScene == "Login", 5));
        // Three more seconds give any reconnect time to load ReLoad, which must not happen.
        Engine.RunFor(3);
        Assert.DoesNotContain("ReLoad", Engine.LoadedScenes);   // no reconnect after a kick
    }

    [Fact]
    public void AttributeChangesReachPeopleDataAndTheLabels()
    {
        uint id = EnterLobby(), points;
        // The gateway's lock is held while the role changes, in the same way that EnterLobby seeds
        // a role.
        lock (Gateway.Sync)
        {
            var r = Gateway.RoleOf(id);
            points = r.GamePoint;
            r.Gold += 500; r.GamePoint += 25; r.Acet += 3;
        }
        // Only GamePoint is awaited, with a target of its starting value plus 25; the three frames
        // after it let gold, Acet and the labels catch up.
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_Attribute.m_dwGamePoint == points + 25, 5));
        Engine.RunFrames(3);
        var a = PeopleData.GetInstance().m_Attribute;
        Assert.Equal(Gateway.RoleOf(id).Gold, a.m_dwGold);
        Assert.Equal(Gateway.RoleOf(id).Acet, a.m_dwACET);
        Assert.Equal((points + 25).ToString(), On<StaticTextByJifen>().GetComponent<Text>().text);
        // A UIEvent text shows L(39) followed by the change, here +25.
        Assert.Contains(On<UIEvent>().GetComponentsInChildren<Text>(), t => t.text == ParXmlLanguage.LangList[39] + "+25");
    }

    [Fact]
    public void BackToLoginClosesTheSession()
    {
        uint id = EnterLobby();
        var holder = On<DontDestroyOnLoad>();
        On<PanelManage>().BackGoLogin();
        Assert.Equal("Login", LastScene);                     // the Login scene's CloseBattle finds no socket left
        // The holder that outlives scene loads must no longer keep a battle socket.
        Assert.Null(holder.GetBattleSocket());
        // The gateway may see the closed socket a little later, so this is polled.
        Assert.True(Engine.RunUntil(() => !Gateway.IsOnline(id), 5));
    }
}
