/*
 * Runs the lobby screen that lists space adventures. It fills a pool of slot objects from the
 * account's adventure detail list and wires each slot's click to open a shared start popup. It
 * also copies the top menu's balloon count and timer every frame. The popup's callback either
 * plays the launch animation and then closes the screen, or asks the server for fresh adventure
 * detail and rebuilds the slots. A shortcut index set on the detail popup makes the screen open
 * one slot's popup on its own just after the slots are filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class LobbyUI_AdventureMenu_Space : ViewController
    {
        /// <summary>
        /// Slot objects, filled by position: entry i shows adventure detail i, so there must be at
        /// least as many slots as details. Each slot needs four labels, four sprites, a
        /// UIEventTrigger and a DataUI_Adventure_Space.
        /// </summary>
        public List<UIItemDisplayListInfo> m_SpaceObjList = new List<UIItemDisplayListInfo>();
        /// <summary>
        /// The slot data last chosen, whether by a click, the shortcut or the tutorial.
        /// coWaitRemove reads its adventure index to pick the launch animation.
        /// </summary>
        private DataUI_Adventure_Space m_DataUI_Adventure_Space = null;

        public UILabel m_Balloon = null;
        public UILabel m_BalloonTime = null;

        public GameObject m_SkipFXObj = null;

        /// <summary>
        /// Set by the popup callback. The next CreateContents skips its rebuild once and clears
        /// this flag.
        /// </summary>
        bool IsCallBack = false;

        /// <summary>
        /// Slot data used only by the tutorial click, in place of a real slot.
        /// </summary>
        [SerializeField]
        private DataUI_Adventure_Space tutorialAdventureData = null;

        /// <summary>
        /// Asks the IGAWorks manager to show its live-operation popup for the space-explore link
        /// once the base creation has run.
        /// </summary>
        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);

            //광고 팝업 보여주기
            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkExploreSpace);
        }

        /// <summary>
        /// A true "space_adventure_popup" value plays the launch animation and then closes the
        /// screen. A false value asks for fresh adventure detail unless contents creation is turned
        /// off. The value is cast straight to bool. A null dictionary or a missing key changes
        /// nothing but the flag.
        /// </summary>
        void LobbyUIAdventureMenuSpaceStartPopupCallBack(Dictionary<string, object> dic)
        {
            if (dic != null)
            {                
                if (dic.ContainsKey("space_adventure_popup"))
                {
                    bool b = (bool)dic["space_adventure_popup"];

                    if (b)
                    {
                        StartCoroutine(coWaitRemove());
                    }
                    else
                    {
                        if (!IsDontCreateContents)
                        {
                            WebRequest.UserAdventureDetail(H_ADVENTURE.ADV_SPACE, ResponseUserAdventureDetail);
                        }
                    }

                }

            }

            // The flag is set on every path, including a null dictionary.
            IsCallBack = true;
        }

        /// <summary>
        /// The skip effect, the Columbia animation and the sound run only when a slot has been
        /// chosen. The wait and the close run in every case.
        /// </summary>
        IEnumerator coWaitRemove ()
        {
            if (m_DataUI_Adventure_Space != null)
            {
                if(m_SkipFXObj != null)
                {
                    m_SkipFXObj.SetActive(true);
                }

                // The adventure index is cast straight to the animation enum, so each index picks
                // the animation with the same value.
                LobbySceneController.Instance.ColumbiaAniChange((LobbySceneController.ColumbiaMoveToAni)m_DataUI_Adventure_Space.m_AdventureIdx);

                UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound("EXPLORE_COLUMBIA", SoundInfoData.SoundType.FX);
           }

            // Checks every frame and goes on only once the Columbia animation has stopped. Only
            // then does the screen go back to idle and close.
            yield return new WaitWhile(() => { return LobbySceneController.Instance.m_SpaceColumbia.isPlaying; });

            LobbySceneController.Instance.ColumbiaAniChange(LobbySceneController.ColumbiaMoveToAni.idle);
            
            OnClickAdventureSpaceClose();
        }

        /// <summary>
        /// On failure nothing is rebuilt, and the slots stay hidden as ResetSpaceAdventure left
        /// them.
        /// </summary>
        void ResponseUserAdventureDetail(WebResponse.ResponseData response)
        {
            if (response.Success)
            {
                SetSpaceAdventure();
            }
        }



        /// <summary>
        /// Ignored until SetSpaceAdventure has turned on AllowBackKey, so the screen can't be
        /// closed while slots are still being filled.
        /// </summary>
        public void OnClickAdventureSpaceClose()
        {
            if (AllowBackKey != true)
            {
                return;
            }

            BackButton();
        }
        
        /// <summary>
        /// Leaves a return intent flagged "return_adventure_menu_space" so the screen that comes
        /// back can tell it returned from here.
        /// </summary>
        public override void DestroyContents()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("return_adventure_menu_space", true);
            IntentReturn = dic;
        }

        /// <summary>
        /// Hides the shared top menu while this screen is open and clears any incoming intent.
        /// </summary>
        public override void CreateContents()
        {
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(false);
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(false);

            Intent = null;

            // Every slot is hidden first, so slots with no matching detail stay hidden after the
            // rebuild.
            ResetSpaceAdventure();

            if (IsCallBack == false)
            {
                SetSpaceAdventure();
                SetBalloon();
            }
            else
            {
                IsCallBack = false;
            }
        }
        
        private void ResetSpaceAdventure()
        {
            for (int i = 0; i < m_SpaceObjList.Count; i++)
            {
                m_SpaceObjList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the refill timer only when clovers are below the balloon maximum and a charge time
        /// is running. For example, 3 clovers with a max of 5 and a charge time of 120 shows it. A
        /// charge time of 0, or 5 clovers, hides it.
        /// </summary>
        public void SetBalloon()
        {
            if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < LobbySceneController.Instance.m_BalloonMax)
            {
                if (SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime > 0)
                {
                    m_BalloonTime.gameObject.SetActive(true);
                }
                else
                {
                    m_BalloonTime.gameObject.SetActive(false);
                }
            }
            else
            {
                m_BalloonTime.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Copies the top menu's label text every frame. This can only hide the timer once clovers
        /// reach the maximum; showing it again is left to SetBalloon.
        /// </summary>
        private void Update()
        {
            m_BalloonTime.text = LobbySceneController.Instance.m_LobbyUITopMenu.m_BalloonTime.text;
            m_Balloon.text = LobbySceneController.Instance.m_LobbyUITopMenu.m_Balloon.text;
            if (m_BalloonTime.gameObject.activeSelf)
            {
                if (SingletonGO<UserAccount>.Instance.UserInfo.Clover >= LobbySceneController.Instance.m_BalloonMax)
                {
                    m_BalloonTime.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Walks the detail list by index, sets up the matching slot, and then turns input and the
        /// back key back on, even when the list is empty or null.
        /// </summary>
        void SetSpaceAdventure()
        {
            List<AdventureDetail> AdventureDetailList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;
            if (AdventureDetailList != null && AdventureDetailList.Count > 0)
            {
                for (int i = 0; i < AdventureDetailList.Count; i++)
                {
                    UILabel LabelTitle = m_SpaceObjList[i].LabelList[0];
                    UILabel LabelTitleSub = m_SpaceObjList[i].LabelList[1];
                    UILabel LabelOpenTime = m_SpaceObjList[i].LabelList[2];
                    UILabel LabelArrivalTime = m_SpaceObjList[i].LabelList[3];

                    UISprite SpriteBG = m_SpaceObjList[i].SpriteList[0];
                    UISprite SpriteComplete = m_SpaceObjList[i].SpriteList[1];
                    UISprite SpriteReady = m_SpaceObjList[i].SpriteList[2];
                    UISprite SpriteProgressing = m_SpaceObjList[i].SpriteList[3];

                    int AdventureIdx	= AdventureDetailList[i].AdventureIdx;  //모험 인덱스
                    int AdventureType	= AdventureDetailList[i].AdventureType; //모험 타입
                    int State			= AdventureDetailList[i].State;         //상태 Ready,Progression,Complete
                    int NextOpenTime	= AdventureDetailList[i].NextOpenTime;  //다음 오픈 시간
                    int TravelTime		= AdventureDetailList[i].TravelTime;    //여행 시간.

                    // The Complete and Ready sprites are turned off at the start of every pass so
                    // no state is left over from an earlier rebuild.
                    SpriteComplete.gameObject.SetActive(false);
                    SpriteReady.gameObject.SetActive(false);

                    UIEventTrigger UIEvenetTrigger = m_SpaceObjList[i].GetComponent<UIEventTrigger>();

                    CAdventureInfo Info = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(AdventureIdx);
                    if (Info != null)
                    {
                        LabelTitle.text = SingletonGO<StrMGR>.Instance.GetString(Info.NameStrIdx);
                    }

                    // NextOpenTime counts seconds from the server time. For example, 3600 gives
                    // the weekday one hour later followed by the "close" string. At zero or below,
                    // the label keeps its old text.
                    if (NextOpenTime > 0)
                    {
                        LabelOpenTime.text = ComUtils.GetWeekDay(SingletonGO<UserAccount>.Instance.m_ServerTime.AddSeconds(NextOpenTime)) + SingletonGO<StrMGR>.Instance.GetString((int)MessageStringTable.StringIndex.close);
                    }

                    LabelArrivalTime.text = ComUtils.GetCreateDate(TravelTime);

                    // A completed adventure only hides its progress sprite. Any other state shows
                    // the sub-title in place of the title, stops the background sprite from
                    // drawing while its object stays active, and shows the progress sprite.
                    if (State == (int)AdventureState.State.Complete)
                    {
                        SpriteProgressing.gameObject.SetActive(false);
                    }
                    else
                    {
                        SpriteComplete.gameObject.SetActive(true);
                        SpriteBG.gameObject.SetActive(true);

                        UISprite BgTemp = SpriteBG.GetComponent<UISprite>();
                        BgTemp.enabled = false;

                        LabelTitle.gameObject.SetActive(false);

                        if(Info != null && LabelTitleSub != null)
                        {
                            LabelTitleSub.text = SingletonGO<StrMGR>.Instance.GetString(Info.NameStrIdx);
                            LabelTitleSub.gameObject.SetActive(true);
                        }

                        SpriteProgressing.gameObject.SetActive(true);
                    }

                    // The detail values are copied onto the slot's component so the click handler
                    // and WaitAni can read them later.
                    DataUI_Adventure_Space DataUIAdventureSpace = m_SpaceObjList[i].GetComponent<DataUI_Adventure_Space>();

                    DataUIAdventureSpace.m_AdventureIdx = AdventureIdx;
                    DataUIAdventureSpace.m_AdventureType = AdventureType;
                    DataUIAdventureSpace.m_State = State;
                    DataUIAdventureSpace.m_NextOpenTime = NextOpenTime;
                    DataUIAdventureSpace.m_TravelTime = TravelTime;

                    // NGUI looks up the handler by method name. Its two parameter slots are filled
                    // in the order of OnShowReadySpaceAdventureClick's parameters: slot data, then
                    // state.
                    EventDelegate OnButtonClick = new EventDelegate(this, "OnShowReadySpaceAdventureClick");

                    EventDelegate.Parameter Param1 = new EventDelegate.Parameter();
                    Param1.obj = DataUIAdventureSpace;
                    Param1.expectedType = typeof(DataUI_Adventure_Space);

                    EventDelegate.Parameter Param2 = new EventDelegate.Parameter();
                    Param2.value = State;
                    Param2.expectedType = typeof(int);

                    OnButtonClick.parameters[0] = Param1;
                    OnButtonClick.parameters[1] = Param2;

                    EventDelegate OnButtonClick2 = new EventDelegate(this, "ButtonTweenScale");
                    EventDelegate.Parameter Param3 = new EventDelegate.Parameter();
                    Param3.obj = m_SpaceObjList[i].gameObject.transform;
                    Param3.expectedType = typeof(Transform);

                    // Clearing the trigger first stops each rebuild from stacking more handlers on
                    // the same slot.
                    UIEvenetTrigger.onClick.Clear();

                    UIEvenetTrigger.onClick.Add(OnButtonClick);
                    UIEvenetTrigger.onClick.Add(OnButtonClick2);

                    // The Ready sprite and the slot itself are turned on at the end of every pass,
                    // whatever the state.
                    SpriteReady.gameObject.SetActive(true);
                    m_SpaceObjList[i].gameObject.SetActive(true);
                }
            }

            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;

            // -1 means no shortcut is waiting.
            if(LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex != -1)
            {
                StartCoroutine(WaitAni());
            }
        }

        /// <summary>
        /// Waits 0.1 seconds, then opens the popup for the first slot whose adventure index matches
        /// the shortcut, hidden slots included. The shortcut is reset to -1 whether or not a slot
        /// matched, so it fires only once.
        /// </summary>
        IEnumerator WaitAni ()
        {
            yield return new WaitForSeconds(0.1f);

            for (int i = 0; i < m_SpaceObjList.Count; i++)
            {
                DataUI_Adventure_Space DataUIAdventureSpace = m_SpaceObjList[i].GetComponent<DataUI_Adventure_Space>();

                if(DataUIAdventureSpace.m_AdventureIdx == LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex)
                {
                    OnShowReadySpaceAdventureClick(DataUIAdventureSpace, DataUIAdventureSpace.m_State);
                    break;
                }
            }

            LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex = -1;
        }


        /// <summary>
        /// Opens the same start popup as a slot click, but with the tutorial data and the state
        /// forced to Ready. Nothing happens if that data is unassigned.
        /// </summary>
        public void OnTutorialShowReadySpaceAdventureClick()
        {
            m_DataUI_Adventure_Space = tutorialAdventureData;

            if (m_DataUI_Adventure_Space != null)
            {
               
                Dictionary<string, object> dic = new Dictionary<string, object>();

                dic.Add("data_ui_adventure_space", m_DataUI_Adventure_Space);

                dic.Add("State", (int)AdventureState.State.Ready);

                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
                          "panel(lobby_ui_adventure_start_popup)",
                          GameCommon.m_UiCenter, dic, LobbyUIAdventureMenuSpaceStartPopupCallBack);
            }
        }

        /// <summary>
        /// The chosen slot is stored before the popup opens, so the callback's launch animation
        /// uses this slot's adventure index.
        /// </summary>
        public void OnShowReadySpaceAdventureClick(DataUI_Adventure_Space DataUIAdventureSpace, int State)
        {
            m_DataUI_Adventure_Space = DataUIAdventureSpace;

            if (m_DataUI_Adventure_Space != null)
            {
                Debug.LogWarning(m_DataUI_Adventure_Space.m_AdventureIdx);

                Dictionary<string, object> dic = new Dictionary<string, object>();

                dic.Add("data_ui_adventure_space", m_DataUI_Adventure_Space);                

                dic.Add("State", State);

                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
                          "panel(lobby_ui_adventure_start_popup)",
                          GameCommon.m_UiCenter, dic, LobbyUIAdventureMenuSpaceStartPopupCallBack);
            }
        }

        /// <summary>
        /// Shows a one-second default toast saying the adventure isn't open.
        /// </summary>
        public void OnSpaceAdventureNotOpenClick(GameObject obj)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString((int)MessageStringTable.StringIndex.no_Adventure_open), 0, Global.ToastType.toast_default, 1f);
        }
        
        /// <summary>
        /// Removes this screen through the view controller manager. OnClickAdventureSpaceClose
        /// guards this with the back-key check.
        /// </summary>
        protected override void BackButton()
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }
}
