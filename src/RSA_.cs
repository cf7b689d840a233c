/*
 * Encrypts a string with an RSA public key and returns Base64. CreatRSA loads the key from ReadKey
 * into a new provider on each call. ReadKey walks up from the application directory to find
 * data/rsa_public.xml and caches its text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 用服务器的 RSA 公钥加密 (PKCS#1 v1.5)，返回 Base64。实名认证的字段用它加密。
/// </summary>
public static class RSA_
{
    /// <summary>
    /// 公钥 (RSA ToXmlString(false))，读自程序目录或其上层目录中的 data/rsa_public.xml
    /// </summary>
    private static string m_KeyXml;

    public static string CreatRSA(string str)
    {
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
        {
            rsa.FromXmlString(ReadKey());
            // Null becomes an empty string. Text longer than the key size minus 11 bytes makes
            // Encrypt throw.
            byte[] result = rsa.Encrypt(Encoding.UTF8.GetBytes(str ?? string.Empty), false);
            return Convert.ToBase64String(result);
        }
    }

    private static string ReadKey()
    {
        if (m_KeyXml == null)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Stops at the nearest directory holding the file; passing the root leaves dir null.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "data", "rsa_public.xml")))
            {
                dir = dir.Parent;
            }
            if (dir == null)
            {
                throw new FileNotFoundException("RSA public key data/rsa_public.xml not found above " + AppDomain.CurrentDomain.BaseDirectory);
            }
            m_KeyXml = File.ReadAllText(Path.Combine(dir.FullName, "data", "rsa_public.xml"));
        }
        return m_KeyXml;
    }
}
