/*
 * Tracks a sign-in connection state for Google Play Games and announces changes through three
 * UnityEvents that callers subscribe to. Initialize only sets a flag, once. Authenticate moves the
 * state to connecting. OnAuthenticate settles it to connected or disconnected, raises the events
 * and then drops the authenticate listeners, so each request gets one reply. SignOut forces
 * disconnected and clears every listener.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using static ComUtils;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;

[Persistent(true)]
public sealed class GooglePlayGamesManager : UnityHelper.MonoSingleton<GooglePlayGamesManager>
{
	public AuthenticateEvent	OnAuthenticateCallback = new AuthenticateEvent();
	public ConnectionStateEvent OnConnectionStateChange = new ConnectionStateEvent();
	public SignOutEvent			OnSignOut = new SignOutEvent();

	/// <summary>
	/// Also run by OnDestroy and SignOut, so subscribers must register again after either.
	/// </summary>
	public void RemoveAllListeners()
	{
		OnAuthenticateCallback.RemoveAllListeners();
		OnConnectionStateChange.RemoveAllListeners();
		OnSignOut.RemoveAllListeners();
	}

	public bool Initialized
	{
		get;
		private set;
	}

	/// <summary>Role of GPG</summary>
	public enum ConnectionState
	{
		STATE_UNCONFIGURED = 0,
		STATE_DISCONNECTED,
		STATE_CONNECTING,
		STATE_CONNECTED,
	}

	public ConnectionState CurrentConnectionState
	{
		get;
		private set;
	}

	/// <summary>
	/// Start resets both values, so any state set by another object before this object's first
	/// frame is overwritten.
	/// </summary>
	void Start()
	{
		this.Initialized = false;
		this.CurrentConnectionState = ConnectionState.STATE_UNCONFIGURED;
	}
	protected override void OnDestroy()
	{
		this.RemoveAllListeners();

		base.OnDestroy();
	}

	/// <summary>
	/// Initialize GooglePlayGames Api
	/// </summary>
	public void Initialize()
	{
		if (this.Initialized)	// 초기화 되어 있으면 넘어감.
		{
			return;
		}

		bool isDevelopment = (false == AppSettings.Instance.IsLive);
		
		this.Initialized = true;

		Debug.Log("<color=#FEEB4C>GooglePlayGameManager.Initialize() : Google Play Game Services initialized.</color>");
	}
	#region LoggedIn/Authenticate
	public bool IsAuthenticated
	{
		get
		{
			return false;
		}
	}

	public string UserId
	{
		get
		{
			return string.Empty;
		}
	}

	public void Authenticate()
	{
		if (IsAuthenticated == false)
		{
			// A repeat call while already connecting returns without raising the event again, so
			// listeners see one connecting notice per attempt.
			if (this.CurrentConnectionState == ConnectionState.STATE_CONNECTING)
			{
				return;
			}
			this.CurrentConnectionState = ConnectionState.STATE_CONNECTING;
			if (this.OnConnectionStateChange != null)
			{
				this.OnConnectionStateChange.Invoke(this.CurrentConnectionState);
			}
		}
		else
		{
			// When already authenticated, success is reported at once with an empty message and
			// the connecting state is skipped.
			this.OnAuthenticate(true, string.Empty);
		}
	}

	private void OnAuthenticate(bool success, string message)
	{
		if (success == true)
		{
			this.CurrentConnectionState = ConnectionState.STATE_CONNECTED;
		}
		else
		{
			this.CurrentConnectionState = ConnectionState.STATE_DISCONNECTED;
		}
		if (this.OnConnectionStateChange != null)
		{
			this.OnConnectionStateChange.Invoke(this.CurrentConnectionState);
		}
		if (this.OnAuthenticateCallback != null)
		{
			this.OnAuthenticateCallback.Invoke(success, message);
		}

		// Listeners are cleared after each result, so every caller of Authenticate must subscribe
		// again before the next attempt.
		this.OnAuthenticateCallback.RemoveAllListeners();
	}
	#endregion													// LoggedIn
	public void SignOut()
	{
		if (IsAuthenticated == true)
		{
		}
		// The state becomes disconnected whether or not a session existed. The events fire before
		// RemoveAllListeners clears them, so subscribers still hear this sign-out.
		this.CurrentConnectionState = ConnectionState.STATE_DISCONNECTED;
		if (this.OnConnectionStateChange != null)
		{
			this.OnConnectionStateChange.Invoke(this.CurrentConnectionState);
		}
		if (this.OnSignOut != null)
		{
			this.OnSignOut.Invoke();
		}
		this.RemoveAllListeners();
	}
	
	public void ShowAchievement()
	{
		if (IsAuthenticated == true)
		{
		}
	}

	public void ReportProgress(string achievementID, double progress, Action<bool> callback = null)
	{
		if (IsAuthenticated == true)
		{
		}
	}

	/// <summary>
	/// 업적 달성
	/// </summary>
	/// <param name="achievementID"></param>
	public void UnlockAchievement(string achievementID)
	{
		if (IsAuthenticated == true)
		{
		}
	}

	/// <summary>
	/// 설치 여부 확인
	/// </summary>
	/// <returns>true : 설치함, false : 설치 안됨</returns>
	public bool CheckGooglePlayGames()
	{
		bool needInstall = true;

		// Asks the Android package manager for the games app's launch intent; a non-null intent
		// makes the method return true.
		using (AndroidJavaObject pm = AndroidUtil.CurrentActivity.Call<AndroidJavaObject>("getPackageManager"))
		{
			AndroidJavaObject launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.google.android.play.games");
			needInstall = (null != launchIntent) ? true : false;
		}
		return needInstall;
	}

	/// <summary>
	/// 마켓으로 가기
	/// </summary>
	public void GotoGooglePlayGames()
	{
		string appPackageName = "com.google.android.play.games";
		Application.OpenURL(string.Format("market://details?id={0}", appPackageName));
	}

	public class AuthenticateEvent : UnityEvent<bool, string> { }

	public class ConnectionStateEvent : UnityEvent<ConnectionState> { }

	public class SignOutEvent : UnityEvent { }
}
