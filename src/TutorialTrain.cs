/*
 * Plays the train's idle clip and sets both audio sources to the FX voice volume on start.
 * ActionEvent plays the station and train event clips together, then runs the callback and
 * deactivates the train.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public sealed class TutorialTrain : MonoBehaviour
{
    [SerializeField]
    private Animation stationAnimation;

    [SerializeField]
    private Animation trainAnimation;

    [SerializeField]
    private string trainIdle;

    [SerializeField]
    private string trainEvent;

    [SerializeField]
    private string stationEvent;

    [SerializeField]
    private AudioSource trainWhistle;

    [SerializeField]
    private AudioSource trainRun;

    void Start()
    {
        trainAnimation.Play(trainIdle);

        trainWhistle.volume = Config.FXVoiceVolume;
        trainRun.volume = Config.FXVoiceVolume;
    }

    public void ActionEvent(UnityAction onComplete)
    {
        stationAnimation.Play(stationEvent);
        trainAnimation.Play(trainEvent);
        StartCoroutine(WaitAnimation(onComplete));
    }

    IEnumerator WaitAnimation(UnityAction callback)
    {
        // Waits only on the train clip, so the station clip may still be playing when the callback
        // runs.
        yield return new WaitWhile(() => { return trainAnimation.IsPlaying(trainEvent); });

        callback();

        gameObject.SetActive(false);
    }
}
