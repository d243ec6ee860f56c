/*
 * Daily quest screen: it shows the quest list, a quest-point bar that fills toward a chest reward,
 * and a countdown to the next reset. OnCreate fills the labels, then uses a response passed in
 * Intent or requests the current list. QuestCurrentListCallBack feeds SetQTicketDisplay and
 * SetList. SetQTicketDisplay counts the refreshes left, restarts the countdown, picks the chest
 * art and animates the bar through SlideMove, which switches the chest to its claim state once
 * enough points are reached. List rows call back into UpdateInfo and ChangeSlot, and
 * OnClickQTReward claims the chest; input is blocked during each request and restored in its
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class LobbyUI_QuestMenu : ViewController
	{
		public UILabel TitleLabel;

		[Header("QTiket")]
		public UILabel QTicketDescLabel;
		public UILabel ArenaLabel;
		public UILabel QTicketCurrentLabel;
		public GameObject QTicketGetObj;
		public UISprite QTicketBG;
		public UISprite ForeSprite;
		public UISprite BackSprite;

		public UISprite ChestTop;
		public UISprite ChestBottom;

		public Animation ChestAnimation;

		[Space][Header("List")]
		public UIRecycleListScroll RecycleList;

		public UILabel TopTitleLabel;
		public UILabel TopTotalRefreashLabel;

		public UILabel TipLabel;
		public UILabel ResetTimeLabel;
		private Coroutine LeftTimeCor;
		private int RefreashLeftCount;

		private bool NotYetQTReward;

		private Coroutine SliderCor;

		public override void OnCreate(string assetName)
		{
			base.OnCreate(assetName);
			// The bar starts empty so that the first SlideMove grows it from zero.
			ForeSprite.width = 0;

			TitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 189);
			TopTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 185);
			QTicketDescLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 184);
			// The tip text is formatted with the current local hour.
			TipLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 186), ComUtils.GetLocalTime().Hour);
			if (null != Intent)
			{
				if (Intent.ContainsKey("response"))
				{
					var response = Intent["response"] as WebResponse.ResponseData;
					QuestCurrentListCallBack(response);
				}
				else
				{
					WebRequest.QuestCurrentList(QuestCurrentListCallBack);
				}
				Intent = null;
			}
			else
			{
				WebRequest.QuestCurrentList(QuestCurrentListCallBack);
			}
		}

		private void QuestCurrentListCallBack(WebResponse.ResponseData response)
		{
			// If the request fails nothing is redrawn, but input and the back key are still
			// enabled again.
			if (response.Success)
			{
				var data = WebResponseQuestList.Create(response);

				SetQTicketDisplay(data.quest);
				DailyQuestDataList = data.questdaily.current;
				SetList();
			}
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		private IEnumerator LeftTime(int leftTime)
		{
			// The countdown updates the label once a second. For example, a value of 3 shows 3, 2
			// and 1, then refetches the list. That refetch restarts the countdown through
			// SetQTicketDisplay. A value of 0 or less refetches at once.
			while (leftTime > 0)
			{
				ResetTimeLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 535), ComUtils.GetFormatTimeLeft(leftTime));
				yield return new WaitForSeconds(1f);
				leftTime--;
			}
			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			WebRequest.QuestCurrentList(QuestCurrentListCallBack);
		}

		private void SetQTicketDisplay(WebResponseQuestList.QuestData questData)
		{
			// Refreshes left is the table limit minus the changes already used. For example, a
			// limit of 3 with ChangeCnt 1 gives 2.
			RefreashLeftCount = SingletonGO<TableMGR>.Instance.SystemInfoData.GetQuestRefreashLimit.val - questData.ChangeCnt;
	
			TopTotalRefreashLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 187), RefreashLeftCount);

			// Any running countdown is stopped first so that only one countdown updates the label.
			if (LeftTimeCor != null)
				this.StopCoroutine(LeftTimeCor);
			LeftTimeCor = this.StartCoroutine(LeftTime(questData.RemainTime));

			this.StgeLevel = questData.StageLevel;
			this.ChestBoxIdx = questData.RewardIdx;

			ArenaLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 459), StgeLevel);

			var rewardInfo = SingletonGO<TableMGR>.Instance.SpecialRewardInfoData.FindFromRewardIndex(ChestBoxIdx);
			// Reward steps 1 to 4 choose the chest art; any other step leaves the current sprites
			// as they are.
			switch (rewardInfo.RewardStep)
			{
				case 1:
					this.ChestTop.spriteName = "wood_chest_close";
					this.ChestBottom.spriteName = "wood_chest_body";
					break;
				case 2:
					this.ChestTop.spriteName = "silver_chest_close";
					this.ChestBottom.spriteName = "silver_chest_body";
					break;
				case 3:
					this.ChestTop.spriteName = "gold_chest_close";
					this.ChestBottom.spriteName = "gold_chest_body";
					break;
				case 4:
					this.ChestTop.spriteName = "icon_reward_treasure_hero_close";
					this.ChestBottom.spriteName = "icon_reward_treasure_hero_body";
					break;
				default:
					break;
			}

			// The chest cannot be claimed while CurQp is below the UpGrade threshold. In that case
			// the waiting animation is posed on its first frame and left still.
			this.NotYetQTReward = questData.CurQp < rewardInfo.UpGrade;
			if (NotYetQTReward)
			{
				this.ChestAnimation["gameui_result_chest_waiting"].time = 0f;
				this.ChestAnimation["gameui_result_chest_waiting"].enabled = true;
				this.ChestAnimation.Sample();
				this.ChestAnimation["gameui_result_chest_waiting"].enabled = false;
			}

			// The ticket area is reset to its counter look; SlideMove switches it to the claim
			// look only if the reward is ready.
			QTicketGetObj.SetActive(false);
			QTicketCurrentLabel.gameObject.SetActive(true);
			QTicketCurrentLabel.text = string.Format("{0}/{1}", questData.CurQp, rewardInfo.UpGrade);

			QTicketBG.spriteName = "box_blank_radius20px";
			QTicketBG.color = new Color32(0, 0, 0, 180);

			// The fill width is proportional to the points and clamped to the back sprite. For
			// example, a width of 200 with 30 of 60 points gives 100.
			var width = (int)Mathf.Clamp(
				(float)BackSprite.width * ((float)questData.CurQp/(float)rewardInfo.UpGrade),
				0, (float)BackSprite.width);
			if (width < 38)
			{
				ForeSprite.type = UIBasicSprite.Type.Simple;
			}
			else
			{
				ForeSprite.type = UIBasicSprite.Type.Sliced;
			}

			if (width == 0)
			{
				ForeSprite.gameObject.SetActive(false);
				ForeSprite.width = 0;
			}
			else
			{
				ForeSprite.gameObject.SetActive(true);
			}
			

			// The slider runs on the shared CoroutineManager rather than on this view, so it is
			// stopped here and in DestroyContents.
			if (SliderCor != null)
				UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StopCoroutine(SliderCor);
			SliderCor = UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(SlideMove(width));
		}

		private IEnumerator SlideMove(int width)
		{
			var dir = 1;
			// SlideMove moves one pixel per wait toward the target in either direction. For
			// example, going from 0 to 100 takes 100 steps of at least 0.01 s each.
			if (ForeSprite.width > width)
				dir = -1;
			while (ForeSprite.width != width)
			{
				ForeSprite.width += dir;
				yield return new WaitForSeconds(0.01f);
			}

			// Only when the reward is ready does it show the get button, switch the background and
			// play the chest animation.
			if (NotYetQTReward == false)
			{
				QTicketGetObj.SetActive(true);
				QTicketCurrentLabel.gameObject.SetActive(false);
				QTicketBG.spriteName = "btn_basic_yellow";
				QTicketBG.color = Color.white;
				this.ChestAnimation.Play("gameui_result_chest_waiting");
			}
		}

		public override void DestroyContents()
		{
			LobbySceneController.Instance.Earth.SetActive(true);
			if (SliderCor != null)
				UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StopCoroutine(SliderCor);
		}

		private List<DailyQuestData> DailyQuestDataList;
		private void SetList()
		{
			// The refresh flag is captured once per SetList call. Rows see a new value only when
			// SetList runs again.
			var canRefreash = RefreashLeftCount > 0;
			RecycleList.onInitializeItem =
			delegate (UIItemDisplayInfo go, int seq)
			{
				var questInfo = go as UIQuestDisplayInfo;
				questInfo.Index = seq;
				questInfo.SetDisplay(DailyQuestDataList[seq], canRefreash, UpdateInfo, ChangeSlot);
			};
			RecycleList.Init(DailyQuestDataList.Count, false);
		}

		private void ChangeSlot(UnityEngine.Events.UnityAction unityAction)
		{
			// The refresh popup opens only while refreshes remain, and it receives the row's
			// action to run.
			if (RefreashLeftCount > 0)
			{
				var obj = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_RefreashQuestPopup", GameCommon.m_UiCenter);
				var popup = obj as UI_RefreashQuest;
				popup.init(TopTotalRefreashLabel.text, unityAction);
			}
		}

		private int ChestBoxIdx;
		private int StgeLevel;
		/// <summary>
		/// UpdateInfo always redraws the ticket area. It replaces list entries whose SlotIdx
		/// matches the updated quest and rebuilds the list only when an updated quest is given.
		/// </summary>
		private void UpdateInfo(WebResponseQuestList.QuestData questData, DailyQuestData updated = null)
		{
			SetQTicketDisplay(questData);
			if (updated != null)
			{	
				for(var i = 0; i < DailyQuestDataList.Count; i++)
				{
					if (DailyQuestDataList[i].SlotIdx == updated.SlotIdx)
					{
						DailyQuestDataList[i] = updated;
					}
				}
				SetList();
			}
		}

		public void OnClickQTReward()
		{
			// Clicks are ignored until the quest points reach the reward threshold.
			if (NotYetQTReward) return;

			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			WebRequest.QuestQrewardList(QuestQrewardListCallBack);
		}

		private void QuestQrewardListCallBack(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				// The stage level and chest index are saved before UpdateInfo overwrites them, so
				// the popup shows the chest that was just earned.
				var prev_stage_lv = StgeLevel;
				var prev_booxIdx = ChestBoxIdx;
				var data = WebResponseQuestList.Create(response);
				UpdateInfo(data.quest);
				UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("IN_CHEST_GET", SoundInfoData.SoundType.FX);
				var obj = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiateGroup(Global.AssetBundlePathes.Ui_Prefab_Game, "gameui_result_chest", GameCommon.m_UiCenter) as GameUI_ResultChest;
				if (obj != null)
				{
					var popup = obj;
					if (popup != null)
					{
						var box数 = prev_stage_lv;
						// The result stage is looked up from the previous stage level in the
						// "CHAPTER_WORLDHERO" chapter.
						var stage = SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromMatchStageLevel("CHAPTER_WORLDHERO", box数);
						popup.Initialize(data.rewards, prev_booxIdx, 0, stage.StageIDX);
					}
				}
			}
			// Input and the back key are enabled again whether or not the claim succeeded.
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		protected override void BackButton()
		{
			// The back key is ignored while a request has input blocked.
			if (AllowBackKey)
			{
				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
			}
		}
	}
}
