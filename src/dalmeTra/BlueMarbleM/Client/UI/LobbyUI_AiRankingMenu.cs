/*
 * Drives the lobby menu for matches against AI-ranked opponents: it shows the player's season
 * statistics, loads and caches a ranking list for each level tab, handles friend requests and
 * profile views from each row, and starts a match against the chosen opponent. A match starts
 * through StartAI, StartGame, GameStart and StartToConnect in that order. That path spends a
 * clover and any start-item gold or seed before the wait popup opens, and closing the popup
 * through SetActiveWaitPopup gives the clover back. Web requests set UICamera.ignoreAllEvents and
 * clear AllowBackKey, and their callbacks lift both again. The per-tab cache in UserAIList and the
 * current tab in m_Tag are shared by the list, friend and refresh paths.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.Linq;
using System.Text;

using UnityHelper;

using static ComUtils;
using static dalmeTra.BlueMarbleM.Client.Global;
using Quaternion = UnityEngine.Quaternion;


namespace dalmeTra.BlueMarbleM.Client.UI
{
	/// <summary>
	/// Most handlers lock input the same way: they set UICamera.ignoreAllEvents to true and
	/// AllowBackKey to false before an asynchronous step. The step's callback reverses both,
	/// usually after either outcome, so the menu does not stay frozen.
	/// </summary>
	public sealed class LobbyUI_AiRankingMenu : ViewController
	{
		#region Tip
		[SerializeField] private GameObject tipRoot = null;
		[SerializeField] private UILabel tipLabel = null;
		#endregion

		#region Wait
		/// <summary>
		/// Shown while a match is being connected; SetActiveWaitPopup toggles it, and
		/// MatchingDelaySecond fills its countdown label and sprite.
		/// </summary>
		[Header("WaitPopup")]
		public GameObject m_WaitPopup;
		public GameObject m_WaitPopupArenaUIObj;
		public UILabel m_WaitPopupArenaNum;
		public UILabel m_WatiPopupPvpMapName;
		public UITexture m_WaitPopupMapImage;
		public UILabel m_WaitPopupMatcingDelayLabel;
		public UISprite m_WaitPopupMatcingDelaySprite;
		#endregion

		#region Matching AI Score
		[Space, Header("MatchScore")]
		// 프레임 스프라이트
		public UISprite m_FrameSprite;
		// 총 전적
		public UILabel m_TotalWinCount;
		// 승리 파산
		public UILabel m_BankruptcyCount;
		// 승리 독점
		public UILabel m_MonopolyCount;
		// 승리 결단서
		public UILabel m_ByDecisionCount;
		// 패배
		public UILabel m_LoseCount;
		// 승률
		public UILabel m_WinRateCount;
		// 최대 연승
		public UILabel m_WinStreakCount;
		// 지난시즌 총 전적
		public UILabel m_PreviousTotalCount;
		#endregion
		#region Matching AI Desc
		[Space]
		public UILabel m_AIDescLabel;
		#endregion
		#region Cancel
		public GameObject m_CancelBtn = null;
		#endregion

		public UnityEngine.Collider m_blockCol;
		public UnityEngine.GameObject m_blockObj;

		public UnityEngine.GameObject m_AboutAiObj;

		#region Matching Ai settings
		public GameObject m_RefreshObj = null;

		/// <summary>
		/// Rows are reused as the list scrolls, so SetRankingList's row callback must set or reset
		/// every widget it touches.
		/// </summary>
		public UIRecycleListScroll m_RankingList;

		public BoxCollider m_RefreshCol = null;
		public UISprite m_RefreshSprite = null;
		public UILabel m_RefreshLabel = null;
		public UILabel m_EmptyLabel = null;

		/// <summary>
		/// Tab objects for the ranking levels; index 0 is the total tab, and Awake never hides or
		/// moves it, while indices from 1 up are shown or hidden from stage table data.
		/// </summary>
		public List<GameObject> MatchAIToggleObjList = null;
		/// <summary>
		/// Labels come in pairs, so two consecutive entries share one level number.
		/// </summary>
		public List<UILabel> MatchAIToggleLabelList = null;
		#endregion

		#region SeasonRank
		[Header("SeasonRank")]
		public GameObject m_RankObj;
		public UILabel m_TotalRankInfo;
		public UILabel m_TotalRankLabel;
		#endregion

		[Space(20)]
		private bool m_IsCharacterDirect = false;

		/// <summary>
		/// When false, the next CreateContents call skips its rebuild once and sets this back to
		/// true; CheckReturnCallBack is what clears it.
		/// </summary>
		private bool m_IsCreatContent = true;

		private List<UserPvpInfo> m_PvPInfo;

		/// <summary>
		/// Battle count returned by the AI info request; OnClickSelectUserAi compares it with the
		/// reward limit, and ChangeMode fetches it again while it is still 0.
		/// </summary>
		private int m_AIRewardLimitCnt = 0;

		private string m_TargetNickName = string.Empty;

		private bool simulationMode = false;

		/// <summary>
		/// Set only by OnMatchingFailedCallback, so the cancel that follows also sends the
		/// ArenaCancel report; cleared once that report is made.
		/// </summary>
		private bool adbrixMatchFailed;
		private bool m_MatchingFailed;

		/// <summary>
		/// Ranking cache indexed by tab, sized in Awake to the number of tab objects; a null entry
		/// means the tab is not loaded yet and makes OnClickSetAIBtn request it.
		/// </summary>
		private List<UserAIList>[] UserAIList;
		/// <summary>
		/// Current tab index, 0 for the total ranking; StartToConnect also passes it to the match
		/// as m_Tag + 1.
		/// </summary>
		private int m_Tag = 0;

		private long m_TargetId = 0;     // show popup 누른 상대 userId
		private long SelectedID = 0;     // Start 누른 상대 userId
		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so it is null after this menu is destroyed.
		/// </summary>
		public static LobbyUI_AiRankingMenu Instance = null;

		/// <summary>
		/// Refresh cooldown started on CoroutineManager rather than on this object, so
		/// StopAllCoroutines does not reach it and it is stopped separately.
		/// </summary>
		Coroutine m_Coroutine = null;

		/// <summary>
		/// Countdown of the wait popup; it is kept so that opening or closing the popup can stop a
		/// running one before another starts.
		/// </summary>
		Coroutine WaitDelayCor;

		/// <summary>
		/// Formatted texts for the ruptcy, monopoly and decision counts, built in SetPlayerPvPInfo
		/// before they go onto labels.
		/// </summary>
		string m_BankruptcyCountString = null;
		string m_MonopolyCountString = null;
		string m_ByDecisionCountString = null;


		private bool m_IsPlaying = false;
		private LobbyUI_TopMenu TopMenu = null;


		#region LifeCycle
		private void Awake()
		{
			Instance = this;

			// One cache slot per tab object, all starting null.
			UserAIList = new List<UserAIList>[MatchAIToggleObjList.Count];

			int Cnt = 0;
			// Cnt only changes on even indices, so i = 0 and 1 both show 1, and i = 2 and 3 both
			// show 2.
			for (int i = 0; i < MatchAIToggleLabelList.Count; i++)
			{
				if (i % 2 == 0)
					Cnt = (i / 2 + 1);

				MatchAIToggleLabelList[i].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 459), Cnt);
			}

			bool OnOff = false;
			byte OffCnt = 0;
			// Starts at 1 so the total tab keeps its state; tab j is matched to the stage with
			// match level j in the player's current chapter.
			for (int j = 1; j < MatchAIToggleObjList.Count; j++)
			{
				CPvpStageInfo StageLvData = SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageLevel(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId, j);
				// When no stage row is found, OnOff keeps the value from the previous tab,
				// starting from false for j = 1.
				if (StageLvData != null)
				{
					#region STAGE_ON_OFF
					OnOff = StageLvData.GetOnOff(AppSettings.Instance.ServiceTarget);
					#endregion
				}

				if (OnOff)
				{
					MatchAIToggleObjList[j].gameObject.SetActive(true);
				}
				else
				{
					MatchAIToggleObjList[j].gameObject.SetActive(false);
					OffCnt += 1;
				}
			}

			// Hidden tabs leave gaps, so each visible level tab moves left in world position by
			// 122 units per hidden tab; with two hidden tabs, every visible one moves 244 units.
			if (OffCnt > 0)
			{
				float ObjOffsetPostionX = (OffCnt * 122);
				for (int i = 1; i < MatchAIToggleObjList.Count; i++)
				{
					GameObject go = MatchAIToggleObjList[i].gameObject;
					if (go.activeSelf)
					{
						Vector3 newPosition = go.transform.position;
						newPosition.x -= ObjOffsetPostionX;
						go.SetPosition(newPosition);
					}
				}
			}
		}

		private void Start()
		{
			m_AIDescLabel.text  = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 159);
		}

		private void OnDestroy()
		{
			// Runs the same cleanup as a normal close, stopping coroutines and setting the return
			// intent.
			DestroyContents();
			Instance = null;
		}
		#endregion

		#region Utils
		/// <summary>
		/// Clearing the flag makes the next CreateContents skip its rebuild once.
		/// </summary>
		private void CheckReturnCallBack(Dictionary<string, object> dic)
		{
			m_IsCreatContent = false;
		}
        #endregion

        #region Callbacks
        public void OnClickPvpMenuClose()
		{
			// Does nothing while a request or match start holds the back key locked.
			if (AllowBackKey)
			{
				BackButton();
			}
		}
		#endregion

		public override void OnCreate(string assetName)
		{
			base.OnCreate(assetName);

			// The top menu reference is fetched once and reused on later creations.
			if(TopMenu == null)
			{
				TopMenu = SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu;
			}

			// Puts the top menu at this panel's depth and blocks input and the back key until a
			// later callback, such as SetAIInfo, releases them.
			TopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);			
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
		}

		public override void DestroyContents()
		{
			// The cooldown coroutine runs on CoroutineManager, so it has to be stopped there;
			// StopAllCoroutines covers only coroutines started on this object, such as the popup
			// countdown and the frame resize.
			if(m_Coroutine != null)
			{
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_Coroutine);
			}

			StopAllCoroutines();

			// 다른 메뉴의 갱신을 위해...
			Dictionary<string, object> intent = new Dictionary<string, object>();
			// The menu returned to receives these two flags through IntentReturn.
			intent.Add("return_pvp_menu", true);
			intent.Add("return_character_direct_menu", m_IsCharacterDirect);
			IntentReturn = intent;
		}

		public override void CreateContents()
		{
			// A skipped rebuild leaves the current list and stats as they are.
			if (!m_IsCreatContent)
			{
				m_IsCreatContent = true;
				return;
			}
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);

			m_IsCharacterDirect = false;

			if (Intent != null)
			{
				// A true "current_mode" value goes through ChangeMode, which loads the AI info and
				// then the current tab's list.
				if (Intent.ContainsKey("current_mode"))
				{
					bool current_mode = (bool)Intent["current_mode"];

					if (current_mode)
					{
						ChangeMode();
					}
				}

				if (Intent.ContainsKey("pvp_mod_data"))
				{
				}

				// Playing
				if (Intent.ContainsKey("IsPlaying"))
				{
					// Returning here leaves Intent set and skips the stats refresh below.
					m_IsPlaying = true;
					return;
				}

				// Total Rank
				if (Intent.ContainsKey("TotalRanking"))
				{
					// When "TotalRanking" is present, "ArenaRanking" must be present as well, and
					// both must be boxed ints, or these casts throw.
					int nTotalRank = (int)Intent["TotalRanking"];
					int nPVPRank = (int)Intent["ArenaRanking"];
					
					string fromStr = string.Empty;

					// 클라이언트쪽에서 등수는 -1을 순위 미등록으로 인식한다.
					if(nPVPRank == -1)
					{
						fromStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 28);
					}
					else
					{
						fromStr = $"{nPVPRank}{SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 112)}";
					}		

					// A value of -1 hides the numeric rank and shows the unranked text; the number
					// text below is set either way.
					if (nTotalRank == -1)
                    {
						m_TotalRankInfo.gameObject.SetActive(false);
						m_TotalRankLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 28);
					}
                    else
					{
						m_TotalRankInfo.gameObject.SetActive(true);
						m_TotalRankLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 112);
					}

					m_TotalRankInfo.text = nTotalRank.ToString();

				}
				// Once Intent is cleared, later calls without a new intent skip every branch
				// above.
				Intent = null;
			}

			// Stats are read from the first entry of the account's PvP info list.
			m_PvPInfo = SingletonGO<UserAccount>.Instance.UserPvpInfo;

			SetPlayerPvPInfo();
		}

		public void OnClickDetailScore()
        {
			// Only a frame below 180 grows and only one above 330 shrinks, and any height from 180
			// to 330 ignores the click. The rank block is hidden before growing, and the streak
			// label is hidden before shrinking.
			if(m_FrameSprite.localSize.y < 180)
            {
				m_RankObj.SetActive(false);
				StartCoroutine(SizeupCor(true));
            }
			else if(m_FrameSprite.localSize.y > 330)
            {
				m_WinStreakCount.gameObject.SetActive(false);
				StartCoroutine(SizeupCor(false));
			}			
        }

		/// <summary>
		/// Changes the frame height by 10 each frame until its local height reaches the target,
		/// then shows the element that OnClickDetailScore hid.
		/// </summary>
		IEnumerator SizeupCor(bool isup)
        {
			if(isup)
            {
				while(m_FrameSprite.localSize.y < 330)
				{
					m_FrameSprite.height = m_FrameSprite.height + 10;
					yield return null;
				}
				m_WinStreakCount.gameObject.SetActive(true);
			}
            else
            {
				while (m_FrameSprite.localSize.y > 180)
				{
					m_FrameSprite.height = m_FrameSprite.height - 10;
					yield return null;
				}
				m_RankObj.SetActive(true);
			}
		}

		private void SetPlayerPvPInfo()
        {
			// Win rate in percent from entry 0: 7 wins in 20 games gives 35. Float division by
			// zero does not throw, and the zero-game case is set to 0 below.
			float kPvpWinCnt = m_PvPInfo[0].winCnt;
			float kPvpPlayCnt = m_PvPInfo[0].pvpCnt;
			float kPvpWinRate = (kPvpWinCnt / kPvpPlayCnt) * 100;
			if (m_PvPInfo[0].pvpCnt == 0)
			{
				kPvpWinRate = 0;
			}

			UserPvpInfo info = SingletonGO<UserAccount>.Instance.UserPvpInfo[0];

			// Wins and losses are joined into one label, each wrapped in its own NGUI color tag.
			m_TotalWinCount.text = $"[43BDE4FF]{string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 125), kPvpWinCnt.ToString())}[-]" + "    " + $"[B71520FF]{string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 126), m_PvPInfo[0].failCnt.ToString())}[-]";

			// All three counts use the same format string, filled with different values.
			m_BankruptcyCountString = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), info.ruptcy.ToString());
			m_MonopolyCountString = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), info.monopoly.ToString());
			m_ByDecisionCountString = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 115), info.decision.ToString());

			// The format takes games played and then wins, and the rate rounded to one decimal is
			// appended; 3 wins in 8 games shows 37.5%.
			string infoTotalString = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 649), info.pvpCnt, info.winCnt);
			float previousRate = ((float)info.winCnt / (float)info.pvpCnt) * 100;
			if (info.pvpCnt == 0)
			{
				previousRate = 0;
			}

			m_PreviousTotalCount.text = string.Format("{0} ({1}%)", infoTotalString, Math.Round(previousRate, 1));

			m_BankruptcyCount.text = m_BankruptcyCountString;
			m_MonopolyCount.text = m_MonopolyCountString;
			m_ByDecisionCount.text = m_ByDecisionCountString;
			
			// 승률
			m_WinRateCount.text = $"{Math.Round(kPvpWinRate, 1)}%";
			// 연승
			m_WinStreakCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 42), m_PvPInfo[0].arcStreak.ToString());

		}
		
		public void OnClickWaitPopupCancel()
		{
			if (m_WaitPopup == null)
			{
				return;
			}

			// In the editor, a manual cancel also sets the matching-failed flag, which
			// SetActiveWaitPopup clears when the popup closes.
			if (UnityEngine.Application.isEditor)
			{
				m_MatchingFailed = true;
			}
			
			// Hiding the cancel button prevents a second cancel while the first is pending, and it
			// makes BackButton remove the menu instead.
			m_CancelBtn.SetActive(false);

			SingletonGO<AppMGR>.Instance.IngameCanceled = true;
			// The popup is closed from OnCancelCallback once AppMGR calls it back.
			SingletonGO<AppMGR>.Instance.OnCancelCallback = OnCancelCallback;
			SingletonGO<AppMGR>.Instance.OnClickConnectCancel();
			// The cancel report is sent only after a matching failure has set the flag; the flag
			// is cleared even when no versus info exists.
			if (adbrixMatchFailed)
			{
				if (SingletonGO<UserAccount>.Instance.CurrentVersusInfo != null)
				{
					MonoSingleton<IGAWorksManager>.Instance.ArenaCancel(SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber, SingletonGO<UserAccount>.Instance.CurrentVersusInfo.MatchCount);
				}
				adbrixMatchFailed = false;
			}
		}
		
		private void OnCancelCallback()
		{
			SetActiveWaitPopup(false);
		}

		private void StartGame()
		{
			// Without a clover, a confirm popup offers the shop's balloon category, and the top
			// menu drops two depth steps below this panel.
			if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < 1)
			{
				UI_CommonPopup.DelOk fnOK = new UI_CommonPopup.DelOk(delegate ()
				{
					Dictionary<string, object> intent1 = new Dictionary<string, object>();
					intent1.Add("category", "balloon");
					SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, intent1, null);
				});

				UI_CommonPopup.DelCancel fncancel = new UI_CommonPopup.DelCancel(delegate ()
				{
				});

				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 58), fnOK, fncancel);
				LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
				return;
			}

			// Choosing oneself is refused with a toast before any cost is taken.
			if (SingletonGO<UserAccount>.Instance.UserInfo.UserId == this.SelectedID)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 962), 0, Global.ToastType.toast_default, 1.0f);
				return;
			}

			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			MonoSingleton<SoundManager>.Instance.PlaySound("PVP_START", SoundInfoData.SoundType.FX);

			// One clover is spent here; GameStart refunds it when start items cannot be paid, and
			// SetActiveWaitPopup refunds it when the wait popup closes.
			SingletonGO<UserAccount>.Instance.UserInfo.Clover -= 1;
			// When the count has just fallen below the recovery limit, the recharge timer restarts
			// at the period in minutes times 60. With a limit of 5, going from 5 to 4 starts it.
			if (SingletonGO<UserAccount>.Instance.UserInfo.Clover == SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_LIMIT") - 1)
			{
				SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime = SingletonGO<TableMGR>.Instance.SystemInfoData.FindFromId("ENERGY_RECOVERY_PERIOD_MINUTE") * 60;
			}
			RequestAbleStartItem();
		}

		IEnumerator GameStart()
		{
			// There is no yield before the last branch, so a successful start runs through to
			// StartToConnect inside the StartCoroutine call.
			bool IsPossiblePlay = true;
			m_blockCol.enabled = true;

			// The costs of the chosen start items are summed per currency by item index, and
			// unknown indices cost nothing.
			int Cnt1 = SingletonGO<UserAccount>.Instance.StartItemList.Count;
			int gold = 0;
			int gem = 0;

			if (Cnt1 != 0)
			{
				for (int j = 0; j < Cnt1; j++)
				{
					CStartItemInfo Info = SingletonGO<TableMGR>.Instance.StartItemInfoData.FindFromItemIndex(SingletonGO<UserAccount>.Instance.StartItemList[j]);
					switch (Info.Idx)
					{
						case 100001:
							gold += (Info.PayItemCnt);
							break;
						case 100002:
							gold += (Info.PayItemCnt);
							break;
						case 100003:
							gem += Info.PayItemCnt;
							break;
						default:
							break;
					}
				}

				// Seed is checked before gold, so at most one popup appears; either shortage sets
				// IsPossiblePlay to false.
				if (SingletonGO<UserAccount>.Instance.UserInfo.Seed < gem)
				{
					IsPossiblePlay = false;

					string messageString = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
					UI_CommonPopup.DelOk fnOK = new UI_CommonPopup.DelOk(delegate ()
					{
						ComUtils.ShortCut.MoveShortCut(9);
					});
					UI_CommonPopup.DelCancel fncancel = new UI_CommonPopup.DelCancel(delegate ()
					{

					});
					SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, messageString, fnOK, fncancel);
					LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
				}

				else if (SingletonGO<UserAccount>.Instance.UserInfo.Gold < gold)
				{
					IsPossiblePlay = false;

					string messageString = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
					UI_CommonPopup.DelOk fnOK = new UI_CommonPopup.DelOk(delegate ()
					{
						ComUtils.ShortCut.MoveShortCut(10);
					});
					UI_CommonPopup.DelCancel fncancel = new UI_CommonPopup.DelCancel(delegate ()
					{

					});
					SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, messageString, fnOK, fncancel);
					LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
				}
			}

			if (IsPossiblePlay)
			{
				// Costs are taken only after both checks pass, and each deduction plays its
				// top-menu effect.
				if (gem > 0)
				{
					SingletonGO<UserAccount>.Instance.UserInfo.Seed -= gem;
					LobbySceneController.Instance.performanceSubtractSeed(LobbySceneController.Instance.m_SeedIconTransform, 1.5f);
					LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceSeed();
				}
				if (gold > 0)
				{
					SingletonGO<UserAccount>.Instance.UserInfo.Gold -= gold;
					LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f);
					LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceGold();
				}
				m_blockCol.enabled = false;
				StartToConnect();
			}
			else
			{
				// Releases the input lock when the start is refused. The clover spent in StartGame
				// is returned on this path.
				SingletonGO<UserAccount>.Instance.UserInfo.Clover += 1;
				LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceBalloon();
				UICamera.ignoreAllEvents = false;
				AllowBackKey = true;
				yield return null;
			}
		}

		public void OnClickMarbleHouseBlock()
		{
			// The toast is skipped while LobbySceneController.m_IsToast is true.
			if (LobbySceneController.Instance.m_IsToast == false)
			{
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 813), 0, Global.ToastType.toast_default, 1f);
			}
		}

		private void RequestAbleStartItem()
		{
			// Started on this object, so StopAllCoroutines in DestroyContents covers it.
			StartCoroutine(GameStart());
		}

		public void SetActiveWaitPopup(bool active)
		{
			// Nothing happens when the popup is missing or already in the requested state, which
			// keeps the clover refund below from running twice for one close.
			if (m_WaitPopup != null && m_WaitPopup.activeSelf != active)
			{
				if (active)
				{
					if(WaitDelayCor != null)
                    {
						StopCoroutine(WaitDelayCor);
						WaitDelayCor = null;
                    }
					// Any running countdown is replaced, so the countdown restarts at 20 on each
					// opening.
					WaitDelayCor = StartCoroutine(MatchingDelaySecond());

					SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);

					if (tipLabel != null)
						tipLabel.text = SingletonGO<StrMGR>.Instance.GetRandomText(Category.TIP);

				}
				m_WaitPopup.SetActive(active);

				if (active == false)
				{
					if (WaitDelayCor != null)
					{
						StopCoroutine(WaitDelayCor);
						WaitDelayCor = null;
					}

					// Any close clears the chosen start items and returns the clover spent in
					// StartGame.
					SingletonGO<UserAccount>.Instance.StartItemList.Clear();

					SingletonGO<UserAccount>.Instance.UserInfo.Clover += 1;
					LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceBalloon();

					if (m_MatchingFailed)
					{
						m_MatchingFailed = false;
					}
					AllowBackKey = true;
				}
			}
		}

		/// <summary>
		/// Counts down from 20 in whole seconds. timef drains from 1 by frame time and drives the
		/// sprite fill; each time it reaches 0 it refills and time drops by one, so the label reads
		/// 19 after about one second and 0 when the loop ends.
		/// </summary>
		IEnumerator MatchingDelaySecond()
		{
			float time = 20.0f;
			float timef = 1f;
			while (time > 0)
			{
				if(timef <= 0)
				{
					timef = 1;
					m_WaitPopupMatcingDelaySprite.fillAmount = 1f;
					time -= 1;
				}

				m_WaitPopupMatcingDelayLabel.text = time.ToString();
				m_WaitPopupMatcingDelaySprite.fillAmount = timef / 1f;

				yield return null;
				timef -= Time.deltaTime;

			}
		}
		#region Ai
		/// <summary>
		/// Stores the battle count and then loads the current tab; input is released whether or not
		/// the request succeeded.
		/// </summary>
		private void SetAIInfo(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseAIInfo responses = WebResponseAIInfo.Create(response);

				m_AIRewardLimitCnt = responses.BattleCnt;

				OnClickSetAIBtn(m_Tag);

			}
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		public void OnClickSetAIBtn(int Tag)
		{
			// m_Tag keeps the tab index even when the request below sends 100, so SetAIList caches
			// the total list under index 0.
			m_Tag = Tag;

			if (this.UserAIList[Tag] == null)
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;

				if (Tag == 0)             // Total AI 정보를 선택하면 100으로 날려준다.
				{
					Tag = 100;
				}
				// The result arrives in SetAIList, which releases the input lock.
				WebRequest.AINewPvpRankingList(Tag, SetAIList);
			}
			else
			{
				SetRankingList(this.UserAIList[Tag]);
			}
		}
		private void SetAIList(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseAIPvPList responses = WebResponseAIPvPList.Create(response);

				// This local list shadows the cache field. Only a non-empty result is stored, so
				// an empty tab is requested again the next time it is selected.
				List <UserAIList> UserAIList = responses.RankPlayers;

				if (UserAIList.Count == 0)
				{
					// The empty message names the level as a prefix text followed by the tab
					// index.
					string Level = string.Format("{0}{1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144), m_Tag);
					m_EmptyLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 16), Level);
				}
				else
				{
					this.UserAIList[m_Tag] = responses.RankPlayers;
					m_EmptyLabel.gameObject.SetActive(false);
				}
				SetRankingList(UserAIList);
			}
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

     
		/// <summary>
		/// Binds a ranking list to the recycled scroll list; the row callback captures the list and
		/// reads entry seq for each row it fills.
		/// </summary>
		private void SetRankingList(List<UserAIList> UserAIList)
		{
			// Row panels sit one and two steps above the list panel, so their parts draw over it.
			int PanelDepth1 = m_RankingList.m_Panel.depth + 1;
			int PanelDepth2 = m_RankingList.m_Panel.depth + 2;

			UIRecycleListScroll.OnInitializeItem onInit = ((UIItemDisplayInfo go, int seq) =>
			{
				UIItemDisplayListInfo item = go as UIItemDisplayListInfo;
				int Score = UserAIList[seq].BattlePt;
				int Rank = UserAIList[seq].Rank;
				item.RootPanel.depth = PanelDepth1;
				item.GradeBGPanel.depth = PanelDepth2;
				item.Index = seq;
				item.nameLabel.text = UserAIList[seq].NickName;
				item.LabelList[0].text = UserAIList[seq].AILevel.ToString();
				item.LabelList[1].text = Score.ToString();

				CPvpChaperInfo PvPChapterData = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
				// The stage level shown on each row is looked up from that row's score in the
				// current chapter.
				var data = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(PvPChapterData.ChapterID, Score);
				item.LabelList[2].text = string.Format("{0} {1}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144), data.StageLV);

				item.levelLabel.text = UserAIList[seq].CharLevel.ToString();
				CCharCardInfo charinfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(UserAIList[seq].CharIdx, true);

				if (item.NationSprite != null)
				{
					var iCountryCodeData = SingletonGO<TableMGR>.Instance.CountryCodeData.FindFromNation(UserAIList[seq].Nation);
					if (iCountryCodeData != null)
					{
						item.NationSprite.spriteName = iCountryCodeData.IconName;
					}
				}


				if (charinfo != null)
				{
					item.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charinfo.Grade).ToLower();
					item.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charinfo.Grade).ToLower();
					item.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charinfo.Grade).ToLower();
					item.SpriteList[0].spriteName = $"{"img_character_frame_grade_"}{SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charinfo.Grade).ToLower()}2";

					CostumeDataInfo costumeinfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charinfo.CostumeIdx);

					if (costumeinfo != null)
					{
						string costumeString = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeinfo.CostumeResIdx, (Global.GradeIdx)costumeinfo.EquipGrade, costumeinfo.EquipType, (Global.GradeIdx)charinfo.Grade);
						item.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(costumeString);
					}

				}

				// Ranks below 4 get an icon named after the rank, a crown on the total tab and a
				// medal on level tabs; other ranks show the number as text.
				if (Rank < 4)                                   // 기사 순위 아이콘 붙여주기
				{
					item.Adventure.gameObject.SetActive(true);
					item.AdventureLabel.gameObject.SetActive(false);
					if (m_Tag == 0)
					{
						item.Adventure.spriteName = string.Format("icon_Crown{0}", Rank.ToString());   // 총점수 기사단일 경우  왕관
					}
					else
					{
						item.Adventure.spriteName = string.Format("icon_Medal{0}", Rank.ToString());       // 점수 대 기사단일 경우 메달
					}
				}
				else
				{
					item.Adventure.gameObject.SetActive(false);
					item.AdventureLabel.gameObject.SetActive(true);
					item.AdventureLabel.text = Rank.ToString();
				}


				// A recycled row keeps the state of the row it showed before, so the friend
				// button, its size, the rejection sprite and the invite handler are reset here
				// before the branches below.
				item.SpriteList[1].gameObject.SetActive(true);
				item.SpriteList[2].gameObject.SetActive(false);
				item.EventTriggerList[2].onClick.Clear();

				item.SpriteList[1].width = 82;
				item.SpriteList[1].height = 82;

				// 친구 정보
				if (UserAIList[seq].friend == 0)
				{
					// When invites are allowed, the button shows ask or cancel depending on
					// whether a request is pending (friendRequest 1). A click passes the user id,
					// nickname and that state to OnClickInviteFriend.
					if (UserAIList[seq].friendInvite == 1)
					{
						if (UserAIList[seq].friendRequest != 1)
						{
							item.SpriteList[1].spriteName = "btn_friend_ask";
							item.LabelList[3].effectColor = new Color32(156, 66, 17, 255);
							item.LabelList[3].transform.localPosition = Vector3.zero;
							item.LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 495);
						}
						else
						{
							item.SpriteList[1].spriteName = "btn_friend_rejection";
							item.LabelList[3].effectColor = new Color32(122, 28, 34, 255);
							item.LabelList[3].transform.localPosition = Vector3.down * 12;
							item.LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 898);
							item.SpriteList[2].gameObject.SetActive(true);
						}
						// NGUI finds the handler by method name and fills its parameters by
						// position, so renaming OnClickInviteFriend or changing its parameter list
						// breaks this binding.
						EventDelegate del = new EventDelegate(this, "OnClickInviteFriend");
						EventDelegate.Parameter param = new EventDelegate.Parameter();
						EventDelegate.Parameter param2 = new EventDelegate.Parameter();
						EventDelegate.Parameter param3 = new EventDelegate.Parameter();
						param.value = UserAIList[seq].UserId;
						param.expectedType = typeof(long);
						param2.value = UserAIList[seq].NickName;
						param2.expectedType = typeof(string);
						param3.value = UserAIList[seq].friendRequest;
						param3.expectedType = typeof(int);

						del.parameters[0] = param;
						del.parameters[1] = param2;
						del.parameters[2] = param3;

						item.EventTriggerList[2].onClick.Add(del);
					}

					else
					{
						// Users who do not accept invites get a rejection icon and no click
						// handler.
						item.SpriteList[1].spriteName = "icon_request_reject";
						item.LabelList[3].effectColor = new Color32(163, 10, 58, 255);
						item.LabelList[3].transform.localPosition = Vector3.zero;
						item.LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 897);
					}
				}

				else if (UserAIList[seq].friend == 1)
				{

					// Existing friends get a smaller 62 by 62 icon; friend values other than 0 and
					// 1 keep the reset state from above.
					item.SpriteList[1].spriteName = "icon_marble_friend";
					item.SpriteList[1].width = 62;
					item.SpriteList[1].height = 62;
					item.LabelList[3].effectColor = new Color32(0, 120, 219, 255);
					item.LabelList[3].transform.localPosition = Vector3.down * 37;
					item.LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 596);
				}

                #region ClickEvent Callbacks

                // Trigger 0 opens the profile, trigger 1 selects the opponent and trigger 2
                // handles friend requests; each is cleared before adding, so a recycled row does
                // not run an old handler.
                EventDelegate del2 = new EventDelegate(this, "OnClickUserInfo");
				EventDelegate.Parameter param4 = new EventDelegate.Parameter();
				param4.value = UserAIList[seq].UserId;
				param4.expectedType = typeof(long);

				del2.parameters[0] = param4;

				item.EventTriggerList[0].onClick.Clear();
				item.EventTriggerList[0].onClick.Add(del2);

				EventDelegate del1 = new EventDelegate(this, "OnClickSelectUserAi");
				EventDelegate.Parameter param5 = new EventDelegate.Parameter();
				param5.value = UserAIList[seq];
				param5.expectedType = typeof(UserAIList);

				del1.parameters[0] = param5;

				item.EventTriggerList[1].onClick.Clear();
				item.EventTriggerList[1].onClick.Add(del1);

				#endregion
			});

			m_RankingList.onInitializeItem = onInit;
			m_RankingList.Init(UserAIList.Count, true);

            
			m_EmptyLabel.gameObject.SetActive((UserAIList.Count == 0 ? true : false));

            // When the panel has drifted below -3, the spring component is turned off, and the
            // clip offset and scroll view position are set to opposite offsets.
            if (m_RankingList.m_Panel.transform.localPosition.y < -3)
            {
                if (m_RankingList.sp != null)
                {
					m_RankingList.sp.enabled = false;
                }
				m_RankingList.m_Panel.clipOffset = new Vector3(0, 2.35f, 0);
				m_RankingList.m_ScrollView.transform.localPosition = new Vector3(0, -2.35f, 0);
            }

			// Presses and releases the scroll view with smoothDragStart turned off, as the last
			// step after rebinding.
			m_RankingList.m_ScrollView.Press(true);
			m_RankingList.m_ScrollView.smoothDragStart = false;
			m_RankingList.m_ScrollView.Press(false);

		}

		private void OnClickInviteFriend(long TargetUserId, string NickName, int RequestState)
		{
			// The request is sent only while the friend list is under the table limit; otherwise a
			// toast is shown.
			if (SingletonGO<UserAccount>.Instance.MarbleFriendList.Count < SingletonGO<TableMGR>.Instance.SystemInfoData.GetSocialMarbleFriendLimit.val)
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;

				// Kept for FriendRejectCallBack, which clears this user's pending state.
				m_TargetId = TargetUserId;

				if (RequestState == 1)  // 친구요청 상태에 따라  취소 클릭 여부
				{
					WebRequest.FriendInviteDeny(TargetUserId, FriendRejectCallBack);
				}
				else
				{
					// Kept for the success toast in FriendInviteListCallBack.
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
			if (response.Success)
			{
				WebResponseFriendRequestList responses = WebResponseFriendRequestList.Create(response);

				// Each user in the returned pending list who appears in the current tab is marked
				// pending, so the rebuilt rows show the cancel state; n invites and m rows take n
				// times m comparisons.
				List<Friend> List = responses.InviteList.current;

				for (int i = 0; i < List.Count; i++)
				{
					for (int j = 0; j < this.UserAIList[m_Tag].Count; j++)
					{
						if (this.UserAIList[m_Tag][j].UserId == List[i].uId)
						{
							this.UserAIList[m_Tag][j].friendRequest = 1;                                                                                    // 요청값 1 주기
                        }
					}
				}
				SetRankingList(this.UserAIList[m_Tag]);
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 498), m_TargetNickName), 0, Global.ToastType.toast_default, 1f);
			}
			else
			{
				// On failure, the list is rebuilt unchanged and the server's message is shown.
				SetRankingList(this.UserAIList[m_Tag]);
				SingletonGO<ViewControllerMGR>.Instance.ShowToast(response.ResponseMessage, 0, Global.ToastType.toast_default, 1f);

			}

			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;

		}

		private void FriendRejectCallBack(WebResponse.ResponseData response)
		{
			if (response.Success)
			{

				for (int j = 0; j < this.UserAIList[m_Tag].Count; j++)
				{
					if (this.UserAIList[m_Tag][j].UserId == m_TargetId)
					{
						this.UserAIList[m_Tag][j].friendRequest = 0;
					}
				}
			}

			// The rebuild also runs on failure, leaving the pending state as it was.
			SetRankingList(this.UserAIList[m_Tag]);

			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		// 상대 AI 선택시 팝업 
		private void OnClickSelectUserAi(UserAIList UserDataInfo)
		{
			int Count = SingletonGO<TableMGR>.Instance.SystemInfoData.GetAIpvpPlayerRewardLimit.val;

			// Once m_AIRewardLimitCnt reaches the table limit, the player must confirm in a popup
			// that shows the limit; below it, the match starts directly.
			if (m_AIRewardLimitCnt >= Count)
			{
				UI_CommonPopup.DelOk fnOK = new UI_CommonPopup.DelOk(delegate ()
				{
					StartAI(UserDataInfo);
				});

				UI_CommonPopup.DelCancel fncancel = new UI_CommonPopup.DelCancel(delegate ()
				{

				});
				SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 968), Count), fnOK, fncancel);

			}
			else
			{
				StartAI(UserDataInfo);
			}
		}

		private void StartAI(UserAIList UserDataInfo)
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			// StartGame reads SelectedID for the self-check, and StartToConnect passes it to
			// OnGameStart. The lock set above is released at once, before StartGame locks again.
			SelectedID = UserDataInfo.UserId;

			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
			StartGame();
		}


		private void OnClickUserInfo(long TargetUserId)
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;

			// The result opens the profile in FriendDeckInfoCallBack.
			WebRequest.AiDeckInfo(TargetUserId, FriendDeckInfoCallBack);
		}

		private void FriendDeckInfoCallBack(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseAIDeckInfo responses = WebResponseAIDeckInfo.Create(response);

				UserAIList UserInfo = responses.RankPlayer;
				CUserDeck UserDeck = responses.AiDeck;
				CUserDice UserDice = responses.AiDice;
				// Only the first entry of the returned PvP info is passed on, and only when it is
				// not null.
				UserPvpInfo UserPvpinfo = responses.AiPVPinfo[0];

				// Overwrites the target that SetDisplay uses with the user being shown.
				m_TargetId = UserInfo.UserId;

				Dictionary<string, object> intent1 = new Dictionary<string, object>();
				intent1.Add("PlayerInventory", true);
				intent1.Add("UserDeck", UserDeck);
				intent1.Add("RankInfo", UserInfo);
				intent1.Add("UserDice", UserDice);
				intent1.Add("TotalRank", responses.TotalRank);
				intent1.Add("AranaRank", responses.AranaRank);
				intent1.Add("friend", responses.friend);
				intent1.Add("friendInvite", responses.friendInvite);
				intent1.Add("friendRequest", responses.friendRequest);
				// The opened view receives a reference to this menu under "RankMenu".
				intent1.Add("RankMenu", this);

				if (UserPvpinfo != null)
				{
					intent1.Add("UserPvpInfo", UserPvpinfo);
				}

				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_FRIEND_INFO, GameCommon.m_UiCenter, intent1, null);
			}
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		/// <summary>
		/// Sets friendRequest to State for the user in m_TargetId on the current tab and rebuilds
		/// the list; m_TargetId is the last user opened or invited from this menu.
		/// </summary>
		public void SetDisplay(int State)
		{
			for (int i = 0; i < this.UserAIList[m_Tag].Count; i++)
			{
				if (this.UserAIList[m_Tag][i].UserId == m_TargetId)
				{
					this.UserAIList[m_Tag][i].friendRequest = State;
				}
			}
			SetRankingList(this.UserAIList[m_Tag]);
		}
		#endregion
		public void OnClickRefreash()
		{
			// Dropping the cache entry makes OnClickSetAIBtn request the tab again.
			this.UserAIList[m_Tag] = null;
			// Only one cooldown runs at a time, and a running one is stopped first.
			if (m_Coroutine != null)
			{
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_Coroutine);
			}
			m_Coroutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(DelayCol());
			OnClickSetAIBtn(m_Tag);
		}

		private IEnumerator DelayCol()
		{
			// The button stays disabled for 5 seconds while the label shows 5, 4, 3, 2 and 1, and
			// then the normal text returns.
			float tTime = 5f;
			
			m_RefreshSprite.color = Color.gray;
			m_RefreshCol.enabled = false;

			while (tTime > 0)
			{
				m_RefreshLabel.text = tTime.ToString();
				tTime -= 1;

				yield return new WaitForSeconds(1f);
			}
			// The coroutine runs on CoroutineManager and can outlive this menu. This check relies
			// on Unity's overloaded null test, which is false for a destroyed component.
			if(m_RefreshCol)
			{
				m_RefreshCol.enabled = true;
				m_RefreshSprite.color = Color.white;
				m_RefreshLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 494);
			}

		}

		public void StartToConnect()
		{
			if (m_WaitPopup == null)
			{
				return;
			}
			// Stops the refresh cooldown before the match starts.
			if (m_Coroutine != null)
			{
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(m_Coroutine);
			}

			// The chapter is fixed here rather than taken from AppMGR as in Awake and
			// SetRankingList.
			string nChapterId = "CHAPTER_WORLDHERO";
			var PvPChapterData = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(nChapterId);					// 체급 맵 ID 넘김

			if (PvPChapterData != null)
			{
				// The map comes from the player's own battle points. With no chapter or map data,
				// the method returns without opening the wait popup.
				var MapData = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(nChapterId, SingletonGO<UserAccount>.Instance.UserPvpInfo[0].ptBattle);				// 현재  파동의 AI 레벨  넘김

				if (MapData != null)
				{
					int nStageLV = MapData.StageLV;
					// A stage level of 0 or less hides the arena number.
					if (nStageLV > 0)
					{
						m_WaitPopupArenaUIObj.SetActive(true);
						m_WaitPopupArenaNum.gameObject.SetActive(true);
						m_WaitPopupArenaNum.text = nStageLV.ToString();
					}
					else
					{
						m_WaitPopupArenaUIObj.SetActive(false);
						m_WaitPopupArenaNum.gameObject.SetActive(false);
					}

					m_WatiPopupPvpMapName.text = SingletonGO<StrMGR>.Instance.GetString(MapData.NameStrIdx);
					CPvpStageResInfo resData = SingletonGO<TableMGR>.Instance.GetPvpStageResInfoByIdx(MapData.StageIDX);

					if (resData != null)
					{
						m_WaitPopupMapImage.mainTexture = ComUtils.AssetBundles.GetVersusMapIcon<Texture>(resData.MapFileName);
					}

					// Failure callbacks are registered before the popup opens and the game starts,
					// so early failures reach this menu.
					SingletonGO<AppMGR>.Instance.OnMatchingFailedCallback = OnMatchingFailedCallback;
					SingletonGO<AppMGR>.Instance.OnResponseFailCallback = OnResponseFailCallback;

					SetActiveWaitPopup(true);

					// Versus info is filled before OnGameStart; the cancel and fail reports read
					// ArenaNumber and MatchCount from it.
					SingletonGO<UserAccount>.Instance.CurrentVersusInfo.MatchCount = 2;
					SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber = nStageLV;
					SingletonGO<UserAccount>.Instance.CurrentVersusInfo.PlayMode = 1;

					// The tab index is passed one higher, so the total tab goes as 1, together
					// with the chosen opponent's id.
					SingletonGO<AppMGR>.Instance.OnGameStart(GameController.GameMode.Pvp, null, SingletonGO<UserAccount>.Instance.StartItemList, false, 9, 2, -1, m_Tag + 1, SelectedID);
				}
			}
		}

		private void OnResponseFailCallback()
		{
			// Closing through SetActiveWaitPopup also refunds the clover.
			SetActiveWaitPopup(false);
		}

		private void OnMatchingFailedCallback()
		{
			// Set before the cancel, so OnClickWaitPopupCancel sends the cancel report and clears
			// the flag; the fail report is sent after that.
			adbrixMatchFailed = true;
			SingletonGO<ViewControllerMGR>.Instance.StopRequestIndicator();

			m_MatchingFailed = true;

			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 676), 0, Global.ToastType.toast_default, 1f);

			OnClickWaitPopupCancel();

			MonoSingleton<IGAWorksManager>.Instance.ArenaFail(SingletonGO<UserAccount>.Instance.CurrentVersusInfo.ArenaNumber, SingletonGO<UserAccount>.Instance.CurrentVersusInfo.MatchCount);
		}

		protected override void BackButton()
		{
			if (simulationMode)
			{
				return;
			}
			// While matching can still be cancelled, the back key cancels it instead of closing
			// the menu.
			if (m_CancelBtn.activeSelf)
			{
				OnClickWaitPopupCancel();
			}
			else
			{
				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
			}
		}

		public void ChangeMode()
		{

			// Fetches AI info only while the battle count is still 0; SetAIInfo then loads the
			// current tab.
			if(m_AIRewardLimitCnt == 0)
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				WebRequest.AIInfo(SetAIInfo);
			}
		}

		public void OnClickGoWebView()
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			WebRequest.SeasonReward(SeasonRewardCallback);
		}

		private void SeasonRewardCallback(WebResponse.ResponseData response)
		{

			if (response.Success)
			{
				
				WebResponseSeasonRewardInfo res = WebResponseSeasonRewardInfo.Set(response);
				// The popup is loaded from the popup bundle and filled with the season rewards;
				// input is released after either outcome.
				var popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_SeasonRewardInfoPopup", GameCommon.m_UiCenter, null, null, null, true) as UIPopupSeasonReward;
				popup.InitInfo(res.seasonRewards);
			}
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}
		public void OnClickReplay()
		{
			Debug.LogError("Running Platform = " + Application.platform);

			// The browser opens in the last folder a replay was loaded from, or in the data path
			// the first time.
			var path = PlayerPrefs.GetString("ReplayDirectory", Application.dataPath);

			var title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 261);

			// Filter set
			Crosstales.FB.ExtensionFilter[] filters = new[] { new Crosstales.FB.ExtensionFilter("Replay files", "enc", "replay"), };

			// Read File
			var selectedReplayFilePath = Crosstales.FB.FileBrowser.OpenSingleFile(title, path, filters);

			Debug.LogError("Replay file path = " + selectedReplayFilePath);

			if (string.IsNullOrEmpty(selectedReplayFilePath) == true)
			{
				return;
			}

			// Version check
			var extension = System.IO.Path.GetExtension(selectedReplayFilePath);
			// A file with no extension does nothing. Other extensions leave ReplayPacket null,
			// because it is cleared first and only the two matches set it. The comparison is
			// case-sensitive, so ".ENC" is not opened.
			if (string.IsNullOrEmpty(extension) == false)
			{
				PacketEvent.ReplayPacket = null;

				if (extension.Equals(".enc"))
				{
					// ENC FILE DECRYPT AND READ
					PacketEvent.ReplayPacket = ComUtils.OpenReplayPacket(selectedReplayFilePath);
				}
				else if (extension.Equals(".replay"))
				{
					// DECOMPRESS READ
					PacketEvent.ReplayPacket = ComUtils.OpenReplayPacketLZ4(selectedReplayFilePath);
				}

				// The folder is remembered only after a packet loads, and the replay starts only
				// after the player confirms.
				if (PacketEvent.ReplayPacket != null)
				{
					// SAVE DIRECTORY
					var directorySave = System.IO.Path.GetDirectoryName(selectedReplayFilePath);
					PlayerPrefs.SetString("ReplayDirectory", directorySave);

					// Move to replay battle
					UI_CommonPopup.DelOk fnOK = new UI_CommonPopup.DelOk(delegate ()
					{
						SingletonGO<AppMGR>.Instance.ActionReplay(false);
					});

					UI_CommonPopup.DelCancel fnCancel = new UI_CommonPopup.DelCancel(delegate ()
					{

					});

					var strReplayConfirm = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 95);
					var strClientDataProcessPopup = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 96);

					SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(strReplayConfirm, strClientDataProcessPopup, fnOK, fnCancel);
				}
			}
		}


		public void OnClickMatchHistory()
		{
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			// Requests the player's own replays; the replay panel opens only when the returned
			// list is not null.
			WebRequest.BattleReplayInfo(SingletonGO<UserAccount>.Instance.UserInfo.UserId, ReplayInfoCallBack);
		}
		private void ReplayInfoCallBack(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseBattleReplayInfo responses = WebResponseBattleReplayInfo.Create(response);

				if (responses.UserReplays != null)
				{
					Dictionary<string, object> intent = new Dictionary<string, object>();
					intent.Add("MatchHistoryList", responses.UserReplays);
					intent.Add("TargetId", SingletonGO<UserAccount>.Instance.UserInfo.UserId);

					ViewController viewController = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_replay)", GameCommon.m_UiCenter, intent, null);
				}
			}
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		public void OnClickAboutAI(bool IsActive)
        {
			m_AboutAiObj.gameObject.SetActive(IsActive);
        }
	}
}
