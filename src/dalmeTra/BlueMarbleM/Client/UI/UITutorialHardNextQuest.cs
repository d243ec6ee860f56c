/*
 * Quest tutorial popup fed by its caller with a type list, a finishing step, one label per step
 * and a quest tutorial index. SetContent uses CurrentStep directly as the label index, so
 * LabelList needs an entry for every step reached. The shortcut button hides the popup, moves
 * through the quest's shortcut and advances. The reward button runs an optional delegate and
 * removes the view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialHardNextQuest : UITutorial
    {
        private List<string> LabelList = new List<string>();
        public List<UILabel> TypeCTextLabelList;
        private int TutorialIdx;

        private VoidDelegate VoidMethod;

        public void SetType(List<int> CurrentTutorialType, int Step, List<string> stringlist, int tutorialidx)
        {
            TutorialIdx = tutorialidx;
            // The caller's list is used as given, not copied.
            LabelList = stringlist;
            base.SetType(CurrentTutorialType, Step);
        }

        public override void NextStep()
        {
            base.NextStep();
        }

        protected override void SetContent()
        {
            // Every step from 4 on hides the TypeC object one below the current one, whatever the
            // type. When steps 3 and 4 are TypeC, step 3 shows object 0 and step 4 hides it and
            // shows object 1.
            if(CurrentStep - 4 > -1)
            {
                TypeCObj[CurrentStep - 4].SetActive(false);
            }

            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:
                   
                    TypeATextLabel.text = LabelList[CurrentStep];
                    break;
                case TutorialTypeEnum.TypeB:
                    break;
                case TutorialTypeEnum.TypeC:

                    // TypeC objects and their labels are offset by 3 from the step index, so the
                    // first TypeC step is expected at step 3.
                    TypeCObj[CurrentStep - 3].SetActive(true);
                    TypeCTextLabelList[CurrentStep - 3].text = LabelList[CurrentStep];
                    break;

                case TutorialTypeEnum.TypeD:

                    TypeDTextLabel.text = LabelList[CurrentStep];
                    break;
                case TutorialTypeEnum.TypeE:

                    break;
            }
        }

        public override void Finish()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
        }

        public void OnClickRemoveView()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
        }

        public void OnClickShortCut()
        {
            gameObject.SetActive(false);
            // The quest record is found by the index passed to SetType.
            CTutorialQuestDataInfo CurrentQuestdata = SingletonGO<TableMGR>.Instance.TutorialQuestData.FindFromTutorialIdx(TutorialIdx);
            
            ComUtils.ShortCut.MoveShortCut(CurrentQuestdata.ShortCut);
            NextStep();
        }

        public void SetMethod(VoidDelegate voidDelegate)
        {
            VoidMethod = voidDelegate;
        }

        public void OnClickReward()
        {
            // A delegate is optional, and the view is removed either way.
            if(VoidMethod != null)
            {
                VoidMethod();
            }
            OnClickRemoveView();
        }

        public delegate void VoidDelegate();
    }
}
