/*
 * Presents the hero-management tutorial. SetType loads one HERO_MANAGE notice and four comments
 * and resets both cursors. Each SetContent call shows the next string for the step type, and TypeB
 * steps advance TipGuide screenshots alongside the text. Finish reports the end to
 * TutorialManager. On success it records the tutorial on UserAccount, hides all five type roots,
 * calls Finished(true) and removes the view with RemoveViewController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 로비(모든길은 광장) 영웅관리 튜토리얼 컨트롤러
    /// </summary>
    public sealed class UITutorialLobbyHeroManage : UITutorial
    {
        /// <summary>
        /// One TypeA caption and four TypeB comments, each consumed in order by its own cursor,
        /// reset by SetType.
        /// </summary>
        private List<string> ALabelList = new List<string>();
        private List<string> BLabelList = new List<string>();

        private int AStep;
        /// <summary>
        /// BStep indexes both BLabelList and TypeBTipGuideScreenshots. It must be below 4 when a
        /// TypeB step is shown, and AStep must be below 1 for TypeA.
        /// </summary>
        private int BStep;
        /// <summary>
        /// 영웅 관리 튜토리얼 순서 설정
        /// </summary>
        /// <param name="CurrentTutorialType">튜토리얼 방식</param>
        /// <param name="Step">튜토리얼 단계</param>
        public override void SetType(List<int> CurrentTutorialType, int Step)
        {
            // Resetting here lets SetType restart the sequence without duplicating strings.
            ALabelList.Clear();
            BLabelList.Clear();
            AStep = 0;
            BStep = 0;

            //영웅 관리
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.HERO_MANAGE));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.HERO_MANAGE_COMMENT));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.HERO_MANAGE_COMMENT_02));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.HERO_MANAGE_COMMENT_03));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.HERO_MANAGE_COMMENT_04));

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
                    // Screenshots move only while BStep is below their count. For example, with 3
                    // screenshots, step 3 keeps screenshot 2 showing while the text switches to
                    // the fourth comment.
                    if (BStep < TypeBTipGuideScreenshots.Count)
                    {
                        if (BStep > 0)
                        {
                            UILoadingTipGuide prevScreenshot = TypeBTipGuideScreenshots[BStep - 1];
                            prevScreenshot.gameObject.SetActive(false);
                        }


                        UILoadingTipGuide currentScreenshot = TypeBTipGuideScreenshots[BStep];
                        currentScreenshot.gameObject.SetActive(true);
                    }

                    TypeBTextLabel.text = BLabelList[BStep];
                    // The title is rewritten on every TypeB step with the same DESC/OTHER string.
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
            // Read once here and reused inside the callback.
            CurrentTutorial = (int)UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial;
            UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialEnd(CurrentTutorial, (response) =>
            {
                // A failed response leaves the tutorial on screen unchanged.
                if (response.Success)
                {
                    SingletonGO<UserAccount>.Instance.SetTutorial(CurrentTutorial, 1);
                    TypeA.SetActive(false);
                    TypeB.SetActive(false);
                    TypeC.SetActive(false);
                    TypeD.SetActive(false);
                    TypeE.SetActive(false);
                    UnityHelper.MonoSingleton<TutorialManager>.Instance.Finished(true);
                    // Removes through RemoveViewController, as the adventure and challenge
                    // tutorials do; the deck, dice and ooparts tutorials use
                    // RemoveViewControllerManual instead.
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
            // Back input advances to the next step.
            NextStep();
        }
    }
}
