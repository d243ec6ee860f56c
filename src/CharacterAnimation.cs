/*
 * Adds a start and an end animation event to each clip on the Animation component. When the events
 * fire, this component forwards the clip name to an AudioController.
 */
using UnityEngine;
using System.Collections.Generic;


public class CharacterAnimation : MonoBehaviour
{
    [SerializeField] Animation animation = null;

    [SerializeField] AudioController audioController = null;


    /// <summary>
    /// This dictionary is static and shared by all instances, so a clip gets its events only once
    /// even when several characters play it. Only the keys are read.
    /// </summary>
    static Dictionary<AnimationClip, AnimationClip> AnimationEvents = new Dictionary<AnimationClip, AnimationClip>();


    void Awake()
    {
        if (null == animation)
        {
            animation = GetComponent<Animation>();
        }

        
        //강제로 애니메이션이벤트 추가함.
        foreach (AnimationState state in animation)
        {
            // Awake runs this before any clip plays, so the events exist from the first playback.
            CreateAnimationEvent(state.clip);
        }
    }
    void CreateAnimationEvent(AnimationClip clip)
    {
        if (null == clip)
        {
            return;
        }


        if (AnimationEvents.ContainsKey(clip))
        {
            return;
        }


        AnimationEvent animationEvent;

        animationEvent = new AnimationEvent();
        {
            // The events fire at time 0 and at clip.length. Unity calls the method named in
            // functionName on this object's components and passes stringParameter, the clip name.
            animationEvent.time = 0.0f;
            animationEvent.functionName = "AnimationStart";
            animationEvent.stringParameter = clip.name;
        }
        clip.AddEvent(animationEvent);


        animationEvent = new AnimationEvent();
        {
            animationEvent.time = clip.length;
            animationEvent.functionName = "AnimationEnd";
            animationEvent.stringParameter = clip.name;
        }
        clip.AddEvent(animationEvent);


        AnimationEvents.Add(clip, clip);
    }


    /// <summary>
    /// These methods receive those events; without an audioController they do nothing.
    /// </summary>
    void AnimationStart(string clipName)
    {
        if (null != audioController)
        {
            audioController.AnimationStart(clipName);
        }
    }
    void AnimationEnd(string clipName)
    {
        if (null != audioController)
        {
            audioController.AnimationEnd(clipName);
        }
    }
}
