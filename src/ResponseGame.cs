/*
 * Turns a packet's JSON text into a response object with Unity's JsonUtility. In the editor it
 * also logs the packet when the client is in replay mode.
 */
using UnityEngine;
using UnityHelper;

public static class ResponseGame
{
    public static T Create<T>(PacketEvent packetEvent) where T : class
    {
        if (Application.isEditor && MonoSingleton<GameClient>.Instance.ReplayMode)
        {
            Debug.LogWarningFormat("<color=magenta>ResponseGame.Create() : Replay Packet ==> ActTime: {0}, Command: {1}, Raw: {2}</color>", packetEvent.ActTime, packetEvent.Command, packetEvent.Raw);
        }

        // The overload below skips the replay log and takes raw JSON directly.
        return JsonUtility.FromJson<T>(packetEvent.Raw);
    }

    public static T Create<T>(string json) where T : class
    {
        return JsonUtility.FromJson<T>(json);
    }
}
