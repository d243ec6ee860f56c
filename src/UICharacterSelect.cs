/*
 * Runs the first-time character choice screen. Start reads table data to build one preview model
 * and info panel per choosable character, and preview characters report clicks back through
 * OnSelect, which records the current choice. Confirming through OnDecision opens a popup whose OK
 * initializes the deck for the chosen slot, then either ends the versus tutorial on the server or
 * goes straight to the Lobby scene. After the tutorial is ended, the flow either loads the in-game
 * tutorial scene or runs a fixed chain of user data requests, each callback starting the next,
 * before loading the Lobby. The launching flag, set when the deck request goes out, keeps Escape
 * from opening the exit prompt during that flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static WebResponse;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityHelper.AssetBundles;

public sealed class UICharacterSelect : MonoBehaviour 
{
	[SerializeField] private Camera previewCamera;
	[SerializeField] private Camera uiCamea;
	[SerializeField] private Transform popUpRoot;
	[SerializeField] private Transform[] characterSlot;
	[SerializeField] private UISceneLoading loadingScreenObject;
	[SerializeField] private UIProgressBar loadingProgressBar;
	[SerializeField] private UILabel characterNameLabel;
	[SerializeField] private Transform target;

    [SerializeField] private List<GameObject> StatOnOffBtn;

    [SerializeField] private List<UICharacterSelectItem> CharInfoList;

	[SerializeField] private GameObject ButtonDisable;

	/// <summary>
	/// Static handle to the live screen, set in Awake and cleared in OnDestroy.
	/// </summary>
	public static UICharacterSelect Instance = null;

	/// <summary>
	/// Last character reported through OnSelect. OnDecision and RequestDeckInitialize dereference
	/// it, so a choice must be made before the decision popup is used.
	/// </summary>
	private UIPreviewCharacter selected;
	/// <summary>
	/// Table maximum points for the six stats, in the same index order as selectstatNameList and
	/// the min/max lists in SetStat. SetStat divides by these to fill the sliders.
	/// </summary>
	private List<int> statInnerList = new List<int>();
    private List<string> selectstatNameList = new List<string>();
	/// <summary>
	/// Overwritten by each SetStat call, so after Start it holds the grade maximum of the last
	/// character created.
	/// </summary>
	private int MaxLevel;
	/// <summary>
	/// Set once the deck request is sent and cleared only if ending the tutorial fails. While it is
	/// set, Escape with no top popup does nothing.
	/// </summary>
	private bool launching;
	private static UI_CommonPopup.DelCancel buh;

    private List<MeshRenderer> ShadowList = new List<MeshRenderer>();

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Runs as a coroutine so the character build can wait for a frame end after the UI roots are
	/// rescaled.
	/// </summary>
	private IEnumerator Start()
	{		
		AnalyticsManager.Instance.CharacterChoiceBegin();

		// back button disable.
		BackButtonManager.Instance.enabled = false;

		// UI Root 설정.
		int Ratio = Config.ratio;
		UIRoot[] rootArray = FindObjectsOfType<UIRoot>();
		foreach (UIRoot root in rootArray)
		{
			// A Config.ratio of 0 selects aspect-fit scaling, and any other value stretches to
			// fill.
			root.UpdateScaleMode((Ratio == 0) ? AppMGR.UIScaleMode.FitAspectRatio : AppMGR.UIScaleMode.Fill);
		}
		Config.AdjustAllCameraRenderSpaceToSafeArea();

		// The remaining setup waits until the end of this frame, after the scale and safe-area
		// changes above.
		yield return new WaitForEndOfFrame();

        characterNameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 910);

        //set stat max number
        statInnerList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
        statInnerList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
        statInnerList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
        statInnerList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
        statInnerList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
        statInnerList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

        // grab character stat name string
        selectstatNameList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6));
        selectstatNameList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5));
        selectstatNameList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1));
        selectstatNameList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2));
        selectstatNameList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3));
        selectstatNameList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4));

        UIPreviewCharacter first = null;

        // 선택가능한 캐릭터 리스트 호출
		for (var i = 0; i < SingletonGO<TableMGR>.Instance.CharChoiceInfoData.Value.Count; i++)
		{
            // 캐릭터 생성시 인덱스 == 슬롯자리
           	CharChoiceInfo info = SingletonGO<TableMGR>.Instance.CharChoiceInfoData.Value[i];
			// Table Idx is one-based, so Idx 1 goes to slot 0. The slot indexes both characterSlot
			// and CharInfoList, so every Idx must fall within their length.
			int slot = info.Idx - 1;
			UIPreviewCharacter character = CreateCharacter(info.CharIdx, slot);
			// Only the slot-0 character is kept for the initial selection below.
			if (slot == 0)
			{
				first = character;
			}
		}
		
		UIPreviewCharacter.Select(first);
	}

	private void OnDestroy()
	{
		Instance = null;
	}
	
	/// <summary>
	/// Opens a confirmation popup naming the chosen character. OK blocks all UI input and starts
	/// the deck request; cancel only clears the input axes.
	/// </summary>
	public void OnDecision()
	{
		UI_CommonPopup.DelOk ok = () =>
		{
			Input.ResetInputAxes();
			UICamera.ignoreAllEvents = true;
			RequestDeckInitialize();
		};

		UI_CommonPopup.DelCancel cancel = () =>
		{
			Input.ResetInputAxes();
		};
		int charIdx = selected.CharIdx;
		CCharCardInfo SelectCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
		string charGrade = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(SelectCharCardInfo.Grade);
		string popupTitle = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);
		// The format string receives the grade text, a fixed "1" and the character name as its
		// three arguments.
		string popupMessage = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 906), charGrade, "1", SingletonGO<StrMGR>.Instance.GetCharacterName(charIdx));
		CreateMessageBox(popupTitle, popupMessage, ok, cancel);
	}
	
	/// <summary>
	/// Fills the info panel for one slot and spawns the preview model for a table character,
	/// returning the UIPreviewCharacter attached to it. Lookups chain the card info to its resource
	/// card, its character info and its costume, whose resource data gives the icon code.
	/// </summary>
	private UIPreviewCharacter CreateCharacter(int charIdx, int slot)
	{
		CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
		CResCharCardInfo resCharCardInfo = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charCardInfo.CardIdx);
		CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
		var costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfo.CostumeIdx);
		string costomeItemCode = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx, (GradeIdx)costumeInfo.EquipGrade, costumeInfo.EquipType, (GradeIdx)charCardInfo.Grade);
		string charName = SingletonGO<StrMGR>.Instance.GetCharacterName(charIdx);
		// Grade sprite names are the converter's grade text lowercased with a grade_ prefix; for
		// example, converted text "A" gives "grade_a".
		string charGrade = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

		CharInfoList[slot].SelectCharNameLabel.text = charName;
		CharInfoList[slot].SelectCharGradeSprite.spriteName = charGrade;
		CharInfoList[slot].CharacterDescLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharDetailStrIdx);
		CharInfoList[slot].CharacterTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(costomeItemCode);

		var assetName = resCharCardInfo.ImagePrefab;
		string prefabPath = UnityHelper.Utility.CombinePath("character2d", assetName);
		// The full-body image loads asynchronously straight into the slot's texture, so it may
		// appear after the screen is already showing.
		ComUtils.AssetBundles.LoadAssetAsyncTexture(prefabPath, assetName, CharInfoList[slot].SelectWholeBodyCharacterTexture);

		SetStat(charCardInfo, CharInfoList[slot]);

		string assetBundleName = resCharCardInfo.Model;
        // The model is instantiated as a child of the slot's anchor transform and moved to the
        // PreviewCharacter layer.
        GameObject character = AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", assetBundleName), assetBundleName, characterSlot[slot], true);
        character.SetLayer(LayerMask.NameToLayer("PreviewCharacter"));
		// The proxy gets OnSelect as its click callback and starts inactive. The slot item keeps a
		// reference to it in TargetChar.
		UIPreviewCharacter proxy = character.AddComponent<UIPreviewCharacter>();
		proxy.Initialize(charIdx, slot, OnSelect, CharInfoList[slot].StatObject, CharInfoList[slot].SelectPanelRootTransform);
		proxy.gameObject.SetActive(false);
		CharInfoList[slot].TargetChar = proxy;
		
		return proxy;
	}
	
	/// <summary>
	/// Writes six stat rows for one character's panel: the base number and slider from the card
	/// minimum, and the maximum number and slider reached at the grade's MaxLevel.
	/// </summary>
	private void SetStat(CCharCardInfo SelectCharCardInfo, UICharacterSelectItem CurChar)
	{
        CCharGrowupInfo charGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(SelectCharCardInfo.Grade);

        MaxLevel = charGrowupInfo.MaxLevel;

        int _min_DICECONTROLUP = SelectCharCardInfo.StatDiceControlUP_Min;
        int _min_DICELUCKY = SelectCharCardInfo.StatDiceLucky_Min;
        int _min_STARTMONEYUP = SelectCharCardInfo.StatStartMoneyUP_Min;
        int _min_BUILDCOSTDC = SelectCharCardInfo.StatBuildCostDC_Min;
        int _min_TOLLCOSTDC = SelectCharCardInfo.StatTollCostDC_Min;
        int _min_TAKEOVERDC = SelectCharCardInfo.StatTakeOverDC_Min;
        int _max_DICECONTROLUP = SelectCharCardInfo.StatDiceControlUP_Max;
        int _max_DICELUCKY = SelectCharCardInfo.StatDiceLucky_Max;
        int _max_STARTMONEYUP = SelectCharCardInfo.StatStartMoneyUP_Max;
        int _max_BUILDCOSTDC = SelectCharCardInfo.StatBuildCostDC_Max;
        int _max_TOLLCOSTDC = SelectCharCardInfo.StatTollCostDC_Max;
        int _max_TAKEOVERDC = SelectCharCardInfo.StatTakeOverDC_Max;

        List<int> statMinInnerList = new List<int>{ _min_DICECONTROLUP, _min_DICELUCKY, _min_STARTMONEYUP, _min_BUILDCOSTDC, _min_TOLLCOSTDC, _min_TAKEOVERDC };
        List<int> statMaxInnerList = new List<int>{ _max_DICECONTROLUP, _max_DICELUCKY, _max_STARTMONEYUP, _max_BUILDCOSTDC, _max_TOLLCOSTDC, _max_TAKEOVERDC };

        for(int loop = 0; loop < 6; loop++)
		{
			// The level term is 0, so this is the card minimum. For example, a minimum of 3 gives
			// 3 and a slider value of 3 / MaxPT, which is 0.3 when MaxPT is 10.
			int _stat_num = (int)Mathf.Floor(statMinInnerList[loop] + 0 * (statMaxInnerList[loop] - statMinInnerList[loop]) / (charGrowupInfo.MaxLevel - 1));

			// A value of -1 hides the whole row. Its max number and slider are still written
			// below, but they stay under the hidden root.
			if( _stat_num == -1){
                CurChar.RootStatList[loop].SetActive(false);
			}else{
                CurChar.StatNumList[loop].text = _stat_num.ToString();
                CurChar.StatNameList[loop].text = selectstatNameList[loop].ToString(); 
                CurChar.StatSlideList[loop].value = (float)_stat_num / statInnerList[loop];
			}

			// With level MaxLevel - 1, the integer maths cancels the divisor and gives exactly the
			// card maximum: min 2, max 8 and MaxLevel 30 give 2 + 29 * 6 / 29 = 8.
			int _max_stat_num = (int)Mathf.Floor(statMinInnerList[loop] + (MaxLevel - 1) * (statMaxInnerList[loop] - statMinInnerList[loop]) / (charGrowupInfo.MaxLevel - 1));

            CurChar.MaxStatNumList[loop].text = _max_stat_num.ToString();
            CurChar.MaxStatSlideList[loop].value = (float)_max_stat_num / statInnerList[loop];
		}
        // The grid lays itself out again after rows may have been hidden above.
        CurChar.uIGrid.Reposition();
	}

    /// <summary>
    /// Instantiates the shared popup prefab under popUpRoot, wires the title, text and both
    /// callbacks, and makes the popup the top view controller so that Escape in Update is routed to
    /// it. If the prefab has no UI_CommonPopup component, it returns null and nothing is wired.
    /// </summary>
    public UI_CommonPopup CreateMessageBox(string title, string text, UI_CommonPopup.DelOk okCallback, UI_CommonPopup.DelCancel cancelCallback)
	{
		GameObject generator = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup_out"), "UI_CommonPopup_out", popUpRoot);
		generator.SetLayer(LayerMask.NameToLayer("PopupUI"));
		UI_CommonPopup popup = generator.GetComponent<UI_CommonPopup>();
		if (popup != null)
		{
			UIPanel panel = popup.GetComponent<UIPanel>();
			
			if (panel != null)
				panel.depth = 2000;
			
			popup.Init(title, text);
			popup.InitDelegate(okCallback, cancelCallback, null);
			popup.Intent = null;
			popup.OnIntentResultCallBack = null;
			
			ViewControllerMGR.SetTopViewController(popup);
		}

		return popup;
    }

	/// <summary>
	/// Loads the emergency popup prefab under popUpRoot and registers it as the top view
	/// controller; configuring it is left to the caller.
	/// </summary>
	public UIEmergencyPopUp CreateEmergencyPopUp()
	{
		string assetName = "UIEmergencyPopUp";
		string assetBundleName = Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Etc, assetName);
		
		GameObject generator = AssetBundleManagerExtensions.LoadAndInstantiate(assetBundleName, assetName, popUpRoot);
		generator.SetLayer(LayerMask.NameToLayer("PopupUI"));
	
		UIEmergencyPopUp popup = generator.GetComponent<UIEmergencyPopUp>();
		ViewControllerMGR.SetTopViewController(popup);
		
		return popup;
	}
	
	/// <summary>
	/// One-button variant of CreateMessageBox, where only the OK callback is set.
	/// </summary>
	public UI_CommonPopup NotifyMessageBox(string text, UI_CommonPopup.DelOk callback)
	{
		GameObject generator = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup_out"), "UI_CommonPopup_out", popUpRoot);
		generator.SetLayer(LayerMask.NameToLayer("PopupUI"));

		UI_CommonPopup popup = generator.GetComponent<UI_CommonPopup>();
		if (popup != null)
		{
			UIPanel panel = popup.GetComponent<UIPanel>();
			
			if (panel != null)
				panel.depth = 2000;
			
			// The title is resolved in two steps: the OUTGAMEUI text is itself used as a key in
			// the UNKNOWN category.
			popup.Init(SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626)), text);
			popup.InitDelegate(callback, null, null);
			popup.Intent = null;
			popup.OnIntentResultCallBack = null;
			
			ViewControllerMGR.SetTopViewController(popup);
		}
		
		return popup;
	}

	/// <summary>
	/// Sets launching before the request so that Escape cannot open the exit prompt while the
	/// server call is pending.
	/// </summary>
	private void RequestDeckInitialize()
	{
		launching = true;
		WebRequest.DeckInitialize(selected.SlotIdx + 1, RequestUserInfo); // slotIdx + 1 = deck Num
	}
	
	/// <summary>
	/// Ignores the content of the deck response and moves on to the tutorial check.
	/// </summary>
	private void RequestUserInfo(ResponseData response)
	{
		InGameTutorialEnd();
	}

	/// <summary>
	/// Ends the versus tutorial if the account's flag for it is 0, and otherwise loads the Lobby
	/// directly. On server success it marks the navigation, stage, story and versus tutorials done
	/// locally and fetches user info. On failure it clears launching and re-enables UI input.
	/// </summary>
	public void InGameTutorialEnd()
	{
		var CurrentTutorial = TutorialManager.TutorialType.ENTER_VERSUS;  // if newbie data, new tutorial 1 : 1vs1
		
		if (SingletonGO<UserAccount>.Instance.GetTutorial((int)CurrentTutorial) == 0)
		{
			// Input stays blocked for the rest of the flow. On failure it is re-enabled.
			UICamera.ignoreAllEvents = true;
			
			MonoSingleton<TutorialManager>.Instance.TutorialEnd((int)CurrentTutorial, (data) => {
				
				if (data.Success == true)
				{
					SingletonGO<UserAccount>.Instance.SetTutorial((int)TutorialManager.TutorialType.ENTER_NAVIGAITON, 1); // tell what i'm finished
					SingletonGO<UserAccount>.Instance.SetTutorial((int)TutorialManager.TutorialType.ENTER_STAGE, 1);
					SingletonGO<UserAccount>.Instance.SetTutorial((int)TutorialManager.TutorialType.STORY_TUTORIAL, 1);
					SingletonGO<UserAccount>.Instance.SetTutorial((int)CurrentTutorial, 1);
					
					WebRequest.UserInfo(ResponseUserInfoCallBack);
				}
				else
				{
					launching = false;
					UICamera.ignoreAllEvents = false;
				}
			});
		}
		else
		{
			// Single mode replaces this scene, so none of the user data chain runs on this path.
			UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby", LoadSceneMode.Single);
		}
	}

    /// <summary>
    /// Stores the user info response, then either loads the in-game tutorial or skips it. The skip
    /// path logs the skip, re-enables the back button and runs the full user data chain that ends
    /// in the Lobby.
    /// </summary>
    private void ResponseUserInfoCallBack(ResponseData response)
	{
		WebResponseSelChar.Set(response);
		if (SingletonGO<AppMGR>.Instance.UseInGameTutorial == true)
		{
			StartCoroutine(LoadSceneInGameTutorial());
		}
		else
		{
			AnalyticsManager.Instance.TutorialSkip((int)TutorialManager.TutorialType.ENTER_VERSUS);
			
			if (BackButtonManager.Instance != null)
				BackButtonManager.Instance.enabled = true;

			RequestUserInfo();
		}
	}
	
	/// <summary>
	/// Shows the loading screen and loads the in-game tutorial scene from its asset bundle with
	/// activation held back, the same pattern as LoadSceneLobby.
	/// </summary>
	private IEnumerator LoadSceneInGameTutorial()
	{
		this.loadingScreenObject.Open();
		this.loadingScreenObject.gameObject.SetActive(true);
		
		loadingProgressBar.value = 0;
		
		string assetName = "InGameTutorial_origin";
		// The bundle name is the lowercased asset name under scene.
		string assetBundleName = UnityHelper.Utility.CombinePath("scene", assetName.ToLower());

		AsyncOperation operation = AssetBundleManagerExtensions.LoadSceneAsyncFromFile(assetBundleName, assetName, false);
		
		while(operation.isDone == false)
		{
			loadingProgressBar.value = operation.progress;
			
			// While scene activation is not allowed, Unity stops progress at 0.9 and isDone stays
			// false, so the loop has to break here instead of waiting for isDone.
			if (operation.progress >= 0.9f)
			{
				break;
			}
			yield return null;
		}
		
		loadingProgressBar.value = 1.0f;
		
		// The full bar is shown for half a second before the scene is allowed to switch in.
		yield return new WaitForSeconds(0.5f);
		
		operation.allowSceneActivation = true;
		BackButtonManager.Instance.enabled = true;
	}

	/// <summary>
	/// Public variant of InGameTutorialEnd. When the versus flag is 0, it ends that tutorial and on
	/// success runs the user data chain to the Lobby instead of fetching a single user info.
	/// </summary>
	public void CharacterTutorialEnd()
	{
		var CurrentTutorial = TutorialManager.TutorialType.ENTER_VERSUS;

		if (SingletonGO<UserAccount>.Instance.GetTutorial((int)CurrentTutorial) == 0)
		{
			UICamera.ignoreAllEvents = true;
			
			MonoSingleton<TutorialManager>.Instance.TutorialEnd((int)CurrentTutorial, (data) => {
				
				if (data.Success == true)
				{
					SingletonGO<UserAccount>.Instance.SetTutorial((int)TutorialManager.TutorialType.ENTER_NAVIGAITON, 1);
					SingletonGO<UserAccount>.Instance.SetTutorial((int)TutorialManager.TutorialType.ENTER_STAGE, 1);
					SingletonGO<UserAccount>.Instance.SetTutorial((int)TutorialManager.TutorialType.STORY_TUTORIAL, 1);
					SingletonGO<UserAccount>.Instance.SetTutorial((int)CurrentTutorial, 1);
					
					RequestUserInfo();
				}
			});
		}
		else
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby", LoadSceneMode.Single);
		}
	}

	/// <summary>
	/// Starts a strictly sequential chain: user info, inventory, characters, oparts, heroes and
	/// dice. Each response handler ignores its data and sends the next request, and the last one
	/// loads the Lobby. A request indicator is shown while the chain runs.
	/// </summary>
	private void RequestUserInfo()
	{
		WebRequest.UserInfo(ResponseUserInfo);
		SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 668)));
	}
	
	private void ResponseUserInfo(ResponseData response)
	{
		WebRequest.InventoryList(ResponseInventoryList);
	}

	private void ResponseInventoryList(ResponseData response)
	{
		WebRequest.UserCharacterList(-1, ResponseUserCharacterList);
	}
	
	private void ResponseUserCharacterList(ResponseData response)
	{
		WebRequest.UserOpartsList(ResponseUserOpartsList);
	}
	
	private void ResponseUserOpartsList(ResponseData response)
	{
		WebRequest.UserHeroList(ResponseUserHeroList);
	}
	
	private void ResponseUserHeroList(ResponseData response)
	{
		// The dice list is the final request, and its handler starts the Lobby load.
		WebRequest.UserDiceList(ResponseUserDeckList);
	}
	
	private void ResponseUserDeckList(ResponseData response)
	{
		StartCoroutine(LoadSceneLobby());
	}
	
	private IEnumerator LoadSceneLobby()
	{
		this.loadingScreenObject.Open();
		this.loadingScreenObject.gameObject.SetActive(true);
		
		loadingProgressBar.value = 0;
	
		// Uses the same held-back activation as LoadSceneInGameTutorial: the loop stops at 0.9,
		// and activation is released after the full bar has shown for half a second.
		AsyncOperation operation = MonoSingleton<UnityHelper.SceneManager>.Instance.LoadSceneAsyncOperation(UnityHelper.SceneManager.eSceneType.Lobby, LoadSceneMode.Single, false);
		
		while(operation.isDone == false)
		{
			loadingProgressBar.value = operation.progress;
			
			if (operation.progress >= 0.9f)
			{
				break;
			}
			yield return null;
		}
		
		loadingProgressBar.value = 1.0f;
		
		yield return new WaitForSeconds(0.5f);
		
		operation.allowSceneActivation = true;
		BackButtonManager.Instance.enabled = true;
	}
	
	/// <summary>
	/// Hands the preview camera to UIPreviewCharacter every frame, after all Update calls have run.
	/// </summary>
	private void LateUpdate()
	{
		UIPreviewCharacter.LateUpdate(previewCamera);
	}
	
	/// <summary>
	/// Escape first closes the top popup through its back handler and clears the top slot. Only
	/// when there is no popup and no launch in progress does it open the native exit prompt.
	/// </summary>
	private void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(ViewControllerMGR.TopViewController != null)
			{
				ViewControllerMGR.TopViewController.OnClickBackButton();
				ViewControllerMGR.SetTopViewController(null);
			}
			else
			{
				if(!launching)
					NativeBinding.MJExit((int)NativeBinding.ExitPopup.CHARSELECT);
			}
			// Clearing the input axes keeps the same key release from being read again this frame.
			Input.ResetInputAxes();
		}
	}
	
	/// <summary>
	/// Callback given to every preview character. It records the choice, switches that slot's
	/// toggle on, hides the ButtonDisable object, changes the header text and returns the stats to
	/// base view.
	/// </summary>
	public void OnSelect(UIPreviewCharacter selected)
	{
		this.selected = selected;

		CharInfoList[selected.SlotIdx].Toggle.Set(true, true);

		ButtonDisable.SetActive(false);

        characterNameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 911);

        ResetInfo();
	}

    /// <summary>
    /// Toggles between base and max stat view for every panel. StatOnOffBtn[0] being active means
    /// base view is showing, so this switches to the max numbers and sliders; otherwise ResetInfo
    /// returns to base view.
    /// </summary>
    public void OnClickStatOn()
	{
        if( StatOnOffBtn[0].activeSelf == true){
            
            StatOnOffBtn[0].SetActive(false);
            StatOnOffBtn[1].SetActive(true);

            for(int idx_char = 0; idx_char < CharInfoList.Count; idx_char++){

                UICharacterSelectItem CurChar = CharInfoList[idx_char];

                if( CurChar == null){
                    continue;
                }

                for( int i = 0; i < CurChar.MaxStatNumList.Count; i++){
                    GameObject rootStat = CurChar.RootStatList[i];
                    UILabel maxstatnum = CurChar.MaxStatNumList[i];
                    UISlider maxslider = CurChar.MaxStatSlideList[i];
                    UILabel statnum = CurChar.StatNumList[i];  

                    // Rows hidden by SetStat for a -1 stat are left alone, so their max widgets
                    // never turn on.
                    if( CurChar.RootStatList[i].activeSelf == true)
                    {
                        maxstatnum.gameObject.SetActive(true);
                        maxslider.gameObject.SetActive(true);
                        statnum.gameObject.SetActive(false);
                    }
                }  
            }
        }else{
            ResetInfo();
        } 
    }

    /// <summary>
    /// Puts every panel into base view: button 0 is shown, each row's base number is shown and its
    /// max number and slider are hidden, again skipping hidden rows. The loops run to
    /// MaxStatNumList.Count, so each item's other stat lists must be at least that long.
    /// </summary>
    private void ResetInfo()
    {
        StatOnOffBtn[0].SetActive(true);
        StatOnOffBtn[1].SetActive(false);

        for(int idx_char = 0; idx_char < CharInfoList.Count; idx_char++){

            UICharacterSelectItem CurChar = CharInfoList[idx_char];

            if( CurChar == null){
                continue;
            }

            for( int i = 0; i < CurChar.MaxStatNumList.Count; i++){
                GameObject rootStat = CurChar.RootStatList[i];
                UILabel maxstatnum = CurChar.MaxStatNumList[i];
                UISlider maxslider = CurChar.MaxStatSlideList[i];
                UILabel statnum = CurChar.StatNumList[i];  

                if( CurChar.RootStatList[i].activeSelf == true)
                {
                    CurChar.MaxStatNumList[i].gameObject.SetActive(false);
                    CurChar.MaxStatSlideList[i].gameObject.SetActive(false);
                    CurChar.StatNumList[i].gameObject.SetActive(true);
                }
            }
        }
    }

}
