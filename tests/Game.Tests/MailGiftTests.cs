// Mail, CDK / gift codes / lottery, rename, broadcasts, ticker and invite data, on the
// Main scene of the Player's table, tapped through as a user would.
using System;
using System.IO;
using System.Linq;
using Gateway = GameServer.Gateway;
using MailAttachment = GameServer.MailAttachment;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

/// <summary>
/// The tests seed roles, mail, codes and points on the in-process GameServer.Gateway, tap the
/// game's own UI components, then check both the on-screen text and the server-side role data.
/// </summary>
public class MailGiftTests
{
    static Gateway Gw => Server.Gateway;
    static PanelManage PM => On<PanelManage>();
    /// <summary>
    /// Expected texts come from the loaded language table by index, so the assertions hold
    /// whichever language is loaded.
    /// </summary>
    static string L(int i) => ParXmlLanguage.LangList[i];
    static string[] Texts(Component under) => under.GetComponentsInChildren<Text>(true).Select(t => t.text).ToArray();
    /// <summary>
    /// Inactive texts are included, and only those under the WalletTips object are read.
    /// </summary>
    static string[] Tips() => Texts(GameObject.FindWithTag("WalletTips").transform);
    /// <summary>
    /// Adds the first 8 hex digits of a new GUID, so names and codes differ between runs and tests
    /// sharing one server do not collide.
    /// </summary>
    static string NewName(string head) => head + Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>The lobby from the table (TestHost.EnterLobby), one frame on so the home's scripts have started.</summary>
    static uint Home(Action<GameServer.Role> seed = null)
    {
        uint id = EnterLobby(seed);
        // One frame after entering, so Start has run on the home's scripts before a test taps
        // anything.
        Engine.Frame();
        return id;
    }

    /// <summary>Opens a panel by its button (BitInPanelManage.GoPanelByInt, or tap) and waits for the slide to end.</summary>
    static GameObject Open(int panel, Action tap = null)
    {
        (tap ?? (() => PM.GoPanelByInt(panel)))();
        // All three conditions are needed: activeSelf alone turns true while the slide is still
        // running.
        Assert.True(Engine.RunUntil(() => PM.m_Panels[panel].activeSelf && PM.m_nextPanel == MainPanelName.NULL_PTR && PM.m_PMS == PMState.STATIC));
        return PM.m_Panels[panel];
    }

    static void Back(Action tap = null)
    {
        (tap ?? (() => PM.BackMain()))();
        // Waits for the MAIN panel and a STATIC state, so the next Open does not start during a
        // slide.
        Assert.True(Engine.RunUntil(() => PM.m_curPanel == MainPanelName.MAIN && PM.m_PMS == PMState.STATIC));
    }

    // ---------------------------------------------------------------- mail

    static EmailBySocket[] Rows() => On<OpenEmail>().GetComponentsInChildren<EmailBySocket>();

    [Fact]
    public void AnEmptyMailboxShowsItsTipThenANewMailLightsTheBadgeAndIsListed()
    {
        uint id = Home();
        Open(6, On<GetEmail>().ClickGetEmail);
        Assert.True(Engine.RunUntil(() => On<OpenEmail>().tip2.activeSelf && Rows().Length == 0));
        Back(() => Engine.PressKey(KeyCode.Escape));            // the mail panel's EscBackMain

        var badge = On<EmailMessage>();
        // The badge is checked after 1.2 s with an empty mailbox, so any refresh in that time has
        // run; the mail added next must then turn it on.
        Engine.RunFor(1.2f);
        Assert.False(badge.m_ImBt.enabled);
        Gw.AddMail(id, "Welcome", "Hello commander", new MailAttachment(4, 100));
        Assert.True(Engine.RunUntil(() => badge.m_ImBt.enabled));

        Open(6, On<GetEmail>().ClickGetEmail);
        Assert.True(Engine.RunUntil(() => Rows().Length == 1));
        // Two extra frames let the row's texts fill after the row object appears.
        Engine.RunFrames(2);
        Assert.Equal("Welcome", Rows()[0].m_Title.text);
        Assert.False(On<OpenEmail>().tip2.activeSelf);
    }

