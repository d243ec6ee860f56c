/*
 * Signs in with Google Play Games through GooglePlayGamesManager. In the instance path it then
 * logs into the game server with the Play Games user id and the device id. Authenticate and
 * RequestLogin both initialize the manager and start authentication only when it is not already
 * connecting; otherwise they return without calling back. OnAuthenticateCallback removes the
 * manager's listeners, sends either the server login or a failure report, and invokes the stored
 * caller callback once. Failures also send a device and error summary through NetworkMGR.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client;

public sealed class GoogleLogin : BaseLogin
{
    /// <summary>구글 인증 완료 시 호출되는 액션</summary>
    private UnityAction<bool, string> requestAuthenticateCallback;

    private void Awake()
    {
        accountType = NetworkCommon.AccountType.GOOGLE;
    }

    /// <summary>구글 인증</summary>
    /// <param name="callback">결과 콜백</param>
    public static void Authenticate(UnityAction<bool, string> callback)
    {
        UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.Initialize();
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GoogleLoginBegin();
        if (UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.CurrentConnectionState != GooglePlayGamesManager.ConnectionState.STATE_CONNECTING)
        {
            // Clearing all listeners first stops handlers from earlier attempts from also firing
            // for this authentication.
            UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.RemoveAllListeners();
            UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.OnAuthenticateCallback.AddListener((success, message) =>
            {
                if(success)
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GoogleLoginComplete();
                else
                    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GoogleLoginFail();
                callback(success, message);
            });
            UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.Authenticate();
        }
    }

    /// <summary>사용자 지정하여 로그인</summary>
    /// <param name="callback">처리 결과 콜백</param>
    public override void RequestLogin(UnityAction<bool, string> callback)
    {
        requestAuthenticateCallback = callback;
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GoogleLoginBegin();
        UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.Initialize();
        // While a connection is in progress, the new callback is stored but no listener is added,
        // so it runs only if OnAuthenticateCallback is still registered from an earlier call.
        if (UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.CurrentConnectionState != GooglePlayGamesManager.ConnectionState.STATE_CONNECTING)
        {
            UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.RemoveAllListeners();
            UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.OnAuthenticateCallback.AddListener(OnAuthenticateCallback);
            UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.Authenticate();
        }
    }

    /// <summary>인증 결과 처리</summary>
    /// <param name="success">성공 여부</param>
    /// <param name="message">결과 내용</param>
    private void OnAuthenticateCallback(bool success, string message)
    {
        UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.RemoveAllListeners();
        if (success)
        {
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GoogleLoginComplete();
            Account.UserId = UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.UserId;

            //계정 삭제 시 user unique user id가 변경될수 있으므로 장치 id를 패스워드로 사용한다.
            Account.PassWord = SystemInfo.deviceUniqueIdentifier;

            WebRequest.Login(AccountType, Account.UserId, Account.PassWord, ResponseLogin);
        }
        else
        {
            // Two failure events are sent, the second one tagged with the market code name.
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GoogleLoginFail();
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.GoogleLoginFail(AppSettings.Instance.currentBuildSettings.MarketCodeName);
			OnLoginResponseCallback = null;
            SendDebugMessage(message);
        }

        // Reached from both branches, so on success the caller gets true once the server login is
        // sent, before ResponseLogin handles the reply; clearing the field prevents a repeat call.
        requestAuthenticateCallback?.Invoke(success, message);
        requestAuthenticateCallback = null;
    }

    private void SendDebugMessage(string message)
    {
        // Builds one line per field: OS, device id, model, processor, graphics device, market and
        // the error text.
        var debug = new StringBuilder();
        debug.AppendFormat("OS : {0}", SystemInfo.operatingSystem); debug.AppendLine();
        debug.AppendFormat("Device : {0}", SystemInfo.deviceUniqueIdentifier); debug.AppendLine();
        debug.AppendFormat("Model : {0}", SystemInfo.deviceModel); debug.AppendLine();
        debug.AppendFormat("Processor : {0}", SystemInfo.processorType); debug.AppendLine();
        debug.AppendFormat("Graphics : {0}", SystemInfo.graphicsDeviceName); debug.AppendLine();
        debug.AppendFormat("Market : {0}", AppSettings.Instance.currentBuildSettings.market); debug.AppendLine();
        debug.AppendFormat("Error : {0}", message); debug.AppendLine();
        SingletonGO<NetworkMGR>.Instance.SendDebugMessage(debug.ToString());
    }
}
