/*
 * Holds a token and an open ID together with their byte lengths under Encoding.Default. The Add
 * methods skip values equal to the stored ones, and AddOpenID reports whether it changed anything.
 */
using UnityEngine;
using System.Text;

public class UChainData 
{
    public ushort m_LenToken;
    public string m_strTokenKey;
    public ushort m_LenOpenID;
    public string m_strTokenOpenID;
    
    public void AddToken(string token)
    {
        if (token != m_strTokenKey)
        {
            m_strTokenKey = token;

            byte[] tem = Encoding.Default.GetBytes(token);
            m_LenToken = (ushort)tem.Length;
        }
        
    }
    public bool AddOpenID(string openId)
    {
        if (openId != m_strTokenOpenID)
        {
            m_strTokenOpenID = openId;
            byte[] tem = Encoding.Default.GetBytes(openId);
            m_LenOpenID = (ushort)tem.Length;
            return true;
        }
        return false;
    }
    public bool isbNull()
    {
        // Returns true only when both lengths are nonzero, which means both values have been set
        // to nonempty strings.
        if(m_LenOpenID != 0 && m_LenToken != 0)
        {
            return true;
        }
        return false;
    }
}
