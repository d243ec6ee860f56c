using UnityHelper;
using UnityEngine;
using UnityEngine.Events;
using System;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// Singleton kept alive across scene loads by the Persistent attribute. Every tracking method
/// funnels into FirstTimeExperience or Retention, which here only log the event name and parameter.
/// </summary>
[Persistent(true)]
public sealed class IGAWorksManager : MonoSingleton<IGAWorksManager>
{
    /// <summary>
    /// Liveops Deep Link call back
    /// </summary>
    public UnityAction<string, DeepLinkResult> OnLiveOpsDeepLinkCallback;
    /// <summary>
    /// Liveops Naver Link call back
    /// </summary>
    public UnityAction<string, NaverLinkResult> OnLiveOpsNaverLinkCallback;
    /// <summary>
    /// 플러그인 호출에 필요한 초기화 . 최초 게임 진입 시 한번 호출이 필요
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// Link keys that a live-ops popup may hand back to choose a screen to open. They are static
    /// but not readonly, so any code can reassign them.
    /// </summary>
    public static class LiveOperation
    {
        /// <summary>
        /// 로비
        /// </summary>
        public static string LinkLobby = "link_lobby";
        /// <summary>
        /// 주사위 구매창
        /// </summary>
        public static string LinkDice = "link_dice";
        /// <summary>
        /// 덱 - 캐릭터 교체창
        /// </summary>
        public static string LinkDeckCharacter = "link_deck_ch";
        /// <summary>
        /// 덱 - 오파츠 교체창
        /// </summary>
        public static string LinkDeckOoparts = "link_deck_oop";
        /// <summary>
        /// 덱 - 영웅소환 교체창
        /// </summary>
        public static string LinkDeckSummonHero = "link_deck_shero";
        /// <summary>
        /// 영웅 관리 화면
        /// </summary>
        public static string LinkHeroManage = "link_hero";
        /// <summary>
        /// 콜라보 달성 현황
        /// </summary>
        public static string LinkCollaboExchange = "link_collabo";
        /// <summary>
        /// 상점 - 팩 탭
        /// </summary>
        public static string LinkPackageShop = "link_pa_shop";
        /// <summary>
        /// 상점 - 콜라보 탭
        /// </summary>
        public static string LinkCollaboShop = "link_co_shop";
        /// <summary>
        /// 상점 - 캐릭터 탭
        /// </summary>
        public static string LinkCharacterShop = "link_ch_shop";
        /// <summary>
        /// 상점 - 오파츠 탭
        /// </summary>
        public static string LinkOopartsShop = "link_oo_shop";
        /// <summary>
        /// 상점 - 바룬 탭
        /// </summary>
        public static string LinkBalloonShop = "link_bal_shop";
        /// <summary>
        /// 상점 - 골드 탭
        /// </summary>
        public static string LinkGoldShop = "link_gold_shop";
        /// <summary>
        /// 상점 - 젬 탭
        /// </summary>
        public static string LinkGemShop = "link_gem_shop";
        /// <summary>
        /// 인벤토리 - 우편 탭
        /// </summary>
        public static string LinkMailBox = "link_mailbox";
        /// <summary>
        /// 인벤토리 - 옵션 탭
        /// </summary>
        public static string LinkOption = "link_option";
        /// <summary>
        /// 스토리 화면 - 바로가기
        /// </summary>
        public static string LinkStory = "link_story";
        /// <summary>
        /// 스토리 화면 - 1장 바로가기
        /// </summary>
        public static string LinkStoryChapter1 = "link_story_one";
        /// <summary>
        /// 스토리 화면 - 2장 바로가기
        /// </summary>
        public static string LinkStoryChapter2 = "link_story_two";
        /// <summary>
        /// 스토리 화면 - 3장 바로가기
        /// </summary>
        public static string LinkStoryChapter3 = "link_story_three";
        /// <summary>
        /// 스토리 화면 - 4장 바로가기
        /// </summary>
        public static string LinkStoryChapter4 = "link_story_four";
        /// <summary>
        /// 스토리 화면 - 5장 바로가기
        /// </summary>
        public static string LinkStoryChapter5 = "link_story_five";
        /// <summary>
        /// 스토리 화면 - 6장 바로가기
        /// </summary>
        public static string LinkStoryChapter6 = "link_story_six";
        /// <summary>
        /// 아레나 준비 화면
        /// </summary>
        public static string LinkBattleRoom = "link_duel";
        /// <summary>
        /// 도전 준비 화면
        /// </summary>
        public static string LinkChallengeRoom = "link_challenge";
        /// <summary>
        /// 친구 리스트
        /// </summary>
        public static string LinkSocial = "link_friend";
        /// <summary>
        /// 탐사 바로가기
        /// </summary>
        public static string LinkExplore = "link_explore";
        /// <summary>
        /// 우주 바로가기
        /// </summary>
        public static string LinkExploreSpace = "link_explore_space";
        /// <summary>
        /// 유적 바로가기
        /// </summary>
        public static string LinkExploreHistoric = "link_explore_historic";
        /// <summary>
        /// 시공 바로가기
        /// </summary>
        public static string LinkExploreTime = "link_explore_time";
        /// <summary>
        /// 미션 화면
        /// </summary>
        public static string LinkMission = "link_mission";
        /// <summary>
        /// 업적 화면
        /// </summary>
        public static string LinkAchieve = "link_achieve";
        /// <summary>
        /// 경매장 바로가기
        /// </summary>
        public static string LinkBlackMarket = "link_shop_black";
        /// <summary>
        /// 기간한정 아이템 바로가기
        /// </summary>
        public static string LinkPeriodItem = "link_shop_period";
        /// <summary>
        /// 승/패 시나리오 확인 바로가기
        /// </summary>
        public static string LinkVersusResult = "link_duel_result";
        /// <summary>
        /// 데일리패키지 바로가기
        /// </summary>
        public static string LinkDailyPackShop = "link_shop_dailypack";
    }

