/*
 * Starts the China_MJ account login through MJServiceManager, first clearing the stored
 * credentials. The caller's callback goes to NativeListener, which receives the result.
 * Authenticate only initializes the manager and replaces its authenticate listeners with one that
 * forwards to the caller; it does not start a login itself.
 */
using UnityEngine;
using UnityEngine.Events;

using dalmeTra.BlueMarbleM.Client.UI;

namespace dalmeTra.BlueMarbleM.Client
{
	[DisallowMultipleComponent]
	public sealed class MJLogin : BaseLogin
	{
		private void Awake ()
		{
			Debug.Log("MJLogin:Awake");
			accountType = NetworkCommon.AccountType.China_MJ;
		}
		public static void Authenticate( UnityAction< bool, string > callback )
		{
			Debug.Log("MJLogin:Authenticate");
			UnityHelper.MonoSingleton<MJServiceManager>.Instance.Initialize();

			UnityHelper.MonoSingleton<MJServiceManager>.Instance.RemoveAllListeners();
			UnityHelper.MonoSingleton<MJServiceManager>.Instance.onAuthenticateCallback.AddListener( ( success, message ) =>
			{
				Debug.Log("MJLogin:Authenticate:AddListener");
				callback( success, message );
			} );
		}

		/// <summary>사용자 지정하여 로그인</summary>
		/// <param name="callback">처리 결과 콜백</param>
		public override void RequestLogin( UnityAction<bool, string> callback )
		{
			Debug.Log("MJLogin.RequestLogin() Start");
			Account.UserId = string.Empty;
			Account.PassWord = string.Empty;

			// The result arrives through NativeListener.LoginRequestCallBack; no game-server login
			// is sent from this class.
			NativeListener.LoginRequestCallBack = callback;
			Debug.Log("MJLogin:RequestLogin");
			UnityHelper.MonoSingleton<MJServiceManager>.Instance.LogIn();
		}
	}

}
