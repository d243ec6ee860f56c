/*
 * Runs a step-by-step PvP lobby tutorial that highlights screen regions through a masking
 * material. SetType stores a completion callback and builds one row of eight mask values per step.
 * SetContent copies the row for CurrentStep into the material and shows that step's TypeC object,
 * and NextStep hides the current object before advancing. OnClickStart ends the tutorial through
 * TutorialManager.TutorialEnd, running the callback only on success.
 */
namespace dalmeTra.BlueMarbleM.Client.UI
{    
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityHelper;

    public sealed class UITutorialLobbyPvp : UITutorial
    {
        /// <summary>
        /// Rows indexed by step; each row is StartX, StartY, EndX, EndY for the first mask range,
        /// then the same four for the second.
        /// </summary>
        private List<List<float>> MaterialValueList = new List<List<float>>();
        public Material AlphaShader;
        /// <summary>
        /// Callback passed to SetType; invoked only after TutorialEnd reports success.
        /// </summary>
        private UnityAction UnityActionMethod;

        public void SetType(List<int> CurrentTutorialType , int Step , UnityAction unityAction)
        {
            UnityActionMethod = unityAction;
            // Step 0 masks two ranges, (0.69, 0.66)-(0.98, 0.88) and (0.69, 0.2)-(0.98, 0.33);
            // steps 1 and 2 set the second range to all zeros.
            List<float> Dungeon = new List<float>();
            Dungeon.Add(0.69f);
            Dungeon.Add(0.66f);
            Dungeon.Add(0.98f);
            Dungeon.Add(0.88f);
            Dungeon.Add(0.69f);
            Dungeon.Add(0.2f);
            Dungeon.Add(0.98f);
            Dungeon.Add(0.33f);
            MaterialValueList.Add(Dungeon);

            List<float> Timetrial = new List<float>();
            Timetrial.Add(0.38f);
            Timetrial.Add(0.5f);
            Timetrial.Add(0.54f);
            Timetrial.Add(0.65f);
            Timetrial.Add(0);
            Timetrial.Add(0);
            Timetrial.Add(0);
            Timetrial.Add(0);
            MaterialValueList.Add(Timetrial);
            List<float> Collabo = new List<float>();
            Collabo.Add(0.69f);
            Collabo.Add(0.02f);
            Collabo.Add(0.98f);
            Collabo.Add(0.2f);
            Collabo.Add(0f);
            Collabo.Add(0f);
            Collabo.Add(0f);
            Collabo.Add(0f);
            MaterialValueList.Add(Collabo);

            // Rows are added before the base setup, so they are in place before it runs.
            base.SetType(CurrentTutorialType , Step);
        }

        public override void NextStep()
        {
            // Stops at the last step, leaving the current object visible.
            if (TutorialStep <= CurrentStep)
            {
                return;
            }

            // Only steps 0 and 1 hide their TypeC object before moving on; from step 2 the object
            // stays shown.
            if (CurrentStep < 2)
            {
                TypeCObj[CurrentStep].SetActive(false);
            }

            base.NextStep();
        }

        protected override void SetContent()
        {
            // The mask is skipped when no material is assigned; CurrentStep must stay below 3
            // since there are three rows.
            if (AlphaShader != null)
            {
                AlphaShader.SetFloat("_MaskingRangeStartX" , MaterialValueList[CurrentStep][0]);
                AlphaShader.SetFloat("_MaskingRangeStartY" , MaterialValueList[CurrentStep][1]);
                AlphaShader.SetFloat("_MaskingRangeEndX" , MaterialValueList[CurrentStep][2]);
                AlphaShader.SetFloat("_MaskingRangeEndY" , MaterialValueList[CurrentStep][3]);
                AlphaShader.SetFloat("_MaskingRangeStartX2" , MaterialValueList[CurrentStep][4]);
                AlphaShader.SetFloat("_MaskingRangeStartY2" , MaterialValueList[CurrentStep][5]);
                AlphaShader.SetFloat("_MaskingRangeEndX2" , MaterialValueList[CurrentStep][6]);
                AlphaShader.SetFloat("_MaskingRangeEndY2" , MaterialValueList[CurrentStep][7]);
            }
            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:

                    break;
                case TutorialTypeEnum.TypeB:

                    break;
                case TutorialTypeEnum.TypeC:
                    TypeCObj[CurrentStep].gameObject.SetActive(true);
                    break;
                case TutorialTypeEnum.TypeD:

                    break;
                case TutorialTypeEnum.TypeE:

                    break;
            }
        }

        public void OnClickStart()
        {
            CurrentTutorial = (int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial;

            MonoSingleton<TutorialManager>.Instance.TutorialEnd(CurrentTutorial, (response) =>
            {
                // On failure nothing is changed and the panel stays open, so the button can be
                // pressed again.
                if (response.Success)
                {
                    if (UnityActionMethod != null)
                        UnityActionMethod();

                    SingletonGO<UserAccount>.Instance.SetTutorial(CurrentTutorial , 1);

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
    }
}
