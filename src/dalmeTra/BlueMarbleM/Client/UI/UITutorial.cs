/*
 * Base tutorial popup that shows one of five panels, TypeA to TypeE, for each step. SetType takes
 * a list of panel types and a finishing step, reads the current tutorial number from
 * TutorialManager, shows the first panel and calls SetContent. NextStep moves through the list and
 * calls Finish once CurrentStep reaches TutorialStep; otherwise it calls SetContent. The base
 * SetContent and Finish do nothing, so subclasses supply the content and the ending. OnClickButton
 * runs the manager's ButtonEvent and closes every queued tutorial popup.
 */
using dalmeTra.BlueMarbleM.Client;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public class UITutorial : ViewController
    {
        public TutorialTypeEnum TutorialType;
        public GameObject TypeA;
        public GameObject TypeB;
        public GameObject TypeC;
        public GameObject TypeD;
        public GameObject TypeE;

        public UILabel TypeATextLabel;
        public UILabel TypeBTitleLabel;
        public UILabel TypeBTextLabel;
        public UILabel TypeDTextLabel;
        public UISprite TypeESpriteLabel;
        public UILabel TypeETextLabel;
        public UILabel TypeEGoLabel;
        public List<UILabel> IconLabelList;
        public List<UISprite> IconSpriteList;

        public List<GameObject> TypeAObj;

        public List<UILoadingTipGuide> TypeBTipGuideScreenshots;

        public List<GameObject> TypeCObj;
        public List<GameObject> TypeDObj;
        public List<LocalizeSign> LocalizeSignList;

        /// <summary>
        /// The TutorialManager enum value as an int; subclasses branch on its number.
        /// </summary>
        protected int CurrentTutorial = 0;
        /// <summary>
        /// The step count at which NextStep finishes, which can differ from CurrentType.Count.
        /// </summary>
        protected int TutorialStep = 0;
        protected int Cleared = 0;
        /// <summary>
        /// Index into CurrentType for the panel now shown.
        /// </summary>
        protected int CurrentStep = 0;
        protected List<int> CurrentType;

        public virtual void SetType(List<int> CurrentTutorialType, int Step)
        {
            AllowBackKey = true;
            CurrentTutorial = (int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial;
            // The popup is visible only when the manager's popup queue holds exactly one entry.
            gameObject.SetActive(MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count == 1);
            CurrentStep = 0;

            CurrentType = CurrentTutorialType;
            // CurrentType needs at least one entry, because index 0 is read here.
            TutorialType = (TutorialTypeEnum)CurrentType[CurrentStep];
            TutorialStep = Step;
            TypeA.SetActive(false);
            TypeB.SetActive(false);
            TypeC.SetActive(false);
            TypeD.SetActive(false);
            TypeE.SetActive(false);

            SetType(TutorialType);
            SetContent();
        }

        protected virtual void SetContent()
        {
            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:

                    break;

                case TutorialTypeEnum.TypeB:
                    break;

                case TutorialTypeEnum.TypeC:
                    break;

                case TutorialTypeEnum.TypeD:
                    break;
                case TutorialTypeEnum.TypeE:
                    break;
            }
        }

        public virtual void NextStep()
        {
            CurrentStep++;

            // Past the end of the list the panel stays the same. With three types and Step 3, the
            // third NextStep makes CurrentStep 3, which skips this and reaches Finish.
            if (CurrentStep < CurrentType.Count)
            {
                SetType((TutorialTypeEnum)CurrentType[CurrentStep]);
                AllowBackKey = true;
            }

            // Finishing is decided by TutorialStep alone, not by the length of the list.
            if (TutorialStep <= CurrentStep)
            {
                Finish();
            }
            else
            {
                SetContent();
            }
        }

        public virtual void Finish()
        {

        }

        /// <summary>
        /// Hides all five panels first, so exactly one is left active for any enum value handled
        /// below.
        /// </summary>
        protected virtual void SetType(TutorialTypeEnum TutoType)
        {
            TutorialType = TutoType;

            TypeA.SetActive(false);
            TypeB.SetActive(false);
            TypeC.SetActive(false);
            TypeD.SetActive(false);
            TypeE.SetActive(false);

            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:
                    TypeA.SetActive(true);
                    break;

                case TutorialTypeEnum.TypeB:
                    TypeB.SetActive(true);
                    break;

                case TutorialTypeEnum.TypeC:
                    TypeC.SetActive(true);
                    break;

                case TutorialTypeEnum.TypeD:
                    TypeD.SetActive(true);
                    break;

                case TutorialTypeEnum.TypeE:
                    TypeE.SetActive(true);
                    break;
            }
        }

        public virtual void OnClickButton()
        {
            // ButtonEvent has to be assigned before a click, because it is invoked directly; it is
            // cleared right after so it runs only once.
            MonoSingleton<TutorialManager>.Instance.ButtonEvent();
            MonoSingleton<TutorialManager>.Instance.ButtonEvent = null;
            // Every queued tutorial popup is removed in queue order before the current tutorial is
            // reset to NONE.
            while (MonoSingleton<TutorialManager>.Instance.TutorialPopup.Count > 0)
            {
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(MonoSingleton<TutorialManager>.Instance.TutorialPopup.Dequeue());
            }
            MonoSingleton<TutorialManager>.Instance.CurrentTutorial = TutorialManager.TutorialType.NONE;
        }

        private void OnDestroy()
        {
            // Prevent asset memory leak
            for(int i = 0; i < LocalizeSignList.Count; i++)
            { 
                LocalizeSign item = LocalizeSignList[i];

                if( item == null )
                {
                    continue;
                }

                if( item.ChangeTextureList == null)
                {
                    continue;
                }

                // Each texture in each LocalizeSign's ChangeTextureList is unloaded and its slot
                // set to null; null signs, lists and entries are skipped.
                for(int j = 0; j < item.ChangeTextureList.Count; j++)
                {
                    Texture textureObj = item.ChangeTextureList[j];

                    if( textureObj == null )
                    {
                        continue;
                    }
                    
                    Resources.UnloadAsset(textureObj);
                    item.ChangeTextureList[j] = null;
                }
            }
        }
    }
}
