/*
 * Plays the named clip and advances it by unscaled frame time, so it keeps moving while
 * Time.timeScale is zero; OnEnable restarts the coroutine and OnDisable stops it.
 */
using UnityEngine;
using System.Collections;

public class AnimationTimeScale : MonoBehaviour
{
    private Coroutine coroutine;
    [SerializeField]
    private Animation animation;
    private bool isSample;

    [SerializeField]
    private string clipName = string.Empty;

    void OnEnable()
    {
        if (animation == null || string.IsNullOrEmpty(clipName))
        {
            return;
        }

        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(Sample());
    }

    void OnDisable()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        isSample = false;
    }

    private IEnumerator Sample()
    {
        isSample = true;

        AnimationState state = animation[clipName];
        animation.Play(clipName);

        while (isSample)
        {
            // Unscaled time moves the clip at real speed: at 60 fps, each frame adds about 0.017 s
            // whatever the timeScale is.
            state.time += Time.unscaledDeltaTime;
            animation.Sample();

            yield return null;
        }
    }
}
