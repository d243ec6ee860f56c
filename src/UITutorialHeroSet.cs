/*
 * Runs a step-by-step tutorial over the lobby character menu. Serialized contents are shown one at
 * a time, each step waits for a click, and index picks both the visible content and the scripted
 * menu action that runs. Awake hides every content and blocks UI input. Start makes sure the
 * character menu is the controller being driven, opening it through TutorialManager.Callback if
 * needed, then unblocks input and shows the first step. Execute, the Execute* binders and
 * NextContent form the loop. After the last step, Finished reports the tutorial end and removes
 * this controller only when the response succeeds.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using UnityHelper;

public sealed class UITutorialHeroSet : ViewController
{
    [SerializeField]
    private UIPanel panel;

    [SerializeField]
    private TutorialContent[] contents;

    /// <summary>
    /// Controllers used by the steps: characterMenu is found or opened in Start, while detailPopUp
    /// only arrives through the step 3 callback and is then used by steps 4 and 5.
    /// </summary>
    private LobbyUI_CharacterMenu characterMenu;
    private LobbyUI_CharacterMenu_Detail_Popup detailPopUp;
    private UI_CommonPopup commonPopUp;

    /// <summary>
    /// Content now shown; Execute hides it before switching, so only the step Execute turned on
    /// stays visible.
    /// </summary>
    private TutorialContent current;

    /// <summary>
    /// Position in contents; the click handlers and the ExecuteAction switch both key on it, so
    /// reordering contents in the inspector changes which menu action each step fires.
    /// </summary>
    private int index;

    /// <summary>
    /// Text for script and picture steps, keyed by content index; only index 0 gets text here, and
    /// steps with no entry get no SetScript call.
    /// </summary>
    private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

    /// <summary>
    /// Editor context-menu entry that skips a step through the same NextContent path as a click.
    /// </summary>
    [ContextMenu("Next")]
    void Next()
    {
        NextContent();
    }

    void Awake()
    {
        for (int i = 0; i < contents.Length; i++)
        {
            contents[i].Visible = false;
        }

        // Input stays blocked until the character menu is in hand; Start or the menu callback
        // clears it right before the first Execute.
        UICamera.ignoreAllEvents = true;
    }

    void Start()
    {
        List<string> scriptList = new List<string>();
        scriptList.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_19"));
        scriptTextList.Add(0, scriptList);

        // A compose popup on top is closed first, so the check that follows can find the character
        // menu as the top controller.
        if (ViewControllerMGR.TopViewController != null)
        {
            var controller = ViewControllerMGR.TopViewController as LobbyUI_CharacterMenu_Compose_Popup;
            if (controller != null)
            {
                controller.OnCharacterComposePopupCloseClick();
            }
        }
        
        if (characterMenu == null)
        {
            characterMenu = ViewControllerMGR.TopViewController as LobbyUI_CharacterMenu;
        }

        // When the menu is not on top it is opened, and the tutorial starts from the callback
        // TutorialManager calls with the new controller; the callback is set before
        // OnCharacterMenuClick so it is in place when that controller is handed over.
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
    /// Hides the last step and sends the tutorial end for the current tutorial ID. On failure the
    /// last step is shown again, and its next click runs NextContent, which keeps index past the
    /// end (with 6 contents, 6 then 7), so Finished retries.
    /// </summary>
    private void Finished()
    {
        if (current != null)
        {
            current.Visible = false;
        }

        MonoSingleton<TutorialManager>.Instance.TutorialEnd((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial, response =>
        {
            if (response.Success)
            {
                MonoSingleton<TutorialManager>.Instance.Finished(true);
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
            }
            else
            {
                current.Visible = true;
            }
        });
    }

    /// <summary>
    /// Shows contents[index] and wires its click by the runtime type of Data; a Data of none of the
    /// three types gets no click callback, so that step cannot advance by click.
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
    /// Sets the text stored for this index, if any; the click handler advances only while IsActive
    /// is false, so clicks while it is true are dropped.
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
    /// Advances index and either shows that step or, once index reaches contents.Length, finishes;
    /// with 6 contents, a click on step 5 sets index 6 and calls Finished.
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
    /// Same rule as ExecutePicture: text only where scriptTextList has this index, advance only
    /// while IsActive is false.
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
    /// Each case matches a fixed content index, and an index with no case does nothing on click.
    /// Steps that hand work to the menu hide the current content first and show it again if the
    /// menu reports failure, so the user can retry.
    /// </summary>
    private void ExecuteAction(TutorialAction action)
    {
        action.ClickCallback = () =>
        {
            switch (index)
            {
                case 1:
                    // 영웅 확인 
                    NextContent();
                    break;

                case 2:
                    // 덱 선택
                    current.Visible = false;
                    // Advance waits for the deck selection result, not for the click.
                    characterMenu.OnTutorialSelectDeck((success) =>
                    {
                        if (success)
                        {
                            NextContent();
                        }
                        else
                        {
                            current.Visible = true;
                        }
                    });
                    break;

                case 3:
                    // 수정하기 버튼 클릭
                    MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
                    {
                        detailPopUp = controller as LobbyUI_CharacterMenu_Detail_Popup;
                        NextContent();
                    };

                    // Advance is left to the callback, which stores the detail popup that steps 4
                    // and 5 call into; the callback is set before the click that opens the popup.
                    characterMenu.OnCharacterTutorialClick(1);
                    break;

                case 4:
                    // 장착하기 버튼 클릭
                    detailPopUp.OnTutorialChangeCharacter();
                    // Advances right after the change call, with no result to wait for.
                    NextContent();
                    break;

                case 5:
                    // 변경하기 버튼
                    current.Visible = false;
                    // As in step 2, success advances and failure shows this step again.
                    detailPopUp.OnTutorialChangeCharacterEquip((success) =>
                    {
                        if (success)
                        {
                            NextContent();
                        }
                        else
                        {
                            current.Visible = true;
                        }
                    });
                    break;
            }
        };
    }
}