    [Fact]
    public void ReadingAMailShowsItsAttachmentsWhichCanBeTakenOnce()
    {
        // The mail is added in the seed, before login, so the mailbox already holds it when first
        // opened.
        uint id = Home(r => Gw.AddMail(r.RoleId, "Reward", "Your reward", new MailAttachment(4, 100), new MailAttachment(6, 2, 500000)));
        Open(6, On<GetEmail>().ClickGetEmail);
        Assert.True(Engine.RunUntil(() => Rows().Length == 1));
        Engine.RunFrames(2);
        Rows()[0].SetOpen();
        var attach = On<GetEmialDetail>("MailAttach");
        Assert.True(Engine.RunUntil(() => attach.m_Detail.text == "Your reward"));
        // 20500000 units are credited for 2.0500000, which is 2 × 10000000 + 500000.
        Assert.Equal(L(291) + "100" + L(142) + "\n" + L(291) + "2.0500000ACET", attach.m_Accessory.text);   // 2.05 ACET

        // Values are read before claiming so the assertions check the change, not absolute
        // amounts.
        uint gold = Gw.RoleOf(id).Gold;
        long acet = Gw.RoleOf(id).AcetUnits;
        attach.ClickToGetAccessory();
        Assert.True(Engine.RunUntil(() => Texts(On<OpenEmail>()).Contains(L(119))));
        Assert.Equal(gold + 100, Gw.RoleOf(id).Gold);
        Assert.Equal(acet + 20500000, Gw.RoleOf(id).AcetUnits);
        attach.ClickToGetAccessory();                           // taken already: code 4
        Assert.True(Engine.RunUntil(() => Texts(On<OpenEmail>()).Contains(L(120))));
    }

    // ---------------------------------------------------------------- CDK, gift codes, lottery

    static GameObject CdkWin => GameObject.FindWithTag("OtherPanel").GetComponent<OtherPanelManage>().m_ChildWin[2];

    /// <summary>The home's CDK button opens window 2, once the start's "000" probe is answered.</summary>
    static CDK_Msg OpenCdk()
    {
        // Waits until the start probe has been answered, since the button's outcome depends on
        // that answer.
        Assert.True(Engine.RunUntil(() => !On<CDKIsACT>().b_StartSendMsg));
        On<CDK_WindowManager>("CdkButton").ActOpen();
        Engine.Frame();
        return CdkWin.GetComponent<CDK_Msg>();
    }

    [Fact]
    public void AnActivatedAccountShowsTheBadgeAndTheCdkWindowSaysSo()
    {
        Home(r => r.CdkActive = true);
        Assert.True(Engine.RunUntil(() => CDKIsACT.CDK_Act));
        Engine.Frame();
        var act = On<CDKIsACT>();
        Assert.True(act.MainIsActIma.activeSelf);
        Assert.True(act.transform.GetChild(1).gameObject.activeSelf);
        OpenCdk();
        // For an activated account the window does not stay open; the tip line carries L(127)
        // instead.
        Assert.False(CdkWin.activeSelf);
        Assert.Contains(L(127), Tips());
    }

    [Fact]
    public void RedeemingACdkActivatesTheAccount()
    {
        uint id = Home();
        // Eight hex digits, the exact length the local check in the failure test requires.
        string code = NewName("").Substring(0, 8);
        Gw.AddCdk(code);
        var cdk = OpenCdk();
        cdk.WriteCDK(code);
        cdk.OnClick();
        Assert.True(Engine.RunUntil(() => cdk.GetComponent<CDK_WindowManager>().Win[1].activeSelf));
        Assert.True(CDKIsACT.CDK_Act);
        Assert.True(Gw.RoleOf(id).CdkActive);
        // The activation is also written to b_CDK.yy under persistentDataPath as "{id_1}".
        Assert.Contains("{" + id + "_1}", File.ReadAllText(Path.Combine(Application.persistentDataPath, "b_CDK.yy")));
    }

