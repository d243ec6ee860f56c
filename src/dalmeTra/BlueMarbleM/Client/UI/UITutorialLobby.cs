/*
 * Runs the opening lobby tutorial as a list of content steps shown one at a time. Script steps
 * advance on a click once IsActive is false, and action steps advance on any click. Awake hides
 * every content, loads two text lines for step 0 and shows the first step, and Start records the
 * current tutorial ID. After the last step, Finished sends the tutorial end for that recorded ID
 * and removes this controller only when the response succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialLobby : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private TutorialContent[] contents;

        private TutorialContent current;

        private int index;

        /// <summary>
        /// Tutorial ID read in Start, and -1 until then; Finished sends this stored value, not the
        /// manager's ID at the time of finishing.
        /// </summary>
        private int tutorial = -1;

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

        void Awake()
        {
            for (int i = 0; i < contents.Length; i++)
            {
                contents[i].Visible = false;
            }

            List<string> scriptList = new List<string>();
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_1"));
            scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_2"));
            scriptTextList.Add(0, scriptList);

            current = contents[index];

            Execute();
        }

        void Start()
        {
            tutorial = (int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial;
        }

        /// <summary>
        /// Picks the handler from Script and Action rather than from the Data type, so any content
        /// without a Script is treated as an action step.
        /// </summary>
        private void Execute()
        {
            if (current != null)
            {
                current.Visible = false;
            }

            current = contents[index];
            current.Visible = true;

            if (current.Script != null)
            {
                ExecuteScript(current.Script);
            }
            else
            {
                ExecuteAction(current.Action);
            }
        }

        private void ExecuteScript(TutorialScript script)
        {
            if (scriptTextList.ContainsKey(index))
            {
                script.SetScript(scriptTextList[index]);
            }

            script.ClickCallback = () =>
            {
                if (!script.IsActive)
                {
                    NextContent();
                }
            };
        }

        private void ExecuteAction(TutorialAction action)
        {
            action.ClickCallback = () =>
            {
                NextContent();
            };
        }

        /// <summary>
        /// With 4 contents, a click on step 3 sets index 4 and calls Finished.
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
        /// On failure the last step is shown again; its next click runs NextContent, index stays at
        /// or past contents.Length, and Finished sends the request again.
        /// </summary>
        private void Finished()
        {
            current.Visible = false;

            MonoSingleton<TutorialManager>.Instance.TutorialEnd(tutorial, response =>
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
