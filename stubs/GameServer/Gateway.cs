// Stand-in for the game's gateway (not the real one): TCP sessions on 127.0.0.1, RC4 framing, login/role/lobby, ping, pushes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public partial class Gateway
    {
        public sealed class Session
        {
            internal Socket Sock;
            internal Rc4 In = new Rc4(Keys.GatewaySend), Out = new Rc4(Keys.GatewayRecv);
            readonly object sendLock = new object();
            public uint RoleId;          // proven by 41801 (account rand)
            public ulong BigAccountId;
            public Role Role;            // set once logged in / created
            public bool InLobby;
            public volatile bool Closed;

            public void Send(byte[] body)
            {
                lock (sendLock)
                {
                    if (Closed) return;
                    try { Sock.Send(Wire.Frame(body, Out)); } catch { Close(); }
                }
            }

            public void Close()
            {
                Closed = true;
                try { Sock.Shutdown(SocketShutdown.Both); } catch { }
                try { Sock.Close(); } catch { }
            }
        }

        readonly Server server;
        /// <summary>Lock around all role state (tests may take it while seeding).</summary>
        public readonly object Sync = new object();
        public GatewayTables Tables = new GatewayTables();
        readonly Dictionary<uint, Role> roles = new Dictionary<uint, Role>();
        readonly Dictionary<uint, Session> online = new Dictionary<uint, Session>();
        readonly List<Session> sessions = new List<Session>();
        readonly Random rng = new Random();
        TcpListener listener;
        Timer timer;
        volatile bool stopping;

        /// <summary>Daily-ranking reward factors (1st, 2nd, 3rd, 4th..end4, ..end5, ..end6) sent with the lobby entry.</summary>
        public float[] RankRewards = { 10f, 5f, 3f, 1f, 0.5f, 0.1f };
        public ushort[] RankRewardEnds = { 10, 50, 100 };

        public Gateway(Server server) { this.server = server; }

        void Log(string s) => server?.Log("gateway: " + s);

        public void Start(int port)
        {
            Tables = GatewayTables.Load(server?.DataDir, server == null ? (Action<string>)null : server.Log);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "gateway-accept" }.Start();
            timer = new Timer(_ => Tick(), null, 1000, 1000);
        }

        public void Stop()
        {
            stopping = true;
            try { timer?.Dispose(); } catch { }
            try { listener?.Stop(); } catch { }
            DropAll();
        }

        void AcceptLoop()
        {
            while (!stopping)
            {
                Socket s;
                try { s = listener.AcceptSocket(); } catch { if (stopping) return; continue; }
                var ses = new Session { Sock = s };
                s.NoDelay = true;
                lock (Sync) sessions.Add(ses);
                new Thread(() => ReceiveLoop(ses)) { IsBackground = true, Name = "gateway-session" }.Start();
            }
        }

        void ReceiveLoop(Session s)
        {
            var buf = new byte[8192];
            var pending = new List<byte>();
            try
            {
                while (!s.Closed)
                {
                    int n = s.Sock.Receive(buf);
                    if (n <= 0) break;
                    for (int i = 0; i < n; i++) pending.Add(buf[i]);
                    while (pending.Count >= 2)
                    {
                        int size = pending[0] | (pending[1] << 8);
                        if (size < 4) throw new FormatException("invalid frame size " + size);
                        if (pending.Count < size) break;
                        var body = pending.GetRange(2, size - 2).ToArray();
                        pending.RemoveRange(0, size);
                        s.In.Process(body, 0, body.Length);
                        Handle(s, body);
                    }
                }
            }
            catch (Exception e) { if (!s.Closed && !stopping) Log("session closed: " + e.Message); }
            finally { Drop(s); }
        }

        void Drop(Session s)
        {
            s.Close();
            lock (Sync)
            {
                sessions.Remove(s);
                if (s.Role != null && online.TryGetValue(s.Role.RoleId, out var cur) && cur == s) online.Remove(s.Role.RoleId);
            }
        }

        void Handle(Session s, byte[] body)
        {
            var r = new Wire.Reader(body);
            ushort id = r.U16();
            r.Pos = 8;
            lock (Sync)
            {
                try
                {
                    switch (id)
                    {
                        case 41801: RoleLogin(s, r); break;
                        case 41802: CreateRole(s, r); break;
                        case 41803: EnterLobby(s, r); break;
                        case 41806: Ping(s, r); break;
                        case 41815: if (s.Role != null) s.Role.InBackground = r.U8() == 0; break;
                        default:
                            if (s.Role == null) { Log("request " + id + " before login ignored"); break; }
                            switch (id)
                            {
                                case 41804: GameState(s, r); break;
                                case 41805: AcetLog(s, r); break;
                                case 41807: MailRequest(s, r); break;
                                case 41808: WalletRequest(s, r); break;
                                case 41809: GiftRequest(s, r); break;
                                case 41810: RenameRequest(s, r); break;
                                case 41811: CdkRequest(s, r); break;
                                case 41812: s.Send(BagReply(s.Role)); break;
                                case 41813: AuctionRequest(s, r); break;
                                case 41814: AuctionListRequest(s, r); break;
                                default: Log("unknown request id " + id); break;
                            }
                            break;
                    }
                }
                catch (Exception e) { Log("bad request " + id + ": " + e.Message); }
                SyncAllAttrs();
            }
        }

        // ---------------------------------------------------------------- login, role, lobby

        void RoleLogin(Session s, Wire.Reader r)
        {
            r.U8(); r.U32(); r.U32();                 // connect type, client version, center type
            uint roleId = r.U32(); ulong big = r.U64(); uint rand = r.U32(); byte indulge = r.U8();
            r.Str16(); r.Str16(); r.U8(); r.Str16(); r.Str16(); // mac, pcip, platform, channel, site
            var account = server?.Accounts.AccountOfRole(roleId);
            byte result;
            if (account == null || rand == 0 || server.Accounts.RandOf(account) != rand) result = 3;   // not proven by the account server
            else if (!roles.ContainsKey(roleId)) result = 1;                                           // new role: the client creates it
            else result = 0;
            if (result != 3) { s.RoleId = roleId; s.BigAccountId = big; }
            var w = Wire.Head(42001).U8(result).U32(roleId).U64(big);
            if (result == 0)
            {
                var role = roles[roleId];
                role.BigAccountId = big; role.Account = account;
                BindSession(s, role);
                w.U8(role.Avatar).U64(role.ExitAvatar).U8(role.Force).U8(0).U8(indulge).U8((byte)(role.FirstGame ? 1 : 0))
                 .Str16(role.Name).U8(role.RenameCount);
            }
            s.Send(w.ToArray());
            Log($"role login {roleId} -> {result}");
        }

        void CreateRole(Session s, Wire.Reader r)
        {
            uint roleId = r.U32(); byte force = r.U8(), avatar = r.U8(); r.U8();
            string name = r.Str16().Trim();
            byte result = 0;
            if (s.RoleId == 0 || roleId != s.RoleId) result = 4;        // no proven login for this role
            else if (roles.ContainsKey(roleId)) result = 3;             // exists already
            else if (name.Length > 16) result = 5;                      // invalid name
            else if (name.Length > 0 && NameTaken(name, 0)) result = 2; // name taken
            Role role = null;
            if (result == 0)
            {
                role = CreateRole(roleId, name.Length > 0 ? name : null);
                role.Force = force; role.Avatar = avatar; role.ExitAvatar = 1UL << (avatar & 63);
                role.BigAccountId = s.BigAccountId;
                role.Account = server?.Accounts.AccountOfRole(roleId) ?? "";
                BindSession(s, role);
            }
            s.Send(Wire.Head(42003).U8(result).U32(roleId).Str16(role?.Name ?? name).U8(role?.Avatar ?? avatar).ToArray());
            Log($"create role {roleId} '{role?.Name ?? name}' -> {result}");
        }

        void EnterLobby(Session s, Wire.Reader r)
        {
            var code = Encoding.ASCII.GetString(r.Bytes(6)).TrimEnd('\0', ' ');
            var role = s.Role;
            var w = Wire.Head(42005).U8((byte)(role == null ? 1 : 0));
            if (role != null)
            {
                if (code.Length == 6 && role.InvitedBy == "" && code != role.InviteCode && roles.Values.Any(x => x.InviteCode == code)) role.InvitedBy = code;
                var v = server?.Accounts.VerifiedOf(role.RoleId) ?? 0;
                if (v != 0) role.IdCardVerify = v;
                role.FirstGame = false;
                s.InLobby = true;
                role.Sent = AttrValues(role);
            }
            var a = role ?? new Role();
            w.U32(a.RoleId).Str16(a.Name).U8(a.Level).U8(a.Avatar).U32(a.Acet).U32(a.AcetPoint).U32(a.Gold).U32(a.GamePoint).U64(a.ReaderCoin).U8(a.IdCardVerify);
            for (int i = 0; i < 6; i++) w.F32(i < RankRewards.Length ? RankRewards[i] : 0f);
            for (int i = 0; i < 3; i++) w.U16(i < RankRewardEnds.Length ? RankRewardEnds[i] : (ushort)0);
            var inv = Encoding.ASCII.GetBytes((a.InviteCode ?? "").PadRight(6, '\0').Substring(0, 6));
            w.Bytes(inv).U8((byte)Math.Min(255, role == null ? 0 : InvitedCount(role)));
            s.Send(w.ToArray());
        }

        void Ping(Session s, Wire.Reader r)
        {
            uint time = r.U32(); uint roleId = r.U32();
            byte handle = (byte)(s.Role != null && s.Role.RoleId == roleId ? 0 : 1);
            uint now = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (s.Role != null) s.Role.PingTime = now;
            s.Send(Wire.Head(42008).U8(handle).U32(now).ToArray());
        }

        void BindSession(Session s, Role role)
        {
            if (online.TryGetValue(role.RoleId, out var old) && old != s) KickSession(old);
            s.Role = role; s.InLobby = false;
            online[role.RoleId] = s;
        }

        void KickSession(Session old)
        {
            old.Send(Wire.Head(42001).U8(2).U32(old.Role?.RoleId ?? old.RoleId).U64(old.BigAccountId).ToArray());
            if (old.Role != null) online.Remove(old.Role.RoleId);
            old.Role = null;
            ThreadPool.QueueUserWorkItem(_ => { Thread.Sleep(300); old.Close(); });
        }

        bool NameTaken(string name, uint except) => roles.Values.Any(x => x.RoleId != except && string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));

        int InvitedCount(Role role)
        {
            int n = roles.Values.Count(x => x.InvitedBy == role.InviteCode);
            if (server != null)
                foreach (var name in server.Accounts.Names())
                {
                    var acc = server.Accounts.Get(name);
                    if (acc != null && acc.InviteCode == role.InviteCode && !(roles.TryGetValue(acc.RoleId, out var x) && x.InvitedBy == role.InviteCode)) n++;
                }
            return n;
        }

        static string InviteCodeOf(uint roleId)
        {
            const string digits = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            var sb = new StringBuilder();
            ulong v = roleId * 2654435761UL;
            for (int i = 0; i < 6; i++) { sb.Append(digits[(int)(v % 32)]); v /= 32; }
            return sb.ToString();
        }

        // ---------------------------------------------------------------- public members for tests / the program

        /// <summary>The role with this id, or null.</summary>
        public Role RoleOf(uint roleId) { lock (Sync) return roles.TryGetValue(roleId, out var r) ? r : null; }

        /// <summary>Creates (or returns) a role; an empty name gets a free default name.</summary>
        public Role CreateRole(uint roleId, string name = null)
        {
            lock (Sync)
            {
                if (roles.TryGetValue(roleId, out var have)) return have;
                if (string.IsNullOrEmpty(name))
                {
                    name = "ACE" + (roleId % 1000000).ToString("000000");
                    for (int i = 1; NameTaken(name, roleId); i++) name = "ACE" + (roleId % 1000000).ToString("000000") + "_" + i;
                }
                var role = new Role { RoleId = roleId, Name = name, InviteCode = InviteCodeOf(roleId), Account = server?.Accounts.AccountOfRole(roleId) ?? "" };
                roles[roleId] = role;
                return role;
            }
        }

        public Role[] AllRoles() { lock (Sync) return roles.Values.ToArray(); }

        public bool IsOnline(uint roleId) { lock (Sync) return online.ContainsKey(roleId); }

        public int SessionCount { get { lock (Sync) return sessions.Count; } }

        /// <summary>42011 to one role (toRole) or to every role in the lobby (toRole 0).</summary>
        public void PushSystemMessage(byte eventType, string message, uint eventRoleId = 0, uint value = 0, uint valueEx = 0, string eventRoleName = "", uint toRole = 0)
        {
            var body = Wire.Head(42011).U8(eventType).U32(eventRoleId).U32(value).U32(valueEx).Str16(eventRoleName ?? "").Str16(message ?? "").ToArray();
            SendTo(toRole, body);
        }

        /// <summary>42014 chat text (type 7) to one role or to all.</summary>
        public void PushChat(string message, uint toRole = 0) => SendTo(toRole, Wire.Head(42014).U8(7).Str16(message ?? "").ToArray());

        /// <summary>Kicks a logged-in role as "logged in elsewhere" (42001 result 2), then closes its session.</summary>
        public void Kick(uint roleId) { lock (Sync) if (online.TryGetValue(roleId, out var s)) KickSession(s); }

        /// <summary>Closes every session (the clients reconnect).</summary>
        public void DropAll()
        {
            Session[] all;
            lock (Sync) { all = sessions.ToArray(); sessions.Clear(); online.Clear(); }
            foreach (var s in all) s.Close();
        }

        void SendTo(uint toRole, byte[] body)
        {
            lock (Sync)
            {
                if (toRole != 0) { if (online.TryGetValue(toRole, out var s)) s.Send(body); }
                else foreach (var s in online.Values) if (s.InLobby) s.Send(body);
            }
        }

        void SendRole(Role role, byte[] body) { if (role != null && online.TryGetValue(role.RoleId, out var s)) s.Send(body); }

        // ---------------------------------------------------------------- attributes, money, timers

        static uint[] AttrValues(Role r) => new uint[] { r.Level, r.Acet, r.AcetPoint, r.Gold, r.GamePoint, r.IdCardVerify };
        static readonly uint[] AttrTypes = { 1, 5, 6, 7, 62, 1000 };

        /// <summary>Sends 42004 with every attribute that changed since the last one the client saw.</summary>
        void SyncAttr(Role r)
        {
            if (!online.TryGetValue(r.RoleId, out var s) || !s.InLobby) return;
            var now = AttrValues(r);
            if (r.Sent == null) { r.Sent = now; return; }
            var w = new Wire.Writer(); int n = 0;
            for (int i = 0; i < now.Length; i++) if (now[i] != r.Sent[i]) { w.U32(AttrTypes[i]).U32(now[i]); n++; }
            r.Sent = now;
            if (n > 0) s.Send(Wire.Head(42004).U16((ushort)n).Bytes(w.ToArray()).ToArray());
        }

        void SyncAllAttrs() { foreach (var s in online.Values.ToArray()) if (s.Role != null) SyncAttr(s.Role); }

        static uint Today => uint.Parse(DateTime.Now.ToString("yyyyMMdd"));

        DayLog TodayLog(Role r)
        {
            uint d = Today;
            var log = r.Days.FirstOrDefault(x => x.Date == d);
            if (log == null) { log = new DayLog { Date = d }; r.Days.Add(log); if (r.Days.Count > 30) r.Days.RemoveAt(0); }
            return log;
        }

        void AddGamePoints(Role r, uint n) { if (n == 0) return; r.GamePoint += n; TodayLog(r).GamePoint += n; }
        void AddAcet(Role r, long units) { if (units <= 0) return; r.AcetUnits += units; TodayLog(r).AcetGain += units; }
        static bool TakeAcet(Role r, long units) { if (units <= 0) return true; if (r.AcetUnits < units) return false; r.AcetUnits -= units; return true; }
        static bool TakeGold(Role r, uint n) { if (r.Gold < n) return false; r.Gold -= n; return true; }

        void Tick()
        {
            if (stopping) return;
            lock (Sync)
            {
                try
                {
                    var now = DateTime.UtcNow;
                    foreach (var s in online.Values.ToArray())
                    {
                        var role = s.Role;
                        if (role == null || !s.InLobby) continue;
                        GameTimers(s, role, now);
                        var v = server?.Accounts.VerifiedOf(role.RoleId) ?? 0;
                        if (v != 0 && v != role.IdCardVerify) role.IdCardVerify = v;
                    }
                    AuctionTimers(now);
                    SyncAllAttrs();
                }
                catch (Exception e) { Log("timer: " + e.Message); }
            }
        }
    }
}