    [Fact]
    public void AnUnknownOrShortCdkShowsTheFailureWindow()
    {
        uint id = Home();
        var cdk = OpenCdk();
        var failure = cdk.GetComponent<CDK_WindowManager>().Win[2];
        cdk.WriteCDK("ZZZZ9999");                               // server: unknown code (1)
        cdk.OnClick();
        Assert.True(Engine.RunUntil(() => failure.activeSelf));
        Assert.Equal(L(129), cdk.m_Text.text);
        Assert.False(CDKIsACT.CDK_Act);
        Assert.False(Gw.RoleOf(id).CdkActive);

        // The failure window is closed first so the next assertion shows the local check reopening
        // it.
        cdk.GetComponent<CDK_WindowManager>().CloseWin(2);
        cdk.WriteCDK("123");                                    // local check: not 8 characters
        cdk.OnClick();
        // Asserted at once, without RunUntil, because the short code is refused on the client
        // before any reply.
        Assert.True(failure.activeSelf);
        Assert.Equal(L(129), cdk.m_Text.text);
    }

    /// <summary>Panel 13: types the code (none for null), sends it, reads the popup, goes back home.</summary>
    static string GiftCode(string code)
    {
        Open(13);
        var gift = On<SetGifeCode>();
        // A null code types nothing, which exercises the local empty-input prompt.
        if (code != null) gift.SetCode(code);
        gift.SendCode();
        Assert.True(Engine.RunUntil(() => gift.m_CodeObj.activeSelf));
        string tip = gift.m_CodeObj.GetComponentInChildren<Text>().text;
        Back();
        return tip;
    }

    [Fact]
    public void AGiftCodeIsRedeemedOnceAndItsRewardArrivesByMail()
    {
        uint id = Home();
        // "G" plus 8 hex digits is 9 characters; Substring keeps 8.
        string code = NewName("G").Substring(0, 8);
        Gw.AddGiftCode(code, 5, null, new MailAttachment(4, 50));
        Assert.Equal(L(93), GiftCode(null));                    // nothing typed: local prompt
        Assert.Equal(L(100), GiftCode(code));
        // The reward is not added directly: a mail carrying attachment type 4 with 50 must land on
        // the server role.
        Assert.Contains(Gw.RoleOf(id).Mails, x => x.Attachments.Any(a => a.Type == 4 && a.Param[0] == 50));
        Assert.Equal(L(94), GiftCode(code));                    // the same code again: already got (4)
        var popup = Open(13).GetComponent<SetOpenAndClose>();
        popup.ObjClick();
        // The popup toggles on each tap, so two taps leave it hidden.
        popup.ObjClick();                                       // the second tap hides it again
        Assert.False(popup.m_obj[0].activeSelf);
    }

    [Fact]
    public void TheLotteryPanelShowsEachBoxProgress()
    {
        Home(r => r.GamePoint = 250);
        Assert.True(Engine.RunUntil(() => On<TimeCtrl>().m_ActiveObj.activeSelf));   // the lottery is open: the home's badge
        var sdr = Open(19).GetComponent<StartDrawReward>();
        // 250 points against limits of 200 and 2000: box 0 is full (slider 1), box 1 is 250 / 2000
        // = 0.125, and only box 0 is marked ready in m_curDrawState.
        Assert.True(Engine.RunUntil(() => sdr.m_TxtOBj[0].text == "250 / 200 积分"));
        Assert.True(StartDrawReward.m_StartOpen);                                    // the panel's first opening keeps it
        Assert.Equal("250 / 2000 积分", sdr.m_TxtOBj[1].text);
        Assert.Equal(1f, sdr.m_sliderObj[0].value);
        Assert.Equal(0.125f, sdr.m_sliderObj[1].value, 3);
        Assert.Equal(new[] { 1, 0, 0 }, sdr.m_curDrawState);
        Engine.Frame();
        // One more frame lets the boxes read the draw state before their m_rewardState is checked.
        Assert.Equal(1, On<AloneDrawAnim>("LotteryChest0").m_rewardState);     // the first box can be opened
        Assert.Equal(0, On<DrawAnim>("LotteryBox1").m_rewardState);
    }

