/*
 * Keeps the wallet form's inputs in static strings filled by the Write methods and checks them for
 * password setup, reset, forgotten-password recovery, trades and transfer confirmation. Each check
 * tests format first, then equality rules, then the phone code against PhoneCode.m_Code. It
 * returns a small integer whose meaning is particular to that method. The fields are static, so
 * values stay until overwritten, and the display scripts read TransAmount and TransID from them
 * directly.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class TransPassjudge : MonoBehaviour {

    /// <summary>
    /// Matches strings made only of ASCII digits, the empty string included, so every check pairs
    /// it with null, empty and Length == 6 tests to demand exactly six digits.
    /// </summary>
    public static Regex reg = new Regex("^[0-9]*$");
    public InputField m_TransAmount;

    public static string TransID;
    public static string TransAmount;
    public static string Old_TransPass;
    public static string TransPass;
    public static string Confirm_TransPass;
    public static string TransPhoneCode;

    public void WriteTransID(string str)
    {
        TransID = str;
    }

    public void WriteTransAmount(string str)
    {
        // Null or empty input leaves TransAmount unchanged; non-numeric text makes double.Parse
        // throw a FormatException.
        if (str != null && str != string.Empty)
        {
            Char spltchar = '.';
            // Going through double drops leading zeros and trailing fraction zeros before padding,
            // e.g. "007.50" becomes "7.5".
            str = double.Parse(str).ToString();
            var num = str.Split(spltchar);

            // TransAmount is updated only when the InputField is assigned and already shows text.
            if (m_TransAmount != null && m_TransAmount.GetComponent<InputField>().text != null && m_TransAmount.GetComponent<InputField>().text != string.Empty)
            {
                // Pads or cuts the fraction to exactly four digits without rounding: "12" gives
                // "12.0000", "3.5" gives "3.5000", and "1.23456" gives "1.2345".
                if (num.Length == 1)
                {
                    m_TransAmount.GetComponent<InputField>().text = str + ".0000";
                    TransAmount = m_TransAmount.GetComponent<InputField>().text;
                }
                else if (num.Length == 2)
                {
                    num[1] = num[1] + "0000";
                    m_TransAmount.GetComponent<InputField>().text = num[0] + "." + num[1].Substring(0, 4);
                    TransAmount = m_TransAmount.GetComponent<InputField>().text;
                }
                else
                {
                    // Any other split count keeps the parsed text without padding.
                    m_TransAmount.GetComponent<InputField>().text = str;
                    TransAmount = m_TransAmount.GetComponent<InputField>().text;
                }
            }
        }
    }

    public void WriteOldTransPass(string str)
    {
        Old_TransPass = str;
    }

    public void WriteTransPass(string str)
    {
        TransPass = str;
    }

    public void WriteConfirmTransPass(string str)
    {
        Confirm_TransPass = str;
    }

    public void WriteTransPhoneCode(string str)
    {
        TransPhoneCode = str;
    }

    /// <summary>
    /// Codes for first-time setup: 1 if either password is missing or not six digits, 2 if they
    /// differ, 3 if the phone code is missing or not equal to PhoneCode.m_Code, and 4 when all
    /// checks pass. For example, "123456" with confirm "123465" and a correct code returns 2.
    /// </summary>
    public static int JudgeFirstPass()
    {
        if (TransPass == null || TransPass == string.Empty ||
            Confirm_TransPass == null || Confirm_TransPass == string.Empty||
            TransPass.Length != 6||
            Confirm_TransPass.Length != 6||
            (!reg.IsMatch(TransPass))||
            (!reg.IsMatch(Confirm_TransPass)))
        {
            return 1;
        }else
        {
            if(TransPass != Confirm_TransPass)
            {
                return 2;
            }else
            {
                if(TransPhoneCode == null || TransPhoneCode == string.Empty || TransPhoneCode != PhoneCode.m_Code)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
        }
    }

    /// <summary>
    /// Codes for a trade: 1 if the password is missing or not six digits, 2 if the phone code is
    /// missing or wrong, 3 on success. The confirm field is not read.
    /// </summary>
    public static int JudgeTradePass()
    {
        if (TransPass == null || TransPass == string.Empty ||
            TransPass.Length != 6||
            !reg.IsMatch(TransPass))
        {
            return 1;   //请填写交易密码或格式不对
        }
        else
        {
            if (TransPhoneCode == null ||  
                TransPhoneCode != PhoneCode.m_Code ||
                TransPhoneCode == string.Empty)
            {
                return 2;   //请填写验证码或验证码不正确
            }
            else
            {
                return 3;//请求成功
            }
        }
    }

    /// <summary>
    /// Codes for a reset: 1 on any missing or malformed field, 2 if the new or confirm password
    /// equals the old one, 3 if new and confirm differ, 4 on a bad phone code, 5 on success. For
    /// example, old "111111" with new and confirm "222222" and a matching code yields 5.
    /// </summary>
    public static int JudgeTransReset()
    {
        if(Old_TransPass == null || Old_TransPass == string.Empty ||
            TransPass == null || TransPass == string.Empty ||
            Confirm_TransPass == null || Confirm_TransPass == string.Empty||
            Old_TransPass.Length != 6 ||
            TransPass.Length != 6 ||
            Confirm_TransPass.Length != 6||
            (!reg.IsMatch(TransPass))||
            (!reg.IsMatch(Confirm_TransPass))||
            (!reg.IsMatch(Old_TransPass)))
        {
            return 1;
        }else
        {
            if(Old_TransPass == TransPass||Old_TransPass == Confirm_TransPass)
            {
                return 2;
            }else
            {
                if(TransPass != Confirm_TransPass)
                {
                    return 3;
                }else
                {
                    if(TransPhoneCode == null|| TransPhoneCode == string.Empty || TransPhoneCode != PhoneCode.m_Code)
                    {
                        return 4;
                    }
                    else
                    {
                        return 5;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns 1 when the target ID or amount is null or empty, else 2; neither value's format is
    /// checked.
    /// </summary>
    public static int TradeConfirm()
    {
        if (TransID == null || TransID == string.Empty||
            TransAmount == null||TransAmount == string.Empty)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// Uses the same 1 to 4 codes as JudgeFirstPass: format, mismatch, phone code, success.
    /// </summary>
    public static int ForgetTransPassword()
    {
        if(TransPass == null ||TransPass == string.Empty||
           Confirm_TransPass == null || Confirm_TransPass == string.Empty||
           TransPass.Length != 6||
           Confirm_TransPass.Length != 6 ||
           (!reg.IsMatch(TransPass))||
           (!reg.IsMatch(Confirm_TransPass))
          )
        {
            return 1;
        }else
        {
            if(TransPass != Confirm_TransPass)
            {
                return 2;
            }else
            {
                if(TransPhoneCode != PhoneCode.m_Code || TransPhoneCode == null || TransPhoneCode == string.Empty)
                {
                    return 3;
                }else
                {
                    return 4;
                }
            }
        }
    }
}