    /// <summary>
    /// Serializable so a JSON payload can fill it. The field name DeepLink has to match the key in
    /// that payload.
    /// </summary>
    [Serializable]
    public class DeepLinkResult
    {
        /// <summary>
        /// Holds the link value as an integer rather than as one of the LiveOperation strings.
        /// </summary>
        public int DeepLink;
    }

    [Serializable]
    public class NaverLinkResult
    {
        public int Naver;
    }

    /// <summary>
    /// 플러그인 초기화 여부
    /// </summary>
    public bool IsInitialized
    {
        get
        {
            return initialized;
        }
    }

    /// <summary>
    /// 마지막 딥링크 값
    /// </summary>
    public DeepLinkResult LastDeepLink
    { 
        set; get;
    }

    /// <summary>
    /// 마지막 네이버링크 값
    /// </summary>
    public NaverLinkResult LastNaverLink
    { 
        set; get;
    }

    /// <summary>
    /// 탈중앙화 거래소 구매 정보 분석을 위한 함수 호출
    /// </summary>
    /// <param name="orderId">주문 번호; 게임 서버 주문 번호</param>
    /// <param name="productId">구매 상품 식별 값</param>
    /// <param name="productName">구매 상품 명칭</param>
    /// <param name="price">구매 상품 가격</param>
    /// <param name="quantity">구매 상품 수량</param>
    public void Purchase(string orderId, string productId, string productName, double price, int quantity)
    {
        // Non-live builds return here before doing anything. Live builds also do nothing, because
        // the body ends after this check.
        if (!AppSettings.Instance.IsLive)
            return;
    }

    #region MonoHelper
    /// <summary>
    /// Initialize runs from both OnAwake and Start. The initialized flag makes the second call a
    /// no-op, so the plugin is set up once whichever hook runs first.
    /// </summary>
    protected override void OnAwake()
    {
        Initialize();
    }
    void Start()
    {
        Initialize();
    }
    /// <summary>
    /// 플러그인 초기화
    /// </summary>
    void Initialize()
    {
        if (initialized)
            return;
        // The flag is set only after InitializePlugin returns. If that call throws, initialized
        // stays false and the next Initialize call tries again.
        InitializePlugin();
        // 플러그인 초기화가 끝나면 초기화 상태를 설정
        initialized = true;
    }
    #endregion //MonoHelper


    /// <summary>
    /// 초기화에 필요한 일들을 진행
    /// </summary>
    void InitializePlugin()
    {
    }
    /// <summary>
    /// 플러그인에 세션 시작 호출
    /// </summary>
    void StartSession()
    {
    }
    /// <summary>
    /// 플러그인에 세션 종료 호출
    /// </summary>
    void EndSession()
    {
    }
    /// <summary>
    /// 플러그인 초기화
    /// </summary>
    void StartPlugin()
    {
    }
    /// <summary>
    /// 앱이 일시정지 될때 호출 . 세션 만료 시간 설정을 의미
    /// </summary>
    void OnPause()
    {
    }
    /// <summary>
    /// 앱이 재시작 될때 호출 . 프리뷰 팝업이 있는 경우 표시하기 위함
    /// </summary>
    void OnResume()
    {
    }

