// Tests of the wallet, real-name and recharge jobs, on the Main scene of the Player's table.
using System;
using System.Collections.Generic;
using System.Linq;
using Devices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

/// <summary>
/// Tests the lobby's wallet, trade-password, real-name and recharge panels. Each test logs in with
/// TestHost.EnterLobby and a seed that prepares the role on the gateway. Helpers (Wallet,
/// TransferReady, ChangePanel, RealNameForm, Recharge) then open the wanted panel and record the
/// role id in m_Id, which Role and SmsCode read. Tests call the panels' button methods directly and
/// poll Engine.RunUntil for the server's answer. They check both the texts on screen and the role
/// held by the gateway. Dispose runs after every test and puts back the static device, payment and
/// form state that tests change.
/// </summary>
public class WalletTests : IDisposable
{
    const string TradePwd = "246810";
    const uint Card = 70040001;
    uint m_Id;

    public void Dispose()
    {
        // Clearing the camera frame and album picture keeps a later scan or pick from finding this
        // test's QR texture.
        DeviceCamera.Frame = null;
        DeviceCamera.Stop();
        PhotoAlbum.Picked = null;
        PaymentService.Answer = false;
        // Both times at MinValue put the campaign window in the past, so later tests start with no
        // campaign.
        PayTimeCtrl.m_StartTime = PayTimeCtrl.m_EndTime = DateTime.MinValue;
        PhoneCode.m_Code = null;
        // The array itself is kept and only its slots are nulled, so the next real-name test
        // cannot pass its all-photos check with old textures.
        Array.Clear(RealNameWriteEnd.RealNameTex, 0, RealNameWriteEnd.RealNameTex.Length);
        Engine.Reset();
    }

    GameServer.Role Role => Server.Gateway.RoleOf(m_Id);
    static PanelManage PM => On<PanelManage>();
    static string L(int i) => ParXmlLanguage.LangList[i];
    static string Md5(string s) => LoginAndCreate.Md5Sum(s);
    /// <summary>
    /// "0x" plus 32 and 8 hex digits gives a 42-character address, unique for each call.
    /// </summary>
    static string NewAddress() => "0x" + Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N").Substring(0, 8);
    /// <summary>
    /// Unlike On, which throws, this returns null when no object has the name, so it can be polled
    /// or checked for absence.
    /// </summary>
    static T Find<T>(string name) where T : Component => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(t => t.name == name);

    static void GiveWallet(GameServer.Role r, string address)
    {
        r.Wallet.Address = address;
        r.Wallet.TradePassword = Md5(TradePwd);
    }

    /// <summary>Texts of the tips shown (full scale) under WalletTips.</summary>
    static List<string> Tips() =>
        GameObject.FindWithTag("WalletTips").GetComponentsInChildren<Text>().Where(t => t.transform.localScale.x > 0.5f).Select(t => t.text).ToList();

    static void Reached(MainPanelName panel) =>
        Assert.True(Engine.RunUntil(() => PM.m_curPanel == panel && PM.m_PMS == PMState.STATIC), "panel " + panel);

    /// <summary>A verified role (seed sets it up) in the lobby, onHome tapped there; the home's wallet button (the real-name gate) opens panel 9, which asks the gateway.</summary>
    WalletPanelManager Wallet(Action<GameServer.Role> seed = null, Action onHome = null)
    {
        // IdCardVerify = 1 lets the real-name gate pass; the test's own seed runs after it and may
        // change the role further.
        m_Id = EnterLobby(r => { r.IdCardVerify = 1; seed?.Invoke(r); });
        // The home QR code's request is allowed to finish first, so its reply is not mixed with
        // the wallet's.
        Assert.True(Engine.RunUntil(() => !On<MainQRCode>().m_Recieve), "home QR code answered");
        onHome?.Invoke();
        // A fresh log object, so m_End from an earlier wallet opening cannot satisfy the wait
        // below.
        WalletLogs.c_MyLog = new m_TransLog();
        // Result type 3 is the wallet button's path through the real-name gate.
        On<RealNameType>().GetResultType(3);
        Reached(MainPanelName.BIT_IN);
        var pan = On<WalletPanelManager>();
        // The wallet has answered when it shows the safety tip (no wallet yet) or has finished its
        // log, and no RWI reply is left queued.
        Assert.True(Engine.RunUntil(() => (pan.SafeTip.activeSelf || WalletLogs.c_MyLog.m_End) && BattleSocketMsg.Ins.m_Msg_RWI.Count == 0), "wallet answered");
        return pan;
    }

