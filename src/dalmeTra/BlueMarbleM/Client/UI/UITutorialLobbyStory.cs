/*
 * Runs the story lobby tutorial with one TypeA text step and two TypeB text-and-screenshot steps.
 * SetType reloads the strings and resets both counters before the base setup. Each SetContent call
 * shows the entry at the counter for the current type and advances it, and the back key moves to
 * the next step. Finish ends the tutorial through TutorialManager; on success it records it on the
 * account, hides all five panels and removes this controller with RemoveViewControllerManual.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{
    using System.Collections.Generic;
    
    public sealed class UITutorialLobbyStory : UITutorial
    {
        /// <summary>
        /// Counters advanced on each SetContent of their type; they index ALabelList, BLabelList
        /// and TypeBTipGuideScreenshots.
        /// </summary>
        int AStep = 0;
        int BStep = 0;
        List<string> ALabelList = new List<string>();
        List<string> BLabelList = new List<string>();

        public UITutorialLobbyStory()
        {

        }

        public override void SetType(List<int> CurrentTutorialType , int Step)
        {
            // Cleared and reset on every SetType so the lists hold exactly one and two strings.
            ALabelList.Clear();
            BLabelList.Clear();
            AStep = 0;
            BStep = 0;
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 40));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 41));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 42));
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
                    // The screenshot swap runs only while BStep is within the screenshot list, but
                    // the text below is read from BLabelList regardless, so BLabelList needs an
                    // entry for every TypeB step.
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
                // Nothing changes on a failed response; the panels stay as they are.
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
            NextStep();
        }
    }
}
