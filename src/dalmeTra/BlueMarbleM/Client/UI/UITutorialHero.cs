/*
 * Drives the hero tutorial as a fixed sequence of content steps through hero management, a hero
 * skill-up, its reward popup and hero skill use in the character menu. Text is loaded and the
 * first step starts in Awake. Step actions are picked by index in ExecuteAction, and many of them
 * wait for TutorialManager.Callback to hand over the next popup or menu before advancing. The
 * tutorial end request is sent mid-sequence after a successful skill-up, and its response is kept
 * in reward for a later step. Finished then only closes the view and marks the tutorial finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialHero : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        /// <summary>
        /// Turned off only while the step 9 reward is shown, and turned back on before advancing.
        /// </summary>
        [SerializeField]
        private BoxCollider blockCollider;

        [SerializeField]
        private TutorialContent[] contents;

        private TutorialContent current;

        /// <summary>
        /// Controllers caught through TutorialManager.Callback in earlier steps and used by later
        /// ones: heroManage from step 1, heroGetPopUp from step 5, characterMenu from step 7 and
        /// blockPopUp from step 8.
        /// </summary>
        private LobbyUI_CharacterMenu characterMenu;
        private LobbyUI_Hero_Manage heroManage;
        private LobbyUI_HeroGetPopup heroGetPopUp;
        private LobbyUI_CharacterMenu_Block_Popup blockPopUp;

        /// <summary>
        /// Response of the tutorial end request sent in step 5, passed to ShowReward in step 9; it
        /// is null until that request answers.
        /// </summary>
        private WebResponse.ResponseData reward;

        private int index;

        /// <summary>
        /// Text keyed by content index: steps 0, 2, 3 and 10 get text, and step 2 gets two lines.
        /// </summary>
        private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

        void Awake()
        {
            for (int i = 0; i < contents.Length; i++)
            {
                contents[i].Visible = false;
            }

            List<string> scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_27"));
            scriptTextList.Add(0, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_28"));
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_29"));
            scriptTextList.Add(2, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_30"));
            scriptTextList.Add(3, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_31"));
            scriptTextList.Add(10, scriptList);

            // The first step starts straight from Awake, with no wait for a menu.
            current = contents[index];
            Execute();
        }

        /// <summary>
        /// No tutorial end request is sent here, since step 5 already sent it; finishing only hides
        /// the last step, removes this controller and marks the tutorial done.
        /// </summary>
        private void Finished()
        {
            if (current != null)
            {
                current.Visible = false;
            }

            SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
            MonoSingleton<TutorialManager>.Instance.Finished(true);
        }

        /// <summary>
        /// Shows contents[index] and wires its click by the runtime type of Data; a Data of none of
        /// the three types leaves the step with no click callback.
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
        /// With 12 contents, the click on step 11 sets index 12 and calls Finished.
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
        /// Same rule as ExecutePicture for text and for when a click advances.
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
        /// Cases match fixed content indices; indices with no case do nothing on an action click,
        /// so the order of contents in the inspector must line up with these numbers.
        /// </summary>
        private void ExecuteAction(TutorialAction action)
        {
            action.ClickCallback = () =>
            {
                switch (index)
                {
                    case 1:
                        // 영웅 관리 메뉴
                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                        {
                            heroManage = controller as LobbyUI_Hero_Manage;
                        };

                        // The menu is opened and the step advances at once; heroManage is filled
                        // only when TutorialManager calls the callback, which has to happen before
                        // step 4 uses it.
                        LobbySceneController.Instance.OnClickHeroManagement();
                        NextContent();
                        break;

                    case 4:
                        // 영웅 상세 메뉴
                        heroManage.OnTutorialClickHeroDetail();
                        NextContent();
                        break;

                    case 5:
                        // 영웅 레벨업 팝업
                        UICamera.ignoreAllEvents = true;
                        current.Visible = false;
                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                        {
                            heroGetPopUp = controller as LobbyUI_HeroGetPopup;
                        };

                        // Advance waits for the performance-finished callback, not for the
                        // skill-up result, and that callback also lifts the input block set above.
                        MonoSingleton<TutorialManager>.Instance.PerformanceFinishedCallback = (controller) =>
                        {
                            UICamera.ignoreAllEvents = false;
                            NextContent();
                        };

                        heroManage.OnTutorialHeroSkillUp((success) =>
                        {
                            if (success)
                            {
                                // On success the tutorial end is sent now and its response is kept
                                // for the step 9 reward; on failure the input block is lifted and
                                // this step is shown again for a retry.
                                WebRequest.TutorialEnd((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial, (response) =>
                                {
                                    reward = response;
                                });
                            }
                            else
                            {
                                UICamera.ignoreAllEvents = false;
                                current.Visible = true;
                            }
                        });
                        break;

                    case 6:
                        // 보상 팝업 닫기
                        heroGetPopUp.OnClickCloseViewController();
                        // Closes the popup stored by the step 5 callback, then advances.
                        NextContent();
                        break;

                    case 7:
                        // 스킬 사용
                        current.Visible = false;
                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                        {
                            characterMenu = controller as LobbyUI_CharacterMenu;
                            NextContent();
                        };
                        
                        heroManage.OnClickBack();
                        // StartMenuType is set before the menu is opened so the menu starts on the
                        // heroSkill type; advance waits for the menu to be handed back through the
                        // callback.
                        LobbyUI_CharacterMenu.StartMenuType = LobbyUI_CharacterMenu.CharacterMenuType.heroSkill;
                        LobbySceneController.Instance.OnCharacterMenuClick();
                        break;

                    case 8:
                        // Step 8 waits for the block popup to be handed over before advancing,
                        // because step 9 calls into it.
                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                        {
                            blockPopUp = controller as LobbyUI_CharacterMenu_Block_Popup;
                            NextContent();
                        };

                        characterMenu.OnTutorialHeroSkillUseClick();
                        break;

                    case 9:
                        current.Visible = false;
                        blockPopUp.OnTutorialHeroChangeClick((success) =>
                        {
                            if (success)
                            {
                                // Hero change success shows the stored reward with blockCollider
                                // off; only the reward's close callback turns it back on and
                                // advances.
                                blockCollider.enabled = false;
                                MonoSingleton<TutorialManager>.Instance.ShowReward(reward, () =>
                                {
                                    blockCollider.enabled = true;
                                    NextContent();
                                });
                            }
                            else
                            {
                                current.Visible = true;
                            }

                        });
                        break;

                    case 11:
                        // Step 11 closes the character menu opened in step 7, then advances.
                        characterMenu.OnClickCharacterClose();
                        NextContent();
                        break;
                }
            };
        }
    }
}
