#region Library Namespace
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DG.Tweening;
using Facebook;
#if UNITY_ANDROID
using UnityEngine.Advertisements;
#endif
using UnityHelper;
using UnityHelper.AssetBundles;
using UnityHelper.Network;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.Data;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.Sound;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine.SceneManagement;
using dalmeTra.BlueMarbleM.Client.Theme;
using dalmeTra.MellaTia.Client.UI;
#endregion

public sealed class LobbySceneController : ViewController
{
	#region Members
    public static LobbySceneController Instance = null;
    public static bool isEnterLobbyFirst = false;

    public delegate void VoidMethod();

    [SerializeField] private GameThemeControllerSceneLobby lobbySceneThemeController;

    private string lobbyCharacterPrefabName = string.Empty;
    private Transform lobbyCharacterTransform;

	public Transform LobbyCharacterTransform
    {
        get
        {
            return lobbyCharacterTransform;
        }
    }

	private Animation lobbyCharacterAnimation;
    public bool NaverCafeJoined { get; set; }

    private UIItemDisplayInfo itemDisplay;

    #region Lobby variable

    private bool skipCreateContents = false;
    private bool useEarth3D;

    public GameObject PlainBG
    {
        get
        {
            var controller = this.lobbySceneThemeController;

            if (null == controller)
                return null;

            var theme = controller.Theme;

            if (null == theme)
                return null;

            return theme.PlainBG;
        }
    }

    public int CurrentMapIdx { get; set; }

    public GameObject Earth
    {
        get
        {
            var controller = this.lobbySceneThemeController;

            if (null == controller)
                return null;

            var theme = controller.Theme;

            if (null == theme)
                return null;

            return theme.Earth;
        }
    }

    private GameObject EarthScaler
    {
        get
        {
            var controller = this.lobbySceneThemeController;

            if (null == controller)
                return null;

            var theme = controller.Theme;

            if (null == theme)
                return null;

            return theme.EarthScaler;
        }
    }

    private GameObject EarthRootCenter
    {
        get
        {
            var controller = this.lobbySceneThemeController;

            if (null == controller)
                return null;

            var theme = controller.Theme;

            if (null == theme)
                return null;

            return theme.EarthRootCenter;
        }
    }

    public Camera MainCamera
    {
        get
        {
            return m_MainCameraSet != null ? m_MainCameraSet.GetComponent<Camera>() : null;
        }
    }

    public UnityEngine.GameObject m_LobbyRootObj;
    public TweenPosition m_LobbyRootMenuBottomTweenPosition;
    public TweenPosition m_LobbyRootMenuLeftTweenPosition;
    public TweenPosition m_LobbyRootMenuRightTweenPosition;
    public TweenPosition m_LobbyRootMenuBackTweenPosition;
    public GameObject m_LobbyRootMenuModel;

    [HideInInspector]
    public UIStoryDisplayInfo m_Dice3dModel;
    private Animation m_Dice3dModelAnimation;

    public bool m_IsToast = false;
    private bool m_IsDontCreatContent = false;

    public UnityEngine.GameObject m_DiceModelRenderCameraRoot; 
    public UnityEngine.GameObject m_DiceModelRenderCameraPopupRoot;
    public Camera DiceModelCamera;
    public Camera DiceModelPopupCamera;
    public Camera CharModelCamera;

    #region SpaceIsland
    public UnityEngine.GameObject m_SpaceAdventure;
    public UnityEngine.GameObject m_MainCameraRootSet;
    public UnityEngine.GameObject m_AdventureCameraSet;
    public UnityEngine.Animation m_AdventureCameraAnimation;
	
	private UnityEngine.GameObject m_AdventureEarthBG;
	private UnityEngine.GameObject m_AdventureIsland;
    public UnityEngine.GameObject m_Columbia;
    public UnityEngine.GameObject m_ColumbiaMaterial;
    public bool m_IsDirect = false;
    public bool m_IsGoldBar = false;
    public UnityEngine.Animation m_SpaceColumbia;
    public Transform m_SeedIconTransform;
    public Transform m_GoldIconTransForm;
    public DOTweenAnimation m_FxAttence;
    public TrailRenderer m_FxAttenceTrail;
    #endregion

    #region Character Menu
    public int m_DeckToggleState = 0;
    public UnityEngine.GameObject m_DetailModelCameraRoot;
    public Transform m_DetailModelRoot;
    [SerializeField]
    private UIPanel fadeInPanel;
    #endregion
    // Challenge
    public UnityEngine.GameObject m_ChallengeBG;
	public UnityEngine.Animation m_ChallengeAni;
    public UnityEngine.Transform m_CameraTransform;
    public System.Collections.Generic.List<Transform> m_StageTransform;
	public System.Collections.Generic.List<UnityEngine.GameObject> m_FXBridge;

	public UnityEngine.GameObject m_CharModelQuad;

    // Research
    public UnityEngine.GameObject m_ResearchObj;

	public VoidMethod m_VoidMethod;
	public UnityEngine.GameObject m_SocialObj;
    [HideInInspector]
    public int m_MailCnt = 0;

    public LobbyMenuState m_LobbyMenuState = LobbyMenuState.MainCenter;

    private MonsterLove.StateMachine.StateMachine<LobbySceneStates> m_FsmMain;
	#region Menu

    [HeaderAttribute("AccessLimit")]
    public UnityEngine.GameObject m_ChallengeDisable;
    public UnityEngine.GameObject m_StoryDisable;

    private float _fCloverTime = 0.0f;

    public LobbyUI_TopMenu m_LobbyUITopMenu;
    public LobbyUI_Banner m_LobbyUIBanner;

    private float m_DelayTime;

    private Dictionary<string, object> m_Dic;

    private int m_RecoverPeriod;

	[SerializeField]
    private AudioClip m_LobbyBGMAudioClip;
    [SerializeField]
    private AudioClip m_LobbyBGMAudioClip_en;

    public UILabel ChallengeOpenLabel;
    public UILabel CollaboOpenLabel;
    public UILabel StoryOpenLabel;
    public UILabel Daily30Label;
    public UILabel Daily15Label;
    public UILabel Daily07Label;
    public UILabel FriendOpenLabel;
    public UILabel AdventureOpenLabel;

	#region UFO
    [HeaderAttribute("UFO")]
    public UnityEngine.GameObject m_UFOObj;
	#endregion

    [HideInInspector]
    public int m_BalloonMax;

	public UnityEngine.GameObject TestObj;

	public UnityEngine.Transform m_CostumeTransform;
    
    private GameObject m_FxCharHighLight;

    public CharacterSortType m_CharacterSortType;
    public OopartsSortType m_OopartsSortType;
    public HeroSkillSortType m_HeroSkillSortType;

    private int TotalRanking = 0;
    private int ArenaRanking = 0;
    public int GameMode = -1;
    public int StageMode = -1;
    public int GameType = -1;
    private bool m_IsAI = false;
    private bool IsRental = false;
    private bool IsReConnectRequestDone = false;

    private UIRematchResponseDisplayInfo RematchResponseDisplay;

    public int NaverCafePostedArticle = -1;
    public enum LobbySceneStates
    {
        Init = 0,
        MainMenu,
        StoryMenu,
        AdventureMenu,
        DiceMenu,
        CharacterMenu,
        PvpMenu,
        PvpMenuDirect,
        StoryMenuDirect,
        ShopMenu
    }

    #endregion

    public bool m_IsPerformance = false;
    private Coroutine delayedStart;
    private UnityEngine.Events.UnityAction changewindowcallback;

    public enum AnimationStateLobby
    {
	idle,
	move,
	walk
    }
    public enum LobbyMenuState
    {
	MainCenter,
	PvpMenu,
	StoryMenu,
	CharacterMenu,
	LeftMenu,
	DiceMenu,
	PvpToCharacterMenu,
	CharacterMenuToAdventure,
	FriendlyMenu
    }
    public enum CharacterSortType
    {
        GradeUp = 0,
        GradeDown,
        LevelUp,
        LevelDown,
    }
    public enum OopartsSortType
    {
        GradeUp = 0,
        GradeDown,
        LevelUp,
        LevelDown,
    }
    public enum HeroSkillSortType
    {
        StarUp = 0,
        StarDown,
    }
    
    [SpaceAttribute]
    private  Vector3 m_Left45Rotate = new Vector3(0, -45, 90);
    private  Vector3 m_Left3dModel45Rotate = new Vector3(0, 45, 0);
    private Vector3 m_EarthScaleBase = new Vector3(0.2f, 0.2f, 0.2f);
    private Vector3 m_CharacterCameraPosition = new Vector3(-6.0f, 1.4f, 0f);

    private Vector3 m_MainCameraBasePosition = new Vector3(0.0f, 2.5f, 20.0f);
    private Vector3 m_MainCameraBaseRotation = new Vector3(0.0f, 180.0f, 0.0f);
    private Vector3 m_MainCameraPvpPosition = new Vector3(-42.86f, -3.58f, -3.29f);
    private Vector3 m_MainCameraPvpRotation = new Vector3(0.0f, 90.0f, 2.394f);
    private Vector3 m_MainCameraAdventurePosition = new Vector3(6.628f, -4.126f, -3.31f);
    private Vector3 m_MainCameraAdventureRotation = new Vector3(0.0f, 270.0f, 0.0f);

    
    private TweenScale m_EarthScaleTweenScale;
    private TweenRotation m_EarthRootCenterTweenRotation;
    public UnityEngine.Camera m_UiCamea2D;
    public UnityEngine.GameObject m_MainCameraRoot;
    private TweenPosition m_MainCameraRootTweenPosition;
    public Animation m_MainCameraAnimation;
    public GameObject m_MainCameraSet;
    public Transform LayerDepth10;
    private bool m_IsButtonBlock = true;
    public GameObject m_BlockObj;
    public Animation m_ChangeWindow;
    private Tweener tween;
	public UnityEngine.Transform PopupTransform;

    private List<Product> CostumeProductLIst;

    private List<Oopart> RemoveOopartList = new List<Oopart>();
    private List<int> DeckIdxList = new List<int>();
    private string[] RemoveOopartsInfoArray = new string[2];
    public List<int> NewCostumeList = new List<int>();
    public Transform StoryBtnTrans;

    public UISprite SocialSprite;
    public UISprite AttendanceSprite;
    public GameObject StoryButton;
    public GameObject AttenceButton;
    public GameObject AdventureButton;
    public GameObject ChallengeButton;
    public GameObject BattleButton;
    public GameObject AdventureBG;
    #endregion
	#endregion

	#region Properties
    public bool IsInitialized
    {
        get
        {
            return isInitialized;
        }
    }

    public bool IsUseEarth3D()
    {
        if (null == PlainBG)
            return true;

        return useEarth3D;
    }

    /// <summary>
    /// 행성 모델을 제어하는 플레인 BG 모델을 활성/비활성 한다.
    /// </summary>
    public void PlainBGSetActive(bool active)
    {
        if (IsUseEarth3D())
            return;

        var controller = this.lobbySceneThemeController;
        if (null == controller)
            return;

        var theme = controller.Theme;
        if (null == theme)
            return;

        GameObject obj = theme.PlainBG;
        if (null != obj)
            obj.SetActive(active);

        if (null != m_FxCharHighLight)
            m_FxCharHighLight.SetActive(active);
    }

    /// <summary>
    /// 탐험 화면의 지구 BG 모델을 활성/비활성 한다.
    /// </summary>
    public void AdventureEarthBgSetActive(bool active)
    {
        if(m_AdventureEarthBG == null)
        {
            return;
        }

        if (IsUseEarth3D())
        {
            m_AdventureEarthBG.SetActive(false);
        }
        else
        {
            m_AdventureEarthBG.SetActive(active);
            if(m_AdventureIsland != null)
            {
                m_AdventureIsland.gameObject.SetActive(active);
            }
        }
    }

	/// <summary>
	/// Set terms of plain earth with the map of today
	/// </summary>
	public void SetPlainBGWithTodayMap()
    {
        if (IsUseEarth3D())
            return;

        if (null == PlainBG)
            return;

		var todayMapIdx = SingletonGO<AppMGR>.Instance.CurrentMapIdx;
		if(todayMapIdx == this.CurrentMapIdx)
			return;

        var tMapInfo = SingletonGO<TableMGR>.Instance.PvpMapResInfoData.FindFromMapIdx(todayMapIdx);
        if(tMapInfo == null)
            return;

		if(string.IsNullOrEmpty(tMapInfo.LobbyMapFileName))
            return;

		var filename = tMapInfo.LobbyMapFileName.Trim();
		var dirPath = UnityHelper.Utility.CombinePath(AssetBundlePathes.Ui_IconPvpMap, filename);
		var texture = dirPath.LoadTexture(filename);
		if(texture != null){
			PlainBG.GetComponent<Renderer>().material.mainTexture = texture;
			this.CurrentMapIdx = todayMapIdx;
		}
    }

	/// <summary>
	/// Fades the in.
	/// </summary>
	public void FadeIn(float duration, UnityAction completedCallback){
		if(fadeInPanel != null) {
			DOTween.To(() => fadeInPanel.alpha, alpha => fadeInPanel.alpha = alpha, 1, duration).SetEase(Ease.Linear)
				.OnComplete(()=>{
					if(completedCallback != null)
						completedCallback();
				});
		} else {
			if(completedCallback != null)
				completedCallback();
		}
	}

	/// <summary>
	/// Fades the out.
	/// </summary>
	public void FadeOut(float duration, UnityAction completedCallback){
		if(fadeInPanel != null) {
			DOTween.To(() => fadeInPanel.alpha, alpha => fadeInPanel.alpha = alpha, 0, duration).SetEase(Ease.Linear)
				.OnComplete(()=>{
					if(completedCallback != null)
						completedCallback();
				});
		} else {
			if(completedCallback != null)
				completedCallback();
		}
	}

