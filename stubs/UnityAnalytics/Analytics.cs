// Stand-in for Unity Analytics (UnityEngine.Analytics). Nothing is sent anywhere: every call answers
// AnalyticsDisabled, and no analytics session ever starts.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled,
        TooManyItems,
        SizeLimitReached,
        TooManyRequests,
        InvalidData,
        UnsupportedPlatform
    }

    public enum AnalyticsSessionState
    {
        kSessionStopped,
        kSessionStarted,
        kSessionPaused,
        kSessionResumed
    }

    public enum AuthorizationNetwork
    {
        None,
        Internal,
        Facebook,
        Twitter,
        Google,
        GameCenter
    }

    public static class Analytics
    {
        public static AnalyticsResult SetUserId(string userId) { return AnalyticsResult.AnalyticsDisabled; }

        public static AnalyticsResult CustomEvent(string customEventName) { return AnalyticsResult.AnalyticsDisabled; }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { return AnalyticsResult.AnalyticsDisabled; }
    }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult GameStart(IDictionary<string, object> eventData = null) { return AnalyticsResult.AnalyticsDisabled; }

        public static AnalyticsResult GameOver(string levelName = null, IDictionary<string, object> eventData = null) { return AnalyticsResult.AnalyticsDisabled; }

        public static AnalyticsResult UserSignup(AuthorizationNetwork authorizationNetwork, IDictionary<string, object> eventData = null) { return AnalyticsResult.AnalyticsDisabled; }

        public static AnalyticsResult FirstInteraction(string actionId = null, IDictionary<string, object> eventData = null) { return AnalyticsResult.AnalyticsDisabled; }
    }

    public static class AnalyticsSessionInfo
    {
        public delegate void SessionStateChanged(AnalyticsSessionState sessionState, long sessionId, long sessionElapsedTime, bool sessionChanged);

        /// <summary>
        /// This event is never raised here. Unity raises it as its analytics session starts, pauses
        /// and resumes.
        /// </summary>
        public static event SessionStateChanged sessionStateChanged;

        /// <summary>
        /// These are fixed values here. In Unity they report the current analytics user and
        /// session.
        /// </summary>
        public static string userId { get { return string.Empty; } }
        public static long sessionId { get { return 0; } }
        public static AnalyticsSessionState sessionState { get { return AnalyticsSessionState.kSessionStopped; } }
        public static long sessionElapsedTime { get { return 0; } }
    }
}
