/*
 * Holds the phone number, the generated and typed verification codes, and the two password entries
 * gathered by ULogin's input setters. It also holds the checks that gate registration and login.
 * The length fields hold byte counts, and each empty check tests only those lengths.
 */
using UnityEngine;
using UnityEngine.UI;
public class UChainRegister
{

    public ushort m_Len_PhoneNumber;
    public string m_strPhoneNumber;
    //验证码相关
    public string m_GeneCode;
    /// <summary>
    /// Set from user input by ULogin.SetCode, then compared with m_GeneCode.
    /// </summary>
    public string m_WriteCode;
    //设置密码
    public ushort m_Len_Password_Old;
    public string m_strPassword_Old;
    public ushort m_Len_Password_New;
    public string m_strPassword_New;

    public UChainRegister()
    {

    }

    /// <summary>
    /// Despite the names, the two fields are the password and its repeat. Equal strings pass,
    /// including two nulls.
    /// </summary>
    public bool CheckPassword()//检查密码是否一致
    {
        if (m_strPassword_Old == m_strPassword_New)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Fails until a code has been generated, so matching empty input cannot pass before SendCode
    /// has run.
    /// </summary>
    public bool CheckCode()
    {
        if (!string.IsNullOrEmpty(m_GeneCode) && m_GeneCode == m_WriteCode)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Tests only the stored byte count, so the setter must have run for the string and its length
    /// to agree.
    /// </summary>
    public bool CheckNullOldPassword()
    {
        if (m_Len_Password_Old == 0)
        {
            return false;
        }
        return true;
    }
    public bool CheckNullNewPassword()
    {
        if (m_Len_Password_New == 0)
        {
            return false;
        }
        return true;
    }
    public bool CheckNullAccount()
    {
        if (m_Len_PhoneNumber == 0)
        {
            return false;
        }
        return true;
    }

}
