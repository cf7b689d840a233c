// Stand-in for the game's servers: the RC4 stream cipher of the client's PacketSecurity, and its four keys.
namespace GameServer
{
    /// <summary>Textbook RC4 (KSA over a 256-byte key, then PRGA); the state carries on across calls.</summary>
    public sealed class Rc4
    {
        readonly byte[] s = new byte[256];
        int x, y;

        public Rc4(byte[] key)
        {
            for (int i = 0; i < 256; i++) s[i] = (byte)i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + key[i % key.Length]) & 0xFF;
                (s[i], s[j]) = (s[j], s[i]);
            }
        }

        public void Process(byte[] buf, int offset, int count)
        {
            for (int k = offset; k < offset + count; k++)
            {
                x = (x + 1) & 0xFF;
                byte tx = s[x];
                y = (y + tx) & 0xFF;
                byte ty = s[y];
                s[x] = ty; s[y] = tx;
                buf[k] ^= s[(tx + ty) & 0xFF];
            }
        }
    }

    /// <summary>The client's four 256-byte keys (SecurityCode); all zeros like the client's placeholders.</summary>
    public static class Keys
    {
        public static byte[] AccountSend = new byte[256]; // account server, client -> server
        public static byte[] AccountRecv = new byte[256]; // account server, server -> client
        public static byte[] GatewaySend = new byte[256]; // gateway, client -> server
        public static byte[] GatewayRecv = new byte[256]; // gateway, server -> client
    }
}
