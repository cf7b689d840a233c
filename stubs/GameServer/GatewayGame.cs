// Stand-in for the game's gateway (not the real one): garages, vehicle builds, mopping-up missions, vehicle list, ACET logs (41804/41805).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Gateway
    {
        // error codes of GarageResponse (100 + n)
        const byte ErrIndex = 102, ErrAlreadyBuy = 103, ErrInCreate = 104, ErrCreateParam = 105, ErrGarageIndex = 106,
                   ErrInCountDown = 107, ErrNotInCreate = 108, ErrPoorGold = 109, ErrPoorAcet = 110;

        /// <summary>Serials handed out per tank asset id (global across roles).</summary>
        readonly Dictionary<int, int> tankSerials = new Dictionary<int, int>();

        static uint Remaining(DateTime end, DateTime now) { var s = (end - now).TotalSeconds; return s <= 0 ? 0 : (uint)Math.Ceiling(s); }

        void GameState(Session s, Wire.Reader r)
        {
            var role = s.Role;
            byte type = r.U8(), g = r.U8(), item = 0, veh = 0;
            if (type == 2) item = r.U8();
            else if (type == 3 || type == 4 || type == 8 || type == 9) veh = r.U8();
            var now = DateTime.UtcNow;
            byte[] Err(byte code) => Wire.Head(42006).U8(code).U8(g).ToArray();
            switch (type)
            {
                case 0: case 5: s.Send(GarageStatus(role, now)); break;
                case 1: // open garage
                {
                    if (g >= role.Garages.Length) { s.Send(Err(ErrGarageIndex)); break; }
                    if (role.Garages[g].Open) { s.Send(Err(ErrAlreadyBuy)); break; }
                    var row = g < Tables.Garages.Count ? Tables.Garages[g] : null;
                    byte e = Pay(role, (uint)(row?.Gold ?? 0), Money.Of(row?.AcetCost ?? 0));
                    if (e != 0) { s.Send(Err(e)); break; }
                    role.Garages[g].Open = true;
                    s.Send(Wire.Head(42006).U8(1).U8(g).ToArray());
                    break;
                }
                case 2: // mechanic arm (item) production
                {
                    if (g >= role.Garages.Length) { s.Send(Err(ErrGarageIndex)); break; }
                    var gar = role.Garages[g];
                    if (!gar.Open) { s.Send(Err(ErrIndex)); break; }
                    if (gar.ItemEnd.HasValue && gar.ItemEnd.Value > now) { s.Send(Err(ErrInCreate)); break; }
                    var row = item < Tables.Items.Count ? Tables.Items[item] : null;
                    if (row == null && Tables.Items.Count > 0) { s.Send(Err(ErrCreateParam)); break; }
                    byte e = Pay(role, (uint)(row?.Gold ?? 0), Money.Of(row?.AcetCost ?? 0));
                    if (e != 0) { s.Send(Err(e)); break; }
                    uint secs = (uint)Math.Max(1, row?.Time ?? 3600);
                    gar.ItemEnd = now.AddSeconds(secs); gar.ItemIndex = item; gar.ItemNotified = false;
                    // the client indexes its garage arrays with the item byte, so it carries the garage
                    s.Send(Wire.Head(42006).U8(2).U8(g).U8(g).U32(secs).ToArray());
                    break;
                }
                case 3: // build a vehicle
                {
                    if (g >= role.Garages.Length || g >= Math.Max(1, Tables.Garages.Count)) { s.Send(Err(ErrGarageIndex)); break; }
                    var gar = role.Garages[g];
                    if (!gar.Open) { s.Send(Err(ErrIndex)); break; }
                    if (gar.Vehicle >= 0) { s.Send(Err(ErrInCreate)); break; }
                    var vr = VehicleRowOf(g, veh);
                    if (vr == null) { s.Send(Err(ErrCreateParam)); break; }
                    byte e = Pay(role, (uint)vr.Gold, Money.Of(vr.AcetCost), true);
                    if (e != 0) { s.Send(Err(e)); break; }
                    uint secs = Math.Max(1, vr.CreateTime);
                    gar.Vehicle = veh; gar.VehicleEnd = now.AddSeconds(secs); gar.VehicleNotified = false;
                    s.Send(Wire.Head(42006).U8(3).U8(g).U8(veh).U32(secs).ToArray());
                    break;
                }
                case 4: // collect the built vehicle's reward
                {
                    if (g >= role.Garages.Length) { s.Send(Err(ErrGarageIndex)); break; }
                    var gar = role.Garages[g];
                    if (gar.Vehicle < 0) { s.Send(Err(ErrNotInCreate)); break; }
                    if (gar.VehicleEnd > now) { s.Send(Err(ErrInCountDown)); break; }
                    var vr = VehicleRowOf(g, (byte)gar.Vehicle);
                    uint shown = 0;
                    if (vr != null)
                        for (int i = 0; i < vr.Rewards.Count; i++)
                        {
                            var rw = vr.Rewards[i];
                            if (i > 0 && Tables.Tank(rw[2]) != null) { if (GrantVehicle(role, rw[2]) != 0) shown = (uint)rw[2]; }
                            else if (rw[0] == 2) AddAcet(role, Money.Of(rw[2]));
                            else AddGamePoints(role, (uint)Math.Max(0, rw[2]));
                        }
                    byte built = (byte)gar.Vehicle;
                    gar.Vehicle = -1;
                    s.Send(Wire.Head(42006).U8(6).U8(g).U8(built).U32(shown).ToArray());
                    break;
                }
                case 6: // mission state
                {
                    var m = role.Mission;
                    uint cd = m.Vehicle < 0 ? 0 : (m.End <= now ? uint.MaxValue : Remaining(m.End, now));
                    s.Send(Wire.Head(42006).U8(7).U8((byte)Math.Max(0, m.Vehicle)).U32(cd).ToArray());
                    break;
                }
                case 7: // vehicle list
                {
                    var w = Wire.Head(42006).U8(11).U16((ushort)role.Vehicles.Count);
                    foreach (var v in role.Vehicles) w.U32(v);
                    s.Send(w.ToArray());
                    break;
                }
                case 8: // send a vehicle out
                {
                    var m = role.Mission;
                    if (m.Vehicle >= 0) { s.Send(Err(ErrInCreate)); break; }
                    if (veh >= Tables.Missions.Count) { s.Send(Err(ErrCreateParam)); break; }
                    var mr = Tables.Missions[veh];
                    byte e = Pay(role, (uint)mr.Gold, Money.Of(mr.AcetCost));
                    if (e != 0) { s.Send(Err(e)); break; }
                    uint secs = (uint)Math.Max(1, mr.CreateTime);
                    m.Vehicle = veh; m.End = now.AddSeconds(secs); m.Notified = false;
                    s.Send(Wire.Head(42006).U8(8).U8(veh).U32(secs).ToArray());
                    break;
                }
                case 9: // collect the mission reward
                {
                    var m = role.Mission;
                    if (m.Vehicle < 0) { s.Send(Err(ErrNotInCreate)); break; }
                    if (m.End > now) { s.Send(Err(ErrInCountDown)); break; }
                    var mr = Tables.Missions[m.Vehicle];
                    byte idx = (byte)m.Vehicle;
                    m.Vehicle = -1;
                    MissionReward(role, mr, out byte rtype, out uint val, out uint valEx);
                    s.Send(Wire.Head(42006).U8(10).U8(idx).U8(rtype).U32(val).U32(valEx).ToArray());
                    break;
                }
                default: s.Send(Err(ErrIndex)); break;
            }
        }

        VehicleRow VehicleRowOf(int g, byte v) => g < Tables.Garages.Count && v < Tables.Garages[g].Vehicles.Count ? Tables.Garages[g].Vehicles[v] : null;

        /// <summary>Charges one price: the ACET price when set, else the gold price (vehicles: the gold price first, as the
        /// client shows it). Returns 0, or the 109 (gold) / 110 (ACET) error.</summary>
        static byte Pay(Role role, uint gold, long acetUnits, bool goldFirst = false)
        {
            bool useGold = goldFirst ? gold > 0 : acetUnits <= 0;
            if (useGold) { if (role.Gold < gold) return ErrPoorGold; role.Gold -= gold; }
            else { if (role.AcetUnits < acetUnits) return ErrPoorAcet; role.AcetUnits -= acetUnits; }
            return 0;
        }

        byte[] GarageStatus(Role role, DateTime now)
        {
            uint mask = 0;
            for (int i = 0; i < role.Garages.Length; i++) if (role.Garages[i].Open) mask |= 2u << i;
            var w = Wire.Head(42006).U8(0).U32(mask);
            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 5; j++)
                {
                    var gar = role.Garages[i];
                    w.U32(j == 0 && gar.ItemEnd.HasValue ? Remaining(gar.ItemEnd.Value, now) : 0);
                }
            for (int i = 0; i < 5; i++) w.U8((byte)Math.Max(0, role.Garages[i].Vehicle));
            for (int i = 0; i < 5; i++)
            {
                var gar = role.Garages[i];
                w.U32(gar.Vehicle < 0 ? 0 : gar.VehicleEnd <= now ? uint.MaxValue : Remaining(gar.VehicleEnd, now));
            }
            return w.ToArray();
        }

        /// <summary>Gives the role the next serial of a tank asset; returns the vehicle id (asset*10000+serial) or 0 when sold out.</summary>
        uint GrantVehicle(Role role, int tankId)
        {
            var t = Tables.Tank(tankId);
            tankSerials.TryGetValue(tankId, out int used);
            if (t != null && t.Amount > 0 && used >= t.Amount) return 0;
            used++; tankSerials[tankId] = used;
            uint id = (uint)tankId * 10000u + (uint)used;
            AddVehicle(role, id);
            return id;
        }

        void AddVehicle(Role role, uint id)
        {
            role.Vehicles.Add(id);
            SendRole(role, Wire.Head(42006).U8(12).U16(1).U32(id).ToArray());
        }

        void RemoveVehicle(Role role, uint id)
        {
            role.Vehicles.Remove(id);
            SendRole(role, Wire.Head(42006).U8(13).U16(1).U32(id).ToArray());
        }

        void MissionReward(Role role, MissionRow mr, out byte rtype, out uint val, out uint valEx)
        {
            var kinds = new List<byte>();
            if (mr.Points.Any(p => p > 0)) kinds.Add(1);
            if (mr.Acets.Any(a => a > 0)) kinds.Add(2);
            if (mr.Tanks.Any(t => t > 0)) kinds.Add(3);
            rtype = kinds.Count == 0 ? (byte)1 : kinds[rng.Next(kinds.Count)];
            val = 0; valEx = 0;
            if (rtype == 3)
            {
                var ids = mr.Tanks.Where(t => t > 0).ToList();
                int tank = ids[rng.Next(ids.Count)];
                uint vid = GrantVehicle(role, tank);
                if (vid != 0)
                {
                    val = (uint)tank; valEx = vid % 10000;
                    PushSystemMessage(2, "", role.RoleId, val, valEx, role.Name);
                    return;
                }
                rtype = 1; // sold out: points instead
            }
            if (rtype == 2)
            {
                var list = mr.Acets.Where(a => a > 0).ToList();
                long units = Money.Of(list[rng.Next(list.Count)]);
                AddAcet(role, units);
                val = Money.Whole(units); valEx = Money.Point(units);
                PushSystemMessage(3, "", role.RoleId, val, valEx, role.Name);
                return;
            }
            var pts = mr.Points.Where(p => p > 0).ToList();
            val = pts.Count == 0 ? 0 : (uint)pts[rng.Next(pts.Count)];
            AddGamePoints(role, val);
        }

        /// <summary>Countdown pushes: item done (type 4), vehicle built (type 5), mission back (type 9).</summary>
        void GameTimers(Session s, Role role, DateTime now)
        {
            for (int i = 0; i < role.Garages.Length; i++)
            {
                var gar = role.Garages[i];
                if (gar.ItemEnd.HasValue && !gar.ItemNotified && gar.ItemEnd.Value <= now)
                {
                    gar.ItemNotified = true; gar.ItemEnd = null;
                    s.Send(Wire.Head(42006).U8(4).U8((byte)i).U8((byte)i).ToArray());
                }
                if (gar.Vehicle >= 0 && !gar.VehicleNotified && gar.VehicleEnd <= now)
                {
                    gar.VehicleNotified = true;
                    s.Send(Wire.Head(42006).U8(5).U8((byte)i).U8((byte)gar.Vehicle).U32(0).ToArray());
                }
            }
            var m = role.Mission;
            if (m.Vehicle >= 0 && !m.Notified && m.End <= now)
            {
                m.Notified = true;
                s.Send(Wire.Head(42006).U8(9).U8((byte)m.Vehicle).U32(0).ToArray());
            }
        }

        void AcetLog(Session s, Wire.Reader r)
        {
            byte handle = r.U8();
            var w = Wire.Head(42007).U8(handle);
            if (handle == 100)
            {
                var days = s.Role.Days.OrderByDescending(d => d.Date).Take(7).Reverse().ToList();   // oldest first: the client takes the last as today
                w.U16((ushort)days.Count);
                foreach (var d in days) w.U32(d.Date).U32(d.GamePoint).U32(Money.Whole(d.AcetGain)).U32(Money.Point(d.AcetGain));
            }
            else if (handle == 101)
            {
                var dates = roles.Values.SelectMany(x => x.Days).Select(d => d.Date).Distinct().OrderByDescending(d => d).Take(7).ToList();
                w.U16((ushort)dates.Count);
                foreach (var date in dates)
                {
                    var logs = roles.Values.SelectMany(x => x.Days).Where(d => d.Date == date && d.GamePoint > 0).ToList();
                    w.U32(date).U32((uint)logs.Sum(d => (long)d.GamePoint)).U32((uint)logs.Count);
                }
            }
            s.Send(w.ToArray());
        }
    }
}
