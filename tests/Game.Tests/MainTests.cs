// Ranks, the tank-ready notification, the campaign badge, the coin effect
// and the local jobs through the game's own scripts, on the scenes of the Player's table.
using System;
using System.IO;
using System.Linq;
using Devices;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using static TestHost;

/// <summary>
/// Tests run the Player's scene table: StartGame boots from Start with scene loading routed to
/// Scenes.Build, while others start at the lobby.
/// </summary>
public class MainTests
{
    /// <summary>
    /// LastOrDefault gives null when no scene has loaded yet.
    /// </summary>
    static string LastScene => Engine.LoadedScenes.LastOrDefault();

    /// <summary>A new data folder and the Player's first scene; the next scenes follow from the table.</summary>
    static string StartGame(bool guideSeen = true)
    {
        // Reading Server makes sure the server exists before the data folder and scenes are built.
        _ = Server;
        string dir = NewGame();
        // Scene loads requested by the game's scripts now build the next scene from the table.
        Engine.SceneLoader = Scenes.Build;
        // countdown.Gow is static, so it is reset before each start.
        countdown.Gow = false;
        // guide.yy only needs to exist: GoMain creates it, and the guide test checks its presence.
        if (guideSeen) File.WriteAllText(dir + "/guide.yy", "");
        Scenes.Build("Start");
        return dir;
    }

