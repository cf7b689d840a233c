using System;

/// <summary>
/// The recharge campaign window. While the local time is inside [m_StartTime, m_EndTime) the
/// campaign is open: coupon packages show their promotion badges and the campaign mission table
/// is used. No campaign is set by default.
/// </summary>
public class PayTimeCtrl
{
    /// <summary>
    /// Campaign start (inclusive), local time.
    /// </summary>
    public static DateTime m_StartTime = DateTime.MinValue;

    /// <summary>
    /// Campaign end (exclusive), local time.
    /// </summary>
    public static DateTime m_EndTime = DateTime.MinValue;

    /// <summary>
    /// Whether the coupon promotion is open now.
    /// </summary>
    public static bool m_CoinOpen
    {
        get { return CheckTime(); }
    }

    /// <summary>
    /// True while now is inside the campaign window.
    /// </summary>
    public static bool CheckTime()
    {
        DateTime now = DateTime.Now;
        return now >= m_StartTime && now < m_EndTime;
    }
}
