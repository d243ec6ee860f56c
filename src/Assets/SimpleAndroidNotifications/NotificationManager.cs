/*
 * Icon choices and execute modes for Android notifications. Both enums use default numbering from
 * zero, so reordering members changes their values.
 */
using UnityEngine;

namespace Assets.SimpleAndroidNotifications {
    public enum NotificationIcon {
        Bluemarble, Bell, Biohazard, Clock, Cloud, Coin,
        Crown, Diamond, Dollar, Event, Gear, Heart, Message,
        Power, Return, Save, Search, Skull, Star, Sync, Wrench
    }

    public enum NotificationExecuteMode {
        Inexact,
        Exact,
        ExactAndAllowWhileIdle
    }
}
