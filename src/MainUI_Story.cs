/*
 * Drives the story-mode screen. It builds a recycled list of chapter books from the chapter table
 * and the server's per-chapter progress, then lets the player open one book, choose one of its
 * five stage tabs and start that stage. The SetUserStageList slot callback records unlocked books
 * in the parallel lists m_ActiveChapterIdx and m_ActiveObj, and stores each chapter's zero-padded
 * star counts in DicStarCount; OnBookClick, coBookOpen and SetBookOpen read these back. coBookOpen
 * switches on a stage tab, whose onChange handler runs SetBookOpen, and then waits for the
 * IsListEnd flag that SetBookOpen raises. Input stays blocked through UICamera.ignoreAllEvents,
 * AllowBackKey and the m_DisableWhileAniPlaying panel while animations run, and Update lifts the
 * block once every WhileAniPlayingDisable wait has ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public sealed class MainUI_Story : ViewController
{
    /// <summary>
    /// Start button for the selected stage. It is hidden by Open, by locked or unreachable stages,
    /// and while a stage-start request is pending; it is shown again when that request or the game
    /// connection fails.
    /// </summary>
    [SerializeField]
    private GameObject startButton;

    public GameObject m_BG;

    public UILabel m_TitleLbl;

    /// <summary>
    /// Recycled book list. Slots are reused, so the initialize callback can run again on the same
    /// book object; that is why handlers on it are cleared before new ones are added.
    /// </summary>
    public UIRecycleListScroll m_BookListScroll;

    /// <summary>
    /// Page shown while a book is open. BackButton checks whether it is active to decide between
    /// closing the book and leaving the screen.
    /// </summary>
    public GameObject GO_ChapterBookPopUP;

    public GameObject closeButton;

    public GameObject WarningStart;

    public UILabel m_warningLabel;

    /// <summary>
    /// Input-blocking panel. Its active state also works as a busy flag: OnBookClick and BackButton
    /// ignore the player while it is on.
    /// </summary>
    public UIPanel m_DisableWhileAniPlaying;

    /// <summary>
    /// CreateContents rebuilds the book list only while this is true. Open sets it after the first
    /// successful story response.
    /// </summary>
    public bool IsEnterFromLobby;

    /// <summary>
    /// Book currently lifted out of the list, or null when none is open. coBookClose sets it back
    /// to null.
    /// </summary>
    private UIStoryDisplayInfo m_SelectBook;

    /// <summary>
    /// Local position of the selected book inside the list panel, so coBookClose can tween it back
    /// to that spot.
    /// </summary>
    private Vector3 m_SelectBookPos;

    /// <summary>
    /// Stage row chosen by the last SetBookOpen call. onClickGameStart and its response read the
    /// chapter and stage from it.
    /// </summary>
    private CGameModeInfoBase SelectModeInfo;

    private bool IsBookOpen;

    /// <summary>
    /// Server progress, one entry per chapter. Each successful story response replaces the whole
    /// list.
    /// </summary>
    private List<StoryActive> m_StoryActive;

    /// <summary>
    /// Parallel to m_ActiveObj: position i holds the chapter id of the book at position i there.
    /// Both lists grow each time an unlocked slot is initialized, and both are cleared together
    /// before a rebuild.
    /// </summary>
    private List<int> m_ActiveChapterIdx = new List<int>();

    private List<UIStoryDisplayInfo> m_ActiveObj = new List<UIStoryDisplayInfo>();

    /// <summary>
    /// Maps chapter id to five star counts, one per stage position 0..4, padded with zeros when the
    /// server reports fewer stages.
    /// </summary>
    private Dictionary<int, List<int>> DicStarCount = new Dictionary<int, List<int>>();

    private int[,] StarCount;

    /// <summary>
    /// Chapter id of the chapter the server marks Playing. coBookOpen opens that book on LastStage.
    /// </summary>
    private int LastChapter;

    /// <summary>
    /// Position of the first stage marked Playing in LastChapter. It keeps its earlier value if no
    /// stage in that chapter is marked.
    /// </summary>
    private int LastStage;

    /// <summary>
    /// Handshake flag. coBookOpen clears it and waits until SetBookOpen sets it, so the book only
    /// moves once its page is filled.
    /// </summary>
    private bool IsListEnd;

    /// <summary>
    /// Number of WhileAniPlayingDisable coroutines still waiting for their animation to finish.
    /// </summary>
    private int waitAnimationCount;

    /// <summary>
    /// Set when any animation wait starts, so Update restores input only after waits have actually
    /// run and not on the very first frame.
    /// </summary>
    private bool animationStart;

    /// <summary>
    /// Clears AllowBackKey first so that a second press cannot start another window change. It
    /// hands DestroyWindow to the lobby controller before asking it to change the window.
    /// </summary>
    public void OnStroyEntryCloseClick()
    {
        if (AllowBackKey)
        {
            AllowBackKey = false;
            LobbySceneController.Instance.m_VoidMethod = DestroyWindow;
            LobbySceneController.Instance.ChangeWindow();
        }
    }

    private void DestroyWindow()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }

    /// <summary>
    /// Clears the alert-skip flag and leaves a "return_story_menu" entry in IntentReturn for
    /// whatever reads this view's return data.
    /// </summary>
    public override void DestroyContents()
    {
        SingletonGO<UserAccount>.Instance.m_AlertSkip = false;
        IntentReturn = new Dictionary<string, object>
        {
            { "return_story_menu", true }
        };
    }

    /// <summary>
    /// Runs whenever the view is built or shown again. The input blocker goes on first, and the
    /// list is rebuilt only when entered from the lobby with no book open.
    /// </summary>
    public override void CreateContents()
    {
        waitAnimationCount = 0;
        animationStart = false;
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(on: true);
        m_DisableWhileAniPlaying.gameObject.SetActive(true);
        m_TitleLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 71);
        if (IsEnterFromLobby && !IsBookOpen)
        {
            m_BookListScroll.gameObject.SetActive(true);
            GO_ChapterBookPopUP.SetActive(false);
            m_ActiveChapterIdx.Clear();
            m_ActiveObj.Clear();
            SetUserStageList();
        }

        // With a book still open, the list is left as it is. The book is reactivated because
        // onClickGameStart hides it, and the blocker is lifted because no spawn animation will run
        // to lift it.
        if (IsBookOpen)
        {
            if (m_SelectBook != null && !m_SelectBook.gameObject.activeSelf)
            {
                m_SelectBook.gameObject.SetActive(true);
            }

            m_DisableWhileAniPlaying.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// On success, replaces the progress data and rebuilds the list. The parallel lists are cleared
    /// together so their indexes stay aligned.
    /// </summary>
    public void ResponseUserStageList(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            WebResponseStory story = WebResponseStory.Create(response);
            m_StoryActive = story.story.current;
            m_ActiveChapterIdx.Clear();
            m_ActiveObj.Clear();
            SetUserStageList();
        }
    }

    /// <summary>
    /// Stores the progress data and hides the start button. The first time, it hides the list,
    /// marks the screen as entered and asks the lobby to play the story tween.
    /// </summary>
    public void Open(WebResponse.ResponseData response)
    {
        if (response.Success)
        {
            startButton.gameObject.SetActive(false);
            WebResponseStory story = WebResponseStory.Create(response);
            m_StoryActive = story.story.current;
            if (!IsEnterFromLobby)
            {
                m_BookListScroll.gameObject.SetActive(false);
                IsEnterFromLobby = true;
                LobbySceneController.Instance.ActionStoryTween(null);
            }
        }
    }

    /// <summary>
    /// Moves the top menu to its root panel depth. If another view controller is on top, this
    /// object switches itself off so it stays hidden underneath.
    /// </summary>
    private void OnEnable()
    {
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(LobbySceneController
            .Instance.m_LobbyUITopMenu.m_RootPanel.depth);
        // The type is compared exactly, so a subclass on top would also cause the screen to hide
        // itself.
        if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(MainUI_Story))
            gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the star table, installs the slot callback and sizes the list to the number of
    /// chapters enabled for the current service target.
    /// </summary>
    private void SetUserStageList()
    {
        DicStarCount.Clear();
        // seq is the slot's data index. The chapter row is read from the chapter table at position
        // seq, and progress is then matched to it by chapter id.
        UIRecycleListScroll.OnInitializeItem onInitializeItem = delegate(UIItemDisplayInfo go, int seq)
        {
            var book = go as UIStoryDisplayInfo;
            book.Index = seq;
            UIUserData userData = book.uIUserData;
            book.bookMark.SetActive(false);
            CStoryChapterInfo chapterInfo = SingletonGO<TableMGR>.Instance.StoryChapterInfoData.Value[seq];
            // Stays 0 when no progress entry matches the chapter id, in which case the first
            // progress entry is used.
            int activeIdx = 0;
            if (chapterInfo != null)
            {
                for (int i = 0; i < m_StoryActive.Count; i++)
                {
                    if (m_StoryActive[i].ChapterIdx == chapterInfo.ChapterIDX)
                    {
                        activeIdx = i;
                        break;
                    }
                }

                if (userData != null)
                {
                    // The chapter id becomes the book's tag. It serves as the click parameter and
                    // the DicStarCount key, while "story_info" holds the stage rows that
                    // SetBookOpen reads back as List<CStoryModeInfo>.
                    userData.m_Tag = chapterInfo.ChapterIDX;
                    userData.SetValue("story_info",
                        SingletonGO<TableMGR>.Instance.GetStoryModeInfoByChapterIdx(chapterInfo.ChapterIDX));
                }

                // One-based number shown on the book: seq 0 shows "1".
                int storyChapterIdx = seq + 1;
                if (book.eventTrigger != null)
                {
                    // Recycled slots still carry the previous book's click handler, so it is
                    // removed before the lock state decides whether a new one is added.
                    book.eventTrigger.onClick.Clear();
                }

                // Opened == 1 marks an unlocked book. This branch reads userData.m_Tag, so
                // unlocked books need their user data component.
                if (m_StoryActive[activeIdx].Opened == 1)
                {
                    m_ActiveChapterIdx.Add(userData.m_Tag);
                    m_ActiveObj.Add(book);
                    if (book.eventTrigger != null)
                    {
                        // The handler is bound to "OnBookClick" by method name with a single int
                        // parameter, the chapter id. Renaming that method without updating the
                        // string stops the book from opening.
                        EventDelegate eventDelegate = new EventDelegate();
                        EventDelegate.Parameter parameter = new EventDelegate.Parameter();
                        eventDelegate.Set(this, "OnBookClick");
                        parameter.value = userData.m_Tag;
                        parameter.expectedType = typeof(int);
                        eventDelegate.parameters[0] = parameter;
                        book.eventTrigger.onClick.Add(eventDelegate);
                    }

                    // Five stage tabs. Giving every tab of a book the chapter id as its toggle
                    // group makes them exclusive, and each tab passes its position j to
                    // SetBookOpen when it changes.
                    for (int j = 0; j < 5; j++)
                    {
                        if (book.chapters[j] != null)
                        {
                            book.chapters[j].group = chapterInfo.ChapterIDX;
                            EventDelegate stageDelegate = new EventDelegate();
                            EventDelegate.Parameter stageParameter = new EventDelegate.Parameter();
                            stageParameter.value = j;
                            stageParameter.expectedType = typeof(int);
                           
                            stageDelegate.Set(this, "SetBookOpen");
                            stageDelegate.parameters[0] = stageParameter;
                            book.chapters[j].onChange.Clear();
                            book.chapters[j].onChange.Add(stageDelegate);
                            // The tab's trigger plays the book-open sound, separately from the
                            // page update bound to onChange.
                            EventDelegate soundDelegate =
                                new EventDelegate(this, "PlaySoundBookOpen");
                            book.chaptersTrigger[j].onClick.Clear();
                            book.chaptersTrigger[j].onClick.Add(soundDelegate);
                        }
                    }

                    CStoryChapterResourceInfo storyResourceInfoByResIdx = SingletonGO<TableMGR>.Instance
                        .GetStoryResourceInfoByResIdx(chapterInfo.ResChapterIdxs);
                    if (storyResourceInfoByResIdx != null)
                    {
                        book.spriteSelect.spriteName = storyResourceInfoByResIdx.HeroImageOn;
                        book.SetMaterial(storyResourceInfoByResIdx.BookBgOn + "_img");
                    }

                    if (book.nameLabel != null)
                    {
                        book.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(chapterInfo.ChapterNameStrIdx);
                    }

                    if (book.levelLabel != null)
                    {
                        book.levelLabel.text = storyChapterIdx.ToString();
                    }

                    // Collects each reported stage's star count and lights the star sprites for
                    // the first five stages. A stage with 2 stars in position 1 lights
                    // Chapter2Stars[0], [1], [3] and [4].
                    List<int> starCounts = new List<int>();
                    for (int k = 0; k < m_StoryActive[activeIdx].Stages.Count; k++)
                    {
                        starCounts.Add(m_StoryActive[activeIdx].Stages[k].StarCount);
                        
                        switch (k)
                        {
                            case 0:
                   
                                for (int s = 0;s < m_StoryActive[activeIdx].Stages[k].StarCount; s++)
                                {
                                    book.Chapter1Stars[s].spriteName = "icon_story_victory_reward_star";
                                    // Each star array has two sets of three sprites, so index s +
                                    // 3 is the matching star in the second set.
                                    book.Chapter1Stars[s + 3].spriteName ="icon_story_victory_reward_star";
                                }
                                break;
                            case 1:
                                for (int s = 0; s < m_StoryActive[activeIdx].Stages[k].StarCount; s++)
                                {
                                    book.Chapter2Stars[s].spriteName = "icon_story_victory_reward_star";
                                    book.Chapter2Stars[s + 3].spriteName ="icon_story_victory_reward_star";
                                }
                                break;
                            case 2:
                                for (int s = 0;s < m_StoryActive[activeIdx].Stages[k].StarCount; s++)
                                {
                                    book.Chapter3Stars[s].spriteName = "icon_story_victory_reward_star";
                                    book.Chapter3Stars[s + 3].spriteName ="icon_story_victory_reward_star";
                                }
                                break;
                            case 3:
                 
                                for (int s = 0; s < m_StoryActive[activeIdx].Stages[k].StarCount; s++)
                                {
                                    book.Chapter4Stars[s].spriteName = "icon_story_victory_reward_star";
                                    book.Chapter4Stars[s + 3].spriteName =
                                        "icon_story_victory_reward_star";
                                }

                                break;
                            case 4:
          
                                for (int s = 0; s < m_StoryActive[activeIdx].Stages[k].StarCount; s++)
                                {
                                    book.Chapter5Stars[s].spriteName = "icon_story_victory_reward_star";
                                    book.Chapter5Stars[s + 3].spriteName =
                                        "icon_story_victory_reward_star";
                                }

                                break;
                        }
                    }

                    // Pads the row to five entries so that indexes 0..4 in coBookOpen and
                    // SetBookOpen are always present. For example, stars [3, 1, 0] become [3, 1,
                    // 0, 0, 0].
                    if (starCounts.Count < 5)
                    {
                        int padCount = 5 - starCounts.Count;
                        for (int i = 0; i < padCount; i++)
                        {
                            starCounts.Add(0);
                        }
                    }

                    // A slot initialized again replaces the chapter's row; DicStarCount is also
                    // cleared before each list build.
                    DicStarCount[m_StoryActive[activeIdx].ChapterIdx] = starCounts;
                    // Playing == 1 marks the chapter in progress: it shows the bookmark and
                    // records LastChapter and LastStage for coBookOpen.
                    if (m_StoryActive[activeIdx].Playing == 1)
                    {
                        book.bookMark.SetActive(true);
                        for (int stagePos = 0; stagePos < m_StoryActive[activeIdx].Stages.Count; stagePos++)
                        {
                            if (m_StoryActive[activeIdx].Stages[stagePos].Playing == 1)
                            {
                                LastStage = stagePos;
                                break;
                            }
                        }

                        LastChapter = m_StoryActive[activeIdx].ChapterIdx;
                    }
                }
                else
                {
                    // Locked book: shows the off artwork, a grey name and font, and a label built
                    // from the open-mission text with Aparam plus the mission count.
                    CStoryChapterResourceInfo storyResourceInfoByResIdx = SingletonGO<TableMGR>.Instance.GetStoryResourceInfoByResIdx(chapterInfo.ResChapterIdxs);
                    if (storyResourceInfoByResIdx != null)
                    {
                        book.spriteSelect.spriteName = storyResourceInfoByResIdx.HeroImageOff;
                        book.SetMaterial(storyResourceInfoByResIdx.BookBgOff + "_img");
                        book.wearSprite.gameObject.SetActive(true);
                        book.wearLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(chapterInfo.OpenMissionIDX), chapterInfo.Aparam.ToString()) + "\n" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 2), m_StoryActive[activeIdx].MissionCount);
                    }

                    if (book.nameLabel != null)
                    {
                        book.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(chapterInfo.ChapterNameStrIdx);
                        book.nameLabel.color = Color.gray;
                    }

                    if (book.levelLabel != null)
                    {
                        book.levelLabel.bitmapFont = book.m_FontGray;
                        book.levelLabel.text = storyChapterIdx.ToString();
                    }
                }

                // Collapsed state: the inner colliders are disabled and the root collider takes
                // the click for the whole book. coBookOpen reverses this.
                if (book.transform.childCount > 0)
                {
                    for (int i = 0; i < book.colliders.Length;i++)
                    {
                        book.colliders[i].enabled = false;
                    }
                    book.rootCollider.enabled = true;
                }

                // Each initialized slot plays its spawn animation and adds one animation wait,
                // which keeps input blocked until every spawn animation has finished.
                book.moveObj.Play("book_spawn");
                StartCoroutine(WhileAniPlayingDisable(book.moveObj));
            }
        };
        m_BookListScroll.onInitializeItem = onInitializeItem;
        // Only chapters whose on/off flag is set for the current service target are counted.
        List<CStoryChapterInfo> enabledChapters = SingletonGO<TableMGR>.Instance.StoryChapterInfoData.Value
            .FindAll((CStoryChapterInfo item) => item.GetOnOff(AppSettings.Instance.ServiceTarget)
            );
        m_BookListScroll.Init(enabledChapters.Count, true);
        // Tutorial and live-operation popup hooks run after the list has been configured.
        UnityHelper.MonoSingleton<TutorialManager>.Instance.EnterStory();
        UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkStory);
    }

    /// <summary>
    /// Opens the first unlocked book recorded, so at least one unlocked slot must have been
    /// initialized. Unlike OnBookClick, it does not check the busy panel.
    /// </summary>
    public void OnFirstBookClick()
    {
        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;
        m_TitleLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 72);
        StartCoroutine("coBookOpen", m_ActiveObj[0]);
    }

    /// <summary>
    /// Idx is a chapter id. Books without a star row have not been built as unlocked, so the call
    /// returns at once for them.
    /// </summary>
    public void OnBookClick(int Idx)
    {
        if (!DicStarCount.ContainsKey(Idx))
        {
            return;
        }

        int i = 0;
        while (i < m_ActiveChapterIdx.Count)
        {
            // Every entry is skipped while the blocker panel is on, so clicks during an animation
            // do nothing. Otherwise only the first matching book opens.
            if (m_ActiveChapterIdx[i] != Idx || m_DisableWhileAniPlaying.gameObject.activeSelf)
            {
                i++;
                continue;
            }

            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            m_TitleLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 72);
            StartCoroutine("coBookOpen", m_ActiveObj[i]);
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.StoryBook();
            break;
        }
    }

    /// <summary>
    /// Lifts a book out of the list and opens it. It sets the colliders for the open state,
    /// remembers the return position and switches on one stage tab, which fills the page through
    /// SetBookOpen.
    /// </summary>
    private IEnumerator coBookOpen(UIStoryDisplayInfo go)
    {
        if (go.moveObj != null)
        {
            IsListEnd = false;
            m_DisableWhileAniPlaying.gameObject.SetActive(true);
            if (go.transform.childCount > 0)
            {
                for (int i = 0; i < go.colliders.Length;i++)
                {
                    go.colliders[i].enabled = true;
                }
                go.rootCollider.enabled = false;
            }

            m_SelectBookPos = go.transform.localPosition;
            m_SelectBook = go;
            UIStoryDisplayInfo StoryInfo = m_SelectBook;
            UIUserData userData = m_SelectBook.uIUserData;
            for (int j = 0; j < StoryInfo.chapters.Length;j++)
            {
                // Every tab is turned off first, so that switching one on afterwards counts as a
                // change and fires its handler.
                StoryInfo.chapters[j].Set(false, true);

            }

            int Clear = 0;
            int SelectChapter = userData.m_Tag;
            int LastGameStage = 0;
            if (SingletonGO<AppMGR>.Instance.ModeInfo != null)
            {
                // StageOrder is one-based while tabs are zero-based: StageOrder 3 selects tab 2.
                // The value stays 0 when no game mode has been played.
                LastGameStage = SingletonGO<AppMGR>.Instance.ModeInfo.StageOrder - 1;
            }

            // Counts how many of the five stages have at least one star.
            for (int k = 0; k < 5; k++)
            {
                if (DicStarCount[SelectChapter][k] > 0)
                {
                    Clear++;
                }
            }

            // Tab choice: if all five stages have stars, it uses the last played stage when it
            // belongs to this chapter, otherwise stage 5. If not all are cleared, it uses
            // LastStage in the playing chapter, otherwise stage 1. For example, stars [3, 2, 0, 0,
            // 0] in a chapter that is not playing open tab 0.
            if (Clear == 5)
            {
                if (SingletonGO<AppMGR>.Instance.ModeInfo != null && SingletonGO<AppMGR>.Instance.ModeInfo.ChapterIDX == SelectChapter)
                {
                    StoryInfo.chapters[LastGameStage].value = true;
                }
                else
                {
                    StoryInfo.chapters[4].value = true;
                }

            }
            else if (SelectChapter == LastChapter)
            {
                StoryInfo.chapters[LastStage].value = true;
            }
            else
            {
                StoryInfo.chapters[0].value = true;
            }

            // Waits until SetBookOpen has filled the page before hiding the list.
            yield return new WaitUntil(() => IsListEnd);
            m_BookListScroll.gameObject.SetActive(false);
            // The book is re-parented to this view first, so that deactivating the scroll object
            // does not hide it.
            go.transform.parent = base.transform;
            // Tweens to the fixed open position over 0.5 s. The 0.6 s wait lets the tween finish
            // before the open animation starts.
            go.transform.DOLocalMove(new Vector3(260f, 25f, -300f), 0.5f);
            yield return new WaitForSeconds(0.6f);
            Animation ani = go.moveObj;
            if (ani != null)
            {
                ani.Play("book_open");
            }

            GO_ChapterBookPopUP.SetActive(true);
            closeButton.SetActive(false);
            IsBookOpen = true;
            // The page appears at once. Input returns only after the open animation ends and
            // Update sees no waits left.
            yield return StartCoroutine(WhileAniPlayingDisable(ani));
        }

        yield return null;
    }

    /// <summary>
    /// Switches on a stage tab of the open book, which runs SetBookOpen through the tab's handler.
    /// It needs a selected book.
    /// </summary>
    public void OpenChapter(int order)
    {
        UIStoryDisplayInfo book = m_SelectBook;
        book.chapters[order].value = true;
    }

    /// <summary>
    /// Fills the open book's page for stage position order (0..4). It shows the reward tiers, the
    /// earned stars and stamps, the completion backgrounds and whether the stage can be started.
    /// </summary>
    public void SetBookOpen(int order = 0)
    {
        if (m_SelectBook != null)
        {
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.StoryChapter();
            UIUserData userData = m_SelectBook.uIUserData;
            if (userData != null)
            {
                UILabel adventureLabel = m_SelectBook.AdventureLabel;
                UILabel expLabel = m_SelectBook.ExpLabel;
                UILabel limitLabel = m_SelectBook.LimitLabel;
                UILabel stageNum = m_SelectBook.StageNum;
                UILabel winCondition = m_SelectBook.WinCondition;
                UILabel tip = m_SelectBook.Tip;
                UISprite spriteStar = m_SelectBook.SpriteStar1;
                UILabel getCondition = m_SelectBook.GetCondition1;
                UITexture rewardIcon = m_SelectBook.RewardIcon1;
                UILabel rewardName = m_SelectBook.RewardName1;
                UILabel rewardCount = m_SelectBook.RewardCnt1;
                UISprite stampComplete = m_SelectBook.complete_stampA;
                UISprite completeBackground = m_SelectBook.complete_bgA;
                UISprite spriteStar2 = m_SelectBook.SpriteStar2;
                UILabel getCondition2 = m_SelectBook.GetCondition2;
                UITexture rewardIcon2 = m_SelectBook.RewardIcon2;
                UILabel rewardName2 = m_SelectBook.RewardName2;
                UILabel rewardCount2 = m_SelectBook.RewardCnt2;
                UISprite stampComplete2 = m_SelectBook.complete_stampB;
                UISprite completeBackground2 = m_SelectBook.complete_bgB;
                UISprite spriteStar3 = m_SelectBook.SpriteStar3;
                UILabel getCondition3 = m_SelectBook.GetCondition3;
                UITexture rewardIcon3 = m_SelectBook.RewardIcon3;
                UILabel rewardName3 = m_SelectBook.RewardName3;
                UILabel rewardCount3 = m_SelectBook.RewardCnt3;
                UISprite stampComplete3 = m_SelectBook.complete_stampC;
                UISprite completeBackground3 = m_SelectBook.complete_bgC;
                UILabel nextTx = m_SelectBook.BottomLabel;
                UIStoryDisplayInfo StoryInfo = m_SelectBook;
                // The three reward tiers are gathered into lists indexed by tier (0 = one star) so
                // that later loops can use star counts as indexes.
                List<UISprite> rewardListSprites = new List<UISprite>();
                List<UISprite> stamps = new List<UISprite>();
                List<UISprite> completeBgs = new List<UISprite>();
                rewardListSprites.Add(spriteStar);
                rewardListSprites.Add(spriteStar2);
                rewardListSprites.Add(spriteStar3);
                stamps.Add(stampComplete);
                stamps.Add(stampComplete2);
                stamps.Add(stampComplete3);
                completeBgs.Add(completeBackground);
                completeBgs.Add(completeBackground2);
                completeBgs.Add(completeBackground3);
                // Stamps start hidden; the loop below shows them again only for tiers already
                // earned.
                for (int i = 0; i < stamps.Count; i++)
                {
                    stamps[i].gameObject.SetActive(false);
                }

                WarningStart.SetActive(false);
                int chapterIdx = userData.m_Tag;
                // Stars already earned on this stage, taken from the padded row for the book's
                // chapter.
                int stars = DicStarCount[chapterIdx][order];
                StoryInfo.ConditionStars[0].gameObject.SetActive(true);
                StoryInfo.ConditionStars[1].gameObject.SetActive(true);
                StoryInfo.ConditionStars[2].gameObject.SetActive(true);
                StoryInfo.ConditionStars[3].gameObject.SetActive(false);
                StoryInfo.ConditionStars[4].gameObject.SetActive(false);
                StoryInfo.ConditionStars[5].gameObject.SetActive(false);
                // ConditionStars holds three empty stars (0..2) and three filled stars (3..5);
                // each earned star swaps one empty star for a filled one. Because j < stars,
                // indexing stays within 0..2 + 3.
                for (int j = 0; j < StoryInfo.ConditionStars.Length; j++)
                {
                    if (j < stars)
                    {
                        StoryInfo.ConditionStars[j + 3].gameObject.SetActive(true);
                        StoryInfo.ConditionStars[j].gameObject.SetActive(false);
                    }
                }

                // Highlights only the selected tab: its checkmark is shown and its plain
                // background hidden.
                for (int k = 0; k < 5; k++)
                {
                    UISprite checkmark = m_SelectBook.CheckmarkList[k];
                    UISprite background = m_SelectBook.BackgroundList[k];
                    checkmark.gameObject.SetActive((order == k) ? true : false);
                    background.gameObject.SetActive((order == k) ? false : true);
                }

                List<CStoryModeInfo> stageInfos =
                    userData.GetValue("story_info") as List<CStoryModeInfo>;
                string bottomText;
                // The stage rows must be in tab order. The last row gets a different bottom text
                // from the others.
                if (stageInfos.Count - 1 == order)
                {
                    bottomText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 347);
                }
                else
                {
                    bottomText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 346);
                }
                nextTx.text = bottomText;
                SelectModeInfo = stageInfos[order];
                adventureLabel.text = SingletonGO<StrMGR>.Instance.GetString(SelectModeInfo.StageNameStrIdx);
                expLabel.text = SingletonGO<StrMGR>.Instance.GetString(SelectModeInfo.DescDetailStrIdx);
                stageNum.text = (order + 1).ToString();
                string stageFileName = SelectModeInfo.StageFileName;
                // Each tier reads its item row by item index, then the resource row by that item's
                // Idx for the icon. The condition text takes that tier's turn count.
                CItemNewInfo itemNewInfoByIdx = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(SelectModeInfo.OneStarItemIdx);
                CResItemInfo resItemInfoByResIdx = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemNewInfoByIdx.Idx);
                limitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 154);
                winCondition.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(SelectModeInfo.WinTx), SelectModeInfo.OneStarTurns);
                tip.text = SingletonGO<StrMGR>.Instance.GetString(SelectModeInfo.TipTx);
                getCondition.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 371), SelectModeInfo.OneStarTurns);
                rewardIcon.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfoByResIdx.IconSpriteName);
                rewardName.text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfoByIdx.NameStrIdx);
                rewardCount.text = "x " + SelectModeInfo.OneStarItemCnt;
                CItemNewInfo itemNewInfoByIdx2 = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(SelectModeInfo.TwoStarItemIdx);
                CResItemInfo resItemInfoByResIdx2 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemNewInfoByIdx2.Idx);
                getCondition2.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 371), SelectModeInfo.TwoStarTurns);
                rewardIcon2.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfoByResIdx2.IconSpriteName);
                rewardName2.text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfoByIdx2.NameStrIdx);
                rewardCount2.text = "x " + SelectModeInfo.TwoStarItemCnt;
                CItemNewInfo itemNewInfoByIdx3 = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(SelectModeInfo.ThreeStarItemIdx);
                CResItemInfo resItemInfoByResIdx3 = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemNewInfoByIdx3.Idx);
                getCondition3.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 371), SelectModeInfo.ThreeStarTurns);
                rewardIcon3.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfoByResIdx3.IconSpriteName);
                rewardName3.text = SingletonGO<StrMGR>.Instance.GetString(itemNewInfoByIdx3.NameStrIdx);
                rewardCount3.text = "x " + SelectModeInfo.ThreeStarItemCnt;
                // True only for the stage whose start was recorded by GetCurStageStar.
                // stageStar_lastTime holds the stars the stage had before that play, and -1 means
                // the markers were reset.
                if (SelectModeInfo.ChapterIDX == SingletonGO<AppMGR>.Instance.LastChpterIdx && order == SingletonGO<AppMGR>.Instance.LastStageNum)
                {
                    int stageStar_lastTime = SingletonGO<AppMGR>.Instance.stageStar_lastTime;
                    if (stageStar_lastTime == -1)
                    {
                        for (int l = 0; l < stamps.Count; l++)
                        {
                            completeBgs[l].gameObject.SetActive(true);
                        }
                    }
                    else if (stageStar_lastTime < stars)
                    {
                        // Backgrounds for tiers gained in the last play are turned off. For
                        // example, 1 star before and 3 now leaves completeBgs[0] on and turns [1]
                        // and [2] off. If the count did not rise, the backgrounds stay as they
                        // were.
                        for (int m = 1; m <= stars; m++)
                        {
                            if (stageStar_lastTime < m)
                            {
                                completeBgs[m - 1].gameObject.SetActive(false);
                            }
                            else
                            {
                                completeBgs[m - 1].gameObject.SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    for (int n = 0; n < stamps.Count; n++)
                    {
                        completeBgs[n].gameObject.SetActive(true);
                    }
                }

                // Earned tiers get the dark list sprite and their stamp. With stars = 2, tiers 0
                // and 1 are marked and tier 2 stays plain.
                for (int i = 0; i < 3; i++)
                {
                    if (i < stars)
                    {
                        rewardListSprites[i].spriteName = "img_storymode_reward_list_dark";
                        stamps[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        rewardListSprites[i].spriteName = "img_storymode_reward_list";
                    }
                }

                startButton.SetActive(true);
                // Number of stages the server reports for this chapter. If several entries share
                // the chapter id, the last one wins.
                int stageCount = 0;
                for (int i = 0; i < m_StoryActive.Count; i++)
                {
                    if (m_StoryActive[i].ChapterIdx == chapterIdx)
                    {
                        stageCount = m_StoryActive[i].Stages.Count;
                    }
                }

                // The chapter has to be present in the progress data, because the stage list is
                // used without a null check.
                List<Stage> stages = null;
                Stage stage = null;
                Stage prevStage = null;
                for (int i = 0; i < m_StoryActive.Count; i++)
                {
                    if (m_StoryActive[i].ChapterIdx == chapterIdx)
                    {
                        stages = m_StoryActive[i].Stages;
                    }
                }

                // prevStage is the stage just before the selected one; it needs at least one star
                // before the selected stage can start.
                for (int i = 0; i < stages.Count; i++)
                {
                    if (stages[i].StageIdx == SelectModeInfo.StageIDX)
                    {
                        stage = stages[i];
                        if (i != 0)
                        {
                            prevStage = stages[i - 1];
                        }
                    }
                }

                // A stage the server does not report, or reports as not opened, shows the
                // open-mission requirement formatted with Aparam, using a coloured outlined style.
                if (stage == null || (stage != null && stage.Opened == 0))
                {
                    startButton.SetActive(false);
                    WarningStart.SetActive(true);
                    m_warningLabel.color = new Color32(byte.MaxValue, 227, 0, byte.MaxValue);
                    m_warningLabel.effectStyle = UILabel.Effect.Outline;
                    m_warningLabel.effectColor = new Color32(96, 46, 0, byte.MaxValue);
                    CMissionKindsInfo cMissionKindsInfo = SingletonGO<TableMGR>.Instance.MissionKindsInfoData.FindFromIndex(SelectModeInfo.StgOpenMission);
                    m_warningLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(cMissionKindsInfo.MissionWorkDetail), SelectModeInfo.Aparam);
                }
                else if (stageCount < order + 1 || (prevStage != null && prevStage.StarCount < 1))
                {
                    // Reached when the tab lies beyond the reported stage count, or when the
                    // previous stage has no star yet. It shows a plain white warning with no
                    // outline.
                    startButton.SetActive(false);
                    WarningStart.SetActive(true);
                    m_warningLabel.color = Color.white;
                    m_warningLabel.effectStyle = UILabel.Effect.None;
                    m_warningLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 372);
                }

                // Deactivating and reactivating the book runs its components' OnDisable and
                // OnEnable after the page changes.
                m_SelectBook.gameObject.SetActive(false);
                m_SelectBook.gameObject.SetActive(true);
                // Releases coBookOpen's wait. It only matters while coBookOpen is waiting, because
                // that coroutine clears the flag before selecting a tab.
                IsListEnd = true;
                if (SelectModeInfo != null)
                {
                    // Chapter id modulo 100 picks the live-operation popup for chapters 1 to 6: id
                    // 103 shows the chapter 3 popup, and other values show none.
                    switch (SelectModeInfo.ChapterIDX % 100)
                    {
                        case 1:
                            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkStoryChapter1);
                            break;
                        case 2:
                            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkStoryChapter2);
                            break;
                        case 3:
                            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkStoryChapter3);
                            break;
                        case 4:
                            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkStoryChapter4);
                            break;
                        case 5:
                            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkStoryChapter5);
                            break;
                        case 6:
                            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkStoryChapter6);
                            break;
                    }
                }
            }
        }
    }

    public void PlaySoundBookOpen()
    {
        UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("STORY_BOOK_OPEN", SoundInfoData.SoundType.FX);
    }

    /// <summary>
    /// Restores the list, title and close button before the book animates back, so the book returns
    /// into a visible panel.
    /// </summary>
    public void onClickBookClose()
    {
        m_BookListScroll.gameObject.SetActive(true);
        GO_ChapterBookPopUP.SetActive(false);
        closeButton.SetActive(true);
        WarningStart.SetActive(false);
        m_TitleLbl.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 71);
        StartCoroutine("coBookClose");
    }

    /// <summary>
    /// Puts the open book back into the list. It re-parents the book to the scroll panel, rebinds
    /// its drag handler to the list's scroll view, plays the close animation and tweens it back to
    /// its saved position.
    /// </summary>
    private IEnumerator coBookClose()
    {
        if (m_SelectBook != null)
        {
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            m_DisableWhileAniPlaying.gameObject.SetActive(true);
            Animation ani = m_SelectBook.moveObj;
            UIDragScrollView DragScrollView = m_SelectBook.DragScrollView;
            m_SelectBook.transform.parent = m_BookListScroll.m_Panel.transform;
            if (DragScrollView.scrollView != null)
            {
                DragScrollView.scrollView = null;
            }

            UIScrollView ScrollView = m_BookListScroll.m_ScrollView;
            DragScrollView.scrollView = ScrollView;
            if (ani != null)
            {
                ani.Play("book_close");
                // Polls every 0.01 s until the close animation stops. The tween back only starts
                // after that.
                while (ani.isPlaying)
                {
                    yield return new WaitForSeconds(0.01f);
                }
            }

            m_SelectBook.transform.DOLocalMove(m_SelectBookPos, 0.5f);
            // Gives the 0.5 s tween time to finish before the colliders return to the collapsed
            // state.
            yield return new WaitForSeconds(0.6f);
            if (m_SelectBook.transform.childCount > 0)
            {
                for (int j = 0; j < m_SelectBook.colliders.Length; j++)
                {
                    m_SelectBook.colliders[j].enabled = false;
                }

                m_SelectBook.rootCollider.enabled = true;
            }

            m_SelectBook.gameObject.SetActive(false);
            m_SelectBook.gameObject.SetActive(true);
            m_SelectBook = null;
            IsBookOpen = false;
            m_DisableWhileAniPlaying.gameObject.SetActive(false);
            // Resetting the last-played markers to -1 makes later SetBookOpen calls show every
            // completion background.
            SingletonGO<AppMGR>.Instance.LastChpterIdx = -1;
            SingletonGO<AppMGR>.Instance.LastStageNum = -1;
            SingletonGO<AppMGR>.Instance.stageStar_lastTime = -1;
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }

        yield return null;
    }

    /// <summary>
    /// Blocks input and hides the book and start button while the request is pending. It sends the
    /// chapter id, the stage id and the stage's current star count.
    /// </summary>
    public void onClickGameStart()
    {
        AllowBackKey = false;
        UICamera.ignoreAllEvents = true;
        m_SelectBook.gameObject.SetActive(false);
        if (startButton != null)
        {
            startButton.SetActive(false);
        }

        int chapter = SelectModeInfo.ChapterIDX;
        int stage = SelectModeInfo.StageIDX;
        WebRequest.StoryStageStart(chapter, stage, GetStageStarCount(chapter, stage), ResponseStoryStageStart);
    }

    /// <summary>
    /// On success, it records the stage's stars before this play (StageOrder 3 reads position 2 of
    /// the chapter's row) and then starts the game. On failure, a message box's OK button shows the
    /// start button and book again.
    /// </summary>
    private void ResponseStoryStageStart(WebResponse.ResponseData response)
    {
        UICamera.ignoreAllEvents = false;
        if (response.Success)
        {
            GetCurStageStar(SelectModeInfo.ChapterIDX, SelectModeInfo.StageOrder - 1);
            UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("PVP_START", SoundInfoData.SoundType.FX);
            SingletonGO<AppMGR>.Instance.OnGameStart(GameController.GameMode.Story, SelectModeInfo, new List<int>());
        }
        else
        {
            UI_CommonPopup.DelOk okDelegate = delegate
            {
                if (startButton != null)
                {
                    startButton.SetActive(true);
                }

                m_SelectBook.gameObject.SetActive(true);
            };
            SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(response.ResponseMessage, okDelegate);
        }
    }

    /// <summary>
    /// Failed connection restores the start button and book that onClickGameStart hid.
    /// </summary>
    public void OnGameConnect(bool success)
    {
        if (!success)
        {
            if (startButton != null)
            {
                startButton.SetActive(true);
            }

            m_SelectBook.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Stores in AppMGR the chapter's star row and this stage's current stars, which SetBookOpen
    /// later compares with the new count. Both the chapter id and the position must exist in
    /// DicStarCount.
    /// </summary>
    private void GetCurStageStar(int chapterIdx, int StageNum)
    {
        SingletonGO<AppMGR>.Instance.stageStar_lastTime = DicStarCount[chapterIdx][StageNum];
        SingletonGO<AppMGR>.Instance.chpterStarList = DicStarCount[chapterIdx];
        SingletonGO<AppMGR>.Instance.LastChpterIdx = chapterIdx;
        SingletonGO<AppMGR>.Instance.LastStageNum = StageNum;
    }

    /// <summary>
    /// Matches by stage id, not by position. It returns 0 when there is no progress data, the
    /// chapter is missing, the chapter has no stages or the stage is not found.
    /// </summary>
    private int GetStageStarCount(int chapter, int stage)
    {
        int result = 0;
        if (m_StoryActive != null && m_StoryActive.Count > 0)
        {
            StoryActive storyActive = m_StoryActive.Find((StoryActive item) => item.ChapterIdx == chapter);
            if (storyActive != null && storyActive.Stages != null && storyActive.Stages.Count > 0)
            {
                var activeStage = storyActive.Stages.Find((Stage item) => item.StageIdx == stage);
                if (activeStage != null)
                {
                    result = activeStage.StarCount;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts one animation wait. The blocker panel drops when any single wait ends, while input
    /// itself returns only when Update sees the count back at zero; six spawning books, for
    /// example, raise it to 6.
    /// </summary>
    private IEnumerator WhileAniPlayingDisable(Animation Ani)
    {
        waitAnimationCount++;
        animationStart = true;
        yield return new WaitWhile(() => Ani.isPlaying);
        m_DisableWhileAniPlaying.gameObject.SetActive(false);
        waitAnimationCount--;
    }

    /// <summary>
    /// Once waits have started and all have finished, it resets the counter and flag and restores
    /// the back key and UI events.
    /// </summary>
    private void Update()
    {
        if (animationStart && waitAnimationCount <= 0)
        {
            waitAnimationCount = 0;
            animationStart = false;
            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }
    }

    /// <summary>
    /// Ignored while the blocker is on. An open book is closed first; otherwise the story screen is
    /// left.
    /// </summary>
    protected override void BackButton()
    {
        if (!m_DisableWhileAniPlaying.gameObject.activeSelf)
        {
            if (GO_ChapterBookPopUP.activeSelf)
            {
                onClickBookClose();
            }
            else
            {
                OnStroyEntryCloseClick();
            }
        }
    }
}
