// Bag (BG1-BG5) and auction house (AU1-AU12) through the gateway stand-in.
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static TestHost;

public class BagAuctionTests
{
    const uint Card = 70040001;   // a transfer card from ItemData

    sealed class Bag
    {
        public BagMove Button;
        public BagMoveAnim Anim;
        public GameObject Root;
        public BagPanelManager Panel;
        public GameObject[] RealNameWins;
    }

    /// <summary>The bag button on Main, the bag window (KnapsackPanel + BagPanelManager) and the real-name windows.</summary>
    static Bag Open(Lobby l)
    {
        var b = new Bag();
        TestHost.Make<KnapsackManager>(null, "Main Camera");
        TestHost.Make<SliderControl>(null, "Top", "Top");
        // OtherPanel: window 4 holds the real-name dialogs (child 4 of OtherPanel).
        var other = new GameObject("OtherPanel") { tag = "OtherPanel" };
        var wins = Enumerable.Range(0, 5).Select(i => { var w = Child(other, "Win" + i); w.SetActive(false); return w; }).ToArray();
        var rn = wins[4].AddComponent<RealNamePanelManager>();
        b.RealNameWins = Enumerable.Range(0, 3).Select(i => { var w = Child(wins[4], "RealName" + i); w.SetActive(false); return w; }).ToArray();
        other.AddComponent<OtherPanelManage>().m_ChildWin = wins;

        // The bag window: root (inactive) > frame (m_Bag) > slots list.
        b.Root = Off("BagRoot");
        b.Root.tag = "KnapsackPanel";
        var frame = Child(b.Root, "Frame");
        var list = Child(frame, "List", typeof(CanvasGroup));
        var kp = b.Root.AddComponent<KnapsackPanel>();
        kp.childList = list.transform;
        var goods = Lobby.Prefab("Goods", typeof(GoodsUI));
        Child(goods, "Icon", typeof(Image));     // GoodsUI reads child 0 icon, 1 count, 2 name
        Child(goods, "Count", typeof(Text));
        Child(goods, "Name", typeof(Text));
        var slot = Lobby.Prefab("Slot", typeof(Slot));
        var s = slot.GetComponent<Slot>();
        s.GoodsPrefab = goods;
        // The slot's only child is its goods (StoreGoods/SetPointerDown rely on it); the tooltip is a shared window.
        s.m_ChildObj = Off("ItemTip"); Child(s.m_ChildObj, "Bg"); Child(Child(s.m_ChildObj, "Desc"), "Text", typeof(Text));
        s.m_Fill = Off("Fill");
        var toggles = Enumerable.Range(0, 2).Select(i => { var t = Child(frame, "Tab" + i, typeof(Toggle)); Child(t, "Bg", typeof(Image)); Child(t, "Label", typeof(Text)); return t.GetComponent<Toggle>(); }).ToArray();
        toggles[0].isOn = true;
        b.Panel = list.AddComponent<BagPanelManager>();
        b.Panel.SwapDirection = Off("Swap");
        b.Panel.m_Toggle = toggles;
        b.Panel.Item = new[] { Child(frame, "Items"), Child(frame, "Tanks") };
        b.Panel.Pre_Slot = slot;
        b.Panel.Goods = b.Panel.Item[0].transform;
        b.Panel.DetilesPan = new[] { Off("Detail0"), Off("Detail1") };
        b.Panel.m_BackPre = Lobby.Prefab("Empty");
        b.Panel.m_NoItemTips = Off("EmptyBag");
        b.Panel.m_BackPreLst = new GameObject[0];

        b.Button = l.Add<BagMove>(m =>
        {
            m.gameObject.AddComponent<RectTransform>();
            b.Anim = m.gameObject.AddComponent<BagMoveAnim>();
            b.Anim.m_Bag = frame.transform;
            b.Anim.m_KP = kp;
            b.Panel.BagClose = m.gameObject;
        }, l.Panels[0]);
        Engine.Frame();
        return b;
    }

    static string[] SlotNames(Bag b) => b.Panel.Goods.GetComponentsInChildren<GoodsUI>().Select(g => g.transform.GetChild(2).GetComponent<Text>().text).ToArray();

