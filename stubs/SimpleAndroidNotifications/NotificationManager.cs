// Stand-in for Simple Android Notifications' NotificationManager and NotificationParams (a Unity plugin
// for Android's local notifications; src/Assets/SimpleAndroidNotifications holds its enums). A desktop
// player has no Android notifications: nothing is scheduled, and cancelling has nothing to cancel.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public bool Sound;
        public bool Vibrate;
        public string LargeIcon;
        public NotificationExecuteMode ExecuteMode;
        public bool Multiline;
        public string CallbackData;
    }

    public static class NotificationManager
    {
        /// <summary>Schedules nothing on this player; returns the notification's id.</summary>
        public static int SendCustom(NotificationParams notificationParams)
        {
            Debug.LogWarning("Simple Android Notifications: no notifications on this platform; \"" + notificationParams.Title + "\" is not scheduled.");
            return notificationParams.Id;
        }

        public static void Cancel(int id)
        {
        }
    }
}
