/*
 * Shows a fixed sequence of DUEL notice strings, one per tutorial step. SetType rebuilds the
 * caption lists and resets the cursors, then each SetContent call writes the next caption for the
 * current step type; TypeB steps also swap TipGuide screenshots. Finish asks TutorialManager to
 * end the tutorial. Only on a successful response does it mark the tutorial done on UserAccount,
 * hide all five type roots and remove this view. SetType has to run before any step is shown,
 * because SetContent indexes the lists it fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 로비씬 호수공원 튜토리얼 컨트롤러
    /// </summary>
    public class UITutorialLobbyAdventure : UITutorial
    {
        /// <summary>
        /// ALabelList holds one TypeA caption per TypeA step; AStep is its read cursor, reset by
        /// SetType.
        /// </summary>
        private List<string> ALabelList = new List<string>();
        /// <summary>
        /// Four DUEL comments, shown in this order by TypeB steps.
        /// </summary>
        private List<string> BLabelList = new List<string>();

        private int AStep;
        /// <summary>
        /// BStep indexes both BLabelList and TypeBTipGuideScreenshots, so a TypeB caption and its
        /// screenshot advance together.
        /// </summary>
        private int BStep;
        /// <summary>
        /// 튜토리얼 순서 설정
        /// </summary>
        /// <param name="CurrentTutorialType">튜토리얼 방식</param>
        /// <param name="Step">튜토리얼 단계</param>
        public override void SetType(List<int> CurrentTutorialType, int Step)
        {
            // Clearing and zeroing first lets SetType run again and restart from the first caption
            // instead of appending duplicates.
            ALabelList.Clear();
            BLabelList.Clear();
            AStep = 0;
            BStep = 0;

            //전투훈련
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.DUEL));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.DUEL_COMMENT));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.DUEL_COMMENT_02));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.DUEL_COMMENT_03));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.DUEL_COMMENT_04));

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
                    // Screenshots change only while BStep is below their count. For example, with
                    // 2 screenshots and 4 comments, steps 0 and 1 swap images, while steps 2 and 3
                    // change only the text and leave screenshot 1 showing.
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

                    // BStep must be below BLabelList.Count, which is four here, each time a TypeB
                    // step is shown.
                    TypeBTextLabel.text = BLabelList[BStep];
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
            // The id is read once here, and the callback reuses this stored value.
            CurrentTutorial = (int)UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial;
            UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialEnd(CurrentTutorial, (response) =>
            {
                // On a failed response nothing changes, so the tutorial stays on screen and
                // registered.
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
            // Back input advances the tutorial instead of closing it.
            NextStep();
        }
    }
}
