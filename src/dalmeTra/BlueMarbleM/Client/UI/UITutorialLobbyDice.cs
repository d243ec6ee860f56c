/*
 * Runs the dice tutorial with one TypeA notice and one TypeB comment, both loaded by SetType,
 * which also resets their cursors. Each SetContent call writes the next string for the current
 * step type. A TypeB step also shows the matching TipGuide screenshot. Finish ends the tutorial
 * through TutorialManager. On success it marks the tutorial on UserAccount, hides all five type
 * roots, calls Finished(true) and removes the view with RemoveViewControllerManual.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 로비(모든길은 광장) 주사위 튜토리얼 컨트롤러
    /// </summary>
    public sealed class UITutorialLobbyDice : UITutorial
    {
        private List<string> ALabelList = new List<string>();
        private List<string> BLabelList = new List<string>();

        /// <summary>
        /// Each list holds a single entry, so AStep and BStep must be 0 when their step is shown.
        /// </summary>
        private int AStep;
        private int BStep;
        /// <summary>
        /// 주사위 튜토리얼 순서 설정
        /// </summary>
        /// <param name="CurrentTutorialType">튜토리얼 방식</param>
        /// <param name="Step">튜토리얼 단계</param>
        public override void SetType(List<int> CurrentTutorialType, int Step)
        {
            // Clearing first stops a repeated SetType from appending a second copy of each string.
            ALabelList.Clear();
            BLabelList.Clear();
            AStep = 0;
            BStep = 0;

            //주사위
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DICE_01));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DICE_02));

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
                    // While BStep is 0, only screenshot 0 is shown; hiding a previous screenshot
                    // applies only from BStep 1 onward.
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

                    // Unlike the TypeB case in the other lobby tutorials, this one leaves
                    // TypeBTitleLabel unchanged.
                    TypeBTextLabel.text = BLabelList[BStep];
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
            // Stored before the request so that the callback marks the same id.
            CurrentTutorial = (int)UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial;
            UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialEnd(CurrentTutorial, (response) =>
            {
                // Nothing happens on a failed response.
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
