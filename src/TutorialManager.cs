using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Newtonsoft.Json.Linq;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary>
/// The tutorial in progress and the hooks the tutorial screens use to follow the lobby: the
/// tutorial popups waiting in line (TutorialPopup, kept by ViewControllerMGR), the lobby screens
/// that open a tutorial the first time they are entered (Enter*), and the one-shot callbacks a
/// tutorial step sets before it presses a button of a real screen.
/// </summary>
[Persistent(true)]
public sealed class TutorialManager : MonoSingleton<TutorialManager>
{
    /// <summary>
    /// A tutorial's number: the number the game server gives it (UserInfo.Tutorial, the
    /// nextTutorial of a TutorialEnd reply) and its place in UserAccount.Tutorials (1-based,
    /// 1 when done). NONE is no tutorial; numbers from END on are past the tutorials.
    /// </summary>
    public enum TutorialType
    {
        NONE = 0,
        ENTER_NAVIGAITON = 1,
        ENTER_STAGE = 2,
        STORY_TUTORIAL = 3,         // the in-game tutorial (TutorialStage)
        ENTER_VERSUS = 4,           // the first 1:1 match
        TUTORIALMAP = 5,            // the first lobby after the in-game tutorial
        OPEN_SOCIAL = 6,            // friends opened (LobbySceneController.OnClickFriendlyMatch)
        VERSUSAI = 7,               // matches against the AI
        OPEN_ADVENTURE = 8,         // adventure opened (its menu and alerts)
        OPEN_CHALLENGE = 9,         // challenge and collabo opened, the last mode the match count opens
        ENTER_DICE = 10,
        ENTER_CHARACTER = 11,
        ENTER_OOPART = 12,
        ENTER_HEROSET = 13,
        ENTER_STORY = 14,
        ENTER_CHALLENGE = 15,
        ENTER_PVP = 16,
        ENTER_SOCIAL = 17,
        OPEN_STORY = 18,            // story opened (LobbySceneController.OnStageMenuClick)
        ENTER_ADVENTURE = 19,
        CHESTFIRST = 20,            // the first reward chest
        TUTORIAL_LOBBY_CHEST = CHESTFIRST,
        END = 21,
    }

    /// <summary>
    /// Lobby menu buttons (LobbySceneController).
    /// </summary>
    public enum MenuType
    {
        DICE,
        DECK,
        BATTLE,
    }

    public TutorialType CurrentTutorial { get; set; }

    /// <summary>
    /// The tutorial the server named next (WebRequest.TutorialEnd); it becomes current when the
    /// lobby opens or when the current one finishes with next set.
    /// </summary>
    public TutorialType NextTutorial { get; set; }

    /// <summary>
    /// Tutorial popups in the order they show; only the front one is visible (ViewControllerMGR).
    /// </summary>
    public Queue<ViewController> TutorialPopup = new Queue<ViewController>();

    /// <summary>
    /// One-shot: the next screen that comes to the top (opened, or shown again when the one above
    /// it closes) is handed to it.
    /// </summary>
    public Action<ViewController> Callback;
    public Action<int> ValueCallback;
    public Action<WebResponse.ResponseData, ViewController> ResponseCallback;
    public Action<ViewController> PerformanceFinishedCallback;
    public Action<bool, ViewController> ResultCallback;
    public Action<MainUI_Reward_Item> RewardCallback;

    /// <summary>
    /// What the go button of the open-icon popup (UITutorialLobbyOpen) does.
    /// </summary>
    public Action ButtonEvent;

    // The lobby modes the open-icon popup still has to show, one card a popup.
    public bool IsCHALLENGECOLLABO;
    public bool IsADVENTURE;
    public bool IsSOCIALOPEN;
    public bool IsSTORY;

    /// <summary>
    /// A tutorial is running (from any scene).
    /// </summary>
    public bool IsTutorial
    {
        get { return CurrentTutorial > TutorialType.NONE && CurrentTutorial < TutorialType.END; }
    }

    private ViewControllerMGR m_ViewControllerMGR;

    /// <summary>
    /// The lobby scene starts: follow its screens and forget the hooks of an earlier visit.
    /// </summary>
    public void EnterLobby()
    {
        ClearCallbacks();
        ButtonEvent = null;
        IsCHALLENGECOLLABO = IsADVENTURE = IsSOCIALOPEN = IsSTORY = false;

        var viewControllerMGR = SingletonGO<ViewControllerMGR>.Instance;
        if (m_ViewControllerMGR != viewControllerMGR)
        {
            if (m_ViewControllerMGR != null)
                m_ViewControllerMGR.OnChangedTopControllerCallBack -= OnChangedTopController;
            viewControllerMGR.OnChangedTopControllerCallBack += OnChangedTopController;
            m_ViewControllerMGR = viewControllerMGR;
        }
    }

