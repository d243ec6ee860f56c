/*
 * Popup shown for achieved tutorial quests: it displays the reward of the first achieved quest and
 * offers a shortcut that closes this popup and every queued tutorial popup.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    using static ComUtils;
    using System.Collections.Generic;
    using UnityEngine;

    public class UITutorialQuestPopup : ViewController
    {
        public UIItemDisplayListInfo RewardItemDisplayInfo;
        public UILabel DescLabel;

        /// <summary>
        /// Hides the base init; achievedQuests must hold at least one entry, and only its first
        /// quest's reward is shown.
        /// </summary>
        public new void init(List<QuestTutorialData> achievedQuests)
        {
            AllowBackKey = true;
            DescLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.TUTORIAL, 240);
            CTutorialQuestDataInfo questInfo = SingletonGO<TableMGR>.Instance.TutorialQuestData.FindFromTutorialIdx(achievedQuests[0].TutorialIdx);
            RewardItemDisplayInfo.SetItemDisplay(questInfo.RewardIdx, questInfo.RewardIdxType, questInfo.RewardCnt);
        }

        public void OnClickShorcut()
        {
            ShortCut.MoveShortCut(H_MISSIONWORK_SHORTCUT.MISSION_SHORTCUT_HERO);
            BackButton();

            // Drains TutorialManager's popup queue, removing each one, then clears the current
            // tutorial.
            while ( UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count > 0 )
            {
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual( UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialPopup.Dequeue() );
            }

            UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial = TutorialManager.TutorialType.NONE;
        }

        protected override void BackButton()
        {
            // Closing is refused while AllowBackKey is false; init sets it to true.
            if (AllowBackKey == true)
            {
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
            }
        }
    }
}
