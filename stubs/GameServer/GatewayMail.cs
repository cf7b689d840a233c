// Stand-in for the game's gateway (not the real one): mail with attachments (41807) and the bag (41812, 42016/42019 pushes).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Gateway
    {
        uint nextMailId = 1, nextUniqueItem = 1;

        static uint NowUnix => (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        /// <summary>The client reads item ids as uint.Parse(hex(id)), so 70040001 travels as 0x70040001.</summary>
        static uint WireItemId(uint id) => Convert.ToUInt32(id.ToString(), 16);

        /// <summary>Adds a mail to a role (and pushes it when online). Returns null when the role does not exist.</summary>
        public Mail AddMail(uint roleId, string title, string content, params MailAttachment[] attachments)
        {
            lock (Sync)
            {
                if (!roles.TryGetValue(roleId, out var role)) return null;
                var m = new Mail { Id = nextMailId++, Title = title ?? "", Content = content ?? "", SendTime = NowUnix };
                if (attachments != null) m.Attachments.AddRange(attachments.Where(a => a != null).Take(12));
                role.Mails.Add(m);
                if (online.TryGetValue(roleId, out var s) && s.InLobby) s.Send(MailList(2, new[] { m }));
                return m;
            }
        }

        byte[] MailList(byte kind, IList<Mail> mails)
        {
            var w = Wire.Head(42009).U8(kind).U16((ushort)mails.Count);
            uint now = NowUnix;
            foreach (var m in mails)
                w.U8(m.Status).U8((byte)(m.HasAttachment ? 1 : 0)).U32(m.BoxType).U32(m.Id).U32(m.SendTime)
                 .U32(m.SendTime + m.ExistTime > now ? m.SendTime + m.ExistTime - now : 0).Str16(m.Title).Str16(m.Content);
            return w.ToArray();
        }

        void MailRequest(Session s, Wire.Reader r)
        {
            var role = s.Role;
            byte type = r.U8();
            uint box = 0, id = 0;
            if (type == 7 || type == 3) { box = r.U32(); id = r.U32(); }
            uint now = NowUnix;
            role.Mails.RemoveAll(m => m.SendTime + m.ExistTime <= now);
            var mail = role.Mails.FirstOrDefault(m => m.Id == id && (byte)m.BoxType == (byte)box);
            switch (type)
            {
                case 1: case 2: s.Send(MailList(1, role.Mails.OrderByDescending(m => m.SendTime).Take(200).ToList())); break;
                case 7:
                {
                    var w = Wire.Head(42009).U8(3);
                    if (mail == null) { w.U8(0).U32(1).U32(box).U32(id).U8(0).U32(0).U32(0).Str16(""); s.Send(w.ToArray()); break; }
                    if (mail.Status == 1) mail.Status = 2;
                    var att = mail.Status == 3 ? new List<MailAttachment>() : mail.Attachments;
                    w.U8(mail.Status).U32(0).U32(mail.BoxType).U32(mail.Id).U8((byte)att.Count).U32(att.Count > 0 ? 2u : 0u).U32(mail.SendTime).Str16(mail.Content);
                    foreach (var a in att)
                    {
                        w.U32(a.Type);
                        for (int k = 0; k < 4; k++) w.U32(a.Type == 1 && k == 1 ? WireItemId(a.Param[1]) : a.Param[k]);
                    }
                    s.Send(w.ToArray());
                    break;
                }
                case 3: case 4:
                {
                    uint result;
                    if (mail == null) result = 7;
                    else if (!mail.HasAttachment) result = 4;
                    else
                    {
                        foreach (var a in mail.Attachments) Apply(role, a);
                        mail.Status = 3; result = 0;
                    }
                    s.Send(Wire.Head(42009).U8(4).U8(mail?.Status ?? 0).U32(result).U32(box).U32(id).ToArray());
                    break;
                }
                case 5: case 6: // delete read mails without pending attachments
                    role.Mails.RemoveAll(m => m.Status != 1 && !m.HasAttachment);
                    s.Send(MailList(1, role.Mails.OrderByDescending(m => m.SendTime).Take(200).ToList()));
                    break;
                default: Log("mail request type " + type + " ignored"); break;
            }
        }

        /// <summary>Gives an attachment / reward to a role.</summary>
        void Apply(Role role, MailAttachment a)
        {
            switch (a.Type)
            {
                case 1: AddBagItem(role, a.Param[1], Math.Max(1, a.Param[0])); break;
                case 2: GrantVehicle(role, (int)a.Param[0]); break;
                case 4: role.Gold += a.Param[0]; break;
                case 5: AddGamePoints(role, a.Param[0]); break;
                case 6: AddAcet(role, Money.Of(a.Param[0], a.Param[1])); break;
            }
        }

        byte[] BagReply(Role role)
        {
            var w = Wire.Head(42016).U32(1).U16((ushort)role.Bag.Count);
            foreach (var b in role.Bag) Slot(w, b);
            return w.ToArray();
        }

        static void Slot(Wire.Writer w, BagItem b) => w.U32(b.Slot).U32(b.Num).U32(b.Remain).U32(b.UniqueId).U32(WireItemId(b.ItemId)).U32(b.StartTime);

        void PushBag(Role role, int opType, uint value, uint itemId, IList<BagItem> slots)
        {
            var w = Wire.Head(42019).U32(4).I32(opType).U32(value).U32(WireItemId(itemId)).U16((ushort)slots.Count);
            foreach (var b in slots) Slot(w, b);
            SendRole(role, w.ToArray());
        }

        /// <summary>Adds items to the bag (stacking on a slot with the same item) and pushes the change.</summary>
        public void AddBagItem(Role role, uint itemId, uint num)
        {
            lock (Sync)
            {
                var b = role.Bag.FirstOrDefault(x => x.ItemId == itemId);
                if (b == null)
                {
                    uint slot = 0;
                    while (role.Bag.Any(x => x.Slot == slot)) slot++;
                    b = new BagItem { Slot = slot, ItemId = itemId, UniqueId = nextUniqueItem++, StartTime = NowUnix };
                    role.Bag.Add(b);
                }
                b.Num += num;
                PushBag(role, 1, num, itemId, new[] { b });
            }
        }

        /// <summary>Takes items from the bag; false (nothing taken) when there are not enough.</summary>
        public bool RemoveBagItem(Role role, uint itemId, uint num)
        {
            lock (Sync)
            {
                if (role.BagCount(itemId) < num) return false;
                var changed = new List<BagItem>();
                uint total = num;
                foreach (var b in role.Bag.Where(x => x.ItemId == itemId).ToList())
                {
                    if (num == 0) break;
                    uint take = Math.Min(num, b.Num);
                    b.Num -= take; num -= take; changed.Add(b);
                    if (b.Num == 0) role.Bag.Remove(b);
                }
                PushBag(role, 2, total, itemId, changed);
                return true;
            }
        }
    }
}