    /// <summary>
    /// 이벤트 발생시 유저 정보를 함께 보낼 수 있게 한다.
    /// 유저 번호는 난수 형태로 생각될 수 있도록 , 사용하지 않는 번호는 사용하지 않으며 , 재사용이 가능함
    /// </summary>
    /// <param name="userId">유저 번호</param>
    public void SetUserId(string userId)
    {
    }

    #region FirstTimeExperience Method Definitions

    /// <summary>
    /// Any exception inside the try is logged as a warning and swallowed, so a bad link never
    /// escapes into the caller.
    /// </summary>
    private void LiveOpsPopupSetPopupLinkListenerCalled(string deepLink)
    {
        Debug.LogWarningFormat("LiveOpsPopupSetPopupLinkListenerCalled ==> {0}", deepLink);
        try
        {
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
    }

    /// <summary>
    /// 최초 진입 시
    /// </summary>
    /// <param name="name"></param>
    public void FirstTimeExperience(string name)
    {
        Debug.LogWarning(string.Format ("<color=cyan>FirstTimeExperience</color> ==> Name : {0}", name));
        return;
    }
    /// <summary>
    /// 최초 진입 시 
    /// </summary>
    /// <param name="name"></param>
    /// <param name="param"></param>
    public void FirstTimeExperience(string name, string param)
    {
        Debug.LogWarning(string.Format("<color=cyan>FirstTimeExperience</color> ==> Name : {0}, Param : {1}", name, param));
        return;
    }
    #endregion //FirstTimeExperience Method Definitions


    #region Retention Method Definitions
    /// <summary>
    /// 최초 진입 이후 호출
    /// </summary>
    /// <param name="name"></param>
    public void Retention(string name)
    {
        Debug.LogWarning(string.Format ("<color=cyan>Retention</color> ==> Name : {0}", name));
        return;
    }
    /// <summary>
    /// 최초 진입 이후 호출
    /// </summary>
    /// <param name="name"></param>
    /// <param name="param"></param>
    public void Retention(string name, string param)
    {
        Debug.LogWarning(string.Format("<color=cyan>Retention</color> ==> Name : {0}, Param : {1}", name, param));
        return;
    }
    #endregion //Retention Method Definitions

    /// <summary>
    /// 유저 t유형 설정
    /// </summary>
    /// <param name="cohort"></param>
    public void SetCustomCohort(string cohort)
    {
        return;
    }


    /// <summary>
    /// LiveOps 이벤트 팝업 출력 요청
    /// </summary>
    /// <param name="spaceKey"></param>
    public void ShowPopUp(string spaceKey)
    {
        Debug.LogWarningFormat("ShowPopUp: <color=green>{0}</color>", spaceKey);
    }

    public void SetTargetingData(string userGroup, int userData)
    {
        Debug.LogWarningFormat("SetTargetingData: <color=green>UserGroup==> {0}, UserData==> {1}</color>", userGroup, userData);
    }

    public void SetTargetingData(string userGroup, string userData)
    {
        Debug.LogWarningFormat("SetTargetingData: <color=green>UserGroup==> {0}, UserData==> {1}</color>", userGroup, userData);
    }

    /// <summary>
    /// LiveOps 이벤트 팝업 닫기 요청
    /// </summary>
    public void DestoryPopUp()
    {

    }

    /// <summary>
    /// LiveOps 이벤트 팝업 닫기 요청
    /// </summary>
    public void DestoryAllPopUps()
    {
    }

    #region App Override

    /// <summary>
    /// Pause and resume are ignored until initialization has finished, so OnPause and OnResume
    /// never run on an uninitialized plugin.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!initialized)
            return;
        if (pause)
        {
            OnPause();
        }
        else
        {
            OnResume();
        }
    }
    /// <summary>
    /// When initialization never finished, the method returns before base.OnApplicationQuit, so the
    /// base quit handling is skipped too.
    /// </summary>
    protected override void OnApplicationQuit()
    {
        if (!initialized)
            return;
        // The session is ended before the base singleton runs its own quit handling.
        EndSession();
        base.OnApplicationQuit();
    }
    #endregion //Application Override

    #region Game Methods
    /// <summary>
    /// 이모티콘 사용 성공
    /// </summary>
    /// <param name="emoticonIndex"></param>
    public void Emoticon(int emoticonIndex)
    {
        Retention("emoticon", emoticonIndex.ToString());
    }
    #endregion //Game Methods