    /// <summary>
    /// The lobby's main menu shows: a tutorial the server named next becomes current.
    /// </summary>
    public void OpenLobby()
    {
        if (CurrentTutorial == TutorialType.NONE && NextTutorial != TutorialType.NONE)
        {
            CurrentTutorial = NextTutorial;
            NextTutorial = TutorialType.NONE;
        }
    }

    /// <summary>
    /// Until the first lobby is past (the newbie's in-game tutorial and first match), only the
    /// battle menu opens.
    /// </summary>
    public bool IsMenuOpen(MenuType menuType)
    {
        if (CurrentTutorial >= TutorialType.STORY_TUTORIAL && CurrentTutorial <= TutorialType.TUTORIALMAP)
            return menuType == MenuType.BATTLE;

        return true;
    }

    public void TutorialEnd(int tutorial, UnityAction<WebResponse.ResponseData> callback)
    {
        WebRequest.TutorialEnd(tutorial, callback);
    }

    /// <summary>
    /// The current tutorial is over: its hooks go, and with next the tutorial the server named
    /// next becomes current.
    /// </summary>
    public void Finished(bool next = false)
    {
        ClearCallbacks();
        CurrentTutorial = next ? NextTutorial : TutorialType.NONE;
        NextTutorial = TutorialType.NONE;
    }

    /// <summary>
    /// Shows the reward a tutorial reply carries ("rewards"), then calls onClosed when the reward
    /// screen is confirmed; with no reward, onClosed runs at once.
    /// </summary>
    public void ShowReward(WebResponse.ResponseData response, Action onClosed)
    {
        List<Item> rewards = null;
        if (response != null && response.Success && response.ContainsKey("rewards"))
            rewards = response.Value["rewards"].ToObject<List<Item>>();

        if (rewards == null || rewards.Count == 0)
        {
            if (onClosed != null)
                onClosed();
            return;
        }

        var rewardPopup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)") as MainUI_Reward_Item;
        if (rewardPopup == null)
        {
            if (onClosed != null)
                onClosed();
            return;
        }

