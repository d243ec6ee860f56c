/*
 * Extension methods that play a named clip of a legacy Animation backwards from its end or
 * forwards from its start, and do nothing when the clip is missing.
 */
using UnityEngine;

/* Create Static class for Animation extension */
public static class AnimationExtensions
{
    /// <summary>
    /// Play reverse.
    /// </summary>
    /// <param name="other"></param>
    /// <param name="clipName"></param>
    public static void ReversePlay( this Animation other, string clipName )
    {
        AnimationClip clip = other.GetClip( clipName );
        if( clip == null ) return;

        // The absolute value keeps the speed's size whatever its sign: 2 or -2 becomes -2, played
        // from normalized time 1 back to 0.
        float target = Mathf.Abs( other[clipName].speed );
        other[clipName].speed = -target;
        other[clipName].normalizedTime = 1.0f;
        other.Play( clipName );
    }

    public static void PlayForward( this Animation other, string clipName )
    {
        AnimationClip clip = other.GetClip( clipName );
        if( clip == null ) return;

        float target = Mathf.Abs( other[clipName].speed );
        other[clipName].speed = target;
        other[clipName].normalizedTime = 0.0f;
        other.Play( clipName );
    }
}
