/*
 * Runs one board-game match on the client through a MonsterLove state machine that steps from
 * Start and DecideFirstTurn into the PlayTurnReady → PlayTurnPass → PlayTurnProgress →
 * PlayTurnResult loop, and finally End; each *_Enter method is the work done on entering that
 * state. Start_Enter loads the board and spawns players from AppMGR's room and ready-to-go
 * responses. GameStart then fixes the turn order, and DecideFirstTurn_Enter plays the order show,
 * registers packet handlers, sends GameStart and enters the turn loop. Most server packets become
 * actions queued on ActionMGR, while the pass-turn and turn-result handlers move the state
 * machine, with m_NextUserId and m_CurPlayer carrying whose turn comes next. Replay mode feeds
 * stored packets through the same handlers, and a reconnect rebuilds the board from the
 * room-config packet. A game-end packet queues the result sequence, which ends in a web reward
 * request and a result screen for the mode.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using MonsterLove.StateMachine;
using Newtonsoft.Json.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

using SNetPlayer = CNetPlayer;

/// <summary>
/// Scene singleton (Awake reassigns Instance whenever the game scene loads) that owns the players,
/// the turn state machine and the in-game packet handlers; other code reaches players, counters and
/// popups through it.
/// </summary>
public sealed class GameController : ViewController
{
	/// <summary>
	/// Read from UserAccount in Start. It picks the first-turn show and which right-side buttons
	/// appear, and in ShowResultUI it picks the result screen; None and FriendlyObserver have no
	/// case there and show nothing.
	/// </summary>
	public enum GameMode : int
	{
		None,
		Pvp,
		Story,
		Challenge,
		Friendly,
		FriendlyObserver,
	}

    /// <summary>
    /// Declaration order matters: IsGamePlaying tests State &gt; DecideFirstTurn, so all four turn
    /// states and End count as playing. MonsterLove binds methods named after these members, such
    /// as Start_Enter and End_Update, by reflection.
    /// </summary>
    public enum States
    {
        Start, DecideFirstTurn, PlayTurnReady, PlayTurnPass, PlayTurnProgress, PlayTurnResult, End
    }

    /// <summary>
    /// Static, so shared by every GameController; ShowMessageBox destroys the popup it holds before
    /// creating the next, so this class keeps at most one common popup alive.
    /// </summary>
    private static UI_CommonPopup PopupInstance;

    /// <summary>
    /// Set in Awake before the termination check, so it points at the newest controller even while
    /// the application is shutting down.
    /// </summary>
    public static GameController Instance = null;

    [SerializeField]
    private Transform popupRootTransform;

    public Transform popupPanelDepth100;

    [SerializeField]
    private UIController uiController;

    [SerializeField]
    private UIPanel fadeInPanel;

    /// <summary>
    /// Created on the first completed-mission packet for the local user and reused for later ones,
    /// so missions go into one popup.
    /// </summary>
    private UI_MissionAlert missionAlert;

    /// <summary>
    /// Synchronizing or waiting banner, spawned by GameStart or DecideTurnsNotifyMessage and
    /// recycled by the turn handlers and ShowResult once the client has caught up.
    /// </summary>
    private UI_NotifyMessage uiNotifyMessage = null;
    /// <summary>
    /// Live critical-dice guide popup; ActionGameGuide and ShowCriticalGuide open it, and its close
    /// callback sets this back to null.
    /// </summary>
    public GameUI_GuideCritical GuideCritical { get; set; }
    /// <summary>
    /// Both guide values hold -1000 when no guide is pending; ActionGameGuide copies them from the
    /// user's turn-start packet, and ShowCriticalGuide consumes and resets them.
    /// </summary>
    public int GuideMatchOrder { get; private set; }
    public int EventOrderDiceCritical { get; private set; }
	public GameObject uiEventWarning;

	/// <summary>
	/// Pvp until Start overwrites it from UserAccount.GameMode.
	/// </summary>
	private GameMode m_GameMode = GameMode.Pvp;
    /// <summary>
    /// The local point of view: the account's own player in live games, or the first spawned player
    /// in replay and spectator modes. IsUserPlayer and IsSpeakDisplay dereference it without a
    /// check.
    /// </summary>
    public CNetPlayer userPlayer { get; set; }

    public bool IsResult = false;
	/// <summary>
	/// Stays false from Start until CheckIsWin finds the account's row among the end-game users.
	/// </summary>
	public bool IsWin { get; private set; }

	public bool Initialized { get; private set; } = false;

    public bool ReplayStop = false;
    /// <summary>
    /// Filled by SpawnPlayers in AppMGR.PlayerInfos order; ChangePlayerChar removes and re-appends
    /// entries, so indices can shift after it runs.
    /// </summary>
    public List<CPlayer> m_Players;

    [SerializeField]
    private GameObject cheatObject;

    [SerializeField]
    private UIInput cheatInput;

    public bool IsEmoticonBlocked { get; set; }

    /// <summary>
    /// Copy of GameClient.IsPlaying taken in Start. coTurnResult uses it once to register the
    /// catch-up handlers and then clears it, while most other checks read GameClient.IsPlaying
    /// directly.
    /// </summary>
    public bool IsPlaying;

    public CNPC NPC { get; set; }

    public int MinusPoint
    {
        get
        {
            return this.minusPoint;
        }
        set
        {
            this.minusPoint = value;
        }
    }
    
    public int PhaseCurCount
    {
        get
        {
            return this.m_PhaseCurCount;
        }
        set
        {
            this.m_PhaseCurCount = value;
        }
    }
    
    /// <summary>
    /// Changed by SetTurnAndPhaseCount from turn-start and turn-result packets;
    /// SendWebRequest_StoryEnd reports it plus one.
    /// </summary>
    public int TurnCurCount
    {
        get
        {
            return this.m_TurnCurCount;
        }
        set
        {
            this.m_TurnCurCount = value;
        }
    }
    
    /// <summary>
    /// The backing field starts at 30, and GameRoomInfo replaces it with the room's TurnCount;
    /// SetTurnAndPhaseCount uses it for the last-turns toast.
    /// </summary>
    public int TurnLimitCount
    {
        get
        {
            return this.m_TurnLimitCount;
        }
        set
        {
            this.m_TurnLimitCount = value;
        }
    }
    
    /// <summary>
    /// GameRoomInfo copies this from the room response's MiddleTurn, and SecondPhaseTurnEnd from
    /// EndTurn.
    /// </summary>
    public int FirstPhaseTurnEnd
    {
        get
        {
            return this.m_FirstPhaseTurnEnd;
        }
        set
        {
            this.m_FirstPhaseTurnEnd = value;
        }
    }
    
    public int SecondPhaseTurnEnd
    {
        get
        {
            return this.m_SecondPhaseTurnEnd;
        }
        set
        {
            this.m_SecondPhaseTurnEnd = value;
        }
    }

    public GameMode Mode
    {
        get
        {
            return this.m_GameMode;
        }
        private set
        {
            this.m_GameMode = value;
        }
    }

    /// <summary>
    /// Returns false before Start creates the state machine, instead of throwing.
    /// </summary>
    public bool IsGameEnd
    {
        get
        {
            if (this.m_Fsm == null)
                return false;

            return this.m_Fsm.State == States.End;
        }
    }

    /// <summary>
    /// True from PlayTurnReady onward, End included, because of the order of States.
    /// </summary>
    public bool IsGamePlaying
    {
        get
        {
            if (this.m_Fsm == null)
                return false;

            return this.m_Fsm.State > States.DecideFirstTurn;
        }
    }

    /// <summary>
    /// Last speaking flag handed to IsSpeakDisplay.
    /// </summary>
    public bool IsSpeak = false;
    /// <summary>
    /// FX voice volume saved in SetupVoiceChat before the speaking callback is attached.
    /// IsSpeakDisplay sets Config.FXVoiceVolume to 0 while someone speaks and restores this value
    /// afterwards; a saved 0 means nothing is restored.
    /// </summary>
    public float prefxvoice = 0;
    /// <summary>
    /// HUD owners whose voice icons IsSpeakDisplay updates for speakers other than the user; it
    /// always points at one of the two VoiceChannelPlayerArray lists.
    /// </summary>
    public List<CPlayer> CurVoiceChannelPlayerList { get; set; }

    /// <summary>
    /// Keyed by each player's Order from AppMGR.PlayerInfos. SetPlayerWithOrder rebuilds it, and
    /// the first-turn shows and RefreshPlayersRankByAssets iterate it; until it exists, the asset
    /// ranking is not refreshed.
    /// </summary>
    private Dictionary<int, CPlayer> m_dctPlayOrderWithPlayer;
    /// <summary>
    /// Player named by FirstUserId, set in SetupPlayingOrders.
    /// </summary>
    private CNetPlayer m_FirstPlayer;
    private List<CPlayer> m_PlayerRankByAssets;
    private List<CPlayer> m_PlayerRankByCityOwned;
    /// <summary>
    /// Whose turn it is. SetupPlayingOrders, coPassTurn and PlayTurnResult_Enter set it, and it is
    /// null when the id matches no player.
    /// </summary>
    private CNetPlayer m_CurPlayer;
    /// <summary>
    /// The previous m_CurPlayer, saved in PlayTurnResult_Enter just before the swap.
    /// </summary>
    private CNetPlayer m_PrevPlayer;
    /// <summary>
    /// Starts as FirstUserId and is then taken from each turn result; PlayTurnResult_Enter reads it
    /// to choose the next current player.
    /// </summary>
    private long m_NextUserId;

    /// <summary>
    /// Created in Start; it is null before that, which IsGameEnd and IsGamePlaying guard against.
    /// </summary>
    private StateMachine<States> m_Fsm;

    /// <summary>
    /// When true at the start of the user's own turn, StartTurnAction skips the my-turn voice once
    /// and then resets it to false.
    /// </summary>
    public bool UseHeroSkill;

    [SerializeField]
    private GameObject m_AutoButton;

    [SerializeField]
    private UI_ButtonsRightSide buttonRightSide;
    public UI_ButtonsRightSide ButtonsRightSide { get { return this.buttonRightSide; } }

    /// <summary>
    /// The explicit != uses Unity's overloaded equality, so a destroyed button comes back as plain
    /// null rather than a dead reference.
    /// </summary>
    public GameObject AutoButton
    {
        get
        {
            if (this.m_AutoButton != null)
                return this.m_AutoButton;

            return null;
        }
    }

    /// <summary>
    /// When set, replay playback starts after GameStart is sent, and TurnOffDefaultUI hides it.
    /// </summary>
    private GameUI_Replay replayUI = null;
    /// <summary>
    /// Replay-mode right-side buttons, created once by ShowButtons_RightSide and closed by
    /// TurnOffDefaultUI.
    /// </summary>
    private UI_ButtonRightSideReplay buttonRightReplay = null;

    /// <summary>
    /// Set after AddPacketEventListener's first full registration, so later calls return at once
    /// and that method never adds its handlers twice.
    /// </summary>
    private bool onlyOncePacketListener = false;

    [SerializeField]
    private GameUI_PVPResult m_PvPResult;
    /// <summary>
    /// Story result screen. ShowResultUIStory loads it after the stage-end web request succeeds, or
    /// at once in replays.
    /// </summary>
    private GameUI_StageResult m_StoryResult;

    /// <summary>
    /// Selection panels opened by the character-skill and item-character choice coroutines.
    /// RecycleUISelectList returns them to the pool, and each coroutine replaces the list before
    /// spawning.
    /// </summary>
    private List<ViewController> UISelectList = new List<ViewController>();

    /// <summary>
    /// Compares with m_NextUserId, which turn-result packets update.
    /// </summary>
    public bool IsNextUser(long userId)
    {
        return this.m_NextUserId == userId;
    }

    /// <summary>
    /// Matches by Index rather than UID, and needs userPlayer to be set.
    /// </summary>
    public bool IsUserPlayer(CPlayer player)
    {
        return this.userPlayer.Index == player.Index;
    }

    /// <summary>
    /// Does nothing before the right-side buttons exist.
    /// </summary>
    public void ActiveExitButton(bool value)
    {
        if (this.buttonRightSide != null)
            this.buttonRightSide.ActiveExitButton(value);
    }

    /// <summary>
    /// Tweens the panel alpha linearly from its current value to 1 (opaque); the callback runs when
    /// the tween completes.
    /// </summary>
    public void FadeIn(float duration, UnityAction completedCallback)
    {
        DOTween.To(() => this.fadeInPanel.alpha, (alpha) => this.fadeInPanel.alpha = alpha, 1.0f, duration)
            .SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                if (completedCallback != null)
                    completedCallback();
            });
    }

    /// <summary>
    /// Tweens alpha to 0. Without a panel, the callback still runs immediately, so callers waiting
    /// on it do not hang.
    /// </summary>
    public void FadeOut(float duration, UnityAction completedCallback)
    {
        if (this.fadeInPanel != null)
        {
            DOTween.To(() => this.fadeInPanel.alpha, (alpha) => this.fadeInPanel.alpha = alpha, 0.0f, duration)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    if (completedCallback != null)
                        completedCallback();
                });
        }
        else if (completedCallback != null)
        {
            completedCallback();
        }
    }

    /// <summary>
    /// Linear search by UID that returns the first match and skips null slots; returns null when no
    /// player has the id.
    /// </summary>
    public CPlayer FindPlayer(long userId)
    {
        for (int i = 0; i < this.m_Players.Count; i++)
        {
            CPlayer player = this.m_Players[i];
            if (player == null)
                continue;

            if (player.UID == userId)
                return player;
        }

        return null;
    }

    /// <summary>
    /// The same search, matched on the player's GameObject, for code that only holds the object.
    /// </summary>
    public CPlayer FindPlayer(GameObject go)
    {
        for (int i = 0; i < this.m_Players.Count; i++)
        {
            CPlayer player = this.m_Players[i];
            if (player == null)
                continue;

            if (player.gameObject == go)
                return player;
        }

        return null;
    }

	/// <summary>
	/// Runs after Awake and OnEnable. It clears the guide and win state, stops coroutines and
	/// resets the shared managers left from any earlier match. It then finds the UI anchors and
	/// starts the state machine, which launches Start_Enter.
	/// </summary>
	private new void Start()
	{
        // -1000 marks both guide values as having no pending critical-dice guide.
        this.GuideCritical = null;
        this.EventOrderDiceCritical = -1000;
        this.GuideMatchOrder = -1000;

        this.IsWin = false;
        // Stop All Coroutine.
        StopAllCoroutines();

        // Registers this controller with the view-controller manager before the per-manager
        // resets.
        SingletonGO<ViewControllerMGR>.Instance.PushBackViewController(this);

        // Scriptmgr reset
        SingletonGO<ScriptMGR>.Instance.Reset();

        // GUI Manager Reset.
        SingletonGO<GuiMGR>.Instance.Reset(false);

        SingletonGO<CamMGR>.Instance.Reset();

        // Debugger.
        SingletonGO<UnUse.Debugger>.Instance.Reset();
        SingletonGO<StoryScriptMGR>.Instance.Reset();

        UnityHelper.MonoSingleton<SoundManager>.Instance.ReleaseAllSound();
        SingletonGO<ActionMGR>.Instance.Reset();

        SingletonGO<EventMGR>.Instance.Reset();
        SingletonGO<TeamMGR>.Instance.Reset();

        SingletonGO<DiceMGR>.Instance.Reset();
        SingletonGO<CardMGR>.Instance.Reset();

		// Falls back to a scene object named UI_Layer when the serialized reference is empty.
		if (uiController == null)
		{
			GameObject uiLayer = GameObject.Find("UI_Layer");

			if(uiLayer != null)
				uiController = uiLayer.GetComponent<UIController>();
		}
		
			// Includes inactive children (true), so anchors under hidden panels are still found.
			UIController temp = uiController.GetComponent<UIController>();
			Transform[] UiContainerTemp = temp.GetComponentsInChildren<Transform>(true);

			// Each child is matched by exact name to one GameCommon anchor; if two children share
			// a name, the one enumerated last wins.
			foreach (Transform child in UiContainerTemp)
			{
				if (child == null)
					continue;

				if (child.name.Equals("Center_Panel"))
				{
					GameCommon.Anchor_Center = child;
				}
				else if (child.name.Equals("Left"))
				{
					GameCommon.Anchor_Left = child;
				}
				else if (child.name.Equals("Right"))
				{
					GameCommon.Anchor_Right = child;
				}
				else if (child.name.Equals("Top_Center_Panel"))
				{
					GameCommon.Anchor_TopCenter = child;
				}
				else if (child.name.Equals("Top_Left_Panel"))
				{
					GameCommon.Anchor_TopLeft = child;
				}
				else if (child.name.Equals("Top_Right_Panel"))
				{
					GameCommon.Anchor_TopRight = child;
				}
				else if (child.name.Equals("Bottom_Right_Panel"))
				{
					GameCommon.Anchor_BottomRight = child;
				}
				else if (child.name.Equals("Bottom_Left_Panel"))
				{
					GameCommon.Anchor_BottomLeft = child;
				}
				else if (child.name.Equals("Bottom_Center"))
				{
					GameCommon.Anchor_BottomCenter = child;
				}
				else if (child.name .Equals("Center"))
				{
					GameCommon.m_UiCenter = child;
				}
			}

		// Screen size is twice the corner anchors' local offsets, which assumes the anchors sit on
		// the edges of a centred UI; a bottom-right x of 640 gives a width of 1280. Both anchors
		// must have been found above.
		GameCommon.nScreenW = GameCommon.Anchor_BottomRight.localPosition.x * 2;
		GameCommon.nScreenH = GameCommon.Anchor_TopRight.localPosition.y * 2;

		// Mode and IsPlaying are snapshotted here and do not follow later changes in UserAccount
		// or GameClient.
		this.Mode = SingletonGO<UserAccount>.Instance.GameMode;
		this.IsPlaying = UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying;

        // Initialize binds the *_Enter and *_Update methods by name. Entering Start launches
        // Start_Enter, which spawns players and then moves on to DecideFirstTurn.
        this.m_Fsm = StateMachine<States>.Initialize(this);
        this.m_Fsm.ChangeState(States.Start);
        // Cancels any pending Invoke calls on this behaviour.
        this.CancelInvoke();
        
        // The table's in-game speed is the timescale restored after catch-up sync, guides and turn
        // changes; GameStart may raise time to 1.5 first.
        this.defaultTimeScale = SingletonGO<TableMGR>.Instance.SystemInfoData.InGameSpeed;
        Time.timeScale = this.defaultTimeScale;
        
        // The cheat input is shown only in non-live builds, matching the check in OnCheatSubmit.
        if(AppSettings.Instance.IsLive)
        {
            if(this.cheatObject != null)
                this.cheatObject.SetActive(false);
        }
        else
        {
            if(this.cheatObject != null)
                this.cheatObject.SetActive(true);
        }

        // Adjusts every camera's render area to the device safe area.
        Config.AdjustAllCameraRenderSpaceToSafeArea();
    }
    
    /// <summary>
    /// Resets the per-match reward and star counters and the emoticon block each time the object is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        SingletonGO<AppMGR>.Instance.RewardCount = 0;
        SingletonGO<AppMGR>.Instance.StarCount = 0;

        this.Initialized = true;
        this.IsEmoticonBlocked = false;
    }
    
    /// <summary>
    /// Removes every packet handler, so a disabled controller receives no game packets.
    /// </summary>
    private void OnDisable()
    {
        this.UnregisterPacketListeners();
    }

    /// <summary>
    /// Detaches the voice speaking callback added in SetupVoiceChat; the manager and client are
    /// checked first because they may already be gone.
    /// </summary>
    private void OnDestroy()
    {
        StopAllCoroutines();

        if (UnityHelper.MonoSingleton<CommunicationManager>.Instance != null && UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient != null)
        {
            UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.onAfterValueUpdatedMethod -= IsSpeakDisplay;
        }
    }

    /// <summary>
    /// Runs before Start, so Instance is valid for any code that runs during Start.
    /// </summary>
    private void Awake()
	{
		// 게임신이 로드될 때 마다 싱글톤 초기화.
		GameController.Instance = this;

        // 어플리케이션 종료중이면 처리하지 않음.
        if (UnityHelper.BaseMonoBehaviour.IsApplicationTerminating)
            return;

        // 로컬 라이즈 테이블 데이터 프리로딩.
        UnityHelper.MonoSingleton<LocalizeMaterialManager>.Instance.PrePare();
	}

	/// <summary>
	/// Creates the right-side button bar at most once. In replay mode it is the replay variant at
	/// the centre anchor; otherwise it is the normal bar at the right anchor, set up for the Mode
	/// and exposing its auto button. Later calls find the existing bar and do nothing.
	/// </summary>
	private void ShowButtons_RightSide()
	{
		if(UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
		{
			if( this.buttonRightReplay == null )
			{
				GameObject go_ui = ComUtils.AssetBundles.InstantiateGameUI("UI_Buttons_RightSideReplay", GameCommon.Anchor_Center);
				buttonRightReplay = go_ui.GetComponent<UI_ButtonRightSideReplay>();
			}
		}
		else
		{
			if( this.buttonRightSide == null )
			{
				GameObject go_ui = ComUtils.AssetBundles.InstantiateGameUI("UI_Buttons_RightSideNew", GameCommon.Anchor_Right);

				this.buttonRightSide = go_ui.GetComponent<UI_ButtonsRightSide>();

				this.buttonRightSide.ShowButtons(this.Mode);

				this.m_AutoButton = this.buttonRightSide.ui_Auto;
			}
		}
	}

    /// <summary>
    /// Entered from Start. It initializes cards and parents the managers under this object, then
    /// loads the board, spawns players and applies the room info. After 0.1 seconds it calls
    /// GameStart.
    /// </summary>
    private IEnumerator Start_Enter()
    {
        SingletonGO<CardMGR>.Instance.Initialize();

        SingletonGO<ActionMGR>.Instance.transform.parent = this.transform;
        SingletonGO<EventMGR>.Instance.transform.parent = this.transform;
        SingletonGO<DiceMGR>.Instance.transform.parent = this.transform;
        SingletonGO<CardMGR>.Instance.transform.parent = this.transform;

        // 보드판 로드.
        SingletonGO<LandMGR>.Instance.LoadByStageInfo(SingletonGO<AppMGR>.Instance.SettingInfo);
        // The board is loaded before SpawnPlayers because spawning places each player on a land of
        // that board.
        SingletonGO<LandMGR>.Instance.transform.parent = this.transform;

        SpawnPlayers();

        SingletonGO<CamMGR>.Instance.GameStartEvent();

        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound(SingletonGO<AppMGR>.Instance.SettingInfo.SoundBGMId, SoundInfoData.SoundType.UNKNOWN);

        // Needs the players to exist: it sets turn limits, teams and bankrupt state on them, and
        // lays out owned lands.
        GameRoomInfo();

        yield return new WaitForSeconds(0.1f);

        // Fixes the turn order and moves to DecideFirstTurn.
        GameStart();
    }

	/// <summary>
	/// Builds the order dictionary and the HUD bars and registers packet handlers. On a fresh start
	/// it then runs the first-turn show and the opening steps; on a reconnect it only sends
	/// GameStart and waits for the room-config packet.
	/// </summary>
	private IEnumerator DecideFirstTurn_Enter()
	{
        // Must come before the shows below, which iterate the dictionary this fills.
        SetPlayerWithOrder();
        SetupGuiPlayerBars();

        // A fresh client registers every handler. A client joining a running game (IsPlaying)
        // listens here only for pass-turn and turn-result, and coTurnResult and
        // OnGameRoomConfigInfo add the rest later. Spectators also tell the server they are ready
        // to receive events.
        if (!UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
        {
            AddPacketEventListener();
            if(UnityHelper.MonoSingleton<GameClient>.Instance.SpectorMode)
            {
                PacketSend.ReadyToSpectorReciveEvent();
            }
        }
        else
        {
            // 긴 TurnPass / TurnResult 패킷 대기.
            UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.TC_RES_PASSTURN_S2AC, this.PassTurnRecv);
            UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.TC_PASS_TURNRESULT_S2AC, this.TurnResultRecv);
        }

        // A reconnecting client skips the whole opening and relies on the room-config packet to
        // rebuild the board.
        if (!UnityHelper.MonoSingleton<GameClient>.Instance.IsReconnect)
        {
            // Pause before the first-turn show begins.
            yield return new WaitForSeconds(2.5f);

            // 순서 굴림.
            yield return StartCoroutine(DecideTurns());

            // 튜토리얼 마블하우스 안내.
            if (this.Mode == GameMode.Pvp && SingletonGO<AppMGR>.Instance.SettingInfo.StageNum <= 0)
            {
                // Only for Pvp with StageNum 0 or below; the coroutine waits until the tip reports
                // isDone.
                var marbleHousetip = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_GuideMarbleHouse", true) as UITip_MarbleHouse;
                marbleHousetip.Init();
                yield return new WaitUntil(() => { return marbleHousetip.isDone == true; });
            }

            // Voice 시작.
            
            CNetPlayer userPlayer = this.m_Players.Find((CPlayer item) => { return item is CNetPlayer && (item as CNetPlayer).IsUserPlayer == true; }) as CNetPlayer;
            // The greeting voice and, when enabled, voice-chat setup happen only if a local user
            // player exists; the coroutine then waits for the length of the voice clip.
            if (userPlayer != null)
            {
                // The voice row comes from the user's order: Order 1 gives index 6, and Order 4
                // gives 9.
                int voiceIndex = 6 + userPlayer.Order - 1;
                SoundInfoData.SoundInfo soundInfo = SingletonGO<TableMGR>.Instance.SoundInfoData.FindFromIndex(SoundInfoData.SoundType.VOICE, voiceIndex);
                string id = soundInfo.ID;
                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound(id, SoundInfoData.SoundType.VOICE);

                if(AppSettings.Instance.UseVivoxChatSDK)
                {
                    SetupVoiceChat(userPlayer);
                }
                yield return new WaitForSeconds(UnityHelper.MonoSingleton<SoundManager>.Instance.GetPlayTime(id, SoundInfoData.SoundType.VOICE));
            }

            // Runs the story start script or the hero polymorph before the server is told the game
            // has started.
            yield return StartCoroutine(coStoryScript());

            // Send GAME_START Packet.
            PacketSend.GameStart(UnityHelper.MonoSingleton<GameClient>.Instance.RoomIndex, SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
            // The GameStart packet above carries the room index and the deck's character; in
            // replays, the replay UI starts playing only after it is sent.
            if(UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode && replayUI != null)
            {
                this.replayUI.Play();
            }

            // Lets ActionMGR start running queued actions again.
            SingletonGO<ActionMGR>.Instance.Play();

            // While AppMGR.needSelect is set, the state machine stays in DecideFirstTurn and the
            // selection packets carry the flow forward.
            if (!SingletonGO<AppMGR>.Instance.needSelect)
                this.m_Fsm.ChangeState(States.PlayTurnReady);
        }
        else
        {
            // Sends the same GameStart packet as the fresh path; the state does not change until
            // the room-config packet arrives.
            PacketSend.GameStart(UnityHelper.MonoSingleton<GameClient>.Instance.RoomIndex, SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);

            // GameRoomInfo 대기.
            SingletonGO<ActionMGR>.Instance.Play();
        }
	}

	/// <summary>
	/// Runs only outside replays, with communication enabled, in Pvp or Friendly modes. It builds a
	/// team channel and a room-wide channel and picks one by player count. It then saves the FX
	/// volume, attaches the speaking callback, and either logs in or joins the chosen channel at
	/// once.
	/// </summary>
	private void SetupVoiceChat(CNetPlayer player)
	{
		if(UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false && UnityHelper.MonoSingleton<CommunicationManager>.Instance.IsEnabled)
		{
			if (SingletonGO<AppMGR>.Instance.GameMode == GameMode.Pvp || SingletonGO<AppMGR>.Instance.GameMode == GameMode.Friendly)
			{
				// Channel names follow ip=port_room_team; index 0 uses the player's team value,
				// and index 1 uses -1 for everyone in the room.
				VoiceChannelNameArray[0] = $"{UnityHelper.MonoSingleton<LobbyClient>.Instance.BattleIp}={UnityHelper.MonoSingleton<LobbyClient>.Instance.BattlePort}_{UnityHelper.MonoSingleton<GameClient>.Instance.RoomIndex}_{player.TeamValue}";
				VoiceChannelNameArray[1] = $"{UnityHelper.MonoSingleton<LobbyClient>.Instance.BattleIp}={UnityHelper.MonoSingleton<LobbyClient>.Instance.BattlePort}_{UnityHelper.MonoSingleton<GameClient>.Instance.RoomIndex}_{-1}";

				// List 0 holds teammates other than the user, and list 1 every other network
				// player; the user's own icon goes through the IsSelf path of IsSpeakDisplay.
				VoiceChannelPlayerArray[0] = m_Players.FindAll((s) => { return s is CNetPlayer && ((CNetPlayer)s).IsUserPlayer == false && ((CNetPlayer)s).TeamValue == player.TeamValue; });
				VoiceChannelPlayerArray[1] = m_Players.FindAll((s) => { return s is CNetPlayer && ((CNetPlayer)s).IsUserPlayer == false; });

				// Four players start on the team channel with channel switching enabled; any other
				// count uses the room-wide channel with switching off.
				if (m_Players.Count == 4)
				{
					player.HudInstance.SetChannelChangeOnOff(true);
                    CurVoiceChannelPlayerList = VoiceChannelPlayerArray[0];
					SingletonGO<UserAccount>.Instance.ChannelName = VoiceChannelNameArray[0];
				}
				else
				{
					player.HudInstance.SetChannelChangeOnOff(false);
                    CurVoiceChannelPlayerList = VoiceChannelPlayerArray[1];
                    SingletonGO<UserAccount>.Instance.ChannelName = VoiceChannelNameArray[1];
				}

                prefxvoice = Config.FXVoiceVolume;
                
                // Subscribed here and removed in OnDestroy.
                UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.onAfterValueUpdatedMethod += IsSpeakDisplay;

				// When not yet logged in, login starts for voice only and joining is left to the
				// login flow. Otherwise the channel is joined at once, and both self and others
				// are shown as logged in and not speaking.
				if (UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.LoginState != CommunicateLoginState.LoggedIn)
				{
					UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.IsVoice = true;
					UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.IsText = false;
					UnityHelper.MonoSingleton<CommunicationManager>.Instance.TryLogin();
				}
				else
				{
					UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.JoinIn(SingletonGO<UserAccount>.Instance.ChannelName, true, false);
					IsSpeakDisplay(true, false, true);
					IsSpeakDisplay(false, false, true);
                 }
			}
		}
	}

    /// <summary>
    /// Switches between the two channels built by SetupVoiceChat (0 team, 1 room-wide). The first
    /// call clears the old list's icons; then the list and name are swapped, and the new list and
    /// self are cleared before joining. coWaitChannel restores the logged-in icons once audio
    /// connects.
    /// </summary>
    public void ChangeChannel(int num)
	{
        IsSpeakDisplay(false, false, false);
		UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.LeaveChannel();
		CurVoiceChannelPlayerList = VoiceChannelPlayerArray[num];
        SingletonGO<UserAccount>.Instance.ChannelName = VoiceChannelNameArray[num];
        IsSpeakDisplay(false, false, false);
		IsSpeakDisplay(true, false, false);
        UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.JoinIn(SingletonGO<UserAccount>.Instance.ChannelName, true, false);
        StartCoroutine(coWaitChannel());
    }

    /// <summary>
    /// Polls each frame, with no timeout, until the channel's audio state is Connected, then marks
    /// self and the current list as logged in and not speaking.
    /// </summary>
    private IEnumerator coWaitChannel()
    {
        yield return new WaitUntil(() => UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.AudioState == ChannelConnectionState.Connected);
        IsSpeakDisplay(true, false,true);
        IsSpeakDisplay(false, false,true);
    }

    // 선턴/후턴을 결정하는 코루틴 입니다.
    private IEnumerator DecideTurns()
    {
        // Story 모드인 경우에는 이펙트 없이 바로 처리 합니다.
        if (this.Mode == GameMode.Story)
        {
            // Story mode grows the HUDs without dice; every other mode rolls dice for turn order
            // unless the game is already running.
            yield return DecideTurnsStoryMode();
        }
        else
        {
            yield return DecideTurnsTypicalMode();
        }
    }

    /// <summary> 스토리 모드 선후공 결정하기 </summary>
    private IEnumerator DecideTurnsStoryMode()
    {
        // HUDs appear one by one in dictionary enumeration order, 0.6 seconds each, with no dice
        // roll.
        foreach (var item in this.m_dctPlayOrderWithPlayer)
        {
            CPlayer player = item.Value;

            SNetPlayer snPlayer = player as SNetPlayer;

            // Scale starts at zero so TweenScale can grow the HUD to full size over 0.2 seconds.
            player.HudInstance.transform.localScale = Vector3.zero;
            player.HudInstance.gameObject.SetActive(true);
            snPlayer.HudInstance.fx_onInstantiate.SetActive(true);

            // Only the Order 1 player gets the first-turn effect; the flag is set either way so a
            // leftover effect is cleared.
            if (player.Order == 1)
                snPlayer.HudInstance.fx_onFirst.SetActive(true);
            else
                snPlayer.HudInstance.fx_onFirst.SetActive(false);

            TweenScale.Begin(player.HudInstance.gameObject, 0.2f, Vector3.one);
            yield return new WaitForSeconds(0.2f);
            // SetRankOn takes a zero-based slot, so Order 1 maps to 0.
            player.HudInstance.SetRankOn(player.Order - 1);

            //=====> UI3d 셋업.
            PlayerUI3d ui3d = player.HudInstance.gameObject.AddComponent<PlayerUI3d>();
            // Story mode attaches PlayerUI3d here and initializes it for the current player count.
            ui3d.Init(player, this.m_Players.Count, false);
            player.UI3d = ui3d;

            yield return new WaitForSeconds(0.4f);
        }

        // ReplayAction refreshes the asset ranking and, in replay mode, plays back the stored
        // packets.
        ReplayAction();
    }

    /// <summary> 일반 선후공 결정하기 </summary>
    private IEnumerator DecideTurnsTypicalMode()
    {
        /// 주사위 굴리기 인터페이스 셋업 ///
        GameObject meSignObject = null;
        List<GameObject> portraits = new List<GameObject>();
        // Hides the HUDs and creates one portrait per player; meSignObject ends up holding what
        // the last GenerateFirstselectIcon call returned.
        this.SetupPortraits(ref portraits, out meSignObject);

        // 이미 게임시작된 상태면 주사위를 굴리지 않고 바로 Event를 추가 합니다.
        if (!UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
        {
            //=====> 주사위 굴리기.
            yield return RollDiceForToDecideOrders();
        }

        /// 주사위 굴리기 인터페이스 디스셋업 ///
        if (meSignObject != null)
            meSignObject.Recycle(0f);

        // Portraits go back to the pool one at a time, 0.2 seconds apart.
        for (int i = 0; i < portraits.Count; i++)
        {
            var portrait = portraits[i];

            InGamePoolManager.Recycle(portrait);

            yield return new WaitForSeconds(0.2f);
        }

        portraits.Clear();
        

        // Outside Challenge the buttons always appear; in Challenge they appear only when the
        // ready-to-go response names one of the two listed challenge types.
        if (SingletonGO<AppMGR>.Instance.GameMode != GameMode.Challenge)
        {
            this.ShowButtons_RightSide();
        }
        else
        {
            if (SingletonGO<AppMGR>.Instance.ResponseReadyToGo != null)
            {
                if (SingletonGO<AppMGR>.Instance.ResponseReadyToGo.ChallengeType.Equals("CHALL_OOPARTS") || SingletonGO<AppMGR>.Instance.ResponseReadyToGo.ChallengeType.Equals("CHALL_CHAR"))
                {
                    this.ShowButtons_RightSide();
                }
            }
        }

        //=====> 플레이어 Event.
        yield return DisplayEventForPlayingOrders();

        // Fresh starts only. The Pvp tutorial stage ends here without ReplayAction, and Challenge
        // and Story run ReplayAction and end. Other modes show the waiting banner outside replays
        // and fall through to ReplayAction below.
        if (!UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
        {
            if (this.Mode == GameController.GameMode.Pvp && SingletonGO<AppMGR>.Instance.SettingInfo.StageNum <= 0)
                yield break;

            //=====> 상대방 주사위 굴림을 대기.
            if (this.Mode == GameController.GameMode.Challenge || this.Mode == GameController.GameMode.Story)
            {
                ReplayAction();
                yield break;
            }

            // 리플레이 모드는 대기 팝업이 없습니다.
            if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false)
            {
                DecideTurnsNotifyMessage();
            }
        }
        // Reached by a fresh non-tutorial start in the remaining modes and by any start while the
        // game is already running.
        ReplayAction();
    }


    /// <summary>
    /// portraits must be non-null, or nothing is set up and meSignObject stays null.
    /// </summary>
    private void SetupPortraits(ref List<GameObject> portraits, out GameObject meSignObject)
    {
        meSignObject = null;

        if (portraits == null)
            return;

        foreach (var item in this.m_dctPlayOrderWithPlayer)
        {
            CPlayer player = item.Value;

            player.HudInstance.gameObject.SetActive(false);
            Debug.Log("GameController.DecideTurns() : Player HUD instance name = " + player.HudInstance.name);

            // 주사위 캐릭터의 초상화 인터페이스 생성.
            GameObject go_Sel = player.GenerateFirstselectIcon(out meSignObject);
            // One portrait per player, in dictionary enumeration order, each initialized from the
            // player's network data.
            portraits.Add(go_Sel);

            UI_FirstPlayerInfo uiFirstPlayerInfo = go_Sel.GetComponent<UI_FirstPlayerInfo>();
            SNetPlayer snPlayer = player as SNetPlayer;
            uiFirstPlayerInfo.Initialize(snPlayer);
        }
    }

    /// <summary>
    /// Plays the centre dice animation and waits until it stops. Every player then rolls for order,
    /// one dice sound plays, and the routine waits two seconds for the roll effects. A running game
    /// skips all of it.
    /// </summary>
    private IEnumerator RollDiceForToDecideOrders()
    {
        if (UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
        {
            yield break;
        }

        // The animation is polled each frame; the object is recycled only after isPlaying turns
        // false.
        var goUi_FirstSelect = ComUtils.AssetBundles.InstantiateGameUI("ui_firstselect", GameCommon.Anchor_Center);

        Animation ani = goUi_FirstSelect.GetComponent<Animation>();

        // 중앙에 있는 주사위 인터페이스 애니메이션 대기.
        while (ani.isPlaying == true)
        {
            yield return null;
        }

        InGamePoolManager.Recycle(goUi_FirstSelect);

        // 플레이어가 순서대로 주사위를 굴림.
        foreach (var item in this.m_dctPlayOrderWithPlayer)
        {
            CPlayer player = item.Value;

            if (player == null)
                continue;

            // Every player starts rolling in the same frame, with no wait between players.
            player.RoollDiceForDecideOrders();
        }

        // 주사위 굴리는 사운드 재생.
        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("DICE_WHITE", SoundInfoData.SoundType.FX);

        // 주사위 굴린 후 연출 처리 시간.
        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// The same HUD grow-in as the story variant, plus an appear sound, but without attaching
    /// PlayerUI3d.
    /// </summary>
    private IEnumerator DisplayEventForPlayingOrders()
    {
        foreach (var item in this.m_dctPlayOrderWithPlayer)
        {
            CPlayer player = item.Value;
            SNetPlayer snPlayer = player as SNetPlayer;

            player.HudInstance.transform.localScale = Vector3.zero;
            player.HudInstance.gameObject.SetActive(true);
            snPlayer.HudInstance.fx_onInstantiate.SetActive(true);

            if (player.Order == 1)
                snPlayer.HudInstance.fx_onFirst.SetActive(true);
            else
                snPlayer.HudInstance.fx_onFirst.SetActive(false);

			TweenScale.Begin(player.HudInstance.gameObject, 0.2f, Vector3.one);
            
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_PROFILE_APPEAR", SoundInfoData.SoundType.FX);
            yield return new WaitForSeconds(0.2f);
            // Zero-based rank slot: Order minus one.
            player.HudInstance.SetRankOn(player.Order - 1);

            yield return new WaitForSeconds(0.4f);
        }
    }
	
	/// <summary>
	/// Reuses the banner if one exists and only refreshes its text. The first call spawns it at the
	/// bottom-centre anchor, 150 up and at depth -350.
	/// </summary>
	private void DecideTurnsNotifyMessage()
	{
		if (uiNotifyMessage == null)
		{
			GameObject notifyMessageUi = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "UI_Synchronizing", "UI_Synchronizing", GameCommon.Anchor_BottomCenter, true);
			notifyMessageUi.SetLocalPosition(new Vector3(0.0f, 150.0f, -350.0f));
			uiNotifyMessage = notifyMessageUi.GetComponent<UI_NotifyMessage>();
			uiNotifyMessage.Message = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, "INGAME_TEXT_WAIT_OTHER_PLAYER");
		}
		else
		{
			uiNotifyMessage.Message = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, "INGAME_TEXT_WAIT_OTHER_PLAYER");
		}
	}

	/// <summary>
	/// Always refreshes the asset ranking first. In replay mode it then walks every stored packet
	/// in recorded order and calls the handler a live packet would reach. Most of those handlers
	/// only queue an ActionMGR action, so playback runs through the queue.
	/// </summary>
	private void ReplayAction()
	{
		if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
		{
			// 리플레이 전에 현재의 에셋 기준 플레이어 순위가 필요함. 그렇기 때문에 다른 패킷처리 전에 여기서 미리 갱신.
			RefreshPlayersRankByAssets();

			// Packets with no case are logged with their index i and skipped without stopping
			// playback.
			for (int i = 0; i < PacketEvent.ReplayPacket.REPLAY.Count; i++)
			{
				var it = PacketEvent.ReplayPacket.REPLAY[i];

				// Join, user info, room config, ready-to-go and start-card result were already
				// applied while the scene was set up, so replaying them would apply them twice.
				if (it.Cmd == ResponsePacketDefine.JOIN_GAME || it.Cmd == ResponsePacketDefine.GAME_USER_INFO || it.Cmd == ResponsePacketDefine.GAME_ROOM_CONFIG_INFO || it.Cmd == ResponsePacketDefine.GAME_READY_TO_GO || it.Cmd == H_SERVERPACKET.GI_RES_RESULT_SELECTEDSTARTCARD_S2AC)
					continue;

				// Each stored entry is rebuilt into a PacketEvent so the handlers see the same
				// shape as live traffic.
				PacketEvent pe = PacketEvent.Create(it);

				switch (it.Cmd)
				{
					case H_SERVERPACKET.UPDATEGAMESTATE_S2AC:
						UpdateGameStateRecv(pe);
						break;

					case H_SERVERPACKET.GA_APPEARHERO_S2AC:
						AppearHeroRecv(pe);
						break;

					case H_SERVERPACKET.TC_PASS_TURNRESULT_S2AC:
						TurnResultRecv(pe);
						break;

					case H_SERVERPACKET.GA_MESSAGE_S2C:
						MessageStoC(pe);
						break;

					case H_SERVERPACKET.TSA_DICERESULT_S2AC:
						DiceResultRecv(pe);
						break;

					case H_SERVERPACKET.GA_PLAYERMOVE_S2AC:
						PlayerMoveRecv(pe);
						break;

					case H_SERVERPACKET.VA_RES_BUYLAND_S2AC:
						ResBuyLandRecv(pe);
						break;

					case H_SERVERPACKET.VA_LANDBUY_RESULT_S2AC:
						LandBuyResultRecv(pe);
						break;

					case H_SERVERPACKET.TC_RES_PASSTURN_S2AC:
						PassTurnRecv(pe);
						break;

					// The replay end packet goes to the overload that converts it into a
					// ResponseGameEnd and skips the server result call.
					case ResponsePacketDefine.REPLAY_GAME_END:
						GameEndRecv(ResponseGame.Create<ResponseReplayGameEnd>(pe));
						break;

					case H_SERVERPACKET.GA_INGAME_MESSAGE_S2AC:
						InGameMessageStoC(pe);
						break;

					case H_SERVERPACKET.GA_SELECT_TARGETRESULT_S2AC:
						SelectTargetResultRecv(pe);
						break;

					case H_SERVERPACKET.VA_EVENTACTION_S2AC:
						EventActionRecv(pe);
						break;

					case H_SERVERPACKET.VA_PAY_TOLLFEERESULT_S2AC:
						TollFeeResultRecv(pe);
						break;

					case H_SERVERPACKET.VA_TAKEOVER_RESULT_S2AC:
						TakeOverResultRecv(pe);
						break;

					case H_SERVERPACKET.GA_ADDHERO_S2AC:
						AddHeroRecv(pe);
						break;

					case H_SERVERPACKET.GA_DISAPPEARHERO_S2AC:
						DisappearHeroRecv(pe);
						break;

					case H_SERVERPACKET.VA_LANDSELL_RESULT_S2AC:
						LandSellResultRecv(pe);
						break;

					case H_SERVERPACKET.GA_LANDCHANGE_S2AC:
						LandChangeRecv(pe);
						break;

					case H_SERVERPACKET.CA_USE_S2AC:
						UseSkillResultRecv(pe);
						break;
					// 사용자의 캐릭터 선택 완료.
					case ResponsePacketDefine.SELECT_CHAR_SKILL_FINISH:
						SelectCharSkillFinishRecv(pe);
						break;

					case ResponsePacketDefine.SELECT_MUDOCHAR_FINISH:
						SelectMudoCharFinishRecv(pe);
						break;

					case ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM:
						RecvSelectCharSkillConfirm(pe);
						break;

					case ResponsePacketDefine.SELECT_MUDOCHAR_CONFIRM:
						RecvSelectMudoCharConfirm(pe);
						break;

					case ResponsePacketDefine.SELECT_CHAR_SKILL:
						SelectCharSkillRecv(pe);
						break;

					default:
						Debug.LogWarningFormat("<color=red>GameController.ReplayAction() : Skip Packet ==> Index: {0}, Command: {1}, Packet ==> {2}</color>", i, it.Cmd, it.Packet);
						break;
				}
			}
		}
		else
		{
			RefreshPlayersRankByAssets();
		}
	}

    /// <summary>
    /// Skipped in replays. In Story mode, an unread start script is played and marked read once it
    /// reaches StoryPlay. If the script was already read, player 0 instead takes the first hero
    /// change listed for the stage.
    /// </summary>
    private IEnumerator coStoryScript()
    {
        if(UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
        {
            yield break;
        }

        if (this.Mode == GameMode.Story)
        {
            StoryScriptReadHistory.TPYE scriptType = StoryScriptReadHistory.TPYE.START;
            int stageIdx = SingletonGO<AppMGR>.Instance.ModeInfo.StageIDX;

            if (!SingletonGO<UserAccount>.Instance.IsReadScript(scriptType, stageIdx))
            {
                SingletonGO<StoryScriptMGR>.Instance.StageStartEvent(SingletonGO<AppMGR>.Instance.ModeInfo.ScriptFileName);
                // WaitWhile keeps waiting as long as the script manager has not reached StoryPlay.
                yield return new WaitWhile(() => { return SingletonGO<StoryScriptMGR>.Instance.GetState() != StoryScriptMGR.States.StoryPlay; });
                SingletonGO<UserAccount>.Instance.ReadStoryScript(StoryScriptReadHistory.TPYE.START, SingletonGO<AppMGR>.Instance.ModeInfo.StageIDX);
            }
            else
            {
                // Scans the stage's player table for the first CharType 1 row with a positive
                // HeroChangeID, turns player 0 into that hero and shows its skill info.
                List<CPlayerInfo> list = SingletonGO<TableMGR>.Instance.GetPlayerInfoByIndex(stageIdx);
                for (int i = 0; i < list.Count; i++)
                {
                    // 플레이어1인경우
                    if (list[i].CharType == 1 && list[i].HeroChangeID > 0)
                    {
                        CPlayer player = GetPlayerByIndex(0);
                        player.PolymorphToNpc(list[i].HeroChangeID);
                        player.HudInstance.ShowHeroSkillInfoPop(list[i].HeroChangeID);
                        break;
                    }
                }
            }
        }
        yield return null;
    }

	/// <summary>
	/// With no current player, the client asks the server whose turn it is. When the current player
	/// is the local user, it asks to start the turn. Other players' turns need no request here.
	/// </summary>
	private void PlayTurnReady_Enter()
	{
		CNetPlayer player = this.CurrentPlayer;

		if (player != null)
		{
            if (player.IsUserPlayer)
            {
                // For a client that joined a running game, its first own turn means catch-up is
                // over: the banner goes and the timescale returns to normal, except in the editor
                // or in replays.
                if (UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
                {
                    if (this.uiNotifyMessage != null)
                    {
                        InGamePoolManager.Recycle(this.uiNotifyMessage.gameObject);
                    }

                    if (UnityEngine.Application.isEditor == false && UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false)
                    {
                        // Time.timeScale을 수동으로 해야될경우.
                        Time.timeScale = this.defaultTimeScale;
                    }
                }

                PacketSend.ReqStartTurn();
            }
		}
		else
		{
			PacketSend.WhoPlay();
		}
	}

	/// <summary>
	/// Clears per-turn state on the board and on every player, then moves straight to
	/// PlayTurnProgress.
	/// </summary>
	private void PlayTurnPass_Enter()
	{
		SingletonGO<LandMGR>.Instance.ResetForStartTurn();

        for (int i = 0; i < m_Players.Count; i++)
        {
            this.m_Players[i].ResetForStartTurn();
        }

        this.m_Fsm.ChangeState(States.PlayTurnProgress);
	}

	/// <summary>
	/// Applies each active player's packet-held position and energy and shows one corner toast for
	/// each special land visited. It then requests the next server action; without a player list
	/// nothing is sent.
	/// </summary>
	private void PlayTurnProgress_Enter()
	{
		// Apply SyncPositions
        if(this.m_Players != null)
        {
		    for (int i = 0; i < this.m_Players.Count; i++)
		    {
			    SNetPlayer player = this.m_Players[i] as SNetPlayer;
			    if (player == null)
				    continue;

			    // Bankrupt players keep their last position and show no toasts.
			    if (player.IsBankrupted == true)
				    continue;

			    // update position
			    player.SetPosByPacket();

			    // update owned energy
			    player.SetEnergyStepByPacket();

                // 우주역, 열기구 랜드에 방문했는지의 상태 처리.
                if (player.LastVisitLand != null)
                {
                    // 우주역인지 확인합니다.
                    if (player.LastVisitLand.BlockType(H_BLOCK.TYPE_SPACETRIP) == true)
                    {
                        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Space_Arrive", SoundInfoData.SoundType.VOICE);
                        GameObject go = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_CornerEventToast", "GameUI_CornerEventToast", true);
                        GameUI_CornerEventToast toast = go.GetComponent<GameUI_CornerEventToast>();
                        toast.Init(GameUI_CornerEventToast.ToastType.SpaceTrip);
                    }

                    // 열기구 랜드인지 확인합니다.
                    if (player.LastVisitLand.BlockType(H_BLOCK.TYPE_HOTAIRBALLOON) == true)
                    {
                        GameObject go = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_CornerEventToast", "GameUI_CornerEventToast", true);
                        GameUI_CornerEventToast toast = go.GetComponent<GameUI_CornerEventToast>();
                        toast.Init(GameUI_CornerEventToast.ToastType.BalloonTrip);
                    }

                    // 무인도(별장)인지 확인합니다.
                    if (player.LastVisitLand.BlockType(H_BLOCK.TYPE_ISLAND) == true)
                    {
                        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("Island_Arrive", SoundInfoData.SoundType.VOICE);
                        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_ARRIVE_ISLAND", SoundInfoData.SoundType.FX);
                        GameObject go = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_CornerEventToast", "GameUI_CornerEventToast", true);
                        GameUI_CornerEventToast toast = go.GetComponent<GameUI_CornerEventToast>();
                        toast.Init(GameUI_CornerEventToast.ToastType.IslandArrive);
                    }

                    // Cleared so the toast for this visit is not shown again next turn.
                    player.LastVisitLand = null;
                }
		    }

		    // 다음 서버 액션을 요청.
		    PacketSend.PassTurnAction();
        }
	}

	/// <summary>
	/// Removes the dice objects and ends this turn's owned NPC events. It then moves the current
	/// player into m_PrevPlayer, picks the next one from m_NextUserId, and returns to
	/// PlayTurnReady.
	/// </summary>
	private void PlayTurnResult_Enter()
    {
        SingletonGO<DiceMGR>.Instance.DestroyDiceObj();

        // 자신이 소유한 NPC 이벤트 클리어
        SingletonGO<DiceMGR>.Instance.TurnPass();

        // 이전 플레이어을 갱신 합니다, Null이 될수있으므로, Null검사 하지 마세요.
        m_PrevPlayer = m_CurPlayer;

        // 현재 플레이어를 갱신 합니다, Null이 될수있으므로, Null검사 하지 마세요.
        m_CurPlayer = (CNetPlayer)this.GetPlayerByTurn(m_NextUserId);

        // m_CurPlayer must be set before this call, because PlayTurnReady_Enter reads
        // CurrentPlayer; if it is null there, the client asks the server with WhoPlay.
        this.m_Fsm.ChangeState(States.PlayTurnReady);

        // The banner is recycled here only for a client that did not join a running game; for one
        // that did, PlayTurnReady_Enter removes it.
        if (!UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying && this.uiNotifyMessage != null)
        {
            InGamePoolManager.Recycle(uiNotifyMessage.gameObject);
        }
    }

	/// <summary>
	/// In End, the controller keeps pumping ActionMGR each frame, so the result routine queued by
	/// GameEndRecv still runs after the transition.
	/// </summary>
	private void End_Update()
	{
        SingletonGO<ActionMGR>.Instance.UpdateQueues();
    }


    /// <summary> 게임서버에 최초로 접속했을 때, 전달되는 패킷에 의해 결과가 생성됩니다. (게임 재 참가) </summary>
    private void OnGameRoomConfigInfo(PacketEvent packetEvent)
    {
        // Handles the room snapshot sent to a rejoining or catching-up client. It rebuilds the
        // lands, places each known user on its board block and refreshes heroes, dice UI and HUD.
        // It then recreates events, registers the full handler set and restores the timescale.
        ResponseGameRoomInfo response = ResponseGame.Create<ResponseGameRoomInfo>(packetEvent);

        for (int i = 0; i < response.Created.Lands.Count; i++)
        {
            ResponseGameRoomInfo.LandData landData = response.Created.Lands[i];
            if (landData == null)
                continue;

            // 보드 위의 랜드 블럭을 설정.
            this.ConfigureLandBlock(landData);
        }

        for (int i = 0; i < response.Created.Users.Count; i++)
        {
            ResponseGameRoomInfo.UserData userData = response.Created.Users[i];
            // Users not in m_Players are ignored.
            CPlayer player = this.GetPlayerByTurn(userData.Id);
            if (player == null)
            {
                continue;
            }

            var block = SingletonGO<LandMGR>.Instance.GetBlock(userData.Pos);
            player.transform.position = ComUtils.GetLevelPos(block.transform);

            player.UI3d.UpdateHero(userData.Heros, userData.NpcHeros);

            SingletonGO<DiceMGR>.Instance.diceBtnUI.Refresh(userData);

            // 플레이어 HUD 갱신
            if (player.HudInstance != null)
                player.HudInstance.Refresh(player, userData);
        }

        // Events are rebuilt after the lands so they attach to blocks that are already set up.
        CreateEvent(response.Event);

        // 리스너 다시 등록.
        this.AddPacketEventListener();

        if (this.uiNotifyMessage != null)
        {
            InGamePoolManager.Recycle(uiNotifyMessage.gameObject);
        }

        // 타임 스케일 원복.
        Time.timeScale = this.defaultTimeScale;
    }

    /// <summary> 서버에게 전달된 패킷으로 블럭을 설정합니다. </summary>
    private void ConfigureLandBlock(ResponseGameRoomInfo.LandData landData)
    {
        // Snapshot path for one land, found by landData.Id through GetBlock. It sets the level UI
        // and build level, owner, buildings, owner tag, toll, city theme, hero buff and grow
        // values. Unknown blocks are skipped.
        if (landData == null)
            return;

        CBlock block = SingletonGO<LandMGR>.Instance.GetBlock(landData.Id);
        if (block == null)
            return;

        // 보드판의 건설 레벨을 셋업.
        block.SetBlockLevelUI(landData.ConstLevel);

        block.m_BlockInfoData.BuildLevel = landData.BuildLevel;

        // An id with no matching player leaves the block unowned.
        CPlayer owner = this.GetPlayerByTurn(landData.OwnerId);

        // 랜드 오너를 설정.
        block.SetOwner(owner);
        Debug.LogWarningFormat("GameController.ConfigureLandBlock() : Create Land ==> Owner: {0}, Block: {1}, Level: {2}", owner, block, landData.BuildLevel);

        // 통행료가 올라있는 건에 대해 처리하는 부분.
        Transform t_Construct = block.GetConstructSlot(1);

        // 건물 건축 요청.

		#region Not Change. ==> CSV : BLOCK_CAPACITY.
		block.BlockBuild.RequestToConstruct((CBlock.eBuildLevel)landData.BuildLevel, owner, t_Construct);
		// Tour blocks are tagged with build level plus one (level 0 gives tag 1); other blocks are
		// tagged with the server's CntTimes.
		if (block.BlockType(H_BLOCK.TYPE_TOUR))
		{
			block.CreateOwnerTag(landData.BuildLevel + 1);
		}
		else
		{
			block.CreateOwnerTag(landData.CntTimes);
		}
		#endregion

		// 땅에 부과된 통행료 셋업.
		block.SetTollfeeToCityBlock(landData.Toll);

        // 게임 컨테이너에 Destroy 되어 있는 건물이 없는데 서버에서 저장된 건물이 존재한다면 과거에 건물을 보유하고 있었다가 사망한 것임.
        if (landData.BuildLevel == 0
            && (int)block.CurBuildLevel > 0
            && owner == null) // 소유주가 존재하지 않는건에 대해서만 강제로 없앰.
        {
            block.RequestToDestroyAllBuildings(); // 강제 전체 파괴.
        }

		SingletonGO<LandMGR>.Instance.ShowTourBuffFx(block); // 도시 버프 이펙트 표시.

        // Only city blocks take a board theme from BlockIdx.
        if (block.BlockType(H_BLOCK.TYPE_CITY))
        {
            SingletonGO<LandMGR>.Instance.ChangeLand(block, landData.BlockIdx); // 도시테마 보드 설정.
        }
        
        // A positive HeroBuf sets the hero buff and zero or less clears it, so an old buff does
        // not survive the snapshot.
        bool useIndestructibleHero = landData.HeroBuf > 0 ? true : false;
        if (useIndestructibleHero)
        {
            block.SetBuffDeterministicDiceCriticalWhenUsingHero();
        }
        else
        {
            block.DeleteBuffDeterministicDiceCriticalWhenUsingHero();
        }

        // Grow values are applied only when positive; zero leaves whatever the block already has.
        if(landData.GrowCapaCost > 0)
        {
            block.SetGrowCost(landData.GrowCapaCost);
        }

        if(landData.GrowToll > 0)
        {
            block.SetGrowToll(landData.GrowToll);
        }
    }

    /// <summary>
    /// Initial-load path for one land, found by board coordinate. It applies lock, destroyed and
    /// grow state, then ownership, then buildings, tags, toll and level UI, and finally the hero
    /// buff. It returns the block, or null when the data or the block is missing.
    /// </summary>
    private CBlock CreateLandBlock(ResponseGameRoomInfo.LandData landData)
    {
        if (landData == null)
        {
            return null;
        }
		CBlock landBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(landData.Id);

        if (landBlock == null)
        {
            return null;
        }
        // Lock 1 locks the block and 2 opens it; any other value leaves the lock state as it is.
        switch (landData.Lock)
        {
            case 1: // 잠금
                landBlock.BlockLock();
                break;

            case 2: // 잠금 해제
                landBlock.BlockOpen();
                break;
        }

		if (landData.Destroyed > 0)
		{
			landBlock.BlockDestroy();
		}

		if (landData.GrowCapaCost > 0)
		{
			landBlock.SetGrowCost(landData.GrowCapaCost);
		}

		if (landData.GrowToll > 0)
		{
			landBlock.SetGrowToll(landData.GrowToll);
		}

		CPlayer newOwner = null;
        bool ownerExistence = true;

        // OwnerId 0 and -1 both mean no owner and always re-run SetOccupied with null.
        if(landData.OwnerId == 0 || landData.OwnerId == -1) // 서버의 OwnerId값이.
        {
            this.SetOccupied(landData, landBlock, null);
        }
        else
        {
            newOwner = this.GetPlayerByTurn(landData.OwnerId);
            // An id that names no spawned player marks the owner as missing; the block keeps its
            // current occupant, and the building, toll and level steps below are skipped.
            if (newOwner == null)
            {
                ownerExistence = false;
            }

            // Re-occupies only when the owner changes, so the occupy request is not replayed for a
            // block already held by that player.
            if (landBlock.Owner == null || landBlock.Owner != newOwner)
            {
                this.SetOccupied(landData, landBlock, newOwner);
            }
        }

        // Also runs for unowned blocks (OwnerId 0 or -1), where newOwner is null and the destroy
        // step can clear leftover buildings.
        if (ownerExistence)
        {
            if (landData.CntTimes > 0)
            {
                landBlock.SetTagByBuffRate(landData.CntTimes);
            }

            // 땅에 부과된 통행료 셋업.
            landBlock.SetTollfeeToCityBlock(landData.Toll);

			// 레벨에 대해 처리하는 프로시저
			LandDataUpdateSubProcSetBuilding(landData, newOwner, landBlock);

			// OwnerId에 대해 처리하는 부분
			LandDataUpdateSubProcSetDestroy(landData, landBlock, newOwner);

			// 보드판의 건설 레벨을 셋업.
			landBlock.SetBlockLevelUI(landData.ConstLevel);
        }

        bool useIndestructibleHero = landData.HeroBuf > 0 ? true : false;
        if (useIndestructibleHero)
        {
            landBlock.SetBuffDeterministicDiceCriticalWhenUsingHero();
        }
        else
        {
            landBlock.DeleteBuffDeterministicDiceCriticalWhenUsingHero();
        }

        return landBlock;
    }

    /// <summary>
    /// Rebuilds events from the snapshot on their board blocks. Types 1 to 4 and 10 become block
    /// events and store their type and id in the block info. Type 101 attaches to the player named
    /// by CurrentUser, and 102 and 104 attach to the block with ShowType. Type 103 and any other
    /// type create nothing.
    /// </summary>
    private void CreateEvent(ResponseGameRoomInfo.ResponseEvent response)
    {
        // A null Created list means there are no events to rebuild.
        if (response.Created == null)
            return;

        for (int i = 0; i < response.Created.Count; i++)
        {
            ResponseGameRoomInfo.ResponseEvent.EventData data = response.Created[i];

            CBlock targetBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(data.CreateLandId);
            if (targetBlock == null)
                continue;

            switch (data.Type)
            {
                case 103: // Hero event, 방문시 나타남.
                    break;

                case 1:
                case 2:
                case 3:
                case 4:
                case 10:
                    SingletonGO<EventMGR>.Instance.CreateEventPvp(data.Idx, data.Id, data.Type, data.Life, targetBlock, null);
					targetBlock.m_BlockInfoData.EventType = data.Type;
					targetBlock.m_BlockInfoData.EventId = data.Id;
                    break;

                case 101:
                    CPlayer newOwner = this.GetPlayerByTurn(data.CurrentUser);
                    SingletonGO<EventMGR>.Instance.CreateEventAttachPvp(data.Type, data.Idx, data.Id, data.BuffFromArray(), newOwner, data.Life, 0);
                    break;

                case 102:
                    SingletonGO<EventMGR>.Instance.CreateEventAttachPvp(data.Type, data.Idx, data.Id, data.BuffFromArray(), targetBlock, data.Life, data.ShowType);
                    break;

                case 104:
                    SingletonGO<EventMGR>.Instance.CreateEventAttachPvp(data.Type, data.Idx, data.Id, data.BuffFromArray(), targetBlock, data.Life, data.ShowType);
                    break;
            }
        }
    }

    /// <summary> 룸정보 갱신 </summary>
    private void GameRoomInfo()
    {
        // Copies the phase and turn limits, then creates teams and player state before the land
        // blocks, because block ownership looks up players.
        ResponseGameRoomInfo response = SingletonGO<AppMGR>.Instance.ResponseGameRoomInfo;

        this.FirstPhaseTurnEnd = response.MiddleTurn;
        this.SecondPhaseTurnEnd = response.EndTurn;
        this.TurnLimitCount = response.TurnCount;

        CreatePlayersByPacket();
        CreateLandBlocks();
    }

    /// <summary>
    /// Copies dice and order from the ready-to-go response into each net player info and onto any
    /// spawned player; SpawnPlayers calls it last.
    /// </summary>
    private void SetPlayer()
    {
        ResponseReadyToGo response = SingletonGO<AppMGR>.Instance.ResponseReadyToGo;
        for (int i = 0; i < response.PlayersOrder.Count; i++)
        {
            var order = response.PlayersOrder[i];
            var netInfo = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(order.UserId);
            netInfo.DiceNum = order.DiceNum;
            netInfo.Order = order.UserTurn;

            var player = this.GetPlayerByTurn(order.UserId) as SNetPlayer;
            if (player != null)
            {
                player.Order = order.UserTurn;
            }
        }
    }

    /// <summary>
    /// Builds every land from the room response and shows the last-destination sign when the lock
    /// list exists and is empty. It then shows tour buff effects only on blocks that were found.
    /// </summary>
    private void CreateLandBlocks()
    {
        ResponseGameRoomInfo response = SingletonGO<AppMGR>.Instance.ResponseGameRoomInfo;
        List<CBlock> registedLandBlocks = new List<CBlock>();

        for (int i = 0; i < response.Created.Lands.Count; i++)
        {
            ResponseGameRoomInfo.LandData landData = response.Created.Lands[i];
            if (landData == null)
                continue;

            CBlock registedBlock = CreateLandBlock(landData);
            if (registedBlock != null)
            {
                registedLandBlocks.Add(registedBlock);
            }
        }

        if (SingletonGO<LandMGR>.Instance.LockObjList != null && SingletonGO<LandMGR>.Instance.LockObjList.Count <= 0)
        {
            if (SingletonGO<LandMGR>.Instance.fx_LastDestSign != null)
            {
                SingletonGO<LandMGR>.Instance.fx_LastDestSign.SetActive(true);
            }
        }

        for (int i = 0; i < registedLandBlocks.Count; i++)
        {
            CBlock land = registedLandBlocks[i];
            if (land == null)
                continue;

            SingletonGO<LandMGR>.Instance.ShowTourBuffFx(land); // 도시 버프 이펙트 표시.
        }

        // Changes nothing during Start_Enter, because the order dictionary is built later in
        // DecideFirstTurn_Enter.
        RefreshPlayersRankByAssets();
    }

	/// <summary>
	/// 주인 랜드상태의 테스트프로시저
	/// </summary>
	void LandDataUpdateSubProcSetDestroy(ResponseGameRoomInfo.LandData landData, CBlock block, CPlayer player)
	{
		// Records the server build level, then tears down buildings only when the server says
		// level 0, the block still shows a building and no owner is known.
		int buildLevel = landData.BuildLevel;
		block.m_BlockInfoData.BuildLevel = buildLevel;
		// 주인이 없는데 건물은 건물 존재.
        if (buildLevel == 0 && (int)block.CurBuildLevel > 0 && player == null) // 소유주가 존재하지 않는건에 대해서만 강제로 없앰.
		{
			block.RequestToDestroyAllBuildings(); // 강제 전체 파괴.
		}
	}

	/// <summary>
	/// 건물상태의 테스트프로시저
	/// </summary>
	void LandDataUpdateSubProcSetBuilding(ResponseGameRoomInfo.LandData landData, CPlayer player, CBlock block)
	{
		// Requests construction at the server's level in slot 1; tour blocks are also tagged with
		// level plus one, so level 2 gives tag 3.
		block.m_BlockInfoData.BuildLevel = landData.BuildLevel;
		block.BlockBuild.RequestToConstruct((CBlock.eBuildLevel)landData.BuildLevel, player, block.GetConstructSlot(1));

		if (block.BlockType(H_BLOCK.TYPE_TOUR))
		{
			block.SetTagByBuffRate(landData.BuildLevel + 1);
		}
	}

	/// <summary>
	/// 주인랜드상태의 테스트프로시저
	/// </summary>
	void SetOccupied(ResponseGameRoomInfo.LandData landData, CBlock block, CPlayer player)
	{
		// #. 관광도시의 경우 레벨에 따른 tag치가 오름. => CapacityTableInfo
		if (!block.BlockType(H_BLOCK.TYPE_TOUR))
		{
			// Non-tour blocks pass the server's CntTimes to the occupy request; tour blocks pass 0
			// because their tag comes from build level in LandDataUpdateSubProcSetBuilding.
			block.RequestToOccupiedByPlayer(player, true, landData.CntTimes);
		}
		else
		{
			block.RequestToOccupiedByPlayer(player, true, 0);
		}
	}

    /// <summary>
    /// Sets the first and current player from the ready-to-go response and pauses ActionMGR until
    /// DecideFirstTurn_Enter plays it again. For a running game it also shows the syncing banner
    /// and speeds time up to 1.5 to catch up.
    /// </summary>
    private void GameStart()
    {
        ResponseReadyToGo response = SingletonGO<AppMGR>.Instance.ResponseReadyToGo;
        this.SetupPlayingOrders(response);

        // Actions stay stopped through the first-turn show, until ActionMGR.Play runs in
        // DecideFirstTurn_Enter.
        SingletonGO<ActionMGR>.Instance.StopNextAction();

        if (Application.isEditor)
        {
            Debug.LogWarningFormat("<color=cyan>IsPlaying ==> {0}</color>", UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying);
        }

        if (UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
        {
            if(uiNotifyMessage == null)
            {
                GameObject notifyMessageUi = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "UI_Synchronizing", "UI_Synchronizing", GameCommon.Anchor_BottomCenter, true);
                notifyMessageUi.SetLocalPosition(new Vector3(0.0f, 150.0f, -350.0f));
                uiNotifyMessage = notifyMessageUi.GetComponent<UI_NotifyMessage>();
                uiNotifyMessage.Message = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, "INGAME_SYNCING");
            }

            // Stays raised until catch-up ends; PlayTurnReady_Enter, coPassTurn, coTurnResult and
            // OnGameRoomConfigInfo set defaultTimeScale again.
            Time.timeScale = 1.5f;
        }

        this.m_Fsm.ChangeState(States.DecideFirstTurn);
    }

    /// <summary>
    /// Does nothing when no response is held. It also writes DiceNum and Order into each net info
    /// before handing both to the matching player.
    /// </summary>
    private void SetupPlayingOrders(ResponseReadyToGo response)
    {
        if (response == null)
            return;

        this.m_NextUserId = response.FirstUserId; // 다음 플레이어.
        this.m_FirstPlayer = (CNetPlayer)this.GetPlayerByTurn(this.m_NextUserId); // 처음 플레이어.
        this.m_CurPlayer = this.m_FirstPlayer; // 현재 플레이어.

        for (int i = 0; i < response.PlayersOrder.Count; i++)
        {
            // 게임 순서 정보를 기존에 가지고 있던 정보에 삽입합니다.
            ResponseReadyToGo.OrderData orderData = response.PlayersOrder[i];

            CNetPlayerInfo playerNetInfo = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(orderData.UserId);
            playerNetInfo.DiceNum = orderData.DiceNum;
            playerNetInfo.Order = orderData.UserTurn;

            CNetPlayer player = this.GetPlayerByTurn(orderData.UserId) as SNetPlayer;
            if (player != null)
            {
                // 여러명의 플레이어가 있을 수 있으니 알맞는건 고름.
                player.SetupPlayingOrder(orderData, playerNetInfo);
            }
        }
    }

	/// <summary>
	/// Starts the selection on this controller, so StopAllCoroutines or destroying the controller
	/// abandons the choice.
	/// </summary>
	private void SelectCharSkillRecv(PacketEvent packetEvent)
	{
        StartCoroutine(coSelectCharSkill(packetEvent));
    }

    /// <summary>
    /// Opens the hero panel and then the item panel, each waiting for its Finished flag, then
    /// reports the finish to the server and recycles the panels. selectType is the constant 6, so
    /// the same bit tests decide which panels open on every call.
    /// </summary>
    IEnumerator coSelectCharSkill(PacketEvent packetEvent)
    {
        var param = packetEvent.Param;
        long userId = (long)param["UserId"];

        int selectType = 6;
        this.UISelectList = new List<ViewController>();

        if (ComUtils.GetABit(selectType, 1) == 1)
        {
            GameUI_SelectHero selectHero = InGamePoolManager.SpawnUI<GameUI_SelectHero>(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_Select_Hero", true);
            UISelectList.Add(selectHero);

            yield return StartCoroutine(WaitSelectHero(selectHero, param));
        }
        if (ComUtils.GetABit(selectType, 2) == 1)
        {
            GameUI_SelectOoparts selectOoparts = InGamePoolManager.SpawnUI<GameUI_SelectOoparts>(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_Select_Ooparts", true);
            UISelectList.Add(selectOoparts);

            yield return StartCoroutine(WaitSelectOoparts(selectOoparts, param));
        }

        PacketSend.ReqSelectCharSkillFinish();

        RecycleUISelectList();
        
        yield return null;
    }

    /// <summary>
    /// Waits briefly before Init, then waits for Finished and hides the panel; recycling is left to
    /// RecycleUISelectList.
    /// </summary>
    IEnumerator WaitSelectOoparts(GameUI_SelectOoparts uiSelectOoparts, IDictionary<string, JToken> param)
    {
        yield return new WaitForSeconds(0.1f);
        uiSelectOoparts.Init(param);
        yield return new WaitWhile(() => { return !uiSelectOoparts.Finished; });
        uiSelectOoparts.gameObject.SetActive(false);
        yield return null;
    }

    IEnumerator WaitSelectHero(GameUI_SelectHero uiSelectHero, IDictionary<string, JToken> param)
    {
        yield return new WaitForSeconds(0.1f);
        uiSelectHero.Init(param);
        yield return new WaitWhile(() => { return !uiSelectHero.Finished; });
        uiSelectHero.gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Updates every listed user's info from the packet and re-initializes each HUD's PlayerUI3d
    /// for the player count. It then makes sure the right-side buttons exist.
    /// </summary>
    private void SelectCharSkillFinishRecv(PacketEvent packetEvent)
    {
        // 프로필 UI 갱신을 위해 유저정보 갱신
        
        JArray userArray = (JArray)packetEvent.Param["Users"];
        Debug.LogWarning(string.Format("{0}명의 참가자가 있습니다.",userArray.Count));
        for (int i=0; i < userArray.Count; i++)
        {
            IDictionary<string, JToken> userData = (IDictionary<string, JToken>)userArray[i];
            SingletonGO<AppMGR>.Instance.UpdatePlayerInfo(userData);
        }
        for (int i = 0; i < this.m_Players.Count; i++)
        {
            CNetPlayer player = this.m_Players[i] as SNetPlayer;
            if (player == null)
                continue;
            
            if (player.HudInstance != null)
            {
                PlayerUI3d ui3d = player.HudInstance.GetComponent<PlayerUI3d>();
                // Re-initialized so the HUD shows the updated character and skill data.
                ui3d.Init(player, this.m_Players.Count, false);
            }
        }

        this.ShowButtons_RightSide();
    }

    private void SelectReqMudoCharRecv(PacketEvent packetEvent)
    {
        StartCoroutine(coSelectMudoChar(packetEvent));
    }

    /// <summary>
    /// Opens the item-character panel, waits for the choice, reports completion and recycles the
    /// panel.
    /// </summary>
    IEnumerator coSelectMudoChar(PacketEvent packetEvent)
    {
        var param = packetEvent.Param;

        this.UISelectList = new List<ViewController>();
        GameUI_SelectMudo selectMudo = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_Select_Mudo", false).GetComponent<GameUI_SelectMudo>();
        this.UISelectList.Add(selectMudo);

        yield return StartCoroutine(WaitSelectMudoChar(selectMudo, param));

        PacketSend.ReqSelectMudoCharFinish();

        RecycleUISelectList();

        yield return null;
    }

    /// <summary>
    /// Waits a full second before Init, activates the panel (it was spawned inactive), then waits
    /// for Finished.
    /// </summary>
    IEnumerator WaitSelectMudoChar(GameUI_SelectMudo selectMudo, IDictionary<string, JToken> param)
    {
        yield return new WaitForSeconds(1f);
        selectMudo.Init(param);
        selectMudo.gameObject.SetActive(true);
        yield return new WaitWhile(() => { return !selectMudo.Finished; });
    }

    /// <summary>
    /// Like SelectCharSkillFinishRecv, but it also rebuilds the order dictionary and queues a
    /// character-change action for the first player in m_Players.
    /// </summary>
    private void SelectMudoCharFinishRecv(PacketEvent packetEvent)
    {
        // 프로필 UI 갱신을 위해 유저정보 갱신
        JArray userArray = (JArray)packetEvent.Param["Users"];
        Debug.LogWarning(string.Format("{0}명의 참가자가 있습니다.", userArray.Count));
        for (int i = 0; i < userArray.Count; i++)
        {
            IDictionary<string, JToken> userData = (IDictionary<string, JToken>)userArray[i];
            SingletonGO<AppMGR>.Instance.UpdatePlayerInfo(userData);
        }
        for (int i = 0; i < this.m_Players.Count; i++)
        {
            CNetPlayer player = this.m_Players[i] as SNetPlayer;

            if (player == null)
                continue;

            if (player.HudInstance != null)
            {
                PlayerUI3d ui3d = player.HudInstance.GetComponent<PlayerUI3d>();
                ui3d.Init(player, this.m_Players.Count, false);
            }
        }
        
        SetPlayerWithOrder();
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionChangeChar), new object[] { this.m_Players[0].gameObject });

        this.ShowButtons_RightSide();
    }
    
    /// <summary>
    /// Returns each panel to the pool but does not clear the list itself.
    /// </summary>
    private void RecycleUISelectList()
    {
        if (this.UISelectList.Count > 0)
        {
            for (int i = 0; i < this.UISelectList.Count; i++)
            {
                InGamePoolManager.Recycle(UISelectList[i].gameObject);
            }
        }
    }

    #region PACKET RECEIVERS

    /// <summary>
    /// Most receivers in this region only wrap the packet in an ActionMGR request, so their effects
    /// play in queue order rather than on arrival.
    /// </summary>
    private void AppearHeroRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpAppearHero), new object[] { packetEvent });
    }

    private void DisappearHeroRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpDisappearHero), new object[] { packetEvent });
    }

    private void CharChangeRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpCharChange), new object[] { packetEvent });
    }

    private void AddHeroRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpAddHero), new object[] { packetEvent });
    }

    private void UseSkillResultRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpUseSkillResult), new object[] { packetEvent });
    }

    /// <summary>
    /// Routes an Andersen skill event, judged from the first updated event's holder and type, to
    /// CSkillAndersen; every other update goes to the common game-state action.
    /// </summary>
    private void UpdateGameStateRecv(PacketEvent packetEvent)
    {
        int holderId = -1;
        int eventType = -1;

        if (CheckEventUpdatePacket(packetEvent, out holderId, out eventType))
        {
            bool useAndersenEvent = ComUtils.IsAndersenSkillEvent(holderId, eventType);
            if (useAndersenEvent)
            {
                if(UnityEngine.Application.isEditor && UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
                {
                    UnityEngine.Debug.LogWarningFormat("<color=magenta>Replay Packet ==> Command: {0}, Raw: {1}</color>", packetEvent.Command, packetEvent.Raw);
                }
                SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CSkillAndersen), new object[] { packetEvent });
                return;
            }
        }

        // Common.
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpUpdateGameState), new object[] { packetEvent });
    }

    /// <summary>
    /// Reads HolderId and Type from Events.Updated[0] only. It returns false, with both outs at -1,
    /// when the section, the list or either key is missing, or when the list is empty.
    /// </summary>
    private bool CheckEventUpdatePacket(PacketEvent packetEvent, out int holderId, out int eventType)
    {
        bool result = false;
        holderId = -1;
        eventType = -1;

        if (packetEvent.Param.ContainsKey("Events"))
        {
            IDictionary<string, JToken> events = (IDictionary<string, JToken>)packetEvent.Param["Events"];

            if (events.ContainsKey("Updated"))
            {
                JArray updates = (JArray)packetEvent.Param["Events"]["Updated"];

                if (updates == null || updates.Count == 0)
                {
                    return result;
                }

                IDictionary<string, JToken> values = (IDictionary<string, JToken>)updates[0];

                if (values.ContainsKey("HolderId") && values.ContainsKey("Type"))
                {
                    holderId = System.Convert.ToInt32(values["HolderId"]);
                    eventType = System.Convert.ToInt32(values["Type"]);
                    result = true;
                }
            }
        }

        return result;
    }


    private void ResBuyLandRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpReadyToBuyLand), new object[] { packetEvent });
    }

    private void LandBuyResultRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionLandBuyResult), new object[] { packetEvent });
    }

	private void LandSellRecv(PacketEvent packetEvent)
	{
		SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpLandSell), new object[] { packetEvent });
	}

	private void LandSellResultRecv(PacketEvent packetEvent)
	{
		SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpLandSellResult), new object[] { packetEvent });
	}

	private void PayTollFeeRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpPayTollFee), new object[] { packetEvent });
    }

    private void TakeOverRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpTakeOver), new object[] { packetEvent });
    }

    private void TakeOverResultRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpTakeOverResult), new object[] { packetEvent });
    }

    private void TollFeeResultRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpTollFeeResult), new object[] { packetEvent });
    }

    /// <summary>
    /// Counts itself in BusyLandChangeCount for its whole run so LandMGR can see a change in
    /// progress. It waits 0.5 s, follows the target if zoom is on, and changes the land. After
    /// another 1.5 s it waits for the camera to be Ready, for at most time minus 0.5 s.
    /// </summary>
    public IEnumerator CameraFollowChangeLand(int landId, int blockIdx, GameObject target, float time)
    {
        SingletonGO<LandMGR>.Instance.BusyLandChangeCount++;

        yield return new WaitForSeconds(0.5f);
        if (Config.GetIsZoom().Equals(true))
        {
            SingletonGO<CamMGR>.Instance.FollowEvent(target, time, true);
        }
        SingletonGO<LandMGR>.Instance.ChangeLand(landId, blockIdx, true, true, false);

        yield return new WaitForSeconds(1.5f);

        if(Config.GetIsZoom().Equals(true))
        {
            float elapsedTime = Time.time;
            while (SingletonGO<CamMGR>.Instance.GetState() != CamMGR.States.Ready)
            {
                // With time 3, the wait is cut off after 2.5 seconds; Time.time is scaled, so the
                // timescale stretches or shortens it.
                if (Time.time - elapsedTime > time - 0.5f) { break; }
                yield return null;
            }
        }

        // Every path reaches this decrement, since nothing exits early after the increment.
        SingletonGO<LandMGR>.Instance.BusyLandChangeCount--;
    }

    /// <summary>
    /// Queued ByOrder as a coroutine action so the turn start waits behind earlier actions.
    /// </summary>
    private void ProgressRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionCoroutine), new object[] { packetEvent }, queueType: ActionQueueType.ByOrder, routine: StartTurnAction(packetEvent));
    }

    /// <summary>
    /// Plays the turn start for the player named in the response: voice for the user, HUD highlight
    /// and the turn and phase counters. It then runs the step chosen by ActionType (0 dice, 1
    /// prison decision, 2 space-station choice, 3 nothing). Finally it updates the timer, heroes,
    /// guide and auto flag.
    /// </summary>
    private IEnumerator StartTurnAction(PacketEvent packetEvent)
    {
        ResponseTurnStartAction response = ResponseGame.Create<ResponseTurnStartAction>(packetEvent);
        SNetPlayer player = (SNetPlayer) this.GetPlayerByTurn(response.UserId);

        if(player.IsUserPlayer)
        {
            // 영웅 스킬을 사용한 후에는 턴 시작시의 시동을 울리지 않는다. 즉 Replay에서는 영웅 스킬을 사용하지 않았으므로 값이 False 이다.
            if(!this.UseHeroSkill)
    			UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("MyTurnPop", SoundInfoData.SoundType.VOICE);
            this.UseHeroSkill = false;
        }

        // HUD 갱신
        if (player.HudInstance != null)
        {
            player.HudInstance.setOn();
        }

        // 갱신되는 턴.
        int turnCount = response.TurnCount;
        int phaseCount = response.PhaseCount;
        int progress = response.Progress;
        int diceType = response.DiceType;

        // Counters are updated before the dice request, which receives TurnCurCount and
        // PhaseCurCount.
        SetTurnAndPhaseCount(turnCount, phaseCount);

        // 플레이어의 현재행동에 따라서 다르게 작동합니다
        if (response.ActionType == 0)
        {
            // Action Roll Dice
            int diceState = response.ActionParam.DiceState;
            int beforeDEState = response.DEState;

            if (!player.IsUserPlayer)
            {
                // Bit 0 of DiceState picks the critical balloon for other players; the local user
                // gets no balloon.
                bool criticalDice = (ComUtils.GetABit(diceState, 0) == 1);
                if(criticalDice)
                {
                    player.ShowBalloon(CPlayer.eBaloonType.CRITICAL_DICE_PLAYING);
                }
                else
                {
                    player.ShowBalloon(CPlayer.eBaloonType.DICE_PLAYING);
                }
            }
            // Live play rolls through DiceMGR and re-dispatches the packet globally for other
            // listeners; replays call StartTurn on the player directly.
            if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false)
            {
                // 현재 플레이어의 진행단계를 갱신합니다.
                SingletonGO<DiceMGR>.Instance.RequestToRollDiceForPhaseProgress(player, TurnCurCount, PhaseCurCount, diceState: diceState, diceType:diceType, diceEventState: beforeDEState);
                UnityHelper.MonoSingleton<GameClient>.Instance.DispatchGlobalPacketEvent(packetEvent.Command, packetEvent);
            }
            else
            {
                player.StartTurn(response);
            }
        }
        else if (response.ActionType == 1)
        {
            // Action At Prison
            if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false)
            {
                // Prison and space-station decisions are skipped in replays, where the recorded
                // result packets follow.
                player.MakeDecision(CPlayer.ePlayerDecision.WHAT_TO_DO_AT_PRISON, response, packetEvent);
                player.ShowBalloon(CPlayer.eBaloonType.SELECT_ESCAPE);
            }
        }
        else if (response.ActionType == 2)
        {
            // Actioon At Space Sation
            if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false)
            {
                // Marks the selectable lands before asking the player to pick one.
                SingletonGO<LandMGR>.Instance.SetAvailableLandsToSelectInPvp();
                player.MakeDecision(CPlayer.ePlayerDecision.WHAT_TO_DO_AT_SPACE_STATION, response);
                player.ShowBalloon(CPlayer.eBaloonType.SELECT_CITY);
            }
        }
        else if (response.ActionType == 3)
        {
            // Action At Cursed Island
        }

        Config.GetVibrate();

        // 타이머 갱신
        SetGageTime(response.UserId, response.LimitTime);

        // 스킬 상태 갱신
        UpdateHero(response);

        this.ActionGameGuide(response);

        // Auto mode follows the packet's timer flag; only 1 turns it on.
        SingletonGO<AppMGR>.Instance.AutoSwitch = (response.UsePacketTimer == 1) ? true : false;
        yield return null;
    }

    public void ClearCriticalGuide()
    {
        this.EventOrderDiceCritical = -1000;
        this.GuideMatchOrder = -1000;
    }

    /// <summary>
    /// Closes the guide when the stored dice value is 0 or less, and opens one when both stored
    /// values are positive. Both values are then reset to -1000, so a repeat call does nothing
    /// until new values are stored.
    /// </summary>
    public void ShowCriticalGuide()
    {
        if (EventOrderDiceCritical <= 0 && this.GuideCritical != null)
        {
            this.GuideCritical.Close();
			this.GuideCritical = null;
			Time.timeScale = defaultTimeScale;
		}
        if (GuideMatchOrder > 0 && EventOrderDiceCritical > 0)
        {
			this.GuideCritical = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_GuideCritical", true) as GameUI_GuideCritical;
			this.GuideCritical.Set(GuideMatchOrder, EventOrderDiceCritical);
			this.GuideCritical.OnCloseCallback += () =>
            {
				Time.timeScale = defaultTimeScale;
				this.GuideCritical = null;
            };
        }

        this.ClearCriticalGuide();
    }

    /// <summary>
    /// Runs only in Pvp, outside replay and simulation, on the local user's turn. New guide values
    /// are stored, unless they equal the stored pair, and the guide is closed or opened as in
    /// ShowCriticalGuide. Prison turns (ActionType 1) store the values but show nothing.
    /// </summary>
    private void ActionGameGuide(ResponseTurnStartAction response)
    {
        if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == true || this.Mode != GameMode.Pvp)
            return;

        if (SingletonGO<AppMGR>.Instance.IsSimulationMode)
            return;

        if (response.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
        {
            if (GuideMatchOrder == response.GuideMatchOrder &&
                EventOrderDiceCritical == response.EventOrderDiceCritical)
            {
                return;
            }
            GuideMatchOrder = response.GuideMatchOrder;
            EventOrderDiceCritical = response.EventOrderDiceCritical;

            // The values are stored before this return, so ShowCriticalGuide can still show them
            // later.
            if (response.ActionType == 1)
                return;

            if (response.EventOrderDiceCritical <= 0 && this.GuideCritical != null)
            {
                this.GuideCritical.Close();
				this.GuideCritical = null;
				Time.timeScale = defaultTimeScale;
			}

            if (response.GuideMatchOrder > 0 && response.EventOrderDiceCritical > 0)
            {
				this.GuideCritical = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_GuideCritical", true) as GameUI_GuideCritical;
				this.GuideCritical.Set(response.GuideMatchOrder, response.EventOrderDiceCritical);
				this.GuideCritical.OnCloseCallback += () =>
                {
					Time.timeScale = defaultTimeScale;
					this.GuideCritical = null;
                };
            }
        }
    }

    /// <summary>
    /// Speaking mutes the background and FX voice. Silence restores the background volume from
    /// Config, and FX voice from prefxvoice when it is positive. For self, only the user's icon is
    /// updated; otherwise every player in the current channel list gets the same icon state.
    /// </summary>
    public void IsSpeakDisplay(bool IsSelf, bool isSpeak, bool isLogin)
    {
        IsSpeak = isSpeak;

        if (IsSpeak)
        {
            if (Config.BackgroundVolume > 0)
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.SetBackgroundVolume(0);
            }

            if (Config.FXVoiceVolume > 0)
            {
                Config.FXVoiceVolume = 0;
            }
        }
        else
        {
            if (Config.BackgroundVolume > 0)
            {
                UnityHelper.MonoSingleton<SoundManager>.Instance.SetBackgroundVolume(Config.BackgroundVolume);
            }

            // Restored from the saved value, not from Config, because Config.FXVoiceVolume was set
            // to 0 while speaking.
            if (prefxvoice > 0)
            {
                Config.FXVoiceVolume = prefxvoice;
            }
        }

        if (IsSelf)
        {
            userPlayer.HudInstance.SetIcon(IsSpeak, isLogin, IsSelf);
        }
        else
        {
            for (int i = 0; i < CurVoiceChannelPlayerList.Count; i++)
            {
                CurVoiceChannelPlayerList[i].HudInstance.SetIcon(IsSpeak, isLogin, IsSelf);
            }
        }
    }

    /// <summary>
    /// Skips the update when the user id matches no player.
    /// </summary>
    private void UpdateHero(ResponseTurnStartAction response)
    {
        SNetPlayer player = (SNetPlayer)this.GetPlayerByTurn(response.UserId);
        if (null != player)
            player.UI3d.UpdateHero(response.Heros, response.NpcHeros);
    }

    /// <summary>
    /// Queued so hero info reaches the dice buttons in order with the other actions.
    /// </summary>
    private void UpdateHeroesInfoRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionCoroutine), new object[] { packetEvent }, queueType: ActionQueueType.ByOrder, routine: ProcessUpdateHeroesInfo(packetEvent));
    }

    private IEnumerator ProcessUpdateHeroesInfo(PacketEvent packetEvent)
    {
        ResponseHeroesInfo response = ResponseGame.Create<ResponseHeroesInfo>(packetEvent);

        SingletonGO<DiceMGR>.Instance.diceBtnUI.UpdateHeroInfo(response);

        yield return null;
    }

    private void PassTurnRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionCoroutine), new object[] { packetEvent }, queueType: ActionQueueType.ByOrder, routine: coPassTurn(packetEvent));
    }

    /// <summary>
    /// Sets the current player from the packet, clears its balloon, and moves to PlayTurnPass,
    /// which resets per-turn state and chains into PlayTurnProgress.
    /// </summary>
    private IEnumerator coPassTurn(PacketEvent packetEvent)
    {
        ResponsePassTurnNotify response = ResponseGame.Create<ResponsePassTurnNotify>(packetEvent);

        m_CurPlayer = (SNetPlayer)this.GetPlayerByTurn(response.UserId);

        if (m_CurPlayer != null)
        {
            m_CurPlayer.ShowBalloon(CPlayer.eBaloonType.NONE);
        }

        this.m_Fsm.ChangeState(States.PlayTurnPass);

        if (!UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying && this.uiNotifyMessage != null)
        {
            InGamePoolManager.Recycle(uiNotifyMessage.gameObject);
        }

        // The timescale reset is skipped in the editor and in replays.
        if(UnityEngine.Application.isEditor == false && UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false)
        {
            // Time.timeScale을 수동으로 해야될경우.
            Time.timeScale = this.defaultTimeScale;
        }
        yield return null;
    }

    private void TurnResultRecv(PacketEvent packetEvent)
    {
		SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionCoroutine), new object[] { packetEvent }, queueType: ActionQueueType.ByOrder, routine: coTurnResult(packetEvent));
	}

    /// <summary>
    /// Stores the next user id, highlights that player's HUD and updates the counters, then moves
    /// to PlayTurnResult, which makes that player current.
    /// </summary>
    private IEnumerator coTurnResult(PacketEvent packetEvent)
    {
        ResponsePassTurnResult response = ResponseGame.Create<ResponsePassTurnResult>(packetEvent);

        m_NextUserId = response.NextUserId;
        CPlayer nextPlayer = GetPlayerByTurn(m_NextUserId);

        // 다음 플레이어 패스 HUD 감추기
        if (nextPlayer != null && nextPlayer.HudInstance != null)
        {
            nextPlayer.HudInstance.setOn();
        }

        // 갱신된 턴.
        int turnCount = response.TurnCount;
        int phaseCount = response.PhaseCount;
        SetTurnAndPhaseCount(turnCount, phaseCount);

        // Entering PlayTurnResult makes the player named by m_NextUserId current.
        this.m_Fsm.ChangeState(States.PlayTurnResult);

        // A client that joined a running game catches up here once: it adds the progress and
        // room-config handlers, sends AutoPlay(0) and asks for room info. It then clears IsPlaying
        // so this branch does not run again.
        if (!UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
        {
			if (this.uiNotifyMessage != null)
				InGamePoolManager.Recycle(this.uiNotifyMessage.gameObject);
		}
		else if( IsPlaying == true )
		{
			UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.TSA_RES_PROGRESS_S2AC, this.ProgressRecv);
			UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, this.OnGameRoomConfigInfo);

			PacketSend.AutoPlay(0);
			PacketSend.GameInfo(UnityHelper.MonoSingleton<GameClient>.Instance.RoomIndex);

			IsPlaying = false;
		}

        if (UnityEngine.Application.isEditor == false && UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false)
        {
            // Time.timeScale을 수동으로 해야될경우.
            Time.timeScale = this.defaultTimeScale;
        }

        // Button creation is guarded, so calling it on every turn result adds nothing; in replays
        // the replay bar is made visible.
        this.ShowButtons_RightSide();
        if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode && this.buttonRightReplay != null)
            this.buttonRightReplay.Visible = true;

        yield return null;
    }

    private void DiceResultRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpDiceResult), new object[] { packetEvent });
    }

    private void PlayerMoveRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpPlayerMove), new object[] { packetEvent });
    }

    private void LandChangeRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpLandChange), new object[] { packetEvent });
    }

    private void SelectTargetRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpSelectTarget), new object[] { packetEvent });
    }

    private void SelectTargetResultRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpSelectTargetResult), new object[] { packetEvent });
    }

    private void EventActionRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionOpenGoldKeyCard), new object[] { packetEvent });
    }

    private void AddBlockObjectRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpAddBlcokObject), new object[] { packetEvent });
    }

    private void ActBlockObjectRecv(PacketEvent packetEvent)
    {

    }

    private void RemoveBlockObjectRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpRemoveBlockObject), new object[] { packetEvent });
    }

	/// <summary>
	/// Replay ending: converts the recorded end into a ResponseGameEnd and follows the live
	/// handler's steps, but skips the server result call and passes the replay data on to
	/// ShowResult.
	/// </summary>
	private void GameEndRecv(ResponseReplayGameEnd response)
	{
        var gameEndResponse = ResponseGameEnd.Create(response);

        // 계정 리프레시 == false : 다시 접속을 하지 않음으로써 전적갱신이 되지 않음.
        if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode == false)
        {
            UnityHelper.MonoSingleton<GameClient>.Instance.ResultGame(true);
        }

        if (SingletonGO<AppMGR>.Instance.IsReconnect)
            SingletonGO<AppMGR>.Instance.IsReconnect = false;

        SingletonGO<LandMGR>.Instance.bLandSelect = true;

        SingletonGO<AppMGR>.Instance.SetAutoPlayInVersusMode(false, true);

        this.battleIdx = gameEndResponse.BattleIdx;

        this.CheckIsWin(gameEndResponse);

        int winType;
        List<ResultUserInfo> resultUserInfos = new List<ResultUserInfo>();
        this.ParseResultPacket(gameEndResponse, out winType, out resultUserInfos);

        // Queued ByOrder, so the result sequence starts after the actions already queued;
        // End_Update keeps the queue running.
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionCoroutine), null, queueType: ActionQueueType.ByOrder, routine: ShowResult(winType, resultUserInfos, response));

        this.m_Fsm.ChangeState(States.End);
    }

	/// <summary>
	/// Live ending: reports the result and clears reconnect and auto play. It stores the battle
	/// index for the reward request, works out the win and parses the user rows, then queues
	/// ShowResult before entering End.
	/// </summary>
	private void GameEndRecv(PacketEvent packetEvent)
    {
        UnityHelper.MonoSingleton<GameClient>.Instance.ResultGame(true);

        if (SingletonGO<AppMGR>.Instance.IsReconnect)
            SingletonGO<AppMGR>.Instance.IsReconnect = false;

        SingletonGO<LandMGR>.Instance.bLandSelect = true;

        SingletonGO<AppMGR>.Instance.SetAutoPlayInVersusMode(false, true);

        ResponseGameEnd response = ResponseGame.Create<ResponseGameEnd>(packetEvent);

        this.battleIdx = response.BattleIdx;

        this.CheckIsWin(response);

        int winType;
        List<ResultUserInfo> resultUserInfos = new List<ResultUserInfo>();
        this.ParseResultPacket(response, out winType, out resultUserInfos);

        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionCoroutine), null, queueType: ActionQueueType.ByOrder, routine: ShowResult(winType, resultUserInfos));

        this.m_Fsm.ChangeState(States.End);
    }

    /// <summary>
    /// Looks only at the local account's row; without one, IsWin keeps its earlier value.
    /// </summary>
    private void CheckIsWin(ResponseGameEnd response)
    {
        if (response.Users == null)
            return;

        for (int i = 0; i < response.Users.Count; i++)
        {
            ResponseGameEnd.UserData user = response.Users[i];
            if (user == null)
                continue;

            if (user.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
            {
                this.IsWin = ComUtils.CheckIsWin(user.Rank);
                SingletonGO<UserAccount>.Instance.ThisResultGame.IsWin = this.IsWin;
                break;
            }
        }
    }

    /// <summary>
    /// Hides the replay, button, dice, exit and tip UI and every HUD before the result screens,
    /// then force-closes open view controllers.
    /// </summary>
    private void TurnOffDefaultUI()
    {
        // 리플레이 UI 감춤.
        if (this.replayUI != null)
        {
            this.replayUI.gameObject.SetActive(false);
        }
        
        if (this.buttonRightReplay != null)
            this.buttonRightReplay.Close();

        // 주사위 버튼 UI 감춤.
        if (this.buttonRightSide != null)
        {
            this.buttonRightSide.gameObject.SetActive(false);
        }

        // 주사위 버튼 UI 제거.
        GameUI_DiceButton diceBtnUI = SingletonGO<DiceMGR>.Instance.diceBtnUI;
        if (diceBtnUI != null)
        {
            InGamePoolManager.Recycle(diceBtnUI.gameObject);
        }

        if (this.buttonRightSide != null)
        {
            if (this.buttonRightSide.ui_Exit.exitUI != null)
                this.buttonRightSide.ui_Exit.exitUI.SetActive(false);

            if (this.buttonRightSide.ui_StoryTip.tipPopup != null)
                InGamePoolManager.Recycle(this.buttonRightSide.ui_StoryTip.tipPopup.gameObject);
        }

        var players = this.Players;
        // Hud 감추기
        for (int i = 0; i < players.Count; i++)
        {
            CPlayer player = players[i];

            if (player != null && player.HudInstance != null)
            {
                player.HudInstance.gameObject.SetActive(false);
            }
        }

        SingletonGO<ViewControllerMGR>.Instance.ForceClose();
    }

    /// <summary>
    /// Turns the end-game user rows into ResultUserInfo, filling names and costumes from net infos
    /// when known, and sorts them with ComUtils.SortResultUserInfoList. With no rows it logs an
    /// error and returns type -1 and an empty list.
    /// </summary>
    private void ParseResultPacket(ResponseGameEnd response, out int resultType, out List<ResultUserInfo> resultUserInfoList)
    {
        resultType = -1;
        resultUserInfoList = new List<ResultUserInfo>();

        if (response.Users == null || response.Users.Count == 0)
        {
            Debug.LogError("결과 패킷에 유저 정보가 없습니다.");
            return;
        }

        for (int i = 0; i < response.Users.Count; i++)
        {
            ResponseGameEnd.UserData data = response.Users[i];

            ResultUserInfo userInfo = new ResultUserInfo();
            userInfo.Ranking = data.Rank;
            userInfo.Team = data.Team;
            userInfo.UserId = data.UserId;

            CNetPlayerInfo netPlayerInfo = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(userInfo.UserId);
            if (netPlayerInfo != null)
            {
                userInfo.Nickname = netPlayerInfo.Nickname;
                userInfo.CharacterId = netPlayerInfo.CharacterId;
                userInfo.CostumeId = netPlayerInfo.CostumeIdx;
                userInfo.CharLevel = netPlayerInfo.CharLevel;
            }

            userInfo.SetBattlePtVar(data.DefCrown, data.GetCrown);

            resultUserInfoList.Add(userInfo);
        }

        resultUserInfoList.Sort(ComUtils.SortResultUserInfoList);

        resultType = response.WinType;
    }

    /// <summary>
    /// Runs as a queued action. It resets time to 1, stops NPC events and further actions, and
    /// plays each player's win or lose event in turn. For positive result types it then shows an
    /// end warning. Last come the result effect and mode screen, board cleanup and a final sound.
    /// </summary>
    private IEnumerator ShowResult(int resultType, List<ResultUserInfo> resultUserInfos, ResponseReplayGameEnd response = null)
    {
        this.IsResult = true;
        // 게임이 끝나면 100% 스피드.
        Time.timeScale = 1.0f;

        // 이벤트 npc 플레이를 막는다
        SingletonGO<DiceMGR>.Instance.SetNPCEventActive(false);

		SingletonGO<ActionMGR>.Instance.StopNextAction();

		if (this.uiNotifyMessage != null)
        {
            InGamePoolManager.Recycle(this.uiNotifyMessage.gameObject);
        }

        // Players are visited in sorted result order; entries without a matching player are
        // skipped.
        foreach (ResultUserInfo userInfo in resultUserInfos)
        {
            if (userInfo == null)
                continue;

            var player = this.GetPlayerById(userInfo.UserId);
            if (player == null)
                continue;

            yield return this.ShowPlayerGameResultEvent(player, resultType, resultUserInfos);
        }

        // passage wait time.
        if(resultType == 30)
        {
            // Result type 30 gets two extra seconds before the default UI is hidden.
            yield return new WaitForSeconds(2.0f);
        }

        this.TurnOffDefaultUI();

        // A positive result type shows the end warning, leaves the voice channel, and waits until
        // the warning reports done.
        if (resultType > 0)
        {
            GameObject go = ComUtils.AssetBundles.InstantiateGameUI("UI_EventWarning", GameCommon.Anchor_Center);
            var uiWarning = go.GetComponent<UI_EventWarning>();

            if (uiWarning != null)
            {
                // 경고창을 표시하고 종료합니다.
                uiWarning.PvPInit(false, resultType, null, null, -1, this.IsWin);
            }

            //접속도로 ( 튕겼음 )
            SingletonGO<UserAccount>.Instance.ChannelName = string.Empty;
            if (UnityHelper.MonoSingleton<CommunicationManager>.Instance.IsEnabled)
            {
                UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.LeaveChannel();
            }

            yield return new WaitUntil(() => { return uiWarning.isDone; });
        }

        yield return new WaitForSeconds(1.0f);

        this.CloseInfoUI();

        // Story mode and an empty user list skip the effect, and when no effect matches the count,
        // the result UI opens at once.
        if (resultUserInfos.Count > 0 && this.Mode != GameMode.Story)
        {
            Fx_GameResult fx_Result = this.LoadFxResult(resultUserInfos.Count);
            if (fx_Result != null)
            {
                // With an effect, the result UI waits for the effect's callback.
                fx_Result.OnResultCallback += () =>
                {
                    this.ShowResultUI(fx_Result, response);
                };
                fx_Result.Init(resultUserInfos);
            }
            else
            {
                this.ShowResultUI(null, response);
            }
        }
        else
        {
            this.ShowResultUI(null, response);
        }

        // 보드판 로드 정보를 초기화 합니다.
        if (this.Mode != GameMode.Story)
        {
            // The board reset runs right after the result UI is requested, not after the UI
            // closes.
            SingletonGO<LandMGR>.Instance.BeforExitGame();
        }

        if (this.IsWin)
        {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_EFFECT_SOUND_WIN", SoundInfoData.SoundType.FX);
        }
        else
        {
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_EFFECT_SOUND_LOSE", SoundInfoData.SoundType.FX);
        }
    }

    /// <summary>
    /// Chooses the result-event flow by player count: 4 or more uses the team flow, 3 the ranked
    /// flow, fewer the two-player flow.
    /// </summary>
    private IEnumerator ShowPlayerGameResultEvent(CPlayer player, int resultType, List<ResultUserInfo> resultUserInfos)
    {
        if (player == null)
            yield break;

        if (resultUserInfos == null)
            yield break;

        // 4인방 (팀) / 4인 (원킬) / 3인 / 2인.
        if (this.PlayerCount >= 4)
        {
            yield return ShowPlayerGameResultEventPvPTeam(player, resultType, resultUserInfos);
        }
        else if (this.PlayerCount >= 3)
        {
            yield return ShowPlayerGameResultEventPvP3(player, resultType, resultUserInfos);
        }
        else
        {
            yield return ShowPlayerGameResultEventPvP2(player, resultType, resultUserInfos);
        }
    }

    /** 2인 PvP. */
    private IEnumerator ShowPlayerGameResultEventPvP2(CPlayer player, int resultType, List<ResultUserInfo> resultUserInfos)
    {
        if (player == null)
            yield break;

        if (resultUserInfos == null)
            yield break;

        // With two players, the local user shows its own outcome and the other player shows the
        // opposite one.
        if (player.UID != SingletonGO<UserAccount>.Instance.UserInfo.UserId)
        {
            if (this.IsWin == true)
            {
                yield return player.ProcessEventLose();
            }
            else
            {
                yield return player.ProcessEventWin();
            }
        }
        else
        {
            if (this.IsWin == true)
            {
                yield return player.ProcessEventWin();
            }
            else
            {
                yield return player.ProcessEventLose();
            }
        }

        yield return null;
    }

    /// <summary> 3인 PvP. </summary>
    private IEnumerator ShowPlayerGameResultEventPvP3(CPlayer player, int resultType, List<ResultUserInfo> resultUserInfos)
    {
        if (player == null)
            yield break;

        if (resultUserInfos == null)
            yield break;

        // Ranks are sorted ascending, so index 0 is the winner and the last entry the loser; the
        // middle player plays no event. Fewer than three rows skips the event.
        var orderedResultInfos = resultUserInfos.OrderBy((target) => target.Ranking).ToList();
        if (orderedResultInfos == null || orderedResultInfos.Count <= 2)
            yield break;

        ResultUserInfo userInfoWin = orderedResultInfos[0];
        ResultUserInfo userInfoLose = orderedResultInfos[orderedResultInfos.Count - 1];

        if(userInfoWin != null)
        {
            if (player.UID == userInfoWin.UserId)
            {
                yield return player.ProcessEventWin();
            }
            else if (player.UID == userInfoLose.UserId)
            {
                yield return player.ProcessEventLose();
            }
        }

        yield return null;
    }

    /// <summary> 4인 팀 PvP. </summary>
    private IEnumerator ShowPlayerGameResultEventPvPTeam(CPlayer player, int resultType, List<ResultUserInfo> resultUserInfos)
    {
        if (player == null)
            yield break;

        if (resultUserInfos == null)
            yield break;

        // Team games mirror the local user's outcome for teammates and invert it for opponents.
        if (player.UID != SingletonGO<UserAccount>.Instance.UserInfo.UserId)
        {
            CPlayer myPlayer = this.GetPlayerById(SingletonGO<UserAccount>.Instance.UserInfo.UserId);
            bool isTeammate = SingletonGO<TeamMGR>.Instance.IsTeammates(myPlayer, player);
            if (isTeammate)
            {
                if (this.IsWin == true)
                {
                    yield return player.ProcessEventWin();
                }
                else
                {
                    yield return player.ProcessEventLose();
                }
            }
            else
            {
                if (this.IsWin == true)
                {
                    yield return player.ProcessEventLose();
                }
                else
                {
                    yield return player.ProcessEventWin();
                }
            }
        }
        else
        {
            if (this.IsWin == true)
            {
                yield return player.ProcessEventWin();
            }
            else
            {
                yield return player.ProcessEventLose();
            }
        }

        yield return null;
    }

    /// <summary>
    /// Replay and spectator modes show the replay result screen at depth 50 on the PopupUI layer.
    /// Live games request the battle reward for battleIdx and run the mode's screen in the
    /// callback.
    /// </summary>
    private void ShowResultUI(Fx_GameResult fx_Result,ResponseReplayGameEnd replayGameEnd = null)
    {
        if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode || UnityHelper.MonoSingleton<GameClient>.Instance.SpectorMode)
        {
            var ui = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_ReplayResult", true);
            ui.gameObject.SetLayer(LayerMask.NameToLayer("PopupUI"));
            ui.SetDepth(50);
        }
        else
        {
            WebRequest.BattleReward(this.battleIdx, (source) =>
            {
                WebResponseInGameReward response = WebResponseInGameReward.Create(source);

                // Started on the shared CoroutineManager rather than this controller, so stopping
                // this controller's coroutines does not cut the result screen. The IEnumerator
                // overload is chosen because response is a WebResponseInGameReward.
                UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(this.ShowResultUI(fx_Result, response));
            });
        }
    }

    /// <summary>
    /// Dispatches on m_GameMode; None and FriendlyObserver produce no screen.
    /// </summary>
    private IEnumerator ShowResultUI(Fx_GameResult fx_Result, WebResponseInGameReward response)
    {
        switch (this.m_GameMode)
        {
            case GameMode.Pvp:
                yield return this.ShowResultUIPvP(fx_Result, response);
                break;

            case GameMode.Friendly:
                yield return this.ShowResultUIFriendly(fx_Result, response);
                break;

            case GameMode.Story:
                yield return this.ShowResultUIStory(fx_Result, response);
                break;

            case GameMode.Challenge:
                yield return this.ShowResultUIChallenge(fx_Result, response);
                break;
        }
    }

    private IEnumerator ShowResultUIPvP(Fx_GameResult fx_Result, WebResponseInGameReward response)
    {
        // Simulation mode shows the friendly result screen instead of the PvP one.
        if (!SingletonGO<AppMGR>.Instance.IsSimulationMode)
        {
            PVPResultInfo resultInfo = new PVPResultInfo(response);

            m_PvPResult = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_PVPResult", true) as GameUI_PVPResult;
            if (m_PvPResult != null)
            {
                // The PvP screen's callback hides the result effect's characters.
                m_PvPResult.Init(resultInfo, new System.Action(() =>
                {
                    if (fx_Result != null)
                        fx_Result.playerCharRoot.SetActive(false); // 연출 정지화면.
                }));
            }
        }
        else
        {
            FriendResultInfo resultInfo = new FriendResultInfo(response);

            GameUI_FriendResult friendResult = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_FriendResult", true) as GameUI_FriendResult;
            if (friendResult != null)
            {
                friendResult.Init(resultInfo);
            }
        }

        yield return null;
    }

    private IEnumerator ShowResultUIFriendly(Fx_GameResult fx_Result, WebResponseInGameReward response)
    {
        FriendResultInfo resultInfo = new FriendResultInfo(response);

        GameUI_FriendResult friendResult = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "GameUI_FriendResult", true) as GameUI_FriendResult;
        if (friendResult != null)
        {
            friendResult.Init(resultInfo);
        }

        yield return null;
    }

    /// <summary>
    /// Outside replays, it plays the win or lose script if unread, waits for it to end, marks it
    /// read and pauses a second. It then reports the stage and shows the story result only when the
    /// report succeeds. Replays show the result at once.
    /// </summary>
    private IEnumerator ShowResultUIStory(Fx_GameResult fx_Result, WebResponseInGameReward response)
    {
        if (!UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
        {
            // 미리 결과 스크립트를 실행시킨다.
            var endType = IsWin ? StoryScriptReadHistory.TPYE.WIN : StoryScriptReadHistory.TPYE.LOSE;
            int stageIdx = SingletonGO<AppMGR>.Instance.ModeInfo.StageIDX;

            if (!SingletonGO<UserAccount>.Instance.IsReadScript(endType, stageIdx))
            {
                SingletonGO<StoryScriptMGR>.Instance.StoryResultEvent(IsWin);
                yield return new WaitWhile(() => { return !SingletonGO<StoryScriptMGR>.Instance.IsScriptEnd; });
                SingletonGO<UserAccount>.Instance.ReadStoryScript(endType, SingletonGO<AppMGR>.Instance.ModeInfo.StageIDX); // 본 스크립트는 저장
            }

            yield return new WaitForSeconds(1f);
        }

        StoryResultInfo resultInfo = new StoryResultInfo(response);

        if (!UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
        {
            this.SendWebRequest_StoryEnd(resultInfo, () =>
            {
                m_StoryResult = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab, "GameUI_StoryResult", GameCommon.m_UiCenter) as GameUI_StageResult;
                if (m_StoryResult != null)
                {
                    m_StoryResult.Init(resultInfo);
                }
            });
        }
        else
        {
            m_StoryResult = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab, "GameUI_StoryResult", GameCommon.m_UiCenter) as GameUI_StageResult;
            m_StoryResult.Init(resultInfo);
        }
    }

    /// <summary>
    /// Outside replays, it reports the challenge and, on success, sets the challenge scene as the
    /// next load action before leaving the game; replays just exit.
    /// </summary>
    private IEnumerator ShowResultUIChallenge(Fx_GameResult fx_Result, WebResponseInGameReward response)
    {
        if (!UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode)
        {
            ChallengeResultInfo resultInfo = new ChallengeResultInfo(response);

            this.SendWebRequest_ChallengeEnd(resultInfo, () =>
            {
                // 챌린지 씬으로 이동
                SingletonGO<AppMGR>.Instance.OnLoadAction = new UnityAction(SingletonGO<AppMGR>.Instance.OnLoadChallengeScene);
                SingletonGO<AppMGR>.Instance.ExitGame();
            });
        }
        else
        {
            SingletonGO<AppMGR>.Instance.ExitGame();
        }

        yield return null;
    }

    /// <summary>
    /// Sends result 1 or 0, chapter, stage, TurnCurCount plus one (11 sends 12), the user's star
    /// count and the result type. On success it stores nextStageIdx (-1 when absent) and runs the
    /// callback; a failed request runs no callback.
    /// </summary>
    private void SendWebRequest_StoryEnd(StoryResultInfo resultInfo, System.Action callback = null)
    {
        var modeInfo = SingletonGO<AppMGR>.Instance.ModeInfo;

        int result = IsWin ? 1 : 0;
        int chapterIdx = modeInfo.ChapterIDX;
        int stageIdx = modeInfo.StageIDX;
        // The star count is also stored on UserAccount before the request is sent.
        int starCount = resultInfo.GetUserInfo(SingletonGO<UserAccount>.Instance.UserInfo.UserId).GetStar;
        int resultType = resultInfo.ResultType;
        SingletonGO<UserAccount>.Instance.LastStoryStarCount = starCount;

        WebRequest.StoryStageEnd(false, chapterIdx, stageIdx, result, this.TurnCurCount + 1, starCount, resultType, (response) =>
        {
            if (response.Success)
            {
                int nextStageIdx = -1;
                if (response.ContainsKey("nextStageIdx"))
                {
                    nextStageIdx = int.Parse(response.Value["nextStageIdx"].ToString());
                }

                SingletonGO<AppMGR>.Instance.ModeInfo.NextStageIDX = nextStageIdx;

                if (callback != null)
                    callback();
            }
        });
    }

    /// <summary>
    /// On success, reports the outcome through the two analytics managers before running the
    /// callback; on failure, does nothing.
    /// </summary>
    private void SendWebRequest_ChallengeEnd(ChallengeResultInfo resultInfo, System.Action callback = null)
    {
        WebRequest.ChallengeEnd((response) =>
        {
            if (response.Success)
            {
                UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ChallengeResult(resultInfo.IsWin);
                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ChallengeResult(resultInfo);

                if (callback != null)
                    callback();
            }
        });
    }

    private void ResponseChallengeEnd(WebResponse.ResponseData response)
    {
    }

    private void ResponseStageEnd(WebResponse.ResponseData response)
    {
    }

    #endregion

    #region PACKET HANDLERS

    /// <summary>
    /// Answers a server ping with a ping.
    /// </summary>
    private void OnReceivePing(PacketEvent packetEvent)
    {
        PacketSend.Ping();
    }

    /// <summary>
    /// Shows the emoticon when the packet targets everyone (team -1) or the local user's team.
    /// </summary>
    private void EmoticonRecv(PacketEvent packetEvent)
    {
        ResponseEmoticon response = ResponseGame.Create<ResponseEmoticon>(packetEvent);

        CPlayer user = GetPlayerByTurn(response.UserId);

        if (response.Team == -1 || this.userPlayer.TeamValue == response.Team)
        {
            // HUD 말풍선 띄우기
            if (user != null && user.HudInstance != null)
            {
                user.HudInstance.ShowEmoticon(response.EmoticonIdx, response.Message);
            }
        }
    }

    /// <summary>
    /// Shows server notices as a five-second default toast.
    /// </summary>
    private void NotificationStringRecv(PacketEvent packetEvent)
    {
        ResponseNotificationString response = ResponseGame.Create<ResponseNotificationString>(packetEvent);

        SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.Message, 0, Global.ToastType.toast_default, 5f);
    }

    /// <summary>
    /// Same as the notice handler, but with the emergency toast style.
    /// </summary>
    private void InGameEmergencyMessageRecv(PacketEvent packetEvent)
    {
        string message = packetEvent.GetStringValue("Message");

        SingletonGO<ViewControllerMGR>.Instance.ShowToast(message, 0, Global.ToastType.Emergency, 5f);
    }

    private void InGameMessageStoC(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpIngameMessage), new object[] { packetEvent });
    }

    private void MessageStoC(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionPvpIngameMessage), new object[] { packetEvent });
    }

    private void OnCommonServerError(PacketEvent packetEvent)
    {
        int errCode = packetEvent.ErrorCode;
        if (errCode >= 0)
        {
        }
    }

    private void OnConnectServerError(PacketEvent packetEvent)
    {
        int errCode = packetEvent.ErrorCode;
        if (errCode >= 0)
        {
        }
    }

    private void OnReconnectServerError(PacketEvent packetEvent)
    {
        int errCode = packetEvent.ErrorCode;
        if (errCode >= 0)
        {
        }
    }

    /// <summary>
    /// A Playing value of 2 recycles any open selection panels.
    /// </summary>
    public void ReceiveUnSend(PacketEvent packetEvent)
    {
        ResponseUnsend response = ResponseGame.Create<ResponseUnsend>(packetEvent);
        if(response.Playing == 2)
        {
            this.RecycleUISelectList();
        }
    }

    private void ShowBlockInfo(PacketEvent packetEvent)
    {
        IDictionary<string, JToken> param = packetEvent.Param;

        SingletonGO<LandMGR>.Instance.ShowLandInfoUI(param);
    }

    /// <summary>
    /// Queued coroutine that shows completed missions, for the local user only.
    /// </summary>
    private void MissonAlertRecv(PacketEvent packetEvent)
    {
        SingletonGO<ActionMGR>.Instance.RequestAction(typeof(CActionCoroutine), new object[] { packetEvent }, queueType: ActionQueueType.ByOrder, routine: coMissionAlert(packetEvent));
    }

    private IEnumerator coMissionAlert(PacketEvent packetEvent)
    {
        
        var response = ResponseGame.Create<ResponseMission>(packetEvent);

        if (response.UserId != SingletonGO<UserAccount>.Instance.UserInfo.UserId)
            yield break;
        
        // The popup is created on first use and reused afterwards; missions are shown every time,
        // including right after Init.
        List<UI_MissionAlert.MissonAlertInfo> missions = ComUtils.ParseMissionPacket(response.CompMission);

        if (missions != null && missions.Count > 0)
        {
            // 팝업 중복 실행 방지
            if(missionAlert == null)
            {
				// 팝업
				this.missionAlert = SingletonGO<ViewControllerMGR>.Instance.CreateUIOverInGameUIGroup( Global.AssetBundlePathes.Ui_Prefab_Game, "UI_MissionAlert").GetComponent<UI_MissionAlert>();
				this.missionAlert.Init(missions);
            }
            
            this.missionAlert.ShowMissionAlert(missions);
        }
    }

	private void AutoPlayRecv(PacketEvent packetEvent)
	{
	}

    /// <summary>
    /// Only while reconnecting: SelectType 4 reports the selection finished, and any other value
    /// asks the server to auto-select for that type.
    /// </summary>
    private void RecvSelectCharSkillConfirm(PacketEvent packetEvent)
    {
        if (!SingletonGO<AppMGR>.Instance.IsReconnect)
            return;

        int selectType = packetEvent.GetIntegerValue("SelectType");

        if (selectType == 4)
        {
            PacketSend.ReqSelectCharSkillFinish();
        }
        else
        {
            PacketSend.ReqAutoSelectCharSkill(selectType);
        }
    }

    /// <summary>
    /// Same pattern for item characters, with 16 meaning finished.
    /// </summary>
    public void RecvSelectMudoCharConfirm(PacketEvent packetEvent)
    {
        if (!SingletonGO<AppMGR>.Instance.IsReconnect)
            return;

        int selectType = packetEvent.GetIntegerValue("SelectType");

        if (selectType == 16)
        {
            PacketSend.ReqSelectMudoCharFinish();
        }
        else
        {
            PacketSend.ReqAutoSelectMudoChar(selectType);
        }
    }

    /// <summary>
    /// Gives the timer to the named user and sets every other HUD's gauge to 0; players without a
    /// HUD are skipped.
    /// </summary>
    public void SetGageTime(long userId, int limitTime)
    {
        for (int i = 0; i < this.m_Players.Count; i++)
        {
            if (this.m_Players[i].HudInstance != null)
                this.m_Players[i].HudInstance.SetGageTime((this.m_Players[i] as SNetPlayer).UID == userId ? limitTime : 0);
        }
    }

    /// <summary>
    /// Any packet except auto play clears all gauges.
    /// </summary>
    public void DefaultPacketHandler(PacketEvent packetEvent)
    {
        if ((packetEvent.Command != H_SERVERPACKET.GA_AUTO_PLAY_S2AC))
        {
            for (int i = 0; i < this.m_Players.Count; i++)
            {
                if (this.m_Players[i].HudInstance != null)
                    this.m_Players[i].HudInstance.SetGageTime(0);
            }
        }
    }

    /// <summary>
    /// Builds sender and receiver bond lists from the raw dictionary, which is re-serialized to
    /// JSON so ResponsePayRecord can parse it, and asks AppMGR to make the bond. Missing lists give
    /// empty sides, and unknown ids give null players.
    /// </summary>
    public void CreatePayRecord(IDictionary<string, JToken> param)
    {
        ResponsePayRecord response = ResponseGame.Create<ResponsePayRecord>(Newtonsoft.Json.JsonConvert.SerializeObject(param));

        List<CBond.stBond> _from = new List<CBond.stBond>();
        List<CBond.stBond> _to = new List<CBond.stBond>();

        if (response.Sender != null)
        {
            for (int i = 0; i < response.Sender.Count; i++)
            {
                var send = new CBond.stBond();
                send.player = GetPlayerByTurn(response.Sender[i].UserId);
                send.dept = response.Sender[i].Price;
                _from.Add(send);
            }
        }

        if (response.Receiver != null)
        {
            for (int i = 0; i < response.Receiver.Count; i++)
            {
                var receiver = new CBond.stBond();
                receiver.player = GetPlayerByTurn(response.Receiver[i].UserId);
                receiver.dept = response.Receiver[i].Price;
                _to.Add(receiver);
            }
        }

        SingletonGO<AppMGR>.Instance.RequestToMakeBond(_from, _to, response.PayType, true);
    }

    /// <summary>
    /// Same bond building, from an already parsed toll-fee pay record.
    /// </summary>
    public void CreatePayRecord(CActionPvpTollFeeResult.ResponsePayTollFeeResult.PayRecordData payRecord)
    {
        List<CBond.stBond> _from = new List<CBond.stBond>();
        List<CBond.stBond> _to = new List<CBond.stBond>();

        if (payRecord.Sender != null)
        {
            for (int i = 0; i < payRecord.Sender.Count; i++)
            {
                var send = new CBond.stBond();
                send.player = GetPlayerByTurn(payRecord.Sender[i].UserId);
                send.dept = payRecord.Sender[i].Price;
                _from.Add(send);
            }
        }

        if (payRecord.Receiver != null)
        {
            for (int i = 0; i < payRecord.Receiver.Count; i++)
            {
                var receiver = new CBond.stBond();
                receiver.player = GetPlayerByTurn(payRecord.Receiver[i].UserId);
                receiver.dept = payRecord.Receiver[i].Price;
                _to.Add(receiver);
            }
        }
        SingletonGO<AppMGR>.Instance.RequestToMakeBond(_from, _to, payRecord.PayType, true);
    }

    #endregion

    #region PUBLIC FUNCTIONS

	/// <summary>
	/// Updates the counters and the board's turn display. A remaining-turns toast appears only when
	/// the turn number changed and three or fewer turns remain; a limit of 30 at turn 27 shows 3.
	/// The toast is recycled after five seconds.
	/// </summary>
	public void SetTurnAndPhaseCount( int turnCount, int phaseCount )
	{
		bool isNextTurnCount = TurnCurCount != turnCount;

		this.TurnCurCount = turnCount;
		this.PhaseCurCount = phaseCount;

		SingletonGO<LandMGR>.Instance.SetTurnCount(TurnCurCount, TurnLimitCount);

		// left is zero or negative at or past the limit, which still passes the check.
		int left = TurnLimitCount - TurnCurCount;
		// notice
		if(	isNextTurnCount && left <= 3)
		{
			UI_TurnCountToast toast = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "ui_notice_turn_count", "ui_notice_turn_count", true).GetComponent<UI_TurnCountToast>();
			toast.Init(left);
			InGamePoolManager.Recycle(toast.gameObject, 5.0f);
		}
	}

    /// <summary>
    /// Matches on UID; returns null when there is no player list or no match.
    /// </summary>
    public CPlayer GetPlayerByTurn(long id)
    {
        if (m_Players == null)
            return null;

        return m_Players.Find(item => item.UID == id);
    }

    /// <summary>
    /// Zero-based position in the asset ranking, or -1 when the ranking was never built or the
    /// player is not in it.
    /// </summary>
    public int GetPlayerRank(CPlayer player)
    {
        if (m_PlayerRankByAssets == null)
            return -1;

        return m_PlayerRankByAssets.IndexOf(player);
    }

    /// <summary>
    /// Every player is expected to have a HUD here.
    /// </summary>
    public void DisableTouchPlayerBars()
    {
        if (this.m_Players != null)
        {
            for (int i = 0; i < this.m_Players.Count; i++)
            {
                this.m_Players[i].HudInstance.DisableTouchPlayerBars();
            }
        }
    }
    

    /// <summary>
    /// Builds each network player's HUD bar; a fresh client also sets money from the room's user
    /// entries.
    /// </summary>
    private void SetupGuiPlayerBars()
    {
        if (this.m_Players == null)
            return;

        ResponseGameRoomInfo roomInfo = SingletonGO<AppMGR>.Instance.ResponseGameRoomInfo;

        for (int i = 0; i < this.m_Players.Count; i++)
        {
            SNetPlayer player = this.m_Players[i] as SNetPlayer;
            if (player == null)
                continue;

            player.SetupGuiPlayerBar();

            if (!UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
            {
                // Keep : in GameRoomInfo command
                for (int j = 0; j < roomInfo.Created.Users.Count; j++)
                {
                    ResponseGameRoomInfo.UserData user = roomInfo.Created.Users[j];
                    if (player.UID == user.Id)
                    {
                        player.SetMoney(user.Money);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reapplies owner, zero-based slot, icon and team to each HUD, for example after a character
    /// change.
    /// </summary>
    public void RefreshPlayerBar()
    {
        if (this.m_Players != null)
        {
            for (int i = 0; i < this.m_Players.Count; i++)
            {
                SNetPlayer player = this.m_Players[i] as SNetPlayer;

                if (player == null || player.HudInstance == null)
                    continue;

                player.HudInstance.M_CPlayer = player;
                player.HudInstance.setIndex((player.Order - 1), player);
                player.HudInstance.m_Icon.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(player.m_PlayerBarIconName);
                player.HudInstance.SetTeam(player.TeamValue);
            }
        }
    }

    /// <summary>
    /// Slot relative to the local user, wrapping around: with 4 players and the user at Order 3,
    /// Order 1 gives (1-3+4)%4 = 2 and Order 3 gives 0. Returns 0 when there are no players or no
    /// user.
    /// </summary>
    public int GetPlayerBarIdx(CPlayer player)
    {
        if (this.m_Players == null || this.m_Players.Count == 0 || this.userPlayer == null)
            return 0;

        return (player.Order - this.userPlayer.Order + this.m_Players.Count) % this.m_Players.Count;
    }

    /// <summary>
    /// Ignored while an NPC is active; otherwise spawns the hero event on the block with the given
    /// city index.
    /// </summary>
    public void SetNPCEvent(int blockIdx, int heroIdx)
    {
        if (this.NPC != null)
            return;

        CBlock landBlock = SingletonGO<LandMGR>.Instance.GetLandByCityIndex(blockIdx);
        if (landBlock != null)
        {
            landBlock.SpawnHeroEvent(heroIdx);
        }
    }

    /// <summary>
    /// Toasts localized string 116, formatted with the block's name.
    /// </summary>
    internal void NoticeHeroApperance(CBlock landBlock)
    {
        if(null == landBlock)
        {
            return;
        }

        string messageFormat = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 116);
        string message = string.Format(messageFormat, landBlock.Name);
        SingletonGO<ViewControllerMGR>.Instance.ShowToast(message);
    }

    /// <summary>
    /// Removes the active NPC and the hero event on the given city block.
    /// </summary>
    public void EndNPCEvent(int blockIdx)
    {
        if (this.NPC != null)
        {
            this.NPC.DespawnHeroEvent();
            this.NPC = null;
        }

        CBlock landBlock = SingletonGO<LandMGR>.Instance.GetLandByCityIndex(blockIdx);
        if (landBlock != null)
        {
            landBlock.DespawnHeroEvent();
        }
    }

    /// <summary>
    /// Only the local user's dice buttons gain the hero skill.
    /// </summary>
    public void AddHeroEvent(long userId, int heroIdx, int heroLevel, ItemUI_HeroSkillBtn.SKILLSTATE skillState)
    {
        if (userId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
        {
            SingletonGO<DiceMGR>.Instance.diceBtnUI.AddHeroSkill(heroIdx, heroLevel, skillState);
        }
    }

    /// <summary>
    /// Plays a three-second hero icon effect at the block and despawns any active NPC, then removes
    /// the block's hero event. The local user gains the NPC skill only when an NPC was active.
    /// </summary>
    public void AddNpcEvent(long userId, int blockIdx, int heroIdx, int heroLevel, ItemUI_HeroSkillBtn.SKILLSTATE skillState)
    {
        CBlock landBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(blockIdx);

        string name = "fx_hero_icon_get";
        string path = UnityHelper.Utility.CombinePath("effect", name);
        GameObject createdObject = UnityHelper.PoolManager.Spawn(path, name, landBlock.transform, true);

        createdObject.Recycle(3.0f);

        if (this.NPC != null)
        {
            this.NPC.DespawnHeroEvent();
            this.NPC = null;

            if (userId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
            {
                SingletonGO<DiceMGR>.Instance.diceBtnUI.AddNPCSkill(heroIdx, heroLevel, skillState);
            }
        }

        if (landBlock != null)
        {
            landBlock.DespawnHeroEvent();
        }
    }

    /// <summary>
    /// For each room user, stores start money and position in its net info, hides bankrupt players,
    /// groups players into teams keyed by TeamId, and sets position and energy. Afterwards it
    /// registers every team and writes each member's team value and HUD team.
    /// </summary>
    public void CreatePlayersByPacket()
    {
        ResponseGameRoomInfo info = SingletonGO<AppMGR>.Instance.ResponseGameRoomInfo;

        Dictionary<int, CTeam> tempTeamData = new Dictionary<int, CTeam>();

        for (int i = 0; i < info.Created.Users.Count; i++)
        {
            ResponseGameRoomInfo.UserData data = info.Created.Users[i];

            // 최초 재한된 금액 정보는 ReadToGo에서 옵니다.
            var netPlayerInfo = SingletonGO<AppMGR>.Instance.GetNetPlayerInfoById(data.Id);

            if(netPlayerInfo != null)
            {
                netPlayerInfo.StartMoneyIndex = data.Money;
                netPlayerInfo.StartPlayerPos = data.Pos;
            }

            CPlayer player = this.GetPlayerByTurn(data.Id);

            if (player != null)
            {
                // Money : 현재 갱신된 금액 도착은 GameRoomInfo에서 옵니다.
                if(UnityHelper.MonoSingleton<GameClient>.Instance.IsPlaying)
                {
                    // When joining a running game, money is set by a coroutine on the shared
                    // manager.
                    UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(player.WaitSetMoney(netPlayerInfo.StartMoneyIndex));
                }
                
                Debug.Log(string.Format("GameController.CreatePlayersByPacket() : Set Player - [Id] = {0}, [Position] = {1}", data.Id, data.Pos));

                SNetPlayer snPlayer = player as SNetPlayer;

                if (data.Bankrupt == 1)
                {
                    // 파산한 경우 
                    player.IsBankrupted = true;
                    player.gameObject.SetActive(false);

                    // A bankrupt local user sees the exit prompt only in games with more than two
                    // players that have not ended.
                    if (snPlayer.IsUserPlayer && m_Fsm.State != States.End && this.PlayerCount > 2)
                    {
                        SingletonGO<AppMGR>.Instance.ShowExitInVersusMode();
                    }
                }

                CTeam team = null;
                // The first member of a TeamId creates the team through TeamMGR, and later members
                // join it.
                if (tempTeamData.TryGetValue(data.TeamId, out team))
                {
                    if (team == null)
                    {
                        tempTeamData.Remove(data.TeamId);
                    }
                    else
                    {
                        team.Members.Add(player);
                    }
                }

                if (team == null)
                {
                    team = SingletonGO<TeamMGR>.Instance.RequestToCreateTeam(new List<CPlayer>() { player }, data.TeamId);
                    tempTeamData.Add(data.TeamId, team);
                }

                // The position index is recorded before SetPosByPacket applies the packet-held
                // position.
                snPlayer.PastLandPosIndex = data.Pos;

                // update position
                snPlayer.SetPosByPacket();

                // update owned energy
                snPlayer.SetEnergyStepByPacket();
            }

            // Runs once per user; before SetPlayerWithOrder has run, it leaves the ranking
            // unchanged.
            this.RefreshPlayersRankByAssets();
        }

        foreach (var item in tempTeamData)
        {
            CTeam team = item.Value;
            if (team.Members == null)
                continue;

            SingletonGO<TeamMGR>.Instance.RequestToAddTeam(team);

            for (int j = 0; j < team.Members.Count; j++)
            {
                CPlayer player = team.Members[j];
                if (player == null)
                    continue;

                player.TeamValue = item.Key;
                if (player.HudInstance != null)
                {
                    player.HudInstance.SetTeam(player.TeamValue);
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the order dictionary from AppMGR.PlayerInfos, skipping infos without a spawned
    /// player. Two infos with the same Order make Add throw.
    /// </summary>
    public void SetPlayerWithOrder()
    {
        this.m_dctPlayOrderWithPlayer = new Dictionary<int, CPlayer>();

        // 게임 순서 정보를 기존에 가지고 있던 정보에 삽입합니다.
        for (int i = 0; i < SingletonGO<AppMGR>.Instance.PlayerInfos.Count; ++i)
        {
            CNetPlayerInfo playerNetInfo = SingletonGO<AppMGR>.Instance.PlayerInfos[i];

            // Find player.
            CPlayer player = this.FindPlayer(playerNetInfo.UserId);
            if (player == null)
                continue;

            // 여러명의 플레이어가 있을 수 있으니 알맞는건 고름.
            this.m_dctPlayOrderWithPlayer.Add(playerNetInfo.Order, player);
        }
    }

    /// <summary>
    /// Moves every player back to its start land from the net infos.
    /// </summary>
    public void ReSetPlayers()
    {
        List<CNetPlayerInfo> netinfos = SingletonGO<AppMGR>.Instance.PlayerInfos;
        if (netinfos == null)
            return;

        foreach (CNetPlayer it in this.m_Players)
        {
            foreach (var i in netinfos)
            {
                if (it.UID == i.UserId)
                {
                    it.LocateOnLand(SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(i.StartPlayerPos));
                }
            }
        }
    }

    /// <summary>
    /// Creates one CNetPlayer per non-null player info and chooses the local viewpoint. Each player
    /// records its start money and is placed on its start land, and the ready-to-go order is
    /// applied last.
    /// </summary>
    private void SpawnPlayers()
    {
        this.m_Players = new List<CPlayer>();

        List<CNetPlayerInfo> playerInfos = SingletonGO<AppMGR>.Instance.PlayerInfos;
        for (int i = 0; i < playerInfos.Count; i++)
        {
            CNetPlayerInfo playerInfo = playerInfos[i];
            if (playerInfo == null)
                continue;

            CNetPlayer player = CPlayer.Create<CNetPlayer>(playerInfo.Index, playerInfo.CharacterId, playerInfo.Nickname, playerInfo.CharType, playerInfo.CostumeIdx);
            player.UID = playerInfo.UserId;
            player.NetPlayerInfo = playerInfo;
            player.TeamValue = playerInfo.Team;

            // 리플레이, 관전 모드는 첫 플레이어를 기준으로 합니다.
            if (UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode || UnityHelper.MonoSingleton<GameClient>.Instance.SpectorMode)
            {
                // In replay or spectator mode, the first spawned player becomes the viewpoint; it
                // is flagged as the user player only in replays.
                if (this.userPlayer == null)
                {
                    player.IsUserPlayer = UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode;
                    this.userPlayer = player;
                }
            }
            else if (playerInfo.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
            {
                player.IsUserPlayer = true;
                this.userPlayer = player;
            }

            player.transform.SetParent(this.transform);
            // Start money is whatever money the player has at creation.
            player.StartMoney = player.CurrentMoney;
            this.m_Players.Add(player);

            CBlock startBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(playerInfo.StartPlayerPos);
            player.LocateOnLand(startBlock);
        }

        this.SetPlayer();
    }

    /// <summary>
    /// Replaces each listed player with an object recreated from the old one. The old player is
    /// removed and recycled and the new one appended, so m_Players ends up in PlayerInfos order. A
    /// false activeValue hides the new players with zero scale.
    /// </summary>
    public void ChangePlayerChar(bool activeValue = true)
    {
        List<CNetPlayerInfo> playerInfos = SingletonGO<AppMGR>.Instance.PlayerInfos;
        for (int i = 0; i < playerInfos.Count; i++)
        {
            CNetPlayerInfo playerInfo = playerInfos[i];

            CPlayer oldPlayer = this.m_Players.Find((item) => { return (item as CNetPlayer).UID == playerInfo.UserId; });
            if (oldPlayer == null)
                continue;

            this.m_Players.Remove(oldPlayer);
            oldPlayer.gameObject.Recycle(0f);

            CNetPlayer player = CPlayer.ReCreate<CNetPlayer>(playerInfo.Index, playerInfo.CharacterId, playerInfo.Nickname, playerInfo.CharType, oldPlayer as CNetPlayer);
            player.UID = playerInfo.UserId;
            player.NetPlayerInfo = playerInfo;

            if (playerInfo.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
            {
                player.IsUserPlayer = true;
                this.userPlayer = player;
            }

            this.m_Players.Add(player);

            player.transform.localScale = activeValue ? Vector3.one : Vector3.zero;
            player.transform.SetParent(this.transform);

            CBlock startBlock = SingletonGO<LandMGR>.Instance.GetLandByBoardCoord(playerInfo.StartPlayerPos);
            player.LocateOnLand(startBlock);
        }
    }

    /// <summary>
    /// Lines the players up on the centre UI anchor by asset rank and plays happy for the winner
    /// and sad for the rest. It then waits for the last clip found (5 seconds by default) and
    /// recycles every player.
    /// </summary>
    private IEnumerator coResultCharacter(CPlayer winPlayer)
    {
        Camera uiCam = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();
        Camera mainCam = SingletonGO<CamMGR>.Instance.GetCurrentCam();

        if (uiCam == null || mainCam == null)
            yield break;

        float time = 5.0f;

        foreach (CPlayer player in this.m_Players)
        {
            player.CancelPolymorph();

            yield return new WaitForSeconds(0.1f);

            if (player.m_CharPan != null)
                player.m_CharPan.SetActive(false);

            EventAttach attachEvent = player.GetComponent<EventAttach>();
            if (attachEvent != null)
                attachEvent.RemoveAll();

            player.gameObject.SetActive(true);
            player.GetComponent<Rigidbody>().useGravity = false;
            player.GetComponent<CapsuleCollider>().enabled = false;

            // 순위에 따라 UI 위에 배치합니다.
            int rank = this.GetPlayerRank(player);
            // The row is centred on x 0 with 350 spacing: 4 players give -525 + 350·rank (-525,
            // -175, 175, 525), 3 give -350, 0, 350, and 2 give -175, 175.
            Vector3 pivotPos = new Vector3(this.m_Players.Count / 2 * -350 + (1 - this.m_Players.Count % 2) * 175, 0.0f, 0.0f);
            Vector3 destPos = pivotPos + new Vector3(350 * rank, -150.0f, 0.0f);

            foreach (Transform child in player.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            player.transform.parent = GameCommon.Anchor_Center;
            player.transform.localScale = Vector3.one * 50.0f;

            // Sets the position and checks again every 0.1 s until it holds.
            while (player.transform.localPosition != destPos)
            {
                player.transform.localPosition = destPos;
                yield return new WaitForSeconds(0.1f);
            }

            player.transform.localEulerAngles = Vector3.up * 180.0f;

            // 승자는 happy, 나머지는 sad 애니메이션을 재생합니다.
            Animation anim = player.GetComponent<Animation>();
            string clipName = (winPlayer == player) ? "happy" : "sad";

            foreach (AnimationState state in anim)
            {
                if (state.clip.name.Equals(clipName))
                {
                    anim.Play(clipName);
                    // time ends as the length of the last matched clip, used for the single wait
                    // below.
                    time = state.clip.length;
                    break;
                }
            }

            player.enabled = false;
        }

        yield return new WaitForSeconds(time);

        foreach (CPlayer player in this.m_Players)
        {
            player.gameObject.Recycle(0f);
        }

        yield return null;
    }

    /// <summary>
    /// 0 before SpawnPlayers runs.
    /// </summary>
    public int PlayerCount
    {
        get
        {
            return (this.m_Players != null) ? this.m_Players.Count : 0;
        }
    }

    public int GetPlayerIndex(CPlayer player)
    {
        if (this.m_Players == null || this.m_Players.Contains(player) == false)
            return -1;

        return this.m_Players.IndexOf(player);
    }

    public List<CPlayer> Players
    {
        get
        {
            return this.m_Players;
        }
    }

    /// <summary>
    /// Null for out-of-range indices.
    /// </summary>
    public CPlayer GetPlayerByIndex(int index)
    {
        if (this.m_Players == null || index < 0 || index >= this.m_Players.Count)
            return null;

        return this.m_Players[index];
    }

    /// <summary>
    /// Unlike GetPlayerByTurn, ids of 0 or below always return null.
    /// </summary>
    public CPlayer GetPlayerById(long playerId)
    {
        if (this.m_Players == null)
            return null;

        if (this.m_Players.Count <= 0)
            return null;

        if (playerId <= 0)
            return null;

        return this.m_Players.FirstOrDefault((target) => { return target.UID == playerId; });
    }

    public CNetPlayer CurrentPlayer
    {
        get
        {
            return this.m_CurPlayer;
        }
    }

	/// <summary>
	/// Rebuilds the ranking from the order dictionary's players and sorts it with
	/// sortPlayerAssetDescendingHelper; without the dictionary, the previous ranking (or null)
	/// stays.
	/// </summary>
	public void RefreshPlayersRankByAssets()
    {
        if (this.m_Players == null)
            return;

        if (this.m_dctPlayOrderWithPlayer != null && this.m_dctPlayOrderWithPlayer.Count > 0)
        {
            this.m_PlayerRankByAssets = new List<CPlayer>();

            foreach (var item in this.m_dctPlayOrderWithPlayer)
            {
                CPlayer player = item.Value;
                this.m_PlayerRankByAssets.Add(player);
            }
            this.m_PlayerRankByAssets.Sort(new sortPlayerAssetDescendingHelper());
        }
    }

    /// <summary>
    /// Registers the full set of game packet handlers once per controller; the flag is set only
    /// after all of them are added.
    /// </summary>
    public void AddPacketEventListener()
    {
        if (this.onlyOncePacketListener)
            return;

        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_COMMON, this.OnCommonServerError);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_CONNECT, this.OnConnectServerError);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, this.OnReconnectServerError);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_UPDATEHEROESINFO_S2C, this.UpdateHeroesInfoRecv);

        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.TSA_RES_PROGRESS_S2AC, this.ProgressRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.TC_RES_PASSTURN_S2AC, this.PassTurnRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.TC_PASS_TURNRESULT_S2AC, this.TurnResultRecv);

        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_APPEARHERO_S2AC, this.AppearHeroRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_CHARCHANGE_S2AC, this.CharChangeRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_DISAPPEARHERO_S2AC, this.DisappearHeroRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_ADDHERO_S2AC, this.AddHeroRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.CA_USE_S2AC, this.UseSkillResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.TSA_DICERESULT_S2AC, this.DiceResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_PLAYERMOVE_S2AC, this.PlayerMoveRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.UPDATEGAMESTATE_S2AC, this.UpdateGameStateRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_RES_BUYLAND_S2AC, this.ResBuyLandRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_LANDBUY_RESULT_S2AC, this.LandBuyResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_LANDSELL_S2AC, this.LandSellRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_LANDSELL_RESULT_S2AC, this.LandSellResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_RES_PAYTOLLFEE_S2AC, this.PayTollFeeRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_PAY_TOLLFEERESULT_S2AC, this.TollFeeResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_RES_TAKEOVER_S2AC, this.TakeOverRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_TAKEOVER_RESULT_S2AC, this.TakeOverResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_LANDCHANGE_S2AC, this.LandChangeRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_SELECT_TARGET_S2AC, this.SelectTargetRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_SELECT_TARGETRESULT_S2AC, this.SelectTargetResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.VA_EVENTACTION_S2AC, this.EventActionRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_ADDBLOCKOBJECT_S2AC, this.AddBlockObjectRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_ACTBLOCKOBJECT_S2AC, this.ActBlockObjectRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_REMOVEBLOCKOBJECT_S2AC, this.RemoveBlockObjectRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_AUTO_PLAY_S2AC, this.AutoPlayRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_EMOTICON_S2AC, this.EmoticonRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_NOTIFICATIONSTRING_S2AC, this.NotificationStringRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_SELECT_LANDINFO_S2C, this.ShowBlockInfo);

        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_INGAME_MESSAGE_S2AC, this.InGameMessageStoC);
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(H_SERVERPACKET.GA_MESSAGE_S2C, this.MessageStoC);

        // 게임내 미션 조건 달성 알림
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.INGAME_MISSION, this.MissonAlertRecv);

        // 캐릭터 선택
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL, this.SelectCharSkillRecv);
        // 게임내 재접속한 유저의 패킷
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM, this.RecvSelectCharSkillConfirm);
        // 캐릭터 선택 완료
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_FINISH, this.SelectCharSkillFinishRecv);

        // 무도의 아이템 캐릭터 선택
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR, this.SelectReqMudoCharRecv);
        // 게임내 재접속한 유저의 패킷
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR_CONFIRM, this.RecvSelectMudoCharConfirm);
        // 캐릭터 선택 완료
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR_FINISH, this.SelectMudoCharFinishRecv);
        
        // 게임내 긴급 공지
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.INGAME_MESSAGE, this.InGameEmergencyMessageRecv);

        // game end
        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_END, this.GameEndRecv);

        UnityHelper.MonoSingleton<GameClient>.Instance.AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, this.OnGameRoomConfigInfo);

        this.onlyOncePacketListener = true;
    }

    /// <summary> 현재 Controller가 가지는 Packet 이벤트 처리를 모두 제거합니다. </summary>
    private void UnregisterPacketListeners()
    {
        // There is nothing to remove when GameClient is null.
        if(UnityHelper.MonoSingleton<GameClient>.Instance == null)
        {
            return;
        }

        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_COMMON, this.OnCommonServerError);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_CONNECT, this.OnConnectServerError);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, this.OnReconnectServerError);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_UPDATEHEROESINFO_S2C, this.UpdateHeroesInfoRecv);

        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.TSA_RES_PROGRESS_S2AC, this.ProgressRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.TC_RES_PASSTURN_S2AC, this.PassTurnRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.TC_PASS_TURNRESULT_S2AC, this.TurnResultRecv);

        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_APPEARHERO_S2AC, this.AppearHeroRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_CHARCHANGE_S2AC, this.CharChangeRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_DISAPPEARHERO_S2AC, this.DisappearHeroRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_ADDHERO_S2AC, this.AddHeroRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.CA_USE_S2AC, this.UseSkillResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.TSA_DICERESULT_S2AC, this.DiceResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_PLAYERMOVE_S2AC, this.PlayerMoveRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.UPDATEGAMESTATE_S2AC, this.UpdateGameStateRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_RES_BUYLAND_S2AC, this.ResBuyLandRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_LANDBUY_RESULT_S2AC, this.LandBuyResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_LANDSELL_S2AC, this.LandSellRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_LANDSELL_RESULT_S2AC, this.LandSellResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_RES_PAYTOLLFEE_S2AC, this.PayTollFeeRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_PAY_TOLLFEERESULT_S2AC, this.TollFeeResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_RES_TAKEOVER_S2AC, this.TakeOverRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_TAKEOVER_RESULT_S2AC, this.TakeOverResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_LANDCHANGE_S2AC, this.LandChangeRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_SELECT_TARGET_S2AC, this.SelectTargetRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_SELECT_TARGETRESULT_S2AC, this.SelectTargetResultRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.VA_EVENTACTION_S2AC, this.EventActionRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_ADDBLOCKOBJECT_S2AC, this.AddBlockObjectRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_ACTBLOCKOBJECT_S2AC, this.ActBlockObjectRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_REMOVEBLOCKOBJECT_S2AC, this.RemoveBlockObjectRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_AUTO_PLAY_S2AC, this.AutoPlayRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_EMOTICON_S2AC, this.EmoticonRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_NOTIFICATIONSTRING_S2AC, this.NotificationStringRecv);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_SELECT_LANDINFO_S2C, this.ShowBlockInfo);

        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_INGAME_MESSAGE_S2AC, this.InGameMessageStoC);
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(H_SERVERPACKET.GA_MESSAGE_S2C, this.MessageStoC);

        // 게임내 미션 조건 달성 알림
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.INGAME_MISSION, this.MissonAlertRecv);

        // 캐릭터 선택
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL, this.SelectCharSkillRecv);
        // 게임내 재접속한 유저의 패킷
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_CONFIRM, this.RecvSelectCharSkillConfirm);
        // 캐릭터 선택 완료
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_CHAR_SKILL_FINISH, this.SelectCharSkillFinishRecv);

        // 무도의 아이템 캐릭터 선택
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR, this.SelectReqMudoCharRecv);
        // 게임내 재접속한 유저의 패킷
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR_CONFIRM, this.RecvSelectMudoCharConfirm);
        // 캐릭터 선택 완료
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.SELECT_MUDOCHAR_FINISH, this.SelectMudoCharFinishRecv);

        // 게임내 긴급 공지
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.INGAME_MESSAGE, this.InGameEmergencyMessageRecv);

        // 게임 종료
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_END, this.GameEndRecv);

        // 게임 방정보 최신화 패킷.
        UnityHelper.MonoSingleton<GameClient>.Instance.RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_CONFIG_INFO, this.OnGameRoomConfigInfo);
    }

    /// <summary>
    /// Closes the block info view and recycles the player info view if either is open.
    /// </summary>
    public void CloseInfoUI()
    {
		var tempViewController = SingletonGO<ViewControllerMGR>.Instance.FindViewController( typeof(UI_BlockInfo) );

		if(tempViewController != null)
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController ( tempViewController, true);

		tempViewController = SingletonGO<ViewControllerMGR>.Instance.FindViewController( typeof(MainUI_PlayerInfo) );
		if( tempViewController != null)
			InGamePoolManager.Recycle(tempViewController.gameObject);
    }
    
    /// <summary>
    /// Destroys any previous popup immediately, loads a new one under popupRootTransform on the
    /// PopupUI layer, and wires only the OK callback.
    /// </summary>
    public UI_CommonPopup ShowMessageBox(string title, string text, UI_CommonPopup.DelOk callback)
    {
        if (PopupInstance != null)
        {
            DestroyImmediate(PopupInstance.gameObject);
            PopupInstance = null;
        }

        GameObject obj = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup"), "UI_CommonPopup", popupRootTransform);
        obj.SetLayer(LayerMask.NameToLayer("PopupUI"));

        UI_CommonPopup com = obj.GetComponent<UI_CommonPopup>();

        if (com != null)
        {
            com.Init(title, text);
            com.InitDelegate(callback, null);
        }

        PopupInstance = com;

        return com;
    }

    /// <summary>
    /// Same, with both OK and cancel callbacks.
    /// </summary>
    public UI_CommonPopup ShowMessageBox(string title, string text, UI_CommonPopup.DelOk delOk, UI_CommonPopup.DelCancel delCancel)
    {
        if (PopupInstance != null)
        {
            DestroyImmediate(PopupInstance.gameObject);
            PopupInstance = null;
        }

        GameObject obj = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_CommonPopup"), "UI_CommonPopup", popupRootTransform);
        obj.SetLayer(LayerMask.NameToLayer("PopupUI"));

        UI_CommonPopup com = obj.GetComponent<UI_CommonPopup>();

        if (com != null)
        {
            com.Init(title, text);
            com.InitDelegate(delOk, delCancel);
        }

        PopupInstance = com;

        return com;
    }

    /// <summary>
    /// Sends the typed cheat command and clears the field; live builds ignore it.
    /// </summary>
    public void OnCheatSubmit()
    {
        if (AppSettings.Instance.IsLive == false)
        {
            PacketSend.Cheat(this.cheatInput.value);
            this.cheatInput.value = string.Empty;
        }
    }

    #endregion
    /// <summary>
    /// Picks the result effect by user count: 2 uses a challenge variant or a pooled one, 3 has its
    /// own, and 4 has one only in team PvP. Other counts return null.
    /// </summary>
    private dalmeTra.BlueMarbleM.Client.Fx_GameResult LoadFxResult(int userCount)
    {
        Fx_GameResult fxResult = null;

        switch (userCount)
        {
            case 2:
                if(this.Mode.Equals(GameMode.Challenge))
                {
                    GameObject go_GameResult2 = ComUtils.AssetBundles.InstantiateGameUI("ui_game_result_character_chall", null);
                    fxResult = go_GameResult2.GetComponent<Fx_GameResult>();
                }
                else
                {
                    string path_GameResult2 = "ui_game_result_character2";
                    string bundlePath = UnityHelper.Utility.CombinePath(Global.AssetBundlePathes.Ui_Prefab, path_GameResult2);
                    
                    var go_GameResult2 = InGamePoolManager.SpawnUI(bundlePath, path_GameResult2, path_GameResult2, true);
                    fxResult = go_GameResult2.GetComponent<Fx_GameResult>();
                }
                break;

            case 3:
                GameObject go_GameResult3 = ComUtils.AssetBundles.InstantiateGameUI("ui_game_result_character3", null);
                fxResult = go_GameResult3.GetComponent<Fx_GameResult>();
                break;

            case 4:
                if (SingletonGO<TeamMGR>.Instance.isTeamPVP)
                {
                    GameObject go_GameResult = ComUtils.AssetBundles.InstantiateGameUI("ui_game_result_character_team", null);
                    fxResult = go_GameResult.GetComponent<Fx_GameResult>();
                }
                break;
        }

        return fxResult;
    }
    
	/// <summary>
	/// Default limit, used until GameRoomInfo sets the room's TurnCount.
	/// </summary>
	private int m_TurnLimitCount = 30;
	private int m_PhaseCurCount;
	private int m_TurnCurCount;
    private int m_FirstPhaseTurnEnd;
    private int m_SecondPhaseTurnEnd;
    private int minusPoint;

    /// <summary>
    /// Battle index from the end packet, used for the reward request; -1 until then.
    /// </summary>
    private int battleIdx = -1;
    /// <summary>
    /// In both arrays, index 0 is the team channel and index 1 the room-wide channel.
    /// </summary>
    private string[] VoiceChannelNameArray = new string[2];
    private List<CPlayer>[] VoiceChannelPlayerArray = new List<CPlayer>[2];

    /// <summary>
    /// Start replaces it with the table's in-game speed.
    /// </summary>
    private float defaultTimeScale = 1.0f;
    private int rankInThisGame = -1;
}
