// Shared test host: one stand-in server for the whole run, a fresh engine and data folder per test.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
    static GameServer.Server s_Server;

    /// <summary>The repository's data/ folder (what the stand-in server serves).</summary>
    public static string DataDir
    {
        get
        {
            string dir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            while (dir != null && !File.Exists(Path.Combine(dir, "data", "Config.xml")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "data");
        }
    }

    /// <summary>The stand-in server on 127.0.0.1, started on first use and kept for the run.</summary>
    public static GameServer.Server Server
    {
        get
        {
            lock (typeof(TestHost))
            {
                if (s_Server == null)
                    s_Server = GameServer.Server.Start(DataDir);
                return s_Server;
            }
        }
    }

    /// <summary>
    /// Empties the engine, points the game at this machine (server type 7) and at a new data folder.
    /// </summary>
    public static string NewGame()
    {
        Engine.Reset();
        JFSocket.m_serverType = 7;
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        return dir;
    }

    /// <summary>
    /// The lobby as the start reaches it on a later run: a new data folder with the first-run guide done and an account
    /// registered on the stand-in server and saved in count.yy; the Player's first scene (version check, downloads),
    /// FileLoad (tables, StartRead's auto-login; the loading bar skipped as a tap on it would), then Main up to the
    /// home panel. seed, when given, makes the role on the gateway first and sets it up. Returns the role's id.
    /// </summary>
    public static uint EnterLobby(Action<GameServer.Role> seed = null, string password = "abc12345")
    {
        var server = Server;
        string dir = NewGame();
        Engine.SceneLoader = Scenes.Build;
        File.WriteAllText(Path.Combine(dir, "guide.yy"), "");
        string account = NewPhone(), md5 = LoginAndCreate.Md5Sum(password);
        Xunit.Assert.Equal((byte)0, server.Accounts.Register(account, md5));
        uint roleId = server.Accounts.RoleIdOf(account);
        if (seed != null)
            lock (server.Gateway.Sync) seed(server.Gateway.CreateRole(roleId));
        File.WriteAllText(Path.Combine(dir, "count.yy"), "{1&1&" + account.Length + "&" + account + "&32&" + md5 + "&" + password + "}");
        // the game's statics as a new process has them: no replies queued by an earlier test's lobby, no popup open
        countdown.Gow = false;
        LoginError.bGoLogin = false;
        BatReLogin.isBackground = false;
        BattleSocketMsg.Ins.m_Info.Clear();
        BattleSocketMsg.Ins.m_Msg_RWI.Clear();
        BattleSocketMsg.Ins.m_BRA.m_listAttr.Clear();
        TankData.GetInstance().QueueClear();
        CDK_ReciveMsg.m_QueenCDK.Clear();
        StartDrawReward.m_QueGift.Clear();
        StartDrawReward.m_StartOpen = false;
        SetGifeCode.m_GetValue.Clear();
        SliderControl.m_UIPL = UIPanelLayer.Main;
        JFSocketInfo.Ins.isRecevice = false;
        JFSocketInfo.Ins.m_Info = SockeInfo.NULL_INFO;

        Scenes.Build("Start");
        Xunit.Assert.True(Engine.RunUntil(() => countdown.Gow, 20), "account login");
        UnityEngine.Object.FindObjectOfType<countdown>().ClickToMax();
        Xunit.Assert.True(Engine.RunUntil(() => GameObject.FindWithTag("PanelManage")?.GetComponent<PanelManage>().m_Panels[0].activeSelf == true, 10), "gateway lobby");
        return roleId;
    }

    /// <summary>The script T on screen (an active object), as a user finds the button or panel.</summary>
    public static T On<T>(string name = null) where T : Component
    {
        foreach (var t in UnityEngine.Object.FindObjectsOfType<T>())
            if (name == null || t.name == name) return t;
        throw new Xunit.Sdk.XunitException(typeof(T).Name + (name == null ? "" : " " + name) + " is not on screen");
    }

    /// <summary>An 11-digit phone number not used before in this run.</summary>
    public static string NewPhone() => "139" + ((uint)Guid.NewGuid().GetHashCode() % 100000000).ToString("D8");
}
