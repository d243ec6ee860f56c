/*
 * Groups the iOS local-notification calls under NotificationManager.iOS: scheduling by id and
 * delay, cancelling one or all, and clearing. Every method body is empty, so each call returns at
 * once without effect.
 */
namespace UnityHelper
{
    using System;
    using UnityHelper;

    public static class NotificationManager
    {
        public static class iOS
        {
            public static void ScheduleLocalNotification(long id, string message, TimeSpan delay)
            {

            }

            public static void CancelLocalNotification(long id)
            {
            }

            public static void CancelAllLocalNotifications()
            {

            }

            public static void ClearLocalNotifications()
            {

            }

            private static string NotificationName = "NotificationName";
        }
    }
}
