/*
 * Lists tutorial quests in a recycle scroll: entries whose reward is not yet claimed come first,
 * and claimed (State 2) entries follow, each group ordered by TutorialIdx. Init stores and sorts
 * the data, and on first login it activates the tutorial overlay found under LobbySceneController
 * with RewardCallBack as its method. RewardCallBack requests the reward for the first list entry.
 * A successful reply merges the updated entries through CompareUpdate, which rebuilds the list,
 * and opens the gacha result popup; that popup's close callback, TutorialRewardCallBack, creates
 * the next tutorial overlay and clears FirstLogin. Input and the back key are blocked during the
 * reward request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

namespace dalmeTra.MellaTia.Client.UI
{
    public sealed class LobbyUI_YunaGuide : ViewController
    {
        public UIRecycleListScroll RecycleListScroll;

        /// <summary>
        /// Shared list; SetList replaces it with a reordered one, and the reward methods read its
        /// entry 0.
        /// </summary>
        List<QuestTutorialData> QuestTutorialDataList;

        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);

            
        }

        public void Init(List<QuestTutorialData> questTutorialData)
        {
            AllowBackKey = true;

            QuestTutorialDataList = questTutorialData;
            // Sorts the caller's list in place.
            QuestTutorialDataList.Sort(SortQuestTutorialIdx);

            //튜토리얼 중이라면 차단하고 튜토리얼 나오는 UI를 띄운다
            if (SingletonGO<UserAccount>.Instance.FirstLogin)
            {
                // The overlay is searched for among inactive children too, then activated.
                UITutorialHardNextQuest archives_tutorial_out_hardnext_quest = LobbySceneController.Instance.LayerDepth10.GetComponentInChildren<UITutorialHardNextQuest>(true);
                archives_tutorial_out_hardnext_quest.SetMethod(RewardCallBack);
                archives_tutorial_out_hardnext_quest.gameObject.SetActive(true);
            }

            SetList();
        }

        /// <summary>
        /// Orders by TutorialIdx ascending, so 3 comes before 7; equal indexes return 0, and
        /// List.Sort is not stable, so their relative order is unspecified.
        /// </summary>
        int SortQuestTutorialIdx(QuestTutorialData data1, QuestTutorialData data2)
        {
            int idx1 = data1.TutorialIdx;
            int idx2 = data2.TutorialIdx;
            int state1 = data1.State;
            int state2 = data2.State;

            if (idx1 > idx2)
            {
                return 1;
            }
            else if (idx1 < idx2)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        #region Reward

        public void RewardCallBack()
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            // After SetList, entry 0 is the lowest-index unclaimed quest, or the lowest claimed
            // one if every quest is claimed.
            WebRequest.QuestTutorialRewardList(QuestTutorialDataList[0].TutorialIdx, QuestTutorialRewardCallback);
        }

        void QuestTutorialRewardCallback(WebResponse.ResponseData response)
        {
            // On failure nothing is updated and no popup opens; input is turned back on below in
            // both cases.
            if (response.Success)
            {
                var p = WebResponseQuestTutorialList.Create(response);
                CompareUpdate(p.questTutorials.updated);

                // TutorialRewardCallBack is given as the popup's callback; the popup shows the
                // name of the first reward.
                var popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_gacha)", null, null, TutorialRewardCallBack) as MainUI_Gacha_Result;
                // Reads rewards[0], so the reply needs at least one reward.
                popup.InitTutorialQuestReward(p.rewards, ComUtils.GetItemName(p.rewards[0].ItemType, p.rewards[0].ItemIdx), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 363));
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Picks the icon lookup by item type: 101, 201 and 301 use the adventure item table, 1071
        /// goes from the card through its costume to an icon file name, 1081 goes from the ooparts
        /// info to its resource, and any other type uses the item table.
        /// </summary>
        Texture GetIconTexture(int itemType, int itemIdx)
        {
            switch (itemType)
            {
                case 101:
                case 201:
                case 301:
                    CResAdventureItemInfo itemBaseInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(itemIdx);
                    return ComUtils.AssetBundles.GetItemIcon<Texture>(itemBaseInfo.IconSpriteName);

                case 1071:
                    CCharCardInfo data = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(itemIdx);
                    CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(data.ResIdx);
                    CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(data.CostumeIdx);
                    string iconSpriteFilename = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (Global.GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (Global.GradeIdx)data.Grade);
                    return ComUtils.AssetBundles.GetCharacterIcon(iconSpriteFilename);

                case 1081:
                    CCharOopartsInfo oopartsCOPINFO = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(itemIdx);
                    CCharOopartsResourceInfo oopartsRESINFO = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsCOPINFO.ResIdx);
                    return ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsRESINFO.IconSpriteName);

                default:
                    CResItemInfo itemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemIdx);
                    return ComUtils.AssetBundles.GetItemIcon<Texture>(itemInfo);
            }
        }

        public void TutorialRewardCallBack(Dictionary<string, object> dic)
        {
            // Creates the next overlay at depth 100 and keeps it hidden.
            UITutorialHardNextQuest ui_tutorial_out_hardnext_quest = SingletonGO<ViewControllerMGR>.Instance.CreateViewControllerManual(Global.AssetBundlePathes.Ui_Prefab_Tutorial, "ui_tutorial_out_hardnext_quest", SingletonGO<CamMGR>.Instance.GetDepth100()) as UITutorialHardNextQuest;
            ui_tutorial_out_hardnext_quest.gameObject.SetActive(false);

			//다음 튜토리얼 발동
			CTutorialQuestDataInfo data = SingletonGO<TableMGR>.Instance.TutorialQuestData.FindFromTutorialIdx(QuestTutorialDataList[0].TutorialIdx);
			List<string> firstList = new List<string>();
			// Reads StringCnt strings in a row; for example, StartStringIdx 500 with StringCnt 3
			// reads strings 500, 501 and 502.
			for (int i = 0; i < data.StringCnt; i++)
			{
				firstList.Add(SingletonGO<StrMGR>.Instance.GetString(data.StartStringIdx + i));
			}

            List<int> questList = new List<int>();
            questList.Add(0);
            questList.Add(0);
            questList.Add(0);
            questList.Add(3);

            ui_tutorial_out_hardnext_quest.SetType(questList, questList.Count, firstList, QuestTutorialDataList[0].TutorialIdx);

            //처음 접속했을 때 true임
            SingletonGO<UserAccount>.Instance.FirstLogin = false;
        }
        #endregion

        void SetList()
        {
            // Splits by State, then sorts each part.
            List<QuestTutorialData> CompleteList = new List<QuestTutorialData>();
            List<QuestTutorialData> NotCompleteList = new List<QuestTutorialData>();

            for (int i = 0; i < QuestTutorialDataList.Count; i++)
            {
                //보상받기 끝난 데이터
                if (QuestTutorialDataList[i].State == 2)
                {
                    CompleteList.Add(QuestTutorialDataList[i]);
                }
                else
                {
                    NotCompleteList.Add(QuestTutorialDataList[i]);
                }
            }

            CompleteList.Sort(SortQuestTutorialIdx);
            NotCompleteList.Sort(SortQuestTutorialIdx);

            // Claimed entries are appended after unclaimed ones; for example, idx 1, 2, 3 with
            // states 2, 0, 1 become the order 2, 3, 1.
            QuestTutorialDataList = NotCompleteList;
            QuestTutorialDataList.AddRange(CompleteList);

            // The lambda reads the field when each item is drawn, so items see the list from the
            // latest SetList.
            UIRecycleListScroll.OnInitializeItem method = (UIItemDisplayInfo go, int seq) =>
            {
                var QuestInfo = go as UIQuestDisplayInfo;
                QuestInfo.Index = seq;
                // CompareUpdate is passed so that an item can send back updated quest data.
                QuestInfo.SetTutorialDisplay(QuestTutorialDataList[seq], CompareUpdate);
            };

            RecycleListScroll.onInitializeItem = method;
            RecycleListScroll.Init(QuestTutorialDataList.Count, true);
        }

        void CompareUpdate(List<QuestTutorialData> questTutorialDatas)
        {
            // Replaces entries that have a matching TutorialIdx and keeps the rest; SetList then
            // regroups them by their new State.
            for (int i = 0; i < QuestTutorialDataList.Count; i++)
            {
                for(int j = 0; j < questTutorialDatas.Count; j++)
                {
                    if(QuestTutorialDataList[i].TutorialIdx == questTutorialDatas[j].TutorialIdx)
                    {
                        QuestTutorialDataList[i] = questTutorialDatas[j];
                    }
                }
            }
            
            SetList();
        }

        protected override void BackButton()
        {
            // The back key is ignored while a reward request is pending.
            if(AllowBackKey)
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }
}
