// Stand-in for the game's servers: reading HTML form posts (multipart/form-data or urlencoded) and the real-name RSA fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public static class Forms
    {
        /// <summary>Field name -> raw value bytes (files and plain fields alike).</summary>
        public static Dictionary<string, byte[]> Parse(string contentType, byte[] body)
        {
            var result = new Dictionary<string, byte[]>();
            contentType = contentType ?? "";
            int bi = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (bi >= 0)
            {
                string boundary = contentType.Substring(bi + 9).Split(';')[0].Trim().Trim('"');
                var delim = Encoding.ASCII.GetBytes("--" + boundary);
                int pos = IndexOf(body, delim, 0);
                while (pos >= 0)
                {
                    int start = pos + delim.Length;
                    if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-') break; // closing delimiter
                    int headEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                    if (headEnd < 0) break;
                    string head = Encoding.UTF8.GetString(body, start, headEnd - start);
                    int next = IndexOf(body, delim, headEnd + 4);
                    if (next < 0) break;
                    int end = next - 2; // the CRLF before the delimiter
                    var m = System.Text.RegularExpressions.Regex.Match(head, "(?<![A-Za-z])name=(?:\"([^\"]*)\"|([^;\\s]+))");
                    if (m.Success && end >= headEnd + 4)
                    {
                        var v = new byte[end - headEnd - 4];
                        Array.Copy(body, headEnd + 4, v, 0, v.Length);
                        result[m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value] = v;
                    }
                    pos = next;
                }
            }
            else
            {
                foreach (var pair in Encoding.ASCII.GetString(body).Split('&'))
                {
                    if (pair == "") continue;
                    int eq = pair.IndexOf('=');
                    string k = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                    string v = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                    result[k] = Encoding.UTF8.GetBytes(v);
                }
            }
            return result;
        }

        static int IndexOf(byte[] hay, byte[] needle, int from)
        {
            for (int i = Math.Max(from, 0); i <= hay.Length - needle.Length; i++)
            {
                int j = 0;
                while (j < needle.Length && hay[i + j] == needle[j]) j++;
                if (j == needle.Length) return i;
            }
            return -1;
        }
    }

    /// <summary>Decrypts the real-name fields: Base64 of RSA PKCS#1 v1.5, private key in data/rsa_private.xml.</summary>
    public static class Rsa
    {
        public static string Decrypt(string dataDir, string base64)
        {
            if (string.IsNullOrWhiteSpace(base64)) return null;
            try
            {
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(File.ReadAllText(Path.Combine(dataDir, "rsa_private.xml")));
                    return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(base64.Trim()), false));
                }
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException || e is IOException) { return null; }
        }
    }
}
