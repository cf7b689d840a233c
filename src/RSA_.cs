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
    /// 公钥文件 (RSA ToXmlString(false))。为空时找程序目录及其上层目录中的 data/rsa_public.xml
    /// </summary>
    public static string KeyPath;

    private static string m_KeyXml;
    private static string m_KeyFrom;

    public static string CreatRSA(string str)
    {
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
        {
            rsa.FromXmlString(ReadKey());
            byte[] result = rsa.Encrypt(Encoding.UTF8.GetBytes(str ?? string.Empty), false);
            return Convert.ToBase64String(result);
        }
    }

    private static string ReadKey()
    {
        string path = KeyPath;
        if (string.IsNullOrEmpty(path))
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "data", "rsa_public.xml")))
            {
                dir = dir.Parent;
            }
            if (dir == null)
            {
                throw new FileNotFoundException("RSA public key data/rsa_public.xml not found above " + AppDomain.CurrentDomain.BaseDirectory);
            }
            path = Path.Combine(dir.FullName, "data", "rsa_public.xml");
        }
        if (m_KeyXml == null || m_KeyFrom != path)
        {
            m_KeyXml = File.ReadAllText(path);
            m_KeyFrom = path;
        }
        return m_KeyXml;
    }
}
