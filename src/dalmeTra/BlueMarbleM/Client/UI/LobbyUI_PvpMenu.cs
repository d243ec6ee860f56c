/*
 * Runs the lobby versus menu. It fills the screen from account and table data: season stats, the
 * current deck, the arena stage or today's map, event banners and reward chests. It lets the
 * player pick a rule and start items, then starts matchmaking through the app manager. A second
 * mode, flagged by MatchAIObjList[1] being active, lists ranked players per tag and starts a
 * simulation match against the chosen one. Starting goes StartGame, RequestAbleStartItem, the
 * GameStart coroutine, StartToConnect, then the wait popup; closing that popup refunds the balloon
 * and start-item costs. Most server requests lock input first, and their callbacks unlock it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Crosstales.FB;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Serialization;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class LobbyUI_PvpMenu : ViewController
    {
        [Space]
        [SerializeField] private GameObject tipRoot;
        /// <summary>
        /// Gets a random tip string each time SetActiveWaitPopup(true) opens the wait popup.
        /// </summary>
        [SerializeField] private UILabel    tipLabel;
        /// <summary>
        /// OnCreate shows this only in the editor or when the market kind is the replay client.
        /// </summary>
        [SerializeField] private GameObject replayButton;
        /// <summary>
        /// OnCreate shows this only in the editor or for operator accounts.
        /// </summary>
        [SerializeField] private GameObject watchingButton;

        private UIUserData m_UserData;
        /// <summary>
        /// These three are written by SetMapListObjectEconomy; Start moves the sprite and label to
        /// one of two layouts depending on the today's-map setting.
        /// </summary>
        public UILabel m_ArenaLabel = null;
        public UILabel m_ArenaPoint = null;
        public UISprite m_ArenaSprite = null;

        [Header("User DeckInfo")]
	    public UILabel m_DeckUsedLabel = null;
	    //Main Character
	    public UITexture m_CharacterIcon = null;
	    /// <summary>
	    /// Grade sprite and level label for the deck's main character, filled by SetCharacterInfo.
	    /// </summary>
	    public UISprite  m_CharacterGrade = null;
	    public UILabel	 m_CharacterLevel = null;
	    /// <summary>
	    /// Four oopart slots. SetCharacterInfo reads the character slot table at every index up to
	    /// this length, and HideSlotSS hides index 3.
	    /// </summary>
	    public UIOopartsDisplayInfo[] OopartsDisplayArray = new UIOopartsDisplayInfo[4];
	    /// <summary>
	    /// Three hero slots; SetCharacterInfo only touches indexes below 3, and HideSlotSS hides
	    /// index 2.
	    /// </summary>
	    public UIHeroIconDisplayInfo[] HeroDisplayArray = new UIHeroIconDisplayInfo[3];

        [Space]
	    [Header("Select People")]
	    public UIUserData[] m_SelectPeoplesSpriteArray = new UIUserData[4];
	    /// <summary>
	    /// Set by SetGameRuleSetting: 99 for rule 0, 2 or 3 for rules 1 and 2, and 0 for rule 3,
	    /// which onClickStartGame treats as the friend flow. StartToConnect forces it to 2 for a
	    /// simulation match.
	    /// </summary>
	    private int VersusMode_PlayerCount = 0;
	    /// <summary>
	    /// Every rule sets this to 9; it is passed to OnGameStart as the board size.
	    /// </summary>
	    private int VersusMode_BoardSize = 0;
	    private int VersusMode_MapNum = 0;

	    [Space]
	    public List<UIToggle> m_ToggleStartItemButtonRoot = new List<UIToggle>();

	    public Transform m_SelectTransform;

	    public GameObject m_WorldWarMap   = null; // 세계대전 맵
	    public UITexture  m_WorldWarMapIcon   = null; // 맵 이미지
	    public UILabel    m_WorldWarMapChapterName   = null; // 챕터 이름
	    public UILabel    m_WorldWarMapArenaNum   = null; // 경기장 번호
	    public UILabel    m_WorldWarMapStageName   = null; // 맵 이름

	    public GameObject m_GodWarMap = null;
	    public UITexture  m_GodWarMapIcon = null;
	    public UILabel 	  m_GodWarMapChapterName = null;
	    public UILabel 	  m_GodWarMapArenaNum = null;
	    public UILabel 	  m_GodWarMapStageName = null;

	    public GameObject m_EconomyWarMap = null;
	    public UITexture  m_EconomyWarMapIcon = null;
	    public UILabel 	  m_EconomyChapterName = null;
	    public UILabel 	  m_EconomyStageName = null;

	    /// <summary>
	    /// OnPvpMapCenterCallBack disables this; OnPvpMapCenterFinishedCallBack, also called at the
	    /// end of CreateContents, enables it again.
	    /// </summary>
	    public UIButton		m_GameStartButton				= null;

	    /// <summary>
	    /// The chapter object whose DataUI_Pvp_Chapter decides the chapter for
	    /// RequestAbleStartItem, SetWaitPopup and StartToConnect. SetPvpMapList always points it at
	    /// m_EconomyWarMap; StartToConnect returns early while it is null.
	    /// </summary>
	    private GameObject m_SelectPvpChapterObject	= null;

	    /// <summary>
	    /// SetActiveWaitPopup, OnClickWaitPopupCancel, WaitCompleteGameStart and StartToConnect all
	    /// return at once while this is unassigned.
	    /// </summary>
	    public GameObject	m_WaitPopup			= null;
	    public  GameObject  m_WaitPopupArenaUIObj = null;
	    public  UILabel     m_WaitPopupArenaNum = null;
	    public  UILabel 	m_WatiPopupPvpMapName	= null;
	    public  UITexture	m_WaitPopupMapImage     = null;
	    /// <summary>
	    /// MatchingDelaySecond writes the countdown number to this label and the fill of each
	    /// second to the sprite below.
	    /// </summary>
	    public  UILabel     m_WaitPopupMatcingDelayLabel = null;
	    public  UISprite    m_WaitPopupMatcingDelaySprite= null;

	    public TweenPosition m_PvpLeftTweenPosition  = null;
	    public TweenPosition m_PvpRightTweenPosition = null;

	    [Header("MatchScore")]
	    public UISprite m_FrameSprite = null;
	    public UILabel m_TotalWinCount = null;
	    public UILabel m_BankruptcyCount = null;
	    public UILabel m_MonopolyCount = null;
	    public UILabel m_ByDecisionCount = null;
	    public UILabel m_LoseCount = null;
	    public UILabel m_WinRateCount = null;
	    public UILabel m_WinStreakCount = null;
	    /// <summary>
	    /// Shows last season's battles and wins with a rounded win rate, built in SetPlayerPvPInfo.
	    /// </summary>
	    public UILabel m_PreviousTotalCount = null;

	    [Space]
	    public GameObject m_MarbleHouseThreeBlock = null;
	    public GameObject m_MarbleHouseTeamBlock = null;
	    /// <summary>
	    /// These three labels show the pay counts of start items 100002, 100003 and 100001, written
	    /// near the end of CreateContents.
	    /// </summary>
	    public UILabel m_StartMoney = null;
	    public UILabel m_Preference = null;
	    public UILabel m_DiceCritical = null;
	    public UILabel m_AIDescLabel = null;

        /// <summary>
        /// Raised when the player leaves for the character or deck screens. DestroyContents returns
        /// it through IntentReturn, and BackButton then skips ChangeWindow. CreateContents resets
        /// it to false.
        /// </summary>
        private bool m_IsCharacterDirect = false;

        /// <summary>
        /// Refers to the account's UserPvpInfo list, reassigned on each CreateContents; only
        /// element 0 is read, and SetPlayerPvPInfo needs it assigned first.
        /// </summary>
        private List<UserPvpInfo> m_PvPInfo = null;
        /// <summary>
        /// While this is active, BackButton cancels matching instead of leaving the menu;
        /// OnClickWaitPopupCancel hides it.
        /// </summary>
        public GameObject m_CancelBtn = null;

        // 첫 승리보상 아이템
	    public GameObject m_FXSubtractBalloon = null;
	    public UILabel m_SubtractCount = null;

	    /// <summary>
	    /// GameStart enables this collider while costs are charged and the effect plays, and
	    /// disables it again just before StartToConnect.
	    /// </summary>
	    public Collider m_blockCol = null;
	    public GameObject m_blockObj = null;
	    /// <summary>
	    /// Set when the intent carries "IsPlaying"; while true, CreateContents skips the tutorial
	    /// unlock checks.
	    /// </summary>
	    public bool m_IsPlaying = false;
	    /// <summary>
	    /// Guard in OnPvpMapCenterCallBack, lowered during the chapter lookup and raised again
	    /// after it; CreateContents resets it to true.
	    /// </summary>
	    private bool m_IsCheckPvpPointIconCheck = true;
	    /// <summary>
	    /// When false, the next CreateContents only restores the background, sets this back to true
	    /// and returns. VersusStart clears it before offering to jump to the deck screens.
	    /// </summary>
	    private bool m_IsCreatContent = true;

	    [Header("RewardBox")]
	    public UIRewardBoxDisplayInfo[] RewardBoxInfo = new UIRewardBoxDisplayInfo[5];

	    /// <summary>
	    /// Copy of the account's StartItemList taken at the start of GameStart.
	    /// SetActiveWaitPopup(false) refunds each item's cost from it and puts the items back into
	    /// StartItemList, even after StartToConnect cleared that list for a simulation match.
	    /// </summary>
	    private List<int> m_ResetStartItemList = new List<int>();
	    /// <summary>
	    /// Element 1's activeSelf is the mode flag read throughout: true means the AI ranking list
	    /// is shown and a match goes against the selected player.
	    /// </summary>
	    public List<GameObject> MatchAIObjList = null;
	    /// <summary>
	    /// Element 0 is shown in normal mode and element 1 in AI mode, both set by SetPvPInfo.
	    /// </summary>
	    public List<GameObject> MatchAISelectObjList = null;
	    public UILabel m_Title = null;
	    public UILabel m_TypeTitle = null;
	    public GameObject m_AboutAiObj = null;
	    public GameObject m_RefreshObj = null;
	    public UILabel m_StartBtnLabel = null;
	    /// <summary>
	    /// Recycled scroll list of ranked players; SetRankingList gives it the item callback and
	    /// count.
	    /// </summary>
	    public UIRecycleListScroll m_RankingList = null;
	    /// <summary>
	    /// Collider, sprite and label of the refresh button, greyed and disabled by DelayCol during
	    /// its five-second cooldown.
	    /// </summary>
	    public BoxCollider m_RefreshCol = null;
	    public UISprite m_RefreshSprite = null;
	    public UILabel m_RefreshLabel = null;
	    /// <summary>
	    /// Shown only when the current ranking list is empty; SetAIList puts the "no players"
	    /// message in it.
	    /// </summary>
	    public UILabel m_EmptyLabel = null;
	    /// <summary>
	    /// Its count sets how many per-tag ranking lists the UserAIList cache holds.
	    /// </summary>
	    public List<GameObject> MatchAIToggleObjList = null;
	    /// <summary>
	    /// Labels come in pairs per tag; Awake gives both labels of pair k the number k + 1.
	    /// </summary>
	    public List<UILabel> MatchAIToggleLabelList = null;
        /// <summary>
        /// Label handed to the top menu's shop guide and to the shop guide popup, and moved down
        /// when the tutorial button is shown.
        /// </summary>
        public UILabel m_ShopGuideLeftTimeLabel = null;

        /// <summary>
        /// Shown by SetMapListObjectEconomy outside the Korea service target when the arena number
        /// is below 2.
        /// </summary>
        public GameObject TutorialButtonObj;
	    public UILabel m_ArenaRankInfo;

	    [Header("SeasonRank")]
	    public GameObject m_RankObj;
	    /// <summary>
	    /// Holds the total rank number; CreateContents hides it when the rank is -1 and switches
	    /// the label below between the "unranked" and rank-suffix strings.
	    /// </summary>
	    public UILabel m_TotalRankInfo = null;
	    public UILabel m_TotalRankLabel = null;

	    [Space]
	    public UIGrid m_EventGrid;
	    public List<UISprite> m_EventSpriteList = null;
	    public List<UILabel> m_EventLabelList = null;
	    public List<DOTweenAnimation> m_EventTweenList = null;
	    public List<GameObject> m_EventObjList = null;

	    /// <summary>
	    /// Nickname remembered by OnClickInviteFriend for the toast shown when the invite succeeds.
	    /// </summary>
	    private string m_TargetNickName = string.Empty;
	    /// <summary>
	    /// Tweens of the banners currently shown, in slot order. CheckLeftTime removes entries as
	    /// events close, OnClickEventTween reads entry 0, and DestroyContents rewinds every one.
	    /// </summary>
	    private List<DOTweenAnimation> m_ActiveTweenList = new List<DOTweenAnimation>();

	    [Space]
	    public GameObject InfoBtnObj = null;

	    /// <summary>
	    /// Room key typed by the player; OnClickSearchRoom sends its value to request a game to
	    /// watch.
	    /// </summary>
	    public UIInput WatchingInput = null;
	    /// <summary>
	    /// Next map name and countdown, shown only with the today's-map system and driven by
	    /// LeftNextMapTime.
	    /// </summary>
	    public UILabel NextMapName = null;
	    public UILabel NextMapLeftTime = null;

	    public UILabel m_TodayMapTitleLabel = null;
	    public Transform m_GuideBtnTrans = null;
	    
	    // ========================================= //
	    int m_Tag;
	    /// <summary>
	    /// User id of the chosen AI opponent. StartAI sets it, GameStart resets it to 0 in normal
	    /// mode, and StartGame refuses a match against the player's own id.
	    /// </summary>
	    long SelectedID;
		/// <summary>
		/// Raised on matching failure (and on any cancel in the editor); SetActiveWaitPopup(false)
		/// lowers it again in normal mode.
		/// </summary>
		bool m_MatchingFailed = false;
		/// <summary>
		/// Ranking lists cached per tag; a null entry means "not fetched". OnClickRefreash nulls
		/// the current tag to force a new request, and empty results are never stored.
		/// </summary>
		private List<UserAIList>[] UserAIList = null;
		/// <summary>
		/// These four handles belong to coroutines run on the shared CoroutineManager, which this
		/// object's StopAllCoroutines does not reach. That is why each one is kept and stopped on
		/// its own in DestroyContents, StartToConnect and before restarts.
		/// </summary>
		private Coroutine m_Coroutine;
		private Coroutine m_EventCoroutine;
		private Coroutine m_LeftTimeCoroutine;
		private Coroutine m_MapLeftTimeCoroutine;
		/// <summary>
		/// Points at the live menu from OnCreate until DestroyContents.
		/// </summary>
		public static LobbyUI_PvpMenu Instance = null;
		/// <summary>
		/// Battle count returned by the AI info request. ChangeMode requests it again while it is
		/// 0, and OnClickSelectUserAi asks for confirmation once it reaches the reward limit.
		/// </summary>
		private int m_AIRewardLimitCnt;
		int m_TimeLeft;
		/// <summary>
		/// True while AI mode is shown (SetPvPInfo(false)); BackButton then returns to normal mode
		/// instead of leaving.
		/// </summary>
		bool simulationMode = false;
		/// <summary>
		/// Player id used by the last friend action or info request; FriendRejectCallBack and
		/// SetDisplay update that player's friendRequest in the cached list.
		/// </summary>
		long m_TargetId;
	    private LobbyUI_TopMenu TopMenu;
	    /// <summary>
	    /// Raised by OnMatchingFailedCallback and used once by OnClickWaitPopupCancel, which
	    /// reports an arena cancel and lowers it.
	    /// </summary>
	    bool adbrixMatchFailed = false;

	    /// <summary>
	    /// The strings ending in 10 are this season's bankruptcy, monopoly and decision texts;
	    /// SetPvPInfo copies them back into the labels on each mode change.
	    /// </summary>
	    private string m_BankruptcyCountString10 = null;
	    private string m_MonopolyCountString10 = null;
	    private string m_ByDecisionCountString10 = null;
	    private string m_BankruptcyCountString = null;
	    private string m_MonopolyCountString = null;
	    private string m_ByDecisionCountString = null;
	    
	    private void Awake()
	    {
		    // One cache entry per AI toggle. Each entry starts null, so the first visit to a tag
		    // sends a request.
		    UserAIList = new List<global::UserAIList>[MatchAIToggleObjList.Count];
		    int n = 0;
		    for (int i = 0; i < MatchAIToggleLabelList.Count; i++)
		    {
			    // n advances on every even index, so labels 0 and 1 get 1, labels 2 and 3 get 2,
			    // and so on.
			    if (i % 2 == 0) { n = (i / 2) + 1; }
			    MatchAIToggleLabelList[i].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,459), n);
		    }
	    }

	    private void Start()
	    {
		    // The AI description is formatted with the AI reward limit from the system table.
		    m_AIDescLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2,21)
			    , SingletonGO<TableMGR>.Instance.SystemInfoData.GetAIpvpPlayerRewardLimit.val
		    );
		    
		    // Starts in normal mode, which also hides the AI-only objects.
		    this.SetPvPInfo(true);
		    InfoBtnObj.SetActive(AppSettings.Instance.ActivateNaverCafePlug);

		    bool isUseMapSystem = SingletonGO<AppMGR>.Instance.UseTodaysMapSystem;
		    NextMapName.gameObject.SetActive(isUseMapSystem);
		    NextMapLeftTime.gameObject.SetActive(isUseMapSystem);
		    m_TodayMapTitleLabel.gameObject.SetActive(isUseMapSystem);
		    // The two layouts below are fixed positions for the guide button, arena sprite, arena
		    // label and stage name; the today's-map layout moves the arena group to the top of the
		    // screen.
		    if (isUseMapSystem == true)
		    {
				m_GuideBtnTrans.localPosition = new Vector3(-84f, 202f, 0f);
				m_ArenaSprite.transform.localPosition = new Vector3(306, 280f, 0f);
				m_ArenaLabel.transform.localPosition = new Vector3(43.5f, 0f, 0f);
				m_EconomyStageName.transform.localPosition = new Vector3(0f, -170f, 0f);
		    }
		    else
		    {
				m_GuideBtnTrans.localPosition = new Vector3(367f, 129f, 0f);
				m_ArenaSprite.transform.localPosition = new Vector3(90, 41f, 0f);
				m_ArenaLabel.transform.localPosition = new Vector3(43.5f, -197f, 0f);
				m_EconomyStageName.transform.localPosition = new Vector3(0f, 33f, 0f);
		    }
		   
	    }

	    void OnDestroy()
	    {
		    // Teardown also runs here, so the shared coroutines stop and the tweens rewind even
		    // when the object is destroyed without the view manager.
		    DestroyContents();
	    }

	    private void OnEnable()
	    {
		    // Subscribes on enable and unsubscribes in OnDisable, so the static event holds this
		    // handler only while the menu is active and never more than once.
		    SocketMGR.OnEnterIngame += OnRightBefor_EnterInGame;
	    }

	    private void OnDisable()
	    {
		    SocketMGR.OnEnterIngame -= OnRightBefor_EnterInGame;
	    }

	    void GuideRewardReturnCallBack(Dictionary<string, object> dic)
	    {
		    // Runs when the grow-guide reward popup closes: opens the grow guide popup at depth
		    // 100, then lowers IsDontCreateContents, which OnCreate raised when it showed the
		    // reward popup.
		    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
			    Global.AssetBundlePathes.Ui_Prefab_Popup,
			    "UI_GrowGuide",
			    SingletonGO<CamMGR>.Instance.GetDepth100(),//depth
			    null,
			    null,
			    null,
			    false
		    );
		    IsDontCreateContents = false;
	    }

	    IEnumerator WaitAlert()
	    {
		    // Polls once per frame until the top menu has loaded its grow data, since
		    // ShopGuideSetting reads it.
		    yield return new WaitUntil(() => TopMenu.m_GrowdataList != null);
		    TopMenu.ShopGuideSetting(m_ShopGuideLeftTimeLabel);
	    }

	    public void OnClickShopGuidePopUp()
	    {
		    // The guide index is copied into ThisResultGame; a non-zero index opens the shop guide
		    // popup, with IsDontCreateContents raised only while the popup loads.
		    var guideIdx = TopMenu.m_Growdata.growIdx;
		    SingletonGO<UserAccount>.Instance.ThisResultGame.Guide = guideIdx;
		    if (guideIdx != 0)//성장이펙트 재생 후 가이드 창 닫혀있으면 띄워주기
		    {
			    IsDontCreateContents = true;
			    var popup =
				    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup,
					    "UI_ShopGuide",
					    GameCommon.m_UiCenter,
					    null,
					    null,
					    null,
					    false) as UIPopupShopGuide;
			    popup.LeftTimeLabel = m_ShopGuideLeftTimeLabel;
			    IsDontCreateContents = false;
		    }
		    // The top menu depth is reset to this panel's depth whether or not a popup opened.
		    SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);
	    }

	    private void CheckReturnCallBack(Dictionary<string, object> dic)
	    {
		    // Result handler of the deck info popup. A "return_pvp_character_deck" result with the
		    // direct flag set closes this menu toward the character screen. A
		    // "return_character_deck_change" result refreshes the character and forwards two
		    // change flags to this view's own caller.
		    if (dic != null)
		    {
			    if (dic.ContainsKey("return_pvp_character_deck") == true)
			    {
				    if (dic.ContainsKey("return_character_menu_direct") == true)
				    {
					    bool isGoCharacterMenu = (bool)dic["return_character_menu_direct"];
					    if (isGoCharacterMenu == true)
					    {
						    m_IsCharacterDirect = true;
						    OnClickPvpMenuClose();
					    }
				    }
			    }
			    else if (dic.ContainsKey("return_character_deck_change") == true)
			    {
				    SetCharacterInfo();

				    Dictionary<string, object> returnDic = new Dictionary<string, object>();
				    returnDic.Add("return_character_change", true);
				    returnDic.Add("return_nonview_change", true);
				    IntentReturn = returnDic;

				    if (OnIntentResultCallBack != null)
				    {
					    OnIntentResultCallBack(returnDic);
				    }
			    }

			    // Any non-null result consumes the pending Intent.
			    Intent = null;
		    }
	    }

	    public void OnClickPvpMenuClose()
	    {
		    // Back-key use is locked during server requests, so a close press then does nothing.
		    if (AllowBackKey == true)
		    {
			    BackButton();
		    }
	    }

        public override void OnCreate(String assetName)
	    {
		    // Instance is set before base.OnCreate runs, so code reached from the base setup can
		    // already find this menu.
		    Instance = this;
		    base.OnCreate(assetName);

			if (watchingButton != null)
			{
				bool active = Application.isEditor || SingletonGO<UserAccount>.Instance.UserLogin.IsOperator == 1;
				watchingButton.SetActive(active);
			}

		    if (replayButton != null)
		    {
			    bool active = Application.isEditor || AppSettings.Instance.MarketKind == AppSettings.eMarketKind.ReplayClient;
			    replayButton.SetActive(active);
		    }

		    if (TopMenu == null)
		    {
			    TopMenu = SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu;
		    }

		    TopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);

		    // A pending grow guide (non-zero index) opens a popup right away. Type 1 shows the
		    // guide's rewards and leads to the grow guide popup through GuideRewardReturnCallBack;
		    // any other type shows the shop guide.
		    var guideIdx = SingletonGO<UserAccount>.Instance.ThisResultGame.Guide;
		    if (guideIdx != 0)
		    {
                TopMenu.OnMoveAlertPopup();
                IsDontCreateContents = true;
			    var guideInfo = SingletonGO<TableMGR>.Instance.GrowGuideInfoData.FindByIndex(guideIdx);
			    if (guideInfo.GuideType == 1)
			    {
				    //Show_GrowGuide_RewardItem popup
				    List<Item> rewardList = new List<Item>();
				    // A reward index of -1 marks an empty slot: with only the first filled, the
				    // list holds one item, and with both at -1 it is empty.
				    if (guideInfo.GuideRewardOneIdx != -1)
				    {
					    Item item = new Item();
					    item.ItemIdx = guideInfo.GuideRewardOneIdx;
					    item.ItemType = guideInfo.GuideRewardOneType;
					    item.ItemCount = guideInfo.GuideRewardOneCnt;
					    rewardList.Add(item);
				    }
				    if (guideInfo.GuideRewardTwoIdx != -1)
				    {
					    Item item = new Item();
					    item.ItemIdx = guideInfo.GuideRewardTwoIdx;
					    item.ItemType = guideInfo.GuideRewardTwoType;
					    item.ItemCount = guideInfo.GuideRewardTwoCnt;
					    rewardList.Add(item);
				    }
				    var popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby
					    , "panel(main_ui_reward_item)"
					    , null
					    , null
					    , GuideRewardReturnCallBack
					    , null
					    , false
				    ) as MainUI_Reward_Item;
				    string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 399);
				    popup.InitItemReward(rewardList, 1, title);
			    }
			    else
			    {
				    var popup =
					    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup,
						    "UI_ShopGuide",
						    GameCommon.m_UiCenter,
						    null,
						    null,
						    null,
						    false) as UIPopupShopGuide;
				    popup.LeftTimeLabel = m_ShopGuideLeftTimeLabel;
			    }
		    }

		    // Each toggle is unticked and its handler run, so SetStartItemCheck drops the item
		    // from StartItemList; CreateContents ticks again the ones still in that list.
		    for (int i = 0; i < m_ToggleStartItemButtonRoot.Count; i++)
		    {
			    m_ToggleStartItemButtonRoot[i].Set(false);
			    OnClickStartItemToggle(m_ToggleStartItemButtonRoot[i].gameObject);
		    }

		    StartCoroutine(WaitAlert());

			// Rule 0 is the default selection on open.
			SetGameRuleSetting(0);
		    // Input stays locked until ChestReadyCallBack answers the chest request below.
		    UICamera.ignoreAllEvents = true;
		    AllowBackKey = false;
		    WebRequest.ChestReady(ChestReadyCallBack);

		    UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterVersus();

		    UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkBattleRoom);

        }

		public override void DestroyContents()
		{
			// Clears the static reference first, then stops the shared coroutines through the
			// manager, but only while that manager still exists.
			Instance = null;
			if (MonoSingleton<CoroutineManager>.Instance != null)
			{
				if (m_Coroutine != null)
				{
					MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_Coroutine);
				}

				if (m_LeftTimeCoroutine != null)
				{
					MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_LeftTimeCoroutine);
				}

				if (m_EventCoroutine != null)
				{
					MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_EventCoroutine);
				}

				if (m_MapLeftTimeCoroutine != null)
				{
					MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_MapLeftTimeCoroutine);
				}

			}
			// Stops coroutines run on this object itself, such as GameStart, SizeupCor and the
			// wait countdown.
			StopAllCoroutines();

			m_Coroutine = null;
			m_LeftTimeCoroutine = null;
			m_EventCoroutine = null;
			m_MapLeftTimeCoroutine = null;

			// Rewinding puts each event banner back at its start position.
			for (int i = 0; i < m_ActiveTweenList.Count; i++)
			{
				m_ActiveTweenList[i].DORewind();
			}

		    // The return intent tells the caller the versus menu closed, whether it is heading
		    // straight to the character screen, and, only in that case, whether AI mode was
		    // active.
		    Dictionary<string, object> returnDic = new Dictionary<string, object>();
		    returnDic.Add("return_pvp_menu", true);
		    returnDic.Add("return_character_direct_menu", m_IsCharacterDirect);
		    if (m_IsCharacterDirect == true)
		    {
			    returnDic.Add("return_current_mode", MatchAIObjList[1].activeSelf);
		    }
		    IntentReturn = returnDic;
		}
        public override void CreateContents()
	    {
		    // Without the 3D earth, the plain and adventure backgrounds are hidden each time the
		    // contents build, even when the build stops early below.
		    if (LobbySceneController.Instance.IsUseEarth3D() == false)
		    {
			    var ls = LobbySceneController.Instance;
			    ls.PlainBGSetActive(false);
			    ls.AdventureEarthBgSetActive(false);
		    }

		    // Consumes a skip request left by VersusStart, so returning from the deck screens
		    // keeps the current state.
		    if (m_IsCreatContent == false)
		    {
			    m_IsCreatContent = true;
			    return;
		    }

		    SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true);
		    m_IsCheckPvpPointIconCheck = true;
		    m_IsCharacterDirect = false;

		    // Intent keys are handled in a fixed order: mode, current map, remaining time, next
		    // map (restarting the countdown), then "IsPlaying", which returns early without
		    // consuming the intent, then rankings and event banners.
		    if (Intent != null)
		    {
			    if (Intent.ContainsKey("current_mode") == true)
			    {
				    bool currentModeIsEnterprise = (bool)Intent["current_mode"];
				    if (currentModeIsEnterprise == true)
				    {
					    ChangeMode();
				    }
			    }
			    if (Intent.ContainsKey("CurrentMapIdx") == true)
			    {
				    // The app manager's current map is only written when it differs from the
				    // intent's value.
				    m_CurrentMapIdx = (int)Intent["CurrentMapIdx"];
				    if (SingletonGO<AppMGR>.Instance.CurrentMapIdx != m_CurrentMapIdx)
				    {
					    SingletonGO<AppMGR>.Instance.CurrentMapIdx = m_CurrentMapIdx;
				    }
			    }
			    if (Intent.ContainsKey("RemainTime") == true)
			    {
				    // RemainTime is set before NextMapIdx is handled, because the countdown
				    // started there reads m_RemainTime at once.
				    m_RemainTime = (int)Intent["RemainTime"];
			    }
			    if (Intent.ContainsKey("NextMapIdx") == true)
			    {
				    m_NextMapIdx = (int)Intent["NextMapIdx"];

				    if (m_MapLeftTimeCoroutine != null)
				    {
					    MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_MapLeftTimeCoroutine);
				    }
				    bool isUseMapSystem = SingletonGO<AppMGR>.Instance.UseTodaysMapSystem;
				    if (isUseMapSystem == true)
				    {
					    m_MapLeftTimeCoroutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(LeftNextMapTime());
				    }
			    }
			    if (Intent.ContainsKey("IsPlaying") == true)
			    {
				    // While a game is in progress, only the map objects refresh; stats, character
				    // and start items are left as they are.
				    m_IsPlaying = true;
				    SetMapListObject();
				    return;
			    }
			    if (Intent.ContainsKey("TotalRanking") == true)
			    {
				    // A rank of -1 means unranked: the number is hidden and the label shows the
				    // "unranked" string; otherwise the rank-suffix string is shown next to the
				    // number.
				    var totalRanking = (int)Intent["TotalRanking"];
				    var arenaRanking = (int)Intent["ArenaRanking"];
				    
				    string rankInfo = string.Empty;
				    if (arenaRanking == -1)
				    {
					    rankInfo = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2,28);
				    }
				    else
				    {
					    rankInfo = string.Format("{0}{1}", arenaRanking
						    , SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI,112));
				    }

				    if (totalRanking == -1)
				    {
					    m_TotalRankInfo.gameObject.SetActive(false);
					    m_TotalRankLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 28);
				    }
				    else
				    {
					    m_TotalRankInfo.gameObject.SetActive(true);
					    m_TotalRankLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 112);
				    }
				    m_TotalRankInfo.text = totalRanking.ToString();
			    }
			    if (Intent.ContainsKey("EventList") == true)
			    {
				    List<EventInfo> eventList = Intent["EventList"] as List<EventInfo>;
				    List<double> LeftTimeList = new List<double>();
				    // The active tween list is rebuilt from the events of this intent only.
				    m_ActiveTweenList.Clear();
				    for (int i = 0; i < m_EventSpriteList.Count; i++)
				    {
					    // Slots beyond the event count are hidden, so with 2 events and 3 slots,
					    // slot 2 is switched off.
					    if (i < eventList.Count)
					    {
						    m_EventObjList[i].gameObject.SetActive(true);
						    // The times parse as "HHmmss" on today's date; the seconds left are
						    // close time minus server time, so close "183000" against a server
						    // time of 17:00:00 the same day gives 5400.
						    DateTime openTime = DateTime.ParseExact(eventList[i].OpenTime, "HHmmss", null);
						    DateTime closeTime = DateTime.ParseExact(eventList[i].CloseTime, "HHmmss", null);
						    LeftTimeList.Add((closeTime - SingletonGO<UserAccount>.Instance.m_ServerTime).TotalSeconds);
						    // Types 100 and 111 show "name (HH:MM~HH:MM)", e.g. open 090000 and
						    // close 183000 give "name (09:00~18:30)"; type 110 shows the name
						    // only. Any other type keeps the slot's previous sprite and text.
						    switch (eventList[i].EvtType)
						    {
						    case 100:
							    m_EventSpriteList[i].spriteName = "img_event_freebattle";
							    m_EventLabelList[i].text = string.Format("{0} ({1}:{2}~{3}:{4})",
								    eventList[i].EvtName,
								    openTime.Hour.ToString("D2"),
								    openTime.Minute.ToString("D2"),
								    closeTime.Hour.ToString("D2"),
								    closeTime.Minute.ToString("D2")
							    );
							    break;
						    case 110:
							    m_EventSpriteList[i].spriteName = "img_event_fever";
							    m_EventLabelList[i].text = eventList[i].EvtName;
							    break;
						    case 111:
							    m_EventSpriteList[i].spriteName = "img_event_gold";
							    m_EventLabelList[i].text = string.Format("{0} ({1}:{2}~{3}:{4})",
								    eventList[i].EvtName,
								    openTime.Hour.ToString("D2"),
								    openTime.Minute.ToString("D2"),
								    closeTime.Hour.ToString("D2"),
								    closeTime.Minute.ToString("D2")
							    );
							    break;
						    }
						    // The forward-play coroutine is restarted for each shown event, so
						    // only one runs, and after two seconds it plays every active tween.
						    m_ActiveTweenList.Add(m_EventTweenList[i]);
						    if (m_EventCoroutine != null)
						    {
							    MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_EventCoroutine);
						    }
						    m_EventCoroutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(WaitForward());
					    }
					    else
					    {
						    m_EventObjList[i].gameObject.SetActive(false);
					    }
				    }

				    if (m_LeftTimeCoroutine != null)
				    {
						MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_LeftTimeCoroutine);
				    }
				    // One countdown handles all shown events; its list lines up with the active
				    // tweens by position.
				    m_LeftTimeCoroutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(CheckLeftTime(LeftTimeList));
				    m_EventGrid.Reposition();
			    }

			    // Consuming the intent stops the same keys from being applied again on the next
			    // build.
			    this.Intent = null;
		    }

	        this.m_PvPInfo = SingletonGO<UserAccount>.Instance.UserPvpInfo;
		    // Items already chosen in the account are ticked again, and their handlers re-check
		    // money and keep the list without duplicates.
		    if (SingletonGO<UserAccount>.Instance.StartItemList.Count > 0)
		    {
				for (int i = 0; i < SingletonGO<UserAccount>.Instance.StartItemList.Count; i++)
				{
					switch (SingletonGO<UserAccount>.Instance.StartItemList[i])
					{
						case 100001:
							m_ToggleStartItemButtonRoot[0].Set(true);
							OnClickStartItemToggle(m_ToggleStartItemButtonRoot[0].gameObject);
							break;
						case 100002:
							m_ToggleStartItemButtonRoot[1].Set(true);
							OnClickStartItemToggle(m_ToggleStartItemButtonRoot[1].gameObject);
							break;
						case 100003:
							m_ToggleStartItemButtonRoot[2].Set(true);
							OnClickStartItemToggle(m_ToggleStartItemButtonRoot[2].gameObject);
							break;
					}
				}				
		    }

		    // Stats need m_PvPInfo assigned just above; the map objects need the map index taken
		    // from the intent.
		    SetPlayerPvPInfo();
		    SetCharacterInfo();
		    SetMapListObject();

	        this.OnPvpMapCenterFinishedCallBack();
		    
		    // The start-item table is searched by item index; each found entry supplies the pay
		    // count shown on its cost label.
		    CStartItemInfo diceItemInfo = SingletonGO<TableMGR>.Instance.StartItemInfoData.FindFromItemIndex(100001);
		    CStartItemInfo goldItemInfo = SingletonGO<TableMGR>.Instance.StartItemInfoData.FindFromItemIndex(100002);
		    CStartItemInfo ultItemInfo = SingletonGO<TableMGR>.Instance.StartItemInfoData.FindFromItemIndex(100003);

		    var money = ComUtils.GetComma(goldItemInfo.PayItemCnt);
		    var preferenceMoney = ComUtils.GetComma(ultItemInfo.PayItemCnt);
		    
		    m_DiceCritical.text = ComUtils.GetComma(diceItemInfo.PayItemCnt);
		    m_StartMoney.text = money;
		    m_Preference.text = preferenceMoney;

			// Tutorial unlocks are nested thresholds on total battles: with the conditions at 3,
			// 10 and 20 and 12 battles, the arena and story steps run but the challenge step does
			// not.
			if (!m_IsPlaying && SingletonGO<UserAccount>.Instance.ThisResultGame.Guide == 0)
			{
				int pvpCount = SingletonGO<UserAccount>.Instance.UserPvpInfo[0].pvpCnt;
	            if (pvpCount >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetSocialOpenCondition.val) // 아레나 언락
	            {
					UnityHelper.MonoSingleton<TutorialManager>.Instance.StartArenaOne();
		            if (pvpCount >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetStoryOpenCondition.val) // 스토리 모드 언락
		            {
						UnityHelper.MonoSingleton<TutorialManager>.Instance.OpenStory();
	                    if (pvpCount >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetChallengeOpenCondition.val) // 도전 모드 언락
		                {
							UnityHelper.MonoSingleton<TutorialManager>.Instance.OpenChallenge();
		                }
	                }
	            }
			}
		}

	    /// <summary>
	    /// Current map, next map and seconds until the rotation, set from the intent or from
	    /// ResponseCurrentMapPvp.
	    /// </summary>
	    private int m_CurrentMapIdx;
	    private int m_NextMapIdx;
	    private int m_RemainTime;
	    
	    IEnumerator LeftNextMapTime()
	    {
		    // A negative next map index means no rotation is scheduled: the name label is hidden
		    // and no countdown runs.
		    if (m_NextMapIdx < 0)
		    {
			    if (NextMapName.gameObject.activeSelf == true)
			    {
				    NextMapName.gameObject.SetActive(false);
			    }
			    yield break;
		    }

		    if (NextMapName.gameObject.activeSelf == false)
		    {
			    NextMapName.gameObject.SetActive(true);
		    }


			// The next map's name is formatted into the "next map" string from the UI table.
			var pvpMapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromMapIdx(m_NextMapIdx);

			var textFormat = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2,350);
			var textContent = SingletonGO<StrMGR>.Instance.GetString(pvpMapInfo.MapNameStrIdx);

		    NextMapName.text = string.Format(textFormat, textContent);

		    // The field itself counts down once per second, so 65 shows 65, 64, and so on; the
		    // request below is sent only when it reaches 0, and a value already at 0 or less sends
		    // it at once.
		    while (m_RemainTime > 0)
		    {
			    NextMapLeftTime.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 205), ComUtils.GetFormatTimeLeft(m_RemainTime));
			    yield return new WaitForSeconds(1f);
			    m_RemainTime--;
		    }

		    // Input is locked until ResponseCurrentMapPvp, which starts this coroutine again with
		    // the new values, so the countdown follows each map rotation.
		    UICamera.ignoreAllEvents = true;
		    AllowBackKey = false;
		    WebRequest.PVPCurrentMap(ResponseCurrentMapPvp);
	    }

	    void ResponseCurrentMapPvp(WebResponse.ResponseData response)
	    {
		    // Input is unlocked on both outcomes; on failure the countdown is not restarted and
		    // the next-map label keeps its last text.
		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;
		    if (response.Success == true)
		    {
				WebResponseCurrentMap map = WebResponseCurrentMap.Create(response);
			    m_CurrentMapIdx = map.CurrentMapIdx;
			    m_RemainTime = map.RemainTime;
			    m_NextMapIdx = map.NextMapIdx;
			    
			    // Only the economy map display depends on the current map, so only it is
			    // refreshed.
			    SetMapListObjectEconomy();
				
			    if (m_MapLeftTimeCoroutine != null)
			    {
				    MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_MapLeftTimeCoroutine);
				    
			    }
			    m_MapLeftTimeCoroutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(LeftNextMapTime());
		    }
	    }

	    IEnumerator WaitForward()
	    {
		    // Banners wait two seconds and then slide in; OnClickEventTween stops this wait if the
		    // player taps first.
		    yield return new WaitForSeconds(2f);
		    for (int i = 0; i < m_ActiveTweenList.Count; i++)
		    {
			    m_ActiveTweenList[i].DOPlayForward();
		    }
		    m_EventCoroutine = null;
	    }

	    IEnumerator CheckLeftTime(List<double> LeftTimeList)
	    {
		    // eventIdxList keeps the banner slot index for each remaining timer, so after removals
		    // the right slot is still hidden.
		    List<int> eventIdxList = new List<int>();
		    for (int k = 0; k < LeftTimeList.Count; k++)
		    {
			    eventIdxList.Add(k);
		    }
		    while (LeftTimeList.Count > 0)
		    {
			    for (int i = 0; i < LeftTimeList.Count; i++)
			    {
				    // Timers drop by one before the first one-second wait, so an event with 1
				    // second or less left is hidden on the first pass.
				    LeftTimeList[i]--;
				    if (LeftTimeList[i] <= 0)
				    {
					    m_EventObjList[eventIdxList[i]].gameObject.SetActive(false);
					    m_EventGrid.Reposition();
					    // The timer, its slot index and its tween are removed at the same position
					    // to keep the three lists aligned; i is stepped back so the entry that
					    // moves into this place is also checked.
					    LeftTimeList.RemoveAt(i);
					    eventIdxList.RemoveAt(i);
					    m_ActiveTweenList.RemoveAt(i);
					    i--;
				    }
			    }
			    yield return new WaitForSeconds(1f);
		    }
	    }

	    public void OnClickEventTween()
	    {
		    // A tap cancels the pending automatic slide-in before deciding the direction.
		    if (m_EventCoroutine != null)
		    {
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_EventCoroutine);
			    m_EventCoroutine = null;
		    }
		    // Entry 0 decides for all banners: if it sits at its end x, every tween plays
		    // backwards, otherwise forwards. This reads index 0, so at least one banner has to be
		    // active.
		    if (m_ActiveTweenList[0].transform.localPosition.x == m_ActiveTweenList[0].endValueV3.x)
		    {
			    for (int i = 0; i < m_ActiveTweenList.Count; i++)
			    {
				    m_ActiveTweenList[i].DOPlayBackwards();
			    }
		    }
		    else
		    {
			    for (int i = 0; i < m_ActiveTweenList.Count; i++)
			    {
				    m_ActiveTweenList[i].DOPlayForward();
			    }
		    }
	    }

	    public void OnClickDetailScore()
	    {
		    // Clicks while the frame is between 180 and 330 high are ignored, so a running resize
		    // cannot be reversed halfway.
		    if (m_FrameSprite.localSize.y <= 180)
		    {
			    m_RankObj.SetActive(false);
			    StartCoroutine(SizeupCor(true));
		    }
		    else if (m_FrameSprite.localSize.y >= 330)
		    {
			    m_BankruptcyCount.gameObject.SetActive(false);
			    StartCoroutine(SizeupCor(false));
		    }
	    }

	    IEnumerator SizeupCor(bool isup)
	    {
		    if (isup)
		    {
			    // The frame grows or shrinks by 10 per frame: going from 180 to 330 takes 15
			    // frames. The bankruptcy label appears only once fully open and the rank object
			    // only once fully closed.
			    while (m_FrameSprite.localSize.y < 330)
			    {
				    m_FrameSprite.height += 10;
				    yield return null;
			    }
			    m_BankruptcyCount.gameObject.SetActive(true);
		    }
		    else
		    {
			    while (m_FrameSprite.localSize.y > 180)
			    {
				    m_FrameSprite.height -= 10;
				    yield return null;
			    }
			    m_RankObj.SetActive(true);
		    }
	    }

	    private void SetPlayerPvPInfo()
	    {
		    float totalWinCnt = (float)m_PvPInfo[0].winCnt;
		    float totalBatCnt = (float)m_PvPInfo[0].pvpCnt;

		    // Win rate is wins over battles times 100, so 37 wins in 50 battles gives 74. With 0
		    // battles the float division gives NaN, which the check below replaces with 0.
		    float totalWinPercent = (float)(totalWinCnt / totalBatCnt) * 100f;
		    if (m_PvPInfo[0].pvpCnt == 0)
		    {
			    totalWinPercent = 0f;
		    }

		    UserPvpInfo lastWeek = SingletonGO<UserAccount>.Instance.UserPvpInfo[0];

            // The bracketed hex tags colour the wins and losses text, and "[-]" ends each colour.
            m_TotalWinCount.text = string.Format("[43BDE4FF]{0}[-]    [B71520FF]{1}[-]"
			    , string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 125), m_PvPInfo[0].winCnt.ToString())
			    , string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 126), m_PvPInfo[0].failCnt.ToString()));

            // Each count is formatted into the same count string from the UI table.
            m_BankruptcyCountString10 = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), m_PvPInfo[0].ruptcy.ToString());
            m_MonopolyCountString10 = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), m_PvPInfo[0].monopoly.ToString());
            m_ByDecisionCountString10 = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), m_PvPInfo[0].decision.ToString());

            m_BankruptcyCountString = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), lastWeek.ruptcy.ToString());
            m_MonopolyCountString = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), lastWeek.monopoly.ToString());
            m_ByDecisionCountString = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), lastWeek.decision.ToString());

            // 이번시즌
            m_BankruptcyCount.text = m_BankruptcyCountString10;
            m_MonopolyCount.text = m_MonopolyCountString10;
            m_ByDecisionCount.text = m_ByDecisionCountString10;

            // 지난시즌
            string _previousSeason_win = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 649), lastWeek.pvpCnt, lastWeek.winCnt);
		    // Last season's rate is worked out the same way, and shown with one decimal: 2 wins in
		    // 3 battles gives "(66.7%)".
		    float _previousTotalWin100Percent = (float)((float)lastWeek.winCnt / (float)lastWeek.pvpCnt) * 100f;

		    if (lastWeek.pvpCnt == 0)
		    {
			    _previousTotalWin100Percent = 0f;
		    }

		    m_PreviousTotalCount.text = string.Format("{0} ({1}%)", _previousSeason_win, Math.Round(_previousTotalWin100Percent, 1));

		    // The current rate is also rounded to one decimal place.
		    m_WinRateCount.text   = string.Format("{0}%", Math.Round(totalWinPercent, 1));
	        m_WinStreakCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 42), m_PvPInfo[0].arcStreak.ToString());
	    }

	    private void SetCharacterInfo()
	    {
		    // Reads the current deck from the account; the character card and its grade-based slot
		    // table decide both the icon and which slots are open.
		    UserCharCard rCurCard = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar;

		    m_DeckUsedLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 211), SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx);

		    var rCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(rCurCard.CharIdx);
		    var rCharSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(rCharCardInfo.Grade);
		    if (rCharCardInfo != null)
		    {
			    // The grade sprite name is "grade_" plus the lowercase grade string, matching the
			    // sprites used in the ranking list.
			    m_CharacterGrade.spriteName =
				    "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(rCharCardInfo.Grade).ToLower();
			    m_CharacterLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50),
				    rCurCard.Level);

			    // The icon comes from the costume: its resource index, equip grade and equip type,
			    // together with the card's grade, pick the icon name.
			    CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(rCurCard.CostumeIdx);
			    if (costumeInfo != null)
			    {
				    // 아이콘 이미지 설정.
				    string charIconString = SingletonGO<TableMGR>.Instance.ResCostumeData
					    .FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx,
						    (Global.GradeIdx)costumeInfo.EquipGrade, costumeInfo.EquipType,
						    (Global.GradeIdx)rCharCardInfo.Grade);

				    m_CharacterIcon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(charIconString);
			    }
		    }

		    Oopart[] _oparts = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserOparts;
		    CharHero[] _heros = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserHeros;
		    int[] _oopartSlotInfo = rCharSlotInfo.OopartsSlot;
		    int[] _heroSlotInfo = rCharSlotInfo.HeroSlot;

		    if (AppSettings.Instance.HideSlotSS == true)
		    {
			    OopartsDisplayArray[3].gameObject.SetActive(false);
			    HeroDisplayArray[2].gameObject.SetActive(false);
		    }

		    // For each oopart slot, an equipped part is shown when the deck has one at that index;
		    // otherwise the slot shows its limit from the slot table. Heroes follow the same rule
		    // for the first three indexes only.
		    for (int i = 0; i < OopartsDisplayArray.Length; i++)
		    {
			    if (i < _oparts.Length)
				    OopartsDisplayArray[i].SetDisplay(_oparts[i].OpartIdx, _oparts[i].Level, _oparts[i].UsageLimitTime,
					    _oopartSlotInfo[i], i, rCurCard.Level, rCurCard.CostumeIdx, true);
			    else
				    OopartsDisplayArray[i].SetLimit(_oopartSlotInfo[i], i, rCurCard.Level);


			    if (i < 3)
			    {
				    if (i < _heros.Length)
					    HeroDisplayArray[i].SetDisplay(_heros[i].HeroIdx, _heros[i].HeroLv, true);
				    else
					    HeroDisplayArray[i].SetLimit(_heroSlotInfo[i], i, rCurCard.Level);
			    }
		    }
	    }

	    private void SetMapListObject()
	    {
		    // Only the economy map is built, and the selected chapter is pinned to it.
		    SetMapListObjectEconomy();
			SetPvpMapList();
	    }

	    private void SetMapListObjectWorld()
        {
			// Fills the world war map from chapter "CHAPTER_WORLDWAR" and its stage at battle
			// point 0, and tags the map object with that chapter's id and order.
			CPvpChaperInfo worldWarInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID("CHAPTER_WORLDWAR");
	        if(worldWarInfo != null)
			{
				m_WorldWarMapChapterName.text = SingletonGO<StrMGR>.Instance.GetString(worldWarInfo.NameStrIdx); // 챕터 이름
				CPvpStageInfo stageWorldWarInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(worldWarInfo.ChapterID, 0);

	            if (stageWorldWarInfo != null)
				{
					m_WorldWarMapArenaNum.text = stageWorldWarInfo.StageLV.ToString();
	                m_WorldWarMapStageName.text = SingletonGO<StrMGR>.Instance.GetString(stageWorldWarInfo.NameStrIdx);

					CPvpStageResInfo resInfo = SingletonGO<TableMGR>.Instance.GetPvpStageResInfoByIdx(stageWorldWarInfo.StageIDX);
					if(resInfo != null)
					{
						m_WorldWarMapIcon.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(resInfo.MapFileName);
					}
				}

				DataUI_Pvp_Chapter chapterData = m_WorldWarMap.GetComponent<DataUI_Pvp_Chapter>();
				chapterData.m_ChapterId = worldWarInfo.ChapterID;
				chapterData.m_ChapterOrderIdx = worldWarInfo.ChapterOrder;

			}

        }

	    private void SetMapListObjectGod()
	    {
			// Fills the god war map from chapter "CHAPTER_GODWAR" the same way: stage at battle
			// point 0, its name, arena number and icon, then tags the map object with the chapter.
			CPvpChaperInfo worldHeroInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID("CHAPTER_GODWAR");
			if(worldHeroInfo != null)
			{
				m_GodWarMapChapterName.text = SingletonGO<StrMGR>.Instance.GetString(worldHeroInfo.NameStrIdx); // 챕터 이름
				
				CPvpStageInfo stageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(worldHeroInfo.ChapterID, 0);

				if (stageInfo != null)
				{
					m_GodWarMapArenaNum.text = stageInfo.StageLV.ToString(); // 경기장 번호
					m_GodWarMapStageName.text = SingletonGO<StrMGR>.Instance.GetString(stageInfo.NameStrIdx); // 맵 이름

					CPvpStageResInfo resInfo = SingletonGO<TableMGR>.Instance.GetPvpStageResInfoByIdx(stageInfo.StageIDX);
					if (resInfo != null)
					{
						m_GodWarMapIcon.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(resInfo.MapFileName);
					}
				}

				DataUI_Pvp_Chapter chapterData = m_GodWarMap.GetComponent<DataUI_Pvp_Chapter>();
				chapterData.m_ChapterId = worldHeroInfo.ChapterID;
				chapterData.m_ChapterOrderIdx = worldHeroInfo.ChapterOrder;
			}
            
	    }

	    private void SetMapListObjectEconomy()
	    {
		    // Without the "CHAPTER_WORLDHERO" chapter the whole economy display is left unchanged.
		    CPvpChaperInfo worldHeroInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID("CHAPTER_WORLDHERO");
		    if (worldHeroInfo == null)
		    {
			    return;
		    }
		    var ptBattle = SingletonGO<UserAccount>.Instance.UserPvpInfo[0].ptBattle;
		    CPvpStageInfo stageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(worldHeroInfo.ChapterID, ptBattle); // 기존 배틀포인트(ptEnterprise) 대신 경제전 배틀포인트(ptBattle)로 변경

		    #region 현재 스테이지 보여주기

		    // With the today's-map system the name and icon come from the current map; otherwise
		    // they come from the stage reached with the player's battle points. The arena number
		    // always comes from the stage.
		    bool isMapSystem = SingletonGO<AppMGR>.Instance.UseTodaysMapSystem;
		    var mapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromMapIdx(m_CurrentMapIdx);
		    int stageNameStrIdx = isMapSystem == true ? mapInfo.MapNameStrIdx : stageInfo.NameStrIdx;
		    int stageArenaNum = stageInfo.StageLV;
		    // Outside the Korea service target, arena 0 or 1 shows the tutorial button and moves
		    // the shop guide label down to make room.
		    if (AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Korea && stageArenaNum < 2)
		    {
			    TutorialButtonObj.SetActive(true);
			    m_ShopGuideLeftTimeLabel.transform.localPosition = new Vector2(m_ShopGuideLeftTimeLabel.transform.localPosition.x, -221f);
		    }

		    // Arena 0 shows the two marble house blocks over the three-player and team options;
		    // any higher arena hides them.
		    if (stageArenaNum > 0)
		    {
			    if (m_MarbleHouseThreeBlock != null)
			    {
				    m_MarbleHouseThreeBlock.SetActive(false);
			    }
			    if (m_MarbleHouseTeamBlock != null)
			    {
				    m_MarbleHouseTeamBlock.SetActive(false);
			    }
		    }
		    else
		    {
			    if (m_MarbleHouseThreeBlock != null)
			    {
				    m_MarbleHouseThreeBlock.SetActive(true);
			    }
			    if (m_MarbleHouseTeamBlock != null)
			    {
				    m_MarbleHouseTeamBlock.SetActive(true);
			    }
		    }
		    
		    m_EconomyStageName.text = SingletonGO<StrMGR>.Instance.GetString(stageNameStrIdx);

		    if (isMapSystem == true)
		    {

			    if (mapInfo != null)
			    {
				    CPvpMapResInfo resInfo = SingletonGO<TableMGR>.Instance.PvpMapResInfoData.FindFromMapIdx(mapInfo.MapIdx);
				    if (resInfo != null)
				    {
					    m_EconomyWarMapIcon.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(resInfo.MapFileName);
				    }
			    }
		    }
		    else
		    {
			    if (stageInfo != null)
			    {
				    CPvpStageResInfo resInfo = SingletonGO<TableMGR>.Instance.GetPvpStageResInfoByIdx(stageInfo.StageIDX);
				    if (resInfo != null)
				    {
					    m_EconomyWarMapIcon.mainTexture =
						    ComUtils.AssetBundles.GetVersusMapIcon<Texture>(resInfo.MapFileName);
				    }
			    }
		    }
		    #endregion

		    // The economy map object carries the chapter id and order that StartToConnect and
		    // RequestAbleStartItem later read.
		    DataUI_Pvp_Chapter chapterData = m_EconomyWarMap.GetComponent<DataUI_Pvp_Chapter>();
		    chapterData.m_ChapterId = worldHeroInfo.ChapterID;
		    chapterData.m_ChapterOrderIdx = worldHeroInfo.ChapterOrder;

            // 배틀포인트, 아레나
            if (stageArenaNum > 0)
            {
	            // From arena 1 upward the label reads the arena text followed by the number in
	            // orange; at arena 0 it shows the stage or map name instead.
	            string _ptBattleStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,144);
	            m_ArenaLabel.text = string.Format("{0}[FFA400FE]{1}[-]", _ptBattleStr, stageArenaNum.ToString());
            }
            else
            {
	            m_ArenaLabel.text = SingletonGO<StrMGR>.Instance.GetString(stageNameStrIdx);
            }
            // The point label always shows the raw battle points.
            m_ArenaPoint.text = ptBattle.ToString();
        }

	    public void OnPvpMapCenterCallBack(GameObject target)
	    {
		    // Start stays disabled from the moment a chapter is centred until
		    // OnPvpMapCenterFinishedCallBack.
		    m_GameStartButton.isEnabled = false;

		    m_SelectPvpChapterObject = target; // 어떤 챕터
		    if (m_SelectPvpChapterObject != null && m_IsCheckPvpPointIconCheck == true)
		    {
				m_IsCheckPvpPointIconCheck = false;
			    DataUI_Pvp_Chapter chapterData = m_SelectPvpChapterObject.GetComponent<DataUI_Pvp_Chapter>();
			    if (chapterData != null)
			    {
				    CPvpChaperInfo pvpChapterInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(chapterData.m_ChapterId);
				    if (pvpChapterInfo != null)
				    {
				    }
			    }

				m_IsCheckPvpPointIconCheck = true;
		    }
		}

	    public void OnPvpMapCenterFinishedCallBack()
	    {
		    m_GameStartButton.isEnabled = true;
	    }

	    private void SetPvpMapList()
	    {
		    // Whatever chapter was centred before, the selection used by the start flow is the
		    // economy map.
		    m_SelectPvpChapterObject =  m_EconomyWarMap ;
	    }

		public void SetGameRuleSetting(int ruleCount)
        {
			if (m_SelectPeoplesSpriteArray == null)
			{
				return;
			}

			// Out-of-range rule indexes change nothing, neither the counts nor the highlight.
			if (ruleCount < 0 || ruleCount >= m_SelectPeoplesSpriteArray.Length)
			{
				return;
			}

			switch (ruleCount)
			{
				// Example: rule 2 sets 3 players on board size 9 and highlights entry 2, turning
				// its "On" child on and "Off" off while every other entry shows "Off".
				case 0: // INF 플레이어
					{
						VersusMode_PlayerCount = 99;
						VersusMode_BoardSize = 9;
					}
					break;
				case 1: // 2P 
					{
						VersusMode_PlayerCount = 2;
						VersusMode_BoardSize = 9;
					}
					break;
				case 2: // 3P
					{
						VersusMode_PlayerCount = 3;
						VersusMode_BoardSize = 9;
					}
					break;
				case 3: // 친구랑 하기.
					{
						VersusMode_PlayerCount = 0;
						VersusMode_BoardSize = 9;
					}
					break;
			}

			for (int i = 0; i < m_SelectPeoplesSpriteArray.Length; i++)
			{
				UIUserData userData = m_SelectPeoplesSpriteArray[i];
				// Entries missing the data component or either child are skipped without affecting
				// the others.
				if (userData == null)
				{
					continue;
				}

                Transform select = userData.transform.Find("On");
				if (select == null)
				{
					continue;
				}

				Transform unselect = userData.transform.Find("Off");
				if (unselect == null)
				{
					continue;
				}

	            if (i == ruleCount)
				{
					select.gameObject.SetActive(true);
					unselect.gameObject.SetActive(false);
				}
				else
				{
					select.gameObject.SetActive(false);
					unselect.gameObject.SetActive(true);
				}
            }
        }

        public void OnClickWaitPopupCancel()
        {
            if (m_WaitPopup == null)
                return;

			// In the editor every cancel is treated as a matching failure.
			if (Application.isEditor == true)
			{
				m_MatchingFailed = true;
			}

	        // Hiding the cancel button blocks a second cancel; BackButton also stops routing to
	        // this method once it is hidden.
	        m_CancelBtn.SetActive(false);

            // The cancel request goes through the app manager, which calls OnCancelCallback; that
            // closes the wait popup and so refunds the balloon and start-item costs.
            SingletonGO<AppMGR>.Instance.IngameCanceled = true;
            SingletonGO<AppMGR>.Instance.OnCancelCallback = OnCancelCallback;
            SingletonGO<AppMGR>.Instance.OnClickConnectCancel();

		    // A cancel that follows a matching failure also reports the arena number and player
		    // count of the current versus info, once per failure.
		    if (adbrixMatchFailed == true)
		    {
				if (SingletonGO<UserAccount>.Instance.CurrentVersusInfo != null)
				{
					UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ArenaCancel(
						SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber,
						SingletonGO<UserAccount>.Instance.CurrentVersusInfo.MatchCount);
				}

				adbrixMatchFailed = false;
		    }
        }

	    private void OnCancelCallback()
	    {
		    SetActiveWaitPopup(false);
	    }

	    public void onClickStartGame()
	    {
		    // A player count of 0 (rule 3) opens the friend list instead of matchmaking.
		    if (VersusMode_PlayerCount == 0)
		    {
			    WithFreind();
		    }
		    else
		    {
			    VersusStart();
		    }
	    }

	    public void OnAddListenerFail()
	    {
			// Registers the same failure message and callbacks that StartToConnect sets, without
			// starting a match.
			m_MatchingFailToastMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 676);
			SingletonGO<AppMGR>.Instance.OnMatchingFailedCallback = OnMatchingFailedCallback;
			SingletonGO<AppMGR>.Instance.OnResponseFailCallback = OnResponseFailCallback;
		}

	    public void SetWaitPopup()
	    {
		    // Fills the wait popup's arena number, map name and image the same way StartToConnect
		    // does, without opening the popup or starting a match.
		    DataUI_Pvp_Chapter chapterData = m_SelectPvpChapterObject.GetComponent<DataUI_Pvp_Chapter>();
		    if (chapterData == null)
		    {
			    return;
		    }

		    bool isUseMapSystem = SingletonGO<AppMGR>.Instance.UseTodaysMapSystem;

		    var chapterId = chapterData.m_ChapterId; 
			var mapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromMapIdx(m_CurrentMapIdx);
		    CPvpStageInfo pvpStageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(chapterId, SingletonGO<UserAccount>.Instance.UserPvpInfo[0].ptBattle);

		    int stageArenaNum = pvpStageInfo.StageLV;
		    // The arena number shows only without the today's-map system and only from arena 1
		    // upward.
		    if (isUseMapSystem == false && stageArenaNum > 0)
		    {
			    m_WaitPopupArenaUIObj.SetActive(true);
			    m_WaitPopupArenaNum.gameObject.SetActive(true);
			    m_WaitPopupArenaNum.text = stageArenaNum.ToString();
		    }
		    else
		    {
			    m_WaitPopupArenaUIObj.SetActive(false);
			    m_WaitPopupArenaNum.gameObject.SetActive(false);
		    }


			int stageNameStrIdx;
			string mapFileName;

			if (isUseMapSystem == true)
		    {
		        stageNameStrIdx = mapInfo.MapNameStrIdx;
		        mapFileName = SingletonGO<TableMGR>.Instance.PvpMapResInfoData.FindFromMapIdx(mapInfo.MapIdx).MapFileName;
            }
		    else
		    {
			    stageNameStrIdx = pvpStageInfo.NameStrIdx;
			    mapFileName = SingletonGO<TableMGR>.Instance.GetPvpStageResInfoByIdx(pvpStageInfo.StageIDX).MapFileName;
			}

		    m_WatiPopupPvpMapName.text = SingletonGO<StrMGR>.Instance.GetString(stageNameStrIdx);
		    if (string.IsNullOrEmpty(mapFileName) == false)
		    {
		        m_WaitPopupMapImage.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(mapFileName);
            }
	    }

	    void WithFreind()
	    {
		    // Input is locked until FriendListResponse runs.
		    UICamera.ignoreAllEvents = true;
		    AllowBackKey = false;

		    WebRequest.FriendList(FriendListResponse);
	    }

	    void FriendListResponse(WebResponse.ResponseData response)
	    {
		    if (response.Success == true)
		    {
			    WebResponseFriendList res = WebResponseFriendList.Create(response);
			    List<Friend> onlineFriend = new List<Friend>();
			    // The popup lists friends from the account's friend list who are online (on == 1)
			    // and not in a battle (battle == 0).
			    for (int i = 0; i < SingletonGO<UserAccount>.Instance.MarbleFriendList.Count; i++)
			    {
				    if (SingletonGO<UserAccount>.Instance.MarbleFriendList[i].on == 1
				        && SingletonGO<UserAccount>.Instance.MarbleFriendList[i].battle == 0)
				    {
					    onlineFriend.Add(SingletonGO<UserAccount>.Instance.MarbleFriendList[i]);
				    }
			    }

			    // The team popup gets VersusStart for a plain start and WaitFriend for inviting
			    // the chosen friend.
			    var ob = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_TeamplayPopup", null, null, null, null, true) as UI_TeamPlayPopup;
				//팝업 호출
			    ob.Init(onlineFriend, VersusStart, WaitFriend);
		    }

			// Input is unlocked whether or not the friend list request succeeded.
			UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;
	    }

	    private Friend WillInviteFriend = null;
	    void WaitFriend(Friend friend)
	    {
		    // With a friend stored, StartToConnect sends a team invite instead of opening
		    // matchmaking; both failure callbacks clear it.
		    WillInviteFriend = friend;
			StartGame();
	    }

		void VersusStart()
	    {
	        // SetHeroInven returns 0 when the hero setup needs no warning, and 1 or 2 when a popup
	        // should offer the deck screen (shortcut 3) or the hero card screen (shortcut 5). Both
	        // popups can still start the game from their second button.
	        var ret = SetHeroInven();
		    switch (ret)
		    {
		        case 0: // 영웅 카드 갯수 부족하지 않음.
			        StartGame();
			        break;
		        case 1: // 일반 라운드 부족
			        // Leaving for a shortcut must not rebuild this menu on return, so the skip
			        // flag is set before the popup opens.
			        m_IsCreatContent = false;
			        UI_CommonPopup.DelOk onReady = () =>
			        {
				        m_IsCharacterDirect = true;
				        ComUtils.ShortCut.MoveShortCut(3); // 3번 덱편성(1_detailMeue_)
			        };
			        UI_CommonPopup.DelCancel onCancel = () => { StartGame(); };

			        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 928), onReady,
				        onCancel, null, null, null, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 932), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 151));
			        break;
		        case 2: // 스페셜 라운드 부족
			        m_IsCreatContent = false;
			        UI_CommonPopup.DelOk onReady2 = () =>
			        {
				        m_IsCharacterDirect = true;
				        ComUtils.ShortCut.MoveShortCut(5); // 5번 영웅카드/설정
			        };
			        UI_CommonPopup.DelCancel onCancel2 = () => { StartGame(); };

			        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 929), onReady2,
				        onCancel2, null, null, null, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 933), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 151));
			        break;
		    }
        }

	    int SetHeroInven()
	    {
		    // Checks run only when the character's slot table requires more heroes (slots equal to
		    // 1) than the deck has equipped; e.g. HeroSlot {1,1,0} with one equipped hero runs
		    // them, while no required slots returns 0 at once.
		    List<CharHero> _heroSlotInven = new List<CharHero>(SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot);
            int deckId = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;

			var rCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
			var rCharSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(rCharCardInfo.Grade);
			int[] _heroSlotInfo = rCharSlotInfo.HeroSlot;
			int _equippedHeroCount = 0;
			for (int i = 0; i < _heroSlotInfo.Length; i++)
			{
				if (_heroSlotInfo[i] == 1)
				{
					++_equippedHeroCount;
				}
			}

			if (_equippedHeroCount != 0 && _equippedHeroCount > SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserHeros.Length) // 장착해야할 영웅이 있고, 장착된 영웅의 숫자가 실제 장착해야할 영웅 슬롯보다 낮을 경우,
            {
                // First pass: any hero in the inventory that is unused, has table data and has
                // Stars at or below the hero grade limit returns 1.
                for (int i = 0; i < _heroSlotInven.Count; ++i)
			    {
                    CharHero rcharHero = _heroSlotInven[i];
                    if (rcharHero.HeroIdx > -1)
    			    {
    				    CCharHeroInfo _charInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(rcharHero.HeroIdx);
					    if (rcharHero.Used > 0)  // 이미 누군가 사용하는 카드라면 패스.
					    {
						    continue;
					    }
					    if (_charInfo == null)
					    {
						    continue;	    
					    }
					    if (_charInfo.Stars <= SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
					    {
						    return 1; // 일반 라운드 부족	
					    }
				    }
                }

                // Second pass: the same filter, then returns 2 when the hero's PieceCnt covers its
                // UpgradeReqPiece.
                for (int i = 0; i < _heroSlotInven.Count; ++i)
			    {
                    CharHero rcharHero = _heroSlotInven[i];
                    if (rcharHero.HeroIdx > -1)
    			    {
    				    CCharHeroInfo _charInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(rcharHero.HeroIdx);
                        CCharHeroInfo _CharLevelUpInfo = null;

                        if(rcharHero.Used > 0 || _charInfo == null)  // 이미 누군가 사용하는 카드라면 패스.
                        {
                            continue;
                        }
                        
					    if(_charInfo.Stars <= SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
					    {
                            _CharLevelUpInfo = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(rcharHero.ResIdx, _charInfo.Stars + 1);
                            if (_charInfo.UpgradeReqPiece <= rcharHero.PieceCnt)
						    {
							    return 2; // 스페셜 라운드 부족
						    }
					    }
				    }
                }
            }

            return 0;
	    }

	    private void StartGame()
	    {
		    // With no Clover left, a popup offers the shop's "balloon" category, and the top menu
		    // is set two below this panel's depth.
		    if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < 1)
		    {
			    UI_CommonPopup.DelOk onOk = () =>
			    {
				    Dictionary<string, object> Intent = new Dictionary<string, object>();
				    Intent.Add("category", "balloon");
				    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby
					    , "panel(lobby_ui_shop_menu_Gold)"
					    , GameCommon.m_UiCenter
					    , Intent
					    , null
					    , null
					    , false);
			    };
			    UI_CommonPopup.DelCancel onCancel = () => { };
			    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("",
				    SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 58), onOk, onCancel, null,
				    null,
				    null, "", "");

			    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		    }

			else
			{
				// In AI mode, picking one's own entry from the ranking list only shows a toast.
				if (MatchAIObjList[1].activeSelf == true && SingletonGO<UserAccount>.Instance.UserInfo.UserId == SelectedID) // 나한테 AI전 할 경우
				{
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,962), 0, Global.ToastType.toast_default, 1f);
					return;
				}

				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("PVP_START", SoundInfoData.SoundType.FX);

				// One Clover is taken now; every failure path after this (a cost shortage in
				// GameStart or closing the wait popup) adds it back.
				SingletonGO<UserAccount>.Instance.UserInfo.Clover--;
				LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceBalloon();

				// When the count drops to one below the recovery limit, the charge timer starts at
				// the full period in seconds: with a limit of 5 and a period of 30 minutes, going
				// from 5 to 4 sets 1800.
				if (SingletonGO<UserAccount>.Instance.UserInfo.Clover == SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_LIMIT") - 1)
				{
					SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime = SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_PERIOD_MINUTE") * 60;
				}

				RequestAbleStartItem();
			}
	    }

	    IEnumerator GameStart()
	    {
		    // Runs after StartGame has taken the balloon: it charges the start-item costs, plays
		    // the balloon effect, then connects. On a shortage it hands everything back.
		    bool IsPossiblePlay = true;

		    m_blockCol.enabled = true;

		    m_ResetStartItemList.Clear();
		    // The snapshot is what SetActiveWaitPopup(false) refunds later.
		    m_ResetStartItemList.AddRange(SingletonGO<UserAccount>.Instance.StartItemList);

		    int gold = 0;
		    int gem = 0;
		    int ListCnt = SingletonGO<UserAccount>.Instance.StartItemList.Count;

			if (ListCnt != 0)
		    {
			    for (int i = 0; i < ListCnt; i++)
			    {
				    var _data = SingletonGO<TableMGR>.Instance.StartItemInfoData.FindFromItemIndex(SingletonGO<UserAccount>.Instance.StartItemList[i]);

				    // Items 100001 and 100002 add their pay count to the gold total and 100003
				    // adds to the seed total; e.g. all three ticked with costs 1000, 2000 and 5
				    // give gold 3000 and seed 5.
				    switch (_data.Idx)
				    {
					    case 100001:
						    gold += _data.PayItemCnt;
						    break;
					    case 100002:
						    gold += _data.PayItemCnt;
						    break;
					    case 100003:
						    gem += _data.PayItemCnt;
						    break;
				    }
			    }				

			    // Seed is checked before gold, so when both are short only the seed popup
			    // (shortcut 9) appears; a gold shortage alone opens shortcut 10.
			    if (SingletonGO<UserAccount>.Instance.UserInfo.Seed < gem)
			    {
				    IsPossiblePlay = false;
					string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,57);
					UI_CommonPopup.DelOk onOk = () => { ComUtils.ShortCut.MoveShortCut(9); };
					UI_CommonPopup.DelCancel onCancel = () => { };
				    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("", str, onOk, onCancel, null, null,
					    null, "", "");
				    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			    }
			    else if (SingletonGO<UserAccount>.Instance.UserInfo.Gold < gold)
			    {
				    IsPossiblePlay = false;
					string str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,56);
					UI_CommonPopup.DelOk onOk = () => { ComUtils.ShortCut.MoveShortCut(10); };
					UI_CommonPopup.DelCancel onCancel = () => { };
				    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("", str, onOk, onCancel, null, null,
					    null, "", "");
				    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			    }
		    }

		    if (IsPossiblePlay == true)
		    {
			    // Costs are taken from the account at once, and the coroutine waits out the 1.5
			    // second icon animation before going on.
			    if (gem > 0 || gold > 0)
			    {
				    float delay = 1.5f;
				    if (gem > 0)
				    {
					    SingletonGO<UserAccount>.Instance.UserInfo.Seed -= gem;
					    LobbySceneController.Instance.performanceSubtractSeed(
						    LobbySceneController.Instance.m_SeedIconTransform, delay);
					    LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceSeed();
				    }

				    if (gold > 0)
				    {
					    SingletonGO<UserAccount>.Instance.UserInfo.Gold -= gold;
					    LobbySceneController.Instance.performanceSubtractGold(
						    LobbySceneController.Instance.m_GoldIconTransForm, delay);
					    LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceGold();
				    }

				    yield return new WaitForSeconds(delay);
			    }

			    // The balloon effect is skipped during the AI versus tutorial; the wait below then
			    // ends at once because the effect object is inactive.
			    if (UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial != TutorialManager.TutorialType.VERSUSAI)
			    {
					m_FXSubtractBalloon.SetActive(true);
			    }

			    yield return new WaitWhile(() => m_FXSubtractBalloon.activeSelf && m_FXSubtractBalloon.GetComponentInChildren<ParticleSystem>().isPlaying);

			    m_FXSubtractBalloon.SetActive(false);
			    m_blockCol.enabled = false;

			    // Normal mode always connects with opponent id 0; only AI mode keeps the id chosen
			    // by StartAI.
			    if (MatchAIObjList[1].activeSelf == false)
			    {
				    this.SelectedID = 0;
			    }

				StartToConnect();
			}
		    else
		    {
			    // On a shortage every start-item toggle is unticked and input is handed back. The
			    // balloon already taken in StartGame is returned here.
			    SingletonGO<UserAccount>.Instance.UserInfo.Clover++;
			    // Toggle values are reset directly here; StartItemList keeps its items until the
			    // next change.
			    LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceBalloon();
			    for (int i = 0; i < m_ToggleStartItemButtonRoot.Count; i++)
			    {
				    m_ToggleStartItemButtonRoot[i].value = false;
			    }

			    UICamera.ignoreAllEvents = false;
			    AllowBackKey = true;
			    yield return null;
		    }
	    }

	    public void OnClickMarbleHouseBlock()
	    {
		    // Shows the locked-mode toast unless the lobby already shows a toast.
		    if (LobbySceneController.Instance.m_IsToast == false)
		    {
			    SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 813), 0, Global.ToastType.toast_default, 1f);
		    }
	    }

	    #region 프리미엄 아이템

	    private void RequestAbleStartItem()
	    {
		    // Only the "CHAPTER_WORLDHERO" chapter continues to GameStart; any other chapter
		    // unlocks input and shows a toast. With no chapter object or component, nothing
		    // happens.
		    if (m_SelectPvpChapterObject != null)
		    {
			    DataUI_Pvp_Chapter chapterData = m_SelectPvpChapterObject.GetComponent<DataUI_Pvp_Chapter>();
			    if (chapterData != null)
			    {
				    if (chapterData.m_ChapterId != "CHAPTER_WORLDHERO") // 세계대전은 현재 비활성.
				    {
					    UICamera.ignoreAllEvents = false;
					    AllowBackKey = true;
					    SingletonGO<ViewControllerMGR>.Instance.ShowToast(
						    SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 264),
						    0, Global.ToastType.toast_default, 1f);
				    }
				    else
				    {
					    StartCoroutine(GameStart());
				    }
				}
		    }
	    }

		void ResponseAbleStartItem(WebResponse.ResponseData response)
	    {
		    // On success the game start coroutine runs; on failure input is unlocked, the
		    // account's start items are cleared and every toggle is unticked.
		    if (response.Success == true)
		    {
			    StartCoroutine(GameStart());
		    }
		    else
		    {
				UICamera.ignoreAllEvents = false;
				AllowBackKey = true;
				SingletonGO<UserAccount>.Instance.StartItemList.Clear();
				for (int i = 0; i < m_ToggleStartItemButtonRoot.Count; i++)
				{
					m_ToggleStartItemButtonRoot[i].value = false;
				}
			}
	    }
		#endregion // 프리미엄 아이템

		public void SetActiveWaitPopup(bool active)
	    {
		    if (m_WaitPopup == null)
			    return;

		    if (active == true)
		    {
				// Opening restarts the 20 second countdown, puts the top menu at this panel's
				// depth and picks a new tip.
				if (WaitDelayCor != null)
				{
					StopCoroutine(WaitDelayCor);
					WaitDelayCor = null;
				}
				
				WaitDelayCor = StartCoroutine(MatchingDelaySecond());

				SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);

				if (tipLabel != null)
				{
					tipLabel.text = SingletonGO<StrMGR>.Instance.GetRandomText(Category.TIP);
				}
			}
		  
		    // Reward chests are hidden while the popup is open and shown again when it closes.
		    for (int i = 0; i < RewardBoxInfo.Length; i++)
		    {
			    RewardBoxInfo[i].gameObject.SetActive(!active);
		    }

			// The popup is only switched when its state differs.
			if (m_WaitPopup.activeSelf != active)
			{
				m_WaitPopup.SetActive(active);
			}

            if (active == false)
            {
				if (WaitDelayCor != null)
				{
					StopCoroutine(WaitDelayCor);
					WaitDelayCor = null;
				}

				// Closing always refunds: one Clover, and for each snapshotted item its pay count,
				// back to gold for items 100001 and 100002 or to seed for 100003. The chosen items
				// then go back into StartItemList from the snapshot.
				SingletonGO<UserAccount>.Instance.StartItemList.Clear();
                SingletonGO<UserAccount>.Instance.UserInfo.Clover++;
                LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceBalloon();

                if (m_ResetStartItemList.Count != 0)
                {
                    for (int i = 0; i < m_ResetStartItemList.Count; i++)
                    {
                        var _data = SingletonGO<TableMGR>.Instance.StartItemInfoData.FindFromItemIndex(m_ResetStartItemList[i]);

                        switch (_data.Idx)
                        {
                            case 100001:
								SingletonGO<UserAccount>.Instance.UserInfo.Gold += _data.PayItemCnt;
                                LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceGold();
                                break;
                            case 100002:
								SingletonGO<UserAccount>.Instance.UserInfo.Gold += _data.PayItemCnt;
                                LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceGold();
                                break;
                            case 100003:
								SingletonGO<UserAccount>.Instance.UserInfo.Seed += _data.PayItemCnt;
                                LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceSeed();
                                break;
                        }
                    }
                }

				if (this.MatchAIObjList[1].activeSelf == false && this.m_MatchingFailed == true) // 매칭 실패 했을 경우.
				{
					m_MatchingFailed = false;
				}

				SingletonGO<UserAccount>.Instance.StartItemList.AddRange(m_ResetStartItemList);

				AllowBackKey = true;
            }
        }

	    private Coroutine WaitDelayCor = null;
	    private string m_MatchingFailToastMessage;

	    IEnumerator MatchingDelaySecond()
	    {
		    // Counts 20 seconds: each second the fill drops from 1 to 0 over the frames while the
		    // label shows the remaining whole seconds. When the time reaches 0 the loop ends and
		    // the popup keeps showing 0.
		    float time = 20;
		    float timef = 1.0f;
		    while (time > 0)
		    {
			    if (timef <= 0)
			    {
				    timef = 1;
				    m_WaitPopupMatcingDelaySprite.fillAmount = 1;
				    time--;
			    }
			    m_WaitPopupMatcingDelayLabel.text = time.ToString();
			    m_WaitPopupMatcingDelaySprite.fillAmount = (timef / 1f);
			    yield return null;
			    timef -= Time.deltaTime;
		    }
	    }

	    private void SetAIInfo(WebResponse.ResponseData response)
	    {
		    // On success the AI battle count is stored, the menu switches to AI mode and the
		    // current tag's ranking loads; input is unlocked on both outcomes.
		    if (response.Success)
		    {
				WebResponseAIInfo msg = WebResponseAIInfo.Create(response);
		        m_AIRewardLimitCnt = msg.BattleCnt;
			    SetPvPInfo(false);
			    OnClickSetAIBtn(m_Tag);
		    }
		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;
		}

	    private void SetPvPInfo(bool Active)
	    {
	        // Active true shows normal mode and false AI mode. Entering AI mode clears the chosen
	        // start items, since StartToConnect sets the opponent's start item from the tag
	        // instead.
	        simulationMode = !Active;
	        if (simulationMode == true)
	        {
	            SingletonGO<UserAccount>.Instance.StartItemList.Clear();
	        }

			MatchAIObjList[1].SetActive(!Active);
			MatchAISelectObjList[0].SetActive(Active);
			MatchAISelectObjList[1].SetActive(!Active);

			// Both modes show every start-item toggle, the win count and the season labels, and
			// hide the AI info object.
			for (int i = 0; i < m_ToggleStartItemButtonRoot.Count; i++)
			{
				m_ToggleStartItemButtonRoot[i].gameObject.SetActive(true);
			}

			m_TotalWinCount.gameObject.SetActive(true);
			m_AboutAiObj.SetActive(false);
			m_Title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,66);
            m_BankruptcyCount.text = m_BankruptcyCountString10;
            m_MonopolyCount.text = m_MonopolyCountString10;
            m_ByDecisionCount.text = m_ByDecisionCountString10;
        }

	    public void OnClickSetAIBtn(int Tag)
	    {
		    // Does nothing outside AI mode. A cached list is shown at once; otherwise input locks
		    // until SetAIList.
		    if (MatchAIObjList[1].activeSelf == true)
		    {
			    // m_Tag keeps the original value, so the cache slot and the medal style still use
			    // 0 even though tag 0 is requested as 100.
			    m_Tag = Tag;
			    if (UserAIList[Tag] == null)
			    {
				    UICamera.ignoreAllEvents = true;
				    AllowBackKey = false;
				    if(Tag == 0)
				    {
					    // 0번 Tag는 AI_Pvp_Total_Score_Rank_10로 돌고 전체가 받아야함
						Tag = 100;
				    }
					WebRequest.AINewPvpRankingList(Tag, SetAIList);
				}
			    else
			    {
				    SetRankingList(UserAIList[Tag]);
			    }
		    }
		}

	    private void SetAIList(WebResponse.ResponseData response)
	    {
		    if (response.Success)
		    {
			   WebResponseAIPvPList msg = WebResponseAIPvPList.Create(response);
				List<UserAIList> rankList = msg.RankPlayers;
				// An empty result shows the message built from the arena text plus the tag and is
				// not cached, so the next visit to that tag asks again.
				if (rankList.Count == 0)
				{
					this.m_EmptyLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 16), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144) + this.m_Tag);
					
				}
				else
				{
					UserAIList[m_Tag] = msg.RankPlayers;
					this.m_EmptyLabel.gameObject.SetActive(false);
				}
			    // The list is drawn on both outcomes of the count check, and SetRankingList sets
			    // the empty label from the count.
			    SetRankingList(rankList);
		    }
		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;
	    }

	    private void SetRankingList(List<UserAIList> UserAIList)
	    {
		    // Item panels are placed one and two above the list panel, so rows and their grade
		    // backgrounds draw over it.
		    int PanelDepth1 = m_RankingList.m_Panel.depth + 1;
		    int PanelDepth2 = m_RankingList.m_Panel.depth + 2;

		    UIRecycleListScroll.OnInitializeItem onInitializeItem =
			    (go, seq) =>
			    {
				    var item = go as UIItemDisplayListInfo;
				    int _pt = UserAIList[seq].BattlePt;
				    int _rank = UserAIList[seq].Rank;

				    item.RootPanel.depth = PanelDepth1;
				    item.GradeBGPanel.depth = PanelDepth2;
				    item.Index = seq;
				    item.nameLabel.text = UserAIList[seq].NickName;
				    item.LabelList[0].text = UserAIList[seq].AILevel.ToString(); //LV
				    item.LabelList[1].text = _pt.ToString();

					// Each row's arena comes from that player's battle points within the app
					// manager's current PvP chapter.
					CPvpChaperInfo chapterInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
					CPvpStageInfo stageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(chapterInfo.ChapterID, _pt);
				    item.LabelList[2].text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,144),
					    stageInfo.StageLV.ToString());

				    item.levelLabel.text = UserAIList[seq].CharLevel.ToString(); // 레벨
				    var rCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(UserAIList[seq].CharIdx); // 레어도

				    if (item.NationSprite != null)
				    {
						var data = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(UserAIList[seq].Nation);
					    if (data != null)
					    {
						    item.NationSprite.spriteName = data.IconName;
					    }
				    }

				    if (rCharCardInfo != null)
				    {
					    item.gradeSprite.spriteName =
						    "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(rCharCardInfo.Grade).ToLower();
					    item.gradeSpriteBg.spriteName =
						    "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(rCharCardInfo.Grade)
							    .ToLower();
					    item.gradeSpriteLine.spriteName =
						    "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(rCharCardInfo.Grade)
							    .ToLower();
					    item.SpriteList[0].spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(rCharCardInfo.Grade).ToLower() + "2";

					    // 캐릭터 아이콘 처리..
					    CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(rCharCardInfo.CostumeIdx);
					    if (costumeInfo != null)
					    {
						    var charIconString = SingletonGO<TableMGR>.Instance.ResCostumeData
							    .FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx,
								    (Global.GradeIdx)costumeInfo.EquipGrade,
								    costumeInfo.EquipType, (Global.GradeIdx)rCharCardInfo.Grade);

						    item.iconTexture.mainTexture =
							    ComUtils.AssetBundles.GetCharacterIcon(charIconString);
					    }
				    }

				    // Ranks 1 to 3 show an icon instead of a number: crowns in tag 0, e.g.
				    // "icon_Crown1", and medals in other tags, e.g. "icon_Medal2". Rank 4 and
				    // above show the number.
				    if (_rank < 4)
				    {
					    item.Adventure.gameObject.SetActive(true);
					    item.AdventureLabel.gameObject.SetActive(false);
					    if (this.m_Tag == 0)
					    {
						    item.Adventure.spriteName = string.Format("icon_Crown{0}", _rank.ToString());
					    }
					    else
					    {
						    item.Adventure.spriteName = string.Format("icon_Medal{0}", _rank.ToString());
					    }
				    }
				    else
				    {
					    item.Adventure.gameObject.SetActive(false);
					    item.AdventureLabel.gameObject.SetActive(true);
					    item.AdventureLabel.text = _rank.ToString();
				    }

				    item.SpriteList[1].gameObject.SetActive(true);
				    item.SpriteList[2].gameObject.SetActive(false);
				    // Rows are reused as the list scrolls, so each click list is cleared before a
				    // handler is added; without that, one row would collect several handlers.
				    item.EventTriggerList[2].onClick.Clear();

				    item.SpriteList[1].width = 82;
				    item.SpriteList[1].height = 82;
				    // Friend state decides the button: not a friend and invitable with no request
				    // sent shows the invite button; with a request sent it shows the reject button
				    // and an extra sprite; not invitable shows the rejected icon; an existing
				    // friend shows the friend icon at 62 by 62.
				    if (UserAIList[seq].friend == 0) // 친구가 아님.
				    {
					    if (UserAIList[seq].friendInvite == 1) // 친구 요청 가능
					    {
						    if (UserAIList[seq].friendRequest != 1) // 초대된 상태가 아님.
						    {
							    item.SpriteList[1].spriteName = "btn_friend_ask";
							    item.LabelList[3].effectColor = new Color32(156, 66, 17, 255); // 갈색
							    item.LabelList[3].transform.localPosition = Vector3.zero;
							    item.LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 495);
						    }
						    else // 초대된 상태
						    {
								item.SpriteList[1].spriteName = "btn_friend_rejection";
								item.LabelList[3].effectColor = new Color32(122, 28, 34, 255); // 빨간색계열
							    item.LabelList[3].transform.localPosition = Vector3.down * 12f;
							    item.LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 898);
							    
							    item.SpriteList[2].gameObject.SetActive(true);
						    }

						    // These delegates call methods by name, so the parameter slots must
						    // keep the order and types of OnClickInviteFriend(long, string, int);
						    // renaming that method breaks the button quietly.
						    EventDelegate inviteFriend = new EventDelegate(this, "OnClickInviteFriend");
						    EventDelegate.Parameter _targetId = new EventDelegate.Parameter();
						    _targetId.value = UserAIList[seq].UserId;
						    _targetId.expectedType = typeof(long);

						    EventDelegate.Parameter _targetName = new EventDelegate.Parameter();
						    _targetName.value = UserAIList[seq].NickName;
						    _targetName.expectedType = typeof(string);

						    EventDelegate.Parameter _target = new EventDelegate.Parameter();
						    _target.value = UserAIList[seq].friendRequest;
						    _target.expectedType = typeof(int);

						    inviteFriend.parameters[0] = _targetId;
						    inviteFriend.parameters[1] = _targetName;
						    inviteFriend.parameters[2] = _target;

						    //친구 초대 버튼
						    item.EventTriggerList[2].onClick.Add(inviteFriend);
					    }
					    else // 친구 요청 불가능
					    {
						    item.SpriteList[1].spriteName = "icon_request_reject";
							item.LabelList[3].effectColor = new Color32(163, 10, 58, 255); // 핑크색계열
							item.LabelList[3].transform.localPosition = Vector3.zero;
							item.LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 897);
					    }
				    }
				    else if (UserAIList[seq].friend == 1) // 마블 친구!
				    {
					    item.SpriteList[1].spriteName = "icon_marble_friend";
					    item.SpriteList[1].width = 62;
					    item.SpriteList[1].height = 62;
						item.LabelList[3].effectColor = new Color32(0, 120, 219, 255); // 파란색
						item.LabelList[3].transform.localPosition = Vector3.down * 37f;
						item.LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 596);
					}

				    // Tapping the row's info area calls OnClickUserInfo with the player's id.
				    EventDelegate infoRequest = new EventDelegate(this, "OnClickUserInfo");

				    EventDelegate.Parameter _infoTargetId = new EventDelegate.Parameter();
				    _infoTargetId.value = UserAIList[seq].UserId;
				    _infoTargetId.expectedType = typeof(long);
				    infoRequest.parameters[0] = _infoTargetId;

				    item.EventTriggerList[0].onClick.Clear();
				    item.EventTriggerList[0].onClick.Add(infoRequest);

				    // 리스트를 클릭해서 바로대전 or 대전 신청..
				    EventDelegate startPvp = new EventDelegate(this, "OnClickSelectUserAi");
				    EventDelegate.Parameter startPvp_NickName = new EventDelegate.Parameter();
				    startPvp_NickName.value = UserAIList[seq];
				    startPvp_NickName.expectedType = typeof(UserAIList);
				    EventDelegate.Parameter startPvp_EffectObject = new EventDelegate.Parameter();
				    startPvp_EffectObject.value = item.GameObjectList[0];
				    startPvp_EffectObject.expectedType = typeof(GameObject);
				    startPvp.parameters[0] = startPvp_NickName;
				    startPvp.parameters[1] = startPvp_EffectObject;
				    
				    item.EventTriggerList[1].onClick.Clear();
				    item.EventTriggerList[1].onClick.Add(startPvp);
			    };
		    //갱신된 리스트 초기화

		    this.m_RankingList.onInitializeItem = onInitializeItem;
		    // The recycled list is rebuilt from the given count; the empty label shows only for a
		    // count of 0.
		    this.m_RankingList.Init(UserAIList.Count, true);

		    m_EmptyLabel.gameObject.SetActive(UserAIList.Count == 0 ? true : false);

		    // When the panel sits more than 3 units below its origin, its clip offset and scroll
		    // view position are reset to a fixed offset, with the spring component turned off
		    // first.
		    if (m_RankingList.m_Panel.transform.localPosition.y < -3f)
		    {
			    if (m_RankingList.sp != null)
			    {
					m_RankingList.sp.enabled = false;
			    }
                m_RankingList.m_Panel.clipOffset = new Vector3(0f, 2.35f, 0f);
                m_RankingList.m_ScrollView.transform.localPosition = new Vector3(0f, -2.35f, 0f);
			}
		    // A press and release with smooth drag start turned off sends the scroll view through
		    // its drag handling once after the rebuild.
		    m_RankingList.m_ScrollView.Press(true);
		    m_RankingList.m_ScrollView.smoothDragStart = false;
		    m_RankingList.m_ScrollView.Press(false);
		}

	    private void OnClickInviteFriend(long TargetUserId, string NickName, int RequestState)
	    {
            // Only allowed while the friend list is below the social friend limit; otherwise a
            // toast explains the limit.
            if (SingletonGO<UserAccount>.Instance.MarbleFriendList.Count < SingletonGO<TableMGR>.Instance.SystemInfoData.GetSocialMarbleFriendLimit.val)
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                m_TargetId = TargetUserId;

                // A request state of 1 means a request is already pending, so the click sends a
                // deny; any other state sends a new invite and keeps the nickname for the success
                // toast.
                if (RequestState == 1) // 거절 상태일 때, 클릭할 경우
                {
                    WebRequest.FriendInviteDeny(TargetUserId, FriendRejectCallBack);
                }
                else // 친구 신청
                {
                    m_TargetNickName = NickName;
                    WebRequest.FriendInvite(TargetUserId, FriendInviteListCallBack);
                }
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 496), 0, Global.ToastType.toast_default, 1f);
            }
        }

	    private void FriendInviteListCallBack(WebResponse.ResponseData response)
	    {
		    if (response.Success == true)
		    {
				WebResponseFriendRequestList resModel = WebResponseFriendRequestList.Create(response);
				List<Friend> _list = resModel.InviteList.current;
			    // Every entry of the current tag whose id appears in the returned invite list gets
			    // friendRequest 1, so its row switches to the reject button after the redraw.
			    for (int i = 0; i < _list.Count; i++)
			    {
				    for (int a = 0; a < this.UserAIList[m_Tag].Count; a++)
				    {
					    if (this.UserAIList[m_Tag][a].UserId == _list[i].uId)
					    {
						    this.UserAIList[m_Tag][a].friendRequest = 1;
					    }
				    }
			    }
			    SetRankingList(this.UserAIList[m_Tag]);

				SingletonGO<ViewControllerMGR>.Instance.ShowToast(String.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 498), m_TargetNickName), 0, Global.ToastType.toast_default, 1f);
			}
		    else
		    {
                // Failure still redraws the list and shows the server's message; input is unlocked
                // on both outcomes.
                SetRankingList(this.UserAIList[m_Tag]);
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, 0, Global.ToastType.toast_default, 1f);
            }
		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;
        }

	    private void FriendRejectCallBack(WebResponse.ResponseData response)
	    {
		    if (response.Success == true)
		    {
				// On success the target's friendRequest goes back to 0; the list is redrawn on
				// both outcomes.
				for (int a = 0; a < this.UserAIList[m_Tag].Count; a++)
				{
					if (this.UserAIList[m_Tag][a].UserId == m_TargetId)
					{
						this.UserAIList[m_Tag][a].friendRequest = 0;
					}
				}
			}
		    SetRankingList(this.UserAIList[m_Tag]);

		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;
		}

	    private void OnClickSelectUserAi(global::UserAIList UserDataInfo, GameObject FxEffect)
	    {
		    var rewardLimit = SingletonGO<TableMGR>.Instance.SystemInfoData.GetAIpvpPlayerRewardLimit.val;
		    // Once the stored battle count reaches the reward limit, a confirm popup must be
		    // accepted before the match starts.
		    if (m_AIRewardLimitCnt >= rewardLimit)
		    {
			    UI_CommonPopup.DelOk onOk = () => { StartAI(UserDataInfo, FxEffect); };
			    UI_CommonPopup.DelCancel onCancel = () => { };

			    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("",
				    string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 968), rewardLimit), onOk,
				    onCancel);
		    }
		    else
		    {
			    StartAI(UserDataInfo, FxEffect);
		    }
	    }

	    private void StartAI(global::UserAIList UserDataInfo, GameObject FxEffect)
	    {
		    UICamera.ignoreAllEvents = true;
		    AllowBackKey = false;

		    // The chosen id stays set through GameStart in AI mode and decides the simulation
		    // values in StartToConnect.
		    this.SelectedID = UserDataInfo.UserId;
			StartCoroutine(DelayEffect(FxEffect));
	    }

	    private IEnumerator DelayEffect(GameObject FxEffect)
	    {
		    // Input stays locked until the row's particle effect finishes, then StartGame runs the
		    // balloon checks.
		    FxEffect.SetActive(true);
		    yield return new WaitWhile(() => FxEffect.GetComponentInChildren<ParticleSystem>().isPlaying);

		    FxEffect.SetActive(false);
		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;

		    StartGame();
	    }

	    private void OnClickUserInfo(long TargetUserId)
	    {
		    UICamera.ignoreAllEvents = true;
		    AllowBackKey = false;
		    
		    // Input is locked until FriendDeckInfoCallBack.
		    WebRequest.AiDeckInfo(TargetUserId, FriendDeckInfoCallBack);
	    }

	    private void FriendDeckInfoCallBack(WebResponse.ResponseData response)
	    {
		    if (response.Success == true)
		    {
			    WebResponseAIDeckInfo resModel = WebResponseAIDeckInfo.Create(response);
			    
				UserAIList friend = resModel.RankPlayer;
				CUserDeck rUserDeck = resModel.AiDeck;
				CUserDice rUserDice = resModel.AiDice;
				// Only the first PvP info entry of the AI player is passed on.
				UserPvpInfo rPvPInfo = resModel.AiPVPinfo[0];

			    m_TargetId = friend.UserId;
				Dictionary<string, object> Intent = new Dictionary<string, object>();
		       
                // The info popup gets this menu under "RankMenu", which lets it call SetDisplay to
                // update the friend state shown here.
                Intent.Add("PlayerInventory", true);
				Intent.Add("UserDeck", rUserDeck);
				Intent.Add("RankInfo", friend); // 나만의 유저정보.
				Intent.Add("UserDice", rUserDice);
				Intent.Add("TotalRank", resModel.TotalRank);
				Intent.Add("AranaRank", resModel.AranaRank);
				Intent.Add("friend", resModel.friend);
				Intent.Add("friendInvite", resModel.friendInvite);
				Intent.Add("friendRequest", resModel.friendRequest);
				Intent.Add("RankMenu", this);

			    if (rPvPInfo != null)
			    {
				    Intent.Add("UserPvpInfo", rPvPInfo);
			    }

				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_FRIEND_INFO,
				    GameCommon.m_UiCenter, Intent, null, null, false);
			}

			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

	    public void SetDisplay(int State)
	    {
		    // Writes State into friendRequest for every cached entry of the current tag whose id
		    // matches m_TargetId, then redraws.
		    for (int a = 0; a < this.UserAIList[m_Tag].Count; a++)
		    {
			    if (this.UserAIList[m_Tag][a].UserId == m_TargetId)
			    {
				    this.UserAIList[m_Tag][a].friendRequest = State;
			    }
		    }
		    SetRankingList(this.UserAIList[m_Tag]);
        }

	    public void OnClickRefreash()
	    {
		    // Dropping the cached list makes OnClickSetAIBtn request it again; the five second
		    // cooldown starts before the request.
		    this.UserAIList[m_Tag] = null;
		    if (m_Coroutine != null)
		    {
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_Coroutine);
			    
		    }
		    m_Coroutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(DelayCol());
		    OnClickSetAIBtn(m_Tag);
	    }

	    IEnumerator DelayCol()
	    {
		    // The label shows 5, 4, 3, 2, 1, one per second, then the button is enabled again; the
		    // collider check skips this when the collider was destroyed in the meantime.
		    var tTime = 5f;
		    m_RefreshSprite.color = Color.gray;
		    m_RefreshCol.enabled = false;
		    while (tTime > 0)
		    {
			    m_RefreshLabel.text = tTime.ToString();
			    tTime--;
			    yield return new WaitForSeconds(1f);
		    }
		    if (m_RefreshCol)
		    {
			    m_RefreshCol.enabled = true;
			    m_RefreshSprite.color = Color.white;
			    m_RefreshLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 494);
		    }
	    }

	    #region 게임시작 시 정보 Send & Receive //

		/// <summary>
		/// Stops the banner and refresh coroutines, checks the chapter and the stage or map, fills
		/// the wait popup, registers failure callbacks and records the match info, then starts
		/// matchmaking or a friend invite. Each failed check returns before any of that.
		/// </summary>
		public void StartToConnect() 
		{
	        // UI 및 석션체크 .
	        if (m_WaitPopup == null || m_SelectPvpChapterObject == null)
	        {
		        return;
	        }
	        if (m_Coroutine != null)
	        {
		        MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_Coroutine);
		        m_Coroutine = null;
	        }
	        if (m_LeftTimeCoroutine != null)
	        {
		        MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_LeftTimeCoroutine);
		        m_LeftTimeCoroutine = null;
	        }
	        if (m_EventCoroutine != null)
	        {
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_EventCoroutine);
				m_EventCoroutine = null;
	        }
		    DataUI_Pvp_Chapter chapterData = m_SelectPvpChapterObject.GetComponent<DataUI_Pvp_Chapter>();
		    if (chapterData == null)
		    {
			    return;
		    }

		    var chapterId = chapterData.m_ChapterId;
		    CPvpChaperInfo pvpChapterInfo = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(chapterId);
		    if (pvpChapterInfo == null)
		    {
			    return;
		    }

		    bool isUseMapSystem = SingletonGO<AppMGR>.Instance.UseTodaysMapSystem;

		    var mapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromMapIdx(m_CurrentMapIdx);
			var pvpStageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(chapterId, SingletonGO<UserAccount>.Instance.UserPvpInfo[0].ptBattle);


			// The check depends on the mode: today's map needs map info, otherwise the stage found
			// from battle points is needed.
			bool isValidpvpStageInfo = false;
		    if (isUseMapSystem == true)
		    {
			    isValidpvpStageInfo = mapInfo != null ? true : false;
		    }
		    else
		    {
			    isValidpvpStageInfo = pvpStageInfo != null ? true : false;
		    }

		    if (isValidpvpStageInfo == false)
		    {
			    return;
		    }

		    int stageArenaNum = pvpStageInfo.StageLV;
		    if (isUseMapSystem == false && stageArenaNum > 0)
		    {
			    m_WaitPopupArenaUIObj.SetActive(true);
			    m_WaitPopupArenaNum.gameObject.SetActive(true);
			    m_WaitPopupArenaNum.text = stageArenaNum.ToString();
		    }
		    else
		    {
			    m_WaitPopupArenaUIObj.SetActive(false);
			    m_WaitPopupArenaNum.gameObject.SetActive(false);
		    }


		    int stageNameStrIdx = 0;
		    string mapFileName = string.Empty;
		    
		    if (isUseMapSystem == true)
		    {
			    stageNameStrIdx = mapInfo.MapNameStrIdx;
					mapFileName = SingletonGO<TableMGR>.Instance.PvpMapResInfoData.FindFromMapIdx(mapInfo.MapIdx).MapFileName;
		    }
		    else
		    {
			    stageNameStrIdx = pvpStageInfo.NameStrIdx;
			    mapFileName = SingletonGO<TableMGR>.Instance.GetPvpStageResInfoByIdx(pvpStageInfo.StageIDX).MapFileName;
		    }

		    m_WatiPopupPvpMapName.text = SingletonGO<StrMGR>.Instance.GetString(stageNameStrIdx);
		    if (string.IsNullOrEmpty(mapFileName) == false)
		    {
				    m_WaitPopupMapImage.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(mapFileName);
		    }
		    // Failure message and callbacks are registered before the match starts, so a failure
		    // reaches OnMatchingFailedCallback and OnResponseFailCallback.
		    m_MatchingFailToastMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 676);

			SingletonGO<AppMGR>.Instance.OnMatchingFailedCallback = OnMatchingFailedCallback;
		    SingletonGO<AppMGR>.Instance.OnResponseFailCallback = OnResponseFailCallback;
		    // The player count and arena number recorded here are also what the cancel and failure
		    // reports send.
		    SingletonGO<UserAccount>.Instance.CurrentVersusInfo.MatchCount = VersusMode_PlayerCount;
		    SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber = stageArenaNum;
		    SingletonGO<UserAccount>.Instance.CurrentVersusInfo.PlayMode = 0;

		    // A non-zero selected id means a simulation match: the opponent type is m_Tag + 1, the
		    // match is two players and the player's own start items are cleared. Their costs stay
		    // in the snapshot for the refund.
		    int opponentStartItemType = 0;
		    // 시뮬레이션 모드면 SelectedID = UserId
		    // 일반 모드면 SelectedID = 0

            if (SelectedID != 0) // 시뮬레이션 모드일 때 상대 스타트아이템을 지정하는 값을 보냄 (0,1,2,3)
            {
                opponentStartItemType = m_Tag + 1;
                VersusMode_PlayerCount = 2;
            }

			if (opponentStartItemType != 0)
			{
				SingletonGO<UserAccount>.Instance.StartItemList.Clear();
			}
				
		    if (WillInviteFriend == null)
		    {
			    // The popup opens before OnGameStart, which gets the start items, board size,
			    // player count, opponent start-item type and selected id.
			    SetActiveWaitPopup(true);

				SingletonGO<AppMGR>.Instance.OnGameStart(GameController.GameMode.Pvp, null,
				    SingletonGO<UserAccount>.Instance.StartItemList, false, VersusMode_BoardSize, 
				    VersusMode_PlayerCount, -1, opponentStartItemType, SelectedID, -1);
			}
			else
		    {
			    SingletonGO<AppMGR>.Instance.InviteFriendTeam(WillInviteFriend);
			}
		}

	    private void OnResponseFailCallback()
	    {
		    // Closing the popup refunds the balloon and costs; the pending invite is dropped and
		    // input unlocked.
		    SetActiveWaitPopup(false);
		    UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
		    WillInviteFriend = null;
		}

	    private void OnMatchingFailedCallback()
	    {
			// Raises the flag that makes the cancel below report an arena cancel, shows the stored
			// failure toast, cancels through the app manager and then reports the failure with the
			// recorded arena and player count.
			adbrixMatchFailed = true;
			WillInviteFriend = null;

		    SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();
		    m_MatchingFailed = true;
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(m_MatchingFailToastMessage, 0, Global.ToastType.toast_default, 1f);
		    OnClickWaitPopupCancel();
			
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;

			UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ArenaFail(SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber, SingletonGO<UserAccount>.Instance.CurrentVersusInfo.MatchCount);
        }

	    public void WaitCompleteGameStart()
	    {
		    if (m_WaitPopup == null)
			    return;

		    // Sends the chosen start items with the game client's reconnect flag.
		    WebRequest.UseStartItem(SingletonGO<UserAccount>.Instance.StartItemList, UnityHelper.MonoSingleton<GameClient>.Instance.IsReconnect, ResponseStartItem);
	    }

	    private void ResponseStartItem(WebResponse.ResponseData response)
	    {
	    }

        #endregion // 게임시작 시 정보 Send & Receive //
        public void OnShowCharacterPopup()
	    {
		    // Input locks while the deck list loads; on success the deck info popup opens with
		    // CheckReturnCallBack as its result handler.
		    RequestUserDeckList();
        }

	    private void RequestUserDeckList()
	    {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
		    WebRequest.UserDeckList(ResponseUserDeckList);
	    }

	    private void ResponseUserDeckList(WebResponse.ResponseData response)
	    {
		    if (response.Success == true)
		    {
			    //캐릭터 선택 팝업
			   SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby
					, "panel(lobby_ui_pvp_menu_character_deck_info_popup)"
					,GameCommon.m_UiCenter
					,null
					, CheckReturnCallBack
					,null
					, false);
            }

			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

	    public void OnClickStartItemToggle(GameObject obj) 
	    {
		    UIToggle toggle;
		    UIUserData m_userData;

		    if (obj != null)
		    {
			    toggle = obj.GetComponent<UIToggle>();
			    m_userData = obj.GetComponent<UIUserData>();

			    // Only ticking checks money: items paid with 100002 compare gold, items paid with
			    // 100001 compare seed. A shortage unticks the toggle and offers the matching shop
			    // category.
			    if (toggle.value == true)
			    {
				    //골드,젬 체크
				    int gold = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
				    // Unticking skips the checks and only removes the item from the list below.
				    int seed = SingletonGO<UserAccount>.Instance.UserInfo.Seed;

					bool isNotEnoughMoney = false;
				    string NotEnoughText = string.Empty;
						System.Collections.Generic.Dictionary<string, object> Intent = new Dictionary<string, object>();

						CStartItemInfo info = SingletonGO<TableMGR>.Instance.StartItemInfoData.FindFromItemIndex(m_userData.m_Tag);

				    if (info.PayItemIdx == 100002) //gold
				    {
					    if (gold < info.PayItemCnt)
					    {
						    NotEnoughText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,56);
					    	Intent.Add("category", "gold");
						    isNotEnoughMoney = true;
					    }
				    }
				    else if (info.PayItemIdx == 100001) // gem
                    {
					    if (seed < info.PayItemCnt)
					    {
						    NotEnoughText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
						    Intent.Add("category", "gem");
						    isNotEnoughMoney = true;
					    }
				    }

				    if (isNotEnoughMoney == true)
				    {
					    toggle.value = false;
					    // The shop intent captured here already holds "gold" or "gem", so the
					    // popup opens the matching tab.
					    UI_CommonPopup.DelOk onOk = () =>
					    {
						    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby
							    , "panel(lobby_ui_shop_menu_Gold)"
							    , GameCommon.m_UiCenter
							    , Intent
							    , null
							    , null
							    , false);
					    };
					    UI_CommonPopup.DelCancel onCancel = () => { };
					    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut("",
						    NotEnoughText, onOk, onCancel, null, null,
						    null, "", "");

					    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
				    }
			    }

			    // The account list follows the toggle's final value, including a toggle unticked
			    // by the money check.
			    if (toggle != null && m_userData != null)
			    {
				    SetStartItemCheck(toggle, m_userData);
			    }
		    }
	    }

	    public void OnClickGuideInfo(int toggleIdx)
	    {
		    // Passes the toggle index and current map to the arena popup, which differs under the
		    // today's-map system; the popup is added as a child of this view.
		    Dictionary<string,object> dic = new Dictionary<string, object>();
		    dic.Add("toggleidx", toggleIdx);
		    dic.Add("curMapIdx", m_CurrentMapIdx);

		    var popupName = SingletonGO<AppMGR>.Instance.UseTodaysMapSystem == true ? "UI_Arena_Popup_TodaysMap" : "UI_Arena_Popup";
		    var popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, popupName, GameCommon.m_UiCenter, dic);
		    if (popup == null)
		    {
			    return;
		    }

		    this.AddChild(popup);
		    
	    }

	    private void SetStartItemCheck(UIToggle toggle, UIUserData uiUserData)
	    {
		    int _type = uiUserData.m_Tag;

		    if (toggle.value == false)
		    {
			    // The list holds each item index at most once: ticking adds only if absent,
			    // unticking removes only if present.
			    if (SingletonGO<UserAccount>.Instance.StartItemList.Contains(_type))
			    {
				    SingletonGO<UserAccount>.Instance.StartItemList.Remove(_type);
			    }
		    }
		    else
		    {
			    if (!SingletonGO<UserAccount>.Instance.StartItemList.Contains(_type))
			    {
				    SingletonGO<UserAccount>.Instance.StartItemList.Add(_type);
			    }
		    }
	    }

	    private void OnRightBefor_EnterInGame()
	    {
		   
	    }

	    protected override void BackButton()
	    {
		    // Back first leaves AI mode, then cancels a running match while the cancel button
		    // shows, and only then leaves the menu.
		    if (simulationMode == true)
		    {
			    SetPvPInfo(true);
		    }
		    else if (m_CancelBtn.activeSelf)
		    {
			    OnClickWaitPopupCancel();
		    }
		    else
		    {
                if (LobbySceneController.Instance.IsUseEarth3D() == true)
                {
					OnRemoveViewController();
				}
			    else
			    {
				    // Without the 3D earth, the lobby window changes back unless the player is
				    // heading to the character screen.
				    if (!m_IsCharacterDirect)
				    {
					    LobbySceneController.Instance.m_VoidMethod = null;
					    LobbySceneController.Instance.ChangeWindow();
				    }
					OnRemoveViewController();

				}
		    }
	    }

        private void OnRemoveViewController()
        {
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }

	    public void ChangeMode()
	    {
		    // Going to AI mode the first time (count 0) asks the server for AI info and switches
		    // in SetAIInfo; later visits switch at once. Since SetPvPInfo takes the current flag,
		    // false switches to AI and true back to normal.
		    if (MatchAIObjList[1].activeSelf == false)
		    {
			    if (m_AIRewardLimitCnt == 0)
			    {
				    UICamera.ignoreAllEvents = true;
				    AllowBackKey = false;
				    WebRequest.AIInfo(SetAIInfo);
				}
			    else
			    {
				    SetPvPInfo(MatchAIObjList[1].activeSelf);
			    }
			}
		    else
		    {
			    SetPvPInfo(MatchAIObjList[1].activeSelf);
		    }
		}
	    
	    public void OnClickRepeatTutorial()
	    {
		    // After confirmation, loads the tutorial scene from the lowercased "scene" bundle path
		    // and shows a loading screen while it loads.
		    string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,626);
		    string text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,627);

		    UI_CommonPopup.DelOk onOk = () =>
		    {
			    string name = "InGameTutorial_origin";
		        string path = UnityHelper.Utility.CombinePath("scene", name.ToLower());
		        UnityEngine.AsyncOperation operation = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadSceneAsyncFromFile(path, name);
		        StartCoroutine(ProgressLoadScene(operation));
		    };
		    UI_CommonPopup.DelCancel onCancel = () => { };
		    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(title, text, onOk, onCancel, null, null, null);

		    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}

	    private IEnumerator ProgressLoadScene(AsyncOperation operation)
	    {
		    if (operation == null)
		    {
			    yield break;
		    }
		    // The today's-map loading screen is used only when that system is on and the game mode
		    // is PvP.
		    if (SingletonGO<AppMGR>.Instance.UseTodaysMapSystem == true
		        && SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp)
		    {
			    yield return ProgressLoadSceneTodaysMap(operation);
		    }
		    else
		    {
			    yield return ProgressLoadSceneNormal(operation);
		    }

		    // After the loading screen reaches full, one more second passes before the scene is
		    // allowed to activate.
		    yield return new WaitForSeconds(1f);
		    operation.allowSceneActivation = true;
	    }

	    private IEnumerator ProgressLoadSceneTodaysMap(AsyncOperation operation)
	    {
		    if (operation == null)
		    {
			    yield return null;
		    }

		    // Waits for the loading screen singleton to exist before opening it.
		    while (UISceneLoadingTodaysMap.Instance == null)
		    {
			    yield return null;
		    }

		    UISceneLoadingTodaysMap.Instance.Progress = 0f;
		    UISceneLoadingTodaysMap.Instance.Open();
		    UISceneLoadingTodaysMap.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684));

		    UISceneLoadingTodaysMap.Instance.Progress = 0f;
		    while (operation.isDone == false)
		    {
			    UISceneLoadingTodaysMap.Instance.Progress = operation.progress;

			    // Unity's async load stops at 0.9 while scene activation is held back, so the loop
			    // breaks there instead of waiting for isDone.
			    if (operation.progress >= 0.9f)
			    {
				    break;
			    }

			    yield return null;
		    }

		    UISceneLoadingTodaysMap.Instance.Progress = 1f;
	    }

	    private IEnumerator ProgressLoadSceneNormal(AsyncOperation operation)
	    {
		    if (operation == null)
		    {
			    yield return null;
		    }

		    // Same flow as the today's-map version, using the normal loading screen.
		    while (UISceneLoading.Instance == null)
		    {
			    yield return null;
		    }

		    UISceneLoading.Instance.Progress = 0f;
		    UISceneLoading.Instance.Open();
		    UISceneLoading.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684));

		    UISceneLoading.Instance.Progress = 0f;
		    while (operation.isDone == false)
		    {
			    UISceneLoading.Instance.Progress = operation.progress;

			    if (operation.progress >= 0.9f)
			    {
				    break;
			    }

			    yield return null;
		    }

		    UISceneLoading.Instance.Progress = 1f;
	    }


	    public void OnClickGoWebView()
	    {
		    UICamera.ignoreAllEvents = true;
		    AllowBackKey = false;
		    // Input is locked until SeasonRewardCallback; success opens the season reward popup
		    // with the returned rewards.
		    WebRequest.SeasonReward(SeasonRewardCallback);
	    }

	    void SeasonRewardCallback(WebResponse.ResponseData response)
	    {
		    if (response.Success == true)
		    {
			    WebResponseSeasonRewardInfo model = WebResponseSeasonRewardInfo.Set(response);
			    var popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup,
				    "UI_SeasonRewardInfoPopup",
				    GameCommon.m_UiCenter,
				    null,
				    null,
				    null,
				    true) as UIPopupSeasonReward;
			    popup.InitInfo(model.seasonRewards);
		    }
		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;
	    }

        #region 리플레이 파일 열기.
		public void OnClickReplay()
		{
            // Starts in the last directory that gave a readable replay, or in the data path.
            string initialPath = PlayerPrefs.GetString("ReplayDirectory", Application.dataPath);
            string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 261);
			ExtensionFilter[] extensions = new ExtensionFilter[]
			{
				new ExtensionFilter("Replay files", "enc", "replay")
			};
			
            string replayFilePath = Crosstales.FB.FileBrowser.OpenSingleFile(title, initialPath, extensions);
            Debug.Log("Replay file path = " + replayFilePath);
			if (string.IsNullOrEmpty(replayFilePath))
			{
				return;
			}

			// The extension is compared exactly, so only ".enc" and ".replay" load; any other
			// extension leaves the packet null and nothing else happens.
			string ext = Path.GetExtension(replayFilePath);
			if (string.IsNullOrEmpty(ext))
			{
				return;
			}

			PacketEvent.ReplayPacket = null;
			if (ext.Equals(".enc"))
			{
				PacketEvent.ReplayPacket = ComUtils.OpenReplayPacket(replayFilePath);
			}
			else if (ext.Equals(".replay"))
			{
				PacketEvent.ReplayPacket = ComUtils.OpenReplayPacketLZ4(replayFilePath);
			}

            // Only a loaded replay saves its directory and opens the confirm popup that starts
            // playback.
            if (PacketEvent.ReplayPacket != null)
            {
	            PlayerPrefs.SetString("ReplayDirectory", Path.GetDirectoryName(replayFilePath));
	            UI_CommonPopup.DelOk onPlay = () =>
	            {
		            SingletonGO<AppMGR>.Instance.ActionReplay();
	            };
	            
	            UI_CommonPopup.DelCancel onClose = () => { };

	            
	            string strTitle = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 95);
	            string strMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 96);

	            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(strTitle, strMessage, onPlay, onClose, null, null, null);
            }
        }
		#endregion // 리플레이 파일 열기.

        public void OnClickMatchHistory()
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            // Requests the player's own replays; the history panel opens only when the list is
            // present, and input unlocks on both outcomes.
            WebRequest.BattleReplayInfo(SingletonGO<UserAccount>.Instance.UserInfo.UserId, ReplayInfoCallBack);
        }

        private void ReplayInfoCallBack(WebResponse.ResponseData response)
        {
	        if (response.Success == true)
	        {
		        WebResponseBattleReplayInfo polledData = WebResponseBattleReplayInfo.Create(response);
		        if (polledData.UserReplays != null)
		        {
			        var dic = new Dictionary<string, object>();
			        dic.Add("MatchHistoryList", polledData.UserReplays);
			        dic.Add("TargetId", SingletonGO<UserAccount>.Instance.UserInfo.UserId);
			        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
				        "panel(lobby_ui_replay)",
				        GameCommon.m_UiCenter, dic, null, null, false);
		        }
	        }

			UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        public void ChestReadyCallBack(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                WebResponseChestReady polledData = WebResponseChestReady.Set(response);

                // The chest tutorial runs only with exactly one chest reward, tutorial 20 not done
                // and the first chest in state 0 or 1.
                if (polledData.chestRewardCnt == 1)
                {
					if (SingletonGO<UserAccount>.Instance.GetTutorial(20) != 1)
					{
						if (polledData.chestready.current.Count > 0)
						{
							if (polledData.chestready.current[0].State < 2)
							{
								List<UnityEngine.Events.UnityAction> iActionList = new List<UnityEngine.Events.UnityAction>();
								List<int> iTypeList = new List<int>();
								// Step types start as 0, 1. State 0 adds 1, 2, 2, 0 and two box
								// actions; both cases then add 1, 2, 2, 0, 0 and two more. State 0
								// gives 11 types and 4 actions, state 1 gives 7 and 2.
								iTypeList.Add(0);
								iTypeList.Add(1);
								if (polledData.chestready.current[0].State == 0)
								{
									iTypeList.Add(1);
									iTypeList.Add(2);
									iTypeList.Add(2);
									iTypeList.Add(0);
									iActionList.Add(RewardBoxInfo[0].OnClickBox);
									iActionList.Add(RewardBoxInfo[0].TutorialClick);
								}
								iTypeList.Add(1);
								iTypeList.Add(2);
								iTypeList.Add(2);
								iTypeList.Add(0);
								iTypeList.Add(0);
								iActionList.Add(RewardBoxInfo[0].OnClickBox);
								iActionList.Add(RewardBoxInfo[0].TutorialGetClick);
								UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial = TutorialManager.TutorialType.CHESTFIRST;
								UITutorialLobbyChest l_Mortal = SingletonGO<ViewControllerMGR>.Instance.CreateViewControllerManual(Global.AssetBundlePathes.Ui_Prefab_Tutorial
									, "ui_tutorial_out_chest", SingletonGO<CamMGR>.Instance.GetDepth100()) as UITutorialLobbyChest;
								l_Mortal.SetType(iTypeList, iTypeList.Count, iActionList);
								SingletonGO<ViewControllerMGR>.Instance.SortOrderTutorialQueue();
							}
						}

					}
                }

                WebResponseChestReady.ChestReadyDataList.ChestReadyData[] chestDatas = new WebResponseChestReady.ChestReadyDataList.ChestReadyData[RewardBoxInfo.Length]; // 5만큼의 보상박스정보 생성
				//marblehouse 보너스로 인한 데이터 수신정보 변경 -> 오픈가능한 보상상자 이후 대기 보상상자 정보를 수집해서 회색잠금상자로 바꿔줌
				bool ReleasingIsOpened = false;
				for (int i = 0; i < polledData.chestready.current.Count; ++i)
				{
					if (polledData.chestready.current[i].State == 1)
					{
						ReleasingIsOpened = true;
						break;
					}
				}
				// Box slot count is the number of chests returned, which may be fewer than five.
				SingletonGO<UserAccount>.Instance.BoxSlotCount = polledData.chestready.current.Count;
				for (int i = 0; i < polledData.chestready.current.Count; ++i)
                {
					if (ReleasingIsOpened == true)
					{
						if (polledData.chestready.current[i].State == 0)
						{
							polledData.chestready.current[i].State = 4;
						}
					}
                    // SlotIdx is 1-based, so it must fall between 1 and the number of box slots.
                    chestDatas[polledData.chestready.current[i].SlotIdx - 1] = polledData.chestready.current[i]; // 보상상자 정보를 5개이하로 서버에 요청시 보상박스 인덱스가 모자르면 데이터가 null이 발생함( 날라간배열인덱스는 데이터가 들어가지않기때문 ).
                }
                for (int i = 0; i < RewardBoxInfo.Length; i++) // 보상상자 UI의 슬롯length만큼.
                {
                    RewardBoxInfo[i].SetDisplay(chestDatas[i], LockBox); // 보상상자에 개별 데이터 넘겨줌, null은 기본값으로 셋팅됨.
                }

				// Tutorial entry runs after the chests are drawn and receives onClickStartGame as
				// its start action.
				UnityHelper.MonoSingleton<TutorialManager>.Instance.EnterPvp(onClickStartGame);
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        public void LockBox(int userChestIdx, ChestState nextState) // 현재 UserChestIdx, NextState
        {
			// A request to start releasing does nothing while any slot is already releasing.
			if (nextState == ChestState.Releasing)
			{
				for(int i = 0; i < RewardBoxInfo.Length; i++)
				{
					if(RewardBoxInfo[i].State == ChestState.Releasing)
					{
						return;
					}
				}
			}
            // 현재 보상박스 슬롯을 제외한 나머지는 잠금처리.
            for (int i = 0; i < RewardBoxInfo.Length; i++)
            {
                // Every other slot gets the next state.
                if (RewardBoxInfo[i].UserChestIdx != userChestIdx)
                {
                    RewardBoxInfo[i].SetUnlock(nextState);
                }
            }
        }

	    public void OnClickWatchingList()
	    {
		    WatchingInput.gameObject.SetActive(!WatchingInput.gameObject.activeSelf);
	    }

	    public void OnClickSearchRoom()
	    {
		    UICamera.ignoreAllEvents = true;
		    AllowBackKey = false;

		    // Asks for the game behind the typed key; on success PlayWatchCallBack watches the
		    // first battle returned.
		    WebRequest.PlayWatch(WatchingInput.value, PlayWatchCallBack);
		}

	    void PlayWatchCallBack(WebResponse.ResponseData response)
	    {
		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;

		    if (response.Success == true)
		    {
			    WebResponsePlayList res = WebResponsePlayList.Set(response);
                StartWatching(res.Battles[0], GameController.GameMode.Pvp);
		    }
	    }

	    void PlayListCallBack(WebResponse.ResponseData response)
	    {
		    UICamera.ignoreAllEvents = false;
		    AllowBackKey = true;

		    WebResponsePlayList res;
			// A failed request still opens the watching list, with an empty battle list.
			if (response.Success == true)
		    {
			    res = WebResponsePlayList.Set(response);
		    }
		    else
		    {
			    res = new WebResponsePlayList();
			    res.Battles = new List<WebResponsePlayList.BattlesData>();
		    }
		    var popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_watching)",
			    GameCommon.m_UiCenter, null, null, null, true) as LobbyUI_Watching;
		    popup.init(res.Battles, StartWatching);
	    }

        /// <summary>
        /// Fills the wait popup from the battle's mode and map, opens it and joins as a spectator.
        /// The mode passed in is always replaced: "CHALLENGE" and "FRIENDLY" keep those modes and
        /// anything else becomes PvP.
        /// </summary>
        private void StartWatching(WebResponsePlayList.BattlesData battlesData, GameController.GameMode gameMode)
        {
            // UI 및 석션체크 .
            m_WaitPopupArenaUIObj.SetActive(true);
            m_WaitPopupArenaNum.gameObject.SetActive(true);

			bool isUseMapSystem = SingletonGO<AppMGR>.Instance.UseTodaysMapSystem;

            string _mapFileName = string.Empty;

			var stageIdx = battlesData.StageIdx;
			var mapIdx = battlesData.MapIdx;
			int stageNameStrIdx;
	        if (battlesData.Mode == "CHALLENGE")
	        {
				CChallengeStageInfo stageInfo = SingletonGO<TableMGR>.Instance.ChallengeStageInfoData.FindFromStageIdx(stageIdx);
				if (stageInfo != null)
				{
					_mapFileName = stageInfo.StageFileName;
				}
				m_WaitPopupArenaNum.text = string.Empty;
				m_WatiPopupPvpMapName.text = "CHALLENGE";
				gameMode = GameController.GameMode.Challenge;
	        }
	        else if (battlesData.Mode == "FRIENDLY")
	        {
		        gameMode = GameController.GameMode.Friendly;

		        // Friendly battles read the social map under the today's-map system and the social
		        // stage otherwise; only the stage shows an arena number.
		        if (isUseMapSystem == true)
		        {
					CSocialMapInfo socialMapInfo = SingletonGO<TableMGR>.Instance.SocialMapInfoData.FindFromSocialMapIdx(mapIdx);
					if (socialMapInfo != null)
					{
						stageNameStrIdx = socialMapInfo.NameStrIdx;
						_mapFileName = socialMapInfo.StageFileName;
						m_WaitPopupArenaNum.text = string.Empty;
						m_WatiPopupPvpMapName.text = SingletonGO<StrMGR>.Instance.GetString(stageNameStrIdx);
					}
				}
		        else
		        {
					var socialStageInfo = SingletonGO<TableMGR>.Instance.SocialStageInfoData.FindFromStageIdx(stageIdx);
					if (socialStageInfo != null)
					{
						stageNameStrIdx = socialStageInfo.NameStrIdx;
						_mapFileName = socialStageInfo.StageFileName;
						m_WaitPopupArenaNum.text = socialStageInfo.StageLV.ToString();
						m_WatiPopupPvpMapName.text = SingletonGO<StrMGR>.Instance.GetString(stageNameStrIdx);
					}
				}
		        
	        }
	        else
	        {
		        // PvP battles read the map tables under the today's-map system and the match stage
		        // table otherwise.
		        if(isUseMapSystem == true)
		        {
			        var mapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromMapIdx(mapIdx);
			        if (mapInfo != null)
			        {
				        stageNameStrIdx = mapInfo.MapNameStrIdx;
				        var resInfo = SingletonGO<TableMGR>.Instance.PvpMapResInfoData.FindFromMapIdx(mapInfo.MapIdx);
				        if (resInfo != null)
				        {
					        _mapFileName = resInfo.MapFileName;
				        }
			        }
		        }
		        else
                {
					CPvpStageInfo stageInfo = SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageIDX(stageIdx);
					if (stageInfo != null)
					{
						stageNameStrIdx = stageInfo.NameStrIdx;
						_mapFileName = stageInfo.StageFileName;
						m_WaitPopupArenaNum.text = stageInfo.StageLV.ToString();
						m_WatiPopupPvpMapName.text = SingletonGO<StrMGR>.Instance.GetString(stageNameStrIdx);
					}
				}
		        gameMode = GameController.GameMode.Pvp;
	        }
		    
		    // 서버와 매칭중인 팝업을 연다.
		    if (string.IsNullOrEmpty(_mapFileName) == false)
		    {
			    m_WaitPopupMapImage.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(_mapFileName);
            }
		    SetActiveWaitPopup(true);

		    // Spectating uses its own failure message, but the same failure callbacks as a match.
		    m_MatchingFailToastMessage = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 631);
		    SingletonGO<AppMGR>.Instance.OnMatchingFailedCallback = OnMatchingFailedCallback;
		    SingletonGO<AppMGR>.Instance.OnResponseFailCallback = OnResponseFailCallback;
            SingletonGO<AppMGR>.Instance.StartJoinGameAsSpector(gameMode, battlesData, -1);
	    }

    }
}
