/*
 * Drives a lobby popup that guides the player through PvP arenas. Choosing an entry in a scroll
 * list of arena stage levels or rotation maps fills a map section, a reward section, and an arena
 * section of start points, historic sites and NPC heroes. CreateContents reads the intent and
 * calls SetArenaKinds, whose row callback auto-selects the initial row through OnClickArena.
 * OnClickArena picks map-type toggles by server weekday, then calls OnClickMapTypeToggle
 * (SetMapInfo plus the SetArenaInfo coroutine) and SetRewardInfo. The highlighted sprite and
 * label, the selected order index and the stage-map list are shared across these calls, and clicks
 * reach handlers through EventDelegate bindings made by method name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;

using static ComUtils;
using DG.Tweening;
using static dalmeTra.BlueMarbleM.Client.Global;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// Guide view controller; most public fields are scene references wired in the inspector, and
	/// the private fields hold selection and layout state between clicks.
	/// </summary>
	public sealed class LobbyUI_PvpMenu_GuideInfo : ViewController
	{
		public UIEventTrigger m_EventTriClose;
		public UIRecycleListScroll m_ArenaListScroll;

		public UIRecycleListScroll	 m_StartPointListScroll;
		public UIItemDisplayInfo	 m_StartPointUIItemDisplayInfo;
		public Transform			 m_StartPointObjParent;
		public Transform			 m_StartRootTransform;

		public UIRecycleListScroll		 m_HistoricSiteListScroll;
		public UIItemDisplayInfo		 m_HistoricSiteUIItemDisplayInfo;
		public Transform				m_HistoricSiteObjParent;
		public Transform				m_HistoricSiteRootTransform;

		public UIRecycleListScroll		 m_HeroEventListScroll;
		public UIItemDisplayInfo		m_HeroEventUIItemDisplayInfo;
		public Transform				m_HeroEventObjParent;
		public Transform				m_HeroEventRootTransform;

		public UIStoryDisplayInfo		m_Tooltip;
		public UILabel					m_EmptyHeroLabel;

		/// <summary>
		/// Section roots switched by OnClickToggle, indexed by toggle index; SetupViews also moves
		/// element 0, so the list must hold at least one entry before Start runs.
		/// </summary>
		public List<GameObject>			TypeRootObjList = null;

		/// <summary>
		/// Detail panel for a clicked block or block event; BackButton closes it before it closes
		/// the whole view.
		/// </summary>
		public UIBlockDisplayInfo		BlockDisplayInfo = null;

		/// <summary>
		/// Widgets of the map section, filled by SetMapInfo each time a map is chosen.
		/// </summary>
		[System.Serializable]
		public class MapInfo
		{
			public UILabel MapName;
			public UITexture GuideMapTexture;
			public UIRecycleListScroll BlockListScroll;
			public UILabel MapSizeLabel;
		}
		/// <summary>
		/// Reward section; the three display lists are reusable pools that only grow, and each
		/// grid's row count positions the section below it.
		/// </summary>
		[System.Serializable]
		public class RewardInfo
		{
			public UICharacterDisplayInfo CharacterPrefab;
			public UIOopartsDisplayInfo OopartsPrefab;
			public UIItemDisplayInfo HeroPiecePrefab;

			public UIScrollView RewardScrollview;
			public UIGrid CharGrid;
			public UIGrid OopartGrid;
			public UIGrid HeroGrid;

			public Transform CharacterTrans;
			public Transform OopartTrans;
			public Transform HeroPieceTrans;

			/// <summary>
			/// Pools are indexed in step with the reward lists passed to the SetReward methods, so
			/// entry i shows reward i.
			/// </summary>
			public List<UICharacterDisplayInfo> CharacterList = new List<UICharacterDisplayInfo>();
			public List<UIOopartsDisplayInfo> OopartsList = new List<UIOopartsDisplayInfo>();
			public List<UIItemDisplayInfo> HeroPieceList = new List<UIItemDisplayInfo>();
		}
		public MapInfo m_MapInfo;
		public RewardInfo m_RewardInfo;

		public GameObject m_TypeToggleRootObj;
		public List<UIToggle> m_MapTypeToggleList;
		public List<GameObject> m_TodayObjList;

		public UILabel m_TitleLabel;
		public UIPanel m_ArenaInfoPanel;
		public Transform m_InfoRootTrans;
		public GameObject m_MapInfoObj;
		public GameObject m_RewardInfoObj;

		/// <summary>
		/// World position of the tooltip, captured once in CreateContents.
		/// </summary>
		private Vector3 m_TooltipStartPosition;
		/// <summary>
		/// Order index (stage level or rotation order) of the selected arena row; recycled rows
		/// compare against it to restore their highlight.
		/// </summary>
		private int m_SelectIdx = 0;
		/// <summary>
		/// Transform of the row whose order equals nInitOrderIdx; MoveScroll waits until a scroll
		/// callback sets it.
		/// </summary>
		private Transform m_FirstTransform;
		/// <summary>
		/// Background sprite of the highlighted row; it stays null until the first auto-selection,
		/// and OnClickArena dereferences it and m_PreSelectLabel, so both must be set before any
		/// click.
		/// </summary>
		private UISprite m_PreSelectSprite;
		private UILabel m_PreSelectLabel;

		// Hero List
		private Vector3 StartPos;
		private Vector3 endPos;
		/// <summary>
		/// Per-frame scroll tracking used only by MoveTooltip: StartValueY is the clamped tooltip
		/// height and resetValueY is the unclamped running total.
		/// </summary>
		private float Distance;
		private float StartValueY;
		private float resetValueY;
		/// <summary>
		/// Index into TypeRootObjList of the section currently shown; starts at 0.
		/// </summary>
		private int PreIndex;

		/// <summary>
		/// Stage-map rows for the selected stage level, filled in OnClickArena outside today's-map
		/// mode and indexed by map-type toggle index in OnClickMapTypeToggle.
		/// </summary>
		private List<CPvpStageMapInfo> PvpStageMapInfoList = null;

		/// <summary>
		/// Value of the "toggleidx" intent; 0 sets rows up through the map-info helper, any other
		/// value through the reward-info helper.
		/// </summary>
		private int ToggleIdx = 0;

		/// <summary>
		/// Copy of the today's-map setting taken in CreateContents; it hides the type toggles and
		/// shows maps by rotation order.
		/// </summary>
		private bool bUseTodayMap = false;
		/// <summary>
		/// True lists arena stage levels; false lists rotation maps.
		/// </summary>
		private bool bUseArenaKind = false;

		/// <summary>
		/// Order index auto-selected when the list is built; SetArenaKinds resets it to 1 before
		/// looking up the real value.
		/// </summary>
		private int nInitOrderIdx = 0;
		/// <summary>
		/// Map index taken from the "curMapIdx" intent; used only when maps are listed.
		/// </summary>
		private int nCurMapIdx = 0;

        /// <summary>
        /// Argument dictionary shared by the detail popups; each handler clears it before
        /// refilling, and the same instance is handed to the popup.
        /// </summary>
        Dictionary<string, object> dic = new Dictionary<string, object>();

		/// <summary>
		/// Places the lobby top menu two depth steps below this view's panel.
		/// </summary>
		void Start()
		{
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( this.RootView.GetComponent<UIPanel>().depth - 2 );

			bool todaysMapSystem = AppMGR.Instance.UseTodaysMapSystem;
			SetupViews( todaysMapSystem );
		}
		/// <summary>
		/// Two fixed layouts: with today's maps the map and reward blocks are hidden and the arena
		/// panel grows from 470.6 to 554.1 high to fill their space.
		/// </summary>
		private void SetupViews( bool useTodaysMapSystem )
		{
			if ( useTodaysMapSystem )
			{
				this.TypeRootObjList[0].transform.localPosition = new Vector3( 0.0f, -3.0f, 0.0f );
				this.m_ArenaInfoPanel.SetRect( 0f, -37f, 910f, 554.1f );
				this.m_ArenaInfoPanel.transform.localPosition = new Vector3( 0.0f, -31.0f, 0.0f );

				this.m_InfoRootTrans.localPosition = Vector3.zero;
				this.m_MapInfoObj.SetActive( false );
				this.m_RewardInfoObj.SetActive( false );
			}
			else
			{
				this.TypeRootObjList[0].transform.localPosition = new Vector3( 0.0f, -85.0f, 0.0f );
				this.m_ArenaInfoPanel.SetRect( 0f, 0f, 910f, 470.6f );
				this.m_InfoRootTrans.localPosition = new Vector3( 0.0f, -36.0f, 0.0f );
				this.m_MapInfoObj.SetActive( true );
				this.m_RewardInfoObj.SetActive( true );
				this.m_ArenaInfoPanel.transform.localPosition = new Vector3( 0.0f, 13.0f, 0.0f );
			}
		}

		/// <summary>
		/// Re-applies the top-menu depth when this view becomes active again after a view above it
		/// closes.
		/// </summary>
		public override void OnResume()
		{
			//! 뒤로가기 종료시 Depth 설정
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( this.RootView.GetComponent<UIPanel>().depth - 2 );
		}

		/// <summary>
		/// Reads the intent, sets the title and listing mode, shows the section for the toggle
		/// index, then builds the arena list, which also performs the first selection.
		/// </summary>
		public override void CreateContents()
		{
			m_StartPointUIItemDisplayInfo.nameLabel.text		= SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 380);
			m_HistoricSiteUIItemDisplayInfo.nameLabel.text		= SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 381);
			m_HeroEventUIItemDisplayInfo.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 382);

			// Kept before any movement so the tooltip can be placed relative to its authored spot.
			m_TooltipStartPosition = m_Tooltip.transform.position;

			/// 오늘의 맵 설정
			bUseTodayMap = AppMGR.Instance.UseTodaysMapSystem;
			bUseArenaKind = true;

			nCurMapIdx = 0;
			// Intent values are unboxed with an (int) cast, so they must be stored as boxed ints.
			int nIntentIdx = 0;
			if ( Intent.ContainsKey("toggleidx"))
			{
				nIntentIdx = (int)Intent["toggleidx"];
			}
			if ( Intent.ContainsKey("curMapIdx") )
			{
				nCurMapIdx = (int)Intent["curMapIdx"];
			}

			string titleString = string.Empty;
			// Example: toggleidx 1 lists arena stages under one title; any other value with
			// today's maps on lists rotation maps, and with them off still lists stages.
			if ( nIntentIdx == 1 )
			{
				titleString = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 348);
				bUseArenaKind = true;
			}
			else
			{
				titleString = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 103);

				if (bUseTodayMap)
				{
					bUseArenaKind = false;
				}
			}
			m_TitleLabel.text = titleString;
			this.ToggleIdx = nIntentIdx;
			// Must follow the assignment to ToggleIdx, which the row setup reads.
			OnClickToggle(ToggleIdx);

			// The type toggles show only without today's maps, and the title only with them.
			m_TypeToggleRootObj.SetActive( !this.bUseTodayMap );
			this.m_TitleLabel.gameObject.SetActive(bUseTodayMap);

			// Builds the list last, so the flags set above decide how every row and the first
			// selection are drawn.
			SetArenaKinds( );

			AllowBackKey = true;

			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ArenaDetailPopUp();
		}

		public void OnClickCloseView()
		{
			BackButton();
		}
		/// <summary>
		/// Outside today's-map mode it acts only when the toggle firing the event is being switched
		/// on, so the matching off event of the other toggle does not swap sections.
		/// </summary>
		public void OnClickToggle(int idx)
		{
			if( this.bUseTodayMap || ( UIToggle.current != null && UIToggle.current.value == true ) )
			{
				// Hides the previous section before showing the new one; if idx equals PreIndex
				// the section is turned off and back on.
				TypeRootObjList[this.PreIndex].SetActive(false);
				this.PreIndex = idx;

				TypeRootObjList[idx].SetActive(true);
			}
		}
		/// <summary>
		/// Collects the order keys for the arena list, chooses the initial key, and binds the
		/// scroll callback that draws each row and wires its click.
		/// </summary>
		public void SetArenaKinds( )
		{
			// Data Setting
			int userPvpInfoTrophyMin = SingletonGO< UserAccount >.Instance.UserPvpInfo[0].ptBattle;
			// Trophy count floored at 300 for the stage lookup; for example 120 trophies look up
			// the stage for 300.
			userPvpInfoTrophyMin = Mathf.Max( userPvpInfoTrophyMin, 300 );

			CPvpChaperInfo			pvpChapterInfo		= SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID( SingletonGO<AppMGR>.Instance.PvpInfo.chapterId );
			CPvpStageInfo			CurrentpPvpStageInfo	= SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId( pvpChapterInfo.ChapterID, userPvpInfoTrophyMin );

			// 스크롤리스트 초기화
			List<int> nKindOrders = new List<int>();
			int nKindCnt = 0;
			this.nInitOrderIdx = 1;

			// Map mode: keys are each map's RotationOrder, and the initial key is the rotation
			// order of the intent map, or 1 if no map has that index.
			if ( !this.bUseArenaKind )
			{
				CPvpMapInfo pvpMapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromMapIdx( nCurMapIdx );
				if ( pvpMapInfo != null )
				{
					this.nInitOrderIdx = pvpMapInfo.RotationOrder;
				}

				List<CPvpMapInfo> pvpMapList = SingletonGO<TableMGR>.Instance.PvpMapInfoData.Value;
				foreach( CPvpMapInfo map in pvpMapList )
				{
					nKindOrders.Add(map.RotationOrder);
				}
			}
			else
			{
				// Stage mode: keys are the chapter's stage levels, skipping level 0 and stages
				// switched off for the current service target, and the initial key is the player's
				// current stage level.
				this.nInitOrderIdx = CurrentpPvpStageInfo.StageLV;

				List < CPvpStageInfo > pvpInfoList = SingletonGO< TableMGR >.Instance.GetPvpStageInfoListByChapterId( pvpChapterInfo.ChapterID );

				foreach( CPvpStageInfo pvpInfo in pvpInfoList )
				{
					if ( pvpInfo.StageLV == 0 || !pvpInfo.GetOnOff( AppSettings.Instance.ServiceTarget) )
					{
						continue;
					}
					nKindOrders.Add(pvpInfo.StageLV);
				}
			}

			nKindCnt = nKindOrders.Count;
			// Caps the rows the recycle scroll creates at the number of keys.
			this.m_ArenaListScroll.m_MaxCreateRow	= nKindCnt;

			// Runs for each row the scroll creates or recycles; sequence indexes nKindOrders, and
			// the count check skips drawing when the list is empty.
			UIRecycleListScroll.OnInitializeItem	onInit =
			(uiItem, sequence) =>
			{
				if(nKindCnt > 0)
				{
					int kindOrder = nKindOrders[ sequence ];
					SetupMapScrollItemView( uiItem as UIArenaMapDisplayInfo, sequence, pvpChapterInfo, CurrentpPvpStageInfo, kindOrder );

					SetupArenaMapsScrollEvents( uiItem, kindOrder );
				}
			};
			m_ArenaListScroll.onInitializeItem= onInit;
			m_ArenaListScroll.Init( nKindCnt, true);

		}
		/// <summary>
		/// Binds a row click to OnClickArena by method name; the four parameters are set by
		/// position and must stay in its order: row transform, order key, background sprite, level
		/// label.
		/// </summary>
		private void SetupArenaMapsScrollEvents( UIItemDisplayInfo uiItem, int nKindOrder )
		{
			var onClick = new EventDelegate( this, "OnClickArena" );
			EventDelegate.Parameter p0 = new EventDelegate.Parameter();
			p0.obj		= uiItem.transform;
			p0.expectedType	= typeof( Transform );
			EventDelegate.Parameter p1	= new EventDelegate.Parameter();
			p1.value					= nKindOrder;
			p1.expectedType				= typeof( CPvpStageInfo );
			EventDelegate.Parameter p2	= new EventDelegate.Parameter();
			p2.value = uiItem.gradeSpriteBg;
			p2.expectedType = typeof(UISprite);
			EventDelegate.Parameter p3	= new EventDelegate.Parameter();
			p3.value = uiItem.levelLabel;
			p3.expectedType = typeof(UILabel);
			onClick.parameters[0] = p0;
			onClick.parameters[1] = p1;
			onClick.parameters[2] = p2;
			onClick.parameters[3] = p3;

			// Recycled rows are initialised again, so clearing first keeps a single handler per
			// row.
			uiItem.uiEventTrigger.onClick.Clear();
			uiItem.uiEventTrigger.onClick.Add( onClick );
		}
		/// <summary>
		/// Draws one arena row, then sets its highlight: a recycled row whose key is the selected
		/// one is lit again, and the row with the initial key performs the first selection when
		/// nothing is selected yet.
		/// </summary>
		private void SetupMapScrollItemView( UIArenaMapDisplayInfo uiItem, int sequence, CPvpChaperInfo pvpChapterInfo, CPvpStageInfo CurrentpPvpStageInfo, int nOrderIdx )
		{
			if( pvpChapterInfo == null )
				return;

			// Starts from the unselected label colour; the selected colour is applied further down
			// when the row is highlighted.
			uiItem.levelLabel.color = new Color32(13, 37, 53, 255);

			if ( this.bUseArenaKind )
			{
				// Stage mode shows the stage level and the minimum trophies for the service
				// target, formatted into the localised trophy string.
				CPvpStageInfo pvpStageInfo	= SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageLevel( pvpChapterInfo.ChapterID, nOrderIdx );

				int		nStageLevel			= pvpStageInfo.StageLV;
					
				uiItem.ExpLabel.text		= nStageLevel.ToString();

				uiItem.levelLabel.text		= SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144);//레벨
				string	wearLabel			= SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 379);//"{0}트로피"
				string	trophyMinLabel		= pvpStageInfo.GetTrophyMin(AppSettings.Instance.ServiceTarget).ToString();
				uiItem.wearLabel.text		= string.Format(wearLabel, trophyMinLabel);//해당 트로피
			}

			bool todaysMapSystem = AppMGR.Instance.UseTodaysMapSystem;

			// Both helpers reset the background to the off sprite, so they must run before the
			// highlight checks below.
			if ( this.ToggleIdx != 0 )
			{	
				SetupMapScrollItemViewWhenShowRewardInfo( uiItem, sequence, nOrderIdx );
			}
			else
			{
				SetupMapScrollItemViewWhenShowMapInfo( uiItem, sequence, nOrderIdx );
			}			

			if ( this.m_SelectIdx == nOrderIdx )
			{
				// Requiring an existing selection keeps a row from lighting up just because its
				// key equals the starting m_SelectIdx of 0.
				if ( this.m_PreSelectSprite != null )
				{
					uiItem.gradeSpriteBg.spriteName		= "btn_Rounded_on";

					this.m_PreSelectSprite				= uiItem.gradeSpriteBg;
					this.m_PreSelectLabel				= uiItem.levelLabel;

					uiItem.levelLabel.color				= new Color32(126, 72, 8, 255);
				}
			}
			else
			{
				if ( nOrderIdx == this.nInitOrderIdx )
				{
					this.m_FirstTransform = uiItem.transform;

					// Only the first row reaching here selects; the sprite and label are stored
					// before OnClickArena, which turns the stored sprite off and the same sprite
					// on, so it ends lit.
					if ( this.m_PreSelectSprite == null )
					{
						uiItem.gradeSpriteBg.spriteName = "btn_Rounded_on";

						this.m_PreSelectSprite = uiItem.gradeSpriteBg;
						this.m_PreSelectLabel = uiItem.levelLabel;

						uiItem.levelLabel.color = new Color32(126, 72, 8, 255);

						OnClickArena( m_FirstTransform, nOrderIdx, m_PreSelectSprite, m_PreSelectLabel );
					}
				}
			}
		}
		/// <summary>
		/// Shows either the map-name or the arena-name object and fills the name: in map mode by
		/// rotation order with the level text "MAP", in stage mode by chapter and stage level.
		/// </summary>
		private void SetupMapScrollItemViewWhenShowMapInfo( UIArenaMapDisplayInfo uiItem, int sequence, int nOrderIdx )
		{
			if ( uiItem == null )
				return;

			//! Map Name, Level 초기화 
			if ( !this.bUseArenaKind )
			{
				uiItem.mapName.SetActive( true );
				uiItem.arenaName.SetActive( false );

				CPvpMapInfo pvpMapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromOrderIdx( nOrderIdx );
				string mapName = SingletonGO<StrMGR>.Instance.GetString( pvpMapInfo.MapNameStrIdx );

				uiItem.nameLabel.text = mapName;
				uiItem.levelLabel.text = "MAP";
			}
			else
			{
				uiItem.mapName.SetActive( false );
				uiItem.arenaName.SetActive( true );

				CPvpStageInfo pvpStageInfo = SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageLevel(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId, nOrderIdx);
				uiItem.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(pvpStageInfo.NameStrIdx);
			}

			// Stores the list position on the row and resets it to the unselected background.
			uiItem.Index = sequence;
			uiItem.gradeSpriteBg.spriteName = "btn_Rounded_off";
		}
		/// <summary>
		/// Reward-mode row setup; it fills the name and resets the background in the same way as
		/// the map-info variant.
		/// </summary>
		private void SetupMapScrollItemViewWhenShowRewardInfo( UIArenaMapDisplayInfo uiItem, int sequence, int nStageLevel )
		{
			if ( uiItem == null )
				return;

			bool todaysMapSystem = AppMGR.Instance.UseTodaysMapSystem;
			//! Map Name, Level 초기화 
			if ( !this.bUseArenaKind )
			{
				uiItem.mapName.SetActive( true );
				uiItem.arenaName.SetActive( false );

				CPvpMapInfo pvpMapInfo = SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromOrderIdx( nStageLevel );
				string mapName = SingletonGO<StrMGR>.Instance.GetString( pvpMapInfo.MapNameStrIdx );

				uiItem.nameLabel.text = mapName;
				uiItem.levelLabel.text = "MAP";
			}
			else
			{
				uiItem.mapName.SetActive( false );
				uiItem.arenaName.SetActive( true );

				CPvpStageInfo pvpStageInfo = SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageLevel(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId, nStageLevel);
				uiItem.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(pvpStageInfo.NameStrIdx);
			}

			uiItem.Index = sequence;
			uiItem.gradeSpriteBg.spriteName = "btn_Rounded_off";
		}

		/// <summary>
		/// Scrolls the arena list until the initial row exists and sits above world y 0. While
		/// waiting it moves up 80 units a frame and subtracts that from TargetY; with a row height
		/// of 100 and stage level 3, TargetY starts at 300.
		/// </summary>
		IEnumerator MoveScroll(CPvpStageInfo CurrentpPvpStageInfo)
		{
			float TargetY = m_ArenaListScroll.m_PrefabsHeight * CurrentpPvpStageInfo.StageLV;
			float speed = 80f;
			while(m_FirstTransform == null)
			{
				m_ArenaListScroll.m_ScrollView.MoveRelative(Vector3.up * speed);
				TargetY -= speed;
				yield return null;
			}
			speed = 40f;
			if(m_FirstTransform != null)
			{
				// Once the row exists, it moves 40 units a frame toward TargetY and does not move
				// while TargetY is within 1 of zero.
				while(Mathf.Epsilon >= m_FirstTransform.position.y)
				{
					if(TargetY > 1f)
					{
						m_ArenaListScroll.m_ScrollView.MoveRelative(Vector3.up * speed);
						TargetY -= speed;
					}
					else if(TargetY < -1f)
					{
						m_ArenaListScroll.m_ScrollView.MoveRelative(Vector3.down * speed);
						TargetY += speed;
					}
					yield return null;
				}
			}
		}

		/// <summary>
		/// Ascending comparison by stage level for List.Sort.
		/// </summary>
		private int SortPvpList(CPvpStageInfo PvpInfo1, CPvpStageInfo PvpInfo2)
		{
			int PvpInfoLevel1 = PvpInfo1.StageLV;
			int PvpInfoLevel2 = PvpInfo2.StageLV;

			if(PvpInfoLevel1 < PvpInfoLevel2)
				return -1;
			if(PvpInfoLevel1 > PvpInfoLevel2)
				return 1;
			return 0;
		}
		/// <summary>
		/// Selects an arena row: swaps the highlight, renumbers panel depths, chooses the map-type
		/// toggle for today's weekday, then fills the map, arena and reward sections for nOrderIdx.
		/// </summary>
		public void OnClickArena(Transform BlockTransform, int nOrderIdx, UISprite SelectSprite, UILabel SelectLabel )
		{
			int SelectNumber = nOrderIdx;

			m_PreSelectSprite.spriteName = "btn_Rounded_off";
			SelectSprite.spriteName = "btn_Rounded_on";

			m_PreSelectSprite = SelectSprite;
			m_PreSelectLabel.color = new Color32(13, 37, 53, 255);
			SelectLabel.color = new Color32(126, 72, 8, 255);
			m_PreSelectLabel = SelectLabel;

			this.m_SelectIdx = SelectNumber;

			///! depth
			UIPanel[] panels = base.gameObject.GetComponentsInChildren<UIPanel>(true);
			for(int i = 0; i < panels.Length; ++i)
			{
				if(base.GetComponent<UIPanel>() == panels[i])
				{
					continue;
				}
				panels[i].depth = i;
			}
			CalculateDepth(-1);

			// Clears every map-type toggle so only the toggle chosen below ends up on.
			for(int i = 0; i < m_MapTypeToggleList.Count; i++)
			{							
				this.m_MapTypeToggleList[i].Set( false, true );
			}

			int curDayofWeek = 0;
			System.DayOfWeek day = SingletonGO<UserAccount>.Instance.m_ServerTime.DayOfWeek;
			// Converts the weekday to Monday 1 through Sunday 7: Sunday's enum value 0 becomes 7,
			// and the others keep their values 1 to 6.
			switch ( day )
			{
				case System.DayOfWeek.Sunday:
				{
					curDayofWeek = 7;
				}
				break;
				default:
				{
					curDayofWeek = (int)SingletonGO<UserAccount>.Instance.m_ServerTime.DayOfWeek;
				}
				break;
			}

			CPvpStageMapInfo isFocusToggle = null;
			bool todaysMapSystem = AppMGR.Instance.UseTodaysMapSystem;
			if ( todaysMapSystem )
			{
				
			}
			else
			{
				/// Mapinfo binding
				PvpStageMapInfoList = SingletonGO<TableMGR>.Instance.PvpStageMapInfoData.FindFromMatchStageLevel( nOrderIdx );
				// For each toggle with a stage map: the today marker is shown when the map's use
				// days (the Thai list for Thailand) contain today, and the first such map gets the
				// toggle focus. Example: on Wednesday (3), a map with days {1,3,5} is marked.
				// Toggles beyond the list are hidden.
				for(int i = 0; i < m_MapTypeToggleList.Count; i++)
				{
					UIToggle toggle = m_MapTypeToggleList[i];
					if ( toggle == null )
						continue;

					if(i < PvpStageMapInfoList.Count)
					{
						GameObject todayobj = m_TodayObjList[i];
						todayobj.SetActive(false);

						CPvpStageMapInfo pvpStageMapInfo = PvpStageMapInfoList[i];

						List<int> curuseDayList = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? pvpStageMapInfo.UseDay_TH : pvpStageMapInfo.UseDay;
						int iCnt = curuseDayList.Count;
						for ( int j = 0; j < iCnt; ++j )
						{
							if( curuseDayList[j] == curDayofWeek )
							{						
								if ( isFocusToggle == null )
								{
									isFocusToggle = PvpStageMapInfoList[i];

									toggle.Set( true, true );
								}
								
								todayobj.SetActive( true );

								break;
							}
						}
						toggle.gameObject.SetActive(true);
					}
					else
					{
						toggle.gameObject.SetActive(false);
					}					
				}

				/// default toggle
				if ( isFocusToggle == null )
				{
					this.m_MapTypeToggleList[0].Set( true, true );
				}
			}

			// Section filling runs after the toggles are set; in stage mode OnClickMapTypeToggle
			// acts only when a toggle is currently firing and on.
			OnClickMapTypeToggle( nOrderIdx );
			SetRewardInfo(nOrderIdx);
		}
		/// <summary>
		/// Shows one map's guide and arena sections. With today's maps, Idx is a rotation order;
		/// otherwise it indexes PvpStageMapInfoList, which OnClickArena must have filled, and it
		/// acts only for a toggle being switched on.
		/// </summary>
		public void OnClickMapTypeToggle( int Idx )
		{
			if ( this.bUseTodayMap )
			{
				CPvpMapInfo pvpMapInfo			= SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromOrderIdx( Idx );

				string StageFileName			= pvpMapInfo.StageFileName;
				CSettingInfo arenaSettingInfo		= SingletonGO<TableMGR>.Instance.StageSettingInfoData.FindFromKeyOne( StageFileName );

				SetMapInfo( pvpMapInfo.MapIdx );
				StartCoroutine( SetArenaInfo( arenaSettingInfo ) );
			}
			else
			{
				if ( UIToggle.current != null && UIToggle.current.value == true )
				{
					CPvpStageMapInfo pvpStageMapInfo = PvpStageMapInfoList[Idx];
					string StageFileName				= AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? pvpStageMapInfo.StageFileName_TH : pvpStageMapInfo.StageFileName;
					// Setting lookup by stage file (the Thai file for Thailand), a fixed 1 and the
					// stage level.
					CSettingInfo arenaSettingInfo			= SingletonGO<TableMGR>.Instance.StageSettingInfoData.FindFromKey(StageFileName, 1, pvpStageMapInfo.StageLV);

					SetMapInfo(pvpStageMapInfo.StageMapIdx);
					StartCoroutine( SetArenaInfo( arenaSettingInfo ) );
				}
			}
		}
		/// <summary>
		/// Fills the map section and block list for a map index: the name, size and guide texture
		/// come from the today's-map table or the stage-map table, and one list entry is built for
		/// each block type used by the stage's slots.
		/// </summary>
		private void SetMapInfo(int nMapIdx)
		{
			string GuideMapIconFile	= string.Empty;
			string StageFileName	= string.Empty;

			if ( this.bUseTodayMap )
			{
				CPvpMapInfo pvpMapInfo		= SingletonGO<TableMGR>.Instance.PvpMapInfoData.FindFromMapIdx( nMapIdx );
				if ( pvpMapInfo == null )
				{
					// An unknown map index leaves the section unchanged.
					return;
				}

				GuideMapIconFile			= pvpMapInfo.MapGuideFileName;
			
				string mapStr				= "MAP ";
				string mapname				= SingletonGO<StrMGR>.Instance.GetString( pvpMapInfo.MapNameStrIdx );

				// The name carries bracketed colour tags of the label markup around the map name.
				this.m_MapInfo.MapName.text	= mapStr + "[F1AD1AFF]" + mapname + "[-] ";

				int mapsize = pvpMapInfo.MapSize;
				// Example: size 7 gives "7X7".
				this.m_MapInfo.MapSizeLabel.text	= mapsize + "X" + mapsize;

				StageFileName = pvpMapInfo.StageFileName;
			}
			else
			{
				CPvpStageMapInfo pvpStageMapInfo = SingletonGO<TableMGR>.Instance.PvpStageMapInfoData.FindFromMapIdx(nMapIdx);
				if ( pvpStageMapInfo == null )
					return;

				GuideMapIconFile			= AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? pvpStageMapInfo.MapGuideFileName_TH : pvpStageMapInfo.MapGuideFileName;

				CPvpChaperInfo pvpChapter	= SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
				CPvpStageInfo pvpStageInfo			= SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageLevel( pvpChapter.ChapterID, pvpStageMapInfo.StageLV );

				string			levelStr					= SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144);//레벨
				string			arenaname					= SingletonGO<StrMGR>.Instance.GetString(pvpStageInfo.NameStrIdx);
				
				// Level text, the stage level in tags, and the arena name, each tag pair closed by
				// "[-]".
				this.m_MapInfo.MapName.text			= string.Format( "{0}[F1AD1AFF]{1}[-] [8D8D8FFF]{2}[-]", levelStr, pvpStageMapInfo.StageLV, arenaname );

				int mapsize = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? pvpStageMapInfo.MapSize_TH : pvpStageMapInfo.MapSize;
				this.m_MapInfo.MapSizeLabel.text	= string.Format( "{0}X{1}", mapsize, mapsize );

				StageFileName = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? pvpStageMapInfo.StageFileName_TH : pvpStageMapInfo.StageFileName;
			}
			
			List<CStageSlotInfo> stageSlotInfoList = SingletonGO<TableMGR>.Instance.StageSlotInfoData.FindFromKey(StageFileName);

			bool todaysMapSystem = AppMGR.Instance.UseTodaysMapSystem;
			this.m_MapInfo.GuideMapTexture.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(GuideMapIconFile);
			
			List<BlockInfo>				blockInfoList = new List<BlockInfo>();
			List<CResBlockTypeInfo>		blockInfoTypeList = new List<CResBlockTypeInfo>();
			bool						Isoverlap = false;
			// A slot's block is kept only if no kept block has its Type; a block of Type 1 is
			// skipped as soon as any block has been kept. A kept block whose type has GuideOrder
			// -1 is removed again, so it is not shown.
			for(int i = 0; i < stageSlotInfoList.Count; i++)
			{
				Isoverlap = false;
				BlockInfo blockInfo = SingletonGO<TableMGR>.Instance.BlockInfoData.FindFromBlockIndex(stageSlotInfoList[i].BlockIdx);
				if(blockInfo == null)
					continue;
				for(int j = 0; j < blockInfoList.Count; j++)
				{
					if((blockInfoList[j].Type == blockInfo.Type) || (blockInfo.Type == 1))
					{
						Isoverlap = true;
						break;
					}
				}
				if(Isoverlap == false)
				{
					blockInfoList.Add(blockInfo);
					CResBlockTypeInfo BlockTypeInfo = SingletonGO<TableMGR>.Instance.ResourceBlockTypeInfoData.FindFromType(blockInfo.Type);
					
					if(BlockTypeInfo.GuideOrder != -1)
					{
						blockInfoTypeList.Add(BlockTypeInfo);
					}
					else
					{
						blockInfoList.RemoveAt(blockInfoList.Count-1);
					}
					
				}
			}

			// List.Sort is not stable, so types with equal GuideOrder may appear in any order.
			blockInfoTypeList.Sort(this.SortBlockType);

			// Re-orders the kept blocks to follow the sorted types, so index seq gives the same
			// type in both lists inside the row callback.
			List<BlockInfo> sortBlockInfoList = new List<BlockInfo>();
			for(int i = 0; i < blockInfoTypeList.Count; i++)
			{
				for(int j = 0; j < blockInfoList.Count; j++)
				{
					if(blockInfoTypeList[i].Type == blockInfoList[j].Type)
					{
						sortBlockInfoList.Add(blockInfoList[j]);
					}
				}
			}

			CSettingInfo SettingInfo = SingletonGO<TableMGR>.Instance.SettingInfoData.FindFromKey(StageFileName);
			UIRecycleListScroll.OnInitializeItem onInit = 
			(go, seq) =>
			{
				go.Index					= seq;
				go.nameLabel.text			= SingletonGO<StrMGR>.Instance.GetString(blockInfoTypeList[seq].BlockTypeNameStrIdx);
				go.spriteSelect.spriteName	= blockInfoTypeList[seq].GuideIcon;
				var onClick					= new EventDelegate( this, "OnClickBlock" );
				EventDelegate.Parameter p0	= new EventDelegate.Parameter();
				p0.value					= sortBlockInfoList[seq];	
				p0.expectedType				= typeof(BlockInfo);
				EventDelegate.Parameter p1	= new EventDelegate.Parameter();
				p1.value					= SettingInfo;
				p1.expectedType				= typeof(CSettingInfo);
				EventDelegate.Parameter p2	= new EventDelegate.Parameter();
				p2.value					= blockInfoTypeList[seq];
				p2.expectedType				= typeof(CResBlockTypeInfo);

				onClick.parameters[0]		= p0;
				onClick.parameters[1]		= p1;
				onClick.parameters[2]		= p2;

				go.uiEventTrigger.onClick.Clear();
				go.uiEventTrigger.onClick.Add( onClick );	
            };
			m_MapInfo.BlockListScroll.onInitializeItem = onInit;
			m_MapInfo.BlockListScroll.Init(blockInfoTypeList.Count, true);

			// Places the start-point block below the block grid at 6 per row: rows = (count - 1) /
			// 6 + 1 with integer division, so 8 types give 2 rows and 0 types still give 1. With a
			// row height of 100 and 2 rows, y becomes -163 - 280 = -443.
			m_StartRootTransform.localPosition = new Vector3( -444.0f, -163.0f, 0.0f ) + (Vector3.down * (m_MapInfo.BlockListScroll.m_PrefabsHeight * ((blockInfoTypeList.Count - 1) / 6 + 1) + 80f));

		}
		/// <summary>
		/// Click target bound by name from the block rows; shows the block in the detail panel.
		/// </summary>
		private void OnClickBlock(BlockInfo BlockInfo, CSettingInfo SettingInfo, CResBlockTypeInfo ResBlockInfo)
		{
			BlockDisplayInfo.SetDisplay(BlockInfo, SettingInfo ,ResBlockInfo);
		}
		/// <summary>
		/// Orders block types by ascending GuideOrder.
		/// </summary>
		private int SortBlockType(CResBlockTypeInfo ResBlockTypeInfoA, CResBlockTypeInfo ResBlockTypeInfoB)
		{
			if(ResBlockTypeInfoA.GuideOrder < ResBlockTypeInfoB.GuideOrder)
				return -1;
			if(ResBlockTypeInfoA.GuideOrder > ResBlockTypeInfoB.GuideOrder)
				return 1;
			return 0;
		}

		// 보상정보 받기
		private void SetRewardInfo(int nStageLevel)
		{
			// Rewards are looked up by the order key; with no reward entry the pools keep their
			// previous state. Characters go first because their grid height positions the ooparts,
			// which in turn position the hero pieces.
			TableMGR.ArenaRewardClass arenareward = SingletonGO<TableMGR>.Instance.GetArenaReward(nStageLevel);
			if( arenareward != null )
			{
				SetRewardChar(arenareward.ArenaRewardCharCardList);
				SetRewardOopart(arenareward.ArenaRewardOopartList);
				SetRewardHeroPiece(arenareward.ArenaHeroPieceList);
			}

			// Returns the reward scroll to its start for each new selection.
			m_RewardInfo.RewardScrollview.ResetPosition();
		}

		// 캐릭터 보상 꾸미기
		private void SetRewardChar(List<CCharCardInfo> charCardInfoList)
		{
			// The pool of display items only grows. When it grows, existing items are shown
			// again, and newly created ones are left as the prefab made them.
			if(m_RewardInfo.CharacterList.Count < charCardInfoList.Count)
			{
				foreach( UICharacterDisplayInfo item in m_RewardInfo.CharacterList )
					if ( item != null ) item.gameObject.SetActive( true );
				int cnt = charCardInfoList.Count - m_RewardInfo.CharacterList.Count;
				for(int i = 0;i < cnt; ++i)
				{
					UICharacterDisplayInfo go = UnityEngine.Object.Instantiate( m_RewardInfo.CharacterPrefab, m_RewardInfo.CharGrid.transform ) as UICharacterDisplayInfo;
					m_RewardInfo.CharacterList.Add(go);
				}

			}
			else
			{
				for( int i = 0; i < m_RewardInfo.CharacterList.Count; ++i )
				{
					UICharacterDisplayInfo uiItem = m_RewardInfo.CharacterList[i];
					if ( uiItem == null )
						continue;

					if( i < charCardInfoList.Count )
					{
						uiItem.gameObject.SetActive( true );
					}
					else
					{
						uiItem.gameObject.SetActive( false );
					}
				}
			}

			// Moves the oopart block below the character grid. Example: 7 children, 5 per line and
			// a cell height of 150 give ceil(1.4) * 150 - 170 = 130, so the block sits at y -130.
			float listcount = m_RewardInfo.CharGrid.GetChildList().Count;
			float charYpos = Mathf.Ceil( listcount / m_RewardInfo.CharGrid.maxPerLine ) * m_RewardInfo.CharGrid.cellHeight - 170;
			m_RewardInfo.OopartTrans.localPosition = new Vector3( m_RewardInfo.OopartTrans.localPosition.x, -charYpos, m_RewardInfo.OopartTrans.localPosition.z );

			// Binds reward i to pool entry i; the growth above guarantees the pool holds at least
			// as many entries as rewards.
			for( int i = 0; i < charCardInfoList.Count; ++i )
			{
				CCharCardInfo cardinfo = charCardInfoList[i];
				if ( cardinfo == null )
					continue;

				UICharacterDisplayInfo uiItem = m_RewardInfo.CharacterList[i];
				if ( uiItem == null )
					continue;

				uiItem.SetDisplay( cardinfo.CardIdx, 1, cardinfo.CostumeIdx );
				// Tapping a character's info opens its detail through OnClickChar.
				uiItem.OnInfoMethod = OnClickChar;
			}
			m_RewardInfo.CharGrid.Reposition();
		}
		/// <summary>
		/// Stores the card and level for the popup, disables the back key and all UI input, and
		/// sends a request; the input lock holds until ResponseSpaceCallBack runs.
		/// </summary>
		public void OnClickChar(CCharCardInfo charinfo, int charlevel)
		{
			this.dic.Clear();
			this.dic.Add("SimpleCharInfo", charinfo);
			this.dic.Add("SimpleCharlevel", charlevel);

			AllowBackKey = false;
			UICamera.ignoreAllEvents = true;

			WebRequest.UserAdventureDetail( 1, ResponseSpaceCallBack );
		}
		/// <summary>
		/// Restores the back key and input whether the request succeeded or not; the character
		/// detail popup opens only on success, receiving dic.
		/// </summary>
		void ResponseSpaceCallBack(WebResponse.ResponseData response)
		{
			if ( response.Success == true )
			{
				IsDontCreateContents = true;
				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_blackshop_character_detail_info_popup)", GameCommon.m_UiCenter, dic );
			}
			AllowBackKey = true;
			UICamera.ignoreAllEvents = false;
		}

		// 고대유물 보상 꾸미기
		private void SetRewardOopart(List<CCharOopartsInfo> oopartInfoList)
		{
			// Same pooling as SetRewardChar: grow and show every entry, or hide the entries beyond
			// the reward count.
			if(m_RewardInfo.OopartsList.Count < oopartInfoList.Count)
			{
				foreach( UIOopartsDisplayInfo item in m_RewardInfo.OopartsList )
					item.gameObject.SetActive( true );
				int cnt = oopartInfoList.Count - m_RewardInfo.OopartsList.Count;
				for(int i = 0;i < cnt; ++i)
				{
					UIOopartsDisplayInfo go = UnityEngine.Object.Instantiate( m_RewardInfo.OopartsPrefab, m_RewardInfo.OopartGrid.transform ) as UIOopartsDisplayInfo;
					m_RewardInfo.OopartsList.Add(go);
				}
			}
			else
			{
				for( int i = 0; i < m_RewardInfo.OopartsList.Count; ++i )
				{
					if( i < oopartInfoList.Count )
					{
						m_RewardInfo.OopartsList[i].gameObject.SetActive( true );
					}
					else
					{
						m_RewardInfo.OopartsList[i].gameObject.SetActive( false );
					}
				}
			}

			float listcount = m_RewardInfo.OopartGrid.GetChildList().Count;
			// The hero-piece block goes below the oopart grid by its row count times the cell
			// height plus 60; e.g. at y -130 with 2 rows of 150 it lands at -490.
			float oopartYpos = m_RewardInfo.OopartTrans.localPosition.y - ( Mathf.Ceil( listcount / m_RewardInfo.OopartGrid.maxPerLine ) * m_RewardInfo.OopartGrid.cellHeight + 60 );

			m_RewardInfo.HeroPieceTrans.localPosition = new Vector3( m_RewardInfo.OopartTrans.localPosition.x, oopartYpos, m_RewardInfo.OopartTrans.localPosition.z );

            // Every reward binds to the pool entry of the same index, and the info tap routes to
            // OnOopartsInfo.
            for ( int i = 0; i < oopartInfoList.Count; ++i )
			{
				m_RewardInfo.OopartsList[i].SetDisplay( oopartInfoList[i].Idx, 0, -99, -99, -99, -99, -1);
				m_RewardInfo.OopartsList[i].OnInfoMethod = OnOopartsInfo;
			}
			m_RewardInfo.OopartGrid.Reposition();
		}
		/// <summary>
		/// Same flow as OnClickChar for an oopart, with request type 2 and ResponseRuinCallBack.
		/// </summary>
		private void OnOopartsInfo(CCharOopartsInfo OopartInfo, int oopartlevel)
		{
			this.dic.Clear();
            this.dic.Add("SimpleOopartInfo", OopartInfo);
			this.dic.Add("SimpleOopartlevel", oopartlevel);
            
			AllowBackKey = false;
			UICamera.ignoreAllEvents = true;

			WebRequest.UserAdventureDetail( 2, ResponseRuinCallBack );
		}
		/// <summary>
		/// Restores input in all cases and opens the oopart detail popup only on success.
		/// </summary>
		void ResponseRuinCallBack(WebResponse.ResponseData response)
		{
			if ( response.Success == true )
			{
				IsDontCreateContents = true;
				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_ooparts_detail_info_popup)", GameCommon.m_UiCenter, this.dic );
			}
			AllowBackKey = true;
			UICamera.ignoreAllEvents = false;
		}

		/// <summary>
		/// Pools hero-piece items the same way as the other rewards, then draws each as a plain
		/// item: grade, level, select and new markers hidden, the frame sprites reset, and the icon
		/// taken from the resource item.
		/// </summary>
		private void SetRewardHeroPiece(List<CItemNewInfo> heropieceInfoList)
		{
			if(m_RewardInfo.HeroPieceList.Count < heropieceInfoList.Count)
			{
				foreach( UIItemDisplayInfo item in m_RewardInfo.HeroPieceList )
					item.gameObject.SetActive( true );
				int cnt = heropieceInfoList.Count - m_RewardInfo.HeroPieceList.Count;
				for(int i = 0; i < cnt; ++i)
				{
					UIItemDisplayInfo go = UnityEngine.Object.Instantiate( m_RewardInfo.HeroPiecePrefab, m_RewardInfo.HeroGrid.transform ) as UIItemDisplayInfo;
					m_RewardInfo.HeroPieceList.Add(go);
				}
			}
			else
			{
				for( int i = 0; i < m_RewardInfo.HeroPieceList.Count; ++i )
				{
					if( i < heropieceInfoList.Count )
					{
						m_RewardInfo.HeroPieceList[i].gameObject.SetActive( true );
					}
					else
					{
						m_RewardInfo.HeroPieceList[i].gameObject.SetActive( false );
					}
				}
			}

			for( int i = 0; i < heropieceInfoList.Count; ++i )
			{
				m_RewardInfo.HeroPieceList[i].gradeSprite.gameObject.SetActive( false );
				m_RewardInfo.HeroPieceList[i].levelLabel.gameObject.SetActive( false );
				m_RewardInfo.HeroPieceList[i].spriteSelect.gameObject.SetActive( false );
				m_RewardInfo.HeroPieceList[i].spriteNew.gameObject.SetActive( false );
				m_RewardInfo.HeroPieceList[i].gradeSpriteBg.spriteName = "img_item_bg"; 
				m_RewardInfo.HeroPieceList[i].gradeSpriteLine.spriteName = "img_item_frame"; 

				CResItemInfo item = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(heropieceInfoList[i].Idx);
				m_RewardInfo.HeroPieceList[i].iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(item.IconSpriteName);

				// Binds the tap by name to OnClickHeroItemInfo with the resource index as its
				// single int parameter.
				var onClick = new EventDelegate(this, "OnClickHeroItemInfo");
				EventDelegate.Parameter p0 = new EventDelegate.Parameter();
				p0.value = heropieceInfoList[i].Idx;
				p0.expectedType = typeof(int);
				onClick.parameters[0] = p0;

				m_RewardInfo.HeroPieceList[i].uiEventTrigger.onClick.Clear();
				m_RewardInfo.HeroPieceList[i].uiEventTrigger.onClick.Add(onClick);
			}

			m_RewardInfo.HeroGrid.Reposition();
		}
		/// <summary>
		/// Opens the item detail popup under this view's own transform, passing the index, a count
		/// of -1 and this view as the parent; NPC hero rows pass their hero index here too.
		/// </summary>
		public void OnClickHeroItemInfo(int Idx)
		{
			IsDontCreateContents = true;

			var dicdata = new Dictionary<string, object>();
			dicdata.Add("data_HeroItem", Idx);
			dicdata.Add("data_HeroCnt", -1);
			dicdata.Add("parent", this);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)", this.transform, dicdata);
		}

		/// <summary>
		/// Fills the arena section from a stage setting: block events split into start points and
		/// historic sites, and NPC heroes with duplicates removed. A null setting ends the
		/// coroutine without changes; otherwise it first waits for the end of the frame.
		/// </summary>
		IEnumerator SetArenaInfo(CSettingInfo arenaSettingInfo)
		{
			if( arenaSettingInfo == null )
			{
				yield break;
			}

			yield return new WaitForEndOfFrame();

			List<CBlockEventGroupInfo> BlockEventGroup = SingletonGO<TableMGR>.Instance.GetBlockEventGroupByGroupId(arenaSettingInfo.EventGroupID);
			List<CBlockEventInfo> StartPoint = new List<CBlockEventInfo>();
			List<CBlockEventInfo> HistoricSite = new List<CBlockEventInfo>();
			List<CNPCHeroGroup> HeroGroup = SingletonGO<TableMGR>.Instance.GetNPCHeroGropInfoByGroupID(arenaSettingInfo.NPCHeroGroupID);

			for (int i = 0; i < BlockEventGroup.Count; i++)
			{
				CBlockEventInfo BlockInfo = SingletonGO<TableMGR>.Instance.GetBlockEventInfoByIdx(BlockEventGroup[i].EventIndex);

				// Event type 1 is a start point and 2 a historic site; events already in a list
				// are not added again, and other types are ignored.
				if (BlockInfo.EventType == 1 && StartPoint.Contains(BlockInfo) == false)
				{
					StartPoint.Add(BlockInfo);
				}
				else if (BlockInfo.EventType == 2 && HistoricSite.Contains(BlockInfo) == false)
				{
					HistoricSite.Add(BlockInfo);
				}
			}

			List<CNPCHeroGroup> RemoveGroup = new List<CNPCHeroGroup>();
			// Removes hero entries that share a HeroIdx with another entry; after a removal, i
			// steps back so the same index is checked again. Example: HeroIdx [5,7,5] becomes
			// [7,5], keeping the last occurrence.
			for (int i = 0; i < HeroGroup.Count; i++)
			{
				for (int j = 0; j < HeroGroup.Count; j++)
				{
					if (i != j && HeroGroup[i].HeroIdx == HeroGroup[j].HeroIdx)
					{
						HeroGroup.Remove(HeroGroup[i]);
						--i;
						--j;
						break;
					}
				}
			}
			

			
			// Rows hold 6 items; more than 6 switches a list to its two-row height of 328 instead
			// of 164.
			int MaxCol = 6;
			UIRecycleListScroll.OnInitializeItem StartPointonInit = 
				(go, seq) =>
				{
					go.Index								= seq;
					UIStoryDisplayInfo storyDisplayInfo		= go as UIStoryDisplayInfo;

					// Lifts the grade background 100 depth steps above the scroll panel of its
					// list.
					storyDisplayInfo.GradeBGPanel.depth		= this.m_StartPointListScroll.m_Panel.depth + 100;

					storyDisplayInfo.iconTexture.gameObject.SetActive( true );
					storyDisplayInfo.herotexture.gameObject.SetActive( false );

					storyDisplayInfo.nameLabel.text			= SingletonGO<StrMGR>.Instance.GetString(StartPoint[seq].EventStrIdx);

					CResBlockEventInfo blockeventinfo		= SingletonGO<TableMGR>.Instance.GetResBlockEventByIdx(StartPoint[seq].EventIdx);
					Texture2D blockEventTxt					= ComUtils.AssetBundles.GetEventIcon<Texture2D>(blockeventinfo.EventIcon);

					
					storyDisplayInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetEventIcon<Texture2D>( blockeventinfo.EventIcon );
					
					// Click bound by name to OnClickEventInfo with the start-point event.
					var onClick								= new EventDelegate( this, "OnClickEventInfo" );
					EventDelegate.Parameter p0				= new EventDelegate.Parameter();
					p0.value								= StartPoint[seq];
					p0.expectedType							= typeof(CBlockEventInfo);
					onClick.parameters[0]					= p0;

					storyDisplayInfo.eventTrigger.onClick.Clear();
					storyDisplayInfo.eventTrigger.onClick.Add( onClick );
				};
			// Places the historic-site block below the start points by the row count times the row
			// height plus 50; collider and widget heights are changed together so the touch area
			// matches the visible list.
			if(StartPoint.Count > MaxCol)
			{
				m_HistoricSiteRootTransform.localPosition = m_StartRootTransform.localPosition + (Vector3.down * (m_StartPointListScroll.m_PrefabsHeight * ((StartPoint.Count - 1) / MaxCol + 1) + 50));
				m_StartPointListScroll.m_Collider.size = new Vector3(m_StartPointListScroll.m_Collider.size.x, 328, 0);
				m_StartPointListScroll.m_Widget.height = 328;
			}
			else
			{
				m_HistoricSiteRootTransform.localPosition = m_StartRootTransform.localPosition + (Vector3.down * (m_StartPointListScroll.m_PrefabsHeight + 50));
				m_StartPointListScroll.m_Collider.size = new Vector3(m_StartPointListScroll.m_Collider.size.x, 164, 0);
				m_StartPointListScroll.m_Widget.height = 164;
			}

			m_StartPointListScroll.onInitializeItem = StartPointonInit;
			m_StartPointListScroll.Init(StartPoint.Count, true);
			// With two rows the content shifts down by half a row.
			if(StartPoint.Count > MaxCol)
			{
				m_StartPointObjParent.localPosition = new Vector3(0, -m_StartPointListScroll.m_PrefabsHeight * 0.5f, 0);
			}
			else
				m_StartPointObjParent.localPosition = new Vector3(0, 0, 0);

			// Historic-site rows are built the same way as start-point rows, from the HistoricSite
			// list.
			UIRecycleListScroll.OnInitializeItem HistoricSiteonInit = 
				(go, seq) =>
				{
					go.Index = seq;
					UIStoryDisplayInfo storyDisplayInfo = go as UIStoryDisplayInfo;

					storyDisplayInfo.GradeBGPanel.depth = this.m_HistoricSiteListScroll.m_Panel.depth + 100;

					storyDisplayInfo.iconTexture.gameObject.SetActive(true);
					storyDisplayInfo.herotexture.gameObject.SetActive(false);

					storyDisplayInfo.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(HistoricSite[seq].EventStrIdx);

					CResBlockEventInfo blockeventinfo = SingletonGO<TableMGR>.Instance.GetResBlockEventByIdx(HistoricSite[seq].EventIdx);
					Texture2D blockEventTxt = ComUtils.AssetBundles.GetEventIcon<Texture2D>(blockeventinfo.EventIcon);

					storyDisplayInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetEventIcon<Texture>(blockeventinfo.EventIcon) ;

					var onClick = new EventDelegate(this, "OnClickEventInfo");
					EventDelegate.Parameter p0 = new EventDelegate.Parameter();
					p0.value = HistoricSite[seq];
					p0.expectedType = typeof(CBlockEventInfo);
					onClick.parameters[0] = p0;

					storyDisplayInfo.eventTrigger.onClick.Clear();
					storyDisplayInfo.eventTrigger.onClick.Add(onClick);
				};

			// Positions the hero block below the historic sites, using the row arithmetic of the
			// start points.
			if(HistoricSite.Count > MaxCol)
			{
				m_HeroEventRootTransform.localPosition = m_HistoricSiteRootTransform.localPosition + (Vector3.down * (m_StartPointListScroll.m_PrefabsHeight * ((HistoricSite.Count - 1) / MaxCol + 1) + 50));
				m_HistoricSiteListScroll.m_Collider.size = new Vector3(m_HistoricSiteListScroll.m_Collider.size.x, 328, 0);
				m_HistoricSiteListScroll.m_Widget.height = 328;
			}
			else
			{
				m_HeroEventRootTransform.localPosition = m_HistoricSiteRootTransform.localPosition + (Vector3.down * (m_StartPointListScroll.m_PrefabsHeight + 50));
				m_HistoricSiteListScroll.m_Collider.size = new Vector3(m_HistoricSiteListScroll.m_Collider.size.x, 164, 0);
				m_HistoricSiteListScroll.m_Widget.height = 164;
			}
			m_HistoricSiteListScroll.onInitializeItem = HistoricSiteonInit;
			m_HistoricSiteListScroll.Init(HistoricSite.Count, true);
			if(HistoricSite.Count > MaxCol)
			{
				m_HistoricSiteObjParent.localPosition = new Vector3(0, -m_HistoricSiteListScroll.m_PrefabsHeight * 0.5f, 0);
			}
			else
				m_HistoricSiteObjParent.localPosition = new Vector3(0, 0, 0);

			// Hero rows show the character portrait instead of the event icon; the name comes
			// through the hero, the resource hero and the character tables, and a tap opens the
			// item detail popup with the hero index.
			UIRecycleListScroll.OnInitializeItem HeroGrouponInit =
				(go, seq) =>
				{
					go.Index = seq;
					UIStoryDisplayInfo storyDisplayInfo = go as UIStoryDisplayInfo;
					
					storyDisplayInfo.GradeBGPanel.depth = this.m_HeroEventListScroll.m_Panel.depth + 100;

					storyDisplayInfo.iconTexture.gameObject.SetActive(false);
					storyDisplayInfo.herotexture.gameObject.SetActive(true);

					CCharHeroInfo charHeroInfo				= SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(HeroGroup[seq].HeroIdx, true);
					CResCharHeroInfo resCharHeroInfo		= SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
					CCharInfo charInfo						= SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx( charHeroInfo.charResIdx );

					string charNameStr						= SingletonGO<StrMGR>.Instance.GetString( charInfo.CharNameStrIdx );
					storyDisplayInfo.nameLabel.text			= charNameStr;

					// The icon asset name is built from the resource hero's image prefab between
					// fixed prefix and suffix parts.
					string characterIconName				= $"chara_{resCharHeroInfo.ImagePrefab}_info";
					storyDisplayInfo.herotexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon( characterIconName );

					var onClick = new EventDelegate(this, "OnClickHeroItemInfo");
					EventDelegate.Parameter p0 = new EventDelegate.Parameter();
					p0.value = HeroGroup[seq].HeroIdx;
					p0.expectedType = typeof(int);
					onClick.parameters[0] = p0;

					storyDisplayInfo.eventTrigger.onClick.Clear();
					storyDisplayInfo.eventTrigger.onClick.Add(onClick);
				};

			if(HeroGroup.Count > MaxCol)
			{
				m_HeroEventListScroll.m_Collider.size = new Vector3(m_HeroEventListScroll.m_Collider.size.x, 328, 0);
				m_HeroEventListScroll.m_Widget.height = 328;
			}
			else
			{
				m_HeroEventListScroll.m_Collider.size = new Vector3(m_HeroEventListScroll.m_Collider.size.x, 164, 0);
				m_HeroEventListScroll.m_Widget.height = 164;
			}
			m_HeroEventListScroll.onInitializeItem = HeroGrouponInit;
			m_HeroEventListScroll.Init(HeroGroup.Count, true);
			if(HeroGroup.Count > MaxCol)
			{
				m_HeroEventObjParent.localPosition = new Vector3(0, -m_HeroEventListScroll.m_PrefabsHeight * 0.5f, 0);
			}
			else
				m_HeroEventObjParent.localPosition = new Vector3(0, 0, 0);

			// With no heroes the empty label is drawn one depth above the list widget; with
			// today's maps the whole hero block is hidden instead.
			this.m_HeroEventRootTransform.gameObject.SetActive(true);
			if(HeroGroup.Count > 0)
				m_EmptyHeroLabel.gameObject.SetActive(false);
			else
			{
				m_EmptyHeroLabel.depth = m_HeroEventListScroll.m_Widget.depth + 1;
				m_EmptyHeroLabel.gameObject.SetActive(true);

                if (bUseTodayMap)
                {
					this.m_HeroEventRootTransform.gameObject.SetActive(false);
                }
			}
		}
		/// <summary>
		/// Opens the hero info popup with the hero index through dic, then restores the top-menu
		/// depth.
		/// </summary>
		private void OnClickHeroInfo(int heroidx)
		{
			this.dic.Clear();
			this.dic.Add("SimpleHeroidx", heroidx);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Popup, "UI_HeroInfoPopup_out", GameCommon.m_UiCenter, this.dic );

			//! 뒤로가기 종료시 Backbutton이 원래 위치로 되돌아간다.
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( this.RootView.GetComponent<UIPanel>().depth - 2 );
		}
		/// <summary>
		/// Click target bound by name from the start-point and historic-site rows.
		/// </summary>
		public void OnClickEventInfo( CBlockEventInfo EventInfo )
		{
			BlockDisplayInfo.SetEventDisplay( EventInfo );
		}

		/// <summary>
		/// Hiding the tooltip also ends a running MoveTooltip at its next frame.
		/// </summary>
		public void OnOopartsTipCloseClick()
		{
			this.m_Tooltip.gameObject.SetActive(false);
		}
        /// <summary>
        /// Each frame, adds the vertical movement of the start-point scroll view since the last
        /// frame to resetValueY and places the tooltip at that value clamped to [-1, 0.28]. For
        /// example, 0.2 plus a 0.1 move is clamped to 0.28. The loop ends after positioning once
        /// the tooltip is inactive.
        /// </summary>
        IEnumerator MoveTooltip()
		{
			Distance = 0f;
			while(true)
			{
				endPos = m_StartPointListScroll.m_ScrollView.transform.position;
				Distance = endPos.y - StartPos.y;
				if(Distance != 0f)
				{
					this.StartPos.y += Distance;
					StartValueY += Distance;
					resetValueY += Distance;

					if(resetValueY > 0.28f)
					{
						StartValueY = 0.28f;
					}
					else if(resetValueY < -1f)
					{
						StartValueY = -1f;
					}
					else
					{
						StartValueY = resetValueY;
					}
				}
				m_Tooltip.transform.SetPosition(new Vector3(m_Tooltip.transform.position.x, StartValueY));

                if (m_Tooltip.gameObject.activeSelf == false)
                {
					break;
                }
				yield return null;
			}
		}

		/// <summary>
		/// Opens the in-app link registered under that key.
		/// </summary>
		public void OnClcickPvpGuide()
		{
			ComUtils.ExecuteLink( "PVP_ARENA_POP" );
		}

		/// <summary>
		/// A back press first closes an open detail panel; only a second press removes this view.
		/// </summary>
		protected override void BackButton()
		{
			if(this.BlockDisplayInfo.gameObject.activeSelf == true)
			{
				BlockDisplayInfo.gameObject.SetActive( false );
			}
			else
			{
				SingletonGO< ViewControllerMGR >.Instance.RemoveViewController( this, true );
			}
		}
	}
}
