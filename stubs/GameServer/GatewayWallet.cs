// Stand-in for the game's gateway (not the real one): the ACET wallet (41808 -> 42010): open, log, create, password, transfer.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace GameServer
{
    public partial class Gateway
    {
        public int MaxTradePasswordTries = 5;
        ulong nextOrder = 1;

        static bool IsMd5(string s) => s != null && Regex.IsMatch(s, "^[0-9a-fA-F]{32}$");
        static bool IsAddress(string s) => s != null && Regex.IsMatch(s, "^0x[0-9a-fA-F]{40}$");

        string NewAddress(uint roleId)
        {
            using (var sha = SHA1.Create())
            {
                var h = sha.ComputeHash(Encoding.UTF8.GetBytes(roleId + ":" + rng.Next() + ":" + DateTime.UtcNow.Ticks));
                return "0x" + string.Concat(h.Select(b => b.ToString("x2")));
            }
        }

        Role RoleOfAddress(string address) => roles.Values.FirstOrDefault(x => x.Wallet.Opened && string.Equals(x.Wallet.Address, address, StringComparison.OrdinalIgnoreCase));

        void WalletRequest(Session s, Wire.Reader r)
        {
            var role = s.Role; var wal = role.Wallet;
            byte handle = r.U8();
            byte[] Code(byte c) => Wire.Head(42010).U8(c).ToArray();
            switch (handle)
            {
                case 0: s.Send(wal.Opened ? Wire.Head(42010).U8(0).Str16(wal.Address).ToArray() : Code(1)); break;
                case 1:
                {
                    var logs = wal.Log.OrderByDescending(l => l.OrderId).Take(50).ToList();
                    var w = Wire.Head(42010).U8(2).U16((ushort)logs.Count);
                    foreach (var l in logs)
                        w.U64(l.OrderId).U32(l.Time).U32(l.Acet).U32(l.AcetPoint).U32(l.SenderRole).U32(l.TargetRole).U8(l.Type).U8(l.Status).Str16(l.Sender).Str16(l.Target);
                    s.Send(w.ToArray());
                    break;
                }
                case 2: // create the wallet with its first trade password
                {
                    string pwd = r.Str16();
                    if (wal.Opened) { s.Send(Code(129)); break; }
                    if (!IsMd5(pwd)) { s.Send(Code(128)); break; }
                    uint cost = (uint)Math.Max(0, Tables.Cost("createWalletGold", 0));
                    if (!TakeGold(role, cost)) { s.Send(Code(142)); break; }
                    wal.Address = NewAddress(role.RoleId); wal.TradePassword = pwd.ToLowerInvariant(); wal.WrongTries = 0;
                    s.Send(Wire.Head(42010).U8(3).Str16(wal.Address).ToArray());
                    break;
                }
                case 3: // change the trade password (old, new)
                {
                    string old = r.Str16(), pwd = r.Str16();
                    if (!wal.Opened) { s.Send(Code(130)); break; }
                    if (!string.Equals(old, wal.TradePassword, StringComparison.OrdinalIgnoreCase)) { s.Send(Code(131)); break; }
                    if (string.Equals(pwd, wal.TradePassword, StringComparison.OrdinalIgnoreCase)) { s.Send(Code(132)); break; }
                    if (!IsMd5(pwd)) { s.Send(Code(128)); break; }
                    wal.TradePassword = pwd.ToLowerInvariant(); wal.WrongTries = 0;
                    s.Send(Code(4));
                    break;
                }
                case 4: // forgotten trade password (proven by the phone code on the client)
                {
                    string pwd = r.Str16();
                    if (!wal.Opened) { s.Send(Code(130)); break; }
                    if (string.Equals(pwd, wal.TradePassword, StringComparison.OrdinalIgnoreCase)) { s.Send(Code(132)); break; }
                    if (!IsMd5(pwd)) { s.Send(Code(128)); break; }
                    wal.TradePassword = pwd.ToLowerInvariant(); wal.WrongTries = 0;
                    s.Send(Code(4));
                    break;
                }
                case 5: s.Send(Wire.Head(42010).U8(10).U8((byte)(wal.Opened && wal.TradePassword != null ? 1 : 0)).ToArray()); break;
                case 6: // check a transfer
                {
                    string target = r.Str16(); uint a = r.U32(), ap = r.U32(), item = ItemIdOfWire(r.U32());
                    var err = CheckTransfer(role, target, Money.Of(a, ap), item, out var to, out var reply);
                    if (err != null) { s.Send(err); break; }
                    wal.LastTarget = to.Wallet.Address; wal.LastTargetRole = to.RoleId;
                    s.Send(Wire.Head(42010).U8(5).Str16(to.Wallet.Address).U32(to.RoleId).U32(a).U32(ap).ToArray());
                    break;
                }
                case 7: // transfer
                {
                    string target = r.Str16(); uint toId = r.U32(), a = r.U32(), ap = r.U32(), item = ItemIdOfWire(r.U32()); string pwd = r.Str16();
                    if (!wal.Opened) { s.Send(Code(1)); break; }
                    if (wal.WrongTries >= MaxTradePasswordTries) { s.Send(Code(137)); break; }
                    if (!string.Equals(pwd, wal.TradePassword, StringComparison.OrdinalIgnoreCase))
                    {
                        wal.WrongTries++;
                        if (wal.WrongTries >= MaxTradePasswordTries) s.Send(Code(137));
                        else s.Send(Wire.Head(42010).U8(136).U8((byte)(MaxTradePasswordTries - wal.WrongTries)).ToArray());
                        break;
                    }
                    long units = Money.Of(a, ap);
                    var err = CheckTransfer(role, target, units, item, out var to, out long fee);
                    if (err != null) { s.Send(err); break; }
                    if (to.RoleId != toId) { s.Send(Code(135)); break; }
                    wal.WrongTries = 0;
                    role.AcetUnits -= units + fee;
                    AddAcet(to, units);
                    if (item != 0) RemoveBagItem(role, item, 1);
                    uint now = NowUnix; ulong order = nextOrder++;
                    var outLog = new WalletLog { OrderId = order, Time = now, Acet = a, AcetPoint = ap, SenderRole = role.RoleId, TargetRole = to.RoleId, Type = 0, Status = 4, Sender = wal.Address, Target = to.Wallet.Address };
                    var inLog = new WalletLog { OrderId = order, Time = now, Acet = a, AcetPoint = ap, SenderRole = role.RoleId, TargetRole = to.RoleId, Type = 1, Status = 4, Sender = wal.Address, Target = to.Wallet.Address };
                    wal.Log.Add(outLog); to.Wallet.Log.Add(inLog);
                    byte[] Done(WalletLog l) => Wire.Head(42010).U8(6).U64(l.OrderId).U32(l.Time).U32(l.TargetRole).U32(l.Acet).U32(l.AcetPoint).U8(l.Type).U8(l.Status).Str16(l.Target).Str16(l.Sender).ToArray();
                    s.Send(Done(outLog));
                    SendRole(to, Done(inLog));
                    Log($"transfer {role.RoleId} -> {to.RoleId}: {a}.{ap:0000000} ACET (fee {fee})");
                    break;
                }
                default: s.Send(Code(128)); break;
            }
        }

        static uint ItemIdOfWire(uint v) { if (v == 0) return 0; uint.TryParse(Convert.ToString(v, 16), out var id); return id; }

        /// <summary>Checks a transfer; returns the error reply, or null (with the target role and the fee).</summary>
        byte[] CheckTransfer(Role role, string target, long units, uint item, out Role to, out long fee)
        {
            to = null; fee = 0;
            byte[] Code(byte c) => Wire.Head(42010).U8(c).ToArray();
            if (Tables.TradeValue("transactionOpen", 1) == 0) return Code(138);
            if (!role.Wallet.Opened) return Code(1);
            if (role.IdCardVerify != 1 && role.IdCardVerify != 2) return Code(144);
            if (!IsAddress(target)) return Code(146);
            if (string.Equals(target, role.Wallet.Address, StringComparison.OrdinalIgnoreCase)) return Code(141);
            to = RoleOfAddress(target);
            if (to == null) return Code(135);
            long min = Math.Max(1, Money.Of(Tables.TradeValue("minTransactionACET", 0)));
            if (item != 0 && role.BagCount(item) < 1) return Code(143);
            var card = item == 0 ? null : Tables.GoodsOf(item);
            if (card != null && card.Value.Count >= 2)
            {
                min = Math.Max(min, Money.Of(card.Value[0]));
                long max = Money.Of(card.Value[1]);
                if (max > 0 && units > max) return Wire.Head(42010).U8(140).U32(Money.Whole(max)).U32(Money.Point(max)).ToArray();
            }
            if (units < min) return Code(133);
            long day = Money.Of(Tables.TradeValue("maxDayTransactionACET", 0));
            uint today0 = (uint)new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeSeconds();
            long sent = role.Wallet.Log.Where(l => l.Type == 0 && l.Time >= today0).Sum(l => Money.Of(l.Acet, l.AcetPoint));
            if (day > 0 && sent + units > day) return Code(139);
            fee = (long)Math.Round(units * Tables.TradeValue("transactionFee", 0));
            if (role.AcetUnits < units + fee) return Code(134);
            return null;
        }
    }
}
