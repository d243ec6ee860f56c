/*
 * Shows one reward chest slot whose ChestState selects what SetChest draws. SetDisplay and
 * UpdateDisplay load server data into State, LimitTime and the chest indices, then redraw. In the
 * Releasing state, a TimeMinus countdown on the shared CoroutineManager lowers LimitTime once a
 * second, sends it to any open UIPopupRewardBox, and marks the slot Compelete at zero. OnClickBox
 * opens that popup for waiting chests or requests the reward for completed ones. Results come back
 * through UpdateDisplay, which tells the owner through OnClickMethod when a slot starts releasing
 * or becomes empty.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UnityHelper;

using DG.Tweening;

using dalmeTra.BlueMarbleM.Client;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class UIRewardBoxDisplayInfo : UIItemDisplayInfo
	{
		[HideInInspector]
		public ChestState State = ChestState.None;

		/// <summary>
		/// Must be set by SetDisplay before UpdateDisplay reaches its Releasing or None cases,
		/// which invoke it.
		/// </summary>
		private OnMethod<int, ChestState> OnClickMethod;

		public UISprite BG;
		public UISprite IconTop;
		public UISprite IconBottom;
		public UISprite Frame;
		public UISprite TitleBG;
		public UILabel Title;
		public UILabel LeftTime;
		public UILabel LockLabel;
		public UILabel BottomLabel;
		public GameObject BottomBGObj;
		public UISprite Alert;
		public UISprite Lock;
		public Animation BoxAnimation;
		public DOTweenAnimation TweenAnimation;

		public GameObject ReleasingFXObj;
		public GameObject OpenFXObj;
		public GameObject SpawnFXObj;
		public ParticleSystem SpawnFX;


		[HideInInspector]
		public int UserChestIdx;

		/// <summary>
		/// Popup opened by the last OnClickBox; TimeMinus sends time to it and closes it, and the
		/// tutorial methods need it.
		/// </summary>
		[HideInInspector]
		public UIPopupRewardBox popup;

		/// <summary>
		/// Remaining unlock time in seconds; TimeMinus counts it down, and the Locked state resets
		/// it to the full unlock time.
		/// </summary>
		private int LimitTime;
		private int ChestIdx;
		private int Freeopen;

		private Coroutine LeftTimeCor;

		/// <summary>
		/// Rewinds the waiting animation to its first frame by enabling, sampling and disabling the
		/// clip, and pauses the tween with its rotation cleared, so a re-enabled slot does not
		/// start mid-motion.
		/// </summary>
		private void OnDisable()
		{
			BoxAnimation["gameui_result_chest_waiting"].time = 0.0f;
			BoxAnimation["gameui_result_chest_waiting"].enabled = true;
			BoxAnimation.Sample();
			BoxAnimation["gameui_result_chest_waiting"].enabled = false;
			TweenAnimation.DOPause();
			TweenAnimation.transform.localEulerAngles = Vector3.zero;
		}

		private void OnDestroy()
		{
			// The countdown runs on CoroutineManager, not on this component, so destroying the
			// slot alone does not stop it; the manager may already be gone during teardown.
			if (LeftTimeCor != null && MonoSingleton<CoroutineManager>.Instance != null)
			{
				MonoSingleton<CoroutineManager>.Instance.StopCoroutine(LeftTimeCor);
			}
		}

		public void SetDisplay(WebResponseChestReady.ChestReadyDataList.ChestReadyData boxdata, OnMethod<int, ChestState> idxdelegate)
		{
			OnClickMethod = idxdelegate;

			// A null entry marks an empty slot, and LimitTime and the indices keep their earlier
			// values.
			if (boxdata == null)
			{
				State = ChestState.None;
			}
			else
			{
				State = (ChestState)boxdata.State;
	

				LimitTime = boxdata.LimitTime;
				UserChestIdx = boxdata.UserChestIdx;
				ChestIdx = boxdata.ChestIdx;
				Freeopen = boxdata.FreeOpen;

				CPvpStageInfo pvpstageinfo = TableMGR.Instance.PvpStageInfoData.FindFromMatchStageIDX(boxdata.StageIdx);

				// The title formats common string 0x01CB with the stage level found from StageIdx.
				Title.text = string.Format(StrMGR.Instance.GetString((int)StrMGR.Local.COMMON, 0x01CB), pvpstageinfo.StageLV);
				LockLabel.text = StrMGR.Instance.GetString((int)StrMGR.Local.GAMEUI, 188);
			}

			SetChest();
		}

		private void SetChest()
		{
			BoxAnimation["gameui_result_chest_waiting"].time = 0.0f;
			BoxAnimation["gameui_result_chest_waiting"].enabled = true;
			BoxAnimation.Sample();
			BoxAnimation["gameui_result_chest_waiting"].enabled = false;
			TweenAnimation.DOPause();
			TweenAnimation.transform.localEulerAngles = Vector3.zero;

			// All optional parts are turned off and the tints reset first, so each state case
			// turns on only its own parts.
			Lock.gameObject.SetActive(false);

			ReleasingFXObj.SetActive(false);
			OpenFXObj.SetActive(false);
			SpawnFXObj.SetActive(false);
			LockLabel.gameObject.SetActive(false);
			BottomBGObj.SetActive(false);
			Frame.color = Color.white;
			TitleBG.color = Color.white;

			switch (State)
			{
				case ChestState.ReleasePossible:
					BG.spriteName = "box_chest_on";
					IconTop.gameObject.SetActive(true);
					IconBottom.gameObject.SetActive(true);
					LeftTime.gameObject.SetActive(false);
					// UnlockTimeM is in minutes, so times 60 gives seconds (30 becomes 1800).
					// LeftTime is hidden here, so the bottom label shows the duration.
					LeftTime.text = ComUtils.GetFormatTimeFriend(TableMGR.Instance.PvpWinRewardChestInfoData.FindFromItemIdx(ChestIdx).UnlockTimeM * 60);
					BottomLabel.gameObject.SetActive(true);
					Alert.gameObject.SetActive(false);
					BottomLabel.text = ComUtils.GetFormatTimeFriend(TableMGR.Instance.PvpWinRewardChestInfoData.FindFromItemIdx(ChestIdx).UnlockTimeM * 60);
					break;
				case ChestState.Releasing:
					BG.spriteName = "box_gradation_blue";
					IconTop.gameObject.SetActive(true);
					IconBottom.gameObject.SetActive(true);
					LeftTime.gameObject.SetActive(true);
					BottomLabel.gameObject.SetActive(true);
					Alert.gameObject.SetActive(false);

					ReleasingFXObj.gameObject.SetActive(true);
					TweenAnimation.DOPlay();


					BottomLabel.text = StrMGR.Instance.GetString((int)StrMGR.Local.GAMEUI , 153);
					BottomBGObj.SetActive(true);

					// Stopping any earlier countdown keeps two coroutines from both lowering
					// LimitTime.
					if (LeftTimeCor != null)
					{
						MonoSingleton<CoroutineManager>.Instance.StopCoroutine(LeftTimeCor);
					}

					LeftTimeCor = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(TimeMinus());

					break;
				case ChestState.Compelete:
					CompleteBox();
					break;
				case ChestState.None:
					BG.spriteName = "box_chest_off";
					IconTop.gameObject.SetActive(false);
					IconBottom.gameObject.SetActive(false);
					LeftTime.gameObject.SetActive(false);
					BottomLabel.gameObject.SetActive(false);
					Alert.gameObject.SetActive(false);

					Frame.color = new Color32(201, 171, 127, 255);
					TitleBG.color = new Color32(201, 171, 127, 255);

					Title.text = string.Empty;

					break;
				case ChestState.Locked:
					BG.spriteName = "box_chest_on";
					IconTop.gameObject.SetActive(true);
					IconBottom.gameObject.SetActive(true);
					LeftTime.gameObject.SetActive(false);
					BottomLabel.gameObject.SetActive(true);
					Alert.gameObject.SetActive(false);
					Lock.gameObject.SetActive(true);
					LockLabel.gameObject.SetActive(true);

					// A locked chest shows its full unlock duration, and LimitTime is reset to
					// that value in place of the server's.
					LimitTime = TableMGR.Instance.PvpWinRewardChestInfoData.FindFromItemIdx(ChestIdx).UnlockTimeM * 60;
					BottomLabel.text = ComUtils.GetFormatTimeFriend(LimitTime);

					break;
			}

			// Chooses the sprite pair from the chest's box index; values other than 0, 1, 2 and 4
			// keep the previous sprites.
			if (IconTop.gameObject.activeSelf)
			{
				switch (ComUtils.GetResBoxIdx(ChestIdx))
				{
					case 0:
						IconTop.spriteName = "wood_chest_close";
						IconBottom.spriteName = "wood_chest_body";
						break;
					case 1:
						IconTop.spriteName = "silver_chest_close";
						IconBottom.spriteName = "silver_chest_body";
						break;
					case 2:
						IconTop.spriteName = "gold_chest_close";
						IconBottom.spriteName = "gold_chest_body";
						break;
					case 4:
						IconTop.spriteName = "icon_reward_treasure_hero_close";
						IconBottom.spriteName = "icon_reward_treasure_hero_body";
						break;
				}
			}
		}

		/// <summary>
		/// Each pass shows the current value, waits one second, then subtracts one, so with
		/// LimitTime 3 the label reads 3, 2 and 1 a second apart before completion. A start value
		/// of 0 or less completes at once.
		/// </summary>
		private IEnumerator TimeMinus()
		{
			string lefttime = string.Empty;

			while (LimitTime > 0)
			{
				lefttime = ComUtils.GetFormatTimeLeft(LimitTime);

				if (popup != null)
				{
					popup.SetTime(LimitTime, lefttime);
				}

				LeftTime.text = lefttime;

				yield return new WaitForSeconds(1.0f);

				LimitTime -= 1;
			}

			// Reaching zero closes any open popup, then redraws the slot as complete.
			if (popup != null)
			{
				popup.OnClickPopUpClose();
			}

			State = ChestState.Compelete;
			CompleteBox();
		}

		private void CompleteBox()
		{
			BG.spriteName = "box_gradation_orang";
			IconTop.gameObject.SetActive(true);
			IconBottom.gameObject.SetActive(true);
			LeftTime.gameObject.SetActive(false);
			BottomLabel.gameObject.SetActive(true);
			Alert.gameObject.SetActive(true);

			BoxAnimation.Play("gameui_result_chest_waiting");

			Lock.gameObject.SetActive(false);

			BottomLabel.text = StrMGR.Instance.GetString((int)StrMGR.Local.GAMEUI , 200);

			OpenFXObj.SetActive(true);
		}

		public void OnClickBox()
		{
			// Cleared first, so a popup from an earlier click stops getting countdown updates
			// unless it is opened again.
			popup = null;

			switch (State)
			{
				case ChestState.ReleasePossible:
				case ChestState.Releasing:
				case ChestState.Locked:
					popup = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_RewardBox_popup", GameCommon.m_UiCenter, CallBackClickBox) as UIPopupRewardBox;
					break;
				case ChestState.Compelete:
					// Input and the back key stay blocked until ChestRewardCallBack answers.
					UICamera.ignoreAllEvents = true;
					AllowBackKey = false;
					WebRequest.ChestReward(UserChestIdx, 0, ChestRewardCallBack);

					MonoSingleton<AnalyticsManager>.Instance.RewardFromChest(AnalyticsManager.eBattleChestRewardMode.WaitingTime);

					return;
				default:
					return;
			}

			if (popup != null)
			{
				// Passes the slot's current data to the popup, including the sprite names and
				// texts that SetChest last drew.
				popup.SetDisplay(ChestIdx, UserChestIdx, State, LimitTime, IconTop.spriteName , IconBottom.spriteName , Title.text, LeftTime.text, Freeopen);
			}
		}

		private void CallBackClickBox(Dictionary<string, object> dic)
		{
			// Popup results are read only under this key; any other content is ignored.
			if (dic.ContainsKey("updaterewardinfolist") == true)
			{
				List<WebResponseChestReady.ChestReadyDataList.ChestReadyData> updaterewardinfolist = dic["updaterewardinfolist"] as List<WebResponseChestReady.ChestReadyDataList.ChestReadyData>;
				UpdateDisplay(updaterewardinfolist);
			}
		}

		private void ChestRewardCallBack(WebResponse.ResponseData response)
		{
			// Input is unblocked on every response. On success it is blocked again until WaitFX
			// finishes the spawn effect, so an unsuccessful response leaves the slot usable.
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;

			if (response.Success == true)
			{
				UICamera.ignoreAllEvents = true;
				AllowBackKey = false;

				SpawnFXObj.SetActive(true);
				WebResponseChestReady data = WebResponseChestReady.Set(response);
				// Unlike the countdown, this coroutine runs on this component.
				StartCoroutine(WaitFX(data));
			}
		}

		private IEnumerator WaitFX(WebResponseChestReady data)
		{
			MonoSingleton<SoundManager>.Instance.PlaySound("IN_CHEST_OPEN_EFFECT", SoundInfoData.SoundType.FX);

			// Waits for the spawn particles to finish before input is released and results are
			// shown.
			yield return new WaitWhile(() => SpawnFX.isPlaying);

			LobbySceneController.Instance.m_LobbyUITopMenu.UpdateToggleTopMenu(false, false);

			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;

			UpdateDisplay(data.chestready.updated);

			MonoSingleton<SoundManager>.Instance.PlaySound("IN_CHEST_GET", SoundInfoData.SoundType.FX);

			ViewController rewardPopup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiateGroup(Global.AssetBundlePathes.Ui_Prefab_Game, "gameui_result_chest", GameCommon.m_UiCenter, null, null, null, true);

			if (rewardPopup != null)
			{
				GameUI_ResultChest item = rewardPopup as GameUI_ResultChest;

				if (item != null)
				{
					// Uses the stage of the first updated entry, so the response must hold at
					// least one.
					item.Initialize(data.rewards, ChestIdx, 0, data.chestready.updated[0].StageIdx);
				}
			}
		}

		private void UpdateDisplay(List<WebResponseChestReady.ChestReadyDataList.ChestReadyData> UpdateRewardInfoList)
		{
			// Refreshes the top menu's seed and key displays before matching entries.
			LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceSeed();
			LobbySceneController.Instance.m_LobbyUITopMenu.PerformanceKey();
			for (int i = 0; i < UpdateRewardInfoList.Count; ++i)
			{
				// Applies only the first entry with this slot's UserChestIdx; entries for other
				// slots are skipped.
				if (UserChestIdx == UpdateRewardInfoList[i].UserChestIdx)
				{
					State = (ChestState)UpdateRewardInfoList[i].State;
					LimitTime = UpdateRewardInfoList[i].LimitTime;
					SetChest();

					// After the redraw, Releasing reports Locked to the owner and None reports
					// ReleasePossible, and an emptied slot also lowers BoxSlotCount by one.
					switch (State)
					{
						case ChestState.ReleasePossible:
							break;
						case ChestState.Releasing:
							OnClickMethod.Invoke(UserChestIdx, ChestState.Locked);
							break;
						case ChestState.Compelete:
							break;
						case ChestState.None:
							OnClickMethod.Invoke(UserChestIdx, ChestState.ReleasePossible);
							SingletonGO<UserAccount>.Instance.BoxSlotCount -= 1;
							break;
						case ChestState.Locked:
							break;
					}

					break;
				}
			}
		}

		public void SetUnlock(ChestState NextState)
		{
			// The same state does nothing, not even a redraw; otherwise only ReleasePossible and
			// Locked slots take NextState, and all others are only redrawn.
			if (State == NextState)
			{
				return;
			}

			switch (State)
			{
				case ChestState.ReleasePossible:
					State = NextState;
					break;
				case ChestState.Releasing:
					break;
				case ChestState.Compelete:
					break;
				case ChestState.None:
					break;
				case ChestState.Locked:
					State = NextState;
					break;
			}

			SetChest();
		}

		public void TutorialClick()
		{
			// Needs the popup from an earlier OnClickBox; the back key is also turned off.
			AllowBackKey = false;
			popup.TutorialClick();
		}

		public void TutorialGetClick()
		{
			AllowBackKey = false;
			popup.TutorialGetClick();
		}
	}
}
