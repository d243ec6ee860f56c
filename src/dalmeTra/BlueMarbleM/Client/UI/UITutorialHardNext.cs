/*
 * Runs the lobby tutorials, with content chosen by the CurrentTutorial number. TypeA and TypeB
 * steps read from two small string lists. TypeB also pages through screenshots, TypeC and TypeD
 * toggle objects for tutorial 4, and TypeE sets up a story shortcut. For tutorial 3, every
 * SetContent also opens a confirm popup: OK loads the in-game tutorial scene behind a loading
 * screen, and Cancel logs a skip and finishes. Finish reports the end to TutorialManager and, on
 * success, marks the tutorial done in UserAccount. The coroutines wait for that mark before
 * closing views and requesting PvP info, and the response calls BackButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialHardNext : UITutorial
    {
        /// <summary>
        /// Texts for the TypeA and TypeB steps; AStep and BStep index into them.
        /// </summary>
        private List<string> ALabelList = new List<string>();
        private List<string> BLabelList = new List<string>();
        public List<UnityEngine.GameObject> TypeEObjList = new List<GameObject>();

        private int AStep = 0;
        private int BStep = 0;
        private int CStep = 0;

        private ViewController CommonPopup = null;

        /// <summary>
        /// Length of the type list, used by ClickCancel to choose between showing content and
        /// finishing.
        /// </summary>
        int m_TutorialStep = 0;

        /// <summary>
        /// The label lists are rebuilt and AStep and BStep restart from the first entry on every
        /// call.
        /// </summary>
        public override void SetType(List<int> CurrentTutorialType, int Step)
        {
            ALabelList.Clear();
            BLabelList.Clear();
            AStep = 0;
            BStep = 0;
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 0));
            ALabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 1));

            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 47));
            BLabelList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 48));

            // Set before base.SetType, which resets CurrentStep to 0 and calls SetContent once.
            m_TutorialStep = CurrentTutorialType.Count;

            base.SetType(CurrentTutorialType, Step);
            TypeEObjList[0].SetActive(false);
            
            // Right after base.SetType, CurrentStep is 0, so for a non-empty list this takes the
            // SetContent branch.
            ClickCancel();
        }

        protected override void SetContent()
        {
            switch (TutorialType)
            {
                case TutorialTypeEnum.TypeA:
                    // Each list holds two entries, so at most two TypeA and two TypeB steps can
                    // run before SetType rebuilds the lists.
                    TypeATextLabel.text = ALabelList[AStep];
                    AStep++;
                    break;
                case TutorialTypeEnum.TypeB:
                    // The previous screenshot is hidden and the current one shown. Once BStep
                    // passes the screenshot count, the screenshots stay as they are but the label
                    // still advances.
                    if(BStep < TypeBTipGuideScreenshots.Count)
                    {
                        if(BStep > 0)
                        {
                            UILoadingTipGuide prevScreenshot = TypeBTipGuideScreenshots[BStep - 1];
                            prevScreenshot.gameObject.SetActive(false);
                        }

                        UILoadingTipGuide nextScreenshot = TypeBTipGuideScreenshots[BStep];
                        nextScreenshot.gameObject.SetActive(true);
                    }

                    TypeBTextLabel.text = BLabelList[BStep];
                    TypeBTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.CHAR, 6);

                    BStep++;
                    break;
                case TutorialTypeEnum.TypeC:
                    if (CurrentTutorial == 4)
                    {
                        // Needs CurrentStep of at least 1; step 2 shows only TypeCObj[1].
                        int Index = CurrentStep - 1;
                        for (int i = 0; i < TypeCObj.Count; i++)
                        {
                            TypeCObj[i].SetActive(false);
                        }
                        TypeCObj[Index].SetActive(true);
                    }
                    break;

                case TutorialTypeEnum.TypeD:
                    if (CurrentTutorial == 4)
                    {
                        // Each TypeD call swaps between the two objects: the first becomes the
                        // second with string 52, and otherwise the first is shown with string 2.
                        if (TypeDObj[0].activeSelf)
                        {
                            TypeDTextLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 52);
                            TypeDObj[0].SetActive(false);
                            TypeDObj[1].SetActive(true);
                        }
                        else
                        {
                            TypeDTextLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, 2);
                            TypeDObj[1].SetActive(false);
                            TypeDObj[0].SetActive(true);
                        }
                    }
                    break;

                case TutorialTypeEnum.TypeE:
                    GoView();
                    break;
            }

            // Runs after the switch on every SetContent call while tutorial 3 is current.
            if (CurrentTutorial == 3)
            {
                // Stays true while the popup is pending; only the cancel path sets it back to
                // false.
                LobbySceneController.Instance.m_LobbyUITopMenu.IsDontCreateContents = true;
                UI_CommonPopup.DelOk Ok = () =>
                {
                    // OK loads the scene from file asynchronously, drives the loading screen
                    // through ProgressLoadScene and then closes this popup.
                    var Operation = AssetBundleManagerExtensions.LoadSceneAsyncFromFile(Utility.CombinePath("scene", "ingametutorial_origin"), "InGameTutorial_origin", false);
                    StartCoroutine(ProgressLoadScene(Operation));
                    
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(CommonPopup);
                };

                UI_CommonPopup.DelCancel Cancle = () =>
                {
                    // Cancel logs the skip, finishes, and points TutorialViewController back at
                    // this view instead of the popup.
                    MonoSingleton<AnalyticsManager>.Instance.TutorialSkip((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial);
                    LobbySceneController.Instance.m_LobbyUITopMenu.IsDontCreateContents = false;
                    Finish();
                    ViewControllerMGR.TutorialViewController = this;
                };

                CommonPopup = SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 786), Ok, Cancle);
                ViewControllerMGR.TutorialViewController = CommonPopup;
                // Puts the top menu two depth levels below the popup's panel, so the popup draws
                // above it.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(CommonPopup.GetComponent<UIPanel>().depth - 2);
            }
        }

        public override void NextStep()
        {
            base.NextStep();
        }

        public override void Finish()
        {
            CurrentTutorial = (int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial;
            // Only a successful response does anything. On failure the panels stay as they are and
            // the tutorial is not marked done.
            MonoSingleton<TutorialManager>.Instance.TutorialEnd(CurrentTutorial, (Response) =>
            {
                if (Response.Success)
                {
                    SingletonGO<UserAccount>.Instance.SetTutorial(CurrentTutorial, 1);
                    TypeA.SetActive(false);
                    TypeB.SetActive(false);
                    TypeC.SetActive(false);
                    TypeD.SetActive(false);
                    TypeE.SetActive(false);
                    // Tutorials below 5 only hide this object; 5 and above remove the view
                    // controller.
                    if (CurrentTutorial < 5)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
                    }
                    MonoSingleton<TutorialManager>.Instance.Finished();
                }
            });
        }

        protected override void SetType(TutorialTypeEnum TutoType)
        {
            base.SetType(TutoType);
        }

        /// <summary>
        /// Waits for UISceneLoading to exist even when the today's-map screen is chosen, then waits
        /// one more second before letting the scene activate.
        /// </summary>
        IEnumerator ProgressLoadScene(AsyncOperation operation)
        {
            if (operation == null)
            {
                yield break;
            }

            while(UISceneLoading.Instance == null)
            {
                yield return null;
            }

            if (SingletonGO<AppMGR>.Instance.UseTodaysMapSystem && SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp)
            {
                yield return ProgressLoadSceneTodaysMap(operation);
            }
            else
            {
                yield return ProgressLoadSceneNormal(operation);
            }

            yield return new WaitForSeconds(1f);
            operation.allowSceneActivation = true;
        }
        IEnumerator ProgressLoadSceneTodaysMap(AsyncOperation operation)
        {
            if (operation == null)
            {
                yield break;
            }

            while (UISceneLoadingTodaysMap.Instance == null)
            {
                yield return null;
            }

            UISceneLoadingTodaysMap.Instance.Open();
            UISceneLoadingTodaysMap.Instance.Progress = 0f;
            UISceneLoadingTodaysMap.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684));
            while (!operation.isDone)
            {
                UISceneLoadingTodaysMap.Instance.Progress = operation.progress;
                // When activation is held back, Unity's progress stops at 0.9 and isDone stays
                // false, so this check ends the loop.
                if (operation.progress >= 0.9f)
                    break;
                yield return null;
            }

            UISceneLoadingTodaysMap.Instance.Progress = 1f;
        }

        IEnumerator ProgressLoadSceneNormal(AsyncOperation operation)
        {
            if(operation == null)
            {
                yield break;
            }

            while (UISceneLoading.Instance == null)
            {
                yield return null;
            }

            UISceneLoading.Instance.Open();
            UISceneLoading.Instance.Progress = 0f;
            UISceneLoading.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684));
            while (!operation.isDone)
            {
                UISceneLoading.Instance.Progress = operation.progress;
                if (operation.progress >= 0.9f)
                    break;
                yield return null;
            }

            UISceneLoading.Instance.Progress = 1f;
        }

        /// <summary>
        /// AllowBackKey is cleared after NextStep, because NextStep sets it to true whenever more
        /// types remain.
        /// </summary>
        public void OnClickGoPvpMenu()
        {
            LobbySceneController.Instance.OnPvpMenuClick();
            gameObject.SetActive(false);
            NextStep();
            AllowBackKey = false;
        }

        public override void OnClickButton()
        {
            base.OnClickButton();

            // Runs after the base has closed the queued popups: tutorial 4 finishes, lower numbers
            // are hidden, and 5 and above need nothing more.
            if (CurrentTutorial < 5)
            {
                if (CurrentTutorial == 4)
                {
                    Finish();
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// On TypeD the visible object picks the action: the first goes to the PvP menu, and the
        /// second acts as a button click and clears TutorialViewController. Other types disable the
        /// key and advance, and NextStep turns the key back on if more types remain.
        /// </summary>
        protected override void BackButton()
        {
            if (AllowBackKey)
            {
                if (TypeDObj[0].activeSelf && TutorialType == TutorialTypeEnum.TypeD)
                {
                    OnClickGoPvpMenu();
                }
                else if(TutorialType == TutorialTypeEnum.TypeD)
                {
                    OnClickButton();
                    ViewControllerMGR.TutorialViewController = null;
                }
                else
                {
                    AllowBackKey = false;
                    NextStep();
                }
            }
        }

        public void ClickCancel()
        {
            if(CurrentStep < m_TutorialStep)
            {
                SetContent();
            }
            else
            {
                Finish();
                LobbySceneController.Instance.StartCoroutine(CancelWaitActiveFalse());
            }
        }

        private void GoView()
        {
            // Tutorial 5 at step 0 shows the first TypeE object. Every other case shows the story
            // layout, with only icon slot 1 visible and GoStory as the button action.
            if(CurrentTutorial == 5 && CurrentStep == 0)
            {
                TypeEObjList[0].SetActive(true);
                TypeEObjList[1].SetActive(false);
            }            
            else
            {
                TypeEObjList[0].SetActive(false);
                TypeEObjList[1].SetActive(true);

                // IconSpriteList must be at least as long as IconLabelList.
                for (int i = 0; i < IconLabelList.Count; i++)
                {
                    IconLabelList[i].gameObject.SetActive(false);
                    IconSpriteList[i].gameObject.SetActive(false);
                }

                TypeESpriteLabel.spriteName = "img_tutorial_open_story";
                TypeETextLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 788);
                TypeEGoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 789);

                IconLabelList[1].gameObject.SetActive(true);
                IconSpriteList[1].gameObject.SetActive(true);
                IconLabelList[1].text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 152);
                IconSpriteList[1].spriteName = "img_tutorial_out_story";
                MonoSingleton<TutorialManager>.Instance.ButtonEvent = null;
                MonoSingleton<TutorialManager>.Instance.ButtonEvent = GoStory;
            }
            // Advances the same step counter the base class uses for NextStep.
            CurrentStep++;
        }

        private void CloseTopView()
        {
            Finish();
            StartCoroutine(WaitActiveFalse());
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
            {
                if(ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if(i != 1)
                    {
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    }
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i]);
                }                
            }
        }

        private void GoStory()
        {
            Finish();
            StartCoroutine(WaitActiveFalse());
        }

        IEnumerator WaitActiveFalse()
        {
            // Waits for the completion mark that Finish's success callback writes to UserAccount.
            yield return new WaitUntil(() => SingletonGO<UserAccount>.Instance.GetTutorial(CurrentTutorial) == 1);

            SingletonGO<UserAccount>.Instance.m_AlertSkip = true;

            // Removes views from the top down to index 1 while the top is not the lobby, and marks
            // the view below so it skips rebuilding. With four views, i = 3 removes [3] and marks
            // [2], i = 2 removes [2] and marks [1], i = 1 removes [1] only, and [0] is never
            // touched.
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; i--)
            {
                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if (i != 1)
                    {
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    }
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i]);
                }
            }

            // The stage menu opens only after the lobby camera animation stops.
            while(LobbySceneController.Instance.m_MainCameraAnimation.isPlaying)
            {
                yield return null;
            }

            LobbySceneController.Instance.OnStageMenuClick();
            WebRequest.PVPInfoList(ResponsePVPInfoList);
        }

        IEnumerator CancelWaitActiveFalse()
        {
            yield return new WaitUntil(() => SingletonGO<UserAccount>.Instance.GetTutorial(CurrentTutorial) == 1);
            // Tutorial 5 skips the PvP info request and so never reaches ResponsePVPInfoList from
            // here.
            if (CurrentTutorial != 5)
            {
                WebRequest.PVPInfoList(ResponsePVPInfoList);
            }
        }

        private void ResponsePVPInfoList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                gameObject.SetActive(false);
                // BackButton acts only while AllowBackKey is true.
                BackButton();
            }
        }
    }
}
