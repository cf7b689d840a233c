// Stand-in for the game's servers: the account ("JF") server: register, login, token login, password change.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>TCP account server. Each request frame gets one whole reply frame, written with one Send;
    /// RC4 state is fresh per connection and direction (Keys.AccountSend in, Keys.AccountRecv out).</summary>
    public class AccountServer
    {
        readonly Server server;
        TcpListener listener;
        volatile bool stopping;

        public AccountServer(Server s) { server = s; }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "account-accept" }.Start();
        }

        public void Stop() { stopping = true; try { listener?.Stop(); } catch { } }

        void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); } catch { if (stopping) return; continue; }
                new Thread(() => Serve(c)) { IsBackground = true, Name = "account-conn" }.Start();
            }
        }

        void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    c.NoDelay = true;
                    c.ReceiveTimeout = 60000;
                    var stream = c.GetStream();
                    var dec = new Rc4(Keys.AccountSend);
                    var enc = new Rc4(Keys.AccountRecv);
                    while (!stopping)
                    {
                        var body = Wire.ReadFrame(stream);
                        if (body == null) return;
                        dec.Process(body, 0, body.Length);
                        var reply = Handle(body);
                        if (reply == null) continue;
                        c.Client.Send(Wire.Frame(reply, enc)); // the client reads exactly one Receive
                    }
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is FormatException || e is ObjectDisposedException)
                {
                    if (!stopping && !(e is IOException)) server.Log("account: " + e.Message);
                }
            }
        }

        /// <summary>Answers one decrypted request body (starting at the packet id); null for unknown ids.</summary>
        public byte[] Handle(byte[] body)
        {
            var r = new Wire.Reader(body);
            ushort id = r.U16(); r.U16(); r.U16(); r.U16();
            switch (id)
            {
                case 22001: return Login(r);
                case 22002: return Register(r);
                case 22003: return ChangePassword(r);
                default: server.Log("account: unknown packet " + id); return null;
            }
        }

        byte[] Login(Wire.Reader r)
        {
            r.U16(); // center type
            ushort platform = r.U16();
            string account = r.Str16(), password = r.Str16(), version = r.Str16();
            string mac = r.Str16(); r.Str16(); // pc ip
            string token = r.Str16(), openId = "";
            if (platform == 3) openId = r.Str16();
            // u64 bigAccountIDClient, i64 loginTime, u32 serverID, u8 isAdult, u8 vipType, u8 phoneLogin, u32 expired follow (unused)
            var acc = server.Accounts;
            byte result;
            if (version != server.Version) result = 6;
            else if (platform == 3 && account == "")
            {
                // UChain token login: the token's openId must be tied to an account that has a phone.
                if (token == "" || openId == "") result = 33;
                else
                {
                    acc.SetToken(openId, token);
                    account = acc.AccountOfOpenId(openId);
                    if (account == null || acc.Get(account)?.Phone == "") result = 37;
                    else { acc.Touch(account); result = 0; }
                }
            }
            else if (platform == 3)
            {
                // UChain "register and enter": phone + password, tied to the token's openId; a new phone is created.
                result = acc.Exists(account) ? acc.CheckLogin(account, password) : acc.Register(account, password, account) == 0 ? acc.CheckLogin(account, password) : (byte)2;
                if (result == 0 && openId != "") { acc.LinkOpenId(openId, account); if (token != "") acc.SetToken(openId, token); }
            }
            else result = account == "" ? (byte)1 : acc.CheckLogin(account, password);
            server.Log($"account: login '{account}' platform {platform} version '{version}' mac '{mac}' -> {result}");
            return LoginReply((byte)platform, result, account);
        }

        byte[] LoginReply(byte platform, byte result, string account)
        {
            bool ok = result == 0 || result == 8 || result == 3;
            var acc = server.Accounts;
            uint role = ok ? acc.RoleIdOf(account) : 0;
            var w = Wire.Head(23001).U8(platform).U8(result).U32(role).U32(ok ? acc.RandOf(account) : 0).U8(0);
            if (ok) w.I32(Server.GatewayPort).Str16("127.0.0.1").U64(role).Str16(account);
            return w.ToArray();
        }

        byte[] Register(Wire.Reader r)
        {
            r.U16(); // center type
            ushort platform = r.U16();
            string phone = r.Str16(), password = r.Str16(), version = r.Str16();
            r.Str16(); r.Str16(); // mac, pc ip
            string idNo = r.Str16(), name = r.Str16(), invite = r.Str16();
            r.U8(); // phoneLogin
            string openId = r.Remaining >= 2 ? r.Str16() : "";
            var acc = server.Accounts;
            if (version != server.Version) return Log(RegisterReply(5, phone), phone, platform, 5);
            if (platform == 3)
            {
                // UChain registration (ULogin): answered with a 23001 login reply when the phone ends up tied to the openId.
                if (openId == "" || !Accounts.IsAccountName(phone)) return Log(RegisterReply(19, phone), phone, platform, 19);
                byte res;
                if (acc.Exists(phone))
                {
                    res = password == "" ? (byte)0 : acc.CheckLogin(phone, password);
                    if (res != 0) return Log(RegisterReply(11, phone), phone, platform, 11);
                }
                else if (password == "") return Log(RegisterReply(29, phone), phone, platform, 29); // set a password first
                else if ((res = acc.Register(phone, password, phone, idNo, name, invite, openId)) != 0) return Log(RegisterReply(res, phone), phone, platform, res);
                acc.LinkOpenId(openId, phone);
                acc.Touch(phone);
                server.Log($"account: uchain register '{phone}' openId '{openId}' -> login 0");
                return LoginReply(3, 0, phone);
            }
            byte result = acc.Register(phone, password, phone, idNo, name, invite);
            if (result == 0) acc.Touch(phone);
            return Log(RegisterReply(result, phone), phone, platform, result);
        }

        byte[] Log(byte[] reply, string account, int platform, int result)
        {
            server.Log($"account: register '{account}' platform {platform} -> {result}");
            return reply;
        }

        byte[] RegisterReply(byte result, string account)
        {
            bool ok = result == 0 || result == 7;
            var acc = server.Accounts;
            uint role = ok ? acc.RoleIdOf(account) : 0;
            var w = Wire.Head(23002).U8(result).U32(role).U64(role).U32(ok ? acc.RandOf(account) : 0).U8(0);
            if (ok) w.I32(Server.GatewayPort).Str16("127.0.0.1");
            return w.ToArray();
        }

        byte[] ChangePassword(Wire.Reader r)
        {
            byte type = r.U8();
            string account = r.Str16();
            ushort lenOld = r.U16();
            string old = lenOld == 0 ? "" : System.Text.Encoding.UTF8.GetString(r.Bytes(lenOld));
            string nw = r.Str16();
            byte result = type == 1 || type == 2 ? server.Accounts.ChangePassword(account, old, nw, type == 2) : (byte)3;
            server.Log($"account: {(type == 1 ? "forget" : "change")} password '{account}' -> {result}");
            return Wire.Head(23003).U8(result).ToArray();
        }
    }
}
