using System;
using Devices;

/// <summary>
/// Local notifications on the phone: tells the player when a tank being built or sent on a
/// mission is ready. Only one "tank ready" notification is kept; each new countdown replaces it.
/// </summary>
public class NotificationManager : INotification
{
    private static NotificationManager m_Instance;

    public static NotificationManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new NotificationManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Title shown on every notification.
    /// </summary>
    public string m_Title = "ACE";

    /// <summary>
    /// Cancels the pending tank notification and, for a running countdown, schedules a new one
    /// seconds from now. 0 (idle) and 4294967295 (already complete) schedule nothing.
    /// </summary>
    public void UpdateTankTime(string content, uint seconds)
    {
        int id = (int)NotificationType.GET_TANK;
        Unregister(id);
        if (seconds == 0 || seconds == uint.MaxValue)
        {
            return;
        }
        Register(id, NotificationType.GET_TANK.ToString(), m_Title, content, DateTime.Now.AddSeconds(seconds), false);
    }

    public void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat)
    {
        ScheduledNotification n = new ScheduledNotification();
        n.Id = id;
        n.Name = name;
        n.Title = title;
        n.Content = content;
        n.FireTime = triggerTime;
        n.Repeat = repeat;
        LocalNotifications.Schedule(n);
    }

    public void Unregister(int id)
    {
        LocalNotifications.Cancel(id);
    }

    public void ClearAll()
    {
        LocalNotifications.CancelAll();
    }

    public void Dispose()
    {
        ClearAll();
    }
}
