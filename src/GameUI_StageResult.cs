/*
 * Builds the end-of-stage result screen. Init reads the local user's star count from the result
 * and, outside replays, stores the reward and star counts on the app manager before calling
 * ShowUI. ShowUI moves the first player's 3D character into the model slot, plays a happy or sad
 * animation, and fills the labels and fail text. It then starts a coroutine that fills the reward
 * list, reveals the stars one by one, stamps newly earned rewards and finally shows the buttons.
 * Star and reward display both compare row indexes with getStar and the app manager's
 * stageStar_lastTime, so rewards below the previous result appear as already owned in gray.
 */
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public sealed class GameUI_StageResult : ViewController
{
    /// <summary>
    /// Widgets used only when the stage is lost; ShowWinCondition toggles rootObj and fills the
    /// three labels.
    /// </summary>
    [System.Serializable]
    public struct UIOnFail
    {
        public GameObject rootObj;

        public UILabel winCondition;
        public UILabel winCondition2;
        public UILabel winTip;
    }
    /// <summary>
    /// One reward row per star tier; in ShowStageRewardList indexes 0, 1 and 2 map to the one-,
    /// two- and three-star rewards of the mode.
    /// </summary>
    [System.Serializable]
    public struct UIStageReward
    {
        public GameObject rootObj;
        public Animation ani;

        public UITexture iconRewardItem;
        public UISprite iconOwned;
        public UILabel getCondition;
        public UILabel turn;
        public UILabel itemName;
        public UILabel itemCount;
    }
    [System.Serializable]
    public struct UIStar
    {
        public GameObject starImg;
        public Animation ani;
    }
    public UILabel chapterTxt;
    public UILabel playedTurn;
    public UILabel playedTurnCount;
    public UILabel tipGetReward;
    public UILabel rewardTxt;
    public GameObject RewardWindow;
    public GameObject GO_CharacterModel;
    /// <summary>
    /// Star icons revealed in list order by ShowClearStars; only the first getStar entries become
    /// visible.
    /// </summary>
    public List<UIStar> stars;
    public List<UIStageReward> stageRewardList;
    public UIOnFail uiOnFail;
    public UIGrid btnGrid;
    public UIButton m_ReTryBtn;
    public UIButton m_OkBtn;
    public UIButton m_NextBtn;

    /// <summary>
    /// Widened to 76 in Init for any language setting other than 0.
    /// </summary>
    [SerializeField]
    private UISprite[] decoLine;


    private StoryResultInfo resultInfo = null;
    /// <summary>
    /// Stars earned by the local user, copied from the result in Init; both the star reveal and the
    /// reward stamping compare indexes against it.
    /// </summary>
    private int getStar;
    private const int CLEAR = 1;
    private const int NOT_CLEAR = 0;
    private CGameModeInfoBase ModeInfo;
    /// <summary>
    /// The first player's own game object, reparented under GO_CharacterModel for the result
    /// screen.
    /// </summary>
    private GameObject GO_3dCharacter = null;

    /// <summary>
    /// Mirrors the result's IsWin and is set in Init.
    /// </summary>
    public bool IsCleard { get; private set; }

    /// <summary>
    /// Must run before anything else here, because ShowUI and its coroutines read getStar and
    /// ModeInfo set in this method.
    /// </summary>
    public void Init(StoryResultInfo resultInfo)
    {
        IsCleard = resultInfo.IsWin;

        ModeInfo = SingletonGO<AppMGR>.Instance.ModeInfo;

        this.resultInfo = resultInfo;

        {
            // Picks the result entry whose UserId matches the logged-in account; its GetStar
            // becomes getStar.
            StoryResultInfo.UserInfo myData = resultInfo.userInfoList.Find(item => item.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId);
            getStar = myData.GetStar;
            // A replay leaves the app manager's reward and star counts untouched; only a live
            // result updates them.
            if (!GameClient.Instance.ReplayMode)
            {
                SingletonGO<AppMGR>.Instance.RewardCount = resultInfo.rewardInfoList.Count;
                SingletonGO<AppMGR>.Instance.StarCount = getStar;
            }
        }

        ShowUI(resultInfo.IsWin);

        if(AppSettings.Instance.CurrentLanguage != 0)
        {
            for (int i = 0; i < decoLine.Length; ++i)
            {
                decoLine[i].width = 76;
            }
        }
    }

    /// <summary>
    /// Uses players[0] throughout, so at least one player must exist in the game controller.
    /// </summary>
    public void ShowUI(bool cleared)
    {
        List<CPlayer> players = GameController.Instance.Players;

        GameObject changeChar = players[0].CharChangeByNPC;
        this.GO_3dCharacter = players[0].gameObject;
        // Zero local position and unit scale under GO_CharacterModel place the character at the
        // model slot wherever it stood on the board.
        GO_3dCharacter.transform.parent = GO_CharacterModel.transform;
        GO_3dCharacter.transform.localPosition = Vector3.zero;
        GO_3dCharacter.transform.localScale = Vector3.one;
        GO_3dCharacter.SetActive(true);


        Animation anim = GO_3dCharacter.GetComponent<Animation>();
        // Cross-fades over 0.2 seconds into happy on a clear or sad on a fail, then queues idle to
        // follow when that clip finishes.
        anim.CrossFade(cleared ? "happy" : "sad", 0.2f);
        anim.CrossFadeQueued("idle", 0.2f);

        // An NPC model swapped onto the player gets SkipEvent set and all its animation effects
        // turned off, and the same is done for the character itself below.
        if (changeChar != null)
        {
            EffectSpawnByAnimation effectSpawnByAnimationNpc = changeChar.GetComponent<EffectSpawnByAnimation>();
            if (effectSpawnByAnimationNpc != null)
            {
                effectSpawnByAnimationNpc.SkipEvent = true;
                effectSpawnByAnimationNpc.TurnOffAll();
            }
        }
        // The grade effect is recycled with no delay.
        if(players[0].Fx_NPCGrade != null)
        {
            GameObjectExtensions.Recycle(players[0].Fx_NPCGrade, 0.0f);
        }

        EffectSpawnByAnimation effectSpawnByAnimation = GO_3dCharacter.GetComponent<EffectSpawnByAnimation>();
        if (effectSpawnByAnimation != null)
        {
            effectSpawnByAnimation.SkipEvent = true;
            effectSpawnByAnimation.TurnOffAll();
        }

        // GetComponentsInChildren includes the root, so the character and every child are moved to
        // the UI layer.
        Transform[] childList = GO_3dCharacter.GetComponentsInChildren<Transform>();
        foreach (Transform child in childList)
            child.gameObject.layer = LayerMask.NameToLayer("UI");
        
        SetLabel(cleared);
        ShowWinCondition(cleared);
        // The animated part runs as a coroutine so stars and stamps can appear over time.
        StartCoroutine(coShowResultAni(cleared));
    }

    /// <summary>
    /// Chapter text is set only when a mode info exists; the turn label shows TurnCurCount + 1, so
    /// a count of 9 displays 10.
    /// </summary>
    private void SetLabel(bool cleared)
    {
        CGameModeInfoBase modeInfo = SingletonGO<AppMGR>.Instance.ModeInfo;
        if (modeInfo != null)
            chapterTxt.text = "_CHAPTER" + modeInfo.StageOrder;
        playedTurnCount.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 118), GameController.Instance.TurnCurCount + 1);

        // On a fail the reward tip is hidden; on a clear its state is left as it was.
        if (!cleared)
            tipGetReward.gameObject.SetActive(false);
    }

    /// <summary>
    /// On a fail the panel shows the stage's win-condition text formatted with the settings' turn
    /// limit, plus its tip; without ModeInfo the panel is shown with its labels unchanged.
    /// </summary>
    private void ShowWinCondition(bool cleared)
    {
        if (cleared)
        {
            uiOnFail.rootObj.SetActive(false);
        }
        else
        {
            uiOnFail.rootObj.SetActive(true);

            if (ModeInfo != null)
            {
                CStoryModeInfo storyModeInfo = SingletonGO<TableMGR>.Instance.GetStoryModeInfoByStageId(ModeInfo.StageIDX);

                uiOnFail.winCondition.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(storyModeInfo.WinTx), SingletonGO<AppMGR>.Instance.SettingInfo.LimitOfTurns);
                uiOnFail.winCondition2.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(storyModeInfo.WinTx), SingletonGO<AppMGR>.Instance.SettingInfo.LimitOfTurns);
                uiOnFail.winTip.text = SingletonGO<StrMGR>.Instance.GetString(storyModeInfo.TipTx);
            }
        }
    }


    /// <summary>
    /// Order matters here: stars, buttons and the reward window are hidden first, and the reward
    /// rows are filled before any animation so the stamps land on prepared rows. SetButton picks
    /// the visible buttons while the grid is still hidden. Then the stars run, then the stamps, and
    /// only after both does the grid appear and play its tween.
    /// </summary>
    IEnumerator coShowResultAni(bool cleared)
    {
        for (int i = 0; i < stars.Count; ++i) 
            stars[i].starImg.SetActive(false);

        this.btnGrid.gameObject.SetActive(false);
        RewardWindow.SetActive(false);
        
        ShowStageRewardList(cleared);

        SetButton(cleared);
        yield return StartCoroutine(ShowClearStars(cleared));

        yield return StartCoroutine(coShowRewardStampAni(cleared));

        this.btnGrid.gameObject.SetActive(true);        
        DOTweenAnimation DOTweenAni = btnGrid.GetComponent<DOTweenAnimation>();
        DOTweenAni.tween.OnComplete(() =>
        {

        });
        DOTweenAni.DOPlay();
    }

    /// <summary>
    /// Ends at once when no star was earned. Otherwise every entry below getStar is shown and
    /// animated, with a 0.3 second wait after each entry, hidden ones included, so 2 stars out of 3
    /// still take about 0.9 seconds.
    /// </summary>
    IEnumerator ShowClearStars(bool cleared)
    {
        if (getStar <= 0)
            yield break;
        
        for (int i = 0; i < stars.Count; ++i)
        {
            stars[i].starImg.SetActive(i < getStar);

            if (stars[i].starImg.activeSelf)
                stars[i].ani.Play();

            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Res Item
    /// </summary>
    private void ShowStageRewardList(bool cleared)
    {
        // Rows are filled only on a clear with a non-empty list; otherwise the reward window stays
        // hidden as coShowResultAni left it.
        if (stageRewardList == null || stageRewardList.Count == 0 || !cleared)
            return;

        RewardWindow.SetActive(true);

        for (int i = 0; i < stageRewardList.Count; ++i)
        {
            // Clears every owned mark first so each row starts unstamped.
            stageRewardList[i].iconOwned.gameObject.SetActive(false);
        }

        for (int i = 0; i < stageRewardList.Count; ++i)
        {
            // Only indexes 0 to 2 are filled, and later rows keep their content. The one-star row
            // shows the settings' turn limit, while the two- and three-star rows use the mode's
            // TwoStarTurns and ThreeStarTurns.
            switch (i)
            {
                case 0:
                    {
                        CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(ModeInfo.OneStarItemIdx);
                        // The icon resource is looked up by the item's Idx, and its IconSpriteName
                        // loads the texture.
                        CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemInfo.Idx);

                        stageRewardList[i].getCondition.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 371), SingletonGO<AppMGR>.Instance.SettingInfo.LimitOfTurns.ToString());
                        stageRewardList[i].iconRewardItem.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo.IconSpriteName);
                        stageRewardList[i].itemName.text = SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx);
                        stageRewardList[i].itemCount.text = "x " + ModeInfo.OneStarItemCnt.ToString();
                    }
                    break;
                case 1:
                    {
                        CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(ModeInfo.TwoStarItemIdx);
                        CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemInfo.Idx);

                        stageRewardList[i].getCondition.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 371), ModeInfo.TwoStarTurns.ToString());
                        stageRewardList[i].iconRewardItem.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo.IconSpriteName);
                        stageRewardList[i].itemName.text = SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx);
                        stageRewardList[i].itemCount.text = "x " + ModeInfo.TwoStarItemCnt.ToString();
                    }
                    break;
                case 2:
                    {
                        CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(ModeInfo.ThreeStarItemIdx);
                        CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemInfo.Idx);

                        stageRewardList[i].getCondition.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 371), ModeInfo.ThreeStarTurns.ToString());
                        stageRewardList[i].iconRewardItem.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo.IconSpriteName);
                        stageRewardList[i].itemName.text = SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx);
                        stageRewardList[i].itemCount.text = "x " + ModeInfo.ThreeStarItemCnt.ToString();
                    }
                    break;
            }
        }

        // Rows below stageStar_lastTime are marked owned in gray. With stageStar_lastTime 1, row 0
        // is gray and rows 1 and 2 are left for coShowRewardStampAni.
        for (int i = 0; i < stageRewardList.Count; ++i)
        {
            if(i < SingletonGO<AppMGR>.Instance.stageStar_lastTime)
            {
                stageRewardList[i].iconOwned.gameObject.SetActive(true);
                stageRewardList[i].iconOwned.color = Color.gray;
            }
            else
            {
                stageRewardList[i].iconOwned.gameObject.SetActive(false);

            }
        }

    }

    /// <summary>
    /// Stamps only rewards earned this time: indexes from stageStar_lastTime up to getStar minus
    /// one, waiting each stamp clip's length before the next. With stageStar_lastTime 1 and getStar
    /// 3, rows 1 and 2 are stamped in turn.
    /// </summary>
    IEnumerator coShowRewardStampAni(bool cleared)
    {
        if (stageRewardList == null || stageRewardList.Count == 0 || !cleared)
            yield break;

        for (int i = 0; i < stageRewardList.Count; ++i)
        {
            if(i >= SingletonGO<AppMGR>.Instance.stageStar_lastTime && i < getStar)
            {
                stageRewardList[i].iconOwned.gameObject.SetActive(true);

                stageRewardList[i].ani.Play();
                yield return new WaitForSeconds(stageRewardList[i].ani.clip.length);
            }
        }
    }

    /// <summary>
    /// Retry and OK are shown in every case; Next appears only on a non-replay clear whose mode has
    /// a next stage, meaning NextStageIDX is not -1. Reposition lays the grid out again after the
    /// visibility changes.
    /// </summary>
    private void SetButton(bool isClear)
    {
        //일반 플레이 결과
        if (!GameClient.Instance.ReplayMode)
        {
            //승리
            if (isClear)
            {
                m_ReTryBtn.gameObject.SetActive(true);
                m_OkBtn.gameObject.SetActive(true);
                m_NextBtn.gameObject.SetActive(SingletonGO<AppMGR>.Instance.ModeInfo.NextStageIDX != -1);
            }
            //패배
            else
            {
                m_ReTryBtn.gameObject.SetActive(true);
                m_OkBtn.gameObject.SetActive(true);
                m_NextBtn.gameObject.SetActive(false);
            }
        }
        //리플레이 결과
        else 
        {
            m_ReTryBtn.gameObject.SetActive(true);
            m_OkBtn.gameObject.SetActive(true);
            m_NextBtn.gameObject.SetActive(false);
        }

        this.btnGrid.Reposition();
    }

    /// <summary>
    /// Blocks input first. A live game reports its result through ResultGame(true) before
    /// restarting, while a replay only calls ReplayGame.
    /// </summary>
    public void onClickStageRetryButton()
    {
        UICamera.ignoreAllEvents = true;
        if (!GameClient.Instance.ReplayMode)
        {
            GameClient.Instance.ResultGame(true);
            SingletonGO<AppMGR>.Instance.ReStartGame();
        }
        else
        {
            SingletonGO<AppMGR>.Instance.ReplayGame();
        }
        
    }

    private bool CheckClover()
    {
        bool result = true;
        if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < 1)
        {
            string _str = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 171);
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(_str);
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Input is blocked while ExitGame runs and is enabled again once it returns.
    /// </summary>
    public void onClickConfirmButton()
    {
        UICamera.ignoreAllEvents = true;

        SingletonGO<AppMGR>.Instance.ExitGame();

        UICamera.ignoreAllEvents = false;
    }

    /// <summary>
    /// Input stays blocked while the result is reported and the next stage starts.
    /// </summary>
    public void onClickNextStageButton()
    {
        UICamera.ignoreAllEvents = true;

        GameClient.Instance.ResultGame(true);
        SingletonGO<AppMGR>.Instance.StartNextStageGame();
    }



}
