// Stand-in for the game's gateway (not the real one): gift codes and the lottery (41809), rename (41810), CDK activation (41811).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class GiftCode
    {
        public string Code;
        public int UsesLeft = 1;
        public DateTime? ExpiresUtc;
        public bool Invalid;                 // reward withdrawn
        public List<MailAttachment> Rewards = new List<MailAttachment>();
    }

    public class Cdk { public string Code; public bool Expired; public uint UsedBy; }

    public partial class Gateway
    {
        readonly Dictionary<string, GiftCode> giftCodes = new Dictionary<string, GiftCode>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Cdk> cdks = new Dictionary<string, Cdk>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Lottery boxes: gift ids 6, 7, 8 and the game points each needs.</summary>
        public uint[] LotteryThresholds = { 200, 2000, 20000 };
        public bool LotteryOpen = true;
        /// <summary>Each box's prize by level 1-6 as the game's SetRewardIndex labels it: ACET, or a tank of tank.xml
        /// (光辉坦克 10001, 幽灵坦克 10002, 堡垒坦克 10003, 50霸道 10004).</summary>
        static readonly int[][] LotteryPrizes = { new[] { 88, 68, 28, 18, 8, 2 }, new[] { 10001, 10002, 188, 88, 28, 8 }, new[] { 10004, 10001, 10002, 10003, 666, 88 } };

        public GiftCode AddGiftCode(string code, int uses = 1, DateTime? expiresUtc = null, params MailAttachment[] rewards)
        {
            lock (Sync)
            {
                var g = new GiftCode { Code = code, UsesLeft = uses, ExpiresUtc = expiresUtc };
                if (rewards != null) g.Rewards.AddRange(rewards);
                giftCodes[code] = g;
                return g;
            }
        }

        public Cdk AddCdk(string code, bool expired = false)
        {
            lock (Sync) { var c = new Cdk { Code = code, Expired = expired }; cdks[code] = c; return c; }
        }

        static byte[] Gift(byte value, byte lev = 0, byte rtype = 0, uint v = 0, uint id = 0) => Wire.Head(42012).U8(value).U8(lev).U8(rtype).U32(v).U32(id).ToArray();

        void GiftRequest(Session s, Wire.Reader r)
        {
            var role = s.Role;
            byte handle = r.U8();
            if (handle == 0)
            {
                string code = r.Str16().Trim();
                byte res;
                if (!giftCodes.TryGetValue(code, out var g)) res = 1;
                else if (g.ExpiresUtc.HasValue && g.ExpiresUtc.Value <= DateTime.UtcNow) res = 3;
                else if (role.GiftCodesUsed.Contains(g.Code)) res = 4;
                else if (g.UsesLeft <= 0) res = 2;
                else if (g.Invalid) res = 6;
                else
                {
                    g.UsesLeft--; role.GiftCodesUsed.Add(g.Code);
                    res = (byte)(AddMail(role.RoleId, "Gift code " + g.Code, "Gift code reward", g.Rewards.ToArray()) == null ? 5 : 0);
                }
                s.Send(Gift(res));
            }
            else if (handle == 1)
            {
                if (!LotteryOpen) { s.Send(Gift(7)); return; }
                var w = Wire.Head(42012).U8(15).U8(0).U8(0).U32(0).U32(0).U16(3);
                for (uint i = 0; i < 3; i++)
                {
                    uint id = 6 + i;
                    uint state = role.LotteryDrawn.Contains(id) ? 13u : role.GamePoint >= LotteryThresholds[i] ? 9u : 10u;
                    w.U32(id).U32(state).U32(role.LotteryDrawn.Contains(id) ? 1u : 0u).U32(0).U32(role.GamePoint);
                }
                s.Send(w.ToArray());
            }
            else if (handle == 2)
            {
                uint id = r.U32(); r.U16();
                if (!LotteryOpen) { s.Send(Gift(7)); return; }
                if (id < 6 || id > 8) { s.Send(Gift(14)); return; }
                if (role.LotteryDrawn.Contains(id)) { s.Send(Gift(13, 0, 0, 0, id)); return; }
                if (role.GamePoint < LotteryThresholds[id - 6]) { s.Send(Gift(10, 0, 0, 0, id)); return; }
                role.LotteryDrawn.Add(id);
                byte lev; int prize;
                do { lev = (byte)rng.Next(1, 7); prize = LotteryPrizes[id - 6][lev - 1]; }
                while (prize > 9999 && GrantVehicle(role, prize) == 0);     // a sold-out tank is drawn again
                if (prize > 9999) { s.Send(Gift(11, lev, 3, (uint)prize, id)); return; }
                uint acet = (uint)prize;
                AddAcet(role, Money.Of(acet, 0));
                s.Send(Gift(11, lev, 2, acet, id));
                PushSystemMessage(4, "", role.RoleId, acet, 0, role.Name);
            }
            else s.Send(Gift(14));
        }

        void RenameRequest(Session s, Wire.Reader r)
        {
            var role = s.Role;
            byte handle = r.U8(); string name = r.Str16().Trim();
            byte res;
            if (name.Length == 0 || name.Length > 16 || name.Any(char.IsWhiteSpace)) res = 5;
            else if (NameTaken(name, 0)) res = 2;
            else if (handle == 0) res = 8;
            else if (handle == 1)
            {
                uint fee = role.RenameCount == 0 ? 0 : (uint)Math.Max(0, Tables.Cost("renameFee", 0));
                if (!TakeGold(role, fee)) res = 7;
                else { role.Name = name; role.RenameCount++; res = 1; }
            }
            else res = 6;
            s.Send(Wire.Head(42013).U8(res).Str16(res == 1 ? role.Name : name).ToArray());
        }

        void CdkRequest(Session s, Wire.Reader r)
        {
            var role = s.Role;
            r.U8(); string account = r.Str16(); string code = r.Str16().Trim();
            byte res;
            if (role.CdkActive) res = 3;
            else if (!cdks.TryGetValue(code, out var c) || (role.Account != "" && account != "" && account != role.Account)) res = 1;
            else if (c.Expired || (c.UsedBy != 0 && c.UsedBy != role.RoleId)) res = 2;
            else { c.UsedBy = role.RoleId; role.CdkActive = true; res = 0; }
            s.Send(Wire.Head(42015).U8(res).ToArray());
        }
    }
}
