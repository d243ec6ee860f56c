/*
 * Drives the lobby's challenge screen. It gets the current challenge list either from a response
 * handed over in Intent or from a web request, and ResponseChallengeList then lays out up to four
 * cards (character, oopart, hero, collabo), orders them in the grid and fills in rewards, entry
 * cost and progress. Update ticks per-card second counters that start from the server-time gaps
 * computed there; when a countdown runs out, the card either switches to a fixed label or, if its
 * other counter is still positive, CreateContents refetches the list. The enter handlers record
 * the challenge type on the shared result object, so a response that arrives after returning from
 * a game can reopen the same challenge. The hero and collabo cards restrict the lobby's character
 * camera to the UI layer, and DestroyContents restores it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client.UI;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed partial class LobbyUI_Challege : ViewController
	{
		public UILabel m_Title;//챌린지 타이틀
		public UIGrid m_Grid;
		public UIScrollView m_ChallengeScroll;
		public ChallengeUIInfo m_OopartsChallenge; //파츠
		public ChallengeUIInfo m_CharChallenge; //캐릭터
		public GameObject m_CharChallengeObj;
		public GameObject m_OopartsChallengeObj;
		/// <summary>
		/// Prefab for the hero card; ResponseChallengeList instantiates it once into
		/// m_HeroChallenge and reuses that copy on later responses.
		/// </summary>
		public UIChallengeIslandDisplayInfo m_SpecialChallengeObj; //히어로
		/// <summary>
		/// Prefab for the collabo card, instantiated once into m_CollaboChallenge the first time a
		/// collabo entry arrives.
		/// </summary>
		public UIChallengeIslandDisplayInfo m_CollaboChallengeObj;//콜라보
		/// <summary>
		/// Runtime copy of m_SpecialChallengeObj; it stays null until a response containing a hero
		/// challenge arrives, which is why HeroTime checks it first.
		/// </summary>
		private UIChallengeIslandDisplayInfo m_HeroChallenge; //히어로
		/// <summary>
		/// Runtime copy of m_CollaboChallengeObj; it stays null until a collabo challenge is
		/// received, so Update checks it before ticking.
		/// </summary>
		private UIChallengeIslandDisplayInfo m_CollaboChallenge;//콜라보
		/// <summary>
		/// Replaced wholesale by the response's current list, so the instance created here is only
		/// used until the first successful response.
		/// </summary>
		private List<WebResponseChallengeList.ChallengeData.ChallengeInfo> m_recDataList = new List<WebResponseChallengeList.ChallengeData.ChallengeInfo>();
		/// <summary>
		/// Each of these four holds the first entry of its challenge type found in the last
		/// response, or null when that type is absent; the click handlers and SetChallengeData do
		/// nothing for a null entry.
		/// </summary>
		private WebResponseChallengeList.ChallengeData.ChallengeInfo m_recCharList; //캐릭터
		private WebResponseChallengeList.ChallengeData.ChallengeInfo m_recOopartsList; //우파츠
		private WebResponseChallengeList.ChallengeData.ChallengeInfo m_recHeroList;//영웅
		private WebResponseChallengeList.ChallengeData.ChallengeInfo m_recCollaboList; //콜라보
		private List<WebResponseChallengeList.ChallengeData.ChallengeInfo> m_recAlwaysList = new List<WebResponseChallengeList.ChallengeData.ChallengeInfo>();
		/// <summary>
		/// These eight counters are whole seconds, set from server-time differences in
		/// ResponseChallengeList and decremented once per tick in Update; a value below 1 means
		/// that phase has run out, and a counter never assigned stays 0.
		/// </summary>
		private int m_LimitOpenLimitTime; //챌린지 시작까지 남은 시간
		private int m_LimitCloseLimitTime; //챌린지 종료까지 남은 시간
		private int m_CollaboOpenLimitTime; //챌린지 시작까지 남은 시간
		private int m_CollaboCloseLimitTime; //챌린지 종료까지 남은 시간
		private int m_CharOpenLimitTime; //캐릭터 챌린지 시작까지 남은 시간
		private int m_CharCloseLimitTime; //캐릭터 챌린지 종료까지 남은 시간
		private int m_OopartsOpenLimitTime; //오파츠 챌린지 시작까지 남은 시간
		private int m_OopartsCloseLimitTime; //오파츠 챌린지 종료까지 남은 시간
		/// <summary>
		/// Accumulates Time.deltaTime. A tick runs on the first frame at or after one accumulated
		/// second, and then the value is reset to 0, so any fraction past 1 is discarded.
		/// </summary>
		private float m_LeftTime = 0f; //1초마다 시간 갱신
		/// <summary>
		/// Starts as a private instance. After a successful response it is replaced by the shared
		/// UserAccount.ThisResultGame, so the IsEnterFromGame writes in the enter handlers then
		/// reach the shared object.
		/// </summary>
		private ResultGame m_ResultInfo = new ResultGame();
		/// <summary>
		/// Null means nothing is saved. The hero and collabo setup save only when it is null, so a
		/// second setup cannot overwrite the original mask with the already restricted one.
		/// </summary>
		private int? m_SavedCullingMask; //변경 전 카메라 컬링 마스크
		private void Start()
		{
			// Builds the close-label text for the two fixed cards; for Korean, an extra string is
			// appended to each name before it is formatted into the shared template.
			string CharStrNum = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 90);
			string OopartsStrNum = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 91);
			if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
			{
				CharStrNum += " " + SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 282);
				OopartsStrNum += " " + SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 282);
			}
			m_CharChallenge.m_CloseLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 406), CharStrNum);
			m_OopartsChallenge.m_CloseLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 406), OopartsStrNum);

			// The guide objects on both fixed cards follow the same app setting that later drives
			// the hero and collabo guide triggers.
			bool isGuideActivate = AppSettings.Instance.ActivateNaverCafePlug;
			m_OopartsChallenge.m_GuideObj.SetActive(isGuideActivate);
			m_CharChallenge.m_GuideObj.SetActive(isGuideActivate);
			// Aligns the lobby top menu's depth with the depth of this view's root UIPanel.
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);
		}

		public override void OnCreate(string assetName)
		{
			base.OnCreate(assetName);
			// After the base setup, shows the live-operation popup keyed to the challenge room
			// link.
			UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkChallengeRoom);
		}

		public override void CreateContents()
		{
			// Clears any callback still queued on the lobby controller, such as a DestroyWindow
			// added by an earlier OnClickBack.
			LobbySceneController.Instance.m_VoidMethod = null;
			m_Title.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 73);
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true, false);
			// A caller can hand over an already fetched response in Intent; otherwise the list is
			// requested from the server. An Intent without a Response key fetches nothing.
			if (Intent != null)
			{
				if (Intent.ContainsKey("Response"))
				{
					WebResponse.ResponseData response = Intent["Response"] as WebResponse.ResponseData;
					ResponseChallengeList(response);
				}
				// Clearing Intent makes later calls, such as a timer-driven refresh from Update,
				// take the web request path instead of reusing the old response.
				Intent = null;
            }
			else
			{
				// Input and the back key stay blocked until ResponseChallengeList turns them back
				// on, which it does whether or not the request succeeded.
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;
				WebRequest.ChallengeList(ResponseChallengeList);
			}
			// Both managers are notified on every call, including timer-driven refreshes.
			UnityHelper.MonoSingleton<AnalyticsManager>.Instance.EnterChallenge();
			UnityHelper.MonoSingleton<TutorialManager>.Instance.EnterChallenge();
		}
		/// <summary>
		/// Undoes the camera setup made for the hero model. The culling mask saved before it was
		/// changed is restored, and the quad and main camera come back.
		/// </summary>
		public override void DestroyContents()
		{
			// Removes any hero model that ResponseChallengeList loaded under the detail model
			// root.
			NGUITools.DestroyChildren(LobbySceneController.Instance.m_DetailModelRoot);
			// Restores only when a mask was saved, then clears it so the next setup captures the
			// camera's current mask again.
			if (m_SavedCullingMask != null)
			{
				LobbySceneController.Instance.CharModelCamera.cullingMask = m_SavedCullingMask.Value;
				m_SavedCullingMask = null;
			}
			LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(false);
			LobbySceneController.Instance.m_CharModelQuad.SetActive(true);
			LobbySceneController.Instance.MainCamera.enabled = true;
			LobbySceneController.Instance.m_VoidMethod = null;
		}
		private void DestroyWindow()
		{
			// Reached through the lobby controller's callback that OnClickBack queues, not called
			// directly.
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);

		}

		public void OnClickBack()
		{
			// DestroyWindow is added to the controller's multicast callback rather than run here,
			// so this view is removed only when the controller invokes that callback.
			LobbySceneController.Instance.m_VoidMethod += DestroyWindow;
			LobbySceneController.Instance.ChangeWindow();
		}

		/// <summary>
		/// Opens the collabo challenge. If the user already has a run (UserChallengeIdx above -1)
		/// it shows a start panel; otherwise it shows the detail popup with the seconds left until
		/// opening. It does nothing before a collabo entry has been received.
		/// </summary>
		public void OnClickCollaboEnter()
		{
			if (m_recCollaboList != null)
			{
				// Set before loading the panel and cleared only if the start panel was created, so
				// on the popup path or after a failed load it stays true.
				IsDontCreateContents = true;
				// Recording the type on the shared result lets ResponseChallengeList reopen this
				// same challenge when the lobby is re-entered from a game.
				SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType = ResultGame.ChallengeType.Collabo;
				if (m_recCollaboList.UserChallengeIdx > -1)
				{
					LobbyUI_ChallengeStart panel = (LobbyUI_ChallengeStart)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeStart)");
					if (panel != null)
					{
						panel.Init(m_recCollaboList);
						IsDontCreateContents = false;
						// The start panel has taken over, so the reopen request is consumed.
						m_ResultInfo.IsEnterFromGame = false;
					}
				}
				else
				{
					LobbyUI_ChallengeDetailPopup popup = (LobbyUI_ChallengeDetailPopup)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeDetailPopup)");
					// Passes m_CollaboOpenLimitTime as it stands at click time, already reduced by
					// Update's ticks.
					popup.Init(m_recCollaboList, this, m_CollaboOpenLimitTime);
				}
			}
		}
		/// <summary>
		/// Hero counterpart of OnClickCollaboEnter, using m_recHeroList and m_LimitOpenLimitTime;
		/// it is also the target the hero card's click delegate binds by name in
		/// ResponseChallengeList.
		/// </summary>
		public void OnClickLimitEnter()
		{
			if (m_recHeroList != null)
			{
				IsDontCreateContents = true;
				SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType = ResultGame.ChallengeType.Hero;
				if (m_recHeroList.UserChallengeIdx > -1)
				{
					LobbyUI_ChallengeStart panel = (LobbyUI_ChallengeStart)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeStart)");
					if (panel != null)
					{
						panel.Init(m_recHeroList);
						IsDontCreateContents = false;
						m_ResultInfo.IsEnterFromGame = false;
					}
				}
				else
				{
					LobbyUI_ChallengeDetailPopup popup = (LobbyUI_ChallengeDetailPopup)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeDetailPopup)");
					popup.Init(m_recHeroList, this, m_LimitOpenLimitTime);
				}
			}
		}

		/// <summary>
		/// Character card entry; unlike the hero and collabo handlers, it leaves
		/// IsDontCreateContents untouched.
		/// </summary>
		public void OnClickAlwaysEnterA()
		{
			if (m_recCharList != null)
			{
				SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType = ResultGame.ChallengeType.Character;
				if (m_recCharList.UserChallengeIdx > -1)
				{
					LobbyUI_ChallengeStart panel = (LobbyUI_ChallengeStart)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeStart)");
					if (panel != null)
					{
						panel.Init(m_recCharList);
						m_ResultInfo.IsEnterFromGame = false;
					}
				}
				else
				{
					LobbyUI_ChallengeDetailPopup popup = (LobbyUI_ChallengeDetailPopup)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeDetailPopup)");
					popup.Init(m_recCharList, this, m_CharOpenLimitTime);
				}
			}
		}

		/// <summary>
		/// Oopart card entry, following the same flow as OnClickAlwaysEnterA with the oopart entry
		/// and counter.
		/// </summary>
		public void OnClickAlwaysEnterB()
		{
			if (m_recOopartsList != null)
			{
				SingletonGO<UserAccount>.Instance.ThisResultGame.ThisChallengType = ResultGame.ChallengeType.Oopart;
				if (m_recOopartsList.UserChallengeIdx > -1)
				{
					LobbyUI_ChallengeStart panel = (LobbyUI_ChallengeStart)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeStart)");
					if (panel != null)
					{
						panel.Init(m_recOopartsList);
						m_ResultInfo.IsEnterFromGame = false;
					}
				}
				else
				{
					LobbyUI_ChallengeDetailPopup popup = (LobbyUI_ChallengeDetailPopup)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(ChallengeDetailPopup)");
					popup.Init(m_recOopartsList, this, m_OopartsOpenLimitTime);
				}
			}
		}
		/// <summary>
		/// 시간 체크 - LimitChallenge
		/// </summary>
		void HeroTime()
		{
			// Skips the tick until the hero card exists and its active part is shown.
			if (m_HeroChallenge == null || !m_HeroChallenge.m_Active.activeSelf)
				return;
			// Both counters below 1 means neither countdown is left. For example, a close date
			// already behind the server time gives a negative open count, and with the close
			// counter at 0 this branch switches the open label once to a fixed string.
			if (m_LimitCloseLimitTime < 1 && m_LimitOpenLimitTime < 1)
			{
				if (!m_HeroChallenge.m_OpenObj.gameObject.activeSelf)
				{
					m_HeroChallenge.m_OpenObj.gameObject.SetActive(true);
					m_HeroChallenge.m_OpenLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 589);
				}
			}
			else
			{
				// The close object is shown only during the open period, so in that case its
				// counter ticks; otherwise the time until opening ticks.
				if (m_HeroChallenge.m_CloseObj.activeSelf)
				{
					if (m_LimitCloseLimitTime > 0)
					{
						m_LimitCloseLimitTime -= 1;
					}
					else
					{
						// Refetches the whole screen once this counter has reached 0. Example:
						// close count 2 with open count 0 goes 2→1→0, and the third tick then
						// falls into the both-below-1 branch above instead, so this refresh runs
						// only while the other counter is still 1 or more.
						if (!m_HeroChallenge.m_OpenObj.gameObject.activeSelf)
							CreateContents();
					}
				}
				else
				{
					if (m_LimitOpenLimitTime > 0)
					{
						m_LimitOpenLimitTime -= 1;
					}
					else
					{
						if (!m_HeroChallenge.m_CloseObj.activeSelf)
							CreateContents();
					}
				}
				// Refreshes whichever countdown label is visible after this tick's decrement; the
				// open countdown is wrapped in NGUI colour tags that render it in yellow.
				if (m_HeroChallenge.m_CloseObj.activeSelf)
				{
					m_HeroChallenge.m_CloseTimeLabel.text = ComUtils.GetFormatTimeLeft(m_LimitCloseLimitTime);
				}
				else
				{
					m_HeroChallenge.m_OpenLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 407), "[FFFF00FF]" + ComUtils.GetFormatTimeLeft(m_LimitOpenLimitTime) + "[-]");
					
				}
			}
		}
		/// <summary>
		/// Runs one tick for all four cards per accumulated second: the hero card through HeroTime,
		/// then the collabo, character and oopart cards inline with the same logic.
		/// </summary>
		void Update()
		{
			if (m_LeftTime >= 1f)
			{
				HeroTime();
				//콜라보
				if (m_CollaboChallenge != null && m_CollaboChallenge.m_Active.activeSelf)
				{
					// Collabo tick, identical to HeroTime but using the collabo counters and card.
					if (m_CollaboCloseLimitTime < 1 && m_CollaboOpenLimitTime < 1)
					{
						if (!m_CollaboChallenge.m_OpenObj.gameObject.activeSelf)
						{
							m_CollaboChallenge.m_OpenObj.gameObject.SetActive(true);
							m_CollaboChallenge.m_OpenLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 589);
						}
					}
					else
					{
						if (m_CollaboChallenge.m_CloseObj.activeSelf)
						{
							if (m_CollaboCloseLimitTime > 0)
							{
								m_CollaboCloseLimitTime -= 1;
							}
							else
							{
								if (!m_CollaboChallenge.m_OpenObj.gameObject.activeSelf)
									CreateContents();
							}
						}
						else
						{
							if (m_CollaboOpenLimitTime > 0)
							{
								m_CollaboOpenLimitTime -= 1;
							}
							else
							{
								if (!m_CollaboChallenge.m_CloseObj.activeSelf)
									CreateContents();
							}
						}
						if (m_CollaboChallenge.m_CloseObj.activeSelf)
						{
							m_CollaboChallenge.m_CloseTimeLabel.text = ComUtils.GetFormatTimeLeft(m_CollaboCloseLimitTime);
						}
						else
						{
							m_CollaboChallenge.m_OpenLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 407), "[FFFF00FF]" + ComUtils.GetFormatTimeLeft(m_CollaboOpenLimitTime) + "[-]");
						}
					}
				}
				// The two fixed cards are serialized fields, so only their active part is checked
				// here, with no null check.
				if (m_CharChallenge.m_Active.activeSelf)
				{
					if (m_CharCloseLimitTime < 1 && m_CharOpenLimitTime < 1)
					{
						if (!m_CharChallenge.m_OpenObj.gameObject.activeSelf)
						{
							m_CharChallenge.m_OpenObj.gameObject.SetActive(true);
							m_CharChallenge.m_OpenLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 589);
						}
					}
					else
					{
						if (m_CharChallenge.m_CloseObj.activeSelf)
						{
							if (m_CharCloseLimitTime > 0)
							{
								m_CharCloseLimitTime -= 1;
							}
							else
							{
								if (!m_CharChallenge.m_OpenObj.gameObject.activeSelf)
									CreateContents();
							}
						}
						else
						{
							if (m_CharOpenLimitTime > 0)
							{
								m_CharOpenLimitTime -= 1;
							}
							else
							{
								if (!m_CharChallenge.m_CloseObj.activeSelf)
									CreateContents();
							}
						}
						if (m_CharChallenge.m_CloseObj.activeSelf)
						{
							m_CharChallenge.m_CloseTimeLabel.text = ComUtils.GetFormatTimeLeft(m_CharCloseLimitTime);
						}
						else
						{
							m_CharChallenge.m_OpenLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 407), "[FFFF00FF]" + ComUtils.GetFormatTimeLeft(m_CharOpenLimitTime) + "[-]");
						}
					}
				}
				// Oopart tick, same steps as the character card above.
				if (m_OopartsChallenge.m_Active.activeSelf)
				{
					if (m_OopartsCloseLimitTime < 1 && m_OopartsOpenLimitTime < 1)
					{
						if (!m_OopartsChallenge.m_OpenObj.gameObject.activeSelf)
						{
							m_OopartsChallenge.m_OpenObj.gameObject.SetActive(true);
							m_OopartsChallenge.m_OpenLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 589);
						}
					}
					else
					{
						if (m_OopartsChallenge.m_CloseObj.activeSelf)
						{
							if (m_OopartsCloseLimitTime > 0)
							{
								m_OopartsCloseLimitTime -= 1;
							}
							else
							{
								if (!m_OopartsChallenge.m_OpenObj.gameObject.activeSelf)
									CreateContents();
							}
						}
						else
						{
							if (m_OopartsOpenLimitTime > 0)
							{
								m_OopartsOpenLimitTime -= 1;
							}
							else
							{
								if (!m_OopartsChallenge.m_CloseObj.activeSelf)
									CreateContents();
							}
						}
						if (m_OopartsChallenge.m_CloseObj.activeSelf)
						{
							m_OopartsChallenge.m_CloseTimeLabel.text = ComUtils.GetFormatTimeLeft(m_OopartsCloseLimitTime);
						}
						else
						{
							m_OopartsChallenge.m_OpenLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 407), "[FFFF00FF]" + ComUtils.GetFormatTimeLeft(m_OopartsOpenLimitTime) + "[-]");
						}
					}
				}
				m_LeftTime = 0;
			}
			m_LeftTime += Time.deltaTime;
		}
		///<summary>response챌린지 목록 결과 처리</summary>	                    
		private void ResponseChallengeList(WebResponse.ResponseData response)
		{
			// Hero and collabo entries are cleared up front, so a failed response leaves them
			// null, while the character and oopart entries keep their previous values.
			m_recDataList.Clear();
			m_recHeroList = null;
			m_recCollaboList = null;
			if (response.Success)
			{
				WebResponseChallengeList result = WebResponseChallengeList.Create(response);
				m_recDataList = result.challenges.current;
				// List.Find returns the first entry of each type or null; any further entries of
				// the same type are ignored.
				m_recCharList = m_recDataList.Find(item => item.ChallengeType == "CHALL_CHAR");
				m_recOopartsList = m_recDataList.Find(item => item.ChallengeType == "CHALL_OOPARTS");
				m_recHeroList = m_recDataList.Find(item => item.ChallengeType == "CHALL_HERO");
				m_recCollaboList = m_recDataList.Find(item => item.ChallengeType == "CHALL_COLABO"); //콜라보
				// Counts the cards being placed in the grid; the total decides the pivot below.
				int grid_count = 0;
				// All countdowns are measured from the account's stored server time, not the
				// device clock.
				DateTime serverTime = SingletonGO<UserAccount>.Instance.m_ServerTime;
				if (m_recOopartsList != null)
				{
					grid_count++;
					m_OopartsChallengeObj.SetActive(true);
					m_OopartsChallenge.m_Active.SetActive(true);
					m_OopartsChallenge.m_DeActive.SetActive(false);
					// ParseExact uses the yyyyMMddHHmmss pattern with the current culture; a date
					// string in any other shape throws FormatException.
					DateTime OpenDate = DateTime.ParseExact(m_recOopartsList.OpenDate, "yyyyMMddHHmmss", null);
					DateTime CloseDate = DateTime.ParseExact(m_recOopartsList.CloseDate, "yyyyMMddHHmmss", null);
					// Both ends are inclusive: the card counts as open from the second OpenDate is
					// reached through the second CloseDate.
					if (OpenDate <= serverTime && CloseDate >= serverTime)
					{//오픈 기간
						m_OopartsChallenge.m_OpenObj.gameObject.SetActive(false);
						m_OopartsChallenge.m_CloseObj.SetActive(true);
						// Whole seconds until closing, with the fraction truncated by the int
						// cast. For example, server 10:00:00 and close 10:01:30 give 90.
						var sec = (int)(CloseDate - serverTime).TotalSeconds;

						m_OopartsChallenge.m_CloseTimeLabel.text = ComUtils.GetFormatTimeLeft(sec);

						m_OopartsCloseLimitTime = (int)(CloseDate - serverTime).TotalSeconds;

						// Open cards go to OpenChallengeObjList and upcoming ones to
						// ChallengeObjList. Each Timedata holds the count at this moment and is
						// used only for ordering.
						Timedata tempdata = new Timedata();
						tempdata.Obj = m_OopartsChallengeObj;
						tempdata.LeftTime = m_OopartsCloseLimitTime;
						OpenChallengeObjList.Add(tempdata);
					}
					else
					{
						m_OopartsChallenge.m_OpenObj.gameObject.SetActive(true);
						// Only the fixed cards grey the open label here; the hero and collabo
						// cards keep its colour.
						m_OopartsChallenge.m_OpenObj.color = Color.gray; //오픈 라벨 색상 회색 처리
						m_OopartsChallenge.m_CloseObj.SetActive(false);

						// Seconds until opening. For example, open 12:10:00 against server
						// 12:00:00 gives 600. Once the close date has passed, this is negative and
						// lands in Update's both-below-1 branch whenever the close counter is also
						// below 1.
						var limitTimeSecond = (int)(OpenDate - serverTime).TotalSeconds;

						m_OopartsChallenge.m_OpenLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 407),
						"[FFFF00FF]" + ComUtils.GetFormatTimeLeft(limitTimeSecond)+ "[-]");

						m_OopartsOpenLimitTime = limitTimeSecond;
						Timedata tempdata = new Timedata();
						tempdata.Obj = m_OopartsChallengeObj;
						tempdata.LeftTime = m_OopartsOpenLimitTime;
						ChallengeObjList.Add(tempdata);
					}
				}
				else
				{
					// Without an entry, the whole card is hidden and not counted in grid_count.
					m_OopartsChallengeObj.SetActive(false);
				}

				// Character card: same steps as the oopart card above.
				if (m_recCharList != null)
				{
					grid_count++;
					m_CharChallengeObj.SetActive(true);
					m_CharChallenge.m_Active.SetActive(true);
					m_CharChallenge.m_DeActive.SetActive(false);
					DateTime OpenDate = DateTime.ParseExact(m_recCharList.OpenDate, "yyyyMMddHHmmss", null);
					DateTime CloseDate = DateTime.ParseExact(m_recCharList.CloseDate, "yyyyMMddHHmmss", null);
					if (OpenDate <= serverTime && CloseDate >= serverTime)
					{//오픈 기간
						m_CharChallenge.m_OpenObj.gameObject.SetActive(false);
						m_CharChallenge.m_CloseObj.SetActive(true);

						var sec = (int)(CloseDate - serverTime).TotalSeconds;

						m_CharChallenge.m_CloseTimeLabel.text = ComUtils.GetFormatTimeLeft(sec);
						m_CharCloseLimitTime = (int)(CloseDate - serverTime).TotalSeconds;
						Timedata tempdata = new Timedata();
						tempdata.Obj = m_CharChallengeObj;
						tempdata.LeftTime = m_CharCloseLimitTime;
						OpenChallengeObjList.Add(tempdata);
					}
					else
					{
						m_CharChallenge.m_OpenObj.gameObject.SetActive(true);
						m_CharChallenge.m_OpenObj.color = Color.gray; //오픈 라벨 색상 회색 처리
						m_CharChallenge.m_CloseObj.SetActive(false);
						var limitTimeSecond = (int)(OpenDate - serverTime).TotalSeconds;
						m_CharChallenge.m_OpenLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 407),
						"[FFFF00FF]" + ComUtils.GetFormatTimeLeft(limitTimeSecond) + "[-]");

						m_CharOpenLimitTime = limitTimeSecond;
						Timedata tempdata = new Timedata();
						tempdata.Obj = m_CharChallengeObj;
						tempdata.LeftTime = m_CharOpenLimitTime;
						ChallengeObjList.Add(tempdata);
					}
				}
				else
				{
					m_CharChallengeObj.SetActive(false);
				}

				// The collabo card is created from its prefab only once and then reused; when no
				// collabo entry arrives, an existing copy is left as it is.
				if (m_recCollaboList != null)
				{
					grid_count++;
					if (m_CollaboChallenge == null)
						m_CollaboChallenge = Instantiate(m_CollaboChallengeObj, transform); //콜라보
					// Hidden here and, unlike on the hero card, not turned back on later in this
					// method.
					m_CollaboChallenge.m_RenderTextureObj.SetActive(false);
					// The guide trigger follows the same app setting that Start uses for the fixed
					// cards' guide objects.
					m_CollaboChallenge.m_GuideEventTrigger.gameObject.SetActive(AppSettings.Instance.ActivateNaverCafePlug);
					string collaboStrNum = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 556);
					if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
					{
						collaboStrNum += " " + SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 282);
					}
					m_CollaboChallenge.m_CloseLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 406), collaboStrNum);

					m_CollaboChallenge.gameObject.SetActive(true);
					m_CollaboChallenge.m_Active.SetActive(true);
					m_CollaboChallenge.m_DeActive.SetActive(false);
					DateTime OpenDate = DateTime.ParseExact(m_recCollaboList.OpenDate, "yyyyMMddHHmmss", null);
					DateTime CloseDate = DateTime.ParseExact(m_recCollaboList.CloseDate, "yyyyMMddHHmmss", null);
					// Same open-period test and countdown split as the fixed cards, without
					// greying the open label.
					if (OpenDate <= serverTime && CloseDate >= serverTime)
					{//오픈 기간
						m_CollaboChallenge.m_OpenObj.gameObject.SetActive(false);
						m_CollaboChallenge.m_CloseObj.SetActive(true);

						var sec = (int)(CloseDate - serverTime).TotalSeconds;

						m_CollaboChallenge.m_CloseTimeLabel.text = ComUtils.GetFormatTimeLeft(sec);
						m_CollaboCloseLimitTime = (int)(CloseDate - serverTime).TotalSeconds;
						Timedata tempdata = new Timedata();
						tempdata.Obj = m_CollaboChallenge.gameObject;
						tempdata.LeftTime = m_CollaboCloseLimitTime;
						OpenChallengeObjList.Add(tempdata);
					}
					else
					{
						m_CollaboChallenge.m_OpenObj.gameObject.SetActive(true);
						m_CollaboChallenge.m_CloseObj.SetActive(false);

						var limitTimeSecond = (int)(OpenDate - serverTime).TotalSeconds;

						m_CollaboChallenge.m_OpenLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 407),
						"[FFFF00FF]" + ComUtils.GetFormatTimeLeft(limitTimeSecond) + "[-]");

						m_CollaboOpenLimitTime = limitTimeSecond;
						Timedata tempdata = new Timedata();
						tempdata.Obj = m_CollaboChallenge.gameObject;
						tempdata.LeftTime = m_CollaboOpenLimitTime;
						ChallengeObjList.Add(tempdata);
					}
				}


				// Hero card: same creation and countdown steps as the collabo card, writing the
				// m_Limit counters.
				if (m_recHeroList != null)
				{
					grid_count++;
					if (m_HeroChallenge == null)
						m_HeroChallenge = Instantiate(m_SpecialChallengeObj, transform); //히어로
					m_HeroChallenge.m_RenderTextureObj.SetActive(false);
					m_HeroChallenge.m_GuideEventTrigger.gameObject.SetActive(AppSettings.Instance.ActivateNaverCafePlug);
					string heroStrNum = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 248);
					if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
					{
						heroStrNum += " " + SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 282);
					}
					m_HeroChallenge.m_CloseLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 406), heroStrNum);

					m_HeroChallenge.gameObject.SetActive(true);
					m_HeroChallenge.m_Active.SetActive(true);
					m_HeroChallenge.m_DeActive.SetActive(false);
					DateTime OpenDate = DateTime.ParseExact(m_recHeroList.OpenDate, "yyyyMMddHHmmss", null);
					DateTime CloseDate = DateTime.ParseExact(m_recHeroList.CloseDate, "yyyyMMddHHmmss", null);
					if (OpenDate <= serverTime && CloseDate >= serverTime)
					{//오픈 기간
						m_HeroChallenge.m_OpenObj.gameObject.SetActive(false);
						m_HeroChallenge.m_CloseObj.SetActive(true);

						var sec = (int)(CloseDate - serverTime).TotalSeconds;

						m_HeroChallenge.m_CloseTimeLabel.text = ComUtils.GetFormatTimeLeft(sec);
						m_LimitCloseLimitTime = (int)(CloseDate - serverTime).TotalSeconds;
						Timedata tempdata = new Timedata();
						tempdata.Obj = m_HeroChallenge.gameObject;
						tempdata.LeftTime = m_LimitCloseLimitTime;
						OpenChallengeObjList.Add(tempdata);
					}
					else
					{
						m_HeroChallenge.m_OpenObj.gameObject.SetActive(true);
						m_HeroChallenge.m_CloseObj.SetActive(false);

						var limitTimeSecond = (int)(OpenDate - serverTime).TotalSeconds;

						m_HeroChallenge.m_OpenLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 407),
						"[FFFF00FF]" + ComUtils.GetFormatTimeLeft(limitTimeSecond) + "[-]");

						m_LimitOpenLimitTime = limitTimeSecond;
						Timedata tempdata = new Timedata();
						tempdata.Obj = m_HeroChallenge.gameObject;
						tempdata.LeftTime = m_LimitOpenLimitTime;
						ChallengeObjList.Add(tempdata);
					}
				}

				// Both lists are sorted ascending by LeftTime, so the card closing soonest and the
				// card opening soonest lead their groups; List.Sort is unstable, so ties may land
				// in either order.
				ChallengeObjList.Sort(SortChallengeOpenTime);
				OpenChallengeObjList.Sort(SortChallengeCloseTime);
				//2개 이하일 경우 가운데에서 시작
				for (int i = 0; i < OpenChallengeObjList.Count; i++)
				{
					// Open cards are reparented under the grid before upcoming ones.
					OpenChallengeObjList[i].Obj.SetParent(m_Grid.transform);
				}
				for (int i = 0; i < ChallengeObjList.Count; i++)
				{
					ChallengeObjList[i].Obj.SetParent(m_Grid.transform);
				}
				// With fewer than three cards, the grid is centred and the scroll view's clip
				// offset and position are reset; with three or more, cards are laid out from the
				// left.
				if (grid_count < 3)
				{
					m_Grid.pivot = UIWidget.Pivot.Center;
					m_ChallengeScroll.panel.clipOffset = Vector2.zero;
					m_ChallengeScroll.transform.localPosition = Vector2.zero;
				}
				else
				{
					m_Grid.pivot = UIWidget.Pivot.Left;
				}
				// From here on, m_ResultInfo is the shared result object, so flag changes below
				// and in the enter handlers persist on the account.
				m_ResultInfo = SingletonGO<UserAccount>.Instance.ThisResultGame;
				// On return from a game, the reopen request is dropped with a toast when the
				// played challenge is no longer listed or its card is outside its open period (its
				// open object is shown). The null test comes first, so the card is never read for
				// a missing entry.
				if (m_ResultInfo.IsEnterFromGame)
				{
					switch (m_ResultInfo.ThisChallengType)
					{
						case ResultGame.ChallengeType.Hero:
							if (m_recHeroList == null || m_HeroChallenge.m_OpenObj.gameObject.activeSelf)	
							{
								m_ResultInfo.IsEnterFromGame = false;
							}
							break;
						case ResultGame.ChallengeType.Collabo:
							if (m_recCollaboList == null || m_CollaboChallenge.m_OpenObj.gameObject.activeSelf)
							{
								m_ResultInfo.IsEnterFromGame = false;
							}
							break;
						case ResultGame.ChallengeType.Character:
							if (m_recCharList == null || m_CharChallenge.m_OpenObj.gameObject.activeSelf)
							{
								m_ResultInfo.IsEnterFromGame = false;
							}
							break;
						case ResultGame.ChallengeType.Oopart:
							if (m_recOopartsList == null || m_OopartsChallenge.m_OpenObj.gameObject.activeSelf)
							{
								m_ResultInfo.IsEnterFromGame = false;
							}
							break;
					}
					if (m_ResultInfo.IsEnterFromGame == false)
					{
						SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 359));
					}
				}
				// A surviving request reopens the same challenge through its enter handler, and
				// the hero, collabo and fixed card setup below is skipped for this response.
				if (m_ResultInfo.IsEnterFromGame)
				{
					switch (m_ResultInfo.ThisChallengType)
					{
						case ResultGame.ChallengeType.Hero:
							OnClickLimitEnter();
							break;
						case ResultGame.ChallengeType.Collabo:
							OnClickCollaboEnter();
							break;
						case ResultGame.ChallengeType.Character:
							OnClickAlwaysEnterA();
							break;
						case ResultGame.ChallengeType.Oopart:
							OnClickAlwaysEnterB();
							break;
					}
				}
                else //히어로 시작
				{
					//히어로 시작
					if (m_recHeroList != null)
					{
						// A normal entry resets the game index and win flag on the shared result
						// before the hero card is built.
						m_ResultInfo.ThisGameIdx = 0;
						m_ResultInfo.IsWin = false;

						// The hero model comes from the kind's basic hero index in the local
						// tables.
						CChallengeKindInfo kindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(m_recHeroList.ChallengeKindIdx);
						CResCharHeroInfo heroinfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(kindInfo.BasicHeroIdx);

						// Redirects the character camera into the hero card's render texture,
						// hides the lobby's quad and shows the detail camera root.
						LobbySceneController.Instance.CharModelCamera.targetTexture = m_HeroChallenge.m_renderTexture;
						LobbySceneController.Instance.m_CharModelQuad.SetActive(false);
						LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(true);
						// Saved only once, so the mask restored in DestroyContents is the one from
						// before any restriction.
						if (m_SavedCullingMask == null)
							m_SavedCullingMask = LobbySceneController.Instance.CharModelCamera.cullingMask;
						LobbySceneController.Instance.CharModelCamera.cullingMask = 1 << 5; //UI 레이어만 표시

						// Previous models are cleared before loading, so only one hero sits under
						// the detail root.
						NGUITools.DestroyChildren(LobbySceneController.Instance.m_DetailModelRoot);
						string strName = heroinfo.Model;
						GameObject player = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", strName), strName, LobbySceneController.Instance.m_DetailModelRoot, true);

						// Every transform, inactive ones included, is moved to the UI layer so the
						// restricted camera still renders the whole model.
						int layer = LayerMask.NameToLayer("UI");

						var transforms = player.GetComponentsInChildren<Transform>(true);
						for (int i = 0; i < transforms.Length; i++)
							transforms[i].gameObject.layer = layer;

						player.transform.localEulerAngles = Vector3.up * 180f;

						m_HeroChallenge.m_RenderTextureObj.SetActive(true);
						m_HeroChallenge.m_ChallengeName.text = SingletonGO<StrMGR>.Instance.GetString(kindInfo.ChallengeNameStr);

						m_HeroChallenge.m_SpecialChallengeDefaultReward.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 343); //최초 보상

						//hero_challenge_reward 테이블을 읽어서 최초보상 항목 읽어와서 넣어줌
						CChallengeStageInfo _stageReward = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(m_recHeroList.ChallengeKindIdx, m_recHeroList.MaxWinCount);
						// The first-clear reward uses the stage at MaxWinCount; its Reward array
						// is read in groups of three, with index 0 as the item and index 2 as the
						// amount.
						CItemNewInfo _itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(_stageReward.Reward[0]);
						CResItemInfo _resInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(_stageReward.Reward[0]);
						if (_itemInfo != null && _resInfo != null)
						{
							m_HeroChallenge.m_SpecialChallengeRewardName.text = SingletonGO<StrMGR>.Instance.GetString(_itemInfo.Idx);
							m_HeroChallenge.m_RewardAmount.text = string.Format(" x{0}", _stageReward.Reward[2].ToString());
							m_HeroChallenge.m_SpecialChallengeRewardIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(_resInfo);
						}

						// The three listed rewards come from stage 0, with items at Reward 0, 3
						// and 6 and amounts at 2, 5 and 8. A slot whose item has no resource row
						// keeps its old text and icon.
						CChallengeStageInfo stageReward = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(m_recHeroList.ChallengeKindIdx, 0);
						CResItemInfo rewardInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[0]);
						if (rewardInfo != null)
						{
							m_HeroChallenge.m_RewardName[0].text = " x" + stageReward.Reward[2].ToString();
							m_HeroChallenge.m_RewardIcon[0].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo.IconSpriteName);
						}
						CResItemInfo rewardInfo2 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[3]);
						if (rewardInfo2 != null)
						{
							m_HeroChallenge.m_RewardName[1].text = " x" + stageReward.Reward[5].ToString();
							m_HeroChallenge.m_RewardIcon[1].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo2.IconSpriteName);
						}
						CResItemInfo rewardInfo3 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[6]);
						if (rewardInfo3 != null)
						{
							m_HeroChallenge.m_RewardName[2].text = " x" + stageReward.Reward[8].ToString();
							m_HeroChallenge.m_RewardIcon[2].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo3.IconSpriteName);
						}
						// A joined user sees win and loss progress; otherwise the entry cost is
						// shown, as a fixed free text while FreeCount is above 0.
						if (m_recHeroList.UserChallengeIdx > -1)
						{
							SetIsSigninUI(m_HeroChallenge.m_StateIng, m_HeroChallenge.m_StateIngLabel, m_HeroChallenge.m_StateIngWinCount, m_recHeroList);
						}
						else
						{
							// The green state is turned on only when the card is in its open
							// period; it is not switched off here.
							if (!m_HeroChallenge.m_OpenObj.gameObject.activeSelf)
							{
								m_HeroChallenge.m_StateIng[0].SetActive(true); //초록색상
							}
							m_HeroChallenge.m_StateIng[1].SetActive(false); //반짝거림
							m_HeroChallenge.m_StateIng[2].SetActive(false); //아이콘
							m_HeroChallenge.m_EnterTitle.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 339);
							CResItemInfo itemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(m_recHeroList.UseItem.ItemIdx);
							if (itemInfo != null)
							{
								m_HeroChallenge.m_EnterPriceIcon.spriteName = itemInfo.IconSpriteName;
								if (m_recHeroList.FreeCount > 0)
								{
									m_HeroChallenge.m_EnterPrice.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 590);
								}
								else
								{
									m_HeroChallenge.m_EnterPrice.text = m_recHeroList.UseItem.ItemCount.ToString();
								}
							}
						}

						// NGUI's EventDelegate resolves the target by method name, so renaming
						// OnClickLimitEnter or the other named methods breaks these bindings
						// without a compile error. Clearing first keeps repeated responses from
						// stacking handlers.
						EventDelegate Event1 = new EventDelegate(this, "OnClickLimitEnter");
						m_HeroChallenge.uiEventTrigger.onClick.Clear();
						m_HeroChallenge.uiEventTrigger.onClick.Add(Event1);

						// The tween delegate receives the guide trigger's transform as its single
						// argument.
						EventDelegate BtnAniEvt = new EventDelegate(this, "ButtonTweenScale");
						EventDelegate.Parameter Param = new EventDelegate.Parameter();
						Param.obj = m_HeroChallenge.m_GuideEventTrigger.transform;
						Param.expectedType = typeof(Transform);
						BtnAniEvt.parameters[0] = Param;
						EventDelegate Event2 = new EventDelegate(this, "OnClickGuideHeroInfo");
						m_HeroChallenge.m_GuideEventTrigger.onClick.Clear();
						m_HeroChallenge.m_GuideEventTrigger.onClick.Add(Event2);
						m_HeroChallenge.m_GuideEventTrigger.onClick.Add(BtnAniEvt);

					}
					//콜라보 시
					if (m_recCollaboList != null)
					{
						// Collabo setup shares the detail camera with the hero card but does not
						// set its target texture.
						m_ResultInfo.ThisGameIdx = 0;
						m_ResultInfo.IsWin = false;
						LobbySceneController.Instance.m_CharModelQuad.SetActive(false);
						LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(true);
						if (m_SavedCullingMask == null)
							m_SavedCullingMask = LobbySceneController.Instance.CharModelCamera.cullingMask;
						LobbySceneController.Instance.CharModelCamera.cullingMask = 1 << 5; //UI 레이어만 표시
						// The model root is cleared only when there is no hero entry, so a hero
						// model loaded above survives.
						if(m_recHeroList == null)
						{
							NGUITools.DestroyChildren(LobbySceneController.Instance.m_DetailModelRoot);
						}

                        m_CollaboChallenge.m_CollaboName.gameObject.SetActive(true);
                        m_CollaboChallenge.m_CollaboLogo.gameObject.SetActive(true);
						m_CollaboChallenge.m_CollaboExchangeTrigger.gameObject.SetActive(true);

						m_CollaboChallenge.m_SpecialChallengeDefaultReward.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 343); //최초 보상
						// Card art is picked by kind index; an unlisted index keeps whatever
						// sprite names were already set.
						switch (m_recCollaboList.ChallengeKindIdx)
						{
							case 70001: //무도
								m_CollaboChallenge.m_CollaboName.spriteName = "img_collabo_challenge_mudo";
								m_CollaboChallenge.m_CollaboLogo.spriteName = "img_collabo_logo_mudo";
								break;
							case 70002: //열혈강호
								m_CollaboChallenge.m_CollaboName.spriteName = "img_collabo_challenge_yulgang";
								m_CollaboChallenge.m_CollaboLogo.spriteName = "img_collabo_logo_yulgang";
								//한국 외 지역에서는 열혈강호 챌린지 숨김
								if (!ComUtils.GetCountryCode().Contains("KOR"))
								{
									// Outside a KOR country code this card is hidden, although it
									// was already counted in grid_count.
									m_CollaboChallenge.gameObject.SetActive(false);
								}
								break;
							case 70003: //래퍼
								m_CollaboChallenge.m_CollaboName.spriteName = "img_collabo_challenge_rapper";
								m_CollaboChallenge.m_CollaboLogo.spriteName = "img_collabo_logo_rapper";
								break;

						}
						// MakePixelPerfect resizes each widget to its sprite's native size after
						// the sprite change.
						m_CollaboChallenge.m_CollaboName.MakePixelPerfect();
						m_CollaboChallenge.m_CollaboLogo.MakePixelPerfect();
						m_CollaboChallenge.m_CollaboTitle.MakePixelPerfect();

						//collabo_challenge_reward 테이블을 읽어서 최초보상 항목 읽어와서 넣어줌

						CChallengeStageInfo _stageReward = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(m_recCollaboList.ChallengeKindIdx, m_recCollaboList.MaxWinCount);
						// Reward slots are filled exactly as for the hero card: first-clear from
						// MaxWinCount, the list from stage 0.
						CItemNewInfo _itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(_stageReward.Reward[0]);
						CResItemInfo _resInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(_stageReward.Reward[0]);
						if (_itemInfo != null && _resInfo != null)
						{
							m_CollaboChallenge.m_SpecialChallengeRewardName.text = SingletonGO<StrMGR>.Instance.GetString(_itemInfo.Idx);
							m_CollaboChallenge.m_RewardAmount.text = " x" + _stageReward.Reward[2].ToString();
							m_CollaboChallenge.m_SpecialChallengeRewardIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(_resInfo);
						}

						CChallengeStageInfo stageReward = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(m_recCollaboList.ChallengeKindIdx, 0);
						CResItemInfo rewardInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[0]);
						if (rewardInfo != null)
						{
							m_CollaboChallenge.m_RewardName[0].text = " x" + stageReward.Reward[2].ToString();
							m_CollaboChallenge.m_RewardIcon[0].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo.IconSpriteName);
						}
						CResItemInfo rewardInfo2 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[3]);
						if (rewardInfo2 != null)
						{
							m_CollaboChallenge.m_RewardName[1].text = " x" + stageReward.Reward[5].ToString();
							m_CollaboChallenge.m_RewardIcon[1].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo2.IconSpriteName);
						}
						CResItemInfo rewardInfo3 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[6]);
						if (rewardInfo3 != null)
						{
							m_CollaboChallenge.m_RewardName[2].text = " x" + stageReward.Reward[8].ToString();
							m_CollaboChallenge.m_RewardIcon[2].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo3.IconSpriteName);
						}

						// Same progress or entry-cost display as the hero card.
						if (m_recCollaboList.UserChallengeIdx > -1)
						{
							SetIsSigninUI(m_CollaboChallenge.m_StateIng, m_CollaboChallenge.m_StateIngLabel, m_CollaboChallenge.m_StateIngWinCount, m_recCollaboList);
						}
						else
						{
							if (!m_CollaboChallenge.m_OpenObj.gameObject.activeSelf)
							{
								m_CollaboChallenge.m_StateIng[0].SetActive(true); //초록색상
							}
							m_CollaboChallenge.m_StateIng[1].SetActive(false); //반짝거림
							m_CollaboChallenge.m_StateIng[2].SetActive(false); //아이콘
							m_CollaboChallenge.m_EnterTitle.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 339);
							CResItemInfo itemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(m_recCollaboList.UseItem.ItemIdx);
							if (itemInfo != null)
							{
								m_CollaboChallenge.m_EnterPriceIcon.spriteName = itemInfo.IconSpriteName;
								if (m_recCollaboList.FreeCount > 0)
								{
									m_CollaboChallenge.m_EnterPrice.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 590);
								}
								else
								{
									m_CollaboChallenge.m_EnterPrice.text = m_recCollaboList.UseItem.ItemCount.ToString();
								}
							}
						}

						// The card, the guide trigger and the exchange trigger are bound by method
						// name as on the hero card, and each trigger gets its own tween argument.
						EventDelegate Event1 = new EventDelegate(this, "OnClickCollaboEnter");
						m_CollaboChallenge.uiEventTrigger.onClick.Clear();
						m_CollaboChallenge.uiEventTrigger.onClick.Add(Event1);

						EventDelegate BtnAniEvt = new EventDelegate(this, "ButtonTweenScale");
						EventDelegate.Parameter Param = new EventDelegate.Parameter();
						Param.obj = m_CollaboChallenge.m_GuideEventTrigger.transform;
						Param.expectedType = typeof(Transform);
						BtnAniEvt.parameters[0] = Param;
						EventDelegate Event2 = new EventDelegate(this, "OnClickGuideCollaboInfo");
						m_CollaboChallenge.m_GuideEventTrigger.onClick.Clear();
						m_CollaboChallenge.m_GuideEventTrigger.onClick.Add(Event2);
						m_CollaboChallenge.m_GuideEventTrigger.onClick.Add(BtnAniEvt);

						EventDelegate BtnAniEvt2 = new EventDelegate(this, "ButtonTweenScale");
						EventDelegate.Parameter Param2 = new EventDelegate.Parameter();
						Param2.obj = m_CollaboChallenge.m_CollaboExchangeTrigger.transform;
						Param2.expectedType = typeof(Transform);
						BtnAniEvt2.parameters[0] = Param2;
						EventDelegate Event3 = new EventDelegate(this, "OnClickCollaboExChange");
						m_CollaboChallenge.m_CollaboExchangeTrigger.onClick.Clear();
						m_CollaboChallenge.m_CollaboExchangeTrigger.onClick.Add(Event3);
						m_CollaboChallenge.m_CollaboExchangeTrigger.onClick.Add(BtnAniEvt2);
					}
					//캐릭터, 우파츠
					SetChallengeData();
				}
			}
			else
			{
				// A failed response marks the view not to rebuild its contents; the input unblock
				// below still runs.
				IsDontCreateContents = true;
			}
			// Undoes the blocking from CreateContents on both the success and failure paths.
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}
		/// <summary>
		/// Filled during each successful response and used for ordering cards in the grid.
		/// </summary>
		private List<Timedata> OpenChallengeObjList = new List<Timedata>();
		private List<Timedata> ChallengeObjList = new List<Timedata>();
		/// <summary>
		/// Ascending by LeftTime, returning -1, 1, or 0 for a tie. For example, 30 against 600
		/// gives -1, so the 30-second card comes first.
		/// </summary>
		private int SortChallengeOpenTime(Timedata dataA, Timedata dataB)
		{
			if (dataA.LeftTime < dataB.LeftTime)
				return -1;
			else if (dataA.LeftTime > dataB.LeftTime)
				return 1;
			return 0;
		}
		/// <summary>
		/// Same ascending LeftTime order, applied to the open cards' seconds until closing.
		/// </summary>
		private int SortChallengeCloseTime(Timedata dataA, Timedata dataB)
		{
			if (dataA.LeftTime < dataB.LeftTime)
				return -1;
			else if (dataA.LeftTime > dataB.LeftTime)
				return 1;
			return 0;
		}
		/// <summary>
		/// Queues the lobby's collabo handler on the controller callback, then leaves through
		/// BackButton, which queues DestroyWindow after it and calls ChangeWindow.
		/// </summary>
		private void OnClickCollaboExChange()
		{
			LobbySceneController.Instance.m_VoidMethod += LobbySceneController.Instance.OnClickCollabo;
			BackButton();
		}
		/// <summary>
		/// Orders entries ascending by ChallengeIdx, returning 0 for equal indices.
		/// </summary>
		private int SortAlwaysReward(WebResponseChallengeList.ChallengeData.ChallengeInfo recChallegeInfoA, WebResponseChallengeList.ChallengeData.ChallengeInfo recChallegeInfoB)
		{
			int AID = recChallegeInfoA.ChallengeIdx;
			int BID = recChallegeInfoB.ChallengeIdx;
			if (AID > BID)
			{
				return 1;
			}
			else if (AID < BID)
			{
				return -1;
			}
			return 0;
		}
		/// <summary>
		/// Fills the character and oopart cards, first their status and entry cost, then their
		/// reward icons and amounts. It runs only on a normal entry, after the hero and collabo
		/// setup.
		/// </summary>
		private void SetChallengeData()
		{
			// Index 0 handles the character card and index 1 the oopart card.
			for (int i = 0; i < 2; i++)
			{
				switch (i)
				{
					case 0://캐릭터
						if (m_recCharList != null)
						{
							// Joined users get progress through SetIsSigninUI. Otherwise the green
							// state is on only while the open object is hidden, and the name,
							// entry title and cost are filled in.
							if (m_recCharList.UserChallengeIdx > -1)
							{
								SetIsSigninUI(m_CharChallenge.m_StateIng, m_CharChallenge.m_StateIngLabel, m_CharChallenge.m_StateIngWinCount, m_recCharList);
							}
							else
							{
								if (!m_CharChallenge.m_OpenObj.gameObject.activeSelf)
								{
									m_CharChallenge.m_StateIng[0].SetActive(true); //초록색상
								}
								else
								{
									m_CharChallenge.m_StateIng[0].SetActive(false); //초록색상
								}
								m_CharChallenge.m_StateIng[1].SetActive(false); //반짝거림
								m_CharChallenge.m_StateIng[2].SetActive(false); //아이콘
								m_CharChallenge.m_EnterTitle.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 339);
								// The card name is set only on this not-joined path.
								CChallengeKindInfo kindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(m_recCharList.ChallengeKindIdx);
								m_CharChallenge.m_ChallengeName.text = SingletonGO<StrMGR>.Instance.GetString(kindInfo.ChallengeNameStr);
								CResItemInfo itemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(m_recCharList.UseItem.ItemIdx);
								m_CharChallenge.m_EnterPriceIcon.spriteName = itemInfo.IconSpriteName;
								// A FreeCount above 0 shows a fixed free text instead of the item
								// count.
								if (m_recCharList.FreeCount > 0)
								{
									m_CharChallenge.m_EnterPrice.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 590);
								}
								else
								{
									m_CharChallenge.m_EnterPrice.text = m_recCharList.UseItem.ItemCount.ToString();
								}
							}
						}
						break;
					case 1://우파츠
						if (m_recOopartsList != null)
						{
							if (m_recOopartsList.UserChallengeIdx > -1)
							{
								SetIsSigninUI(m_OopartsChallenge.m_StateIng, m_OopartsChallenge.m_StateIngLabel, m_OopartsChallenge.m_StateIngWinCount, m_recOopartsList);
							}
							else
							{
								if (!m_OopartsChallenge.m_OpenObj.gameObject.activeSelf)
								{
									m_OopartsChallenge.m_StateIng[0].SetActive(true); //초록색상
								}
								else
								{
									m_OopartsChallenge.m_StateIng[0].SetActive(false); //초록색상
								}
								m_OopartsChallenge.m_StateIng[1].SetActive(false); //반짝거림
								m_OopartsChallenge.m_StateIng[2].SetActive(false); //아이콘
								m_OopartsChallenge.m_EnterTitle.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 339);
								CChallengeKindInfo kindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(m_recOopartsList.ChallengeKindIdx);
								m_OopartsChallenge.m_ChallengeName.text = SingletonGO<StrMGR>.Instance.GetString(kindInfo.ChallengeNameStr);
								CResItemInfo itemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(m_recOopartsList.UseItem.ItemIdx);
								m_OopartsChallenge.m_EnterPriceIcon.spriteName = itemInfo.IconSpriteName;
								if (m_recOopartsList.FreeCount > 0)
								{
									m_OopartsChallenge.m_EnterPrice.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 590);
								}
								else
								{
									m_OopartsChallenge.m_EnterPrice.text = m_recOopartsList.UseItem.ItemCount.ToString();
								}
							}
						}
						break;
				}
			}
			//아이콘 세팅
			for (int i = 0; i < 2; i++)
			{
				// The second pass picks the same entry per index and fills its reward slots.
				WebResponseChallengeList.ChallengeData.ChallengeInfo recInfo = null;
				switch (i)
				{
					case 0://캐릭터
						recInfo = m_recCharList;
						break;
					case 1://우파츠
						recInfo = m_recOopartsList;
						break;
				}
				if (recInfo != null)
				{
					// Here the reward list comes from the MaxWinCount stage, while the hero and
					// collabo cards list stage 0; item ids sit at 0, 3 and 6 and amounts at 2, 5
					// and 8.
					CChallengeStageInfo stageReward = SingletonGO<TableMGR>.Instance.GetChallengeStageInfoByChallengeKindIdx(recInfo.ChallengeKindIdx, recInfo.MaxWinCount);
					CResItemInfo rewardInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[0]);
					CResItemInfo rewardInfo2 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[3]);
					CResItemInfo rewardInfo3 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(stageReward.Reward[6]);
					switch (i)
					{
						case 0://캐릭터
							m_CharChallenge.m_RewardTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo);
							// The first reward icon reuses the texture just loaded for the main
							// reward texture.
							m_CharChallenge.m_RewardIcon[0].mainTexture = m_CharChallenge.m_RewardTexture.mainTexture;
							m_CharChallenge.m_RewardName[0].text = " x" + stageReward.Reward[2].ToString();
							m_CharChallenge.m_RewardIcon[1].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo2);
							m_CharChallenge.m_RewardName[1].text = " x" + stageReward.Reward[5].ToString();
							m_CharChallenge.m_RewardIcon[2].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo3);
							m_CharChallenge.m_RewardName[2].text = " x" + stageReward.Reward[8].ToString();
							break;
						case 1://우파츠
							m_OopartsChallenge.m_RewardTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo);
							m_OopartsChallenge.m_RewardIcon[0].mainTexture = m_OopartsChallenge.m_RewardTexture.mainTexture;
							m_OopartsChallenge.m_RewardName[0].text = " x" + stageReward.Reward[2].ToString();
							m_OopartsChallenge.m_RewardIcon[1].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo2);
							m_OopartsChallenge.m_RewardName[1].text = " x" + stageReward.Reward[5].ToString();
							m_OopartsChallenge.m_RewardIcon[2].mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(rewardInfo3);
							m_OopartsChallenge.m_RewardName[2].text = " x" + stageReward.Reward[8].ToString();
							break;
					}
				}
			}
		}
		/// <summary>
		/// Shows progress for a joined challenge. UIWinCount holds six markers: 0–2 and their
		/// counterparts 3–5. MaxLoseCount 1 keeps one pair, moved to marker 1's position; 2 keeps
		/// two pairs at x 0 and 75; 3 keeps all three. For each loss taken, marker i is swapped for
		/// i + 3. For example, MaxLoseCount 2 with CurLoseCount 1 shows markers 3 and 1.
		/// </summary>
		private void SetIsSigninUI(List<GameObject> UIRoot, List<UILabel> UILabel, List<GameObject> UIWinCount, WebResponseChallengeList.ChallengeData.ChallengeInfo ChallengeKinds)
		{
			UIWinCount[0].SetActive(true);
			UIWinCount[1].SetActive(true);
			UIWinCount[2].SetActive(true);
			UIWinCount[3].SetActive(false);
			UIWinCount[4].SetActive(false);
			UIWinCount[5].SetActive(false);

			UIRoot[0].SetActive(false); //초록색상 Off
			UIRoot[1].SetActive(true); //반짝임 on
			UIRoot[2].SetActive(true); //아이콘 on
			// The first two labels get fixed strings; the third shows CurWinCount.
			UILabel[0].text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, 350);
			UILabel[1].text = SingletonGO<StrMGR>.Instance.GetString((int)Category.INGAMEUI, 219);
			UILabel[2].text = ChallengeKinds.CurWinCount.ToString();
			switch (ChallengeKinds.MaxLoseCount)
			{
				case 1://1패
					UIWinCount[1].SetActive(false);
					UIWinCount[2].SetActive(false);
					UIWinCount[4].SetActive(false);
					UIWinCount[5].SetActive(false);
					// Moves the single remaining pair to marker 1's position before the swap loop
					// below.
					UIWinCount[0].transform.localPosition = UIWinCount[1].transform.localPosition;
					UIWinCount[3].transform.localPosition = UIWinCount[4].transform.localPosition;
					break;
				case 2://2패
					UIWinCount[2].SetActive(false);//1,3
					UIWinCount[5].SetActive(false);
					// Places the two remaining pairs at x 0 and 75 in their parent's local space.
					UIWinCount[0].transform.localPosition = Vector3.zero;//1,3
					UIWinCount[3].transform.localPosition = Vector3.zero;
					UIWinCount[1].transform.localPosition = new Vector3(75, 0, 0); //2,4
					UIWinCount[4].transform.localPosition = new Vector3(75, 0, 0);
					break;
				case 3://3패
					// Three losses keep the default three markers at their current positions.
					break;
			}
			// Loops over all six markers, but only indices below CurLoseCount swap, so 0 losses
			// leaves the layout above unchanged.
			for (int i = 0; i < UIWinCount.Count; i++)
			{
				if (i < ChallengeKinds.CurLoseCount)
				{
					UIWinCount[i].SetActive(false);
					UIWinCount[i + 3].SetActive(true);
				}
			}
		}
		//가이드 버튼 동작
		public void OnClickGuideHeroInfo()
		{
			// Opens the guide link registered under this key; the hero card's guide trigger binds
			// this method by name.
			ComUtils.ExecuteLink("CHALLENGE_HERO");
		}
		//가이드 버튼 동작
		public void OnClickGuideCollaboInfo()
		{
			// Opens the collabo guide link; bound by name to the collabo card's guide trigger.
			ComUtils.ExecuteLink("CHALLENGE_COLLABO");
		}
		public void OnClickGuideCharacterInfo()
		{
			// Opens the character challenge guide link by key.
			ComUtils.ExecuteLink("CHALLENGE_CHAR");
		}
		public void OnClickGuideOopartsInfo()
		{
			ComUtils.ExecuteLink("CHALLENGE_OOPARTS");
		}

		/// <summary>
		/// The back key leaves through OnClickBack, which queues DestroyWindow and calls
		/// ChangeWindow.
		/// </summary>
		protected override void BackButton()
		{
			OnClickBack();
		}
	}
}
