/*
 * Runs a cookie-based web login in a persistent singleton and reports the outcome through
 * OnAuthenticateCallback as a success flag and a message. Login is a coroutine that reads three
 * login cookies and an account copy saved in PlayerPrefs. A cookie token that differs from the
 * saved copy counts as a new login; otherwise a UniWebView page is opened. Page events and the
 * close button feed back into Login through OnReceiveLogin. TryCount bounds the attempts, and
 * FinalFail wipes the stored data. AuthorizeToken and its finish handler set authState from a
 * server check made with BestHTTP.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityEngine.Networking;
using dalmeTra.BlueMarbleM.Client;
using System;
using BestHTTP;

[Persistent(true)]
public sealed class GodlikeServiceManager : MonoSingleton<GodlikeServiceManager>
{
    /// <summary>
    /// The close handler reads this state to choose between an empty failure message and View
    /// Closed.
    /// </summary>
    private bool initialized = false;
    private eAuthState authState = eAuthState.None;
    /// <summary>
    /// Set to 1 when a page opens while the login cookies already exist. On the next Login pass
    /// that still finds no new token, a non-zero value makes that pass report success and reset
    /// both counters.
    /// </summary>
    private int RequestLoginCount = 0;

    public AccountInfo AccountUserInfo = null;
    /// <summary>
    /// Counts Login passes since the last success or reset; the fifth pass in a row without a reset
    /// calls FinalFail instead.
    /// </summary>
    public int TryCount = 0;
    /// <summary>
    /// Built on first use by ShowWebViewForLogin and set back to null by CloseWebView, which is how
    /// the next login page knows to build and wire a fresh view.
    /// </summary>
    UniWebView webView;
    public AuthenticationEvent OnAuthenticateCallback = new AuthenticationEvent();

    public bool usingService = true;

    [Serializable]
    public sealed class AccountInfo
    {
        public string account_id;
        public string username;
        public string tocken;

        /// <summary>
        /// Leaves all three fields null. GetLoginAccount creates one when nothing is saved, so a
        /// null tocken is then what the cookie token is compared against.
        /// </summary>
        public AccountInfo()
        {
        }

        public AccountInfo(string accountId, string userName, string authorizedToken)
        {
            account_id = accountId;
            username = userName;
            tocken = authorizedToken;
        }

        /// <summary>
        /// Names of the three login cookies that GetLoginAccount, HasLoginAccount and
        /// DeleteStoredLoginData read.
        /// </summary>
        public static class Kies
        {
            public const string AccountId = "account_id";
            public const string UserName = "username";
            public const string Token = "token";
        }
    }

    [Serializable]
    public sealed class AuthorizeTokenResult
    {
        public static class ResultType
        {
            public const string Success = "SUCCESS";
            public const string Failed = "FAIL";
            public const string Expired = "EXPIRED";
        }

        /// <summary>
        /// JsonUtility maps JSON keys to field names exactly, so the server's key must be TOKEN in
        /// upper case; its value is compared against the ResultType strings.
        /// </summary>
        public string TOKEN;
    }

    public static class ServiceURLs
    {
        public const string Login = "https://login.publisher.example/sg/login_api.php";
        public const string DomainLogin = ".login.publisher.example";
        public const string AutorizeToken = "https://login.publisher.example/sg/token.php";
    }

    /// <summary>
    /// Listeners receive a success flag and a message; Logout removes every listener.
    /// </summary>
    public sealed class AuthenticationEvent : UnityEvent<bool, string>
    {

    }

    /// <summary>
    /// Wipes cookies and saved prefs before marking itself initialized, so a Login right after it
    /// finds no account cookies.
    /// </summary>
    public void Initialize()
    {
        DeleteStoredLoginData();

        authState = eAuthState.None;

        initialized = true;
    }

    public IEnumerator Login()
    {
        // The count rises before the check, so passes 1 to 4 try to log in and pass 5 gives up. On
        // giving up it resets TryCount to 0, stops this object's coroutines, including a page-load
        // coroutine, and calls FinalFail with its default retry.
        TryCount++;
        if (TryCount < 5)
        {
            AccountInfo savedAccountInfo;
            bool hasAccount = GetLoginAccount(out savedAccountInfo);
            // AccountUserInfo takes the out value even when hasAccount is false. It can then hold
            // cookie data whose token equals the saved one, or null when a cookie is empty.
            AccountUserInfo = savedAccountInfo;

            if (hasAccount)
            {
                // The token is masked in the log. On success TryCount resets, and the account is
                // saved to prefs so the next pass sees this token as already saved. The success
                // callback fires last.
                UnityEngine.Debug.Log("GodlikeServiceManager.Login() : Login information is .\n[AccountId] = " + AccountUserInfo.account_id + "\n[UserName] = " + savedAccountInfo.username + "\n[AuthorizedToken] = " + MaskSecret(savedAccountInfo.tocken));
                TryCount = 0;

                ComUtils.SavePlayerPrefs("GodLike", savedAccountInfo, true);
                OnAuthenticateCallback.Invoke(true, "AuthState Success");
            }
            else
            {
                UnityEngine.Debug.Log("GodlikeServiceManager.Login() : Login information not exist.");

                // Example: the cookies hold the token already saved and RequestLoginCount is 0.
                // GetLoginAccount returns false and HasLoginAccount returns true, so the count
                // becomes 1 and the page opens. When it loads with the cookies still set, Login
                // runs again, finds the count at 1 and reports success here with both counters
                // reset.
                if (RequestLoginCount > 0)
                {
                    RequestLoginCount = 0;
                    TryCount = 0;

                    ComUtils.SavePlayerPrefs("GodLike", savedAccountInfo, true);
                    OnAuthenticateCallback.Invoke(true, "AuthState Success");
                }
                else
                {
                    if(HasLoginAccount())
                    {
                        RequestLoginCount++;
                    }

                    // The page runs as its own coroutine; this pass then ends, and the page's
                    // event handlers start the next pass.
                    StartCoroutine(ShowWebViewForLogin(ServiceURLs.Login));
                }
            }
        }
        else
        {
            TryCount = 0;

            StopAllCoroutines();

            FinalFail();
        }

        // Yielding one frame makes this method a coroutine; all of its work happens before that
        // yield.
        yield return null;
    }

    /// <summary>
    /// Runs on the fifth failed pass and on a page load error. It clears the account, saved prefs,
    /// cookies and page, then records the failure twice for analytics, the second time with the
    /// market code name.
    /// </summary>
    void FinalFail(bool retry = true) {
        
        AccountUserInfo = null;

        DeleteStoredLoginData();
        CloseWebView();

        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginFail();
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GodLikeLoginFail(AppSettings.Instance.currentBuildSettings.MarketCodeName);
        // A forced final fail (an expired token) logs in afresh; a page that failed to load ends the login.
        if (retry)
            this.GodLikeLogin();
        else
            OnAuthenticateCallback.Invoke(false, string.Empty);

    }

    public void Logout()
    {
        // Clearing the listeners means callers must add their OnAuthenticateCallback listeners
        // again before the next login; TryCount and RequestLoginCount keep their values.
        DeleteStoredLoginData();

        authState = eAuthState.None;

        OnAuthenticateCallback.RemoveAllListeners();
    }

    public bool Initialized
    {
        get { return initialized; }
    }

    public eAuthState AuthState
    {
        get { return authState; }
    }

    IEnumerator ShowWebViewForLogin(string url)
    {
        // A null or empty url ends the coroutine at once without touching the view.
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }

        // The view is built and its handlers wired only when none exists, so repeated calls reuse
        // one view without adding duplicate handlers; every call then loads the given url.
        if (webView == null)
        {
            GameObject obj = new GameObject("WebView");
            webView = obj.AddComponent<UniWebView>();
            webView.ShowToolBar(true);
            string strDone = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 15);
            UniWebView.SetDoneButtonText(strDone);

            webView.OnLoadComplete += (view, success, errorMessage) =>
            {
                UnityEngine.Debug.Log("GodlikeServiceManager.ShowWebViewForLogin() : OnLoadComplete\n" + "success = " + success + "\n" + "errorMessage = " + errorMessage);

                // A loaded page with all three cookies set means the user is already logged in, so
                // the view closes and Login runs again. Without the cookies the page is shown for
                // the user to sign in.
                if (success)
                {
                    if(HasLoginAccount())
                    {
                        CloseWebView();
                        OnReceiveLogin();
                    }
                    else
                    {
                        webView.Show(false, UniWebViewTransitionEdge.None);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("Loading failed: " + errorMessage);

                    FinalFail(false);
                }
            };

            // Any message from the page, whatever its text, closes the view and reruns Login,
            // which then decides from the cookies.
            webView.OnReceivedMessage += (WebView, message) =>
            {
                UnityEngine.Debug.Log("GodlikeServiceManager.ShowWebViewForLogin() : OnReceivedMessage\n" + "message = " + message);

                CloseWebView();
                OnReceiveLogin();
            };

            // Returning true lets the view close. Before that, present cookies rerun Login.
            // Missing cookies wipe the stored data and report failure, with an empty message when
            // authState is None and View Closed otherwise.
            webView.OnWebViewShouldClose += (WebView) =>
            {
                UnityEngine.Debug.Log("GodlikeServiceManager.ShowWebViewForLogin() : OnWebViewShouldClose");

                CloseWebView();

                if(HasLoginAccount())
                {
                    OnReceiveLogin();
                }
                else
                {
                    DeleteStoredLoginData();

                    switch (authState)
                    {
                        case eAuthState.None:
                            {
                                OnAuthenticateCallback.Invoke(false, string.Empty);
                            }
                            break;
                        default:
                            {
                                OnAuthenticateCallback.Invoke(false, "View Closed");
                            }
                            break;
                    }
                }

                return true;
            };

            webView.OnReceivedKeyCode += OnReceivedKeyCode;
        }

        webView.toolBarShow = false;
        webView.url = url;
        webView.Load();
    }

    void CloseWebView()
    {
        if (webView != null)
        {
            // Unity destroys objects at the end of the frame, so the field is nulled at once to
            // keep a second call in the same frame from destroying the view again.
            Destroy(webView);

            webView = null;
        }
    }

    public void GodLikeLogin() {
        
        // Resets authState and then starts Login; TryCount and RequestLoginCount keep their
        // values.
        authState = eAuthState.None;

        OnReceiveLogin();

    }

    void OnReceiveLogin()
    {
        // Login starts as a new coroutine each time a page event, the close handler or a retry
        // asks for it.
        StopCoroutine(Login());
        StartCoroutine(Login());
    }

    static string MaskSecret(string value)
    {
        // Any non-empty value becomes four asterisks and null or empty becomes empty, so logs show
        // only whether the value is set.
        return string.IsNullOrEmpty(value) ? string.Empty : "****";
    }

    // 쿠키 삭제

    void DeleteStoredLoginData()
    {
        PlayerPrefs.DeleteKey("GodLike");
        // Each cookie is overwritten with an empty value and an expiry in the past, which removes
        // it for that domain and path. The log below reads the cookies back to show they are gone.
        UniWebView.SetCookie(ServiceURLs.Login, "account_id=; expires = Thu, 01 Jan 1970 00:00:00 GMT; domain=.login.publisher.example; path=/");
        UniWebView.SetCookie(ServiceURLs.Login, "username=; expires = Thu, 01 Jan 1970 00:00:00 GMT; domain=.login.publisher.example; path=/");
        UniWebView.SetCookie(ServiceURLs.Login, "token=; expires = Thu, 01 Jan 1970 00:00:00 GMT; domain=.login.publisher.example; path=/");

        UnityEngine.Debug.Log("GodlikeServiceManager.DeleteStoredLoginData() : Delete stored login data. => \n" +
            "AccountId : " + UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.AccountId) + "\n" +
            "UserName : " + UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.UserName) + "\n" +
            "Token : " + MaskSecret(UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.Token)));
    }

    bool GetLoginAccount(out AccountInfo accountInfo)
    {
        // Returns true only when all three cookies are non-empty and the cookie token differs from
        // the saved tocken. Example: saved X and cookie Y give true; equal tokens or any empty
        // cookie give false. With nothing saved, the empty AccountInfo's null tocken differs from
        // any cookie token.
        accountInfo = null;

        //쿠키의 계정 정보를 불러온다.
        AccountInfo UserEventPrefsList = ComUtils.LoadInfoPrefs<AccountInfo>("GodLike", true);

        // A missing save is replaced with an empty AccountInfo so the comparison below has an
        // object to read.
        if (UserEventPrefsList == null) {
            UserEventPrefsList = new AccountInfo();
        }

        string account_id = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.AccountId);
        string username = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.UserName);
        string token = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.Token);

        if (string.IsNullOrEmpty(account_id) == false && string.IsNullOrEmpty(username) == false && string.IsNullOrEmpty(token) == false)
        {
            accountInfo = new AccountInfo(account_id, username, token);
        }

        UnityEngine.Debug.LogError("accountInfo      ::      " + accountInfo);
        UnityEngine.Debug.LogError("UserEventPrefsList      ::      " + UserEventPrefsList);
        if (accountInfo != null)
        {
            UnityEngine.Debug.LogError("accountInfo.tocken      ::      " + MaskSecret(accountInfo.tocken));
        }
        if (UserEventPrefsList != null)
        {
            UnityEngine.Debug.LogError("UserEventPrefsList.tocken      ::      " + MaskSecret(UserEventPrefsList.tocken));
        }
        //Token값이 새롭게 생성되면 저장해놓고 아닌 경우는 false를 잡아서 웹뷰를 띄운다.
        if (accountInfo != null && UserEventPrefsList != null && accountInfo.tocken != UserEventPrefsList.tocken) { return true; }
        else { return false; }
    }

    /// <summary>
    /// Checks only that all three cookies are non-empty. Unlike GetLoginAccount it does not compare
    /// with the saved token, so it stays true after a successful login until the cookies are
    /// cleared.
    /// </summary>
    bool HasLoginAccount()
    {
        AccountInfo accountInfo = null;

        AccountInfo UserEventPrefsList = ComUtils.LoadInfoPrefs<AccountInfo>("GodLike", true);
        if (UserEventPrefsList == null) {
            UserEventPrefsList = new AccountInfo();
        }

        string account_id = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.AccountId);
        string username = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.UserName);
        string token = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.Token);

        if (string.IsNullOrEmpty(account_id) == false && string.IsNullOrEmpty(username) == false && string.IsNullOrEmpty(token) == false)
        {
            accountInfo = new AccountInfo(account_id, username, token);
        }

        return (accountInfo != null);
    }

    bool TestLoginAccount()
    {
        AccountInfo accountInfo = null;

        AccountInfo UserEventPrefsList = ComUtils.LoadInfoPrefs<AccountInfo>("GodLike", true);

        if (UserEventPrefsList == null) {
            UserEventPrefsList = new AccountInfo();
        }

        string account_id = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.AccountId);
        string username = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.UserName);
        string token = UniWebView.GetCookie(ServiceURLs.Login, AccountInfo.Kies.Token);

        if (string.IsNullOrEmpty(account_id) == false && string.IsNullOrEmpty(username) == false && string.IsNullOrEmpty(token) == false)
        {
            accountInfo = new AccountInfo(account_id, username, token);
        }

        if (accountInfo != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    IEnumerator AuthorizeToken(string token, string username)
    {
        // The token and username are appended to the query as they are given.
        var requestDomain = new Uri(ServiceURLs.AutorizeToken + "?token=" + token + "&username=" + username);

        var httpRequest = new HTTPRequest(requestDomain
            , HTTPMethods.Get, OnRequestFinishedAuthorizedToken);

        int timeOutSeconds = 10;

        httpRequest.DisableCache = true;
        // With timeOutSeconds at 10, connecting may take 20 seconds and processing 10. Caching is
        // off so every check reaches the server.
        httpRequest.ConnectTimeout = TimeSpan.FromSeconds(timeOutSeconds * 2);
        httpRequest.Timeout = TimeSpan.FromSeconds(timeOutSeconds);

        yield return httpRequest.Send();
    }

    void OnRequestFinishedAuthorizedToken(HTTPRequest originalRequest, HTTPResponse response)
    {
        // Only a finished request with a success status changes authState: SUCCESS, FAIL and
        // EXPIRED map to Succeeded, Failed and Expired, and any other value maps to Failed. A
        // finished but unsuccessful response, an abort, a timeout or an error only logs and leaves
        // authState as it was.
        switch (originalRequest.State)
        {
            case HTTPRequestStates.Finished:
                if (response.IsSuccess)
                {
                    string json = response.DataAsText;

                    var result = JsonUtility.FromJson<AuthorizeTokenResult>(json);

                    switch (result.TOKEN)
                    {
                        case AuthorizeTokenResult.ResultType.Success:
                            authState = eAuthState.Succeeded;
                            break;
                        case AuthorizeTokenResult.ResultType.Failed:
                            authState = eAuthState.Failed;
                            break;
                        case AuthorizeTokenResult.ResultType.Expired:
                            authState = eAuthState.Expired;
                            break;
                        default:
                            authState = eAuthState.Failed;
                            break;
                    }
                }
                break;
            case HTTPRequestStates.Aborted:
                string strAborted = "Connection Aborted!";

                UnityEngine.Debug.LogError(strAborted);

                break;
            case HTTPRequestStates.ConnectionTimedOut:
                string strConnectFailed = "Connection Timed Out!";

                UnityEngine.Debug.LogError(strConnectFailed);

                break;
            case HTTPRequestStates.TimedOut:
                string strTimedOut = "Processing the request Timed Out!";

                UnityEngine.Debug.LogError(strTimedOut);

                break;
            case HTTPRequestStates.Error:
                string error = originalRequest.Exception != null ? originalRequest.Exception.Message + "\n" + originalRequest.Exception.StackTrace : "No Exception";

                string strRequestError = "Request Finished with Error!\n" + error;

                UnityEngine.Debug.LogError(strRequestError);

                break;
            default:
                UnityEngine.Debug.LogWarning("GodlikeServiceManager.OnRequestFinishedAuthorizedToken() : HTTPRequest State = " + originalRequest.State.ToString());

                break;
        }
    }
    void OnReceivedKeyCode(UniWebView webView, int keyCode)
    {
        // hold menu button(back button on Android)
        if (keyCode == 4)
        {
            // Closes the view, wipes cookies and saved prefs and reports failure with an empty
            // message, without running Login again.
            CloseWebView();

            DeleteStoredLoginData();

            OnAuthenticateCallback.Invoke(false, string.Empty);
        }
    }

    /// <summary>
    /// Succeeded, Failed and Expired are set only by the token-check handler; None is set by
    /// Initialize, Logout and GodLikeLogin.
    /// </summary>
    public enum eAuthState
    {
        None,
        Succeeded,
        Failed,
        Waiting,
        Expired
    }
}
