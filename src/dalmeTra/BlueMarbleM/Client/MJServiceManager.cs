/*
 * Persistent singleton that forwards login and logout to native code through NativeBinding and
 * holds an authenticate event for results. Nothing in this class raises that event, Initialize
 * does nothing, and UserId returns an empty string.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
	[Persistent(true)]
	public sealed class MJServiceManager : MonoSingleton<MJServiceManager>
	{
		/// <summary>
		/// Listeners stay registered until RemoveAllListeners is called.
		/// </summary>
		public AuthenticateEvent	onAuthenticateCallback = new AuthenticateEvent();

		public void Initialize()
		{
		}

		public void LogIn()
		{
			NativeBinding.MJLogin();
		}

		public void LogOut()
		{
			NativeBinding.MJLogout();
		}

		public void RemoveAllListeners()
		{
			onAuthenticateCallback.RemoveAllListeners();
		}

		#region Property
		public string UserId
		{
			get
			{
				return string.Empty;
			}
		}
		#endregion													// Property

		#region Nested Class : AuthenticateEvent
		public class AuthenticateEvent : UnityEvent<bool, string> { }
		#endregion													// Nested Class : AuthenticateEvent
	
	}
}
