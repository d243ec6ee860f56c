/*
 * Runs the versus-entry tutorial over the PvP menu and then loads the in-game tutorial scene.
 * Awake hides every step, sets texts and runs step 0, and every step advances on click through
 * NextContent. When the list ends, Finished tells the server, updates the account's tutorial
 * state, removes this view and starts an asynchronous scene load. A loading screen shows the
 * load's progress. The load coroutines wait for that screen to exist, mirror the load progress,
 * and allow the scene to activate after a one-second pause.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialEnterVersus : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private BoxCollider blockCollider;

        [SerializeField]
        private TutorialContent[] contents;

        /// <summary>
        /// Step texts: one line at step 0 and one at step 4; other steps keep their own text.
        /// </summary>
        Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

        TutorialContent current;

        LobbyUI_PvpMenu pvpMenu;

        int index = 0;

        void Awake()
        {
            for (int i = 0; i < contents.Length; i++)
            {
                contents[i].Visible = false;
            }

            List<string> list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_41"));
            scriptTextList.Add(0, list);

            list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_45"));
            scriptTextList.Add(4, list);

            current = contents[index];
            Execute();
        }

        void Start()
        {
            pvpMenu = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_PvpMenu)) as LobbyUI_PvpMenu;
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
            current.Visible = false;

            // When the server replies, the account's tutorial state is set with SetTutorial(4, 1),
            // the view is removed and CurrentTutorial cleared, then the scene load begins.
            WebRequest.TutorialEnd((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial, (response) => {
                SingletonGO<UserAccount>.Instance.SetTutorial(4, 1);
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
                MonoSingleton<TutorialManager>.Instance.CurrentTutorial = TutorialManager.TutorialType.NONE;

                string sceneName = "InGameTutorial_origin";
                // The bundle path combines "scene" with the lowercased scene name, while the scene
                // itself is loaded by its original name.
                string bundle = Utility.CombinePath("scene", sceneName.ToLower());

                AsyncOperation operation = AssetBundleManagerExtensions.LoadSceneAsyncFromFile(bundle, sceneName, false);

                // The coroutine runs on CoroutineManager instead of this view, which was just
                // removed, so the progress loop is not tied to this view's lifetime.
                MonoSingleton<CoroutineManager>.Instance.StartCoroutine(ProgressLoadScene(operation));
            });
        }

        IEnumerator ProgressLoadScene(AsyncOperation operation)
        {
            if (operation == null)
            {
                yield break;
            }

            // The today's-map loading screen is used only when that system is on and the game mode
            // is Pvp; otherwise the normal loading screen is used.
            if (SingletonGO<AppMGR>.Instance.UseTodaysMapSystem && SingletonGO<AppMGR>.Instance.GameMode == GameController.GameMode.Pvp)
            {
                yield return ProgressLoadSceneTodaysMap(operation);
            }
            else 
            {
                yield return ProgressLoadSceneNormal(operation);
            }

            // Activation is allowed only after the progress loop ends and one more second passes,
            // so full progress stays on screen briefly.
            yield return new WaitForSeconds(1f);
            operation.allowSceneActivation = true;
        }

        IEnumerator ProgressLoadSceneTodaysMap(AsyncOperation operation)
        {
            if (operation == null)
            {
                yield break;
            }

            // Open, Progress and Play are called only once the loading screen has an instance;
            // until then the loop waits one frame per check.
            while (UISceneLoadingTodaysMap.Instance == null)
            {
                yield return null;
            }

            UISceneLoadingTodaysMap.Instance.Open();

            UISceneLoadingTodaysMap.Instance.Progress = 0f;

            UISceneLoadingTodaysMap.Instance.Play(StrMGR.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_LOADING_MESSAGE_STAGE));

            while (!operation.isDone)
            {
                UISceneLoadingTodaysMap.Instance.Progress = operation.progress;

                // While a scene's activation is held back, Unity keeps progress at 0.9 and isDone
                // false, so the loop also stops at 0.9 rather than relying on isDone alone.
                if (operation.progress >= 0.9f)
                {
                    break;
                }

                yield return null;
            }

            // Shows full progress before activation, since the reported value stops short of 1.
            UISceneLoadingTodaysMap.Instance.Progress = 1f;
        }

        IEnumerator ProgressLoadSceneNormal(AsyncOperation operation)
        {
            if (operation == null)
            {
                yield break;
            }

            while (UISceneLoading.Instance == null)
            {
                yield return null;
            }

            UISceneLoading.Instance.Open();

            UISceneLoading.Instance.Progress = 0f;

            UISceneLoading.Instance.Play(StrMGR.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_LOADING_MESSAGE_STAGE));

            while (!operation.isDone)
            {
                UISceneLoading.Instance.Progress = operation.progress;

                if (operation.progress >= 0.9f)
                {
                    break;
                }

                yield return null;
            }

            UISceneLoading.Instance.Progress = 1f;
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
            // Action steps here carry no menu action and just advance.
            target.ClickCallback = () =>
            {
                NextContent();
            };
        }
    }
}