    [Fact]
    public void OpeningAReadyBoxShowsThePrizeAndALockedBoxGivesNothing()
    {
        // 2500 points passes the 2000 limit, so box 1 also turns ready; the wait is on its state
        // becoming 1.
        uint id = Home(r => r.GamePoint = 2500);
        var sdr = Open(19).GetComponent<StartDrawReward>();
        Assert.True(Engine.RunUntil(() => sdr.m_curDrawState[1] == 1));
        Engine.Frame();
        uint acet = Gw.RoleOf(id).Acet;
        int tanks = Gw.RoleOf(id).Vehicles.Count;
        var chest = On<AloneDrawAnim>("LotteryChest0");
        int drawn = 0;
        // Counts "AlreadyLottery" log lines while the chest is tapped twice; zero shows the second
        // tap sent no second draw.
        Action<LogType, string> already = (t, s) => { if (s == "AlreadyLottery") drawn++; };
        Engine.Log += already;
        for (int i = 0; i < 2; i++) { chest.FingerPressDown(); chest.FingerPressUp(); }   // a second tap while it opens: one draw
        Assert.True(Engine.RunUntil(() => sdr.m_EndObj[0].gameObject.activeSelf));
        Engine.RunFor(0.5f);
        Engine.Log -= already;
        Assert.Equal(0, drawn);
        // The box-0 prize text is the amount plus a fixed suffix, so stripping the suffix gives
        // the ACET added.
        acet += uint.Parse(sdr.m_EndObj[0].m_Txt.text.Replace("枚ACET", ""));      // box 0 gives ACET only
        Assert.Equal(acet, Gw.RoleOf(id).Acet);
        var box = On<DrawAnim>("LotteryBox1");
        for (int i = 0; i < 6; i++) { box.FingerPressDown(); box.FingerPressUp(); }   // the sixth press draws
        Assert.True(Engine.RunUntil(() => sdr.m_EndObj[1].gameObject.activeSelf));
        // Opened boxes move to state 2; box 2 stays 0.
        Assert.Equal(new[] { 2, 2, 0 }, sdr.m_curDrawState);
        string prize = sdr.m_EndObj[1].m_Txt.text;                              // box 1: a tank or ACET
        bool tank = prize.EndsWith("坦克");
        // A tank prize leaves ACET unchanged and adds one vehicle; an ACET prize adds the parsed
        // amount and no vehicle.
        Assert.Equal(acet + (tank ? 0 : uint.Parse(prize.Replace("枚ACET", ""))), Gw.RoleOf(id).Acet);
        Assert.Equal(tanks + (tank ? 1 : 0), Gw.RoleOf(id).Vehicles.Count);

        sdr.SendLottery(2);                                     // 2500 of 20000 points: refused
        Engine.RunFor(1);
        Assert.False(sdr.m_EndObj[2].gameObject.activeSelf);
        Assert.Equal(0, sdr.m_curDrawState[2]);
        // The server's LotteryDrawn list is checked too, so a refusal shown only on screen would
        // not pass.
        Assert.DoesNotContain(8u, Gw.RoleOf(id).LotteryDrawn);
    }

    // ---------------------------------------------------------------- rename

    /// <summary>The home's rename button opens OtherPanel window 3.</summary>
    static ID_ChangeMsg OpenRename()
    {
        On<OpenWindow>().OpenIDChangePanel(3);
        Engine.Frame();
        return On<ID_ChangeMsg>();
    }

