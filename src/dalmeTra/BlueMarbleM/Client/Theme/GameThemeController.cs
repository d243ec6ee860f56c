using System.Collections;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.Theme {
	/// <summary>
	/// Base MonoBehaviour for scene components that take part in theming. Awake registers the
	/// component with GameThemeControllerManager, and OnDestroy unregisters it. Start launches a
	/// coroutine that asks GameThemeManager to apply the current theme to the component and then
	/// sets IsDelayedStart. Subclasses build action arguments in Apply and receive each outcome in
	/// ApplyResult.
	/// </summary>
	public abstract class GameThemeController : MonoBehaviour, IGameThemeController {
		protected GameTheme gameTheme = null;

		protected Coroutine coDelayedStart = null;
		protected bool isDelayedStart = false;

		public abstract void Default();
		/// <summary>
		/// Subclasses return through the out parameter the action arguments that apply the given
		/// theme to their objects.
		/// </summary>
		public abstract bool Apply(GameTheme theme, out GameThemeAction.Argument[] arguments);

		protected GameThemeController() {
		}

		public virtual void Register() {
			if (GameThemeControllerManager.Instance != null) {
				GameThemeControllerManager.Instance.Add(this);
			}
		}

		public virtual void Unregister() {
			if (GameThemeControllerManager.Instance != null) {
				GameThemeControllerManager.Instance.Remove(this);
			}
		}

		/// <summary>
		/// Any failed result clears gameTheme, so CurrentTheme then reads null.
		/// </summary>
		public virtual void ApplyResult(GameThemeAction.Result result) {
			if (result == null) { return; }

			if (result.success == false) {
				gameTheme = null;
			}
		}

		public virtual GameTheme CurrentTheme { get { return gameTheme; } }

		public bool IsDelayedStart { get { return isDelayedStart; } }

		protected virtual void Awake() {
			Register();
		}

		/// <summary>
		/// Any coroutine still running from an earlier Start is stopped, so only one delayed start
		/// runs at a time.
		/// </summary>
		protected virtual void Start() {
			if (coDelayedStart != null) { StopCoroutine(coDelayedStart); }
			coDelayedStart = StartCoroutine(DelayedStart());
		}

		protected virtual void OnDestroy() {
			Unregister();
		}

		/// <summary>
		/// Apply runs before the first yield, so it happens during Start itself. IsDelayedStart
		/// turns true only after that call returns. GameThemeManager.Instance is used without a
		/// null check here.
		/// </summary>
		protected virtual IEnumerator DelayedStart() {
			GameThemeManager.Instance.Apply(this);
			isDelayedStart = true;
			yield return null;
		}

		/// <summary>
		/// Fixed string keys, kept together so that all references use the same spelling.
		/// </summary>
		public static class Key {
			public const string BgmMainDefault = "BgmMain-Default";
			public const string BgmMainEvent = "BgmMain-Event";
			public const string LobbyManagementMenu = "LobbyManagementMenu";
			public const string LobbyTheme = "LobbyTheme";
			public const string MainTitleBackgroundTexture = "MainTitleBackgroundTexture";
			public const string UISceneLoading = "UISceneLoading";
		}
	}
}
