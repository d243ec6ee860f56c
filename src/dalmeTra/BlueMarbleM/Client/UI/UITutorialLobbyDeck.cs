/*
 * Walks the deck-setting tutorial. SetType loads one TypeA notice and six TypeB comments and
 * resets the cursors, then each SetContent call shows the next entry for the step's type. TypeB
 * steps also advance through TipGuide screenshots, and TypeC steps toggle between two objects in
 * TypeCObj. Finish ends the tutorial through TutorialManager. Only on success does it record the
 * tutorial on UserAccount, hide the five type roots, call Finished(true) and remove the view with
 * RemoveViewControllerManual.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 로비(모든길은 광장) 덱설정 튜토리얼 컨트롤러
    /// </summary>
    public sealed class UITutorialLobbyDeck : UITutorial
    {
        /// <summary>
        /// One TypeA caption and six TypeB comments; AStep and BStep index these lists and are
        /// reset by SetType.
        /// </summary>
        private List<string> ALabelList = new List<string>();
        private List<string> BLabelList = new List<string>();

        private int AStep;
        /// <summary>
        /// Both cursors only move forward within one SetType run. When their steps are shown, AStep
        /// must be below 1 and BStep below 6.
        /// </summary>
        private int BStep;
        /// <summary>
        /// 튜토리얼 순서 설정
        /// </summary>
        /// <param name="CurrentTutorialType">튜토리얼 방식</param>
        /// <param name="Step">튜토리얼 단계</param>
        public override void SetType(List<int> CurrentTutorialType, int Step)
        {
            // Clearing before adding keeps exactly one TypeA string and six TypeB strings, however
            // often SetType runs.
            ALabelList.Clear();
            BLabelList.Clear();
            AStep = 0;
            BStep = 0;

            //덱 설정
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DECK_01));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DECK_02));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DECK_03));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DECK_04));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DECK_05));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DECK_06));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_DECK_07));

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
                    // With fewer screenshots than the six comments, the last screenshot reached
                    // stays visible while later comments change only the text.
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
                    // The same DESC/OTHER title is rewritten on every TypeB step.
                    TypeBTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.DESC, (int)eTEXTID.OTHER);
                    BStep++;
                    break;
                // Each TypeC step swaps the two objects: if TypeCObj[0] is active, TypeCObj[1]
                // takes its place; otherwise TypeCObj[0] is shown and TypeCObj[1] hidden, so with
                // both inactive the first step shows object 0. TypeC steps use no cursor and set
                // no text.
                case TutorialTypeEnum.TypeC:
                    //덱선택 점멸 및 전환
                    if (TypeCObj[0].activeSelf)
                    {
                        TypeCObj[0].SetActive(false);
                        TypeCObj[1].SetActive(true);
                    }
                    else
                    {
                        TypeCObj[0].SetActive(true);
                        TypeCObj[1].SetActive(false);
                    }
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
                // A failed response changes nothing, and the tutorial stays visible.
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
            // Back input advances to the next step.
            NextStep();
        }
    }
}
