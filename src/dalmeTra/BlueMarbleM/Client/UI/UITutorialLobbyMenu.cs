/*
 * Runs a lobby menu tutorial as content steps shown one at a time, with text for steps 0 to 3
 * loaded in Awake before the first step is shown. Each step is wired by the runtime type of its
 * Data: script and picture steps advance on a click once IsActive is false, and action steps
 * advance on any click. When NextContent runs past the last content, Finished sends the tutorial
 * end for the manager's current tutorial and removes this controller only on a successful
 * response.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialLobbyMenu : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private TutorialContent[] contents;

        private TutorialContent current;

        private int index;

        /// <summary>
        /// Text keyed by content index: steps 1 and 3 each get two lines, steps 0 and 2 one line.
        /// </summary>
        private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

        /// <summary>
        /// Editor context-menu entry that skips a step through the same NextContent path as a
        /// click.
        /// </summary>
        [ContextMenu("Next Skip")]
        void NextSkip()
        {
            NextContent();
        }

        /// <summary>
        /// All contents start hidden, so only the step Execute turns on is visible.
        /// </summary>
        void Awake()
        {
            for (int i = 0; i < contents.Length; i++)
            {
                contents[i].Visible = false;
            }

            List<string> scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_10"));
            scriptTextList.Add(0, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_11"));
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_12"));
            scriptTextList.Add(1, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_13"));
            scriptTextList.Add(2, scriptList);

            scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_14"));
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_15"));
            scriptTextList.Add(3, scriptList);

            current = contents[index];
            Execute();
        }

        /// <summary>
        /// A Data of none of the three types gets no click callback, so the sequence cannot advance
        /// by click from that step.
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
        /// SetScript is only called where scriptTextList has this index, and the click is ignored
        /// while IsActive is true.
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
        /// Action steps here make no menu call; any click advances.
        /// </summary>
        private void ExecuteAction(TutorialAction target)
        {
            target.ClickCallback = () =>
            {
                NextContent();
            };
        }

        /// <summary>
        /// Same text and click rule as ExecuteScript.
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
        /// With 5 contents, a click on step 4 sets index 5 and Finished runs.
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
        /// On failure the last step reappears, and a further click retries Finished, since index
        /// stays past the end.
        /// </summary>
        private void Finished()
        {
            current.Visible = false;

            MonoSingleton<TutorialManager>.Instance.TutorialEnd((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial, response =>
            {
                if (response.Success)
                {
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
                }
                else
                {
                    current.Visible = true;
                }
            });
        }
    }
}
