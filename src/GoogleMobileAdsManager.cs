/*
 * Holds the ad event callbacks that callers assign, plus Load and Show entry points and read-only
 * status flags, on an ad singleton. OnAdRewarded passes a string and a double, and OnAdLoaded
 * passes a flag and a string.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;


public sealed class GoogleMobileAdsManager : MonoSingleton<GoogleMobileAdsManager>
{
    public UnityAction<bool, string> OnAdLoaded = null;
    public UnityAction OnAdOpening = null;
    public UnityAction OnAdStarted = null;
    public UnityAction OnAdClosed = null;
    public UnityAction<string, double> OnAdRewarded = null;
    public UnityAction OnAdLeavingApplication = null;
    public UnityAction OnAdCompleted = null;


    protected override void OnAwake()
    {
    }

    public void Show()
    {
    }

    public bool IsLoaded { get { return false; } }
    public bool IsRequesting { get; private set; }


    public void Load(string adUnitId, bool test = false)
    {
    }
}
