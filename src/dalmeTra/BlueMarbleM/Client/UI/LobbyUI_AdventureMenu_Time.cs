/*
 * Shows a set of time-limited adventure entries, fills each one from the user's adventure details,
 * and opens a start popup when an entry is clicked. On creation, CreateContents hides the top menu
 * and, unless the screen is coming back from the popup, fills the entries and the balloon timer.
 * SetSpaceAdventure then starts WaitTween, which blocks all input for 1.2 seconds and may open one
 * entry on its own. Clicking an entry hides originHandle and opens the popup. Its callback either
 * shows the cut-in effects or re-requests adventure details, which rebuilds the entries; the
 * IsCallBack flag links these steps. Update copies the balloon labels from the top menu on every
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class LobbyUI_AdventureMenu_Time : ViewController
    {
        /// <summary>
        /// Hidden while the start popup is open and while the cut-in effects play; the popup
        /// callback shows it again first.
        /// </summary>
        [SerializeField] private GameObject originHandle = null;
        /// <summary>
        /// Every element is activated when the popup reports that the adventure is starting.
        /// </summary>
        [SerializeField] private GameObject[] effectHandle = null;

        /// <summary>
        /// Holds the entry last passed to OnShowReadySpaceAdventureClick; a null argument also
        /// overwrites it.
        /// </summary>
        private DataUI_Adventure_Space m_DataUI_Adventure_Space = null;

        //トラベル可能なスペースオブジェクトマネージャー
        public List<UIItemDisplayListInfo> m_SpaceObjList = new List<UIItemDisplayListInfo>();
        //アドベンチャー開放中エフェクト
        public List<GameObject> m_FXSpaceObjList = new List<GameObject>();

        //風船表示
        public UILabel m_Balloon = null;
        /// <summary>
        /// Visible only while Clover is below the maximum and the charge time is positive;
        /// SetBalloon can show it, and Update can only hide it.
        /// </summary>
        public UILabel m_BalloonTime = null;

        //callback通信 true:しています
        private bool IsCallBack = false;

        public override void OnCreate(string assetName)
        {
            base.OnCreate(assetName);

            UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkExploreTime);
        }

        /// <summary>
        /// Closeボタンを押したときに呼ばれます。
        /// </summary>
        public void OnClickAdventureTimeClose()
        {
            // Ignored while AllowBackKey is false; WaitTween sets it to true when its input lock
            // ends.
            if (AllowBackKey)
                BackButton();
        }

        /// <summary>
        /// 画面終了時に呼び出す
        /// </summary>
        public override void DestroyContents()
        {
            // UICamera.ignoreAllEvents is global, so if the screen closes during WaitTween's
            // 1.2-second lock, input would stay blocked elsewhere unless it is cleared here.
            if (UICamera.ignoreAllEvents)
            {
                AllowBackKey = true;
                UICamera.ignoreAllEvents = false;
            }

            // Tells the caller that this screen has closed by means of the
            // "return_adventure_menu_time" key.
            IntentReturn = new Dictionary<string, object>
            {
                { "return_adventure_menu_time", true }
            };
        }

        /// <summary>
        /// 画面遷移
        /// </summary>
        public override void CreateContents()
        {
            //上部メニューの表示
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(false, isProfile: false);
            // The top menu is fully hidden, so Update copies its balloon labels onto this screen's
            // own labels.
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.gameObject.SetActive(false);
            //インテント初期化
            Intent = null;

            // When returning from the start popup callback, the rebuild is skipped here; any
            // refresh comes through the web response instead.
            if (!IsCallBack)
            {
                //必要な画面データを取得
                SetSpaceAdventure();
                SetBalloon();
            }
        }

        //refreshゲーム内情報取得
        private void ResponseUserAdventureDetail(WebResponse.ResponseData response)
        {
            // Only a successful response rebuilds the entries.
            if (response.Success)
                SetSpaceAdventure();
        }

        public void OnClickInventory()
        {
            // The inventory button only shows a toast message here.
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, (int)StrLobbyUi.InventoryCloseMessage), 0);
        }

        //スペースアドベンチャー情報
        private void SetSpaceAdventure()
        {
            //ユーザーが所持するトラベル情報
            List<AdventureDetail> AdventureDetailList = SingletonGO<UserAccount>.Instance.m_AdventureDetailList;

            // A null or empty detail list leaves every entry as it was, but the IsCallBack check
            // at the end still runs.
            if (AdventureDetailList != null)
            {
                if (AdventureDetailList.Count > 0)
                {
                    // Each UI entry is matched against every detail by AdventureIdx; the first
                    // match sets up the entry and breaks. An entry with no match keeps its earlier
                    // text, colours and visibility.
                    for (int i = 0; i < m_SpaceObjList.Count; ++i)
                    {
                        for (int j = 0; j < AdventureDetailList.Count; ++j)
                        {
                            DataUI_Adventure_Space DataUIAdventureSpace = m_SpaceObjList[i].GetComponent<DataUI_Adventure_Space>();

                            if (AdventureDetailList[j].AdventureIdx == DataUIAdventureSpace.m_AdventureIdx)
                            {
                                // The entry prefab must have at least four labels and four sprites
                                // in this fixed slot order.
                                UILabel Title = m_SpaceObjList[i].LabelList[0];
                                UILabel Comment = m_SpaceObjList[i].LabelList[1];
                                UILabel NextOpenTime = m_SpaceObjList[i].LabelList[2];
                                UILabel TravelTime = m_SpaceObjList[i].LabelList[3];

                                UISprite Banner = m_SpaceObjList[i].SpriteList[0];
                                UISprite Kakusuke = m_SpaceObjList[i].SpriteList[1];
                                UISprite AlphaPanel = m_SpaceObjList[i].SpriteList[2];
                                UISprite LockBall = m_SpaceObjList[i].SpriteList[3];

                                int AdventureIndex = AdventureDetailList[j].AdventureIdx;
                                int AdventureType = AdventureDetailList[j].AdventureType;
                                int State = AdventureDetailList[j].State;
                                int NextOpenSec = AdventureDetailList[j].NextOpenTime;
                                int TravelTimeSec = AdventureDetailList[j].TravelTime;

                                // Reset to hidden on each rebuild; it is shown only for entries
                                // that are not open.
                                Kakusuke.gameObject.SetActive(false);

                                UIButton ButtonCollider = m_SpaceObjList[i].GetComponent<UIButton>();
                                UIEventTrigger Trigger = m_SpaceObjList[i].GetComponent<UIEventTrigger>();

                                // If no table row exists, the title keeps its previous text and
                                // the comment is not set.
                                CAdventureInfo aInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(AdventureIndex);

                                //セットって探す
                                if (aInfo != null)
                                {
                                    Title.text = SingletonGO<StrMGR>.Instance.GetString(aInfo.NameStrIdx);
                                }

                                // The next opening is the server time plus NextOpenSec; for
                                // example, 3600 gives the weekday one hour after m_ServerTime,
                                // followed by the open message.
                                NextOpenTime.text = ComUtils.GetWeekDay(SingletonGO<UserAccount>.Instance.m_ServerTime.AddSeconds(NextOpenSec)) + SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, (int)StrLobbyUi.AdventureTimeOpenMessage);
                                TravelTime.text = ComUtils.GetCreateDate(TravelTimeSec);

                                // State 1 counts as open and the lock ball returns to white; any
                                // other value dims the banner and lock ball to 30% grey and shows
                                // Kakusuke and the comment.
                                if (State == 1)
                                {
                                    LockBall.color = Color.white; //もどす
                                }
                                else
                                {
                                    Kakusuke.gameObject.SetActive(true);

                                    if (aInfo != null && Comment != null)
                                    {
                                        Comment.text = SingletonGO<StrMGR>.Instance.GetString(aInfo.NameStrIdx);
                                        Comment.gameObject.SetActive(true);
                                    }

                                    UISprite UISpriteBanner = Banner.GetComponent<UISprite>();
                                    UISpriteBanner.color = new Color(0.3f, 0.3f, 0.3f);

                                    LockBall.color = new Color(0.3f, 0.3f, 0.3f);
                                }

                                //情報もたせる
                                DataUIAdventureSpace.m_AdventureIdx = AdventureIndex;
                                // Stored on the component so the click handler and the WaitTween
                                // shortcut can read the values later.
                                DataUIAdventureSpace.m_AdventureType = AdventureType;
                                DataUIAdventureSpace.m_State = State;
                                DataUIAdventureSpace.m_NextOpenTime = NextOpenSec;
                                DataUIAdventureSpace.m_TravelTime = TravelTimeSec;

                                // NGUI binds the handler by method name and fills parameters by
                                // position: slot 0 is the data component and slot 1 is State as an
                                // int. Renaming the handler breaks the binding without a compile
                                // error.
                                EventDelegate Event = new EventDelegate(this, "OnShowReadySpaceAdventureClick");
                                EventDelegate.Parameter mes1 = new EventDelegate.Parameter();
                                mes1.obj = DataUIAdventureSpace;
                                mes1.expectedType = typeof(DataUI_Adventure_Space);

                                EventDelegate.Parameter mes2 = new EventDelegate.Parameter();
                                mes2.value = State;
                                mes2.expectedType = typeof(int);

                                Event.parameters[0] = mes1;
                                Event.parameters[1] = mes2;

                                // A second click delegate, bound by name to ButtonTweenScale.
                                EventDelegate EventScale = new EventDelegate(this, "ButtonTweenScale");
                                EventDelegate.Parameter mes3 = new EventDelegate.Parameter();
                                mes3.obj = m_SpaceObjList[i].gameObject.transform;
                                mes3.expectedType = typeof(Transform);

                                // Clearing first keeps a rebuild after a refresh from stacking
                                // duplicate click handlers.
                                Trigger.onClick.Clear();
                                Trigger.onClick.Add(Event);
                                Trigger.onClick.Add(EventScale);

                                AlphaPanel.gameObject.SetActive(true);
                                // An entry becomes visible only once it has been matched to a
                                // detail.
                                m_SpaceObjList[i].gameObject.SetActive(true);

                                break;
                            }
                        }
                    }
                }
            }

            // The first build starts the input lock; a rebuild caused by the popup callback uses
            // up the flag instead.
            if (!IsCallBack)
                StartCoroutine(WaitTween());
            else
                IsCallBack = false;
        }

        IEnumerator WaitTween()
        {
            // Blocks all NGUI input until the wait ends.
            UICamera.ignoreAllEvents = true;

            yield return new WaitForSeconds(1.2f);

            AllowBackKey = true;
            UICamera.ignoreAllEvents = false;

            // A value of -1 means no shortcut. Otherwise the matching entry opens on its own, and
            // the index is reset to -1 even when no entry matches, so the shortcut runs at most
            // once.
            if (LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex != -1)
            {
                for (int i = 0; i < m_SpaceObjList.Count; ++i)
                {
                    DataUI_Adventure_Space DataUIAdventureSpace = m_SpaceObjList[i].GetComponent<DataUI_Adventure_Space>();

                    if (DataUIAdventureSpace.m_AdventureIdx == LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex)
                    {
                        // Passes the state stored on the component by SetSpaceAdventure.
                        OnShowReadySpaceAdventureClick(DataUIAdventureSpace, DataUIAdventureSpace.m_State);
                        break;
                    }
                }

                //指定された項目に行った場合はリセットタスの
                LobbyUI_CharacterMenu_AdventureItem_Detail_Popup.ShortcutsAdventureIndex = -1;
            }
        }


        //風船関連
        public void SetBalloon()
        {
            // For example, with Clover 3, a maximum of 5 and a charge time of 120, the timer is
            // shown; with Clover 5, it is hidden whatever the charge time.
            if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < LobbySceneController.Instance.m_BalloonMax)
            {
                if (SingletonGO<UserAccount>.Instance.UserInfo.CloverChargeTime > 0)
                    m_BalloonTime.gameObject.SetActive(true);
                else
                    m_BalloonTime.gameObject.SetActive(false);
            }
            else
                m_BalloonTime.gameObject.SetActive(false);
        }

        //常に監視
        private void Update()
        {
            // Copied on every frame, so this screen's labels always match the hidden top menu.
            m_BalloonTime.text = LobbySceneController.Instance.m_LobbyUITopMenu.m_BalloonTime.text;
            m_Balloon.text = LobbySceneController.Instance.m_LobbyUITopMenu.m_Balloon.text;

            // This check only hides the timer once the maximum is reached; showing it is left to
            // SetBalloon.
            if (m_BalloonTime.gameObject.activeSelf)
            {
                if (SingletonGO<UserAccount>.Instance.UserInfo.Clover >= LobbySceneController.Instance.m_BalloonMax)
                    m_BalloonTime.gameObject.SetActive(false);
            }
        }

        public void OnShowReadySpaceAdventureClick(DataUI_Adventure_Space DataUIAdventureSpace, int State)
        {
            // A null argument opens no popup, but it still clears the stored entry.
            m_DataUI_Adventure_Space = DataUIAdventureSpace;

            if (m_DataUI_Adventure_Space != null)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("data_ui_adventure_space", m_DataUI_Adventure_Space);
                dic.Add("State", State);

                // The popup receives the entry and its state, and calls
                // LobbyUIAdventureMenuSpaceStartPopupCallBack when it returns.
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
                    Global.AssetBundlePathes.Ui_Prefab_Lobby,
                    "panel(lobby_ui_adventure_start_popup)",
                    parent: GameCommon.m_UiCenter,
                    intent: dic,
                    intentCallBack: LobbyUIAdventureMenuSpaceStartPopupCallBack
                    );

                //呼び出し元を非表示にする。
                originHandle.SetActive(false);
            }
        }

        //callback返却
        private void LobbyUIAdventureMenuSpaceStartPopupCallBack(Dictionary<string, object> dic)
        {
            // Shown first so that every callback outcome except the start case leaves the screen
            // visible.
            originHandle.SetActive(true);

            if (dic != null)
            {
                if (dic.ContainsKey("space_adventure_popup"))
                {
                    // The value is cast directly, so the key must hold a bool.
                    bool start = (bool)dic["space_adventure_popup"];

                    //カットインアニメの場合
                    if (start)
                    {
                        originHandle.SetActive(false);

                        for (int i = 0; i < effectHandle.Length; ++i)
                            effectHandle[i].SetActive(true);
                    }
                    else
                    {
                        // If the adventure was not started, the ADV_TIME details are fetched again
                        // unless IsDontCreateContents is set; the response then rebuilds the
                        // entries.
                        if (!IsDontCreateContents)
                            WebRequest.UserAdventureDetail(H_ADVENTURE.ADV_TIME, ResponseUserAdventureDetail);
                    }
                }
            }
            // Set for every outcome, even a null dictionary, so the next CreateContents skips its
            // rebuild.
            IsCallBack = true;
        }

        /// <summary>
        /// 演出終了
        /// </summary>
        public void OnEffectFinished()
        {
            // Closes this screen once the effect has finished.
            BackButton();
        }

        /// <summary>
        /// 戻るボタン
        /// </summary>
        protected override void BackButton()
        {
            // Removes this view controller directly, without checking AllowBackKey;
            // OnClickAdventureTimeClose makes that check itself.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
    }
}
