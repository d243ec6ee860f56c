/*
 * Runs a lobby tutorial in which each step shows one object from ObjList, rewrites two masking
 * ranges on AlphaMaterial and may set a caption, all picked by CurrentStep. SetType builds these
 * three parallel lists from the step-type codes and the number of supplied actions; more than two
 * actions selects an 11-step layout instead of 7. Clicks go to OnClickAction, which runs the
 * supplied actions in order and advances the step. The last action runs only after TutorialEnd
 * succeeds, and a coroutine then re-shows the tutorial once LobbyUI_PvpMenu is on top. TypeC steps
 * ignore NextStep and move on only through OnClickAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 로비(모든길은 광장) 창고 튜토리얼 컨트롤러
    /// </summary>
    public sealed class UITutorialLobbyChest : UITutorial
    {
        /// <summary>
        /// Index of the next entry in UnityActionMethodList to run. It starts at 0 and moves only
        /// when an action runs.
        /// </summary>
        private int methodstep;
        /// <summary>
        /// Actions supplied to SetType. Its Count also chooses between the 7-step and 11-step
        /// layouts.
        /// </summary>
        private List<UnityAction> UnityActionMethodList;

        /// <summary>
        /// Material whose eight masking-range properties SetContent rewrites on every step.
        /// </summary>
        public Material AlphaMaterial;
        /// <summary>
        /// One eight-float entry per step, written in order to _MaskingRangeStartX through
        /// _MaskingRangeEndY2.
        /// </summary>
        private List<List<float>> MaterialValueList = new List<List<float>>();

        /// <summary>
        /// Caption per step, indexed by CurrentStep in step with MaterialValueList.
        /// </summary>
        private List<string> TutorialLobby = new List<string>();

        /// <summary>
        /// Object to show per step, built from the step-type codes; each step hides the one before
        /// it.
        /// </summary>
        private List<GameObject> ObjList = new List<GameObject>();
        
        public void SetType(List<int> CurrentTutorialType, int Step, List<UnityAction> unityActionList)
        {
            // Keeps the caller's list object itself, so later changes the caller makes to it are
            // seen by OnClickAction. Nothing in SetType clears the fields, so step indices line up
            // only for one SetType call on this instance.
            UnityActionMethodList = unityActionList;
            // j walks TypeBTipGuideScreenshots and k walks TypeCObj, so each type code takes the
            // next object of its kind; code 0 always takes TypeAObj[0].
            int j = 0;
            int k = 0;
            for (int i = 0; i < CurrentTutorialType.Count; i++)
            {
                switch (CurrentTutorialType[i])
                {
                    case 0:
                        ObjList.Add(TypeAObj[0]);
                        break;
                    case 1:
                        // In the short layout (fewer than 3 actions), a type-1 code at position 2
                        // skips one screenshot. With j at 0, it adds screenshot 1 and leaves j at
                        // 2.
                        if (UnityActionMethodList.Count < 3 && i == 2)
                        {
                            j++;
                            ObjList.Add(TypeBTipGuideScreenshots[j].gameObject);
                            j++;
                        }
                        else
                        {
                            ObjList.Add(TypeBTipGuideScreenshots[j].gameObject);
                            j++;
                        }
                        break;
                    case 2:
                        if (UnityActionMethodList.Count < 3)
                        {
                            // In the short layout, type-2 codes at positions 3 and 4 take
                            // TypeCObj[2] and TypeCObj[3] by position rather than by k, though k
                            // still advances.
                            if(i == 3 || i == 4)
                            {
                                ObjList.Add(TypeCObj[i - 1].gameObject);
                                k++;
                            }
                            else
                            {
                                ObjList.Add(TypeCObj[k].gameObject);
                                k++;
                            }
                        }
                        else
                        {
                            ObjList.Add(TypeCObj[k].gameObject);
                            k++;
                        }
                        break;
                }
            }

            // Every step entry holds eight floats, because SetContent reads indices 0 to 7.
            List<float> FirstArea = new List<float>();
            FirstArea.Add(0.0f);
            FirstArea.Add(0.0f);
            FirstArea.Add(0.0f);
            FirstArea.Add(0.0f);
            FirstArea.Add(0.0f);
            FirstArea.Add(0.0f);
            FirstArea.Add(0.0f);
            FirstArea.Add(0.0f);

            MaterialValueList.Add(FirstArea);

            List<float> SecondArea = new List<float>();
            SecondArea.Add(0f);
            SecondArea.Add(0f);
            SecondArea.Add(0f);
            SecondArea.Add(0f);
            SecondArea.Add(0f);
            SecondArea.Add(0f);
            SecondArea.Add(0f);
            SecondArea.Add(0f);
            MaterialValueList.Add(SecondArea);

            TutorialLobby.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_CHEST_01));
            TutorialLobby.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_CHEST_02));
            // With more than two actions, four more steps are inserted here, giving 11 entries in
            // both MaterialValueList and TutorialLobby instead of 7. The string.Empty entries keep
            // the two lists the same length, so one CurrentStep indexes both.
            if (UnityActionMethodList.Count > 2)
            {
                List<float> ThirdArea = new List<float>();
                ThirdArea.Add(0.0f);
                ThirdArea.Add(0.0f);
                ThirdArea.Add(0.0f);
                ThirdArea.Add(0.0f);
                ThirdArea.Add(0.0f);
                ThirdArea.Add(0.0f);
                ThirdArea.Add(0.0f);
                ThirdArea.Add(0.0f);
                MaterialValueList.Add(ThirdArea);

                List<float> FourthArea = new List<float>();
                FourthArea.Add(0.02f);
                FourthArea.Add(0.02f);
                FourthArea.Add(0.14f);
                FourthArea.Add(0.29f);
                FourthArea.Add(0f);
                FourthArea.Add(0f);
                FourthArea.Add(0f);
                FourthArea.Add(0f);
                MaterialValueList.Add(FourthArea);

                List<float> FifthArea = new List<float>();
                FifthArea.Add(0.415f);
                FifthArea.Add(0.2f);
                FifthArea.Add(0.585f);
                FifthArea.Add(0.3f);
                FifthArea.Add(0.0f);
                FifthArea.Add(0.0f);
                FifthArea.Add(0.0f);
                FifthArea.Add(0.0f);
                MaterialValueList.Add(FifthArea);

                List<float> SixthArea = new List<float>();
                SixthArea.Add(0.0f);
                SixthArea.Add(0.0f);
                SixthArea.Add(0.0f);
                SixthArea.Add(0.0f);
                SixthArea.Add(0.0f);
                SixthArea.Add(0.0f);
                SixthArea.Add(0.0f);
                SixthArea.Add(0.0f);
                MaterialValueList.Add(SixthArea);

                TutorialLobby.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_CHEST_03));
                TutorialLobby.Add(string.Empty);
                TutorialLobby.Add(string.Empty);
                TutorialLobby.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_CHEST_04));
            }

            // Short-layout trace: step 2 lands here with TUTO_LOBBY_CHEST_05; in the long layout
            // the same entry is step 6.
            List<float> SeventhArea = new List<float>();
            SeventhArea.Add(0.0f);
            SeventhArea.Add(0.0f);
            SeventhArea.Add(0.0f);
            SeventhArea.Add(0.0f);
            SeventhArea.Add(0.0f);
            SeventhArea.Add(0.0f);
            SeventhArea.Add(0.0f);
            SeventhArea.Add(0.0f);
            MaterialValueList.Add(SeventhArea);

            List<float> FirstSymbol = new List<float>();
            FirstSymbol.Add(0.02f);
            FirstSymbol.Add(0.02f);
            FirstSymbol.Add(0.14f);
            FirstSymbol.Add(0.29f);
            FirstSymbol.Add(0f);
            FirstSymbol.Add(0f);
            FirstSymbol.Add(0f);
            FirstSymbol.Add(0f);
            MaterialValueList.Add(FirstSymbol);

            List<float> SecondSymbol = new List<float>();
            SecondSymbol.Add(0.304f);
            SecondSymbol.Add(0.2f);
            SecondSymbol.Add(0.49f);
            SecondSymbol.Add(0.3f);
            SecondSymbol.Add(0f);
            SecondSymbol.Add(0f);
            SecondSymbol.Add(0f);
            SecondSymbol.Add(0f);
            MaterialValueList.Add(SecondSymbol);

            List<float> ThirdSymbol = new List<float>();
            ThirdSymbol.Add(0.304f);
            ThirdSymbol.Add(0.2f);
            ThirdSymbol.Add(0.49f);
            ThirdSymbol.Add(0.3f);
            ThirdSymbol.Add(0f);
            ThirdSymbol.Add(0f);
            ThirdSymbol.Add(0f);
            ThirdSymbol.Add(0f);
            MaterialValueList.Add(ThirdSymbol);

            List<float> FourthSymbol = new List<float>();
            FourthSymbol.Add(0.304f);
            FourthSymbol.Add(0.2f);
            FourthSymbol.Add(0.49f);
            FourthSymbol.Add(0.3f);
            FourthSymbol.Add(0f);
            FourthSymbol.Add(0f);
            FourthSymbol.Add(0f);
            FourthSymbol.Add(0f);
            MaterialValueList.Add(FourthSymbol);

            TutorialLobby.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_CHEST_05));
            TutorialLobby.Add(string.Empty);
            TutorialLobby.Add(string.Empty);
            TutorialLobby.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_CHEST_06));
            TutorialLobby.Add(SingletonGO<StrMGR>.Instance.GetString((int)eTEXTID.NOTICE, (int)eTEXTID.TUTO_LOBBY_CHEST_07));

            // The base SetType runs only after all three lists exist. CurrentTutorialType must
            // yield an object for every step reached, since ObjList is indexed by the same
            // CurrentStep.
            base.SetType(CurrentTutorialType, Step);
        }
        public override void NextStep()
        {
            // In TypeC steps NextStep does nothing; those steps advance only through
            // OnClickAction, which calls base.NextStep directly.
            if (TutorialType == TutorialTypeEnum.TypeC)
                return;

            base.NextStep();
            
        }
        /// <summary>
        /// 튜토리얼 끝
        /// </summary>
        public override void Finish()
        {
            // Unlike OnClickAction, Finish sends no completion to the server and only removes this
            // view.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
        }

        protected override void SetContent()
        {
            // Hides the previous step's object first so that only the current one is visible; step
            // 0 has nothing before it.
            if (CurrentStep > 0)
            {
                ObjList[CurrentStep - 1].gameObject.SetActive(false);
            }
            // Indices 0 to 3 set the first range's start and end X/Y, and 4 to 7 set the second
            // range's.
            AlphaMaterial.SetFloat("_MaskingRangeStartX", MaterialValueList[CurrentStep][0]);
            AlphaMaterial.SetFloat("_MaskingRangeStartY", MaterialValueList[CurrentStep][1]);
            AlphaMaterial.SetFloat("_MaskingRangeEndX", MaterialValueList[CurrentStep][2]);
            AlphaMaterial.SetFloat("_MaskingRangeEndY", MaterialValueList[CurrentStep][3]);
            AlphaMaterial.SetFloat("_MaskingRangeStartX2", MaterialValueList[CurrentStep][4]);
            AlphaMaterial.SetFloat("_MaskingRangeStartY2", MaterialValueList[CurrentStep][5]);
            AlphaMaterial.SetFloat("_MaskingRangeEndX2", MaterialValueList[CurrentStep][6]);
            AlphaMaterial.SetFloat("_MaskingRangeEndY2", MaterialValueList[CurrentStep][7]);

            ObjList[CurrentStep].gameObject.SetActive(true);
            // Only TypeA and TypeB write a caption; other types get only the object and mask
            // changes.
            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:
                    TypeATextLabel.text = TutorialLobby[CurrentStep];
                    break;
                case TutorialTypeEnum.TypeB:
                    TypeBTextLabel.text = TutorialLobby[CurrentStep];
                    break;
                case TutorialTypeEnum.TypeC:
                    break;
                case TutorialTypeEnum.TypeD:
                    break;
                case TutorialTypeEnum.TypeE:
                    break;
            }
        }

        public void OnClickAction()
        {
            // Once every action has run, further clicks only advance the step.
            if (methodstep < UnityActionMethodList.Count)
            {
                // A null entry is not run and methodstep does not move past it, so later clicks
                // reach the same entry again.
                if (UnityActionMethodList[methodstep] != null)
                {
                    // The last action is held back until TutorialEnd reports success.
                    if (methodstep == UnityActionMethodList.Count - 1)
                    {
                        UnityHelper.MonoSingleton<TutorialManager>.Instance.TutorialEnd((int)UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial, (response) =>
                        {
                            if (response.Success)
                            {
                                // Records the chest tutorial by its fixed id and then clears
                                // CurrentTutorial to NONE.
                                SingletonGO<UserAccount>.Instance.SetTutorial((int)TutorialManager.TutorialType.TUTORIAL_LOBBY_CHEST, 1);
                                UnityHelper.MonoSingleton<TutorialManager>.Instance.CurrentTutorial = TutorialManager.TutorialType.NONE;
                                // The coroutine runs on CoroutineManager because this GameObject
                                // is deactivated on the next line, and Unity stops coroutines
                                // owned by an inactive object.
                                CoroutineManager.Instance.StartCoroutine(WaitRewardPopup());
                                gameObject.SetActive(false);
                                // On a failed response this final action is not run and methodstep
                                // stays on it.
                                UnityActionMethodList[methodstep]();
                                methodstep++;
                            }
                        });
                    }
                    else
                    {
                        UnityActionMethodList[methodstep]();
                        methodstep++;
                    }
                }
                
            }

            // This runs on every click, including TypeC steps and the final click. It sits outside
            // the TutorialEnd callback, so it runs whether or not the response succeeds.
            base.NextStep();
        }

        private IEnumerator WaitRewardPopup()
        {
            // Checks each frame whether the last entry of m_ActiveList is a LobbyUI_PvpMenu, then
            // shows the tutorial again.
            yield return new WaitUntil(() => SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1].GetType() == typeof(LobbyUI_PvpMenu));

            gameObject.SetActive(true);
        }
    }
}
