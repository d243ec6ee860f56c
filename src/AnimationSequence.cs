/*
 * Plays each listed clip on the assigned Animation in order when Play runs, including from the
 * component's context menu.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class AnimationSequence : MonoBehaviour
{
    [SerializeField]
    private Animation targetAnimation;

    [SerializeField]
    private List<string> clips = new List<string>();

    [ContextMenu("Play")]
    public void Play()
    {
        if (targetAnimation == null)
        {
            return;
        }

        if (clips.Count > 0)
        {
            // Stopping first lets the first queued clip start at once.
            targetAnimation.Stop();
            for (int i = 0; i < clips.Count; ++i)
            {
                targetAnimation.PlayQueued(clips[i]);
            }
        }
    }
}
