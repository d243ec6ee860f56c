/*
 * Runs a fixed sequence of tutorial steps over the character menu: open a character's detail
 * popup, then its compose popup, perform a compose and close the result. Each step is one entry of
 * contents. Execute shows a step and wires its click handler, and NextContent advances index until
 * the array runs out, then Finished removes the view and shows the reward. Popups opened along the
 * way reach this class through TutorialManager callbacks, which are assigned before the call that
 * opens them and kept in fields for later steps. UI input stays blocked from Awake until the
 * character menu is available.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityHelper;
using UnityHelper.AssetBundles;
using dalmeTra.BlueMarbleM.Client.UI;
using dalmeTra.BlueMarbleM.Client;

public sealed class UITutorialCharacterComposeUp : ViewController
{
    [SerializeField]
    private UIPanel panel;

    [SerializeField]
    private TutorialContent[] contents;

    /// <summary>
    /// Step index to the lines handed to that step's SetScript; steps with no key keep their own
    /// text. Only step 0 is filled, in Start.
    /// </summary>
    Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

    TutorialContent current;
    /// <summary>
    /// Position in contents; only NextContent moves it, and action handlers switch on it to know
    /// which step was clicked.
    /// </summary>
    int index = 0;

    LobbyUI_CharacterMenu characterMenu;
    LobbyUI_CharacterMenu_Detail_Popup detailPopUp;
    LobbyUI_CharacterMenu_Compose_Popup composePopUp;
    LobbyUI_CharacterMenu_Compose_Result_Popup resultPopUp;

    /// <summary>
    /// Compose response kept from a successful step 5 request and passed to ShowReward in Finished;
    /// it stays null until such a response arrives.
    /// </summary>
    WebResponse.ResponseData response;

    void Awake()
    {
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i].Visible = false;
        }

        // Blocks all UI input; Start or the TutorialManager callback lifts it once the character
        // menu is known.
        UICamera.ignoreAllEvents = true;
    }

    void Start()
    {
        List<string> list = new List<string>();
        list.Add(StrMGR.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_18"));
        scriptTextList.Add(0, list);

        // Reuses the character menu if it is already the top view; for any other top view the cast
        // yields null and the menu is opened below.
        if (ViewControllerMGR.TopViewController != null)
        {
            characterMenu = ViewControllerMGR.TopViewController as LobbyUI_CharacterMenu;
        }

        if (characterMenu == null)
        {
            // The handler is registered before OnCharacterMenuClick so the opened menu is handed
            // back to it; only then is input restored and step 0 run.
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

    void Execute()
    {
        if (current != null)
        {
            current.Visible = false;
        }

        current = contents[index];
        current.Visible = true;

        // The three type checks are independent; if Data matches none of them no click handler is
        // set, and the step cannot advance by click.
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

    void ExecuteScript(TutorialScript target)
    {
        if (scriptTextList.ContainsKey(index))
            target.SetScript(scriptTextList[index]);

        // Clicks while the script reports IsActive are ignored; the step advances only once it
        // reports inactive.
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
                // Step 1 opens the detail popup for character 1, and the manager callback stores
                // that popup for step 2.
                case 1:
                    MonoSingleton<TutorialManager>.Instance.Callback = (controller) => {
                        detailPopUp = controller as LobbyUI_CharacterMenu_Detail_Popup;
                    };

                    characterMenu.OnCharacterTutorialClick(1);
                    NextContent();
                    break;

                case 2:
                    MonoSingleton<TutorialManager>.Instance.Callback = (controller) => {
                        composePopUp = controller as LobbyUI_CharacterMenu_Compose_Popup;
                    };

                    detailPopUp.OnClickCharacterInfoComposeButton();
                    NextContent();
                    break;

                case 3:
                    composePopUp.OnCharacterTutorialClick();
                    NextContent();
                    break;

                case 4:
                    NextContent();
                    break;

                case 5:
                    // Input and the step are hidden while the compose runs. On a failed response
                    // both come back so the player can click again, while a successful response is
                    // kept for the reward.
                    UICamera.ignoreAllEvents = true;
                    current.Visible = false;

                    MonoSingleton<TutorialManager>.Instance.ResponseCallback = (response, controller) =>
                    {
                        if (response.Success)
                        {
                            this.response = response;
                        }
                        else
                        {
                            UICamera.ignoreAllEvents = false;
                            current.Visible = true;
                        }
                    };

                    MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                    {
                        resultPopUp = controller as LobbyUI_CharacterMenu_Compose_Result_Popup;
                    };

                    // Advancing waits for this callback instead of happening in the click, so step
                    // 6 is shown only after the compose performance has finished.
                    MonoSingleton<TutorialManager>.Instance.PerformanceFinishedCallback = (controller) =>
                    {
                        UICamera.ignoreAllEvents = false;
                        NextContent ();
                    };

                    composePopUp.OnTutorialComposeClick();
                    break;

                case 6:
                    // resultPopUp is set only by step 5's Callback handler, so this step relies on
                    // that handler having run.
                    current.Visible = false;
                    resultPopUp.OnCharacterComposeResultPopupCloseClick();

                    characterMenu.OnTutorialCharacterRefresh();
                    NextContent();
                    break;
            }
        };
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
        // The view is removed before the reward is shown; TutorialManager.Finished(true) runs only
        // from the reward's completion callback.
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);

        MonoSingleton<TutorialManager>.Instance.ShowReward(response, () => {
            MonoSingleton<TutorialManager>.Instance.Finished(true);
        });
    }
}
