/*
 * Presents the CHALLENGE_PVE tutorial text. SetType loads one TypeA notice and two TypeB comments
 * and resets their cursors. Each SetContent call then shows the next string for the current step
 * type and, for TypeB, the matching TipGuide screenshot. Finish reports the end to
 * TutorialManager; on success it records the tutorial on UserAccount, hides the five type roots,
 * calls Finished(true) and removes this view with RemoveViewController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 로비(모든길은 광장) 챌린지 튜토리얼 컨트롤러
    /// </summary>
    public sealed class UITutorialLobbyChallenge : UITutorial
    {
        /// <summary>
        /// Same layout as the other lobby tutorials: one TypeA caption and two TypeB comments, each
        /// read with its own cursor, reset by SetType.
        /// </summary>
        private List<string> ALabelList = new List<string>();
        private List<string> BLabelList = new List<string>();

        /// <summary>
        /// When their steps are shown, AStep must stay below 1 and BStep below 2, the sizes SetType
        /// gives the lists.
        /// </summary>
        private int AStep;
        private int BStep;

        /// <summary>
        /// 튜토리얼 순서 설정
        /// </summary>
        /// <param name="CurrentTutorialType">튜토리얼 방식</param>
        /// <param name="Step">튜토리얼 단계</param>
        public override void SetType(List<int> CurrentTutorialType, int Step)
        {
            // Resetting here means a repeated SetType starts over at the first string rather than
            // growing the lists.
            ALabelList.Clear();
            BLabelList.Clear();
            AStep = 0;
            BStep = 0;

            //챌린지
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.CHALLENGE_PVE));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.CHALLENGE_PVE_COMMENT));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.CHALLENGE_PVE_COMMENT_02));

            base.SetType(CurrentTutorialType, Step);
        }

        protected override void SetContent()
        {
            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:
                    TypeATextLabel.text = ALabelList[AStep];
                    AStep++;
                    break;
                case TutorialTypeEnum.TypeB:
                    // Screenshot swaps stop once BStep reaches the screenshot count, so later
                    // TypeB steps keep the last screenshot and change only the text. For example,
                    // with one screenshot, step 1 leaves screenshot 0 showing.
                    if (BStep < TypeBTipGuideScreenshots.Count)
                    {
                        // Step 0 has no earlier screenshot to hide.
                        if (BStep > 0)
                        {
                            UILoadingTipGuide prevScreenshot = TypeBTipGuideScreenshots[BStep - 1];
                            prevScreenshot.gameObject.SetActive(false);
                        }


                        UILoadingTipGuide currentScreenshot = TypeBTipGuideScreenshots[BStep];
                        currentScreenshot.gameObject.SetActive(true);
                    }

                    TypeBTextLabel.text = BLabelList[BStep];
                    // The title is set again on every TypeB step, always to the same DESC/OTHER
                    // string.
                    TypeBTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.DESC, (int)eTEXTID.OTHER);
                    BStep++;
                    break;
                case TutorialTypeEnum.TypeC:
                    break;
                case TutorialTypeEnum.TypeD:
                    break;
                case TutorialTypeEnum.TypeE:
                    break;
            }
        }

        public override void NextStep()
        {
            base.NextStep();
        }
        /// <summary>
        /// 튜토리얼 끝
        /// </summary>
        public override void Finish()
        {
            // Stored so that the callback marks the same id that was sent to TutorialEnd.
            CurrentTutorial = (int)UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial;
            UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialEnd(CurrentTutorial, (response) => 
            {
                // A failed response leaves every panel and the view as they are.
                if (response.Success)
                {
                    SingletonGO<UserAccount>.Instance.SetTutorial(CurrentTutorial, 1);
                    TypeA.SetActive(false);
                    TypeB.SetActive(false);
                    TypeC.SetActive(false);
                    TypeD.SetActive(false);
                    TypeE.SetActive(false);
                    UnityHelper.MonoSingleton<TutorialManager>.Instance.Finished(true);
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
                }
            });
        }
        protected override void SetType(TutorialTypeEnum TutoType)
        {
            base.SetType(TutoType);
        }
        protected override void BackButton()
        {
            // Back input is treated as a request for the next step.
            NextStep();
        }
    }
}
