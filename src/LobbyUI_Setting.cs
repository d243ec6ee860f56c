/*
 * Builds and runs the lobby settings popup: sound, display, effect, friend-interaction and
 * notification options, plus the account area (logout, member leave, terms pages, tutorial and
 * account switching). CreateContents reads each saved value from Config into its ToggleManager and
 * then attaches a click handler. Each handler writes the chosen index back to Config and calls the
 * matching Toggle or Apply method only when the value actually changed. Account switching runs as
 * a chain of callbacks (SwitchingAccountCallBack, CheckAccountCallBack, ChangeAccountCallBack)
 * that share ChangeAccountType and NewId, and it blocks all UI input and the back key between
 * steps. The service target decides which widgets are hidden or moved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.AssetBundles;

public class LobbyUI_Setting : ViewController
{
    #region Serialized Fields.

	/// <summary>
	/// Two-option toggles use zero-based entries: info[0] stands for config value 0 and info[1] for
	/// value 1. The handlers compare UIToggle.current against these two entries.
	/// </summary>
	public ToggleManager BGMToggle;
	public ToggleManager FXVoiceToggle;
	/// <summary>
	/// Unlike the other toggles, ResolutionToggle and TargetFrameRateToggle are one-based: entry i
	/// is on when the config value equals i + 1. Their handlers read info[0] to info[2], so each
	/// needs at least three entries.
	/// </summary>
	public ToggleManager ResolutionToggle;
	public ToggleManager TargetFrameRateToggle;
	public ToggleManager RatioToggle;
	public ToggleManager ZoomToggle;
	public ToggleManager VibrateToggle;
	public ToggleManager HeroSummonTipToggle;
	public ToggleManager DiceCritcalTipToggle;
	public ToggleManager FriendInvateToggle;
	public ToggleManager FriendProfileToggle;
	public ToggleManager FriendBalloonToggle;
	public ToggleManager FriendPvpToggle;
	public ToggleManager FriendRematch;
    public ToggleManager FriendTeam;
	/// <summary>
	/// On China targets Start replaces this with the grandparent of PushToggle, so the inspector
	/// value is not used there.
	/// </summary>
	public GameObject objSystem;
	public ToggleManager PushToggle;
	public ToggleManager NightPushToggle;
	public ToggleManager SleepOnToggle;
	public UIChangeLanguage ChangeLanguage;
	public UILabel LVersion;
	public UILabel LUserID;
	/// <summary>
	/// CreateContents reads indexes 0 to 2, so the list needs at least three objects. Entry 0 is
	/// always shown, and entries 1 and 2 only when the user's coupon value is above zero.
	/// </summary>
	public List<GameObject> SortList;
	/// <summary>
	/// Holds the widgets of the account-change area. The non-China branch of SetConfig() chooses
	/// which provider objects and colliders to enable based on the login type and changeAccountCnt.
	/// </summary>
	public ChangeAccount ChangeAccountObjData;
	[Header("Account")]
	public UIGrid LogOutGrid;
	/// <summary>
	/// In Thailand this is moved to the local origin before LogOutGrid is repositioned.
	/// </summary>
	public Transform LogOutObj;
	public GameObject LeaveObj;
	public GameObject QuestionObj;
    /// <summary>
    /// Hidden when the in-game tutorial is disabled. In Thailand it takes the local position of the
    /// hidden QuestionObj.
    /// </summary>
    public Transform TutorialObj;

    #endregion
    
    #region Private Fields.

	/// <summary>
	/// Holds a local "yyyy-MM-dd HH:mm:ss" stamp only after night push is switched on in this
	/// popup. Switching it off clears it, and it stays empty if night push is never touched.
	/// SendSetting passes it to the server.
	/// </summary>
	string nightPushTime = string.Empty;

    #endregion

    #region Properties.

    // 클립보드
    public string clipboard
    {
        // A temporary TextEditor reads the system clipboard: Paste fills its text, and that text
        // is returned.
        get
        {
            var _clipboard = new TextEditor();
            _clipboard.Paste();
            return _clipboard.text;
        }
        // Writing goes the other way: the text is placed in a temporary TextEditor, focused, and
        // copied to the system clipboard.
        set
        {
            var _clipboard = new TextEditor();
            _clipboard.text = value;
            _clipboard.OnFocus();
            _clipboard.Copy();
        }
    }

    #endregion

    #region Functions.
    
    #region From UIBase Or BaseView.

    private void Start()
	{
		// Puts the lobby top menu three depth units below this panel (panel depth 20 gives depth
		// 17). OnResume and each confirmation popup opened here repeat this step.
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth - 3);

		// Thailand drops the leave and question buttons. Logout moves to the origin, tutorial
		// moves into the question button's slot, and Reposition lays the grid out again for the
		// remaining children.
		if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
		{
			LogOutObj.localPosition = Vector3.zero;
			LeaveObj.SetActive(false);
			QuestionObj.SetActive(false);
			TutorialObj.localPosition = QuestionObj.transform.localPosition;
			LogOutGrid.Reposition();
		}
		else if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
			AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
		{
			// Hides system-section children by name. A name with no matching child gives null and
			// is skipped.
			objSystem = PushToggle.transform.parent.parent.gameObject;
            if (objSystem != null)
			{
				GameObject obj = null;
				List<string> names = new List<string>(){ "sprite(title)", "Day Push", "Night Push Label", "Night Push", "Language", "SleepOn",  "sprite(line)" };
				foreach(var iter in names)
				{
					obj = objSystem.FindFromName (iter);
                    if (obj != null)
						obj.SetActive(false);
				}
			}

            // Each toggle is null-checked before it is hidden, so China layouts may leave these
            // fields unassigned.
            if (RatioToggle != null)
				RatioToggle.gameObject.SetActive (false);
            if (ZoomToggle != null)
				ZoomToggle.gameObject.SetActive (false);
            if (FriendProfileToggle != null)
				FriendProfileToggle.gameObject.SetActive (false);
			
			QuestionObj.SetActive(false);
        }

        // 튜토리얼 보기는 AppMGR.Instance.UseInGameTutorial == true 일때만 보여줌.
        if (!SingletonGO<AppMGR>.Instance.UseInGameTutorial)
        {
            // The tutorial button stays visible only when the in-game tutorial is enabled, on
            // every service target.
            TutorialObj.gameObject.SetActive(false);
        }
    }

	public override void OnResume()
	{
		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( this.RootView.GetComponent<UIPanel>().depth - 3);
	}

	public override void OnCreate(string assetName)
	{
		base.OnCreate(assetName);

        // Runs after base.OnCreate, so the base setup is complete before the LinkOption
        // live-operation popup is requested.
        IGAWorksManager.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkOption);
    }

	public override void CreateContents()
	{
		// With AllowBackKey set, the back key sends the settings and closes the popup. The
		// account-switch and Facebook-logout flows clear it while they are in progress.
		base.AllowBackKey = true;

		LVersion.text = AppSettings.Instance.DisplayVersionString;
		// The "{0}" format only turns the numeric user id into label text.
		LUserID.text = string.Format ("{0}", SingletonGO<UserAccount>.Instance.UserInfo.UserId );
		SetConfig ();

		// SortList[0] is always shown; entries 1 and 2 follow the coupon value. For example,
		// coupon 0 hides both and coupon 3 shows both.
		SortList[0].SetActive (true);

		if(SingletonGO<UserAccount>.Instance.UserGameSetting.coupon > 0)
		{
			SortList[1].SetActive (true);
			SortList [2].SetActive (true);
		}
        else
        {
            SortList[1].SetActive(false);
            SortList [2].SetActive (false);
		}
		
		AnalyticsManager.Instance.SettingPopUp();
	}

	public override void DestroyContents()
	{

	}

	protected override void BackButton()
	{
		// Closing goes through the server: the view is removed only when the GameSetting request
		// succeeds.
		if( AllowBackKey == true ) SendSetting();
	}

	public void SendSetting()
	{

		// Only nightPushTime is passed with the request; the option values themselves were written
		// to Config by the click handlers.
		WebRequest.GameSetting(nightPushTime, SettingResponse);
	}

	void SettingResponse(WebResponse.ResponseData response)
	{
		// On a failed response the popup stays open and nothing else happens.
		if(response.Success == true)
		{

			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}

	}

	/// <summary>
	/// Reads every stored value first, then sets each toggle and only afterwards attaches its
	/// handler. The initial state is therefore in place before any click handler is registered.
	/// </summary>
	void SetConfig()
	{
		int resolution = Config.Resolution;
		int targetFrameRate = Config.TargetFrameRate;
		int zoom = Config.Zoom;
		int backGroundSound = Config.BackgroundVolume;
		int effectSound = (int)Config.FXVoiceVolume;
		int Vibrate = Config.Vibrate;
		int bHeroEvent = Config.IngameEffect;
		int dice = Config.ShowDiceCri;
		int push = Config.Push;
		int nightPush = Config.NightPush;
		int friendInvate = Config.friendInvate;
		int friendProfile = Config.friendProfile;
		int friendBalloon = Config.friendBalloon;
		int friendPvp = Config.friendPvp;
		int sleepOn = Config.sleepOn;
		int ratio = Config.ratio;
		int friendRematch = Config.RematchInvite;
        int friendTeam = Config.TeamInvite;

        // 배경음악.
        SetConfig(BGMToggle, backGroundSound);
		BGMToggle.AddEvent(OnClickBGMChange );

		// 효과음.
		SetConfig(FXVoiceToggle, effectSound);
		FXVoiceToggle.AddEvent(OnClickFXVoiceChange);
		
		// 화면 설정에 대해서.
		if( AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
			AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
		{
			// On China targets these shown values are overridden before the toggles are set: zoom,
			// push, night push and ratio show as on (1), and sleep shows as off (0). Config itself
			// is not written here. BGM and FX were set above and are not affected.
			zoom = 1;
			push = 1;
			nightPush = 1;
			sleepOn = 0;
			ratio = 1;
		}

		// Resolution is one-based. For example, resolution 2 turns on entry 1 and turns off
		// entries 0 and 2; a stored 0 leaves every entry off.
		for( int i = 0; i < ResolutionToggle.info.Length; i++ )
		{
			bool isOn = resolution == i + 1 ? true : false;
			ResolutionToggle.Set( i, isOn, false );
		}
		ResolutionToggle.AddEvent(OnClickResolutionChange);

		// Frame rate follows the same one-based mapping as resolution.
		for( int i = 0; i < TargetFrameRateToggle.info.Length; i++ )
		{
			bool isOn = targetFrameRate == i + 1 ? true : false;
			TargetFrameRateToggle.Set(i, isOn, false);
		}
		TargetFrameRateToggle.AddEvent(OnClickChangeTargetFrameRate);

		SetConfig( RatioToggle, ratio );
		RatioToggle.AddEvent(OnClickRatioChange);

		SetConfig( ZoomToggle, zoom );
		ZoomToggle.AddEvent(OnClickZoomChange);

		SetConfig( VibrateToggle, Vibrate );
		VibrateToggle.AddEvent(OnClickVibrateChange);
		// 연출에 대해서.
		SetConfig( HeroSummonTipToggle, bHeroEvent );
		HeroSummonTipToggle.AddEvent(OnClickHeroSummonChange);

		SetConfig( DiceCritcalTipToggle, dice );
		DiceCritcalTipToggle.AddEvent(OnClickDiceCriticalChange);

		SetConfig( FriendInvateToggle, friendInvate );
		FriendInvateToggle.AddEvent(OnClickFriendInviteChange);

		SetConfig( FriendProfileToggle, friendProfile );
		FriendProfileToggle.AddEvent(OnClickFriendProfileChange);

		SetConfig( FriendBalloonToggle, friendBalloon );
		FriendBalloonToggle.AddEvent(OnClickFriendBalloonChange);

		SetConfig( FriendPvpToggle, friendPvp );
		FriendPvpToggle.AddEvent(OnClickFriendPvpChange);

		SetConfig( FriendRematch, friendRematch);
		FriendRematch.AddEvent(OnClickFriendRematchChange);

        SetConfig(FriendTeam, friendTeam);
        FriendTeam.AddEvent(OnClickFriendTeamChange);

		// 알림에 대해서.
		SetConfig( PushToggle, push );
		// Every push-related toggle is set from the possibly overridden locals, so China shows the
		// fixed values.
		PushToggle.AddEvent(OnClickPushChange);

		SetConfig( SleepOnToggle, sleepOn );
		SleepOnToggle.AddEvent(OnClickSleepOnChange);

		SetConfig( NightPushToggle, nightPush );
		NightPushToggle.AddEvent(OnClickNightPushChange);

		// Gives the language widget a reference back to this controller. On China and Korea
		// targets it is initialised but then hidden.
		ChangeLanguage.Initialize(this);

		// 한국및 중국(임시)에서는 언어관련 기능을 지원하지 않음. LobbyUI_Setiingd에서는 1차적으로 숨기고 UIChangelanguage.cs에서 언어관련 제한 적용함.
		if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed 
		   || AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed
		   || AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Korea)
		{
			// Korea and both China targets hide the language selector here. The per-language
			// limits are applied inside UIChangeLanguage.
			ChangeLanguage.gameObject.SetActive(false);
		}

		// The account area always shows the current nickname, whatever branch follows.
		ChangeAccountObjData.CurrentNickName.text = SingletonGO<UserAccount>.Instance.UserInfo.NickName;

        // These locals are filled per service target and then used by the login-type switches
        // below. tempCollider is the provider button to enable or disable, obj is the "current
        // provider" marker, changeObj is the change button, and str is the provider name placed
        // into labels.
        BoxCollider tempCollider = null;
		GameObject obj = null;
		GameObject changeObj = null;
		string str = string.Empty;
		if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed ||
			AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
		{
			ChangeAccountObjData.DescLabel.gameObject.SetActive (false);
			ChangeAccountObjData.ChangeAccountGrid.gameObject.FindFromName("googleaccount").SetActive (false);
			ChangeAccountObjData.ChangeAccountGrid.gameObject.FindFromName("facebookaccount").SetActive (false);

            // On China targets only GoogleCol is used. obj stays null and str stays empty, so the
            // China_MJ case sets no marker and formats its label with an empty name.
            tempCollider = ChangeAccountObjData.GoogleCol;

			switch (SingletonGO<UserAccount>.Instance.UserLogin.LoginType) 
			{
			case NetworkCommon.AccountType.DEVICE:
				ChangeAccountObjData.GuestObj.SetActive (true);
                tempCollider.enabled = true;
				break;
			case NetworkCommon.AccountType.China_MJ:
				if (obj != null)
					obj.SetActive (true);
                tempCollider.enabled = false;

				ChangeAccountObjData.GoogleLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString (29, 116), str );
				break;
			default:
				break;
			}

		}
		else
		{
			// Thailand uses the GODLIKE widgets and the other targets use the Google widgets. The
			// unused change button is deactivated so that only one provider button shows.
			if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand)
			{
				str = "Godlike Play";
                tempCollider = ChangeAccountObjData.GodlikeCol;
				obj = ChangeAccountObjData.GodlikeObj;
				changeObj = ChangeAccountObjData.ChangeGodlikeObj;

				ChangeAccountObjData.ChangeGoogleObj.SetActive (false);
				ChangeAccountObjData.ChangeGodlikeObj.SetActive (true);

			}
			else
			{
				str = "Google Play";
                tempCollider = ChangeAccountObjData.GoogleCol;
				obj = ChangeAccountObjData.GoogleObj;
				changeObj = ChangeAccountObjData.ChangeGoogleObj;

				ChangeAccountObjData.ChangeGoogleObj.SetActive (true);
				ChangeAccountObjData.ChangeGodlikeObj.SetActive (false);
			}
				
			// With no account change yet, the already-linked provider's collider is disabled and
			// the other enabled. For example, a FACEBOOK login shows FacebookObj, disables
			// FacebookCol, enables the provider collider, and gives the Facebook label string 116
			// and the provider label string 115.
			if (SingletonGO<UserAccount>.Instance.UserGameSetting.changeAccountCnt == 0) 
			{
				switch (SingletonGO<UserAccount>.Instance.UserLogin.LoginType) 
				{
				case NetworkCommon.AccountType.DEVICE:
					ChangeAccountObjData.GuestObj.SetActive (true);
                    tempCollider.enabled = true;
					ChangeAccountObjData.FacebookCol.enabled = true;
					ChangeAccountObjData.GoogleLabel.text =string.Format (SingletonGO<StrMGR>.Instance.GetString (29, 115), str );
					ChangeAccountObjData.FacebookLabel.text =string.Format (SingletonGO<StrMGR>.Instance.GetString (29, 115), "Facebook" );
					ChangeAccountObjData.DescLabel.text = SingletonGO<StrMGR>.Instance.GetString (29, 112);

					break;
				case NetworkCommon.AccountType.GOOGLE:
				case NetworkCommon.AccountType.GODLIKE:
				case NetworkCommon.AccountType.China_MJ:
					if (obj != null)
						obj.SetActive (true);
                    tempCollider.enabled = false;
					ChangeAccountObjData.FacebookCol.enabled = true;
					ChangeAccountObjData.GoogleLabel.text =string.Format (SingletonGO<StrMGR>.Instance.GetString (29, 116), str );
					ChangeAccountObjData.FacebookLabel.text =string.Format (SingletonGO<StrMGR>.Instance.GetString (29, 115), "Facebook" );
					ChangeAccountObjData.DescLabel.text = SingletonGO<StrMGR>.Instance.GetString (29, 113);
					break;
				case NetworkCommon.AccountType.FACEBOOK:
					ChangeAccountObjData.FacebookObj.SetActive (true);
                    tempCollider.enabled = true;
					ChangeAccountObjData.FacebookCol.enabled = false;
					ChangeAccountObjData.GoogleLabel.text =string.Format (SingletonGO<StrMGR>.Instance.GetString (29, 115), str );
					ChangeAccountObjData.FacebookLabel.text =string.Format (SingletonGO<StrMGR>.Instance.GetString (29, 116), "Facebook" );
					ChangeAccountObjData.DescLabel.text = SingletonGO<StrMGR>.Instance.GetString (29, 113);
					break;
				default:
					break;
				}

			}
			else
			{
				// Once the account has been changed, both change buttons and the description are
				// hidden. The label shows string 114 with the current provider's name, and for
				// DEVICE or other types accountTypeStr stays empty.
				string accountTypeStr = string.Empty;
				switch (SingletonGO<UserAccount>.Instance.UserLogin.LoginType) 
				{
				case NetworkCommon.AccountType.GOOGLE:
				case NetworkCommon.AccountType.GODLIKE:
				case NetworkCommon.AccountType.China_MJ:
					accountTypeStr = str;
					obj.SetActive (true);
					break;
				case NetworkCommon.AccountType.FACEBOOK:
					accountTypeStr = "Facebook";
					ChangeAccountObjData.FacebookObj.SetActive (true);
					break;
				default:
					break;
				}


				ChangeAccountObjData.ChangeFacebookObj.SetActive (false);
				changeObj.SetActive (false);

				ChangeAccountObjData.DescLabel.gameObject.SetActive (false);
				ChangeAccountObjData.GoogleLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString (29, 114), accountTypeStr);
				ChangeAccountObjData.GoogleLabel.color = Color.white;
			}
		}
    }

    /// <summary>
    /// Zero-based mapping: entry i is on only when config equals i. A config of 1 on a two-entry
    /// toggle turns on info[1], and an out-of-range value such as -1 or 2 leaves every entry off.
    /// </summary>
    public void SetConfig( ToggleManager toggleMGR, int config )
	{
		for( int i = 0; i < toggleMGR.info.Length; i++ )
		{
			bool isOn = config == i ? true : false;
			toggleMGR.Set( i, isOn, false );
		}
    }

	void OnClickLanguageChange( UIToggle toggle )
	{
		if( UIToggle.current == null ) return;
	}

	/// <summary>
	/// Does nothing when the chosen language is already current. Otherwise it asks for
	/// confirmation, and the message names the language only for kr, en and th; any other language
	/// gets an empty name.
	/// </summary>
	public void ChangeLanguagePopUp(AppSettings.eSupportLanguage changeLanguage)
	{
		if(changeLanguage != AppSettings.Instance.CurrentLanguage)
		{
            UI_CommonPopup.DelOk ok = delegate ()
            {
                // After switching the language, strings are reloaded and audio reset, and the
                // single-mode load of the Entry scene rebuilds every UI under the new language.
                // isEnterLobbyFirst is cleared before the load.
                AppSettings.Instance.CurrentLanguage = changeLanguage;
				SingletonGO<StrMGR>.Instance.LoadStrings();
				SoundManager.Instance.ResetAudio();
				LobbySceneController.isEnterLobbyFirst = false;
				UnityEngine.SceneManagement.SceneManager.LoadScene("Entry", UnityEngine.SceneManagement.LoadSceneMode.Single);
            };

            UI_CommonPopup.DelCancel cancel = delegate ()
            {
            };

            string title = SingletonGO<StrMGR>.Instance.GetString (15, 641);
			string tempLanChange = string.Empty;
			switch(changeLanguage)
			{
			case AppSettings.eSupportLanguage.kr:
				tempLanChange = "한국어";
				break;
			case AppSettings.eSupportLanguage.en:
				tempLanChange = "English";
				break;
			case AppSettings.eSupportLanguage.th:
				tempLanChange = "ไทย";
				break;
			default:
				break;
			}

			string contents = string.Format(SingletonGO<StrMGR>.Instance.GetString (29, 123), tempLanChange);

			SingletonGO<ViewControllerMGR>.Instance.ShowMessageBox(title, contents, ok, cancel);
		}
	}

	/// <summary>
	/// Every option handler follows the same steps: remember the old value, decide the new one from
	/// UIToggle.current (not from the toggle argument), and call the Config toggle method only on a
	/// real change. A click that matches neither entry leaves Config unchanged.
	/// </summary>
	void OnClickBGMChange( UIToggle toggle )
	{
		int backGroundSound = Config.BackgroundVolume;

		if( UIToggle.current == BGMToggle.info[0].toggle ) Config.BackgroundVolume = 0;
		else if( UIToggle.current == BGMToggle.info[1].toggle ) Config.BackgroundVolume = 1;

		if( backGroundSound != Config.BackgroundVolume )
		{
			// The new value is already stored when ToggleBackgroundVolume runs.
			Config.ToggleBackgroundVolume();
		}
	}

	public void OnClickFXVoiceChange( UIToggle toggle )
	{
		// FXVoiceVolume is cast to int for the saved copy, so the later comparison is against that
		// integer.
		int effectSound = (int)Config.FXVoiceVolume;

		if( UIToggle.current == FXVoiceToggle.info[0].toggle ) Config.FXVoiceVolume = 0;
		else if( UIToggle.current == FXVoiceToggle.info[1].toggle ) Config.FXVoiceVolume = 1;

		if( effectSound != Config.FXVoiceVolume )
		{
			Config.ToggleFXVoiceVolume();
		}
	}

    /// <summary>
    /// Entries 0, 1 and 2 map to resolutions 1, 2 and 3. ApplyResolution runs only when the stored
    /// value actually changed.
    /// </summary>
    public void OnClickResolutionChange(UIToggle toggle)
    {
        int resolution = Config.Resolution;

        if (UIToggle.current == ResolutionToggle.info[0].toggle) Config.Resolution = 1;
        else if (UIToggle.current == ResolutionToggle.info[1].toggle) Config.Resolution = 2;
		else if (UIToggle.current == ResolutionToggle.info[2].toggle) Config.Resolution = 3;

        if (resolution != Config.Resolution)
        {
            Config.ApplyResolution();
        }
    }

	/// <summary>
	/// Entries 0, 1 and 2 map to target frame rate settings 1, 2 and 3, and ApplyTargetFrameRate
	/// runs only on a change.
	/// </summary>
	public void OnClickChangeTargetFrameRate(UIToggle toggle) 
	{
		int targetFrameRate = Config.TargetFrameRate;

		if (UIToggle.current == TargetFrameRateToggle.info[0].toggle) Config.TargetFrameRate = 1;
		else if (UIToggle.current == TargetFrameRateToggle.info[1].toggle) Config.TargetFrameRate = 2;
		else if (UIToggle.current == TargetFrameRateToggle.info[2].toggle) Config.TargetFrameRate = 3;

		if (targetFrameRate != Config.TargetFrameRate) 
		{
			Config.ApplyTargetFrameRate();
		}
	}

	public void OnClickRatioChange( UIToggle toggle )
	{
		int ratio = Config.ratio;

		if( UIToggle.current == RatioToggle.info[0].toggle ) Config.ratio = 0;
		else if( UIToggle.current == RatioToggle.info[1].toggle ) Config.ratio = 1;

		if( ratio != Config.ratio )
		{
			Config.Toggleratio();
		}
	}

	void OnClickZoomChange( UIToggle toggle )
	{
		int zoom = Config.Zoom;

		if( UIToggle.current == ZoomToggle.info[0].toggle ) Config.Zoom = 0;
		else if( UIToggle.current == ZoomToggle.info[1].toggle ) Config.Zoom = 1;

		if( zoom != Config.Zoom )
		{
			Config.ToggleZoom();
		}
	}

	void OnClickVibrateChange( UIToggle toggle )
	{
		int vib = Config.Vibrate;

		if( UIToggle.current == VibrateToggle.info[0].toggle ) Config.Vibrate = 0;
		else if( UIToggle.current == VibrateToggle.info[1].toggle ) Config.Vibrate = 1;

		if( vib != Config.Vibrate )
		{
			Config.ToggleVibrate();
		}
	}

	public void OnClickChatTextModify()
	{
		// Opens the chat text popup from the popup asset bundle under GameCommon.m_UiCenter.
		SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate (AssetBundlePathes.Ui_Prefab_Popup, "UI_ChatTextModifyPopup", GameCommon.m_UiCenter, null, null, null, true);
	}

	void OnClickHeroSummonChange( UIToggle toggle )
	{
		int hero = Config.IngameEffect;

		if( UIToggle.current == HeroSummonTipToggle.info[0].toggle ) Config.IngameEffect = 0;
		else if( UIToggle.current == HeroSummonTipToggle.info[1].toggle ) Config.IngameEffect = 1;

		if( hero != Config.IngameEffect )
		{
			Config.ToggleIngameEffect();
		}
	}

	void OnClickDiceCriticalChange( UIToggle toggle )
	{
		int dice = Config.ShowDiceCri;

		if( UIToggle.current == DiceCritcalTipToggle.info[0].toggle ) Config.ShowDiceCri = 0;
		else if( UIToggle.current == DiceCritcalTipToggle.info[1].toggle ) Config.ShowDiceCri = 1;

		if( dice != Config.ShowDiceCri )
		{
			Config.ToggleDiceCriticalTip();
		}
	}

	void OnClickFriendInviteChange( UIToggle toggle )
	{
		int friendInvate = Config.friendInvate;

		if( UIToggle.current == FriendInvateToggle.info[0].toggle ) Config.friendInvate = 0;
		else if( UIToggle.current == FriendInvateToggle.info[1].toggle ) Config.friendInvate = 1;

		if (friendInvate != Config.friendInvate) 
		{
			Config.ToggleFriendInvate ();
		}
	}

	void OnClickFriendProfileChange( UIToggle toggle )
	{
		int friendProfile = Config.friendProfile;

		if( UIToggle.current == FriendProfileToggle.info[0].toggle ) Config.friendProfile = 0;
		else if( UIToggle.current == FriendProfileToggle.info[1].toggle ) Config.friendProfile = 1;

		if (friendProfile != Config.friendProfile) 
		{
			Config.ToggleFriendProfile ();
		}
	}

	void OnClickFriendBalloonChange( UIToggle toggle )
	{
		int friendBalloon = Config.friendBalloon;

		if( UIToggle.current == FriendBalloonToggle.info[0].toggle ) Config.friendBalloon = 0;
		else if( UIToggle.current == FriendBalloonToggle.info[1].toggle ) Config.friendBalloon = 1;

		if (friendBalloon != Config.friendBalloon) 
		{
			Config.ToggleFriendBalloon ();
		}
	}

	void OnClickFriendPvpChange( UIToggle toggle )
	{
		int friendPvp = Config.friendPvp;

		if( UIToggle.current == FriendPvpToggle.info[0].toggle ) Config.friendPvp = 0;
		else if( UIToggle.current == FriendPvpToggle.info[1].toggle ) Config.friendPvp = 1;

		if (friendPvp != Config.friendPvp) 
		{
			Config.ToggleFriendPvp ();
		}
	}

	void OnClickFriendRematchChange( UIToggle toggle )
	{
		int friendRematchChange = Config.RematchInvite;

		if( UIToggle.current == FriendRematch.info[0].toggle ) Config.RematchInvite = 0;
		else if( UIToggle.current == FriendRematch.info[1].toggle ) Config.RematchInvite = 1;

		if (friendRematchChange != Config.RematchInvite) 
		{
			Config.ToggleFriendRematch ();
		}
	}

    void OnClickFriendTeamChange(UIToggle toggle)
    {
        int friendTeam = Config.TeamInvite;

        if (UIToggle.current == FriendTeam.info[0].toggle) Config.TeamInvite = 0;
        else if (UIToggle.current == FriendTeam.info[1].toggle) Config.TeamInvite = 1;

        if (friendTeam != Config.TeamInvite)
        {
            Config.ToggleFriendTeam();
        }
    }

	/// <summary>
	/// Push uses the two-entry pattern, but the Firebase day-topic subscribe or unsubscribe runs on
	/// every click from the final Config.Push value, even when nothing changed.
	/// </summary>
	void OnClickPushChange( UIToggle toggle )
	{
		int push = Config.Push;

		if( UIToggle.current == PushToggle.info[0].toggle ) Config.Push = 0;
		else if( UIToggle.current == PushToggle.info[1].toggle ) Config.Push = 1;

		if( push != Config.Push )
		{
			Config.TogglePush();
		}
		if(Config.Push == 1)
		{
			FirebaseManager.Instance.DaySubscribe();
		}
		else
		{
			FirebaseManager.Instance.DayUnsubscribe();
		}
	}

	/// <summary>
	/// Night push works like push but with the night topic, and it also refreshes nightPushTime.
	/// That value travels with SendSetting when the popup closes.
	/// </summary>
	void OnClickNightPushChange( UIToggle toggle )
	{
		int nightPush = Config.NightPush;

		if( UIToggle.current == NightPushToggle.info[0].toggle ) Config.NightPush = 0;
		else if( UIToggle.current == NightPushToggle.info[1].toggle ) Config.NightPush = 1;

		if( nightPush != Config.NightPush )
		{
			Config.ToggleNightPush();
		}
		if(Config.NightPush == 1)
		{
			// The format pads the year to four digits and the other fields to two, giving a
			// "yyyy-MM-dd HH:mm:ss" local timestamp.
			nightPushTime = string.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}",
				DateTime.Now.Year, 
				DateTime.Now.Month, 
				DateTime.Now.Day, 
				DateTime.Now.Hour, 
				DateTime.Now.Minute, 
				DateTime.Now.Second);
			FirebaseManager.Instance.NightSubscribe();
		}
		else
		{
			nightPushTime = string.Empty;
			FirebaseManager.Instance.NightUnsubscribe();
		}


		Debug.LogWarningFormat("NightPush ==> {0}", Config.NightPush);
	}

	void OnClickSleepOnChange( UIToggle toggle )
	{
		int sleepOn = Config.sleepOn;

		if( UIToggle.current == SleepOnToggle.info[0].toggle ) Config.sleepOn = 0;
		else if( UIToggle.current == SleepOnToggle.info[1].toggle ) Config.sleepOn = 1;

		if (sleepOn != Config.sleepOn) 
		{
			Config.TogglesleepOn ();
		}
	}

	public void OnClickBtnCoupon()
	{
		// The coupon popup gets a reference back to this controller through SetLobbyUI_Setting.
		ViewController couponInput = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_CouponInputPopup", GameCommon.m_UiCenter, null, null, null, false);
		UI_CouponInputPopup coupon = couponInput.GetComponent<UI_CouponInputPopup> ();
		coupon.SetLobbyUI_Setting (this);
	}
	/// <summary>
	/// After confirmation, a logged-in Facebook session goes through OnClickFBLogOut, which waits
	/// for the SDK to log out. Otherwise the account logs out and the Entry scene loads at once.
	/// </summary>
	public void OnClickBtnLogOut()
	{
		UI_CommonPopup.DelOk ok = delegate ()
		{
			if (FacebookManager.Instance.IsLoggedIn)
				OnClickFBLogOut ();
			else
			{
				BaseLogin.LogOut ();
				UnityEngine.SceneManagement.SceneManager.LoadScene ("Entry", UnityEngine.SceneManagement.LoadSceneMode.Single);
			}


		};

		UI_CommonPopup.DelCancel cancel = delegate ()
		{
		};

		string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 641);
		string msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 642);

		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(title, msg, ok, cancel );

		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( this.RootView.GetComponent<UIPanel>().depth - 3);
	}

	/// <summary>
	/// Shows the request indicator and blocks the back key so the popup cannot close while
	/// FaceBookLogOut waits for the session to end.
	/// </summary>
	public void OnClickFBLogOut()
	{
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,724));
		AllowBackKey = false;

		FacebookManager.Instance.LogOut(null);
		StartCoroutine (FaceBookLogOut ());
	}

	/// <summary>
	/// Polls once per frame until the Facebook session reports logged out. Only then does it clear
	/// the Facebook state, hide the indicator, log out the account and reload Entry.
	/// </summary>
	IEnumerator FaceBookLogOut()
	{
		while(FacebookManager.Instance.IsLoggedIn == true )
		{


			yield return null;
		}
		FacebookManager.Instance.Clear();

		SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		BaseLogin.LogOut ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Entry", UnityEngine.SceneManagement.LoadSceneMode.Single);

		yield return null;
	}

	/// <summary>
	/// Guest (DEVICE) accounts cannot leave; they get a toast, and none is shown while another
	/// toast is up (m_IsToast). Other accounts confirm first and then send MemberLeave with their
	/// type and id.
	/// </summary>
	public void OnClickBtnMemberLeave()
	{
		if( BaseLogin.Account.AccountType == NetworkCommon.AccountType.DEVICE )
		{
			if(LobbySceneController.Instance.m_IsToast == false)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,835), 0, ToastType.toast_default);
			}
		}
		else
		{
			UI_CommonPopup.DelOk ok = delegate ()
			{
				WebRequest.MemberLeave(BaseLogin.Account.AccountType, BaseLogin.Account.UserId, ResponseMemberLeave );
			};

			UI_CommonPopup.DelCancel cancel = delegate ()
			{	
			};

			string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 641);
			string msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 640);

			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(title, msg, ok, cancel );

			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( this.RootView.GetComponent<UIPanel>().depth - 3);
		}

	}
	/// <summary>
	/// On success both Firebase push topics are unsubscribed before logout and the reload of the
	/// Entry scene. On failure nothing happens.
	/// </summary>
	void ResponseMemberLeave( WebResponse.ResponseData response )
	{
		if(response.Success == true)
		{
			FirebaseManager.Instance.DayUnsubscribe();
			FirebaseManager.Instance.NightUnsubscribe();
			BaseLogin.LogOut ();
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Entry", UnityEngine.SceneManagement.LoadSceneMode.Single);
		}
	}

	public void OnClickBtnTerms()
	{
		// Server group 6 gives the terms page address. The query adds user id, app version, a
		// fixed device code "A", market and current language.
		NetworkMGR.ServerInfo info = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(6);
		string product = "A";
		product = "A";
		string url = string.Format("{0}?uId={1}&appVer={2}&device={3}&market={4}&lang={5}",
			info.Address,
			SingletonGO<UserAccount>.Instance.UserInfo.UserId,
			AppSettings.Instance.ApplicationVersion,
			product,
			AppSettings.Instance.currentBuildSettings.market.ToString(),
			AppSettings.Instance.CurrentLanguage.ToString());
		
		UIPolicy.ShowWebView(url, true);
	}

	public void OnClickBtnCafeQuestion()
	{
		// Same query as the terms page, but on server group 8 under /cs/onetoone, and ShowWebView
		// gets false instead of true.
		NetworkMGR.ServerInfo info = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(8);
		string product = "A";
		product = "A";

		string url = string.Format( "{0}/cs/onetoone?uId={1}&appVer={2}&device={3}&market={4}&lang={5}",
			info.Address,
			SingletonGO<UserAccount>.Instance.UserInfo.UserId,
			AppSettings.Instance.ApplicationVersion,
			product,
			AppSettings.Instance.currentBuildSettings.market.ToString(),
			AppSettings.Instance.CurrentLanguage.ToString());
		
		UIPolicy.ShowWebView(url, false);
	}

	private string EscapeURL( string url )
	{
		return WWW.EscapeURL( url ).Replace( "+", "%20" );
	}

	public void OnClickBtnPrivacPolicy()
	{
		// Same query as the terms page, on server group 7.
		NetworkMGR.ServerInfo info = SingletonGO<NetworkMGR>.Instance.GetServerbyGroup(7);
		string product = "A";
		product = "A";
		string url = string.Format("{0}?uId={1}&appVer={2}&device={3}&market={4}&lang={5}", 
			info.Address,
			SingletonGO<UserAccount>.Instance.UserInfo.UserId,
			AppSettings.Instance.ApplicationVersion,
			product,
			AppSettings.Instance.currentBuildSettings.market.ToString(),
			AppSettings.Instance.CurrentLanguage.ToString());

		UIPolicy.ShowWebView(url, true);
	}

	public void OnClickBtnVersionCopy()
	{
		// Goes through the Android activity's clipboard system service via JNI, so this path works
		// only on an Android player.
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivityObj = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject clipboard = currentActivityObj.Call<AndroidJavaObject>("getSystemService", "clipboard");

		clipboard.Call ("setText", LVersion.text);
		SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,639), 0, ToastType.toast_default);
	}

	public void OnClickBtnUserIDCopy()
	{
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivityObj = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject clipboard = currentActivityObj.Call<AndroidJavaObject>("getSystemService", "clipboard");

		// Copies the user id label text the same way, then shows the shared "copied" toast.
		clipboard.Call ("setText", LUserID.text);
		SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,639), 0, ToastType.toast_default);
	}

	public void OnClickGoTutorial()
	{
		var title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,626);
		var content = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,627);

		// 튜토리얼 시작.
		UI_CommonPopup.DelOk ok = delegate ()
		{
			// The scene bundle path is "scene" joined with the lower-cased scene name.
			// ProgressLoadScene drives the returned operation and does nothing if the load returns
			// null.
			var sceneName = "InGameTutorial_origin";
			var scenePath = UnityHelper.Utility.CombinePath("scene", sceneName.ToLower());
			var operation = AssetBundleManagerExtensions.LoadSceneAsyncFromFile(scenePath, sceneName, false);
			StartCoroutine(ProgressLoadScene(operation));
		};

		UI_CommonPopup.DelCancel cancel = delegate ()
		{
		};

		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(
			title, 
			content,
			ok, 
			cancel);

		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( RootView.GetComponent<UIPanel>().depth - 3);
	}

	/// <summary>
	/// Unity holds an async scene load at 0.9 progress while allowSceneActivation is false, so the
	/// progress loops below stop at 0.9 instead of waiting for isDone. Activation is released here
	/// after one more second.
	/// </summary>
	IEnumerator ProgressLoadScene(AsyncOperation operation)
	{
		if (operation == null) yield break;

		// The today's-map loading screen is used only when that system is on and the current game
		// mode is Pvp. Otherwise the normal loading screen is used.
		if(SingletonGO<AppMGR>.Instance.UseTodaysMapSystem == true && SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp)
		{
			yield return ProgressLoadSceneTodaysMap(operation);
		}
		else
		{
			yield return ProgressLoadSceneNormal(operation);
		}

		yield return new WaitForSeconds(1f);

		operation.allowSceneActivation = true;
	}

	IEnumerator ProgressLoadSceneTodaysMap(AsyncOperation operation)
	{
		if (operation == null) yield break;

		// 씬매니저의 초기화 대기
		while (UISceneLoadingTodaysMap.Instance == null) yield return null;

		// 슬라이더 초기화
		UISceneLoadingTodaysMap.Instance.Progress = 0f;

		// Scene Loading UI 호출
		UISceneLoadingTodaysMap.Instance.Open();
		// Progress is reset once before Open and again after Play.
		UISceneLoadingTodaysMap.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,684));
		UISceneLoadingTodaysMap.Instance.Progress = 0f;

		while(operation.isDone == false)
		{
			// The bar follows the raw load progress until 0.9, then jumps to 1 after the loop.
			UISceneLoadingTodaysMap.Instance.Progress = operation.progress;

			if(operation.progress >= 0.9f)
			{
				break;
			}

			yield return null;
		}

		// 100%까지 보여주고 거의 끝난 시점에 Level을 바꾸도록한다.
		UISceneLoadingTodaysMap.Instance.Progress = 1f;
	}

	IEnumerator ProgressLoadSceneNormal(AsyncOperation operation)
	{
		if (operation == null) yield break;

		// 씬매니저의 초기화 대기
		while (UISceneLoading.Instance == null) yield return null;

		// 슬라이더 초기화
		UISceneLoading.Instance.Progress = 0f;

		// Scene Loading UI 호출
		UISceneLoading.Instance.Open();
		// Same sequence as the today's-map version, on the normal UISceneLoading screen.
		UISceneLoading.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,684));
		UISceneLoading.Instance.Progress = 0f;

		while(operation.isDone == false)
		{
			UISceneLoading.Instance.Progress = operation.progress;

			if(operation.progress >= 0.9f)
			{
				break;
			}

			yield return null;
		}

		// 100%까지 보여주고 거의 끝난 시점에 Level을 바꾸도록한다.
		UISceneLoading.Instance.Progress = 1f;
	}

	/// <summary>
	/// The button index is cast straight to NetworkCommon.AccountType, so each button's index must
	/// equal the numeric value of its account type. The confirm text is string 121 formatted with
	/// that type's display name.
	/// </summary>
	public void OnClickChangeAccount(int index)
	{
		UI_CommonPopup.DelOk ok = delegate ()
		{
			// All input and the back key stay blocked until SwitchingAccountCallBack runs. The
			// target type is stored so the later callbacks can read it.
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			ChangeAccountType = (NetworkCommon.AccountType)index;
			ComUtils.SwitchingAccount(SingletonGO<UserAccount>.Instance.UserLogin.LoginType, ChangeAccountType, SwitchingAccountCallBack);
		};

		UI_CommonPopup.DelCancel cancel = delegate ()
		{
		};
        
        var title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 121);
        var account = WhichLoginType((NetworkCommon.AccountType)index);

        var contents = string.Format(title, account);

        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, contents, ok, cancel);
	}
	/// <summary>
	/// Shared by the three account-switch callbacks; it keeps the type chosen in
	/// OnClickChangeAccount.
	/// </summary>
	NetworkCommon.AccountType ChangeAccountType = NetworkCommon.AccountType.UNKNOWN;
	/// <summary>
	/// Unblocks input first. On success it blocks input again for the CheckAccount request and
	/// reads the new id from the target provider's manager; an unlisted type leaves NewId at its
	/// previous value. On failure it shows the provider's message.
	/// </summary>
	void SwitchingAccountCallBack( bool success, string message )
	{
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;

		if( success )
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			switch (ChangeAccountType) {
			case NetworkCommon.AccountType.GOOGLE:
				NewId = GooglePlayGamesManager.Instance.UserId;
				break;
			case NetworkCommon.AccountType.FACEBOOK:
				NewId = FacebookManager.Instance.UserId;
				break;
			case NetworkCommon.AccountType.GODLIKE:
				NewId = GodlikeServiceManager.Instance.AccountUserInfo.username;
				break;
			case NetworkCommon.AccountType.China_MJ:
				NewId = MJServiceManager.Instance.UserId;
				break;
			default:
				break;	
			}

			WebRequest.CheckAccount ((int)ChangeAccountType, NewId, CheckAccountCallBack);
		}
		else 
		{
			UI_CommonPopup.DelOk ok = delegate ()
			{
				return;
			};

			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, message, ok);
		}

	}

	/// <summary>
	/// Provider-side user id found by SwitchingAccountCallBack, then sent with CheckAccount and
	/// ChangeAccount.
	/// </summary>
	private string NewId = string.Empty;
	/// <summary>
	/// Serializable so that the account-change widgets appear as one group in the inspector through
	/// ChangeAccountObjData.
	/// </summary>
	[Serializable]
	public class ChangeAccount
	{
		public UILabel CurrentNickName = null;
		public GameObject GuestObj = null;
		public GameObject GoogleObj = null;
		public GameObject FacebookObj = null;
		public GameObject GodlikeObj = null;
		public BoxCollider GoogleCol = null;
		public BoxCollider GodlikeCol = null;
		public UILabel GoogleLabel = null;
		public BoxCollider FacebookCol = null;
		public UILabel FacebookLabel = null;

		public GameObject ChangeGoogleObj = null;
		public GameObject ChangeFacebookObj = null;
		public GameObject ChangeGodlikeObj = null;
		public UILabel DescLabel = null;
		public Transform ChangeTransform = null;
		public UIGrid ChangeAccountGrid = null;
	}

	/// <summary>
	/// A newUserId of -1 together with an empty nickname means no existing game account is tied to
	/// NewId, so ChangeAccount is sent with input blocked again. Otherwise string 119 gets target
	/// provider, existing nickname, current nickname and current provider as arguments 0 to 3. A
	/// failed response only unblocks input.
	/// </summary>
	void CheckAccountCallBack( WebResponse.ResponseData response )
	{
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;

		if (response.Success) 
		{
			WebResponseCheckAccount resultData = WebResponseCheckAccount.Create (response);

			if (resultData.newUserId == -1&& string.IsNullOrEmpty(resultData.newNickname)) 
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;

				WebRequest.ChangeAccount ((int)ChangeAccountType, NewId, ChangeAccountCallBack);
			}
			else 
			{
				UI_CommonPopup.DelOk ok = delegate ()
				{
					return;
				};
                string textFormat = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 119);
                string type = WhichLoginType(ChangeAccountType);

                string myAccount = WhichLoginType(SingletonGO<UserAccount>.Instance.UserLogin.LoginType);
                var contents = string.Format(textFormat, type, resultData.newNickname, SingletonGO<UserAccount>.Instance.UserInfo.NickName, myAccount);

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, contents, ok);
			}
		}
	}

	/// <summary>
	/// Returns the display name used in account popups. DEVICE, UNKNOWN and any other unlisted type
	/// give an empty string.
	/// </summary>
	string WhichLoginType(NetworkCommon.AccountType logintype)
	{
		string accountType = string.Empty;

		switch (logintype) 
		{
		case NetworkCommon.AccountType.GOOGLE:
			accountType = "Google Play";
			break;
		case NetworkCommon.AccountType.FACEBOOK:
			accountType = "Facebook";
			break;
		case NetworkCommon.AccountType.GODLIKE:
			accountType = "Godlike Play";
			break;
		case NetworkCommon.AccountType.China_MJ:
			accountType = "MJ";
			break;
		default:
			break;
		}
		return accountType;
	}


	/// <summary>
	/// Unblocks input in every case. Only on success does it hand the stored type and NewId to
	/// BaseLogin.ChangeAccount.
	/// </summary>
	void ChangeAccountCallBack( WebResponse.ResponseData response )
	{
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;

		if( response.Success )
		{
			BaseLogin.ChangeAccount (ChangeAccountType, NewId);
		}
	}

	#endregion
	#endregion
}
