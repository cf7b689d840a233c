/*
 * Persists across scenes and keeps a token and open ID in the static UChainData created in Awake.
 * DelUrl parses both values from a query string, and m_UChain fires only when the open ID changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class UToken : MonoBehaviour {

    public static UChainData m_UCD;
    public UnityEvent m_UChain;
    void Awake()
    {
        m_UCD = new UChainData();
        DontDestroyOnLoad(this.gameObject);
    }

    public static bool GetIsUChain()
    {
        return m_UCD.isbNull(); 
    }

    public static void SetInvoke()
    {
    }

    public void SetToken(string token)
    {
        m_UCD.AddToken(token);
    }

    public void SetOpenId(string openId)
    {
        if (m_UCD.AddOpenID(openId))
        {
            m_UChain.Invoke();
        }
    }

    public void DelUrl(string str)
    {
        // Takes the value after the first '=' in each of the first two '&' parts. For example,
        // "token=abc&openid=xyz" sets token abc, then open ID xyz; shorter input is ignored.
        string[] strs = str.Split('&');
        if (strs.Length < 2) return;
        string[] strToken = strs[0].Split('=');
        string[] strOpenID = strs[1].Split('=');
        if (strToken.Length < 2 || strOpenID.Length < 2) return;
        SetToken(strToken[1]);
        SetOpenId(strOpenID[1]);
    }

    public void GoUchain()
    {
        SceneManager.LoadScene("FileLoad");
    }

}
