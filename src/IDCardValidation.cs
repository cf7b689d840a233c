using System;
using System.Globalization;

/// <summary>
/// Checks a PRC resident ID number: 18 digits (region, birth date yyyyMMdd, sequence, mod-11
/// check digit, X for 10) or the old 15 digits (region, birth date yyMMdd in the 1900s, sequence).
/// </summary>
public class IDCardValidation
{
    /// <summary>
    /// The first two digits: province-level region codes.
    /// </summary>
    static readonly int[] m_Provinces = { 11, 12, 13, 14, 15, 21, 22, 23, 31, 32, 33, 34, 35, 36, 37, 41, 42, 43, 44, 45, 46, 50, 51, 52, 53, 54, 61, 62, 63, 64, 65, 71, 81, 82, 91 };
    static readonly int[] m_Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
    const string m_CheckCodes = "10X98765432";

    public bool CheckIDCard(string id)
    {
        if (id == null)
        {
            return false;
        }
        id = id.Trim();
        if (id.Length == 18)
        {
            return CheckIDCard18(id);
        }
        if (id.Length == 15)
        {
            return CheckIDCard15(id);
        }
        return false;
    }

    bool CheckIDCard18(string id)
    {
        for (int i = 0; i < 17; i++)
        {
            if (id[i] < '0' || id[i] > '9')
            {
                return false;
            }
        }
        if (!CheckRegion(id) || !CheckBirth(id.Substring(6, 8)))
        {
            return false;
        }
        int sum = 0;
        for (int i = 0; i < 17; i++)
        {
            sum += (id[i] - '0') * m_Weights[i];
        }
        return char.ToUpperInvariant(id[17]) == m_CheckCodes[sum % 11];
    }

    bool CheckIDCard15(string id)
    {
        for (int i = 0; i < 15; i++)
        {
            if (id[i] < '0' || id[i] > '9')
            {
                return false;
            }
        }
        return CheckRegion(id) && CheckBirth("19" + id.Substring(6, 6));
    }

    bool CheckRegion(string id)
    {
        int province = (id[0] - '0') * 10 + (id[1] - '0');
        return Array.IndexOf(m_Provinces, province) >= 0;
    }

    /// <summary>
    /// yyyyMMdd: a real date from 1900 up to today.
    /// </summary>
    bool CheckBirth(string date)
    {
        DateTime birth;
        if (!DateTime.TryParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth))
        {
            return false;
        }
        return birth.Year >= 1900 && birth <= DateTime.Today;
    }
}
