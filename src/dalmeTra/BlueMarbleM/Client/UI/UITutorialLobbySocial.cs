/*
 * Runs the social lobby tutorial as a series of text and screenshot steps. SetType reloads the A
 * and B string lists and resets their counters before the base setup. Each SetContent call shows
 * the entry for the current panel type and advances that type's counter. The back key advances a
 * step instead of closing, and Finish ends the tutorial through TutorialManager, hiding every
 * panel and removing this controller on success.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    using System.Collections.Generic;
    
    public sealed class UITutorialLobbySocial : UITutorial
    {
        /// <summary>
        /// Per-type counters of how many times SetContent has shown that type; each indexes the
        /// strings or objects for the next call.
        /// </summary>
        int AStep = 0;
        int BStep = 0;
        int CStep = 0;

        List<string> ALabelList = new List<string>();
        List<string> BLabelList = new List<string>();

        public UITutorialLobbySocial()
        {

        }

        public override void SetType(List<int> CurrentTutorialType , int Step)
        {
            // Lists are cleared first so repeated SetType calls do not stack strings; only AStep
            // and BStep are reset, CStep keeps its value.
            ALabelList.Clear();
            BLabelList.Clear();
            AStep = 0;
            BStep = 0;
            // One TypeA string and two TypeB strings, so TypeA content fills one step and TypeB
            // two.
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 43));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 47));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 48));
            base.SetType(CurrentTutorialType , Step);
        }       

        protected override void SetContent()
        {
            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:

                    TypeATextLabel.text = ALabelList[AStep];

                    ++AStep;
                    break;
                case TutorialTypeEnum.TypeB:
                    // Swaps the screenshot guide only while BStep is within the list, hiding the
                    // previous one and showing the current; with BStep 1, guide 0 is hidden and
                    // guide 1 shown.
                    if (BStep < TypeBTipGuideScreenshots.Count)
                    {
                        if (BStep > 0)
                        {
                            UILoadingTipGuide prevGuide = TypeBTipGuideScreenshots[BStep - 1];
                            prevGuide.gameObject.SetActive(false);
                        }

                        UILoadingTipGuide currentGuide = TypeBTipGuideScreenshots[BStep];
                        currentGuide.gameObject.SetActive(true);
                    }

                    TypeBTextLabel.text = BLabelList[BStep];
                    TypeBTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.CHAR, 6);
                    ++BStep;
                    break;
                case TutorialTypeEnum.TypeC:
                    // TypeCObj works the same way: the previous object is hidden and the current
                    // one shown while CStep is in range.
                    if (CStep < TypeCObj.Count)
                    {
                        if (CStep > 0)
                        {
                            TypeCObj[CStep - 1].SetActive(false);
                        }

                        TypeCObj[CStep].SetActive(true);
                    }
                    ++CStep;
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

        public override void Finish()
        {
            CurrentTutorial = (int)UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial;

            UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialEnd(CurrentTutorial, (response) =>
            {
                if (response.Success)
                {
                    // Marks the tutorial with value 1 on the account before hiding panels; on a
                    // failed response nothing happens.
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
            NextStep();
        }
    }
}
