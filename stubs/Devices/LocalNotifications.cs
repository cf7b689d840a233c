// Stand-in for a device (not a real phone): the phone's local notification service, which only records what is scheduled.
using System;
using System.Collections.Generic;

namespace Devices
{
    /// <summary>One notification waiting on the device.</summary>
    public class ScheduledNotification
    {
        public int Id;
        public string Name;
        public string Title;
        public string Content;
        public DateTime FireTime;
        public bool Repeat;
    }

    /// <summary>The device's list of scheduled local notifications; one per id.</summary>
    public static class LocalNotifications
    {
        static readonly List<ScheduledNotification> s_List = new List<ScheduledNotification>();

        /// <summary>A copy of what is scheduled now, in scheduling order.</summary>
        public static List<ScheduledNotification> Scheduled
        {
            get { lock (s_List) return new List<ScheduledNotification>(s_List); }
        }

        /// <summary>Schedules n, replacing any notification with the same id.</summary>
        public static void Schedule(ScheduledNotification n)
        {
            lock (s_List)
            {
                s_List.RemoveAll(x => x.Id == n.Id);
                s_List.Add(n);
            }
        }

        public static void Cancel(int id)
        {
            lock (s_List) s_List.RemoveAll(x => x.Id == id);
        }

        public static void CancelAll()
        {
            lock (s_List) s_List.Clear();
        }
    }
}
