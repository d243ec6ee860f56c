/*
 * Runs the lobby mission popup, which has daily, weekly and event tabs. On open it fetches the
 * three mission lists from the server in a fixed chain: the daily callback sends the weekly
 * request, and the weekly callback sends the event request. Back key and UI events stay blocked
 * during the chain until the event response arrives or a daily or weekly step fails. Tab toggles
 * set m_MissionType, and SetType rebuilds the tab from the cached lists and table rows: it sorts
 * rows, sizes the completion bar and bonus button, and passes the list to SetList, which fills
 * recycled scroll rows. Update counts down the daily, weekly and per-event timers once a second
 * and refetches or rebuilds when one runs out.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using DG.Tweening;

	public sealed class LobbyUI_MissionMenu : ViewController
	{
		/// <summary>
		/// Tab toggles, indexed by the same tag OnClickToggleMission receives: 0 daily, 1 weekly, 2
		/// event. WaitResponse and Update select tabs through this index.
		/// </summary>
		public List<UIToggle>	m_ToggleList			= new List<UIToggle>();
		/// <summary>
		/// Labels by fixed index: 0 to 6 and 9 get static strings in CreateContents. 7 shows the
		/// completed count, 8 the daily or weekly countdown, 9 the no-event-missions notice and 10
		/// the reset description, which SetType or Update set.
		/// </summary>
		public List<UILabel>	m_LabelList				= new List<UILabel>();

		public BoxCollider		m_AddRewardCollider;
		public UISprite			m_AddRewardSprite;
		public UISprite			m_AddRewardGetSprite;
		/// <summary>
		/// Completion bar whose width SetType sets; 138 units counts as full in the width math.
		/// </summary>
		public UISprite			m_ClearMissionSlider;
		public GameObject		AddRewardObj;
		public UIRecycleListScroll	m_MissionListScroll;
		public List<GameObject> m_NewObj;
		/// <summary>
		/// Divider marks on the completion bar. Element 0 is cloned when a tab needs more marks, so
		/// at least one must be assigned.
		/// </summary>
		public List<GameObject> m_ClearMissionProgressbarDecoLine;
		public DOTweenAnimation m_TweenAni;

		public GameObject m_FxWeekly;
		public GameObject m_FxDaily;
		public GameObject m_LeftTimeSprite;

		/// <summary>
		/// The numeric values are sent to the server as mission type ids.
		/// </summary>
		private enum MissionType
		{
			All					= -1,
			Daily				= 101,
			Weekly				= 102,
			Event				= 103,
			Achievement			= 104,
		}

		/// <summary>
		/// Server day number used to look up the daily and event table rows.
		/// </summary>
		private int m_Day;
		/// <summary>
		/// Seconds left in the daily and weekly periods, decremented once a second by Update. A
		/// response overwrites them only once they have reached zero or below, so a refetch does
		/// not reset a running countdown.
		/// </summary>
		private int m_LimitDay;
		private int m_LimitWeek;
		/// <summary>
		/// Seconds accumulated since Update's last one-second tick.
		/// </summary>
		private float m_LeftTime;

		private MissionType m_MissionType = MissionType.Daily;

		/// <summary>
		/// Table rows of the shown tab, reordered in place by MissionTypeListSortCallBack and
		/// captured by SetList's row initializer.
		/// </summary>
		private List<CMissionTypeAll> m_MissionTypeAll;
		private List<WebResponseMissionList.CurrentList> m_DailyMissionList;
		private List<WebResponseMissionList.CurrentList> m_WeeklyMissionList;
		private List<WebResponseMissionList.CurrentList> m_EventMissionList;
		/// <summary>
		/// Refers to the same list object as the cached per-type list, so in-place updates in
		/// ResponseMissionReward also change that cache.
		/// </summary>
		private List<WebResponseMissionList.CurrentList> m_CurrentMissionList;

		private GameObject m_GetReward;

		private int m_DailyRewared;
		private int m_WeeklyRewared;
		private int m_EventRewared;
		/// <summary>
		/// Rewarded value of the shown tab, copied in SetType. A value of 1 with a full bar makes
		/// the bonus button claimable.
		/// </summary>
		private int m_Rewared;

		/// <summary>
		/// New badges for the tab headers, shown through m_NewObj at the end of SetType.
		/// </summary>
		private bool m_IsDailyNewObj;
		private bool m_IsWeeklyNewObj;
		private bool m_IsEventNewObj;

		/// <summary>
		/// True until the tab's first SetList. While true, in-progress rows animate their sliders
		/// up from zero.
		/// </summary>
		private bool m_IsFirstDaily = true;
		private bool m_IsFirstWeekly = true;
		private bool m_IsFirstEvent = true;
		private bool m_Isfirst = true;

		/// <summary>
		/// Parallel lists: entry i of m_LeftTimeList is the seconds left for the event row whose
		/// label is entry i of m_LeftTimeLabel.
		/// </summary>
		List<UILabel> m_LeftTimeLabel = new List<UILabel>();
		List<int> m_LeftTimeList = new List<int>();

		private string m_ResetTime = string.Empty;

		private void Start ()
		{
			// Puts the top menu two depth steps below this popup's panel and disables its mission
			// alert collider while the popup is open; DestroyContents re-enables the collider.
			LobbyUI_TopMenu topMenu = LobbySceneController.Instance.m_LobbyUITopMenu;
			topMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			topMenu.m_AlertPopUpMissionCol.enabled = false;
			// Formats the daily reset text with the local hour at the moment Start runs.
			m_ResetTime = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 143), ComUtils.GetLocalTime().Hour);

		}

		public override void OnResume()
		{
			// Repeats Start's depth and collider setup when the popup resumes.
			LobbyUI_TopMenu topMenu = LobbySceneController.Instance.m_LobbyUITopMenu;
			topMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
			topMenu.m_AlertPopUpMissionCol.enabled = false;
		}

		public override void OnCreate(string assetName)
		{
			base.OnCreate(assetName);
			UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkMission);
			m_ClearMissionSlider.gameObject.SetActive(true);

			// Blocks back key and all UI events until the fetch chain ends.
			AllowBackKey = false;
			UICamera.ignoreAllEvents = true;

			WebRequest.MissionAchievementList((int)MissionType.Daily, DailyResponseMissionList);

		}

		public void DailyResponseMissionList(WebResponse.ResponseData response)
		{
			int Complete = 0;

			if(response.Success == true)
			{
				// 일일 미션.
				WebResponseMissionList info = WebResponseMissionList.Create(response);

				if(info.missions.current.Count != 0)
				{
					// Counts State 3 rows up to the first State 2 row. A State 2 row sets the
					// tab's badge and ends the count early; for example, states 3, 3, 2, 3 leave
					// Complete at 2.
					for(int i = 0; i < info.missions.current.Count; i++)
					{
						if(info.missions.current[i].State == 3)
						{
							Complete++;
						}

						if(info.missions.current[i].State == 2)
						{
							m_IsDailyNewObj = true;
							break;
						}
					}

					// Equal counts with Rewarded 1 mean the daily bonus can be claimed, which also
					// sets the badge. m_Day is only updated from this response further down.
					if(Complete == SingletonGO<TableMGR>.Instance.GetMissionDailyByDay(m_Day).Count)
					{
						if(info.Rewarded == 1)
						{
							m_IsDailyNewObj = true;
						}
					}
				}

				m_Day = info.Today;
				m_DailyMissionList = info.missions.current;
				m_DailyRewared = info.Rewarded;
				if(m_LimitDay <= 0)
				{
					m_LimitDay = info.LimitDay;
				}

				// Input stays blocked while the weekly request is pending.
				AllowBackKey = false;
				UICamera.ignoreAllEvents = true;

				WebRequest.MissionAchievementList((int)MissionType.Weekly, WeeklyResponseMissionList);
			}
			else
			{
				// A failed step ends the chain and releases input; the lists not yet fetched keep
				// their previous values.
				AllowBackKey = true;
				UICamera.ignoreAllEvents = false;
			}
		}

		public void WeeklyResponseMissionList(WebResponse.ResponseData response)
		{
			int Complete = 0;

			if(response.Success == true)
			{
				// 주간 미션.
				WebResponseMissionList info = WebResponseMissionList.Create(response);

				if(info.missions.current.Count != 0)
				{
					for(int i = 0; i < info.missions.current.Count; i++)
					{
						if(info.missions.current[i].State == 3)
						{
							Complete++;
						}

						if(info.missions.current[i].State == 2)
						{
							m_IsWeeklyNewObj = true;
							break;
						}
					}

					// Weekly rows come from a table lookup that takes no day argument.
					if(Complete == SingletonGO<TableMGR>.Instance.GetMissionWeeklyByDay().Count)
					{
						if(info.Rewarded == 1)
						{
							m_IsWeeklyNewObj = true;
						}
					}
				}

				m_WeeklyMissionList = info.missions.current;
				m_WeeklyRewared = info.Rewarded;
				if(m_LimitWeek <= 0)
				{
					m_LimitWeek = info.LimitWeek;
				}

				AllowBackKey = false;
				UICamera.ignoreAllEvents = true;

				WebRequest.MissionAchievementList((int)MissionType.Event, EventResponseMissionList);
			}
			else
			{
				AllowBackKey = true;
				UICamera.ignoreAllEvents = false;
			}
		}

		public void EventResponseMissionList(WebResponse.ResponseData response)
		{
			int Complete = 0;

			if(response.Success == true)
			{
				// 이벤트 미션.
				WebResponseMissionList info = WebResponseMissionList.Create(response);

				// Event missions only set the badge; this type has no bonus-reward check.
				if(info.missions.current.Count != 0)
				{
					for(int i = 0; i < info.missions.current.Count; i++)
					{
						if(info.missions.current[i].State == 3)
						{
							Complete++;
						}

						if(info.missions.current[i].State == 2)
						{
							m_IsEventNewObj = true;
							break;
						}
					}
				}

				// This list is set last in the chain, so WaitResponse and Update's refetch guard
				// treat it being non-null as all three lists loaded.
				m_EventMissionList = info.missions.current;
				m_EventRewared = info.Rewarded;
			}

			// Input is released here whether or not the event request succeeded.
			AllowBackKey = true;
			UICamera.ignoreAllEvents = false;
		}

		public override void CreateContents()
		{
			// Static label texts. Labels 7, 8 and 10 change with the tab and are set in SetType
			// instead.
			m_LabelList[0].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 270);
			m_LabelList[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 271);
			m_LabelList[2].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 271);
			m_LabelList[3].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 272);
			m_LabelList[4].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 272);
			m_LabelList[5].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 273);
			m_LabelList[6].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 273);
			m_LabelList[9].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 278);
			// Hides the top menu's new badge for category 1 while the popup is open.
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.m_CategoryInfoList[1].New.SetActive(false);

			// An Index entry opens that tab once the lists are loaded. The intent is cleared so it
			// is handled only once.
			if(this.Intent != null)
			{
				if(this.Intent.ContainsKey("Index") == true)
				{
					int index = (int)Intent["Index"];
					StartCoroutine(WaitResponse(index));
				}

				this.Intent = null;
			}

			this.AllowBackKey = true;

			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.MissionPopUp();
		}

		private IEnumerator WaitResponse(int index)
		{
			// Polls once per frame. Turning the toggle on afterwards goes through
			// OnClickToggleMission to build that tab.
			yield return new WaitUntil(() => m_EventMissionList != null);

			m_ToggleList[index].value = true;
		}

		public override void DestroyContents()
		{
			// Undoes Start's collider change and refreshes the top menu's toggles.
			LobbyUI_TopMenu topMenu = LobbySceneController.Instance.m_LobbyUITopMenu;
			topMenu.m_AlertPopUpMissionCol.enabled = true;
			LobbySceneController.Instance.m_LobbyUITopMenu.UpdateToggleTopMenu(true, true);
		}

		public void OnClickPopupClose()
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);

		}

		public void ResponseMissionList()
		{
			// Rebuilds the shown tab from the cached lists.
			m_ClearMissionSlider.gameObject.SetActive(true);
			SetType();
		}

		void Update()
		{
			// Once a second, both period timers drop by one whichever tab is shown, and only the
			// shown tab's label is refreshed. Resetting m_LeftTime to zero drops the fraction past
			// one second.
			if(m_LeftTime >= 1.0f)
			{
				m_LimitDay--;
				m_LimitWeek--;
				m_LeftTime = 0.0f;

				switch(m_MissionType)
				{
				case MissionType.Daily:
					// At zero the daily period is over and the whole set is refetched. The
					// event-list check stops this from firing every second while the refetch is
					// pending, because RefreashList nulls that list and only the event response
					// restores it.
					if(m_LimitDay <= 0)
					{
						m_LabelList[8].text = "00:00:00";
						if(m_EventMissionList != null)
						{
							RefreashList(0);
						}
					}
					else
					{
						m_LabelList[8].text = ComUtils.GetFormatTimeLeft(m_LimitDay);
					}
					break;
				case MissionType.Weekly:
					if(m_LimitWeek <= 0)
					{
						m_LabelList[8].text = "00:00:00";
						if(m_EventMissionList != null)
						{
							RefreashList(1);
						}
					}
					else
					{
						// Weekly time uses the seconds format followed by a suffix string.
						m_LabelList[8].text = ComUtils.GetFormatTimeLeftSecond(m_LimitWeek) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 566);
					}
					break;
				case MissionType.Event:
					// Each registered event label counts down its own seconds independently.
					for(int i = 0; i < m_LeftTimeLabel.Count; i++)
					{
						m_LeftTimeList[i]--;
						m_LeftTimeLabel[i].text = EventLeftTime(m_LeftTimeList[i]);
						if(m_LeftTimeList[i] == 0)
						{
							// Setting the event toggle off and on again fires
							// OnClickToggleMission, which rebuilds the tab once an event mission
							// expires. This happens once, on the tick an entry reaches zero.
							m_ToggleList[2].Set(false);
							m_ToggleList[2].Set(true);
						}
					}
					break;
				}
			}

			m_LeftTime += Time.deltaTime;
		}

		/// <summary>
		/// Formats an event row's seconds with the largest nonzero unit, inside format string 408.
		/// For 90061, Days is 1 and string 39 gets "01". For 5400, Hours is 1 and string 40 gets
		/// "01". For 1800, Minutes is 30, string 41 gets "30", and the result is wrapped in an NGUI
		/// red color tag.
		/// </summary>
		private string EventLeftTime(int LeftTime)
		{
			string temp;

			int Days = LeftTime / 86400;
			int Hours = LeftTime % 86400 / 3600;
			int Mintutes = LeftTime % 3600 / 60;

			if(Days > 0)
			{
				temp = string.Format("{0:d2}", Days);
				return string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 408),
					string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 39), string.Format("{0:d2}", Days)));
			}
			else
			{
				if(Hours >= 1)
				{
					temp = string.Format("{0:d2}", Hours);
					return string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 408),
						string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 40), string.Format("{0:d2}", Hours)));
				}
				else
				{
					temp = string.Format("{0:d2}", Mintutes);
					return string.Format("[FF0000FF]{0}[-]", string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 408),
						string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 41), string.Format("{0:d2}", Mintutes))));
				}
			}
		}

		private void SetType()
		{
			int Complete = 0;

			// Stops coroutines started by this component, such as earlier progress animations or a
			// pending WaitResponse. Tweens those coroutines already started keep running.
			StopAllCoroutines();

			switch(m_MissionType)
			{
			case MissionType.Daily:
				m_Rewared = m_DailyRewared;
				m_CurrentMissionList = m_DailyMissionList;
				m_LabelList[10].text = m_ResetTime;
				m_LabelList[8].text = ComUtils.GetFormatTimeLeft(m_LimitDay);
				m_LeftTimeSprite.SetActive(true);
				// Table rows for the tab; the sort below reorders this list in place.
				m_MissionTypeAll = SingletonGO<TableMGR>.Instance.GetMissionDailyByDay(m_Day);
				AddRewardObj.gameObject.SetActive(true);
				m_LabelList[9].gameObject.SetActive(false);
				m_AddRewardSprite.spriteName = "mission_daily_reward";
				break;
			case MissionType.Weekly:
				m_Rewared = m_WeeklyRewared;
				m_CurrentMissionList = m_WeeklyMissionList;
				m_LabelList[10].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144);
				m_LabelList[8].text = ComUtils.GetFormatTimeLeftSecond(m_LimitWeek) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 566);
				m_LeftTimeSprite.SetActive(true);
				m_MissionTypeAll = SingletonGO<TableMGR>.Instance.GetMissionWeeklyByDay();
				AddRewardObj.gameObject.SetActive(true);
				m_LabelList[9].gameObject.SetActive(false);
				m_AddRewardSprite.spriteName = "mission_weekly_reward";
				break;
			case MissionType.Event:
				m_Rewared = m_EventRewared;
				m_CurrentMissionList = m_EventMissionList;
				m_LabelList[10].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 358);
				m_MissionTypeAll = SingletonGO<TableMGR>.Instance.GetMissionEventByDay(m_Day);
				m_LeftTimeSprite.SetActive(false);

				// Event rows register their countdown labels again as SetList fills them.
				m_LeftTimeLabel.Clear();
				m_LeftTimeList.Clear();

				AddRewardObj.gameObject.SetActive(false);

				// Label 9 is shown only when the table has no event missions for m_Day.
				if(m_MissionTypeAll.Count > 0)
					m_LabelList[9].gameObject.SetActive(false);
				else
					m_LabelList[9].gameObject.SetActive(true);
				break;
			}

			// The bonus button starts disabled and is enabled below only when the bonus can be
			// claimed.
			m_AddRewardCollider.enabled = false;
			// Reorders m_MissionTypeAll and adds the number of State 3 rows to Complete.
			Complete = MissionTypeListSortCallBack(Complete);

			// Each mission gets an equal share of the 138-unit bar. With 4 rows that is 34.5, with
			// divider marks at 34.5, 69 and 103.5. With no rows the float division gives infinity,
			// but Complete is then 0, so the width stays 0.
			float ProgressbarPosX = (float)138 / m_MissionTypeAll.Count;

			int DecoLineNum = m_MissionTypeAll.Count - 1;

			// Clones extra marks from the first one when needed. Surplus marks are hidden, never
			// destroyed.
			if(DecoLineNum > m_ClearMissionProgressbarDecoLine.Count)
			{
				int InstantiateNum = DecoLineNum - m_ClearMissionProgressbarDecoLine.Count;
				for(int i = 0; i < InstantiateNum; i++)
				{
					GameObject DecoLine = Instantiate(m_ClearMissionProgressbarDecoLine[0], m_ClearMissionSlider.transform);
					m_ClearMissionProgressbarDecoLine.Add(DecoLine);
				}
			}

			for(int i = 0; i < m_ClearMissionProgressbarDecoLine.Count; i++)
			{
				if(i < DecoLineNum)
				{
					m_ClearMissionProgressbarDecoLine[i].gameObject.SetActive(true);
					m_ClearMissionProgressbarDecoLine[i].transform.localPosition = new Vector3((i + 1) * ProgressbarPosX, 0, 0);
				}
				else
				{
					m_ClearMissionProgressbarDecoLine[i].gameObject.SetActive(false);
				}
			}

			if(Complete == 0)
			{
				m_ClearMissionSlider.enabled = false;
			}
			else
			{
				m_ClearMissionSlider.enabled = true;
			}
			// Truncating the share to an int and adding one per completed row puts a fully
			// completed set at or past 138. With 4 rows, 2 done gives 2*34+2 = 70 and 4 done gives
			// 140. With 7 rows, all done gives 7*19+7 = 140.
			m_ClearMissionSlider.width = (Complete * (int)ProgressbarPosX) + Complete;
			m_LabelList[7].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 390) + " " + Complete.ToString() + " / " + m_MissionTypeAll.Count.ToString();
			// A full bar with Rewarded 1 makes the bonus claimable: collider on, tween restarted,
			// white sprite and the tab's effect. A full bar with any other Rewarded value shows
			// the received mark and clears the tab's badge.
			if(m_ClearMissionSlider.width >= 138)
			{
				if(m_Rewared == 1)
				{
					m_AddRewardCollider.enabled = true;
					m_TweenAni.DORestart();
					m_AddRewardSprite.color = Color.white;
					m_AddRewardGetSprite.gameObject.SetActive(false);
					switch(m_MissionType)
					{
					case MissionType.Daily:
						m_FxDaily.SetActive(true);
						break;
					case MissionType.Weekly:
						m_FxWeekly.SetActive(true);
						break;
					case MissionType.Event:
						break;
					}
				}
				else
				{
					switch(m_MissionType)
					{
					case MissionType.Daily:
						m_IsDailyNewObj = false;
						break;
					case MissionType.Weekly:
						m_IsWeeklyNewObj = false;
						break;
					case MissionType.Event:
						m_IsEventNewObj = false;
						break;
					}

					m_FxDaily.SetActive(false);
					m_FxWeekly.SetActive(false);
					m_AddRewardCollider.enabled = false;
					m_TweenAni.DORewind();
					m_AddRewardSprite.color = Color.gray;
					m_AddRewardGetSprite.gameObject.SetActive(true);
				}
			}
			else
			{
				// Bar not full: the bonus is inactive and the received mark is hidden.
				m_FxDaily.SetActive(false);
				m_FxWeekly.SetActive(false);
				m_AddRewardCollider.enabled = false;
				m_AddRewardSprite.color = Color.gray;
				m_TweenAni.DORewind();
				m_AddRewardGetSprite.gameObject.SetActive(false);
			}

			m_NewObj[0].SetActive(m_IsDailyNewObj);
			m_NewObj[1].SetActive(m_IsWeeklyNewObj);
			m_NewObj[2].SetActive(m_IsEventNewObj);

			SetList(m_MissionTypeAll);
		}

		/// <summary>
		/// Orders table rows by server state: State 2, then State 1, then rows with no matching
		/// entry or another state, then State 3. For example, rows A, B, C, D with A=3, B=2, C=1
		/// and D absent become B, C, D, A, and Complete grows by 1. Matched rows are removed as
		/// they are found, so the unmatched rows are what remain.
		/// </summary>
		private int MissionTypeListSortCallBack(int Complete)
		{
			List<CMissionTypeAll> CompleteList = new List<CMissionTypeAll>();
			List<CMissionTypeAll> RewardList = new List<CMissionTypeAll>();
			List<CMissionTypeAll> NotSureList = new List<CMissionTypeAll>();
			int rewardCount = 0;

			for(int i = 0; i < m_CurrentMissionList.Count; i++)
			{
				for(int j = 0; j < m_MissionTypeAll.Count; j++)
				{
					if(m_MissionTypeAll[j].Idx == m_CurrentMissionList[i].MissionIdx)
					{
						if(m_CurrentMissionList[i].State == 2)
						{
							RewardList.Add(m_MissionTypeAll[j]);
							m_MissionTypeAll.Remove(m_MissionTypeAll[j]);
							rewardCount++;
							// Stepping j back after Remove keeps the row that slid into slot j
							// from being skipped.
							j--;
						}
						else if(m_CurrentMissionList[i].State == 1)
						{
							NotSureList.Add(m_MissionTypeAll[j]);
							m_MissionTypeAll.Remove(m_MissionTypeAll[j]);
							j--;
						}
						else if(m_CurrentMissionList[i].State == 3)
						{
							Complete += 1;
							CompleteList.Add(m_MissionTypeAll[j]);
							m_MissionTypeAll.Remove(m_MissionTypeAll[j]);
							j--;
						}
					}
				}
			}

			// If no row is State 2 and some table rows are still unmatched, the tab's badge is
			// cleared.
			if(rewardCount == 0 && m_MissionTypeAll.Count != 0)
			{
				switch(m_MissionType)
				{
				case MissionType.Daily:
					m_IsDailyNewObj = false;
					break;
				case MissionType.Weekly:
					m_IsWeeklyNewObj = false;
					break;
				case MissionType.Event:
					m_IsEventNewObj = false;
					break;
				}
			}

			RewardList.AddRange(NotSureList);
			RewardList.AddRange(m_MissionTypeAll);
			RewardList.AddRange(CompleteList);

			m_MissionTypeAll.Clear();
			m_MissionTypeAll.AddRange(RewardList);
			return Complete;
		}

		/// <summary>
		/// Toggles report both turning off and turning on, and only the toggle turned on acts. Tags
		/// 0, 1 and 2 pick daily, weekly and event.
		/// </summary>
		public void OnClickToggleMission(int Tag)
		{
			if(UIToggle.current != null)
			{
				if(UIToggle.current.value == true)
				{
					switch(Tag)
					{
					case 0:
						m_MissionType = MissionType.Daily;
						break;
					case 1:
						m_MissionType = MissionType.Weekly;
						break;
					case 2:
						m_MissionType = MissionType.Event;
						break;
					}

					// While the daily period still has time the cached lists are reused. Otherwise
					// everything is refetched and the tab is selected again once the lists are
					// loaded.
					if(m_LimitDay > 0)
					{
						SetType();
					}
					else
					{
						RefreashList(Tag);
					}
				}
			}
		}

		/// <summary>
		/// Clears and nulls all three lists before refetching so that WaitResponse, started below,
		/// waits for the new event list and not the old one. Lists not yet loaded are skipped
		/// when clearing.
		/// </summary>
		private void RefreashList(int index)
		{
			if(m_DailyMissionList != null) m_DailyMissionList.Clear();
			if(m_WeeklyMissionList != null) m_WeeklyMissionList.Clear();
			if(m_EventMissionList != null) m_EventMissionList.Clear();
			m_DailyMissionList = null;
			m_WeeklyMissionList = null;
			m_EventMissionList = null;

			// Input is blocked until the refetch chain ends, as in OnCreate.
			AllowBackKey = false;
			UICamera.ignoreAllEvents = true;

			WebRequest.MissionAchievementList((int)MissionType.Daily, DailyResponseMissionList);

			StartCoroutine(WaitResponse(index));
		}

		public void OnClickBtnAddReward()
		{
			// Requests the shown tab's bonus reward, using its numeric type id, such as 101 for
			// daily.
			WebRequest.MissionSpecailReward((int)m_MissionType, ResponseMissionReward);
		}

		/// <summary>
		/// Bound by name through an NGUI EventDelegate in SetList, with the row's mission type and
		/// user mission index as its two int parameters. Renaming it breaks that binding.
		/// </summary>
		public void OnClickBtnReward(int MissionType, int UserMissionIdx)
		{
			WebRequest.MissionReward(MissionType, UserMissionIdx, ResponseMissionReward);
		}

		public void ResponseMissionReward(WebResponse.ResponseData response)
		{
			if(response.Success == true)
			{
				WebResponseMissionList result = WebResponseMissionList.Update(response);
				List<WebResponseMissionList.CurrentList> updateList = result.missions.updated;

				// Entries with a matching UserMissionIdx are replaced in the shown list, which is
				// also the cached list for this tab.
				if(updateList != null)
				{
					for(int i = 0; i < updateList.Count; i++)
					{
						for(int j = 0; j < m_CurrentMissionList.Count; j++)
						{
							if(m_CurrentMissionList[j].UserMissionIdx == updateList[i].UserMissionIdx)
							{
								m_CurrentMissionList[j] = updateList[i];
							}
						}
					}
				}

				SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.m_CategoryInfoList[1].New.SetActive(false);

				// The new Rewarded value goes to the shown tab's cache so the rebuild below shows
				// the right bonus state.
				switch(m_MissionType)
				{
				case MissionType.Daily:
					m_DailyRewared = result.Rewarded;
					break;
				case MissionType.Weekly:
					m_WeeklyRewared = result.Rewarded;
					break;
				case MissionType.Event:
					m_EventRewared = result.Rewarded;
					break;
				}
				SetType();

				// The reward popup opens after the tab is rebuilt and lists the granted rewards.
				MainUI_Reward_Item reward = (MainUI_Reward_Item)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)");
				string rewardTitle = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 399);
				reward.InitItemReward(result.rewards, 2, rewardTitle);
			}
		}

		/// <summary>
		/// Gives the scroll a row initializer and the row count. Rows are recycled, so the
		/// initializer first resets anything a previous row may have changed, such as click
		/// handlers, the complete mark, the limit label and any running slider tween, and then
		/// fills the row from MissionList[seq].
		/// </summary>
		private void SetList(List<CMissionTypeAll> MissionList)
		{
			UIRecycleListScroll.OnInitializeItem onItemInitializer = (UIItemDisplayInfo go, int seq) =>
			{
				UIMissionDisplayInfo info = go as UIMissionDisplayInfo;

				info.Index = seq;

				info.UIData.m_Tag = MissionList[seq].ShortCut;

				info.MissionInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(MissionList[seq].MissionWork_Detail), MissionList[seq].Aparam.ToString());
				info.MissionInfo.color = new Color32(253, 224, 58, 255);
				info.GetCompleteSprite.gameObject.SetActive(false);
				info.levelLabel.text = "x" + MissionList[seq].Reward_Count.ToString();
				info.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(MissionList[seq].MissionWork_Name);
				info.gradeSprite.gameObject.SetActive(false);
				info.ItemIconChar.gameObject.SetActive(false);
				info.ItemGradeChar.gameObject.SetActive(false);
				info.iconTexture.gameObject.SetActive(true);

				// These reward type ids take their icon from the resource item table; the next
				// group uses the adventure item table.
				if (MissionList[seq].reward_TypeIdx == 81 || MissionList[seq].reward_TypeIdx == 82 ||
					MissionList[seq].reward_TypeIdx == 83 || MissionList[seq].reward_TypeIdx == 1 ||
					MissionList[seq].reward_TypeIdx == 31 || MissionList[seq].reward_TypeIdx == 41 ||
					MissionList[seq].reward_TypeIdx == 71 || MissionList[seq].reward_TypeIdx == 91 ||
					MissionList[seq].reward_TypeIdx == 801 || MissionList[seq].reward_TypeIdx == 1031 ||
					MissionList[seq].reward_TypeIdx == 1041)
				{
					CResItemInfo ItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(MissionList[seq].reward_Idx);
					info.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(ItemInfo);
					info.gradeSpriteBg.spriteName = "img_item_bg";
					info.gradeSpriteLine.spriteName = "img_item_frame";
				}
				else if(MissionList[seq].reward_TypeIdx == 101 || MissionList[seq].reward_TypeIdx == 201 ||
						MissionList[seq].reward_TypeIdx == 301)
				{
					CResAdventureItemInfo ItemInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(MissionList[seq].reward_Idx);
					CAdventureItemInfo ItemInfo1 = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(MissionList[seq].reward_Idx, true);
					info.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(ItemInfo.IconSpriteName);
				}

				CMissionKindsInfo KindsInfo = SingletonGO<TableMGR>.Instance.MissionKindsInfoData.FindFromIndex(MissionList[seq].MissionWork_Kind);
				info.spriteSelect.spriteName = KindsInfo.Mission_Icon;

				info.onEventTrigger.onClick.Clear();

				info.LimitLabel.gameObject.SetActive(false);

				// Kills any fill tween still running on this slider. The tween was given the
				// slider as its id.
				info.MissionSlider.DOKill();

				switch(m_MissionType)
				{
				case MissionType.Daily:
					info.spriteNew.spriteName = "img_list_day_bg2";
					info.nameLabel.effectColor = new Color32(1, 71, 131, 255);
					break;
				case MissionType.Weekly:
					info.spriteNew.spriteName = "img_list_week_bg2";
					info.nameLabel.effectColor = new Color32(111, 19, 46, 255);
					break;
				case MissionType.Event:
					info.LimitLabel.gameObject.SetActive(true);
					info.spriteNew.spriteName = "img_list_event_bg2";
					info.nameLabel.effectColor = new Color32(141, 94, 48, 255);

					// Event rows start counting down from the table's LeftTime in seconds.
					int LeftTime = (int)MissionList[seq].LeftTime;

					info.LimitLabel.text = EventLeftTime(LeftTime);

					// A recycled label is registered only once. Its time is replaced with that of
					// the row it now shows.
					int labelIndex = m_LeftTimeLabel.IndexOf(info.LimitLabel);
					if(labelIndex < 0)
					{
						m_LeftTimeLabel.Add(info.LimitLabel);
						m_LeftTimeList.Add(LeftTime);
					}
					else
					{
						m_LeftTimeList[labelIndex] = LeftTime;
					}

					info.MissionInfo.color = new Color32(131, 42, 3, 255);
					break;
				}

				// Uses the first server entry with the row's mission index and returns. Rows with
				// no entry fall through to the zero-progress setup at the end.
				for(int i = 0; i < m_CurrentMissionList.Count; i++)
				{
					if(MissionList[seq].Idx == m_CurrentMissionList[i].MissionIdx)
					{
						info.MissionAttainment.text = m_CurrentMissionList[i].CurrentCnt + " / " + MissionList[seq].Aparam.ToString();

						// State 2: a claim button that calls OnClickBtnReward with this entry's
						// type and user mission index.
						if(m_CurrentMissionList[i].State == 2)
						{
							switch(m_MissionType)
							{
							case MissionType.Daily:
								info.spriteNew.spriteName = "img_list_day_bg";
								break;
							case MissionType.Weekly:
								info.spriteNew.spriteName = "img_list_week_bg";
								break;
							case MissionType.Event:
								info.spriteNew.spriteName = "img_list_event_bg";
								break;
							}

							info.wearSprite.spriteName = "btn_reward";
							info.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 274);
							info.wearLabel.effectColor = new Color(0.5176471f, 0.23529412f, 0.06666667f);

							info.UIData.m_Tag = m_CurrentMissionList[i].UserMissionIdx;


							EventDelegate.Parameter param0 = new EventDelegate.Parameter();
							param0.value = m_CurrentMissionList[i].MissionType;
							param0.expectedType = typeof(int);

							EventDelegate.Parameter param1 = new EventDelegate.Parameter();
							param1.value = m_CurrentMissionList[i].UserMissionIdx;
							param1.expectedType = typeof(int);

							EventDelegate myDelegate = new EventDelegate(this, "OnClickBtnReward");
							myDelegate.parameters[0] = param0;
							myDelegate.parameters[1] = param1;

							info.onEventTrigger.onClick.Add(myDelegate);

							info.MissionSlider.value = 1;
						}
						else if(m_CurrentMissionList[i].State == 3)
						{
							// State 3: a finished row with the complete mark and a full slider; no
							// click handler is added.
							switch(m_MissionType)
							{
							case MissionType.Daily:
								info.spriteNew.spriteName = "img_list_day_bg";
								break;
							case MissionType.Weekly:
								info.spriteNew.spriteName = "img_list_week_bg";
								break;
							case MissionType.Event:
								info.spriteNew.spriteName = "img_list_event_bg";
								break;
							}

							info.wearSprite.spriteName = "btn_reward";
							info.GetCompleteSprite.gameObject.SetActive(true);
							info.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 275);
							info.MissionSlider.value = 1;
						}
						else
						{
							// Any other state: a shortcut button and progress CurrentCnt / Aparam,
							// so 3 of 5 gives 0.6.
							info.wearSprite.spriteName = "btn_quick";
							info.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 30);
							info.wearLabel.effectColor = new Color32(56, 113, 0, 255);

							EventDelegate.Parameter param0 = new EventDelegate.Parameter();
							param0.value = MissionList[seq].ShortCut;
							param0.expectedType = typeof(int);

							// ShortCut is bound by name, so the method name must match this
							// string.
							EventDelegate myDelegate = new EventDelegate(this, "ShortCut");
							myDelegate.parameters[0] = param0;

							info.onEventTrigger.onClick.Add(myDelegate);

							switch(m_MissionType)
							{
							case MissionType.Daily:
								// On the tab's first build the slider fills from 0 by tween
								// instead of being set directly.
								if(m_IsFirstDaily == true)
								{
									info.MissionSlider.value = 0;

									StartCoroutine(coShowProgressBarChange(info.MissionSlider, m_CurrentMissionList[i].CurrentCnt, MissionList[seq].Aparam));
								}
								else
								{
									info.MissionSlider.value = (float)m_CurrentMissionList[i].CurrentCnt / (float)MissionList[seq].Aparam;
								}
								break;
							case MissionType.Weekly:
								if(m_IsFirstWeekly == true)
								{
									info.MissionSlider.value = 0;

									StartCoroutine(coShowProgressBarChange(info.MissionSlider, m_CurrentMissionList[i].CurrentCnt, MissionList[seq].Aparam));
								}
								else
								{
									info.MissionSlider.value = (float)m_CurrentMissionList[i].CurrentCnt / (float)MissionList[seq].Aparam;
								}
								break;
							case MissionType.Event:
								if(m_IsFirstEvent == true)
								{
									info.MissionSlider.value = 0;

									StartCoroutine(coShowProgressBarChange(info.MissionSlider, m_CurrentMissionList[i].CurrentCnt, MissionList[seq].Aparam));
								}
								else
								{
									info.MissionSlider.value = (float)m_CurrentMissionList[i].CurrentCnt / (float)MissionList[seq].Aparam;
								}
								break;
							}
						}

						return;
					}
				}

				// No server entry: the row shows 0 progress and a shortcut button.
				info.MissionSlider.value = 0;
				info.MissionAttainment.text = "0 / " + MissionList[seq].Aparam.ToString();

				info.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 30);
				info.wearLabel.effectColor = new Color32(56, 113, 0, 255);

				EventDelegate.Parameter Mission_Param0 = new EventDelegate.Parameter();
				info.wearSprite.spriteName = "btn_quick";
				Mission_Param0.value = MissionList[seq].ShortCut;
				Mission_Param0.expectedType = typeof(int);

				EventDelegate Mission_Delegate = new EventDelegate(this, "ShortCut");
				Mission_Delegate.parameters[0] = Mission_Param0;

				info.onEventTrigger.onClick.Add(Mission_Delegate);
			};

			m_MissionListScroll.onInitializeItem = onItemInitializer;
			m_MissionListScroll.Init(MissionList.Count, true);
			m_MissionListScroll.m_ScrollView.MoveRelative(Vector3.down * 10);

			// Clearing the flag after Init means rows initialized later, including on rebuilds,
			// get their sliders set directly.
			switch(m_MissionType)
			{
			case MissionType.Daily:
				m_IsFirstDaily = false;
				break;
			case MissionType.Weekly:
				m_IsFirstWeekly = false;
				break;
			case MissionType.Event:
				m_IsFirstEvent = false;
				break;
			}
		}

		/// <summary>
		/// Starts a two-second tween from the slider's current value to targetValue /
		/// maxInnerValue, capped at 1 (7 of 5 gives 1.0), and ends after one frame. The tween runs
		/// on its own, so StopAllCoroutines does not halt it, while DOKill in SetList does, since
		/// the tween's id is the slider.
		/// </summary>
		IEnumerator coShowProgressBarChange(UISlider slider, int targetValue, int maxInnerValue)
		{
			float loopTimeLimit = 2.0f;
			float sliderCurrentValue = slider.value;
			float sliderChangeValue = (float)targetValue / (float)maxInnerValue;

			if(sliderChangeValue > 1.0f)
			{
				sliderChangeValue = 1.0f;
			}

			DOTween.To(() => slider.value, (float value) => { slider.value = value; }, sliderChangeValue, loopTimeLimit).SetId(slider).OnComplete(delegate ()
			{
			});

			yield return null;
		}

		/// <summary>
		/// Goes to the shortcut target, then closes the popup.
		/// </summary>
		public void ShortCut(int ShortCut)
		{
			ComUtils.ShortCut.MoveShortCut(ShortCut);

			OnClickPopupClose();
		}

		/// <summary>
		/// The back key closes the popup only while AllowBackKey is set, so it is ignored whenever
		/// a fetch step has cleared that flag.
		/// </summary>
		protected override void BackButton()
		{
			if(AllowBackKey)
			{
				OnClickPopupClose();
			}
		}

	}
}
