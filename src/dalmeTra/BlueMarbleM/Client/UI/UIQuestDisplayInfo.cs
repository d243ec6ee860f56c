/*
 * Fills one entry of a quest list, either a tutorial quest through SetTutorialDisplay or a daily
 * quest slot through SetDisplay, and handles its button. Both setup methods read the quest's table
 * row, write the labels and rewards, and end in SetState, which sizes the progress bar and picks
 * the look for QuestState (-1 through 2). OnClickItemButton either follows the quest's shortcut
 * or, in state 1, asks the server for the reward; OnClickRefreash hands RequestRefreash to the
 * parent so it can replace the daily slot. Each server call blocks UI input and the back key until
 * its callback runs, and successful callbacks re-render this entry and report the new data to the
 * parent delegates.
 */
using System;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UIQuestDisplayInfo : UIItemDisplayInfo
    {
        [Space]
        UIItemDisplayInfo.OnMethod<WebResponseQuestList.QuestData, DailyQuestData> OnTTMethod;
		UIItemDisplayInfo.OnMethod<UnityAction> OnVoidMethod;
        UIItemDisplayInfo.OnMethod<List<QuestTutorialData>> OnTMethod;

        [Header("AccessBG")]
        public UISprite CompleteSprite;

        [Header("Title")]
        public UISprite TitleBG;

        public UISprite[] DescPoint;

        [Header("Info")]
        public UISprite AllBG;
        public UISprite InfoBG;
        public UILabel QuestScriptLabel;
        public UILabel QuestDetailLabel;

        [Header("Slider")]
        public UILabel SliderLabel;
        public UISprite ForeSprite;
        public UISprite BackSprite;

        [Header("Button")]
        public UISprite ButtonSprite;
        public UILabel ButtonLabel;

        [Space]
        public List<UIItemDisplayListInfo> RewardItem;

        /// <summary>
        /// State of the shown quest; SetState and OnClickItemButton branch on -1, 0, 1 and 2, and
        /// -1 is also the value before any setup.
        /// </summary>
        int QuestState = -1;
        int ShortCutIdx = -1;
        /// <summary>
        /// True for daily quests, false for tutorial quests; decides which reward request
        /// OnClickItemButton sends.
        /// </summary>
        bool IsQuest = false;
        /// <summary>
        /// Daily slot number or tutorial index, sent as the key of the refresh and reward requests.
        /// </summary>
        int SelectIdx;

        CDailyQuestInfo DailyQuestInfo;
        CTutorialQuestDataInfo questDataInfo;

        public void SetTutorialDisplay(QuestTutorialData tutorialQuestDataInfo, OnMethod<List<QuestTutorialData>> onTMethod)
        {
            OnTMethod = onTMethod;

            IsQuest = false;

            questDataInfo = SingletonGO<TableMGR>.Instance.TutorialQuestData.FindFromTutorialIdx(tutorialQuestDataInfo.TutorialIdx);
            ShortCutIdx = questDataInfo.ShortCut;
            QuestState = tutorialQuestDataInfo.State;
            SelectIdx = tutorialQuestDataInfo.TutorialIdx;
            // Only the sprite component is toggled here; SetState below also sets the sprite's
            // GameObject active for states -1 and 2.
            CompleteSprite.enabled = (QuestState == 2);

            nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(questDataInfo.TutorialNameIdx);
            QuestScriptLabel.text = SingletonGO<StrMGR>.Instance.GetString(questDataInfo.QuestScript);
            QuestDetailLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(questDataInfo.QuestDetail), questDataInfo.QuestCnt);

            // Tutorial quests give a single reward, so the second slot is hidden and the first is
            // centred at x = 0.
            RewardItem[1].gameObject.SetActive(false);
            RewardItem[0].transform.localPosition = new Vector3(0f, RewardItem[0].transform.localPosition.y, 0f);
            RewardItem[0].SetItemDisplay(questDataInfo.RewardIdx, questDataInfo.RewardIdxType, questDataInfo.RewardCnt);

            // Tutorials never show the refresh effect, hence false.
            SetState(tutorialQuestDataInfo.CurrentCnt, tutorialQuestDataInfo.AchieveCnt, false);
        }

        public void SetDisplay(DailyQuestData dailyQuestData, bool canRefreash, OnMethod<WebResponseQuestList.QuestData, DailyQuestData> parentMethod, OnMethod<UnityAction> onMethod)
        {
            IsQuest = true;

            DailyQuestInfo = SingletonGO<TableMGR>.Instance.DailyQuestInfoData.FindFromQuestIndex(dailyQuestData.QuestIdx);
            OnVoidMethod = onMethod;
            OnTTMethod = parentMethod;
            SelectIdx = dailyQuestData.SlotIdx;
            ShortCutIdx = DailyQuestInfo.ShortCut;
            QuestState = dailyQuestData.State;

            nameLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 183), dailyQuestData.SlotIdx);
            QuestScriptLabel.text = SingletonGO<StrMGR>.Instance.GetString(DailyQuestInfo.QuestScript);
            QuestDetailLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(DailyQuestInfo.QuestDetail), DailyQuestInfo.QuestCnt);

            SetState(dailyQuestData.CurrentCnt, dailyQuestData.AchieveCnt, canRefreash);

            RewardItem[0].SetItemDisplay(DailyQuestInfo.RewardIdx, DailyQuestInfo.RewardType, DailyQuestInfo.RewardCnt);
            // The second reward slot only shows the quest-point count, e.g. x5 when RewardQP is 5.
            RewardItem[1].levelLabel.text = string.Format("x{0}", DailyQuestInfo.RewardQP);
        }

        void SetState(int curcnt, int achievecnt, bool canRefreash)
        {
            SliderLabel.text = string.Format("{0}/{1}", curcnt, achievecnt);

            // Bar width is the back sprite's width scaled by progress and kept within 0..full
            // width; e.g. width 300 with 2 of 5 done gives 120, and 7 of 5 is clamped to 300.
            int width = (int)Mathf.Clamp(BackSprite.width * ((float)curcnt / achievecnt), 0, BackSprite.width);

            // Below 38 pixels the fill is drawn Simple instead of Sliced.
            if (width < 38)
                ForeSprite.type = UIBasicSprite.Type.Simple;
            else
                ForeSprite.type = UIBasicSprite.Type.Sliced;

            // No progress hides the filled bar entirely.
            ForeSprite.gameObject.SetActive(width != 0);
            ForeSprite.width = width;

            switch (QuestState)
            {
                // States -1 and 0 share the grey, not-yet-rewardable look; -1 then shows the
                // completion mark, while 0 shows the refresh effect only when canRefreash is true.
                case -1:
                case 0:
                    ForeSprite.spriteName = "box_bar_peach";
                    SliderLabel.color = Color.white;
                    ButtonLabel.effectColor = new Color32(14, 100, 150, 255);
                    ButtonLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 30);
                    ButtonSprite.spriteName = "btn_basic_green";
                    CompleteSprite.gameObject.SetActive(false);
                    TypeObject.SetActive(false);
                    FXCollaboObj.SetActive(canRefreash);
                    TitleBG.spriteName = "btn_basic_gray";
                    DescPoint[0].color = Color.black;
                    DescPoint[1].color = Color.black;
                    AllBG.color = new Color32(236, 236, 236, 255);
                    InfoBG.color = new Color32(214, 207, 198, 255);
                    RewardItem[0].iconTexture.color = Color.gray;
                    RewardItem[1].iconTexture.color = Color.gray;

                    if (QuestState == -1)
                    {
                        CompleteSprite.gameObject.SetActive(true);
                        FXCollaboObj.SetActive(false);
                        TypeObject.SetActive(false);
                    }
                    else if (QuestState == 0)
                    {
                        CompleteSprite.gameObject.SetActive(false);
                        FXCollaboObj.SetActive(canRefreash);
                        TypeObject.SetActive(false);
                    }

                    break;
                // States 1 and 2 share the highlighted look; 1 shows TypeObject, 2 shows the
                // completion mark.
                case 1:
                case 2:
                    ForeSprite.spriteName = "box_bar_mint";
                    SliderLabel.color = new Color32(252, 224, 0, 255);
                    ButtonLabel.effectColor = new Color32(100, 42, 50, 255);
                    ButtonLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 274);
                    ButtonSprite.spriteName = "btn_basic_yellow";
                    TitleBG.spriteName = "btn_basic_blue";
                    DescPoint[0].color = Color.white;
                    DescPoint[1].color = Color.white;
                    AllBG.color = new Color32(238, 252, 255, 255);
                    InfoBG.color = new Color32(180, 227, 221, 255);

                    if (QuestState == 1)
                    {
                        CompleteSprite.gameObject.SetActive(false);
                        FXCollaboObj.SetActive(false);
                        TypeObject.SetActive(true);
                    }
                    else if (QuestState == 2)
                    {
                        CompleteSprite.gameObject.SetActive(true);
                        FXCollaboObj.SetActive(false);
                        TypeObject.SetActive(false);
                    }

                    RewardItem[0].iconTexture.color = Color.white;
                    RewardItem[1].iconTexture.color = Color.white;
                    break;
            }
        }

        public void OnClickRefreash()
        {
            if(OnVoidMethod != null)
            {
                // The parent receives RequestRefreash instead of a request being sent here, so it
                // decides whether and when the refresh goes ahead.
                OnVoidMethod(RequestRefreash);
            }
        }

        void RequestRefreash()
        {
            // Input and the back key stay blocked until QuestChangeSlotListCallBack unblocks them,
            // on failure as well as success.
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            WebRequest.QuestChangeSlotList(SelectIdx, QuestChangeSlotListCallBack);
        }

        void QuestChangeSlotListCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseQuestList quest = WebResponseQuestList.Create(response);

                if (OnTTMethod != null)
                {
                    OnTTMethod(quest.quest, quest.questdaily.updated[0]);
                }

                // Refresh stays available while the change count is under the system limit; with a
                // limit of 3, a count of 2 allows another change and a count of 3 does not.
                SetDisplay(quest.questdaily.updated[0], quest.quest.ChangeCnt < SingletonGO<TableMGR>.Instance.SystemInfoData.GetQuestRefreashLimit.val, OnTTMethod, OnVoidMethod);

                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 222));
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        public void OnClickItemButton()
        {
            switch (QuestState)
            {
                // 퀘스트 이동
                case 0:
                    // State 0 moves to the quest's target through its shortcut index; states other
                    // than 0 and 1 ignore the press.
                    ComUtils.ShortCut.MoveShortCut(ShortCutIdx);
                    break;

                // 보상 받기
                case 1:
                    UICamera.ignoreAllEvents = true;
                    AllowBackKey = false;

                    // Daily and tutorial rewards use different requests and callbacks, and both
                    // callbacks unblock input at the end.
                    if (IsQuest)
                    {
                        WebRequest.QuestRewardList(SelectIdx, QuestRewardListCallBack);
                    }
                    else
                    {
                        WebRequest.QuestTutorialRewardList(SelectIdx, QuestTutorialRewardCallback);
                    }
                    break;
            }
        }

        //튜토리얼
        void QuestTutorialRewardCallback(WebResponse.ResponseData response) {
            if (response.Success) {
                WebResponseQuestTutorialList trQuest = WebResponseQuestTutorialList.Create(response);

                // -1 means there is no follow-up tutorial quest; otherwise its panel is opened
                // with the next index.
                if (questDataInfo.AfterTutorialIdx != -1) {
                    LobbyUI_NextQuest _nextQuest = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
                        Global.AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_NextTutorialQuest)") as LobbyUI_NextQuest;

                    _nextQuest.Init(questDataInfo.AfterTutorialIdx);
                }


                // These flags, set again before the reward panel opens, are cleared at the end of
                // this same method, as on the failure path.
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                MainUI_Gacha_Result _result = (MainUI_Gacha_Result)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
                    Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)");

				// The panel's title uses the first reward's item name, so the response needs at
				// least one reward.
				Item item = trQuest.rewards [0];
                _result.InitTutorialQuestReward(trQuest.rewards, ComUtils.GetItemName(item.ItemType, item.ItemIdx), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 363));

                // A single updated tutorial is redrawn in place; any other count is passed to the
                // parent to rebuild the list.
                if (trQuest.questTutorials.updated.Count == 1) {
                    SetTutorialDisplay(trQuest.questTutorials.updated[0], OnTMethod);
                } else if (OnTMethod != null) {
                    OnTMethod(trQuest.questTutorials.updated);
                }

                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.TutorialQuestComplete(questDataInfo.TutorialIdx);
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        void QuestRewardListCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseQuestList quest = WebResponseQuestList.Create(response);
                // Only the first updated daily slot is used.
                DailyQuestData questdaily = quest.questdaily.updated[0];

                if (OnTTMethod != null)
                {
                    OnTTMethod(quest.quest, questdaily);
                }

                // SetDisplay replaces DailyQuestInfo with the updated slot's table row, so the
                // reward popup below reads that row.
                SetDisplay(questdaily, quest.quest.ChangeCnt < SingletonGO<TableMGR>.Instance.SystemInfoData.GetQuestRefreashLimit.val, OnTTMethod, OnVoidMethod);

                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                MainUI_Gacha_Result _result = (MainUI_Gacha_Result)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
                    Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)");

                // The popup gets the main reward as an item, plus the QP icon texture taken from
                // the second reward slot and the QP count.
                _result.InitQuestReward(new Item { ItemIdx = DailyQuestInfo.RewardIdx, ItemType = DailyQuestInfo.RewardType, ItemCount = DailyQuestInfo.RewardCnt }, RewardItem[1].iconTexture.mainTexture,
                    DailyQuestInfo.RewardQP, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 212), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 363));
            }

            // Runs on success and failure alike, ending the block set before the request.
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }
    }
}
