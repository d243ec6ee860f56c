/*
 * Runs the lobby guide screen, a menu of buttons that either link to guide pages or replay the
 * in-game tutorial. Start hides the replay button when the in-game tutorial is turned off. The
 * lobby top menu is kept three depth steps below this panel, and raised to two below while the
 * replay confirmation popup is open. Confirming the replay loads the tutorial scene
 * asynchronously. A coroutine then drives a loading screen and releases scene activation once
 * loading has stalled at its ready point.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityHelper;
using dalmeTra.BlueMarbleM.Client.UI;

public sealed class LobbyUI_Guide : ViewController
{
    bool isUseTutorialStage;
    void Start()
    {
        // Places the top menu just under this view, so a panel at depth 10 puts the menu at 7.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth -3);
        isUseTutorialStage = true;
        // From here on, the app-wide setting decides whether the replay button and guide index 0
        // do anything.
        isUseTutorialStage = AppMGR.Instance.UseInGameTutorial;
        if (!isUseTutorialStage) 
        {
            GameObject obj= GameObjectExtensions.FindFromName(this.gameObject, "btn_repeat_tutorial");
            if (obj != null)
            {
                obj.SetActive(false);
                UIScrollView sv =  GameObjectExtensions.FindFromName(this.gameObject, "scroll_view(setting)").GetComponent<UIScrollView>();
                // Called only when the button was found and hidden, so the scroll view's layout
                // fits the shorter list.
                sv.ResetPosition();
            }
        }
    }

    public override void OnResume()
    {
        // Restores the depth offset of minus 3, which may have been changed to minus 2 while the
        // replay popup was shown.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth -3);
    }

    public override void CreateContents()
    {
        this.AllowBackKey = true;
        MonoSingleton<AnalyticsManager>.Instance.GuidePopUp();
    }

    protected override void BackButton()
    {
        if (AllowBackKey)
        {
            // Back key handling is ignored unless AllowBackKey is set, which CreateContents does.
            ViewControllerMGR.Instance.RemoveViewController(this, true);
        }
    }

    private IEnumerator ProgressLoadScene(AsyncOperation operation)
    {
        // The today's-map loading screen is used only for PvP mode with that map system enabled;
        // every other case uses the regular loading screen.
        if (AppMGR.Instance.UseTodaysMapSystem && AppMGR.Instance.GameMode == GameController.GameMode.Pvp)
            yield return ProgressLoadingTodaysMap(operation);
        else
            yield return ProgressLoadingScene(operation);
        // Keeps the loading screen visible for one more second after progress reaches 1.
        yield return new WaitForSeconds(1.0f);

        // Activation is released last; until then Unity holds the new scene back and progress
        // stops near 0.9.
        operation.allowSceneActivation = true;
    }

    private IEnumerator ProgressLoadingTodaysMap(AsyncOperation operation)
    {
        if (operation == null) yield break;
        // Waits frame by frame until the loading screen singleton exists before using it.
        while(UISceneLoadingTodaysMap.Instance == null)
            yield return null;
        UISceneLoadingTodaysMap.Instance.Progress = 0;
        UISceneLoadingTodaysMap.Instance.Open();
        UISceneLoadingTodaysMap.Instance.Play(StrMGR.Instance.GetString(Category.OUTGAMEUI, 684));
        UISceneLoadingTodaysMap.Instance.Progress = 0;
        while (!operation.isDone)
        {
            UISceneLoadingTodaysMap.Instance.Progress = operation.progress;
            // Unity reports progress 0.9 and never isDone while activation is held, so without
            // this break the loop would not end.
            if (operation.progress >= 0.9f)
            {
                break;
            }
            yield return null;
        }
        UISceneLoadingTodaysMap.Instance.Progress = 1;
    }

    private IEnumerator ProgressLoadingScene(AsyncOperation operation)
    {
        if (operation == null) yield break;
        // Same wait as the today's-map variant, but for the regular loading screen.
        while(UISceneLoading.Instance == null)
            yield return null;
        UISceneLoading.Instance.Progress = 0;
        UISceneLoading.Instance.Open();
        UISceneLoading.Instance.Play(StrMGR.Instance.GetString(Category.OUTGAMEUI, 684));
        UISceneLoading.Instance.Progress = 0;
        while (!operation.isDone)
        {
            UISceneLoading.Instance.Progress = operation.progress;
            // Breaks at 0.9 for the same reason: isDone stays false until activation is allowed.
            if (operation.progress >= 0.9f)
            {
                break;
            }
            yield return null;
        }
        UISceneLoading.Instance.Progress = 1;
    }

    static UI_CommonPopup.DelCancel chm;

    /// <summary>
    /// Idx comes from the guide buttons: 0 replays the tutorial, 1 to 12 open named links, and any
    /// other value does nothing.
    /// </summary>
    public void OnClickGoLinkGuide(int Idx)
    {
        switch(Idx)
        {
            // 튜토리얼 다시 보기
            case 0:
                // Replay is ignored when the in-game tutorial is off, matching the button hidden
                // in Start.
                if(!isUseTutorialStage)
                    return;

                // Runs only if the player confirms the popup; it starts the tutorial scene load
                // and hands the operation to the progress coroutine.
                UI_CommonPopup.DelOk ch = delegate()
                {
                     AsyncOperation operation = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadSceneAsyncFromFile(Utility.CombinePath( "scene", "ingametutorial_origin"), "InGameTutorial_origin", false);
                      StartCoroutine(ProgressLoadScene(operation));
                };
                // Cancelling just closes the popup with no further action.
                UI_CommonPopup.DelCancel cha = delegate()
                {
                };
                
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626),
                                                                             SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 627),
                                                                             ch,
                                                                             cha);

                // Raises the top menu one step while the confirmation popup is open.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth -2);
                break;
            // 자유대전
            case 1:
                ComUtils.ExecuteLink("GUIDE_POP_PVP");
                break;
            // 미궁도전
            case 2:
                ComUtils.ExecuteLink("GUIDE_POP_CHALLENGE");
                break;
            //스토리 모드
            case 3:
                ComUtils.ExecuteLink("GUIDE_POP_STORY");
                break;
            // 소셜 모드
            case 4:
                ComUtils.ExecuteLink("GUIDE_POP_SOCIAL");
                break;
            // 탐험 모드
            case 5:
                ComUtils.ExecuteLink("GUIDE_POP_EXPLOR");
                break;
            // 캐릭터
            case 6:
                ComUtils.ExecuteLink("GUIDE_POP_DECK_CHAR");
                break;
            
            // 가이로스
            case 7:
                ComUtils.ExecuteLink("GUIDE_POP_HERO");
                break;
            // 오파츠
            case 8:
                ComUtils.ExecuteLink("GUIDE_POP_DECK_OOPARTS");
                break;
            // 주사위
            case 9:
                ComUtils.ExecuteLink("GUIDE_POP_DICE");
                break;
            // 상점
            case 10:
                ComUtils.ExecuteLink("GUIDE_POP_SHOP");
                break;
            // 설정
            case 11:
                ComUtils.ExecuteLink("GUIDE_POP_SETTING");
                break;
            // 일일 임무
            case 12:
                ComUtils.ExecuteLink("GUIDE_POP_MISSION");
                break;
        }
    }
}
