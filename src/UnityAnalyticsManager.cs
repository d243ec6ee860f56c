using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityEngine.Analytics;

/// <summary>
/// Persistent singleton that reports to Unity Analytics. Every call stores its status in
/// LastAnalyticsResult, except FirstInteraction, whose result is discarded.
/// </summary>
[Persistent(true)]
public sealed class UnityAnalyticsManager : MonoSingleton<UnityAnalyticsManager>
{
    /// <summary>
    /// 유니티 분석 툴에 대한 마지막 수행 결과
    /// </summary>
    public AnalyticsResult LastAnalyticsResult;

    #region Monobehaviour Method Definitions
    protected override void OnAwake()
    {
        // Game start is reported as soon as the singleton wakes.
        LastAnalyticsResult = UnityEngine.Analytics.AnalyticsEvent.GameStart(null);

        Debug.Log($"UnityAnalyticsManager.OnAwake() : Start\n[User Id] = { AnalyticsSessionInfo.userId }\n" +
                            $"[SessionId Id] = { AnalyticsSessionInfo.sessionId }\n" +
                            $"[Session State] = { AnalyticsSessionInfo.sessionState }\n" +
                            $"[Session Elapsed Time] = { AnalyticsSessionInfo.sessionElapsedTime }"
                            );

        //세션 상태 변경시 발생 이벤트에 대한 리스너 등록
        AnalyticsSessionInfo.sessionStateChanged += OnSessionStateChanged;
    }

    //세션 상태 변경시 발생 이벤트 처리 메소드
    void OnSessionStateChanged(AnalyticsSessionState sessionState, long sessionId, long sessionElapsedTime, bool sessionChanged)
    {
        // The log text says OnAwake, but this line runs from the session-change handler.
        Debug.Log($"UnityAnalyticsManager.OnAwake() : Call\n[user Id] = { AnalyticsSessionInfo.userId }\n" +
                            $"[Session Id] = { sessionId }\n" +
                            $"[Session State] = { sessionState }\n" +
                            $"[Session Elapsed Time] = { sessionElapsedTime }\n" +
                            $"[Session Changed] = { sessionChanged }\n"
                            );
    }
    #endregion //Monobehaviour Method Definitions

    #region User Method Definitions
    /// <summary>
    /// 게이트창에서 최초 유저 등록 이벤트 호출
    /// </summary>
    /// <param name="accountType"></param>
    public void UserSignUp(NetworkCommon.AccountType accountType)
    {
        switch (accountType)
        {
            case NetworkCommon.AccountType.DEVICE:
                LastAnalyticsResult = UnityEngine.Analytics.AnalyticsEvent.UserSignup(AuthorizationNetwork.Internal);
                break;
            case NetworkCommon.AccountType.GOOGLE:
                LastAnalyticsResult = UnityEngine.Analytics.AnalyticsEvent.UserSignup(AuthorizationNetwork.Google);
                break;
            case NetworkCommon.AccountType.FACEBOOK:
                LastAnalyticsResult = UnityEngine.Analytics.AnalyticsEvent.UserSignup(AuthorizationNetwork.Facebook);
                break;
            // Account types other than device, Google and Facebook are reported as
            // AuthorizationNetwork.None.
            default:
                LastAnalyticsResult = UnityEngine.Analytics.AnalyticsEvent.UserSignup(AuthorizationNetwork.None);
                break;
        }
    }

    /// <summary>
    /// 게임내 유저 아이디 세팅
    /// 중요 이벤트 수집시 함께 전송할 수 있도록, 유니크 번호를 넘겨준다.
    /// </summary>
    /// <param name="userId">유저 번호는 난수 형태로 생각될 수 있도록 , 사용하지 않는 번호는 사용하지 않으며 , 재사용이 가능함</param>
    public void SetUserId(string userId)
    {
        LastAnalyticsResult = UnityEngine.Analytics.Analytics.SetUserId(userId);
    }
    #endregion //User Method Definitions

    #region Event Method Definitions
    /// <summary>
    /// 게이트에서 최초로 앱 진입 체크
    /// </summary>
    /// <param name="actionId"></param>
    /// <param name="eventData"></param>
    public void FirstInteraction(string actionId, IDictionary<string, object> eventData = null)
    {
        UnityEngine.Analytics.AnalyticsEvent.FirstInteraction(actionId, eventData);
    }

    public void FirstInteraction(string actionId, string key, object value)
    {
        // Wraps a single key and value into a one-entry dictionary.
        FirstInteraction(actionId, new Dictionary<string, object>() { { key, value } });
    }

    /// <summary>
    /// 커스텀 이벤트 실행
    /// </summary>
    /// <param name="customEventName"></param>
    public void CustomEvent(string customEventName)
    {
        LastAnalyticsResult = UnityEngine.Analytics.Analytics.CustomEvent(customEventName);
    }

    /// <summary>
    /// 커스텀 이벤트 실행
    /// </summary>
    /// <param name="customEventName"></param>
    /// <param name="eventData"></param>
    public void CustomEvent(string customEventName, IDictionary<string, object> eventData)
    {
        LastAnalyticsResult = UnityEngine.Analytics.Analytics.CustomEvent(customEventName, eventData);
    }
    /// <summary>
    /// 커스텀 이벤트 실행
    /// </summary>
    /// <param name="customEventName"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void CustomEvent(string customEventName, string key, object value)
    {
        CustomEvent(customEventName, new Dictionary<string, object>() { { key, value } });
    }
    #endregion //Event Method Definitions

    #region MonoBehvaiour Method Defintions

    protected override void OnDestroy()
    {
        //세션 상태 변경시 발생 이벤트 리스너 제거
        AnalyticsSessionInfo.sessionStateChanged -= OnSessionStateChanged;
        // Game over is reported after the listener is removed and before the base singleton is
        // destroyed.
        LastAnalyticsResult = UnityEngine.Analytics.AnalyticsEvent.GameOver();
        base.OnDestroy();
    }
    #endregion //MonoBehvaiour Method Defintions
}
