using UnityEngine;

/// <summary>
/// Checks the length of the new password input; LoginAndCreate reads the result.
/// </summary>
public class PasswordBitPan : MonoBehaviour
{
    public const int MIN_BIT = 8;
    public const int MAX_BIT = 16;
    /// <summary>
    /// True when the password has MIN_BIT to MAX_BIT characters.
    /// </summary>
    public static bool m_PasswordBit;

    public void CheckPassword(string pass)
    {
        m_PasswordBit = pass != null && pass.Length >= MIN_BIT && pass.Length <= MAX_BIT;
    }
}
