// Stand-in for the game's gateway (not the real one): the auction house (41813 -> 42017, 41814 -> 42018) with bids, buy-outs and money locks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class AuctionGoods
    {
        public uint Uid, SellerRole, GoodsId, Num;
        public string SellerName = "";
        public ushort Currency;            // 0 ACET, 1 gold
        public long Start, Price, BuyOut;  // ACET in 1e-7 units, gold in coupons
        public DateTime End;
        public uint BidderRole; public string BidderName = "";
        public uint Bids, BuyOuts;
        public bool Closed;
        public bool IsVehicle;             // a vehicle (asset id * 10000 + serial), else a bag item
        public uint Kind => IsVehicle ? GoodsId / 10000 : GoodsId;
    }

    public partial class Gateway
    {
        readonly List<AuctionGoods> auctions = new List<AuctionGoods>();
        readonly Dictionary<uint, AuctionGoods> closedAuctions = new Dictionary<uint, AuctionGoods>();
        readonly Dictionary<uint, List<long>[]> priceHistory = new Dictionary<uint, List<long>[]>(); // kind -> [ACET, gold]
        readonly Dictionary<uint, string[]> lastBuyer = new Dictionary<uint, string[]>();
        uint nextAuction = 1;
        public uint MaxAuctionSeconds = 48 * 3600;

        /// <summary>Live listings (tests may read or seed them under Sync).</summary>
        public List<AuctionGoods> Auctions => auctions;

        static uint W(AuctionGoods a, long v) => a.Currency == 0 ? Money.Whole(v) : (uint)v;
        static uint P(AuctionGoods a, long v) => a.Currency == 0 ? Money.Point(v) : 0;
        static long Amount(ushort cur, uint whole, uint point) => cur == 0 ? Money.Of(whole, point) : whole;
        static uint Left(AuctionGoods a) => a.Closed ? 0 : Remaining(a.End, DateTime.UtcNow);

        byte[] Result(byte res, AuctionGoods a = null) =>
            a == null ? Wire.Head(42017).U8(res).ToArray() : Wire.Head(42017).U8(res).U32(a.Uid).U32(W(a, a.Price)).U32(P(a, a.Price)).ToArray();

        void Row(Wire.Writer w, AuctionGoods a) =>
            w.U16(a.Currency).U32(a.GoodsId).U32(W(a, a.Price)).U32(P(a, a.Price)).U32(W(a, a.BuyOut)).U32(P(a, a.BuyOut)).U32(Left(a)).U32(a.Num).U32(a.Uid);

        void PageRow(Wire.Writer w, AuctionGoods a)
        {
            var name = System.Text.Encoding.UTF8.GetBytes(a.SellerName);
            w.U32((uint)name.Length).U16(a.Currency).U32(a.GoodsId).U32(W(a, a.Price)).U32(P(a, a.Price)).U32(W(a, a.BuyOut)).U32(P(a, a.BuyOut))
             .U32(Left(a)).U32(a.Num).U32(a.Uid).Bytes(name);
        }

        void AuctionRequest(Session s, Wire.Reader r)
        {
            var role = s.Role;
            byte handle = r.U8();
            AuctionTimers(DateTime.UtcNow);
            switch (handle)
            {
                case 1: // sell
                {
                    uint goods = r.U32(); ushort cur = r.U16(); uint p = r.U32(), pp = r.U32(), b = r.U32(), bp = r.U32(), secs = r.U32(), num = r.U32();
                    long start = Amount(cur, p, pp), buy = Amount(cur, b, bp);
                    bool isVehicle = role.Vehicles.Contains(goods);
                    if (cur > 1 || num == 0 || start <= 0 || (buy > 0 && buy < start) || (isVehicle && num != 1)) { s.Send(Result(2)); break; }
                    if (!isVehicle && role.BagCount(goods) < num) { s.Send(Result(2)); break; }
                    if (isVehicle) RemoveVehicle(role, goods); else RemoveBagItem(role, goods, num);
                    if (secs == 0) secs = 28800;
                    var a = new AuctionGoods
                    {
                        Uid = nextAuction++, SellerRole = role.RoleId, SellerName = role.Name, GoodsId = goods, IsVehicle = isVehicle, Num = num, Currency = cur,
                        Start = start, Price = start, BuyOut = buy, End = DateTime.UtcNow.AddSeconds(Math.Min(secs, MaxAuctionSeconds))
                    };
                    auctions.Add(a);
                    s.Send(Result(1));
                    break;
                }
                case 2: // bid / buy out
                {
                    uint uid = r.U32(); ushort cur = r.U16(); uint p = r.U32(), pp = r.U32(); r.U32();
                    var a = auctions.FirstOrDefault(x => x.Uid == uid);
                    if (a == null) { s.Send(Result(7)); break; }
                    if (a.SellerRole == role.RoleId) { s.Send(Result(18)); break; }
                    if (cur != a.Currency) { s.Send(Result(26)); break; }
                    long bid = Amount(cur, p, pp);
                    bool buyOut = a.BuyOut > 0 && bid >= a.BuyOut;
                    if (buyOut) bid = a.BuyOut;
                    else
                    {
                        long min = a.BidderRole == 0 ? a.Start : a.Price + Math.Max(1, a.Price / 100);
                        if (bid < min) { s.Send(Result(32)); break; }
                    }
                    long already = a.BidderRole == role.RoleId ? a.Price : 0; // raising one's own bid
                    long need = bid - already;
                    if (cur == 0 ? role.AcetUnits < need : role.Gold < need) { s.Send(Result(cur == 0 ? (byte)13 : (byte)25)); break; }
                    if (a.BidderRole != 0 && a.BidderRole != role.RoleId) Release(a);
                    if (already > 0) Unlock(role, a.Currency, already);
                    Lock(role, a.Currency, bid);
                    bool first = a.Bids == 0;
                    a.Price = bid; a.BidderRole = role.RoleId; a.BidderName = role.Name; a.Bids++;
                    if (buyOut) { a.BuyOuts++; s.Send(Result(20, a)); Settle(a, true); }
                    else s.Send(Result(first ? (byte)6 : (byte)15, a));
                    s.Send(Locks(role));
                    break;
                }
                case 6: case 7: // my sales / my bids
                {
                    var mine = (handle == 6 ? auctions.Where(x => x.SellerRole == role.RoleId) : auctions.Where(x => x.BidderRole == role.RoleId)).Take(500).ToList();
                    var w = Wire.Head(42017).U8(21).U32((uint)mine.Count);
                    foreach (var a in mine)
                    {
                        var name = System.Text.Encoding.UTF8.GetBytes(a.SellerName);
                        w.U32((uint)name.Length).U16((ushort)(handle == 6 ? 0 : 1)).U16(a.Currency).U32(a.GoodsId).U32(W(a, a.Price)).U32(P(a, a.Price))
                         .U32(W(a, a.BuyOut)).U32(P(a, a.BuyOut)).U32(Left(a)).U32(a.Num).U32(a.Uid).Bytes(name);
                    }
                    s.Send(w.ToArray());
                    break;
                }
                case 8: // bidders of one listing
                {
                    uint uid = r.U32();
                    var a = auctions.FirstOrDefault(x => x.Uid == uid) ?? (closedAuctions.TryGetValue(uid, out var c) ? c : null);
                    if (a == null) { s.Send(Result(7)); break; }
                    var name = System.Text.Encoding.UTF8.GetBytes(a.BidderName);
                    s.Send(Wire.Head(42017).U8(22).U32((uint)name.Length).U16(a.Currency).U32(a.Uid).U32(a.GoodsId).U32(W(a, a.Price)).U32(P(a, a.Price))
                        .U32(W(a, a.BuyOut)).U32(P(a, a.BuyOut)).U32(a.Bids).U32(a.BuyOuts).Bytes(name).ToArray());
                    break;
                }
                case 9: case 10: // one page of all listings / of a search
                {
                    uint kind = r.U32(), first = r.U32(), last = r.U32();
                    int per = handle == 9 ? 6 : 4;
                    var list = (handle == 9 ? auctions : auctions.Where(x => x.Kind == kind || x.GoodsId == kind)).OrderBy(x => x.Uid).ToList();
                    var page = list.Skip((int)Math.Min(first, int.MaxValue)).Take(Math.Min(100, Math.Max(0, (int)last - (int)first + 1))).ToList();
                    var w = Wire.Head(42017).U8(handle == 9 ? (byte)23 : (byte)24).U32(last).U32((uint)((list.Count + per - 1) / per)).U32((uint)page.Count);
                    foreach (var a in page) PageRow(w, a);
                    s.Send(w.ToArray());
                    break;
                }
                default: s.Send(Result(2)); break;
            }
        }

        void AuctionListRequest(Session s, Wire.Reader r)
        {
            var role = s.Role;
            byte handle = r.U8();
            uint id = handle == 2 || handle == 3 ? r.U32() : 0;
            AuctionTimers(DateTime.UtcNow);
            var w = Wire.Head(42018).U8(handle);
            switch (handle)
            {
                case 1:
                {
                    var all = auctions.OrderBy(x => x.Uid).Take(1500).ToList(); // one frame holds at most 65535 bytes
                    w.U16((ushort)all.Count);
                    foreach (var a in all) Row(w, a);
                    break;
                }
                case 2:
                {
                    var a = auctions.FirstOrDefault(x => x.Uid == id);
                    if (a == null) { w = Wire.Head(42018).U8(0).U32(id); break; } // ended (settled or expired): the client reloads its page
                    w.U16(1); Row(w, a);
                    break;
                }
                case 3:
                {
                    uint kind = Tables.Tank((int)(id / 10000)) != null && id >= 10000 ? id / 10000 : id;
                    lastBuyer.TryGetValue(kind, out var names);
                    priceHistory.TryGetValue(kind, out var h);
                    w.U32(id).Str16(names?[0] ?? "").Str16(names?[1] ?? "");
                    for (int c = 0; c < 2; c++)
                    {
                        var l = h?[c] ?? new List<long>();
                        w.U16((ushort)l.Count);
                        foreach (var v in l) w.U32(c == 0 ? Money.Whole(v) : (uint)v);
                    }
                    break;
                }
                case 4: s.Send(Locks(role)); return;
                default: w = Wire.Head(42018).U8(0).U32(id); break;
            }
            s.Send(w.ToArray());
        }

        byte[] Locks(Role role) => Wire.Head(42018).U8(4).U32(role.GoldLock).U32(Money.Whole(role.AcetLock)).U32(Money.Point(role.AcetLock)).ToArray();

        static void Lock(Role r, ushort cur, long v) { if (cur == 0) { r.AcetUnits -= v; r.AcetLock += v; } else { r.Gold -= (uint)v; r.GoldLock += (uint)v; } }
        static void Unlock(Role r, ushort cur, long v) { if (cur == 0) { r.AcetLock -= v; r.AcetUnits += v; } else { r.GoldLock -= (uint)v; r.Gold += (uint)v; } }

        /// <summary>Gives the previous bidder their money back.</summary>
        void Release(AuctionGoods a)
        {
            if (!roles.TryGetValue(a.BidderRole, out var prev)) return;
            Unlock(prev, a.Currency, a.Price);
            SendRole(prev, Locks(prev));
        }

        void Deliver(Role to, AuctionGoods a)
        {
            if (to == null) return;
            if (a.IsVehicle) AddVehicle(to, a.GoodsId); else AddBagItem(to, a.GoodsId, a.Num);
        }

        /// <summary>Closes a listing: goods to the top bidder and money to the seller, or goods back to the seller.</summary>
        void Settle(AuctionGoods a, bool boughtOut = false)
        {
            a.Closed = true;
            auctions.Remove(a);
            closedAuctions[a.Uid] = a;
            roles.TryGetValue(a.SellerRole, out var seller);
            if (a.BidderRole != 0 && roles.TryGetValue(a.BidderRole, out var buyer))
            {
                if (a.Currency == 0) buyer.AcetLock -= a.Price; else buyer.GoldLock -= (uint)a.Price;
                Deliver(buyer, a);
                if (seller != null) { if (a.Currency == 0) AddAcet(seller, a.Price); else seller.Gold += (uint)a.Price; }
                if (!priceHistory.TryGetValue(a.Kind, out var h)) priceHistory[a.Kind] = h = new[] { new List<long>(), new List<long>() };
                h[a.Currency].Add(a.Price / Math.Max(1, a.Num));
                if (h[a.Currency].Count > 20) h[a.Currency].RemoveAt(0);
                if (!lastBuyer.TryGetValue(a.Kind, out var n)) lastBuyer[a.Kind] = n = new[] { "", "" };
                n[a.Currency] = buyer.Name;
                SendRole(buyer, Locks(buyer));
                if (!boughtOut) SendRole(buyer, Result(8, a));
                SendRole(seller, Result(3, a));
            }
            else
            {
                Deliver(seller, a);
                SendRole(seller, Result(12));
            }
        }

        void AuctionTimers(DateTime now)
        {
            foreach (var a in auctions.Where(x => x.End <= now).ToList()) Settle(a);
        }
    }
}
