/*
 * Runs the title screen from scene start until the next scene loads. Start launches two coroutines
 * in parallel: one builds contents, waits for the theme and plays title music, and the other picks
 * the login container and saved login, then shows either the touch prompt or the login buttons.
 * OnClickTouch is the common entry point; login buttons, the policy callback, resume after a
 * permission request, and successful login or registration replies all call it again with more
 * state set. Once the patch window accepts, a strict chain of web requests, each started from the
 * previous reply, loads user data. The chain ends by loading a tutorial, character select or lobby
 * scene, with state shared through the static BaseLogin.Account and ActiveLogin, singletons and
 * fields such as activeLoginContainer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityHelper.AssetBundles;
using dalmeTra.BlueMarbleM.Client.InAppPurchase;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// Title screen view controller. Instance is set in Awake and cleared in OnDestroy, so a later
	/// Awake replaces the reference.
	/// </summary>
	public sealed class MainUI_Title : ViewController
	{
		/// <summary>
		/// Serializable so the inspector can edit it. Holds title visuals for one language:
		/// background texture, logo object and whether the earth object shows.
		/// </summary>
		[Serializable]
		public sealed class DisplayInfoByLanguage
		{
			/// <summary>
			/// An entry left at Unknown can never be returned by GetByLanguage, since that method
			/// rejects Unknown before it searches.
			/// </summary>
			public AppSettings.eSupportLanguage languageCode = AppSettings.eSupportLanguage.Unknown;
			public Texture2D uiSpriteBackground;
			public GameObject logo;
			public bool showEarthObject;
		}

		/// <summary>
		/// Groups the per-language title visuals for one service target.
		/// </summary>
		[Serializable]
		public sealed class DisplayInfoByServiceTarget
		{
			public AppSettings.eServiceTarget serviceTarget;
			public DisplayInfoByLanguage[] displayInfos;

			/// <summary>
			/// Linear scan that returns the first non-null entry whose languageCode equals the
			/// argument. With duplicate languages the earlier array entry wins, and both Unknown
			/// and no match give null.
			/// </summary>
			public DisplayInfoByLanguage GetByLanguage(AppSettings.eSupportLanguage languageCode)
			{
				if (languageCode == AppSettings.eSupportLanguage.Unknown) return null;

				foreach (DisplayInfoByLanguage info in displayInfos)
				{
					if (info == null) continue;
					if (info.languageCode == languageCode) return info;
				}

				return null;
			}
		}

		/// <summary>
		/// Login buttons for one market and service target pair. PrepareLogin uses the first
		/// container whose two fields both match the current build settings.
		/// </summary>
		[Serializable]
		public class LoginContainer
		{
			/// <summary>
			/// Compared with AppSettings.Instance.currentBuildSettings.serviceTarget in
			/// PrepareLogin, together with MarketType against the build market.
			/// </summary>
			public AppSettings.eServiceTarget ServieceTarget;
			public AppSettings.eMarketKind MarketType;
			public GameObject TargetObject;
			public UIGrid Grid;

			/// <summary>
			/// Hidden from the inspector because Initialize fills it from the hierarchy at run
			/// time.
			/// </summary>
			[HideInInspector]
			public BaseLogin[] Logins;

			/// <summary>
			/// Fills Logins lazily only when it is null or empty, so repeated calls keep the first
			/// result.
			/// </summary>
			public void Initialize()
			{
				if (Logins == null || Logins.Length == 0)
				{
					// The true argument includes inactive children, so buttons that are hidden at
					// that moment are still found. The array order decides which login
					// PrepareLogin picks when account types repeat.
					Logins = TargetObject.GetComponentsInChildren<BaseLogin>(true);
				}
			}

			/// <summary>
			/// Write-only property. Setting it toggles the whole container of login buttons.
			/// </summary>
			public bool Visible
			{
				set
				{
					TargetObject.SetActive(value);

					// In the editor the object FindFromName returns for DeviceLogin is switched on
					// every time. It only becomes visible while TargetObject itself is active.
					if (Application.isEditor)
					{
						GameObject go = TargetObject.FindFromName("DeviceLogin");

						if (go != null)
						{
							go.SetActive(true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Static handle to the live title screen, null after destruction.
		/// </summary>
		public static MainUI_Title Instance = null;
		/// <summary>
		/// Chosen by PrepareLogin. ShowButton dereferences it outside FacebookGameRoom, so it must
		/// be set before the login buttons are toggled there.
		/// </summary>
		LoginContainer activeLoginContainer;

		/// <summary>
		/// Parent transform for every popup this class instantiates.
		/// </summary>
		[HideInInspector] public Transform popupTransform;

		[Space]
		[SerializeField] List<LoginContainer> loginContainers = new List<LoginContainer>();
		[SerializeField] UIPolicy policy;
		[SerializeField] UIInput nickNameInput;
		[SerializeField] GameObject nickNameRoot;
		[SerializeField] GameObject titleRootGameObject;
		[SerializeField] MainUI_TitleTheme titleTheme;
		[SerializeField] GameObject touchObject;
		[SerializeField] UIInput emailInput;
		[SerializeField] GameObject emailRoot;
		[SerializeField] GameObject permissionRoot;
		[SerializeField] UILabel notificationLabel;
		[SerializeField] UILabel uiLabelCopyright;
		[SerializeField] UILabel uiLabelBgmInformation;

		bool touchLogin = false;

		/// <summary>
		/// Set by OnClickPermission and consumed once by OnApplicationPause when the app resumes.
		/// </summary>
		bool requestPermission = false;
		/// <summary>
		/// Converted to an array and passed to the Android permission request in OnClickPermission.
		/// </summary>
		List<string> requestPermissions;

		public UILabel labelApplicationVersion;

		/// <summary>
		/// Coroutine handles kept so Start can stop a previous run before starting another.
		/// </summary>
		Coroutine coDelayedStart;
		Coroutine coPrepareLogin;

		/// <summary>
		/// Delay in seconds between PrepareLogin finishing its checks and the title becoming
		/// interactive. It is public, so the inspector value overrides 2.7.
		/// </summary>
		public float waitingSecondsToStart = 2.7f;

		void Awake()
		{
			// Clears the UI camera's global ignore-all-events flag, so the title receives input
			// even if an earlier scene left it set.
			UICamera.ignoreAllEvents = false;

			// Sets CanLoad on the communication manager to false while the title screen is up.
			UnityHelper.MonoSingleton<CommunicationManager>.Instance.CanLoad = false;

			Instance = this;

			// The permission panel starts hidden. In this class it is only ever hidden again, by
			// OnClickPermission and ResetTouch.
			permissionRoot.SetActive(false);
		}

		/// <summary>
		/// Starts DelayedStart, which handles contents and music, and PrepareLogin, which handles
		/// login selection and reveal. Neither waits for the other, and each is stopped first if a
		/// handle from an earlier start exists.
		/// </summary>
		void Start()
		{
			Debug.Log("MainUI_Title Start 00");
			if(coDelayedStart != null) {
				Debug.Log("MainUI_Title Start 01");
				StopCoroutine(coDelayedStart);
			}
			Debug.Log("MainUI_Title Start 02");
			coDelayedStart = StartCoroutine(DelayedStart());
			Debug.Log("MainUI_Title Start 03");
			if(coPrepareLogin != null) {
				Debug.Log("MainUI_Title Start 04");
				StopCoroutine(coPrepareLogin);
			}
			Debug.Log("MainUI_Title Start 05");
			coPrepareLogin = StartCoroutine(PrepareLogin());
			Debug.Log("MainUI_Title Start 06");
		}

		void OnDestroy()
		{
			Instance = null;
		}

		/// <summary>
		/// Builds contents first and then waits for the logo scene's theme before starting title
		/// music.
		/// </summary>
		private IEnumerator DelayedStart()
		{

			CreateContents();

			if (LogoSceneController.Instance != null)
			{
				// Counts unscaled time, so Time.timeScale does not stretch the limit. At 60 fps
				// the 3 second limit is reached after about 180 frames.
				float waitingSeconds = 0.0f;
				while (LogoSceneController.Instance.StartedTheme == false)
				{
					waitingSeconds += Time.unscaledDeltaTime;
					// On timeout the coroutine ends here and PlayTitleBGM below is skipped.
					// Without a LogoSceneController the wait is skipped entirely and music starts
					// at once.
					if (waitingSeconds >= 3.0f) yield break;

					yield return null;
				}
			}

			UnityHelper.MonoSingleton<SoundManager>.Instance.PlayTitleBGM(Config.BackgroundVolume);
		}

		/// <summary>
		/// Forwards to the shared ViewControllerMGR indicator, which LoginProcess shows and the
		/// failure paths stop.
		/// </summary>
		public void ShowRequestIndicator(string text)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(text);
		}

		public void StopRequestIndicator()
		{
			SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		}

		/// <summary>
		/// Creates a one-button error popup. Unlike CreateCommonPopupOut, it does not make the
		/// popup the top view controller. It returns null when the prefab has no UI_CommonPopup.
		/// </summary>
		public UI_CommonPopup NotifyMessageBox(string text, UI_CommonPopup.DelOk callback)
		{
			string uiName = UnityHelper.Utility.CombinePath("ui", "UI_CommonPopup_out");
			GameObject result = UnityHelper.ResourceManager.LoadAndInstantiate(uiName, popupTransform, false, string.Empty);

			// Moves the popup onto the PopupUI layer, the same as every popup created in this
			// class.
			result.SetLayer(LayerMask.NameToLayer("PopupUI"), true);

			UI_CommonPopup popup = result.GetComponent<UI_CommonPopup>();

			if (popup != null)
			{
				// The title comes in two steps: the COMMON_ERROR string, then that text passed to
				// GetString with Category.UNKNOWN. Every error title in this class uses this
				// pattern.
				string defaultTitle = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
				string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, defaultTitle);
				popup.Init(title, text);
				popup.InitDelegate(callback, null, null, string.Empty, string.Empty, string.Empty);

				// Clears the intent fields so this popup carries no intent result back when it
				// closes.
				popup.Intent = null;
				popup.OnIntentResultCallBack = null;
			}

			return popup;
		}

		/// <summary>
		/// Instantiates the emergency popup on the PopupUI layer without initialising it. The
		/// caller fills in its content.
		/// </summary>
		public UIEmergencyPopUp CreateEmergencyPopUp()
		{
			string uiName = UnityHelper.Utility.CombinePath("ui", "UIEmergencyPopUp");
			GameObject result = UnityHelper.ResourceManager.LoadAndInstantiate(uiName, popupTransform, false, string.Empty);

			UIEmergencyPopUp popup = result.GetComponent<UIEmergencyPopUp>();

			result.SetLayer(LayerMask.NameToLayer("PopupUI"), true);

			return popup;
		}

		/// <summary>
		/// Shared popup factory. It makes the popup the top view controller before Init, passes an
		/// optional cancel delegate, and returns null when the component is missing.
		/// </summary>
		public UI_CommonPopup CreateCommonPopupOut(string title, string text, UI_CommonPopup.DelOk delOk, UI_CommonPopup.DelCancel delCancel = null)
		{
			string uiName = UnityHelper.Utility.CombinePath("ui", "UI_CommonPopup_out");
			GameObject result = UnityHelper.ResourceManager.LoadAndInstantiate(uiName, popupTransform, false, string.Empty);

			result.SetLayer(LayerMask.NameToLayer("PopupUI"), true);

			UI_CommonPopup popup = result.GetComponent<UI_CommonPopup>();

			if (popup != null)
			{
				ViewControllerMGR.SetTopViewController(popup);
				popup.Init(title, text);
				popup.InitDelegate(delOk, delCancel, null, string.Empty, string.Empty, string.Empty);

				popup.Intent = null;
				popup.OnIntentResultCallBack = null;

				return popup;
			}
			return null;
		}

		/// <summary>
		/// Builds the exit-confirmation popup from the DO_EXIT and QUITPOPUP strings, each passed
		/// through GetString with Category.UNKNOWN. The callers supply the OK and cancel actions.
		/// </summary>
		public UI_CommonPopup ShowMessageBoxQuit(UI_CommonPopup.DelOk callbackOk, UI_CommonPopup.DelCancel callbackCancel)
        {
            string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_DIALOG_DO_EXIT));
            string text = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(STRING.OUTGAMEUI_TITLE_MAIN_QUITPOPUP));
            UI_CommonPopup popup = CreateCommonPopupOut(title, text, callbackOk, callbackCancel);
            ViewControllerMGR.SetTopViewController(popup);
            return popup;
        }

		public GameObject TitleRootGameObject
		{
			get
			{
				return titleRootGameObject;
			}
		}

		/// <summary>
		/// Restores the saved account, picks the matching container and login, waits, then reveals
		/// either the touch prompt or the login buttons.
		/// </summary>
		private IEnumerator PrepareLogin()
		{
			// Runs first so that BaseLogin.Account holds the saved account type before logins are
			// matched against it.
			BaseLogin.LoadAccount();

			// Null entries are skipped, and the first container matching both market and service
			// target wins, so list order breaks ties.
			for(int i = 0; i < loginContainers.Count; i++)
			{
				LoginContainer container = loginContainers[i];
				if(container == null) continue;

				if(AppSettings.Instance.currentBuildSettings.market == container.MarketType
					&& AppSettings.Instance.currentBuildSettings.serviceTarget == container.ServieceTarget
					)
				{
					activeLoginContainer = container;
					break;
				}
			}

			// With no match the coroutine stops after logging. activeLoginContainer stays null,
			// and neither the touch prompt nor the back key is enabled.
			if(activeLoginContainer == null)
			{
				Debug.LogError("MainUI_Title.PrepareLogin() : Active login container no exist!");
				yield break;
			}

			activeLoginContainer.Initialize();

			// FacebookGameRoom builds always log in as FACEBOOK, whatever account type was saved.
			if(AppSettings.Instance.MarketKind == AppSettings.eMarketKind.FacebookGameRoom)
			{
				BaseLogin.Account.AccountType = NetworkCommon.AccountType.FACEBOOK;
			}

			// Picks the first login whose type equals the saved account type. If none matches,
			// BaseLogin.ActiveLogin keeps whatever value it already had.
			for(int i = 0; i < activeLoginContainer.Logins.Length; i++)
			{
				BaseLogin login = activeLoginContainer.Logins[i];

				if(login == null) continue;

				if(BaseLogin.Account.AccountType == login.AccountType)
				{
					BaseLogin.ActiveLogin = login;
					break;
				}
			}

			// FacebookGameRoom shows only the touch prompt after the delay and never shows the
			// login buttons.
			if(AppSettings.Instance.MarketKind == AppSettings.eMarketKind.FacebookGameRoom)
			{
				yield return new WaitForSeconds(waitingSecondsToStart);

				touchObject.SetActive(true);
				AllowBackKey = true;
				ViewControllerMGR.SetTopViewController(this);
			}
			else
			{
				while(UnityHelper.MonoSingleton<IGAWorksManager>.Instance == null || !UnityHelper.MonoSingleton<IGAWorksManager>.Instance.IsInitialized) yield return null;

				// The delay starts only after the manager singleton polled just above exists and
				// reports IsInitialized.
				yield return new WaitForSeconds(waitingSecondsToStart);

				// A saved account shows the touch prompt, so a tap logs in with it. An empty
				// account shows the login buttons so the user picks a login type.
				if (!BaseLogin.Account.IsEmpty)
				{
					touchObject.SetActive(true);
				}
				else
				{
					ShowButton(true);
				}

				// The back key and top-view ownership are granted only now, after the screen is
				// interactive.
				AllowBackKey = true;
				ViewControllerMGR.SetTopViewController(this);
			}
		}

		/// <summary>
		/// Toggles the login buttons, title root and title presentation together. The container is
		/// left alone in FacebookGameRoom, where activeLoginContainer may not be used.
		/// </summary>
		private void ShowButton(bool visible)
		{
			if(AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
			{
				activeLoginContainer.Visible = visible;
			}
			titleRootGameObject.SetActive(visible);
			titleTheme.ShowTitlePresentation(visible);

			if (visible && AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom && activeLoginContainer.Grid != null)
			{
				// When showing, the grid is asked to reposition so its children are laid out again
				// after the container's active state changed.
				activeLoginContainer.Grid.repositionNow = true;
			}
		}

		/// <summary>
		/// The back key on the title calls the native exit binding with argument 1 instead of
		/// navigating back.
		/// </summary>
		protected override void BackButton() 
		{
			NativeBinding.MJExit(1);
		}

		/// <summary>
		/// Creates the services the later login steps use and waits for Firebase outside the
		/// editor. It drops any open lobby socket, then sets up the theme.
		/// </summary>
		private IEnumerator WaitInitialize()
		{
			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.Title();

			if (!Application.isEditor && Application.platform == RuntimePlatform.Android)
				UnityHelper.MonoSingleton<GooglePlayGamesManager>.Create();

			UnityHelper.MonoSingleton<InAppPurchaseManager>.Create();

			if (!Application.isEditor)
			{
				yield return StartCoroutine(WaitFirebaseInitialize());
			}

			// Disconnects a lobby socket that is still connected when the title screen starts.
			if (UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient != null && UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.Connected)
			{
				UnityHelper.MonoSingleton<LobbyClient>.Instance.SocketClient.Disconnect();
			}

			yield return WaitSetupTheme();
		}

		/// <summary>
		/// Waits up to about 3 unscaled seconds for the theme controller. On timeout neither the
		/// default nor the event theme is set up.
		/// </summary>
		private IEnumerator WaitSetupTheme()
		{
			float waitingSeconds = 0.0f;
			while (titleTheme.themeController.IsDelayedStart == false)
			{
				if (waitingSeconds >= 3.0f) yield break;

				waitingSeconds += Time.unscaledDeltaTime;

				yield return null;
			}

			if (titleTheme.themeDefault != null)
			{
				// Both themes, when present, receive the same service target and current language.
				titleTheme.themeDefault.SetupTitleScreen(AppSettings.Instance.serviceTarget, AppSettings.Instance.CurrentLanguage);
			}

			if (titleTheme.ThemeEvent != null)
			{
				titleTheme.ThemeEvent.SetupTitleScreen(AppSettings.Instance.serviceTarget, AppSettings.Instance.CurrentLanguage);
			}
		}

		/// <summary>
		/// Waits for Firebase for at most 5 seconds, then continues whether or not it is ready. It
		/// counts scaled Time.deltaTime, unlike the other waits, so the limit stretches when
		/// Time.timeScale is below 1.
		/// </summary>
		private IEnumerator WaitFirebaseInitialize()
		{
			float elapsedTime = 0.0f;
			while (!UnityHelper.MonoSingleton<FirebaseManager>.Instance.Initialized)
			{
				elapsedTime += Time.deltaTime;
				if (elapsedTime >= 5.0f)
					break;
				else
					yield return null;
			}
		}

		/// <summary>
		/// Called from DelayedStart. WaitInitialize is started here but not awaited, so the steps
		/// after it run in the same frame.
		/// </summary>
		public override void CreateContents()
		{
			StartCoroutine(WaitInitialize());

			ConfigureLastResourceVersionInfo();
			SetupCopyright();

			StopCoroutine(RefreshDisplayVersionText());
			// Keeps running for the life of this object, so the version label follows later
			// changes to DisplayVersionString.
			StartCoroutine(RefreshDisplayVersionText());
			SetupBgmInformation();

			AllowBackKey = true;
		}

		public void OnClickTouch()
		{
			// Hides the prompt first so it is gone while the login runs. The failure handlers show
			// it again.
			touchObject.SetActive(false);

			// The editor, every player but iOS, FacebookGameRoom and ReplayClient always proceed. On
			// iOS, a guest must first confirm the guest warning unless Config.GuestAllow is already
			// set, and confirming sets it so the warning is not shown again.
			if(Application.isEditor || Application.platform != RuntimePlatform.IPhonePlayer || AppSettings.Instance.MarketKind == AppSettings.eMarketKind.FacebookGameRoom || AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient)
			{
				LoginProcess();
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(Config.GuestAllow == false && BaseLogin.Account.AccountType == NetworkCommon.AccountType.DEVICE)
				{
					AllowBackKey = false;
					UI_CommonPopup.DelOk doOk = () =>
					{
						Config.GuestAllow = true;

						ViewControllerMGR.SetTopViewController(this);

						AllowBackKey = true;

						LoginProcess();
					};
					UI_CommonPopup.DelCancel doCancel = () =>
					{
						ViewControllerMGR.SetTopViewController(this);

						AllowBackKey = true;

						ShowButton(true);
					};
					// The guest warning text comes from the OUTGAMEUI string table entry 775.
					string message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 775);
					// Cancelling returns to the login buttons, so a guest can pick another login
					// type instead.
					UIManager.OnlyTitle.AlertDialog(string.Empty, message, popupTransform, doOk, doCancel);
				}
				else
				{
					LoginProcess();
				}
			}
		}

		/// <summary>
		/// Restores the last resource version record before any patch check runs.
		/// </summary>
		private void ConfigureLastResourceVersionInfo()
		{
			// A missing key gives an empty string, which skips parsing and falls through to a
			// fresh LastResourceVersion.
			string lastResourceVersionJson = PlayerPrefs.GetString("LastResourceVersion", string.Empty);

			if (!string.IsNullOrEmpty(lastResourceVersionJson))
			{
				AppSettings.Instance.LastResourceVersionInfo = JsonUtility.FromJson<LastResourceVersion>(lastResourceVersionJson);
			}

			if (AppSettings.Instance.LastResourceVersionInfo == null)
			{
				AppSettings.Instance.LastResourceVersionInfo = new LastResourceVersion();
			}

			if (AppSettings.Instance.IsLive)
			{
				// Only live builds read the integer key. A missing key gives 0, which is not
				// recorded, while for example 57 is stored for the current service target as Live
				// with the app version.
				int lastResVersion = PlayerPrefs.GetInt("LastResVersion", 0);
				if (lastResVersion > 0)
				{
					AppSettings.Instance.LastResourceVersionInfo.Set(AppSettings.Instance.ServiceTarget, AppSettings.eServiceMode.Live, lastResVersion, AppSettings.Instance.ApplicationVersion);
				}
			}
		}

		/// <summary>
		/// While the label is unassigned it checks every frame. Once the label exists it writes
		/// only when the text differs and then sleeps one second.
		/// </summary>
		private IEnumerator RefreshDisplayVersionText()
		{
			while (true)
			{
				if(labelApplicationVersion == null)
				{
					yield return null;
					continue;
				}

				if(labelApplicationVersion.text != AppSettings.Instance.DisplayVersionString)
				{
					labelApplicationVersion.text = AppSettings.Instance.DisplayVersionString;
				}

				yield return new WaitForSeconds(1.0f);
			}
		}

		private void SetupCopyright()
        {
			if (uiLabelCopyright != null)
            {
				string copyright = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 357);
				uiLabelCopyright.text = copyright;
            }
        }

		private void SetupBgmInformation()
        {
			if (uiLabelBgmInformation != null)
			{
				if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea)
				{
					// BGM 정보는 한국향 서비스에서만 보여준다.
					string bgmInfo = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 356);
					uiLabelBgmInformation.text = bgmInfo;
					uiLabelBgmInformation.gameObject.SetActive(true);
				}
                else
                {
					// Other service targets hide the label explicitly, so its starting state in
					// the prefab does not matter.
					uiLabelBgmInformation.gameObject.SetActive(false);
				}

			} // ~ if (uiLabelBgmInformation != null)
		}

		/// <summary>
		/// Every pass through OnClickTouch ends here. With ActiveLogin not yet logged in it
		/// requests a login; otherwise it goes on to the server list. ResponseLogin sets IsLogined
		/// and re-enters OnClickTouch, so a normal start passes through here twice.
		/// </summary>
		void LoginProcess()
		{
            string requestIndicator = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_SEARCH_HELP);
			string filterResult = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, requestIndicator);
			ShowRequestIndicator(filterResult);

			// The back key stays off until a failure handler or ResetTouch turns it back on.
			AllowBackKey = false;

			Debug.Log("MainUI_Title LoginProcess 000 BaseLogin " );
			// Requires BaseLogin.ActiveLogin to be set, by PrepareLogin or OnClickLogin.
			if(!BaseLogin.ActiveLogin.IsLogined)
			{
				RequestLogin();
			}
			else
			{
				RequestServerList();
			}
			Debug.Log("MainUI_Title LoginProcess 000");
			// On Android CheckPermission is also called after the request above has been started.
			if(Application.platform == RuntimePlatform.Android)
			{
				CheckPermission();
			}
		}

		private void CheckPermission()
		{
		}

		/// <summary>
		/// Returns policy.IsPolicy at once. When that is false it swaps the title for the policy
		/// panel, and accepting the policy restores the title and re-enters OnClickTouch. A false
		/// result therefore means the flow continues from that callback.
		/// </summary>
		private bool CheckPolicy()
		{
			bool result = policy.IsPolicy;

			if(result == false)
			{
				titleRootGameObject.SetActive(false);
				titleTheme.ShowTitlePresentation(false);

				policy.gameObject.SetActive(true);
				policy.Initialize(() => {

					UnityHelper.MonoSingleton<AnalyticsManager>.Instance.Terms();

					ViewControllerMGR.SetTopViewController(this);

					titleRootGameObject.SetActive(true);
					titleTheme.ShowTitlePresentation(true);

					policy.gameObject.SetActive(false);
					Debug.Log("MaionUI_Title OnclickLogin Before CheckPolicy");
					OnClickTouch();
				});
			}

			return result;
		}

		/// <summary>
		/// Puts the screen back to touch-to-start: top view, back key, title, prompt on and
		/// permission panel off. The patch window's cancel uses it.
		/// </summary>
		private void ResetTouch()
		{
			ViewControllerMGR.SetTopViewController(this);

			AllowBackKey = true;

			titleRootGameObject.SetActive(true);
			titleTheme.ShowTitlePresentation(true);

			touchObject.SetActive(true);

			permissionRoot.SetActive(false);
		}

		/// <summary>
		/// On success the parsed server map goes to NetworkMGR and the resource check follows. On
		/// failure the indicator stops, and OK on the error popup retries the whole flow through
		/// OnClickTouch.
		/// </summary>
		private void RequestServerList()
		{
			WebRequest.ServerList(delegate(WebResponse.ResponseData response)
			{
				if(response.Success)
				{
					Dictionary<int, NetworkMGR.ServerInfo> serverList = WebResponseServerList.Create(response);
					SingletonGO<NetworkMGR>.Instance.ResponseServerList(serverList);

					RequestResourceLast();
				}
				else
				{
					StopRequestIndicator();

					string defaultTitle = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
					string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, defaultTitle);
					CreateCommonPopupOut(title, response.ResponseMessage, OnClickTouch);
				}
			});
		}

        /// <summary>
        /// Fetches the latest resource info and hands it to the patch window, which decides between
        /// going on and returning to the title.
        /// </summary>
        private void RequestResourceLast()
        {
			WebRequest.GetResourceLast(delegate (WebResponse.ResponseData response)
			{
				if (response.Success)
				{
					// The title is hidden in both branches, so the patch window or error popup is
					// the only visible content.
					titleRootGameObject.SetActive(false);
					titleTheme.ShowTitlePresentation(false);
					notificationLabel.text = string.Empty;

					WebResponseResourceLast web = WebResponseResourceLast.Create(response);

					// The patch window calls this with cancel false to go on, which initialises
					// sound and loads user info. With cancel true, ResetTouch returns to
					// touch-to-start.
					UnityAction<bool> callback = (bool cancel) =>
					{
						if (!cancel)
						{
							UnityHelper.MonoSingleton<SoundManager>.Instance.Initialize();
							RequestUserInfo();
						}
						else
						{
							ResetTouch();
						}
					};

					UIPatchWindow.instance.Initialize(web, callback);
				}
                else
                {
					titleRootGameObject.SetActive(false);
					titleTheme.ShowTitlePresentation(false);

					string defaultTitle = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
					string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, defaultTitle);
					CreateCommonPopupOut(title, response.ResponseMessage, OnClickTouch);
				}

			});
		}

		/// <summary>
		/// Returns true in the editor, off Android, and for any login other than GOOGLE. For a
		/// GOOGLE login with Google Play Games not installed it shows a popup and returns false.
		/// </summary>
		private bool CheckGooglePlayGames()
		{
			if(Application.isEditor == true) return true;
			if(Application.platform != RuntimePlatform.Android) return true;

			bool result = true;

			if(BaseLogin.ActiveLogin.AccountType == NetworkCommon.AccountType.GOOGLE)
			{
				bool isInstalled = UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.CheckGooglePlayGames();
				if(!isInstalled)
				{
					result = false;

					// OK restores the login buttons and then opens Google Play Games. Cancel only
					// restores the buttons.
					UI_CommonPopup.DelOk doOk = delegate()
					{
						AllowBackKey = true;

						ViewControllerMGR.SetTopViewController(this);
						ShowButton(true);

						UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.GotoGooglePlayGames();
					};

					UI_CommonPopup.DelCancel doCancel = delegate()
					{
						ViewControllerMGR.SetTopViewController(this);

						AllowBackKey = true;
						ShowButton(true);
					};

					string message = SingletonGO<StrMGR>.Instance.GetString(STRING.APP_SHOUTS_GET_PLAY_ROUNDS);
					// Falls back to a built-in text when the string table returns nothing for this
					// id.
					if (string.IsNullOrEmpty(message))
					{
						message = "이 앱을 정상적으로 실행하기 위해서는\n최신 버전의 Google Play 게임 설치가 필요합니다.";
					}
					string defaultTitle = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
					string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, defaultTitle);
					CreateCommonPopupOut(title, message, doOk, doCancel);
				}
			}

			return result;
		}

		/// <summary>
		/// Starts a login with BaseLogin.ActiveLogin. If the Google Play Games check fails, the
		/// indicator is cleared and the check's popup drives recovery.
		/// </summary>
		private void RequestLogin()
		{
			Debug.Log("MainUI_Title.RequestLogin() : Request Start.");

			if(!CheckGooglePlayGames())
			{
				notificationLabel.text = string.Empty;
				StopRequestIndicator();

				return;
			}

			notificationLabel.text = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_SEARCH_HELP);

			// Assigned before the request starts, so a reply delivered through
			// BaseLogin.OnLoginResponseCallback reaches ResponseLogin.
			BaseLogin.OnLoginResponseCallback = ResponseLogin;

			BaseLogin.ActiveLogin.RequestLogin(RequestLoginResult);
		}

		/// <summary>
		/// Receives the success flag and message passed to the callback of
		/// ActiveLogin.RequestLogin.
		/// </summary>
		private void RequestLoginResult(bool success, string message)
		{
			Debug.Log("MainUI_Title.RequestLogin() : Callback \nsuccess : " + success + "\nmessage : " + message);

			if(success)
			{
				LoginSuccess(message);
			}
			else
			{
				LoginFailed(message);
			}
		}

		/// <summary>
		/// Only logs. In this class, work after a successful login happens in ResponseLogin.
		/// </summary>
		private void LoginSuccess(string message)
        {
			Debug.Log(" ###### login Success!!!!! ");
		}

		private void LoginFailed(string message)
		{
			notificationLabel.text = string.Empty;
			StopRequestIndicator();

			// 로그인 실패, 실패시 로컬에 저장된 아이디는 삭제!!
			BaseLogin.RemoveAccount();

			// Dispatches on the login type to a handler that reports the error and restores the
			// buttons or the touch prompt.
			switch(BaseLogin.ActiveLogin.AccountType)
			{
				case NetworkCommon.AccountType.GOOGLE:		LoginFailedGooglePlay();			break;
				case NetworkCommon.AccountType.FACEBOOK:	LoginFailedFacebook(message);		break;
				case NetworkCommon.AccountType.GODLIKE:		LoginFailedGodLike(message);		break;
				case NetworkCommon.AccountType.China_MJ:	LoginFailedMJ(message);				break;
			}
		}

		/// <summary>
		/// Uses the COMMON_LOGIN_FAIL string and not the message from the login call.
		/// </summary>
		private void LoginFailedGooglePlay()
		{
			string message = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_LOGIN_FAIL);
			UI_CommonPopup.DelOk doOk = () =>
			{
				AllowBackKey = true;

				ViewControllerMGR.SetTopViewController(this);
				
				// Outside FacebookGameRoom the login buttons return; inside it only the touch
				// prompt does, because that market has no buttons.
				if(AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
				{
					ShowButton(true);
				}
				else
				{
					touchObject.SetActive(true);
				}
			};

			string defaultTitle = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
			string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, defaultTitle);
			UI_CommonPopup popup = CreateCommonPopupOut(title, message, doOk);

			// With the popup's back key off, only OK closes it, and OK is what restores the
			// screen.
			popup.AllowBackKey = false;
		}

		/// <summary>
		/// Same recovery as the Google Play handler, but it shows the message passed in.
		/// </summary>
		private void LoginFailedFacebook(string message)
		{
			UI_CommonPopup.DelOk doOk = () =>
			{
				AllowBackKey = true;

				ViewControllerMGR.SetTopViewController(this);
				
				if(AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
				{
					ShowButton(true);
				}
				else
				{
					touchObject.SetActive(true);
				}
			};

			string defaultTitle = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
			string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, defaultTitle);
			UI_CommonPopup popup = CreateCommonPopupOut(title, message, doOk);

			popup.AllowBackKey = false;
		}

		/// <summary>
		/// An empty message restores the screen at once without a popup. Otherwise the message is
		/// shown and OK restores the screen.
		/// </summary>
		private void LoginFailedGodLike(string message)
		{
			if(string.IsNullOrEmpty(message))
			{
				AllowBackKey = true;

				ViewControllerMGR.SetTopViewController(this);
				
				if(AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
				{
					ShowButton(true);
				}
				else
				{
					touchObject.SetActive(true);
				}
			}
			else
			{
				UI_CommonPopup.DelOk doOk = delegate ()
				{
					AllowBackKey = true;

					ViewControllerMGR.SetTopViewController(this);
					
					if(AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
					{
						ShowButton(true);
					}
					else
					{
						touchObject.SetActive(true);
					}
				};

				string defaultTitle = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
				string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, defaultTitle);
				UI_CommonPopup popup = CreateCommonPopupOut(title, message, doOk);
				popup.AllowBackKey = false;
			}
		}

		/// <summary>
		/// Same recovery as the Facebook handler, for China_MJ logins.
		/// </summary>
		private void LoginFailedMJ(string message)
		{
			UI_CommonPopup.DelOk doOk = delegate ()
			{
				AllowBackKey = true;

				ViewControllerMGR.SetTopViewController(this);

				if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
				{
					ShowButton(true);
				}
				else
				{
					touchObject.SetActive(true);
				}
			};

			string defaultTitle = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
			string title = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, defaultTitle);
			UI_CommonPopup popup = CreateCommonPopupOut(title, message, doOk);

			popup.AllowBackKey = false;
		}

		/// <summary>
		/// Sends the stored Firebase token. The callback runs only on success, so a failed request
		/// ends the user-data chain started by ResponseUserInfo.
		/// </summary>
		private void RequestSetFirebaseToken(UnityAction callback)
		{
			Debug.LogWarning("RequestSetFirebaseToken ==> " + UserAccount.FirebaseToken);

			WebRequest.SetFirebaseToken(UserAccount.FirebaseToken, delegate(WebResponse.ResponseData response) { if(response.Success) callback(); });
		}

		/// <summary>
		/// Login reply. Success saves the account and re-enters OnClickTouch, which then goes to
		/// the server list. Failure means the account must register: China targets register at
		/// once, others first pass the policy screen.
		/// </summary>
		private void ResponseLogin(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				// 로그인 성공 플래그
				BaseLogin.ActiveLogin.IsLogined = true;

				// The account type and id are copied from the server's UserLogin, so the saved
				// account follows what the server reports.
				BaseLogin.Account.AccountType = SingletonGO<UserAccount>.Instance.UserLogin.LoginType;
				BaseLogin.Account.UserId = SingletonGO<UserAccount>.Instance.UserLogin.LoginId;
				Debug.Log("LoginType:" + SingletonGO<UserAccount>.Instance.UserLogin.LoginType + ", LoginId:" + SingletonGO<UserAccount>.Instance.UserLogin.LoginId);

				if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.DEVICE)
				{
					BaseLogin.Account.PassWord = string.Empty;
				}
				else if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.DALMETRA)
				{
					BaseLogin.Account.PassWord = SystemInfo.deviceUniqueIdentifier;
				}
				else if (SingletonGO<UserAccount>.Instance.UserLogin.LoginType == NetworkCommon.AccountType.GOOGLE)
				{
					// Skipped only when running in the editor as FacebookGameRoom. On a device the
					// condition is true, and the password becomes the device unique identifier.
					if (!Application.isEditor || AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
					{
						BaseLogin.Account.PassWord = SystemInfo.deviceUniqueIdentifier;
					}
				}
				else if (SingletonGO<UserAccount>.Instance.UserLogin.LoginType == NetworkCommon.AccountType.China_MJ)
				{
				}

				Debug.Log("MainUI_Title ResponseLogin AccoutType:" + BaseLogin.Account.AccountType + ", ID:" + BaseLogin.Account.UserId);

				// Login 성공 후, 데이터 저장
				BaseLogin.SaveAccount();

				// Defaults used when the reply lacks these keys: empty nickname, level "0" and
				// create time "0".
				string nickname = string.Empty;
				string charLevel = "0";
				string createTime = "0";

				if (response.Value.ContainsKey("UserNickname"))
					nickname = response.Value["UserNickname"].ToString();

				if (response.Value.ContainsKey("CharLevel"))
					charLevel = response.Value["CharLevel"].ToString();

				if (response.Value.ContainsKey("UserCreateTime"))
					createTime = response.Value["UserCreateTime"].ToString();

				if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
					AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
				{
					// China service targets report the login to the native binding with the user
					// id, nickname, level, the fixed "1" and "server", and the create time.
					NativeBinding.MJUserLogin(
					SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString(),
					nickname,
					charLevel,
					"1",
					"server",
					createTime
					);

					NativeBinding.MJ56aUserLogin(SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString(), 1);
				}

				Debug.Log("MaionUI_Title OnclickLogin Before ResponseLogin");
				// ActiveLogin.IsLogined is now true, so LoginProcess takes the server-list branch.
				// On iOS the guest warning still applies unless GuestAllow is set.
				OnClickTouch();
			}
			else
			{
				if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
					AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
				{
					InputNickName();
				}
				else
				{
					notificationLabel.text = string.Empty;

					titleRootGameObject.SetActive(false);
					titleTheme.ShowTitlePresentation(false);
					policy.gameObject.SetActive(true);
					policy.Initialize(() =>
					{
						UnityHelper.MonoSingleton<AnalyticsManager>.Instance.Terms();

						ViewControllerMGR.SetTopViewController(this);
						policy.gameObject.SetActive(false);
						// Only DALMETRA accounts supply an e-mail, which becomes UserId in
						// RequestEmailRegister, before the nickname step.
						if (BaseLogin.ActiveLogin.AccountType == NetworkCommon.AccountType.DALMETRA)
						{
							InputEmail();
						}
						else
						{
							InputNickName();
						}
					});

				}
			}
		}

		/// <summary>
		/// Copies the input value into UserInfo.NickName and registers. If the field is unassigned,
		/// the first UIInput found under this object is used.
		/// </summary>
		public void RequestSetNickName()
		{
			if (nickNameInput == null)
				nickNameInput = GetComponentInChildren<UIInput>(true);

			SingletonGO<UserAccount>.Instance.UserInfo.NickName = nickNameInput.value;

			RequestRegister();
		}

		/// <summary>
		/// Loads the banned character list once, then rejects an empty name or any character found
		/// in it. With the list containing "b", "ab" fails on its second character.
		/// </summary>
		private bool CheckNickName()
		{
			if(ignoreCharacterList == null)
			{
				// When the asset is missing the list stays null, every character passes, and the
				// next call tries to load it again.
				TextAsset textAsset = UnityHelper.ResourceManager.Load<TextAsset>("CharacterSet", false, string.Empty);
				if(textAsset != null)
				{
					ignoreCharacterList = textAsset.text.Split(',');
					UnityHelper.ResourceManager.Unload("CharacterSet");
				}
			}

			string value = nickNameInput.value;
			int valueLength = value.Length;

			if(valueLength <= 0) return false;

			if(valueLength > 0)
			{
				for(int i = 0; i < value.Length; i++)
				{
					string ch = value[i].ToString();

					if(IsNickNameValid(ch) == false)
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Shared by CheckNickName and OnNickNameChange. Each entry is one comma-separated piece of
		/// the CharacterSet text.
		/// </summary>
		string[] ignoreCharacterList;

		/// <summary>
		/// Accepts the e-mail only if it is longer than 3 characters and passes
		/// ComUtils.IsValidEmail. "a@b" has length 3 and is rejected before validation.
		/// </summary>
		public void RequestEmailRegister()
		{
			if(emailInput.value.Length > 3 && ComUtils.IsValidEmail(emailInput.value))
            {
				// For DALMETRA accounts the e-mail becomes the account's UserId, which
				// RequestRegister then sends.
				BaseLogin.Account.UserId = emailInput.value;

				emailRoot.SetActive(false);

				InputNickName();
			}
            else
            {
				string errormsg01 = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);
				string errormsg02 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 776);

				// The empty OK handler leaves the e-mail panel open so the user can correct the
				// input.
				UI_CommonPopup.DelOk doOk = () =>
				{
				};
				UIManager.OnlyTitle.AlertDialog(errormsg01, errormsg02, popupTransform, doOk, null);
			}
		}

		/// <summary>
		/// Fills credentials that depend on the login type, then sends the registration with the
		/// nickname and the policy's night-push choice.
		/// </summary>
		private void RequestRegister()
		{
			// DEVICE accounts use the native device id with an empty password. GOOGLE, checked
			// through UserLogin.LoginType, uses the Play Games id and the device unique identifier
			// outside the editor. Other types keep the UserId already set, such as the DALMETRA
			// e-mail.
			if (BaseLogin.Account.AccountType == NetworkCommon.AccountType.DEVICE)
			{
				BaseLogin.Account.UserId = Native.GetDeviceId();
				BaseLogin.Account.PassWord = string.Empty;
			}
			else if (SingletonGO<UserAccount>.Instance.UserLogin.LoginType == NetworkCommon.AccountType.GOOGLE)
			{
				if (!Application.isEditor)
				{
					BaseLogin.Account.UserId = UnityHelper.MonoSingleton<GooglePlayGamesManager>.Instance.UserId;
					BaseLogin.Account.PassWord = SystemInfo.deviceUniqueIdentifier;
				}
			}

			string name = SingletonGO<UserAccount>.Instance.UserInfo.NickName;

			WebRequest.Register(BaseLogin.Account.AccountType, BaseLogin.Account.UserId, BaseLogin.Account.PassWord, name, policy.AgreeNightPushTime, ResponseRegister);
		}

		/// <summary>
		/// Registration reply. Success saves the account and re-enters the flow. GODLIKE code 100
		/// retries the login, and other failures show the server message.
		/// </summary>
		private void ResponseRegister(WebResponse.ResponseData response)
		{
			if(response.Success)
			{
				// 가입 성공, 입력한 닉네임을 저장해 둔다.
				BaseLogin.SaveAccount();

				nickNameRoot.SetActive(false);

				UnityHelper.MonoSingleton<AnalyticsManager>.Instance.NickNameComplete();

				// Stores the user id cast to int under regist_user_idx in PlayerPrefs.
				PlayerPrefs.SetInt("regist_user_idx", (int)SingletonGO<UserAccount>.Instance.UserLogin.UserId);

				if (response.ContainsKey("isAttend"))
					SingletonGO<UserAccount>.Instance.IsAttend = (int)response.Value["isAttend"];

				// Missing keys leave an empty nickname, level 0 and an empty create time for the
				// native report below.
				string nickname = string.Empty;
				string createTime = string.Empty;
				if(response.ContainsKey("UserNickname"))
					nickname = (string)response.Value["UserNickname"];

				int charLevel = 0;
				if (response.ContainsKey("CharLevel"))
					charLevel = (int)response.Value["CharLevel"];

				if (response.ContainsKey("UserCreateTime"))
					createTime = (string)response.Value["UserCreateTime"];

				Debug.Log("ResponseRegister MJUserCreate userId:" + SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString() + ", nickname:" + nickname + ", serverTime:" + SingletonGO<UserAccount>.Instance.m_ServerTime.ToString());
				if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
					AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
				{
					NativeBinding.MJUserCreate(
					SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString(),
					nickname,
					charLevel.ToString(),
					"1",
					"server",
					createTime
					);
				}

				Debug.Log("MaionUI_Title OnclickLogin Before ResponseRegister");
				// Registration does not set ActiveLogin.IsLogined in this class, so LoginProcess
				// takes the RequestLogin branch again and ends in ResponseLogin's success path.
				OnClickTouch();
			}
			else
			{
				if(BaseLogin.ActiveLogin.AccountType == NetworkCommon.AccountType.GODLIKE && response.ResponseCode == 100)
				{
					// For GODLIKE logins with response code 100, TryCount on the
					// GodlikeServiceManager is set to 5 before logging in again.
					UnityHelper.MonoSingleton<GodlikeServiceManager>.Instance.TryCount = 5;

					RequestLogin();
				}
				else
				{
					string title = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_ERROR);

					UI_CommonPopup.DelOk doOk = delegate()
					{
						// OK restores the login buttons, or the touch prompt in FacebookGameRoom.
						if (AppSettings.Instance.MarketKind != AppSettings.eMarketKind.FacebookGameRoom)
						{
							ShowButton(true);
						}
						else
						{
							touchObject.SetActive(true);
						}
					};

					UIManager.OnlyTitle.AlertDialog(title, response.ResponseMessage, popupTransform, doOk, null);
				}
			}
		}

		/// <summary>
		/// First step after the patch window. It sets the notification label and then starts the
		/// user-data chain with the user info request.
		/// </summary>
		private void RequestUserInfo()
		{
			notificationLabel.text = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_GO_TO_LOBBY);

			IGAWorksSetting();
			FirebaseSetting();

			WebRequest.UserInfo(ResponseUserInfo);
		}

		private void ResponseUserInfo(WebResponse.ResponseData response)
		{
			// Only a successful reply sets the analytics user id. WebResponseSelChar.Set and the
			// menu refresh below run either way.
			if (response.Success)
				UnityHelper.MonoSingleton<IGAWorksManager>.Instance.SetUserId(SingletonGO<UserAccount>.Instance.UserLogin.UserId.ToString());

            WebResponseSelChar.Set(response);
            if (SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu != null)
                SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.CreateContents();

			// The inventory request waits for the token request to succeed.
			RequestSetFirebaseToken(delegate { WebRequest.InventoryList(ResponseInventoryList); });
		}

		private void IGAWorksSetting()
		{
		}

		private void FirebaseSetting()
        {
		}


		/// <summary>
		/// Each handler from here to ResponseGuideWebLink ignores its reply's outcome and issues
		/// the next request. The order is inventory, character list with -1, oparts, hero, dice,
		/// deck, guide link, then friend list.
		/// </summary>
		private void ResponseInventoryList(WebResponse.ResponseData response)
		{
			WebRequest.UserCharacterList(-1, ResponseUserCharacterList);
		}

		private void ResponseUserCharacterList(WebResponse.ResponseData response)
		{
			WebRequest.UserOpartsList(ResponseUserOpartsList);
		}

		private void ResponseUserOpartsList(WebResponse.ResponseData response)
		{
			WebRequest.UserHeroList(ResponseUserHeroList);
		}

		private void ResponseUserHeroList(WebResponse.ResponseData response)
		{
			// Requests the dice list. Its reply arrives in ResponseUserDeckList, which then
			// requests the deck list.
			WebRequest.UserDiceList(ResponseUserDeckList);
		}

		private void ResponseUserDeckList(WebResponse.ResponseData response)
		{
			WebRequest.UserDeckList(ResponseUserDiceList);
		}

		private void ResponseUserDiceList(WebResponse.ResponseData response)
		{
			WebRequest.GuideWebLink(ResponseGuideWebLink);
		}

		private void ResponseGuideWebLink(WebResponse.ResponseData response)
		{
			// The guide link reply is stored in TableMGR before the friend list is requested.
			SingletonGO<TableMGR>.Instance.GuideWebLinkData.SetResponseGuideWebLink(response);

			WebRequest.FriendList(ResponseFriendList, string.Empty, string.Empty);
		}

		/// <summary>
		/// Only a successful friend list continues the chain. The two friend-list counts, when the
		/// lists exist, are sent to analytics as user properties.
		/// </summary>
		private void ResponseFriendList(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseFriendList webResponse = WebResponseFriendList.Create(response);

				if (SingletonGO<UserAccount>.Instance.MarbleFriendList != null)
				{
					long friendInvite = 0;

					friendInvite = SingletonGO<UserAccount>.Instance.MarbleFriendList.Count;

					UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyGameFriends(friendInvite);
				}

				if (SingletonGO<UserAccount>.Instance.SNSFriendList != null)
				{
					long friendInvite = 0;
					
					friendInvite = SingletonGO<UserAccount>.Instance.SNSFriendList.Count;

					UnityHelper.MonoSingleton<AnalyticsManager>.Instance.UserPropertyFacebookFriends(friendInvite);
				}

				WebRequest.WebEventList(ResponseEventList);
			}
		}

		/// <summary>
		/// Restores the current user's clicked-event record from prefs, then raises EventNewAlert
		/// if any server event has not been clicked.
		/// </summary>
		private void ResponseEventList(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				bool isFund = false;
				UserEventClickInfoPrefs importvalue = ComUtils.LoadInfoPrefs<UserEventClickInfoPrefs>("UserEventClickInfoPrefs", true);
				if (importvalue != null)
				{
					for (int i = 0; i < importvalue.UserEventPrefsList.Count; ++i)
					{
						// The first prefs entry whose UserIdx equals the current user id is used.
						if (importvalue.UserEventPrefsList[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
						{
							SingletonGO<UserAccount>.Instance.UserEventClick = importvalue.UserEventPrefsList[i];
							isFund = true;
							break;
						}
					}
				}

				if (isFund == false)
				{
					// With no saved entry, the record is reset to the current user with empty
					// lists, so every server event then counts as unseen.
					SingletonGO<UserAccount>.Instance.UserEventClick.UserIdx = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
					SingletonGO<UserAccount>.Instance.UserEventClick.EvtIdxList = new List<int>();
					SingletonGO<UserAccount>.Instance.UserEventClick.EvtTypeList = new List<string>();
				}

				WebResponseWebEventList webResponse = WebResponseWebEventList.Create(response);
				int webeventCnt = webResponse.wEvents.Count;
				int clickUserWebeventInfoCnt = SingletonGO<UserAccount>.Instance.UserEventClick.EvtIdxList.Count;

				bool webeventfind = true;
				// An event is seen when the same index j holds its EvtIdx and EvtType in the two
				// parallel lists. With server events (3,"A") and (5,"B") and clicks holding only
				// (3,"A"), event 5 is unseen and the alert is set.
				for (int i = 0; i < webeventCnt; ++i)
				{
					webeventfind = true;
					WebResponseWebEventList.WebEventListData webeventinfo = webResponse.wEvents[i];
					for (int j = 0; j < clickUserWebeventInfoCnt; ++j)
					{
						if (SingletonGO<UserAccount>.Instance.UserEventClick.EvtIdxList[j] == webeventinfo.EvtIdx && SingletonGO<UserAccount>.Instance.UserEventClick.EvtTypeList[j] == webeventinfo.EvtType)
						{
							webeventfind = false;
							break;
						}
					}

					if (webeventfind == true)
					{
						SingletonGO<UserAccount>.Instance.EventNewAlert = true;
						break;
					}
				}


				WebRequest.QuestTutorialList(QuestTutorialCallback);
			}
		}

		/// <summary>
		/// Finds tutorial 10 in the updated list and sets FirstLogin to true unless its State is 2.
		/// When it is absent FirstLogin keeps its value. Only a successful reply continues to the
		/// chat request.
		/// </summary>
		private void QuestTutorialCallback(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseQuestTutorialList webResponse = WebResponseQuestTutorialList.Create(response);
				for (int i = 0; i < webResponse.questTutorials.updated.Count; ++i)
				{
					if (webResponse.questTutorials.updated[i].TutorialIdx == 10)
					{
						SingletonGO<UserAccount>.Instance.FirstLogin = !(webResponse.questTutorials.updated[i].State == 2);
						break;
					}
				}


				WebRequest.ChatMessages(ChatMessageResponse);
			}
		}

		/// <summary>
		/// Rebuilds ChatTextList in ascending Slot order. When the server has no messages it fills
		/// five default strings and saves them before continuing.
		/// </summary>
		private void ChatMessageResponse(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseChatMessages webResponse = WebResponseChatMessages.Create(response);

				// Comparison by Slot. List.Sort is not stable, so messages with equal slots may
				// come out in either order.
				webResponse.ChatMessages.current.Sort(delegate (WebResponseChatMessages.ChatHistory.ChatData chatdataa, WebResponseChatMessages.ChatHistory.ChatData chatdatab)
				{
					if (chatdataa.Slot < chatdatab.Slot)
					{
						return -1;
					}
					else if (chatdataa.Slot > chatdatab.Slot)
					{
						return 1;
					}
					return 0;
				});

				if (SingletonGO<UserAccount>.Instance.ChatTextList == null)
					SingletonGO<UserAccount>.Instance.ChatTextList = new List<string>();

				SingletonGO<UserAccount>.Instance.ChatTextList.Clear();

				for (int i = 0; i < webResponse.ChatMessages.current.Count; ++i)
				{
					SingletonGO<UserAccount>.Instance.ChatTextList.Add(webResponse.ChatMessages.current[i].Message);
				}


				if (SingletonGO<UserAccount>.Instance.ChatTextList.Count > 0)
				{
					WebRequest.LobbyEvent(ResponseLobbyEvent);
				}
				else
				{
					// 기본 채팅메세지를 setting 한다.

					SingletonGO<UserAccount>.Instance.ChatTextList.Add(SingletonGO<StrMGR>.Instance.GetString(STRING.UIUPGRADE_UPGRADEINFO_MAX));
					SingletonGO<UserAccount>.Instance.ChatTextList.Add(SingletonGO<StrMGR>.Instance.GetString(STRING.UIUPGRADE_UPGRADEINFO_MAXSURE));
					SingletonGO<UserAccount>.Instance.ChatTextList.Add(SingletonGO<StrMGR>.Instance.GetString(STRING.UIUPGRADE_UPGRADEINFO_NEED));
					SingletonGO<UserAccount>.Instance.ChatTextList.Add(SingletonGO<StrMGR>.Instance.GetString(STRING.UIUPGRADE_UPGRADEINFO_IMPOSS));
					SingletonGO<UserAccount>.Instance.ChatTextList.Add(SingletonGO<StrMGR>.Instance.GetString(STRING.UIUPGRADE_UPGRADEINFO_NOTENOUGH));
					// Starts the sequential save at slot 0. SaveDefaultMessage goes on to the
					// lobby event once every slot is stored.
					SaveDefaultMessage(0);

				}

			}
		}

		/// <summary>
		/// Saves one slot and, on success, recurses with the next. With five messages this sends
		/// slots 0 to 4 one after another and then requests the lobby event. A failure stops the
		/// sequence.
		/// </summary>
		private void SaveDefaultMessage(int slotnum)
		{
			WebRequest.ChatSetMessage(slotnum, SingletonGO<UserAccount>.Instance.ChatTextList[slotnum], delegate (WebResponse.ResponseData responsedata)
			{
				if (responsedata.Success)
				{
					++slotnum;
					if (SingletonGO<UserAccount>.Instance.ChatTextList.Count > slotnum)
						SaveDefaultMessage(slotnum);
					else
					{
						WebRequest.LobbyEvent(ResponseLobbyEvent);
					}
				}
			});
		}

		/// <summary>
		/// Last step of the chain. It initialises purchases once, stores or clears lobby events,
		/// then picks the next scene from the tutorial states.
		/// </summary>
		private void ResponseLobbyEvent(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				if(UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.IsInitialized == false)
				{
					// Logs each shop product's id, title, type and price before passing the list
					// to the purchase manager. A null list is still passed.
					List<InAppPurchase.Product> products = SingletonGO<TableMGR>.Instance.GetShopProducts();

					StringBuilder builder = new StringBuilder();
					builder.AppendLine("MainUI_Title.ResponseLobbyEvent() : Received products = ");
					if(products != null)
					{
						foreach (InAppPurchase.Product product in products)
						{
							builder.AppendLine("[Id] = " + product.Id);
							builder.AppendLine("[Title] = " + product.Title);
							builder.AppendLine("[Type] = " + product.Type);
							builder.AppendLine("[Price] = " + product.Price);
						}
					}

					Debug.Log(builder.ToString());

					UnityHelper.MonoSingleton<InAppPurchaseManager>.Instance.Initialize(products);
				}

				if (SingletonGO<AppMGR>.Instance.UseLobbyBanner)
				{
					DataManager.SharedInstance.SetLobbyEvent(WebResponseLobbyEvent.Create(response));
				}
				else
				{
					DataManager.SharedInstance.ReSetLobbyEvents();
				}

				int firstTut = SingletonGO<UserAccount>.Instance.GetTutorial(3);          //첫번째 튜토리얼(인게임 튜토리얼) 상황 판단.
				int secondTut = SingletonGO<UserAccount>.Instance.GetTutorial(4); //두번째 튜토리얼(게임입문 튜토리얼)상황 판단.
				int thirdTut = SingletonGO<UserAccount>.Instance.GetTutorial(5);  //3번째 튜토리얼(떡밥기능 튜토리얼) 상황 판단.

				// This case loads the tutorial scene with the false flag and hands the operation
				// to ProgressLoadScene, which sets allowSceneActivation itself.
				if (secondTut == 1 && thirdTut != 1 && SingletonGO<UserAccount>.Instance.selChar == (int)DataManager.PersonaSelectEnums.PERSONAL.SULLY)
				{
					string sceneName = "InGameTutorial_origin";
					string assetPath = UnityHelper.Utility.CombinePath("scene", sceneName.ToLower());
					AsyncOperation op = assetPath.LoadSceneAsyncFromFile(sceneName, false);
					StartCoroutine(ProgressLoadScene(op));
				}
				else
				{
					if (firstTut == 0)                                                  //첫번째 튜토리얼을 진행안했으면,
					{
						EnterCharacterSelect();
					}
					else
					{
						EnterLobby();
					}
				}
			}
		}

		/// <summary>
		/// Waits until the load reaches 0.9, where Unity stops progress while activation is held.
		/// It then pauses one second and allows activation.
		/// </summary>
		IEnumerator ProgressLoadScene(AsyncOperation operation)
		{
			//백그라운드 로딩 처리 여부 체크.하지만, sceneload후 넉넉하게 1프레임 동안 실행된다.
			while (!operation.isDone)
			{
				if (operation.progress >= 0.9f)
				{
					break;
				}

				yield return null;
			}

			yield return new WaitForSeconds(1.0f);
			operation.allowSceneActivation = true;
		}

		/// <summary>
		/// Goes to the lobby through the LoadSceneLobby coroutine.
		/// </summary>
		void EnterLobby()
		{
			StartCoroutine(LoadSceneLobby());
		}

		/// <summary>
		/// Starts loading the character select scene with the true flag. Unlike the other two
		/// paths, it does not watch the returned operation.
		/// </summary>
		void EnterCharacterSelect()
		{
			string sceneName = "CharacterSelect";
			string assetPath = UnityHelper.Utility.CombinePath("scene", sceneName.ToLower());
			AsyncOperation op = assetPath.LoadSceneAsyncFromFile(sceneName, true);
		}

		/// <summary>
		/// Loads the lobby, mirroring load progress into the patch window. It then shows full
		/// progress for half a second before activation, and re-enables the back button manager.
		/// </summary>
		private IEnumerator LoadSceneLobby()
		{
			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.Loading();

			notificationLabel.text = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_GO_GAME);
			AsyncOperation operation = UnityHelper.MonoSingleton<UnityHelper.SceneManager>.Instance.LoadSceneAsyncOperation(UnityHelper.SceneManager.eSceneType.Lobby);

			while(!operation.isDone)
			{
				UIPatchWindow.instance.TotalProgress = operation.progress;

				// If activation is held, progress stops at 0.9 and isDone stays false, so the loop
				// exits there instead.
				if(operation.progress >= 0.9f) break;
				
				yield return null;
			}

			UIPatchWindow.instance.TotalProgress = 1.0f;
			yield return new WaitForSeconds(0.5f);

			operation.allowSceneActivation = true;

			if(UnityHelper.MonoSingleton<BackButtonManager>.Instance != null)
				UnityHelper.MonoSingleton<BackButtonManager>.Instance.enabled = true;
		}

		/// <summary>
		/// Exact string match against each banned entry. The callers pass single characters, so an
		/// entry such as " b" from splitting "a, b" never matches "b".
		/// </summary>
		private bool IsNickNameValid(string value)
		{
			if(ignoreCharacterList != null)
			{
				for(int i = 0; i < ignoreCharacterList.Length; i++)
				{
					if(value.Equals(ignoreCharacterList[i]))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Checks only the last character typed. If it is banned, every occurrence of it is removed
		/// and the input is set without notification, so "abx" with "x" banned becomes "ab".
		/// </summary>
		private void OnNickNameChange()
		{
			if(ignoreCharacterList == null)
			{
				TextAsset textAsset = UnityHelper.ResourceManager.Load<TextAsset>("CharacterSet", false, string.Empty);
				if(textAsset != null)
				{
					ignoreCharacterList = textAsset.text.Split(',');
					UnityHelper.ResourceManager.Unload("CharacterSet");
				}
			}

			string value = nickNameInput.value;
			Debug.LogWarning(value);

			int valueLength = value.Length;
			if(valueLength <= 0) return;

			if(valueLength > 0)
			{
				string ch = value[valueLength - 1].ToString();

				if(IsNickNameValid(ch) == false)
				{
					value = value.Replace(ch, string.Empty);
					nickNameInput.Set(value, false);

					return;
				}
			}
		}

		private void OnNickNameSubmit()
		{
			//정규식패턴
			string regExPattern = @"[^a-zA-Z0-9가-힣]";

			string value = nickNameInput.value;

			string userNickName = Regex.Replace(value, regExPattern, string.Empty, RegexOptions.Singleline);
			nickNameInput.Set(userNickName, false);
		}

		/// <summary>
		/// Registers at once with the input's current value through RequestSetNickName.
		/// </summary>
		public void InputNickName()
		{
			RequestSetNickName();
		}

		/// <summary>
		/// Shows the e-mail panel, and RequestEmailRegister continues from there.
		/// </summary>
		public void InputEmail()
		{
			emailRoot.SetActive(true);
		}

		/// <summary>
		/// Leaves an intent with return_title_menu set to true as this controller's return value.
		/// </summary>
		public override void DestroyContents()
		{
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("return_title_menu", true);
			IntentReturn = intent;
		}

		/// <summary>
		/// Login button handler. It records the chosen type as the account type, hides the buttons
		/// and makes this login active, then enters the common flow.
		/// </summary>
		public void OnClickLogin(BaseLogin login)
		{
			// In the editor only DEVICE and China_MJ logins proceed. Other types get a notice
			// popup and stop here.
			if (Application.isEditor && login.AccountType != NetworkCommon.AccountType.DEVICE && login.AccountType != NetworkCommon.AccountType.China_MJ)
			{
				NotifyMessageBox("에디터 모드에서는 지원하지 않습니다.", () =>
				{
				});

				return;
			}

			touchLogin = true;

			notificationLabel.text = SingletonGO<StrMGR>.Instance.GetString(STRING.COMMON_SEARCH_HELP);

			Debug.Log("MaionUI_Title OnclickLogin Before ONClickTouch login.AccountType:" + login.AccountType);
			BaseLogin.Account.AccountType = login.AccountType;
			ShowButton(false);

			BaseLogin.ActiveLogin = login;

			Debug.Log("MaionUI_Title OnclickLogin Before ONClickTouch");
			OnClickTouch();
		}

		/// <summary>
		/// Hides the panel and flags the request, then asks Android for requestPermissions with
		/// request code 0 on the UI thread.
		/// </summary>
		public void OnClickPermission()
		{
			permissionRoot.SetActive(false);

			requestPermission = true;

			ComUtils.AndroidUtil.RunOnUiThread(
				delegate ()
				{
					ComUtils.AndroidUtil.ActivityCompat.RequestPermissions(requestPermissions.ToArray(), 0);
				});
		}

		void OnApplicationPause(bool pause)
		{
			// Unity calls this with false when the app resumes, for example after the permission
			// dialog closes. The flag is cleared first, so only one resume retries the login.
			if(pause == false)
			{
				if(requestPermission)
				{
					requestPermission = false;

					Debug.Log("MaionUI_Title OnclickLogin Before OnApplicationPause");
					OnClickTouch();
				}
			}
		}
	}
}