    /// <summary>The SMS button of the open window (PhoneCode.SendCode_): the code the SMS stand-in got for the role's phone.</summary>
    string SmsCode()
    {
        string phone = Server.Accounts.AccountOfRole(m_Id), code = null;
        // The old code is removed first, so the wait below only ends on the code this SendCode_
        // call produced.
        Server.SmsCodes.TryRemove(phone, out _);
        On<PhoneCode>().SendCode_();
        Assert.True(Engine.RunUntil(() => Server.SmsCodes.TryGetValue(phone, out code)), "SMS sent");
        return code;
    }

    // ------------------------------------------------------------------ address, log, QR code

    [Fact]
    public void OpenWalletShowsAddressAndLog_LongPressCopiesCounterparty()
    {
        string mine = NewAddress(), other = NewAddress();
        var pan = Wallet(r =>
        {
            GiveWallet(r, mine);
            // Acet 12 with AcetPoint 5000000 is expected to show as +12.5000ACET in the row's
            // third text.
            r.Wallet.Log.Add(new GameServer.WalletLog { OrderId = 9001, Time = 1700000000, Acet = 12, AcetPoint = 5000000, Type = 1, Status = 4, Sender = other, Target = mine });
        });
        Assert.True(Engine.RunUntil(() => On<Text>("WalletAddress").text != ""));
        // The address field keeps the first 7 and last 7 characters joined by five dots, so a
        // 42-character address shows as 19.
        Assert.Equal(mine.Substring(0, 7) + "....." + mine.Substring(mine.Length - 7), On<Text>("WalletAddress").text);
        Assert.False(pan.SafeTip.activeSelf);

        On<WalletWindowsSet>().TransLogAction();
        // Log rows shorten the same way but with three dots.
        string shortOther = other.Substring(0, 7) + "..." + other.Substring(other.Length - 7);
        Assert.True(Engine.RunUntil(() => Find<Text>("WalletLog0Text0")?.text == shortOther), "log row");
        Assert.Contains("+12.5000ACET", On<Text>("WalletLog0Text2").text);
        Assert.Contains(L(375), On<Text>("WalletLog0Text3").text);
        // Only one log entry was seeded, so a second row must not exist.
        Assert.Null(Find<GetAllDetiles>("WalletLog1"));

        // holding the row for a second copies the full address
        On<GetAllDetiles>("WalletLog0").OnPointerDown(null);
        Assert.True(Engine.RunUntil(() => GUIUtility.systemCopyBuffer == other, 3f));
    }

    [Fact]
    public void HomeAndWalletShowTheQRCode_CopyTakesTheAddress()
    {
        string mine = NewAddress();
        Wallet(r => GiveWallet(r, mine));
        PM.BackMain();
        Reached(MainPanelName.MAIN);
        var home = On<MainQRCode>();
        Assert.Equal(mine, home.m_QRText.text);
        Assert.Equal(mine.Substring(0, 7) + "....." + mine.Substring(mine.Length - 7), home.m_Text.text);
        // The texture is decoded back, to prove the QR image carries the full address and not just
        // the label.
        Assert.Equal(mine, QRHelper.DecodeQR((Texture2D)home.m_RawImage.texture));

        On<RealNameType>().GetResultType(3);
        Reached(MainPanelName.BIT_IN);
        var qr = On<WalletQR>();
        qr.CreatQRImage();
        Assert.Equal(mine, QRHelper.DecodeQR((Texture2D)qr.QR_RawImage.texture));
        On<CopyLocation>().Copy();
        Assert.Equal(mine, GUIUtility.systemCopyBuffer);
    }

