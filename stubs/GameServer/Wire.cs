// Stand-in for the game's servers: little-endian byte layouts and the u16-length + RC4 framing.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public static class Wire
    {
        public sealed class Writer
        {
            readonly List<byte> b = new List<byte>();
            public Writer U8(byte v) { b.Add(v); return this; }
            public Writer U16(ushort v) { b.AddRange(BitConverter.GetBytes(v)); return this; }
            public Writer U32(uint v) { b.AddRange(BitConverter.GetBytes(v)); return this; }
            public Writer U64(ulong v) { b.AddRange(BitConverter.GetBytes(v)); return this; }
            public Writer I32(int v) { b.AddRange(BitConverter.GetBytes(v)); return this; }
            public Writer I64(long v) { b.AddRange(BitConverter.GetBytes(v)); return this; }
            public Writer F32(float v) { b.AddRange(BitConverter.GetBytes(v)); return this; }
            /// <summary>u16 byte length + UTF-8 bytes.</summary>
            public Writer Str16(string s)
            {
                var d = Encoding.UTF8.GetBytes(s ?? "");
                U16((ushort)d.Length); b.AddRange(d); return this;
            }
            public Writer Bytes(byte[] d) { b.AddRange(d); return this; }
            public int Length => b.Count;
            public byte[] ToArray() => b.ToArray();
        }

        public sealed class Reader
        {
            readonly byte[] d;
            public int Pos;
            public Reader(byte[] data, int pos = 0) { d = data; Pos = pos; }
            public int Remaining => d.Length - Pos;
            void Need(int n) { if (n < 0 || Pos + n > d.Length) throw new FormatException("packet too short"); }
            public byte U8() { Need(1); return d[Pos++]; }
            public ushort U16() { Need(2); var v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
            public uint U32() { Need(4); var v = BitConverter.ToUInt32(d, Pos); Pos += 4; return v; }
            public ulong U64() { Need(8); var v = BitConverter.ToUInt64(d, Pos); Pos += 8; return v; }
            public int I32() { Need(4); var v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
            public long I64() { Need(8); var v = BitConverter.ToInt64(d, Pos); Pos += 8; return v; }
            public float F32() { Need(4); var v = BitConverter.ToSingle(d, Pos); Pos += 4; return v; }
            /// <summary>u16 byte length + bytes, read as UTF-8 (the client's Encoding.Default under Mono).</summary>
            public string Str16() { int n = U16(); Need(n); var s = Encoding.UTF8.GetString(d, Pos, n); Pos += n; return s; }
            public byte[] Bytes(int n) { Need(n); var r = new byte[n]; Array.Copy(d, Pos, r, 0, n); Pos += n; return r; }
        }

        /// <summary>u16 total size (2 + body length, plaintext) + RC4(body).</summary>
        public static byte[] Frame(byte[] body, Rc4 enc)
        {
            int size = body.Length + 2;
            if (size > 0xFFFF) throw new ArgumentException("frame too long");
            var f = new byte[size];
            f[0] = (byte)size; f[1] = (byte)(size >> 8);
            Array.Copy(body, 0, f, 2, body.Length);
            enc?.Process(f, 2, body.Length);
            return f;
        }

        /// <summary>Reads one whole frame from a stream; returns its body (still encrypted), or null at end of stream.</summary>
        public static byte[] ReadFrame(System.IO.Stream s)
        {
            var head = ReadExact(s, 2);
            if (head == null) return null;
            int size = head[0] | (head[1] << 8);
            if (size < 4) throw new FormatException("invalid packet size " + size);
            return ReadExact(s, size - 2) ?? throw new FormatException("connection closed inside a frame");
        }

        static byte[] ReadExact(System.IO.Stream s, int n)
        {
            var b = new byte[n];
            for (int got = 0; got < n;)
            {
                int r = s.Read(b, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return b;
        }

        /// <summary>Writer with the common header: u16 packetId, u16 0 (server type), u16 0 (server id), u16 0 (tick).</summary>
        public static Writer Head(ushort packetId) => new Writer().U16(packetId).U16(0).U16(0).U16(0);
    }
}
