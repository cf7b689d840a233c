/*
 * Builds the server address from JFSocket.m_serverType and posts the identity-verification form
 * with the legacy WWW API. It hands the outcome to HttpMsgBack through static fields: the reply
 * text goes to HttpMsg, and a transport error sets HttpMsgBack.b_HttpError. Init must run before
 * SendRealNameOne, or the field-initialiser URLs are used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpRealName : MonoBehaviour
{
    protected string m_Head = string.Empty;

    protected string m_Url_Q = "http://192.168.1.135:8081/appServer/identity/uid";

    protected string m_Url = "http://192.168.1.135:8081/appServer/identity/authentication";

    protected WWW www;


    /// <summary>
    /// HttpMsgBack.Update reads and then empties this each frame; a non-empty value means a reply
    /// that has not been handled yet.
    /// </summary>
    public static string HttpMsg;



    public void Init()
    {
        // A server type outside 1 to 7 leaves m_Head at its previous value, which is empty on a
        // new object.
        if (JFSocket.m_serverType == 1)
        {
            m_Head = "203.0.113.10";
        }
        else if (JFSocket.m_serverType == 2)
        {
            m_Head = "192.168.1.25";
        }
        else if (JFSocket.m_serverType == 3)
        {
            m_Head = "192.168.1.25";
        }
        else if (JFSocket.m_serverType == 4)
        {
            m_Head = "192.168.1.25";
        }
        else if (JFSocket.m_serverType == 5)
        {
            m_Head = "203.0.113.20";
        }
        else if (JFSocket.m_serverType == 6)
        {
            m_Head = "192.168.1.25";
        }
        else if (JFSocket.m_serverType == 7)
        {
            m_Head = "127.0.0.1"; // 本机
        }


        m_Url_Q = "http://" + m_Head + ":8081/appServer/identity/uid";

        m_Url = "http://" + m_Head + ":8081/appServer/identity/authentication";
    }

    /// <summary>
    /// Runs as a coroutine. It sends the three image byte arrays and the role ID passed through
    /// RSA_.CreatRSA, as token alone and as "id#id" for uid. The name and ID strings are sent as
    /// the caller prepared them.
    /// </summary>
    public IEnumerator SendRealNameOne(byte[] IDFile, byte[] FaceFile, byte[] HandFile, string realName, string realID)
    {
        WWWForm form = new WWWForm();
        form.AddBinaryData("imageZ", IDFile);
        form.AddBinaryData("imageF", FaceFile);
        form.AddBinaryData("imageHand", HandFile);
        form.AddField("token", RSA_.CreatRSA(PeopleData.GetInstance().m_Attribute.m_dwRoleID.ToString()));
        form.AddField("uid", RSA_.CreatRSA(PeopleData.GetInstance().m_Attribute.m_dwRoleID.ToString() + "#" + PeopleData.GetInstance().m_Attribute.m_dwRoleID.ToString()));
        form.AddField("realName", realName);
        form.AddField("realID", realID);
        // The using block disposes the request after the yield resumes and the result has been
        // read.
        using (www = new WWW(m_Url, form))
        {
            yield return www;

            // Only one of the two statics is set per request, so HttpMsgBack sees either an error
            // or a reply.
            if (www.error != null)
            {
                HttpMsgBack.b_HttpError = true;
            }
            else
            {
                HttpMsg = www.text;
            }
        }
    }

}
