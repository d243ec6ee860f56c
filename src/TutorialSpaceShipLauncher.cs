/*
 * Plays the launcher's idle clip on request; PlayEvent plays the event clip, and once it stops and
 * a further second passes, returns to idle.
 */
using System.Collections;
using UnityEngine;

public sealed class TutorialSpaceShipLauncher : MonoBehaviour
{
    [SerializeField]
    private Animation animation = null;

    [SerializeField]
    private string idleClip = string.Empty;

    [SerializeField]
    private string eventClip = string.Empty;

    public void PlayIdle()
    {
        animation.Play(idleClip);
    }

    public void PlayEvent()
    {
        animation.Play(eventClip);

        StartCoroutine(WaitAnimation());
    }

    IEnumerator WaitAnimation()
    {
        yield return new WaitWhile(() => animation.IsPlaying(eventClip));
        yield return new WaitForSeconds(1.0f);
        PlayIdle();
    }
}