    [Fact]
    public void ScannedOrPickedQRCodeFillsTheAddress()
    {
        var pan = Wallet(r => GiveWallet(r, NewAddress()));
        string target = "0x30adc6db30624c0780a50866a8025f9c0ce7c524";   // one of the ~1% of codes ZXing's locator misses
        // The camera hands this texture to the scanner as its frame, so opening the transfer page
        // should read the address from it.
        DeviceCamera.Frame = QRHelper.GetQRTexturn(target, 256);
        pan.SwitchPanel(true);
        var qr = On<WalletQR>();
        Assert.True(Engine.RunUntil(() => qr.QRLoacation.text == target, 5f));
        Assert.Equal(target, TransPassJudge.TransLoaction);
        // The camera has to stop once a code has been read.
        Assert.False(DeviceCamera.IsPlaying);

        // an album picture without a QR code changes nothing; one with a code fills the field
        string second = NewAddress();
        var album = On<AvatarSample>();
        // A blank 64 by 64 picture holds no code, so the pick is reported as failed and the field
        // keeps the scanned address.
        PhotoAlbum.Picked = new Texture2D(64, 64);
        album.OpenAlbum(0);
        Assert.Equal(ENUM_AVATAR_RESULT.eResult_Failed, AvatarSample.m_Result);
        PhotoAlbum.Picked = QRHelper.GetQRTexturn(second, 200);
        album.OpenAlbum(0);
        Assert.True(Engine.RunUntil(() => qr.QRLoacation.text == second, 3f));
        Assert.Equal(second, TransPassJudge.TransLoaction);
    }

    // ------------------------------------------------------------------ new wallet

    [Theory]
    [InlineData(TradePwd)]
    [InlineData("135790")]
    public void NewWalletIsCreatedWithFirstTradePassword_OrPasswordsThatDifferAreRefused(string confirm)
    {
        // 500 gold at the start; opening costs the 100 shown in the open-wallet window, so 400 is
        // left at the end.
        var pan = Wallet(r => r.Gold = 500);
        Assert.True(pan.SafeTip.activeSelf, "not opened: safety tip");
        // Confirming the safety tip leads to the first-trade-password form.
        On<ToggleStart>().SafeTipsConfirm(true);
        var set = On<WalletWindowsSet>();
        set.CreatFirstPassSet();
        Assert.True(pan.FirstPass.activeSelf && set.Mask_.activeSelf);
        var judge = On<TransPassJudge>();
        judge.WritePass(TradePwd);
        judge.WriteConfirmPass(confirm);
        judge.WritePhoneCode(SmsCode());
        var wallet = On<WalletMSG>();
        wallet.CreatTransPass();
        // When the two passwords differ, the form stops with tip L(66) before the open-wallet
        // window is shown.
        if (confirm != TradePwd)
        {
            Assert.Contains(L(66), Tips());
            Assert.False(pan.OpenWalletWin.activeSelf);
            return;
        }
        Assert.True(pan.OpenWalletWin.activeSelf);
        Assert.Contains("100", On<Text>("WalletOpenText0").text);

        wallet.SendCreatMsg();
        Assert.True(Engine.RunUntil(() => Tips().Contains(L(500))));
        Assert.True(Engine.RunUntil(() => !set.Mask_.activeSelf), "first-password mask hidden");
        Assert.False(pan.OpenWalletWin.activeSelf);
        // The address the gateway created for the role is the one the wallet's QR code now uses.
        Assert.Equal(Role.Wallet.Address, WalletQR.QR_WalletLocation);
        Assert.Equal(Md5(TradePwd), Role.Wallet.TradePassword);
        Assert.Equal(400u, Role.Gold);
    }