    public void OnClickTest()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Entry");
    }

    public UILobbyManagementMenu UiManagementMenu
    {
        get
        {
            if (null == m_LobbyUITopMenu)
                return null;

            if (null == m_LobbyUITopMenu.uiManagementMenuThemeController)
                return null;

            return m_LobbyUITopMenu.uiManagementMenuThemeController.UiManagementMenu;
        }
    }
	#endregion

	#region Unity Methods
    private void Awake()
    {
        Instance = this;
        if (BaseMonoBehaviour.IsApplicationTerminating)
            return;

        LocalizeMaterialManager.Instance.PrePare();
    }

    private void Start()
    {
        switch (AppSettings.Instance.ServiceTarget)
        {
            case AppSettings.eServiceTarget.Korea:
                useEarth3D = false;
                break;
            case AppSettings.eServiceTarget.Global:
            case AppSettings.eServiceTarget.Thailand:
            default:
                useEarth3D = true;
                break;
        }

        this.StartGameTheme();

        if (null != delayedStart)
            StopCoroutine(delayedStart);

        delayedStart = StartCoroutine(DelayedStart());
    }

    private bool isInitialized = false;
    private IEnumerator DelayedStart()
    {
        this.Initialize();
        Config.Toggleratio();
        Config.AdjustAllCameraRenderSpaceToSafeArea();

        Debug.Log("LobbySceneController.Start() : IsActiveNaverCafePlug = " + dalmeTra.BlueMarbleM.Client.AppSettings.Instance.ActivateNaverCafePlug);

        this.StartViceChat();

        //BGM 시작
        this.PlayLobbyBGM();

        yield return null;
    }

    private void Initialize()
    {
		TestObj.SetActive(AppSettings.Instance.serviceMode == AppSettings.eServiceMode.Development);
		
        //튜토리얼 팝업 삭제
        TutorialManager.Instance.TutorialPopup.Clear();

        string changeString;

        changeString= string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 130));
        FriendOpenLabel.text = changeString;

        changeString = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 131));
        AdventureOpenLabel.text = changeString;

        if (AppSettings.Instance.CurrentLanguage != AppSettings.eSupportLanguage.kr)
        {
            m_LobbyBGMAudioClip = m_LobbyBGMAudioClip_en;
        }

        FacebookManager.Instance.Initialize();

        // 출석 대신 인덱스로 유저 확인
        bool preResult = false;
        UserAttendanceEventInfoPrefs userAttendanceInfo = ComUtils.LoadInfoPrefs<UserAttendanceEventInfoPrefs>("UserAttendanceEventPrefs");
        if (userAttendanceInfo != null)
        {
            for (int i = 0; i < userAttendanceInfo.UserPrefs.Count; ++i)
            {
                if (userAttendanceInfo.UserPrefs[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                {
                    SingletonGO<UserAccount>.Instance.UserAttendanceEventInfoPrefs = userAttendanceInfo.UserPrefs[i];
                    preResult = true;
                    break;
                }
            }
        }

        if (preResult == false)
        {
            SingletonGO<UserAccount>.Instance.UserAttendanceEventInfoPrefs.UserIdx = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
            SingletonGO<UserAccount>.Instance.UserAttendanceEventInfoPrefs.UserPeriod = 0;
        }

        // 휴식 대신 인덱스로 유저 확인
        UserAttendanceEventInfoPrefs userRestInfo = ComUtils.LoadInfoPrefs<UserAttendanceEventInfoPrefs>("UserRestEventPrefs");
        preResult = false;
        if (userRestInfo != null)
        {
            for (int i = 0; i < userRestInfo.UserPrefs.Count; ++i)
            {
                if (userRestInfo.UserPrefs[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                {
                    SingletonGO<UserAccount>.Instance.UserRestEventInfoPrefs = userRestInfo.UserPrefs[i];
                    preResult = true;
                    break;
                }
            }
        }

        if (preResult == false)
        {
            SingletonGO<UserAccount>.Instance.UserRestEventInfoPrefs.UserIdx = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
            SingletonGO<UserAccount>.Instance.UserRestEventInfoPrefs.UserPeriod = 0;
        }

        // 주사위 튜토리얼인덱스 리스트
        UserDiceInfoPrefs userDicePrefs = ComUtils.LoadInfoPrefs<UserDiceInfoPrefs>("UserDicePrefs");
        preResult = false;
        if (userDicePrefs != null)
        {
            for (int i = 0; i < userDicePrefs.UserPrefs.Count; ++i)
            {
                if (userDicePrefs.UserPrefs[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                {
                    SingletonGO<UserAccount>.Instance.UserInfoDicePrefs = userDicePrefs.UserPrefs[i];
                    preResult = true;
                    break;
                }
            }
        }
        if (preResult == false)
        {
            OwnDiceInven diceInven = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory;
            List<CUserDice> diceList = diceInven.Slot;

            SingletonGO<UserAccount>.Instance.UserInfoDicePrefs = new UserDiceInfo();
            SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.DiceIdx = new List<int>();
            SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.UserDiceIdx = new List<int>();
            SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.First = new List<int>();
            SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn = new List<int>();
            SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.UserIdx = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
            for (int i = 0; i < diceList.Count; ++i)
            {
                SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.DiceIdx.Add(diceList[i].DiceIdx);
                SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.UserDiceIdx.Add(diceList[i].UserDiceIdx);
                SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.First.Add(diceList[i].BuyGold);

                if (diceList[i].UserDiceIdx == -1)
                {
                    if (diceList[i].BuyGold == -1)
                        SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn.Add(0);
                    else
                        SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn.Add(1);
                }
                else
                    SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn.Add(2);
            }

            if (userDicePrefs == null)
            {
                userDicePrefs = new UserDiceInfoPrefs();
                userDicePrefs.UserPrefs = new List<UserDiceInfo>();
            }
            userDicePrefs.UserPrefs.Add(SingletonGO<UserAccount>.Instance.UserInfoDicePrefs);
            ComUtils.SavePlayerPrefs("UserDicePrefs", userDicePrefs);
        }

        UserCostumeNew userNewCostumeInfo = ComUtils.LoadInfoPrefs<UserCostumeNew>("CostumeNewPrefs");
        preResult = false;
        if (userNewCostumeInfo != null)
        {
            for (int i = 0; i < userNewCostumeInfo.UserEventPrefsList.Count; ++i)
            {
                if (userNewCostumeInfo.UserEventPrefsList[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                {
                    SingletonGO<UserAccount>.Instance.CostumeNewList = userNewCostumeInfo.UserEventPrefsList[i].NewList;
                    preResult = true;
                    break;
                }
            }
        }

        if (preResult == false)
        {
            SingletonGO<UserAccount>.Instance.CostumeNewList = new List<int>();
            userNewCostumeInfo = new UserCostumeNew();
            userNewCostumeInfo.UserEventPrefsList = new List<UserCostumeNewInfo>();

            UserCostumeNewInfo tempInfo = new UserCostumeNewInfo();
            tempInfo.UserIdx = SingletonGO<UserAccount>.Instance.UserInfo.UserId;
            tempInfo.NewList = SingletonGO<UserAccount>.Instance.CostumeNewList;
            userNewCostumeInfo.UserEventPrefsList.Add(tempInfo);

            ComUtils.SavePlayerPrefs("CostumeNewPrefs", userNewCostumeInfo);
        }
        UserBlackMarketInfoPrefs BlackMarketTutorial = ComUtils.LoadInfoPrefs<UserBlackMarketInfoPrefs>("UserPrefs");

        if (BlackMarketTutorial != null)
        {
            for (int i = 0; i < BlackMarketTutorial.UserPrefs.Count; ++i)
            {
                if (BlackMarketTutorial.UserPrefs[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                {
                    SingletonGO<UserAccount>.Instance.UserInfoPrefs = BlackMarketTutorial.UserPrefs[i];
                    break;
                }
            }
        }
        else
        {
            SingletonGO<UserAccount>.Instance.UserInfoPrefs.BlackMarketState = -1;
        }

        m_BalloonMax = SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_LIMIT");

        if (!PlayerPrefs.HasKey(Config.Key.Vibrate))
        {
            PlayerPrefs.SetInt(Config.Key.Vibrate, 1);
        }

        this.resetManagers();
        Native.showLog();
        this.setScreen();

        m_FsmMain = MonsterLove.StateMachine.StateMachine<LobbySceneStates>.Initialize(this);
        m_FsmMain.ChangeState(LobbySceneStates.Init);

        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu = m_LobbyUITopMenu;

        RootView = GameCommon.Anchor_Center.gameObject;
        SingletonGO<ViewControllerMGR>.Instance.PushBackViewController(this);

        this.SetSortType();

        this.NaverCafeJoined = false;

        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;
        SingletonGO<AppMGR>.Instance.IsReconnect = false;

        // 최초
        if (!isEnterLobbyFirst)
        {
            SingletonGO<TableMGR>.Instance.SetupArenaRewardList();
            this.RequestReJoinToGame();
            this.OnceEnterLobby();
            
            isEnterLobbyFirst = true;
        }
        else
        {
            IsReConnectRequestDone = true;
        }

        CharPosmanager.Initialize();

        ViewControllerMGR.SetTopViewController(this);
        TutorialManager.Instance.EnterLobby();

        m_RecoverPeriod = SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_PERIOD_MINUTE") * 60;

		Daily30Label.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 951), 30);
        Daily15Label.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 951), 15);
        Daily07Label.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 951), 7);
        
        DeckInventory deckInven = SingletonGO<UserAccount>.Instance.m_DeckInventory;
        List<CUserDeck> deckList = deckInven.Slot.ConvertAll<CUserDeck>(item => (CUserDeck)item);

        for (int i = 0; i < deckList.Count; ++i)
        {
            SetRemoveOoparts(deckList[i]);
        }

        if (RemoveOopartList.Count > 0)
        {
            int lastIndex = RemoveOopartList.Count - 1;
            UICamera.ignoreAllEvents = true;
            WebRequest.UserOpartsUnUse(RemoveOopartList[lastIndex].UserOpartIdx, DeckIdxList[lastIndex], RemoveOopartList[lastIndex].SlotIdx, ResponseUserOpartsUnUse);
        }

        LoadColorInfoManager();

        m_ResearchObj.gameObject.SetActive(SingletonGO<AppMGR>.Instance.UseLobbyBanner);

        isInitialized = true;
    }

    private void LoadColorInfoManager()
    {
        string name = "color_info_manager";
        string path = Utility.CombinePath("common", name);
        GameObject prefab = path.LoadAndInstantiate(name);
        if (prefab == null)
        {
            return;
        }

        prefab.name = name;

        ColorInfoManager.Create();

    }

    private void StartViceChat()
    {
        if (false == MonoSingleton<CommunicationManager>.Instance.IsEnabled)
        {
            return;
        }

        StartCoroutine(WaitAlertForVoice());

        if (MonoSingleton<CommunicationManager>.Instance.CommunicationClient.LoginState == CommunicateLoginState.LoggedIn)
        {
            return;
        }

        MonoSingleton<CommunicationManager>.Instance.CommunicationClient.Login(SingletonGO<UserAccount>.Instance.UserInfo.UserId.ToString());
    }

    private void StartGameTheme()
    {
        int index = Config.GameTheme;

        GameThemeManager.Instance.Register(index);
        GameThemeManager.Instance.Change(index);
        GameThemeManager.Instance.Apply();

        ThemeDataTable.Data data = SingletonGO<TableMGR>.Instance.ThemeDataTable.Get(index);
        string json = string.Empty;

        if (null != data)
            json = JsonUtility.ToJson(data);

        Debug.Log("LobbySceneController.Start() : Save game theme data to JSON => " + json);

        PlayerPrefs.SetString("GameThemeData", json);

        if (IsUseEarth3D())
        {
            m_CharacterCameraPosition = new Vector3(-6.0f, 1.4f, 0f);
        }
        else
        {
            m_CharacterCameraPosition = Vector3.zero;

            if (null != lobbySceneThemeController.Theme)
                m_FxCharHighLight = lobbySceneThemeController.Theme.gameObject.FindFromName("fx_joey_ss_dice");

            m_MainCameraBasePosition = new Vector3(0.0f, 6.07f, 20.0f);
            m_MainCameraBaseRotation = new Vector3(10.0f, 180.0f, 0.0f);
            m_MainCameraSet.transform.localPosition = m_MainCameraBasePosition;
            m_MainCameraSet.transform.localEulerAngles = m_MainCameraBaseRotation;
        }
    }

    private IEnumerator WaitAlertForVoice()
    {
        yield return new WaitUntil(()=> {
            return m_LobbyUITopMenu.m_IsAlertDone && IsReConnectRequestDone;
        });
        

        if (false == SingletonGO<AppMGR>.Instance.IsReconnect)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 668));
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            StartCoroutine(WaitLoggedIn());
        }
    }

    private IEnumerator WaitLoggedIn()
    {
        float time = 0f;

        while (true)
        {
            if (MonoSingleton<CommunicationManager>.Instance.CommunicationClient.LoginState == CommunicateLoginState.LoggedIn || 
            MonoSingleton<CommunicationManager>.Instance.CommunicationClient.IsException)
            {
                break;
            }

            if (time > 10f)
                SetReleaseLock();

            time += Time.deltaTime;

            yield return null;
        }

        if (MonoSingleton<CommunicationManager>.Instance.CommunicationClient.IsException)
        {
            SetReleaseLock();
            yield break;
        }

        MonoSingleton<CommunicationManager>.Instance.CanLoad = true;

        SingletonGO<UserAccount>.Instance.ChannelName
            = string.Format("Lobby_Open_0_{0}"
            , (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? AppSettings.eServiceTarget.Thailand : AppSettings.eServiceTarget.Global));

        MonoSingleton<CommunicationManager>.Instance.CommunicationClient.JoinIn(SingletonGO<UserAccount>.Instance.ChannelName, false, true);
        time = 0f;

        while (true)
        {
            if (MonoSingleton<CommunicationManager>.Instance.CommunicationClient.IsNotNullChannel()
                && MonoSingleton<CommunicationManager>.Instance.CommunicationClient.TextState == ChannelConnectionState.Connected
                || MonoSingleton<CommunicationManager>.Instance.CommunicationClient.IsException
                || time > 10f)
            {
                break;
            }

            time += Time.deltaTime;

            yield return null;
        }

        SetReleaseLock();
    }

    private void SetReleaseLock()
    {
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
    }

    private void SetRemoveOoparts(CUserDeck userDeck)
    {
        Oopart[] parts = userDeck.UserOparts;

        for (int i = parts.Length - 1; i >= 0; i--)
        {
            CCharOopartsInfo oopartIndex = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(parts[i].OpartIdx);

            for (int j = 0; j < parts.Length; j++)
            {
                CCharOopartsInfo currentOopartIndex = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(parts[j].OpartIdx);

                if (i != j && currentOopartIndex.Kind == oopartIndex.Kind)
                {
                    RemoveOopartsInfoArray[0] = SingletonGO<TableMGR>.Instance.OopartsGradeConverter(oopartIndex.grade);
                    RemoveOopartsInfoArray[1] = SingletonGO<StrMGR>.Instance.GetString(oopartIndex.NameStrIdx);

                    RemoveOopartList.Add(parts[i]);
                    DeckIdxList.Add(userDeck.DeckIdx);
                    break;
                }
            }

            // Rental UnuseCheck
            if (oopartIndex.Type == 5 && parts[i].UsageLimitTime <= 0)
            {
                IsRental = true;

                if (!RemoveOopartList.Contains(parts[i]))
                {
                    RemoveOopartsInfoArray[0] = SingletonGO<TableMGR>.Instance.OopartsGradeConverter(oopartIndex.grade);
                    RemoveOopartsInfoArray[1] = SingletonGO<StrMGR>.Instance.GetString(oopartIndex.NameStrIdx);
                    RemoveOopartList.Add(parts[i]);
                    DeckIdxList.Add(userDeck.DeckIdx);
                }
            }
        }

        List<int> removeListIndex = RemoveOopartsSetting();

        for (int i = removeListIndex.Count - 1; i >= 0; --i)
        {
            RemoveOopartList.RemoveAt(removeListIndex[i]);
            DeckIdxList.RemoveAt(removeListIndex[i]);
        }
    }

    private List<int> RemoveOopartsSetting()
    {
        int kind = 0;

        List<Oopart> tempOopartsList = new List<Oopart>();
        List<int> tempIndexList = new List<int>();

        for (int i = 0; i < RemoveOopartList.Count; ++i)
        {
            for (int j = 0; j < RemoveOopartList.Count; ++j)
            {
                if (i != j && RemoveOopartList[i].Kind == RemoveOopartList[j].Kind)
                {
                    if (kind != RemoveOopartList[i].Kind)
                    {
                        kind = RemoveOopartList[i].Kind;

                        if (!tempOopartsList.Contains(RemoveOopartList[i]))
                        {
                            bool Check = false;

                            for (int k = 0; k < tempOopartsList.Count; ++k)
                            {
                                if (tempOopartsList[k].Kind == RemoveOopartList[i].Kind)
                                {
                                    Check = true;
                                    break;
                                }
                            }

                            if (!Check)
                            {
                                tempOopartsList.Add(RemoveOopartList[i]);
                                tempIndexList.Add(i);
                            }
                        }
                    }
                }
            }
        }

        return tempIndexList;
    }

    private void ResponseUserOpartsUnUse(WebResponse.ResponseData response)
    {
        UICamera.ignoreAllEvents = false;

        if (response.Success)
        {
            RemoveOopartList.RemoveAt(RemoveOopartList.Count - 1);
            DeckIdxList.RemoveAt(DeckIdxList.Count - 1);

            if (RemoveOopartList.Count > 0)
            {
                int lastIndex = RemoveOopartList.Count - 1;
                UICamera.ignoreAllEvents = true;
                WebRequest.UserOpartsUnUse(RemoveOopartList[lastIndex].UserOpartIdx, DeckIdxList[lastIndex], RemoveOopartList[lastIndex].SlotIdx, ResponseUserOpartsUnUse);
            }
            else
            {
                if (IsRental)
                {
                    UI_CommonPopup.DelOk delOk1 = () => { };

                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 90)//알림
                                    , SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 1002)
                                    , delOk1);

                    
                }
                else
                {

                    UI_CommonPopup.DelOk delOk = () =>
                    {
                        ComUtils.ShortCut.MoveShortCut(2);
                    };
                    UI_CommonPopup.DelCancel delCancel = () => { };

                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 985)//장착 조각 초과
                                    , string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 986), RemoveOopartsInfoArray[0], RemoveOopartsInfoArray[1])//'{0}' {1}의 장착이 초과되었습니다.
                                    , delOk
                                    , delCancel
                                    , OkLabel: SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 987));//조각 바로가기
                }
            }
        }
    }

    public void resetManagers()
    {
        SingletonGO<ScriptMGR>.Instance.Reset();
        SingletonGO<GuiMGR>.Instance.Reset(false);
        SingletonGO<CamMGR>.Instance.Reset();
        SingletonGO<UnUse.Debugger>.Instance.Reset();
    }

    public void setScreen()
    {
        GameObject obj = GameObject.Find("UI_Layer");
        GameCommon.Anchor_Center = ComUtils.GetGameObjectInChildren(obj, "Center_Panel").transform;

        GameCommon.Anchor_Left = ComUtils.GetGameObjectInChildren(obj, "Left").transform;
        GameCommon.Anchor_Right = ComUtils.GetGameObjectInChildren(obj, "Right").transform;
        GameCommon.Anchor_TopCenter = ComUtils.GetGameObjectInChildren(obj, "Top_Center_Panel").transform;

        GameCommon.Anchor_TopLeft = ComUtils.GetGameObjectInChildren(obj, "Top_Left_Panel").transform;
        GameCommon.Anchor_TopRight = ComUtils.GetGameObjectInChildren(obj, "Top_Right_Panel").transform;

        GameCommon.Anchor_BottomRight = ComUtils.GetGameObjectInChildren(obj, "Bottom_Right_Panel").transform;
        GameCommon.Anchor_BottomLeft = ComUtils.GetGameObjectInChildren(obj, "Bottom_Left_Panel").transform;
        GameCommon.Anchor_BottomCenter = ComUtils.GetGameObjectInChildren(obj, "Bottom_Center_Panel").transform;

        GameCommon.nScreenW = GameCommon.Anchor_BottomRight.localPosition.x * 2;
        GameCommon.nScreenH = GameCommon.Anchor_TopRight.localPosition.y * 2;

        GameCommon.m_UiCenter = ComUtils.GetGameObjectInChildren(obj, "Center").transform;
    }

    public LobbySceneStates GetState()
    {
        return m_FsmMain.State;
    }

    private void CheckReturnCallBack(System.Collections.Generic.Dictionary<string, object> dic)
    {
		if(dic != null)
		{
            m_IsDontCreatContent = true;

		    if(dic.ContainsKey("return_title_menu"))
		    {
				m_FsmMain.ChangeState(LobbySceneStates.MainMenu);
		    }
            else if(dic.ContainsKey("return_story_menu"))
		    {
                ResetMoveMotion();
				SetLobbyModelEnable(false, true);
				if (m_LobbyMenuState == LobbyMenuState.MainCenter)
				{
					UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Story_Mode", SoundInfoData.SoundType.VOICE);
					m_LobbyMenuState = LobbyMenuState.StoryMenu;
				}
				else if(m_LobbyMenuState == LobbyMenuState.StoryMenu)
				{
					m_LobbyMenuState = LobbyMenuState.MainCenter;
				}
                SetMoveModelLeft45();
			}
			else if(dic.ContainsKey("return_adventure_menu"))
			{
                ResetMoveMotion();
                if (m_LobbyMenuState == LobbyMenuState.MainCenter)
				{
                    UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Explore_Mode", SoundInfoData.SoundType.VOICE);
					m_LobbyMenuState = LobbyMenuState.LeftMenu;
				}
				else if (m_LobbyMenuState == LobbyMenuState.LeftMenu)
				{
					m_LobbyMenuState = LobbyMenuState.MainCenter;
					if (!IsUseEarth3D())
					{
						SetLobbyModelEnable(false, true);
					}
				}
				else if (m_LobbyMenuState == LobbyMenuState.CharacterMenuToAdventure)
				{
					m_LobbyMenuState = LobbyMenuState.CharacterMenu;
					SetLobbyModelEnable(false, true);
					SetMoveDirectCharacterMainCamera();
				}
				SetLeftMenuAinmationMainCamera();
            }
            else if (dic.ContainsKey("return_dice_menu"))
            {
                if (!IsUseEarth3D())
                {
                    m_VoidMethod = null;
                    ChangeWindow();
                   
                }
                ChangeMainMenuEvent();
            }
            else if (dic.ContainsKey("return_hero_menu"))
            {
                if(dic.ContainsKey("return_adventure_direct")) { 
                    bool value = (bool)dic["return_adventure_direct"];
                    if (value)
                    {
                        if (SingletonGO<UserAccount>.Instance.GetTutorial(8) == 1)
                        {
                            AdvIdx = (int)dic["return_adventure_Go_StageIdx"];
                            AdvType = (int)dic["return_adventure_Go_StageType"];
                            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Explore_Mode", SoundInfoData.SoundType.VOICE);
                            m_LobbyMenuState = LobbyMenuState.LeftMenu;
                            SetLobbyModelEnable(false, false);
                            SetMoveDirectAdventureCamera();
                        }
                        else
                        {
                            m_LobbyMenuState = LobbyMenuState.MainCenter;
                            SetMoveMainCamera(Vector3.zero);
                            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 808), 0, ToastType.toast_default, 1f);
                        }
                    }
                }
                else if (dic.ContainsKey("from_heromanage"))
                {
                    ResetMoveMotion();
                    m_DeckToggleState = 3;
                    Vector3 goalVec = m_CharacterCameraPosition;
                    if (m_LobbyMenuState == LobbyMenuState.MainCenter)
                    {
                        m_LobbyMenuState = LobbyMenuState.CharacterMenu;
                        SetMoveMainCamera(goalVec);
                    }
                }
                else
                {
                    if (m_LobbyMenuState == LobbyMenuState.MainCenter)
                    {
                        SetMoveMainCamera(Vector3.zero);
                    }
                }
                
            }
			else if(dic.ContainsKey("return_character_menu"))
			{
                if (dic.ContainsKey("return_adventure_direct"))
                {
                    bool value = (bool)dic["return_adventure_direct"];
                    if (value)
                    {
                        if(SingletonGO<UserAccount>.Instance.GetTutorial(8) == 1)
                        {
                            AdvIdx = (int)dic["return_adventure_Go_StageIdx"];
                            AdvType = (int)dic["return_adventure_Go_StageType"];
                            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Explore_Mode", SoundInfoData.SoundType.VOICE);
                            m_LobbyMenuState = LobbyMenuState.CharacterMenuToAdventure;
                            SetLobbyModelEnable(false, false);
                            SetMoveDirectAdventureCamera();
                        }
                        else
                        {
                            m_LobbyMenuState = LobbyMenuState.MainCenter;
                            SetMoveMainCamera(Vector3.zero);                            
                            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 808), 0, ToastType.toast_default, 1f);
                        }
                    }
                }
                else
                {
                    ResetMoveMotion();
                    Vector3 goalVec = m_CharacterCameraPosition;
                    if (m_LobbyMenuState == LobbyMenuState.MainCenter)
                    {
                        m_LobbyMenuState = LobbyMenuState.CharacterMenu;
                        SetMoveMainCamera(goalVec);
                    }
                    else if (m_LobbyMenuState == LobbyMenuState.CharacterMenu)
                    {
                        m_LobbyMenuState = LobbyMenuState.MainCenter;
                        goalVec = Vector3.zero;
                        SetMoveMainCamera(goalVec);
                    }
                    else if (m_LobbyMenuState == LobbyMenuState.PvpToCharacterMenu)
                    {
                        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Versus_Mode", SoundInfoData.SoundType.VOICE);
                        m_LobbyMenuState = LobbyMenuState.PvpMenu;
                        SetMoveDirectPvpMainCamera();
                    }
                }
			}
			else if(dic.ContainsKey("return_pvp_menu"))
			{
                if (dic.ContainsKey("return_character_direct_menu"))
                {
                    bool value = (bool)dic["return_character_direct_menu"];
                    if (value)
                    {
                        m_LobbyMenuState = LobbyMenuState.PvpToCharacterMenu;
                        SetLobbyModelEnable(false, true);
                        SetMoveDirectCharacterMainCamera();
                    }
                    else
                    {
                        ResetMoveMotion();
                        SetLobbyModelEnable(true, true);
                        if (m_LobbyMenuState == LobbyMenuState.MainCenter)
                        {
                            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Versus_Mode", SoundInfoData.SoundType.VOICE);
                            m_LobbyMenuState = LobbyMenuState.PvpMenu;
                        }
                        else if (m_LobbyMenuState == LobbyMenuState.PvpMenu)
                        {
                            m_LobbyMenuState = LobbyMenuState.MainCenter;
                        }
                        SetPvpMenuAinmationMainCamera();
                    }
                    if(dic.ContainsKey("return_current_mode"))
                    {
                        bool currentMode = (bool)dic["return_current_mode"];
                        m_IsAI = currentMode;
                    }
                }
            }
            else if(dic.ContainsKey("returnfriendlist"))
           {
				m_LobbyMenuState = LobbyMenuState.MainCenter;
				Vector3 goalVec = Vector3.zero;
				SetCameraFriendList(goalVec);
	   		}
		    else if(dic.ContainsKey("return_character_change"))
		    {
				SetLobby3dModelCharacter();
                if (dic.ContainsKey("return_nonview_change"))
                {
                    SetLobbyModelEnable(false, false);
                }
            }
			Intent = null;
		}
    }

    public void PlayLobbyBGM()
    {
        if (!BgmManager.Instance.IsPlaying)
        {
			UnityHelper.MonoSingleton<SoundManager>.Instance.PlayTitleBGM(Config.BackgroundVolume);
        }
    }

    public override void CreateContents()
    {
        ViewControllerMGR.SetTopViewController(this);
        if (skipCreateContents)
        {
            skipCreateContents = false;
            return;
        }

        // 종료 된 후 돌아 왔다면
        if(SingletonGO<AppMGR>.Instance.EnterLobby)
        {
            this.EnterLobby();
        }

		m_AdventureEarthBG = m_AdventureCameraAnimation.gameObject.FindFromName("spriterender(island)");
		if( !IsUseEarth3D() )
        {
			SetPlainBGWithTodayMap();
			m_AdventureIsland = m_AdventureCameraAnimation.gameObject.FindFromName("island");
		}
        else if (m_AdventureEarthBG != null)
        {
            m_AdventureEarthBG.SetActive(false);
        }

        this.PlayLobbyBGM();

        if (!m_AdventureCameraAnimation.gameObject.activeSelf)
        {
            m_AdventureCameraAnimation.gameObject.SetActive(true);
        }
        

        if (!m_IsDontCreatContent)
        {
            if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Story)
            {
                SingletonGO<AppMGR>.Instance.GameMode = GameController.GameMode.None;
                if (!TutorialManager.Instance.IsTutorial)
                {
                    if(SingletonGO<AppMGR>.Instance.RewardCount > 0)
                    {
                        OnShowPopUpStoryRewardToMail();
                    }
                    else
                    {
                        UICamera.ignoreAllEvents = true;
                        ChangeStoryMenuDirectEvent();
                    }
                }
                else
                {
                    ChangeMainMenuEvent();
                }
            }
            else if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp)
            {
                if (SingletonGO<UserAccount>.Instance.selChar == 0)
                {
                    SingletonGO<UserAccount>.Instance.selChar = 1;
                    ChangeMainMenuEvent();
                }
                else
                {
                    m_IsPerformance = true;
                    SingletonGO<AppMGR>.Instance.GameMode = GameController.GameMode.None;
                    UICamera.ignoreAllEvents = true;
                    ChangePvpMenuDirectEvent();
                }
            }
            else
            {
                int guidecount = SingletonGO<UserAccount>.Instance.ThisResultGame.Guide;
                
                if (guidecount != 0)
                {
                    m_LobbyUITopMenu.SetLobbyTopMenu();
                    var growGuideData = SingletonGO<TableMGR>.Instance.GrowGuideInfoData.FindByIndex(guidecount);

                    if (growGuideData.GuideType == 2)
                    {
                        UICamera.ignoreAllEvents = true;
                        ChangePvpMenuDirectEvent();
                    }
                    else
                    {
                        ComUtils.ShortCut.MoveShortCut(growGuideData.GuideShortCut);
                    }
                }
                else
                {
                    ChangeMainMenuEvent();
                }
            }
        }
        else
        {
            m_IsDontCreatContent = false;
        }

        TutorialManager.Instance.OpenLobby();
        SingletonGO<NetworkMGR>.Instance.ConnectPolling();
    }

    public void ChangeMainMenuEvent()
    {
        if (m_FsmMain.State != LobbySceneStates.MainMenu)
            m_FsmMain.ChangeState(LobbySceneStates.MainMenu);
        else
            MainMenu_Enter();
    }

    private void MainMenu_Enter()
    {
        m_LobbyMenuState = LobbyMenuState.MainCenter;

        if(false == Earth.activeSelf)
            Earth.SetActive(true);

        if (!IsUseEarth3D())
            PlainBGSetActive(true);

        if (m_EarthRootCenterTweenRotation == null)
        {
            EarthRootCenter.AddComponent<TweenRotation>();
            m_EarthRootCenterTweenRotation = EarthRootCenter.GetComponent<TweenRotation>();
        }

        if (m_EarthScaleTweenScale == null)
        {
            EarthScaler.AddComponent<TweenScale>();
            m_EarthScaleTweenScale = EarthScaler.GetComponent<TweenScale>();
            m_EarthScaleTweenScale.from = m_EarthScaleBase;
            m_EarthScaleTweenScale.to = m_EarthScaleBase;
        }
        if (m_ChallengeBG != null)
        {
            if (m_ChallengeBG.activeSelf == true)
            {
                m_ChallengeBG.SetActive(false);
            }
        }
        if (m_MainCameraRootTweenPosition == null)
        {
            m_MainCameraRoot.AddComponent<TweenPosition>();
            m_MainCameraRootTweenPosition = m_MainCameraRoot.GetComponent<TweenPosition>();
        }

        if (m_LobbyUITopMenu != null)
        {
            if (TutorialManager.Instance.CurrentTutorial != TutorialManager.TutorialType.TUTORIALMAP)
                m_LobbyUITopMenu.CreateContents();

            var clazz = SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType();
            if (clazz == typeof(LobbySceneController))
                m_LobbyUITopMenu.UpdateToggleTopMenu(true, true);
        }
        
        m_SpaceAdventure.SetActive(false);

        m_MainCameraRoot.transform.localEulerAngles = new Vector3(0, 0, 0);

        SetLobby3dModelCharacter();

        SetLobby3dModelDice();

        SingletonGO<AppMGR>.Instance.GameMode = GameController.GameMode.None;

        if (!IsUseEarth3D())
        {
            lobbyCharacterTransform.position = new Vector3(0.0f, -0.4f);
            Quaternion tempQua = Quaternion.identity;
            tempQua.x = 15;
            lobbyCharacterTransform.rotation = tempQua;
            lobbyCharacterTransform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            SetCameraToLobby();
        }

        lobbyCharacterTransform.GetComponent<TweenRotation>().enabled = true;
        SetLobbyModelEnable(true, true);

        if (IsUseEarth3D())
        {
            Set3dModelAnimation(AnimationStateLobby.walk);
        }
        else
        {
            Set3dModelAnimation(AnimationStateLobby.idle);
        }
        SetDice3dModelAnimation();
        AdventureEarthBgSetActive(false);

        UpdateToggleRootMenu(true);
    }

    private void SetCameraToLobby()
    {
        MainCamera.fieldOfView = 30;
        AdventureBG.SetActive(false);
        m_MainCameraSet.transform.localPosition = m_MainCameraBasePosition;
        m_MainCameraSet.transform.localEulerAngles = m_MainCameraBaseRotation;
    }

    #region PvpDirect
    public void ChangePvpMenuDirectEvent()
	{
        if (m_FsmMain.State != LobbySceneStates.PvpMenu)
            m_FsmMain.ChangeState(LobbySceneStates.PvpMenuDirect);
    }

    private void PvpMenuDirect_Enter()
    {
        if (m_MainCameraRootTweenPosition == null)
        {
            m_MainCameraRoot.AddComponent<TweenPosition>();
            m_MainCameraRootTweenPosition = m_MainCameraRoot.GetComponent<TweenPosition>();
        }
        if (m_LobbyUITopMenu != null)
        {
            m_LobbyUITopMenu.CreateContents();
            m_LobbyUITopMenu.UpdateToggleTopMenu(true, true);
        }

        m_SpaceAdventure.SetActive(false);

        SetLobby3dModelCharacter();
		SetLobby3dModelDice();
		SetLobbyModelEnable(false, false);
        UpdateToggleRootMenu(false);
		SetMainMenuButtonBlock(true);

		StartCoroutine(WaitAlert());
	}
	
	private IEnumerator WaitAlert()
	{
        yield return new WaitUntil(() => {
            return m_LobbyUITopMenu.m_IsAlertDone;
        });
		UICamera.ignoreAllEvents = true;

		WebRequest.PVPInfoList(ResponsePVPInfoListPvpDirect);
	}

    private void ResponsePVPInfoListPvpDirect(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponsePVPInfo info = WebResponsePVPInfo.Create(response);

            TotalRanking = info.TotalRank;
            ArenaRanking = info.AranaRank;

			UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Versus_Mode", SoundInfoData.SoundType.VOICE);
			m_LobbyMenuState = LobbyMenuState.PvpMenu;
			m_IsAI = (SingletonGO<UserAccount>.Instance.CurrentVersusInfo.PlayMode == 0) ? false : true;
			m_MainCameraRootTweenPosition.onFinished.Clear();
			UICamera.ignoreAllEvents = true;

			this.PvpMenu_Enter();
			SetMainMenuButtonBlock(false);
        }
        else
        {
            m_LobbyMenuState = LobbyMenuState.MainCenter;
            SetLobbyModelEnable(true, true);
            Set3dModelAnimation(AnimationStateLobby.walk);
            SetDice3dModelAnimation();
            UpdateToggleRootMenu(true);
        }
    }

	private void SetMoveSceneDataDirectPvpMainCamera()
	{
		m_MainCameraRootTweenPosition.onFinished.Clear();
		Set3dModelAnimation(AnimationStateLobby.idle);
		SetLobbyModelEnable(false, false);
	}
    #endregion

    #region StoryDirect
    public void ChangeStoryMenuDirectEvent()
    {
        if (m_FsmMain.State != LobbySceneStates.StoryMenu)
            m_FsmMain.ChangeState(LobbySceneStates.StoryMenuDirect);
    }

    private void StoryMenuDirect_Enter()
    {
        if (m_EarthScaleTweenScale == null)
        {
            EarthScaler.AddComponent<TweenScale>();
            m_EarthScaleTweenScale = EarthScaler.GetComponent<TweenScale>();
            m_EarthScaleTweenScale.from = m_EarthScaleBase;
            m_EarthScaleTweenScale.to = m_EarthScaleBase;
        }
        if (m_EarthRootCenterTweenRotation == null)
        {
            EarthRootCenter.AddComponent<TweenRotation>();
            m_EarthRootCenterTweenRotation = EarthRootCenter.GetComponent<TweenRotation>();
        }
        if (m_MainCameraRootTweenPosition == null)
        {
            m_MainCameraRoot.AddComponent<TweenPosition>();
            m_MainCameraRootTweenPosition = m_MainCameraRoot.GetComponent<TweenPosition>();
        }
        if (m_LobbyUITopMenu != null)
        {
            m_LobbyUITopMenu.CreateContents();
            m_LobbyUITopMenu.UpdateToggleTopMenu(true, true);
        }

        m_SpaceAdventure.SetActive(false);
        
        SetLobby3dModelCharacter();
        SetLobby3dModelDice();
        SetLobbyModelEnable(false, true);
        UpdateToggleRootMenu(false);

        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;

        WebRequest.UserStageList(ResponseUserStageListDirect);
    }

    private void ResponseUserStageListDirect(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            m_LobbyMenuState = LobbyMenuState.StoryMenu;
            ResetMoveMotion();
            SetMoveModelLeft45Direct();

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("LobbyScene_Start", true);
            MainUI_Story storyView = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(story_chapter)", GameCommon.m_UiCenter, dic, CheckReturnCallBack) as MainUI_Story;
            storyView.Open(response);
            StartCoroutine(OpenChapter(SingletonGO<AppMGR>.Instance.ModeInfo.ChapterIDX));
		}
        else
        {
            m_LobbyMenuState = LobbyMenuState.MainCenter;
            SetLobbyModelEnable(true, true);
            Set3dModelAnimation(AnimationStateLobby.walk);
            SetDice3dModelAnimation();
            UpdateToggleRootMenu(true);
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }
    }

    private void SetMoveModelLeft45Direct()
    {
        Set3dModelAnimation(AnimationStateLobby.idle);
        if(m_EarthRootCenterTweenRotation != null)
        {
            m_EarthRootCenterTweenRotation.onFinished.Clear();
            m_EarthRootCenterTweenRotation.from = EarthRootCenter.transform.localEulerAngles;
            m_EarthRootCenterTweenRotation.to = m_Left45Rotate;
            m_EarthRootCenterTweenRotation.ResetToBeginning();
            m_EarthRootCenterTweenRotation.PlayReverse();
        }

        if (m_EarthScaleTweenScale)
        {
            m_EarthScaleTweenScale.from = EarthScaler.transform.localScale;
            m_EarthScaleTweenScale.to = Vector3.one;
            m_EarthScaleTweenScale.ResetToBeginning();
            m_EarthScaleTweenScale.PlayReverse();
        }
    }
    #endregion

    #region AdventureMenu
    public void ChangeAdventureMenuEvent()
    {
        if (m_FsmMain.State != LobbySceneStates.AdventureMenu)
            m_FsmMain.ChangeState(LobbySceneStates.AdventureMenu);
    }

    private void AdventureMenu_Enter()
    {
        SetLobbyModelEnable(false, false);

        Dictionary<string, object> dic = new Dictionary<string, object>();
        if(AdvType != 0 && AdvIdx != 0)
        {
            dic.Add("return_adventure_Go_StageIdx", AdvIdx);
            dic.Add("return_adventure_Go_StageType", AdvType);
        }
        viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventure_menu)", GameCommon.m_UiCenter, dic, CheckReturnCallBack);
        AdvIdx = 0;
        AdvType = 0;        
    }

    public IEnumerator WaitViewcontroller(int Type)
    {
        var cleard = SingletonGO<UserAccount>.Instance.GetTutorial(8);

        if (cleard == 1)
        {
            LobbyUI_AdventureMenu adventureMenu = null;

            yield return new WaitUntil(() => SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_AdventureMenu)) as LobbyUI_AdventureMenu != null);

            adventureMenu = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_AdventureMenu)) as LobbyUI_AdventureMenu;

            switch (Type)
            {
                case 0:
                    adventureMenu.SpaceClick();
                    break;
                case 1:
                    adventureMenu.RuinsClick();
                    break;
                case 2:
                    adventureMenu.TimeClick();
                    break;
            }
        }
        yield break;
    }

    private int AdvIdx = 0;
    private int AdvType = 0;
    #endregion

    #region DiceMenu
    public void ChangeDiceMenuEvent()
    {
        if (m_FsmMain.State != LobbySceneStates.DiceMenu)
            m_FsmMain.ChangeState(LobbySceneStates.DiceMenu);
    }

    private void DiceMenu_Enter()
    {
        Set3dModelAnimation(AnimationStateLobby.idle);
        SetLobbyModelEnable(false, false);
        viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_dice_menu)", GameCommon.m_UiCenter, null, CheckReturnCallBack);
    }
    #endregion

    #region StoryMenu
    public void ChangeStoryMenuEvent()
    {
        if (m_FsmMain.State != LobbySceneStates.StoryMenu)
            m_FsmMain.ChangeState(LobbySceneStates.StoryMenu);
    }

    private void StoryMenu_Enter()
    {
        Set3dModelAnimation(AnimationStateLobby.idle);
        SetLobbyModelEnable(false, false);
        MainUI_Story mainUIStory = SingletonGO<ViewControllerMGR>.Instance.GetTopViewController() as MainUI_Story;
        mainUIStory.CreateContents();
        mainUIStory.m_BG.SetActive(true);
    }

    private void CreateStory()
	{
		m_VoidMethod = null;
	}
	#endregion

	#region CharacterMenu
	public void ChangeCharacterMenuEvent()
	{
        if (m_FsmMain.State != LobbySceneStates.CharacterMenu)
            m_FsmMain.ChangeState(LobbySceneStates.CharacterMenu);
    }

    private void CharacterMenu_Enter()
    {
        Set3dModelAnimation(AnimationStateLobby.idle);
        SetLobbyModelEnable(false, true);

        DeckInventory deckInven = SingletonGO<UserAccount>.Instance.m_DeckInventory;
        List<CUserDeck> deckList = deckInven.Slot.ConvertAll<CUserDeck>(item => (CUserDeck)item);

        if(deckList == null || deckList.Count < 1)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.UserDeckList(ResponseDeckList);
        }
        else
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            switch(m_DeckToggleState)
            {
                case 1: dic.Add("category", "ooparts"); break;
                case 2: dic.Add("category", "character"); break;
                case 3: dic.Add("category", "heroSkill"); break;
            }
            viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu)", GameCommon.m_UiCenter, dic, CheckReturnCallBack);
        }        
    }

    private void ResponseDeckList(WebResponse.ResponseData response)
    {
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;
        
        if (response.Success)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            switch (m_DeckToggleState)
            {
                case 1: dic.Add("category", "ooparts"); break;
                case 2: dic.Add("category", "character"); break;
                case 3: dic.Add("category", "heroSkill"); break;
            }
            viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu)", GameCommon.m_UiCenter, dic, CheckReturnCallBack);
        }
        else
        {
            SetMainMenuButtonBlock(true);
        }
    }
    #endregion

    #region PvpMenu    
    public void ChangePvpMenuEvent()
    {
        if (m_FsmMain.State != LobbySceneStates.PvpMenu)
            m_FsmMain.ChangeState(LobbySceneStates.PvpMenu);
    }

    private void PvpMenu_Enter()
    {
        if(m_IsAI == true)
        {
            Set3dModelAnimation(AnimationStateLobby.idle);
            SetLobbyModelEnable(false, false);

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("TotalRanking", TotalRanking);
            dic.Add("ArenaRanking", ArenaRanking);
            if (m_LobbyUITopMenu.m_PvpEventList.Count > 0)
            {
                dic.Add("EventList", m_LobbyUITopMenu.m_PvpEventList);

            }
            dic.Add("current_mode", m_IsAI);
            m_IsAI = false;
            viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_ai_ranking_menu)", GameCommon.m_UiCenter, dic, CheckReturnCallBack);
            return;
        }
        else
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.PVPCurrentMap(ResponseCurrentMapPvp);
        }
    }

    private void ResponseCurrentMapPvp(WebResponse.ResponseData response)
    {
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        if (response.Success)
        {
            WebResponseCurrentMap web = WebResponseCurrentMap.Create(response);
            
            Set3dModelAnimation(AnimationStateLobby.idle);
            SetLobbyModelEnable(false, false);

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("TotalRanking", TotalRanking);
            dic.Add("ArenaRanking", ArenaRanking);
            if (m_LobbyUITopMenu.m_PvpEventList.Count > 0)
            {
                dic.Add("EventList", m_LobbyUITopMenu.m_PvpEventList);

            }
            dic.Add("CurrentMapIdx", web.CurrentMapIdx);
            dic.Add("NextMapIdx", web.NextMapIdx);
            dic.Add("RemainTime", web.RemainTime);
            viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_pvp_menu)", GameCommon.m_UiCenter, dic, CheckReturnCallBack);
        }
    }

    private void SetDirectCharacterPvp()
    {
		if(m_LobbyUITopMenu != null)
		{
            m_LobbyUITopMenu.CreateContents();
		}
	}
    #endregion

    public void OnAdventureArrowClick()
    {
        int cleard = SingletonGO<UserAccount>.Instance.GetTutorial(8);

        if (cleard == 1)
        {
            if (m_IsButtonBlock)
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                SetMainMenuButtonBlock(false);
                ButtonTweenScale(AdventureButton.transform);
                WebRequest.UserAdventureList(ResponseUserAdventureList);
            }
        }
        else
        {
            StartCoroutine(m_LobbyUITopMenu.DisableOnOff(AdventureOpenLabel.gameObject));
        }
    }

    private void ResponseUserAdventureList(WebResponse.ResponseData response)
    {
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        if (response.Success)
        {
            if (m_LobbyMenuState == LobbyMenuState.MainCenter)
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Explore_Mode", SoundInfoData.SoundType.VOICE);
                m_LobbyMenuState = LobbyMenuState.LeftMenu;
            }
            else if (m_LobbyMenuState == LobbyMenuState.LeftMenu)
            {
                m_LobbyMenuState = LobbyMenuState.MainCenter;
            }
            SetLeftMenuAinmationMainCamera();
        }
        else
        {
            SetMainMenuButtonBlock(true);
        }
    }

    private  void SetLeftMenuAinmationMainCamera()
    {
        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;
        Set3dModelAnimation(AnimationStateLobby.idle);

        if (m_LobbyMenuState == LobbyMenuState.LeftMenu)
        {
            StartCoroutine(coUFOMove(440f));
        }
        else if (m_LobbyMenuState == LobbyMenuState.MainCenter)
        {
            if (IsUseEarth3D())
            {
                m_MainCameraAnimation.Play("cam_3dui_adventure_re");
            }
            StartCoroutine(coLeftFinishedMainCameraAnimation("cam_3dui_adventure_re"));
        }
        else if (m_LobbyMenuState == LobbyMenuState.CharacterMenu)
        {
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }
        SetMainMenuButtonBlock(true);
    }

    private IEnumerator coUFOMove(float endvalue)
    {
        m_UFOObj.transform.DOLocalMoveY(endvalue, 0.5f).SetEase(Ease.OutQuad);
        yield return new WaitUntil(() => m_UFOObj.transform.localPosition.y == endvalue);
        if (m_LobbyMenuState == LobbyMenuState.LeftMenu)
        {
            ResetMoveMotion();
            m_LobbyUITopMenu.OnMoveAlertPopup();
            SetLobbyModelEnable(false, false);
            if (IsUseEarth3D())
            {
                m_MainCameraAnimation.Play("cam_3dui_adventure");
            }
            
            StartCoroutine(coLeftFinishedMainCameraAnimation("cam_3dui_adventure"));
        }
    }

    private IEnumerator coLeftFinishedMainCameraAnimation(string animationName)
    {
        float escapeTime = 2f;
        float waitTime = 0f;

        if (IsUseEarth3D())
        {
            while (true)
            {
                waitTime += Time.deltaTime;
                if (!m_MainCameraAnimation.IsPlaying(animationName) || waitTime >= escapeTime) break;
                yield return new WaitForSeconds(0.01f);
            }

            if (m_LobbyMenuState == LobbyMenuState.MainCenter)
            {
                ChangeMainMenuEvent();
                yield return new WaitUntil(()=> m_LobbyRootMenuLeftTweenPosition.isActiveAndEnabled == false);
                ShowUFOLobbyProduction();
            }
            else if (m_LobbyMenuState == LobbyMenuState.LeftMenu)
            {
                ChangeAdventureMenuEvent();
            }
        }
        else
        {
            if (animationName == "cam_3dui_adventure")
            {
                m_VoidMethod = ShowAdventureView;
                ChangeWindow();
            }
            else if(animationName == "cam_3dui_adventure_re")
            {
                m_VoidMethod = ShowAdventureReView;
                ChangeWindow();
            }
        }
        SetMainMenuButtonBlock(true);
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;

        yield return null;
    }

    private void ShowAdventureView()
    {
        m_MainCameraAnimation.transform.position = new Vector3(m_MainCameraAdventurePosition.x, m_MainCameraAdventurePosition.y, m_MainCameraAdventurePosition.z);
        m_MainCameraAnimation.transform.SetRotation(new Vector3(m_MainCameraAdventureRotation.x, m_MainCameraAdventureRotation.y, m_MainCameraAdventureRotation.z + 1.026f));
        m_MainCameraAnimation.GetComponent<Camera>().fieldOfView = 15;
        StartCoroutine(StartShowAdventureView());
    }

    private void ShowAdventureReView()
    {
        m_MainCameraAnimation.transform.position = new Vector3(m_MainCameraBasePosition.x, m_MainCameraBasePosition.y, m_MainCameraBasePosition.z);
        m_MainCameraAnimation.transform.SetRotation(new Vector3(m_MainCameraBaseRotation.x, m_MainCameraBaseRotation.y, m_MainCameraBaseRotation.z));
        m_MainCameraAnimation.GetComponent<Camera>().fieldOfView = 30;
        StartCoroutine(StartShowAdventureView());
    }

    private IEnumerator StartShowAdventureView()
    {
        if (m_LobbyMenuState == LobbyMenuState.MainCenter)
        {
            ChangeMainMenuEvent();
            yield return new WaitUntil(() => m_LobbyRootMenuLeftTweenPosition.isActiveAndEnabled == false);
            ShowUFOLobbyProduction();
        }
        else if (m_LobbyMenuState == LobbyMenuState.LeftMenu)
        {
            ChangeAdventureMenuEvent();
        }
        else
        {
            ShowUFOLobbyProduction();
        }
    }

    public void ShowUFOLobbyProduction()
    {
        StartCoroutine(coUFOMove(98f));
    }

    public void OnStageMenuClick()
    {
        int cleard = SingletonGO<UserAccount>.Instance.GetTutorial(0x12);

        if (cleard != 1)
        {
            string strStory = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 128), SingletonGO<TableMGR>.Instance.SystemInfoData.GetStoryOpenCondition.val, SingletonGO<UserAccount>.Instance.UserPvpInfo[0].pvpCnt);
            StoryOpenLabel.text = strStory;
            StartCoroutine(m_LobbyUITopMenu.DisableOnOff(m_StoryDisable));
        }
        else if (m_IsButtonBlock)
        {
            SetMainMenuButtonBlock(false);
            ButtonTweenScale(StoryBtnTrans);
			AllowBackKey = false;
			UICamera.ignoreAllEvents = true;
			WebRequest.UserStageList(ResponseUserStageList);
        }
    }

    private void ResponseUserStageList(WebResponse.ResponseData response)
	{
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;

        if (response.Success)
        {
            m_LobbyUITopMenu.OnMoveAlertPopup();
            ResetMoveMotion();
            SetLobbyModelEnable(false, true);

            if (m_LobbyMenuState == LobbyMenuState.StoryMenu)
            {
                m_LobbyMenuState = LobbyMenuState.MainCenter;
            }
            else if (m_LobbyMenuState == LobbyMenuState.MainCenter)
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Story_Mode", SoundInfoData.SoundType.VOICE);
                m_LobbyMenuState = LobbyMenuState.StoryMenu;
            }

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("LobbyScene_Start", true);

            SingletonGO<ViewControllerMGR>.Instance.LoadAssetAsyncAndInstantiate<MainUI_Story>(Utility.CombinePath(AssetBundlePathes.Ui_Prefab_Lobby, "panel(story_chapter)"), "panel(story_chapter)", GameCommon.m_UiCenter, dic, CheckReturnCallBack, story =>
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                story.Open(response);
            });            
        }
        else
        {           
            SetMainMenuButtonBlock(true);
        }
    }

    public void SetOpen(int idx)
    {
        StartCoroutine(OpenChapter(idx));
    }

    private void OpenDefaultChapter()
    {
        StartCoroutine(OpenChapter(SingletonGO<AppMGR>.Instance.ModeInfo.ChapterIDX));
    }

    private IEnumerator OpenChapter(int idx)
    {
        yield return new WaitUntil(() => SingletonGO<ViewControllerMGR>.Instance.IsContain(typeof(MainUI_Story)));
        MainUI_Story story = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(MainUI_Story)) as MainUI_Story;
        yield return new WaitWhile(() => story.m_DisableWhileAniPlaying.gameObject.activeSelf);

        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;

        story.OnBookClick(idx);
    }

    public void StartTween()
    {
        SetMoveModelLeft45();
    }

    private void SetStroy()
    {
        m_VoidMethod = CreateStory;
        ChangeWindow();
    }

    public void ActionStoryTween(UnityAction callback)
    {
        if (IsUseEarth3D())
        {
            float Value = 0f;
            EventDelegate.Callback eventDelegate = () => {
                OnMoveModelLeftFinished();
                if(callback != null)
                {
                    callback();
                }
            };
            changewindowcallback = SetStroy;
            tween = DOTween.To(() => Value, value => Value = value, 0, 1).OnUpdate(() =>
            {
                if(tween.fullPosition > 0.8f)
                {
                    if (changewindowcallback != null)
                    {
                        changewindowcallback();
                        changewindowcallback = null;
                    }
                }
            });

            Set3dModelAnimation(AnimationStateLobby.move);
            lobbyCharacterTransform.localEulerAngles = m_Left3dModel45Rotate;
            m_EarthRootCenterTweenRotation.onFinished.Clear();
            m_EarthRootCenterTweenRotation.from = EarthRootCenter.transform.localEulerAngles;
            m_EarthRootCenterTweenRotation.to = m_Left45Rotate;
            m_EarthRootCenterTweenRotation.duration = 1f;
            EventDelegate.Add(m_EarthRootCenterTweenRotation.onFinished, eventDelegate);
            m_EarthRootCenterTweenRotation.ResetToBeginning();
            m_EarthRootCenterTweenRotation.PlayForward();

            m_EarthScaleTweenScale.from = EarthScaler.transform.localScale;
            m_EarthScaleTweenScale.to = Vector3.one;
            m_EarthScaleTweenScale.duration = 1f;
            m_EarthScaleTweenScale.ResetToBeginning();
            m_EarthScaleTweenScale.PlayForward();
        }
        else
        {
            m_VoidMethod = OnMoveModelLeftFinished;
            ChangeWindow();
        }        
    }

    private void ActionLobbyTween(UnityAction callback)
    {
        if (IsUseEarth3D())
        {
            EventDelegate.Callback eventDelegate = () => { 
                OnMoveModelLeftFinished();
                if(callback != null)
                {
                    callback();
                }
                AllowBackKey = true;
                UICamera.ignoreAllEvents = false;
            };
            lobbyCharacterTransform.localEulerAngles = new Vector3(0, -150, 0);
            m_EarthRootCenterTweenRotation.from = EarthRootCenter.transform.localEulerAngles;
            m_EarthRootCenterTweenRotation.to = new Vector3(0, 360f, 0);
            m_EarthRootCenterTweenRotation.duration = 1f;
            EventDelegate.Add(m_EarthRootCenterTweenRotation.onFinished, eventDelegate);
            m_EarthRootCenterTweenRotation.ResetToBeginning();
            m_EarthRootCenterTweenRotation.PlayForward();

            m_EarthScaleTweenScale.from = EarthScaler.transform.localScale;
            m_EarthScaleTweenScale.to = m_EarthScaleBase;
            m_EarthScaleTweenScale.duration = 1f;
            m_EarthScaleTweenScale.ResetToBeginning();
            m_EarthScaleTweenScale.PlayForward();
        }
        else
        {
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
            lobbyCharacterTransform.localEulerAngles = new Vector3(0, -150, 0);
            m_VoidMethod = OnMoveModelLeftFinished;
            ChangeWindow();
        }
    }

    private void SetMoveModelLeft45()
	{
		Set3dModelAnimation(AnimationStateLobby.move);
        m_EarthRootCenterTweenRotation.onFinished.Clear();
		if(m_LobbyMenuState == LobbyMenuState.StoryMenu)
		{
			ActionStoryTween(null);
		}
		else if (m_LobbyMenuState == LobbyMenuState.MainCenter)
        {
			AllowBackKey = false;
			UICamera.ignoreAllEvents = true;
			ActionLobbyTween(null);
        }
	}
    
	public void OnMoveModelLeftFinished()
	{
		if (m_LobbyMenuState == LobbyMenuState.MainCenter)
		{
			ChangeMainMenuEvent();
		}
		else if (m_LobbyMenuState == LobbyMenuState.StoryMenu)
		{
			ChangeStoryMenuEvent();
		}

        SetMainMenuButtonBlock(true);
        lobbyCharacterTransform.localEulerAngles = Vector3.zero;
    }

	public void OnDiceMenuClick()
    {
       if (TutorialManager.Instance.IsMenuOpen(TutorialManager.MenuType.DICE) && m_IsButtonBlock)
        {
            SetMainMenuButtonBlock(false);
            ButtonTweenScale(UiManagementMenu.menuDice.uiSpriteButton.transform);
            WebRequest.UserDiceList(ResponseUserDiceList);
        }
    }
   
    private void ResponseUserDiceList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            m_LobbyUITopMenu.OnMoveAlertPopup();
            ResetMoveMotion();

			if(m_LobbyMenuState == LobbyMenuState.MainCenter)
			{
				m_LobbyMenuState = LobbyMenuState.DiceMenu;
			}
			else if (m_LobbyMenuState == LobbyMenuState.DiceMenu)
			{
				m_LobbyMenuState = LobbyMenuState.MainCenter;
			}
			SetDiceMoveMotion();
        }
        else
        {
            SetMainMenuButtonBlock(true);
        }        
    }

	private void SetDiceMoveMotion()
	{
		if (m_LobbyMenuState == LobbyMenuState.MainCenter)
		{
            if (IsUseEarth3D())
            {
                ChangeMainMenuEvent();
            }
            else
            {
                m_VoidMethod = ChangeMainMenuEvent;
                ChangeWindow();
            }
		}
		else if (m_LobbyMenuState == LobbyMenuState.DiceMenu)
		{
            if (IsUseEarth3D())
            {
                ChangeDiceMenuEvent();
            }
            else
            {
                m_VoidMethod = ChangeDiceMenuEvent;
                ChangeWindow();
            }
		}
        SetMainMenuButtonBlock(true);
    }

	public void OnCharacterMenuClick()
    {
        if (TutorialManager.Instance.IsMenuOpen(TutorialManager.MenuType.DECK) && m_IsButtonBlock)
        {
            SetMainMenuButtonBlock(false);
            ButtonTweenScale(UiManagementMenu.menuCharacter.uiSpriteButton.transform);
            WebRequest.UserDeckList(ResponseUserDeckList);
        }
    }

   
	private void ResponseUserDeckList(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			m_LobbyUITopMenu.OnMoveAlertPopup();
			ResetMoveMotion();
			SetLobbyModelEnable(false, true);
			Vector3 goalVec = m_CharacterCameraPosition;
			if (m_LobbyMenuState == LobbyMenuState.MainCenter) {
				m_LobbyMenuState = LobbyMenuState.CharacterMenu;
			}
			else if (m_LobbyMenuState == LobbyMenuState.CharacterMenu)
			{
				m_LobbyMenuState = LobbyMenuState.MainCenter;
				goalVec = Vector3.zero;
			}
			SetMoveMainCamera(goalVec);
		}
		else
		{
			SetMainMenuButtonBlock(true);
		}
	}
   
    private  void SetMoveMainCamera(Vector3 vector)
    {
        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;

        // In the first version of the game, needed to edit ".onFinished" Event Delegate, so out side of IEnumerator.
        if (IsUseEarth3D())
        {
            if (m_MainCameraRootTweenPosition == null)
            {
                m_MainCameraRoot.AddComponent<TweenPosition>();
                m_MainCameraRootTweenPosition = m_MainCameraRoot.GetComponent<TweenPosition>();
            }
            m_MainCameraRootTweenPosition.onFinished.Clear();
        }

        Set3dModelAnimation(AnimationStateLobby.idle);

        if (IsUseEarth3D())
        {
            m_MainCameraRootTweenPosition.from = m_MainCameraRoot.transform.localPosition;
            m_MainCameraRootTweenPosition.to = vector;
            m_MainCameraRootTweenPosition.duration = 0.5f;

            EventDelegate.Add(m_MainCameraRootTweenPosition.onFinished, OnFinishedMainCamera);
            m_MainCameraRootTweenPosition.ResetToBeginning();
            m_MainCameraRootTweenPosition.PlayForward();
        }
        else
        {
            m_MainCameraRoot.transform.localPosition = vector;
            OnFinishedMainCamera();
        }
    }

    public void OnFinishedMainCamera()
	{
		if(m_LobbyMenuState == LobbyMenuState.MainCenter)
		{
			ChangeMainMenuEvent();
		}
		else if (m_LobbyMenuState == LobbyMenuState.CharacterMenu)
		{
			ChangeCharacterMenuEvent();
		}
		SetMainMenuButtonBlock(true);
		AllowBackKey = true;
		UICamera.ignoreAllEvents = false;
	}

	public void OnPvpMenuClick()
    {
        if (TutorialManager.Instance.IsMenuOpen(TutorialManager.MenuType.BATTLE) && m_IsButtonBlock)
        {
            m_IsAI = false;
            SetMainMenuButtonBlock(false);
            ButtonTweenScale(BattleButton.transform);
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            WebRequest.PVPInfoList(ResponsePVPInfoList);
        }
    }

    public void OnClickRankingMenu()
    {
        if (TutorialManager.Instance.IsMenuOpen(TutorialManager.MenuType.BATTLE) && m_IsButtonBlock)
        {
            m_IsAI = true;
            SetMainMenuButtonBlock(false);
            ButtonTweenScale(BattleButton.transform);
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            WebRequest.PVPInfoList(ResponsePVPInfoList);
        }
    }

    private void ResponsePVPInfoList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponsePVPInfo info = WebResponsePVPInfo.Create(response);
            
            TotalRanking = info.TotalRank;
            ArenaRanking = info.AranaRank;

            m_LobbyUITopMenu.OnMoveAlertPopup();
            ResetMoveMotion();
            SetLobbyModelEnable(true, true);

            if (m_LobbyMenuState == LobbyMenuState.MainCenter)
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Versus_Mode", SoundInfoData.SoundType.VOICE);
                m_LobbyMenuState = LobbyMenuState.PvpMenu;
            }
            else if (m_LobbyMenuState == LobbyMenuState.PvpMenu)
            {
                m_LobbyMenuState = LobbyMenuState.MainCenter;
            }

            if (IsUseEarth3D())
            {
                SetPvpMenuAinmationMainCamera();
            }
            else
            {
                m_VoidMethod = SetPvpMenuAinmationMainCamera;
                ChangeWindow();
            }
        }
        else
        {
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
            SetMainMenuButtonBlock(true);
        }        
    }

    private void SetPvpMenuAinmationMainCamera()
    {
        Set3dModelAnimation(AnimationStateLobby.idle);
        if (m_LobbyMenuState == LobbyMenuState.PvpMenu)
        {
            SetLobbyModelEnable(false, false);
            StartCoroutine(coPvpFinishedMainCameraAnimation());
        }
        else if (m_LobbyMenuState == LobbyMenuState.MainCenter)
        {
            StartCoroutine(coPvpFinishedMainCameraAnimation());
        }
        else
        {
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }
    }

    private IEnumerator coPvpFinishedMainCameraAnimation()
    {
        if (m_LobbyMenuState == LobbyMenuState.MainCenter)
        {
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
            ChangeMainMenuEvent();

            SetMoveMainCamera(Vector3.zero);

            SetCameraToLobby();
        }
        else if (m_LobbyMenuState == LobbyMenuState.PvpMenu)
        {
            ChangePvpMenuEvent();
            SetMoveMainCamera(Vector3.zero);
        }
        SetMainMenuButtonBlock(true);

        yield return null;
    }

    private void SetMoveDirectCharacterMainCamera()
    {
        m_MainCameraRootTweenPosition.onFinished.Clear();
        Set3dModelAnimation(AnimationStateLobby.idle);

        if (IsUseEarth3D())
        {
            m_MainCameraRootTweenPosition.from = m_MainCameraRoot.transform.localPosition;
            m_MainCameraRootTweenPosition.to = m_CharacterCameraPosition;
            m_MainCameraRootTweenPosition.duration = 0f;
            EventDelegate.Add(m_MainCameraRootTweenPosition.onFinished, OnFinishedDirectMainCamera);
            m_MainCameraRootTweenPosition.ResetToBeginning();
            m_MainCameraRootTweenPosition.PlayForward();
        }
        else
        {
            m_MainCameraRoot.transform.localPosition = m_CharacterCameraPosition;
            OnFinishedDirectMainCamera();
        }        
        m_MainCameraSet.transform.localPosition = m_MainCameraBasePosition;
        m_MainCameraSet.transform.localEulerAngles = m_MainCameraBaseRotation;
        m_MainCameraSet.GetComponent<Camera>().fieldOfView = 30f;
        SetLobbyModelEnable(false, true);
    }

    private void OnFinishedDirectMainCamera()
    {
        ChangeCharacterMenuEvent();
    }

    private void SetMoveDirectAdventureCamera()
    {
        m_MainCameraRootTweenPosition.onFinished.Clear();
        Set3dModelAnimation(AnimationStateLobby.idle);

        if (IsUseEarth3D())
        {
            m_MainCameraRootTweenPosition.from = m_MainCameraRoot.transform.localPosition;
            m_MainCameraRootTweenPosition.to = Vector3.zero;
            m_MainCameraRootTweenPosition.duration = 0f;
            EventDelegate.Add(m_MainCameraRootTweenPosition.onFinished, OnFinishedDirectAdventureMainCamera);
            m_MainCameraRootTweenPosition.ResetToBeginning();
            m_MainCameraRootTweenPosition.PlayForward();
        }
        else
        {
            m_MainCameraRoot.transform.localPosition = Vector3.zero;
            OnFinishedDirectAdventureMainCamera();
        }
        
        m_MainCameraSet.transform.localPosition = new Vector3(m_MainCameraAdventurePosition.x, m_MainCameraAdventurePosition.y, m_MainCameraAdventurePosition.z);
        m_MainCameraSet.transform.localEulerAngles = new Vector3(0, -90, 0);
        m_MainCameraSet.GetComponent<Camera>().fieldOfView = 15f;
        SetLobbyModelEnable(false, false);
    }

    private void OnFinishedDirectAdventureMainCamera()
    {
        ChangeAdventureMenuEvent();
    }

    private void SetMoveDirectPvpMainCamera()
    {
        m_MainCameraRootTweenPosition.onFinished.Clear();
        Set3dModelAnimation(AnimationStateLobby.idle);

        if (IsUseEarth3D())
        {
            m_MainCameraRootTweenPosition.from = m_MainCameraRoot.transform.localPosition;
            m_MainCameraRootTweenPosition.to = Vector3.zero;
            m_MainCameraRootTweenPosition.duration = 0f;
            EventDelegate.Add(m_MainCameraRootTweenPosition.onFinished, OnFinishedDirectPvpMainCamera);
            m_MainCameraRootTweenPosition.ResetToBeginning();
            m_MainCameraRootTweenPosition.PlayForward();
        }
        else
        {
            m_MainCameraRoot.transform.localPosition = Vector3.zero;
            OnFinishedDirectPvpMainCamera();
        }
        m_MainCameraSet.transform.localPosition = m_MainCameraPvpPosition;
        m_MainCameraSet.transform.localEulerAngles = m_MainCameraPvpRotation;
        SetLobbyModelEnable(false, false);
    }

    private void OnFinishedDirectPvpMainCamera()
    {
        ChangePvpMenuEvent();
    }

	public void OnClickFriendlyMatch()
	{
        int cleard = SingletonGO<UserAccount>.Instance.GetTutorial(6);

        if (cleard == 1)
        {
            if (m_IsButtonBlock)
            {
                SetMainMenuButtonBlock(false);
                ButtonTweenScale(SocialSprite.transform);
                if (FacebookManager.Instance.UserFriends != null)
                {
                    Facebook.UserInfo info = FacebookManager.Instance.UserInfo;
                    WebRequest.FriendList(FriendlyMatchListCallBack, info.Id, info.GetProfileUrl(Facebook.UserInfo.ProfileImageSize.Normal), FacebookManager.Instance.UserFriends);
                }
                else
                {
                    WebRequest.FriendList(FriendlyMatchListCallBack, string.Empty, string.Empty, null);
                }
            }
        }
        else
        {
			StartCoroutine(m_LobbyUITopMenu.DisableOnOff(FriendOpenLabel.gameObject));
		}
    }

    private void FriendlyMatchListCallBack(WebResponse.ResponseData response)
	{
		if (response.Success)
        {
            ResetMoveMotion();
            SetLobbyModelEnable(false, true);
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Social_Mode", SoundInfoData.SoundType.VOICE);
            //Main -> Social 전환
            m_LobbyMenuState = LobbyMenuState.FriendlyMenu;

            if (m_Dic == null)
            {
                m_Dic = new Dictionary<string, object>();
            }
            else
            {
                m_Dic.Clear();
            }
            m_Dic.Add("Response", response);

            SetCameraFriendList(new Vector3(-3.46f, 0.84f, -3f));           
		}
		else if (FacebookManager.Instance.IsLoggedIn)
        {
            FBLogOut();
        }
        SetMainMenuButtonBlock(true);
    }
    
    private void FBLogOut()
    { 
        AllowBackKey = false;
        SingletonGO<ViewControllerMGR>.Instance.ShowRequestIndicator(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI,724));//facebook 로그아웃 중
        FacebookManager.Instance.LogOut(null);
        StartCoroutine(FaceBookLogOut());
    }

    private IEnumerator FaceBookLogOut()
    {
        while(FacebookManager.Instance.IsLoggedIn)
        {
            yield return null;
        }
        SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

        AllowBackKey = true;
        OnClickFriendlyMatch();
        yield return null;
    }

    private void ChangeFriendListMenuEvent()
    {
        m_LobbyUITopMenu.OnMoveAlertPopup();
		ViewController obj = viewControllerMgr.LoadAndInstantiate(
            AssetBundlePathes.Ui_Prefab_Lobby,
			"Panel(lobby_ui_friend_list)",
			GameCommon.m_UiCenter,
			m_Dic,
            CheckReturnCallBack);
		m_SocialObj.SetActive(true);

        m_Dic.Clear();
		m_VoidMethod = null;

        if (m_LobbyUITopMenu.m_IsShortCut)
        {
            (obj as LobbyUI_FriendList).OnClickRequestEvent();
            m_LobbyUITopMenu.m_IsShortCut = false;
        }
	}

    private void SetCameraFriendList(Vector3 vector)
	{
        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;

        if(IsUseEarth3D())
        {
			m_MainCameraRootTweenPosition.from = vector;
			m_MainCameraRootTweenPosition.to = vector;
        }
        else
        {
            m_MainCameraRoot.transform.localPosition = vector;
        }

		if (m_LobbyMenuState == LobbyMenuState.FriendlyMenu)
		{
            m_VoidMethod = ChangeFriendListMenuEvent;
            m_VoidMethod += MoveCameraSetting;
			ChangeWindow();
        }
        else
        {
			MoveCameraSetting();
		}
	}

    private void MoveCameraSetting()
    {
        m_MainCameraRootTweenPosition.onFinished.Clear();
        Set3dModelAnimation(AnimationStateLobby.idle);

        if (IsUseEarth3D())
        {
            m_MainCameraRootTweenPosition.duration = 0.5f;
            EventDelegate.Add(m_MainCameraRootTweenPosition.onFinished, OnFinishedMainCamera);
            m_MainCameraRootTweenPosition.ResetToBeginning();
            m_MainCameraRootTweenPosition.PlayForward();
        }
        else
        {
            OnFinishedMainCamera();
        }
    }
    

    public void OnClickRightArrow()
    {
        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 328), 0, ToastType.toast_default, 1f);
    }
    
    public void OnClickShop()
    {
        if (m_IsButtonBlock)
        {
            SetMainMenuButtonBlock(false);
            ButtonTweenScale(UiManagementMenu.menuShop.uiSpriteButton.transform);
            WebRequest.ShopUserList(2, ResponseShopList);
        }
    }

    private void ResponseShopList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            if (m_Dic == null)
            {
                m_Dic = new Dictionary<string, object>();
            }
            else
            {
                m_Dic.Clear();
            }

            m_Dic.Add("Response", response);

            if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_ShopMenu_GameItem))
            {
                m_LobbyUITopMenu.OnMoveAlertPopup();
                if (IsUseEarth3D())
                {
                    ShowShopMenuCreate();
                }
                else
                {
                    m_VoidMethod = ShowShopMenuCreate;
                    ChangeWindow();
                }
                SetMainMenuButtonBlock(true);
            }
        }
        else
        {
            SetMainMenuButtonBlock(true);
        }
    }

    private void ShowShopMenuCreate()
    {
        viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter, m_Dic);

        // 중복 들어온 경우 제거
        m_Dic.Clear();
    }

    public void OnClickEventInfo()
    {
        SingletonGO<ViewControllerMGR>.Instance.ShowToast("해당 기능은 준비중 입니다.", 0, ToastType.toast_default, 1f);
    }

    public void OnClickHeroManagement()
    {
        if (m_IsButtonBlock)
        {
            SetMainMenuButtonBlock(false);
            ButtonTweenScale(UiManagementMenu.menuHero.uiSpriteButton.transform);
            WebRequest.AllHeroList(ResponseAllHeroList);
        }
    }

    private void ResponseAllHeroList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            if (m_Dic == null)
            {
                m_Dic = new Dictionary<string, object>();
            }
            else
            {
                m_Dic.Clear();
            }

            m_Dic.Add("Response", response);
            m_LobbyUITopMenu.OnMoveAlertPopup();

            if (IsUseEarth3D())
            {
                ShowHeroMenu();
            }
            else
            {
                if(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count > 1)
                {
                    ShowHeroMenu();
                }
                else
                {
                    m_VoidMethod = ShowHeroMenu;
                    ChangeWindow();
                }
            }
            SetMainMenuButtonBlock(true);
        }
        else
        {
            SetMainMenuButtonBlock(true);
        }
    }

    private void ShowHeroMenu()
    {
        viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_hero_manage)", GameCommon.m_UiCenter, m_Dic, CheckReturnCallBack);
    }

    public void OnClickChallenge()
    {
        int cleard = SingletonGO<UserAccount>.Instance.GetTutorial(9);

        if (cleard != 1)
        {
            StartCoroutine(m_LobbyUITopMenu.DisableOnOff(m_ChallengeDisable));
        }
        else
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            if (m_IsButtonBlock)
            {
                SetMainMenuButtonBlock(false);
                WebRequest.ChallengeList(ResponseChallengeList);
            }
        }
    }
    private void ResponseChallengeList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;

            if (m_Dic == null)
            {
                m_Dic = new Dictionary<string, object>();
            }
            else
            {
                m_Dic.Clear();
            }

            m_Dic.Add("Response", response);

            m_VoidMethod = CreateChallengeList;
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Challenge_Mode", SoundInfoData.SoundType.VOICE);
            ChangeWindow();

        }
        else
        {
			AllowBackKey = true;
			UICamera.ignoreAllEvents = false;
			SetMainMenuButtonBlock(true);
        }        
    }

    private void CreateChallengeList()
    {
		MainCamera.enabled = false;
		m_LobbyUITopMenu.OnMoveAlertPopup();
		SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "Panel(Challenge)", GameCommon.m_UiCenter, m_Dic);
		SetMainMenuButtonBlock(true);
		m_VoidMethod = null;
    }
	
	public void OnClickCollabo()
	{
        int cleard = SingletonGO<UserAccount>.Instance.GetTutorial(9);

        if (cleard != 1)
		{
			StartCoroutine(m_LobbyUITopMenu.DisableOnOff(UiManagementMenu.menuCollaboration.uiSpriteNotAvailableYet.gameObject));
		}
		else if (m_IsButtonBlock)
		{
			SetMainMenuButtonBlock(false);
			WebRequest.CollaboList(ResponseCollaboList);
		}
	}
    
	private void ResponseCollaboList(WebResponse.ResponseData response)
	{
		if (response.Success)
		{
			m_LobbyUITopMenu.OnMoveAlertPopup();
			
			SetMainMenuButtonBlock(true);

            if (m_Dic == null)
            {
                m_Dic = new Dictionary<string, object>();
            }
            else
            {
                m_Dic.Clear();
            }
            m_Dic.Add("response", response);
			if(IsUseEarth3D())
			{
				CreateCollaboList();
			}
			else
			{
				m_VoidMethod = CreateCollaboList;
				ChangeWindow();
			}
		}
		else
		{
			SetMainMenuButtonBlock(true);
		}
	}

	private void CreateCollaboList()
	{
		viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_collabo_exchange)", GameCommon.m_UiCenter, m_Dic, CheckReturnCallBack);
	}

    public void OnClickCostumeList()
    {
        if (m_IsButtonBlock)
        {
            SetMainMenuButtonBlock(false);
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            WebRequest.CostumeProductList(ResponseCostumeList);
        }
    }

    private void ResponseCostumeList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponseCostumeProductList responseCostumeProductList = WebResponseCostumeProductList.Create(response);
            CostumeProductLIst = responseCostumeProductList.products;

            m_VoidMethod = CreateCostumeShopEvent;
            ChangeWindow();
        }
        UICamera.ignoreAllEvents = false;
        AllowBackKey = true;

        SetMainMenuButtonBlock(true);
    }

    private void CreateCostumeShopEvent()
    {
        m_VoidMethod = null;
        m_LobbyUITopMenu.UpdateToggleTopMenu(true, false);
        m_LobbyUITopMenu.OnMoveAlertPopup();

        LobbyUI_CostumeShopMenu costumeShopMenu = viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_COSTUMESHOP_MENU, GameCommon.m_UiCenter) as LobbyUI_CostumeShopMenu;
        costumeShopMenu.init(CostumeProductLIst);
    }

    private void ResetMoveMotion()
    {
        UpdateToggleRootMenu(false);
        if (m_LobbyUITopMenu != null)
        {
            m_LobbyUITopMenu.UpdateToggleTopMenu(false, false);
        }
    }

    private void SetMainMenuButtonBlock(bool isOn)
    {
        m_IsButtonBlock = isOn;
        return;
    }

    public void UpdateToggleRootMenu(bool on)
    {
        m_LobbyRootMenuLeftTweenPosition.onFinished.Clear();

        if (on)
        {
            m_LobbyRootMenuBottomTweenPosition.PlayForward();
            m_LobbyRootMenuLeftTweenPosition.PlayForward();
            m_LobbyRootMenuRightTweenPosition.PlayForward();
        }
        else
        {
            m_LobbyRootMenuBottomTweenPosition.PlayReverse();
            m_LobbyRootMenuLeftTweenPosition.PlayReverse();
            m_LobbyRootMenuRightTweenPosition.PlayReverse();
            m_LobbyRootMenuBackTweenPosition.PlayReverse();
        }
        m_LobbyRootMenuModel.SetActive(on);
    }

    public void SetLobbyModelEnable(bool isDice, bool isCharacter)
    {
		if (m_Dice3dModel != null)
		{
			m_Dice3dModel.gameObject.SetActive(isDice);
		}

        if (lobbyCharacterTransform != null)
        {
            lobbyCharacterTransform.gameObject.SetActive(isCharacter);
        }
    }

    /// <summary>
    /// Set active earth model.
    /// </summary>
    public void SetEarthModelEnable(bool value, bool IsDepthTop = true)
    {
        if (null != Earth)
        {
            Earth.SetActive(value);
            if(!IsDepthTop)
            {
                this.MainMenu_Enter();
            }
        }
    }

    public void SetLobby3dModelCharacter()
    {
        CostumeDataInfo curCostumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CostumeIdx);

        if (curCostumeData != null)
        {
            CCharCardInfo charInfo = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromCardIndex(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
            string prefabName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindModelStrFromResCostumeIdxnGrade(curCostumeData.CostumeResIdx, (GradeIdx)curCostumeData.EquipGrade, curCostumeData.EquipType, (GradeIdx)charInfo.Grade);

            if (prefabName.Equals(lobbyCharacterPrefabName))
                return;

            Vector3 lobbyScale = Vector3.zero;
            if(lobbyCharacterTransform != null)
            {
                if (!IsUseEarth3D())
                {
                    lobbyScale = lobbyCharacterTransform.position;
                }
                GameObject.Destroy(lobbyCharacterTransform.gameObject);
                lobbyCharacterTransform = null;
            }

            lobbyCharacterPrefabName = prefabName;
            GameObject chrModel;
            {
                string name = prefabName;
                string path = Utility.CombinePath("character", name);
                chrModel = path.LoadAndInstantiate(name, Earth.transform);
            }
            lobbyCharacterTransform = chrModel.transform;
            if (lobbyScale != Vector3.zero)
                lobbyCharacterTransform.position = lobbyScale;
            GameObject fxRoot;
            {
                string name = "fx_character_shadow";
                string path = Utility.CombinePath("effect", name);
                fxRoot = path.LoadAndInstantiate(name, lobbyCharacterTransform);
            }
            fxRoot.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            fxRoot.transform.localEulerAngles = new Vector3(35f, 0f, 0f);
            fxRoot.transform.localPosition = new Vector3(0f, 0.1f, 0f);

            if (!IsUseEarth3D())
            {
                GameObject quad = fxRoot.FindFromName("Quad");
                if (quad != null)
                {
                    quad.gameObject.transform.localScale = new Vector3(2.08f, 1.55f, 2.18f);
                    quad.gameObject.transform.localPosition = new Vector3(0f, -1.4f, -1.06f);
                    quad.gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
                }
            }

            chrModel.AddComponent<TweenRotation>();
            lobbyCharacterTransform.GetComponent<TweenRotation>().enabled = false;

            lobbyCharacterAnimation = chrModel.GetComponent<Animation>();
        }
    }

    /// <summary>
    /// 로비 주사위 모델.
    /// </summary>
    private void SetLobby3dModelDice()
    {
		if(m_Dice3dModel != null)
		{
			GameObject.Destroy(m_Dice3dModel.gameObject);
		}
        CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(SingletonGO<UserAccount>.Instance.UserInfo.CurDice.DiceIdx);
        if(diceInfo != null)
        {
            CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
            if(resDiceInfo != null)
            {
                string prefabName = resDiceInfo.DiceModelPrefab;
                GameObject dice3dModel = Utility.CombinePath("dice3d", prefabName).LoadAndInstantiate(prefabName, Earth.transform);
				m_Dice3dModel = dice3dModel.GetComponent<UIStoryDisplayInfo>();
				if(m_Dice3dModel != null)
				{
					m_Dice3dModel.transform.localPosition = new Vector3(2, 0, 0.5f);
					m_Dice3dModel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
					m_Dice3dModelAnimation = m_Dice3dModel.moveObj;
				}
			}
        }
    }

    /// <summary>
    /// 3D 캐릭터 모델 애니메이션 상태 변경
    /// </summary>
    /// <param name="animationStateLobby">Animation state lobby.</param>
    private void Set3dModelAnimation(AnimationStateLobby animationStateLobby)
    {
		if (lobbyCharacterAnimation == null)
		{
			SetLobby3dModelCharacter();
		}

        // 계정이 방치되어 1회차 진행이 안된 계정은 캐릭터 정보가 서버에 존재하지 않기 때문에 후속로직을 타지않도록 막음
        CCharCardInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
        if (charInfo != null)
        {
            // If animation is still playing the attack animation, CrossFaded animation does not sound the animation state.
            lobbyCharacterAnimation.Stop();
            try
            {
                if (animationStateLobby == AnimationStateLobby.idle || animationStateLobby == AnimationStateLobby.walk)
                {
                    lobbyCharacterAnimation[animationStateLobby.ToString()].speed = 1f;
                }
                else if (animationStateLobby == AnimationStateLobby.move)
                {
                    lobbyCharacterAnimation[animationStateLobby.ToString()].speed = 2f;
                }
                lobbyCharacterAnimation.Play(animationStateLobby.ToString());
            }
            catch
            {
                lobbyCharacterAnimation.Play(AnimationStateLobby.idle.ToString());
            }
        }
    }
    
	private void SetDice3dModelAnimation()
    {
        try
        {
			if(m_Dice3dModelAnimation != null)
			{
				m_Dice3dModelAnimation.Play("dice3d_ui_idle");
			}
        }
        catch
        {
            lobbyCharacterAnimation.Play("dice3d_1");
        }
    }

    public void SetCharacterMenuAnimationRotation()
    {
        if (null != lobbyCharacterTransform)
        {
            Vector3 rot = lobbyCharacterTransform.localEulerAngles;
            rot.y += 1;
            lobbyCharacterTransform.localEulerAngles = rot;
        }
    }

    public void SetCharacterMenuAnimationRotation(Vector3 rotValue)
    {
        lobbyCharacterTransform.localRotation = Quaternion.Euler(rotValue);
    }

    public void SetCharacterMenuAnimationChange()
    {
        int tClipCnt = lobbyCharacterAnimation.GetClipCount();
        int tCnt = 0;
        List<AnimationClip> tClip = new List<AnimationClip>();

        foreach (AnimationState tAni in lobbyCharacterAnimation)
        {
            tClip.Add(tAni.clip);
        }

        try
        {
            if (lobbyCharacterAnimation != null)
            {
                for(int i=0; i<tClipCnt; i++)
                {
                    if(lobbyCharacterAnimation.IsPlaying(tClip[i].name))
                    {
                        tCnt = i + 1;
                        break;
                    }
                }
                if (tCnt >= tClipCnt)
                {
                    tCnt = 0;
                }
                lobbyCharacterAnimation.Stop();
                if(tClip.Count > 0)
                {
                    lobbyCharacterAnimation.Play(tClip[tCnt].name);
                    lobbyCharacterAnimation[tClip[tCnt].name].wrapMode = WrapMode.Loop;
                }
                else
                {
                    lobbyCharacterAnimation.Play("idle");
                }
            }
        }
        catch
        {
            tCnt = 0;
            lobbyCharacterAnimation.Stop();
            if (tClip.Count > 0)
            {
                lobbyCharacterAnimation.Play(tClip[tCnt].name);
            }
            else
            {
                lobbyCharacterAnimation.Play("idle");
            }
        }
    }

    private IEnumerator ShowCharAni(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
        lobbyCharacterAnimation.Play("idle");
    }
    private void LateUpdate()
    {
        if (Input.GetMouseButtonUp(0))
        {
            GameObject TouchFX = PoolManager.Spawn(Utility.CombinePath("effect", "fx_touch"), "fx_touch", "Touch", 5);
            if (null != TouchFX)
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("BUTTON_01", SoundInfoData.SoundType.FX);
                TouchFX.SetParent(null);
                TouchFX.SetPosition(m_UiCamea2D.ScreenToWorldPoint(Input.mousePosition));
                TouchFX.Recycle(1f);
            }
        }
         

        NaverCafeEvent();

        if (m_LobbyUITopMenu.m_BalloonTime.gameObject.activeSelf)
        {
            if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < m_BalloonMax)
            {
                if (_fCloverTime >= 1)
                {
                    _fCloverTime -= 1;
                    SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime -= 1;
                }

                m_LobbyUITopMenu.m_BalloonTime.text = ComUtils.GetFormatTime(SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime);
                _fCloverTime += Time.deltaTime;

                if (SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime < 0)
                {
                    SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime = m_RecoverPeriod;
                    SingletonGO<UserAccount>.Instance.UserInfo.Clover++;
                    m_LobbyUITopMenu.PerformanceBalloon();
                }
            }
            else
            {
                m_LobbyUITopMenu.m_BalloonTime.gameObject.SetActive(false);
            }
            m_LobbyUITopMenu.m_Balloon.text = SingletonGO<UserAccount>.Instance.UserInfo.Clover.ToString();
        }
        else if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < m_BalloonMax)
        {
            m_LobbyUITopMenu.m_BalloonTime.gameObject.SetActive(true);
        }

        if (m_IsPerformance)
        {
            m_LobbyUITopMenu.PerformanceGold();
            m_LobbyUITopMenu.PerformanceSeed();
            m_LobbyUITopMenu.PerformanceBalloon();
            m_LobbyUITopMenu.PerformanceKey();
            m_IsPerformance = false;
        }
    }

    public void performanceAddGold(Transform StartTransForm)
    {
        m_IsPerformance = true;
        GameObject FXAddCoin = PoolManager.Spawn(Utility.CombinePath("effect", "fx_ui_add_coin"), "fx_ui_add_coin", "add_coin", 2, LayerDepth10);
        if(FXAddCoin != null)
        {
            FXAddCoin.transform.SetParent(LayerDepth10);
            FXAddCoin.SetPosition(StartTransForm.position);
            EffectAddCoin script = FXAddCoin.GetComponentInChildren<EffectAddCoin>();
            script.SetTarget(m_GoldIconTransForm);
            script.sef();
            FXAddCoin.Recycle(5);
        }
    }

    public void performanceAddGoldBar(Transform StartTransForm)
    {
        GameObject FXAddCoin = PoolManager.Spawn(Utility.CombinePath("effect", "fx_ui_add_goldbar"), "fx_ui_add_goldbar"
            , "add_goldbar", 2, LayerDepth10);
        if (FXAddCoin != null)
        {
            FXAddCoin.transform.SetParent(LayerDepth10);
            FXAddCoin.SetPosition(StartTransForm.position);
            EffectAddGoldbar script = FXAddCoin.GetComponentInChildren<EffectAddGoldbar>();
            script.SetTarget(m_GoldIconTransForm);
            script.sef();
            FXAddCoin.Recycle(5);
        }
    }

    public void performanceSubtractGold(Transform StartTransForm, float SubCoinDelaytime = 1.5f, bool isPerformance = true)
    {
        m_IsPerformance = isPerformance;
        GameObject FXSubtractCoin =PoolManager.Spawn(Utility.CombinePath("effect", "fx_ui_subtract_coin"), "fx_ui_subtract_coin", "subtract_coin", 2, LayerDepth10);
        if(FXSubtractCoin != null)
        {
            FXSubtractCoin.transform.SetParent(LayerDepth10);
            FXSubtractCoin.SetPosition(StartTransForm.position);
            FXSubtractCoin.Recycle(SubCoinDelaytime);
        }
    }

    public void performanceSubtractSeed(Transform StartTransForm, float SubSeedDelaytime = 1.5f, bool isPerformance = true)
    {
        m_IsPerformance = isPerformance;
        GameObject FXSubtractSeed = PoolManager.Spawn(Utility.CombinePath("effect", "fx_ui_subtract_jewel"), "fx_ui_subtract_jewel", "subtract_seed", 2, LayerDepth10);

        if (FXSubtractSeed != null)
        {
            FXSubtractSeed.transform.SetParent(LayerDepth10);
            FXSubtractSeed.SetPosition(StartTransForm.position);
            FXSubtractSeed.Recycle(SubSeedDelaytime);
        }
    }

    public void performanceAddSeed(Transform StartTransForm)
    {
        m_IsPerformance = true;
        GameObject FXAddSeed = PoolManager.Spawn(Utility.CombinePath("effect", "fx_ui_add_jewel"), "fx_ui_add_jewel"
            , "add_jewel", 2, LayerDepth10);
        if (FXAddSeed != null)
        {
            FXAddSeed.transform.SetParent(LayerDepth10);
            FXAddSeed.SetPosition(StartTransForm.position);
            EffectAddCoin script = FXAddSeed.GetComponentInChildren<EffectAddCoin>();
            script.SetTarget(m_SeedIconTransform);
            script.sef();
            FXAddSeed.Recycle(5);
        }
    }


    public void OnPostedArticleListener(int menuId)
    {
        if(menuId == 44 || menuId == 45)
        {
            NaverCafePostedArticle = menuId;
        }

        return;
    }

    /// <summary>
    /// 네이버 카페 전용 이벤트
    /// </summary>
    private void NaverCafeEvent()
    {
        if (this.NaverCafeJoined)
        {
            this.NaverCafeJoined = false;
            WebRequest.NaverCafeJoined((response) => { });
        }

        if (this.NaverCafePostedArticle != -1)
        {
            if( this.NaverCafePostedArticle == 44 ||
                this.NaverCafePostedArticle == 45)
            {
                WebRequest.NaverPostedArticle(this.NaverCafePostedArticle, (response) => { });

            }

            this.NaverCafePostedArticle = -1;
        }
    }

    public void resetScene()
    {
        UnityHelper.MonoSingleton<RootManager>.Destroy();
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Entry");
    }

    private void SetSortType()
    {
        m_CharacterSortType = CharacterSortType.GradeUp;
        m_OopartsSortType = OopartsSortType.GradeUp;
        m_HeroSkillSortType = HeroSkillSortType.StarUp;
    }

    public void MoveDownEarth(bool active)
    {
        if (active)
        {
            Earth.transform.position = new Vector3(0, -3.5f, 0);
        }
        else
        {
            Earth.transform.position = new Vector3(0, 0, 0);
        }
    }

    protected override void BackButton()
    {
        Debug.Log("LobbySceneController BackButton !!");
        if (m_LobbyUITopMenu.m_ChatRoom.activeSelf)
        {
            Debug.Log("LobbySceneController BackButton  activeSelf !!");
            if (m_LobbyUITopMenu.m_ChatChangeChannelObj.activeSelf)
            {
                Debug.Log("LobbySceneController m_LobbyUITopMenu  activeSelf !!");
                m_LobbyUITopMenu.OnClickChangeChannel();
            }
            else
            {
                Debug.Log("LobbySceneController m_LobbyUITopMenu  activeSelf == false activeSelf !!");
                m_LobbyUITopMenu.m_ChatBtn.SetActive(m_LobbyUITopMenu.m_ChatRoom.activeSelf);
                m_LobbyUITopMenu.m_ChatRoom.SetActive(!m_LobbyUITopMenu.m_ChatRoom.activeSelf);
                MonoSingleton<CommunicationManager>.Instance.CanLoad = true;
            }
        }
        else
        {
            Debug.Log("LobbySceneController m_LobbyUITopMenu  activeSelf != false activeSelf !!");

            // 돌아가는 중....
            if (this.m_MainCameraRootTweenPosition != null && this.m_MainCameraRootTweenPosition.enabled == true)
            {
                Debug.Log("LobbySceneController m_LobbyUITopMenu  activeSelf != false enabled !!");
                return;
            }
            // API 통신중.....
            if(AppSettings.Instance.currentBuildSettings.market != AppSettings.eMarketKind.OneStore)
                if(!m_LobbyUITopMenu.m_Ads.IsAPIDone)
                {
                    Debug.Log("LobbySceneController m_LobbyUITopMenu  activeSelf != false IsAPIDone !!");
                    return;
                }


            skipCreateContents = true;

            NativeBinding.MJExit(2);
        }
    }

    public void OnceEnterLobby()
    {
		ViewControllerMGR.SetTopViewController(this);
		this.EnterLobby();
        TutorialManager.Instance.CurrentTutorial = (TutorialManager.TutorialType)SingletonGO<UserAccount>.Instance.UserInfo.Tutorial;

        if (TutorialManager.Instance.CurrentTutorial == TutorialManager.TutorialType.TUTORIALMAP)
        {
            CreateContents();
            m_LobbyUITopMenu.CreateContents();
        }

        MonoSingleton<AnalyticsManager>.Instance.Lobby();

        // Day push subscribe
        if (SingletonGO<UserAccount>.Instance.UserGameSetting.push == 1)
        {
            MonoSingleton<FirebaseManager>.Instance.DaySubscribe();
        }
        else
        {
            MonoSingleton<FirebaseManager>.Instance.DayUnsubscribe();
        }

        // Night push subscribe
        if (SingletonGO<UserAccount>.Instance.UserGameSetting.nightPush == 1)
        {
            MonoSingleton<FirebaseManager>.Instance.NightSubscribe();
        }
        else
        {
            MonoSingleton<FirebaseManager>.Instance.NightUnsubscribe();
        }

        MonoSingleton<IGAWorksManager>.Instance.OnLiveOpsDeepLinkCallback =  OnReceiveDeeplinkData;
        MonoSingleton<IGAWorksManager>.Instance.OnLiveOpsNaverLinkCallback = OnReceiveNaverLinkData;

        // For The LiveOps
        int cleard = SingletonGO<UserAccount>.Instance.GetTutorial(6);
        MonoSingleton<IGAWorksManager>.Instance.SetTargetingData("SocialOpen", cleard);

        cleard = SingletonGO<UserAccount>.Instance.GetTutorial(4);
        if(cleard == 1)
        {
            MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkLobby);
        }

    }

    private void OnReceiveNaverLinkData(string spaceKey, IGAWorksManager.NaverLinkResult result)
    {
        MonoSingleton<IGAWorksManager>.Instance.DestoryPopUp();
        Debug.LogWarning("LobbySceneController.OnReceiveNaverLinkData() : Can't use Naver cafe link. This build was blocked that feature.");
    }

    private void OnReceiveDeeplinkData(string spaceKey, IGAWorksManager.DeepLinkResult result)
    {
        MonoSingleton<IGAWorksManager>.Instance.DestoryPopUp();
        ComUtils.ShortCut.MoveShortCut(result.DeepLink);
    }
    // 종료 후 들어 온 경우
    public void EnterLobby()
    {
        SingletonGO<AppMGR>.Instance.EnterLobby = false;
    }

    public void RequestReJoinToGame()
    {
        WebRequest.IsPlay(ResponseIsPlay);
    }

    private void ResponseIsPlay(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponseIsPlay info = WebResponseIsPlay.Create(response);
            SingletonGO<AppMGR>.Instance.IsReconnect = 1 == info.IsPlay;
            if(SingletonGO<AppMGR>.Instance.IsReconnect)
            {
                SingletonGO<AppMGR>.Instance.GameMode = ComUtils.ParseStringModeInfo(info.GameMode);
            }

            if (m_Dic == null)
            {
                m_Dic = new Dictionary<string, object>();
            }
            else
            {
                m_Dic.Clear();
            }
            m_Dic.Add("IsPlaying", info.IsPlay);

            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            WebRequest.PVPCurrentMap(ResponseCurrentIsPlaying);
        }
    }

    private void ResponseCurrentIsPlaying(WebResponse.ResponseData response)
    {
        if (response.Success && SingletonGO<AppMGR>.Instance.IsReconnect)
        {
            WebResponseCurrentMap web = WebResponseCurrentMap.Create(response);
            Set3dModelAnimation(AnimationStateLobby.idle);
            SetLobbyModelEnable(false, false);

            m_Dic.Add("CurrentMapIdx", web.CurrentMapIdx);
            m_Dic.Add("NextMapIdx", web.NextMapIdx);
            m_Dic.Add("RemainTime", web.RemainTime);

            if (SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp)
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Versus_Mode", SoundInfoData.SoundType.VOICE);
                m_LobbyMenuState = LobbyMenuState.PvpMenu;
                ViewController fileImageView = viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_pvp_menu)", GameCommon.m_UiCenter, m_Dic, CheckReturnCallBack);

                LobbyUI_PvpMenu script = fileImageView as LobbyUI_PvpMenu;
                script.StartToConnect();
            }
            else
            {
                SingletonGO<AppMGR>.Instance.OnGameStart(SingletonGO<AppMGR>.Instance.GameMode
                    , null, new List<int>(), true);

            }
        }
        AllowBackKey = true;
        IsReConnectRequestDone = true;
    }

    public void OnShowPopUpStoryRewardToMail()
    {
        int tempStarCount = SingletonGO<AppMGR>.Instance.StarCount;
        List<CStoryModeInfo> tableData = SingletonGO<TableMGR>.Instance.GetStoryModeInfoByChapterIdx(SingletonGO<AppMGR>.Instance.ModeInfo.ChapterIDX);
        CStoryModeInfo tempRewardInfo = tableData[SingletonGO<AppMGR>.Instance.ModeInfo.StageOrder - 1];
        List<Item> tempReward = new List<Item>();

        for (int i = SingletonGO<AppMGR>.Instance.stageStar_lastTime; i < tempStarCount; ++i)
        {
            Item tempItem = new Item();
            if (i == 0)
            {
                tempItem.ItemType = tempRewardInfo.OneStarItemType;
                tempItem.ItemIdx = tempRewardInfo.OneStarItemIdx;
                tempItem.ItemCount = tempRewardInfo.OneStarItemCnt;
                tempReward.Add(tempItem);
            }
            else if (i == 1)
            {
                tempItem.ItemType = tempRewardInfo.TwoStarItemType;
                tempItem.ItemIdx = tempRewardInfo.TwoStarItemIdx;
                tempItem.ItemCount = tempRewardInfo.TwoStarItemCnt;
                tempReward.Add(tempItem);
            }
            else if (i == 2)
            {
                tempItem.ItemType = tempRewardInfo.ThreeStarItemType;
                tempItem.ItemIdx = tempRewardInfo.ThreeStarItemIdx;
                tempItem.ItemCount = tempRewardInfo.ThreeStarItemCnt;
                tempReward.Add(tempItem);
                break;
            }
        }

        if (tempReward.Count > 0)
        {
            MainUI_Reward_Item obj = viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)") as MainUI_Reward_Item;
            string buystr = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 399);
            MainUI_Reward_Item.DelButton delButton = () =>
            {
                UICamera.ignoreAllEvents = true;
                ChangeStoryMenuDirectEvent();
            };
            obj.SetDel(delButton);
            obj.InitItemReward(tempReward, 2, buystr);
        }
        else
        {
            UICamera.ignoreAllEvents = true;
            ChangeStoryMenuDirectEvent();
        }
    }

    public void ChangeWindow()
    {
		bool dicWindowActive = false;
		bool characterWindowActive = false;

		if (m_Dice3dModel != null)
		{
			dicWindowActive = m_Dice3dModel.gameObject.activeSelf;
		}

		if (lobbyCharacterTransform != null)
		{
			characterWindowActive = lobbyCharacterTransform.gameObject.activeSelf;
		}

        if (!IsUseEarth3D())
        {
            SetLobbyModelEnable(false, false);
        }
        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;
        m_BlockObj.SetActive(true);
        StartCoroutine(ScreenChange(dicWindowActive, characterWindowActive));
        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("SCENE_MOVE", SoundInfoData.SoundType.FX);
        m_ChangeWindow.gameObject.SetActive(true);
    }

    private IEnumerator ScreenChange(bool showDice, bool showCharacter)
    {
        yield return new WaitForSeconds(0.3f);
        if (!IsUseEarth3D())
        {
            if (ViewControllerMGR.TopViewController.GetType() == typeof(LobbySceneController))
            {
                SetLobbyModelEnable(true, true);
            }
            else
            {
                SetLobbyModelEnable(showDice, showCharacter);
            }
        }

        if (m_VoidMethod != null)
        {
            m_VoidMethod();
        }
        yield return new WaitWhile(() => m_ChangeWindow.isPlaying);
        m_ChangeWindow.gameObject.SetActive(false);
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;
        m_BlockObj.SetActive(false);
    }

    public void RematchReponse(ResponsePvpGameRematchMessage response)
    {
        if(RematchResponseDisplay == null)
        {
            RematchResponseDisplay = viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_MatchPopup") as UIRematchResponseDisplayInfo;
        }
        else
        {
            RematchResponseDisplay.transform.SetParent(GameCommon.m_UiCenter);
        }
        RematchResponseDisplay.Init(MatchState.Rematch, response.rUserID, response.sUserID, response.sNickname);
    }

    public void InviteTeamReponse(ResponsePvpTeamInviteMSG response)
    {
        if (RematchResponseDisplay == null)
        {
            RematchResponseDisplay = viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_MatchPopup") as UIRematchResponseDisplayInfo;
        }
        else
        {
            RematchResponseDisplay.transform.SetParent(GameCommon.m_UiCenter);
        }
        RematchResponseDisplay.Init(MatchState.InviteTeam, response.rUserID, response.sUserID, response.sNickname);
    }

    public void SettingFriendInfo(ResponseFriendBattleInviteMessage response)
    {
        SingletonGO<UserAccount>.Instance.FriendBattleInviteMessage = response;
        SingletonGO<UserAccount>.Instance.FriendAlert = false;
        SingletonGO<UserAccount>.Instance.InviteRoomIdx = response.RoomIdx;
        SingletonGO<UserAccount>.Instance.InviteRoomKey = response.RoomKey;
        if (RematchResponseDisplay == null)
        {
            RematchResponseDisplay = viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_MatchPopup") as UIRematchResponseDisplayInfo;
        }
        else
        {
            RematchResponseDisplay.transform.SetParent(GameCommon.m_UiCenter);
        }
        RematchResponseDisplay.Init(MatchState.Friendly, response.rUserID, response.sUserID, response.sNickname);
    }

    public void SettingFriendInfo(List<WebResponseAlertList.Invited> InviteFromFirend)
    {
        SingletonGO<UserAccount>.Instance.FriendAlert = false;
        SingletonGO<UserAccount>.Instance.InviteRoomIdx = InviteFromFirend[0].RoomId;
        SingletonGO<UserAccount>.Instance.InviteRoomKey = InviteFromFirend[0].RoomKey;
        SingletonGO<UserAccount>.Instance.InviteServer = InviteFromFirend[0].ServerId;
        if (RematchResponseDisplay == null)
        {
            RematchResponseDisplay = viewControllerMgr.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_MatchPopup") as UIRematchResponseDisplayInfo;
        }
        else
        {
            RematchResponseDisplay.transform.SetParent(GameCommon.m_UiCenter);
        }
        RematchResponseDisplay.Init(MatchState.Friendly, InviteFromFirend[1].UserId, InviteFromFirend[0].UserId, InviteFromFirend[0].NickName);
    }

    public void ResponseFriendBattleInviteResult(UnityHelper.Network.PacketEvent packetEvent)
    {
        MonoSingleton<LobbyClient>.Instance.SocketClient.RemovePacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_RESULT, ResponseFriendBattleInviteResult);
        UnityHelper.Network.ResponseFriendBattleInviteResult response = packetEvent.Create<UnityHelper.Network.ResponseFriendBattleInviteResult>();

        switch (response.Result)
        {
            case UnityHelper.Network.ResponseFriendBattleInviteResult.State.ACCEPT:
                if (SingletonGO<UserAccount>.Instance.FriendAlert)
                {
                    if (LobbyUI_FriendlyMatch.Instance == null)
                    {
                        for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; --i)
                        {
                            if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                            {
                                if (i != 1)
                                {
                                    SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                                }
                                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
                            }
                            else
                                continue;
                        }
                        this.OnClickFriendlyMatch();
                    }
                    else
                    {
                        LobbyUI_FriendlyMatch.Instance.OnClickCloseViewControll();
                    }
                }
                break;
            default:
                break;
        }
    }

    private void ResponseInvite(WebResponse.ResponseData response)
    {
        if (response.Success && SingletonGO<UserAccount>.Instance.FriendAlert)
        {
            if (LobbyUI_FriendlyMatch.Instance == null)
            {
                for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; --i)
                {
                    if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                    {
                        if (i != 1)
                        {
                            SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                        }
                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
                    }
                    else
                        continue;
                }
                this.OnClickFriendlyMatch();
            }
            else
            {
                LobbyUI_FriendlyMatch.Instance.OnClickCloseViewControll();
            }
        }

    }

    public void IgnoreFalse()
    {
        UICamera.ignoreAllEvents = false;
    }


    public enum ColumbiaMoveToAni
    {
        idle = 0,
        moon = 100113,
        mars = 100213,
        mercury = 100313,
        jupitero = 100413,
        venus = 100513,
        outerplanet = 110011,
        comet = 120012
    }

    public void ColumbiaAniChange(ColumbiaMoveToAni animationType = ColumbiaMoveToAni.idle)
    {
        switch (animationType)
        {
            case ColumbiaMoveToAni.idle: m_SpaceColumbia.clip = m_SpaceColumbia.GetClip("adventure_apace_columbia_idle"); break;
            case ColumbiaMoveToAni.moon: m_SpaceColumbia.clip = m_SpaceColumbia.GetClip("adventure_apace_columbia_move1"); break;
            case ColumbiaMoveToAni.mars: m_SpaceColumbia.clip = m_SpaceColumbia.GetClip("adventure_apace_columbia_move2"); break;
            case ColumbiaMoveToAni.mercury: m_SpaceColumbia.clip = m_SpaceColumbia.GetClip("adventure_apace_columbia_move3"); break;
            case ColumbiaMoveToAni.jupitero: m_SpaceColumbia.clip = m_SpaceColumbia.GetClip("adventure_apace_columbia_move4"); break;
            case ColumbiaMoveToAni.venus: m_SpaceColumbia.clip = m_SpaceColumbia.GetClip("adventure_apace_columbia_move5"); break;
            case ColumbiaMoveToAni.outerplanet: m_SpaceColumbia.clip = m_SpaceColumbia.GetClip("adventure_apace_columbia_move6"); break;
            case ColumbiaMoveToAni.comet: m_SpaceColumbia.clip = m_SpaceColumbia.GetClip("adventure_apace_columbia_move7"); break;
        }

        m_SpaceColumbia.Play();
    }
    #endregion
}
