/*
 * Plays animation clips on a board object one after another. PlayQueued appends only clips that
 * exist on the Animation component. Play starts a coroutine on the CoroutineManager singleton that
 * takes the first queued clip, plays it, waits while it runs and then calls Play again. The chain
 * stops once the list is empty.
 */
using UnityEngine;
using UnityHelper;
using System.Collections;
using System.Collections.Generic;

public class CBoardObjInfo : MonoBehaviour
{
    public GameObject rootObj;
    public Animation ani;

    private List<string> animationSequences = new List<string>();

    /// <summary>
    /// The animation reference is looked up in children only when the inspector left it empty.
    /// </summary>
    void Awake()
    {
        if (ani == null)
            ani = GetComponentInChildren<Animation>();
    }

    public void Play()
    {
        if (animationSequences.Count > 0)
            MonoSingleton<CoroutineManager>.Instance.StartCoroutine(PlayAnimation(animationSequences[0]));
    }

    public void PlayQueued(string clipName)
    {
        if (ani == null)
            return;

        AnimationClip clip = ani.GetClip(clipName);
        if (clip != null)
        {
            animationSequences.Add(clipName);
        }
    }

    IEnumerator PlayAnimation(string clipName)
    {
        // The clip is removed before playing so the next Play call reaches the following clip.
        animationSequences.RemoveAt(0);

        if (ani == null)
            yield break;

        ani.Play(clipName);

        // Checking ani each frame ends the wait if the component is destroyed mid-clip.
        while (ani != null && ani.IsPlaying(clipName))
        {
            yield return null;
        }

        Play();

        yield break;
    }
}
