/*
 * Drives the lobby's adventure menu. CreateContents either replays a stage jump passed in the
 * Intent or requests the user's adventure list; the list response fills three RootMenu slots and
 * the gold-bar mileage display. Update then counts down every adventure that is in progress and
 * reprices its early finish each second. Clicking an adventure chains three requests (detail,
 * character list, dice list) before SetAdventure opens the matching sub-panel. Sub-panels report
 * back through CheckReturnCallBack. Reward and early-finish flows send UserAdventureReward and
 * show the result panel. AllowBackKey and UICamera.ignoreAllEvents are cleared while a request is
 * pending and restored when it returns.
 */
using Assets.SimpleAndroidNotifications;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using System;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using DG.Tweening;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class LobbyUI_AdventureMenu : ViewController
    {
        /// <summary>
        /// The numeric values 1 to 3 are sent as the adventure type to UserAdventureDetail, and
        /// they match the AdventureType numbers that SetAdventureInfo maps to m_RootMenuList slots
        /// 0 to 2; AdventureMenu (0) means no sub-adventure is selected.
        /// </summary>
        public enum AdventureMenuType
        {
            AdventureMenu = 0,
            SpaceAdventure,
            RuinsAdventure,
            TimeAdventure
        }

        #region ViewController
        /// <summary>
        /// Re-enables the lobby's main camera, hides the adventure camera rig and, when the 3D
        /// earth is not in use, brings the plain background back, undoing what CreateContents and
        /// SetAdventureSpace changed; it then hands a return_adventure_menu flag back through
        /// IntentReturn.
        /// </summary>
        public override void DestroyContents()
        {
            if (m_LobbySceneController != null)
            {
                m_LobbySceneController.MainCamera.enabled = true;
                m_LobbySceneController.m_AdventureCameraSet.SetActive(false);
                if (!m_LobbySceneController.IsUseEarth3D())
                {
                    m_LobbySceneController.PlainBGSetActive(true);
                }
            }

            // The dictionary carries only a marker key; its value true is not read by any code in
            // this class.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("return_adventure_menu", true);
            IntentReturn = dic;
        }

        /// <summary>
        /// Matches the top menu's depth to this panel's UIPanel and resets the main camera root's
        /// rotation before the menu is shown.
        /// </summary>
        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);

            // RootView must carry a UIPanel, otherwise GetComponent returns null and reading depth
            // throws.
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth);

            LobbySceneController.Instance.m_MainCameraRoot.transform.localEulerAngles = Vector3.zero;

          

            // The render texture object is disabled while its UITexture takes the UFO object's
            // main texture, then enabled again, so it comes back up with the new texture already
            // assigned.
            RenderTextureObj.SetActive(false);
            RenderTextureObj.GetComponent<UITexture>().mainTexture = LobbySceneController.Instance.m_UFOObj.GetComponent<UITexture>().mainTexture;
            RenderTextureObj.SetActive(true);

        }

        /// <summary>
        /// Returning to this view resets the camera root rotation the same way OnCreate does,
        /// because another view may have turned it.
        /// </summary>
        public override void OnResume()
        {
            LobbySceneController.Instance.m_MainCameraRoot.transform.localEulerAngles = Vector3.zero;
        }

        /// <summary>
        /// Resets the menu to its root state and then takes one of two paths: if the Intent holds a
        /// stage index, it jumps straight into that adventure; otherwise it asks the server for the
        /// adventure list. It is also re-run after a failed reward, after a reward return and on
        /// application resume.
        /// </summary>
        public override void CreateContents()
        {
            LobbyUI_TopMenu LobbyTopMenu = SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu;

            // Opening the menu clears the account's adventure alert and hides the top menu's "new
            // adventure" badge.
            SingletonGO<UserAccount>.Instance.AdventureAlert = false;
            LobbyTopMenu.m_NewAdventure.gameObject.SetActive(false);
            LobbyTopMenu.gameObject.SetActive(true);

            m_Inventory.SetActive(true);
            for (int i = 0; i < m_RootMenuList.Count; i++)
            {
                m_RootMenuList[i].m_Root.SetActive(true);
            }

            // The controller at the bottom of the view stack is cast to LobbySceneController; the
            // null check below covers the case where no controller is returned.
            m_LobbySceneController = (LobbySceneController)SingletonGO<ViewControllerMGR>.Instance.GetBackRootViewController();
            if (m_LobbySceneController != null)
            {
                // Columbia's local transform is stored here so that CheckReturnCallBack can put
                // the model back after the space adventure panel has moved it.
                adventureSpacePos = m_LobbySceneController.m_Columbia.transform.localPosition;
                adventureSpaceRot = m_LobbySceneController.m_Columbia.transform.localEulerAngles;
                adventureSpaceSca = m_LobbySceneController.m_Columbia.transform.localScale;

                m_LobbySceneController.m_SpaceAdventure.SetActive(false);

                // Without the 3D earth, the plain background is swapped for the adventure earth
                // background; DestroyContents turns the plain background back on.
                if (!m_LobbySceneController.IsUseEarth3D())
                {
                    if (m_LobbySceneController.PlainBG.gameObject.activeSelf)
                        m_LobbySceneController.PlainBGSetActive(false);

                    m_LobbySceneController.AdventureEarthBgSetActive(true);
                }
            }

            m_AdventureMenuType = AdventureMenuType.AdventureMenu;
            LobbyTopMenu.UpdateToggleTopMenu(true);

            ResetButton(false);
            // A stage jump needs both return_adventure_Go_StageIdx and
            // return_adventure_Go_StageType; only the first key is checked, so the second must
            // also be present or the indexer throws.
            if (Intent != null && Intent.ContainsKey("return_adventure_Go_StageIdx"))
            {
                m_AdventureIdx = (int)Intent["return_adventure_Go_StageIdx"];
                int type = (int)Intent["return_adventure_Go_StageType"];
                if (!gameObject.activeSelf)
                    gameObject.SetActive(true);

                StartCoroutine(StartDirect(type));

                // The Intent is cleared after use so that a later CreateContents (for example on
                // resume) falls through to the list request instead of replaying the jump.
                Intent = null;
            }
            else
            {
                // The list response drives both the three adventure slots and the gold-bar
                // display.
                WebRequest.UserAdventureList(ResponseUserAdventureList);
            }

        }

       
        #endregion

        /// <summary>
        /// Records which adventure the detail request chain is for; SetAdventure reads it when the
        /// last response arrives, so each click handler sets it before sending the request.
        /// </summary>
        private AdventureMenuType m_AdventureMenuType;

        public GameObject m_Inventory;

        /// <summary>
        /// One adventure slot with its start, in-progress and finish widgets, plus the countdown
        /// seconds and early-finish price that Update keeps refreshing while m_IsUpdate is set.
        /// </summary>
        [System.Serializable]
        public class RootMenu
        {
            public GameObject m_Root = null;

            public GameObject m_Start = null;

            public GameObject m_Ing = null;
            public UILabel m_IngRemainTime = null;
            public UILabel m_IngPrice = null;
            public int m_DirectMoney = 0;

            public GameObject m_Finish = null;

            public int m_RemainTimeSec = 0;
            public bool m_IsUpdate = false;
            
        };
        /// <summary>
        /// Slot order is fixed by SetAdventureInfo and the click handlers: index 0 is space, 1 is
        /// ruins and 2 is time, so the list needs at least three entries.
        /// </summary>
        public List<RootMenu> m_RootMenuList = new List<RootMenu>();

        public GameObject m_AdventureSpaceRoot;
        public GameObject m_AdventureSpaceStart;
        public GameObject m_AdventureSpaceIng;
        public UILabel m_AdventureSpacePriceLabel;
        public UILabel m_AdventureSpaceTimeLabel;
        public UILabel m_AdventureSpaceNameLabel;
        public UIProgressBar m_GoldProgressBar;
        public GameObject m_AdventureSpaceFinish;
        public GameObject m_AdventureRuinsRoot;
        public GameObject m_AdventureTimeRoot;

        public List<UILabel> m_GoldBarLabel;
        public UISprite m_GoldBarStepSprite;
        public GameObject m_GoldBarObj;
        public DOTweenAnimation m_GoldBarTweenAni = null;
        /// <summary>
        /// Receives the UFO object's texture in OnCreate.
        /// </summary>
        public GameObject RenderTextureObj = null;
        /// <summary>
        /// Set in CreateContents; null until then, and the guarded blocks skip their camera and
        /// background work while it is null.
        /// </summary>
        private LobbySceneController m_LobbySceneController = null;
        /// <summary>
        /// Columbia's local position, rotation and scale as saved in CreateContents and restored on
        /// return from the space panel.
        /// </summary>
        private Vector3 adventureSpacePos;
        private Vector3 adventureSpaceRot;
        private Vector3 adventureSpaceSca;

      


        /// <summary>
        /// Runs when a sub-panel (inventory, space, ruins or time) closes and inspects the returned
        /// keys in priority order: the space return restores the scene, a reward return rebuilds
        /// the menu, and a stage index starts another adventure. With a null dictionary only the
        /// gold bar is shown again.
        /// </summary>
        void CheckReturnCallBack(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                // The space panel moves Columbia and the adventure camera, so both are reset to
                // their saved or base values and the main camera is switched back on.
                if (dic.ContainsKey("return_adventure_menu_space"))
                {
                    if (m_LobbySceneController != null)
                    {
                        m_LobbySceneController.m_Columbia.transform.localPosition = adventureSpacePos;
                        m_LobbySceneController.m_Columbia.transform.localEulerAngles = adventureSpaceRot; 
                        m_LobbySceneController.m_Columbia.transform.localScale = adventureSpaceSca;

                      
                        // The adventure camera goes back to the fixed base position and rotation
                        // declared below and gets a field of view of 15.
                        m_LobbySceneController.m_AdventureCameraSet.transform.localPosition = adventureCameraBasePos;
                        m_LobbySceneController.m_AdventureCameraSet.transform.localEulerAngles = adventureCameraBaseRot;

                        Camera adventureCam = m_LobbySceneController.m_AdventureCameraSet.GetComponent<Camera>();
                        if (adventureCam != null)
                        {
                            adventureCam.fieldOfView = 15;
                        }
                    
                        m_LobbySceneController.m_AdventureCameraSet.SetActive(false);
                        m_LobbySceneController.MainCamera.enabled = true;
                    }

                    ResetButton(true);
                }
                else if (dic.ContainsKey("return_adventure_reward"))
                {
                    // A reward came back from a sub-panel, so the whole menu is rebuilt from a
                    // fresh list request.
                    CreateContents();
                }
                else if (dic.ContainsKey("return_adventure_Go_StageIdx"))
                {
                    // The back key stays blocked until StartDirect's chosen click handler has
                    // finished its request chain or StartDirect's default case clears it.
                    AllowBackKey = false;
                    m_AdventureIdx = (int)dic["return_adventure_Go_StageIdx"];
                    int type = (int)dic["return_adventure_Go_StageType"];
                    if (!gameObject.activeSelf)
                        gameObject.SetActive(true);

                    StartCoroutine(StartDirect(type));
                }

                // Cleared for every non-null return so an old key cannot be acted on again.
                Intent = null;
            }

            // SetAdventure hides the gold bar while a sub-panel is open; every return shows it
            // again.
            m_GoldBarObj.SetActive(true);
        }

        /// <summary>
        /// Waits until m_AdventureIdx has been set to a nonzero value and then opens the adventure
        /// of the given type as if it had been clicked. Types 1, 2 and 3 go to SpaceClick,
        /// RuinsClick and TimeClick; any other type clears the index and re-enables the back key
        /// without opening anything.
        /// </summary>
        private IEnumerator StartDirect(int Type)
        {
            // The condition is checked once per frame, so a stage index of 0 keeps the coroutine
            // waiting.
            yield return new WaitUntil(() =>
            {
                return m_AdventureIdx != 0;
            });

            switch (Type)
            {
               
                //0 : 간단한 탐험은 스킵, 1 : 우주 탐험, 2 : 유적 발굴, 3 : 시간 정거장
                case 1:
                    SpaceClick();
                    break;
                case 2:
                    RuinsClick();
                    break;
                case 3:
                    TimeClick();
                    break;
                // Clearing the index here lets SetAdventureInfo re-enable the back key on its next
                // run.
                default:
                    m_AdventureIdx = 0;
                    AllowBackKey = true;
                    break;
            }
        }

        [SerializeField]
        private List<UISprite> TitleSpriteList = new List<UISprite>();
        

        /// <summary>
        /// The gold-bar labels are addressed by index: 0 receives the mileage name here and 2
        /// receives the travel-time text in ResponseUserAdventureList, so the list needs at least
        /// three labels.
        /// </summary>
        private void Start()
        {
            for (int i = 0; i < TitleSpriteList.Count; i++)
            {
                TitleSpriteList[i].MakePixelPerfect();
            }

            m_GoldBarLabel[0].text = SingletonGO<StrMGR>.Instance.GetString(STRING.MILEAGE_NAME);
            m_AdventureSpaceNameLabel.text = string.Empty;
        }
        
   
        /// <summary>
        /// The close button does nothing while a request or stage jump holds AllowBackKey at false.
        /// </summary>
        public void OnClickAdventureClose()
        {          
                if (AllowBackKey)
                {
                    BackButton();
                }
        }

        #region 탐험 목록 조회
        /// <summary>
        /// Rebuilds the adventure groups and gold-bar state from the list response; a failed
        /// response leaves everything unchanged. A value of -1 for TotalTravelTime or GoldbarStep
        /// means "not sent", and the previous field value is kept.
        /// </summary>
        void ResponseUserAdventureList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                // The old groups are dropped first, so if the response carries no AdventureGroup
                // the slots are built from an empty list.
                m_AdventureGorup.Clear();
                int BeforeStep = 0;
                WebResponseAdventureGroup adventureList = WebResponseAdventureGroup.Create(response);

                if (adventureList.AdventureGroup != null)
                {
                    m_AdventureGorup = adventureList.AdventureGroup.ToObject<List<AdventureGroup>>();
                }

                // m_TotalTravelTime is the accumulated travel time compared against the next
                // step's threshold below.
                if (adventureList.TotalTravelTime != -1)
                {
                    m_TotalTravelTime = adventureList.TotalTravelTime;
                }

                // The server returns the last reached step; the display targets the next one. For
                // example, a server step of 2 gives BeforeStep 2 and m_GoldbarStep 3. A server
                // step of 6 stays 6, because the cap at 6 stops it at the top step.
                if (adventureList.GoldbarStep != -1)
                {
                    m_GoldbarStep = adventureList.GoldbarStep;
                    BeforeStep = m_GoldbarStep;
                    // BeforeStep stays 0 when no step was sent, so in that case only the
                    // travel-time check below decides whether a gold bar can be claimed.
                    m_GoldbarStep = m_GoldbarStep + 1;

                    if(m_GoldbarStep>6)
                    {
                        m_GoldbarStep = 6;
                    }
                 }
                int PrevTime = 0;
                // Looks up the accumulated travel time required to reach m_GoldbarStep;
                // GoldBarData must not be null for the step in use.
                CGoldBarBonusInfo GoldBarData = SingletonGO<TableMGR>.Instance.GoldBarBonusInfoData.FindFromStep(m_GoldbarStep);
                
                PrevTime = GoldBarData.AccTravelTime;

                // A gold bar can be claimed once the total travel time reaches the next step's
                // threshold, unless the last reached step is already 6. For example, a threshold
                // of 600 and a total of 650 at BeforeStep 3 allow a claim; the same total at
                // BeforeStep 6 does not.
                if (PrevTime <= m_TotalTravelTime)
                {
                    if(BeforeStep == 6)
                    {
                        m_IsGetGoldBar = false;
                    }
                    else
                    {
                        m_IsGetGoldBar = true;
                    }
                }
                else
                {
                    m_IsGetGoldBar = false;
                }
                
                // The tween is rewound before it plays in either direction, so the claim animation
                // starts from a known frame whichever way it runs.
                m_GoldBarTweenAni.DORewind();

                if(m_IsGetGoldBar)
                {
                    m_GoldBarTweenAni.DOPlayForward();
                }
                else
                {
                    m_GoldBarTweenAni.DOPlayBackwards();
                }

                // Shows accumulated time over the next step's threshold, and selects the step
                // sprite by name suffix (for example img_goldbarbonus_step_3).
                m_GoldBarLabel[2].text = ComUtils.GetFormatTimeGoldBar(m_TotalTravelTime) + "/" + ComUtils.GetFormatTimeGoldBar(PrevTime);
                string spriteName = "img_goldbarbonus_step_" + m_GoldbarStep.ToString();
                m_GoldBarStepSprite.spriteName = spriteName;
                SetAdventureInfo();

                // The progress bar animates to total time divided by the threshold.
                ShowMileageChange(m_TotalTravelTime, PrevTime);
            }
        }
        #endregion



        /// <summary>
        /// Applies the adventure groups to the three slots, showing one of start, in progress or
        /// finish per slot according to State, and primes the countdown and early-finish price for
        /// adventures still in progress.
        /// </summary>
        void SetAdventureInfo()
        {
            ResetButton(true);

            if (m_AdventureGorup.Count > 0)
            {
                // Columbia is shown whenever there is at least one group and hidden again below
                // while the space adventure (type 1) is in progress.
                m_LobbySceneController.m_Columbia.SetActive(true);
                for (int i = 0; i < m_AdventureGorup.Count; ++i)
                {
                    int type = m_AdventureGorup[i].AdventureType;
                    int state = m_AdventureGorup[i].State;
                    int remainTime = m_AdventureGorup[i].RemainTime;
                    RewardItems[] reward = m_AdventureGorup[i].RewardItems;
                    RootMenu adventureMenu = null;

                    // Types other than 1, 2 and 3 leave adventureMenu null and are skipped.
                    if (type == 1)
                    {
                        adventureMenu = m_RootMenuList[0];
                        if (state == 2)
                        {
                            m_LobbySceneController.m_Columbia.SetActive(false);
                        }
                    }
                    else if (type == 2)
                    {
                        adventureMenu = m_RootMenuList[1];
                    }
                    else if (type == 3)
                    {
                        adventureMenu = m_RootMenuList[2];
                    }

                    if (adventureMenu != null)
                    {
                        // State 0 hides all three widgets, 1 shows start, 2 shows the in-progress
                        // countdown and 3 shows finish.
                        if (state == 0)
                        {
                            adventureMenu.m_Start.SetActive(false);
                            adventureMenu.m_Ing.SetActive(false);
                            adventureMenu.m_Finish.SetActive(false);
                        }
                        else if (state == 1)
                        {
                            adventureMenu.m_Start.SetActive(true);
                            adventureMenu.m_Ing.SetActive(false);
                            adventureMenu.m_Finish.SetActive(false);
                        }
                        else if (state == 2)
                        {
                            adventureMenu.m_Start.SetActive(false);
                            adventureMenu.m_Finish.SetActive(false);
                            adventureMenu.m_Ing.SetActive(true);

                            adventureMenu.m_IngRemainTime.text = ComUtils.GetFormatTime(remainTime);
                            adventureMenu.m_IsUpdate = true;

                            // The early-finish pricing parameters are cached in fields, so Update
                            // can reprice without another table lookup; they are set only when
                            // some adventure is in progress.
                            CFastCompleteInfo info = SingletonGO<TableMGR>.Instance.FastCompleteInfoData.FindFromPayType(1);   // 1 : 이리듐;
                            MaxGoodsCnt = info.MaxGoodsCnt;
                            GoodsCntByTimeUnit = info.GoodsCntByTimeUnit;
                            TimeUnit = info.TimeUnit;

                            // Remaining seconds are rounded up to whole minutes before pricing.
                            // For example, 125 s becomes 3 minutes; with 2 goods per 10-minute
                            // unit, 3 × 2 / 10 = 0.6 rounds up to a price of 1, and the result is
                            // capped at MaxGoodsCnt.
                            float UpdatedTime = (float)Math.Ceiling((double)remainTime / 60);

                            int ItemCount = Mathf.CeilToInt(UpdatedTime * GoodsCntByTimeUnit / TimeUnit);

                            if(ItemCount > MaxGoodsCnt)
                            {
                                ItemCount = MaxGoodsCnt;
                            }
                            adventureMenu.m_IngPrice.text = ItemCount.ToString();
                            adventureMenu.m_RemainTimeSec = remainTime;
                            adventureMenu.m_DirectMoney = ItemCount;

                        }
                        else if (state == 3)
                        {
                            adventureMenu.m_Start.SetActive(false);
                            adventureMenu.m_Ing.SetActive(false);
                            adventureMenu.m_Finish.SetActive(true);
                        }
                    }
                }
            }

            // The back key is released here only when no stage jump is pending; a pending jump
            // keeps it blocked until StartDirect finishes.
            if (m_AdventureIdx == 0)
                AllowBackKey = true;

            TutorialManager.Instance.EnterAdventure();

            AnalyticsManager.Instance.EnterAdventure();

            IGAWorksManager.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkExplore);


        }

        /// <summary>
        /// Once every m_time seconds (1 by default), each in-progress slot is moved one tick closer
        /// to zero, its label and price are refreshed, and when it runs out the list is requested
        /// again so the slot can move to its finished state.
        /// </summary>
        void Update()
        {
            // m_timer is reset to the current time rather than advanced by m_time, so a long frame
            // delays the next tick instead of catching up.
            if (Time.time > m_timer + m_time)
            {
                m_timer = Time.time;
                for (int i = 0; i < m_RootMenuList.Count; ++i)
                {
                    if (m_RootMenuList[i].m_IsUpdate)
                    {
                        // A whole m_time is subtracted per tick, so the shown countdown relies on
                        // ticks landing about one second apart.
                        m_RootMenuList[i].m_RemainTimeSec -= (int)m_time;
                        m_RootMenuList[i].m_IngRemainTime.text = ComUtils.GetFormatTime(m_RootMenuList[i].m_RemainTimeSec);
                        
                        // This is the same pricing formula as SetAdventureInfo, so the shown price
                        // and the m_DirectMoney charged must stay in sync. m_DirectMoney is
                        // refreshed here too, so the confirm popup charges the price shown.
                        float UpdatedTime = (float)Math.Ceiling((double)m_RootMenuList[i].m_RemainTimeSec / 60);

                        int ItemCount = Mathf.CeilToInt(UpdatedTime * GoodsCntByTimeUnit / TimeUnit);
                        if (ItemCount > MaxGoodsCnt)
                        {
                            ItemCount = MaxGoodsCnt;
                        }
                        m_RootMenuList[i].m_IngPrice.text = ItemCount.ToString();
                        m_RootMenuList[i].m_DirectMoney = ItemCount;

                        // m_IsUpdate is cleared before the list request, so this slot triggers a
                        // single reload; the response sets it again if the server still reports
                        // the adventure in progress.
                        if (m_RootMenuList[i].m_RemainTimeSec <= 0)
                        {
                            m_RootMenuList[i].m_IngRemainTime.text = ComUtils.GetFormatTime(0);
                            m_RootMenuList[i].m_IsUpdate = false;

                            //최신화 
                            WebRequest.UserAdventureList(ResponseUserAdventureList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accumulated travel time from the last list response, compared with the next gold-bar
        /// step's threshold.
        /// </summary>
        private int m_TotalTravelTime;
        /// <summary>
        /// Next gold-bar step to show or claim, one above the server's reported step and capped at
        /// 6.
        /// </summary>
        private int m_GoldbarStep;
        /// <summary>
        /// Whether OnClickGoldBar claims a gold bar or shows the reward list.
        /// </summary>
        private bool m_IsGetGoldBar;
        /// <summary>
        /// Countdown tick interval in seconds; Update also subtracts it from the remaining seconds.
        /// </summary>
        private float m_time = 1.0f;
        private float m_timer;
        /// <summary>
        /// Stage index for a pending jump; nonzero means StartDirect may proceed, and SetAdventure
        /// and the space coroutine reset it to 0 after passing it to the opened panel.
        /// </summary>
        private int m_AdventureIdx;
        /// <summary>
        /// Group AdventureIdx of the reward being claimed, found by RequestUserAdventureReward; the
        /// Android notification cancel uses it as its id.
        /// </summary>
        private int m_AdventureCompleteIdx;
        /// <summary>
        /// Early-finish pricing parameters from the fast-complete table, cached by SetAdventureInfo
        /// and reused by Update.
        /// </summary>
        private int GoodsCntByTimeUnit = 0;
        private int TimeUnit = 0;
        private int MaxGoodsCnt = 0;

        /// <summary>
        /// Tweens the gold progress bar from its current value to targetValue / maxInnerValue over
        /// 0.5 seconds. For example, 90 over 120 gives 0.75.
        /// </summary>
        void ShowMileageChange(int targetValue, int maxInnerValue)
        {
            float BeforeValue = m_GoldProgressBar.value;
            float UpdateValue = ((float)targetValue / (float)maxInnerValue);

            DG.Tweening.DOTween.To(() => m_GoldProgressBar.value, (value) =>
                                  {
                                      m_GoldProgressBar.value = value;
                                  }, UpdateValue, 0.5f).OnComplete(() =>
                                  {

                                  });

        }

        /// <summary>
        /// Replaced on each successful list response; the reward request searches it by
        /// AdventureType.
        /// </summary>
        private List<AdventureGroup> m_AdventureGorup = new List<AdventureGroup>();
        /// <summary>
        /// Base pose the adventure camera is reset to when the space panel returns.
        /// </summary>
        private Vector3 adventureCameraBasePos = new Vector3(6.628f, -4.126f, -3.31f);
        private Vector3 adventureCameraBaseRot = new Vector3(0.0f, -90.0f, 1.0f);

        void ResetButton(bool on)
        {

        }

        void SetSpaceAdventureButton()
        {
        }

        #region 인벤토리 이벤트
        /// <summary>
        /// Blocks input and the back key, then requests adventure detail for type 1 before opening
        /// the inventory panel; the response handler releases both whether or not it succeeded.
        /// </summary>
        public void OnClickInventory()
        {
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            WebRequest.UserAdventureDetail(1, ResponseInventoryCallBack);
        }

        /// <summary>
        /// On success the inventory panel is opened with CheckReturnCallBack as its close handler.
        /// </summary>
        void ResponseInventoryCallBack(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby,
                                                                      "panel(lobby_ui_adventure_Inventory)",
                                                                      GameCommon.m_UiCenter, null, CheckReturnCallBack);
            }

            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;
        }
        #endregion

        #region 우주 탐험 이벤트
        /// <summary>
        /// Starts the space adventure chain: it blocks input, records the type for SetAdventure,
        /// and requests the detail; the root slots and inventory are hidden because the space flow
        /// switches to the 3D camera scene.
        /// </summary>
        public void SpaceClick()
        {
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            // The type must be set before the request, because the last response in the chain
            // reads it.
            m_AdventureMenuType = AdventureMenuType.SpaceAdventure;
            WebRequest.UserAdventureDetail((int)m_AdventureMenuType, ResponseUserAdventureDetail);
            for (int i = 0; i < m_RootMenuList.Count; i++)
            {
                m_RootMenuList[i].m_Root.SetActive(false);
            }
            m_Inventory.SetActive(false);

            SoundManager.Instance.PlaySound("EXPLORE_COLUMBIA", SoundInfoData.SoundType.FX);

        }
        #endregion 우주 탐험 이벤트

        #region 유적 탐험 이벤트
        /// <summary>
        /// Same chain as SpaceClick for the ruins adventure, without hiding the root slots, since
        /// this one opens a panel over the menu.
        /// </summary>
        public void RuinsClick()
        {
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            m_AdventureMenuType = AdventureMenuType.RuinsAdventure;
            WebRequest.UserAdventureDetail((int)m_AdventureMenuType, ResponseUserAdventureDetail);
            SoundManager.Instance.PlaySound("EXPLORE_CRUISE", SoundInfoData.SoundType.FX);

        }
        #endregion 유적 탐험 이벤트

        #region 시간 이벤트
        /// <summary>
        /// Same chain for the time adventure.
        /// </summary>
        public void TimeClick()
        {
            AllowBackKey = false;
            UICamera.ignoreAllEvents = true;
            m_AdventureMenuType = AdventureMenuType.TimeAdventure;
            WebRequest.UserAdventureDetail((int)m_AdventureMenuType, ResponseUserAdventureDetail);

            SoundManager.Instance.PlaySound("EXPLORE_TIME", SoundInfoData.SoundType.FX);
        }
        #endregion 시간 이벤트     

        #region 탐험 상세 조회
        /// <summary>
        /// The detail, character list and dice list requests are chained so the adventure screen
        /// opens only after all three succeed. A failure at any step re-enables the back key and
        /// clears ignoreAllEvents.
        /// </summary>
        private void ResponseUserAdventureDetail(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebRequest.UserCharacterList(-1, ResponseUserCharacterList);
            }
            else
            {
                AllowBackKey = true;
                UICamera.ignoreAllEvents = false;
            }
        }

        private void ResponseUserCharacterList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebRequest.UserDiceList(ResponseUserDiceList);
            }
            else
            {
                AllowBackKey = true;
                UICamera.ignoreAllEvents = false;
            }
        }

        /// <summary>
        /// The last link in the detail chain; only its success reaches SetAdventure.
        /// </summary>
        private void ResponseUserDiceList(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                SetAdventure();
            }
            else
            {
                AllowBackKey = true;
                UICamera.ignoreAllEvents = false;
            }
        }

        /// <summary>
        /// Opens the chosen adventure once the detail, character and dice requests have succeeded.
        /// The top menu toggle is turned off and the gold bar is hidden until CheckReturnCallBack
        /// shows it again.
        /// </summary>
        void SetAdventure()
        {
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(false);
            m_GoldBarObj.SetActive(false);

            if (m_AdventureMenuType == AdventureMenuType.SpaceAdventure)
            {
                SetAdventureSpace();
            }
            else if (m_AdventureMenuType == AdventureMenuType.RuinsAdventure)
            {
                Dictionary<string, object> StageIntent = new Dictionary<string, object>();
                // The pending stage index, which may be 0, is passed to the panel and then cleared
                // so StartDirect and SetAdventureInfo see no pending jump.
                StageIntent.Add("go_adventure_StageIdx", m_AdventureIdx);
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby,
                                                                      "panel(lobby_ui_adventure_menu_ruins)",
                                                                      GameCommon.m_UiCenter, StageIntent, CheckReturnCallBack);
                m_AdventureIdx = 0;
            }
            else if (m_AdventureMenuType == AdventureMenuType.TimeAdventure)
            {
                Dictionary<string, object> StageIntent = new Dictionary<string, object>();
                StageIntent.Add("go_adventure_StageIdx", m_AdventureIdx);
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby,
                                                                      "panel(lobby_ui_adventure_menu_time)",
                                                                      GameCommon.m_UiCenter, StageIntent, CheckReturnCallBack);
                m_AdventureIdx = 0;
            }

            // Input is released here even for the space adventure, whose panel opens only after
            // the camera animation ends.
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        #endregion 탐험 상세 조회

        /// <summary>
        /// Switches from the main camera to the adventure camera rig and shows the space adventure
        /// scene, then starts the camera animation.
        /// </summary>
        void SetAdventureSpace()
        {
            ResetButton(false);
            m_LobbySceneController.MainCamera.enabled = false;
            m_LobbySceneController.m_AdventureCameraSet.SetActive(true);
            m_LobbySceneController.m_SpaceAdventure.SetActive(true);

            //Main Camera 
            SetSpaceAinmationMainCamera();
        }


        #region 우주 탐험보기
        /// <summary>
        /// Plays the 3dui_space clip on the adventure camera and waits for it in a coroutine before
        /// loading the space panel.
        /// </summary>
        void SetSpaceAinmationMainCamera()
        {
            m_LobbySceneController.m_AdventureCameraAnimation.Play("3dui_space");

            StartCoroutine(coSpaceFinishedCameraAnimation("3dui_space"));
        }

        /// <summary>
        /// Polls isPlaying once per frame; the animationName argument is not used by the wait.
        /// </summary>
        IEnumerator coSpaceFinishedCameraAnimation(string animationName)
        {
            while (m_LobbySceneController.m_AdventureCameraAnimation.isPlaying)
                yield return null;

            Dictionary<string, object> StageIntent = new Dictionary<string, object>();
            StageIntent.Add("go_adventure_StageIdx", m_AdventureIdx);
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby,
                                                                  "panel(lobby_ui_adventure_menu_space)",
                                                                  GameCommon.m_UiCenter, StageIntent, CheckReturnCallBack);
            m_AdventureIdx = 0;
        }

        #endregion 우주 탐험보기


        #region 완료 보상
        /// <summary>
        /// Hides the space widgets on this menu, marks the claim as not direct and requests the
        /// type 1 reward with no early finish and no cost.
        /// </summary>
        public void OnAdventureSpaceFinishRewardClick()
        {
            m_AdventureSpaceStart.SetActive(false);
            m_AdventureSpaceIng.SetActive(false);
            m_AdventureSpaceFinish.SetActive(false);
            LobbySceneController.Instance.m_IsDirect = false;
            RequestUserAdventureReward(1, 0, 0);
        }

        /// <summary>
        /// Same as the space reward for the ruins slot (index 1, type 2).
        /// </summary>
        public void OnRuinFinishRewardClick()
        {
            RootMenu RuinMenu = m_RootMenuList[1];
            RuinMenu.m_Start.SetActive(false);
            RuinMenu.m_Ing.SetActive(false);
            RuinMenu.m_Finish.SetActive(false);
            LobbySceneController.Instance.m_IsDirect = false;
            RequestUserAdventureReward(2, 0, 0);
        }

        /// <summary>
        /// Same for the time slot (index 2, type 3).
        /// </summary>
        public void OnTimeFinishRewardClick()
        {
            RootMenu TimeMenu = m_RootMenuList[2];
            TimeMenu.m_Start.SetActive(false);
            TimeMenu.m_Ing.SetActive(false);
            TimeMenu.m_Finish.SetActive(false);

            LobbySceneController.Instance.m_IsDirect = false;
            RequestUserAdventureReward(3, 0, 0);
        }
        #endregion 완료 보상

        #region 탐험 완료 보상
        /// <summary>
        /// Finds the first adventure group of the given type and sends its AdventureIdx with the
        /// reward request; if no group matches, the index from the previous claim is reused. Input
        /// and the back key stay blocked until the response handler runs.
        /// </summary>
        private void RequestUserAdventureReward(int adventureType, int direct, int useZem)
        {
            for (int i = 0; i < m_AdventureGorup.Count; ++i)
            {
                if (m_AdventureGorup[i].AdventureType == adventureType)
                {
                    m_AdventureCompleteIdx = m_AdventureGorup[i].AdventureIdx;
                    break;
                }
            }
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            WebRequest.UserAdventureReward(adventureType, m_AdventureCompleteIdx, direct, useZem, ResponseUserAdventureReward);
        }


        List<Item> rewardItemList = new List<Item>();

        /// <summary>
        /// On success it cancels the adventure's local notification, merges the bonus item into the
        /// reward list, copies the updated adventure state onto the cached characters and dice, and
        /// opens the reward panel. On failure the menu is rebuilt. Input and the back key are
        /// released in both cases.
        /// </summary>
        private void ResponseUserAdventureReward(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                WebResponseAdventureReward adventureReward = WebResponseAdventureReward.Create(response);
                
                if (Application.platform == RuntimePlatform.Android)
                {
                    Assets.SimpleAndroidNotifications.NotificationManager.Cancel(m_AdventureCompleteIdx);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    UnityHelper.NotificationManager.iOS.CancelLocalNotification(m_AdventureIdx);
                }

                rewardItemList = adventureReward.rewards;
                Item bonusReward = adventureReward.bonusRewards;
                // postUpdate holds the reward count before the bonus item is appended and is
                // passed to the reward panel separately; an ItemIdx of 0 means no bonus.
                int postUpdate = rewardItemList.Count;
                if (bonusReward.ItemIdx != 0)
                {
                    rewardItemList.Add(bonusReward);
                }

                List<UserCharCard> updatedchars = adventureReward.chars.updated;
                CUserDice updateddice = adventureReward.dice.updated;

                OwnCharacterInven OwnCharacterInventory = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;

                List<UserCharCard> charCardList = OwnCharacterInventory.Slot;

                OwnDiceInven OwnDiceInven = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory;

                List<CUserDice> DiceList = OwnDiceInven.Slot;
                //Ex) 탐험 전 10개 아이템보상, 더블(+10개) = 20개
                //rewardItemList에 리스트 카운트(10개) 저장
                //추가로 보상 받은 bonusReward(10개)가 0이 아니므로 20개 리스트 저장
                //팝업 10개의 아이템이 표시됨 ※23353 ITEM

                //기존에 배운 캐릭터 업데이트
                for (int i = 0; i < charCardList.Count; ++i)
                {
                    // Each cached character card takes the Adventure value of the updated card
                    // with the same UserCharIdx; cards with no match keep their value.
                    for (int j = 0; j < updatedchars.Count; ++j)
                    {
                        if (charCardList[i].UserCharIdx == updatedchars[j].UserCharIdx)
                        {
                            charCardList[i].Adventure = updatedchars[j].Adventure;
                        }
                    }
                }

                // Only the single updated dice is matched by UserDiceIdx.
                for (int j = 0; j < DiceList.Count; j++)
                {
                    if (DiceList[j].UserDiceIdx == updateddice.UserDiceIdx)
                    {
                        DiceList[j].Adventure = updateddice.Adventure;
                    }
                }

                // The reward panel is opened without a close callback, so CheckReturnCallBack is
                // not run when it closes.
                MainUI_Reward_Item Reward_ItemPanel = (MainUI_Reward_Item)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)");
                string TextArea = SingletonGO<StrMGR>.Instance.GetString(STRING.SELECT_REWARD);

                Reward_ItemPanel.InitAdvItemReward(rewardItemList, (int)Global.RewardType.adventure, TextArea, postUpdate);
            }
            else
            {
                CreateContents(); // 재설정 = re-create
            }
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }
        #endregion 탐험 완료 보상

        #region 직접 받기
        /// <summary>
        /// Early finish for the space adventure: the balance is checked against the price last
        /// computed for slot 0; if it is enough, a confirm popup sends the reward request with
        /// direct set to 1 and that price.
        /// </summary>
        public void OnAdventureSpaceDirectClick()
        {
            // A failed check has already shown the "not enough" popup, so nothing more is done
            // here.
            bool possible = CheckMoneyPossible(CurrencyType.cash, m_RootMenuList[0].m_DirectMoney);
            if (possible)
            {
                UI_CommonPopup.DelOk YesMethod = delegate ()
                {
                    LobbySceneController.Instance.m_IsDirect = true;
                    // A direct value of 1 marks an early finish, and the price charged is the one
                    // last shown by the countdown.
                    RequestUserAdventureReward(1, 1, m_RootMenuList[0].m_DirectMoney);

                };
                UI_CommonPopup.DelCancel NoDelegate = delegate ()
                {
                };

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(STRING.NOTICE),
                                                                SingletonGO<StrMGR>.Instance.GetString(STRING.REFILL_AGAIN),
                                                                YesMethod, NoDelegate);

                // The popup is created first, then the top menu depth is matched to this panel.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth);
            }
        }

        /// <summary>
        /// Early finish for the ruins slot, the same as the space version using index 1 and type 2.
        /// </summary>
        public void OnRuinDirectClick()
        {
            bool possible = CheckMoneyPossible(CurrencyType.cash, m_RootMenuList[1].m_DirectMoney);
            if (possible)
            {
                UI_CommonPopup.DelOk YesMethod = delegate ()
                {
                    LobbySceneController.Instance.m_IsDirect = true;
                    RequestUserAdventureReward(2, 1, m_RootMenuList[1].m_DirectMoney);
                };
                UI_CommonPopup.DelCancel NoDelegate = delegate ()
                {
                };

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(STRING.NOTICE),
                                                                SingletonGO<StrMGR>.Instance.GetString(STRING.REFILL_AGAIN),
                                                                YesMethod, NoDelegate);

                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth);
            }
        }

        /// <summary>
        /// Early finish for the time slot, using index 2 and type 3.
        /// </summary>
        public void OnTimeDirectClick()
        {
            bool possible = CheckMoneyPossible(CurrencyType.cash, m_RootMenuList[2].m_DirectMoney);
            if (possible)
            {
                UI_CommonPopup.DelOk YesMethod = delegate ()
                {
                    LobbySceneController.Instance.m_IsDirect = true;
                    RequestUserAdventureReward(3, 1, m_RootMenuList[2].m_DirectMoney);
                };
                UI_CommonPopup.DelCancel NoDelegate = delegate ()
                {
                };

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(STRING.NOTICE),
                                                                SingletonGO<StrMGR>.Instance.GetString(STRING.REFILL_AGAIN),
                                                                YesMethod, NoDelegate);

                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth);
            }
        }

        /// <summary>
        /// Compares the user's balance for the currency with the price; when it is short, it shows
        /// a popup whose OK opens the cash screen through the top menu and returns false.
        /// </summary>
        bool CheckMoneyPossible(CurrencyType currencyType, long price)
        {
            string notenoughstring = string.Empty;
            int userhavemoney = 0;

            if (currencyType == CurrencyType.gold)
            {
                // The gold type is checked against Gold and the cash type against Seed. Any other
                // type leaves the balance at 0, so every positive price fails.
                userhavemoney = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
                notenoughstring = SingletonGO<StrMGR>.Instance.GetString(STRING.GOLD_NOT_ENOUGH);
            }
            else if (currencyType == CurrencyType.cash)
            {
                userhavemoney = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
                notenoughstring = SingletonGO<StrMGR>.Instance.GetString(STRING.SEED_NOT_ENOUGH);
            }

            // Equal balance and price pass; for example, a balance of 5 against a price of 5
            // returns true.
            if (userhavemoney < price)
            {
                UI_CommonPopup.DelOk YesMethod = delegate ()
                {
                    LobbySceneController.Instance.m_LobbyUITopMenu.OnCashClick();
                };
                UI_CommonPopup.DelCancel NoDelegate = delegate ()
                {
                };

                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(STRING.NOTICE), notenoughstring, YesMethod, NoDelegate);
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(this.RootView.GetComponent<UIPanel>().depth);

                return false;
            }

            return true;
        }
        #endregion 직접 받기
               
        /// <summary>
        /// On resume from pause the menu is rebuilt from the server, so countdowns that kept
        /// running on the server are brought back in step.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            if (!pause)
            {
                CreateContents();
            }
        }

        /// <summary>
        /// Claims the gold bar for m_GoldbarStep when the list response marked it claimable;
        /// otherwise it opens the reward list panel with the current total travel time.
        /// </summary>
        public void OnClickGoldBar()
        {
            if(m_IsGetGoldBar)
            {
                WebRequest.ReceiveGoldBar(m_GoldbarStep, ResponseReceiveGoldBar);
            }
            else
            {
                Dictionary<string, object> GoldBarIntent = new Dictionary<string, object>();
                GoldBarIntent.Add("TotalTravelTime", m_TotalTravelTime);
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby,
                                                              "panel(lobby_ui_goldbar_rewardlist)",
                                                              GameCommon.m_UiCenter, GoldBarIntent);
            }
            

           
        }

        /// <summary>
        /// On success it sets the lobby's gold-bar flag and shows the gold-bar rewards; on failure
        /// it rebuilds the menu. Unlike the adventure reward, it does not change input blocking or
        /// the back key.
        /// </summary>
        private void ResponseReceiveGoldBar(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                LobbySceneController.Instance.m_IsGoldBar = true;
                rewardItemList.Clear();
                WebResponseAdventureGoldBarReward adventureGoldReward = WebResponseAdventureGoldBarReward.Create(response);

                
                // The current rewards from the response replace the list, so the preceding Clear
                // only affects the old list object.
                rewardItemList = adventureGoldReward.rewards.current;
                               
                MainUI_Reward_Item Reward_ItemPanel = (MainUI_Reward_Item)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)");
                string TextArea = SingletonGO<StrMGR>.Instance.GetString(STRING.SELECT_REWARD);

                Reward_ItemPanel.InitAdvGoldBarItemReward(rewardItemList, (int)Global.RewardType.goldbar, TextArea, rewardItemList.Count);

            }
            else
            {
                CreateContents(); // 재설정 = re-create
            }
        }

        /// <summary>
        /// Back removes this controller from the view manager; OnClickAdventureClose reaches it
        /// only while AllowBackKey is true.
        /// </summary>
        protected override void BackButton()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }
}