        RewardCallback = (popup) =>
        {
            if (onClosed != null)
                onClosed();
        };
        rewardPopup.InitItemReward(rewards, 1);
    }

    /// <summary>
    /// The enchant result shows: the step waiting on the enchant goes on.
    /// </summary>
    public void SuccesEnchant()
    {
        var callback = PerformanceFinishedCallback;
        PerformanceFinishedCallback = null;
        if (callback != null)
            callback(ViewControllerMGR.TopViewController);
    }

    public void EnterDice()
    {
        ShowLobbyTutorial(TutorialType.ENTER_DICE, PrefabAssets.UiTutorialOutDice, Pages(1, 1));
    }

    public void EnterCharacter()
    {
        ShowLobbyTutorial(TutorialType.ENTER_CHARACTER, PrefabAssets.UiTutorialOutLobbyCharacter, Pages(1, 6));
    }

    public void EnterOopart()
    {
        ShowLobbyTutorial(TutorialType.ENTER_OOPART, PrefabAssets.UiTutorialOutLobbyOoparts, Pages(1, 3));
    }

    public void EnterHeroSet()
    {
        ShowLobbyTutorial(TutorialType.ENTER_HEROSET, PrefabAssets.UiTutorialOutLobbyHeroManage, Pages(1, 4));
    }

    public void EnterStory()
    {
        ShowLobbyTutorial(TutorialType.ENTER_STORY, PrefabAssets.UiTutorialOutStory, Pages(1, 2));
    }

    public void EnterSocial()
    {
        ShowLobbyTutorial(TutorialType.ENTER_SOCIAL, PrefabAssets.UiTutorialOutSocial, Pages(1, 2));
    }

    public void EnterChallenge()
    {
        ShowLobbyTutorial(TutorialType.ENTER_CHALLENGE, PrefabAssets.UiTutorialOutChallenge, Pages(1, 2));
    }

    public void EnterAdventure()
    {
        ShowLobbyTutorial(TutorialType.ENTER_ADVENTURE, PrefabAssets.UiTutorialOutAdventure, Pages(1, 4));
    }

    /// <summary>
    /// The PvP menu: three pages pointing at its modes; the popup's start button starts a match
    /// with onClickStartGame.
    /// </summary>
    public void EnterPvp(UnityAction onClickStartGame)
    {
        var pages = new List<int> { (int)TutorialTypeEnum.TypeC, (int)TutorialTypeEnum.TypeC, (int)TutorialTypeEnum.TypeC };
        var popup = ShowLobbyTutorial(TutorialType.ENTER_PVP, PrefabAssets.UiTutorialOutPvP, null) as UITutorialLobbyPvp;
        if (popup != null)
            popup.SetType(pages, pages.Count, onClickStartGame);
    }

    /// <summary>
    /// The match count opened friends: the server records it (the friends menu checks the
    /// record), then the open-icon popup shows its card.
    /// </summary>
    public void StartArenaOne()
    {
        OpenMode(TutorialType.OPEN_SOCIAL, () => IsSOCIALOPEN = true);
    }

    public void OpenStory()
    {
        OpenMode(TutorialType.OPEN_STORY, () => IsSTORY = true);
    }

    public void OpenChallenge()
    {
        OpenMode(TutorialType.OPEN_CHALLENGE, () => IsCHALLENGECOLLABO = true);
    }

    /// <summary>
    /// The black market (hidden shop) opened this week: with 1 the player is told so.
    /// </summary>
    public void BlackMarketStateOpen(int state)
    {
        if (state == 1)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, TXOUTGAMEUI.OUT_SHOP_BLACKMARKET_OPEN_TEXT1));
        }
    }

    /// <summary>
    /// Friends of the player's social account who joined the game: the join popup
    /// (MainUI_SnsFriendJoin) names them one after another.
    /// </summary>
    public void SNSFriendPopUp(List<SNSPopUp> friends)
    {
        if (friends == null || friends.Count == 0)
            return;

        var popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "MainUI_SnsFriendJoin", SingletonGO<CamMGR>.Instance.GetDepth100()) as MainUI_SnsFriendJoin;
        if (popup != null)
            popup.SetOpen(friends);
    }

    private void OnChangedTopController(ViewController viewController)
    {
        var callback = Callback;
        Callback = null;
        if (callback != null)
            callback(viewController);
    }

    private void ClearCallbacks()
    {
        Callback = null;
        ValueCallback = null;
        ResponseCallback = null;
        PerformanceFinishedCallback = null;
        ResultCallback = null;
        RewardCallback = null;
    }

    /// <summary>
    /// Page types of a lobby tutorial popup: the notice page (TypeA), then one comment page
    /// (TypeB) per comment.
    /// </summary>
    private static List<int> Pages(int notices, int comments)
    {
        var pages = new List<int>();
        for (int i = 0; i < notices; i++)
            pages.Add((int)TutorialTypeEnum.TypeA);
        for (int i = 0; i < comments; i++)
            pages.Add((int)TutorialTypeEnum.TypeB);
        return pages;
    }

    /// <summary>
    /// Opens the popup of a lobby screen's tutorial the first time the screen is entered (the
    /// tutorial is not done and no other one runs); it becomes the current tutorial, and the
    /// popup's last page ends it (UITutorial.Finish).
    /// </summary>
    private UITutorial ShowLobbyTutorial(TutorialType tutorial, string prefabName, List<int> pages)
    {
        if (CurrentTutorial != TutorialType.NONE && CurrentTutorial != tutorial)
            return null;
        if (SingletonGO<UserAccount>.Instance.GetTutorial((int)tutorial) != 0)
            return null;

        CurrentTutorial = tutorial;
        var popup = SingletonGO<ViewControllerMGR>.Instance.CreateViewControllerManual(AssetBundlePathes.Ui_Prefab_Tutorial, prefabName, SingletonGO<CamMGR>.Instance.GetDepth100()) as UITutorial;
        if (popup != null && pages != null)
            popup.SetType(pages, pages.Count);
        return popup;
    }

    // Mode openings sent to the server and not answered yet (the lobby polls while they are).
    private List<TutorialType> m_Opening = new List<TutorialType>();

    /// <summary>
    /// A lobby mode opens once: the first time, the server records it, then the mode's card
    /// (raised by raiseCard) shows in the open-icon popup.
    /// </summary>
    private void OpenMode(TutorialType tutorial, Action raiseCard)
    {
        if (m_Opening.Contains(tutorial) || SingletonGO<UserAccount>.Instance.GetTutorial((int)tutorial) != 0)
            return;

        m_Opening.Add(tutorial);
        TutorialEnd((int)tutorial, (response) =>
        {
            m_Opening.Remove(tutorial);
            if (!response.Success)
                return;

            SingletonGO<UserAccount>.Instance.SetTutorial((int)tutorial, 1);
            raiseCard();
            ShowOpenIcon();
        });
    }

    private void ShowOpenIcon()
    {
        var popup = SingletonGO<ViewControllerMGR>.Instance.CreateViewControllerManual(AssetBundlePathes.Ui_Prefab_Tutorial, PrefabAssets.UiTutorialOutOpenIcon, SingletonGO<CamMGR>.Instance.GetDepth100()) as UITutorial;
        if (popup != null)
            popup.SetType(new List<int> { (int)TutorialTypeEnum.TypeE }, 1);
    }
}
