/*
 * Runs the ruins adventure screen. It hides the lobby top menu, fills each space slot from the
 * account's adventure details, and binds clicks that open the adventure start popup. Closing plays
 * the tweens and the paper animation backwards with all UI input blocked, then removes the view.
 * IsCallBack is shared by CreateContents, SetSpaceAdventure and the popup callback, so a refresh
 * after the popup skips the intro wait. Update copies the balloon counter from the hidden top menu
 * every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class LobbyUI_AdventureMenu_Ruins : ViewController
	{
		[SerializeField]
		private Animation scrollPaperAnimation;
		private DataUI_Adventure_Space m_DataUI_Adventure_Space;

		public UILabel m_Balloon;
		public UILabel m_BalloonTime;

		public List<DG.Tweening.DOTweenAnimation> m_TweenObjList = new List<DG.Tweening.DOTweenAnimation>();
		public List<GameObject> m_FxDecoList = new List<GameObject>();

		public List<UIItemDisplayListInfo> m_SpaceObjList = new List<UIItemDisplayListInfo>();
		public List<GameObject> m_FXSpaceObjList = new List<GameObject>();
		// 비행선 리스트
		public List<GameObject> m_FXIconObjList = new List<GameObject>();

		// 비행선 리스트 락
		public List<GameObject> m_FXIconReplaceObjList = new List<GameObject>();

		/// <summary>
		/// Active state of each icon effect, captured in Start at the same indices as
		/// m_FXIconObjList, and restored after the start popup closes.
		/// </summary>
		private List<bool> m_FXIsObjList = null;
		/// <summary>
		/// Set by the popup callback. While true, CreateContents skips its setup and
		/// SetSpaceAdventure skips the intro wait, then clears the flag.
		/// </summary>
		private bool IsCallBack = false;

		#region unity callback
		void Start()
		{
			m_FXIsObjList = new List<bool>();
			for (int i = 0; i < m_FXIconObjList.Count; ++i)
			{
				m_FXIsObjList.Add(m_FXIconObjList[i].activeSelf);
			}
		}

		public override void OnCreate(string assetName)
		{
			base.OnCreate(assetName);
			// Liveops popup
			UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkExploreHistoric);
		}

		public void OnClickAdventureRuinsClose()
		{
			// The coroutine and the out animation start together, and the coroutine waits for that
			// animation to end.
			StartCoroutine(coCloseAni());
			scrollPaperAnimation.Play("ui_adventure_ruins_bg_out_ani");
		}

		IEnumerator coCloseAni()
		{
			// Back key and all UI events stay off until the view is removed.
			AllowBackKey = false;

			UICamera.ignoreAllEvents = true;

			for (int i = 0; i < m_TweenObjList.Count; ++i)
			{
				// A deco effect is hidden only where one exists at the same index as the tween.
				if (m_FxDecoList.Count > i)
				{
					m_FxDecoList[i].SetActive(false);
				}

				m_TweenObjList[i].DOPlayBackwards();
			}

			// A fixed wait comes first, then the loop below polls the paper animation until it
			// stops.
			yield return new WaitForSeconds(0.5f);

			while (scrollPaperAnimation.isPlaying)
			{
				yield return null;
			}

			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);

			UICamera.ignoreAllEvents = false;
		}

		public override void DestroyContents()
		{
			// Restores input and the back key if a close or intro coroutine left events blocked
			// when the view was removed.
			if (UICamera.ignoreAllEvents)
			{
				AllowBackKey = true;
				UICamera.ignoreAllEvents = false;
			}

			Dictionary<string, object> dic = new Dictionary<string, object>();
			// Tells the caller that this screen was left.
			dic.Add("return_adventure_menu_ruins", true);

			IntentReturn = dic;
		}

		public override void CreateContents()
		{
			// The top menu is hidden, so this view's own balloon labels are fed from it in Update.
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(false);
			SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(false);

			Intent = null;

			if (!IsCallBack)
			{
				SetSpaceAdventure();
				SetBalloon();
			}
		}
		#endregion

		private void ResponseUserAdventureDetail(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				SetSpaceAdventure();
			}
		}

		/// <summary>
		/// The charge countdown shows only while Clover is below m_BalloonMax and a charge time is
		/// pending.
		/// </summary>
		public void SetBalloon()
		{
			if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < LobbySceneController.Instance.m_BalloonMax)
			{
				if (SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime > 0)
				{
					m_BalloonTime.gameObject.SetActive(true);
				}
				else
				{
					m_BalloonTime.gameObject.SetActive(false);
				}
			}
			else
			{
				m_BalloonTime.gameObject.SetActive(false);
			}
		}

		void Update()
		{
			m_BalloonTime.text = LobbySceneController.Instance.m_LobbyUITopMenu.m_BalloonTime.text;
			m_Balloon.text = LobbySceneController.Instance.m_LobbyUITopMenu.m_Balloon.text;
			// This only hides the countdown once the maximum is reached; only SetBalloon shows it
			// again.
			if (m_BalloonTime.gameObject.activeSelf)
			{
				if (SingletonGO<UserAccount>.Instance.UserInfo.Clover >= LobbySceneController.Instance.m_BalloonMax)
				{
					m_BalloonTime.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// For each slot, finds the detail whose AdventureIdx matches the slot's data. Labels and
		/// sprites are read by fixed positions in LabelList and SpriteList. State 1 keeps the
		/// normal look; any other state swaps in the replacement icon and effects and greys the
		/// icon text. Slots without a match are left untouched.
		/// </summary>
		private void SetSpaceAdventure()
		{
			List<AdventureDetail> tAdventures = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;
			if (tAdventures != null && tAdventures.Count > 0)
			{
				for (int i = 0; i < m_SpaceObjList.Count; ++i)
				{
					for (int j = 0; j < tAdventures.Count; ++j)
					{
						DataUI_Adventure_Space tData = m_SpaceObjList[i].GetComponent<DataUI_Adventure_Space>();
						if (tAdventures[j].AdventureIdx == tData.m_AdventureIdx)
						{
							UILabel tName = m_SpaceObjList[i].LabelList[0];
							UILabel tNewTitleLabel = m_SpaceObjList[i].LabelList[1];
							UILabel tOpenTime = m_SpaceObjList[i].LabelList[2];
							UILabel tMovePerTime = m_SpaceObjList[i].LabelList[3];

							UISprite tIconSprite = m_SpaceObjList[i].SpriteList[0];
							UISprite tIconReplaceSprite = m_SpaceObjList[i].SpriteList[1];
							UISprite tChooseSprite = m_SpaceObjList[i].SpriteList[2];
							UISprite tIconTextSprite = m_SpaceObjList[i].SpriteList[3];

							int AdventureID = tAdventures[j].AdventureIdx;
							int AdventureType = tAdventures[j].AdventureType;
							int State = tAdventures[j].State;
							int NextOpenTime = tAdventures[j].NextOpenTime;
							int TravelTime = tAdventures[j].TravelTime;

							tIconReplaceSprite.gameObject.SetActive(false);
							tChooseSprite.gameObject.SetActive(false);

							UIEventTrigger tEventTrigger = m_SpaceObjList[i].GetComponent<UIEventTrigger>();

							var info = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(AdventureID);
							if (info != null)
							{
								tName.text = SingletonGO<StrMGR>.Instance.GetString(info.NameStrIdx);
							}

							// The open time is server time plus NextOpenTime seconds, shown as a
							// weekday followed by a localized string.
							tOpenTime.text = ComUtils.GetWeekDay(SingletonGO<UserAccount>.Instance.m_ServerTime.AddSeconds(NextOpenTime)) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 229);
							tMovePerTime.text = ComUtils.GetCreateDate(TravelTime);

							// 비행선 상태체크
							// 준비중 : 1, 준비완료 : 2, 출발 : 3, 도착 : 4
							if (State == 1)
							{
								tIconTextSprite.color = Color.white;
							}
							else
							{
								tIconSprite.gameObject.SetActive(false);
								tIconReplaceSprite.gameObject.SetActive(true);

								m_FXSpaceObjList[i].SetActive(false);
								tIconSprite.gameObject.SetActive(false);
								m_FXIconObjList[i].SetActive(false);
								m_FXIconReplaceObjList[i].SetActive(true);

								tName.gameObject.SetActive(false);
								if (info != null)
								{
									if (tNewTitleLabel != null)
									{
										tNewTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(info.NameStrIdx);
										tNewTitleLabel.gameObject.SetActive(true);
									}
								}

								tIconTextSprite.color = new Color(0.3f, 0.3f, 0.3f);
							}

							// Written back to the slot data, because the click handler and the
							// shortcut in WaitPaperAnimation read the state from it.
							tData.m_AdventureIdx = AdventureID;
							tData.m_AdventureType = AdventureType;
							tData.m_State = State;
							tData.m_NextOpenTime = NextOpenTime;
							tData.m_TravelTime = TravelTime;

							EventDelegate tMoveEvent = new EventDelegate(this, "OnShowReadySpaceAdventureClick");

							EventDelegate.Parameter paramObj1 = new EventDelegate.Parameter(); // 정보 보넴
							paramObj1.value = tData;
							paramObj1.expectedType = typeof(DataUI_Adventure_Space);
							EventDelegate.Parameter paramObj2 = new EventDelegate.Parameter(); // 정보 보넴
							paramObj2.value = State;
							paramObj2.expectedType = typeof(int);

							tMoveEvent.parameters[0] = paramObj1; // 정보 보넴
							tMoveEvent.parameters[1] = paramObj2; // 정보 보넴

							// A second click handler scales the tapped slot's transform.
							EventDelegate tScaleTween = new EventDelegate(this, "ButtonTweenScale");
							EventDelegate.Parameter paramscaleTween = new EventDelegate.Parameter(); // 정보 보넴
							paramscaleTween.obj = m_SpaceObjList[i].gameObject.transform;
							paramscaleTween.expectedType = typeof(Transform);
							tScaleTween.parameters[0] = paramscaleTween;

							// Cleared before adding so a refresh does not stack duplicate
							// handlers.
							tEventTrigger.onClick.Clear();
							tEventTrigger.onClick.Add(tMoveEvent);
							tEventTrigger.onClick.Add(tScaleTween);

							tChooseSprite.gameObject.SetActive(true);
							m_SpaceObjList[i].gameObject.SetActive(true);

							break;
						}
					}
				}
			}
			// Only the first fill waits for the intro; a refresh after the popup clears the flag
			// instead.
			if (!IsCallBack)
			{
				StartCoroutine(WaitPaperAnimation());
			}
			else
			{
				IsCallBack = false;
			}
		}

		IEnumerator WaitPaperAnimation()
		{
			// Input stays blocked until the paper animation ends and a further 0.25 seconds pass.
			UICamera.ignoreAllEvents = true;

			while (scrollPaperAnimation.isPlaying)
			{
				yield return null;
			}

			yield return new WaitForSeconds(.25f);

			AllowBackKey = true;
			UICamera.ignoreAllEvents = false;

			// TodayContents 바로 가기로 들어왔을때 팝업 강제 호출
			if (LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex != -1)
			{
				for (int i = 0; i < m_SpaceObjList.Count; ++i)
				{
					DataUI_Adventure_Space tData = m_SpaceObjList[i].GetComponent<DataUI_Adventure_Space>();
					if (tData.m_AdventureIdx == LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex)
					{
						// Opens the start popup for the slot named by the shortcut index.
						OnShowReadySpaceAdventureClick(tData, tData.m_State);
						break;
					}
				}
				// Reset so the shortcut opens the popup only once.
				LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex = -1;
			}
		}

		public void OnClickInventory()
		{
		}

		//모험을 하는 주사위리스트 팝업
		public void OnShowReadySpaceAdventureClick(DataUI_Adventure_Space dataUIAdventureSpace, int State)
		{
			m_DataUI_Adventure_Space = dataUIAdventureSpace;

			// Null slot data opens nothing.
			if (m_DataUI_Adventure_Space != null)
			{
				Dictionary<string, object> tPopupDict = new Dictionary<string, object>();
				tPopupDict.Add("data_ui_adventure_space", m_DataUI_Adventure_Space);
				tPopupDict.Add("State", State);

				for (int i = 0; i < m_FXIconObjList.Count; ++i)
				{
					// All icon effects are hidden while the popup is open and restored from
					// m_FXIsObjList in the callback.
					m_FXIconObjList[i].SetActive(false);
				}

				// The popup receives the slot data and its state; its result comes back through
				// LobbyUIAdventureMenuSpaceStartPopupCallBack.
				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
					Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventure_start_popup)", GameCommon.m_UiCenter, tPopupDict,
					LobbyUIAdventureMenuSpaceStartPopupCallBack, null, false);
			}
		}

		private void LobbyUIAdventureMenuSpaceStartPopupCallBack(Dictionary<string, object> dic)
		{
			for (int i = 0; i < m_FXIconObjList.Count; ++i)
			{
				m_FXIconObjList[i].SetActive(m_FXIsObjList[i]);
			}

			// On success the screen closes. On failure the details are requested again, and the
			// response refreshes the slots through SetSpaceAdventure.
			if (dic != null && dic.ContainsKey("space_adventure_popup"))
			{
				bool tisSuccess = (bool)dic["space_adventure_popup"];
				if (tisSuccess)
				{
					OnClickAdventureRuinsClose();
				}
				else
				{
					if (!this.IsDontCreateContents)
					{
						WebRequest.UserAdventureDetail(2, ResponseUserAdventureDetail);
					}
				}
			}

			// Set after either branch, so the next SetSpaceAdventure or CreateContents runs as a
			// refresh.
			IsCallBack = true;
		}

		protected override void BackButton()
		{
			// The back key runs the same animated close as the close button.
			OnClickAdventureRuinsClose();
		}
	}
}
