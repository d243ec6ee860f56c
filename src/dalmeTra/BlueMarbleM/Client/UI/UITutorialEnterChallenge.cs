/*
 * Runs the challenge-entry tutorial over the challenge lobby view, showing steps from contents one
 * at a time. Awake hides every step, sets step texts and runs step 0, and clicks advance index
 * through NextContent. Step 5's action reports the tutorial end to the server before moving on.
 * Finished removes this view and calls the challenge view's OnClickBack.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialEnterChallenge : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private BoxCollider blockCollider;

        [SerializeField]
        private TutorialContent[] contents;

        /// <summary>
        /// Texts for SetScript by step: two lines at step 0 and one at step 2; other steps keep
        /// their own text.
        /// </summary>
        Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

        TutorialContent current;

        LobbyUI_Challege challenge;

        int index = 0;

        void Awake()
        {
            for (int i = 0; i < contents.Length; i++)
            {
                contents[i].Visible = false;
            }

            List<string> list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_48"));
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_49"));
            scriptTextList.Add(0, list);

            list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_50"));
            scriptTextList.Add(2, list);

            // Step 0 is shown in Awake, before Start looks up the challenge view that Finished
            // needs.
            current = contents[index];
            Execute();
        }

        void Start()
        {
            challenge = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_Challege)) as LobbyUI_Challege;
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
            // The view is removed before OnClickBack runs, so Finished depends on challenge having
            // been found in Start.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);

            challenge.OnClickBack();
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

            // Picture and script steps work the same way: pass this step's texts if any, then
            // advance only on a click while the target reports it is not active.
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
                switch (index)
                {
                    case 5:
                        // Input is blocked and the step hidden until the server answers; any
                        // answer re-enables input.
                        UICamera.ignoreAllEvents = true;
                        current.Visible = false;

                        WebRequest.TutorialEnd((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial, (response) =>
                        {
                            UICamera.ignoreAllEvents = false;
                            // Success clears CurrentTutorial and advances, which reaches Finished
                            // when step 5 is the last one. Failure shows the step again so the
                            // same click retries the request.
                            if (response.Success)
                            {
                                MonoSingleton<TutorialManager>.Instance.CurrentTutorial = TutorialManager.TutorialType.NONE;

                                NextContent();
                            }
                            else
                            {
                                current.Visible = true;
                            }
                        });
                        break;

                    // Every other action step just advances on click.
                    default:
                        NextContent();
                        break;
                }
            };
        }
    }
}
