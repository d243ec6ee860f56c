/*
 * Runs Facebook sign-in through the FacebookManager singleton in two forms: a static Authenticate
 * that only reports the platform result to its caller, and an instance RequestLogin that goes on
 * to a game-server login. Both initialize the manager when needed, log in when no session exists,
 * and learn each result through a callback field on the manager, so every step assigns its
 * callback before starting the call that fires it. The instance path runs Initialize, then Login,
 * then LoadUserData, then WebRequest.Login with ResponseLogin. The caller's callback is kept in
 * resultCallback across these asynchronous steps, and analytics events mark the begin, complete,
 * cancel and failure points.
 */
using UnityEngine;
using UnityEngine.Events;

public sealed class FacebookLogin : BaseLogin
{
    /// <summary>페이스북 연동 완료 시 호출되는 액션</summary>
    private UnityAction<bool, string> resultCallback;

    private void Awake()
    {
        accountType = NetworkCommon.AccountType.FACEBOOK;
    }

    /// <summary>페이스북 인증</summary>
    /// <param name="callback">결과 콜백</param>
    public static void Authenticate(UnityAction<bool, string> callback)
    {
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookLoginBegin();
        // If the manager is uninitialized, the init callback picks the next step: an existing
        // session reports success at once, and otherwise Login is started. If it is already
        // initialized, Login runs directly.
        if (UnityHelper.MonoSingleton<FacebookManager>.Instance.Initialized == false)
        {
            UnityHelper.MonoSingleton<FacebookManager>.Instance.OnInitializeCallback = (success) =>
            {
                if (success)
                {
                    if (UnityHelper.MonoSingleton<FacebookManager>.Instance.IsLoggedIn)
                    {
                        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookLoginComplete();
                        callback(success, string.Empty);
                    }
                    else
                        Login(callback);
                }
                else
                {
                    callback(success, "Facebook initialize failed...");
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookInitFailed();
                }
            };
            UnityHelper.MonoSingleton<FacebookManager>.Instance.Initialize();
        }
        else
            Login(callback);
    }

    /// <summary>페이스북 로그인</summary>
    /// <param name="callback">결과 콜백</param>
    private static void Login(UnityAction<bool, string> callback)
    {
        // On failure the incoming message is replaced with one of two localized strings, one for a
        // cancel and one for any other result, and a matching analytics event is sent before the
        // caller gets false with that text.
        UnityHelper.MonoSingleton<FacebookManager>.Instance.OnLoginCallback = (success, message) =>
        {
            if(success)
            {
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookLoginComplete();
                callback(success, string.Empty);
            }
            else
            {
                if (UnityHelper.MonoSingleton<FacebookManager>.Instance.LastResult == FacebookManager.ResultType.Cancel)
                {
                    message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 257);
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookLoginCancel();
                }
                else
                {
                    message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 468);
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookLoginFail();
                }
                callback(success, message);
            }
        };
        UnityHelper.MonoSingleton<FacebookManager>.Instance.Login();
    }

    /// <summary>사용자 지정하여 로그인</summary>
    /// <param name="callback">처리 결과 콜백</param>
    public override void RequestLogin(UnityAction<bool, string> callback)
    {
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookLoginBegin();
        // Kept so the asynchronous steps below can report back to the caller.
        resultCallback = callback;
        Initialize();
    }

    /// <summary>페이스북 매니저 초기화</summary>
    private void Initialize()
    {
        if (UnityHelper.MonoSingleton<FacebookManager>.Instance.Initialized == false)
        {
            UnityHelper.MonoSingleton<FacebookManager>.Instance.OnInitializeCallback = (success) =>
            {
                if (success)
                {
                    // The init callback continues only while this component's account type is
                    // FACEBOOK; for any other type it does nothing.
                    if (accountType == NetworkCommon.AccountType.FACEBOOK)
                    {
                        if (UnityHelper.MonoSingleton<FacebookManager>.Instance.IsLoggedIn)
                            LoadUserData();
                        else
                            Login();
                    }
                }
                else
                {
                    // On init failure the pending server-login callback and the manager state are
                    // cleared before the caller gets false with a fixed message.
                    OnLoginResponseCallback = null;
                    UnityHelper.MonoSingleton<FacebookManager>.Instance.Clear();
                    resultCallback(false, "Facebook initialize failed...");
                }
            };
            UnityHelper.MonoSingleton<FacebookManager>.Instance.Initialize();
        }
        else
        {
            // Already initialized: only Login runs, and it skips to LoadUserData when a session
            // already exists.
            if (accountType == NetworkCommon.AccountType.FACEBOOK)
                Login();
        }
    }

    private void Login()
    {
        if (UnityHelper.MonoSingleton<FacebookManager>.Instance.IsLoggedIn == false)
        {
            UnityHelper.MonoSingleton<FacebookManager>.Instance.OnLoginCallback = (success, message) =>
            {
                if (success)
                {
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookLoginComplete();
                    LoadUserData();
                }
                else
                {
                    // A cancel sends no analytics event here, unlike the static Login; only
                    // non-cancel failures report FacebookLoginFail.
                    if (UnityHelper.MonoSingleton<FacebookManager>.Instance.LastResult == FacebookManager.ResultType.Cancel)
                        message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 257);
                    else
                    {
                        message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 468);
                        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.FacebookLoginFail();
                    }
                    OnLoginResponseCallback = null;
                    UnityHelper.MonoSingleton<FacebookManager>.Instance.Clear();
                    resultCallback(success, message);
                }
            };
            UnityHelper.MonoSingleton<FacebookManager>.Instance.Login();
        }
        else
            LoadUserData();
    }

    /// <summary>페이스북 사용자 정보 가져오기</summary>
    private void LoadUserData()
    {
        UnityHelper.MonoSingleton<FacebookManager>.Instance.OnUserDataCallback = (success, message) =>
        {
            if (success)
            {
                // The Facebook user id becomes the account id and the Unity device identifier the
                // password, so the server login pairs this user with this device.
                Account.UserId = UnityHelper.MonoSingleton<FacebookManager>.Instance.UserInfo.Id;

                //페이스북 계정 삭제 시 user unique user id가 변경될수 있으므로 장치 id를 패스워드로 사용한다.
                Account.PassWord = UnityEngine.SystemInfo.deviceUniqueIdentifier;

                WebRequest.Login(AccountType, Account.UserId, Account.PassWord, ResponseLogin);
            }
            else
            {
                message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 822);
                UnityHelper.MonoSingleton<FacebookManager>.Instance.Clear();
                OnLoginResponseCallback = null;
            }
            // Runs after both branches. On success the caller gets true as soon as the server
            // login is sent, before ResponseLogin handles the reply; on failure the caller gets
            // false with a localized message.
            resultCallback(success, message);
        };
        UnityHelper.MonoSingleton<FacebookManager>.Instance.LoadUserData();
    }
}
