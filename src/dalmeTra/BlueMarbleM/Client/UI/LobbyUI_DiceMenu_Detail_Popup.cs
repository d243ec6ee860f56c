/*
 * Shows a lobby popup with the details of one dice: its name, level, six stat gauges, a rolling 3D
 * preview, and buy, use, change or enchant buttons chosen by ownership. CreateContents copies the
 * dice data and the equipped-dice menu from the Intent and points the lobby's popup camera at the
 * render texture. It then calls SetDiceModelInfo, which fills the labels, picks the button group
 * and starts the slider and model coroutines. Each stat is compared with the equipped dice through
 * CurUsedDice, and both sides are recolored. Purchases pass through a shop confirmation,
 * SendPacket, a buy request and a dice-list refresh before the popup closes, and enchanting opens
 * a child popup whose result returns through CheckReturnCallBack.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// Setup runs in CreateContents and teardown in DestroyContents. CurUsedDice and m_EffectPos
    /// are filled only during setup, and the stat display and model spawning both read them.
    /// </summary>
    public sealed class LobbyUI_DiceMenu_Detail_Popup : ViewController
    {
        /// <summary>
        /// Assigned as the popup dice camera's targetTexture in CreateContents. The object that
        /// shows it, m_diceRenderTextureObj, stays hidden until SetDiceModelInfo has data to draw.
        /// </summary>
        public RenderTexture diceRenderTexture;
        public GameObject m_diceRenderTextureObj;

        [SerializeField]
        private UILabel cashLabel;
        [SerializeField]
        private UILabel goldLabel;

        /// <summary>
        /// The popup's own copy of the dice, built field by field from the Intent or from the
        /// enchant result. It stays null when the Intent has no "data_ui_dice"; SetDiceModelInfo,
        /// SetStatMax, SetStatCur and the buy and enchant handlers then do nothing.
        /// </summary>
        private DataUI_Dice m_DataUI_Dice;

        public UILabel m_PopupDiceModelName;
        public UILabel m_PopupDiceModelLevel;

        public GameObject m_PopupAbilityMaxButton;
        public GameObject m_PopupAbilityCurrentButton;

        public GameObject m_UseDiceButton;
        public UIEventTrigger m_UseDiceButtonEnchant;
        public UIEventTrigger m_UseDiceButtonLevelMax;
        public UILabel m_UseDiceButtonLevelMaxLabel;

        public GameObject m_BuyDiceButton;
        public UIEventTrigger m_BuyDiceButtonCash;
        public UIEventTrigger m_BuyDiceButtonGold;
        public GameObject m_BuyDiceButtonGoldDisable;
        public GameObject m_BuyCantGoldTipup;
        public UILabel m_BuyForGoldMissionLabel;
        public UILabel m_BuyForGoldMissionCntLabel;
        public GameObject m_FXBuyBtn;

        public GameObject m_OwnDiceButton;
        public UIEventTrigger m_OwnDiceButtonChange;
        public UIEventTrigger m_OwnDiceButtonEnchant;
        public UIEventTrigger m_OwnDiceButtonLevelMax;
        public UILabel m_OwnDiceButtonLevelMaxLabel;

        public UISprite m_PopupDiceIcon;

        /// <summary>
        /// Sliders 01 to 06 are filled in that order by SetDiceStat with stat indices 0 to 5. The
        /// same indices select entries in m_ForegroundList and CurUsedDice.UsedDiceStatList.
        /// </summary>
        public UISlider m_PopupDiceStat01;
        public UILabel m_PopupDiceStatValue01;
        private int m_PopupDiceStatMaxValue01 = 200;

        public UISlider m_PopupDiceStat02;
        public UILabel m_PopupDiceStatValue02;
        private int m_PopupDiceStatMaxValue02 = 200;

        public UISlider m_PopupDiceStat03;
        public UILabel m_PopupDiceStatValue03;
        private int m_PopupDiceStatMaxValue03 = 200;

        public UISlider m_PopupDiceStat04;
        public UILabel m_PopupDiceStatValue04;
        private int m_PopupDiceStatMaxValue04 = 200;

        public UISlider m_PopupDiceStat05;
        public UILabel m_PopupDiceStatValue05;
        private int m_PopupDiceStatMaxValue05 = 200;

        public UISlider m_PopupDiceStat06;
        public UILabel m_PopupDiceStatValue06;
        private int m_PopupDiceStatMaxValue06 = 200;

        /// <summary>
        /// The spawned preview dice. coShowDice3dModelPopup adds at most two, and
        /// ResetDice3dModelPopup kills their tweens and destroys them.
        /// </summary>
        private List<GameObject> m_Dice3dModelPopupList = new List<GameObject>();
        /// <summary>
        /// Stays true until the first CreateContents call. Later calls then only re-enable the back
        /// key and send the analytics event.
        /// </summary>
        private bool m_IsCreatContent = true;
        /// <summary>
        /// The image effect spawned with the first dice. DestroyDiceWorldPaticleObj destroys it,
        /// and ResetDice3dModelPopup calls that method.
        /// </summary>
        private GameObject m_DiceWorldPaticleObj;
        /// <summary>
        /// Set when a UserDiceUse request succeeds. DestroyContents reports it as
        /// "return_dice_change" and then clears it.
        /// </summary>
        private bool m_IsDiceChange = false;

        /// <summary>
        /// Blocks repeated preview taps. It is set in OnShowPopupDice3dModelClick and cleared
        /// inside coShowDice3dModelPopup 0.2 seconds after a dice launches.
        /// </summary>
        private bool m_IsBlockDiceTouch = false;

        private LobbySceneController m_LobbySceneController;
        /// <summary>
        /// World position of the "dice_effect_position" child under the popup camera root. The dice
        /// fly from 60 units left of this point to landing points around it.
        /// </summary>
        private Vector3 m_EffectPos;

        public DOTweenAnimation FXActive;
        public GameObject FXButton;
        /// <summary>
        /// This popup's gauge foreground sprites, indexed 0 to 5 like the stats. SetDiceStatCal
        /// swaps their sprite names to mark an increase, a decrease or an equal value against the
        /// equipped dice.
        /// </summary>
        public List<UISprite> m_ForegroundList;
        public UILabel SaleCnt;

        private Transform m_CoinEffectTrans;
        /// <summary>
        /// Copied from the Intent's "FXON". When it is 1, CreateContents plays FXActive and runs
        /// FXComplete, and SetDiceModelInfo leaves the gold-disable cover as it is.
        /// </summary>
        private int m_FXON = 0;

        /// <summary>
        /// The equipped dice's menu, passed in as "used_dice". Its UsedDiceStatList is the baseline
        /// for every stat comparison; its gauges are recolored here and reset in DestroyContents.
        /// </summary>
        private LobbyUI_DiceMenu CurUsedDice;

        /// <summary>
        /// Result callback for the enchant popup opened by OnShowPopupDiceEnchantClick. When the
        /// result carries "return_dice_enchant" and a returned dice, the popup is rebuilt from that
        /// dice. If that dice is the equipped one, the change is passed on to this popup's opener
        /// as "return_current_dice_enchant".
        /// </summary>
        private void CheckReturnCallBack(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                if (dic.ContainsKey("lobby_ui_dice_enchant_popup"))
                {
                    // Redraws with the dice held before the enchant, so the popup refreshes even
                    // when the enchant popup returns no new dice.
                    ResetDiceDetailPopup();
                    SetDiceModelInfo();

                    if (dic.ContainsKey("return_dice_enchant") && dic.ContainsKey("return_data_ui_dice"))
                    {
                        DataUI_Dice dice = (DataUI_Dice)dic["return_data_ui_dice"];
                        if (dice != null)
                        {
                            // Only the user dice index, used state, level, dice index and
                            // ownership are carried over. Price, sale and mission fields take
                            // whatever a new DataUI_Dice starts with, and SetDiceModelInfo writes
                            // the price labels from those fields.
                            m_DataUI_Dice = new DataUI_Dice();
                            m_DataUI_Dice.m_UserDiceIdx = dice.m_UserDiceIdx;
                            m_DataUI_Dice.m_Used = dice.m_Used;
                            m_DataUI_Dice.m_Level = dice.m_Level;
                            m_DataUI_Dice.m_DiceIdx = dice.m_DiceIdx;
                            m_DataUI_Dice.m_IsCheckOwn = dice.m_IsCheckOwn;

                            // A second redraw, now with the returned level, so the level label and
                            // stat gauges show the new values.
                            ResetDiceDetailPopup();
                            SetDiceModelInfo();

                            // Compares by user dice index, so only the instance the player has
                            // equipped triggers the forwarded result.
                            if (SingletonGO<UserAccount>.Instance.UserInfo.CurDice.UserDiceIdx == m_DataUI_Dice.m_UserDiceIdx)
                            {
                                if (OnIntentResultCallBack != null)
                                {
                                    Dictionary<string, object> dict = new Dictionary<string, object>();
                                    dict.Add("return_current_dice_enchant", true);
                                    OnIntentResultCallBack(dict);
                                }
                            }
                        }
                    }
                }
                // Cleared whenever a result dictionary arrives, whether or not it came from the
                // enchant popup.
                Intent = null;
            }
        }

        void Start()
        {
            // Both max-level buttons share one text: OUTGAMEUI string 50 used as a format and
            // filled with OUTGAMEUI string 27.
            m_UseDiceButtonLevelMaxLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 27));
            m_OwnDiceButtonLevelMaxLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 27));
            // Places the lobby top menu at this popup's panel depth.
            SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);
        }

        public override void DestroyContents()
        {
            // Removes the spawned dice and the image effect before the popup closes.
            ResetDice3dModelPopup();

            if (m_LobbySceneController != null)
            {
                if (m_LobbySceneController.m_DiceModelRenderCameraPopupRoot != null)
                {
                    // Turns the popup camera rig off again; CreateContents turned it on.
                    m_LobbySceneController.m_DiceModelRenderCameraPopupRoot.SetActive(false);
                }
            }

            // Returns all six equipped-dice gauges to the neutral color and "img_state_gauge".
            // This is the look SetDiceStatCal gives an equal stat, so the comparison colors are
            // undone.
            for (int i = 0; i < 6; i++)
            {
                CurUsedDice.SetInfo(i, new Color(20 / 255f, 231 / 255f, 174 / 255f), "img_state_gauge");

            }

            // The result always contains "lobby_ui_dice_detail_popup". "return_dice_change" is
            // added only after a successful dice change, and the flag is cleared so the change is
            // reported once.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("lobby_ui_dice_detail_popup", true);
            if (m_IsDiceChange)
            {
                m_IsDiceChange = false;
                dic.Add("return_dice_change", true);
            }

            IntentReturn = dic;
        }

        public void OnDiceDetailPopupCloseClick()
        {
            // Removes this view through the manager. The purchase and dice-change responses close
            // the popup the same way.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);            
        }

        public override void CreateContents()
        {
            // One-time setup. Everything inside, including reading the Intent, is skipped on later
            // calls.
            if (m_IsCreatContent)
            {
                m_IsCreatContent = false;

                // Hidden here. SetDiceModelInfo shows it again only when there is dice data.
                m_diceRenderTextureObj.SetActive(false);

                // The view behind this popup is cast to LobbySceneController.
                m_LobbySceneController = (LobbySceneController)SingletonGO<ViewControllerMGR>.Instance.GetBackRootViewController();
                
                if (m_LobbySceneController != null)
                {
                    if (m_LobbySceneController.m_DiceModelRenderCameraPopupRoot != null)
                    {
                        // The popup camera draws the dice into diceRenderTexture, and the UI shows
                        // that texture through m_diceRenderTextureObj.
                        m_LobbySceneController.DiceModelPopupCamera.targetTexture = diceRenderTexture;
                        m_LobbySceneController.m_DiceModelRenderCameraPopupRoot.SetActive(true);
                    }
                }

                // This lookup needs m_LobbySceneController and its popup camera root to exist. The
                // position is found by child name, and every dice start and landing point in
                // coShowDice3dModelPopup is an offset from it.
                m_EffectPos = ComUtils.GetGameObjectInChildren(m_LobbySceneController.m_DiceModelRenderCameraPopupRoot.gameObject, "dice_effect_position").transform.position;

                // Clears any models and zeroes the sliders, so the first stat animation starts
                // from 0.
                ResetDiceDetailPopup();

                if (Intent != null)
                {
                    if (Intent.ContainsKey("data_ui_dice"))
                    {
                        DataUI_Dice dice = (DataUI_Dice)Intent["data_ui_dice"];
                        if (dice != null)
                        {
                            // Copies field by field into a new instance, so the popup works on its
                            // own DataUI_Dice and not on the caller's object.
                            m_DataUI_Dice = new DataUI_Dice();
                            m_DataUI_Dice.m_UserDiceIdx = dice.m_UserDiceIdx;
                            m_DataUI_Dice.m_Used = dice.m_Used;
                            m_DataUI_Dice.m_buyGoodsType = dice.m_buyGoodsType;
                            m_DataUI_Dice.m_Level = dice.m_Level;
                            m_DataUI_Dice.m_DiceIdx = dice.m_DiceIdx;
                            m_DataUI_Dice.m_IsCheckOwn = dice.m_IsCheckOwn;
                            m_DataUI_Dice.m_Used = dice.m_Used;
                            m_DataUI_Dice.m_OnSale = dice.m_OnSale;
                            m_DataUI_Dice.m_buyPriceCashe = dice.m_buyPriceCashe;
                            m_DataUI_Dice.m_buyPriceGold = dice.m_buyPriceGold;
                            m_DataUI_Dice.m_buySalePriceCashe = dice.m_buySalePriceCashe;
                            m_DataUI_Dice.m_buySalePriceGold = dice.m_buySalePriceGold;
                            m_DataUI_Dice.m_diceNameStrIdx = dice.m_diceNameStrIdx;
                            m_DataUI_Dice.m_StringIdx = dice.m_StringIdx;
                            m_DataUI_Dice.m_Aparam = dice.m_Aparam;
                            m_DataUI_Dice.m_buygold = dice.m_buygold;
                            m_DataUI_Dice.m_MissionCount = dice.m_MissionCount;
                        }
                    }

                    
                    if (Intent.ContainsKey("used_dice"))
                    {
                        // SetDiceStatCal and DestroyContents both dereference CurUsedDice, so the
                        // opener must pass "used_dice".
                        CurUsedDice = (LobbyUI_DiceMenu)Intent["used_dice"];
                    }

                    if (Intent.ContainsKey("FXON"))
                    {
                        // The cast expects a boxed int, and only the value 1 takes the effect
                        // branch.
                        m_FXON = (int)Intent["FXON"];
                        if (m_FXON == 1)
                        {
                            m_FXBuyBtn.SetActive(true);
                            FXButton.SetActive(true);
                            // Plays the effect tween and then runs FXComplete at once. FXComplete
                            // marks this dice's effect as shown in the prefs and hides the effect
                            // objects and the gold-disable cover.
                            FXActive.DOPlay();
                            FXComplete();
                        }
                    }

                    // Runs after CurUsedDice and m_FXON are read, because the stat comparison uses
                    // CurUsedDice and the gold-disable branch checks m_FXON.
                    SetDiceModelInfo();

                    // Cleared so the same Intent is not read again.
                    Intent = null;
                }
            }

            // Sits outside the one-time block, so the back key is re-enabled and the analytics
            // event is sent on every CreateContents call.
            AllowBackKey = true;
            UnityHelper.MonoSingleton<AnalyticsManager>.Instance.DiceDetailPopUp();
        }

        /// <summary>
        /// Marks this dice's effect as shown. In the user's dice prefs, the first entry whose
        /// DiceIdx matches changes FXOn from 1 to 2; the prefs are then saved and the effect
        /// objects hidden.
        /// </summary>
        public void FXComplete()
        {
            for (int i = 0; i < SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.UserDiceIdx.Count; i++)
            {
                // The loop is bounded by UserDiceIdx.Count, so DiceIdx and FXOn must be at least
                // that long.
                if (SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.DiceIdx[i] == m_DataUI_Dice.m_DiceIdx)
                {
                    if (SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn[i] == 1)
                    {
                        // Only the value 1 moves to 2, and any other value is left alone. The
                        // prefs are saved in every case.
                        SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.FXOn[i] = 2;
                    }
                    break;
                }
            }

            // The stored prefs hold one entry per user. Only the matching user's entry is replaced
            // and the whole set is saved back, in the plain form the lobby writes and reads them.
            UserDiceInfoPrefs userDiceInfoPrefs = ComUtils.LoadInfoPrefs<UserDiceInfoPrefs>("UserDicePrefs");
            if (userDiceInfoPrefs != null)
            {
                for (int i = 0; i < userDiceInfoPrefs.UserPrefs.Count; i++)
                {
                    if (userDiceInfoPrefs.UserPrefs[i].UserIdx == SingletonGO<UserAccount>.Instance.UserInfoDicePrefs.UserIdx)
                    {
                        userDiceInfoPrefs.UserPrefs[i] = SingletonGO<UserAccount>.Instance.UserInfoDicePrefs;
                        break;
                    }
                }

                ComUtils.SavePlayerPrefs("UserDicePrefs", userDiceInfoPrefs);
            }


            // Hides the gold-disable cover along with both effect objects. SetDiceModelInfo does
            // not touch that cover while m_FXON is 1, so this state is kept.
            m_BuyDiceButtonGoldDisable.gameObject.SetActive(false);
            FXButton.SetActive(false);
            m_FXBuyBtn.SetActive(false);
        }


        /// <summary>
        /// Returns the popup to current-stats mode, with the Max button shown and the Current
        /// button hidden. It also removes the preview models and zeroes all six sliders.
        /// </summary>
        private void ResetDiceDetailPopup()
        {
            m_PopupAbilityMaxButton.SetActive(true);
            m_PopupAbilityCurrentButton.SetActive(false);

            ResetDice3dModelPopup();
            ResetDiceStatSliderValue();
        }

        /// <summary>
        /// Before destroying each model, its tween is killed by instance ID, the same id
        /// coShowDice3dModelPopup gave it. This way no tween keeps moving a destroyed transform.
        /// </summary>
        public void ResetDice3dModelPopup()
        {
            // 3D 모델이 존재 할시 삭제 후 리스트를 제거한다.
            if (m_Dice3dModelPopupList.Count > 0 || m_Dice3dModelPopupList != null)
            {
                for (int i = 0; i < m_Dice3dModelPopupList.Count; i++)
                {
                    if (DG.Tweening.DOTween.IsTweening(m_Dice3dModelPopupList[i].GetInstanceID()) == true)
                    {
                        DG.Tweening.DOTween.Kill(m_Dice3dModelPopupList[i].GetInstanceID());
                    }
                    Destroy(m_Dice3dModelPopupList[i]);                    
                }
                m_Dice3dModelPopupList.Clear();
            }

            // The image effect is tracked apart from the model list, so it is destroyed here as
            // well.
            DestroyDiceWorldPaticleObj();
        }


        /// <summary>
        /// Zeroing before SetDiceStat makes each coShowDiceStatChange animate up from 0 to the new
        /// value.
        /// </summary>
        private void ResetDiceStatSliderValue()
        {
            m_PopupDiceStat01.value = 0f;
            m_PopupDiceStat02.value = 0f;
            m_PopupDiceStat03.value = 0f;
            m_PopupDiceStat04.value = 0f;
            m_PopupDiceStat05.value = 0f;
            m_PopupDiceStat06.value = 0f;
        }

        /// <summary>
        /// Fills the popup from m_DataUI_Dice: price labels, name, level, stats, icon and one of
        /// three button groups. It then starts the 3D preview, and does nothing when m_DataUI_Dice
        /// is null.
        /// </summary>
        private void SetDiceModelInfo()
        {
            if (m_DataUI_Dice != null)
            {
                int t_DiceIndex = m_DataUI_Dice.m_DiceIdx;
                int t_Used = m_DataUI_Dice.m_Used;
                int t_buyGoodsType = m_DataUI_Dice.m_buyGoodsType;
                int t_Level = m_DataUI_Dice.m_Level;
                int t_buygold = m_DataUI_Dice.m_buygold;
                bool t_IsCheckOwn = m_DataUI_Dice.m_IsCheckOwn;

                int t_OnSale = m_DataUI_Dice.m_OnSale;
                int t_Cash = m_DataUI_Dice.m_buyPriceCashe;
                int t_Gold = m_DataUI_Dice.m_buyPriceGold;
                int t_SaleCash = m_DataUI_Dice.m_buySalePriceCashe;
                int t_SaleGold = m_DataUI_Dice.m_buySalePriceGold;

                int t_MissionStr = m_DataUI_Dice.m_StringIdx;
                int t_MissionCnt = m_DataUI_Dice.m_MissionCount;
                int t_Aparam = m_DataUI_Dice.m_Aparam;

                // Both price labels share SaleCnt as their discount label. The cash call runs
                // second, so it overwrites the discount text whenever the cash sale price is set.
                SetCnt(t_OnSale, goldLabel, t_SaleGold, t_Gold, SaleCnt);
                SetCnt(t_OnSale, cashLabel, t_SaleCash, t_Cash, SaleCnt);

                // All three groups are hidden first. An owned dice with a used value other than 1,
                // 0 or -1 leaves all three hidden.
                m_UseDiceButton.SetActive(false);
                m_BuyDiceButton.SetActive(false);
                m_OwnDiceButton.SetActive(false);

                // The table row supplies the name, max level, stats and resource index. Without a
                // row the labels and buttons are not updated, but the preview coroutine still
                // starts and does its own lookup.
                CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(t_DiceIndex);
                if (diceInfo != null)
                {
                    m_PopupDiceModelName.text = SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx);
                    // Example: level 3 on a dice with MaxEnhancing 5 gives OUTGAMEUI string 50
                    // formatted with 3, followed by " / 5".
                    m_PopupDiceModelLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), t_Level) + " / " + diceInfo.MaxEnhancing.ToString();

                    // SetDiceStat writes the same level label again and starts the six slider
                    // animations against the equipped dice.
                    SetDiceStat(t_DiceIndex, t_Level);

                    CResDIceInfo resDice = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
                    if (resDice != null)
                    {
                        m_PopupDiceIcon.spriteName = resDice.DiceImageFile;
                    }



                    if (t_IsCheckOwn)
                    {
                        // Used value 1 is the equipped dice, which gets only enchant or level-max
                        // and no change button.
                        if (t_Used == 1)
                        {
                            m_UseDiceButton.SetActive(true);
                            if (t_Level >= diceInfo.MaxEnhancing)
                            {
                                m_UseDiceButtonEnchant.gameObject.SetActive(false);
                                m_UseDiceButtonLevelMax.gameObject.SetActive(true);
                            }
                            else
                            {
                                m_UseDiceButtonEnchant.gameObject.SetActive(true);
                                m_UseDiceButtonLevelMax.gameObject.SetActive(false);
                            }
                        }
                        else if (t_Used == 0 || t_Used == -1)
                        {
                            // 보유
                            m_OwnDiceButton.SetActive(true);
                            // Used values 0 and -1 both count as owned but not equipped, so the
                            // change button is offered.
                            m_OwnDiceButtonChange.gameObject.SetActive(true);
                            // At or above MaxEnhancing, the enchant button is replaced by the
                            // level-max button, whose click only shows a toast.
                            if (t_Level >= diceInfo.MaxEnhancing)
                            {
                                m_OwnDiceButtonEnchant.gameObject.SetActive(false);
                                m_OwnDiceButtonLevelMax.gameObject.SetActive(true);
                            }
                            else
                            {
                                m_OwnDiceButtonEnchant.gameObject.SetActive(true);
                                m_OwnDiceButtonLevelMax.gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // 구매상태
                        m_BuyDiceButton.SetActive(true);
                        // The mission text is the dice's mission string formatted with Aparam. The
                        // count label reads, for example, "3/10" for MissionCount 3 and Aparam 10.
                        m_BuyForGoldMissionLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(t_MissionStr), t_Aparam);
                        m_BuyForGoldMissionCntLabel.text = string.Format("{0}/{1}", t_MissionCnt.ToString(), t_Aparam.ToString());
                        // With m_FXON at 1, the cover state set by FXComplete is kept. Otherwise a
                        // buygold of -1 shows the cover over the gold button.
                        if (m_FXON != 1)
                        {
                            if (t_buygold == -1)
                            {
                                m_BuyDiceButtonGoldDisable.gameObject.SetActive(true);
                            }
                            else
                            {
                                m_BuyDiceButtonGoldDisable.gameObject.SetActive(false);
                            }
                        }

                        // Goods type 1 offers both currencies, 2 offers cash only and 3 offers
                        // gold only. Any other value leaves both buttons as they were.
                        if (t_buyGoodsType == 1)
                        {
                            m_BuyDiceButtonCash.gameObject.SetActive(true);
                            m_BuyDiceButtonGold.gameObject.SetActive(true);
                        }
                        else if (t_buyGoodsType == 2)
                        {
                            m_BuyDiceButtonCash.gameObject.SetActive(true);
                            m_BuyDiceButtonGold.gameObject.SetActive(false);
                        }
                        else if (t_buyGoodsType == 3)
                        {
                            m_BuyDiceButtonCash.gameObject.SetActive(false);
                            m_BuyDiceButtonGold.gameObject.SetActive(true);
                        }

                    }

                }

                // Starts even when the table row was missing.
                StartCoroutine(coShowDice3dModelPopup(m_DataUI_Dice.m_DiceIdx));

                // Shown whenever there is dice data, which undoes the hide made in CreateContents.
                m_diceRenderTextureObj.SetActive(true);
            }
        }

        /// <summary>
        /// Re-rolls the preview on tap. The flag ignores further taps until a dice has launched,
        /// and the old models are destroyed before new ones spawn.
        /// </summary>
        public void OnShowPopupDice3dModelClick()
        {
            if (!m_IsBlockDiceTouch)
            {
                m_IsBlockDiceTouch = true;
                ResetDice3dModelPopup();

                StartCoroutine(coShowDice3dModelPopup(m_DataUI_Dice.m_DiceIdx));
            }
        }

        /// <summary>
        /// Writes the level label for the given level and recomputes all six stats at that level.
        /// SetStatMax passes MaxEnhancing here, and SetStatCur passes the real level.
        /// </summary>
        private void SetDiceStat(int currentDiceIdx, int t_Level)
        {
            CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(currentDiceIdx);

            if (diceInfo != null)
            {
                m_PopupDiceModelLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), t_Level) + " / " + diceInfo.MaxEnhancing.ToString();

                // Each row passes the stat's max and min and the level range. It also passes the
                // stat's label and slider, the table's MaxPT for that stat as the slider's full
                // scale, and its index 0 to 5.
                SetDiceStatCal(diceInfo.StatGoldKeyLuck_Max, diceInfo.StatGoldKeyLuck_Min, t_Level, diceInfo.MaxEnhancing, m_PopupDiceStatMaxValue01, m_PopupDiceStatValue01, m_PopupDiceStat01, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldKeyLuckValue().MaxPT, 0);
                SetDiceStatCal(diceInfo.StatSalaryUP_Max, diceInfo.StatSalaryUP_Min, t_Level, diceInfo.MaxEnhancing, m_PopupDiceStatMaxValue02, m_PopupDiceStatValue02, m_PopupDiceStat02, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatSalaryUPValue().MaxPT, 1);
                SetDiceStatCal(diceInfo.StatGoldBonusUP_Max, diceInfo.StatGoldBonusUP_Min, t_Level, diceInfo.MaxEnhancing, m_PopupDiceStatMaxValue03, m_PopupDiceStatValue03, m_PopupDiceStat03, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldBonusUPValue().MaxPT, 2);
                SetDiceStatCal(diceInfo.StatLoanBonusUP_Max, diceInfo.StatLoanBonusUP_Min, t_Level, diceInfo.MaxEnhancing, m_PopupDiceStatMaxValue04, m_PopupDiceStatValue04, m_PopupDiceStat04, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatLoanBonusUPValue().MaxPT, 3);
                SetDiceStatCal(diceInfo.StatIslandEscapeDC_Max, diceInfo.StatIslandEscapeDC_Min, t_Level, diceInfo.MaxEnhancing, m_PopupDiceStatMaxValue05, m_PopupDiceStatValue05, m_PopupDiceStat05, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatIslandEscapeDCValue().MaxPT, 4);
                SetDiceStatCal(diceInfo.StatDiceDoubleUP_Max, diceInfo.StatDiceDoubleUP_Min, t_Level, diceInfo.MaxEnhancing, m_PopupDiceStatMaxValue06, m_PopupDiceStatValue06, m_PopupDiceStat06, SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatDiceDoubleUPValue().MaxPT, 5);
            }
        }

        /// <summary>
        /// Interpolates one stat linearly from t_Min at level 1 to t_Max at t_MaxEnchant. It then
        /// colors the value against the equipped dice's value at the same index and animates the
        /// slider toward statValue / t_InnerVal.
        /// </summary>
        private void SetDiceStatCal(int t_Max, int t_Min, int t_Enchant, int t_MaxEnchant, int t_DiceStatMaxVal, UILabel t_DiceStatValue, UISlider t_DiceStat, int t_InnerVal, int Idx)
        {
            // Integer arithmetic, so the division truncates before FloorToInt, and t_MaxEnchant
            // must be above 1. Example with min 50, max 150 and max level 5: level 2 gives 50 +
            // 100 / 4 = 75, level 3 gives 50 + 200 / 4 = 100, and level 5 gives 150.
            int statValue = Mathf.FloorToInt(t_Min + ((t_Enchant - 1) * (t_Max - t_Min) / (t_MaxEnchant - 1)));
            t_DiceStatMaxVal = t_Max;
            // When the equipped value is higher, this stat shows a decrease and the equipped gauge
            // shows an increase. In the unequal cases the two sides always get opposite colors and
            // sprites.
            if (CurUsedDice.UsedDiceStatList[Idx] > statValue)
            {
                t_DiceStatValue.color = new Color(255 / 255f, 84 / 255f, 109 / 255f);
                m_ForegroundList[Idx].spriteName = "img_state_gauge_decrease";
                CurUsedDice.SetInfo(Idx, new Color(255 / 255f, 191 / 255f, 68 / 255f), "img_state_gauge_increase");
            }
            else if (CurUsedDice.UsedDiceStatList[Idx] < statValue)
            {
                // This dice is higher than the equipped one.
                m_ForegroundList[Idx].spriteName = "img_state_gauge_increase";
                t_DiceStatValue.color = new Color(255 / 255f, 191 / 255f, 68 / 255f);
                CurUsedDice.SetInfo(Idx, new Color(255 / 255f, 84 / 255f, 109 / 255f), "img_state_gauge_decrease");
            }
            else
            {
                // Equal values put both sides in the neutral state that DestroyContents also
                // restores.
                m_ForegroundList[Idx].spriteName = "img_state_gauge";
                t_DiceStatValue.color = new Color(20 / 255f, 231 / 255f, 174 / 255f);
                CurUsedDice.SetInfo(Idx, new Color(20 / 255f, 231 / 255f, 174 / 255f), "img_state_gauge");
            }
            // Shows the integer value with a "pt" suffix, for example "100pt".
            t_DiceStatValue.text = statValue.ToString() + "pt";

            // Starts one slider coroutine per stat. StopAllCoroutines in SetStatMax and SetStatCur
            // stops these coroutines before new ones start.
            StartCoroutine(coShowDiceStatChange(t_DiceStat, statValue, t_InnerVal));
        }

        /// <summary>
        /// Spawns two dice from the resource table's model. Each rolls a random face and tweens
        /// from a shared start point to its own landing point, with optional body, ground and image
        /// effects. The dice sound plays at the end.
        /// </summary>
        private IEnumerator coShowDice3dModelPopup(int diceIdx)
        {
            CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIdx);
            if (diceInfo != null)
            {
                CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
                if (resDiceInfo != null)
                {
                    // Both dice start 60 units to the left of the effect position.
                    Vector3 startPoint = m_EffectPos + new Vector3(-60f, 0f, 0f);

                    string diceModelPrefabName = resDiceInfo.DiceModelPrefab;
                    // DiceEffect is read at indices 0 and 1, so it needs at least two entries. An
                    // empty entry or "NONE" means no effect.
                    string[] diceEffectList = resDiceInfo.DiceEffect;

                    string diceEff = string.Empty;
                    string groundEff = string.Empty;
                    string imageEffect = string.Empty;


                    // Index 0 is the effect attached to the model's "dice" child.
                    if ((string.IsNullOrEmpty(diceEffectList[0]) == false) && (diceEffectList[0] != "NONE"))
                    {
                        diceEff = diceEffectList[0];
                    }

                    // Index 1 is the ground effect attached to the model's root.
                    if ((string.IsNullOrEmpty(diceEffectList[1]) == false) && (diceEffectList[1] != "NONE"))
                    {
                        groundEff = diceEffectList[1];
                    }

                    // The image effect is spawned once, with the first dice, at the effect
                    // position.
                    if ((string.IsNullOrEmpty(resDiceInfo.DiceEffectImage) == false) && (resDiceInfo.DiceEffectImage != "NONE"))
                    {
                        imageEffect = resDiceInfo.DiceEffectImage;
                    }

                    List<int> diceValueList = new List<int>();
                    // Random.Range with int arguments excludes the upper bound, so each value is a
                    // face from 1 to 6.
                    int value1 = Random.Range(1, 7);
                    int value2 = Random.Range(1, 7);

                    diceValueList.Add(value1);
                    diceValueList.Add(value2);

                    AudioSourceControl audioSourceControl = null;

                    for (int i = 0; i < diceValueList.Count; i++)
                    {
                        // Caps the preview at two models. ResetDice3dModelPopup empties the list
                        // before a new roll.
                        if (m_Dice3dModelPopupList.Count < 2)
                        {
                            Vector3 endPoint = m_EffectPos;
                            string assetName = diceModelPrefabName;

                            // Loads the prefab from the "dice3d" bundle path, using the prefab
                            // name as the asset name.
                            GameObject dice = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("dice3d", assetName), assetName);
                            if (audioSourceControl == null)
                            {
                                audioSourceControl = dice.GetComponentInChildren<AudioSourceControl>(true);
                            }

                            UIStoryDisplayInfo DiceInst = dice.GetComponent<UIStoryDisplayInfo>();

                            if (string.IsNullOrEmpty(diceEff) == false)
                            {
                                string assetEffectName = UnityHelper.Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, diceEff);
                                // The body effect is parented to the "dice" child, so it moves
                                // with that child.
                                GameObject diceBody = ComUtils.GetGameObjectInChildren(dice, "dice");
                                UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetEffectName, diceEff, diceBody.transform);
                            }

                            if (string.IsNullOrEmpty(groundEff) == false)
                            {
                                string assetGroundName = UnityHelper.Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, groundEff);
                                UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetGroundName, groundEff, dice.transform);
                            }

                            if (string.IsNullOrEmpty(imageEffect) == false)
                            {
                                if (i == 0)
                                {
                                    string assetImageName = UnityHelper.Utility.CombinePath(Global.AssetBundlePathes.Effect_Dice, imageEffect);
                                    // This effect is not parented to a dice. It is kept in
                                    // m_DiceWorldPaticleObj so that DestroyDiceWorldPaticleObj can
                                    // remove it.
                                    GameObject instEffect = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(assetImageName, imageEffect);

                                    if (instEffect != null)
                                    {
                                        instEffect.transform.position = m_EffectPos;
                                        m_DiceWorldPaticleObj = instEffect;
                                        instEffect.SetLayer(LayerMask.NameToLayer("Dice"));
                                    }
                                }
                            }

                            dice.SetLayer(LayerMask.NameToLayer("Dice"));
                            
                            dice.transform.position = startPoint;

                            // The first dice lands 3 to 4 units left and 1 to 2 units down from
                            // the effect position. The second lands 5 to 6 units right and 2 to 3
                            // units up, so the two end up apart.
                            if (i == 0)
                            {
                                endPoint = endPoint + new Vector3(Random.Range(-4f, -3f), Random.Range(-2f, -1f), 0f);
                            }
                            else if (i == 1)
                            {
                                endPoint = endPoint + new Vector3(Random.Range(5f, 6f), Random.Range(2f, 3f), 0f);
                            }

                            // The face animation is "dice3d_" plus the rolled value, for example
                            // "dice3d_4".
                            if (DiceInst.moveObj != null)
                                DiceInst.moveObj.Play("dice3d_" + diceValueList[i].ToString());

                            // Kills any tween already using this instance ID before starting the
                            // move.
                            if (DOTween.IsTweening(dice.GetInstanceID()) == true)
                            {
                                DOTween.Kill(dice.GetInstanceID());
                            }

                            // A one-second OutCubic move whose id is the instance ID, which is how
                            // ResetDice3dModelPopup finds and kills it.
                            dice.transform.DOMove(endPoint, 1f).SetEase(Ease.OutCubic).SetId(dice.GetInstanceID());
                            m_Dice3dModelPopupList.Add(dice);
                            
                            // Waits 0.2 seconds between the two dice, so the second launches while
                            // the first is still moving.
                            yield return new WaitForSeconds(0.2f);                            

                            // Clears the tap block after each dice. The first clear happens 0.2
                            // seconds after the first dice launches.
                            m_IsBlockDiceTouch = false;
                        }
                    }

                    // Plays the resource's dice sound once both dice have launched.
                    UnityHelper.MonoSingleton<SoundManager>.Instance.PlaySound(resDiceInfo.Sound, SoundInfoData.SoundType.FX);
                }
            }
        }

        /// <summary>
        /// Eases a slider from its current value to targetValue / maxInnerValue. The lerp factor
        /// grows by 1.5 per second, and the loop stops when the target is reached or the factor
        /// passes 2.
        /// </summary>
        private IEnumerator coShowDiceStatChange(UISlider slider, int targetValue, int maxInnerValue)
        {
            float loopTimeLimit = 2f;
            float speed = 1.5f;
            float timer = 0f;

            float sliderCurrentValue = slider.value;
            // Example: target 120 with MaxPT 200 gives 0.6.
            float sliderChangeValue = (float)targetValue / (float)maxInnerValue;

            while (true)
            {
                // The lerp uses the factor before it grows, so the first step leaves the slider at
                // its start value. Mathf.Lerp clamps the factor at 1, so the target is reached
                // after about two thirds of a second.
                float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
                timer += Time.deltaTime * speed;

                slider.value = value;

                // Exact equality is normally met once the factor reaches 1, and the limit of 2
                // ends the loop in any case. The final assignment pins the exact target.
                if (slider.value == sliderChangeValue || timer > loopTimeLimit)
                {
                    slider.value = sliderChangeValue;
                    break;
                }

                // A wait this short normally lasts one frame, and the timer advances by
                // Time.deltaTime.
                yield return new WaitForSeconds(0.01f);                
            }

            yield return null;
        }


        /// <summary>
        /// Shows max-level stats both in this popup and on the equipped dice menu.
        /// </summary>
        public void OnShowPopupAbilityMaxClick()
        {
            CurUsedDice.ShowAbilityMax();
            SetStatMax();
        }
        
        public void OnShowPopupAbilityCurrentClick()
        {
            CurUsedDice.ShowAbilityCurrent();
            SetStatCur();
        }

        /// <summary>
        /// Same as the click handler, but only updates this popup and leaves CurUsedDice alone.
        /// </summary>
        public void ShowAbilityMax()
        {
            SetStatMax();
        }

        public void ShowAbilityCurrent()
        {
            SetStatCur();
        }

        /// <summary>
        /// Switches the gauges to the values at MaxEnhancing. For a dice already at max, it only
        /// shows toast string 140, unless the lobby already shows a toast.
        /// </summary>
        private void SetStatMax()
        {
            if (m_DataUI_Dice != null)
            {
                CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(m_DataUI_Dice.m_DiceIdx);

                if (diceInfo != null)
                {
                    if (m_DataUI_Dice.m_Level >= diceInfo.MaxEnhancing)
                    {
                        if (!LobbySceneController.Instance.m_IsToast)
                        {
                            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 140));
                            // 주사위의 능력이 이미 최고치에 달해 더이상 올릴 수 있는 것이 없습니다
                        }                        
                    }
                    else
                    {
                        // Stops the running slider animations, and any preview roll, before new
                        // animations start on the same sliders.
                        StopAllCoroutines();

                        // 능력치가 만렙일시
                        m_PopupAbilityMaxButton.SetActive(false);
                        m_PopupAbilityCurrentButton.SetActive(true);

                        // Only the level changes. The buttons are swapped so that the next tap
                        // returns to current stats.
                        SetDiceStat(m_DataUI_Dice.m_DiceIdx, diceInfo.MaxEnhancing);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the gauges to the dice's real level and restores the Max button.
        /// </summary>
        private void SetStatCur()
        {
            if (m_DataUI_Dice != null)
            {
                StopAllCoroutines();

                m_PopupAbilityMaxButton.SetActive(true);
                m_PopupAbilityCurrentButton.SetActive(false);

                SetDiceStat(m_DataUI_Dice.m_DiceIdx, m_DataUI_Dice.m_Level);
            }
        }

        /// <summary>
        /// Opens the enchant popup and passes this popup's own dice object under "data_ui_dice".
        /// The result comes back through CheckReturnCallBack.
        /// </summary>
        public void OnShowPopupDiceEnchantClick()
        {
            if (m_DataUI_Dice != null)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("data_ui_dice", m_DataUI_Dice);
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
                                                                              "panel(lobby_ui_dice_menu_enchant_popup)",
                                                                              GameCommon.m_UiCenter,
                                                                              dic,
                                                                              CheckReturnCallBack);
            }
        }

        /// <summary>
        /// Asks for confirmation first. OK sends a UserDiceUse request for this user dice, and
        /// cancel does nothing.
        /// </summary>
        public void OnShowPopupDiceChangeClick()
        {
            UI_CommonPopup.DelOk ok = delegate ()
            {
                if (m_DataUI_Dice != null)
                {
                    // The null check sits inside the delegate, so it is evaluated when OK is
                    // pressed.
                    WebRequest.UserDiceUse(m_DataUI_Dice.m_UserDiceIdx, ResponseUserDiceUse);
                }
            };
            UI_CommonPopup.DelCancel cancel = delegate ()
            {
            };

            string t_contentText = SingletonGO<StrMGR>.Instance.GetString(Category.UNKNOWN, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 141));
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 17), t_contentText, ok, cancel, null, null, null);
            
            // Puts the lobby top menu two below this panel's depth while the confirmation is
            // shown.
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
        }

        /// <summary>
        /// A failed response leaves the popup open and unchanged.
        /// </summary>
        private void ResponseUserDiceUse(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                // On success the models are removed and m_IsDiceChange is set, so that
                // DestroyContents reports "return_dice_change". The popup then closes.
                ResetDice3dModelPopup();
                m_IsDiceChange = true;
                OnDiceDetailPopupCloseClick();
            }
        }

        /// <summary>
        /// Clears the reference after destroying, so a second call does nothing.
        /// </summary>
        public void DestroyDiceWorldPaticleObj()
        {
            if (m_DiceWorldPaticleObj != null)
            {
                Destroy(m_DiceWorldPaticleObj);
                m_DiceWorldPaticleObj = null;
            }
        }


        /// <summary>
        /// The level-max buttons only show toast string 140, which is skipped while the lobby
        /// already shows a toast.
        /// </summary>
        public void OnDiceDetailPopupLevelMaxClick()
        {
            if (!LobbySceneController.Instance.m_IsToast)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 140));
                // 주사위의 능력이 이미 최고치에 달해 더이상 올릴 수 있는 것이 없습니다
            }
        }

        /// <summary>
        /// Picks the cash price and checks the player's Seed against it. It then opens the shop
        /// confirmation with type code 100001.
        /// </summary>
        public void OnDiceDetailPopupBuyCashClick()
        {
            if (m_DataUI_Dice != null)
            {
                CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(m_DataUI_Dice.m_DiceIdx);

                if (diceInfo != null)
                {
                    int price = 0;
                    // With OnSale 0 the regular price is used. On sale, the sale price is used
                    // unless it is -1; for example, a sale price of -1 with a regular price of 500
                    // checks against 500.
                    if (m_DataUI_Dice.m_OnSale == 0)
                    {
                        price = m_DataUI_Dice.m_buyPriceCashe;
                    }
                    else
                    {
                        if (m_DataUI_Dice.m_buySalePriceCashe != -1)
                        {
                            price = m_DataUI_Dice.m_buySalePriceCashe;
                        }
                        else
                        {
                            price = m_DataUI_Dice.m_buyPriceCashe;
                        }
                    }
                    // When Seed is too low, CheckItemPurchasePossible shows its own popup, and no
                    // shop popup opens here.
                    bool isCheckPossible = CheckItemPurchasePossible(Global.CurrencyType.cash, price);
                    if (isCheckPossible)
                    {
                        UIItemDisplayInfo itemInfo = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_ShopPopup", transform);
                        // Code 100001 marks cash: SetInfoDisplay shows the gem icon, and
                        // ResponseUserDiceBuy plays the seed subtraction.
                        SetInfoDisplay(itemInfo, diceInfo, 100001);
                    }
                }
            }    
        }

        /// <summary>
        /// Gold purchase. A buygold of -1 shows the mission tip instead, and an active gold-disable
        /// cover stops the purchase.
        /// </summary>
        public void OnDiceDetailPopupBuyGoldClick()
        {
            if (m_DataUI_Dice != null)
            {
                CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(m_DataUI_Dice.m_DiceIdx);

                // A buygold of -1 locks the gold purchase. The tip opens only when it is not
                // already visible, so repeated taps do not start overlapping timers.
                if (m_DataUI_Dice.m_buygold == -1)
                {
                    if (m_BuyCantGoldTipup.activeSelf == false)
                        StartCoroutine(OpenTipup(diceInfo));
                }
                else // 구매 가능
                {
                    if (!m_BuyDiceButtonGoldDisable.gameObject.activeSelf)
                    {
                        if (diceInfo != null)
                        {
                            int price = 0;
                            if (m_DataUI_Dice.m_OnSale == 0)
                            {
                                price = m_DataUI_Dice.m_buyPriceGold;
                            }
                            else
                            {
                                if (m_DataUI_Dice.m_buySalePriceGold != -1)
                                {
                                    price = m_DataUI_Dice.m_buySalePriceGold;
                                }
                                else
                                {
                                    price = m_DataUI_Dice.m_buyPriceGold;
                                }
                            }
                            // Same price rule as for cash, checked against the player's Gold.
                            bool isCheckPossible = CheckItemPurchasePossible(Global.CurrencyType.gold, price);
                            if (isCheckPossible)
                            {
                                UIItemDisplayInfo itemInfo = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(Global.AssetBundlePathes.Ui_Prefab_Popup, "UI_ShopPopup", transform);
                                AddChild(itemInfo);
                                // Code 100002 marks gold for both SetInfoDisplay and
                                // ResponseUserDiceBuy.
                                SetInfoDisplay(itemInfo, diceInfo, 100002);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the shop confirmation popup for a dice purchase. It then wires the popup's buy
        /// button to SendPacket with the dice, the type code and the popup.
        /// </summary>
        private void SetInfoDisplay(UIItemDisplayInfo ItemInfo, CDiceInfo diceInfo, int Type)
        {
            // The created popup must be a UIShopPopUpDisplayInfo; with any other type, the cast
            // yields null.
            UIShopPopUpDisplayInfo PopUpItemInfo = ItemInfo as UIShopPopUpDisplayInfo;
            PopUpItemInfo.levelLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 80) + " " + SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 24);
            // One depth above this panel, so the confirmation draws over it.
            PopUpItemInfo.RootPanel.depth = RootView.GetComponent<UIPanel>().depth + 1;
            PopUpItemInfo.iconTexture.gameObject.SetActive(false);
            PopUpItemInfo.spriteSelect.gameObject.SetActive(true);

            string implant = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 142);
            string currentDiceName = SingletonGO<StrMGR>.Instance.GetString(diceInfo.DiceNameStrIdx);

            // OUTGAMEUI string 142 is the format, and the dice name is wrapped in NGUI color
            // markup before it is inserted.
            PopUpItemInfo.nameLabel.text = string.Format(implant, string.Format("[FFD200FF]{0}[-]", currentDiceName));

            m_CoinEffectTrans = PopUpItemInfo.wearSprite.transform;
            // The price, discount label and currency icon follow the type code. Any other code
            // leaves them unset.
            if (Type == 100002)
            {
                SetCnt(m_DataUI_Dice.m_OnSale, PopUpItemInfo.wearLabel, m_DataUI_Dice.m_buySalePriceGold, m_DataUI_Dice.m_buyPriceGold, PopUpItemInfo.AdventureLabel);
                PopUpItemInfo.wearSprite.spriteName = "icon_gold";
                PopUpItemInfo.wearSprite.gameObject.SetActive(true);
            }
            else if (Type == 100001)
            {
                SetCnt(m_DataUI_Dice.m_OnSale, PopUpItemInfo.wearLabel, m_DataUI_Dice.m_buySalePriceCashe, m_DataUI_Dice.m_buyPriceCashe, PopUpItemInfo.AdventureLabel);
                PopUpItemInfo.wearSprite.spriteName = "icon_gem";
                PopUpItemInfo.wearSprite.gameObject.SetActive(true);
            }
            
            CResDIceInfo res = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(diceInfo.ResIdx);
            // The selection sprite shows the dice's icon from the resource table.
            PopUpItemInfo.spriteSelect.spriteName = res.DiceImageFile;

            EventDelegate.Parameter param = new EventDelegate.Parameter();
            param.value = diceInfo;
            param.expectedType = typeof(CDiceInfo);

            EventDelegate.Parameter param2 = new EventDelegate.Parameter();
            param2.value = Type;
            param2.expectedType = typeof(int);

            EventDelegate.Parameter param3 = new EventDelegate.Parameter();
            param3.value = PopUpItemInfo;
            param3.expectedType = typeof(UIShopPopUpDisplayInfo);

            // NGUI resolves "SendPacket" by name and fills its three parameters from this array.
            // Renaming that method or changing its parameter list breaks the buy button.
            EventDelegate ed = new EventDelegate(this, "SendPacket");
            ed.parameters[0] = param;
            ed.parameters[1] = param2;
            ed.parameters[2] = param3;

            PopUpItemInfo.BuyTrigger.onClick.Add(ed);
            PopUpItemInfo.BuyLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 25);
        }

        /// <summary>
        /// Computes the percent off, truncated by the int cast. Example: sale 750 on price 1000
        /// gives 0.75, shown as "25%".
        /// </summary>
        private string SetDiscountLabel(float m_buySalePriceGoods, float m_buyPriceGoods)
        {
            float t_Percentage = m_buySalePriceGoods / m_buyPriceGoods;
            return string.Format("{0}%", (int)((1 - t_Percentage) * 100));
        }

        /// <summary>
        /// Writes the price, formatted by ComUtils.GetComma, into CntLabel. It shows or hides
        /// DiscountLabel from OnSale and SalePrice.
        /// </summary>
        private void SetCnt(int OnSale, UILabel CntLabel, int SalePrice, int Price, UILabel DiscountLabel)
        {
            // Not on sale: the discount label is hidden and the regular price shown.
            if (OnSale == 0)
            {
                DiscountLabel.gameObject.SetActive(false);
                CntLabel.text = ComUtils.GetComma(Price);
            }
            else
            {
                DiscountLabel.gameObject.SetActive(true);
                // A sale price of -1 means there is none. The regular price is shown, and the
                // discount label stays visible with its previous text.
                if (SalePrice != -1)
                {
                    DiscountLabel.text = SetDiscountLabel(SalePrice, Price);
                    CntLabel.text = ComUtils.GetComma(SalePrice);
                }
                else
                {
                    CntLabel.text = ComUtils.GetComma(Price);
                }
            }
        }

        /// <summary>
        /// Type code of the purchase in flight, kept so ResponseUserDiceBuy can pick the currency
        /// animation.
        /// </summary>
        private int BuyType;
        /// <summary>
        /// Called by the shop popup's buy button. It blocks all UI input and the back key until the
        /// response, closes the shop popup, and sends the buy request with ResIdx, the type code
        /// and DiceIdx.
        /// </summary>
        private void SendPacket(CDiceInfo diceInfo, int Type, UIShopPopUpDisplayInfo PopUpItemInfo)
        {
            UICamera.ignoreAllEvents = true;
            AllowBackKey = false;
            PopUpItemInfo.OnClickPopUpClose();
            BuyType = Type;
            WebRequest.UserDiceBuy(diceInfo.ResIdx,
                                   Type,
                                   diceInfo.DiceIdx,                                   
                                   ResponseUserDiceBuy);
        }

        /// <summary>
        /// Shows the gold mission tip for five seconds, with the mission text and its progress, for
        /// example "(3/10)", on a new line.
        /// </summary>
        private IEnumerator OpenTipup(CDiceInfo diceInfo)
        {
            int StringIdx = diceInfo.BuyGoldMission_StrIdx;
            int Aparam = diceInfo.Aparam;
            // The text comes from the table row's mission string and Aparam, combined with
            // m_DataUI_Dice's mission count.
            m_BuyForGoldMissionLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(StringIdx), Aparam) + "\n(" + m_DataUI_Dice.m_MissionCount.ToString() + "/" + Aparam.ToString() + ")";
            m_BuyCantGoldTipup.SetActive(true);
            yield return new WaitForSeconds(5f);
            m_BuyCantGoldTipup.SetActive(false);
        }

        /// <summary>
        /// Hides the gold mission tip at once.
        /// </summary>
        private void OnClickTipPopup()
        {
            StopCoroutine("OpenTipup");
            m_BuyCantGoldTipup.SetActive(false);
        }

        /// <summary>
        /// Input is unblocked first, so a failed buy leaves the popup usable. On success, input is
        /// blocked again until the dice-list reply arrives.
        /// </summary>
        private void ResponseUserDiceBuy(WebResponse.ResponseData response)
        {
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
            if (response.Success == true)
            {
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;
                // Plays the seed or gold decrease animation for the currency that was spent.
                if (BuyType == 100001)
                {
                    LobbySceneController.Instance.performanceSubtractSeed(LobbySceneController.Instance.m_SeedIconTransform, 1.5f, true);
                }
                else if (BuyType == 100002)
                {
                    LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f, true);
                }
                // Stores the buy response and asks the server for the updated dice list. The popup
                // closes only when that list request succeeds.
                WebResponseDiceList.Set(response);
                WebRequest.UserDiceList(ResponseUserDiceList);
            }
        }

        private void ResponseUserDiceList(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {                
                OnDiceDetailPopupCloseClick();
            }
            // Input and the back key are restored whatever the outcome.
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;
        }

        /// <summary>
        /// Compares the player's Gold (for gold) or Seed (for cash) with the price. When the player
        /// is short, a popup offers the shop panel with category "gold" or "gem", and false is
        /// returned.
        /// </summary>
        private bool CheckItemPurchasePossible(Global.CurrencyType currencyType, long price)
        {
            int currentCurrency = 0;

            string Messages = string.Empty;
            // A local dictionary, separate from this controller's Intent. The OK delegate captures
            // it as the shop panel's intent.
            Dictionary<string, object> Intent = new Dictionary<string, object>();

            // Any other currency type keeps currentCurrency at 0, so every positive price fails
            // the check with an empty message.
            switch (currencyType)
            {
                case Global.CurrencyType.gold:
                    {
                        currentCurrency = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
                        Messages = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);
                        Intent.Add("category", "gold");
                    }
                    break;
                case Global.CurrencyType.cash:
                    {
                        currentCurrency = SingletonGO<UserAccount>.Instance.UserInfo.Seed;
                        Messages = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 57);
                        Intent.Add("category", "gem");
                    }
                    break;
            }

            // Example: Gold 900 against a price of 1000 fails, while Gold 1000 passes, since an
            // equal amount is enough.
            if (currentCurrency < price)
            {
                UI_CommonPopup.DelOk ok = delegate ()
                {
                    SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
                                                    "panel(lobby_ui_shop_menu_Gold)",
                                                     GameCommon.m_UiCenter,
                                                     Intent);
                };
                UI_CommonPopup.DelCancel cancel = delegate ()
                {
                };
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, Messages, ok, cancel, null, null, null);

                // Same depth change as for the dice-change confirmation.
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                return false;
            }



            return true;
        }

        /// <summary>
        /// The back key closes the popup, just like the close button.
        /// </summary>
        protected override void BackButton()
        {
            OnDiceDetailPopupCloseClick();
        }
    }
}