    [Fact]
    public void BG1_BG2_TheBagShowsTheItemsTheGatewayHolds()
    {
        using (var l = Lobby.Enter())
        {
            l.Seed(r => r.IdCardVerify = 1);
            Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_Attribute.m_btIDCardVerify == 1, 5));
            l.Gateway.AddBagItem(l.Role, Card, 3);
            var b = Open(l);
            var request = l.Add<GetBagRequest>();
            request.SendMsg();
            Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_BagItem.m_curList.Count == 1, 5));
            b.Button.OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.True(Engine.RunUntil(() => b.Anim.m_curBagState, 5));
            Assert.True(b.Root.activeSelf);
            Assert.Equal(new[] { KnapsackManager.GetIns.GetGoodsWithID((int)Card).m_Property.name }, SlotNames(b));
            Assert.Equal("3", b.Panel.Goods.GetComponentInChildren<GoodsUI>().transform.GetChild(1).GetComponent<Text>().text);
            Assert.False(b.Panel.m_NoItemTips.activeSelf);

            // BG3: pressing the slot shows the item's description.
            var slot = b.Panel.Goods.GetComponentInChildren<Slot>();
            slot.SetPointerDown();
            Assert.True(slot.m_ChildObj.activeSelf);
            Assert.Equal(KnapsackManager.GetIns.GetGoodsWithID((int)Card).m_Property.description, slot.m_ChildObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        }
    }

    [Fact]
    public void BG1_AnUnverifiedPlayerGetsTheRealNameWindowInsteadOfTheBag()
    {
        using (var l = Lobby.Enter())
        {
            var b = Open(l);
            b.Button.OnPointerClick(new PointerEventData(EventSystem.current));
            Engine.Frame();
            Assert.True(b.RealNameWins[1].activeSelf);
            Assert.False(b.Root.activeSelf);
        }
    }

    // ---------------------------------------------------------------- BG4 tank assets

    [Fact]
    public void BG4_TankAssetsShowSerialPointsAndFirstLastBadges()
    {
        using (var l = Lobby.Enter())
        {
            uint amount = (uint)StateValueParse.GetAmountByID(10001);
            l.Seed(r => { r.Vehicles.Add(10001u * 10000 + 1); r.Vehicles.Add(10001u * 10000 + amount); });
            l.SM.GetAssetList();                                 // GAME_STATE type 7: the vehicle list
            Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_VehicleList.m_VehicleList.Count == 2, 5));
            var card = Lobby.Prefab("TankCard", typeof(GetAssetDataByID));
            var c0 = card.GetComponent<GetAssetDataByID>();
            c0.m_Number = Child(card, "Number", typeof(Text)).GetComponent<Text>();
            c0.m_Integral = Child(card, "Points", typeof(Text)).GetComponent<Text>();
            c0.m_TextName = Child(card, "Name", typeof(Text)).GetComponent<Text>();
            c0.m_Im = Child(card, "Icon", typeof(Image)).GetComponent<Image>();
            c0.m_Set = Child(card, "Badge", typeof(Image)).GetComponent<Image>();
            var panel = l.Panels[(int)MainPanelName.TANK_ASSET];
            var list = l.Add<TankAssetManager>(t => { t.Pre_TankAsset = card; t.SwapDirection = new GameObject[0]; }, panel);
            l.PM.GoPanelByInt((int)MainPanelName.TANK_ASSET);
            Assert.True(Engine.RunUntil(() => list.transform.childCount == 2, 5));
            Engine.RunFrames(2);
            var cards = list.GetComponentsInChildren<GetAssetDataByID>();
            Assert.Equal(new[] { "NO:0001/" + amount, "NO:" + amount.ToString("0000") + "/" + amount }.OrderBy(x => x), cards.Select(c => c.m_Number.text).OrderBy(x => x));
            Assert.All(cards, c => Assert.Equal(StateValueParse.GetAssetData(10001).m_Name, c.m_TextName.text));
            Assert.All(cards, c => Assert.True(c.m_Set.enabled));      // first and last of the series carry a badge
        }
    }

    // ---------------------------------------------------------------- auction house

    sealed class House
    {
        public AuctionManage AM;
        public AuctionCtrl Ctrl;
        public AuctionList List;
        public GetAuctionByIndex[] Rows;
        public GameObject Tips, Panel;
        public GoodsDetailManage Detail;
    }

    /// <summary>The buy panel: GoodsDetailManage (current price, buy-out, bid count, top bidder) with its header row.</summary>
    static GameObject DetailPage(out GoodsDetailManage detail)
    {
        var page = Off("BuyPanel");
        var d = page.AddComponent<GoodsDetailManage>();
        Engine.FillBlankReferences(d);
        d.m_curBt = new GameObject("BidButton", typeof(Image), typeof(Button)).GetComponent<Button>();
        d.m_maxBt = new GameObject("BuyOutButton", typeof(Image), typeof(Button)).GetComponent<Button>();
        typeof(GoodsDetailManage).GetField("m_Seletct", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(d, new AuctionGoodsUint());              // a serialized field: never null in a scene
        var head = Off("HeadItem").AddComponent<SelectItem>();
        Engine.FillBlankReferences(head);
        d.m_HeadItem = head;
        detail = d;
        return page;
    }

    static GetAuctionByIndex Row(GameObject parent, string name, AuctionControl mode, int index)
    {
        var go = Off(name, typeof(Image));
        go.transform.SetParent(parent.transform);
        var row = go.AddComponent<GetAuctionByIndex>();
        row.m_AuctionCtl = mode;
        row.m_curIndex = index;
        Engine.FillBlankReferences(row);
        return row;
    }

    /// <summary>Panel 4: AuctionManage + AuctionCtrl + AuctionList + AuctionHandle on one object, six list rows and four search rows.</summary>
    static House House_(Lobby l)
    {
        var h = new House { Panel = l.Panels[(int)MainPanelName.Auction], Tips = new GameObject("AuctionTips") };
        AuctionMessage.GetIns().m_queBRAG.Clear();
        AuctionMessage.GetIns().m_queBRAL.Clear();
        AuctionManage.isOpenSell = false;
        h.Rows = Enumerable.Range(0, 6).Select(i => Row(h.Panel, "Row" + i, AuctionControl.Auctioning, i)).ToArray();
        var find = Enumerable.Range(0, 4).Select(i => Row(h.Panel, "Found" + i, AuctionControl.Find, i)).ToArray();
        h.AM = l.Add<AuctionManage>(a =>
        {
            a.m_PM = l.PM;
            a.m_TextPrab = Lobby.TipPrefab();
            a.m_Par = h.Tips.transform;
            h.Ctrl = a.gameObject.AddComponent<AuctionCtrl>();
            h.Ctrl.m_BuyPanel = DetailPage(out h.Detail);
            h.Ctrl.m_SellPanel = Off("SellPanel");
            h.Ctrl.m_PageNum = new GameObject("PageNum").AddComponent<Text>();
            a.m_AuCtrl = h.Ctrl;
            h.List = a.gameObject.AddComponent<AuctionList>();
            h.List.m_curListView = h.Rows;
            h.List.m_curFindListView = find;
            a.m_AL = h.List;
            a.gameObject.AddComponent<AuctionHandle>();
        }, h.Panel, "AuctionManage");
        return h;
    }

    static string[] TipTexts(House h) => h.Tips.GetComponentsInChildren<Text>(true).Select(t => t.text).ToArray();

    static uint s_Uid = 700000 + (uint)new System.Random().Next(100000);

    /// <summary>A listing of another role, seeded on the gateway (ACET prices in whole units).</summary>
    static AuctionGoods Listing(Lobby l, uint goods, uint num, uint price, uint buyOut = 0, int seconds = 3600)
    {
        var seller = l.Gateway.CreateRole(TestHost.Server.Accounts.RoleIdOf("seller" + Guid.NewGuid().ToString("N").Substring(0, 8)));
        var a = new AuctionGoods
        {
            Uid = s_Uid++, SellerRole = seller.RoleId, SellerName = seller.Name, GoodsId = goods, Num = num, Currency = 0,
            Start = Money.Of(price, 0), Price = Money.Of(price, 0), BuyOut = Money.Of(buyOut, 0), End = DateTime.UtcNow.AddSeconds(seconds)
        };
        lock (l.Gateway.Sync) l.Gateway.Auctions.Add(a);
        return a;
    }

    static void Clear(Lobby l) { lock (l.Gateway.Sync) l.Gateway.Auctions.Clear(); }

    [Fact]
    public void AU1_OpeningTheAuctionHouseListsTheGoodsAndTheLockedBalance()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            Listing(l, 2001, 3, 5, 9);
            l.Seed(r => { r.AcetLock = Money.Of(2, 5000000); r.GoldLock = 7; });
            var h = House_(l);
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => h.Rows[0].gameObject.activeSelf && h.Rows[0].m_NameText.text != "", 5));
            Engine.RunFrames(2);
            var row = h.Rows[0];
            Assert.Equal(StateValueParse.GetGoodsDataByID(2001).name, row.m_NameText.text);
            Assert.Equal("3", row.m_Num.text);
            Assert.Equal("5.0000", row.m_UpPrice.text);
            Assert.Equal("9.0000", row.m_OutPrice.text);
            Assert.True(row.m_isFixed.enabled);
            Assert.All(h.Rows.Skip(1), r => Assert.False(r.gameObject.activeSelf));
            Assert.Equal(2u, PeopleData.GetInstance().m_LockedAcet_U);
            Assert.Equal(5000000u, PeopleData.GetInstance().m_LockedAcet_Point);
            Assert.Equal(7u, PeopleData.GetInstance().m_LockedGold);
        }
    }

    [Fact]
    public void AU2_AU3_PagingAndSortingTheList()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            for (uint i = 0; i < 7; i++) Listing(l, 2001 + i % 5, 1, 10 + i);
            var h = House_(l);
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => h.AM.m_AGList != null && h.AM.m_AGList.m_PageNum == 2 && h.Rows[5].gameObject.activeSelf, 5));
            Engine.Frame();
            Assert.Equal("1/2", h.Ctrl.m_PageNum.text);
            h.AM.RightNum();
            Assert.True(Engine.RunUntil(() => h.Ctrl.m_PageNum.text == "2/2" && !h.Rows[1].gameObject.activeSelf, 5));
            Assert.Equal("16.0000", h.Rows[0].m_UpPrice.text);
            Assert.Equal(l.Gateway.Auctions.Last().SellerName, h.Rows[0].m_SellName.text);
            h.AM.LeftNum();
            Assert.True(Engine.RunUntil(() => h.Ctrl.m_PageNum.text == "1/2" && h.Rows[5].gameObject.activeSelf, 5));
            Engine.Frame();

            h.List.SortByPrice(true);                          // AU3: highest price first on this page
            Assert.Equal("15.0000", h.Rows[0].m_UpPrice.text);
            h.List.SortByPrice(false);
            Assert.Equal("10.0000", h.Rows[0].m_UpPrice.text);
        }
    }

    [Fact]
    public void BG5_AU6_SellingABagItemListsItAtAuction()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            l.Seed(r => r.IdCardVerify = 1);
            l.Gateway.AddBagItem(l.Role, Card, 3);
            var b = Open(l);
            b.Button.gameObject.tag = "BagInter";
            l.Add<GetBagRequest>().SendMsg();
            Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_BagItem.m_curList.Count == 1, 5));
            b.Anim.OpenBag();
            Assert.True(Engine.RunUntil(() => b.Anim.m_curBagState, 5));
            b.Panel.Goods.GetComponentInChildren<Slot>().SetPointerDown();   // picks the item (its tooltip)
            var toAuction = l.Add<BagToAuction>();
            var h = House_(l);
            Engine.Frame();
            toAuction.GoAuction();
            Assert.True(Engine.RunUntil(() => h.Ctrl.m_SellPanel.activeSelf, 5));
            Assert.Equal(Card, h.Ctrl.m_MsgGoods.m_uid);
            Assert.True(Engine.RunUntil(() => !b.Root.activeSelf, 5));            // the bag closed

            h.Ctrl.SetGoodsNum(5);                              // more than owned: refused
            h.Ctrl.SetGoodsPriceByStr("3.5");
            h.Ctrl.SendSell();
            Assert.True(Engine.RunUntil(() => TipTexts(h).Contains(ParXmlLanguage.LangList[443]), 5));

            h.Ctrl.SetGoodsNum(2);
            h.Ctrl.SetMaxPriceByStr("8");
            h.Ctrl.SendSell();
            Assert.True(Engine.RunUntil(() => TipTexts(h).Contains(ParXmlLanguage.LangList[444]), 5));
            Assert.False(h.Ctrl.m_SellPanel.activeSelf);
            var listed = l.Gateway.Auctions.Single(x => x.SellerRole == l.RoleId);
            Assert.Equal(2u, listed.Num);
            Assert.Equal(Money.Of(3, 5000000), listed.Price);
            Assert.Equal(1, l.Role.BagCount(Card));
            Assert.True(Engine.RunUntil(() => h.Rows[0].gameObject.activeSelf && h.Rows[0].m_Num.text == "2", 5));   // the page is reloaded
        }
    }

    [Fact]
    public void AU7_AU8_BiddingLocksTheAcetAndATooLowBidIsRefused()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            var a = Listing(l, 2002, 1, 5, 50);
            l.Seed(r => r.Acet = 20);
            var h = House_(l);
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => h.Rows[0].gameObject.activeSelf && h.Rows[0].m_curAGU != null && h.Rows[0].m_curAGU.m_uid == a.Uid, 5));
            h.Rows[0].ClickJoin();                              // AU7: the detail page with prices and bidders
            Assert.True(h.Ctrl.m_BuyPanel.activeSelf);
            Assert.Equal("5.0000", h.Detail.m_curPrice.text);
            Assert.Equal("50.0000", h.Detail.m_maxFixed.text);
            Assert.True(Engine.RunUntil(() => h.Detail.m_JoinerNum.text == "0", 5));

            h.Ctrl.SetGoodsPriceByStr("4");                     // below the start price
            h.Ctrl.SendBuy();
            Assert.True(Engine.RunUntil(() => TipTexts(h).Contains(ParXmlLanguage.LangList[548]), 5));

            h.Ctrl.SetGoodsPriceByStr("6.5");
            h.Ctrl.SendBuy();
            Assert.True(Engine.RunUntil(() => TipTexts(h).Contains(ParXmlLanguage.LangList[442]), 5));
            Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_LockedAcet_U == 6, 5));
            Assert.Equal(5000000u, PeopleData.GetInstance().m_LockedAcet_Point);
            Assert.True(Engine.RunUntil(() => h.Rows[0].m_UpPrice.text == "6.5000", 5));
            Assert.Equal(l.RoleId, a.BidderRole);
            Assert.True(Engine.RunUntil(() => h.Detail.m_JoinerPriceName.text == l.Role.Name, 5));   // I am the top bidder
            Assert.Equal("1", h.Detail.m_JoinerNum.text);
        }
    }

    [Fact]
    public void AU9_BuyingOutGetsTheGoods()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            var a = Listing(l, 2003, 2, 5, 12);
            l.Seed(r => r.Acet = 20);
            var h = House_(l);
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => h.Rows[0].gameObject.activeSelf && h.Rows[0].m_curAGU != null && h.Rows[0].m_curAGU.m_uid == a.Uid, 5));
            h.Rows[0].ClickJoin();
            h.Ctrl.SetGoodsMaxPrice();                          // the buy-out price of the selected listing
            h.Ctrl.SendBuy();
            Assert.True(Engine.RunUntil(() => TipTexts(h).Contains(ParXmlLanguage.LangList[463]), 5));
            Assert.Equal(2, l.Role.BagCount(2003));
            Assert.Equal(8u, l.Role.Acet);
            Assert.DoesNotContain(a, l.Gateway.Auctions);
        }
    }

    [Fact]
    public void AU12_AListingWhoseTimeRanOutHidesItsRow()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            Listing(l, 2004, 1, 5, 0, 3);
            Listing(l, 2005, 1, 6, 0, 3600);
            var h = House_(l);
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => h.Rows[1].gameObject.activeSelf, 5));
            Assert.True(h.Rows[0].gameObject.activeSelf);
            Assert.True(Engine.RunUntil(() => !h.Rows[0].gameObject.activeSelf, 8));
            Assert.True(h.Rows[1].gameObject.activeSelf);
        }
    }

    [Fact]
    public void AU10_MyAuctionsListWhatISellAndWhatIBidOn()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            var mine = Listing(l, 2001, 4, 7);
            var bid = Listing(l, 2002, 1, 5);
            lock (l.Gateway.Sync)
            {
                mine.SellerRole = l.RoleId; mine.SellerName = l.Role.Name;
                bid.BidderRole = l.RoleId; bid.BidderName = l.Role.Name; bid.Bids = 1; bid.Price = Money.Of(6, 0);
            }
            var h = House_(l);
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => h.Rows[1].gameObject.activeSelf, 5));

            var row = Lobby.Prefab("MyRow", typeof(Image));
            var r0 = row.AddComponent<GetAuctionByIndex>();
            r0.m_AuctionCtl = AuctionControl.MySell;
            foreach (var (f, t) in new[] { ("m_NameText", typeof(Text)), ("m_Num", typeof(Text)), ("m_RemainTime", typeof(Text)), ("m_SellName", typeof(Text)), ("m_UpPrice", typeof(Text)), ("m_OutPrice", typeof(Text)), ("m_HeadIm", typeof(Image)), ("m_isFixed", typeof(Image)), ("m_PriceUint", typeof(Image)) })
                typeof(GetAuctionByIndex).GetField(f).SetValue(r0, Child(row, f, t).GetComponent(t));
            var sellPar = new GameObject("Selling");
            var buyPar = new GameObject("Bidding");
            var my = l.Add<MyAuctionList>(m => { m.m_MyPrefab = row; m.m_SellPar = sellPar.transform; m.m_BuyPar = buyPar.transform; }, h.Panel);
            h.AM.myEvent.AddListener(my.UpdateView);           // the scene's persistent listener
            Assert.True(Engine.RunUntil(() => sellPar.transform.childCount == 1 && buyPar.transform.childCount == 1, 5));
            Engine.Frame();
            var sold = sellPar.GetComponentInChildren<GetAuctionByIndex>();
            var bought = buyPar.GetComponentInChildren<GetAuctionByIndex>();
            Assert.Equal(StateValueParse.GetGoodsDataByID(2001).name, sold.m_NameText.text);
            Assert.Equal("4", sold.m_Num.text);
            Assert.Equal(StateValueParse.GetGoodsDataByID(2002).name, bought.m_NameText.text);
            Assert.Equal("6.0000", bought.m_UpPrice.text);
        }
    }

    [Fact]
    public void AU11_EscapeClosesTheOpenDetailThenLeavesTheAuctionHouse()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            var h = House_(l);
            h.AM.gameObject.AddComponent<AuctionBack>();
            h.Ctrl.m_SellPanel.AddComponent<AuctionPeek>();
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => l.PM.m_curPanel == MainPanelName.Auction && l.PM.m_PMS == PMState.STATIC && !l.Panels[0].activeSelf, 5));
            Engine.RunFrames(2);
            h.Ctrl.SetType(AuctionPanelType.SELL);              // a sub-page is open
            Engine.Frame();
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
            Assert.False(h.Ctrl.m_SellPanel.activeSelf);
            Assert.True(h.Panel.activeSelf);
            Engine.PressKey(KeyCode.Escape);                   // nothing open: back to the main panel
            Assert.True(Engine.RunUntil(() => l.PM.m_curPanel == MainPanelName.MAIN && !h.Panel.activeSelf, 5));
            Assert.True(l.Panels[0].activeSelf);
        }
    }

    static GameObject ItemRowPrefab<T>(string name) where T : SelectItem
    {
        var row = Lobby.Prefab(name);
        var it = row.AddComponent<T>();
        it.m_ID = Child(row, "Id", typeof(Text)).GetComponent<Text>();
        it.m_TankBg = Child(row, "TankBg", typeof(Image)).GetComponent<Image>();
        it.m_GoodsBg = Child(row, "GoodsBg", typeof(Image)).GetComponent<Image>();
        it.m_MidPrice_Acet = Child(row, "MidAcet", typeof(Text)).GetComponent<Text>();
        it.m_MidPrice_Gold = Child(row, "MidGold", typeof(Text)).GetComponent<Text>();
        return row;
    }

    [Fact]
    public void AU4_SearchingByNameListsThatGoodsOrSaysNothingFound()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            Listing(l, 2003, 1, 4);
            Listing(l, 2001, 2, 5);
            var h = House_(l);
            // The search field (FindCtrl) and the search panel (SearchCtrl) with one row per goods/tank type.
            var findPanel = Off("FindPanel");
            findPanel.transform.SetParent(h.Panel.transform);
            var none = Off("NothingFound");
            var results = new GameObject("Results");
            var searchGo = Child(findPanel, "Search", typeof(InputField));
            var search = searchGo.AddComponent<SearchCtrl>();
            search.m_IF = searchGo.GetComponent<InputField>();
            search.m_Prefabs = ItemRowPrefab<SelectItemFind>("FindRow");
            search.m_Par = results.transform;
            search.m_Objs = new System.Collections.Generic.List<GameObject>();
            search.m_Obj = none;
            var head = Child(h.Panel, "HeadAuction", typeof(RectTransform), typeof(Button));
            var headItem = head.AddComponent<SelectItem_Head>();
            Engine.FillBlankReferences(headItem);
            var fc = l.Add<FindCtrl>(f =>
            {
                f.m_IF = f.gameObject.AddComponent<InputField>();
                f.m_HeadAuction = head.GetComponent<RectTransform>();
                f.m_FindPanel = findPanel;
                f.m_FindList = Off("FindList");
                f.m_MainList = new GameObject("MainList");
            }, h.Panel);
            h.AM.m_FC = fc;
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => h.Rows[1].gameObject.activeSelf, 5));

            fc.OnTextChange("zzzz");                           // typed text that matches nothing
            Assert.True(findPanel.activeSelf);
            Assert.True(none.activeSelf);
            search.BackMainList();

            string name = StateValueParse.GetGoodsDataByID(2001).name;
            fc.OnTextChange(name);
            Assert.True(findPanel.activeSelf);
            Assert.False(none.activeSelf);
            var hit = results.GetComponentsInChildren<SelectItemFind>().Single();
            Assert.Equal("2001", hit.gameObject.name);
            hit.ClickGo();                                     // pick it: the search result list of that goods
            Assert.False(findPanel.activeSelf);
            Assert.True(fc.m_FindList.activeSelf);
            Assert.Equal(name, fc.m_IF.text);
            var found = h.List.m_curFindListView;
            Assert.True(Engine.RunUntil(() => found[0].gameObject.activeSelf && found[0].m_NameText.text == name, 5));
            Assert.Equal("2", found[0].m_Num.text);
            Assert.False(found[1].gameObject.activeSelf);
        }
    }

    [Fact]
    public void AU5_PriceDetailShowsTheLastSalePriceAndBuyer()
    {
        using (var l = Lobby.Enter())
        {
            Clear(l);
            var buyer = l.Gateway.CreateRole(TestHost.Server.Accounts.RoleIdOf("buyer" + Guid.NewGuid().ToString("N").Substring(0, 8)));
            var sold = Listing(l, 2005, 1, 7, 0, 3600);
            lock (l.Gateway.Sync) { sold.BidderRole = buyer.RoleId; sold.BidderName = buyer.Name; sold.Bids = 1; sold.End = DateTime.UtcNow.AddSeconds(-1); }
            var h = House_(l);
            // The price page: SetDetailPrice with its line chart, axis labels and the goods header.
            var page = Off("PriceDetail");
            var detail = page.AddComponent<SetDetailPrice>();
            Engine.FillBlankReferences(detail);
            detail.m_AllText = Enumerable.Range(0, 10).Select(i => Child(page, "Axis" + i, typeof(Text)).GetComponent<Text>()).ToArray();
            detail.m_Goods = Off("GoodsHead");
            var itemHead = detail.m_Goods.AddComponent<SetItemDetail>();
            itemHead.m_AT = AuctionType.Goods;
            itemHead.m_curIm = Child(detail.m_Goods, "Icon", typeof(Image)).GetComponent<Image>();
            itemHead.m_TxtName = Child(detail.m_Goods, "Name", typeof(Text)).GetComponent<Text>();
            detail.m_Tank = Off("TankHead", typeof(SetItemDetail));
            h.AM.m_GoodsPriceDetail = page;
            l.PM.GoPanelByInt((int)MainPanelName.Auction);
            Assert.True(Engine.RunUntil(() => h.AM.m_AGList != null && l.PM.m_curPanel == MainPanelName.Auction, 5));
            Engine.RunFor(0.5f);                                // the listing has been settled by now

            var row = UnityEngine.Object.Instantiate(ItemRowPrefab<SelectItem>("PriceRow"), h.Panel.transform);
            var item = row.GetComponent<SelectItem>();
            item.SetAttribute(2005, AuctionType.Goods);
            item.ClickGo();
            Assert.True(page.activeSelf);
            Assert.Equal(StateValueParse.GetGoodsDataByID(2005).name, itemHead.m_TxtName.text);
            Assert.True(Engine.RunUntil(() => detail.m_curPrice_Acet.text == "7 ACET", 5));
            Assert.Equal(buyer.Name, detail.m_curPriceName_ACET.text);
            Assert.Equal(11, detail.m_Line_Acet.positionCount);
        }
    }
}