    /// <summary>Taps a home button to open a panel and waits for it to be on screen.</summary>
    static T Open<T>(MainPanelName panel) where T : Component
    {
        On<BitInPanelManage>().GoPanelByInt((int)panel);
        // Three-second limit; the message names the panel when it does not open.
        Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<T>() != null, 3), panel + " not opened");
        Engine.Frame();
        return On<T>();
    }

    // ---------------------------------------------------------------- start-up

    [Theory]
    [InlineData(8192, GraphicsTier.Tier3)]
    [InlineData(3072, GraphicsTier.Tier2)]
    public void GraphicsTierFollowsTheDeviceMemory(int megabytes, GraphicsTier tier)
    {
        NewGame();
        // 8192 MB gives Tier3 and 3072 MB gives Tier2 once Start has run.
        SystemInfo.systemMemorySize = megabytes;
        Scenes.Build("Start");
        Assert.Equal(tier, Graphics.activeTier);
        // Resets engine state so a changed memory size does not carry into other tests.
        Engine.Reset();
    }

    [Theory]
    [InlineData(false, "Lead")]
    [InlineData(true, "Login")]
    public void LoadingBarFillsThenTheSkipButtonOrTheEndGoesToTheGuideOrLogin(bool guideSeen, string next)
    {
        StartGame(guideSeen);
        Assert.True(Engine.RunUntil(() => LastScene == "FileLoad", 10), "no loading bar");
        var bar = On<countdown>();
        Engine.RunFor(0.3f);
        // After 0.3 s the bar has started but not finished, so the scene must still be FileLoad.
        Assert.InRange(bar.Im_Back.transform.localScale.x, 0.01f, 0.5f);
        Assert.Equal("FileLoad", LastScene);
        if (!guideSeen)
            bar.ClickToMax();                   // the skip button
        // Without the skip the bar has up to 5 s to reach Login by itself; with the skip, Lead
        // must follow within 1 s.
        Assert.True(Engine.RunUntil(() => LastScene == next, guideSeen ? 5 : 1));
    }

    [Fact]
    public void GuidePagesSlideAndTheLastButtonOpensLogin()
    {
        string dir = NewGame();
        Engine.SceneLoader = Scenes.Build;
        Scenes.Build("Lead");
        Engine.Frame();
        var guide = On<DirectChange>();
        guide.RightLean();                      // already on the first page
        Engine.RunFor(0.3f);
        // A right swipe on the first page leaves the index at 0.
        Assert.Equal(0, guide.m_index);
        for (int i = 0; i < 3; i++)             // the third swipe finds no page left
        {
            guide.LeftLean();
            Engine.RunFor(0.3f);
        }
        Assert.Equal(2, guide.m_index);
        Assert.Equal(1080f, guide.transform.localPosition.x, 1);
        guide.RightLean();
        Engine.RunFor(0.3f);
        Assert.Equal(0f, guide.transform.localPosition.x, 1);

        // guide.yy appears only once GoMain runs, and Login is then the last scene.
        Assert.False(File.Exists(dir + "/guide.yy"));
        guide.GoMain();
        Assert.True(File.Exists(dir + "/guide.yy"));
        Assert.Equal("Login", LastScene);
    }

    [Fact]
    public void StartSceneSets30FpsAndItsDropdownShowsAndSetsTheServerType()
    {
        NewGame();
        Scenes.Build("Start");
        var fix = On<FixSocket>();
        fix.m_Dp.AddOptions(Enumerable.Range(1, 7).Select(i => "server " + i).ToList());   // its list (the table holds no options)
        try
        {
            Engine.Frame();
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal(6, fix.m_Dp.value);     // type 7, this machine
            fix.TheChangeValue(1);
            // Dropdown index 1 sets server type 2, one above the index, as index 6 stood for type
            // 7.
            Assert.Equal(2, JFSocket.m_serverType);
        }
        finally
        {
            // The static server type is restored even on failure, so later tests start with type
            // 7.
            JFSocket.m_serverType = 7;
            Engine.Reset();
        }
    }

    [Fact]
    public void UpdateLinkOfTheVersionErrorOpensItsUrl()
    {
        string version = Server.Version;
        Server.Version = "9.9";                 // a newer client is out
        try
        {
            StartGame();
            Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<GoUrl>() != null, 10), "no version error");
            On<GoUrl>().OnClickToUrl();
            Assert.Equal("http://127.0.0.1:8080/download", Application.LastOpenedURL);
        }
        finally
        {
            Server.Version = version;
        }
    }

    // ---------------------------------------------------------------- spin wheel

    [Fact]
    public void OneSpinCostsTenAndPaysWhatTheWheelsShow()
    {
        EnterLobby();
        // Coins and pool are static, so they are set before the panel opens.
        PanRun.m_CurCoin = 1000;
        PanRun.m_CoinPool = 5000;
        var wheel = Open<PanRun>(MainPanelName.RUN_PAN);
        var label = On<UIDataUpdate>().GetComponent<Text>();
        Assert.Equal("ACET:1000", label.text);

        wheel.onClickOne();
        // The button is disabled on the click and enabled again one frame later.
        Assert.False(wheel.m_Bts[0].enabled);
        Engine.Frame();
        Assert.Equal(990f, PanRun.m_CurCoin);
        Assert.True(wheel.m_Bts[0].enabled);    // reopened once the last spin has started
        Text won = null;
        Assert.True(Engine.RunUntil(() => (won = wheel.GetComponentsInChildren<Text>().FirstOrDefault(t => t.name.StartsWith("RunWinText"))) != null, 8), "no win text");
        // The win is 10 times the outer and inner multipliers at the wheel's stop indexes; with 2
        // and 3 it is 60, giving coins 990 + 60 = 1050 and pool 5010 - 60 = 4950.
        int win = 10 * PanRun.Ag_Out[wheel.int_Out] * PanRun.Ag_Mid[wheel.int_In];
        Assert.Equal("+" + win, won.text);
        Assert.Equal(990f + win, PanRun.m_CurCoin);
        // The pool starts at 5000 and first gains the 10 stake.
        Assert.Equal(5010f - win, PanRun.m_CoinPool);
        Engine.Frame();
        Assert.Equal("ACET:" + (990 + win), label.text);
    }

    // ---------------------------------------------------------------- settings

    /// <summary>The language the lobby is not in, its bundle's file and its line in SelectLanguage.json.</summary>
    static (Language lang, string bundle, string line) Other() =>
        StartLanguage.GlobalLang == Language.Chinese ? (Language.English, "tex_en", "ENGLISH") : (Language.Chinese, "tex_cn", "CHINESE");

    static string LangDir => Application.persistentDataPath + "/LanguageData/";

    [Fact]
    public void ChoosingTheOtherLanguageDownloadsItsMissingBundleThenReloads()
    {
        EnterLobby();
        var (lang, bundle, line) = Other();
        try
        {
            // The bundle must be absent at first, so the change has to go through the download
            // panel.
            Assert.False(File.Exists(LangDir + bundle));
            var change = On<LangugeChange>();
            change.OnValueChanged(1);           // the dropdown's other entry
            var download = change.m_ApplyPanel2.GetComponent<DownloadAsset>();
            Assert.True(change.m_ApplyPanel2.activeSelf);
            Assert.False(change.m_SuccessPanel.activeSelf);
            Assert.True(Engine.RunUntil(() => download.m_DownloadSuccess.activeSelf, 15), "bundle not downloaded");
            Assert.Equal(lang == Language.English ? "<color=#02E41B>Download completes</color>" : "<color=#02E41B>下载完成</color>", download.m_DownloadText.text);
            Assert.True(File.Exists(LangDir + bundle));
            // The first line of SelectLanguage.json names the chosen language.
            Assert.Equal(line, File.ReadAllLines(LangDir + "SelectLanguage.json")[0]);
            Assert.Equal(lang, StartLanguage.GlobalLang);
            Assert.True(Engine.RunUntil(() => LastScene == "FileLoad", 3));
        }
        finally
        {
            // GlobalLang is static, so it is put back to Chinese even when an assertion fails.
            StartLanguage.GlobalLang = Language.Chinese;
        }
    }

    [Fact]
    public void ConfirmingWithTheBundlePresentSwitchesAtOnce()
    {
        EnterLobby();
        var (lang, bundle, line) = Other();
        try
        {
            using (var web = new System.Net.WebClient())    // fetched on an earlier switch
                web.DownloadFile("http://127.0.0.1:" + GameServer.Server.HttpConfigPort + "/Android/" + bundle, LangDir + bundle);
            var ask = On<LanguageToTex>();
            ask.ChangeLanguage();
            Assert.True(ask.m_ChangePanel.activeSelf);
            // The prompt is written in the current language and names the other one.
            Assert.Equal(lang == Language.English ? "是否把语言切换为英文" : "Do switch the language to Chinese", ask.m_ApplyPanelText.text);

            var yes = On<FileCtrl>();
            yes.SelectYes();
            // With the bundle present the success panel shows at once, without the download panel.
            Assert.True(yes.m_SuccessPanel.activeSelf);
            Assert.False(yes.m_ApplyPanel2.activeSelf);
            Assert.Equal(line, File.ReadAllLines(LangDir + "SelectLanguage.json")[0]);
            Assert.True(Engine.RunUntil(() => LastScene == "FileLoad", 3));
        }
        finally
        {
            StartLanguage.GlobalLang = Language.Chinese;
        }
    }

    [Fact]
    public void MusicButtonMutesAndRestoresEverySourceAndQuitQuits()
    {
        EnterLobby();
        var audio = On<AudioCtrl>();
        audio.ClickSet();
        // Muting sets every source to 0 and disables the animation; a second click sets them back
        // to 1.
        Assert.All(audio.m_AS, s => Assert.Equal(0f, s.volume));
        Assert.False(audio.m_Anim.enabled);
        Assert.False(AudioCtrl.m_bCurVolume);
        audio.ClickSet();
        Assert.All(audio.m_AS, s => Assert.Equal(1f, s.volume));
        Assert.True(audio.m_Anim.enabled);
        Assert.True(AudioCtrl.m_bCurVolume);

        Assert.False(Engine.QuitRequested);
        On<QuitApplicat>().TQuit();
        // Quitting only raises the engine's flag; Reset then clears it.
        Assert.True(Engine.QuitRequested);
        Engine.Reset();
    }

    [Theory]
    [InlineData(Language.Chinese, new[] { true, true, true, true, true, false })]
    [InlineData(Language.English, new[] { false, false, true, true, false, true })]
    public void AboutPageShowsTheCurrentLanguagesParts(Language lang, bool[] shown)
    {
        EnterLobby();
        StartLanguage.GlobalLang = lang;
        try
        {
            var about = Open<AboutUS>(MainPanelName.ABOUT_US);
            // Each entry says whether the part at that index of AboutUSObj is shown for the
            // language.
            Assert.Equal(shown, about.AboutUSObj.Select(o => o.activeSelf).ToArray());
        }
        finally
        {
            StartLanguage.GlobalLang = Language.Chinese;
        }
    }

    [Fact]
    public void EscapeClosesThePopupFirstThenGoesBackToMain()
    {
        EnterLobby();
        var pm = On<PanelManage>();
        var popup = OpenRanks();
        // Opening the rank popup raises the UI layer to Two.
        Assert.Equal(UIPanelLayer.Two, SliderControl.m_UIPL);
        Engine.RunFor(0.5f);
        Engine.PressKey(KeyCode.Escape);        // the popup owns Escape at level Two
        // Escape at layer Two closes the popup, returning to Main with the home panel still
        // current.
        Assert.True(Engine.RunUntil(() => SliderControl.m_UIPL == UIPanelLayer.Main, 3));
        Assert.False(popup.m_WinPanel.gameObject.activeSelf);
        Assert.Equal(MainPanelName.MAIN, pm.m_curPanel);

        Open<PanRun>(MainPanelName.RUN_PAN);
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.RUN_PAN && pm.m_PMS == PMState.STATIC, 3));
        Engine.PressKey(KeyCode.Escape);        // back at level Main: the panel goes back
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.MAIN && pm.m_PMS == PMState.STATIC, 3));
        Assert.False(pm.m_Panels[(int)MainPanelName.RUN_PAN].activeSelf);
        Assert.True(pm.m_Panels[0].activeSelf);

        Open<AboutUS>(MainPanelName.ABOUT_US);
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.ABOUT_US && pm.m_PMS == PMState.STATIC, 3));
        var top = On<SliderControl>();
        var start = top.transform.localPosition;
        top.transform.localPosition = new Vector3(0, -600, 0);   // the top drawer pulled down
        On<BitInPanelManage>().BackMain();
        // BackMain puts the drawer back at once, before the slide to MAIN ends.
        Assert.Equal(start, top.transform.localPosition);
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.MAIN, 3));
    }

    // ---------------------------------------------------------------- rankings

    static UIAnim OpenRanks()
    {
        var button = On<UIAnim>("RankButton");
        button.OpenByScale();
        return button;
    }

    [Fact]
    public void DailyPointsRankingShowsMyMedalRewardAndTheList()
    {
        // The rival has one point less, so this role ranks 1 and the rival is the entry at index
        // 1.
        uint id = EnterLobby(r => { r.GamePoint = 3999999999; Server.Gateway.CreateRole(r.RoleId + 7000000, "Rival" + r.RoleId).GamePoint = 3999999998; });
        OpenRanks();
        var list = On<GetRankList>().transform;
        var mine = On<PlayerRank>();
        Assert.True(Engine.RunUntil(() => list.childCount > 1, 10), "no ranking");
        Engine.Frame();
        var rr = PeopleData.GetInstance().m_RR;
        Assert.Equal(1u, rr.m_dwRank);
        Assert.Equal(rr.m_listRank.Count, list.childCount - 1);     // rows besides the template
        Assert.Equal("Rival" + id, rr.m_listRank[1].m_strName);
        Assert.Equal(string.Empty, mine.m_txt[0].text);          // medal 1 instead of the number
        Assert.Equal(Server.Gateway.RoleOf(id).Name, mine.m_txt[1].text);
        Assert.Equal("3999999999", mine.m_txt[2].text);
        // The reward shows with four decimals and a leading plus.
        Assert.Equal("+" + PeopleData.GetInstance().m_Reward.m_firstReward.ToString("#0.0000"), mine.m_txt[3].text);
    }

    [Fact]
    public void WealthRankingRowsShowRankNameAndAcet()
    {
        uint id = EnterLobby(r => { r.Acet = 2000000000; r.AcetPoint = 1234567; });
        string name = Server.Gateway.RoleOf(id).Name;
        // Both lists are requested together, so the wait below covers both replies.
        OpenRanks();                                              // the window's other list asks at the same time
        var list = On<GetCoinList>();
        var my = On<PlayerCoinRank>();
        var points = On<PlayerRank>();
        Assert.True(Engine.RunUntil(() => list.GetComponentsInChildren<WealthData>().Length > 0 && points.m_txt[1].text == name, 10), "no ranking");
        Engine.Frame();

        int n = PeopleData.GetInstance().m_CoinRR.m_listRank.Count;
        var rows = list.GetComponentsInChildren<WealthData>();
        Assert.Equal(n, rows.Length);
        Assert.Equal(Enumerable.Range(0, n), rows.Select(w => w.index));
        var first = rows[n - 1];                                  // rows run from the last rank up to the first
        Assert.Equal(string.Empty, first.m_Txt[0].text);
        Assert.Equal(name, first.m_Txt[1].text);
        // An AcetPoint of 1234567 shows as .1234: the fraction is cut to four digits, since
        // rounding would give .1235.
        Assert.Equal("2000000000.1234", first.m_Txt[2].text);
        // The number is checked only past rank 3, since rank 1 shows an empty text here.
        if (n > 3)
            Assert.Equal(n.ToString(), rows[0].m_Txt[0].text);
        Assert.Equal(string.Empty, my.m_txt[0].text);
        Assert.Equal("2000000000.1234", my.m_txt[2].text);
    }

    [Fact]
    public void HistoryGivesTheUnrankedPlayerTodaysPoints()
    {
        // Today's date as Year × 10000 + Month × 100 + Day in UTC, the form DayLog.Date holds.
        uint today = (uint)(DateTime.UtcNow.Year * 10000 + DateTime.UtcNow.Month * 100 + DateTime.UtcNow.Day);
        uint id = EnterLobby(r => { r.GamePoint = 0; r.Days.Clear(); r.Days.Add(new GameServer.DayLog { Date = today, GamePoint = 321 }); });
        // The home screen's own request must show today's 321 points before the ranking is opened.
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().GetRoleTop() == "321", 5), "no ACET log");   // asked by the home screen

        OpenRanks();
        var mine = On<PlayerRank>();
        Assert.True(Engine.RunUntil(() => mine.m_txt[1].text == Server.Gateway.RoleOf(id).Name, 10), "no ranking");
        Assert.Equal("- -", mine.m_txt[0].text);                 // not ranked: no number, no reward
        Assert.Equal("321", mine.m_txt[2].text);
        // With no rank the reward is zero, shown with four decimals.
        Assert.Equal("+0.0000", mine.m_txt[3].text);
    }
}