    [Fact]
    public void RenameChecksTheNameThenPaysAndShowsTheNewName()
    {
        uint id = Home();
        var msg = OpenRename();
        var win = msg.transform.parent;
        string name = NewName("Tk");
        msg.WriteNewID(name);
        msg.SendIDChangeMsg();
        // Only a name the server accepts opens child 1 of the window.
        Assert.True(Engine.RunUntil(() => win.GetChild(1).gameObject.activeSelf));   // name OK: pay dialog
        msg.SendIDChangePayMsg();
        // Paying closes the whole window; the new name must then match both the client's
        // PeopleData and the server role.
        Assert.True(Engine.RunUntil(() => !win.gameObject.activeSelf));
        Assert.Equal(name, PeopleData.GetInstance().m_Attribute.m_strRoleName);
        Assert.Equal(name, Gw.RoleOf(id).Name);
        Assert.Contains(L(51), Tips());
    }

    [Fact]
    public void ATakenOrInvalidNameIsRefused()
    {
        Home();
        // A second role is created so its name already exists on the server.
        var other = Gw.CreateRole(Server.Accounts.RoleIdOf(NewName("other")));
        var msg = OpenRename();
        msg.WriteNewID("a b");                                  // local check: not letters/digits
        msg.SendIDChangeMsg();
        Assert.Contains(L(59), Tips());

        msg.WriteNewID(other.Name);                             // server: exists (2)
        msg.SendIDChangeMsg();
        Assert.True(Engine.RunUntil(() => Tips().Contains(L(52))));
        // A refused name leaves child 1 of the window closed.
        Assert.False(msg.transform.parent.GetChild(1).gameObject.activeSelf);
        On<ID_Change>().Close_IDChangePanel();
    }

    // ---------------------------------------------------------------- broadcasts, ticker, invite data

    [Fact]
    public void ServerChatAndBroadcastsScrollOnTheBoard()
    {
        uint id = Home();
        var board = On<GetInsSystemMsg>();
        Gw.PushChat("maintenance at noon", id);
        // Chat pushed to this role is shown wrapped in a red color tag.
        Assert.True(Engine.RunUntil(() => Texts(board).Contains("<color=#ff0000>maintenance at noon</color>")));
    }

    [Fact]
    public void TheTickerScrollsQueuedMessages()
    {
        Home();
        var ticker = On<productslider>();
        productslider.DanMuStrings.Enqueue("garage ready");    // as TankManage queues it
        Assert.True(Engine.RunUntil(() => Texts(ticker).Contains("garage ready")));
        ticker.createDanMuEntity("mission back");             // the older line starts moving up...
        ticker.gameObject.SetActive(false);                   // ...and the ticker hides before it ends
        ticker.gameObject.SetActive(true);
        productslider.DanMuStrings.Enqueue("garage built");
        // After the hide and show during the move, a newly queued line must still appear within 3
        // s.
        Assert.True(Engine.RunUntil(() => Texts(ticker).Contains("garage built"), 3));
    }

    [Fact]
    public void InviteCodeAndInvitedFriendsAreShown()
    {
        string code = null;
        // The seed registers a friend with this role's invite code and asserts Register returns 0;
        // the code is captured for the check below.
        Home(r => Assert.Equal(0, Server.Accounts.Register(NewName("f"), LoginAndCreate.Md5Sum("x1234567"), inviteCode: code = r.InviteCode)));
        // Three frames let the home's invite scripts fill their texts.
        Engine.RunFrames(3);
        var invite = On<GetInviteCode>();
        Assert.Equal(code, invite.m_txt.text);
        // One invited friend out of five.
        Assert.Equal(L(288) + "1/5", invite.m_tx1.text);
        Assert.Equal(L(160) + "+100", invite.m_tx2.text);
        Assert.Equal(L(47) + "1/5", On<GetFriendNum>().m_BtText.text);
    }
}
