// Bag, tank assets and auction house: the Main table's objects against the gateway stand-in.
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

    static Gateway Gw => TestHost.Server.Gateway;
    static PanelManage PM => On<PanelManage>();
    static GameObject Panel(MainPanelName p) => PM.m_Panels[(int)p];
    static AuctionManage AM => Panel(MainPanelName.Auction).GetComponent<AuctionManage>();
    /// <summary>
    /// Collects every Text under the auction manager's m_Par, inactive ones included, so a tip is
    /// matched by its ParXmlLanguage.LangList string whether or not it is still showing.
    /// </summary>
    static string[] Tips => AM.m_Par.GetComponentsInChildren<Text>(true).Select(t => t.text).ToArray();

    /// <summary>The lobby, with no listings on the gateway and no auction replies left from an earlier test.</summary>
    static Role Enter(Action<Role> seed = null)
    {
        // Throughout these tests, listings and role fields on the gateway are changed only inside
        // lock (Gw.Sync). Clearing here leaves each test's pages with just the listings it seeds
        // itself.
        lock (Gw.Sync) Gw.Auctions.Clear();
        // Replies queued in the AuctionMessage singleton outlive a test, so both queues are
        // emptied before the lobby is entered.
        AuctionMessage.GetIns().m_queBRAG.Clear();
        AuctionMessage.GetIns().m_queBRAL.Clear();
        // isOpenSell is static, so a sell page opened in one test would otherwise still be flagged
        // in the next.
        AuctionManage.isOpenSell = false;
        return Gw.RoleOf(EnterLobby(seed));
    }

    /// <summary>The bag button's bar tap (or the given button); the first open shows the tanks tab (both tabs start off), so the items tab is tapped.</summary>
    static BagPanelManager OpenBag(Action open = null)
    {
        var anim = On<BagMoveAnim>();
        (open ?? anim.BagClick)();
        // Waits for the bag's open state. The toggle tap below then needs one frame before the
        // items tab shows.
        Assert.True(Engine.RunUntil(() => anim.m_curBagState, 5));
        var bag = On<BagPanelManager>();
        // The stub Toggle ignores its event data, so null is accepted here.
        bag.m_Toggle[0].OnPointerClick(null);
        Engine.Frame();
        return bag;
    }

    static void GetBag(int kinds)
    {
        On<GetBagRequest>().SendMsg();
        // kinds counts entries in the client's bag list, not units. Three cards of one id make one
        // entry, so GetBag(1) follows AddBagItem(r, Card, 3).
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_BagItem.m_curList.Count == kinds, 5));
    }

    static void Open(MainPanelName p)
    {
        PM.GoPanelByInt((int)p);
        // Waits until the panel manager reports the target panel with state STATIC, so the switch
        // has finished before any row is read.
        Assert.True(Engine.RunUntil(() => PM.m_curPanel == p && PM.m_PMS == PMState.STATIC, 5));
    }

    /// <summary>
    /// Listing uids start at a random value from 700000 to 799999 and rise by one with each Listing
    /// call, so uids within a run do not repeat.
    /// </summary>
    static uint s_Uid = 700000 + (uint)new System.Random().Next(100000);

    /// <summary>A listing of another role, seeded on the gateway (ACET prices in whole units).</summary>
    static AuctionGoods Listing(uint goods, uint num, uint price, uint buyOut = 0, int seconds = 3600)
    {
        // Each listing gets its own seller role, named with a fresh eight-character hex suffix, so
        // it never belongs to the logged-in role.
        var seller = Gw.CreateRole(TestHost.Server.Accounts.RoleIdOf("seller" + Guid.NewGuid().ToString("N").Substring(0, 8)));
        // Start and current price are the same whole-unit amount. A BuyOut of 0 gives a listing
        // with no buy-out, which AListingsPageOffersTheButtonsOfThatListing relies on. End is
        // seconds from now, so a short value lets the listing expire during a test.
        var a = new AuctionGoods
        {
            Uid = s_Uid++, SellerRole = seller.RoleId, SellerName = seller.Name, GoodsId = goods, Num = num, Currency = 0,
            Start = Money.Of(price, 0), Price = Money.Of(price, 0), BuyOut = Money.Of(buyOut, 0), End = DateTime.UtcNow.AddSeconds(seconds)
        };
        lock (Gw.Sync) Gw.Auctions.Add(a);
        return a;
    }

    /// <summary>The list row showing the listing uid, once the page has it.</summary>
    static GetAuctionByIndex Row(uint uid)
    {
        GetAuctionByIndex row = null;
        // The lambda stores the first active row whose listing uid matches. The helper returns the
        // row found on the poll that succeeded.
        Assert.True(Engine.RunUntil(() => (row = AM.m_AL.m_curListView.FirstOrDefault(r => r.gameObject.activeSelf && r.m_curAGU?.m_uid == uid)) != null, 5));
        return row;
    }

    // ---------------------------------------------------------------- bag

    [Fact]
    public void TheBagIsGatedOnRealNameVerification()
    {
        var role = Enter();
        var button = On<BagMove>();
        // Without IdCardVerify set on the role, the tap opens the real-name window (child window
        // 4) and the bag panel m_KP stays hidden.
        button.OnPointerClick(new PointerEventData(EventSystem.current));
        var win = On<OtherPanelManage>().m_ChildWin[4];
        Assert.Equal("RealNameWin", win.name);
        Assert.True(win.activeSelf);
        Assert.False(button.GetComponent<BagMoveAnim>().m_KP.gameObject.activeSelf);

        lock (Gw.Sync) role.IdCardVerify = 1;                    // verified: the gateway pushes the attribute
        // The client's attribute changes only once the gateway pushes it. A second tap before this
        // wait would still see 0 and hit the real-name window again.
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_Attribute.m_btIDCardVerify == 1, 5));
        button.OnPointerClick(new PointerEventData(EventSystem.current));
        Assert.True(Engine.RunUntil(() => button.GetComponent<BagMoveAnim>().m_curBagState, 5));
        // The opened bag is found by its KnapsackPanel tag.
        Assert.NotNull(GameObject.FindGameObjectWithTag("KnapsackPanel"));
    }

    [Fact]
    public void TheBagShowsTheItemsTheGatewayHoldsAndTheirDescription()
    {
        // The seed runs on the gateway role before entering: it is verified and holds three of
        // Card in its bag.
        Enter(r => { r.IdCardVerify = 1; Gw.AddBagItem(r, Card, 3); });
        GetBag(1);
        var bag = OpenBag();
        var goods = On<GoodsUI>();
        var item = KnapsackManager.GetIns.GetGoodsWithID((int)Card).m_Property;
        // Child 2 of the goods cell holds the name from item data, and child 1 holds the gateway's
        // quantity of 3.
        Assert.Equal(item.name, goods.transform.GetChild(2).GetComponent<Text>().text);
        Assert.Equal("3", goods.transform.GetChild(1).GetComponent<Text>().text);
        Assert.False(bag.m_NoItemTips.activeSelf);

        var slot = On<Slot>();
        // Pressing the slot shows its tip object with the item description and records the card id
        // in GetCurID.BagCardIndex.
        slot.SetPointerDown();
        Assert.True(slot.m_ChildObj.activeSelf);
        Assert.Equal(item.description, slot.m_ChildObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(Card, GetCurID.BagCardIndex);
    }

    [Fact]
    public void ABagEmptiedOnTheGatewayReadsEmptyAndOpensEmptyOnAQuickDoubleTap()
    {
        var role = Enter(r => { r.IdCardVerify = 1; Gw.AddBagItem(r, Card, 3); });
        GetBag(1);
        var bag = OpenBag();
        var anim = On<BagMoveAnim>();
        // Closes the bag opened by OpenBag before the gateway's bag is changed.
        anim.BagClick();
        Assert.True(Engine.RunUntil(() => !anim.m_curBagState, 5));

        lock (Gw.Sync) role.Bag.Clear();                           // emptied on the gateway: its bag reply has no slot
        // GetBag(0) waits for the client's list to reach zero entries.
        GetBag(0);
        anim.BagClick();                                          // the slot made for the card is left over
        Assert.True(Engine.RunUntil(() => anim.m_Bag.localScale.x == 1f && !anim.m_curBagState, 5));
        anim.BagClick();                                          // tapped again while it opens
        Assert.True(Engine.RunUntil(() => anim.m_curBagState, 5));
        // After the quick second tap, the bag ends open at scale 1 and shows the no-item tip. No
        // Slot is left, including the one made earlier for the card.
        Assert.Equal(1f, anim.m_Bag.localScale.x);
        Assert.True(bag.m_NoItemTips.activeSelf);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Slot>());
    }

    [Fact]
    public void TankAssetsShowSerialPointsAndBadgesAndGoToAuction()
    {
        var role = Enter(r => r.IdCardVerify = 1);
        // The series size of asset 10001. Vehicle ids pack the asset id times 10000 plus a serial,
        // so serials 1 and amount are the first and last of the series.
        uint amount = (uint)StateValueParse.GetAmountByID(10001);
        lock (Gw.Sync) { role.Vehicles.Add(10001u * 10000 + 1); role.Vehicles.Add(10001u * 10000 + amount); }
        On<SocketManage>().GetAssetList();                          // GAME_STATE type 7: the vehicle list
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_VehicleList.m_VehicleList.Count == 2, 5));

        var bag = On<BagMoveAnim>();                               // the bag's tanks tab (where its first open lands)
        bag.BagClick();
        Assert.True(Engine.RunUntil(() => bag.m_curBagState, 5));
        var card = On<GetAssetDataByID>();
        card.ClickOpenBagTankAsset();
        Assert.Equal(StateValueParse.GetAssetData(10001).m_Desc, On<Text>("DetailTankText").text);
        bag.BagClick();
        Assert.True(Engine.RunUntil(() => !bag.m_curBagState, 5));

        Open(MainPanelName.TANK_ASSET);
        Engine.Frame();
        var cards = On<TankAssetManager>().GetComponentsInChildren<GetAssetDataByID>();
        // Card order is not asserted, so both sides are sorted. Serial 1 shows as NO:0001/amount,
        // and serial amount is padded to four digits the same way.
        Assert.Equal(new[] { "NO:0001/" + amount, "NO:" + amount.ToString("0000") + "/" + amount }.OrderBy(x => x), cards.Select(c => c.m_Number.text).OrderBy(x => x));
        Assert.All(cards, c => Assert.Equal(StateValueParse.GetAssetData(10001).m_Name, c.m_TextName.text));
        Assert.All(cards, c => Assert.True(c.m_Set.enabled));      // first and last of the series carry a badge

        // cards[0] opens the hope view, and the AssetToAuction button below acts on that tank.
        cards[0].ClickOpenHope();
        Assert.Equal(StateValueParse.GetAssetData(10001).m_Desc, On<Text>("TankHopeText").text);
        On<AssetToAuction>().GoAuction();                          // the sell page with that tank
        Assert.True(Engine.RunUntil(() => AM.m_AuCtrl.m_SellPanel.activeSelf, 5));
        Assert.Equal(AuctionType.Assets, AM.m_AuCtrl.m_MsgGoods.m_AT);
        // The sell page's uid is the first vehicle entry's m_MaxId, not the asset id.
        Assert.Equal(PeopleData.GetInstance().m_VehicleList.m_VehicleList[0].m_MaxId, AM.m_AuCtrl.m_MsgGoods.m_uid);
    }

    [Fact]
    public void SellingABagItemListsItAtAuctionAndMoreThanOwnedIsRefused()
    {
        var role = Enter(r => { r.IdCardVerify = 1; Gw.AddBagItem(r, Card, 3); });
        GetBag(1);
        Open(MainPanelName.Auction);
        OpenBag(AM.m_AuCtrl.GoSell);                              // the auction house's sell button opens the bag over it
        var bag = On<BagMoveAnim>();
        On<Slot>().SetPointerDown();                               // picks the item (its tip)
        On<BagToAuction>("BagItemSell").GoAuction();
        Assert.True(Engine.RunUntil(() => AM.m_AuCtrl.m_SellPanel.activeSelf, 5));
        var ctrl = AM.m_AuCtrl;
        // For a bag item, the sell message's uid is the item id itself.
        Assert.Equal(Card, ctrl.m_MsgGoods.m_uid);
        Assert.Equal(KnapsackManager.GetIns.GetGoodsWithID((int)Card).m_Property.name, On<GetAssetDataByNumber>().m_txtName.text);
        Assert.True(Engine.RunUntil(() => !bag.m_KP.gameObject.activeSelf, 5));   // the bag closed

        On<SetSellNum>().ChangeValue("5");                        // more than owned: refused
        // Prices are typed as strings. 3.5 becomes 3 whole units and 5000000 points, as the
        // listing check below shows.
        ctrl.SetGoodsPriceByStr("3.5");
        ctrl.SetMaxPriceByStr("8.5");
        ctrl.SendSell();
        // LangList[443] is the refusal tip for a count above the three owned.
        Assert.True(Engine.RunUntil(() => Tips.Contains(ParXmlLanguage.LangList[443]), 5));

        // Only the count and the buy-out change. The 3.5 price typed before the refusal is still
        // used for this second send.
        ctrl.SetGoodsNum(2);
        ctrl.SetMaxPriceByStr("8");
        ctrl.SendSell();
        Assert.True(Engine.RunUntil(() => Tips.Contains(ParXmlLanguage.LangList[444]), 5));
        Assert.False(ctrl.m_SellPanel.activeSelf);
        var listed = Gw.Auctions.Single(x => x.SellerRole == role.RoleId);
        Assert.Equal(2u, listed.Num);
        // 3.5 ACET is stored as Money.Of(3, 5000000): a fraction of .5 is 5000000 points, so one
        // unit is 10000000 points.
        Assert.Equal(Money.Of(3, 5000000), listed.Price);
        Assert.Equal(Money.Of(8, 0), listed.BuyOut);             // the whole number typed last, no fraction left over
        Assert.Equal(1, role.BagCount(Card));
        Assert.Equal("2", Row(listed.Uid).m_Num.text);              // the page is reloaded
    }

    [Fact]
    public void ListingASecondItemShowsThatItemAndItsMedianPrice()
    {
        var role = Enter(r => { r.IdCardVerify = 1; Gw.AddBagItem(r, Card, 3); r.Vehicles.Add(10001u * 10000 + 1); });
        var buyer = Gw.CreateRole(TestHost.Server.Accounts.RoleIdOf("buyer" + Guid.NewGuid().ToString("N").Substring(0, 8)));
        // Card sold at 7, and a tank of series 10001 sold at 30 (serial 2, not the serial 1 the
        // role owns).
        var sold = new[] { Listing(Card, 1, 7), Listing(10001u * 10000 + 2, 1, 30) };    // sold before: the median prices
        lock (Gw.Sync)
        {
            sold[1].IsVehicle = true;
            // A bidder, one bid and an end one second ago make each of these a finished sale
            // rather than a live listing.
            foreach (var a in sold) { a.BidderRole = buyer.RoleId; a.BidderName = buyer.Name; a.Bids = 1; a.End = DateTime.UtcNow.AddSeconds(-1); }
        }
        GetBag(1);
        Open(MainPanelName.Auction);
        OpenBag(AM.m_AuCtrl.GoSell);
        On<Slot>().SetPointerDown();
        On<BagToAuction>("BagItemSell").GoAuction();
        // The sell page is fetched once, inactive included, and reused for both the bag item and
        // the tank.
        var sell = Panel(MainPanelName.Auction).GetComponentInChildren<SetAuction>(true);
        Assert.True(Engine.RunUntil(() => sell.m_MidPrice.text == "7ACET", 5));
        Engine.PressKey(KeyCode.Escape);                          // the sell page closes without listing
        Engine.Frame();

        On<SocketManage>().GetAssetList();                          // then the tank
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_VehicleList.m_VehicleList.Count == 1, 5));
        Open(MainPanelName.TANK_ASSET);
        Engine.Frame();
        On<TankAssetManager>().GetComponentInChildren<GetAssetDataByID>().ClickOpenHope();
        On<AssetToAuction>().GoAuction();
        Assert.True(Engine.RunUntil(() => AM.m_AuCtrl.m_SellPanel.activeSelf, 5));
        // The tank layout replaces the goods layout, and the median switches to the tank's 30.
        Assert.True(sell.m_TankItemObj.activeSelf);
        Assert.False(sell.m_GoodsItem.activeSelf);
        Assert.True(Engine.RunUntil(() => sell.m_MidPrice.text == "30ACET", 5));
    }

    // ---------------------------------------------------------------- auction house

    [Fact]
    public void OpeningTheAuctionHouseListsTheGoodsAndTheLockedBalance()
    {
        // Locked balances seeded on the gateway reach PeopleData when the auction house opens. 2.5
        // ACET splits into 2 units and 5000000 points.
        Enter(r => { r.AcetLock = Money.Of(2, 5000000); r.GoldLock = 7; });
        // Goods 2001, three units, start 5 and buy-out 9. The non-zero buy-out enables the row's
        // fixed-price marker.
        var a = Listing(2001, 3, 5, 9);
        Open(MainPanelName.Auction);
        var row = Row(a.Uid);
        Engine.RunFrames(2);
        Assert.Equal(StateValueParse.GetGoodsDataByID(2001).name, row.m_NameText.text);
        Assert.Equal("3", row.m_Num.text);
        // Prices are shown with four decimals.
        Assert.Equal("5.0000", row.m_UpPrice.text);
        Assert.Equal("9.0000", row.m_OutPrice.text);
        Assert.True(row.m_isFixed.enabled);
        // Only the first row is active, since Enter cleared the gateway and only this listing was
        // seeded.
        Assert.All(AM.m_AL.m_curListView.Skip(1), r => Assert.False(r.gameObject.activeSelf));
        Assert.Equal(2u, PeopleData.GetInstance().m_LockedAcet_U);
        Assert.Equal(5000000u, PeopleData.GetInstance().m_LockedAcet_Point);
        Assert.Equal(7u, PeopleData.GetInstance().m_LockedGold);
        Assert.True(AM.GetComponent<AuctionGuideInit>().m_Obj.activeSelf);      // the first visit's guide
    }

    [Fact]
    public void AGoldListingOfTheFullListIsBidOnInGold()
    {
        var role = Enter(r => r.Gold = 50);
        var a = Listing(2002, 1, 5);
        // Currency 1 marks a gold listing, and its start and current price are set to 5.
        lock (Gw.Sync) { a.Currency = 1; a.Start = a.Price = 5; }
        PM.GoPanelByInt((int)MainPanelName.Auction);
        // the full list's reply (its rows carry no seller name) is shown before or after the first page's
        Assert.True(Engine.RunUntil(() => AM.m_AGList?.m_curList.m_AguList.Any(x => x.m_uid == a.Uid && x.peopleName == null) == true, 5));
        // The only listing is in the first row.
        AM.m_AL.m_curListView[0].ClickJoin();
        On<GoodsDetailManage>().OpenAuctionWindow();
        AM.m_AuCtrl.SetGoodsPriceByStr("6");
        AM.m_AuCtrl.SendBuy();
        Assert.True(Engine.RunUntil(() => Tips.Contains(ParXmlLanguage.LangList[442]), 5));
        // A bid of 6 in gold takes 6 from the role's 50.
        Assert.Equal(44u, role.Gold);
    }

    [Fact]
    public void PagingAndSortingTheList()
    {
        Enter();
        // Seven listings priced 10 to 16 over goods 2001 to 2005. A page holds six rows, so page 2
        // shows only the 16.
        for (uint i = 0; i < 7; i++) Listing(2001 + i % 5, 1, 10 + i);
        Open(MainPanelName.Auction);
        var rows = AM.m_AL.m_curListView;
        var page = AM.m_AuCtrl.m_PageNum;
        Assert.True(Engine.RunUntil(() => page.text == "1/2" && rows[5].gameObject.activeSelf, 5));
        AM.RightNum();
        Assert.True(Engine.RunUntil(() => page.text == "2/2" && !rows[1].gameObject.activeSelf, 5));
        Assert.Equal("16.0000", rows[0].m_UpPrice.text);
        AM.LeftNum();
        Assert.True(Engine.RunUntil(() => page.text == "1/2" && rows[5].gameObject.activeSelf, 5));
        Engine.Frame();

        AM.m_AL.SortPrice();                                      // highest price first on this page
        Assert.Equal("15.0000", rows[0].m_UpPrice.text);
        // A second SortPrice reverses the order, so the lowest of 10 to 15 comes first.
        AM.m_AL.SortPrice();
        Assert.Equal("10.0000", rows[0].m_UpPrice.text);
    }

    [Fact]
    public void SearchingByNameListsThatGoodsOrSaysNothingFoundAndShowsItsPriceTrend()
    {
        Enter();
        var buyer = Gw.CreateRole(TestHost.Server.Accounts.RoleIdOf("buyer" + Guid.NewGuid().ToString("N").Substring(0, 8)));
        var sold = Listing(2001, 1, 7);
        // This 2001 listing has ended with a buyer, so it feeds the price trend but not the found
        // list.
        lock (Gw.Sync) { sold.BidderRole = buyer.RoleId; sold.BidderName = buyer.Name; sold.Bids = 1; sold.End = DateTime.UtcNow.AddSeconds(-1); }
        Listing(2003, 1, 4);
        Listing(2001, 2, 5);
        Open(MainPanelName.Auction);
        var find = On<FindCtrl>();
        find.OnTextChange("zzzz");                                // typed text that matches nothing
        var search = On<SearchCtrl>();
        Assert.True(find.m_FindPanel.activeSelf);
        Assert.True(search.m_Obj.activeSelf);
        // BackMainList closes the find panel.
        search.BackMainList();
        Assert.False(find.m_FindPanel.activeSelf);

        string name = StateValueParse.GetGoodsDataByID(2001).name;
        find.OnTextChange(name);
        Assert.False(search.m_Obj.activeSelf);
        var hit = On<SelectItemFind>();
        // The hit is named by the goods id.
        Assert.Equal("2001", hit.name);
        hit.ClickGo();                                            // pick it: the listings of that goods
        Assert.False(find.m_FindPanel.activeSelf);
        Assert.True(find.m_FindList.activeSelf);
        Assert.Equal(name, find.m_IF.text);
        var found = AM.m_AL.m_curFindListView;
        Assert.True(Engine.RunUntil(() => found[0].gameObject.activeSelf && found[0].m_NameText.text == name, 5));
        // Only the live 2001 listing of two units is found, so the second row stays hidden.
        Assert.Equal("2", found[0].m_Num.text);
        Assert.False(found[1].gameObject.activeSelf);

        On<SelectItem_Head>().ClickGo();                          // the goods' price trend, last buyer
        var price = On<SetDetailPrice>();
        Assert.Equal(name, price.m_Goods.GetComponent<SetItemDetail>().m_TxtName.text);
        // The last sale's price of 7 and its buyer's name come from the ended listing, and the
        // trend line has 11 points.
        Assert.True(Engine.RunUntil(() => price.m_curPrice_Acet.text == "7 ACET", 5));
        Assert.Equal(buyer.Name, price.m_curPriceName_ACET.text);
        Assert.Equal(11, price.m_Line_Acet.positionCount);
    }

    [Fact]
    public void AFoundListingNotOnTheListsPageShowsItsBiddersAndTakesABid()
    {
        var role = Enter(r => r.Acet = 20);
        // Six listings fill the first page, so the seventh, a, lands on page 2.
        for (uint i = 0; i < 6; i++) Listing(2001, 1, 10 + i);
        var a = Listing(2003, 1, 5);                              // on the list's second page
        Open(MainPanelName.Auction);
        var rows = AM.m_AL.m_curListView;
        Assert.True(Engine.RunUntil(() => AM.m_AuCtrl.m_PageNum.text == "1/2", 5));
        AM.RightNum();
        Assert.True(Engine.RunUntil(() => !rows[1].gameObject.activeSelf, 5));
        AM.LeftNum();                                             // the first page shows, without it
        // Back on page 1, the client holds only that page's six entries, so the search below has
        // to bring a from the gateway.
        Assert.True(Engine.RunUntil(() => rows[5].gameObject.activeSelf && AM.m_AGList.m_curList.m_AguList.Count == 6, 5));
        On<FindCtrl>().OnTextChange(StateValueParse.GetGoodsDataByID(2003).name);
        On<SelectItemFind>("2003").ClickGo();
        var found = AM.m_AL.m_curFindListView[0];
        Assert.True(Engine.RunUntil(() => found.gameObject.activeSelf && found.m_curAGU?.m_uid == a.Uid, 5));
        found.ClickJoin();
        var detail = On<GoodsDetailManage>();
        // No bids yet, so the bidder count reads 0.
        Assert.True(Engine.RunUntil(() => detail.m_JoinerNum.text == "0", 5));
        detail.OpenAuctionWindow();
        AM.m_AuCtrl.SetGoodsPriceByStr("6");
        AM.m_AuCtrl.SendBuy();
        Assert.True(Engine.RunUntil(() => Tips.Contains(ParXmlLanguage.LangList[442]), 5));
        // The bid of 6 makes the role the listing's bidder on the gateway.
        Assert.Equal(role.RoleId, a.BidderRole);
    }

    [Fact]
    public void AListingsPageOffersTheButtonsOfThatListing()
    {
        Enter();
        var bidOnly = Listing(2002, 1, 5);
        var buyOut = Listing(2003, 1, 5, 12);
        Open(MainPanelName.Auction);
        Row(bidOnly.Uid).ClickJoin();
        var detail = On<GoodsDetailManage>();
        // With a buy-out of 0, the buy-out button is disabled.
        Assert.False(detail.m_maxBt.enabled);
        // Escape closes the listing's page before the next row is opened.
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Row(buyOut.Uid).ClickJoin();                              // then one with a buy-out price
        Assert.True(detail.m_maxBt.enabled);
        Assert.True(detail.m_curBt.enabled);
    }

    [Fact]
    public void BiddingLocksTheAcetAndATooLowBidIsRefused()
    {
        var role = Enter(r => r.Acet = 20);
        var a = Listing(2002, 1, 5, 50);
        Open(MainPanelName.Auction);
        Row(a.Uid).ClickJoin();                                   // the listing's page with prices and bidders
        var detail = On<GoodsDetailManage>();
        Assert.Equal("5.0000", detail.m_curPrice.text);
        Assert.Equal("50.0000", detail.m_maxFixed.text);
        Assert.True(Engine.RunUntil(() => detail.m_JoinerNum.text == "0", 5));
        detail.OpenAuctionWindow();
        // With a start of 5, the bid window's minimum reads 6 ACET.
        Assert.Equal(ParXmlLanguage.LangList[477] + "6 ACET", On<MinPriceSetTxt>().m_Txt.text);

        var ctrl = AM.m_AuCtrl;
        ctrl.SetGoodsPriceByStr("4");                             // below the start price
        ctrl.SendBuy();
        Assert.True(Engine.RunUntil(() => Tips.Contains(ParXmlLanguage.LangList[548]), 5));
        ctrl.SetGoodsPriceByStr("6.5");
        ctrl.SendBuy();
        Assert.True(Engine.RunUntil(() => Tips.Contains(ParXmlLanguage.LangList[442]), 5));
        // The 6.5 bid is locked as 6 units and 5000000 points out of the role's 20.
        Assert.True(Engine.RunUntil(() => PeopleData.GetInstance().m_LockedAcet_U == 6, 5));
        Assert.Equal(5000000u, PeopleData.GetInstance().m_LockedAcet_Point);
        // The list row is reread until it shows the new price.
        Assert.True(Engine.RunUntil(() => Row(a.Uid).m_UpPrice.text == "6.5000", 5));
        Assert.Equal(role.RoleId, a.BidderRole);
        Assert.True(Engine.RunUntil(() => detail.m_JoinerPriceName.text == role.Name, 5));   // I am the top bidder
        Assert.Equal("1", detail.m_JoinerNum.text);
        ctrl.SetGoodsPriceByStr("7");                             // a whole number after a decimal: no fraction left over
        ctrl.SendBuy();
        Assert.True(Engine.RunUntil(() => Row(a.Uid).m_UpPrice.text == "7.0000", 5));
    }

    [Fact]
    public void BuyingOutGetsTheGoods()
    {
        var role = Enter(r => r.Acet = 20);
        var a = Listing(2003, 2, 5, 12);
        Open(MainPanelName.Auction);
        Row(a.Uid).ClickJoin();
        On<GoodsDetailManage>().OpenFixedAuctionWin();            // the confirmation with the buy-out price
        // The confirmation text joins the goods name, LangList[421] and the buy-out price with
        // four decimals.
        Assert.Contains(StateValueParse.GetGoodsDataByID(2003).name + ParXmlLanguage.LangList[421] + "12.0000ACET", On<SetInfoStr>().m_Text.text);
        AM.m_AuCtrl.SendBuy();
        Assert.True(Engine.RunUntil(() => Tips.Contains(ParXmlLanguage.LangList[463]), 5));
        // Both units go to the bag, the 12 leaves 8 of the role's 20, and the listing leaves the
        // gateway.
        Assert.Equal(2, role.BagCount(2003));
        Assert.Equal(8u, role.Acet);
        Assert.DoesNotContain(a, Gw.Auctions);
    }

    [Fact]
    public void MyAuctionsListWhatISellAndWhatIBidOn()
    {
        var role = Enter();
        var mine = Listing(2001, 4, 7);
        var bid = Listing(2002, 1, 5);
        lock (Gw.Sync)
        {
            mine.SellerRole = role.RoleId; mine.SellerName = role.Name;
            // The role sells mine and holds the top bid on bid, at 6.
            bid.BidderRole = role.RoleId; bid.BidderName = role.Name; bid.Bids = 1; bid.Price = Money.Of(6, 0);
        }
        // Fetched inactive, before the panel opens.
        var my = Panel(MainPanelName.Auction).GetComponentInChildren<MyAuctionList>(true);
        Open(MainPanelName.Auction);
        // Switching to the my-auctions tab fills the sell and buy parents with one row each.
        On<MyAuctionToggle>("AuctionTabMy").ValueChange(true);
        Assert.True(Engine.RunUntil(() => my.m_SellPar.childCount == 1 && my.m_BuyPar.childCount == 1, 5));
        Engine.Frame();
        var sold = my.m_SellPar.GetComponentInChildren<GetAuctionByIndex>();
        var bought = my.m_BuyPar.GetComponentInChildren<GetAuctionByIndex>();
        Assert.Equal(StateValueParse.GetGoodsDataByID(2001).name, sold.m_NameText.text);
        Assert.Equal("4", sold.m_Num.text);
        Assert.Equal(StateValueParse.GetGoodsDataByID(2002).name, bought.m_NameText.text);
        Assert.Equal("6.0000", bought.m_UpPrice.text);
        Assert.False(On<MyAuctionToggle>("AuctionTabAll").m_MyPanel.activeSelf);
    }

    [Fact]
    public void EscapeClosesTheOpenPageThenLeavesTheAuctionHouse()
    {
        Enter();
        var a = Listing(2002, 1, 5);
        Open(MainPanelName.Auction);
        Row(a.Uid).ClickJoin();                                   // a listing's page is open
        Engine.Frame();
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        // The first Escape closes the listing's buy panel and leaves the auction panel open.
        Assert.False(AM.m_AuCtrl.m_BuyPanel.activeSelf);
        Assert.True(Panel(MainPanelName.Auction).activeSelf);
        Engine.PressKey(KeyCode.Escape);                          // nothing open: back to the main panel
        Assert.True(Engine.RunUntil(() => PM.m_curPanel == MainPanelName.MAIN && !Panel(MainPanelName.Auction).activeSelf, 5));
        Assert.True(Panel(MainPanelName.MAIN).activeSelf);
    }

    [Fact]
    public void AListingWhoseTimeRanOutHidesItsRow()
    {
        Enter();
        // Ends three seconds after seeding, while the other lasts an hour, so only this row should
        // vanish.
        var ending = Listing(2004, 1, 5, 0, 3);
        var other = Listing(2005, 1, 6, 0, 3600);
        Open(MainPanelName.Auction);
        var row = Row(ending.Uid);
        Row(other.Uid);
        // The wait allows 8 rather than the 5 used elsewhere, since the listing must first run
        // out.
        Assert.True(Engine.RunUntil(() => !row.gameObject.activeSelf, 8));
        // ended: the gateway has no such listing, the page is reloaded without it and nothing shows it again
        Assert.True(Engine.RunUntil(() => AM.m_AGList.m_curList.m_AguList.All(x => x.m_uid != ending.Uid), 5));
        // Thirty more frames check that no later refresh brings the row back.
        Engine.RunFrames(30);
        Assert.DoesNotContain(AM.m_AL.m_curListView, r => r.gameObject.activeSelf && r.m_curAGU?.m_uid == ending.Uid);
        Assert.True(Row(other.Uid).gameObject.activeSelf);
    }
}
