// Stand-in for the game's rank server (not the real one): one request, one reply per connection, u16-length framing without RC4.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public class RankServer
    {
        public const ushort ReplyId = 2;   // the request id is 1
        public int MaxRows = 50;
        readonly Server server;
        TcpListener listener;
        volatile bool stopping;

        public RankServer(Server server) { this.server = server; }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (!stopping)
                {
                    TcpClient c;
                    try { c = listener.AcceptTcpClient(); } catch { if (stopping) return; continue; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(c));
                }
            }) { IsBackground = true, Name = "rank-accept" }.Start();
        }

        public void Stop() { stopping = true; try { listener?.Stop(); } catch { } }

        void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    c.ReceiveTimeout = 10000;
                    var st = c.GetStream();
                    var body = Wire.ReadFrame(st);
                    if (body == null) return;
                    var reply = Handle(body);
                    st.Write(reply, 0, reply.Length);
                    st.Flush();
                    Thread.Sleep(50);
                }
                catch (Exception e) { if (!stopping) server?.Log("rank: " + e.Message); }
            }
        }

        /// <summary>Request body (after the length): u16 id, u8 targetType, u8 rankType, u32 roleId, u32 version. Returns the whole framed reply.</summary>
        public byte[] Handle(byte[] body)
        {
            var r = new Wire.Reader(body);
            r.U16(); byte target = r.U8(), type = r.U8(); uint roleId = r.U32(); r.U32();
            var roles = server?.Gateway?.AllRoles() ?? new Role[0];
            Func<Role, long> key = type == 9 ? (Func<Role, long>)(x => x.AcetUnits) : x => x.GamePoint;
            var ranked = (type == 8 || type == 9) ? roles.Where(x => key(x) > 0).OrderByDescending(key).ThenBy(x => x.RoleId).ToList() : new System.Collections.Generic.List<Role>();
            uint Value(Role x) => type == 9 ? x.Acet : x.GamePoint;
            uint Vip(Role x) => type == 9 ? x.AcetPoint : 0;
            var me = roles.FirstOrDefault(x => x.RoleId == roleId);
            int pos = ranked.FindIndex(x => x.RoleId == roleId);
            var w = new Wire.Writer().U16(ReplyId).U8(target).U8(type)
                .U32(pos < 0 ? 0xFFFFFFFFu : (uint)(pos + 1)).U32(me == null ? 0 : Value(me)).U32(me == null ? 0 : Vip(me))
                .U32((uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            var rows = new Wire.Writer(); int n = 0;
            foreach (var x in ranked.Take(MaxRows))
            {
                var row = new Wire.Writer().U32((uint)(n + 1)).U32(x.RoleId).U32(Vip(x)).U32(Value(x)).Str16(x.Name);
                if (w.Length + rows.Length + row.Length + 4 > 4000) break; // the client reads one 4096-byte buffer
                rows.Bytes(row.ToArray()); n++;
            }
            w.U16((ushort)n).Bytes(rows.ToArray());
            return Wire.Frame(w.ToArray(), null);
        }
    }
}
