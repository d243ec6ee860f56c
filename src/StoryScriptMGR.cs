/*
 * Plays the story scripts of a stage: the intro rows before the mini-game, and the win or lose
 * rows after it. StageStartEvent sorts the stage's table rows into one list per story type, loads
 * the portrait textures, spawns the dialog UI and enters StoryIntro. StoryResultEvent records the
 * outcome and enters StoryResult. Each state's enter routine resets scriptIndex and calls
 * ExecuteScript, which runs one row at a time: a chat line, a hero transformation coroutine or a
 * tip popup. The story advances on a touch through NextScript, two seconds after a hero change, or
 * when the popup closes. Running past the last row calls StoryPlay, which sets currentStoryType to
 * None so IsScriptEnd reports true.
 */
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using MonsterLove.StateMachine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

/// <summary>
/// 스토리 스크립트 매니저
/// </summary>
public sealed class StoryScriptMGR : SingletonGO<StoryScriptMGR>
{
    #region States

    /// <summary>
    /// FSM 상태 정의
    /// </summary>
    public enum States
    {
        Init,
        StoryIntro,
        StoryPlay,
        StoryResult,
    }

    /// <summary>
    /// 스토리 타입
    /// </summary>
    private enum StoryType
    {
        None = -1,
        Intro,
        ResultWin,
        ResultLose,
    }

    /// <summary>
    /// 명령어
    /// </summary>
    private enum Command
    {
        None = -1,
        Chat,
        Hero,
        Popup,
    }

    #endregion States

    #region Local Variables

    /// <summary>
    /// FSM
    /// </summary>
    private StateMachine<States> m_FsmMain;

    /// <summary>
    /// UI 객체
    /// </summary>
    private StoryDialogChat m_UIDialogChat;

    /// <summary>
    /// 히어로 이미지 이름
    /// </summary>
    private string m_HeroImageName;

    /// <summary>
    /// 유져 이미지 이름
    /// </summary>
    private string m_UserImageName;

    /// <summary>
    /// 적 이미지 이름
    /// </summary>
    private string m_EnemyImageName;

    /// <summary>
    /// 히어로 텍스쳐 원본
    /// </summary>
    private Texture m_HeroTexture;

    /// <summary>
    /// 유져 텍스쳐 원본
    /// </summary>
    private Texture m_PlayerTexture;

    /// <summary>
    /// 적 텍스쳐 원본
    /// </summary>
    private Texture m_EnemyTexture;

    /// <summary>
    /// 플레이 승패
    /// </summary>
    private bool m_IsWin;

    /// <summary>
    /// 스토리 스크립트 인덱스
    /// </summary>
    private int scriptIndex = 0;

    /// <summary>
    /// 쌓인 스토리 스크립트 타입
    /// </summary>
    private StoryType currentStoryType = StoryType.None;

    /// <summary>
    /// 현재 실행중인 명령어
    /// </summary>
    private Command currentCommand = Command.None;

    /// <summary>
    /// 스테이지별 스토리 Dictionary
    /// </summary>
    private Dictionary<int, List<StageScriptInfoData.StageScriptInfo>> stageScriptDict = new Dictionary<int, List<StageScriptInfoData.StageScriptInfo>>();

    /// <summary>
    /// 변신 이펙트
    /// </summary>
    private GameObject heroEffect;
    #endregion Local Variables

    #region Event Handler

    /// <summary>
    /// 스토리 종료 여부
    /// </summary>
    public bool IsScriptEnd { get { return currentStoryType == StoryType.None; } }
    /// <summary>
    /// 초기화
    /// </summary>
    public void Reset()
    {
        // Reset creates the state machine, so it has to run before StageStartEvent or
        // StoryResultEvent, which call ChangeState on it. MonsterLove binds methods named after a
        // state, such as StoryIntro_Enter, as that state's enter routine.
        this.m_FsmMain = StateMachine<States>.Initialize(this);
        this.m_FsmMain.ChangeState(States.Init);

        //모든 코루틴 정지
        var smr = GetComponent<StateMachineRunner>();
        // The state machine runs state coroutines on its StateMachineRunner component, so they are
        // stopped there. The StopAllCoroutines calls elsewhere in this class only reach coroutines
        // started by this component, such as ChangeHero.
        if (smr != null)
        {
            smr.StopAllCoroutines();
        }
    }

