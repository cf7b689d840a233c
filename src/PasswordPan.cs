using UnityEngine;

/// <summary>
/// Keeps what the password inputs hold (new, confirm, old) in statics for LoginAndCreate; the
/// inputs call the Write methods from onValueChanged/onEndEdit.
/// </summary>
public class PasswordPan : MonoBehaviour
{
    public static string m_strPass1;
    public static string m_strPass2;
    public static string m_strPassOld;
    /// <summary>
    /// True when the new password is not empty and the confirmation equals it.
    /// </summary>
    public static bool m_bOldAndNew;
    /// <summary>
    /// Set by ChangePwMsg: 0 a field is empty, 1 new equals old, 2 new and confirm differ, 3 ok.
    /// </summary>
    public static int PwMsg;

    public void WritePass1(string pass)
    {
        m_strPass1 = pass;
        Compare();
    }

    public void WritePass2(string pass)
    {
        m_strPass2 = pass;
        Compare();
    }

    public void WritePassOld(string pass)
    {
        m_strPassOld = pass;
    }

    static void Compare()
    {
        m_bOldAndNew = !string.IsNullOrEmpty(m_strPass1) && m_strPass1 == m_strPass2;
    }

    public static void ChangePwMsg()
    {
        if (string.IsNullOrEmpty(m_strPassOld) || string.IsNullOrEmpty(m_strPass1) || string.IsNullOrEmpty(m_strPass2))
        {
            PwMsg = 0;
        }
        else if (m_strPass1 == m_strPassOld)
        {
            PwMsg = 1;
        }
        else if (m_strPass1 != m_strPass2)
        {
            PwMsg = 2;
        }
        else
        {
            PwMsg = 3;
        }
    }
}
