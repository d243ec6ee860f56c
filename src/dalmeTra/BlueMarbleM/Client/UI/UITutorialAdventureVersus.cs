/*
 * Steps through the serialized tutorial contents in order, showing one at a time. Script and
 * picture contents get localised text pages keyed by content index, and action contents advance on
 * any click. After the last content, Finished reports the tutorial's end to the server and removes
 * the view only when the reply succeeds. A failed reply shows the last content again so another
 * click retries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 튜토리얼 UI
    /// </summary>
    public sealed class UITutorialAdventureVersus : ViewController
    {
        #region Serialize Variables

        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private TutorialContent[] contents;

        #endregion Serialize Variables

        private TutorialContent current = null;

        private WebResponse.ResponseData reward = null;

        private int index = 0;
        
        #region MonoBehaviour
        /// <summary>
        /// 초기 동작
        /// </summary>
        private void Awake()
        {
            // Every content starts hidden; the loop variable shadows the index field, which stays
            // 0 for the first Execute.
            for(int index = 0; index < contents.Length; index++)
            {
                contents[index].Visible = false;

            }
            scriptTextList.Add(0, new List<string>() { SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_32") });
            // Content 2 gets three pages, shown one per click within that one content before it
            // advances.
            scriptTextList.Add(2, new List<string>() { SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_33"),
                                                       SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_34"),
                                                       SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_35") });
            scriptTextList.Add(3, new List<string>() { SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_36") });
            this.current = contents[index];
            this.Execute();
        }

        
        #endregion
        
        #region Function


        private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

        /// <summary>
        /// 콘텐츠 실행
        /// </summary>
        private void Execute()
        {
            // Hides the previous content before showing the one at index.
            if(current)
            {
                current.Visible = false;
            }
            current = contents[index];
            current.Visible = true;
            

            // Type tests decide which handler runs; a Data matching none of them is shown without
            // click handling.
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


        /// <summary>
        /// 스크립트 실행
        /// </summary>
        /// <param name="target"></param>
        private void ExecutePicture(TutorialPicture target)
        {
            
            // Only contents with a text entry at their index get a new script.
            if (scriptTextList.ContainsKey(index))
            {
                target.SetScript(scriptTextList[index]);
            }

            target.ClickCallback = () =>
            {
                // A picture calls back only after its last page has finished typing, so this
                // normally passes.
                if (!target.IsActive)
                {
                    NextContent();
                }
            };
        }

        /// <summary>
        /// 다음 콘텐츠
        /// </summary>
        private void NextContent()
        {
            // Pre-increment: with 4 contents, a call at index 3 makes it 4, which is not below 4,
            // so Finished runs.
            if (++index >= contents.Length)
            {
                Finished();
            }
            else
            {
                Execute();
            }
        }

        /// <summary>
        /// 종료
        /// </summary>
        private void Finished()
        {
            // The last content is hidden while the end request is pending.
            if (current)
            {
                current.Visible = false;
            }

            // The tutorial id sent is the manager's CurrentTutorial cast to int; the view stays
            // registered until the reply arrives.
            TutorialManager.Instance.TutorialEnd(((int)TutorialManager.Instance.CurrentTutorial), response =>
            {
                if (response.Success)
                {
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
                    // The static tutorial view reference is cleared together with the view's
                    // removal.
                    ViewControllerMGR.TutorialViewController = null;
                }
                else
                {
                    // Showing the content again lets a click retry. index is already at or past
                    // contents.Length, so the next NextContent goes straight back to Finished.
                    current.Visible = true;
                }
            });
        }
        #endregion

        #region Execute Command

        /// <summary>
        /// 액션 실행
        /// </summary>
        /// <param name="action"></param>
        private void ExecuteAction(TutorialAction action)
        {
            // Action contents here perform nothing themselves; any click moves on.
            action.ClickCallback = () =>
            {
                NextContent();
            };
        }

        private void ExecuteScript(TutorialScript target)
        {
            if(scriptTextList.ContainsKey(index))
            {
                target.SetScript(scriptTextList[index]);
            }
            
            target.ClickCallback = () =>
            {
                // A script calls back only on a click after its last page, when typing has
                // stopped, so this check normally passes.
                if(!target.IsActive)
                {
                    NextContent();
                }
            };
        }
        #endregion
    }
}
