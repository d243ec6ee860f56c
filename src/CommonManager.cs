/*
 * Downloads replay data over HTTP in a coroutine, showing a waiting indicator while the request
 * runs, then parses the bytes and either starts replay playback or shows an error toast.
 * LoadReplay saves its callback in a field, and ReplayRequestComplete reads it, calls it with the
 * final result and clears it. If a second LoadReplay starts before the first finishes, it
 * overwrites that shared callback. LoadReplay is an iterator, so it only runs when it is driven as
 * a coroutine.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Collections;
using UnityHelper;

[Persistent(true)]
public sealed class CommonManager : MonoSingleton<CommonManager>
{
    // Callback
    UnityAction<bool> OnLoadReplayCallback = null;

    // ----------------------------------------------------------------------------

#region LoadReplay
    // Replay Load
    public IEnumerator LoadReplay(string url, UnityAction<bool> callback = null)
    {
        // Kept in a field because ReplayRequestComplete, not this method, invokes it.
        OnLoadReplayCallback = callback;

        // The using block disposes the request once the coroutine leaves this scope, including
        // after the yield below.
        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 102));

            // 타임아웃 5초
            request.timeout = 5;

            // Suspends the coroutine until the request finishes or hits the 5-second timeout; the
            // indicator is stopped right after on every path.
            yield return request.SendWebRequest();

            // 대기 메시지 종료
            SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

            // Transport-level errors are handled first, before any HTTP status is examined.
            if (request.isNetworkError)
            {
                if (Application.isEditor)
                    Debug.LogWarningFormat("<color=red>Replay Network ==> Error: {0}, Code: {1}</color>", request.error, request.responseCode);

                ReplayRequestComplete(false, null);
            }
            else if (request.isDone)
            {
                // Only status 200 counts as success: a 404 or even a 204 is reported as a failure.
                if (request.responseCode == 200)
                {
                    if (Application.isEditor)
                        Debug.LogWarningFormat("<color=green>Replay Loading Complete!: {0}</color>", request.responseCode);

                    ReplayRequestComplete(true, request.downloadHandler.data);
                }
                else
                {
                    if (Application.isEditor)
                        Debug.LogWarningFormat("<color=red>Replay Loading Fail!: {0}</color>", request.responseCode);

                    ReplayRequestComplete(false, null);
                }
            }
            else
            {
                // Reached only when the request is neither a network error nor done.
                if (Application.isEditor)
                    Debug.LogWarning("Replay Timeout");

                ReplayRequestComplete(false, null);
            }
        }
    }

    // 다운로드 완료 처리
    void ReplayRequestComplete(bool success, byte[] data)
    {
        // A successful download can still end as failure if parsing yields null, so the callback
        // reports the parse result, not just the download.
        if (success)
        {
            // The parsed packet is kept in the static PacketEvent.ReplayPacket; null means the
            // bytes could not be parsed.
            PacketEvent.ReplayPacket = ComUtils.ParsingReplayPacketLZ4(data);
            if (PacketEvent.ReplayPacket != null)
            {
                // 리플레이 플레이 액션
                SingletonGO<AppMGR>.Instance.ActionReplay(false);
            }
            else
            {
                // Flipped so the callback below sees the parse failure.
                success = false;
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 101), 0);
            }
        }
        else
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 101), 0);
        }

        if (OnLoadReplayCallback != null)
            OnLoadReplayCallback(success);

        // Cleared so a later completion cannot invoke a stale callback.
        OnLoadReplayCallback = null;
    }
#endregion
}