    // ------------------------------------------------------------------ transfer

    /// <summary>A role with a wallet, 100 ACET and a transfer card (its bag loaded, as the bag button does); the transfer page open, the card chosen.</summary>
    WalletPanelManager TransferReady()
    {
        var pan = Wallet(r =>
        {
            GiveWallet(r, NewAddress());
            r.Acet = 100;
            Server.Gateway.AddBagItem(r, Card, 1);
        }, () => On<GetBagRequest>().SendMsg());
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_BagItem.GetNumberById(Card) == 1), "bag");
        pan.SwitchPanel(true);
        pan.OpenCard();
        Assert.True(Engine.RunUntil(() => pan.MyCard.activeSelf), "card list");
        var card = On<WalletGetCardValue>();
        // Child 1 of a card row holds its count, and child 3 is shown once the row is chosen.
        Assert.Equal("x 1", card.transform.GetChild(1).GetComponent<Text>().text);
        card.OnClick();
        Engine.Frame();
        Assert.True(card.transform.GetChild(3).gameObject.activeSelf);
        // The chosen card sets the allowed amount to between 10 and 100 ACET.
        Assert.EndsWith("10-100 ACET", On<TransPassJudge>().m_AmountTip.text);
        return pan;
    }

    GameServer.Role OtherWallet(string address)
    {
        // A second role for an unused phone number, given a wallet so the transfer has somewhere
        // to go.
        var other = Server.Gateway.CreateRole(Server.Accounts.RoleIdOf(NewPhone()));
        lock (Server.Gateway.Sync)
            GiveWallet(other, address);
        return other;
    }

    [Fact]
    public void TransferWithCardReachesTheOtherWallet()
    {
        var pan = TransferReady();
        string theirs = NewAddress();
        var other = OtherWallet(theirs);
        var judge = On<TransPassJudge>();
        var wallet = On<WalletMSG>();
        judge.WriteLocation(theirs);
        judge.WriteAmount("150");
        wallet.TradeConfirm();
        // 150 is over the card's maximum of 100, so the confirm is refused with tip L(80) plus the
        // maximum.
        Assert.True(Engine.RunUntil(() => Tips().Contains(L(80) + "100.0000ACET")), "over the card's range");
        judge.WriteAmount("20");
        // The fee is 1% of the amount: 20 × 0.01 = 0.2000.
        Assert.Equal("0.2000", judge.m_Fee.text);
        wallet.TradeConfirm();
        Assert.True(Engine.RunUntil(() => pan.TradePass.activeSelf), "trade checked");

        judge.WritePass(TradePwd);
        judge.WritePhoneCode(SmsCode());
        wallet.Trade();
        // Trade only opens the confirmation panel; TradeMsg sends the transfer.
        Assert.True(pan.QuartMyTransPanAgain.activeSelf);
        wallet.TradeMsg();
        Assert.True(Engine.RunUntil(() => pan.Suc.activeSelf), "trade success");
        // The receiving wallet gets the full 20, and the card is used up by the transfer.
        Assert.Equal(20u, other.Acet);
        Assert.Equal(0, Role.BagCount(Card));
        pan.SwitchPanel(false);
        On<WalletWindowsSet>().TransLogAction();
        Assert.True(Engine.RunUntil(() => Find<Text>("WalletLog0Text3")?.text.Contains(L(375)) == true), "listed as done");
    }

    [Theory]
    [InlineData("wrong password")]
    [InlineData("bad address")]
    public void WrongTradePasswordOrBadAddressIsShown(string mistake)
    {
        var pan = TransferReady();
        var judge = On<TransPassJudge>();
        var wallet = On<WalletMSG>();
        judge.WriteAmount("20");
        if (mistake == "bad address")
        {
            // A 6-character address is refused by the client with tip L(501) before any password
            // is asked for.
            judge.WriteLocation("0x1234");
            wallet.TradeConfirm();
            Assert.True(Engine.RunUntil(() => Tips().Contains(L(501))));
            return;
        }
        string theirs = NewAddress();
        var other = OtherWallet(theirs);
        judge.WriteLocation(theirs);
        wallet.TradeConfirm();
        Assert.True(Engine.RunUntil(() => pan.TradePass.activeSelf));
        judge.WritePass("999999");
        // Setting PhoneCode.m_Code to the typed code lets the SMS check pass, so only the wrong
        // trade password is left to be caught.
        judge.WritePhoneCode(PhoneCode.m_Code = "654321");
        wallet.Trade();
        wallet.TradeMsg();
        // After one wrong try the tip reports MaxTradePasswordTries - 1 tries left, between L(82)
        // and L(83).
        int left = Server.Gateway.MaxTradePasswordTries - 1;
        Assert.True(Engine.RunUntil(() => Tips().Contains(L(82) + left + L(83))));
        // A refused trade must move nothing to the other wallet.
        Assert.Equal(0u, other.Acet);
    }

    // ------------------------------------------------------------------ trade password

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void QueryTradePasswordOpensChangePanelOrAsksToSetOne(bool has)
    {
        // has decides whether the role gets a wallet with a trade password.
        Wallet(r => { if (has) GiveWallet(r, NewAddress()); });
        On<Query_Pass>().SendMsg();
        if (has)
            Reached(MainPanelName.CHANGE_TRANS_PASSWORD);
        else
            Assert.True(Engine.RunUntil(() => On<OtherPanelManage>().m_ChildWin[1].activeSelf));
    }

    /// <summary>Panel 11 as the wallet's trade-password button opens it.</summary>
    PassChange ChangePanel()
    {
        Wallet(r => GiveWallet(r, NewAddress()));
        On<Query_Pass>().SendMsg();
        Reached(MainPanelName.CHANGE_TRANS_PASSWORD);
        return On<PassChange>();
    }

    [Fact]
    public void TradePasswordIsResetWithSmsCode()
    {
        var change = ChangePanel();
        change.WritePass("112233");
        change.WriteConfirmPass("112233");
        change.WriteCode(SmsCode());
        change.Send();
        // L(75) is the success tip; the gateway has to hold the new hash, and the client returns
        // to the wallet panel.
        Assert.True(Engine.RunUntil(() => Tips().Contains(L(75))));
        Assert.Equal(Md5("112233"), Role.Wallet.TradePassword);
        Reached(MainPanelName.BIT_IN);
    }

    [Theory]
    [InlineData("112233", false, 71)]   // wrong SMS code
    [InlineData("112234", true, 66)]    // confirmation differs
    public void TradePasswordChangeMistakeIsRefused(string confirm, bool rightCode, int tip)
    {
        var change = ChangePanel();
        change.WritePass("112233");
        change.WriteConfirmPass(confirm);
        change.WriteCode(rightCode ? SmsCode() : "111111");
        change.Send();
        // Checked right after Send, without waiting, since both mistakes are caught by the client
        // itself.
        Assert.Contains(L(tip), Tips());
        // Half a second gives any request that was sent time to arrive, and the stored hash must
        // still be the old one.
        Engine.RunFor(0.5f);
        Assert.Equal(Md5(TradePwd), Role.Wallet.TradePassword);
    }

    // ------------------------------------------------------------------ navigation, limits

    [Fact]
    public void PagesAndLogSlide_EscapeGoesHome()
    {
        var pan = Wallet(r => GiveWallet(r, NewAddress()));
        pan.SwitchPanel(true);
        // The slide is over when page 0 is hidden; page 1 should then sit at x = 0, within one
        // decimal.
        Assert.True(Engine.RunUntil(() => !pan.WalletPanel[0].activeSelf, 2f));
        Assert.True(pan.WalletPanel[1].activeSelf);
        Assert.Equal(0f, pan.WalletPanel[1].transform.localPosition.x, 1);
        pan.SwitchPanel(false);
        Assert.True(Engine.RunUntil(() => !pan.WalletPanel[1].activeSelf, 2f));
        Assert.True(pan.WalletPanel[0].activeSelf);

        var set = On<WalletWindowsSet>();
        set.TransLogAction();
        Assert.True(set.TransLog.activeSelf);
        set.CloseTransLogAction();
        Assert.True(Engine.RunUntil(() => !set.TransLog.activeSelf, 2f));
        // Escape on the wallet leads back to the home panel.
        Engine.PressKey(KeyCode.Escape);
        Reached(MainPanelName.MAIN);
    }

    [Fact]
    public void TransferLimitsAreShown()
    {
        var pan = Wallet(r => GiveWallet(r, NewAddress()));
        var amount = On<TransPassJudge>().m_Amount;
        pan.SwitchPanel(true);
        // The placeholder's 10.0000 matches the card range's lower end; the fee text gives the 1%
        // used for the fee.
        Assert.Equal("单笔最低转账数量10.0000", amount.placeholder.GetComponent<Text>().text);
        Assert.Equal("每次转账收取1%的手续费", On<WalletDataRead>().FeeTrans.text);
    }

    // ------------------------------------------------------------------ real name

    /// <summary>An unverified role in the lobby: the wallet button shows the real-name window, the real-name button opens panel 18.</summary>
    RealNameWriteEnd RealNameForm()
    {
        // No seed, so the role is unverified and the wallet button meets the real-name gate.
        m_Id = EnterLobby();
        var gate = On<RealNameType>();
        gate.GetResultType(3);
        var win = On<OtherPanelManage>().m_ChildWin[4];
        // Child 1 of window 4 is the part shown for a role that is not verified.
        Assert.True(win.activeSelf && win.transform.GetChild(1).gameObject.activeSelf, "real-name window: not verified");
        On<OtherPanelManage>().CloseWinByID(4);
        // Result type 1 is the real-name button's path, which opens panel 18.
        gate.GetResultType(1);
        Reached(MainPanelName.RealName);
        return On<RealNameWriteEnd>();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]   // name and ID typed, the panel closed and opened again, then the photos
    public void RealNameIsSentWithPhotosAndShownUnderReview(bool reopened)
    {
        var form = RealNameForm();
        form.WriteName("张三");
        form.WriteIDNumber("11010519491231002X");
        if (reopened)
        {
            PM.BackMain();
            Reached(MainPanelName.MAIN);
            On<RealNameType>().GetResultType(1);
            Reached(MainPanelName.RealName);
        }
        // Album picks 0 to 2 fill the three photo slots in RealNameTex; in the reopened case this
        // shows the slots survive closing the panel.
        for (int i = 0; i < 3; i++)
        {
            PhotoAlbum.Picked = QRHelper.GetQRTexturn("photo " + i, 64);
            On<AvatarSample>().OpenAlbum(i);
        }
        Assert.All(RealNameWriteEnd.RealNameTex, t => Assert.NotNull(t));

        form.SendMsg();
        var label = form.m_Loading.transform.GetChild(1).GetComponent<Text>();
        // The loading label reads this text until the upload's reply replaces it with L(506).
        Assert.Equal("上传中", label.text);
        Assert.True(Engine.RunUntil(() => label.text == L(506)), "upload answered");
        Assert.Contains(PeopleData.GetInstance().m_Attribute.m_btIDCardVerify, new byte[] { 3, 1 });   // under review, then the gateway's verified
        // The account server records the role as verified.
        Assert.Equal((byte)1, Server.Accounts.VerifiedOf(m_Id));
        Reached(MainPanelName.MAIN);
    }

    [Fact]
    public void MissingPhotoOrBadIdNumberIsRefused()
    {
        var form = RealNameForm();
        form.WriteName("张三");
        form.WriteIDNumber("11010519491231002X");
        // With the name and a valid ID number but no photos, sending stops with tip L(450).
        form.SendMsg();
        Assert.Contains(L(450), Tips());

        // A number differing only in its last character is refused with tip L(33).
        form.WriteIDNumber("110105194912310021");
        form.SendMsg();
        Assert.Contains(L(33), Tips());
        Engine.RunFor(0.5f);
        // Neither refusal may start the upload, and the account stays unverified.
        Assert.False(form.m_Loading.activeSelf);
        Assert.Equal((byte)0, Server.Accounts.VerifiedOf(m_Id));
    }

    // ------------------------------------------------------------------ recharge

    /// <summary>Panel 7 from the lobby, as the home's recharge button opens it.</summary>
    void Recharge(Action<GameServer.Role> seed = null)
    {
        m_Id = EnterLobby(seed);
        PM.GoPanelByInt(7);
        Reached(MainPanelName.PREPAID_COUPONS);
    }

    [Fact]
    public void RechargeUnpaidLeavesGoldAndPaidAddsIt()
    {
        Recharge(r => r.Gold = 10);
        var coin = On<Coin>();
        // Emptied so that Single finds exactly the order made by this OpenSet.
        PaymentService.Orders.Clear();
        // Entry 1 of the coin table is chosen, so the order carries id 1 and that entry's discount
        // as its price.
        coin.SetRmb(1);
        coin.OpenSet();
        var order = PaymentService.Orders.Single();
        Assert.Equal(1, order.Id);
        Assert.Equal(StateValueParse.FindCoinByID(1).discount, order.Yuan);
        Assert.False(order.Paid);
        // Half a second more than a second lets the unpaid answer arrive; no pay window flag is
        // set and gold stays at 10.
        Engine.RunFor(1.5f);
        Assert.False(PluginManager.m_bPayWin);
        Assert.Equal(10u, PeopleData.GetInstance().m_Attribute.m_dwGold);

        // paid (only here): the provider tells the game server, which credits the coupons
        var gw = Server.Gateway;
        uint coupons = (uint)StateValueParse.FindCoinByID(1).Coupons;
        // Added to Paid only for this part, so the gateway role gains the entry's coupons when
        // payment reports success.
        Action<PaymentService.Order> credit = o => { lock (gw.Sync) Role.Gold += coupons; };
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
            // Removed again, so a static event cannot credit a role in a later test.
            PaymentService.Paid -= credit;
        }
    }

    [Fact]
    public void CampaignBadgesShowOnlyInsideTheCampaignWindow()
    {
        Recharge();
        var pack = On<GetCoinByJson>("Coupon0");
        // Coupon0 is the first pack: 60 coupons for ￥6.
        Assert.Equal("60 " + L(388), pack.m_UpText.text);
        Assert.Equal("￥6", pack.m_DownText.text);
        Assert.False(On<Campaign>().m_curObj.enabled);   // no campaign by default
        Assert.False(pack.m_Onlyone.enabled);
        Assert.False(pack.m_66Image.activeSelf);

        // A window from an hour ago to an hour ahead makes the campaign current, and one frame
        // lets the pack show its badges.
        PayTimeCtrl.m_StartTime = DateTime.Now.AddHours(-1);
        PayTimeCtrl.m_EndTime = DateTime.Now.AddHours(1);
        Engine.Frame();
        Assert.True(pack.m_Onlyone.enabled);
        Assert.True(pack.m_66Image.activeSelf);
        PM.BackMain();
        Reached(MainPanelName.MAIN);
        PM.GoPanelByInt(7);
        Reached(MainPanelName.PREPAID_COUPONS);
        Assert.True(On<Campaign>().m_curObj.enabled);   // the badge is checked when the panel opens
    }
}