    #region IGAWorks Analytics Interface
    #region FirstTimeExperience
    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void DeviceLoginBegin()
    {
        FirstTimeExperience("device_login_begin");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void DeviceLoginComplete()
    {
        FirstTimeExperience("device_login_complete");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void GoogleLoginBegin()
    {
        FirstTimeExperience("google_login_begin");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void GoogleLoginComplete()
    {
        FirstTimeExperience("google_login_complete");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void FacebookInitFailed()
    {
        FirstTimeExperience("facebook_init_failed");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void FacebookLoginBegin()
    {
        FirstTimeExperience("facebook_login_begin");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void FacebookLoginComplete()
    {
        FirstTimeExperience("facebook_login_complete");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void FacebookLoginFail()
    {
        FirstTimeExperience("facebook_login_fail");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void FacebookLoginCancel()
    {
        FirstTimeExperience("facebook_login_cancel");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void GoogleLoginFail()
    {
        FirstTimeExperience("google_login_fail");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.13 작업
    /// 구글 Play 스토어에 등록되지 않은 계정입니다. 구글 캠퍼스 결과 값(실패) - 169
    /// </summary>
    /// <param name="code"></param>
    public void GoogleLoginFail(int code)
    {
        // The failure code becomes part of the event name, so each code is recorded as a separate
        // event. For example, code 169 gives "google_login_fail_169".
        FirstTimeExperience(string.Format("google_login_fail_{0}", code));
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트 (2019.12.13 추가)
    /// 구글 로그인 실패 시 유형별로 식별할 수 있도록 추가
    /// </summary>
    /// <param name="market"></param>
    public void GoogleLoginFail(string market)
    {
        // This overload sends a Retention event, not a FirstTimeExperience one. Market and OS go
        // into the parameter, for example "google_Android OS 10 / API-29".
        Retention("google_login_fail", string.Format("{0}_{1}", market, SystemInfo.operatingSystem));
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트 (2019.12.13 추가)
    /// 전환률(이탈률) 확인을 위한 로그인 성공 시 추가
    /// -> 로그아웃은 기능 자체가 없음.
    /// </summary>
    /// <param name="market"></param>
    public void GoogleLoginSuccess(string market)
    {
        // Market and OS string are put into the event name itself, so each device OS string
        // produces a distinct first-time event.
        FirstTimeExperience(string.Format("google_login_success_{0}_{1}", market, SystemInfo.operatingSystem));
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void GodLikeLoginBegin()
    {
        FirstTimeExperience("godlike_login_begin");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void GodLikeLoginComplete()
    {
        FirstTimeExperience("godlike_login_complete");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void GodLikeLoginFail()
    {
        FirstTimeExperience("godlike_login_fail");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.13 작업
    /// </summary>
    /// <param name="code"></param>
    public void GodLikeLoginFail(int code)
    {
        FirstTimeExperience(string.Format("godlike_login_fail_{0}", code));
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void PatchDownloadStart()
    {
        FirstTimeExperience("1stdn_begin");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void PatchDownloadComplete()
    {
        FirstTimeExperience("1stdn_complete");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void CharacterChoiceBegin()
    {
        FirstTimeExperience("char_choice_begin");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// 게임 시작 - 로고 이전
    /// </summary>
    public void StartApplication()
    {
        FirstTimeExperience("start_application");
        return;
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void Logo()
    {
        FirstTimeExperience("logo");
    }

    /// <summary>
    /// 유제품 게임 - 트래킹 스크립트
    /// 2018.08.02 작업 
    /// </summary>
    public void Terms()
    {
        FirstTimeExperience("terms");
    }

    /// <summary>
    /// 튜토리얼 시작
    /// </summary>
    /// <param name="tutorial"> 튜토리얼 번호</param>
    public void TutorialBegin(int tutorial)
    {
        FirstTimeExperience(string.Format("tuto_{0}_begin", tutorial));
    }

    /// <summary>
    /// 튜토리얼 완료
    /// </summary>
    /// <param name="tutorial"> 튜토리얼 번호</param>
    public void TutorialComplete(int tutorial)
    {
        FirstTimeExperience(string.Format("tuto_{0}_complete", tutorial));
    }

    /// <summary>
    /// 튜토리얼 건너뜀
    /// </summary>
    /// <param name="tutorial"> 튜토리얼 번호</param>
    public void TutorialSkip(int tutorial)
    {
        FirstTimeExperience(string.Format("tuto_{0}_skip", tutorial));
    }

    /// <summary>
    /// 튜토리얼 퀘스트 완료
    /// </summary>
    /// <param name="questCode"></param>
    public void TutorialQuestComplete(int questCode)
    {
        string funName = string.Format("tutorial_quest_{0}_complete", questCode);
        FirstTimeExperience(funName);
    }

    /// <summary>
    /// 블랙마켓 입장
    /// </summary>
    public void VisitBlackMarket()
    {
        string funName = "visit_blackmarket";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 소셜 배틀 플레이 시작
    /// </summary>
    /// <param name="team"></param>
    /// <param name="playerCount"></param>
    public void SocialBegin(bool team, int playerCount)
    {
        string funName = "socialvs_begin";
        // team only sets the starting label. Cases 0 and 99 below override it, and cases 2 and 3
        // replace it with the count even when team is true.
        string pCount = team ? "team" : string.Empty;
        switch (playerCount)
        {
            case 0: pCount = "team"; break;
            case 2: pCount = playerCount.ToString(); break;
            case 3: pCount = playerCount.ToString(); break;
            case 99: pCount = "random"; break;
        }
        // Only counts outside 0, 2, 3 and 99 with team false reach this point. They fall back to
        // the raw number, for example 5 becomes "5".
        if (string.IsNullOrEmpty(pCount))
            pCount = playerCount.ToString();
        FirstTimeExperience(funName, pCount);
        Retention(funName, pCount);
    }

    /// <summary>
    /// 소셜 배틀 결과
    /// </summary>
    /// <param name="team"></param>
    /// <param name="playerCount"></param>
    public void SocialResult(bool team, int playerCount)
    {
        // Results are logged under the same "socialvs_begin" name as SocialBegin, so a begin and a
        // result cannot be told apart by event name.
        string funName = "socialvs_begin";
        string pCount = team ? "team" : string.Empty;
        switch (playerCount)
        {
            case 0: pCount = "team"; break;
            case 2: pCount = playerCount.ToString(); break;
            case 3: pCount = playerCount.ToString(); break;
            case 99: pCount = "random"; break;
        }
        if (string.IsNullOrEmpty(pCount))
            pCount = playerCount.ToString();
        FirstTimeExperience(funName, pCount);
        Retention(funName, pCount);
    }

    /// <summary>
    /// 다운로드 준비 후 컨펌 없이 이탈
    /// </summary>
    public void DownloadPopUp()
    {
        string funName = "loading_askdn";
        FirstTimeExperience(funName);
    }

    /// <summary>
    /// 다운로드 실패 이유 : 저장공간 부족
    /// </summary>
    public void DownloadOutOfStorageSpace()
    {
        string funName = "download_storage_popup";
        FirstTimeExperience(funName);
    }

    /// <summary>
    /// 다운로드 실패 이유 : 저장공간 부족에 의한 팝업에 대한 취소 응답
    /// </summary>
    public void DownloadOutOfStorageReject()
    {
        string funName = "download_storage_reject";
        FirstTimeExperience(funName);
    }
    #endregion //FirstTimeExperience

    #region Retention
    /// <summary>
    /// 캐릭터 장착
    /// </summary>
    /// <param name="param"> : 캐릭터 이름 / 몇 성</param>
    public void DeckEquipCharacter(string param)
    {
        Retention("char_equip", param);
    }

    /// <summary>
    /// 오파츠 장착
    /// </summary>
    /// <param name="param"> : 오파츠 이름 / 몇 성</param>
    public void DeckEquipOparts(string param)
    {
        Retention("ooparts_equip", param);
    }

    /// <summary>
    /// 로딩
    /// </summary>
    public void Loading()
    {
        FirstTimeExperience("loading");
    }

    /// <summary>
    /// 스토리_북 클릭
    /// </summary>
    public void VisitStoryBook()
    {
        string funName = "visit_story_book";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 타이틀
    /// </summary>
    public void Title()
    {
        string funName = "title";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 로그인
    /// </summary>
    public void Login()
    {
        string funName = "login";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 로비입장
    /// </summary>
    public void VisitLobby()
    {
        FirstTimeExperience("visit_lobby");
    }

    /// <summary>
    /// 주사위 입장
    /// </summary>
    public void VisitDice()
    {
        string funName = "visit_dice";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 덱 입장
    /// </summary>
    public void VisitDeck()
    {
        string funName = "visit_deck";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 노멀 상점 입장
    /// </summary>
    public void VisitShopNormal()
    {
        string funName = "visit_shopnormal";
        FirstTimeExperience(funName);
        Retention(funName);
    }
    /// <summary>
    /// 재화 추가 상점 입장
    /// </summary>
    public void VisitShopGoods()
    {
        string funName = "visit_goodsshop";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 영웅 관리 입장
    /// </summary>
    public void VisitHero()
    {
        string funName = "visit_heromng";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 닉네임 입력 시작
    /// </summary>
    public void NicknameBegin()
    {
        FirstTimeExperience("nickname_begin");
    }

    /// <summary>
    /// 닉네임 입력 완료
    /// </summary>
    public void NicknameComplete()
    {
        FirstTimeExperience("nickname_complete");
    }

    /// <summary>
    /// 아레나 입장
    /// </summary>
    public void VisitVersus()
    {
        string funName = "visit_vs";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 도전 입장
    /// </summary>
    public void VisitChallenge()
    {
        string funName = "visit_chall";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 주사위 상점에서 구매
    /// </summary>
    /// <param name="diceIndex"></param>
    public void DiceBuy(int diceIndex)
    {
        string funName = "dice_buy";
        string param = diceIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 주사위 업그레이드
    /// </summary>
    /// <param name="diceIndex"></param>
    public void DiceLevelUp(int diceIndex)
    {
        string funName = "dice_lvup";
        string param = diceIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 영웅 레벨업
    /// </summary>
    /// <param name="heroIndex"></param>
    public void HeroLevelup(int heroIndex)
    {
        string funName = "hero_levelup";
        string param = heroIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 영웅 강화
    /// </summary>
    /// <param name="heroIndex"></param>
    public void HeroUpgrade(int heroIndex)
    {
        string funName = "hero_upgade";
        string param = heroIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 영웅 도전 시작
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeHeroBegin(int winnerCount)
    {
        string funName = "chall_hero_begin";
        string param = winnerCount.ToString();
        // The winner count goes only to Retention. The first-time event records the name alone.
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 오파츠 도전 시작
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeOpartsBegin(int winnerCount)
    {
        string funName = "chall_ooparts_begin";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 캐릭터 도전 시작
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeCharBegin(int winnerCount)
    {
        string funName = "chall_char_begin";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 콜라보 도전 시작
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeColaboBegin(int winnerCount)
    {
        string funName = "chall_colabo_begin";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    public void SocialSendFriendRequest()
    {
        string funName = "social_send_friendrequest";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    public void SocialAcceptFriend()
    {
        string funName = "social_accept_friend";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    public void SocialRejectFriend()
    {
        string funName = "social_reject_friend";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 챌린지 영웅 시작
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeHeroTry(int winnerCount)
    {
        string funName = "chall_hero_try";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 영웅 계속하기
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeHeroContinue(int winnerCount)
    {
        // Continue uses the same "chall_hero_try" name as ChallengeHeroTry, so a continue and a
        // try are recorded as the same event. The same holds for the ooparts, char and colabo
        // variants below.
        string funName = "chall_hero_try";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 오파츠 시작
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeOpartsTry(int winnerCount)
    {
        string funName = "chall_ooparts_try";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 오파츠 계속하기
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeOpartsContinue(int winnerCount)
    {
        string funName = "chall_ooparts_try";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 캐릭터 시작
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeCharTry(int winnerCount)
    {
        string funName = "chall_char_try";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 캐릭터 계속하기
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeCharContinue(int winnerCount)
    {
        string funName = "chall_char_try";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 콜라보 시작
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeColaboTry(int winnerCount)
    {
        string funName = "chall_colabo_try";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 콜라보 계속하기
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeColaboContinue(int winnerCount)
    {
        string funName = "chall_colabo_try";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 영웅 패배
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeHeroFail(int winnerCount)
    {
        string funName = "chall_hero_fail";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 오파츠 패배
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeOpartsFail(int winnerCount)
    {
        string funName = "chall_ooparts_fail";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 캐릭터 패배
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeCharFail(int winnerCount)
    {
        string funName = "chall_char_fail";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 챌린지 콜라보 패배
    /// </summary>
    /// <param name="winnerCount"></param>
    public void ChallengeColaboFail(int winnerCount)
    {
        string funName = "chall_colabo_fail";
        string param = winnerCount.ToString();
        FirstTimeExperience(funName);
        Retention(funName, param);
    }

    /// <summary>
    /// 탐사 우주 입장
    /// </summary>
    /// <param name="adventureIndex"></param>
    public void ExploreSpace(int adventureIndex)
    {
        string funName = "explore_space";
        string param = adventureIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 탐사 유적 입장
    /// </summary>
    /// <param name="adventureIndex"></param>
    public void ExploreHistoric(int adventureIndex)
    {
        string funName = "explore_historic";
        string param = adventureIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 탐사 시공 입장
    /// </summary>
    /// <param name="adventureIndex"></param>
    public void ExploreTime(int adventureIndex)
    {
        string funName = "explore_time";
        string param = adventureIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 뽑기 캐릭터
    /// </summary>
    /// <param name="productIndex"> 가챠 가챠 index?</param>
    public void GachaCharacter(int productIndex)
    {
        string funName = "buy_gacha_char";
        string param = productIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 뽑기 오파츠
    /// </summary>
    /// <param name="productIndex"> 가챠 가챠 index?</param>
    public void GachaOparts(int productIndex)
    {

        string funName = "buy_gacha_ooparts";
        string param = productIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 상점 구매 - 골드
    /// </summary>
    /// <param name="productIndex"></param>
    public void BuyGold(int productIndex)
    {
        string funName = "buy_gold";
        string param = productIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 상점 구매 - 바룬
    /// </summary>
    /// <param name="productIndex"></param>
    public void BuyBalloon(int productIndex)
    {
        string funName = "buy_balloon";
        string param = productIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 상점 구매 - 젬
    /// </summary>
    /// <param name="productIndex"></param>
    public void BuyGem(int productIndex)
    {
        string funName = "buy_gem";
        string param = productIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 캐릭터 강화
    /// </summary>
    /// <param name="grade"> 캐릭터 몇 성인지 </param>
    /// <param name="heroIndex">캐릭터 인덱스</param>
    public void HeroBuildUp(int grade, int heroIndex)
    {
        string funName = "char_lvup";
        // grade is accepted but never sent. Only heroIndex is reported.
        string param = heroIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 캐릭터 조합 
    /// </summary>
    /// <param name="charIndex"> 조합한 캐릭터 인덱스</param>
    public void HeroCompose(int charIndex)
    {
        // The hero is looked up in the table. If it is not found, nothing is logged.
        CCharCardInfo hero = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIndex, true);
        if (hero != null)
        {
            string funName = "char_synth";
            // The parameter is the converted grade of the hero, not its index.
            string param = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(hero.Grade);
            FirstTimeExperience(funName, param);
            Retention(funName, param);
        }
    }

    /// <summary>
    /// 오파츠 강화
    /// </summary>
    /// <param name="opartsIndex"></param>
    /// <param name="grade"> 몇 성으로 강화했는지 파라미터</param>
    public void OpartsBuildUp(int opartsIndex, int grade)
    {
        string funName = "ooparts_lvup";
        // grade is not sent. Only opartsIndex is reported.
        string param = opartsIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 오파츠 조합
    /// </summary>
    /// <param name="opartsIndex">조합한 오파츠 인덱스</param>
    public void OpartsCompose(int opartsIndex)
    {
        string funName = "ooparts_synth";
        string param = opartsIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 영웅 획득
    /// </summary>
    /// <param name="heroIndex"></param>
    public void HeroGet(int heroIndex)
    {
        string funName = "hero_get";
        string param = heroIndex.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }
    /// <summary>
    /// 스토리 시작
    /// </summary>
    /// <param name="chapter">몇 장</param>
    /// <param name="stage"> 몇 스테이지 </param>
    /// <param name="starCount">별갯수</param>
    public void StoryBegin(int chapter, int stage, int starCount)
    {
        // Chapter and stage are part of the event name, for example chapter 2, stage 5 gives
        // "story_2_5_begin". The star count goes into the parameter.
        string funName = string.Format("story_{0}_{1}_begin", chapter, stage);
        string param = starCount.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 스토리 완료
    /// </summary>
    /// <param name="chapter">몇 장</param>
    /// <param name="stage"> 몇 스테이지 </param>
    /// <param name="starCount">별갯수</param>
    public void StoryClear(int chapter, int stage, int starCount)
    {
        string funName = string.Format("story_{0}_{1}_clear", chapter, stage);
        string param = starCount.ToString();
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 아레나 시도
    /// </summary>
    /// <param name="arena">아레나 인덱스 번호</param>
    /// <param name="userCount">참가 인원</param>
    public void ArenaTry(int arena, int userCount)
    {
        string funName = string.Format("arena_{0}_try", arena);
        string param = userCount.ToString();
        // 0 maps to "team" and 99 to "random". Every other count, including 2 and 3, stays as its
        // number.
        switch (userCount)
        {
            case 0: param = "team"; break;
            case 2: break;
            case 3: break;
            case 99: param = "random"; break;
        }
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 아레나 실패
    /// </summary>
    /// <param name="arena"></param>
    /// <param name="userCount"></param>
    public void ArenaFail(int arena, int userCount)
    {
        string funName = string.Format("arena_{0}_fail", arena);
        string param = userCount.ToString();
        switch (userCount)
        {
            case 0: param = "team"; break;
            case 2: break;
            case 3: break;
            case 99: param = "random"; break;
        }
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 아레나 취소
    /// </summary>
    /// <param name="arena">아레나 인덱스 번호</param>
    /// <param name="userCount">참가 인원</param>
    public void ArenaCancel(int arena, int userCount)
    {
        string funName = string.Format("arena_{0}_cancel", arena);
        string param = userCount.ToString();
        switch (userCount)
        {
            case 0: param = "team"; break;
            case 2: break;
            case 3: break;
            case 99: param = "random"; break;
        }
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 아레나 시작
    /// </summary>
    /// <param name="arena">아레나 인덱스 번호</param>
    /// <param name="userCount">참가 인원</param>
    public void ArenaBegin(int arena, int userCount)
    {
        string funName = string.Format("arena_{0}_begin", arena);
        string param = userCount.ToString();
        switch (userCount)
        {
            case 0: param = "team"; break;
            case 2: break;
            case 3: break;
            case 99: param = "random"; break;
        }
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 보상정보 결과
    /// </summary>
    /// <param name="arena"></param>
    /// <param name="winner"></param>
	public void ArenaResult(int arena, bool winner)
    {
        string funName = string.Format("arena_{0}_result", arena);
        string param = winner ? "win" : "lose";
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 보상정보 결과
    /// </summary>
    /// <param name="winner"></param>
	public void ChallengeResult(bool winner)
    {
        // The kind record is used only as a guard. If the current challenge kind index has no
        // table entry, no result is logged.
        CChallengeKindInfo kindInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeKindIndex);
        if (kindInfo == null)
            return;

        // An unrecognized ChallengeType string matches none of the branches and logs nothing.
        if(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals ("CHALL_HERO"))
        {
            ChallengeHeroResult(winner);
        }
        else if(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_OOPARTS"))
        {
            ChallengeOpartsResult(winner);
        }
        else if(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_CHAR"))
        {
            ChallengeCharacterResult(winner);
        }
        else if(SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.ChallengeType.Equals("CHALL_COLABO"))
        {
            ChallengeColaboResult(winner);
        }
    }

    void ChallengeHeroResult(bool winner)
    {
        string funName = "chall_hero_result";
        string param = winner ? "win" : "lose";
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    void ChallengeOpartsResult(bool winner)
    {
        // This name uses "oparts", while the begin, try and fail events use "ooparts".
        string funName = "chall_oparts_result";
        string param = winner ? "win" : "lose";
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    void ChallengeCharacterResult(bool winner)
    {
        string funName = "chall_char_result";
        string param = winner ? "win" : "lose";
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    void ChallengeColaboResult(bool winner)
    {
        string funName = "chall_colabo_result";
        string param = winner ? "win" : "lose";
        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }

    /// <summary>
    /// 대전 횟수 코호트화
    /// </summary>
    /// <param name="target"></param>
    public void ArenaPlayCount(long target)
    {
        long count = 1;
        // The first matching threshold wins. Because 1000 is tested before 15000, the 15000 bucket
        // is never reached: 20000 gives 1000. Examples: 45 gives 40, 2 stays 1.
        if (target >= 99999)
            count = 99999;
        else if (target >= 1000)
            count = 1000;
        else if (target >= 15000)
            count = 15000;
        else if (target >= 700)
            count = 700;
        else if (target >= 400)
            count = 400;
        else if (target >= 200)
            count = 200;
        else if (target >= 100)
            count = 100;
        else if (target >= 70)
            count = 70;
        else if (target >= 40)
            count = 40;
        else if (target >= 30)
            count = 30;
        else if (target >= 20)
            count = 20;
        else if (target >= 10)
            count = 10;
        else if (target >= 5)
            count = 5;
        else if (target >= 3)
            count = 3;

        // The bucket becomes a cohort name, for example 45 gives "vs_40_times".
        string cohort = string.Format("vs_{0}_times", count);
        SetCustomCohort(cohort);
    }

    /// <summary>
    /// 보물상자 획득
    /// </summary>
	public void BeginChestOpening()
    {
        string funName = "begin_chest_opening";
        FirstTimeExperience(funName);
        Retention(funName);
    }

    /// <summary>
    /// 보물상자 일반 보상
    /// </summary>
    /// <param name="mode"></param>
	public void RewardFromChest(AnalyticsManager.eBattleChestRewardMode mode)
    {
        string funName = "reward_from_chest";
        string param = string.Empty;
        switch (mode)
        {
            case AnalyticsManager.eBattleChestRewardMode.WaitingTime: param = "waiting_time"; break;
            case AnalyticsManager.eBattleChestRewardMode.Gem: param = "gem"; break;
            case AnalyticsManager.eBattleChestRewardMode.Key: param = "key"; break;
            // Any enum value not listed here is reported as "invalid".
            default: param = "invalid"; break;
        }

        FirstTimeExperience(funName, param);
        Retention(funName, param);
    }
    #endregion //Retention
    #endregion //IGAWorks Analytics Interface
}
