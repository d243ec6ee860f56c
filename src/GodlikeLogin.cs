/*
 * Signs in through GodlikeServiceManager, then logs into the game server with the returned
 * username and token. The static Authenticate only reports the platform result. RequestLogin
 * chains OnAuthenticateCallback, WebRequest.Login and CheckResponseLogin. Each attempt first
 * removes every OnAuthenticateCallback listener so only one handler runs. When the server rejects
 * the login with response code 100, the platform login is started again through the same handler,
 * and the caller hears nothing until a different reply arrives.
 */
using UnityEngine;
using UnityEngine.Events;

public sealed class GodLikeLogin : BaseLogin
{
    /// <summary>Godlike 연동 완료 시 호출되는 액션</summary>
    private UnityAction<bool, string> resultCallback;
    /// <summary>
    /// Keeps the platform result so CheckResponseLogin can pass it to resultCallback after the
    /// server replies, even after one or more re-authentication rounds.
    /// </summary>
    private bool AuthenticateCallbacksuccess;
    private string AuthenticateCallbackmessage;

    private void Awake()
    {
        accountType = NetworkCommon.AccountType.GODLIKE;
    }

    /// <summary>Godlike 인증</summary>
    /// <param name="callback">결과 콜백</param>
    public static void Authenticate(UnityAction<bool, string> callback)
    {
        // Initialize runs on every call, before the listener is replaced and the login starts.
        UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.Initialize();
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginBegin();
        UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.OnAuthenticateCallback.RemoveAllListeners();
        UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.OnAuthenticateCallback.AddListener((success, message) =>
        {
            if (success)
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginComplete();
            else
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginFail();

            callback(success, message);
        });
        UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.GodLikeLogin();
    }

    /// <summary>사용자 지정하여 로그인</summary>
    /// <param name="callback">처리 결과 콜백</param>
    public override void RequestLogin(UnityAction<bool, string> callback)
    {
        Debug.Log("GodlikeLogin.RequestLogin() Start");
        resultCallback = callback;
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginBegin();
        Account.UserId = string.Empty;
        Account.PassWord = string.Empty;
        UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.OnAuthenticateCallback.RemoveAllListeners();
        UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.OnAuthenticateCallback.AddListener(OnAuthenticateCallback);
        UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.GodLikeLogin();
    }

    private void OnAuthenticateCallback(bool success, string message)
    {
        // The handler removes itself, so a later GodLikeLogin call cannot run it a second time.
        UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.OnAuthenticateCallback.RemoveAllListeners();
        if (success)
        {
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginComplete();
            Account.UserId = UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.AccountUserInfo.username;
            // The platform token, not a device id, is sent as the password.
            Account.PassWord = UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.AccountUserInfo.tocken;

            AuthenticateCallbacksuccess = success;
            AuthenticateCallbackmessage = message;

            WebRequest.Login(AccountType, Account.UserId, Account.PassWord, CheckResponseLogin);
        }
        else
        {
            // On platform failure the pending server callback is dropped and the caller is told
            // once; nulling resultCallback prevents a second report.
            OnLoginResponseCallback = null;
            resultCallback?.Invoke(success, message);
            resultCallback = null;
        }
    }

    /// <summary>gomcoin_token 만료로 실패시 다시 인증 시도</summary>
    private void CheckResponseLogin(WebResponse.ResponseData response)
    {
        if (!response.Success && response.ResponseCode == 100)
        {
            // Sets TryCount to 5 and clears the stored credentials, then starts a fresh platform
            // login that re-enters OnAuthenticateCallback.
            UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.TryCount = 5;
            Account.UserId = string.Empty;
            Account.PassWord = string.Empty;
            UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.OnAuthenticateCallback.RemoveAllListeners();
            UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.OnAuthenticateCallback.AddListener(OnAuthenticateCallback);
            UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.GodLikeLogin();
        }
        else
        {
            // Any other reply, success or failure, goes to ResponseLogin, and the caller then
            // receives the stored platform result rather than the server outcome.
            ResponseLogin(response);
            resultCallback?.Invoke(AuthenticateCallbacksuccess, AuthenticateCallbackmessage);
            resultCallback = null;
        }
    }
}
