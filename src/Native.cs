using UnityEngine;

/// <summary>
/// Calls into the phone's native side: the device id that a guest (device) login uses as its
/// login id, and the native log view.
/// </summary>
public static class Native
{
    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// Shows the native log on a phone; a desktop player has no native log view, and Unity's own
    /// log is switched by RootManager.LogEnabled.
    /// </summary>
    public static void showLog()
    {
    }
}
