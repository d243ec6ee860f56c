/*
 * Runs the adventure-entry tutorial as a fixed list of steps over the adventure menu and its space
 * view, shown one at a time. Awake hides every step, fills step texts and runs step 0. Execute
 * shows a step and wires its click handler, and NextContent advances index until the list ends.
 * Action steps drive the menu directly, and the space view reaches this class through a
 * TutorialManager callback. Finished reports the end to the server and removes the view only on
 * success.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialEnterAdventure : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private BoxCollider blockCollider;

        [SerializeField]
        private TutorialContent[] contents;

        /// <summary>
        /// Step index to lines for SetScript: step 0 gets one line, step 3 two lines and step 4 one
        /// line; other steps keep their own text.
        /// </summary>
        Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

        TutorialContent current;

        LobbyUI_AdventureMenu adventureMenu;
        LobbyUI_AdventureMenu_Space adventureSpace;

        int index = 0;

        void Awake()
        {
            for (int i = 0; i < contents.Length; i++)
            {
                contents[i].Visible = false;
            }

            List<string> list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_37"));
            scriptTextList.Add(0, list);

            list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_38"));
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_39"));
            scriptTextList.Add(3, list);

            list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_40"));
            scriptTextList.Add(4, list);

            // Step 0 runs in Awake, before Start looks up adventureMenu, so the menu is first
            // needed by a click on a later step.
            current = contents[index];
            Execute();
        }

        void Start()
        {
            adventureMenu = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_AdventureMenu)) as LobbyUI_AdventureMenu;
        }

        void NextContent()
        {
            if (++index >= contents.Length)
            {
                Finished();
            }
            else
            {
                Execute();
            }
        }

        void Finished()
        {
            // On a failed reply the last step is shown again; clicking it calls NextContent, index
            // moves past the end and Finished retries. With 5 steps, a click at index 4 makes 5
            // and ends; after a failure the next click makes 6, still at least 5, so the request
            // is sent again.
            current.Visible = false;

            WebRequest.TutorialEnd((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial, (response) => {
                if (response.Success)
                {
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
                    MonoSingleton<TutorialManager>.Instance.CurrentTutorial = TutorialManager.TutorialType.NONE;
                }
                else
                {
                    current.Visible = true;
                }
            });
        }

        void Execute()
        {
            if (current != null)
            {
                current.Visible = false;
            }

            current = contents[index];
            current.Visible = true;

            if (current.Data is TutorialScript)
            {
                ExecuteScript(current.Data as TutorialScript);
            }

            if (current.Data is TutorialAction)
            {
                ExecuteAction(current.Data as TutorialAction);
            }

            if (current.Data is TutorialPicture)
            {
                ExecutePicture(current.Data as TutorialPicture);
            }
        }

        void ExecutePicture(TutorialPicture target)
        {
            if (scriptTextList.ContainsKey(index))
                target.SetScript(scriptTextList[index]);

            target.ClickCallback = () =>
            {
                if (!target.IsActive)
                {
                    NextContent();
                }
            };
        }

        void ExecuteScript(TutorialScript target)
        {
            if (scriptTextList.ContainsKey(index))
                target.SetScript(scriptTextList[index]);

            target.ClickCallback = () =>
            {
                if (!target.IsActive)
                {
                    NextContent();
                }
            };
        }

        void ExecuteAction(TutorialAction target)
        {
            target.ClickCallback = () =>
            {
                // Only steps 1 and 2 have actions here; action clicks at any other index do
                // nothing.
                switch (index)
                {
                    case 1:
                        // Step 1 hides itself and waits: step 2 appears only when TutorialManager
                        // hands back the space view.
                        current.Visible = false;
                        adventureMenu.SpaceClick();

                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                        {
                            adventureSpace = controller as LobbyUI_AdventureMenu_Space;
                            NextContent();
                        };
                        break;

                    case 2:
                        adventureSpace.OnTutorialShowReadySpaceAdventureClick();
                        NextContent();
                        break;
                }
            };
        }
    }
}
