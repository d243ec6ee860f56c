/*
 * Leads the user through levelling up a character in the lobby by stepping through the serialized
 * contents in order. Each content's Data is a text script, an action or a picture. Execute shows
 * the content at index and hooks its ClickCallback, and NextContent advances index and calls
 * Finished after the last one. Script text is keyed by content index. Action steps drive the lobby
 * character menu, the detail popup, the enchant popup and the enchant request, and take the opened
 * popups from TutorialManager callbacks. Finished removes the view and shows the reward from the
 * stored enchant response.
 */
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

/// <summary>
/// 튜토리얼 UI
/// </summary>
public sealed class UITutorialCharacterBuildUp : ViewController
{
    #region Serialize Variables

    [SerializeField]
    private UIPanel panel;

    [SerializeField]
    private UILabel enchantPriceLabel;

    [SerializeField]
    private TutorialContent[] contents;

    #endregion Serialize Variables

    private TutorialContent current = null;

    private int index = 0;

    private LobbyUI_CharacterMenu characterMenu = null;

    private LobbyUI_CharacterMenu_Detail_Popup detailPopUp = null;

    private LobbyUI_CharacterMenu_Character_Enchant_Popup enchantPopUp = null;

    private LobbyUI_CharacterMenu_Enchant_Result_Popup enchantResultPopUp = null;

    private WebResponse.ResponseData response = null;

    #region MonoBehaviour
    /// <summary>
    /// 초기 동작
    /// </summary>
    private void Awake()
    {
        // All contents start hidden, so only the one Execute picks is visible; the loop variable
        // shadows the index field, which stays 0.
        for(int index = 0; index < contents.Length; index++)
        {
            contents[index].Visible = false;
        }

        // Keys are content indexes, so content 0 gets one page of text and content 7 another.
        scriptTextList.Add(0, new List<string>() { SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_16") });

        scriptTextList.Add(7, new List<string>() { SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_17") });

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
        // Hides the content being left before the new one at index is shown.
        if(current)
        {
            current.Visible = false;
        }
        current = contents[index];
        current.Visible = true;
        

        // A Data matching none of the three types is shown but gets no click handling.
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

    #endregion

    #region Executtion Command

    /// <summary>
    /// 스크립트 실행
    /// </summary>
    /// <param name="target"></param>
    private void ExecuteScript(TutorialScript target)
    {
        // A script content with no entry keyed to its index keeps whatever text its label already
        // has.
        if(scriptTextList.ContainsKey(index))
        {
            target.SetScript(scriptTextList[index]);
        }
        
        target.ClickCallback = () =>
        {
            if(!target.IsActive)
            {
                // TutorialScript calls back only on a click after its last page, when the
                // typewriter has stopped, so this check normally passes.
                NextContent();
            }
        };
    }

    /// <summary>
    /// 액션 실행
    /// </summary>
    /// <param name="target"></param>
    private void ExecuteAction(TutorialAction target)
    {
        target.ClickCallback = () =>
        {
            // The step is chosen by index at click time. Action contents are expected at 1 to 6
            // and 8; a click on any other index does nothing.
            switch(index)
            {
                case 1:
                    current.Visible = false;
                    // The callback is set before opening the menu so the controller that opens is
                    // captured. This step advances only when the menu reports back, and its
                    // content stays hidden meanwhile.
                    TutorialManager.Instance.Callback = (controller) =>
                    {
                        characterMenu = controller as LobbyUI_CharacterMenu;
                        NextContent();
                    };
                    LobbySceneController.Instance.OnCharacterMenuClick();
                    break;


                case 2:
                    TutorialManager.Instance.Callback = (controller) =>
                    {
                        detailPopUp = controller as LobbyUI_CharacterMenu_Detail_Popup;
                    };
                    // Steps 2 to 4 register the callback and trigger the popup, then advance at
                    // once without waiting for the callback.
                    characterMenu.OnCharacterTutorialClick(0);
                    NextContent();
                    break;

                case 3:
                    TutorialManager.Instance.Callback = (controller) =>
                    {
                        enchantPopUp = controller as LobbyUI_CharacterMenu_Character_Enchant_Popup;
                    };
                    detailPopUp.OnClickCharacterInfoEnchactButton();
                    NextContent();
                    break;

                case 4:
                    // The enchant popup reports its price through ValueCallback, which is copied
                    // into the tutorial's own label.
                    TutorialManager.Instance.ValueCallback = (price) =>
                    {
                        this.enchantPriceLabel.text = price.ToString();
                    };
                    enchantPopUp.OnCharacterTutorialClick();
                    NextContent();
                    break;

                case 5:
                    // All NGUI input is blocked while the enchant request and its presentation
                    // run. A failed response restores input and re-shows this content so the user
                    // can tap again. A successful one is kept for Finished.
                    UICamera.ignoreAllEvents = true;
                    current.Visible = false;
                    TutorialManager.Instance.ResponseCallback = (response, controller) =>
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

                    TutorialManager.Instance.Callback = (controller) =>
                    {
                        enchantResultPopUp = controller as LobbyUI_CharacterMenu_Enchant_Result_Popup;
                    };

                    // Input returns and the tutorial advances only when the enchant presentation
                    // ends.
                    TutorialManager.Instance.PerformanceFinishedCallback = (controller) => 
                    {
                        UICamera.ignoreAllEvents = false;
                        NextContent();
                    };
                    enchantPopUp.OnTutorialEnchantClick();
                    break;

                case 6:
                    enchantResultPopUp.OnCharacterComposeResultPopupCloseClick();
                    NextContent();
                    break;
                // Index 7 has no case here; it is covered by the script text keyed 7 in Awake.
                case 8:
                    enchantPopUp.OnCharacterEnchantPopupCloseClick();
                    NextContent();
                    break;
                    
            }
        };
    }

    /// <summary>
    /// 스크립트 실행
    /// </summary>
    /// <param name="target"></param>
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
    /// 다음 콘텐츠
    /// </summary>
    private void NextContent()
    {
        // Pre-increment: with 9 contents, a call at index 8 makes it 9, which is not below 9, so
        // the tutorial finishes.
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
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);

        // response is the reply stored in step 5, or null if no successful reply came. The
        // tutorial is marked finished only after the reward flow calls back.
        TutorialManager.Instance.ShowReward(response, () =>
        {
            TutorialManager.Instance.Finished(true);
        });
    }
    #endregion
}
