/*
 * Runs the ooparts tutorial inside the lobby character menu: content steps are shown one at a
 * time, and the action steps at indices 1, 4, 5, 6 and 8 drive the menu, its ooparts detail popup
 * and a block popup. Awake hides all contents and blocks UI input. Start loads text for steps 0,
 * 2, 3 and 7, then takes the top controller as the character menu or opens the menu and waits for
 * TutorialManager.Callback; after that it unblocks input and shows step 0. The tutorial end
 * request is sent during step 6, so Finished only removes this controller, closes the character
 * menu and marks the tutorial finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialOparts : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private TutorialContent[] contents;

        /// <summary>
        /// Filled as the tutorial goes: characterMenu in Start, detailPopUp by the step 4 callback,
        /// and blockPopUp by the step 5 callback.
        /// </summary>
        private LobbyUI_CharacterMenu characterMenu;
        private LobbyUI_CharacterMenu_Oopart_Detail_Popup detailPopUp;
        private LobbyUI_CharacterMenu_Block_Popup blockPopUp;

        private TutorialContent current;

        private int index;

        private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

        void Awake()
        {
            for (int i = 0; i < contents.Length; i++)
            {
                contents[i].Visible = false;
            }

            // Input stays blocked until Start or the menu callback has the character menu and
            // shows the first step.
            UICamera.ignoreAllEvents = true;
        }

        void Start()
        {
            List<string> scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_20"));
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_21"));
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_22"));
            scriptTextList.Add(0, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_23"));
            scriptTextList.Add(2, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_24"));
            scriptTextList.Add(3, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_25"));
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_26"));
            scriptTextList.Add(7, scriptList);

            // A top controller that is not the menu leaves characterMenu null, which sends Start
            // down the path that opens the menu.
            if (ViewControllerMGR.TopViewController != null)
            {
                characterMenu = ViewControllerMGR.TopViewController as LobbyUI_CharacterMenu;
            }

            // The callback is set before the menu is opened so it is in place when TutorialManager
            // hands over the new controller; it then lifts the input block and starts step 0.
            if (characterMenu == null)
            {
                MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                {
                    UICamera.ignoreAllEvents = false;
                    characterMenu = controller as LobbyUI_CharacterMenu;

                    current = contents[index];
                    Execute();
                };

                LobbySceneController.Instance.OnCharacterMenuClick();
            }
            else
            {
                UICamera.ignoreAllEvents = false;
                current = contents[index];
                Execute();
            }
        }

        /// <summary>
        /// Shows contents[index] and wires its click by the runtime type of Data; a Data of none of
        /// the three types gets no click callback.
        /// </summary>
        private void Execute()
        {
            if (current != null)
            {
                current.Visible = false;
            }

            current = contents[index];
            current.Visible = true;

            if (current.Data is TutorialScript)
            {
                ExecuteScript((TutorialScript)current.Data);
            }

            if (current.Data is TutorialAction)
            {
                ExecuteAction((TutorialAction)current.Data);
            }

            if (current.Data is TutorialPicture)
            {
                ExecutePicture((TutorialPicture)current.Data);
            }
        }

        /// <summary>
        /// With 9 contents, the click on step 8 sets index 9 and calls Finished.
        /// </summary>
        private void NextContent()
        {
            index++;

            if (index < contents.Length)
            {
                Execute();
            }
            else
            {
                Finished();
            }
        }

        /// <summary>
        /// Text is set only where scriptTextList has this index; the click advances only while
        /// IsActive is false.
        /// </summary>
        private void ExecutePicture(TutorialPicture target)
        {
            if (scriptTextList.ContainsKey(index))
            {
                target.SetScript(scriptTextList[index]);
            }

            target.ClickCallback = () =>
            {
                if (!target.IsActive)
                {
                    NextContent();
                }
            };
        }

        /// <summary>
        /// Same text and click rule as ExecutePicture.
        /// </summary>
        private void ExecuteScript(TutorialScript target)
        {
            if (scriptTextList.ContainsKey(index))
            {
                target.SetScript(scriptTextList[index]);
            }

            target.ClickCallback = () =>
            {
                if (!target.IsActive)
                {
                    NextContent();
                }
            };
        }

        /// <summary>
        /// Cases match fixed content indices, and other indices do nothing on an action click, so
        /// reordering contents changes which menu call each step makes.
        /// </summary>
        private void ExecuteAction(TutorialAction action)
        {
            action.ClickCallback = () =>
            {
                switch (index)
                {
                    case 1:
                        // 오파츠 탭 클릭
                        characterMenu.OnTutorialClickOoparts();
                        NextContent();
                        break;

                    case 4:
                        // 오파츠 상세 보기
                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                        {
                            detailPopUp = controller as LobbyUI_CharacterMenu_Oopart_Detail_Popup;
                        };

                        // Advances at once, without waiting for the popup; detailPopUp has to be
                        // set by the callback before step 5 calls it.
                        characterMenu.OnTutorialOopartObjectDetailListClick();
                        NextContent();
                        break;

                    case 5:
                        // 오파츠 장착
                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                        {
                            blockPopUp = controller as LobbyUI_CharacterMenu_Block_Popup;
                        };

                        // Same pattern as step 4: blockPopUp is caught by the callback and used by
                        // step 6.
                        detailPopUp.OnOopartsWearClick();
                        NextContent();
                        break;

                    case 6:
                        // 오파츠 변경
                        current.Visible = false;

                        // The tutorial end request is sent before the change click, and the step
                        // advances only when its response succeeds; on failure this step is shown
                        // again. The change call below runs right after the request is sent,
                        // whatever the response.
                        MonoSingleton<TutorialManager>.Instance.TutorialEnd((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial, (response =>
                        {
                            if (response.Success)
                            {
                                NextContent();
                            }
                            else
                            {
                                current.Visible = true;
                            }
                        }));
                        
                        blockPopUp.OnTutorialOpartsChangeClick();
                        break;

                    case 8:
                        // Step 8 makes no menu call; the click just advances.
                        NextContent();
                        break;
                }
            };
        }
        
        /// <summary>
        /// Removes this controller, closes the character menu found or opened in Start, and marks
        /// the tutorial finished; no end request is sent here, since step 6 sent it.
        /// </summary>
        private void Finished()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
            characterMenu.OnClickCharacterClose();
            MonoSingleton<TutorialManager>.Instance.Finished(true);
        }
    }
}
