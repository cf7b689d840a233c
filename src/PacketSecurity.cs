/*
 * Encrypts and decrypts packet bytes with RC4. SetSecurityKey resets the counters and builds the
 * 256-entry permutation in key from the key bytes. Encode or Decode then XORs each byte with the
 * keystream produced from that permutation. SetSecurityKey must run before the first Encode or
 * Decode. When m_type is not 1, the bytes are copied through unchanged.
 */
using UnityEngine;
using System.Security.Cryptography;
//数据加密 
#region DATA ENCODE

public class PacketSecurity {
	//rc4秘钥就不用修改了
    private uint m_type = 1;
    /// <summary>
    /// Holds the permutation in data plus the x and y counters that RC4 reads at its start and
    /// writes back at its end.
    /// </summary>
    rc4_key_st key;

    public PacketSecurity() {
        m_type = 1;
        key = new rc4_key_st();
    }

    uint GetKeyType() {
        return m_type;
    }
    void SetKeyType(uint type) {
        m_type = type;
    }

    /// <summary>
    /// Performs one key-scheduling step: it swaps data[n] with data[id2], where id2 accumulates the
    /// key byte and data[n] modulo 256. id1 walks the key bytes and wraps to 0 at the end of
    /// keyData; with a 3-byte key it runs 0, 1, 2, 0 and so on. An empty keyData throws
    /// IndexOutOfRangeException on its first read.
    /// </summary>
    private void SK_LOOP(ref uint[] data, uint n, ref uint temp, ref uint id1, ref uint id2, byte[] keyData) {
        temp = data[n];
        id2 = (keyData[id1] + temp + id2) & 0xFF;
        if ((id1 = id1 + 1) == (uint)keyData.Length) id1 = 0;
        data[n] = data[id2];
        data[id2] = temp;
    }

    public void SetSecurityKey(uint len, byte[] data) {
        uint a = 0;
        uint b;
        uint c;
        uint d;
        key.x = 0;
        key.y = 0;
        b = 0; c = 0;
        // Starts from the identity permutation 0 to 255 before the key is mixed in.
        for (d = 0; d < 256; d++) {
            key.data[d] = d;
        }
        // Each pass runs four steps, and 64 passes visit all 256 entries exactly once, in order.
        for (d = 0; d < 256; d += 4) {
            SK_LOOP(ref key.data, d + 0, ref a, ref b, ref c, data);
            SK_LOOP(ref key.data, d + 1, ref a, ref b, ref c, data);
            SK_LOOP(ref key.data, d + 2, ref a, ref b, ref c, data);
            SK_LOOP(ref key.data, d + 3, ref a, ref b, ref c, data);
        }
    }

    private void LOOP(ref uint[] data, ref byte inValue, ref byte outValue, ref uint x, ref uint y, ref uint tx, ref uint ty) {
        // Advances x, moves y by data[x], swaps the two entries, then XORs the input byte with the
        // entry at (tx + ty) & 0xFF. The & 0xFF keeps every index within 0 to 255.
        x = (x + 1) & 0xFF; tx = data[x]; ty = data[y = (tx + y) & 0xFF]; data[x] = ty; data[y] = tx; outValue = (byte)(data[(tx + ty) & 0xFF] ^ inValue);
    }

    private void RC4_LOOP(ref uint[] data, ref byte[] dataIn, ref byte[] dataOut, ref uint index, ref uint x, ref uint y, ref uint tx, ref uint ty, uint nouseindex) {
        uint i = index;
        LOOP(ref data, ref dataIn[i], ref dataOut[i], ref x, ref y, ref tx, ref ty);
        index = index + 1;
    }

    private void RC4(rc4_key_st key, uint len, byte[] indata, ref byte[] outdata) {
        uint x, y, xx = 0, yy = 0, i;
        x = key.x;
        y = key.y;
        uint index = 0;
        // Bytes are processed eight at a time for len >> 3 rounds, then len & 7 single bytes
        // follow. For len = 19 that is two rounds of eight and then three bytes. Both arrays need
        // at least len elements, and len = 0 touches neither array.
        i = len >> 3;
        if (i > 0) {
            for (; ; ) {
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 0);
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 1);
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 2);
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 3);
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 4);
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 5);
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 6);
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 7);
                if ((i = i - 1) == 0) break;
            }
        }
        i = len & 7;
        if (i > 0) {
            for (; ; ) {
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 0);
                if ((i = i - 1) == 0) break;
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 1);
                if ((i = i - 1) == 0) break;
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 2);
                if ((i = i - 1) == 0) break;
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 3);
                if ((i = i - 1) == 0) break;
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 4);
                if ((i = i - 1) == 0) break;
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 5);
                if ((i = i - 1) == 0) break;
                RC4_LOOP(ref key.data, ref indata, ref outdata, ref index, ref x, ref y, ref xx, ref yy, 6);
                if ((i = i - 1) == 0) break;
            }
        }
        key.x = x;
        key.y = y;
    }

    public void Encode(byte[] inData, uint len, ref byte[] outData) {
        // XOR with the keystream is its own inverse, so Encode and Decode make the identical RC4
        // call.
        if (m_type == 1) {
            RC4(key, len, inData, ref outData);
        }
        else {
            Debug.Log("Encode Error");
            System.Array.Copy(inData, 0, outData, 0, len);
        }
    }

    public void Decode(byte[] inData, uint len, byte[] outData) {
        if (m_type == 1) {
            RC4(key, len, inData, ref outData);
        }
        else {
            Debug.Log("Decode Error");
            System.Array.Copy(inData, 0, outData, 0, len);
        }
    }
}
#endregion DATA ENCODE