    /// <summary>
    /// FSM 상태 정보 반환
    /// </summary>
    /// <returns></returns>
    public States GetState()
    {
        // Throws if Reset has not yet created the machine.
        return this.m_FsmMain.State;
    }

    /// <summary>
    /// 미니게임 시작시 발생 이벤트
    /// </summary>
    public void StageStartEvent(string stageFileName)
    {
        //정보 담고
        SetSpriteByStageFileName(stageFileName);

        //대화창 빈 텍스트로 시작!
        m_UIDialogChat.gameObject.SetActive(true);

        //정보 담았으니 시작상태로!
        this.m_FsmMain.ChangeState(States.StoryIntro);
    }

    /// <summary>
    /// 미니게임 결과 발생 이벤트
    /// </summary>
    public void StoryResultEvent(bool bWin)
    {
        // The flag is stored before the state change because StoryResult_Enter reads it to choose
        // between the win and lose lists.
        m_IsWin = bWin;

        // The dialog is spawned here only when none is held; on the intro path
        // SetSpriteByStageFileName spawns it.
        if (m_UIDialogChat == null)
        {
            m_UIDialogChat = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "ui_story_script", true) as StoryDialogChat;
        }

        m_UIDialogChat.gameObject.SetActive(true);

        this.m_FsmMain.ChangeState(States.StoryResult);
    }
    #endregion Event Handler

    #region Functions

    /// <summary>
    /// Rebuilds the per-type lists from scratch, keyed by (int)StoryType: Intro 0, ResultWin 1,
    /// ResultLose 2. Rows keep their table order within each list. Rows whose State matches none of
    /// the three strings are dropped.
    /// </summary>
    private void StageScriptParsing(string fileName)
    {
        stageScriptDict = new Dictionary<int, List<StageScriptInfoData.StageScriptInfo>>();
        List<StageScriptInfoData.StageScriptInfo> list = SingletonGO<TableMGR>.Instance.StageScriptInfoData.FindFromKey(fileName);
        
        for (int i = 0; i < list.Count; i++)
        {
            StoryType type = StoryType.None;
            // The comparison is exact and case-sensitive, so "Story_Intro" would map to None and
            // the row would be skipped.
            if (list[i].State.Equals("story_intro"))
            {
                type = StoryType.Intro;
            }
            else if (list[i].State.Equals("story_result_win"))
            {
                type = StoryType.ResultWin;
            }
            else if (list[i].State.Equals("story_result_lose"))
            {
                type = StoryType.ResultLose;
            }

            if (type != StoryType.None)
            {
                List<StageScriptInfoData.StageScriptInfo> typeList;

                //타입에 따른 리스트를 가져옴
                if (!stageScriptDict.TryGetValue((int)type, out typeList))
                {
                    typeList = new List<StageScriptInfoData.StageScriptInfo>();
                    stageScriptDict.Add((int)type, typeList);
                }

                typeList.Add(list[i]);
            }
            
        }   
    }
        
    /// <summary>
    /// Parses the stage script first, then spawns the dialog UI. Portrait names are taken from the
    /// stage's player rows and from the user's current deck, and each texture is loaded from the
    /// bundle path "character2d" combined with its name.
    /// </summary>
    private void SetSpriteByStageFileName(string stageFileName)
    {
        StageScriptParsing(stageFileName);


        m_UIDialogChat = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "ui_story_script", true) as StoryDialogChat;

        //플레이어, 적, 히어로 리스트
        List<CPlayerInfo> playerInfoList = SingletonGO<TableMGR>.Instance.GetPlayerInfoByIndex(SingletonGO<AppMGR>.Instance.ModeInfo.StageIDX);

        for (int i = 0; i < playerInfoList.Count; i++)
        {
            // CharType 3 rows are looked up in the NPC tables and CharType 2 rows in the hero
            // tables. Both write m_EnemyImageName, so if several such rows exist, the last one in
            // the list wins.
            if (playerInfoList[i].CharType == 3)
            {
                CCharNpcInfo charNpcInfo = SingletonGO<TableMGR>.Instance.GetCharNpcInfoByIdx(playerInfoList[i].CharacterId);
                CResCharNpcInfo resCharNpcInfo = SingletonGO<TableMGR>.Instance.GetResCharNpcByIdx(charNpcInfo.charResIdx);

                if (Application.isEditor)
                {
                    Debug.LogWarningFormat("Type : {0}, Prefab: {1}", playerInfoList[i].CharType, resCharNpcInfo.ImagePrefab);
                }

                m_EnemyImageName = resCharNpcInfo.ImagePrefab;
            }
            else if (playerInfoList[i].CharType == 2)
            {
                CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.CharHeroInfoData.FindFromHeroIndex(playerInfoList[i].CharacterId);
                CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);

                if (Application.isEditor)
                {
                    Debug.LogWarningFormat("Type : {0}, Prefab: {1}", playerInfoList[i].CharType, resCharHeroInfo.ImagePrefab);
                }
                m_EnemyImageName = resCharHeroInfo.ImagePrefab;
            }
            else if (playerInfoList[i].CharType == 1)
            {
                // For CharType 1 the hero shown is the one named by HeroChangeID, the same id that
                // ChangeHero later polymorphs player 0 into. A missing table entry leaves
                // m_HeroImageName unchanged.
                CCharHeroInfo characterInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(playerInfoList[i].HeroChangeID);

                if (characterInfo != null)
                {
                    CResCharHeroInfo resCharHeroinfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(characterInfo.charResIdx);
                    m_HeroImageName = resCharHeroinfo.ImagePrefab;

                    if (Application.isEditor)
                    {
                        Debug.LogWarningFormat("Type : {0}, Prefab: {1}", playerInfoList[i].CharType, resCharHeroinfo.ImagePrefab);
                    }
                }
            }
        }

        //플레이어 이미지 담기
        CResCharCardInfo resCharCardInfo = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);

        //이미지 받았으면 텍스쳐 추출
        if (resCharCardInfo != null)
        {
            // The three name fields are only ever overwritten in this class, never cleared. A name
            // from an earlier stage therefore stays if this stage does not assign one.
            m_UserImageName = resCharCardInfo.ImagePrefab;
        }

        if (!string.IsNullOrEmpty(m_HeroImageName))
        {
            string image = m_HeroImageName;
            string path = Utility.CombinePath("character2d", image);

            // The image name serves as both the bundle path part and the asset name; an empty or
            // null name skips the load and keeps the previous texture.
            m_HeroTexture = AssetBundleManagerExtensions.LoadTexture(path, image);
        }

        if (!string.IsNullOrEmpty(m_UserImageName))
        {
            string image = m_UserImageName;
            string path = Utility.CombinePath("character2d", image);

            m_PlayerTexture = AssetBundleManagerExtensions.LoadTexture(path, image);
        }

        if (!string.IsNullOrEmpty(m_EnemyImageName))
        {
            string image = m_EnemyImageName;
            string path = Utility.CombinePath("character2d", image);

            m_EnemyTexture = AssetBundleManagerExtensions.LoadTexture(path, image);
        }
        
    }

    /// <summary>
    /// Searches forward from scriptIndex for the first "change_hero" row, moves scriptIndex just
    /// past it and starts the transformation. For rows [chat, chat, change_hero, chat] with
    /// scriptIndex 1, it finds i = 2, sets scriptIndex to 3 and returns true. It returns false when
    /// the list is missing, already exhausted, or has no such row ahead.
    /// </summary>
    private bool JumpChangeHero(StoryType type)
    {
        List<StageScriptInfoData.StageScriptInfo> listChangeHero;
        stageScriptDict.TryGetValue((int)type, out listChangeHero);

        if (listChangeHero != null && listChangeHero.Count > scriptIndex)
        {
            for (int i = scriptIndex; i < listChangeHero.Count; i++)
            {
                StageScriptInfoData.StageScriptInfo info = listChangeHero[i];

                if (info.Command == "change_hero")
                {
                    scriptIndex = i + 1;
                    StartCoroutine(ChangeHero(info));
                    return true;
                }

            }
        }
        return false;
    }

    /// <summary>
    /// Same forward search as JumpChangeHero, but for the next "popup_start" row, which is shown
    /// immediately.
    /// </summary>
    private bool JumpPopup(StoryType type)
    {
        List<StageScriptInfoData.StageScriptInfo> listPopup;
        stageScriptDict.TryGetValue((int)type, out listPopup);

        if (listPopup != null && listPopup.Count > scriptIndex)
        {
            for (int i = scriptIndex; i < listPopup.Count; i++)
            {
                StageScriptInfoData.StageScriptInfo info = listPopup[i];

                if (info.Command == "popup_start")
                {
                    scriptIndex = i + 1;
                    ShowPopupStart(info);
                    return true;
                }

            }
        }

        return false;
    }

    /// <summary>
    /// Runs only the row at scriptIndex, then advances by one; an unrecognised Command still
    /// consumes its row without showing anything. When the type has no list, or scriptIndex has
    /// reached the end, the story finishes through StoryPlay. This happens for the result types
    /// too.
    /// </summary>
    private void ExecuteScript(StoryType type)
    {
        List<StageScriptInfoData.StageScriptInfo> list;
        stageScriptDict.TryGetValue((int)type, out list);

        if (list != null && list.Count > scriptIndex)
        {
            StageScriptInfoData.StageScriptInfo info = list[scriptIndex];

            if (info.Command == "dialog_chat")
            {
                ShowChat(info);
            }
            else if (info.Command == "change_hero")
            {
                StartCoroutine(ChangeHero(info));
            }
            else if(info.Command == "popup_start")
            {
                ShowPopupStart(info);
            }

            // The index moves on as soon as the command starts, not when it completes, so a later
            // NextScript or the ChangeHero continuation picks up the following row.
            scriptIndex++;
        }
        else
        {
            //다음으로 넘어가기
            StoryPlay();
        }
    }

    #endregion Functions

    #region Command

    /// <summary>
    /// Looks up the localised line by StringIdx and shows it beside the speaker's portrait. An
    /// ImgLocation of "l" in any case puts the portrait on the left; any other value puts it on the
    /// right.
    /// </summary>
    private void ShowChat(StageScriptInfoData.StageScriptInfo info)
    {
        currentCommand = Command.Chat;
        string text = SingletonGO<StrMGR>.Instance.GetString(info.StringIdx);
        bool isLeftSide = false;

        if (info.ImgLocation.ToLower() == "l")
        {
            isLeftSide = true;
        }
        else
        {
            isLeftSide = false;
        }

        m_UIDialogChat.EnableDialog(true);

        // A Talker other than "user", "hero" or "enemy" leaves the dialog enabled but sets no new
        // text.
        if (info.Talker == "user")
        {
            m_UIDialogChat.SetText(text, m_PlayerTexture, isLeftSide);
        }
        else if (info.Talker == "hero")
        {
            m_UIDialogChat.SetText(text, m_HeroTexture, isLeftSide);
        }
        else if (info.Talker == "enemy")
        {
            m_UIDialogChat.SetText(text, m_EnemyTexture, isLeftSide);
        }
    }

    /// <summary>
    /// Ends the dialog and opens the tip popup. The story only moves on when the popup's
    /// CloseCallback fires, which calls StoryPlay rather than running further rows.
    /// </summary>
    private void ShowPopupStart(StageScriptInfoData.StageScriptInfo info)
    {
        currentCommand = Command.Popup;

        InGamePoolManager.Recycle(m_UIDialogChat.gameObject);

        m_UIDialogChat.EnableDialog(false);
        var popup = InGamePoolManager.SpawnUI(AssetBundlePathes.Ui_Prefab_Game, "ui_story_tip_popup", true).GetComponent<UI_Story_Tip_Popup>();
        popup.CloseCallback = () =>
        {
            StoryPlay();
        };
    }
   
    /// <summary>
    /// Clearing the reference after recycling makes repeated calls, from NextScript, SkipAll and
    /// ChangeHero, do nothing.
    /// </summary>
    private void DestroyHero()
    {
        if(heroEffect != null)
        {
            heroEffect.Recycle();
            heroEffect = null;
        }
        
    }

    /// <summary>
    /// Drops any earlier effect, then turns player 0 into the hero from the first CharType 1 row,
    /// keeping the returned effect so DestroyHero can recycle it. It hides the dialog, waits two
    /// seconds and then runs the next row of the current story type.
    /// </summary>
    private IEnumerator ChangeHero(StageScriptInfoData.StageScriptInfo info)
    {
        DestroyHero();

        currentCommand = Command.Hero;
          
        var settingInfo = SingletonGO<AppMGR>.Instance.SettingInfo;

        List<CPlayerInfo> playerInfoList = SingletonGO<TableMGR>.Instance.GetPlayerInfoByIndex(SingletonGO<AppMGR>.Instance.ModeInfo.StageIDX);

        for (int j = 0; j < playerInfoList.Count; j++)
        {
            if (playerInfoList[j].CharType == 1)
            {
                var player = GameController.Instance.GetPlayerByIndex(0);
                // If no CharType 1 row exists, the loop does nothing and only the dialog hide and
                // the wait follow.
                heroEffect = player.PolymorphToNpc(playerInfoList[j].HeroChangeID);
                player.HudInstance.ShowHeroSkillInfoPop(playerInfoList[j].HeroChangeID);
                SoundManager.Instance.PlaySound("IN_HERO_USE", SoundInfoData.SoundType.FX);
                SoundManager.Instance.PlaySoundHeroUse(playerInfoList[j].HeroChangeID);

                break;
            }
        }

        m_UIDialogChat.EnableDialog(false);

        // If NextScript or SkipAll stops this coroutine during the wait, the continuation below
        // never runs.
        yield return new WaitForSeconds(2.0f);
            
        //다음꺼 불러오기
        ExecuteScript(currentStoryType);
    }
    #endregion Command

    #region State Function

    private IEnumerator StoryIntro_Enter()
    {
        //스토리 타입
        currentStoryType = StoryType.Intro;
        // Every story starts at the first row of its list; the index is shared by all types, so it
        // has to be reset on each enter.
        scriptIndex = 0;
        ExecuteScript(currentStoryType);

        yield return null;
    }

    private IEnumerator StoryResult_Enter()
    {
        //스토리 타입
        currentStoryType = m_IsWin ? StoryType.ResultWin : StoryType.ResultLose;
        // m_IsWin picks the ResultWin list when true and the ResultLose list when false.
        scriptIndex = 0;
        ExecuteScript(currentStoryType);

        yield return null;
    }
    #endregion State Function

    #region Touch Event

    /// <summary>
    /// Touch handler that moves to the next row. Stopping coroutines first cancels a pending
    /// ChangeHero wait, so its continuation cannot call ExecuteScript a second time.
    /// </summary>
    public void NextScript()
    {
        DestroyHero();

        StopAllCoroutines();

        ExecuteScript(currentStoryType);
    }

    public void SkipCommand()
    {
        // Completes the current chat line at once without advancing the row.
        m_UIDialogChat.ShowAllText();        
    }

    /// <summary>
    /// In the intro, SkipAll jumps straight to the next hero change if one remains, otherwise it
    /// ends the story now. In a result story, it hides the dialog and returns the machine to Init
    /// instead of StoryPlay.
    /// </summary>
    public void SkipAll()
    {
        DestroyHero();

        StopAllCoroutines();

        if (currentStoryType == StoryType.Intro)
        {
           if (JumpChangeHero(currentStoryType))
           {
               // After the jump, scriptIndex is pushed past any list length. When ChangeHero's
               // two-second wait ends, ExecuteScript then finds no row and calls StoryPlay, so the
               // rows after the hero change are skipped.
               scriptIndex = int.MaxValue;
           }
           else
           {
               StoryPlay();
           }
        }
        else if(currentStoryType == StoryType.ResultWin || currentStoryType == StoryType.ResultLose)
        {
            // Clearing the type makes IsScriptEnd true before the state returns to Init.
            currentStoryType = StoryType.None;
            InGamePoolManager.Recycle(m_UIDialogChat.gameObject);
            m_UIDialogChat.EnableDialog(false);
            this.m_FsmMain.ChangeState(States.Init);
        }
    }

    private void StoryPlay()
    {
        // Clearing the type first makes IsScriptEnd report true as soon as the machine enters
        // StoryPlay.
        currentStoryType = StoryType.None;
        InGamePoolManager.Recycle(m_UIDialogChat.gameObject);
        m_UIDialogChat.EnableDialog(false);
        this.m_FsmMain.ChangeState(States.StoryPlay);
    }

    #endregion Touch Event
}
