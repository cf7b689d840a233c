// Tests of the wallet (W1-W10), real-name check (A11) and recharge (P1) jobs, through the Main scene's scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Devices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class WalletTests : IDisposable
{
    const string TradePwd = "246810";
    Main m_Main;

    public void Dispose()
    {
        if (m_Main != null)
            m_Main.Close();
        DeviceCamera.Frame = null;
        DeviceCamera.Stop();
        PhotoAlbum.Picked = null;
        PaymentService.Answer = false;
        Engine.Reset();
    }

    // ------------------------------------------------------------------ the logged-in Main scene

    /// <summary>The Main scene after login: tables loaded, account-server login (StartRead), gateway lobby (StartSceneLoad).</summary>
    sealed class Main
    {
        public string Account;
        public uint RoleId;
        public GameServer.Role Role;
        public PanelManage PM;
        public Transform Tips;

        public static Main Enter(Action<GameServer.Role> seed = null)
        {
            var m = new Main();
            string dir = TestHost.NewGame();
            var server = TestHost.Server;
            BattleSocketMsg.Ins.m_Msg_RWI.Clear();
            BattleSocketMsg.Ins.m_Info.Clear();
            LoadTables(dir);

            m.Account = NewPhone();
            string pwd = "abc123", md5 = LoginAndCreate.Md5Sum(pwd);
            Assert.Equal((byte)0, server.Accounts.Register(m.Account, md5));
            m.RoleId = server.Accounts.RoleIdOf(m.Account);
            m.Role = server.Gateway.CreateRole(m.RoleId);
            lock (server.Gateway.Sync)
                seed?.Invoke(m.Role);

            // S8's auto-login with the saved account
            File.WriteAllText(Path.Combine(dir, "count.yy"), "{1&1&" + m.Account.Length + "&" + m.Account + "&32&" + md5 + "&" + pwd + "}");
            countdown.Gow = false;
            TestHost.Make<StartRead>();
            Assert.True(Engine.RunUntil(() => countdown.Gow), "account login");

            TestHost.Make<DontDestroyOnLoad>(tag: "Socket");
            new GameObject("Canvas");
            var tips = new GameObject("WalletTips") { tag = "WalletTips" };
            m.Tips = tips.transform;
            m.PM = TestHost.Make<PanelManage>(p => p.m_Panels = Enumerable.Range(0, 20).Select(i => Inactive("Panel" + i)).ToArray(), tag: "PanelManage");
            TestHost.Make<SocketManage>(tag: "SocketManage");
            TestHost.Make<BattleHandle>(b => b.gameObject.AddComponent<BattleState>());
            var start = TestHost.Make<StartSceneLoad>(s =>
            {
                s.m_PM = m.PM;
                s.gameObject.AddComponent<StartBattleEvent>();
            });
            Assert.True(Engine.RunUntil(() => !start.gameObject.activeSelf && m.PM.m_Panels[0].activeSelf), "gateway lobby");
            return m;
        }

        public void Close()
        {
            if (PM != null)
                PM.CloseBattle();
        }

        /// <summary>Texts of the tips shown (full scale) under WalletTips.</summary>
        public List<string> ShownTips()
        {
            var list = new List<string>();
            foreach (Transform t in Tips)
                if (t.localScale.x > 0.5f && t.GetComponent<Text>() != null)
                    list.Add(t.GetComponent<Text>().text);
            return list;
        }

        /// <summary>PhoneCode.SendCode_ (the wallet's SMS button): the code the SMS stand-in received for this phone.</summary>
        public string SmsCode()
        {
            string ignored;
            TestHost.Server.SmsCodes.TryRemove(Account, out ignored);
            TestHost.Make<SendCodeTimer>(t => t.m_BackTime = new float[3]);
            Engine.Frame();
            var timer = TestHost.Make<PhoneCodeTimer>(t => { t.m_spr = new[] { BlankSprite(), BlankSprite() }; t.m_curBt.gameObject.AddComponent<Image>(); });
            var phone = TestHost.Make<PhoneCode>(p =>
            {
                p.gameObject.AddComponent<InputField>();
                p.m_PhoneCode = timer;
                p.PhoneCodeExist = true;
            });
            timer.m_UnClick = 1;
            phone.SendCode_();
            string code = null;
            Assert.True(Engine.RunUntil(() => TestHost.Server.SmsCodes.TryGetValue(Account, out code)), "SMS sent");
            return code;
        }
    }

    static Sprite BlankSprite() => Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);

    static GameObject Inactive(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject TextObject(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.AddComponent<Text>();
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>The files the Start/AssetLoad scenes leave in the data folder, then FileLoad's table readers and the Main Camera.</summary>
    static void LoadTables(string dir)
    {
        Directory.CreateDirectory(Path.Combine(dir, "ConfigData"));
        Directory.CreateDirectory(Path.Combine(dir, "LanguageData"));
        using (var wc = new WebClient())
        {
            wc.DownloadFile("http://127.0.0.1:8080/Android/xml_config", Path.Combine(dir, "ConfigData", "xml_config"));
            wc.DownloadFile("http://127.0.0.1:8080/Android/tex_cn", Path.Combine(dir, "LanguageData", "tex_cn"));
        }
        StartLanguage.GlobalLang = Language.Chinese;
        TestHost.Make<ParXmlLanguage>(p => p.gameObject.AddComponent<AssetLoad>());
        TestHost.Make<StateValueParse>();
        TestHost.Make<KnapsackManager>(k => k.gameObject.AddComponent<PluginManager>(), "Main Camera", "MainCamera");
        Engine.Frame();
    }

    static string L(int i) => ParXmlLanguage.LangList[i];

    /// <summary>The wallet panel (9) as the scene holds it: WalletMSG, WalletRecieveMsg, WalletPanelManager, TransPassJudge, WalletClear on one object.</summary>
    static WalletMSG MakeWallet(GameObject tip)
    {
        return TestHost.Make<WalletMSG>(w =>
        {
            var go = w.gameObject;
            w.Tips = tip;
            var rec = go.AddComponent<WalletRecieveMsg>();
            rec.Tip = tip;
            var pan = go.AddComponent<WalletPanelManager>();
            var judge = go.AddComponent<TransPassJudge>();
            var clear = go.AddComponent<WalletClear>();
            Engine.FillBlankReferences(pan);
            Engine.FillBlankReferences(judge);
            clear.m_Message = judge;
            pan.m_Toggle.AddComponent<Image>();
            pan.m_Toggle.AddComponent<Button>();
            pan.WalletPanel = new[] { Inactive("Wallet0", go.transform), Inactive("Wallet1", go.transform) };
            foreach (var p in new[] { pan.FirstPass, pan.OpenWalletWin, pan.NoMoney, pan.SafeTip, pan.TradePass, pan.Suc, pan.MyQRCode, pan.QuaryMyTransPan, pan.QuartMyTransPanAgain })
                p.SetActive(false);
            var box = new GameObject("Box");
            box.transform.SetParent(pan.OpenWalletWin.transform, false);
            TextObject("Cost", box.transform);
            TextObject("Note", box.transform);
            new GameObject("Placeholder").transform.SetParent(judge.m_Amount.transform, false);
        });
    }

    static GameObject TipPrefab()
    {
        var tip = TextObject("Tip");
        tip.AddComponent<RectTransform>();
        return tip;
    }

    static string Md5(string s) => LoginAndCreate.Md5Sum(s);

    static void OpenWallet(GameServer.Role r, string address)
    {
        r.Wallet.Address = address;
        r.Wallet.TradePassword = Md5(TradePwd);
    }

    static string NewAddress() => "0x" + Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N").Substring(0, 8);

    // ------------------------------------------------------------------ W1 / W6

    [Fact]
    public void W1_OpenWalletShowsAddressAndLog_W6_LongPressCopiesCounterparty()
    {
        string mine = NewAddress(), other = NewAddress();
        m_Main = Main.Enter(r =>
        {
            OpenWallet(r, mine);
            r.Wallet.Log.Add(new GameServer.WalletLog { OrderId = 9001, Time = 1700000000, Acet = 12, AcetPoint = 5000000, Type = 1, Status = 4, Sender = other, Target = mine });
        });
        var tip = TipPrefab();
        var list = new GameObject("Logs");
        for (int i = 0; i < 3; i++)
        {
            var row = Inactive("Row" + i, list.transform);
            new GameObject("Icon").AddComponent<Image>().transform.SetParent(row.transform, false);
            for (int k = 0; k < 4; k++)
                TextObject("T" + k, row.transform);
        }
        var logs = list.AddComponent<WalletLogs>();

        var wallet = MakeWallet(tip);
        Assert.True(Engine.RunUntil(() => list.transform.GetChild(0).gameObject.activeSelf));

        Assert.Equal(mine, WalletQR.QR_WalletLocation);
        Transform row0 = list.transform.GetChild(0);
        Assert.Equal(other.Substring(0, 7) + "..." + other.Substring(other.Length - 7), row0.GetChild(1).GetComponent<Text>().text);
        Assert.Contains("+12.5000ACET", row0.GetChild(3).GetComponent<Text>().text);
        Assert.Contains(L(375), row0.GetChild(4).GetComponent<Text>().text);
        Assert.False(list.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(wallet.GetComponent<WalletPanelManager>().SafeTip.activeSelf);

        // W6: holding the row for a second copies the full address
        var press = row0.gameObject.AddComponent<GetAllDetiles>();
        press.m_WalletLogs = logs;
        Engine.Frame();
        press.OnPointerDown(null);
        Assert.True(Engine.RunUntil(() => GUIUtility.systemCopyBuffer == other, 3f));
    }

    // ------------------------------------------------------------------ W1 (not opened) / W2

    [Fact]
    public void W2_NewWalletIsCreatedWithFirstTradePassword()
    {
        m_Main = Main.Enter(r => r.Gold = 500);
        var wallet = MakeWallet(TipPrefab());
        var pan = wallet.GetComponent<WalletPanelManager>();
        var judge = wallet.GetComponent<TransPassJudge>();
        Assert.True(Engine.RunUntil(() => pan.SafeTip.activeSelf), "not opened: safety tip");

        string code = m_Main.SmsCode();
        judge.WritePass(TradePwd);
        judge.WriteConfirmPass(TradePwd);
        judge.WritePhoneCode(code);
        wallet.CreatTransPass();
        Assert.True(pan.OpenWalletWin.activeSelf);
        Assert.Contains("100", pan.OpenWalletWin.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);

        wallet.SendCreatMsg();
        Assert.True(Engine.RunUntil(() => m_Main.ShownTips().Contains(L(500))));
        Assert.False(pan.OpenWalletWin.activeSelf);
        Assert.Equal(m_Main.Role.Wallet.Address, WalletQR.QR_WalletLocation);
        Assert.Equal(Md5(TradePwd), m_Main.Role.Wallet.TradePassword);
        Assert.Equal(400u, m_Main.Role.Gold);
    }

    [Fact]
    public void W2_PasswordsThatDifferAreRefused()
    {
        m_Main = Main.Enter(r => r.Gold = 500);
        var wallet = MakeWallet(TipPrefab());
        var judge = wallet.GetComponent<TransPassJudge>();
        judge.WritePass(TradePwd);
        judge.WriteConfirmPass("135790");
        judge.WritePhoneCode(PhoneCode.m_Code = "123456");
        wallet.CreatTransPass();
        Assert.Contains(L(66), m_Main.ShownTips());
        Assert.False(wallet.GetComponent<WalletPanelManager>().OpenWalletWin.activeSelf);
    }

    // ------------------------------------------------------------------ W3

    const uint Card = 70040001;

    /// <summary>A verified role with a wallet, 100 ACET and one transfer card; the bag loaded; a wallet panel and the card list open.</summary>
    WalletMSG TransferReady(string mine, out GameObject cardRow)
    {
        m_Main = Main.Enter(r =>
        {
            OpenWallet(r, mine);
            r.IdCardVerify = 1;
            r.Acet = 100;
            TestHost.Server.Gateway.AddBagItem(r, Card, 1);
        });
        TestHost.Server.Accounts.SetVerified(m_Main.RoleId, 1);
        TestHost.Make<GetBagRequest>().SendMsg();
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_BagItem.GetNumberById(Card) == 1), "bag");

        var wallet = MakeWallet(TipPrefab());
        Assert.True(Engine.RunUntil(() => WalletQR.QR_WalletLocation == mine));

        var cards = new GameObject("Cards");
        var pre = Inactive("Card", cards.transform);
        pre.AddComponent<GoodsUI>();
        Engine.FillBlankReferences(pre.GetComponent<GoodsUI>());
        new GameObject("Icon").AddComponent<Image>().transform.SetParent(pre.transform, false);
        TextObject("Count", pre.transform);
        TextObject("Name", pre.transform);
        Inactive("Chosen", pre.transform);
        TestHost.Make<WalletGetCard>(g => g.m_Pre = pre);
        cardRow = cards.transform.Cast<Transform>().Select(t => t.gameObject).First(o => o != pre && o.activeSelf && o.GetComponent<WalletGetCardValue>() != null);
        return wallet;
    }

    [Fact]
    public void W3_TransferWithCardReachesTheOtherWallet()
    {
        string mine = NewAddress(), theirs = NewAddress();
        var server = TestHost.Server;
        GameObject card;
        var wallet = TransferReady(mine, out card);
        var other = server.Gateway.CreateRole(server.Accounts.RoleIdOf(NewPhone()));
        lock (server.Gateway.Sync)
            OpenWallet(other, theirs);
        var pan = wallet.GetComponent<WalletPanelManager>();
        var judge = wallet.GetComponent<TransPassJudge>();

        Assert.Equal("x 1", card.transform.GetChild(1).GetComponent<Text>().text);
        card.GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
        Assert.True(card.transform.GetChild(3).gameObject.activeSelf);
        Assert.Contains("ACET", judge.m_AmountTip.text);
        judge.WriteLocation(theirs);
        judge.WriteAmount("20");
        Assert.Equal("0.2000", judge.m_Fee.text);
        wallet.TradeConfirm();
        Assert.True(Engine.RunUntil(() => pan.TradePass.activeSelf), "trade checked");

        judge.WritePass(TradePwd);
        judge.WritePhoneCode(m_Main.SmsCode());
        wallet.Trade();
        Assert.True(pan.QuartMyTransPanAgain.activeSelf);
        wallet.TradeMsg();
        Assert.True(Engine.RunUntil(() => pan.Suc.activeSelf), "trade success");
        Assert.Equal(20u, other.Acet);
        Assert.Equal(0, m_Main.Role.BagCount(Card));
    }

    [Theory]
    [InlineData("wrong password")]
    [InlineData("bad address")]
    public void W3_WrongTradePasswordOrBadAddressIsShown(string mistake)
    {
        string mine = NewAddress();
        GameObject card;
        var wallet = TransferReady(mine, out card);
        var judge = wallet.GetComponent<TransPassJudge>();
        card.GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
        judge.WriteAmount("20");
        if (mistake == "bad address")
        {
            judge.WriteLocation("0x1234");
            wallet.TradeConfirm();
            Assert.True(Engine.RunUntil(() => m_Main.ShownTips().Contains(L(501))));
            return;
        }
        var server = TestHost.Server;
        string theirs = NewAddress();
        var other = server.Gateway.CreateRole(server.Accounts.RoleIdOf(NewPhone()));
        lock (server.Gateway.Sync)
            OpenWallet(other, theirs);
        judge.WriteLocation(theirs);
        wallet.TradeConfirm();
        Assert.True(Engine.RunUntil(() => wallet.GetComponent<WalletPanelManager>().TradePass.activeSelf));
        judge.WritePass("999999");
        judge.WritePhoneCode(PhoneCode.m_Code = "654321");
        wallet.Trade();
        wallet.TradeMsg();
        int left = server.Gateway.MaxTradePasswordTries - 1;
        Assert.True(Engine.RunUntil(() => m_Main.ShownTips().Contains(L(82) + left + L(83))));
        Assert.Equal(0u, other.Acet);
    }

    // ------------------------------------------------------------------ W4

    [Fact]
    public void W4_HomeShowsWalletQRCodeAndCopiesAddress()
    {
        string mine = NewAddress();
        m_Main = Main.Enter(r => { OpenWallet(r, mine); r.IdCardVerify = 1; });
        var home = TestHost.Make<MainQRCode>();
        Assert.True(Engine.RunUntil(() => home.m_QRText.text == mine));
        Assert.Equal(mine.Substring(0, 7) + "....." + mine.Substring(mine.Length - 7), home.m_Text.text);
        Assert.Equal(mine, QRHelper.DecodeQR((Texture2D)home.m_RawImage.texture));

        var qr = TestHost.Make<WalletQR>();
        qr.CreatQRImage();
        Assert.Equal(mine, QRHelper.DecodeQR((Texture2D)qr.QR_RawImage.texture));

        var copy = TestHost.Make<CopyLocation>();
        Engine.Frame();
        copy.Copy();
        Assert.Equal(mine, GUIUtility.systemCopyBuffer);
    }

    // ------------------------------------------------------------------ W5

    [Fact]
    public void W5_ScannedOrPickedQRCodeFillsTheAddress()
    {
        TestHost.NewGame();
        string target = NewAddress();
        var qr = TestHost.Make<WalletQR>();
        var scanner = TestHost.Make<ScanQRCoder>();
        DeviceCamera.Frame = QRHelper.GetQRTexturn(target, 256);
        Assert.True(Engine.RunUntil(() => qr.QRLoacation.text == target, 5f));
        Assert.Equal(target, TransPassJudge.TransLoaction);
        Assert.False(DeviceCamera.IsPlaying);

        // an album picture without a QR code changes nothing; one with a code fills the field
        string second = NewAddress();
        PhotoAlbum.Picked = new Texture2D(64, 64);
        var album = TestHost.Make<AvatarSample>();
        album.OpenAlbum(0);
        Engine.RunFrames(2);
        Assert.Equal(ENUM_AVATAR_RESULT.eResult_Failed, AvatarSample.m_Result);
        Assert.Equal(target, qr.QRLoacation.text);
        PhotoAlbum.Picked = QRHelper.GetQRTexturn(second, 200);
        album.OpenAlbum(0);
        Assert.True(Engine.RunUntil(() => qr.QRLoacation.text == second, 3f));
        Assert.Equal(second, TransPassJudge.TransLoaction);
    }

    // ------------------------------------------------------------------ W7

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void W7_QueryTradePasswordOpensChangePanelOrAsksToSetOne(bool has)
    {
        m_Main = Main.Enter(r => { if (has) OpenWallet(r, NewAddress()); });
        var query = TestHost.Make<Query_Pass>(q => q.HasPass = Inactive("HasPass"));
        Engine.Frame();
        query.SendMsg();
        if (has)
            Assert.True(Engine.RunUntil(() => m_Main.PM.m_Panels[11].activeSelf && m_Main.PM.m_curPanel == MainPanelName.CHANGE_TRANS_PASSWORD));
        else
            Assert.True(Engine.RunUntil(() => query.HasPass.activeSelf));
    }

    // ------------------------------------------------------------------ W8

    PassChange ChangePanelOpen()
    {
        m_Main = Main.Enter(r => OpenWallet(r, NewAddress()));
        m_Main.PM.GoPanelByInt(11);
        Assert.True(Engine.RunUntil(() => m_Main.PM.m_curPanel == MainPanelName.CHANGE_TRANS_PASSWORD && m_Main.PM.m_PMS == PMState.STATIC));
        return TestHost.Make<PassChange>(p => p.m_Pre = TipPrefab());
    }

    [Fact]
    public void W8_TradePasswordIsResetWithSmsCode()
    {
        var change = ChangePanelOpen();
        change.WritePass("112233");
        change.WriteConfirmPass("112233");
        change.WriteCode(m_Main.SmsCode());
        change.Send();
        Assert.True(Engine.RunUntil(() => m_Main.ShownTips().Contains(L(75))));
        Assert.Equal(Md5("112233"), m_Main.Role.Wallet.TradePassword);
        Assert.True(Engine.RunUntil(() => m_Main.PM.m_curPanel == MainPanelName.MAIN && !m_Main.PM.m_Panels[11].activeSelf));
    }

    [Fact]
    public void W8_WrongSmsCodeIsRefused()
    {
        var change = ChangePanelOpen();
        PhoneCode.m_Code = "111111";
        change.WritePass("112233");
        change.WriteConfirmPass("112233");
        change.WriteCode("222222");
        change.Send();
        Assert.Contains(L(71), m_Main.ShownTips());
        Engine.RunFor(0.5f);
        Assert.Equal(Md5(TradePwd), m_Main.Role.Wallet.TradePassword);
    }

    // ------------------------------------------------------------------ W9 / W10 (local)

    [Fact]
    public void W9_WalletPagesSlideBetweenMainAndLog()
    {
        TestHost.NewGame();
        var pan = TestHost.Make<WalletPanelManager>(p =>
        {
            p.m_Toggle.AddComponent<Image>();
            p.m_Toggle.AddComponent<Button>();
            p.WalletPanel = new[] { new GameObject("Page0"), Inactive("Page1") };
        });
        pan.SwitchPanel(true);
        Assert.True(Engine.RunUntil(() => !pan.WalletPanel[0].activeSelf, 2f));
        Assert.True(pan.WalletPanel[1].activeSelf);
        Assert.Equal(0f, pan.WalletPanel[1].transform.localPosition.x, 1);
        pan.SwitchPanel(false);
        Assert.True(Engine.RunUntil(() => !pan.WalletPanel[1].activeSelf, 2f));
        Assert.True(pan.WalletPanel[0].activeSelf);
    }

    [Fact]
    public void W10_TransferLimitsAreShown()
    {
        TestHost.NewGame();
        string xml = File.ReadAllText(Path.Combine(TestHost.DataDir, "xml_config", "Transaction.xml"));
        TestHost.Make<WalletValue>(v => v.Transaction = new TextAsset(xml));
        Engine.Frame();
        var read = TestHost.Make<WalletDataRead>(d =>
        {
            var ph = TextObject("Placeholder");
            d.MinTrans.placeholder = ph.GetComponent<Text>();
        });
        Assert.Equal("单笔最低转账数量10.0000", read.MinTrans.placeholder.GetComponent<Text>().text);
        Assert.Equal("每次转账收取1%的手续费", read.FeeTrans.text);
    }

    // ------------------------------------------------------------------ A11

    RealNameWriteEnd RealNameForm(out HttpMsgBack back)
    {
        m_Main = Main.Enter();
        HttpMsgBack b = null;
        var form = TestHost.Make<RealNameWriteEnd>(f =>
        {
            f.Msg = TipPrefab();
            f.m_Loading.SetActive(false);
            new GameObject("Icon").transform.SetParent(f.m_Loading.transform, false);
            TextObject("Label", f.m_Loading.transform);
            b = f.gameObject.AddComponent<HttpMsgBack>();
            Engine.FillBlankReferences(b);
            b.Msg = f.Msg;
            new GameObject("Icon").transform.SetParent(b.SucPan.transform, false);
            TextObject("Label", b.SucPan.transform);
            f.gameObject.AddComponent<Button>();
            f.gameObject.AddComponent<RealNameClickLimit>();
        });
        back = b;
        Engine.Frame();
        return form;
    }

    [Fact]
    public void A11_RealNameIsSentWithPhotosAndShownUnderReview()
    {
        HttpMsgBack back;
        var form = RealNameForm(out back);
        var album = TestHost.Make<AvatarSample>();
        for (int i = 0; i < 3; i++)
        {
            PhotoAlbum.Picked = QRHelper.GetQRTexturn("photo " + i, 64);
            album.OpenAlbum(i);
        }
        Assert.All(RealNameWriteEnd.RealNameTex, t => Assert.NotNull(t));

        form.WriteName("张三");
        form.WriteIDNumber("11010519491231002X");
        form.SendMsg();
        Assert.True(Engine.RunUntil(() => back.SucPan.transform.GetChild(1).GetComponent<Text>().text == L(506)), "upload answered");
        Assert.Equal((byte)3, PeopleData.GetInstance().m_Attribute.m_btIDCardVerify);
        Assert.Equal((byte)1, TestHost.Server.Accounts.VerifiedOf(m_Main.RoleId));
        Assert.Equal("上传中", form.m_Loading.transform.GetChild(1).GetComponent<Text>().text);
    }

    [Fact]
    public void A11_MissingPhotoOrBadIdNumberIsRefused()
    {
        HttpMsgBack back;
        var form = RealNameForm(out back);
        form.WriteName("张三");
        form.WriteIDNumber("11010519491231002X");
        form.SendMsg();
        Assert.Contains(L(450), m_Main.ShownTips());

        form.WriteIDNumber("110105194912310021");
        form.SendMsg();
        Assert.Contains(L(33), m_Main.ShownTips());
        Engine.RunFor(0.5f);
        Assert.False(form.m_Loading.activeSelf);
        Assert.Equal((byte)0, TestHost.Server.Accounts.VerifiedOf(m_Main.RoleId));
    }

    // ------------------------------------------------------------------ P1

    [Fact]
    public void P1_RechargeUnpaidLeavesGoldAndPaidAddsIt()
    {
        m_Main = Main.Enter(r => r.Gold = 10);
        var plugin = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PluginManager>();
        var coin = TestHost.Make<Coin>(c => c.m_PM = plugin);
        PaymentService.Orders.Clear();

        coin.SetRmb(1);
        coin.OpenSet();
        var order = PaymentService.Orders.Single();
        Assert.Equal(1, order.Id);
        Assert.Equal(StateValueParse.FindCoinByID(1).discount, order.Yuan);
        Assert.False(order.Paid);
        Engine.RunFor(1.5f);
        Assert.False(PluginManager.m_bPayWin);
        Assert.Equal(10u, PeopleData.GetInstance().m_Attribute.m_dwGold);

        // paid (only here): the provider tells the game server, which credits the coupons
        var gw = TestHost.Server.Gateway;
        uint coupons = (uint)StateValueParse.FindCoinByID(1).Coupons;
        Action<PaymentService.Order> credit = o => { lock (gw.Sync) m_Main.Role.Gold += coupons; };
        PaymentService.Answer = true;
        PaymentService.Paid += credit;
        try
        {
            coin.OpenSet();
            Assert.True(Engine.RunUntil(() => PluginManager.m_bPayWin, 10f));
            Assert.Equal(10u + coupons, PeopleData.GetInstance().m_Attribute.m_dwGold);
        }
        finally
        {
            PaymentService.Paid -= credit;
        }
    }
}
