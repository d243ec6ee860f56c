/*
 * Runs the lobby's top bar: currency and profile labels, red-dot badges, challenge and hot-time
 * event icons, the growth-guide countdown, the sliding mission bar, the chat room and shortcut
 * buttons that open other lobby panels. CreateContents fills the profile and currency labels and
 * calls RequestAlert, which starts a chain of web callbacks (rest list, rest event, attendance
 * list, attendance event, hourly alert, alert); a failed response stops the chain, sets
 * m_IsAlertDone and lifts the input block. Many actions that wait for a server reply set
 * UICamera.ignoreAllEvents and clear AllowBackKey, and the matching callback restores both.
 * m_Intent is one shared dictionary that callers clear and refill before opening a panel.
 * Countdown coroutines are kept in fields so a new round can stop the old one, and
 * OnMoveAlertPopup stops all coroutines started on this component at once.
 */
#pragma warning disable 1591      // CS1591 Put here for deny warning in xml doc.

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DG.Tweening;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.Theme;
using dalmeTra.BlueMarbleM.Client.UI;
using dalmeTra.MellaTia.Client.UI;
using static NetworkCommon;
using Newtonsoft.Json.Linq;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// Derives from ViewController and overrides CreateContents. Unity calls Awake, Start and
    /// Update on it, and the public On... handlers are invoked from UI buttons. Fields hold the
    /// long-lived state: cached currency values, chat throttle counters, the mission-bar toggle
    /// flag and handles to running coroutines.
    /// </summary>
    public sealed class LobbyUI_TopMenu : ViewController
    {
        /// <summary>
        /// Slides the top bar parts with linear DOTween moves. With on=true the currency and
        /// profile roots move to local Y 325 and the mission root to X 0. With on=false only the
        /// currency root moves, to Y 525. When isProfile is false the profile root is also sent to
        /// Y 525 and the mission root to X -450, so QuestCurrentListCallBack and
        /// QuestTutorialCallback pass (true, false) to keep the currency bar visible while the
        /// profile and mission bar leave.
        /// </summary>
        public void UpdateToggleTopMenu(bool on, bool isProfile = true)
        {
            if (on)
            {
                m_CurrencyRoot.transform.DOLocalMoveY(325f, 1f).SetEase(Ease.Linear);
                m_ProfileRoot.transform.DOLocalMoveY(325f, 1f).SetEase(Ease.Linear);
                m_MissionRoot.transform.DOLocalMoveX(0f, 0.5f).SetEase(Ease.Linear);
            }
            else
            {
                m_CurrencyRoot.transform.DOLocalMoveY(525f, 1f).SetEase(Ease.Linear);
            }

            if(!isProfile)
            {
                // The flag is forced to false before the toggle, so OnMissionArrowClick plays the
                // mission tween backwards and then sets m_missionBGUp back to true.
                m_missionBGUp = false;
                OnMissionArrowClick();
                m_ProfileRoot.transform.DOLocalMoveY(525f, 1f).SetEase(Ease.Linear);
                m_MissionRoot.transform.DOLocalMoveX(-450f, 0.5f).SetEase(Ease.Linear);
            }

            // Keeps the profile panel drawn one depth above the root panel after the moves.
            SetPanelDepth();
        }

        /// <summary>
        /// Coroutine that resizes m_TopBGSprite.width toward wide by 10 per frame. Example: width
        /// 300 and wide 275 give dir -1, then 290, 280, 270; 270 overshoots and is clamped to 275,
        /// and the loop ends on the next check.
        /// </summary>
        private IEnumerator TopSize(int wide)
        {
            int dir = 1;

            if (m_TopBGSprite.width > wide)
            {
                dir = -1;
            }

            while (m_TopBGSprite.width != wide)
            {
                m_TopBGSprite.width += (dir * 10);
                // Without this clamp a step of 10 could jump past a target that is not a multiple
                // of 10 away, and the equality test in the while loop would never end the
                // coroutine.
                if ((dir > 0 && m_TopBGSprite.width > wide) || (dir < 0 && m_TopBGSprite.width < wide))
                {
                    m_TopBGSprite.width = wide;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Records the chat root's Y and the chat panel's height before anything changes them.
        /// ResponseNormalNotice sizes the chat area from these originals on every open, so repeated
        /// opens do not shrink it step by step.
        /// </summary>
        private void Awake()
        {
            OriginChatPosY = m_ChatContentRootObj.transform.localPosition.y;
            OriginChatSizeHeight = m_ChatContentPanel.height;
        }

        public LobbyUI_TopMenu() : base()
        {
        }

        /// <summary>
        /// True when the next OnMissionArrowClick plays the mission tween forward; each call of
        /// OnMissionArrowClick flips it.
        /// </summary>
        private bool m_missionBGUp = true;
        // ServiceTarget에 따라 미션 버튼 애니메이션이 시작되는 타이밍이 서로 다르다. 일단 참조.
        private bool isHideMissionArrowOnStart = false;
        /// <summary>
        /// Cleared in Start for the two China service targets, which hides the cafe label and
        /// shortens the mission bar to 202.
        /// </summary>
        private bool isUseCafe = true;

        /// <summary>
        /// Parameter bag handed to LoadAndInstantiate. It is reused, so callers clear it before
        /// adding keys: Dictionary.Add throws on a duplicate key, and a stale key from the previous
        /// panel would also reach the new one.
        /// </summary>
        private Dictionary<string, object> m_Intent = new Dictionary<string, object>();
        private List<WebResponseAlertList.MnAAlert> MnAAlertList = new List<WebResponseAlertList.MnAAlert>();

        /// <summary>
        /// Formatted start and end dates of the first listed attendance event, written by
        /// ResponseRestList or ResponseAttendanceList and copied into m_Intent by the event
        /// callbacks that follow them.
        /// </summary>
        private string m_Startdate = string.Empty;
        private string m_Enddate = string.Empty;
        /// <summary>
        /// Target local X of the mission bar: 305 with the cafe entry and 202 without it.
        /// DelayedStart writes it into the tween end value or the bar position, depending on the
        /// mode.
        /// </summary>
        private float nMissionBarLength = 305f;

        public CategoryInfo[] m_CategoryInfoList = new CategoryInfo[1];

        /// <summary>
        /// Button transforms handed to ButtonTweenScale by their click handlers. Gem, gold, balloon
        /// and key also serve as parents for DescRootObj in OnClickSetDesc.
        /// </summary>
        public Transform                m_MailTrans     = null;
        public Transform                m_OptionTrans   = null;
        public Transform                m_BalloonTrans  = null;
        public Transform                m_GoldTrans     = null;
        public Transform                m_GemTrans      = null;
        public Transform                m_KeyTrans      = null;

        /// <summary>
        /// Animation shown while only unopened challenges exist; IconChange waits until it is
        /// playing before it starts cycling hero textures.
        /// </summary>
        public Animation             m_ChallengeCharIconAnimation;

        /// <summary>
        /// Monthly-item badge: ResponseAlert shows m_MonthlySprite while buyMonthlyItem is non-zero
        /// and toggles m_MonthlyIconObj by whether today's reward was received.
        /// </summary>
        public UISprite         m_MonthlySprite;
        public DOTweenAnimation m_MonthlyTween;
        public GameObject       m_MonthlyIconObj;

        /// <summary>
        /// Overlays flashed for three seconds by DisableOnOff when profile or shop is tapped during
        /// a tutorial; OnMoveAlertPopup hides both.
        /// </summary>
        public GameObject m_ProfileDisable;
        public GameObject m_ShopDisable;

        /// <summary>
        /// Panel with remaining days of daily packages, filled by ResponseMonthlyItemlist. Label
        /// slots 0, 1 and 2 belong to product indexes 1001, 1000 and 999.
        /// </summary>
        public GameObject      m_DailyPackLeftObj;
        public List<UILabel>   m_LeftDayLabelList;

        /// <summary>
        /// Purchase buttons in the same slot order as m_LeftDayLabelList; ResponseMonthlyItemlist
        /// hides the button of a product the user already holds.
        /// </summary>
        public List<GameObject>m_PurchasableDailyPackageList;

        /// <summary>
        /// Countdown label for the growth-guide offer with the least time left, driven by
        /// ShopGuideSetting and ShopGuideLeftTimeSetting.
        /// </summary>
        public UILabel         m_ShopGuideLeftTimeLabel;

        /// <summary>
        /// Tweens for the nickname-change prompt: DelayedStart plays m_ChangeNickName when the user
        /// has not changed the nickname, and CompleteScale restarts both.
        /// </summary>
        public DOTweenAnimation m_ChangeNickName;
        public DOTweenAnimation m_ChangeNickNameBGPunch;

        /// <summary>
        /// Base panel whose depth SetLobbyTopMenuDepth sets and SetPanelDepth reads.
        /// </summary>
        [Space]
        public UIPanel m_RootPanel;

        /// <summary>
        /// Sprites hidden in DelayedStart and made pixel-perfect and shown again one frame later.
        /// </summary>
        [Space]
        [Header("[ SnapSprite ]")]
        public UISprite[]      SnapSpriteArray;

        [Space]
        [Header("[ Challenge ]")]
        public UITexture m_ChallengeIconTexture;
        /// <summary>
        /// Remaining time of the challenge currently shown by SetChallengIconLabel, followed by a
        /// suffix string.
        /// </summary>
        public UILabel m_ChallengeRemainLabel;
        public UISprite m_ChallengeTitle;
        public GameObject m_ChallengePlayingObj;

        /// <summary>
        /// One sprite per hot-time event slot. ResponseAlert picks the sprite by event type and
        /// hides the slots beyond the event count, then m_EventGrid repositions the visible ones.
        /// </summary>
        [Space]
        public List<UISprite> m_EventSpriteList;
        public UIGrid m_EventGrid;

        /// <summary>
        /// Active only when EnableGooglePlayServiceAchievement is true;
        /// SetupGooglePlayGameServiceAchievement does nothing when this is unassigned.
        /// </summary>
        public GameObject AchievementButton;

        [HideInInspector]
        public Dictionary<string, ViewController> m_DeActiveList = new Dictionary<string, ViewController>();

        /// <summary>
        /// Shop tag and toggle index set by the currency handlers: balloon 4 and 3, gold 3 and 2,
        /// gem 2 and 1, daily 1 and 0.
        /// </summary>
        private int m_ShopTag = 0;
        private int m_ToggleIndex = 0;

        /// <summary>
        /// Counts taken from the last alert reply; SetResearchPopUp checks them against 3 and 1.
        /// </summary>
        private int PvpCount;
        private int ChallengeCount;
        /// <summary>
        /// Seconds left on the black market from the alert reply; UpdateManagementMenuShop lowers
        /// it by one per accumulated second of frame time.
        /// </summary>
        private int BlackshopLeftTime;
        /// <summary>
        /// Accumulates Time.deltaTime for that once-per-second countdown, carrying the fraction
        /// left over after each tick.
        /// </summary>
        private float m_Time;

        public GameObject m_CurrencyRoot;
        public UISprite m_TopBGSprite;
        public GameObject m_ProfileRoot;
        public UILabel m_NickName;
        public UILabel m_ArenaName;
        public UILabel m_ArenaPoint;
        public UISprite m_ArenaSprite;
        public UILabel m_Level;
        public UISprite m_Grade;
        public UITexture m_ProfileImage;
        public UITexture m_ProfileImageSocial;
        public UIPanel m_ProfilePanel;
        public UISlider m_SliderExp;
        public UILabel m_PercentExp;
        public UILabel m_Key;
        public UILabel m_Balloon;
        public UILabel m_BalloonTime;
        public UILabel m_Gold;
        public UILabel m_Seed;
        /// <summary>
        /// Currency values last written to the labels. The Performance methods animate from these
        /// toward the current account values, and SetLobbyTopMenu overwrites them; they hold -1
        /// until SetLobbyTopMenu first runs.
        /// </summary>
        private int gold = -1;
        private int seed = -1;
        private int balloon = -1;
        private int key = -1;
        /// <summary>
        /// Effect turned on by PerformanceBalloon when balloons increase; Update turns it off once
        /// m_PSAddBalloon.time reaches 1 second.
        /// </summary>
        public GameObject m_FXAddBalloon;
        public ParticleSystem m_PSAddBalloon;
        /// <summary>
        /// Mail count label and red-dot widgets updated by ResponseAlert, ResponseHourlyAlert and
        /// ResponseMonthlyItem.
        /// </summary>
        public UILabel m_MailCountLabel;
        public GameObject m_NewMailIcon;
        public GameObject m_NewAtenceIcon;
        public GameObject m_NewNoticeIcon;
        public UISprite m_NewAdventure;
        public UISprite m_AdventureCompleteIcon;
        public UILabel m_AdventureLabel;
        public GameObject m_NewSocialEvent;
        /// <summary>
        /// Plus-button sprites for gold, gem and balloon; ResponseHourlyAlert switches one to the
        /// red variant when a new limited offer for it arrives.
        /// </summary>
        public UISprite m_NewShopGold;
        public UISprite m_NewShopGem;
        public UISprite m_NewShopBalloon;
        /// <summary>
        /// Set by SetUpdateUserInfo; the next Update rewrites the level label and clears it, so
        /// several requests in one frame cost one refresh.
        /// </summary>
        public bool m_IsUpdate = false;

        public DOTweenAnimation m_ChallengeScaleDoTween;
        public DOTweenAnimation m_ChallengeMoveDoTween;

        public UIPanel m_TopCenterPanel;
        public UIPanel m_LeftPanel;

        /// <summary>
        /// Mission alert banner filled by SetMissionDisplay and slid in by
        /// m_AlertTweenPositionMission.
        /// </summary>
        public UIMissionDisplayInfo m_AlertPopUpMission;
        public BoxCollider m_AlertPopUpMissionCol;
        public DOTweenAnimation m_AlertTweenPositionMission;
        /// <summary>
        /// True once OnMoveAlertPopup has dismissed the banner; callAlert shows the next queued
        /// quest only while this is false, and AlertTopUI and DisableOnOff clear it.
        /// </summary>
        public bool m_IsClickAlert = false;
        /// <summary>
        /// Hero image that shows a single unopened challenge icon or is cycled by IconChange when
        /// there are several.
        /// </summary>
        public UITexture m_HeroTexture;

        /// <summary>
        /// Tween played, with a sound, when the alert reply reports friends waiting.
        /// </summary>
        public DOTweenAnimation m_WaitFriend;

        /// <summary>
        /// When set, ResponseRestEvent or ResponseAttendanceEvent opens the attendance panel even
        /// though the stored period is current, then clears it.
        /// </summary>
        [HideInInspector]
        public bool m_IsShortCut;

        /// <summary>
        /// Growth-guide offers from the alert reply; ShopGuideSetting puts the one with the
        /// smallest remaining difftime into m_Growdata.
        /// </summary>
        [HideInInspector]
        public List<WebResponseAlertList.GrowGuide> m_GrowdataList;
        [HideInInspector]
        public WebResponseAlertList.GrowGuide m_Growdata;

        /// <summary>
        /// Chat flood limits: five sends inside the ten-second window or three sends of the same
        /// text block sending for sixty seconds.
        /// </summary>
        const float BlockChatTime = 60.0f;
        const float DelayChatTime = 10.0f;
        const int OverDelayMessageCount = 5;
        const int OverPrevMessageCount = 3;
        /// <summary>
        /// Throttle state: PrevMessage and PrevMessageCount track repeated text, MessageDelayTime
        /// and DelayMessageCount the send window, BlockCor the running timer coroutine and
        /// BlockChat whether sending is suspended.
        /// </summary>
        int PrevMessageCount = 0;
        string PrevMessage = string.Empty;
        float MessageDelayTime = 0.0f;
        int DelayMessageCount = 0;
        Coroutine BlockCor = null;
        bool BlockChat = false;

        public UIInput m_ChatInput;
        public UIPanel m_ChatContentPanel;
        public UIScrollView m_ChatScrollview;
        public UILabel m_ChatNoticeLabel;
        public GameObject m_ChatContentRootObj;

        public GameObject m_ChatChangeChannelObj;
        public UILabel m_ChatChangeChannelLabel;
        public UILabel m_ChatNowLabel;

        public GameObject m_ChatRoom;
        public UILabel m_PreviewChatLine;
        /// <summary>
        /// Recycled list of chat rows; RecycleChat installs the row initializer and sets the row
        /// count.
        /// </summary>
        public UIRecycleListScroll m_ChatRecycleScroll;
        public Font m_ChatFont;

        /// <summary>
        /// Achieved daily quests from the alert reply; callAlert takes the last entry off this list
        /// for each banner it shows.
        /// </summary>
        List<DailyQuestData> DailyQuestDatas;
        /// <summary>
        /// Filled by SetLabel from m_EventChat.OpenChatHistoryList; CalculPos and RecycleChat read
        /// it, so SetLabel has to run before either.
        /// </summary>
        List<LobbyUI_EventChat.ChatMessage> ChatHistoryList;
        [HideInInspector]
        public bool m_IsAlertDone = false;
        /// <summary>
        /// Guards IconChange: set before the coroutine starts so a later hourly reply does not
        /// start a second cycler, and cleared by OnMoveAlertPopup, which ends the cycling loop.
        /// </summary>
        private bool m_IsDontChangeIcon = false;
        private int m_Lefttime;

        /// <summary>
        /// Chat root Y recorded in Awake; ResponseNormalNotice moves the root down from this value
        /// by half the notice height.
        /// </summary>
        [HideInInspector]
        public float OriginChatPosY = 0f;
        /// <summary> 초기 Chat Panel Scroll View Height </summary>
        [HideInInspector]
        public float OriginChatSizeHeight = 0f;

        /// <summary>
        /// Handles of running countdown coroutines, stopped before a replacement is started so two
        /// copies do not update the same label.
        /// </summary>
        Coroutine ShopGuideLeftTimeCoroutine;
        Coroutine ChallengeRemainCoroutine;
        Coroutine AlertCheckTimeCoroutine;

        /// <summary>
        /// Alternates on each nickname tween callback between showing the account nickname and a
        /// prompt string.
        /// </summary>
        private bool m_IsCallBackChangeNickName = false;

        public UISprite m_AdsNewIcon;
        public UISprite m_AdsGetIcon;
        /// <summary>
        /// Non-zero once today's monthly reward was received; OnClickPurChase claims the reward
        /// when it is 0 and lists daily products otherwise.
        /// </summary>
        private int m_ReceiveMonthlyItem = 0;
        /// <summary>
        /// Whole days from buyMonthlyItem by integer division by 86400; for example 172800 gives 2
        /// and 50000 gives 0.
        /// </summary>
        private int m_Day = 0;

        [Space]
        [Header("[ Advertisement ]")]
        public LobbyUI_Ads m_Ads;

        [Space]
        [Header("[ Chatting ]")]
        public GameObject m_ChatBtn;
        public LobbyUI_EventChat m_EventChat;
        public UISprite uiSpriteGuideToChatRoom;

        /// <summary>
        /// Hot-time events from the alert reply; their CloseTime values drive SetAlertTimeCheck.
        /// </summary>
        [HideInInspector]
        public List<EventInfo> m_PvpEventList;

        /// <summary>
        /// Tooltip that OnClickSetDesc moves under the tapped currency button and fills with that
        /// item's description.
        /// </summary>
        public GameObject DescRootObj;
        public UILabel DescLabel;

        [Space]
        [Header("[ TutorialQuest ]")]
        public GameObject TutorialObj;
        public GameObject TutorialAlertObj;
        public UILabel TutorialTitleLabel;
        public UILabel TutorialDetailLabel;

        [Space]
        [Header("[ NaverMenu ]")]
        public GameObject m_MissionRoot;
        public GameObject m_MenuNew;
        public UISprite m_missionBG;
        public UISprite m_missionArrow;
        public DOTweenAnimation m_missionDoTween;

        [Space]
        [Header("[ GoldEvent ]")]
        public GameObject m_GoldEventObj;

        #region Theme_ManagementMenu_Fields
#pragma warning disable 0649 // Unity Editor가 해당 필드에 대한 정보를 수신하지 못해 출력하는 로그를 차단함

        /// <summary>
        /// Theme controller whose UiManagementMenu holds the shop, hero, costume, dice, character
        /// and collaboration menu widgets this class badges; CreateContents applies the current
        /// theme to it.
        /// </summary>
        [Space(20)]
        public GameThemeControllerUiLobbyManagementMenu uiManagementMenuThemeController;
#pragma warning restore 0649
        #endregion Theme_ManagementMenu_Fields

        /// <summary>
        /// Returns null when no theme controller is assigned; UpdateManagementMenu checks for null
        /// before using it.
        /// </summary>
        public UILobbyManagementMenu UiManagementMenu
        {
            get
            {
                return this.uiManagementMenuThemeController != null ? this.uiManagementMenuThemeController.UiManagementMenu : null;
            }
        }

        /// <summary>
        /// Chooses the layout by service target: both China targets hide the mission arrow at start
        /// and drop the cafe entry, Korea only hides the arrow, and other targets keep the
        /// defaults. Layout work that depends on other objects is left to DelayedStart.
        /// </summary>
        private void Start()
        {
            // Reset to the defaults first, so the switch below only needs to set the cases that
            // differ.
            isHideMissionArrowOnStart = false;
            isUseCafe = true;
            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.China_Licensed:
                case AppSettings.eServiceTarget.China_NoLicensed:
                    isHideMissionArrowOnStart = true;
                    isUseCafe = false;
                    break;
                case AppSettings.eServiceTarget.Korea:
                    isHideMissionArrowOnStart = true;
                    break;
                default:
                    break;
            }

            if (isHideMissionArrowOnStart)
            {
                // Starts unflipped. In this mode OnMissionArrowClick uses Flip.Both when the bar
                // plays forward and Flip.Nothing when it plays back, the reverse of the default
                // mode.
                m_missionArrow.flip = UIBasicSprite.Flip.Nothing;
            }

            if (!isUseCafe)
            {
                // 중국버전은 미션 버튼만 있으면 될듯

                // Cafe
                m_MissionRoot.FindFromName("Label(Cafe)").SetActive(false);

                // Mission
                GameObject achievementLabel = m_MissionRoot.FindFromName("Label(achievement)");
                // With the cafe label hidden, the achievement label moves 106 units right and the
                // bar shortens from 305 to 202.
                Vector3 tempVec = achievementLabel.transform.localPosition;
                tempVec.x += 106f;
                achievementLabel.SetLocalPosition(tempVec);

                // MissionBar Size
                nMissionBarLength = 202;
            }
            else
            {
                // Cafe entry kept: the bar uses its full length.
                nMissionBarLength = 305;
            }

            // A running DelayedStart is stopped before a new one starts, so two copies never move
            // the bar at once.
            if (delayedStart != null)
            {
                StopCoroutine(delayedStart);
            }
            delayedStart = StartCoroutine(DelayedStart());
        }

        Coroutine delayedStart;

        /// <summary>
        /// Second setup phase: places the mission bar for the chosen mode, shows the nickname
        /// prompt, shifts the banner and guide label, starts chat and the costume check, then
        /// re-shows the snap sprites one frame later.
        /// </summary>
        IEnumerator DelayedStart()
        {
            if (isHideMissionArrowOnStart)
            {
                // Hidden-arrow mode: the bar is re-parented to this menu, starts at X 93 and its
                // tween end is rewritten to nMissionBarLength, so the first forward play slides it
                // to 305 or 202. ChangeEndValue exists on Tweener, hence the cast.
                m_MissionRoot.SetParent(transform);
                m_missionDoTween.transform.localPosition = new Vector3(93, 0, 0);
                Tweener twe = (Tweener)m_missionDoTween.tween;
                twe.ChangeEndValue(new Vector3(nMissionBarLength, 0, 0));
                m_missionArrow.enabled = true;
                m_missionBG.gameObject.SetActive(true);
            }
            else if (AppSettings.Instance.ActivateNaverCafePlug)
            {
                // Cafe-plugin mode: the bar starts already at nMissionBarLength with arrow and
                // background shown.
                m_MissionRoot.SetParent(transform);
                m_missionDoTween.transform.localPosition = new Vector3(nMissionBarLength, 0, 0);
                m_missionArrow.enabled = true;
                m_missionBG.gameObject.SetActive(true);
            }
            else
            {
                // 카페 플러그인으로부터 Legacy FunCafeLoader가 비활성화되었다면
                // _MissionRoot를 부모로 하는 CafeUI를 따로 출력하기로 결정되었다가 무산됨.
                // 기존 네이버카페 버튼 출력 코드는 처리할 수 없는 상황이므로 현재 버전 에서는 카페 버튼과 현재 버튼 좌표를 맞춰달라는 요청에 응답함.
                m_MissionRoot.SetParent(LobbySceneController.Instance.m_LobbyRootMenuLeftTweenPosition.transform);
                // Otherwise the bar sits under the lobby's left tween root at X 97.5 with arrow
                // and background hidden.
                m_missionDoTween.transform.localPosition = new Vector3(97.5f, 0, 0);
                m_missionArrow.enabled = false;
                m_missionBG.gameObject.SetActive(false);
            }

            // nickNamechange 0 shows and plays the change prompt; any other value hides it and
            // keeps the label white.
            if (SingletonGO<UserAccount>.Instance.UserInfo.nickNamechange == 0)
            {
                m_ChangeNickName.gameObject.SetActive(true);
                m_ChangeNickName.DOPlayForward();
            }
            else
            {
                m_NickName.color = Color.white;
                m_ChangeNickName.gameObject.SetActive(false);
            }

            // Runs before the banner check below, so both shifts can add up: 95 without ads plus
            // 270 without the banner moves the guide label 365 units right.
            SetupInAppAdvertisement();

            if (!LobbySceneController.Instance.m_LobbyUIBanner.gameObject.activeSelf)
            {
                m_ShopGuideLeftTimeLabel.transform.localPosition += Vector3.right * 270;
            }

            // A pending new-event alert shows the new icon and hides the get icon; CreateContents
            // only touches the get icon when no new alert is pending.
            if (SingletonGO<UserAccount>.Instance.EventNewAlert)
            {
                m_AdsNewIcon.gameObject.SetActive(true);
                m_AdsGetIcon.gameObject.SetActive(false);
            }

            // Requests chat history; input stays blocked until ChatHistoryCallBack runs.
            ChatSetting();

            // 스냅 스프라이트 사용 시, 게임 오브젝트 비활성화, 활성화 타이밍에 있는 한계로
            // 각 스냅 스프라이트를 담고 있는 배열에 대해 순차적인 처리가 필요함
            for (int i = 0; i < SnapSpriteArray.Length; i++)
            {
                SnapSpriteArray[i].gameObject.SetActive(false);
            }

            // Waitcor waits until another view sits above the lobby before it shows the
            // achieved-quest popup.
            if (SingletonGO<UserAccount>.Instance.AchievedQuests != null)
            {
                StartCoroutine(Waitcor());
            }

            // May open a popup about a costume and equipped item overlap.
            SearchCostumeOverlap();

            yield return null;

            // 스냅 스프라이트 사용 시, 게임 오브젝트 비활성화, 활성화 타이밍에 있는 한계로
            // yield return null 구문으로 처리 이후 게임 오브젝트를 활성화 처리
            for (int i = 0; i < SnapSpriteArray.Length; i++)
            {
                // MakePixelPerfect resizes the sprite to its atlas size before it becomes visible
                // again.
                SnapSpriteArray[i].MakePixelPerfect();
                SnapSpriteArray[i].gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Without in-app ads the guide label and the lobby banner move 95 units right. The ads
        /// widget, when assigned, is shown or hidden to match the same setting.
        /// </summary>
        private void SetupInAppAdvertisement()
        {
            if (!AppMGR.Instance.UseInAppAdvertisement)
            {
                Vector3 offset = Vector3.right * 95;
                m_ShopGuideLeftTimeLabel.transform.localPosition += offset;
                LobbySceneController.Instance.m_LobbyUIBanner.transform.localPosition += offset;
            }

            if (m_Ads != null)
            {
                m_Ads.gameObject.SetActive(AppMGR.Instance.UseInAppAdvertisement);
            }
        }

        /// <summary>
        /// Blocks UI events and the back key until ChatHistoryCallBack, which restores both whether
        /// or not the request succeeded.
        /// </summary>
        public void ChatSetting()
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            // get chat history
            WebRequest.ChatHistory(ChatHistoryCallBack);
        }

        /// <summary>
        /// On success the history is handed to m_EventChat before ConnectChat is called. Input is
        /// unblocked on both outcomes.
        /// </summary>
        public void ChatHistoryCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseChatHistory history = WebResponseChatHistory.Create(response);
                m_EventChat.ChatHistory(history.messages);
                m_EventChat.ConnectChat();

                UICamera uiCamera = LobbySceneController.Instance.m_UiCamea2D.GetComponent<UICamera>();
                // The Return key becomes the 2D UI camera's first submit key only when none is
                // assigned, so an existing binding is kept.
                if (uiCamera != null && uiCamera.submitKey0 == KeyCode.None)
                {
                    uiCamera.submitKey0 = KeyCode.Return;
                }
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Restarts the background punch and the nickname prompt tween together.
        /// </summary>
        public void CompleteScale()
        {
            m_ChangeNickNameBGPunch.DORestart();
            m_ChangeNickName.DORestart();
        }

        /// <summary>
        /// Each call flips m_IsCallBackChangeNickName after writing the label. Starting from false,
        /// calls show the prompt string, then the nickname, then the prompt again.
        /// </summary>
        public void ChangeNickNameTweenCallBack()
        {
            if (m_IsCallBackChangeNickName)
            {
                m_NickName.text = SingletonGO<UserAccount>.Instance.UserInfo.NickName;
            }
            else
            {
                m_NickName.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 981);
            }

            m_IsCallBackChangeNickName = !m_IsCallBackChangeNickName;
        }

        /// <summary>
        /// Builds the profile block, then refreshes the top bar, starts the alert chain, sets the
        /// achievement button and the ads get icon, and applies the theme.
        /// </summary>
        public override void CreateContents()
        {
            // A loaded social texture replaces the level, grade and character icon; without it the
            // character card for the current deck is shown.
            if (m_ProfileImageSocial.mainTexture == null)
            {
                m_Level.gameObject.SetActive(true);
                m_Grade.gameObject.SetActive(true);
                m_ProfileImage.gameObject.SetActive(true);
                m_ProfileImageSocial.gameObject.SetActive(false);
                CCharCardInfo data = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
                if (data != null)
                {
                    // Grade sprite name is "grade_" plus the converted grade in lower case, so a
                    // converted "A" gives "grade_a".
                    string strg = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(data.Grade).ToLower();
                    m_Grade.spriteName = string.Format("grade_{0}", strg);

                    CCharInfo charData = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(data.ResIdx);

                    if (charData != null)
                    {
                    }

                    // The icon name comes from the equipped costume's resource, grade and equip
                    // type plus the card grade and is loaded asynchronously into m_ProfileImage;
                    // without costume data the previous texture stays.
                    CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CostumeIdx);

                    if (costumeData != null)
                    {
                        string chariconstr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeData.CostumeResIdx, (Global.GradeIdx)costumeData.EquipGrade, costumeData.EquipType, (Global.GradeIdx)data.Grade);
                        ComUtils.AssetBundles.LoadAssetAsyncTexture(AssetBundlePathes.Ui_IconCharacter, chariconstr, m_ProfileImage);
                    }
                }
            }
            else
            {
                m_Level.gameObject.SetActive(false);
                m_Grade.gameObject.SetActive(false);
                m_ProfileImage.gameObject.SetActive(false);
                m_ProfileImageSocial.gameObject.SetActive(true);
            }

            // Labels are filled before RequestAlert, whose callbacks may open panels above the
            // lobby.
            SetLobbyTopMenu();
            RequestAlert();

            // Whether activate Google Play Service Achievement is determine here.
            this.SetupGooglePlayGameServiceAchievement();

            // The get icon is handled only when no new-event alert is pending; EventGetAlert 1
            // shows it and other values hide it.
            if (!SingletonGO<UserAccount>.Instance.EventNewAlert)
            {
                if (SingletonGO<UserAccount>.Instance.EventGetAlert == 1)
                {
                    m_AdsGetIcon.gameObject.SetActive(true);
                }
                else
                {
                    m_AdsGetIcon.gameObject.SetActive(false);
                }
            }

            GameThemeManager.Instance.Apply(this.uiManagementMenuThemeController);
        }

        /// <summary>
        /// Works only while the lobby is the sole active view. While tutorial 9 is 0, pvpCnt is
        /// compared with three nested table thresholds: with thresholds 5, 10 and 20 and pvpCnt 12,
        /// StartArenaOne and OpenStory run but OpenChallenge does not. The alert chain starts only
        /// when alerts are not skipped and tutorial 4 is 1.
        /// </summary>
        public void RequestAlert()
        {
            if (SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count == 1)
            {
                if (SingletonGO<UserAccount>.Instance.GetTutorial(9) == 0)
                {
                    int wincount = SingletonGO<UserAccount>.Instance.UserPvpInfo[0].pvpCnt;

                    if (wincount >= TableMGR.Instance.SystemInfoData.GetSocialOpenCondition.val)
                    {
                        TutorialManager.Instance.StartArenaOne();

                        if (wincount >= TableMGR.Instance.SystemInfoData.GetStoryOpenCondition.val)
                        {
                            TutorialManager.Instance.OpenStory();
                            if (wincount >= TableMGR.Instance.SystemInfoData.GetChallengeOpenCondition.val)
                            {
                                TutorialManager.Instance.OpenChallenge();
                            }
                        }
                    }
                }

                if (!SingletonGO<UserAccount>.Instance.m_AlertSkip)
                {
                    int datetutorial = SingletonGO<UserAccount>.Instance.GetTutorial(4);

                    if (datetutorial == 1)
                    {
                        // Input stays blocked and m_IsAlertDone false until a chain step fails or
                        // ResponseAlert finishes.
                        UICamera.ignoreAllEvents = true;
                        m_IsAlertDone = false;
                        // Entry point by hour: if the local hour differs from StandardHour the
                        // full chain starts with RestList and the hour is stored at once, before
                        // the reply arrives. In the same hour, AtenceLoginCnt below 1 starts at
                        // HourlyAlert, otherwise at Alert. Example: StandardHour 13 at 14:05
                        // starts RestList and stores 14; a call at 14:40 skips to the later steps.
                        if (SingletonGO<UserAccount>.Instance.StandardHour != ComUtils.GetLocalTime().Hour)
                        {
                            WebRequest.RestList(ResponseRestList);
                            SingletonGO<UserAccount>.Instance.StandardHour = ComUtils.GetLocalTime().Hour;
                        }
                        else if (SingletonGO<UserAccount>.Instance.AtenceLoginCnt < 1)
                        {
                            WebRequest.HourlyAlert(ResponseHourlyAlert);
                        }
                        else
                        {
                            WebRequest.Alert(ResponseAlert);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the button alone when it is unassigned; otherwise shows it exactly when the
        /// service-target rule allows achievements.
        /// </summary>
        private void SetupGooglePlayGameServiceAchievement()
        {
            if (this.AchievementButton == null)
            {
                return;
            }

            this.AchievementButton.SetActive(this.EnableGooglePlayServiceAchievement);
        }

        /// <summary>
        /// First chain step. When the first listed event is still open (complete_Code -1), its
        /// dates are formatted and RestEvent is requested; otherwise the chain moves to
        /// AttendanceList. A failure ends the chain.
        /// </summary>
        private void ResponseRestList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseAttendanceList webResponse = WebResponseAttendanceList.Create(response);
                var data = webResponse.Value;

                if (data != null)
                {
                    List<WebResponseAttendanceList.AttendanceInfo> dataEvent = data.EventInfo;
                    if (dataEvent.Count > 0 && dataEvent[0].complete_Code == -1)
                    {
                        // Dates become month number, month suffix, a space, then the day through a
                        // day format string: month 3 and day 7 give "3", the suffix, " " and the
                        // formatted 7.
                        DateTime startDate = Convert.ToDateTime(dataEvent[0].StartDate);
                        DateTime endDate = Convert.ToDateTime(dataEvent[0].EndDate);
                        string monthText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 222);
                        string dayText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 39);
                        string day = string.Format(dayText, startDate.Day);
                        m_Startdate = string.Format("{0}{1} {2}", startDate.Month, monthText, day);
                        string edayText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 39);
                        string eday = string.Format(edayText, endDate.Day);
                        m_Enddate = string.Format("{0}{1} {2}", endDate.Month, monthText, eday);

                        // The last entry with Period 10 sets eventId; with no match it stays 0 and
                        // RestEvent is called with 0.
                        int eventId = 0;
                        for (int i = 0; i < dataEvent.Count; ++i)
                        {
                            if (dataEvent[i].Period == 10)
                            {
                                eventId = dataEvent[i].EventIdx;
                            }
                        }
                        WebRequest.RestEvent(eventId, ResponseRestEvent);
                    }
                    else
                    {
                        WebRequest.AttendanceList(ResponseAttendanceList);
                    }

                }
            }
            else
            {
                m_IsAlertDone = true;
                UICamera.ignoreAllEvents = false;
            }
        }

        /// <summary>
        /// Builds the attendance-panel intent from the reply and the saved dates. A UserPeriod
        /// ahead of the stored one is saved and opens the panel; otherwise the panel opens only for
        /// a shortcut request, and without one the chain continues to AttendanceList.
        /// </summary>
        private void ResponseRestEvent(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseAttendanceEvent webResponse = WebResponseAttendanceEvent.Create(response);
                var data = webResponse.Value;

                int userperiod = data.UserPeriod;
                int period = data.Period;
                List<WebResponseAttendanceEvent.EventItemInfo> itemInfo = data.EventItem;
                // Cleared first because Add throws on keys left from an earlier panel.
                m_Intent.Clear();
                m_Intent.Add("UserPeriod", userperiod);
                m_Intent.Add("Period", period);
                m_Intent.Add("Startdate", m_Startdate);
                m_Intent.Add("Enddate", m_Enddate);
                m_Intent.Add("EventItemInfoList", itemInfo);
                m_Intent.Add("bgUrl", webResponse.Value.bgUrl);

                // The panel appears once per new period: stored 3 and server 4 open it and store
                // 4, and a later reply with 4 does not open it.
                if (SingletonGO<UserAccount>.Instance.UserRestEventInfoPrefs.UserPeriod < userperiod)
                {
                    SingletonGO<UserAccount>.Instance.UserRestEventInfoPrefs.UserPeriod = userperiod;
                    // Replaces this user's entry in the saved list, matched by UserIdx, or appends
                    // it, creating the list when nothing was saved yet.
                    var r_info = ComUtils.LoadInfoPrefs<UserAttendanceEventInfoPrefs>("UserRestEventPrefs");
                    bool r_check = false;
                    if (r_info != null)
                    {
                        for (int i = 0; i < r_info.UserPrefs.Count; i++)
                        {
                            if (r_info.UserPrefs[i].UserIdx == SingletonGO<UserAccount>.Instance.UserRestEventInfoPrefs.UserIdx)
                            {
                                r_info.UserPrefs[i] = SingletonGO<UserAccount>.Instance.UserRestEventInfoPrefs;
                                r_check = true;
                                break;
                            }
                        }
                    }

                    if (!r_check)
                    {
                        if (r_info == null)
                        {
                            r_info = new UserAttendanceEventInfoPrefs();
                            r_info.UserPrefs = new List<UserAttendanceEventInfo>();
                        }
                        r_info.UserPrefs.Add(SingletonGO<UserAccount>.Instance.UserRestEventInfoPrefs);
                    }

                    // Entries with UserIdx 0 are dropped before the list is saved.
                    for (int i = 0; i < r_info.UserPrefs.Count; i++)
                    {
                        if (r_info.UserPrefs[i].UserIdx == 0)
                        {
                            r_info.UserPrefs.Remove(r_info.UserPrefs[i]);
                        }
                    }

                    ComUtils.SavePlayerPrefs("UserRestEventPrefs", r_info);
                    var panelname = "panel(lobby_ui_event_attendance)";
                    // The panel is loaded at depth 100 with the intent built above.
                    ViewController a = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, panelname, SingletonGO<CamMGR>.Instance.GetDepth100(), m_Intent);

                    int datetutorial = SingletonGO<UserAccount>.Instance.GetTutorial(4);

                    // During the VERSUSAI tutorial with tutorial 4 at 1, every active transform of
                    // the panel moves to the PopupUI layer.
                    if (datetutorial == 1 && TutorialManager.Instance.CurrentTutorial == TutorialManager.TutorialType.VERSUSAI)
                    {
                        var allChildren = a.GetComponentsInChildren<Transform>();

                        foreach (var child in allChildren)
                        {
                            child.gameObject.layer = LayerMask.NameToLayer("PopupUI");
                        }
                    }

                    UICamera.ignoreAllEvents = false;
                }
                else if (m_IsShortCut)
                {
                    // The shortcut flag is consumed here, so the next reply with the same period
                    // continues the chain instead.
                    m_IsShortCut = false;
                    UICamera.ignoreAllEvents = false;
                    var panelname = "panel(lobby_ui_event_attendance)";
                    ViewController a = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, panelname, SingletonGO<CamMGR>.Instance.GetDepth100(), m_Intent);
                }
                else
                {
                    // Nothing to show: input stays blocked while the chain moves on to the
                    // attendance list.
                    UICamera.ignoreAllEvents = true;
                    WebRequest.AttendanceList(ResponseAttendanceList);
                }
            }
            else
            {
                m_IsAlertDone = true;
                UICamera.ignoreAllEvents = false;
            }

        }

        /// <summary>
        /// Same date handling as ResponseRestList, but it looks for Period 7 and asks for
        /// AttendanceEvent only when a match was found; otherwise, or when the first event is
        /// complete, the chain continues to HourlyAlert.
        /// </summary>
        private void ResponseAttendanceList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseAttendanceList webResponse = WebResponseAttendanceList.Create(response);
                var data = webResponse.Value;

                if (data != null)
                {
                    List<WebResponseAttendanceList.AttendanceInfo> dataEvent = data.EventInfo;
                    if (dataEvent.Count > 0 && dataEvent[0].complete_Code == -1)
                    {
                        DateTime startDate = Convert.ToDateTime(dataEvent[0].StartDate);
                        DateTime endDate = Convert.ToDateTime(dataEvent[0].EndDate);
                        string monthText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 222);
                        string dayText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 39);
                        string day = string.Format(dayText, startDate.Day);
                        m_Startdate = string.Format("{0}{1} {2}", startDate.Month, monthText, day);
                        string edayText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 39);
                        string eday = string.Format(edayText, endDate.Day);
                        m_Enddate = string.Format("{0}{1} {2}", endDate.Month, monthText, eday);

                        int eventId = 0;
                        // The last event with Period 7 wins. If none matches, the chain goes on to
                        // the hourly alert.
                        for (int i = 0; i < dataEvent.Count; ++i)
                        {
                            if (dataEvent[i].Period == 7)
                            {
                                eventId = dataEvent[i].EventIdx;
                            }
                        }

                        if (eventId > 0)
                            WebRequest.AttendanceEvent(eventId, ResponseAttendanceEvent);
                        else
                            WebRequest.HourlyAlert(ResponseHourlyAlert);
                    }
                    else
                    {
                        WebRequest.HourlyAlert(ResponseHourlyAlert);
                    }
                }
            }
            else
            {
                m_IsAlertDone = true;
                UICamera.ignoreAllEvents = false;
            }
        }

        /// <summary>
        /// Hourly alert step. It updates map, costumes, challenges and limited offers, then always
        /// chains to WebRequest.Alert. On failure the chain stops here, sets m_IsAlertDone and
        /// lifts the input block.
        /// </summary>
        private void ResponseHourlyAlert(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseHourlyAlert   data        = WebResponseHourlyAlert.Create(response);

                // IsAttend only rises here; a lower server value leaves the stored one.
                if (SingletonGO<UserAccount>.Instance.IsAttend < data.isAttend)
                {
                    SingletonGO<UserAccount>.Instance.IsAttend = data.isAttend;
                }

                {
                    // The current map index is stored before anything else, so it is updated even
                    // when the later steps change nothing.
                    SingletonGO<AppMGR>.Instance.CurrentMapIdx = data.CurrentMapIdx;

                    int    AtenceLoginCnt = data.loginCnt;
                    int    ChallengeHero  = data.ChallengeHero;
                    List<LimitedItem> product        = data.LimitedProduct;
                    int    DiceSale       = data.OpenDiceSale;
                    List<ChallengesInfo> Challenge = data.Challenge;
                    int    ChallengeCollabo  = data.ChallengeCollabo;

                    // Unless tutorial 9 is 1, the challenge list is replaced with an empty one, so
                    // no challenge icon is built.
                    if (SingletonGO<UserAccount>.Instance.GetTutorial(9) != 1)
                    {
                        Challenge = new List<ChallengesInfo>();
                    }

                    int lobbyVersion = data.Lobby_ver;

                    // NewCostumeList is rebuilt from scratch with costumes not yet in
                    // CostumeNewList; ResponseAlert shows the costume red dot when it is not
                    // empty.
                    LobbySceneController.Instance.NewCostumeList = new List<int>();
                    List<int> UserCostumeList = new List<int>();

                    for (int costid = 0; costid < data.newCostumes.Count; costid++)
                    {
                        if (!SingletonGO<UserAccount>.Instance.CostumeNewList.Contains(data.newCostumes[costid].CostumeIdx))
                        {
                            LobbySceneController.Instance.NewCostumeList.Add(data.newCostumes[costid].CostumeIdx);
                        }
                    }

                    List<Texture> UnOpenChallengeCharIcon = new List<Texture>();
                    List<Texture> OpenChallengeCharIcon   = new List<Texture>();
                    List<ChallengesInfo> OpenedChallenge  = new List<ChallengesInfo>();
                    List<ChallengesInfo> NotOpendChallenge = new List<ChallengesInfo>();

                    // Splits challenges into opened and not opened; a challenge with Playing == 1
                    // turns the playing marker on.
                    for (int i = 0; i < Challenge.Count; ++i)
                    {
                        if (Challenge[i].Playing == 1)
                        {
                            m_ChallengePlayingObj.SetActive(true);
                        }

                        if (Challenge[i].Opened == 1)
                        {
                            OpenedChallenge.Add(Challenge[i]);
                        }
                        else
                        {
                            NotOpendChallenge.Add(Challenge[i]);
                        }
                    }

                    // Icons are built for opened challenges when there are any, else for unopened
                    // ones, so icons are collected for one group only.
                    if (OpenedChallenge.Count > 0)
                    {
                        for (int i = 0; i < OpenedChallenge.Count; ++i)
                        {
                            SetChallengeTexture(OpenedChallenge[i], OpenChallengeCharIcon);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < NotOpendChallenge.Count; ++i)
                        {
                            SetChallengeTexture(NotOpendChallenge[i], UnOpenChallengeCharIcon);
                        }
                    }

                    // The dice sale flag is only set here; ResponseAlert reads it to show the sale
                    // label.
                    if (DiceSale == 1)
                    {
                        SingletonGO<UserAccount>.Instance.DiceAlert = true;
                    }

                    // limitedInfo.italTye 1: shop, 2: pack
                    if (product != null)
                    {
                        for (int si_number = 0; si_number < product.Count; si_number++)
                        {
                            LimitedItem limitedInfo = product[si_number];
                            if(limitedInfo == null)
                            {
                                continue;
                            }

                            int itemId   = limitedInfo.itemIdx;
                            int type = limitedInfo.itemType;

                            // Type 1 items are currency offers: 100002 goes to the gold button,
                            // 100001 to gem and 100003 to balloon. The stored index is compared
                            // and then set to the item id, so a second reply with the same offer
                            // does not trigger it again.
                            if (type == 1)
                            {//상점 골드 UI
                                if (itemId == 100002)
                                {
                                    if (SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopGoldIdx == 0 || SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopGoldIdx != itemId)
                                    {
                                        m_NewShopGold.spriteName = "btn_top_plus_red";
                                        SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopGoldIdx = itemId;
                                    }

                                }
                                //상점 보석 UI
                                if (itemId == 100001)
                                {
                                    if (SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopGemIdx == 0 || SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopGemIdx != itemId)
                                    {
                                        m_NewShopGem.spriteName = "btn_top_plus_red";
                                        SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopGemIdx = itemId;
                                    }

                                }
                                //상점 풍선 UI
                                if (itemId == 100003)
                                {
                                    if (SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopBalloonIdx == 0 || SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopBalloonIdx != itemId)
                                    {
                                        m_NewShopBalloon.spriteName = "btn_top_plus_red";
                                        SingletonGO<UserAccount>.Instance.UserLimitedAlert.ShopBalloonIdx = itemId;
                                    }

                                }

                            }
                            else
                            {//게임 상점 HOT모양
                                // Other types light the game-shop limited effect, only while the
                                // lobby is the sole active view and with the same once-per-id
                                // check.
                                if (SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count == 1)
                                {
                                    if (SingletonGO<UserAccount>.Instance.UserLimitedAlert.GameShopIdx == 0 || SingletonGO<UserAccount>.Instance.UserLimitedAlert.GameShopIdx != itemId)
                                    {
                                        UiManagementMenu.menuShop.fxShopLimited.gameObject.SetActive(true);
                                        SingletonGO<UserAccount>.Instance.UserLimitedAlert.GameShopIdx = itemId;
                                    }
                                }

                            }
                        }
                    }

                    // A zero login count keeps the stored one, which RequestAlert reads to choose
                    // the chain's entry point.
                    if (AtenceLoginCnt > 0)
                    {
                        SingletonGO<UserAccount>.Instance.AtenceLoginCnt = AtenceLoginCnt;
                    }

                    // A lobby version that differs from the cached one fetches lobby events.
                    if (lobbyVersion != DataManager.SharedInstance.m_Lobby_ver)
                    {
                        WebRequest.LobbyEvent(ResponseLobbyEvent);
                    }

                    // Stops the previous challenge countdown or icon cycler before a new one may
                    // start.
                    if (ChallengeRemainCoroutine != null)
                    {
                        StopCoroutine(ChallengeRemainCoroutine);
                        ChallengeRemainCoroutine = null;
                    }

                    // Opened challenges: shows the ready title and the static icon, and
                    // SetChallengIconLabel rotates through them with a countdown.
                    if (OpenChallengeCharIcon.Count > 0)
                    {
                        m_ChallengeCharIconAnimation.gameObject.SetActive(false);
                        m_ChallengeIconTexture.gameObject.SetActive(true);
                        m_ChallengeTitle.spriteName = "lobby_img_challenge_ready_text";
                        ChallengeRemainCoroutine = StartCoroutine(SetChallengIconLabel(OpenChallengeCharIcon, OpenedChallenge));
                    }
                    else
                    {
                        // No opened challenge: a single unopened icon is shown directly, while
                        // several start IconChange once, and only when this object is active.
                        m_ChallengePlayingObj.SetActive(false);
                        m_ChallengeIconTexture.gameObject.SetActive(false);
                        m_ChallengeTitle.spriteName = "lobby_img_challenge_text";
                        if (UnOpenChallengeCharIcon.Count > 0)
                        {
                            m_ChallengeCharIconAnimation.gameObject.SetActive(true);
                            if (UnOpenChallengeCharIcon.Count == 1)
                            {
                                m_HeroTexture.mainTexture = UnOpenChallengeCharIcon[0];
                            }
                            else if (!m_IsDontChangeIcon)
                            {
                                m_IsDontChangeIcon = true;
                                if (gameObject.activeSelf)
                                {
                                    ChallengeRemainCoroutine = StartCoroutine(IconChange(UnOpenChallengeCharIcon));
                                }
                            }
                        }
                        else
                        {
                            m_ChallengeCharIconAnimation.gameObject.SetActive(false);
                        }
                    }

                    WebRequest.Alert(ResponseAlert);
                }
            }
            else
            {
                m_IsAlertDone = true;
                UICamera.ignoreAllEvents = false;
            }
        }

        /// <summary>
        /// Same steps as ResponseRestEvent for the regular attendance event, using
        /// UserAttendanceEventInfoPrefs and the UserAttendanceEventPrefs key; with nothing to show
        /// it continues to HourlyAlert instead of the attendance list.
        /// </summary>
        private void ResponseAttendanceEvent(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseAttendanceEvent webResponse = WebResponseAttendanceEvent.Create(response);
                var data = webResponse.Value;

                int userperiod = data.UserPeriod;
                int period = data.Period;
                List<WebResponseAttendanceEvent.EventItemInfo> itemInfo = data.EventItem;
                // Cleared first because Add throws on keys left from an earlier panel.
                m_Intent.Clear();
                m_Intent.Add("UserPeriod", userperiod);
                m_Intent.Add("Period", period);
                m_Intent.Add("Startdate", m_Startdate);
                m_Intent.Add("Enddate", m_Enddate);
                m_Intent.Add("EventItemInfoList", itemInfo);
                m_Intent.Add("bgUrl", webResponse.Value.bgUrl);

                // Stored 3 and server 4 open the panel and store 4; a later reply with 4 does not.
                if (SingletonGO<UserAccount>.Instance.UserAttendanceEventInfoPrefs.UserPeriod < userperiod)
                {
                    SingletonGO<UserAccount>.Instance.UserAttendanceEventInfoPrefs.UserPeriod = userperiod;
                    var r_info = ComUtils.LoadInfoPrefs<UserAttendanceEventInfoPrefs>("UserAttendanceEventPrefs");
                    bool r_check = false;
                    if (r_info != null)
                    {
                        for (int i = 0; i < r_info.UserPrefs.Count; i++)
                        {
                            if (r_info.UserPrefs[i].UserIdx == SingletonGO<UserAccount>.Instance.UserAttendanceEventInfoPrefs.UserIdx)
                            {
                                r_info.UserPrefs[i] = SingletonGO<UserAccount>.Instance.UserAttendanceEventInfoPrefs;
                                r_check = true;
                                break;
                            }
                        }
                    }

                    if (!r_check)
                    {
                        if (r_info == null)
                        {
                            r_info = new UserAttendanceEventInfoPrefs();
                            r_info.UserPrefs = new List<UserAttendanceEventInfo>();
                        }
                        r_info.UserPrefs.Add(SingletonGO<UserAccount>.Instance.UserAttendanceEventInfoPrefs);
                    }

                    // Entries with UserIdx 0 are dropped before the list is saved.
                    for (int i = 0; i < r_info.UserPrefs.Count; i++)
                    {
                        if (r_info.UserPrefs[i].UserIdx == 0)
                        {
                            r_info.UserPrefs.Remove(r_info.UserPrefs[i]);
                        }
                    }

                    ComUtils.SavePlayerPrefs("UserAttendanceEventPrefs", r_info);
                    var panelname = "panel(lobby_ui_event_attendance)";
                    ViewController a = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, panelname, SingletonGO<CamMGR>.Instance.GetDepth100(), m_Intent);

                    int datetutorial = SingletonGO<UserAccount>.Instance.GetTutorial(4);

                    // During the VERSUSAI tutorial with tutorial 4 at 1, every active transform of
                    // the panel moves to the PopupUI layer.
                    if (datetutorial == 1 && TutorialManager.Instance.CurrentTutorial == TutorialManager.TutorialType.VERSUSAI)
                    {
                        var allChildren = a.GetComponentsInChildren<Transform>();

                        foreach (var child in allChildren)
                        {
                            child.gameObject.layer = LayerMask.NameToLayer("PopupUI");
                        }
                    }

                    UICamera.ignoreAllEvents = false;
                }
                else if (m_IsShortCut)
                {
                    m_IsShortCut = false;
                    UICamera.ignoreAllEvents = false;
                    var panelname = "panel(lobby_ui_event_attendance)";
                    ViewController a = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, panelname, SingletonGO<CamMGR>.Instance.GetDepth100(), m_Intent);
                }
                else
                {
                    // Nothing to show: input stays blocked while the chain moves on to the hourly
                    // alert.
                    UICamera.ignoreAllEvents = true;
                    WebRequest.HourlyAlert(ResponseHourlyAlert);
                }
            }
            else
            {
                m_IsAlertDone = true;
                UICamera.ignoreAllEvents = false;
            }

        }

        /// <summary>
        /// Last chain step: reads counters from the alert reply and updates badges, event slots,
        /// black market state, the tutorial quest, the monthly item and popups. It ends by setting
        /// m_IsAlertDone and unblocking input, on failure as well.
        /// </summary>
        private void ResponseAlert(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseAlertList webResponse = WebResponseAlertList.Create(response);

                {
                    int recvmail    = webResponse.recvmail;
                    // Vibration and sound only when the mail count is positive and differs from
                    // the stored one: 3 after 2 plays them, 3 after 3 does not.
                    if (recvmail > 0 && recvmail != LobbySceneController.Instance.m_MailCnt)
                    {
                        Config.GetVibrate();
                        SoundManager.Instance.PlaySound("MAILBOX", SoundInfoData.SoundType.FX);
                    }
                    LobbySceneController.Instance.m_MailCnt = recvmail;

                    int recvnotice  = webResponse.recvnotice;
                    PvpCount        = webResponse.PvpCount;
                    ChallengeCount  = webResponse.ChallengeCount;
                    int CompAdv     = 0;
                    int HeroUpgrade = webResponse.HeroUpgrade;
                    int waitFriends = webResponse.waitFriends;
                    int facebookEvent = webResponse.facebookEvent;
                    BlackshopLeftTime      = webResponse.OpenBlackShop;
                    int buyMonthlyItem       = webResponse.buyMonthlyItem;
                    m_ReceiveMonthlyItem = webResponse.receiveMonthlyItem;
                    int freeGacha            = webResponse.freeGacha;
                    int mileage              = webResponse.mileage;
                    int collaboCombination   = webResponse.CollaboCombination;
                    int dailySpecialMission  = webResponse.DailySpecialMission;
                    int weeklySpecialMission = webResponse.WeeklySpecialMission;
                    DailyQuestDatas  = webResponse.achievedQuest;
                    int alertQuest           = webResponse.alertQuest;
                    QuestTutorialData alertQuestTutorial  = webResponse.alertQuestTutorial;
                    int ingQuestTutorial     = webResponse.ingQuestTutorial;
                    m_PvpEventList           = webResponse.EventHotTimes;
                    m_GrowdataList             = webResponse.Growdata;
                    List<CostumeListData> costumeDeleted = webResponse.costumes.deleted;
                    GameObject shopCostumeObject = m_CategoryInfoList[1].New;
                    // A copy of the slot list, built by the List constructor, for the adventure
                    // checks below.
                    List<UserCharCard> characterInventory = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);

                    // Stops the hot-time countdown; it is restarted below only when events exist.
                    if (AlertCheckTimeCoroutine != null)
                    {
                        StopCoroutine(AlertCheckTimeCoroutine);
                        AlertCheckTimeCoroutine = null;
                    }

                    // Picks the nearest growth-guide offer from the Growdata just read.
                    ShopGuideSetting(m_ShopGuideLeftTimeLabel);

                    int grade_3Cnt = 0;
                    int dice_alreadyUsedCount = 0;
                    int dice_notUsedCount = 0;
                    bool bShowAdvenBtnRedEffect = false;

                    // Adventure checks run only when tutorial 8 is 1; otherwise CompAdv stays 0
                    // and the adventure red effect stays off.
                    if (SingletonGO<UserAccount>.Instance.GetTutorial(8) == 1)
                    {
                        CompAdv = webResponse.CompAdv;

                        // Counts characters not on an adventure whose card grade is above 1, and
                        // lights the character red dot for a newly received card or an
                        // OopartsNewAlert. The loop ends early once the dot is on and more than
                        // two such characters are counted.
                        for (int i = 0; i < characterInventory.Count; i++)
                        {
                            UserCharCard user = characterInventory[i];
                            if(user == null)
                            {
                                continue;
                            }

                            if (user.Adventure == 0)
                            {
                                CCharCardInfo data = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(user.CharIdx);
                                if(data.Grade > 1)
                                {
                                    ++grade_3Cnt;
                                }
                            }

                            GameObject new3 = UiManagementMenu.menuCharacter.uiSpriteNoticeNew.gameObject;
                            if (!new3.activeSelf)
                            {
                                if (user.NewGet == 1 || SingletonGO<UserAccount>.Instance.OopartsNewAlert)
                                {
                                    new3.SetActive(true);
                                }
                            }

                            if (new3.activeSelf && grade_3Cnt > 2)
                            {
                                break;
                            }
                        }

                        // 3성 캐릭터 3명 이상부터 주사위 모험도 체크
                        for (int i = 0; i < SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Slot.Count; i++)
                        {
                            // Among opened slots (UserDiceIdx not -1) it counts dice already on an
                            // adventure, stopping at three, and notes whether at least one is
                            // free.
                            CUserDice data = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Slot[i];

                            // 개방된 슬롯 체크
                            if (data.UserDiceIdx != -1)
                            {
                                // 모험 체크
                                if (data.Adventure != 0)
                                {
                                    ++dice_alreadyUsedCount;

                                    if(dice_alreadyUsedCount > 2)
                                    {
                                        break;
                                    }
                                }
                                else if(dice_notUsedCount == 0)
                                {
                                    ++dice_notUsedCount;
                                }
                            }
                        }

                        // Example: three eligible characters, two dice out and one free die show
                        // the effect; a third die out or a missing free die does not.
                        if (grade_3Cnt > 2 && dice_alreadyUsedCount < 3 && dice_notUsedCount > 0)
                        {
                            bShowAdvenBtnRedEffect = true;
                        }
                    }

                    m_ChallengePlayingObj.SetActive(false);

                    // Slots beyond the event count are hidden. Types 100, 110 and 111 set their
                    // own sprites, other types keep the slot's current sprite. SetAlertTimeCheck
                    // then re-runs RequestAlert when the first event closes.
                    if (m_PvpEventList.Count > 0)
                    {
                        for (int i = 0; i < m_EventSpriteList.Count; ++i)
                        {
                            if (i < m_PvpEventList.Count)
                            {
                                m_EventSpriteList[i].gameObject.SetActive(true);
                                switch (m_PvpEventList[i].EvtType)
                                {
                                    case 100:
                                        m_EventSpriteList[i].spriteName = "img_event_freebattle";
                                        break;
                                    case 110:
                                        m_EventSpriteList[i].spriteName = "img_event_fever";
                                        break;
                                    case 111:
                                        m_EventSpriteList[i].spriteName = "img_event_gold";
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                m_EventSpriteList[i].gameObject.SetActive(false);
                            }
                        }

                        m_EventGrid.Reposition();
                        AlertCheckTimeCoroutine = StartCoroutine(SetAlertTimeCheck());
                    }
                    else
                    {
                        for (int i = 0; i < m_EventSpriteList.Count; ++i)
                        {
                            if (m_EventSpriteList[i].gameObject.activeSelf)
                            {
                                m_EventSpriteList[i].gameObject.SetActive(false);
                            }
                        }
                    }

                    // The attendance red dot follows alertQuest, on only for 1.
                    m_NewAtenceIcon.SetActive(alertQuest == 1);

                    // Black Market Applying

                    if (SingletonGO<UserAccount>.Instance.UserInfoPrefs.BlackMarketState != BlackshopLeftTime)
                    {
                        // A changed black-market time is saved per user. A positive time shows the
                        // alert and timer, and opens the tutorial step with 1 when the saved state
                        // was 0; a saved -1 with time 0 opens it with 0.
                        if (BlackshopLeftTime > 0)
                        {
                            if (SingletonGO<UserAccount>.Instance.UserInfoPrefs.BlackMarketState == 0)
                            {
                                TutorialManager.Instance.BlackMarketStateOpen(1);
                            }

                            UiManagementMenu.menuShop.uiSpriteAlertBlackMarket.gameObject.SetActive(true);

                            UiManagementMenu.menuShop.uiLabelBlackMarketTime.text = ComUtils.GetFormatTimeLeftSecond(BlackshopLeftTime);
                        }
                        else if (SingletonGO<UserAccount>.Instance.UserInfoPrefs.BlackMarketState == -1 && BlackshopLeftTime == 0)
                        {
                            // 다음 주차로 넘어가고 10분이 지났을 때는 레드닷 갱신 처리 방식에서 OPEN으로 간주함.
                            TutorialManager.Instance.BlackMarketStateOpen(0);
                        }

                        // The state is written into the account prefs, then into this user's entry
                        // in the "UserPrefs" list, or appended to it, creating the list if none
                        // was saved.
                        bool c_check = false;
                        SingletonGO<UserAccount>.Instance.UserInfoPrefs.BlackMarketState = BlackshopLeftTime;
                        SingletonGO<UserAccount>.Instance.UserInfoPrefs.UserIdx = SingletonGO<UserAccount>.Instance.UserInfo.UserId;

                        UserBlackMarketInfoPrefs c_info = ComUtils.LoadInfoPrefs<UserBlackMarketInfoPrefs>("UserPrefs");
                        if (c_info != null)
                        {
                            for (int i = 0; i < c_info.UserPrefs.Count; i++)
                            {
                                if (c_info.UserPrefs[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfo.UserId)
                                {
                                    c_info.UserPrefs[i].BlackMarketState = BlackshopLeftTime;

                                    ComUtils.SavePlayerPrefs("UserPrefs", c_info);
                                    c_check = true;
                                    break;
                                }
                            }
                        }

                        if (!c_check)
                        {
                            if (c_info != null)
                            {
                                c_info.UserPrefs.Add(SingletonGO<UserAccount>.Instance.UserInfoPrefs);
                            }
                            else
                            {
                                c_info = new UserBlackMarketInfoPrefs();
                                c_info.UserPrefs = new List<UserInfoPrefs>();
                                c_info.UserPrefs.Add(SingletonGO<UserAccount>.Instance.UserInfoPrefs);
                            }

                            ComUtils.SavePlayerPrefs("UserPrefs", c_info);
                        }
                    }

                    // A tutorial quest in progress shows its progress as current/achieve, for
                    // example "2/5", and its alert follows State == 1; without data two fixed
                    // strings are shown.
                    if (ingQuestTutorial == 1)
                    {
                        TutorialObj.SetActive(true);
                        if (alertQuestTutorial != null)
                        {
                            var data = SingletonGO<TableMGR>.Instance.TutorialQuestData.FindFromTutorialIdx(alertQuestTutorial.TutorialIdx);
                            if (data != null)
                            {
                                TutorialDetailLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(data.QuestDetail), string.Format("{0}/{1}", alertQuestTutorial.CurrentCnt, alertQuestTutorial.AchieveCnt));
                                TutorialTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(data.TutorialNameIdx);
                            }
                            TutorialAlertObj.SetActive(alertQuestTutorial.State == 1);
                        }
                        else
                        {
                            TutorialDetailLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 250);
                            TutorialTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 251);
                        }
                    }
                    else
                    {
                        TutorialObj.SetActive(false);
                    }

                    #region _ALERT_RED_DOT_EFFECT_

                    // These flags are only turned on here; this method never clears them, so a
                    // badge stays lit until other code resets its flag.
                    if (LobbySceneController.Instance.m_MailCnt != 0)
                    {
                        SingletonGO<UserAccount>.Instance.MailAlert = true;
                    }

                    if (recvnotice > 0)
                    {
                        SingletonGO<UserAccount>.Instance.NoticeAlert = true;
                    }

                    if (CompAdv != 0)
                    {
                        SingletonGO<UserAccount>.Instance.AdventureAlert = true;
                    }

                    if (collaboCombination != 0)
                    {
                        SingletonGO<UserAccount>.Instance.CollaboAlert = true;
                    }

                    if (HeroUpgrade != 0 || SingletonGO<UserAccount>.Instance.HeroSkillUp != 0)
                    {
                        SingletonGO<UserAccount>.Instance.HeroAlert = true;
                    }

                    if (waitFriends != 0)
                    {
                        m_WaitFriend.gameObject.SetActive(true);
                        m_WaitFriend.DOPlay();
                        SoundManager.Instance.PlaySound("NOTICE_01", SoundInfoData.SoundType.FX); 
                    }

                    if (0 < facebookEvent)
                    {
                        m_NewSocialEvent.SetActive(true);
                    }

                    if (buyMonthlyItem == 0)
                    {
                        SingletonGO<UserAccount>.Instance.MonthlyAlert = false;
                        m_MonthlySprite.gameObject.SetActive(false);
                    }
                    else
                    {
                        SingletonGO<UserAccount>.Instance.MonthlyAlert = true;
                        m_MonthlySprite.gameObject.SetActive(true);
                        // Integer division: 172800 gives 2 days, any value below 86400 gives 0.
                        m_Day = buyMonthlyItem / 86400;
                        // Reward already received: with days left only the claim icon hides, with
                        // none the whole badge hides. Not received: the daily-pack panel closes
                        // and the claim icon shows.
                        if (m_ReceiveMonthlyItem > 0)
                        {
                            if (m_Day > 0)
                            {
                                m_MonthlyIconObj.SetActive(false);
                            }
                            else
                            {
                                m_MonthlySprite.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            OnClickDailyLeft();
                            m_MonthlyIconObj.SetActive(true);
                        }

                    }

                    if (freeGacha > 0 || mileage > 0)
                    {
                        SingletonGO<UserAccount>.Instance.ShopFreeAlert = true;
                    }

                    // Badge widgets follow the account flags, which also covers flags set by
                    // earlier replies.
                    if (SingletonGO<UserAccount>.Instance.MailAlert)
                    {
                        m_NewMailIcon.SetActive(true);
                        m_MailCountLabel.text = LobbySceneController.Instance.m_MailCnt.ToString();
                    }

                    if (SingletonGO<UserAccount>.Instance.NoticeAlert)
                    {
                        m_NewNoticeIcon.SetActive(true);
                    }

                    // The completed-adventure style takes priority; without it the button shows
                    // the available-adventure style only when bShowAdvenBtnRedEffect is set.
                    if (SingletonGO<UserAccount>.Instance.AdventureAlert)
                    {
                        m_NewAdventure.gameObject.SetActive(true);
                        m_NewAdventure.color = new Color32(255, 232, 235, 255);
                        m_AdventureLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1016);
                        m_AdventureLabel.color = new Color32(240, 24, 45, 255);
                        m_AdventureCompleteIcon.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_AdventureCompleteIcon.gameObject.SetActive(false);

                        if (bShowAdvenBtnRedEffect)
                        {
                            m_NewAdventure.gameObject.SetActive(true);

                            m_NewAdventure.color = new Color32(222, 252, 254, 255);
                            m_AdventureLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 25);
                            m_AdventureLabel.color = new Color32(18, 133, 87, 255);
                        }
                        else
                        {
                            m_NewAdventure.gameObject.SetActive(false);
                        }

                    }

                    if (SingletonGO<UserAccount>.Instance.CollaboAlert)
                    {
                        UiManagementMenu.menuCollaboration.uiSpriteNoticeNew.gameObject.SetActive(true);
                    }

                    if (SingletonGO<UserAccount>.Instance.HeroAlert)
                    {
                        UiManagementMenu.menuHero.uiSpriteNoticeNew.gameObject.SetActive(true);
                    }

                    if (SingletonGO<UserAccount>.Instance.ShopFreeAlert)
                    {
                        UiManagementMenu.menuShop.uiSpriteNoticeNew.gameObject.SetActive(true);
                    }

                    if (SingletonGO<UserAccount>.Instance.DiceAlert)
                    {
                        UiManagementMenu.menuDice.uiLabelSale.gameObject.SetActive(true);
                    }
                    #endregion _ALERT_RED_DOT_EFFECT_

                    // The friend popup appears only outside a tutorial, that is at NONE or at END
                    // or beyond.
                    if (TutorialManager.Instance.CurrentTutorial == TutorialManager.TutorialType.NONE || TutorialManager.Instance.CurrentTutorial >= TutorialManager.TutorialType.END)
                    {
                        if (webResponse.PopUpFriends.current.Count > 0)
                        {
                            TutorialManager.Instance.SNSFriendPopUp(webResponse.PopUpFriends.current);
                        }
                    }

                    // A pending attendance opens the attendance panel and refreshes lobby events.
                    // Otherwise achieved daily quests, when this object is active, reset the
                    // banner tween and show the last one.
                    if (SingletonGO<UserAccount>.Instance.IsAttend != 0)
                    {
                        OnClickAtenceButtonClick();
                        WebRequest.LobbyEvent(ResponseLobbyEvent);
                    }
                    else if (DailyQuestDatas.Count > 0 && gameObject.activeSelf)
                    {
                        m_IsClickAlert = false;
                        m_AlertTweenPositionMission.DORewind();
                        callAlert();
                    }


                    //코스튬이 삭제되었을때 팝업창
                    if (costumeDeleted.Count > 0)
                    {
                        string costumeNameStr = string.Empty;
                        CostumeDataInfo group = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeDeleted[0].CostumeIdx);
                        if (group != null)
                        {
                            costumeNameStr = SingletonGO<StrMGR>.Instance.GetString(group.NameStrIdx);
                        }
                        UI_CommonPopup.DelOk delok = delegate
                        {
                            return;
                        };
                        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 341), costumeNameStr), delok, null);
                    }


                    // The costume red dot follows NewCostumeList as rebuilt by the hourly step.
                    UiManagementMenu.menuCostume.uiSpriteNoticeNew.gameObject.SetActive(LobbySceneController.Instance.NewCostumeList.Count > 0);
                }
            }
            // Runs on failure as well, so the chain always ends with input unblocked.
            m_IsAlertDone = true;
            UICamera.ignoreAllEvents = false;
        }

        /// <summary>
        /// Blocks input, fetches costumes for the card's resource and, on success, sets
        /// LobbySceneController.m_VoidMethod and calls ChangeWindow. The stored action collects the
        /// user's cards that share the resource index and opens the costume menu with them. Input
        /// is restored on both outcomes.
        /// </summary>
        public void OnClickCostumeInfo(CCharCardInfo cCharCardInfo)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;

            WebRequest.CostumeList(cCharCardInfo.ResIdx, (response) =>
            {
                if (response.Success)
                {
                    WebResponseCostumeList dataCos = WebResponseCostumeList.Create(response);

                    LobbySceneController.Instance.m_VoidMethod = () =>
                    {
                        CCharCardInfo charOriginData = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(cCharCardInfo.CardIdx);
                        List<UserCharCard>[] userCharData = SingletonGO<TableMGR>.Instance.GetOneByTypeofUserCharCardList();
                        List<UserCharCard> charCheckList = new List<UserCharCard>();
                        List<UserCharCard> charList = new List<UserCharCard>();

                        // Only the first two lists from GetOneByTypeofUserCharCardList are
                        // searched.
                        charList.AddRange(userCharData[0]);
                        charList.AddRange(userCharData[1]);

                        List<CCharCardInfo> charInfoList = SingletonGO<TableMGR>.Instance.GetCharCardInfoByResIdx(charOriginData.ResIdx);

                        // Nested match of table cards against owned cards by CardIdx and CharIdx;
                        // the result follows charInfoList order.
                        for (int i = 0; i < charInfoList.Count; i++)
                        {
                            for (int j = 0; j < charList.Count; j++)
                            {
                                if (charInfoList[i].CardIdx == charList[j].CharIdx)
                                {
                                    charCheckList.Add(charList[j]);
                                }
                            }
                        }

                        var CostumeMM = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_CHARACTERCOSTUME_MENU, GameCommon.m_UiCenter) as LobbyUI_CharacterCostumeMenu;

                        CostumeMM.Init(charCheckList, charOriginData, dataCos.costumes.current, dataCos.products);
                    };

                    LobbySceneController.Instance.ChangeWindow();
                }

                UICamera.ignoreAllEvents = false;
                AllowBackKey = true;
            });
        }

        #region Get Responses

        /// <summary>
        /// Waits until a view is stacked above the lobby (more than one active), then shows the
        /// achieved-quest popup and clears AchievedQuests, so the same quests are not shown twice.
        /// </summary>
        private IEnumerator Waitcor()
        {
            yield return new WaitUntil(() => SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count > 1);

            var uiPopup = SingletonGO<ViewControllerMGR>.Instance.CreateViewControllerManual(AssetBundlePathes.Ui_Prefab_Tutorial, "ui_tutorial_out_quest", SingletonGO<CamMGR>.Instance.GetDepth100()) as UITutorialQuestPopup;
            uiPopup.init(SingletonGO<UserAccount>.Instance.AchievedQuests);
            SingletonGO<UserAccount>.Instance.AchievedQuests = null;
        }

        /// <summary>
        /// Adds one icon for the challenge when its texture loads. Win-count challenges use the
        /// item of the reward with the highest WinCount, three nightmare kinds use fixed skill
        /// icons, and other kinds use the basic hero's skill icon.
        /// </summary>
        void SetChallengeTexture(ChallengesInfo ChallengesInfo, List<Texture> ChallengeCharIcon)
        {
            switch (ChallengesInfo.ChallengeKindIdx)
            {
                case (int)EChallengeKindIdx.WinCount3:
                case (int)EChallengeKindIdx.WinCount5:
                    List<CChallengeStageInfo> challengeWinRewardList = SingletonGO<TableMGR>.Instance.GetChallengeWinRewardInfoByChallengeKindIdx(ChallengesInfo.ChallengeKindIdx);
                    int nMaxRewardWinCount = 0;
                    int nMaxRewardItem = 0;

                    // 챌린지 개별 정보에 존재하는 탈것 이미지 대신, 최고 시즌패스 보상 이미지를 출력합니다.
                    for (int iter = 0; iter < challengeWinRewardList.Count; ++iter)
                    {
                        // get reward - only one item rule
                        if (challengeWinRewardList[iter].WinCount > nMaxRewardWinCount)
                        {
                            // Strict greater-than keeps the first of equal counts: for WinCount 3,
                            // 5 and 5 the first 5's Reward[0] is used.
                            nMaxRewardWinCount = challengeWinRewardList[iter].WinCount;
                            nMaxRewardItem = challengeWinRewardList[iter].Reward[0];
                        }
                    }

                    CResItemInfo item = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(nMaxRewardItem);
                    Texture tex = ComUtils.AssetBundles.GetItemIcon<Texture>(item.IconSpriteName);
                    if (tex != null)
                    {
                        ChallengeCharIcon.Add(tex);
                    }
                    break;
                case (int)EChallengeKindIdx.Nightmare_MuDo:
                    Texture mudoSkillIcon = ComUtils.AssetBundles.GetSkillIcon<Texture>("icon_skill_mudo_n");
                    if (mudoSkillIcon != null)
                    {
                        ChallengeCharIcon.Add(mudoSkillIcon);
                    }
                    break;
                case (int)EChallengeKindIdx.Nightmare_YulGang:
                    Texture yulgangSkillIcon = ComUtils.AssetBundles.GetSkillIcon<Texture>("icon_skill_yulgang_n");
                    if (yulgangSkillIcon != null)
                    {
                        ChallengeCharIcon.Add(yulgangSkillIcon);
                    }
                    break;
                case (int)EChallengeKindIdx.Nightmare_RapperNudel:
                    Texture rapperSkillIcon = ComUtils.AssetBundles.GetSkillIcon<Texture>("icon_skill_rapper_n");
                    if (rapperSkillIcon != null)
                    {
                        ChallengeCharIcon.Add(rapperSkillIcon);
                    }
                    break;
                default:
                    CChallengeKindInfo basicInfo = SingletonGO<TableMGR>.Instance.ChallengeKindInfoData.FindFromChallengeKindIndex(ChallengesInfo.ChallengeKindIdx);

                    CResCharHeroInfo charInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(basicInfo.BasicHeroIdx);
                    // The name is built from ImagePrefab, so "abc" gives "icon_skill_abc_n".
                    Texture skillIcon = ComUtils.AssetBundles.GetSkillIcon<Texture>("icon_skill_" + (charInfo.ImagePrefab) + "_n");

                    if (skillIcon != null)
                    {
                        ChallengeCharIcon.Add(skillIcon);
                    }
                    break;
            }
        }

        /// <summary>
        /// Stores lobby events only when the lobby banner is used; failures are ignored.
        /// </summary>
        private void ResponseLobbyEvent(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                if (AppMGR.Instance.UseLobbyBanner)
                {
                    WebResponseLobbyEvent webResponse = WebResponseLobbyEvent.Create(response);
                    DataManager.SharedInstance.SetLobbyEvent(webResponse);
                }
            }
        }
        #endregion Get Responses

        /// <summary>
        /// Waits until the challenge animation plays, then shows each texture for eight seconds and
        /// wraps around; three textures show 0, 1, 2, 0 and so on. Clearing m_IsDontChangeIcon ends
        /// the loop at its next check.
        /// </summary>
        IEnumerator IconChange(List<Texture> TextureList)
        {
            yield return new WaitUntil(() => m_ChallengeCharIconAnimation.isPlaying);
            var i = 0;
            while (m_IsDontChangeIcon)
            {
                m_HeroTexture.mainTexture = TextureList[i];
                ++i;
                if (TextureList.Count <= i)
                {
                    i = 0;
                }
                yield return new WaitForSeconds(8f);
                if (m_IsDontChangeIcon == false)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Every second it shows the current challenge's time and icon, counts every challenge
        /// down, and drops expired ones along with their textures, since the two lists are kept
        /// index-aligned. Every fifth second it moves to the next challenge. When the list empties
        /// and the lobby is the only view, RequestAlert refreshes.
        /// </summary>
        IEnumerator SetChallengIconLabel(List<Texture> TextureList, List<ChallengesInfo> Challenge)
        {
            int idx = 0;
            int fivecheck = 0;
            while (Challenge.Count > 0)
            {
                m_ChallengeRemainLabel.text = ComUtils.GetFormatTimeLeftSecond(Challenge[idx].RemainTime) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 566);
                m_ChallengeIconTexture.mainTexture = TextureList[idx];
                yield return new WaitForSeconds(1f);
                ++fivecheck;
                for (int i = 0; i < Challenge.Count; ++i)
                {
                    Challenge[i].RemainTime -= 1;
                    if (Challenge[i].RemainTime <= 0)
                    {
                        Challenge.RemoveAt(i);
                        TextureList.RemoveAt(i);
                        // Removal before the shown index shifts it down so the same challenge
                        // stays shown: idx 2 with i 0 removed becomes 1. The i-- revisits the
                        // element that moved into slot i.
                        if (i < idx)
                        {
                            idx--;
                        }
                        i--;
                    }
                }

                // After removals idx can point past the end, so it wraps to 0.
                if (idx >= Challenge.Count)
                {
                    idx = 0;
                }

                if (fivecheck >= 5)
                {
                    fivecheck = 0;
                    ++idx;
                    if (idx >= Challenge.Count)
                    {
                        idx = 0;
                    }
                }

                if (Challenge.Count <= 0)
                {
                    if (SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count == 1)
                    {
                        RequestAlert();
                    }
                }
            }
        }


        /// <summary>
        /// Converts each CloseTime in HHmmss to seconds from server time; a time-only ParseExact
        /// uses today's date. Close 153000 at server time 15:20:00 gives 600. All values then drop
        /// by one per second, and the first one to reach zero triggers RequestAlert and ends the
        /// loop.
        /// </summary>
        IEnumerator SetAlertTimeCheck()
        {
            List<double> LeftTimeList = new List<double>();
            for (int i = 0; i < m_PvpEventList.Count; i++)
            {
                DateTime Controledtime = DateTime.ParseExact(m_PvpEventList[i].CloseTime, "HHmmss", null);
                LeftTimeList.Add((Controledtime - SingletonGO<UserAccount>.Instance.m_ServerTime).TotalSeconds);
            }

            while (LeftTimeList.Count > 0)
            {
                for (int i = 0; i < LeftTimeList.Count; i++)
                {
                    LeftTimeList[i] -= 1;
                    if (LeftTimeList[i] <= 0)
                    {
                        RequestAlert();
                        LeftTimeList.Clear();
                        break;
                    }
                }
                yield return new WaitForSeconds(1);
            }
        }

        /// <summary>
        /// Shows m_Growdata's remaining time, then each second refreshes the label, lowers difftime
        /// and advances NowTime by a second. Advancing NowTime keeps the wall-clock correction in
        /// ShopGuideSetting from subtracting time already counted here.
        /// </summary>
        IEnumerator ShopGuideLeftTimeSetting(UILabel TimeLabel)
        {
            m_Lefttime = m_Growdata.difftime;
            TimeLabel.text = ComUtils.GetFormatTimeLeftSecond(m_Lefttime) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 566);

            while (m_Growdata != null)
            {
                yield return new WaitForSeconds(1);
                m_Lefttime = m_Growdata.difftime;

                if (TimeLabel != null)
                {
                    TimeLabel.text = ComUtils.GetFormatTimeLeftSecond(m_Lefttime) + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 566);
                }
                m_Time -= 1;
                m_Growdata.difftime--;
                m_Growdata.NowTime = m_Growdata.NowTime.AddSeconds(1);
                // An expired offer is removed and ShopGuideSetting picks the next one, restarting
                // this countdown; with no offer left m_Growdata becomes null and this loop ends.
                if (m_Growdata.difftime < 0)
                {
                    m_GrowdataList.Remove(m_Growdata);
                    if (TimeLabel != null)
                    {
                        ShopGuideSetting(TimeLabel);
                    }
                }
            }
        }


        /// <summary>
        /// Shows the last queued quest and removes it, only while the banner has not been
        /// dismissed.
        /// </summary>
        public void callAlert()
        {
            if (m_IsClickAlert == false)
            {
                if (DailyQuestDatas.Count > 0)
                {
                    AlertTopUI(DailyQuestDatas[DailyQuestDatas.Count - 1]);
                    DailyQuestDatas.RemoveAt(DailyQuestDatas.Count - 1);
                }
            }
        }

        /// <summary>
        /// Sort order for mission alerts: higher State first, then higher MissionIdx. (State 1, idx
        /// 5) comes before (State 0, idx 9), and among State 1 idx 9 comes before idx 5.
        /// </summary>
        int SortNew(WebResponseAlertList.MnAAlert alert1, WebResponseAlertList.MnAAlert alert2)
        {
            int idx1 = alert1.MissionIdx;
            int idx2 = alert2.MissionIdx;
            if (alert1.State > alert2.State)
            {
                return -1;
            }
            else if (alert1.State < alert2.State)
            {
                return 1;
            }
            else
            {
                if (idx1 > idx2)
                {
                    return -1;
                }
                else if (idx1 < idx2)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Resets the dismissed flag, fills the banner with the quest and replays its slide-in.
        /// </summary>
        void AlertTopUI(DailyQuestData MnA)
        {
            m_IsClickAlert = false;
            SetMissionDisplay(MnA, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 189), "img_alert_missionevent_finish_bg", "img_alert_missionevent_ing_bg", "img_alert_missionevent_check_bg", new Color32(141, 94, 48, 255));
            m_AlertTweenPositionMission.DORestart();
        }

        void SetMissionDisplay(DailyQuestData questData, string nameStr, string finishSprite, string ingSprite, string checkSprite, Color32 nameEffect)
        {
            CDailyQuestInfo questInfo = SingletonGO<TableMGR>.Instance.DailyQuestInfoData.FindFromQuestIndex(questData.QuestIdx);

            m_AlertPopUpMission.Index = questData.QuestIdx;
            // Line breaks become spaces so the detail fits the banner's one line.
            string missionInfo = string.Format(SingletonGO<StrMGR>.Instance.GetString(questInfo.QuestDetail), questInfo.QuestCnt).Replace("\n", " ");
            m_AlertPopUpMission.MissionInfo.text = missionInfo;
            m_AlertPopUpMission.MissionAttainment.text = string.Format("({0}/{1})", questData.CurrentCnt, questData.AchieveCnt);

            m_AlertPopUpMission.nameLabel.text = nameStr;
            m_AlertPopUpMission.nameLabel.effectColor = nameEffect;
            // The slot index is stored on the banner's UI data.
            m_AlertPopUpMission.UIData.m_Tag = questData.SlotIdx;

            m_AlertPopUpMission.gradeSpriteLine.spriteName = checkSprite;
            // State 1 uses the finish background, shows the select sprite and yellow text; other
            // states use the in-progress background.
            if (questData.State == 1)
            {
                m_AlertPopUpMission.gradeSpriteBg.spriteName = finishSprite;
                m_AlertPopUpMission.spriteSelect.gameObject.SetActive(true);
                m_AlertPopUpMission.MissionInfo.color = new Color32(255, 235, 70, 255);
            }
            else
            {
                m_AlertPopUpMission.gradeSpriteBg.spriteName = ingSprite;
                m_AlertPopUpMission.spriteSelect.gameObject.SetActive(false);
                m_AlertPopUpMission.MissionInfo.color = new Color32(53, 2, 21, 255);
            }
        }

        /// <summary>
        /// 외부 호출, 뎁스 반환 할때 호출
        /// </summary>
        public void SetLobbyTopMenuDepth(int depth)
        {
            depth += 1;
            //넷배이스와 셀럭터의 뎁스 차이가 있어서 차이를 더해 줌
            m_RootPanel.depth = depth;
            // Passing 10 gives the root panel 11 and the profile panel 12.
            m_ProfilePanel.depth = depth + 1;
        }

        public void SetPanelDepth()
        {
            // Keeps the profile panel one above the root panel.
            m_ProfilePanel.depth = m_RootPanel.depth + 1;
        }

        /// <summary>
        /// Writes balloons and recharge time, gold, seed, key, level, the experience bar, arena
        /// name, points and nickname from the account, and stores the currency values the
        /// Performance methods animate from.
        /// </summary>
        public void SetLobbyTopMenu()
        {
            // Balloon
            if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < LobbySceneController.Instance.m_BalloonMax)
            {
                int chargeTime = SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime;
                if (chargeTime > 0)
                {
                    m_Balloon.text = SingletonGO<UserAccount>.Instance.UserInfo.Clover.ToString();
                    m_BalloonTime.text = ComUtils.GetFormatTime(chargeTime);
                    m_BalloonTime.gameObject.SetActive(true);
                }
                else
                {
                    m_Balloon.text = SingletonGO<UserAccount>.Instance.UserInfo.Clover.ToString();
                    m_BalloonTime.text = "MAX";
                    m_BalloonTime.gameObject.SetActive(false);

                }
            }
            else
            {
                m_Balloon.text = SingletonGO<UserAccount>.Instance.UserInfo.Clover.ToString();
                m_BalloonTime.text = "MAX";
                m_BalloonTime.gameObject.SetActive(false);

            }

            // Gold, Seed, Key
            m_Gold.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(SingletonGO<UserAccount>.Instance.UserInfo.Gold);
            m_Seed.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(SingletonGO<UserAccount>.Instance.UserInfo.Seed);
            m_Key.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(SingletonGO<UserAccount>.Instance.UserInfo.MysteryKey);
            m_Level.text = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Level.ToString();


            balloon = SingletonGO<UserAccount>.Instance.UserInfo.Clover;
            seed = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
            gold = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
            key = SingletonGO<UserAccount>.Instance.UserInfo.MysteryKey;

            // Profile Image
            CCharCardInfo charClassData = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);

            if (charClassData != null)
            {
                CCharGrowupInfo dataCharGrowInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charClassData.Grade);
                if (dataCharGrowInfo != null)
                {
                    CCharLvUpExp expdata = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(charClassData.Grade);

                    if (expdata != null)
                    {
                        int exp      = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Exp;
                        int nowLevel = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Level;

                        // Zero experience or max level shows 0. Level 1 uses exp over Lv[1]; above
                        // that, (exp - Lv[level-1]) / (Lv[level] - Lv[level-1]). Example: level 3,
                        // Lv[2] 200, Lv[3] 500, exp 350 give 150/300 = 0.5.
                        if (exp <= 0) //경험치가 0일때
                        {
                            m_SliderExp.value = 0;
                        }
                        else if (nowLevel >= dataCharGrowInfo.MaxLevel) //최대 렙일 경우
                        {
                            float n = 0;
                            m_SliderExp.value = n;
                        }
                        else
                        {
                            float slidervalue = 0;
                            if (nowLevel <= 1)
                            {
                                slidervalue = ((float)exp / (float)expdata.Lv[1]);
                            }
                            else
                            {
                                int befroelevelexp = expdata.Lv[nowLevel - 1];
                                if (exp == befroelevelexp)
                                {
                                    slidervalue = 0;
                                }
                                else
                                {
                                    slidervalue = (float)(exp - befroelevelexp) / (float)(expdata.Lv[nowLevel] - befroelevelexp);
                                }
                            }
                            m_SliderExp.value = slidervalue;
                        }
                        // Floored, so 0.999 reads "99%".
                        m_PercentExp.text = Mathf.FloorToInt(m_SliderExp.value * 100).ToString() + "%";
                    }
                }
            }

            // Profile ArenaName

            CPvpChaperInfo ChaperName = SingletonGO<TableMGR>.Instance.GetPvPChapterNameByID(SingletonGO<AppMGR>.Instance.PvpInfo.chapterId);
            // The arena label is the rank string plus StageLV when StageLV is positive, else the
            // stage's own name.
            CPvpStageInfo StageInfo = SingletonGO<TableMGR>.Instance.GetPvpStageInfoByChapterId(ChaperName.ChapterID, SingletonGO<UserAccount>.Instance.UserPvpInfo[0].ptBattle);

            int nStageLV = StageInfo.StageLV;
            if (0 < nStageLV)
            {
                string StageRank = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 144);
                m_ArenaName.text = StageRank + StageInfo.StageLV.ToString();
            }
            else
            {
                m_ArenaName.text = SingletonGO<StrMGR>.Instance.GetString(StageInfo.NameStrIdx);
            }

            m_ArenaPoint.text = SingletonGO<UserAccount>.Instance.UserPvpInfo[0].ptBattle.ToString();
            m_NickName.text = SingletonGO<UserAccount>.Instance.UserInfo.NickName;
        }

        /// <summary>
        /// Tweens the shown gold from the cached value to the account value over one second,
        /// writing the formatted number on each update. On completion it stores and shows the exact
        /// value; nothing happens when the values already match.
        /// </summary>
        public void PerformanceGold()
        {
            if (gold != SingletonGO<UserAccount>.Instance.UserInfo.Gold)
            {
                int startValue = gold;
                int endValue = SingletonGO<UserAccount>.Instance.UserInfo.Gold;

                Tweener twee = DOTween.To(() => startValue, (value) =>
                    startValue = value, endValue, 1);

                twee.OnComplete(() =>
                {
                    gold = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
                    m_Gold.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(SingletonGO<UserAccount>.Instance.UserInfo.Gold);
                });

                twee.OnUpdate(() =>
                {
                    m_Gold.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(startValue);
                });
            }
        }

        /// <summary>
        /// Same steps as PerformanceGold for seed.
        /// </summary>
        public void PerformanceSeed()
        {
            if (seed != SingletonGO<UserAccount>.Instance.UserInfo.Seed)
            {
                int startValue = seed;
                int endValue = SingletonGO<UserAccount>.Instance.UserInfo.Seed;

                Tweener twee = DOTween.To(() => startValue, (value) =>
                    startValue = value, endValue, 1);

                twee.OnComplete(() =>
                {
                    seed = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
                    m_Seed.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(SingletonGO<UserAccount>.Instance.UserInfo.Seed);
                });

                twee.OnUpdate(() =>
                {
                    m_Seed.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(startValue);
                });
            }
        }

        /// <summary>
        /// Same steps as PerformanceGold for mystery keys.
        /// </summary>
        public void PerformanceKey()
        {
            if (key != SingletonGO<UserAccount>.Instance.UserInfo.MysteryKey)
            {
                int startValue = key;
                int endValue = SingletonGO<UserAccount>.Instance.UserInfo.MysteryKey;

                Tweener twee = DOTween.To(() => startValue, (value) =>
                    startValue = value, endValue, 1);

                twee.OnComplete(() =>
                {
                    key = SingletonGO<UserAccount>.Instance.UserInfo.MysteryKey;
                    m_Key.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(SingletonGO<UserAccount>.Instance.UserInfo.MysteryKey);
                });

                twee.OnUpdate(() =>
                {
                    m_Key.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(startValue);
                });
            }
        }

        /// <summary>
        /// Same steps as PerformanceGold for balloons, plus the gain effect.
        /// </summary>
        public void PerformanceBalloon()
        {
            if (balloon != SingletonGO<UserAccount>.Instance.UserInfo.Clover)
            {
                int startValue = balloon;
                int endValue = SingletonGO<UserAccount>.Instance.UserInfo.Clover;

                Tweener twee = DOTween.To(() => startValue, (value) =>
                    startValue = value, endValue, 1);

                twee.OnComplete(() =>
                {
                    balloon = SingletonGO<UserAccount>.Instance.UserInfo.Clover;
                    m_Balloon.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(SingletonGO<UserAccount>.Instance.UserInfo.Clover);
                });

                twee.OnUpdate(() =>
                {
                    m_Balloon.text = SingletonGO<GuiMGR>.Instance.NumberToStrComma(startValue);
                });

                // Checked right after the tween is created, before any update has changed
                // startValue, so 3 to 5 plays the effect and 5 to 3 does not.
                if (startValue < endValue)
                {
                    m_FXAddBalloon.SetActive(true);
                }

            }
        }

        private void Update()
        {
            if (m_IsUpdate)
            {
                if (SingletonGO<UserAccount>.Instance.UserInfo != null && SingletonGO<UserAccount>.Instance.UserInfo.CurDeck != null && SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar != null)
                {
                    m_Level.text = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.Level.ToString();
                }

                m_IsUpdate = false;
            }

            // Turns the effect off one second into the particle system's run.
            if (m_FXAddBalloon.activeSelf && 1.0f <= m_PSAddBalloon.time)
            {
                m_FXAddBalloon.SetActive(false);
            }

            this.UpdateManagementMenu();
        }

        /// <summary>
        /// Does nothing when no management menu exists.
        /// </summary>
        private void UpdateManagementMenu()
        {
            if (this.UiManagementMenu == null)
            {
                return;
            }

            this.UpdateManagementMenuShop();
        }

        /// <summary>
        /// While the black-market alert is visible, ticks whenever m_Time exceeds 1, keeping the
        /// rest. With 0.4 s frames m_Time goes 0.4, 0.8, 1.2, then ticks and continues from 0.2.
        /// The alert hides when the time drops below 1.
        /// </summary>
        private void UpdateManagementMenuShop()
        {
            if (this.UiManagementMenu.menuShop == null)
            {
                return;
            }

            // Black Market Refresh Alert
            if (UiManagementMenu.menuShop.uiSpriteAlertBlackMarket.gameObject.activeSelf)
            {
                if (m_Time > 1f)
                {
                    m_Time -= 1f;
                    --BlackshopLeftTime;
                    UiManagementMenu.menuShop.uiLabelBlackMarketTime.text = ComUtils.GetFormatTimeLeftSecond(BlackshopLeftTime);

                    if (BlackshopLeftTime < 1)
                    {
                        UiManagementMenu.menuShop.uiSpriteAlertBlackMarket.gameObject.SetActive(false);
                    }
                }

                m_Time += Time.deltaTime;
            }
        }

        /// <summary>
        /// Stops the running countdown, subtracts elapsed time from every offer, drops expired ones
        /// and counts down the offer with the least time left; the label hides when none remain.
        /// Example: 300 and 120 with 20 seconds elapsed become 280 and 100, and the second is
        /// chosen.
        /// </summary>
        public void ShopGuideSetting(UILabel LeftTimeLabel)
        {
            double MinTime = 0d;
            int MinIndex = 0;

            if (ShopGuideLeftTimeCoroutine != null)
            {
                StopCoroutine(ShopGuideLeftTimeCoroutine);
            }

            if (m_GrowdataList.Count > 0)
            {
                MinTime = m_GrowdataList[0].difftime;

                LeftTimeLabel.gameObject.SetActive(true);

                var now = System.DateTime.Now;

                for (int i = 0; i < m_GrowdataList.Count; ++i)
                {
                    // Elapsed wall-clock seconds since the server stamped NowTime are taken off
                    // the stored difftime. NowTime is moved to now as well, so a later call only
                    // subtracts the time elapsed since this one.
                    double difftime = (now - m_GrowdataList[i].NowTime).TotalSeconds;
                    m_GrowdataList[i].difftime -= (int)difftime;
                    m_GrowdataList[i].NowTime = now;
                    if (m_GrowdataList[i].difftime < 0)
                    {
                        m_GrowdataList.RemoveAt(i);
                        i--;
                        continue;
                    }
                    else
                    {
                        if (m_GrowdataList[i] != null)
                        {
                            if (m_GrowdataList[i].difftime < MinTime)
                            {
                                MinTime = m_GrowdataList[i].difftime;
                                MinIndex = i;
                            }
                        }
                    }
                }

                // Removals after the minimum was found can shorten the list, so the index is
                // checked again.
                if (MinIndex < m_GrowdataList.Count)
                {
                    if (m_GrowdataList[MinIndex] != null)
                    {
                        m_Growdata = m_GrowdataList[MinIndex];
                        ShopGuideLeftTimeCoroutine = StartCoroutine(ShopGuideLeftTimeSetting(LeftTimeLabel));
                    }
                    else
                    {
                        m_Growdata = null;
                        LeftTimeLabel.gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_Growdata = null;
                    LeftTimeLabel.gameObject.SetActive(false);
                }
            }
            else
            {
                m_Growdata = null;
                LeftTimeLabel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Stores the shown offer's growIdx as the guide value and opens the shop guide popup only
        /// for non-zero; IsDontCreateContents is raised only around the load. Top-menu depth is set
        /// again afterwards.
        /// </summary>
        public void OnClickShopGuidePopUp()
        {
            int itemidx = m_Growdata.growIdx;
            SingletonGO<UserAccount>.Instance.ThisResultGame.Guide = itemidx;
            if (itemidx != 0)
            {
                IsDontCreateContents = true;
                var a = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_ShopGuide", GameCommon.m_UiCenter);
                IsDontCreateContents = false;
            }
            SetLobbyTopMenuDepth(m_RootPanel.depth);
        }

        /// <summary>
        /// Defers the level label refresh to the next Update.
        /// </summary>
        public void SetUpdateUserInfo()
        {
            m_IsUpdate = true;
        }

        public void LevelUP()
        {
        }

        /// <summary>
        /// Forwards to the debugger's cheat input.
        /// </summary>
        public void OnServerChangeCheatClick()
        {
            SingletonGO<UnUse.Debugger>.Instance.CheatInput();
        }

        public void setActiveGfitPoint(bool bActive)
        {
        }

        /// <summary>
        /// During a tutorial (after NONE, before END) it only flashes the profile overlay;
        /// otherwise it requests the user's own deck info.
        /// </summary>
        public void OnClickPlayerInfo()
        {
            if (TutorialManager.Instance.CurrentTutorial < TutorialManager.TutorialType.END && TutorialManager.Instance.CurrentTutorial > TutorialManager.TutorialType.NONE)
            {
                StartCoroutine(DisableOnOff(m_ProfileDisable));
            }
            else
            {
                WebRequest.FriendDeckInfo(SingletonGO<UserAccount>.Instance.UserInfo.UserId, ResponseUserDeckInfoList);
            }
        }

        /// <summary>
        /// Ignored when the deck info view is already on top. The deck toggle index is DeckIdx - 1,
        /// so deck 1 gives 0, and the PVP entry is added only when the reply has one.
        /// </summary>
        void ResponseUserDeckInfoList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_PlayerDeckInfo))
                {
                    WebResponseFriendDeckInfo webResponse = WebResponseFriendDeckInfo.Create(response);

                    DeckInventory deckinventory = webResponse.UserCurrentDeckInventory;
                    CUserDice usedice = webResponse.sns_userinfo.current.CurDice;
                    UserInfo userinfo = webResponse.sns_userinfo.current;
                    UserPvpInfo userpvpinfo = null;

                    if (webResponse.sns_PVPinfo.current.Count > 0)
                    {
                        userpvpinfo = webResponse.sns_PVPinfo.current[0];
                    }

                    int resettoggle = webResponse.sns_userinfo.current.CurDeck.DeckIdx - 1;
                    m_Intent.Clear();

                    m_Intent.Add("PlayerInventory", true);
                    m_Intent.Add("UserInventory", deckinventory);
                    m_Intent.Add("UserDice", usedice);
                    m_Intent.Add("UserInfo", userinfo);
                    m_Intent.Add("ResetToggleIdx", resettoggle);
                    m_Intent.Add("TotalRank", webResponse.TotalRank);
                    m_Intent.Add("AranaRank", webResponse.AranaRank);
                    m_Intent.Add("friend", webResponse.friend);
                    m_Intent.Add("friendInvite", webResponse.friendInvite);
                    m_Intent.Add("friendRequest", webResponse.friendRequest);

                    if (userpvpinfo != null)
                    {
                        m_Intent.Add("UserPvpInfo", userpvpinfo);
                    }

                    OnMoveAlertPopup();
                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_FRIEND_INFO, GameCommon.m_UiCenter, m_Intent);
                }

            }
        }
        #region Event Button Message
        /// <summary>
        /// Outside tutorials, blocks input, clears the banner, sets the balloon category and
        /// requests the shop list; ResponseShopList opens the panel and unblocks.
        /// </summary>
        public void OnBalloonClick()
        {
            if (TutorialManager.Instance.CurrentTutorial < TutorialManager.TutorialType.END && TutorialManager.Instance.CurrentTutorial > TutorialManager.TutorialType.NONE)
            {
                StartCoroutine(DisableOnOff(m_ShopDisable));
            }
            else
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                OnMoveAlertPopup();
                ButtonTweenScale(m_BalloonTrans);
                m_Intent.Clear();
                m_ShopTag = 4;
                m_ToggleIndex = 3;
                m_Intent.Add("category", "balloon");
                WebRequest.ShopUserList(1, ResponseShopList);
            }
        }

        /// <summary>
        /// Same steps as OnBalloonClick for the gold category.
        /// </summary>
        public void OnGoldClick()
        {
            if (TutorialManager.Instance.CurrentTutorial < TutorialManager.TutorialType.END && TutorialManager.Instance.CurrentTutorial > TutorialManager.TutorialType.NONE)
            {
                StartCoroutine(DisableOnOff(m_ShopDisable));
            }
            else
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                OnMoveAlertPopup();
                ButtonTweenScale(m_GoldTrans);
                m_Intent.Clear();
                m_ShopTag = 3;
                m_ToggleIndex = 2;
                m_Intent.Add("category", "gold");
                WebRequest.ShopUserList(1, ResponseShopList);
            }

        }

        /// <summary>
        /// Same steps as OnBalloonClick for the gem category.
        /// </summary>
        public void OnCashClick()
        {
            if (TutorialManager.Instance.CurrentTutorial < TutorialManager.TutorialType.END && TutorialManager.Instance.CurrentTutorial > TutorialManager.TutorialType.NONE)
            {
                StartCoroutine(DisableOnOff(m_ShopDisable));
            }
            else
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                OnMoveAlertPopup();
                ButtonTweenScale(m_GemTrans);
                m_Intent.Clear();
                m_ShopTag = 2;
                m_ToggleIndex = 1;
                m_Intent.Add("category", "gem");
                WebRequest.ShopUserList(1, ResponseShopList);
            }

        }

        /// <summary>
        /// Opens the daily shop category with no tutorial check, scaling the gem button.
        /// </summary>
        public void OnDailyClick()
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            OnMoveAlertPopup();
            ButtonTweenScale(m_GemTrans);
            m_Intent.Clear();
            m_ShopTag = 1;
            m_ToggleIndex = 0;
            m_Intent.Add("category", "daily");

            WebRequest.ShopUserList(1, ResponseShopList);
        }

        /// <summary>
        /// Adds the raw reply to the intent the click handler built, enabling the main camera first
        /// when it is off. Input is restored on both outcomes.
        /// </summary>
        void ResponseShopList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                if (!LobbySceneController.Instance.MainCamera.enabled)
                {
                    SetCamera();
                }

                m_Intent.Add("Response", response);
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, m_Intent, null, typeof(LobbyUI_ShopMenu_GoldItem));
            }
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Increments the character camera's culling mask and enables the main camera; callers
        /// reach it only while the main camera is off.
        /// </summary>
        private void SetCamera()
        {
            LobbySceneController.Instance.CharModelCamera.cullingMask++;
            LobbySceneController.Instance.MainCamera.enabled = true;
        }

        /// <summary>
        /// Opens the mailbox panel with its controller type, turning the main camera on first when
        /// needed.
        /// </summary>
        public void OnClickMail()
        {
            OnMoveAlertPopup();
            ButtonTweenScale(m_MailTrans);
            if (!LobbySceneController.Instance.MainCamera.enabled)
            {
                SetCamera();
            }

            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_mailbox)", GameCommon.m_UiCenter, null, null, typeof(LobbyUI_MailBox), true);
        }

        /// <summary>
        /// Reuses an existing settings view by pushing it on top and rebuilding its contents; a new
        /// one is loaded only when none exists.
        /// </summary>
        public void OnClickOption()
        {
            OnMoveAlertPopup();
            ButtonTweenScale(m_OptionTrans);
            if (!LobbySceneController.Instance.MainCamera.enabled)
            {
                SetCamera();
            }

            ViewController ctrl = SingletonGO<ViewControllerMGR>.Instance.FindViewController(typeof(LobbyUI_Setting));
            if (ctrl == null)
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_setting)", GameCommon.m_UiCenter);
            else
            {
                GetControllerSetTopView(ctrl);
                ctrl.CreateContents();
            }
        }

        /// <summary>
        /// Forward play when m_missionBGUp is true, backward otherwise; the arrow flip depends on
        /// the play direction and the start mode. The flag flips afterwards, so calls alternate.
        /// </summary>
        public void OnMissionArrowClick()
        {
            if (m_missionBGUp)
            {
                m_missionDoTween.DOPlayForward();

                if (isHideMissionArrowOnStart)
                {
                    m_missionArrow.flip = UIBasicSprite.Flip.Both;
                }
                else
                {
                    m_missionArrow.flip = UIBasicSprite.Flip.Nothing;
                }
            }
            else
            {
                m_missionDoTween.DOPlayBackwards();

                if (isHideMissionArrowOnStart)
                {
                    m_missionArrow.flip = UIBasicSprite.Flip.Nothing;
                }
                else
                {
                    m_missionArrow.flip = UIBasicSprite.Flip.Both;
                }
            }
            m_missionBGUp = !m_missionBGUp;
        }

        /// <summary>
        /// Unless the mission menu is already on top, pops views down to the lobby and opens the
        /// mission panel at Index. With views [lobby, A, B], i=2 flags A and removes B, then i=1
        /// removes A; the lobby at index 0 is not flagged.
        /// </summary>
        public void OnClickMissionButtonClick(int Index = 0)
        {
            if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_MissionMenu))
            {
                OnMoveAlertPopup();

                for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; --i)
                {
                    if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                    {
                        if (i != 1)
                            SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
                    }
                }
                m_Intent.Clear();
                m_Intent.Add("Index", Index);
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_mission)", GameCommon.m_UiCenter, m_Intent);
            }
        }

        /// <summary>
        /// Same pop loop as OnClickMissionButtonClick when the lobby is not on top; the achievement
        /// panel is then loaded on either branch.
        /// </summary>
        public void OnClickAcheievmentButtonClick()
        {
            if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_Acheievment))
            {
                OnMoveAlertPopup();

                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; --i)
                    {
                        if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                        {
                            if (i != 1)
                                SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
                        }
                    }
                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_Acheievment)", GameCommon.m_UiCenter);
                }
                else
                {
                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_Acheievment)", GameCommon.m_UiCenter);
                }
            }
        }

        /// <summary>
        /// Pops views down to the lobby and requests the current quests; QuestCurrentListCallBack
        /// opens the panel.
        /// </summary>
        public void OnClickQuestButtonClick(int Index = 0)
        {
            if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_QuestMenu))
            {
                for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; --i)
                {
                    if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                    {
                        if (i != 1)
                            SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
                    }
                }

                WebRequest.QuestCurrentList(QuestCurrentListCallBack);
            }
        }

        /// <summary>
        /// On success hides the profile and mission bar, turns off Earth and opens the quest panel
        /// with the reply.
        /// </summary>
        private void QuestCurrentListCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                OnMoveAlertPopup();
                UpdateToggleTopMenu(true, false);
                LobbySceneController.Instance.Earth.SetActive(false);

                m_Intent.Clear();
                m_Intent.Add("response", response);
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_quest)", GameCommon.m_UiCenter, m_Intent);
            }
        }

        /// <summary>
        /// Shows a toast in the editor and logs a warning in builds, then reports the popup to
        /// analytics.
        /// </summary>
        public void OnClickCafeButtonClick()
        {
            if (UnityEngine.Application.isEditor)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 사용할 수 없습니다.", 0, Global.ToastType.toast_default, 1.0f);
            }
            else
            {
                Debug.LogWarning("LobbyUI_TopMenu.OnClickCafeButtonClick() : Can't use Naver Cafe Plug. This build was blocked that feature.");
            }

            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.CafePopUp();
        }

        /// <summary>
        /// China targets get a confirm popup whose OK loads the tutorial scene from file
        /// asynchronously; other targets open the guide panel.
        /// </summary>
        public void OnClickGuideButtonClick()
        {
            // ServiceTarget에 따른 차이 때문에 ServiceTarget 값을 참조하여 버튼 출력을 제어함

            switch (AppSettings.Instance.ServiceTarget)
            {
                case AppSettings.eServiceTarget.China_Licensed:
                case AppSettings.eServiceTarget.China_NoLicensed:
                    string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);
                    string content = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 627);
                    UI_CommonPopup.DelOk delok = () =>
                    {
                        string SceneName = "InGameTutorial_origin";

                        string filePathWithoutExtension = UnityHelper.Utility.CombinePath("scene", SceneName.ToLower());

                        AsyncOperation operation = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadSceneAsyncFromFile(filePathWithoutExtension, SceneName);
                        StartCoroutine(ProgressLoadScene(operation));
                    };
                    UI_CommonPopup.DelCancel delcancel = () =>
                    {
                        return;
                    };
                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(title, content, delok, delcancel);
                    // SetLobbyTopMenuDepth adds one, so a root depth of 20 passes 18 and gives the
                    // top menu 19 and its profile 20.
                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                    break;
                default:
                    string panelname = "panel(lobby_ui_guide)";
                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, panelname, GameCommon.m_UiCenter);
                    break;
            }
        }

        /// <summary>
        /// Unity holds an async scene load at 0.9 progress while allowSceneActivation is false, so
        /// the progress loops break there; after one more second activation is allowed.
        /// </summary>
        IEnumerator ProgressLoadScene(AsyncOperation operation)
        {
            if (operation == null)
            {
                yield break;
            }

            if (AppMGR.Instance.UseTodaysMapSystem && AppMGR.Instance.GameMode == GameController.GameMode.Pvp)
            {
                yield return ProgressLoadSceneTodaysMap(operation);
            }
            else
            {
                yield return ProgressLoadSceneNormal(operation);
            }

            yield return new WaitForSeconds(1f);
            operation.allowSceneActivation = true;
        }

        /// <summary>
        /// Waits for the loading UI to exist, opens it at 0 and mirrors the load progress until 0.9
        /// or done, then shows 1.
        /// </summary>
        IEnumerator ProgressLoadSceneTodaysMap(AsyncOperation operation)
        {
            if (operation == null)
            {
                yield break;
            }

            while (UISceneLoading.Instance == null)
            {
                yield return null;
            }
            UISceneLoading.Instance.Progress = 0f;
            UISceneLoading.Instance.Open();
            UISceneLoading.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684));
            UISceneLoading.Instance.Progress = 0f;

            while (!operation.isDone)
            {
                UISceneLoading.Instance.Progress = operation.progress;

                if (operation.progress >= 0.9f)
                {
                    break;
                }
                yield return null;
            }

            UISceneLoading.Instance.Progress = 1f;

        }

        /// <summary>
        /// Same steps as ProgressLoadSceneTodaysMap.
        /// </summary>
        IEnumerator ProgressLoadSceneNormal(AsyncOperation operation)
        {
            if (operation == null)
            {
                yield break;
            }

            while (UISceneLoading.Instance == null)
            {
                yield return null;
            }
            UISceneLoading.Instance.Progress = 0f;
            UISceneLoading.Instance.Open();
            UISceneLoading.Instance.Play(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 684));
            UISceneLoading.Instance.Progress = 0f;

            while (!operation.isDone)
            {
                UISceneLoading.Instance.Progress = operation.progress;

                if (operation.progress >= 0.9f)
                {
                    break;
                }
                yield return null;
            }

            UISceneLoading.Instance.Progress = 1f;
        }

        public void OnClickAtenceButtonClick()
        {
            string panelname = "panel(lobby_ui_Attence)";
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, panelname, GameCommon.m_UiCenter);
        }

        /// <summary>
        /// Blocks input until WebEventListCallBack, which restores it on both outcomes.
        /// </summary>
        public void OnClickEventList()
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.WebEventList(WebEventListCallBack);
        }

        void WebEventListCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                // The event list is opened with server time passed as the current date.
                WebResponseWebEventList webResponse = WebResponseWebEventList.Create(response);
                OnMoveAlertPopup();
                m_Intent.Clear();
                m_Intent.Add("WebEventList", webResponse.wEvents);
                m_Intent.Add("currentdate", SingletonGO<UserAccount>.Instance.m_ServerTime);
                string panelname = "panel(lobby_ui_eventlist)";
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, panelname, GameCommon.m_UiCenter, m_Intent);
            }
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// For the three mission types the banner acts only when its select sprite shows and the
        /// mission menu is not on top, opening the menu at type - 101. The achievement type opens
        /// achievements unless they are on top.
        /// </summary>
        public void OnClickAlertPopUp(int type)
        {
            switch (type)
            {
                case (int)EMnAPopUp.Daily:
                case (int)EMnAPopUp.Weekly:
                case (int)EMnAPopUp.Special:
                    if (m_AlertPopUpMission.spriteSelect.gameObject.activeSelf && SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_MissionMenu))
                    {
                        UICamera.ignoreAllEvents = true;

                        if (!LobbySceneController.Instance.MainCamera.enabled)
                        {
                            LobbySceneController.Instance.MainCamera.enabled = true;
                        }
                        ButtonTweenScale(m_AlertPopUpMission.transform);
                        OnMoveAlertPopup();
                        OnClickMissionButtonClick(type - 101);
                    }
                    break;
                case (int)EMnAPopUp.Achievement:
                    if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_Acheievment))
                    {
                        UICamera.ignoreAllEvents = true;

                        if (!LobbySceneController.Instance.MainCamera.enabled)
                        {
                            LobbySceneController.Instance.MainCamera.enabled = true;
                        }
                        OnMoveAlertPopup();
                        OnClickAcheievmentButtonClick();
                    }
                    break;
            }
        }

        /// <summary>
        /// The first call dismisses the banner and the overlays. Every call stops all coroutines
        /// started on this component, which ends the countdowns, IconChange and DelayedStart, and
        /// clears m_IsDontChangeIcon.
        /// </summary>
        public void OnMoveAlertPopup()
        {
            if (m_IsClickAlert == false)
            {
                m_IsClickAlert = true;
                m_AlertTweenPositionMission.DORewind();
                m_ShopDisable.SetActive(false);
                m_ProfileDisable.SetActive(false);
                LobbySceneController.Instance.m_ChallengeDisable.SetActive(false);
                LobbySceneController.Instance.UiManagementMenu.menuCollaboration.uiSpriteNotAvailableYet.gameObject.SetActive(false);
                LobbySceneController.Instance.UiManagementMenu.menuHero.uiSpriteNotAvailableYet.gameObject.SetActive(false);
            }
            StopAllCoroutines();
            m_IsDontChangeIcon = false;
        }

        /// <summary>
        /// Shows a toast in the editor and logs a warning in builds, then reports the notice popup
        /// to analytics.
        /// </summary>
        public void OnClickNotice()
        {
            if (UnityEngine.Application.isEditor)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast("에디터 모드에서는 사용할 수 없습니다.", 0, Global.ToastType.toast_default, 1.0f);
            }
            else
            {
                Debug.LogWarning("LobbyUI_TopMenu.OnClickNotice() : Can't use Naver Cafe Plug. This build was blocked that feature.");
            }

            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.NoticePopUp();
        }

        public void OnClickRanking()
        {
            LobbySceneController.Instance.OnClickRankingMenu();
        }

        public void OnClickResearchPopUp()
        {
            ComUtils.ExecuteLink("GUIDE_POP_RESEARCH");
        }

        /// <summary>
        /// Locked until ChallengeCount reaches 1 and PvpCount 3; 2 PVP and 1 challenge stay locked,
        /// with labels "2 / 3" and "1 / 1".
        /// </summary>
        void SetResearchPopUp(UIItemDisplayInfo info)
        {
            if (ChallengeCount < 1 || PvpCount < 3)
            {
                info.gradeSprite.gameObject.SetActive(true);
                info.uiEventTrigger.gameObject.SetActive(false);
            }
            else
            {
                info.gradeSprite.gameObject.SetActive(false);
                info.uiEventTrigger.gameObject.SetActive(true);
                EventDelegate eventTrigger = new EventDelegate(this, "OnClickResearchUrl");
                info.uiEventTrigger.onClick.Add(eventTrigger);
            }

            info.levelLabel.text = PvpCount.ToString() + " / 3";
            info.nameLabel.text = ChallengeCount.ToString() + " / 1";
        }

        /// <summary>
        /// Opens a fixed external page through Application.OpenURL.
        /// </summary>
        private void OnClickResearchUrl()
        {
            Application.OpenURL("https://survey.example/research");
        }

        void OnPopupClick()
        {
            Debug.LogWarning("OnPopupClick");
        }

        void OnPopupCancel()
        {
            Debug.LogWarning("OnPopupCancel");
        }


        /// <summary>
        /// Blocks input; with no reward received it claims the monthly reward, otherwise it lists
        /// daily products. Both callbacks unblock first.
        /// </summary>
        public void OnClickPurChase()
        {
            UICamera.ignoreAllEvents = true;
            if (m_ReceiveMonthlyItem == 0)
            {
                WebRequest.RewardMonthlyItems(ResponseMonthlyItem);
            }
            else
            {
                WebRequest.RewardMonthlyItemlist(ResponseMonthlyItemlist);
            }
        }

        /// <summary>
        /// On success shows a toast, hides the claim icon or the badge as ResponseAlert does, marks
        /// the reward received, and shows a mail count one above the stored one, for example 3 when
        /// 2 is stored.
        /// </summary>
        void ResponseMonthlyItem(WebResponse.ResponseData response)
        {
            UICamera.ignoreAllEvents = false;
            if (response.Success)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 580));
                if (m_Day > 0)
                {
                    m_MonthlyIconObj.SetActive(false);
                }
                else
                {
                    m_MonthlySprite.gameObject.SetActive(false);
                }
                m_ReceiveMonthlyItem = 1;
                int mail = LobbySceneController.Instance.m_MailCnt + 1;

                if (!m_NewMailIcon.activeSelf)
                {
                    m_NewMailIcon.SetActive(true);
                }

                m_MailCountLabel.text = mail.ToString();
            }
        }
        /// <summary>
        /// Opens the daily-pack panel and shows every purchase button, then hides the buttons of
        /// held products and writes their remaining days; 1001, 1000 and 999 map to slots 0, 1 and
        /// 2.
        /// </summary>
        void ResponseMonthlyItemlist(WebResponse.ResponseData response)
        {
            UICamera.ignoreAllEvents = false;
            if (response.Success)
            {
                WebResponseRewardMonthlyItemlist webResponse = WebResponseRewardMonthlyItemlist.Create(response);
                m_DailyPackLeftObj.SetActive(true);

                if (webResponse.UserProductList != null)
                {
                    for (int i = 0; i < m_PurchasableDailyPackageList.Count; i++)
                    {
                        m_PurchasableDailyPackageList[i].SetActive(true);
                    }

                    for (int i = 0; i < webResponse.UserProductList.Count; i++)
                    {
                        CShopItem product = SingletonGO<TableMGR>.Instance.ShopNormalData.FindFromProductIdx(webResponse.UserProductList[i].productIdx);
                        switch (webResponse.UserProductList[i].productIdx)
                        {
                            case 999:
                                m_PurchasableDailyPackageList[2].SetActive(false);
                                m_LeftDayLabelList[2].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 527), webResponse.UserProductList[i].giveDay);
                                break;
                            case 1000:
                                m_PurchasableDailyPackageList[1].SetActive(false);
                                m_LeftDayLabelList[1].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 527), webResponse.UserProductList[i].giveDay);
                                break;
                            case 1001:
                                m_PurchasableDailyPackageList[0].SetActive(false);
                                m_LeftDayLabelList[0].text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 527), webResponse.UserProductList[i].giveDay);
                                break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_PurchasableDailyPackageList.Count; i++)
                    {
                        m_PurchasableDailyPackageList[i].SetActive(true);
                    }
                }
            }
        }

        public void OnClickDailyLeft()
        {
            m_DailyPackLeftObj.SetActive(false);
        }

        /// <summary>
        /// Clears the banner-dismissed flag, then shows the overlay for three seconds.
        /// </summary>
        public IEnumerator DisableOnOff(GameObject DisableObj)
        {
            m_IsClickAlert = false;
            DisableObj.SetActive(true);
            yield return new WaitForSeconds(3);
            DisableObj.SetActive(false);
        }


        #endregion

        /// <summary>
        /// Pushes the view, marks it top and activates it.
        /// </summary>
        void GetControllerSetTopView(ViewController viewcontroller)
        {
            SingletonGO<ViewControllerMGR>.Instance.PushViewController(viewcontroller);
            ViewControllerMGR.SetTopViewController(viewcontroller);
            viewcontroller.gameObject.SetActive(true);
        }

        /// <summary>
        /// OnClick method of Achievement button.
        /// </summary>
        public void OnClickAchievement()
        {
            // only android support this scheme.
            if (Application.platform != RuntimePlatform.Android)
            {
                // Achievements are shown on Android only.
                return;
            }

            // Global service version check.
            if (!this.EnableGooglePlayServiceAchievement)
            {
                return;
            }

            // check whether can connect to google play services.
            {
                // check installed package.
                if (!GooglePlayGamesManager.Instance.CheckGooglePlayGames())
                {
                    Debug.LogWarning("LobbyUI_TopMenu.OnClickAchievement() : Google Play Games not installed.");
                    return;
                }

                // check authenticating.
                if (GooglePlayGamesManager.Instance.CurrentConnectionState == GooglePlayGamesManager.ConnectionState.STATE_CONNECTING)
                {
                    Debug.Log("LobbyUI_TopMenu.OnClickAchievement() : Google Play authentication request already.");
                    return;
                }
            }

            // Initializes the Google Play Games manager only once, on first use.
            if (!GooglePlayGamesManager.Instance.Initialized)
            {
                GooglePlayGamesManager.Instance.Initialize();
            }

            if (GooglePlayGamesManager.Instance.IsAuthenticated)
            {
                // show GooglePlayGames Achievement UI.
                this.ShowGooglePlayGamesAchievement(true);
            }
            else
            {
                // request to google authentication.
                GooglePlayGamesManager.Instance.OnAuthenticateCallback.AddListener(this.ShowGooglePlayGamesAchievement);
                // The listener is added just before Authenticate, so the result reaches
                // ShowGooglePlayGamesAchievement.
                GooglePlayGamesManager.Instance.Authenticate();

                Debug.Log("LobbyUI_TopMenu.OnClickAchievement() : Google Play authentication request.");
            }
        }

        /// <summary>
        /// Shows achievements on success and only logs on failure.
        /// </summary>
        private void ShowGooglePlayGamesAchievement(bool success, string message = "")
        {
            if (success)
            {
                GooglePlayGamesManager.Instance.ShowAchievement();

                Debug.Log("LobbyUI_TopMenu.ShowGooglePlayGamesAchievement() : Show Google Play achievements.");
            }
            else
            {
                Debug.Log("LobbyUI_TopMenu.ShowGooglePlayGamesAchievement() : Google Play authentication failed.");
            }
        }

        /// <summary>
        /// China targets need text chat turned on. Opening forces the mission flag true, blocks
        /// input, stops CommunicationManager loading and fetches notices; the room appears in the
        /// callback. Closing toggles the bar, swaps button and room and allows loading again.
        /// </summary>
        public void OnClickOpenChatRoom()
        {
            
            if(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed || AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed)
            {
                if (!AppMGR.Instance.UseTextChat)
                {
                    return;
                }
            }
            
            if (!m_ChatRoom.activeSelf)
            {
                m_missionBGUp = true;
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                UnityHelper.MonoSingleton<CommunicationManager>.Instance.CanLoad = false;
                WebRequest.NormalNotice(ResponseNormalNotice);
            }
            else
            {
                OnMissionArrowClick();
                m_ChatBtn.SetActive(m_ChatRoom.activeSelf);
                m_ChatRoom.SetActive(!m_ChatRoom.activeSelf);
                UnityHelper.MonoSingleton<CommunicationManager>.Instance.CanLoad = true;
            }
        }

        /// <summary>
        /// Joins notices with line breaks, shows the room and shrinks the chat area by the notice
        /// height plus 17 from the Awake values. Example: height 400 and a 40-tall label give 343,
        /// with the root moved down by 28.5. Input is restored on both outcomes.
        /// </summary>
        void ResponseNormalNotice(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseChatNormalNotice webResponse = WebResponseChatNormalNotice.Create(response);
                m_ChatNoticeLabel.text = string.Empty;
                for (int i = 0; i < webResponse.notices.Count; i++)
                {
                    m_ChatNoticeLabel.text += webResponse.notices[i];

                    if (i < webResponse.notices.Count - 1)
                    {
                        m_ChatNoticeLabel.text += "\n";
                    }
                }

                OnMissionArrowClick();
                // The button takes the room's previous state before the room flips, so opening
                // hides the button.
                m_ChatBtn.SetActive(m_ChatRoom.activeSelf);
                m_ChatRoom.SetActive(!m_ChatRoom.activeSelf);

                int labelheight = m_ChatNoticeLabel.height + 17;

                m_ChatRecycleScroll.m_Widget.width = (int)m_ChatContentPanel.width;
                m_ChatRecycleScroll.m_Widget.height = (int)(OriginChatSizeHeight - labelheight);
                m_ChatContentPanel.SetRect(0, 0, m_ChatContentPanel.width, OriginChatSizeHeight - labelheight);

                Vector3 originPos = m_ChatContentRootObj.transform.localPosition;


                m_ChatContentRootObj.transform.localPosition = new Vector3(originPos.x, OriginChatPosY - (labelheight * 0.5f), originPos.z);
                CalculPos();
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        #region EventChat

        /// <summary>
        /// Spring target is rows times row height, minus the original height plus the root's Y,
        /// minus 20. 30 rows of 40 with 400 and -28.5 give 1200 - 371.5 - 20 = 808.5 upward.
        /// </summary>
        public void CalculPos()
        {
            m_EventChat.SpringVec3 = Vector3.up * ((ChatHistoryList.Count * m_ChatRecycleScroll.m_PrefabsHeight) - (OriginChatSizeHeight + m_ChatContentRootObj.transform.localPosition.y) - 20f);
            m_EventChat.OnChatPanel();
        }

        /// <summary>
        /// Sets the input placeholder, hands the widgets to m_EventChat and takes its history list
        /// before RecycleChat reads it.
        /// </summary>
        public void SetLabel()
        {
            m_ChatInput.defaultText = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 71);
            m_EventChat.SetLabel(m_ChatInput, m_PreviewChatLine, m_ChatContentPanel, m_ChatScrollview);

            ChatHistoryList = m_EventChat.OpenChatHistoryList;
            RecycleChat();
        }

        public void OnClickChangeChannel()
        {
            m_ChatChangeChannelObj.SetActive(!m_ChatChangeChannelObj.activeSelf);
        }

        /// <summary>
        /// Channel numbers are shown from 1, so index 0 reads as 1.
        /// </summary>
        public void SetCurChannelNum(int CurChannelNum, string ChannelName)
        {
            var channelnum = CurChannelNum + 1;
            m_ChatChangeChannelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 85), channelnum);
            m_ChatNowLabel.text = ChannelName.ToString();
        }

        /// <summary>
        /// Row initializer by kind: notice, emergence, system, CM and normal lines, normal ones
        /// split by own or other and by IsSecond. The message is offset by the name width plus 66
        /// when a nation icon is shown, else 0.
        /// </summary>
        public void RecycleChat()
        {
            UIRecycleListScroll.OnInitializeItem onInitializeItem = delegate (UIItemDisplayInfo go, int seq)
            {
                const float NationTexCenter = 0.0f;
                const float NormalTextCenter = 66.0f;

                float Centervalue = 0;

                UIPopupChatLine popupChatLine = go as UIPopupChatLine;

                popupChatLine.Index = seq;
                popupChatLine.UserId = ChatHistoryList[seq].UserId;
                string name = ChatHistoryList[seq].Nickname;
                string message = ChatHistoryList[seq].Message;

                // Rows are reused, so earlier styling is reset before this line's kind is applied.
                popupChatLine.wearSprite.gameObject.SetActive(false);
                popupChatLine.wearLabel.gameObject.SetActive(false);

                popupChatLine.spriteSelect.gameObject.SetActive(true);
                popupChatLine.nameLabel.gameObject.SetActive(true);
                popupChatLine.gradeSprite.gameObject.SetActive(false);
                popupChatLine.NickNameCol.enabled = false;
                popupChatLine.Nation = null;
                popupChatLine.messagelabel.overflowWidth = 616;
                popupChatLine.IsMove = false;

                if (ChatHistoryList[seq].IsNotice)
                {
                    popupChatLine.Name = string.Empty;
                    popupChatLine.Message = message;

                    if (ChatHistoryList[seq].IsItem)
                    {
                        popupChatLine.wearLabel.gameObject.SetActive(true);
                        popupChatLine.ItemName = ChatHistoryList[seq].ItemName;
                        popupChatLine.ItemNameCol.size = popupChatLine.wearLabel.localSize;
                        // The item name is placed right after the message text.
                        popupChatLine.wearLabel.transform.localPosition = new Vector3(popupChatLine.messagelabel.width, 0, 0);
                    }

                    popupChatLine.spriteSelect.color = new Color32(34, 34, 34, 255);
                    popupChatLine.nameLabel.gameObject.SetActive(false);
                    popupChatLine.messagelabel.overflowWidth = 0;
                    popupChatLine.IsMove = true;
                }
                else if (ChatHistoryList[seq].IsEmergence)
                {
                    popupChatLine.spriteSelect.color = new Color32(255, 107, 107, 51);
                    popupChatLine.Name = name;
                    // The message is padded with eight spaces while wearSprite is shown.
                    popupChatLine.Message = string.Format("        {0}", message);
                    popupChatLine.wearSprite.gameObject.SetActive(true);
                }
                else if (ChatHistoryList[seq].IsSystem)
                {
                    popupChatLine.Name = name;
                    popupChatLine.Message = message;
                    popupChatLine.spriteSelect.gameObject.SetActive(false);
                }
                else
                {
                    if (ChatHistoryList[seq].IsCM)
                    {
                        popupChatLine.spriteSelect.gameObject.SetActive(false);

                        if (ChatHistoryList[seq].IsSecond)
                        {
                            popupChatLine.Name = name;
                        }
                        else
                        {
                            popupChatLine.Name = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 30), name);
                        }

                        popupChatLine.Message = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 31), message);
                    }
                    else
                    {
                        // Normal lines reserve 66 units for the nation icon; IsSecond lines drop
                        // it and use 0.
                        Centervalue = NormalTextCenter;
                        popupChatLine.gradeSprite.gameObject.SetActive(!ChatHistoryList[seq].IsSecond);

                        if (ChatHistoryList[seq].IsMe)
                        {
                            if (ChatHistoryList[seq].IsSecond)
                            {
                                popupChatLine.Name = name;
                                Centervalue = NationTexCenter;
                            }
                            else
                            {
                                popupChatLine.Nation = ChatHistoryList[seq].Nation;
                                popupChatLine.Name = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 28), name);
                            }

                            popupChatLine.Message = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 29), message);
                            popupChatLine.gradeSprite.color = new Color32(255, 162, 30, 255);
                        }
                        else
                        {
                            if (ChatHistoryList[seq].IsSecond)
                            {
                                popupChatLine.Name = name;
                                Centervalue = NationTexCenter;
                            }
                            else
                            {
                                popupChatLine.Nation = ChatHistoryList[seq].Nation;
                                popupChatLine.Name = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 26), name);
                            }

                            popupChatLine.Message = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 27), message);
                            popupChatLine.gradeSprite.color = new Color32(255, 255, 255, 102);
                        }

                        popupChatLine.spriteSelect.color = new Color32(0, 0, 15, 153);
                    }

                    // The name collider matches the name label and is centered at half its width.
                    popupChatLine.NickNameCol.enabled = true;
                    popupChatLine.NickNameCol.size = popupChatLine.nameLabel.localSize;
                    popupChatLine.NickNameCol.center = new Vector3(popupChatLine.nameLabel.width * 0.5f, 0f, 0f);
                }

                // Example: name width 120 plus 66 places the message at X 186; an empty name uses
                // the offset alone.
                if (!ChatHistoryList[seq].IsNotice)
                {
                    if (string.IsNullOrEmpty(popupChatLine.nameLabel.text))
                    {
                        popupChatLine.messagelabel.transform.localPosition = new Vector3(Centervalue, 0f, 0f);
                    }
                    else
                    {
                        popupChatLine.messagelabel.transform.localPosition = new Vector3(popupChatLine.nameLabel.width + Centervalue, 0f, 0f);
                    }
                }
            };

            // The initializer is installed only once, while Init runs on each call with the
            // current row count.
            if (m_ChatRecycleScroll.onInitializeItem == null)
            {
                m_ChatRecycleScroll.onInitializeItem = onInitializeItem;
            }

            m_ChatRecycleScroll.Init(ChatHistoryList.Count, true);
        }

        /// <summary>
        /// Rewraps the rows against the panel and refreshes them all.
        /// </summary>
        public void AllWaysDown()
        {
            m_ChatRecycleScroll.WrapContent(m_ChatRecycleScroll.m_Panel);
            m_ChatRecycleScroll.OnAllItem();
        }

        /// <summary>
        /// Shows a toast with the limit when the input reaches the character limit.
        /// </summary>
        public void ChangeSubmitChat()
        {
            if (m_ChatInput.value.Length >= m_ChatInput.characterLimit)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 2), m_ChatInput.characterLimit), 0, Global.ToastType.toast_default, 1.0f);
            }
        }

        /// <summary>
        /// Sending happens only when CommunicationManager is enabled, the input is not empty and
        /// FindFromBanWord returns true; a false result shows a chat toast instead.
        /// </summary>
        public void OnSubmitOpenChannel()
        {
            if (!UnityHelper.MonoSingleton<CommunicationManager>.Instance.IsEnabled)
            {
                return;
            }

            bool isCatch = SingletonGO<TableMGR>.Instance.BannedWordsData.FindFromBanWord(m_ChatInput.value);

            if (m_ChatInput.value.Length > 0 && isCatch)
            {
                if (!BlockChat)
                {
                    // Once the window reaches ten seconds, both counts reset and the timer stops.
                    if (MessageDelayTime >= DelayChatTime)
                    {
                        MessageDelayTime = 0f;
                        DelayMessageCount = 0;

                        if (BlockCor != null)
                        {
                            UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StopCoroutine(BlockCor);
                            BlockCor = null;
                        }
                    }

                    // New text resets the repeat count.
                    if (PrevMessage.Equals(m_ChatInput.value) == false)
                    {
                        PrevMessage = m_ChatInput.value;
                        PrevMessageCount = 0;
                    }
                }

                // Under both limits: a new timer starts when none runs (delay 0), the text is sent
                // and both counts rise.
                if (DelayMessageCount < OverDelayMessageCount && PrevMessageCount < OverPrevMessageCount && !BlockChat)
                {
                    if (MessageDelayTime <= 0f)
                    {
                        BlockCor = UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(checktime(BlockChat));
                    }

                    UnityHelper.MonoSingleton<CommunicationManager>.Instance.CommunicationClient.SendMessage(m_ChatInput.value);

                    PrevMessageCount++;
                    DelayMessageCount++;
                }
                else if (DelayMessageCount >= OverDelayMessageCount || PrevMessageCount >= OverPrevMessageCount)
                {
                    if (!BlockChat)
                    {
                        BlockChat = true;
                        MessageDelayTime = BlockChatTime;

                        if (BlockCor != null)
                        {
                            UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StopCoroutine(BlockCor);
                            BlockCor = null;
                        }

                        BlockCor = UnityHelper.MonoSingleton<UnityHelper.CoroutineManager>.Instance.StartCoroutine(checktime(BlockChat));
                    }

                    SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 1), string.Format("{0:F0}", MessageDelayTime)), 0, Global.ToastType.toast_default, 1.0f);
                    m_ChatInput.value = string.Empty;
                }
            }
            else if (!isCatch)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.CHAT, 39), 0, Global.ToastType.toast_default, 1.0f);
            }

            // The input is cleared on every path.
            m_ChatInput.value = string.Empty;
        }

        /// <summary>
        /// Block mode counts the delay down to 0, then unblocks and resets the counts; the other
        /// mode counts it up until stopped. The step is Time.deltaTime read once at start. It runs
        /// on CoroutineManager, so OnMoveAlertPopup does not stop it.
        /// </summary>
        IEnumerator checktime(bool blockchat)
        {
            float time = Time.deltaTime;
            if (blockchat)
            {
                while (MessageDelayTime > 0f)
                {
                    MessageDelayTime -= time;
                    yield return null;
                }

                BlockChat = false;
                DelayMessageCount = 0;
                PrevMessageCount = 0;
            }
            else
            {
                while (true)
                {
                    MessageDelayTime += time;
                    yield return null;
                }
            }
        }
        #endregion EventChat

        /// <summary>
        /// Last tooltip index; tapping the same button while the tooltip shows hides it.
        /// </summary>
        int PreIndex = -1;
        /// <summary>
        /// Moves the tooltip under the tapped button and shows its item text: 0 gem 100001, 1 gold
        /// 100002, 2 balloon 100003, 3 key 100005. Other indexes keep item index 0.
        /// </summary>
        public void OnClickSetDesc(int idx)
        {
            if (PreIndex != idx || !DescRootObj.activeSelf)
            {
                int ItemIdx = 0;
                PreIndex = idx;
                switch (PreIndex)
                {
                    case 0:
                        ItemIdx = 100001;
                        DescRootObj.SetParent(m_GemTrans);
                        break;
                    case 1:
                        ItemIdx = 100002;
                        DescRootObj.SetParent(m_GoldTrans);
                        break;
                    case 2:
                        ItemIdx = 100003;
                        DescRootObj.SetParent(m_BalloonTrans);
                        break;
                    case 3:
                        ItemIdx = 100005;
                        DescRootObj.SetParent(m_KeyTrans);
                        break;
                }

                DescRootObj.transform.localPosition = Vector3.zero;
                CItemNewInfo newItem = SingletonGO<TableMGR>.Instance.ItemNewInfoData.FindFromItemIndex(ItemIdx);

                DescLabel.text = SingletonGO<StrMGR>.Instance.GetString(newItem.DecStrIdx);
                DescRootObj.SetActive(true);
            }
            else
            {
                DescRootObj.SetActive(false);
            }
        }

        public void OnClickOffObj()
        {
            DescRootObj.SetActive(false);
        }

        /// <summary>
        /// Pops views down to the lobby, blocks input and requests the tutorial quest list.
        /// </summary>
        public void OnClickTutorialQuest()
        {
            for (int i = SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count - 1; i > 0; --i)
            {
                if (ViewControllerMGR.TopViewController != LobbySceneController.Instance)
                {
                    if (i != 1)
                        SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i - 1].IsDontCreateContents = true;
                    SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
                }
            }
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.QuestTutorialList(QuestTutorialCallback);
        }

        /// <summary>
        /// On success hides the profile and mission bar, turns off Earth and opens the tutorial
        /// quest panel; input is restored on both outcomes.
        /// </summary>
        private void QuestTutorialCallback(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseQuestTutorialList webResponse = WebResponseQuestTutorialList.Create(response);
                OnMoveAlertPopup();
                UpdateToggleTopMenu(true, false);
                LobbySceneController.Instance.Earth.SetActive(false);

                LobbyUI_YunaGuide ctrl = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_quest_tutorial)") as LobbyUI_YunaGuide;
                ctrl.Init(webResponse.questTutorials.updated);
            }

            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        #region OnDestroy
        /// <summary>
        /// Clears the list and the manager's reference to this menu when the manager exists.
        /// </summary>
        private void OnDestroy()
        {
            m_DeActiveList.Clear();
            if (SingletonGO<ViewControllerMGR>.Instance != null)
            {
                SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu = null;
            }
        }
        #endregion OnDestroy

        #region Properties
        /// <summary>
        /// Global needs a Google login and a Play Store build; Thailand needs a Play Store build;
        /// Korea and other targets are off.
        /// </summary>
        private bool EnableGooglePlayServiceAchievement
        {
            get
            {
                switch (AppSettings.Instance.ServiceTarget)
                {
                    case AppSettings.eServiceTarget.Global:
                        return SingletonGO<UserAccount>.Instance.UserLogin.LoginType == AccountType.GOOGLE && AppSettings.Instance.currentBuildSettings.market == AppSettings.eMarketKind.GooglePlayStore ? true : false;
                    case AppSettings.eServiceTarget.Korea:
                        return false;
                    case AppSettings.eServiceTarget.Thailand:
                        return AppSettings.Instance.currentBuildSettings.market == AppSettings.eMarketKind.GooglePlayStore ? true : false;
                    default:
                        return false;
                }
            }
        }
        #endregion Properties


        /// <summary>
        /// Finds the first deck whose costume has a PR or PA skill whose kind matches an equipped
        /// UserOparts kind. It shows one popup whose OK calls MoveShortCut(2), then stops.
        /// </summary>
        void SearchCostumeOverlap()
        {
            DeckInventory deckInventory = SingletonGO<UserAccount>.Instance.m_DeckInventory;
            List<CUserDeck> userdecks = deckInventory.Slot.ConvertAll<CUserDeck>(item => item as CUserDeck);

            bool flag = false;

            for (int i = 0; i < userdecks.Count; i++)
            {
                CUserDeck userdeck = userdecks[i];
                CostumeDataInfo costumedata = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(userdeck.UserChar.CostumeIdx);
                if (costumedata == null)
                {
                    continue;
                }

                for (int j = 0; j < userdeck.UserOparts.Length; j++)
                {
                    bool same = false;
                    if (costumedata.PRSkill > 0 && costumedata.PRKind == userdeck.UserOparts[j].Kind)
                    {
                        same = true;
                    }
                    else if (costumedata.PASkill > 0 && costumedata.PAKind == userdeck.UserOparts[j].Kind)
                    {
                        same = true;
                    }

                    if (same == true)
                    {
                        UI_CommonPopup.DelOk delok = delegate
                        {
                            ComUtils.ShortCut.MoveShortCut(2);
                        };
                        UI_CommonPopup.DelCancel delcancel = delegate
                        {
                            return;
                        };
                        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 342), SingletonGO<StrMGR>.Instance.GetString(costumedata.NameStrIdx)), delok, delcancel);

                        flag = true;
                        break;
                    }
                }
                if (flag == true)
                {
                    break;
                }
            }
        }
    }
}
