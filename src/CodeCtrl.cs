/*
 * Sends a six-digit verification code by text message through an HTTP JSON endpoint and returns
 * the same code to the caller. SendCode gets the code from RandomString, which builds it from
 * NextDigit's cryptographic random digits. It puts the code into a fixed, already percent-encoded
 * message body and starts the PhonePost coroutine. It returns the code at once, before the request
 * finishes. PhonePost signs the request with an MD5 of the user id, a fixed digit block, the
 * password and a timestamp, posts the JSON, and logs the reply only on status 200.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// 验证码
/// </summary>
public class CodeCtrl : MonoBehaviour
{

    private string m_url = "http://203.0.113.10:8086/sms/v2/std/single_send";
    private string m_userid = "SMS_USER_ID"; //用户名
    private string m_password = "SMS_PASSWORD"; //秘钥
    private string m_sign = "示例科技"; //签名
    private string m_Letter = "0123456789";
    string m_strRandom = string.Empty;
    string m_strWrite = string.Empty;

    /// <summary>
    /// Static, so the static NextDigit can use it and every code from every instance draws from
    /// this one generator.
    /// </summary>
    private static readonly RNGCryptoServiceProvider m_Rng = new RNGCryptoServiceProvider();

    /// <summary>
    /// 生成6为验证码
    /// </summary>
    /// <returns></returns>
    public string RandomString()
    {
        string t_Str = string.Empty;
        // Each pass appends one digit character, so the result is six characters with leading
        // zeros kept, for example "042917".
        for (int i = 0; i < 6; i++)
        {
            int t_Range = NextDigit();
            t_Str += m_Letter.Substring(t_Range, 1);
        }

        if (t_Str != string.Empty)
        {
            return t_Str;
        }
        throw (new Exception("Phone Code 26"));
    }

    private static int NextDigit()
    {
        byte[] t_Byte = new byte[1];
        do
        {
            m_Rng.GetBytes(t_Byte);
        }
        while (t_Byte[0] >= 250);
        return t_Byte[0] % 10;
    }

    public string SendCode(string mobile)
    {
        m_strRandom = RandomString();

        // Only the six digits are spliced between the two fixed, already percent-encoded halves of
        // the message.
        string pszMsg = "%c4%fa%b5%c4%d1%e9%d6%a4%c2%eb%ca%c7%a3%ba" + m_strRandom + "%a3%ac%d3%d0%d0%a7%ca%b1%bc%e45%b7%d6%d6%d3%a1%a3%c7%eb%ce%f0%cf%f2%c8%ce%ba%ce%c8%cb%cc%e1%b9%a9%c4%fa%ca%d5%b5%bd%b5%c4%d1%e9%d6%a4%c2%eb";

        StartCoroutine(PhonePost(mobile, pszMsg));
        // The code is returned while the send is still pending; ULogin keeps it as the value that
        // CheckCode compares the typed code against.
        return m_strRandom;
    }


    /// <summary>
    /// 发送短信
    /// </summary>
    /// <param name="pszMobis">电话号码</param>
    /// <param name="pszMsg">验证码</param>
    public IEnumerator PhonePost(string pszMobis, string pszMsg)
    {
        // Server type 7 switches the endpoint to the local machine, and the change stays in m_url
        // for later sends from this component.
        if (JFSocket.m_serverType == 7)
            m_url = "http://127.0.0.1:8086/sms/v2/std/single_send"; // 本机
        UnityWebRequest request = new UnityWebRequest(m_url, "POST");

        JsonData vJsonData = new JsonData();
        vJsonData["userid"] = m_userid;
        // Ten digits made of month, day, hour, minute and second, each zero-padded to two places
        // (3 becomes "03"). The same string goes into the hash and the timestamp field, so the two
        // agree.
        string t_StrTime = string.Format("{0:D2}{1:D2}{2:D2}{3:D2}{4:D2}", System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
        string t_StrJEval = m_userid + "00000000" + m_password + t_StrTime;
        vJsonData["pwd"] = LoginAndCreate.Md5Sum(t_StrJEval);
        vJsonData["mobile"] = pszMobis;
        vJsonData["content"] = pszMsg;
        vJsonData["timestamp"] = t_StrTime;
        vJsonData["svrtype"] = "SMS001";
        vJsonData["exno"] = "0006";
        vJsonData["custid"] = "SMS_CUST_ID";
        vJsonData["exdata"] = "exdata000002";
        // Encoded with the platform's default encoding, not a fixed one, before being sent as the
        // raw request body.
        byte[] postBytes = System.Text.Encoding.Default.GetBytes(vJsonData.ToJson());

        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        UnityEngine.Debug.Log(request.uploadHandler.contentType);
        yield return request.SendWebRequest();
        // Any other status code ends the coroutine with no log of the body.
        if (request.responseCode == 200)
        {

            UnityEngine.Debug.Log(request.downloadHandler.text);

        }
        request.Dispose();
    }
}
