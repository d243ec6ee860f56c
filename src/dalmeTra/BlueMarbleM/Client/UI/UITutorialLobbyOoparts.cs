/*
 * Shows the OOPARTS tutorial. TypeA steps always show the same OOPARTS notice, looked up when
 * shown, while TypeB steps read three comments loaded by SetType, one per step, alongside TipGuide
 * screenshots. Finish ends the tutorial through TutorialManager. On success it records the
 * tutorial on UserAccount, hides the five type roots, calls Finished(true) and removes the view
 * with RemoveViewControllerManual.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 로비(모든길은 광장) 오파츠 튜토리얼 컨트롤러
    /// </summary>
    public sealed class UITutorialLobbyOoparts : UITutorial
    {
        /// <summary>
        /// Three comments in display order; TypeA text is not kept in this list.
        /// </summary>
        private List<string> BLabelList = new List<string>();

        /// <summary>
        /// Only TypeB has a cursor, and it must be below 3 when a TypeB step is shown.
        /// </summary>
        private int BStep;
        /// <summary>
        /// 오파츠 튜토리얼 순서 설정
        /// </summary>
        /// <param name="CurrentTutorialType">튜토리얼 방식</param>
        /// <param name="Step">튜토리얼 단계</param>
        public override void SetType(List<int> CurrentTutorialType, int Step)
        {
            // Clearing first lets SetType run again and restart from the first comment.
            BLabelList.Clear();
            BStep = 0;
            
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.OOPARTS_COMMENT));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE,(int)eTEXTID.OOPARTS_COMMENT_02));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.OOPARTS_COMMENT_03));

            base.SetType(CurrentTutorialType, Step);
        }

        protected override void SetContent()
        {
            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:
                    // No cursor advances here, so every TypeA step shows the same text.
                    TypeATextLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.OOPARTS);
                    break;
                case TutorialTypeEnum.TypeB:
                    // Screenshots change only while BStep is below their count. For example, with
                    // 2 screenshots, the third comment appears with screenshot 1 still showing.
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
                    // The same DESC/OTHER title is rewritten on each TypeB step.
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
            // Read once here so that the callback marks the same id.
            CurrentTutorial = (int)UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial;
            UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialEnd(CurrentTutorial, (response) =>
            {
                // Nothing changes on a failed response.
                if (response.Success)
                {
                    SingletonGO<UserAccount>.Instance.SetTutorial(CurrentTutorial, 1);
                    TypeA.SetActive(false);
                    TypeB.SetActive(false);
                    TypeC.SetActive(false);
                    TypeD.SetActive(false);
                    TypeE.SetActive(false);
                    UnityHelper.MonoSingleton<TutorialManager>.Instance.Finished(true);
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
                }
            });
        }
        protected override void SetType(TutorialTypeEnum TutoType)
        {
            base.SetType(TutoType);
        }
        protected override void BackButton()
        {
            // Back input advances the tutorial.
            NextStep();
        }
    }
}
