/*
 * Runs the dice-enchant tutorial over the dice menu, showing steps from contents one at a time.
 * The steps go from the dice list into a dice's detail popup, then its enchant popup and an
 * enchant request. Awake hides every step, sets texts and runs step 0, and clicks advance index
 * through NextContent. Popups and a price value reach this class through TutorialManager callbacks
 * assigned before the call that triggers them. Finished reports the tutorial end to the server and
 * removes the view only on success.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UITutorialEnterDice : ViewController
    {
        [SerializeField]
        private UIPanel panel;

        [SerializeField]
        private BoxCollider blockCollider;

        /// <summary>
        /// Optional label; ValueCallback writes into it only when it is assigned.
        /// </summary>
        [SerializeField]
        private UILabel priceLabel;

        [SerializeField]
        private TutorialContent[] contents;

        /// <summary>
        /// Step texts for SetScript at steps 0, 1 and 5, one line each; other steps keep their own
        /// text.
        /// </summary>
        Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

        TutorialContent current;

        LobbyUI_DiceMenu diceMenu;
        LobbyUI_DiceMenu_Detail_Popup detailPopUp;
        LobbyUI_DiceMenu_Enchant_Popup enchantPopUp;

        int index = 0;

        /// <summary>
        /// Editor context-menu entry on the component that advances one step, through the same path
        /// as a click.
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

            List<string> list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_54"));
            scriptTextList.Add(0, list);

            list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_55"));
            scriptTextList.Add(1, list);

            list = new List<string>();
            list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_56"));
            scriptTextList.Add(5, list);

            // Step 0 runs here, before Start looks up diceMenu; the first action that uses it is
            // step 2.
            current = contents[index];
            Execute();
        }

        void Start()
        {
            diceMenu = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_DiceMenu)) as LobbyUI_DiceMenu;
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
            // On a failed reply the last step is shown again, and clicking it runs NextContent,
            // which passes the end once more and retries this request.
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

            // Only one step is visible at a time: the previous one is hidden before the new one is
            // shown.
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
                // Action steps at indexes other than 2, 3 and 4 have no case and ignore clicks.
                switch (index)
                {
                    // Step 2 opens a dice's detail popup. The manager hands back the popup for
                    // step 3 and a value that is shown as text in priceLabel.
                    case 2:
                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) => {
                            detailPopUp = controller as LobbyUI_DiceMenu_Detail_Popup;
                        };

                        MonoSingleton<TutorialManager>.Instance.ValueCallback = (value) =>
                        {
                            if (priceLabel != null)
                            {
                                priceLabel.text = value.ToString();
                            }
                        };

                        diceMenu.OnTutorialDiceObjectListClick();
                        NextContent();
                        break;

                    case 3:
                        MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                        {
                            enchantPopUp = controller as LobbyUI_DiceMenu_Enchant_Popup;
                        };

                        // detailPopUp is set only by step 2's callback, so this step relies on
                        // that callback having run.
                        detailPopUp.OnShowPopupDiceEnchantClick();
                        NextContent();
                        break;

                    case 4:
                        // The step stays hidden until the enchant response arrives. Success closes
                        // the enchant popup and advances, and failure shows the step again so the
                        // click can be retried.
                        current.Visible = false;

                        MonoSingleton<TutorialManager>.Instance.ResponseCallback = (response, controller) =>
                        {
                            if (response.Success)
                            {
                                enchantPopUp.OnDiceEnchantPopupCloseClick();

                                NextContent();
                            }
                            else
                            {
                                current.Visible = true;
                            }
                        };

                        enchantPopUp.OnDiceEnchantClick();
                        break;
                }
            };
        }
    }
}
