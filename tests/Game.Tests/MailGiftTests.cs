// Mail (E1-E4), CDK / gift codes / lottery (C1-C5), rename (I1), broadcasts, ticker and invite data (M1-M3).
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class MailGiftTests
{
    /// <summary>A message prefab whose first child carries the Text (OpenEmail.InitMsg, SetGifeCode.InsaCode).</summary>
    static GameObject MsgPrefab(string name)
    {
        var go = Lobby.Prefab(name, typeof(RectTransform));
        Child(go, "Text", typeof(RectTransform), typeof(Text));
        return go;
    }

    static string[] Texts(GameObject under) => under.GetComponentsInChildren<Text>(true).Select(t => t.text).ToArray();

    // ---------------------------------------------------------------- mail

    sealed class Mailbox
    {
        public OpenEmail Open;
        public shaco.ListView List;
        public GetEmialDetail Detail, Attach;
        public GetEmail Button;
        public GameObject Panel;
    }

    /// <summary>Panel 6 (mail list) with its rows and the two detail views, opened by the GetEmail button.</summary>
    static Mailbox Mail(Lobby l)
    {
        var m = new Mailbox { Panel = l.Panels[(int)MainPanelName.TRANSACTION_DETAILS] };
        var row = Lobby.Prefab("MailRow", typeof(Image));
        var mail = row.AddComponent<EmailBySocket>();
        mail.m_im = row.GetComponent<Image>();
        mail.m_Title = Child(row, "Title", typeof(Text)).GetComponent<Text>();
        mail.m_Time = Child(row, "Time", typeof(Text)).GetComponent<Text>();
        mail.m_UpIm = Child(row, "Up", typeof(Image)).GetComponent<Image>();
        mail.m_spr = new Sprite[2];
        GetEmialDetail View(string name, bool attachments)
        {
            var go = Off(name);
            var d = go.AddComponent<GetEmialDetail>();
            d.m_PM = l.PM;
            d.m_IndexID = new EmailID();       // a serialized field: never null in a scene
            d.m_Detail = Child(go, "Content", typeof(Text)).GetComponent<Text>();
            d.m_Accessory = attachments ? Child(go, "Attachments", typeof(Text)).GetComponent<Text>() : null;
            return d;
        }
        m.Detail = View("MailDetail", false);
        m.Attach = View("MailAttachments", true);
        m.Open = l.Add<OpenEmail>(o =>
        {
            o.m_PM = l.PM;
            o.m_List = o.gameObject.AddComponent<shaco.ListView>();
            o.m_List.itemPrefab = row;
            o.EDel = m.Detail.gameObject;
            o.EAcc = m.Attach.gameObject;
            o.tip2 = Off("NoMail");
            o.m_MsgPrefabs = MsgPrefab("MailTip");
        }, m.Panel, "Email");
        m.List = m.Open.m_List;
        m.Button = l.Add<GetEmail>(b => b.m_SSL = l.PM, l.Panels[0]);
        OpenEmail.m_EmailInfoQueue = new System.Collections.Generic.Queue<EmailStatus>();
        return m;
    }

    static EmailBySocket[] Rows(Mailbox m) => m.Open.GetComponentsInChildren<EmailBySocket>();

    [Fact]
    public void E1_MailboxListsTheMailsAndTheBadgeShowsUnread()
    {
        using (var l = Lobby.Enter())
        {
            var badge = l.Add<EmailMessage>(e => e.gameObject.AddComponent<Image>(), l.Panels[0]);
            var m = Mail(l);
            Engine.RunFor(1.2f);
            Assert.False(badge.m_ImBt.enabled);
            l.Gateway.AddMail(l.RoleId, "Welcome", "Hello commander", new MailAttachment(4, 100));
            Assert.True(Engine.RunUntil(() => badge.m_ImBt.enabled, 5));   // E4: the unread badge

            m.Button.ClickGetEmail();
            Assert.True(Engine.RunUntil(() => m.Panel.activeSelf && Rows(m).Length == 1, 5));
            Engine.RunFrames(2);
            Assert.Equal("Welcome", Rows(m)[0].m_Title.text);
            Assert.False(m.Open.tip2.activeSelf);
        }
    }

    [Fact]
    public void E1_AnEmptyMailboxShowsTheNoMailTip()
    {
        using (var l = Lobby.Enter())
        {
            var m = Mail(l);
            m.Button.ClickGetEmail();
            Assert.True(Engine.RunUntil(() => m.Panel.activeSelf, 5));
            Engine.RunFor(0.5f);
            Assert.Empty(Rows(m));
            Assert.True(m.Open.tip2.activeSelf);
        }
    }

    [Fact]
    public void E2_E3_ReadingAMailShowsItsAttachmentsWhichCanBeTakenOnce()
    {
        using (var l = Lobby.Enter())
        {
            l.Gateway.AddMail(l.RoleId, "Reward", "Your reward", new MailAttachment(4, 100));
            var m = Mail(l);
            m.Button.ClickGetEmail();
            Assert.True(Engine.RunUntil(() => Rows(m).Length == 1, 5));
            Engine.RunFrames(2);
            Rows(m)[0].SetOpen();
            Assert.True(m.Attach.gameObject.activeSelf);
            Assert.True(Engine.RunUntil(() => m.Attach.m_Detail.text == "Your reward", 5));
            Assert.Equal(ParXmlLanguage.LangList[291] + "100" + ParXmlLanguage.LangList[142], m.Attach.m_Accessory.text);

            uint gold = l.Role.Gold;
            m.Attach.ClickToGetAccessory();
            Assert.True(Engine.RunUntil(() => Texts(m.Open.gameObject).Contains(ParXmlLanguage.LangList[119]), 5));
            Assert.Equal(gold + 100, l.Role.Gold);

            m.Attach.ClickToGetAccessory();                    // taken already: code 4
            Assert.True(Engine.RunUntil(() => Texts(m.Open.gameObject).Contains(ParXmlLanguage.LangList[120]), 5));
        }
    }

    // ---------------------------------------------------------------- CDK, gift codes, lottery

    static void TopAndTips(Lobby l)
    {
        TestHost.Make<SliderControl>(null, "Top", "Top");
        new GameObject("WalletTips") { tag = "WalletTips" };
    }

    [Fact]
    public void C1_AnActivatedAccountShowsTheActivatedBadge()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => r.CdkActive = true);
            var badge = new GameObject("Activated");
            var act = l.Add<CDKIsACT>(c => { c.MainIsActIma = badge; Child(c.gameObject, "c0"); Child(c.gameObject, "c1"); }, l.Panels[0]);
            Assert.True(Engine.RunUntil(() => CDKIsACT.CDK_Act, 5));
            Engine.Frame();
            Assert.True(badge.activeSelf);
            Assert.True(act.transform.GetChild(1).gameObject.activeSelf);
        }
    }

    static CDK_Msg CdkWindow(Lobby l, out GameObject[] win)
    {
        TopAndTips(l);
        var w = new[] { new GameObject("Input"), Off("Success"), Off("Failure") };
        win = w;
        return l.Add<CDK_Msg>(c =>
        {
            c.obj_ = Lobby.TipPrefab();
            c.m_Text = new GameObject("FailText").AddComponent<Text>();
            c.gameObject.AddComponent<CDK_WindowManager>().Win = w;
            c.gameObject.AddComponent<CDK_ReciveMsg>().CDKErrorTip = c.m_Text;
        });
    }

    [Fact]
    public void C2_RedeemingACdkActivatesTheAccount()
    {
        using (var l = Lobby.Enter())
        {
            CDKIsACT.CDK_Act = false;
            string code = Guid.NewGuid().ToString("N").Substring(0, 8);
            l.Gateway.AddCdk(code);
            var cdk = CdkWindow(l, out var win);
            Engine.Frame();
            cdk.WriteCDK(code);
            cdk.OnClick();
            Assert.True(Engine.RunUntil(() => win[1].activeSelf, 5));
            Assert.True(CDKIsACT.CDK_Act);
            Assert.True(l.Role.CdkActive);
            Assert.Contains("{" + l.RoleId + "_1}", File.ReadAllText(Path.Combine(Application.persistentDataPath, "b_CDK.yy")));
        }
    }

    [Fact]
    public void C2_AnUnknownOrShortCdkShowsTheFailureWindow()
    {
        using (var l = Lobby.Enter())
        {
            CDKIsACT.CDK_Act = false;
            var cdk = CdkWindow(l, out var win);
            Engine.Frame();
            cdk.WriteCDK("123");                                // local check: not 8 characters
            cdk.OnClick();
            Assert.True(win[2].activeSelf);
            Assert.Equal(ParXmlLanguage.LangList[129], cdk.m_Text.text);

            win[2].SetActive(false);
            cdk.m_Text.text = "";
            cdk.WriteCDK("ZZZZ9999");                           // server: unknown code (1)
            cdk.OnClick();
            Assert.True(Engine.RunUntil(() => win[2].activeSelf, 5));
            Assert.Equal(ParXmlLanguage.LangList[129], cdk.m_Text.text);
            Assert.False(CDKIsACT.CDK_Act);
            Assert.False(l.Role.CdkActive);
        }
    }

    static SetGifeCode GiftPanel(Lobby l) =>
        l.Add<SetGifeCode>(g =>
        {
            g.m_PM = l.PM;
            g.m_CodeObj = Off("GiftPopup", typeof(RectTransform));
            Child(g.m_CodeObj, "Text", typeof(RectTransform), typeof(Text));
        }, l.Panels[(int)MainPanelName.GameCode]);

    [Fact]
    public void C3_AGiftCodeIsRedeemedOnceAndItsRewardArrivesByMail()
    {
        using (var l = Lobby.Enter())
        {
            l.Panels[(int)MainPanelName.GameCode].SetActive(true);
            string code = "G" + Guid.NewGuid().ToString("N").Substring(0, 7);
            l.Gateway.AddGiftCode(code, 5, null, new MailAttachment(4, 50));
            var gift = GiftPanel(l);
            gift.SetCode(code);
            gift.SendCode();
            Assert.True(Engine.RunUntil(() => gift.m_CodeObj.activeSelf, 5));
            Assert.Equal(ParXmlLanguage.LangList[100], gift.m_CodeObj.transform.GetChild(0).GetComponent<Text>().text);
            Assert.False(gift.gameObject.activeSelf);
            Assert.Contains(l.Role.Mails, x => x.Attachments.Any(a => a.Type == 4 && a.Param[0] == 50));

            var again = GiftPanel(l);                          // the same code a second time: already got (4)
            again.SetCode(code);
            again.SendCode();
            Assert.True(Engine.RunUntil(() => again.m_CodeObj.activeSelf, 5));
            Assert.Equal(ParXmlLanguage.LangList[94], again.m_CodeObj.transform.GetChild(0).GetComponent<Text>().text);

            var empty = GiftPanel(l);                          // nothing typed: local prompt
            empty.SendCode();
            Assert.Equal(ParXmlLanguage.LangList[93], empty.m_CodeObj.transform.GetChild(0).GetComponent<Text>().text);
        }
    }

    static StartDrawReward Lottery(Lobby l, out AloneDrawAnim[] boxes)
    {
        var panel = l.Panels[(int)MainPanelName.DrawReward];
        var audio = TestHost.Make<DR_AudioCtrl>(a => a.m_AC = new AudioClip[3]);
        var sdr = l.Add<StartDrawReward>(s =>
        {
            s.m_PM = l.PM;
            s.m_Audio = audio;
            s.m_TxtOBj = Enumerable.Range(0, 3).Select(i => new GameObject("Progress" + i).AddComponent<Text>()).ToArray();
            s.m_sliderObj = Enumerable.Range(0, 3).Select(i => new GameObject("Bar" + i).AddComponent<Slider>()).ToArray();
            s.m_EndObj = Enumerable.Range(0, 3).Select(i =>
            {
                var prize = Off("Prize" + i).AddComponent<SetRewardIndex>();
                prize.m_curIndex = i;
                prize.m_curIm = Child(prize.gameObject, "Icon", typeof(Image)).GetComponent<Image>();
                prize.m_Txt = Child(prize.gameObject, "Text", typeof(Text)).GetComponent<Text>();
                prize.m_Sprs = new Sprite[7];
                return prize;
            }).ToArray();
        }, panel);
        boxes = Enumerable.Range(0, 3).Select(i => l.Add<AloneDrawAnim>(b => { b.m_SDR = sdr; b.m_curID = i; b.m_AudioCtrl = audio; }, panel)).ToArray();
        StartDrawReward.m_QueGift.Clear();
        panel.SetActive(true);                                  // panel 19 opened: OnEnable asks for the draw state
        return sdr;
    }

    [Fact]
    public void C4_TheLotteryPanelShowsEachBoxProgress()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => r.GamePoint = 250);
            var sdr = Lottery(l, out var boxes);
            Assert.True(Engine.RunUntil(() => sdr.m_TxtOBj[0].text == "250 / 200 积分", 5));
            Assert.Equal("250 / 2000 积分", sdr.m_TxtOBj[1].text);
            Assert.Equal(1f, sdr.m_sliderObj[0].value);
            Assert.Equal(0.125f, sdr.m_sliderObj[1].value, 3);
            Assert.Equal(new[] { 1, 0, 0 }, sdr.m_curDrawState);
            Engine.Frame();
            Assert.Equal(1, boxes[0].m_rewardState);          // the first box can be opened
            Assert.Equal(0, boxes[1].m_rewardState);
        }
    }

    [Fact]
    public void C5_OpeningAReadyBoxShowsThePrizeAndALockedBoxGivesNothing()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => r.GamePoint = 250);
            var sdr = Lottery(l, out var boxes);
            Assert.True(Engine.RunUntil(() => sdr.m_curDrawState[0] == 1, 5));
            Engine.Frame();
            uint acet = l.Role.Acet;
            boxes[0].FingerPressDown();
            boxes[0].FingerPressUp();                          // opens after the 2.3 s box animation
            Assert.True(Engine.RunUntil(() => sdr.m_EndObj[0].gameObject.activeSelf, 6));
            Assert.Contains(sdr.m_EndObj[0].m_Txt.text, new[] { "88枚ACET", "68枚ACET", "28枚ACET" });
            Assert.Equal(2, sdr.m_curDrawState[0]);
            Assert.Contains(6u, l.Role.LotteryDrawn);
            Assert.True(l.Role.Acet > acet);

            sdr.SendLottery(1);                                // 250 of 2000 points: refused (not drawable)
            Engine.RunFor(1);
            Assert.False(sdr.m_EndObj[1].gameObject.activeSelf);
            Assert.Equal(0, sdr.m_curDrawState[1]);
            Assert.DoesNotContain(7u, l.Role.LotteryDrawn);
        }
    }

    // ---------------------------------------------------------------- rename

    static (ID_ChangeMsg msg, ID_Change win) RenameWindow(Lobby l)
    {
        TopAndTips(l);
        ID_ChangeMsg msg = null;
        var win = l.Add<ID_Change>(w =>
        {
            w.Tip = Lobby.TipPrefab();
            w.CHANG_Fee = new GameObject("Fee").AddComponent<Text>();
            w.PAY_Fee = new GameObject("PayFee").AddComponent<Text>();
            w.FeeTip = new GameObject("FeeTip").AddComponent<Text>();
            Child(w.gameObject, "Input");
            Child(w.gameObject, "PayDialog").SetActive(false);
            Child(w.gameObject, "Recharge").SetActive(false);
            msg = w.gameObject.AddComponent<ID_ChangeMsg>();
            msg.Tip = w.Tip;
            msg.NewID_UPDATE = new GameObject("NewName").AddComponent<Text>();
        });
        return (msg, win);
    }

    static string[] TipTexts() => GameObject.FindGameObjectWithTag("WalletTips").GetComponentsInChildren<Text>(true).Select(t => t.text).ToArray();

    [Fact]
    public void I1_RenameChecksTheNameThenPaysAndShowsTheNewName()
    {
        using (var l = Lobby.Enter())
        {
            BattleSocketMsg.Ins.m_Msg_IC = ID_Change.ChangeIDMsg.Null_Msg;
            var (msg, win) = RenameWindow(l);
            string name = "Tk" + Guid.NewGuid().ToString("N").Substring(0, 8);
            msg.WriteNewID(name);
            msg.SendIDChangeMsg();
            Assert.True(Engine.RunUntil(() => win.transform.GetChild(1).gameObject.activeSelf, 5));   // name OK → pay dialog
            msg.SendIDChangePayMsg();
            Assert.True(Engine.RunUntil(() => !win.gameObject.activeSelf, 5));
            Assert.Equal(name, PeopleData.GetInstance().m_Attribute.m_strRoleName);
            Assert.Equal(name, l.Role.Name);
            Assert.Contains(ParXmlLanguage.LangList[51], TipTexts());
        }
    }

    [Fact]
    public void I1_ATakenOrInvalidNameIsRefused()
    {
        using (var l = Lobby.Enter())
        {
            BattleSocketMsg.Ins.m_Msg_IC = ID_Change.ChangeIDMsg.Null_Msg;
            var other = TestHost.Server.Gateway.CreateRole(TestHost.Server.Accounts.RoleIdOf("other" + Guid.NewGuid().ToString("N").Substring(0, 8)));
            var (msg, win) = RenameWindow(l);
            msg.WriteNewID("a b");                              // local check: not letters/digits
            msg.SendIDChangeMsg();
            Assert.Contains(ParXmlLanguage.LangList[59], TipTexts());

            msg.WriteNewID(other.Name);                         // server: exists (2)
            msg.SendIDChangeMsg();
            Assert.True(Engine.RunUntil(() => TipTexts().Contains(ParXmlLanguage.LangList[52]), 5));
            Assert.False(win.transform.GetChild(1).gameObject.activeSelf);
        }
    }

    // ---------------------------------------------------------------- broadcasts, ticker, invite data

    [Fact]
    public void M1_ServerChatAndBroadcastsScrollOnTheBoard()
    {
        using (var l = Lobby.Enter())
        {
            var row = Lobby.Prefab("BoardRow", typeof(DesByTime));
            Child(row, "Bg");
            Child(row, "Line", typeof(Animator), typeof(Text));
            var board = l.Add<GetInsSystemMsg>(g => g.m_PreFabs = row, l.Panels[0]);
            Engine.Frame();
            l.Gateway.PushChat("maintenance at noon", l.RoleId);
            Assert.True(Engine.RunUntil(() => Texts(board.gameObject).Contains("<color=#ff0000>maintenance at noon</color>"), 5));
        }
    }

    [Fact]
    public void M2_TheTickerScrollsQueuedMessages()
    {
        using (var l = Lobby.Enter())
        {
            productslider.DanMuStrings.Clear();
            var layer = new GameObject("TickerLayer");
            var ticker = l.Add<productslider>(p => { p.Textslidermessage = Lobby.Prefab("TickerLine", typeof(RectTransform), typeof(Text)); p.Textslidermessage_parents = layer; });
            productslider.DanMuStrings.Enqueue("garage ready");
            Assert.True(Engine.RunUntil(() => Texts(layer).Contains("garage ready"), 5));
        }
    }

    [Fact]
    public void M3_InviteCodeAndInvitedFriendsAreShown()
    {
        Lobby.NewGame();
        string first = Lobby.AccountLogin();
        uint role = TestHost.Server.Accounts.RoleIdOf(first);
        string code = TestHost.Server.Gateway.CreateRole(role).InviteCode;
        Assert.Equal(0, TestHost.Server.Accounts.Register("f" + Guid.NewGuid().ToString("N").Substring(0, 10), LoginAndCreate.Md5Sum("x1234567"), inviteCode: code));
        using (var l = Lobby.Build())
        {
            Assert.True(Engine.RunUntil(() => l.Panels[0].activeSelf, 10));
            var invite = l.Add<GetInviteCode>(g => { g.m_txt = new GameObject("Code").AddComponent<Text>(); g.m_tx1 = new GameObject("Count").AddComponent<Text>(); g.m_tx2 = new GameObject("Bonus").AddComponent<Text>(); }, l.Panels[0]);
            var friends = l.Add<GetFriendNum>(g => g.m_BtText = new GameObject("Btn").AddComponent<Text>(), l.Panels[0]);
            Engine.RunFrames(3);
            Assert.Equal(code, invite.m_txt.text);
            Assert.Equal(ParXmlLanguage.LangList[288] + "1/5", invite.m_tx1.text);
            Assert.Equal(ParXmlLanguage.LangList[160] + "+100", invite.m_tx2.text);
            Assert.Equal(ParXmlLanguage.LangList[47] + "1/5", friends.m_BtText.text);
        }
    }
}
