// Stand-in for Unity Ads (UnityEngine.Advertisements). A desktop player is not supported by Unity
// Ads: nothing initializes, no placement is ever ready, and an ad asked for anyway shows nothing and
// reports Skipped.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public enum PlacementState
    {
        Ready,
        NotAvailable,
        Disabled,
        Waiting,
        NoFill
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// A fixed string in this stub, unlike Unity Ads, where this field reports the version of
        /// the installed Ads SDK.
        /// </summary>
        public static readonly string version = "stand-in";

        public static bool isSupported { get { return false; } }
        public static bool isInitialized { get { return false; } }
        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId)
        {
            Debug.LogWarning("Unity Ads: not supported on this platform; " + gameId + " is not initialized.");
        }

        public static bool IsReady() { return false; }

        public static bool IsReady(string placementId) { return false; }

        public static PlacementState GetPlacementState() { return PlacementState.NotAvailable; }

        public static PlacementState GetPlacementState(string placementId) { return PlacementState.NotAvailable; }

        public static void Show(ShowOptions showOptions)
        {
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ShowResult.Skipped);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Show(showOptions);
        }
    }
}
