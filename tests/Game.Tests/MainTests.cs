// Ranks (R1-R3), the tank-ready notification (G3/K2), the campaign badge (P1), the coin effect (G5)
// and the local jobs (S2, S9, S10, S12, L1, T1-T7) through the game's own scripts.
using System;
using System.IO;
using System.Linq;
using Devices;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class MainTests
{
    static Text NewText(string name) => new GameObject(name).AddComponent<Text>();

    static string LastScene => Engine.LoadedScenes.LastOrDefault();

    // ---------------------------------------------------------------- start-up

    [Theory]
    [InlineData(8192, GraphicsTier.Tier3)]
    [InlineData(3072, GraphicsTier.Tier2)]
    public void S2_GraphicsTierFollowsTheDeviceMemory(int megabytes, GraphicsTier tier)
    {
        TestHost.NewGame();
        int before = SystemInfo.systemMemorySize;
        try
        {
            SystemInfo.systemMemorySize = megabytes;
            Graphics.activeTier = GraphicsTier.Tier1;
            TestHost.Make<VersionCode>(v => v.Head = new Sprite[2]);
            Assert.Equal(tier, Graphics.activeTier);
        }
        finally
        {
            SystemInfo.systemMemorySize = before;
            Engine.Reset();
        }
    }

    static countdown LoadingBar(float maxTime)
    {
        TestHost.Make<UToken>();
        var marks = new[] { new GameObject("From").AddComponent<RectTransform>(), new GameObject("To").AddComponent<RectTransform>() };
        marks[1].localPosition = new Vector3(800, 0, 0);
        return TestHost.Make<countdown>(c =>
        {
            c.MaxTime = maxTime;
            c.m_Trans = marks;
            c.Im_Back = new GameObject("Bar").AddComponent<Image>();
            c.m_Tank = new GameObject("Tank").AddComponent<Image>();
        });
    }

    [Fact]
    public void S9_LoadingBarFillsAndTheSkipButtonEndsIt()
    {
        TestHost.NewGame();
        StartRead.m_bGuide = true;
        countdown.Gow = false;
        var bar = LoadingBar(100f);
        Engine.RunFor(0.3f);
        float fill = bar.Im_Back.transform.localScale.x;
        Assert.InRange(fill, 0.0001f, 0.05f);
        Assert.Equal(fill * 800, bar.m_Tank.rectTransform.localPosition.x, 1);
        Assert.Empty(Engine.LoadedScenes);

        bar.ClickToMax();
        Engine.RunFrames(2);
        Assert.Equal("Login", LastScene);
    }

    [Theory]
    [InlineData(false, false, "Lead")]
    [InlineData(true, true, "Main")]
    public void S9_LoadingBarEndsInTheGuideOrTheGame(bool guideSeen, bool loggedIn, string scene)
    {
        TestHost.NewGame();
        StartRead.m_bGuide = guideSeen;
        countdown.Gow = loggedIn;
        LoadingBar(0.2f);
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Count > 0, 3));
        Assert.Equal(scene, LastScene);
        countdown.Gow = false;
    }

    [Fact]
    public void S10_GuidePagesSlideAndTheLastButtonOpensLogin()
    {
        string dir = TestHost.NewGame();
        var guide = TestHost.Make<DirectChange>();
        Engine.Frame();
        guide.RightLean();                      // already on the first page
        Engine.RunFor(0.3f);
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

        Assert.False(File.Exists(dir + "/guide.yy"));
        guide.GoMain();
        Engine.Frame();
        Assert.True(File.Exists(dir + "/guide.yy"));
        Assert.Equal("Login", LastScene);
    }

    [Fact]
    public void S12_ServerDropdownShowsAndSetsTheServerType()
    {
        TestHost.NewGame();
        try
        {
            var fix = TestHost.Make<FixSocket>(f =>
            {
                f.m_Dp = f.gameObject.AddComponent<Dropdown>();
                f.m_Dp.options = Enumerable.Range(1, 7).Select(i => new Dropdown.OptionData("server " + i)).ToList();
                f.m_Dp.onValueChanged.AddListener(f.TheChangeValue);
            });
            Engine.Frame();
            Assert.Equal(6, fix.m_Dp.value);     // type 7, this machine
            fix.m_Dp.value = 1;
            Assert.Equal(2, JFSocket.m_serverType);
        }
        finally
        {
            JFSocket.m_serverType = 7;
        }
    }

    // ---------------------------------------------------------------- spin wheel

    [Fact]
    public void L1_OneSpinCostsTenAndPaysWhatTheWheelsShow()
    {
        TestHost.NewGame();
        PanRun.m_CurCoin = 1000;
        PanRun.m_CoinPool = 5000;
        var label = TestHost.Make<UIDataUpdate>(u => u.gameObject.AddComponent<Text>());
        var holder = Off("Prefabs");
        var prefab = new GameObject("WinText", typeof(Text));
        prefab.transform.SetParent(holder.transform);
        var button = new GameObject("SpinOne").AddComponent<Button>();
        var wheel = TestHost.Make<PanRun>(p =>
        {
            p.m_keyIn = new GameObject("Inner").transform;
            p.m_keyOut = new GameObject("Outer").transform;
            p.m_Bts = new[] { button };
            p.m_TextPrefabs = prefab;
        });
        Engine.Frame();
        Assert.Equal("ACET:1000", label.GetComponent<Text>().text);

        wheel.onClickOne();
        Assert.False(button.enabled);
        Engine.Frame();
        Assert.Equal(990f, PanRun.m_CurCoin);
        Assert.True(button.enabled);            // reopened once the last spin has started
        Assert.True(Engine.RunUntil(() => wheel.transform.childCount > 0, 8), "no win text");
        int win = 10 * PanRun.Ag_Out[wheel.int_Out] * PanRun.Ag_Mid[wheel.int_In];
        Assert.Equal("+" + win, wheel.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(990f + win, PanRun.m_CurCoin);
        Assert.Equal(5010f - win, PanRun.m_CoinPool);
        Engine.Frame();
        Assert.Equal("ACET:" + (990 + win), label.GetComponent<Text>().text);
    }

    // ---------------------------------------------------------------- settings

    /// <summary>The data folder as the Start scene leaves it: Config.xml read, the Chinese bundle present.</summary>
    static string LanguageSetup()
    {
        var server = TestHost.Server;
        string dir = TestHost.NewGame();
        Directory.CreateDirectory(dir + "/LanguageData");
        File.WriteAllText(dir + "/LanguageData/SelectLanguage.json", "CHINESE\n");
        File.WriteAllText(dir + "/LanguageData/tex_cn", "bundle");
        StartLanguage.GlobalLang = Language.Chinese;
        var reader = Off("XmlDownload").AddComponent<XmlDownload>();
        XmlDownload.m_TConfig = new TimeConfigData();
        XmlDownload.m_TConfig.m_curConfig = reader.ParConfigXml(Path.Combine(TestHost.DataDir, "Config.xml"));
        return dir;
    }

    [Fact]
    public void T1_ChoosingEnglishDownloadsTheMissingBundleThenReloads()
    {
        string dir = LanguageSetup();
        try
        {
            var success = Off("DownloadSuccess", typeof(LoadSuccess));
            var apply = Off("ApplyPanel2");
            var download = apply.AddComponent<DownloadAsset>();
            download.m_DownloadPanel = Off("DownloadPanel");
            download.m_DownloadError = Off("DownloadError");
            download.m_DownloadSuccess = success;
            download.m_DownloadSlider = new GameObject("Slider").AddComponent<Slider>();
            download.m_DownloadText = NewText("Progress");
            apply.AddComponent<ChangeLanguage>();
            var change = TestHost.Make<LangugeChange>(l =>
            {
                var dd = l.gameObject.AddComponent<Dropdown>();
                dd.options = new[] { "中文", "English" }.Select(s => new Dropdown.OptionData(s)).ToList();
                dd.onValueChanged.AddListener(l.OnValueChanged);
                l.ChangePanel = Off("ChangePanel");
                l.m_SuccessPanel = Off("SuccessPanel");
                l.m_ApplyPanel2 = apply;
            });
            Assert.Equal(0, change.DropdownItem.value);

            change.DropdownItem.value = 1;
            Assert.True(apply.activeSelf);
            Assert.False(change.m_SuccessPanel.activeSelf);
            Assert.True(Engine.RunUntil(() => success.activeSelf, 15), "bundle not downloaded");
            Assert.Equal("<color=#02E41B>Download completes</color>", download.m_DownloadText.text);
            Assert.True(File.Exists(dir + "/LanguageData/tex_en"));
            Assert.Equal("ENGLISH", File.ReadAllLines(dir + "/LanguageData/SelectLanguage.json")[0]);
            Assert.Equal(Language.English, StartLanguage.GlobalLang);
            Assert.True(Engine.RunUntil(() => LastScene == "FileLoad", 3));
        }
        finally
        {
            StartLanguage.GlobalLang = Language.Chinese;
        }
    }

    [Fact]
    public void T1_ConfirmingWithTheBundlePresentSwitchesAtOnce()
    {
        string dir = LanguageSetup();
        try
        {
            File.WriteAllText(dir + "/LanguageData/tex_en", "bundle");
            var ask = TestHost.Make<LanguageToTex>(l => { l.m_ChangePanel = Off("Ask"); l.m_ApplyPanelText = NewText("Question"); });
            var yes = TestHost.Make<FileCtrl>(f => { f.m_ApplyPanel2 = Off("Download"); f.m_SuccessPanel = Off("Success"); });
            ask.ChangeLanguage();
            Assert.True(ask.m_ChangePanel.activeSelf);
            Assert.Equal("是否把语言切换为英文", ask.m_ApplyPanelText.text);

            yes.SelectYes();
            Assert.True(yes.m_SuccessPanel.activeSelf);
            Assert.False(yes.m_ApplyPanel2.activeSelf);
            Assert.Equal("ENGLISH", File.ReadAllLines(dir + "/LanguageData/SelectLanguage.json")[0]);
            Assert.True(Engine.RunUntil(() => LastScene == "FileLoad", 3));
        }
        finally
        {
            StartLanguage.GlobalLang = Language.Chinese;
        }
    }

    [Fact]
    public void T2_MusicButtonMutesAndRestoresEverySource()
    {
        TestHost.NewGame();
        var sources = new[] { new GameObject("Bgm").AddComponent<AudioSource>(), new GameObject("Fx").AddComponent<AudioSource>() };
        var audio = TestHost.Make<AudioCtrl>(a => { a.m_AS = sources; a.m_Anim = new GameObject("Note").AddComponent<Animator>(); });
        Engine.Frame();
        audio.ClickSet();
        Assert.All(sources, s => Assert.Equal(0f, s.volume));
        Assert.False(audio.m_Anim.enabled);
        Assert.False(AudioCtrl.m_bCurVolume);
        audio.ClickSet();
        Assert.All(sources, s => Assert.Equal(1f, s.volume));
        Assert.True(audio.m_Anim.enabled);
        Assert.True(AudioCtrl.m_bCurVolume);
    }

    [Fact]
    public void T3_FrameRateIsSetTo30()
    {
        TestHost.NewGame();
        Application.targetFrameRate = -1;
        TestHost.Make<SetResolution>();
        Engine.Frame();
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void T4_QuitButtonQuitsTheApp()
    {
        TestHost.NewGame();
        var quit = TestHost.Make<QuitApplicat>();
        Assert.False(Engine.QuitRequested);
        quit.TQuit();
        Assert.True(Engine.QuitRequested);
        Engine.Reset();
    }

    [Theory]
    [InlineData(Language.Chinese, new[] { true, true, true, true, true, false })]
    [InlineData(Language.English, new[] { false, false, true, true, false, true })]
    public void T5_AboutPageShowsTheCurrentLanguagesParts(Language lang, bool[] shown)
    {
        TestHost.NewGame();
        StartLanguage.GlobalLang = lang;
        try
        {
            var about = TestHost.Make<AboutUS>(a => a.AboutUSObj = Enumerable.Range(0, 6).Select(i => new GameObject("Part" + i)).ToArray());
            Engine.Frame();
            Assert.Equal(shown, about.AboutUSObj.Select(o => o.activeSelf).ToArray());
        }
        finally
        {
            StartLanguage.GlobalLang = Language.Chinese;
        }
    }

    [Fact]
    public void T6_LinkButtonOpensItsUrl()
    {
        TestHost.NewGame();
        var link = TestHost.Make<GoUrl>(g => g.m_Url = "http://127.0.0.1/download");
        link.OnClickToUrl();
        Assert.Equal("http://127.0.0.1/download", Application.LastOpenedURL);
    }

    [Fact]
    public void T7_EscapeClosesThePopupFirstThenGoesBackToMain()
    {
        TestHost.NewGame();
        SliderControl.m_UIPL = UIPanelLayer.Main;
        var canvas = new GameObject("Canvas");
        TestHost.Make<DontDestroyOnLoad>(null, "SocketHolder", "Socket");
        var panels = Enumerable.Range(0, 20).Select(i => { var p = Off("Panel" + i); p.transform.SetParent(canvas.transform); return p; }).ToArray();
        var pm = TestHost.Make<PanelManage>(p => p.m_Panels = panels, "PanelManage", "PanelManage");
        TestHost.Make<SocketManage>(s => s.m_PM = pm, "SocketManage", "SocketManage");
        var top = TestHost.Make<SliderControl>(t => t.transform.localPosition = new Vector3(0, 300, 0), "Top", "Top");
        var popup = TestHost.Make<UIAnim>(u => u.m_WinPanel = Off("Window", typeof(RectTransform)).GetComponent<RectTransform>());
        TestHost.Make<EscBackMain>();
        var buttons = TestHost.Make<BitInPanelManage>();
        Engine.Frame();
        panels[0].SetActive(true);

        buttons.GoPanelByInt((int)MainPanelName.BIT_IN);
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.BIT_IN && pm.m_PMS == PMState.STATIC, 3));
        popup.OpenByScale();
        Assert.Equal(UIPanelLayer.Two, SliderControl.m_UIPL);
        Engine.RunFor(0.5f);

        Engine.PressKey(KeyCode.Escape);        // the popup owns Escape at level Two
        Assert.True(Engine.RunUntil(() => SliderControl.m_UIPL == UIPanelLayer.Main, 3));
        Assert.False(popup.m_WinPanel.gameObject.activeSelf);
        Assert.Equal(MainPanelName.BIT_IN, pm.m_curPanel);

        Engine.PressKey(KeyCode.Escape);        // back at level Main: the panel goes back
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.MAIN, 3));
        Assert.False(panels[(int)MainPanelName.BIT_IN].activeSelf);
        Assert.True(panels[0].activeSelf);

        buttons.GoPanelByInt((int)MainPanelName.BIT_IN);
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.BIT_IN && pm.m_PMS == PMState.STATIC, 3));
        top.transform.localPosition = new Vector3(0, -600, 0);   // the top drawer pulled down
        buttons.BackMain();
        Assert.Equal(new Vector3(0, 300, 0), top.transform.localPosition);
        Assert.True(Engine.RunUntil(() => pm.m_curPanel == MainPanelName.MAIN, 3));
    }

    // ---------------------------------------------------------------- rankings

    /// <summary>A row prefab: an active object under an inactive holder, so its clones come out active.</summary>
    static GameObject RowPrefab(params Type[] comps)
    {
        var holder = Off("Prefabs");
        var row = new GameObject("Row", comps);
        row.transform.SetParent(holder.transform);
        return row;
    }

    static shaco.ListView List(GameObject row) => TestHost.Make<shaco.ListView>(v => { v.itemPrefab = row; v.content = v.transform; }, "List");

    static Text[] Texts(int n) => Enumerable.Range(0, n).Select(i => NewText("Text" + i)).ToArray();

    static GetRankList PointsRanking(Lobby l, out PlayerRank mine, out shaco.ListView list)
    {
        var my = l.Add<PlayerRank>(p => { p.m_txt = Texts(4); p.m_Im = new GameObject("Medal").AddComponent<Image>(); p.m_BG = new GameObject("BG").AddComponent<Image>(); });
        var rows = List(RowPrefab(typeof(Image)));
        mine = my;
        list = rows;
        RankSocket.Ins.m_Rank = RankInfo.NULL;
        return l.Add<GetRankList>(g => { g.m_List = rows; g.m_MyRank = my; g.m_MaxTime = 30; });
    }

    [Fact]
    public void R1_DailyPointsRankingShowsMyMedalRewardAndTheList()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => r.GamePoint = 3999999999);
            l.Gateway.CreateRole(l.RoleId + 7000000, "Rival" + l.RoleId).GamePoint = 3999999998;
            PlayerRank mine;
            shaco.ListView list;
            PointsRanking(l, out mine, out list);
            Assert.True(Engine.RunUntil(() => list.transform.childCount > 0, 10), "no ranking");
            Engine.Frame();
            var rr = PeopleData.GetInstance().m_RR;
            Assert.Equal(1u, rr.m_dwRank);
            Assert.Equal(rr.m_listRank.Count, list.transform.childCount);
            Assert.Equal("Rival" + l.RoleId, rr.m_listRank[1].m_strName);
            Assert.Equal(string.Empty, mine.m_txt[0].text);          // medal 1 instead of the number
            Assert.Equal(l.Role.Name, mine.m_txt[1].text);
            Assert.Equal("3999999999", mine.m_txt[2].text);
            Assert.Equal("+" + PeopleData.GetInstance().m_Reward.m_firstReward.ToString("#0.0000"), mine.m_txt[3].text);
        }
    }

    [Fact]
    public void R2_WealthRankingRowsShowRankNameAndAcet()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => { r.Acet = 2000000000; r.AcetPoint = 1234567; });
            var my = l.Add<PlayerCoinRank>(p => { p.m_txt = Texts(3); p.m_Im = new GameObject("Medal").AddComponent<Image>(); p.m_BG = new GameObject("BG").AddComponent<Image>(); });
            var row = RowPrefab(typeof(Image), typeof(WealthData));
            var wd = row.GetComponent<WealthData>();
            wd.m_Txt = Texts(3);
            foreach (var t in wd.m_Txt) t.transform.SetParent(row.transform);
            wd.m_Head = new GameObject("Head", typeof(Image)).GetComponent<Image>();
            wd.m_Head.transform.SetParent(row.transform);
            var list = List(row);
            PlayerRank points;
            shaco.ListView pointsList;
            PointsRanking(l, out points, out pointsList);              // the page's other list asks at the same time
            l.Add<GetCoinList>(g => { g.m_List = list; g.m_MyCoin = my; g.m_MaxTime = 30; });
            Assert.True(Engine.RunUntil(() => list.transform.childCount > 0 && points.m_txt[1].text == l.Role.Name, 10), "no ranking");
            Engine.Frame();

            int n = PeopleData.GetInstance().m_CoinRR.m_listRank.Count;
            var rows = Enumerable.Range(0, list.transform.childCount).Select(i => list.transform.GetChild(i).GetComponent<WealthData>()).ToArray();
            Assert.Equal(n, rows.Length);
            Assert.Equal(Enumerable.Range(0, n), rows.Select(w => w.index));
            var first = rows[n - 1];                                  // rows run from the last rank up to the first
            Assert.Equal(string.Empty, first.m_Txt[0].text);
            Assert.Equal(l.Role.Name, first.m_Txt[1].text);
            Assert.Equal("2000000000.1234", first.m_Txt[2].text);
            if (n > 3)
                Assert.Equal(n.ToString(), rows[0].m_Txt[0].text);
            Assert.Equal(string.Empty, my.m_txt[0].text);
            Assert.Equal("2000000000.1234", my.m_txt[2].text);
        }
    }

    [Fact]
    public void R3_HistoryGivesTheUnrankedPlayerTodaysPoints()
    {
        using (var l = Lobby.Enter())
        {
            uint today = (uint)(DateTime.UtcNow.Year * 10000 + DateTime.UtcNow.Month * 100 + DateTime.UtcNow.Day);
            l.Seed(r => { r.GamePoint = 0; r.Days.Clear(); r.Days.Add(new GameServer.DayLog { Date = today, GamePoint = 321 }); });
            PeopleData.GetInstance().m_BRAL = new BattleReceviceAcetLog();
            l.Add<GetDataStart>(g => g.m_Obj = new[] { new GameObject("Today"), new GameObject("Week"), new GameObject("Month") });
            Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_BRAL.m_vecRoleLog.Count > 0 && PeopleData.GetInstance().m_BRAL.m_vecDayLog.Count > 0, 5), "no ACET log");

            PlayerRank mine;
            shaco.ListView list;
            PointsRanking(l, out mine, out list);
            Assert.True(Engine.RunUntil(() => mine.m_txt[1].text == l.Role.Name, 10), "no ranking");
            Assert.Equal("- -", mine.m_txt[0].text);                 // not ranked: no number, no reward
            Assert.Equal("321", mine.m_txt[2].text);
            Assert.Equal("+0.0000", mine.m_txt[3].text);
        }
    }
}
