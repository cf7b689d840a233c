// Start-up download jobs: the start, AssetLoad and FileLoad scenes against the stand-in HTTP server.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DownloadTests : IDisposable
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, so this holds the scene loader that was
    /// installed before this test ran, and Dispose puts it back after StartGame has replaced it
    /// with Scenes.Build.
    /// </summary>
    readonly Action<string> m_PrevLoader = Engine.SceneLoader;

    /// <summary>
    /// Runs after every test. The loader is restored before Engine.Reset, so later tests start with
    /// the previous loader and a reset engine.
    /// </summary>
    public void Dispose() { Engine.SceneLoader = m_PrevLoader; Engine.Reset(); }

    /// <summary>A fresh data folder whose saved language is lang, then the first scene from the table; the server is up.</summary>
    static string StartGame(Language lang)
    {
        // The scenes built below talk to the server, so the test stops here if TestHost has none.
        Assert.NotNull(TestHost.Server);
        string dir = TestHost.NewGame();
        Engine.SceneLoader = Scenes.Build;
        // Reachability and platform are set before Start is built, so the scene's start-up code
        // sees a network and Android on its first run.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.platform = RuntimePlatform.Android;
        Directory.CreateDirectory(dir + "/LanguageData");
        // The file holds the language name and a newline. The bundle test reads back its first
        // line to check that the download left it alone.
        File.WriteAllText(dir + "/LanguageData/SelectLanguage.json", lang == Language.English ? "ENGLISH\n" : "CHINESE\n");
        // Only Start is built directly. The following scenes come through Engine.SceneLoader,
        // which is now Scenes.Build.
        Scenes.Build("Start");
        return dir;
    }

    /// <summary>
    /// Runs the engine, with a limit of 15, until the named scene is in LoadedScenes. On failure
    /// the message lists the scenes that did load.
    /// </summary>
    static void RunTo(string scene) =>
        Assert.True(Engine.RunUntil(() => Engine.LoadedScenes.Contains(scene), 15), "scene " + scene + " not loaded; loaded: " + string.Join(",", Engine.LoadedScenes));

    /// <summary>
    /// The XPath is a bare name, so root must be the document element. If it isn't,
    /// SelectSingleNode returns null and the call throws, which fails the test.
    /// </summary>
    static XmlNodeList Rows(string file, string root)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(TestHost.DataDir, "xml_config", file));
        return doc.SelectSingleNode(root).ChildNodes;
    }

    /// <summary>
    /// A missing attribute makes the indexer return null and the call throws, so a renamed column
    /// fails the test instead of comparing empty values.
    /// </summary>
    static string Attr(XmlNode n, string a) => n.Attributes[a].Value;

    // ---------------------------------------------------------------- version check

    [Theory]
    [InlineData("2.0", "", "m_XmlLoad")]
    [InlineData("3.1", "", "VersionError")]
    [InlineData("2.0", "停服维护", "SystemUpdate")]
    public void VersionReplyChoosesTheNextStep(string version, string notice, string shown)
    {
        // The server is shared by all tests, so the finally block puts the version and notice back
        // to the values the other tests expect.
        var server = TestHost.Server;
        try
        {
            server.Version = version;
            server.NoticeZh = notice;
            StartGame(Language.Chinese);
            VersionCode v = TestHost.On<VersionCode>();
            // Exactly one of these three panels should end up active. For example, version 3.1
            // with an empty notice should show only VersionError.
            GameObject[] panels = { v.m_XmlLoad, v.m_VersionError, v.m_SystemUpdateIns };
            Assert.True(Engine.RunUntil(() => panels.Any(p => p.activeSelf), 5));
            // Two more frames pass after the first panel appears, so a second panel turned on a
            // little later would still show up in the next check.
            Engine.RunFrames(2);
            Assert.Equal(new[] { shown }, panels.Where(p => p.activeSelf).Select(p => p.name));
            // The notice text is only compared in the maintenance row, where the server sends a
            // non-empty notice.
            if (notice != "")
                Assert.Equal(notice, v.m_SystemStr.text);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            // These match the first data row: a current version and no notice.
            server.Version = "2.0";
            server.NoticeZh = "";
        }
    }

    // ---------------------------------------------------------------- config download

    [Fact]
    public void ConfigFilesAreSavedThenAssetLoadOpens()
    {
        string dir = StartGame(Language.Chinese);
        RunTo("AssetLoad");

        Assert.Equal("AssetLoad", SceneManager.GetActiveScene().name);
        // The saved copies must be byte-for-byte equal to the files the server serves.
        Assert.Equal(File.ReadAllBytes(TestHost.DataDir + "/Config.xml"), File.ReadAllBytes(dir + "/ConfigData/Config.xml"));
        Assert.Equal(File.ReadAllBytes(TestHost.DataDir + "/flag"), File.ReadAllBytes(dir + "/ConfigData/flag"));
        // The tables arrive as an asset bundle. Unload(false) releases the bundle but keeps any
        // assets already loaded from it.
        AssetBundle tables = AssetBundle.LoadFromFile(dir + "/ConfigData/xml_config");
        Assert.True(tables.Contains("language.xml"));
        tables.Unload(false);
        // The parsed language table maps the Chinese entry to tex_cn, the bundle that the next
        // test expects to be downloaded.
        Assert.Equal("tex_cn", XmlDownload.m_TConfig.m_curConfig.m_LangConfig.FindResNameByName("中文"));
    }

    // ---------------------------------------------------------------- language bundle

    [Fact]
    public void LanguageBundleIsDownloadedWithProgressThenFileLoadOpens()
    {
        string dir = StartGame(Language.Chinese);
        RunTo("AssetLoad");
        DownloadAsset download = TestHost.On<DownloadAsset>();
        Assert.True(Engine.RunUntil(() => download.m_DownloadSuccess.activeSelf, 10));

        Assert.True(download.m_DownloadPanel.activeSelf);
        Assert.Equal("<color=#02E41B>下载完成</color>", download.m_DownloadText.text);
        // A full bar means the slider's value has reached its maxValue.
        Assert.Equal(download.m_DownloadSlider.maxValue, download.m_DownloadSlider.value);   // the bar full
        Assert.False(Engine.LoadedScenes.Contains("FileLoad"));   // LoadSuccess waits 1.5 s
        RunTo("FileLoad");
        Assert.True(File.Exists(dir + "/LanguageData/tex_cn"));
        // The saved language is still CHINESE after the download.
        Assert.Equal("CHINESE", File.ReadAllLines(dir + "/LanguageData/SelectLanguage.json")[0]);
        Assert.Empty(Engine.Exceptions);
    }

    // ---------------------------------------------------------------- language table

    [Theory]
    [InlineData(Language.Chinese, "tex_cn", "content_CHN")]
    [InlineData(Language.English, "tex_en", "content_ENG")]
    public void LanguageTableAndSpritesLoadInTheSavedLanguage(Language lang, string bundle, string column)
    {
        // LangList is static and keeps entries from earlier tests, so it is emptied before this
        // start fills it again.
        ParXmlLanguage.LangList.Clear();
        StartGame(lang);
        RunTo("FileLoad");

        // The expected list is the chosen language column of every language.xml row, in document
        // order. LangList must match it in both order and count.
        var expected = Rows("language.xml", "language").Cast<XmlNode>().Select(n => Attr(n, column)).ToList();
        Assert.Equal(expected, ParXmlLanguage.LangList);
        // The last non-blank line of the bundle's listing, trimmed, names a sprite that the loaded
        // bundle must contain.
        string sprite = File.ReadAllLines(Path.Combine(TestHost.DataDir, bundle + ".txt")).Last(l => l.Trim() != "").Trim();
        Assert.True(AssetLoad.ABFile.Contains(sprite));
        Assert.NotNull(AssetLoad.ABXmlFile.LoadAsset<TextAsset>("tank"));
    }

    // ---------------------------------------------------------------- data tables

    [Fact]
    public void DataTablesFillTheGameLists()
    {
        // Static fields keep values from earlier tests, so both pay times are set to
        // DateTime.MinValue before the lobby is entered.
        PayTimeCtrl.m_StartTime = PayTimeCtrl.m_EndTime = DateTime.MinValue;
        TestHost.EnterLobby();   // FileLoad's StateValueParse, Main's WalletValue and KnapsackManager
        var lang = ParXmlLanguage.LangList;

        // Row 1 of the garage table is garage 1. Its name attribute is an index into LangList, so
        // if it reads 5, the expected name is LangList[5].
        XmlNode garage = Rows("appgarage.xml", "garage")[1];
        Assert.Equal(lang[int.Parse(Attr(garage, "name"))], StateValueParse.GetGarageDataClass(1).m_Name);
        Assert.Equal(lang[int.Parse(Attr(garage.ChildNodes[0], "name"))], StateValueParse.GetCarToName(1, 0));
        // The tank row is looked up by its id attribute, not by its position.
        XmlNode tank = Rows("tank.xml", "tank")[2];
        Assert.Equal(lang[int.Parse(Attr(tank, "name"))], StateValueParse.GetCarNameByID(int.Parse(Attr(tank, "id"))));
        XmlNode kr = Rows("acecomeback.xml", "acecomeback")[0];
        Assert.Equal(lang[int.Parse(Attr(kr, "name"))], StateValueParse.GetKR_CarName(0));
        // Every acecomeback row must produce one entry in the mission list.
        Assert.Equal(Rows("acecomeback.xml", "acecomeback").Count, StateValueParse.m_KRData.m_KRDataList.Count);
        Assert.Equal(30, StateValueParse.FindCoinByID(1).rmb);
        Assert.Equal(100f, StateValueParse.GetCostByName("createWalletGold").cost);
        Assert.Equal(lang[int.Parse(Attr(Rows("ItemData.xml", "goods")[0], "name"))], StateValueParse.GetGoodsDataByID(2001).name);
        Assert.Contains(StateValueParse.m_IndexList.m_List, i => i.m_Id == 10003 && i.m_AT == AuctionType.Assets);
        Assert.Equal("0.01", WalletValue.m_TransactionData.m_TransactionFee);
        Assert.Equal("60", WalletValue.m_TransactionData.m_renameFee);

        KnapsackManager bag = TestHost.On<KnapsackManager>();
        Assert.Equal(lang[int.Parse(Attr(Rows("ItemData.xml", "goods")[1], "desc"))], bag.GetGoodsWithID(2002).m_Property.description);
        Assert.Empty(Engine.Exceptions);
    }

    // ---------------------------------------------------------------- no download when up to date

    [Fact]
    public void SecondStartWithCurrentFilesSkipsTheBundleDownload()
    {
        // The English start downloads tex_en into this game's LanguageData folder.
        string bundle = StartGame(Language.English) + "/LanguageData/tex_en";
        RunTo("FileLoad");
        // The write time taken here shows later whether the second start rewrote the bundle.
        DateTime written = File.GetLastWriteTimeUtc(bundle);

        // No new game folder is made, so the second start finds the files that the first start
        // saved.
        Engine.Reset();
        Scenes.Build("Start");
        RunTo("FileLoad");

        Assert.Equal(new[] { "AssetLoad", "FileLoad" }, Engine.LoadedScenes);
        // An unchanged write time means the bundle file was not written again.
        Assert.Equal(written, File.GetLastWriteTimeUtc(bundle));
        Assert.Equal("Login successful", ParXmlLanguage.LangList[0]);
    }

    [Theory]
    [InlineData("Config.xml")]   // the list itself
    [InlineData("xml_config")]   // the tables, after the list gave them a new version
    public void AFailedDownloadGoesOnWithTheSavedFilesAndTheNextStartAsksAgain(string missing)
    {
        // served keeps the server's normal data folder so the finally block can restore it.
        string dir = StartGame(Language.English), served = TestHost.Server.DataDir;
        RunTo("FileLoad");
        byte[] saved = File.ReadAllBytes(dir + "/ConfigData/Config.xml");
        // A unique temporary folder becomes the server's data for the second start. It always
        // holds flag. It holds Config.xml only in the xml_config case, and there with the tables'
        // version raised from 1 to 2, so the client asks for tables the folder doesn't have.
        string data = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        File.Copy(served + "/flag", data + "/flag");
        if (missing != "Config.xml")
            File.WriteAllText(data + "/Config.xml", File.ReadAllText(served + "/Config.xml").Replace("\"xml_config\" version=\"1\"", "\"xml_config\" version=\"2\""));
        try
        {
            // Switched inside try so the finally block gives later tests the usual data even if
            // the run fails.
            TestHost.Server.DataDir = data;
            Engine.Reset();
            Scenes.Build("Start");
            RunTo("FileLoad");
        }
        finally { TestHost.Server.DataDir = served; }

        // The failed download does not lead to AssetLoad, and the saved Config.xml is left exactly
        // as the first start wrote it.
        Assert.DoesNotContain("AssetLoad", Engine.LoadedScenes);
        Assert.Equal(saved, File.ReadAllBytes(dir + "/ConfigData/Config.xml"));
    }
}
