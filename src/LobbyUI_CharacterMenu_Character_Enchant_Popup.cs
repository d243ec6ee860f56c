/*
 * Lets the player consume owned characters as material to enchant one target character passed in
 * through Intent. CreateContents builds candidates from the owned inventory, minus the target and
 * cards with non-zero Adventure or Used equal to 1, sorts them and fills the current-state panel.
 * Each selection change runs IsResultOverMaxLevel to keep the running exp total and max-level
 * flag, then NextCharacterEnchantInfo recomputes predicted level, stats and gold price and
 * animates the gauge through chained coroutines. OnEnchantClick checks gold and sends the material
 * ids; the response updates the target in place and opens a result popup, whose callback closes
 * this view or rebuilds every list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;

/// <summary>
/// Public fields are scene references set on the prefab; most methods use them without null checks,
/// so each must be assigned before the popup opens.
/// </summary>
public sealed class LobbyUI_CharacterMenu_Character_Enchant_Popup : ViewController
{
    /// <summary>
    /// Grade batch-select panel. Every list here is indexed by grade minus one (button i stands for
    /// grade i+1), so SelectList, gradeBtnLabelList and isChecked need at least as many entries as
    /// gradeBtnList; InitBatchSelect refills isChecked when it is shorter.
    /// </summary>
    [Serializable]
    public struct CharacterBatchSelect
    {
        public GameObject rootObj;
        public List<UIButton> gradeBtnList;
        public List<GameObject> SelectList;
        public List<UILabel> gradeBtnLabelList;
        /// <summary>
        /// Per-grade flag meaning the next BatchSelect on that grade removes instead of adds;
        /// BatchSelect flips it, SetBatchSelectList sets it when every level-1 card of the grade is
        /// selected, and CheckBatchSelectBtnState clears it.
        /// </summary>
        public List<bool> isChecked;
    }

    /// <summary>
    /// Sort dropdown. The four labels get their gradientBottom recolored to mark the active sort,
    /// and their local y positions are where the sort marker m_SortObj is moved.
    /// </summary>
    [Serializable]
    public struct CharacterListUp
    {
        public GameObject rootObj;
        public UILabel gradeUp, gradeDown, levelUp, levelDown;
    }

    /// <summary>
    /// Preview of the target after the selected materials are consumed. rootObj stays hidden while
    /// no material is selected and is shown by NextCharacterEnchantInfo.
    /// </summary>
    [Serializable]
    public struct NextCharacter
    {
        public GameObject rootObj;
        public UILabel charName;
        public UILabel charLevel;
        public UISprite charGrade;
        public UITexture charImage;

        public UISprite gradeSpriteBg;
        public UISprite gradeSpriteLine;

        public GameObject FXCollaboObj;
        public UISprite CollaboSprite;

        public UILabel enchantLevel;
        public UISlider enchantCurrentLevelValue;
        /// <summary>
        /// Gauge animated by the coroutines below; values run from 0 (empty) to 1 (full) within the
        /// preview level.
        /// </summary>
        public UISlider enchantLevelValue;
    }

    /// <summary>
    /// Current state of the target before the enchant, filled by PrevCharacterEnchantInfo.
    /// </summary>
    [Serializable]
    public struct PrevCharacter
    {
        public UILabel charName;
        public UILabel charLevel;
        public UISprite charGrade;
        public UITexture charImage;

        public UISprite gradeSpriteBg;
        public UISprite gradeSpriteLine;

        public GameObject FXCollaboObj;
        public UISprite CollaboSprite;

        public UILabel currentLevel;
        public UISlider currentLevelValue;
    }

    /// <summary>
    /// Shows the maximum level of the target's grade from the growth table, as "Max Lv.N" or with
    /// the Chinese prefix on China service targets.
    /// </summary>
    public UILabel m_CurrentGrade;
    public PrevCharacter m_PrevChar;
    public NextCharacter m_NextChar;
    public UISprite m_EnchantGold;
    public UISprite m_EnchantCash;
    /// <summary>
    /// Gold price of the current selection, comma formatted; reset to "0" when nothing is selected.
    /// </summary>
    public UILabel m_EnchantPrice;
    public UIButton m_EnchantButton;
    public UIPanel m_PrevCharacterStatInfoScrollView;
    public UIGrid m_PrevCharacterStatInfoGrid;
    public UIPanel m_NextCharacterStatInfoScrollView;
    public UIGrid m_NextCharacterStatInfoGrid;
    /// <summary>
    /// Prefab for one stat row; PrevCharacterEnchantInfo and NextCharacterEnchantInfo instantiate
    /// copies under their own grids, only until each grid holds six rows.
    /// </summary>
    public ItemUI_Character_Enchant_Stat_Info m_CharacterStatPrefab;

    /// <summary>
    /// Stat rows of the current-state panel and of the preview panel; index i matches the i-th stat
    /// in the fixed order both info methods build.
    /// </summary>
    List<ItemUI_Character_Enchant_Stat_Info> m_EnchantStatObjList = new List<ItemUI_Character_Enchant_Stat_Info>();
    List<ItemUI_Character_Enchant_Stat_Info> m_NextEnchantStatObjList = new List<ItemUI_Character_Enchant_Stat_Info>();

    /// <summary>
    /// Preview level the gauge showed last time. NextCharacterEnchantInfo subtracts it from the new
    /// preview level to know how many times to sweep the gauge, and both reset methods set it back
    /// to the target's level.
    /// </summary>
    public int m_NextLevelGuageCount;

    /// <summary>
    /// Running exp sum of the selected materials, kept only by IsResultOverMaxLevel: added when a
    /// card is selected, subtracted when deselected, zeroed by InitDataCharList.
    /// NextCharacterEnchantInfo does not read it and sums the exp again from the material list.
    /// </summary>
    public int m_TotalEnchantExp = 0;
    /// <summary>
    /// Price of the last preview, compared with the user's gold in OnEnchantClick before any
    /// request is sent.
    /// </summary>
    private int m_TotalEnchantGold = 0;

    /// <summary>
    /// While false, the next CreateContents call only sets it back to true and skips the Intent
    /// handling. The confirm popup handlers set it false.
    /// </summary>
    bool m_IsCreatContent = true;

    /// <summary>
    /// Material count at the previous preview; a smaller current count tells the gauge the
    /// selection shrank (isCheckrepeatPlus false).
    /// </summary>
    private int m_EnchantListCount = 0;

    public UIRecycleListScroll m_Scroll_CharList;
    public UILabel m_CharacterListEmptyLabel;

    public UIRecycleListScroll m_Scroll_EnchantList;
    public UIPanel m_Panel_EnchantList;
    public UILabel m_EnchantListEmtyLabel;
    /// <summary>
    /// Target character. The server response writes the new values into this same object, which is
    /// then handed to the result popup.
    /// </summary>
    private Data_Character m_Data_Char_EnchantTgt;
    public UILabel m_EnchantBottomInfoLabel;

    #region 상단 정렬바
    public CharacterListUp m_CharListUp;
    public CharacterBatchSelect m_CharBatchSelect;
    public UILabel m_SortLabel;
    public GameObject m_SortObj;
    #endregion

    #region List

    /// <summary>
    /// m_Data_CharList holds the selectable candidates; m_Data_CharEnchantList holds the chosen
    /// materials as the same object references taken from it, so isSelected set through either list
    /// is seen by both. InitDataCharList replaces both together.
    /// </summary>
    List<Data_Character> m_Data_CharList = new List<Data_Character>();
    List<Data_Character> m_Data_CharEnchantList = new List<Data_Character>();

    #endregion

    #region 강화 결과
    /// <summary>
    /// Set by IsResultOverMaxLevel when selected exp plus the target's exp reaches the max-level
    /// threshold; CheckReturnCharacterCallBack uses it to close the view instead of starting
    /// another round.
    /// </summary>
    private bool m_IsResultMaxLevel = false;
    /// <summary>
    /// Set by NextCharacterEnchantInfo when the preview level is above the current level; passed to
    /// the result popup and gating the native level-up report.
    /// </summary>
    private bool m_IsResultLevelUp = false;
    #endregion

    #region 코인 연출
    /// <summary>
    /// Origin of the coin effect played by DelayCoinEffect.
    /// </summary>
    public Transform m_EffectCoinTrans;
    public List<GameObject> dataCharacter;
    #endregion

    /// <summary>
    /// SetUI_Text_OnStart reads m_Data_Char_EnchantTgt, so the target must already be set by
    /// CreateContents when Start runs. The top menu is put two depth units below this panel.
    /// </summary>
    private void Start()
    {
        SetUI_Text_OnStart();
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    /// <summary>
    /// Shared close path, also used by BackButton and by the max-level branch of the result
    /// callback.
    /// </summary>
    public void OnCharacterEnchantPopupCloseClick()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }

    /// <summary>
    /// Reports through IntentReturn that this popup was closed, under the key
    /// "character_enchant_popup".
    /// </summary>
    public override void DestroyContents()
    {
        Dictionary<string, object> intentReturn = new Dictionary<string, object>();
        intentReturn.Add("character_enchant_popup", true);
        IntentReturn = intentReturn;
    }

    /// <summary>
    /// The Intent carries the target under "data_ui_character_enchant"; everything else on the
    /// screen is derived from it and from the owned inventory.
    /// </summary>
    public override void CreateContents()
    {
        if (m_IsCreatContent == false)
        {
            m_IsCreatContent = true;
        }
        else if (Intent != null)
        {
            if (Intent.ContainsKey("data_ui_character_enchant"))
            {
                // Candidates are built before the target is read, which is why the target is
                // searched for and removed from them afterwards.
                InitDataCharList();
                SetUI_Active_OnStart();

                // Explicit cast: a value of another type throws InvalidCastException, while a null
                // value skips all set-up below.
                Data_Character tgt = (Data_Character)Intent["data_ui_character_enchant"];

                if (tgt != null)
                {
                    m_Data_Char_EnchantTgt = tgt;
                    // Matched by m_UserCharIdx, not by reference, because InitDataCharList creates
                    // new Data_Character objects for every owned card.
                    Data_Character findTgt = m_Data_CharList.Find(item => item.m_UserCharIdx == tgt.m_UserCharIdx);
                    // 목록에서 캐릭터 보유목록 확인 후 화면에서 제거
                    if (findTgt != null) m_Data_CharList.Remove(findTgt);

                    // Reset first: it blanks labels and gauges and sets m_NextLevelGuageCount from
                    // the target's level, and PrevCharacterEnchantInfo then refills the
                    // current-state panel.
                    ResetCharacterEnchant();
                    PrevCharacterEnchantInfo();

                    // 지난번 저장된 인벤토리 정렬 적용해서 만들기.
                    switch (LobbySceneController.Instance.m_CharacterSortType)
                    {
                        // Each click handler sorts the list and moves the sort label and marker;
                        // any other sort value matches no case, and the call below still sorts and
                        // fills the list.
                        case LobbySceneController.CharacterSortType.GradeUp:
                            OnCharacterListUpGradeUpClick();
                            break;

                        case LobbySceneController.CharacterSortType.GradeDown:
                            OnCharacterListUpGradeDownClick();
                            break;

                        case LobbySceneController.CharacterSortType.LevelUp:
                            OnCharacterListUpLevelUpClick();
                            break;

                        case LobbySceneController.CharacterSortType.LevelDown:
                            OnCharacterListUpLevelDownClick();
                            break;
                    }

                    SetCharacterSortList(LobbySceneController.Instance.m_CharacterSortType);
                }
            }

            // Cleared so a later CreateContents call on this view does not rebuild the lists and
            // drop the current selection.
            Intent = null;
        }

        AllowBackKey = true;

        // The analytics event is sent on every CreateContents call, including the ones that skip
        // the Intent handling.
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ChatacterEnchantPopUp();
    }

    #region UI 초기화
    /// <summary>
    /// The sort dropdown and batch panel start closed, and the price starts with the cash icon
    /// hidden.
    /// </summary>
    private void SetUI_Active_OnStart()
    {
        if (m_CharListUp.rootObj.activeSelf == true)
        {
            m_CharListUp.rootObj.SetActive(false);
        }

        m_CharBatchSelect.rootObj.SetActive(false);
        m_CharacterListEmptyLabel.gameObject.SetActive(false);
        m_EnchantCash.gameObject.SetActive(false);
    }

    private void SetUI_Text_OnStart()
    {
        // 강화가이드
        if (m_Data_Char_EnchantTgt.m_Type == 5)
        {
            // Guide text depends on whether the target has type 5, the same type that switches the
            // request to WebRequest.CollaboEnchant and shows the collabo marks.
            m_EnchantBottomInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 989);
        }
        else
        {
            m_EnchantBottomInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 109);
        }

        if (m_CharBatchSelect.gradeBtnList.Count > 0)
        {
            for (int i = 0; i < m_CharBatchSelect.gradeBtnList.Count; i++)
            {
                UILabel gradeLabel = m_CharBatchSelect.gradeBtnLabelList[i];
                gradeLabel.text = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(i + 1);    // +1은 Grade는 1부터 시작하는데 List는 0부터 시작하기때문
            }
        }
    }
    #endregion

    #region 캐릭터 강화
    /// <summary>
    /// Full reset of both panels to the no-material state; the material list itself is emptied only
    /// by InitDataCharList. Ends by rebinding the grade batch buttons.
    /// </summary>
    void ResetCharacterEnchant()
    {
        m_PrevChar.currentLevelValue.value = 0f;

        m_NextChar.enchantCurrentLevelValue.value = 0f;
        m_NextChar.enchantLevelValue.value = 0f;

        m_PrevChar.currentLevel.text = "";
        m_NextChar.enchantLevel.text = "";

        m_PrevCharacterStatInfoScrollView.GetComponent<UIScrollView>().ResetPosition();
        m_NextCharacterStatInfoScrollView.GetComponent<UIScrollView>().ResetPosition();

        m_EnchantButton.isEnabled = false;
        m_NextChar.rootObj.SetActive(false);
        m_EnchantListEmtyLabel.gameObject.SetActive(true);

        m_EnchantGold.gameObject.SetActive(true);
        m_EnchantCash.gameObject.SetActive(false);

        m_EnchantPrice.text = "0";

        // The gauge counter starts at the target's level so the first preview sweeps exactly
        // preview level minus current level times.
        m_NextLevelGuageCount = m_Data_Char_EnchantTgt.m_Level;

        InitBatchSelect();
    }

    /// <summary>
    /// Lighter reset used when the material list is empty: only the preview side is cleared, the
    /// current-state panel keeps its values.
    /// </summary>
    private void ResetEnchantSelectList()
    {
        m_NextCharacterStatInfoScrollView.GetComponent<UIScrollView>().ResetPosition();

        m_EnchantButton.isEnabled = false;
        m_NextChar.rootObj.SetActive(false);
        m_EnchantListEmtyLabel.gameObject.SetActive(true);

        m_EnchantPrice.text = "0";

        m_NextLevelGuageCount = m_Data_Char_EnchantTgt.m_Level;
    }

    public void OnTutorialEnchantClick()
    {
    }

    public void OnEnchantClick()
    {
        // Gold is checked against the price of the last preview; when short, a popup offers to
        // open the gold shop page and nothing is sent.
        if (SingletonGO<UserAccount>.Instance.UserInfo.Gold < m_TotalEnchantGold)
        {
            UI_CommonPopup.DelOk ok = () =>
            {
                Dictionary<string, object> _parameter = new Dictionary<string, object>();
                _parameter.Add("category", "gold");
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
                    AssetBundlePathes.Ui_Prefab_Lobby,
                    "panel(lobby_ui_shop_menu_Gold)",
                    GameCommon.m_UiCenter,
                    _parameter);
            };
            UI_CommonPopup.DelCancel cancel = () =>
            {

            };

            string content = string.Empty;
            content = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56);   // 골드가 부족해서 캐릭터를 강화할 수 없습니다 \n 상점으로 이동해 골드를 구매하시겠습니까?

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(
                string.Empty, content, ok, cancel);

            // The top menu depth is applied again after each common popup this class opens.
            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            return;
        }

        // Materials are sent as their m_UserCharIdx values in selection order.
        if (m_Data_CharEnchantList != null && m_Data_CharEnchantList.Count > 0)
        {
            List<int> dataFoodList = new List<int>();

            for (int i = 0; i < m_Data_CharEnchantList.Count; i++)
            {
                // 강화 재료
                dataFoodList.Add(m_Data_CharEnchantList[i].m_UserCharIdx);
            }

            if (dataFoodList.Count > 0)
            {
                // 강화 요청
                if (m_Data_Char_EnchantTgt.m_Type == 5)
                {
                    // Type 5 targets use the collabo endpoint, which takes no grade; both requests
                    // report to ResponseUserCharacterEnchant.
                    WebRequest.CollaboEnchant(m_Data_Char_EnchantTgt.m_UserCharIdx, dataFoodList, ResponseUserCharacterEnchant);
                }
                else
                {
                    WebRequest.UserCharacterEnchant(m_Data_Char_EnchantTgt.m_UserCharIdx, m_Data_Char_EnchantTgt.m_grade, dataFoodList, ResponseUserCharacterEnchant);
                }
            }
        }
    }

    /// <summary>
    /// Plays the gold subtraction effect for one second, then opens the result popup with dic and
    /// the same return callback as the direct path.
    /// </summary>
    IEnumerator DelayCoinEffect(Dictionary<string, object> dic)
    {
        float Delaytime = 1f;
        LobbySceneController.Instance.performanceSubtractGold(m_EffectCoinTrans, Delaytime, true);
        yield return new WaitForSeconds(Delaytime);
        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
            AssetBundlePathes.Ui_Prefab_Lobby,
            "panel(lobby_ui_character_menu_character_enchant_result_popup)",
            GameCommon.m_UiCenter,
            dic, CheckReturnCharacterCallBack);
    }

    /// <summary>
    /// Handles the enchant reply. On success the target is updated from the returned card, the
    /// result popup is opened with before and after data plus the flags computed during selection,
    /// and the bottom label is reset; the tutorial callback runs on success and on failure.
    /// </summary>
    private void ResponseUserCharacterEnchant(WebResponse.ResponseData response)
    {
        if (response.Success == true)
        {
            WebResponseUserCharacterEnchant data = WebResponseUserCharacterEnchant.Create(response);

            int levelup = 0;

            List<UserCharCard> updatedCard = data.chars.updated;

            // 강화 대상 변수 설정
            Data_Character beforeData = new Data_Character();
            beforeData.m_UserCharIdx = m_Data_Char_EnchantTgt.m_UserCharIdx;
            beforeData.m_Used = m_Data_Char_EnchantTgt.m_Used;
            beforeData.m_Level = m_Data_Char_EnchantTgt.m_Level;
            beforeData.m_CharIdx = m_Data_Char_EnchantTgt.m_CharIdx;
            beforeData.m_Exp = m_Data_Char_EnchantTgt.m_Exp;
            beforeData.m_Adventure = m_Data_Char_EnchantTgt.m_Adventure;
            beforeData.m_CostumeIdx = m_Data_Char_EnchantTgt.m_CostumeIdx;
            beforeData.m_CollaboIdx = m_Data_Char_EnchantTgt.m_CollaboIdx;
            beforeData.m_grade = m_Data_Char_EnchantTgt.m_grade;
            beforeData.m_Type = m_Data_Char_EnchantTgt.m_Type;
            beforeData.isSelected = m_Data_Char_EnchantTgt.isSelected;

            // Only the first updated card is treated as the target. beforeData is a copy taken
            // before these writes, so it keeps the old state.
            if (updatedCard.Count > 0)
            {
                m_Data_Char_EnchantTgt.m_UserCharIdx = updatedCard[0].UserCharIdx;
                m_Data_Char_EnchantTgt.m_CharIdx = updatedCard[0].CharIdx;
                m_Data_Char_EnchantTgt.m_Used = updatedCard[0].Used;
                m_Data_Char_EnchantTgt.m_Level = updatedCard[0].Level;
                m_Data_Char_EnchantTgt.m_Exp = updatedCard[0].Exp;
                m_Data_Char_EnchantTgt.m_Adventure = updatedCard[0].Adventure;
                m_Data_Char_EnchantTgt.m_CostumeIdx = updatedCard[0].CostumeIdx;

                // Level after the enchant as reported by the server; stays 0 when no card came
                // back.
                levelup = m_Data_Char_EnchantTgt.m_Level;

                UnityHelper.MonoSingleton<AnalyticsManager>.Instance.ChatacterEnchantResult(updatedCard[0].UserCharIdx, updatedCard[0].Level);
                // 강화화면에 보낼 정보 현재 대상 캐릭터 정보(강화전) -> 이후 재가공되는 정보는 View에서 다시 받아오는 것으로 처리.
            }

            // "character_enchant_result" is the target object itself, already updated, while
            // "character_enchant_prevChar" is the snapshot; the two flags come from the selection
            // phase, not from the server.
            Dictionary<string, object> _parameter = new Dictionary<string, object>();
            _parameter.Add("character_enchant_popup", true);
            _parameter.Add("character_enchant_result", m_Data_Char_EnchantTgt);
            _parameter.Add("character_enchant_prevChar", beforeData);
            _parameter.Add("character_enchant_result_isMaxLevel", m_IsResultMaxLevel);
            _parameter.Add("character_enchant_result_isLevelUp", m_IsResultLevelUp);

            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(
                AssetBundlePathes.Ui_Prefab_Lobby,
                "panel(lobby_ui_character_menu_character_enchant_result_popup)",
                GameCommon.m_UiCenter,
                _parameter, CheckReturnCharacterCallBack);

            if (m_Data_Char_EnchantTgt.m_Type == 5)
            {
                m_EnchantBottomInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 989);
            }
            else
            {
                m_EnchantBottomInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 109);
            }

            //캐릭터 강화하여 레벨업 정보  Team에 전송 - 아시아만 해당
            if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed || AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
            {
                // Native level-up report only on China service targets, only when the target is
                // the current deck's character and the preview predicted a level up; the level
                // sent is the server-reported one.
                if (SingletonGO<UserAccount>.Instance.UserInfo.CurDeck != null &&
                SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar != null &&
                SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.UserCharIdx == m_Data_Char_EnchantTgt.m_UserCharIdx &&
                m_IsResultLevelUp)
                {
                    NativeBinding.MJUserLevelUp(SingletonGO<UserAccount>.Instance.UserInfo.UserId.ToString(),
                        SingletonGO<UserAccount>.Instance.UserInfo.NickName,
                        levelup.ToString(),
                        "1", string.Empty,
                        SingletonGO<UserAccount>.Instance.UserInfo.CreateTime.ToString());
                }
            }
        }

        // A tutorial step waiting on this reply goes on (TutorialManager.ResponseCallback).
        if (UnityHelper.MonoSingleton<TutorialManager>.Instance.ResponseCallback != null)
        {
            // The callback is cleared right after the call, so one registered tutorial step is
            // resumed at most once.
            UnityHelper.MonoSingleton<TutorialManager>.Instance.ResponseCallback(response, this);
            UnityHelper.MonoSingleton<TutorialManager>.Instance.ResponseCallback = null;
        }
    }

    /// <summary>
    /// Callback of the result popup. At max level the view closes unless a shortcut flow is active,
    /// and in both cases nothing is rebuilt; otherwise the screen is rebuilt for another round on
    /// the updated target.
    /// </summary>
    private void CheckReturnCharacterCallBack(Dictionary<string, object> dic)
    {
        // 강화 팝업에서 '확인' 버튼을 누르면 메인, 최대레벨 아니면 계속 강화 팝업
        if (m_IsResultMaxLevel)
        {
            if (ComUtils.ShortCut.IsShortCut == false)
            {
                OnCharacterEnchantPopupCloseClick();
            }

            return;
        }

        // Rebuilding from the inventory drops the old Data_Character objects, empties the material
        // list and zeroes m_TotalEnchantExp, so no earlier selection survives.
        InitDataCharList();
        Data_Character findTgt = m_Data_CharList.Find(item => item.m_UserCharIdx == m_Data_Char_EnchantTgt.m_UserCharIdx);
        // 목록에서 캐릭터 보유목록 확인 후 화면에서 제거
        if (findTgt != null) m_Data_CharList.Remove(findTgt);

        ResetCharacterEnchant();
        PrevCharacterEnchantInfo();
        // With the material list now empty this initializes the material scroll with zero rows.
        SetCharacterEnchantInfo();

        SetCharacterSortList(LobbySceneController.Instance.m_CharacterSortType);
    }

    /// <summary>
    /// Fills the current-state panel: names, grade sprites, level text, the exp gauge within the
    /// current level and the six stat rows, using only the target's own data.
    /// </summary>
    void PrevCharacterEnchantInfo()
    {
        int characterLevel = m_Data_Char_EnchantTgt.m_Level;
        int charIdx = m_Data_Char_EnchantTgt.m_CharIdx;
        int characterExp = m_Data_Char_EnchantTgt.m_Exp;

        // The order of the six stats here must match max_statValueList, min_statValueList and
        // increaseValueList below, because the final loop pairs them by index.
        List<string> statNameList = new List<string>();
        string control = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);
        string lucky = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);
        string endow = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);
        string build = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);
        string toll = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);
        string takeover = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);
        statNameList.Add(control);
        statNameList.Add(lucky);
        statNameList.Add(endow);
        statNameList.Add(build);
        statNameList.Add(toll);
        statNameList.Add(takeover);


        // Rows are only added, never destroyed, so after the first call the loop does nothing and
        // the same six rows are reused.
        for (int i = m_EnchantStatObjList.Count; i < statNameList.Count; i++)
        {
            ItemUI_Character_Enchant_Stat_Info enchantObj = Instantiate(m_CharacterStatPrefab, m_PrevCharacterStatInfoGrid.transform);

            m_EnchantStatObjList.Add(enchantObj);
        }


        // Upper bound per stat from the stat point table, passed to each row as its scale.
        List<int> max_statValueList = new List<int>();
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

        List<int> min_statValueList = new List<int>();
        List<int> increaseValueList = new List<int>();

        CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
        CCharGrowupInfo cCharGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charCardInfo.Grade);
        if (charCardInfo != null)
        {
            // GradeTxt
            if (m_CurrentGrade != null)
            {
                if (AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed || AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed)
                {
                    m_CurrentGrade.text = "最高 " + "Lv." + cCharGrowupInfo.MaxLevel;
                }
                else
                {
                    m_CurrentGrade.text = "Max " + "Lv." + cCharGrowupInfo.MaxLevel;
                }
            }

            // Sprite names are built from the grade text lowercased, e.g. a converter result of
            // "A" gives "grade_a", "img_character_frame_grade_a" and "img_character_bg_grade_a".
            // The preview panel gets the same grade sprites.
            m_PrevChar.charGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_PrevChar.charLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), characterLevel.ToString());
            m_PrevChar.currentLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), characterLevel.ToString());
            m_PrevChar.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_PrevChar.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

            m_NextChar.charGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_NextChar.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            m_NextChar.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

            int stat_DiceControl_Min_Value = charCardInfo.StatDiceControlUP_Min;
            int stat_DiceChance_Min_Value = charCardInfo.StatDiceLucky_Min;
            int stat_Endowment_Min_Value = charCardInfo.StatStartMoneyUP_Min;
            int stat_Build_Min_Value = charCardInfo.StatBuildCostDC_Min;
            int stat_Toll_Min_Value = charCardInfo.StatTollCostDC_Min;
            int stat_Takeover_Min_Value = charCardInfo.StatTakeOverDC_Min;

            int stat_DiceControl_Max_Value = charCardInfo.StatDiceControlUP_Max;
            int stat_DiceChance_Max_Value = charCardInfo.StatDiceLucky_Max;
            int stat_Endowment_Max_Value = charCardInfo.StatStartMoneyUP_Max;
            int stat_Build_Max_Value = charCardInfo.StatBuildCostDC_Max;
            int stat_Toll_Max_Value = charCardInfo.StatTollCostDC_Max;
            int stat_Takeover_Max_Value = charCardInfo.StatTakeOverDC_Max;

            min_statValueList.Add(stat_DiceControl_Min_Value);
            min_statValueList.Add(stat_DiceChance_Min_Value);
            min_statValueList.Add(stat_Endowment_Min_Value);
            min_statValueList.Add(stat_Build_Min_Value);
            min_statValueList.Add(stat_Toll_Min_Value);
            min_statValueList.Add(stat_Takeover_Min_Value);

            increaseValueList.Add(stat_DiceControl_Max_Value);
            increaseValueList.Add(stat_DiceChance_Max_Value);
            increaseValueList.Add(stat_Endowment_Max_Value);
            increaseValueList.Add(stat_Build_Max_Value);
            increaseValueList.Add(stat_Toll_Max_Value);
            increaseValueList.Add(stat_Takeover_Max_Value);

            CCharInfo cCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
            if (cCharInfo != null)
            {
                m_PrevChar.charName.text = SingletonGO<StrMGR>.Instance.GetString(cCharInfo.CharNameStrIdx);
                m_NextChar.charName.text = SingletonGO<StrMGR>.Instance.GetString(cCharInfo.CharNameStrIdx);
            }

            // The portrait comes from the target's costume; if the costume index is not in the
            // table the previous texture stays.
            CostumeDataInfo curCharCostumeObj = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(m_Data_Char_EnchantTgt.m_CostumeIdx);

            if (curCharCostumeObj != null)
            {
                string charImageName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade
                    (curCharCostumeObj.CostumeResIdx, (GradeIdx)curCharCostumeObj.EquipGrade, curCharCostumeObj.EquipType, (GradeIdx)charCardInfo.Grade);
                m_PrevChar.charImage.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(charImageName);
                m_NextChar.charImage.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(charImageName);
            }

            // Type 5 cards show the collabo effect and an icon chosen by CollaboIdx 1 to 3; any
            // other index leaves the icon's previous sprite name. Names are yellow for these cards
            // and white otherwise.
            if (charCardInfo.Type == 5)
            {
                m_PrevChar.FXCollaboObj.gameObject.SetActive(true);
                m_NextChar.FXCollaboObj.gameObject.SetActive(true);

                switch (charCardInfo.CollaboIdx)
                {
                    case 1:
                        m_PrevChar.CollaboSprite.spriteName = "icon_collabo_character_mudo";
                        m_NextChar.CollaboSprite.spriteName = "icon_collabo_character_mudo";
                        break;

                    case 2:
                        m_PrevChar.CollaboSprite.spriteName = "icon_collabo_yulgang_s";
                        m_NextChar.CollaboSprite.spriteName = "icon_collabo_yulgang_s";
                        break;

                    case 3:
                        m_PrevChar.CollaboSprite.spriteName = "icon_collabo_character_rapper";
                        m_NextChar.CollaboSprite.spriteName = "icon_collabo_character_rapper";
                        break;
                }

                m_PrevChar.charName.color = Color.yellow;
                m_NextChar.charName.color = Color.yellow;
            }
            else
            {
                m_PrevChar.FXCollaboObj.gameObject.SetActive(false);
                m_PrevChar.charName.color = Color.white;

                m_NextChar.FXCollaboObj.gameObject.SetActive(false);
                m_NextChar.charName.color = Color.white;
            }

            if (cCharGrowupInfo != null)
            {
                CCharLvUpExp lvUpExpInfo = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(charCardInfo.Grade);

                if (lvUpExpInfo != null)
                {
                    // The gauge is the fraction of the current level already earned. Level 1 uses
                    // exp / Lv[1]; higher levels use (exp - Lv[level-1]) / (Lv[level] -
                    // Lv[level-1]). Example: level 3, Lv[2] = 200, Lv[3] = 500, exp 350 gives 150
                    // / 300 = 0.5. Zero exp and max level both show an empty gauge.
                    if (characterExp <= 0)
                    {
                        m_PrevChar.currentLevelValue.value = 0f;
                        m_NextChar.enchantCurrentLevelValue.value = 0f;
                        m_NextChar.enchantLevelValue.value = 0f;
                    }
                    else
                    {
                        if (characterLevel >= cCharGrowupInfo.MaxLevel)
                        {
                            float sValue = 0f;

                            m_PrevChar.currentLevelValue.value = sValue;
                            m_NextChar.enchantCurrentLevelValue.value = 0f;
                            m_NextChar.enchantLevelValue.value = sValue;
                        }
                        else
                        {
                            float sliderValue = 0.0f;

                            if (characterLevel <= 1)
                            {
                                sliderValue = ((float)characterExp / lvUpExpInfo.Lv[1]);
                            }
                            else
                            {
                                int minValue = lvUpExpInfo.Lv[characterLevel - 1];
                                int maxValue = lvUpExpInfo.Lv[characterLevel];
                                // Exactly on the lower threshold the gauge is empty without
                                // dividing.
                                if (characterExp == minValue)
                                {
                                    sliderValue = 0;
                                }
                                else
                                {
                                    sliderValue = ((float)(characterExp - minValue) / (float)(maxValue - minValue));
                                }
                            }

                            m_PrevChar.currentLevelValue.value = sliderValue;
                            m_NextChar.enchantCurrentLevelValue.value = 0f;
                            m_NextChar.enchantLevelValue.value = sliderValue;
                        }
                    }
                }
            }
        }

        // The lists are filled only when the target's card info was found, so without it the stat
        // rows keep what they showed before.
        if (min_statValueList.Count > 0
            && increaseValueList.Count > 0)
        {
            for (int i = 0; i < statNameList.Count; i++)
            {
                string statName = statNameList[i];
                int maxInnerValue = max_statValueList[i];
                int min_innerValue = min_statValueList[i];
                int max_innerValue = increaseValueList[i];

                // Stats with a non-positive min or max for this card are hidden; the reposition
                // below closes the gap.
                if (min_innerValue > 0 && max_innerValue > 0)
                {
                    m_EnchantStatObjList[i].gameObject.SetActive(true);

                    // Linear interpolation from min at level 1 to max at MaxLevel with integer
                    // division: min 10, max 40, level 4, MaxLevel 10 gives 10 + 3 * 30 / 9 = 10 +
                    // 10 = 20. Relies on MaxLevel being above 1, since the divisor is MaxLevel -
                    // 1.
                    int defaultValue = Mathf.FloorToInt(min_innerValue + ((characterLevel - 1) * (max_innerValue - min_innerValue)) / (cCharGrowupInfo.MaxLevel - 1));

                    m_EnchantStatObjList[i].Init(statName, defaultValue, maxInnerValue);
                }
                else
                {
                    m_EnchantStatObjList[i].gameObject.SetActive(false);
                }
            }

            // Repositioned after rows were shown or hidden, then scrolled back to the top.
            m_PrevCharacterStatInfoGrid.repositionNow = true;
            m_PrevCharacterStatInfoGrid.Reposition();
            m_PrevCharacterStatInfoScrollView.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Recomputes the preview from the current material list: total added exp, gold price,
    /// predicted level, gauge animation and stat changes; with no materials it falls back to
    /// ResetEnchantSelectList. Called after every change to the material list.
    /// </summary>
    public void NextCharacterEnchantInfo()
    {
        // Cleared first so an empty selection never reports a level up.
        m_IsResultLevelUp = false;

        // Same list object as m_Data_CharEnchantList, not a copy.
        List<Data_Character> m_Data_EnchantList = m_Data_CharEnchantList;
        int currentCharIndex = m_Data_Char_EnchantTgt.m_CharIdx;
        int curCharExp = m_Data_Char_EnchantTgt.m_Exp;

        List<string> statNameList = new List<string>();
        string control = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);
        string lucky = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);
        string endow = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);
        string build = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);
        string toll = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);
        string takeover = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);
        statNameList.Add(control);
        statNameList.Add(lucky);
        statNameList.Add(endow);
        statNameList.Add(build);
        statNameList.Add(toll);
        statNameList.Add(takeover);


        // Same grow-only row pool as the current-state panel, kept separately under the preview
        // grid.
        for (int i = m_NextEnchantStatObjList.Count; i < statNameList.Count; i++)
        {
            ItemUI_Character_Enchant_Stat_Info enchantObj = Instantiate(m_CharacterStatPrefab, m_NextCharacterStatInfoGrid.transform);

            m_NextEnchantStatObjList.Add(enchantObj);
        }

        List<int> max_statValueList = new List<int>();
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
        max_statValueList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

        List<int> min_statValueList = new List<int>();
        List<int> increaseValueList = new List<int>();

        CCharCardInfo currCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(currentCharIndex, true);
        if (currCharCardInfo != null)
        {
            int stat_DiceControl_Min_Value = currCharCardInfo.StatDiceControlUP_Min;
            int stat_DiceChance_Min_Value = currCharCardInfo.StatDiceLucky_Min;
            int stat_Endowment_Min_Value = currCharCardInfo.StatStartMoneyUP_Min;
            int stat_Build_Min_Value = currCharCardInfo.StatBuildCostDC_Min;
            int stat_Toll_Min_Value = currCharCardInfo.StatTollCostDC_Min;
            int stat_Takeover_Min_Value = currCharCardInfo.StatTakeOverDC_Min;

            int stat_DiceControl_Max_Value = currCharCardInfo.StatDiceControlUP_Max;
            int stat_DiceChance_Max_Value = currCharCardInfo.StatDiceLucky_Max;
            int stat_Endowment_Max_Value = currCharCardInfo.StatStartMoneyUP_Max;
            int stat_Build_Max_Value = currCharCardInfo.StatBuildCostDC_Max;
            int stat_Toll_Max_Value = currCharCardInfo.StatTollCostDC_Max;
            int stat_Takeover_Max_Value = currCharCardInfo.StatTakeOverDC_Max;

            min_statValueList.Add(stat_DiceControl_Min_Value);
            min_statValueList.Add(stat_DiceChance_Min_Value);
            min_statValueList.Add(stat_Endowment_Min_Value);
            min_statValueList.Add(stat_Build_Min_Value);
            min_statValueList.Add(stat_Toll_Min_Value);
            min_statValueList.Add(stat_Takeover_Min_Value);

            increaseValueList.Add(stat_DiceControl_Max_Value);
            increaseValueList.Add(stat_DiceChance_Max_Value);
            increaseValueList.Add(stat_Endowment_Max_Value);
            increaseValueList.Add(stat_Build_Max_Value);
            increaseValueList.Add(stat_Toll_Max_Value);
            increaseValueList.Add(stat_Takeover_Max_Value);
        }

        if (m_Data_EnchantList.Count > 0)
        {
            if (min_statValueList.Count > 0
            && increaseValueList.Count > 0)
            {
                m_NextChar.rootObj.SetActive(true);
                m_EnchantListEmtyLabel.gameObject.SetActive(false);

                int curLevel = m_Data_Char_EnchantTgt.m_Level; // 현재캐릭강화단계
                int curMaxLevel = 0; // 최대케릭강화단계
                int nextCharLevel = 0; // 다음강화단계.
                int nextCharExp = 0; // 다음강화Exp단계
                int enchantPrice = 0; // 예상소모강화금액
                int nextCharNeedExp = 0; // 강화 시 필요 경험치

                // 테이블 정보
                CCharGrowupInfo curCharGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(currCharCardInfo.Grade);
                // Reached only when the target's card info was found, because the min and max
                // lists above are filled only in that case.
                CCharLvUpExp curCharLvUpExpInfo = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(currCharCardInfo.Grade);

                if (curCharGrowupInfo != null
                    && curCharLvUpExpInfo != null)
                {
                    curMaxLevel = curCharGrowupInfo.MaxLevel;
                    CCharCardInfo _charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Char_EnchantTgt.m_CharIdx, true);
                    // Resource index of the target; a material with the same ResIdx gets the
                    // doubling bonus below.
                    int currResIdx = _charCardInfo.ResIdx;

                    for (int i = 0; i < m_Data_EnchantList.Count; i++)
                    {
                        int enchatCharLevel = m_Data_EnchantList[i].m_Level;
                        int enchantCharIdx = m_Data_EnchantList[i].m_CharIdx;

                        CCharCardInfo enchantCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(enchantCharIdx, true);

                        if (enchantCharCardInfo != null)
                        {
                            CCharGrowupInfo enCharGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(enchantCharCardInfo.Grade);

                            if (enCharGrowupInfo != null)
                            {
                                // Base exp of one material: AddExp plus AddAllow per level above
                                // 1, from the material's own grade, e.g. AddExp 100, AddAllow 20,
                                // level 3 gives 100 + 2 * 20 = 140. Materials without card or
                                // growth info add nothing.
                                int additionExp = enCharGrowupInfo.AddExp + ((enchatCharLevel - 1) * enCharGrowupInfo.AddAllow);
                                // For a type 5 target a same-ResIdx material doubles (140 to 280),
                                // a type 3 material is halved and a type 1 material quartered with
                                // flooring (140 to 70 or 35), other types stay. For any other
                                // target a type 3 or same-ResIdx material doubles.
                                // IsResultOverMaxLevel repeats these rules and must stay in step.
                                if (m_Data_Char_EnchantTgt.m_Type == 5)
                                {
                                    if (enchantCharCardInfo.ResIdx == currResIdx)
                                    {
                                        additionExp *= 2;
                                    }
                                    else
                                    {
                                        if (m_Data_EnchantList[i].m_Type == 3)
                                        {
                                            additionExp = Mathf.FloorToInt(additionExp * 0.5f);
                                        }
                                        else if (m_Data_EnchantList[i].m_Type == 1)
                                        {
                                            additionExp = Mathf.FloorToInt(additionExp * 0.25f);
                                        }
                                    }
                                }
                                else
                                {
                                    if (m_Data_EnchantList[i].m_Type == 3 || enchantCharCardInfo.ResIdx == currResIdx)
                                    {
                                        additionExp *= 2;
                                    }
                                }

                                nextCharNeedExp += additionExp;
                                
                            }
                        }
                    }

                    // Price is exp times the growth table's LvUpMoneyNum times 0.1, truncated by
                    // the int cast: 280 exp with LvUpMoneyNum 5 gives 140.
                    int priceNum = (int)(nextCharNeedExp * curCharGrowupInfo.LvUpMoneyNum * 0.1f);

                    enchantPrice = priceNum;

                    // Lv values are compared as cumulative exp, so the material exp is added to
                    // the target's current total.
                    int targetCharExp = curCharExp + nextCharNeedExp;
                    bool isLevelup = true;

                    // Walks up from the current level to the first level whose threshold exceeds
                    // the new total; that level becomes the preview level. Level 1 uses Lv[1], the
                    // max level Lv[max-1], others Lv[level]. Example: level 3, Lv[3] = 500, Lv[4]
                    // = 900: total 700 stops at 4, total 400 stops at 3, so no level up. If
                    // nothing exceeds it, isLevelup stays true, meaning max level.
                    for (int i = curLevel; i <= curMaxLevel; i++)
                    {

                        int needExp = 0;

                        if (i <= 1)
                        {
                            needExp = curCharLvUpExpInfo.Lv[1];
                            nextCharLevel = i;
                        }
                        else
                        {
                            if (i == curMaxLevel)
                            {
                                needExp = curCharLvUpExpInfo.Lv[i - 1];
                                nextCharLevel = i;
                            }
                            else
                            {
                                needExp = curCharLvUpExpInfo.Lv[i];
                                nextCharLevel = i;
                            }
                        }

                        if (needExp > targetCharExp)
                        {
                            isLevelup = false;
                            break;
                        }
                    }

                    m_IsResultLevelUp = nextCharLevel > curLevel;

                    // A tutorial step waiting for the price receives it once; the callback is
                    // cleared right after.
                    if (UnityHelper.MonoSingleton<TutorialManager>.Instance.ValueCallback != null)
                    {
                        UnityHelper.MonoSingleton<TutorialManager>.Instance.ValueCallback(enchantPrice);
                        UnityHelper.MonoSingleton<TutorialManager>.Instance.ValueCallback = null;
                    }

                    m_EnchantPrice.text = ComUtils.GetComma(enchantPrice);
                    m_TotalEnchantGold = enchantPrice;

                    // Max reached: the preview shows the max level and the gauge target is the
                    // threshold Lv[max-1]. Otherwise nextCharExp is the upper threshold of the
                    // preview level, picked by the same rule as the loop.
                    if (isLevelup == true)
                    {
                        nextCharExp = curCharLvUpExpInfo.Lv[nextCharLevel - 1];
                        nextCharLevel = curMaxLevel;
                        m_NextChar.charLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), curMaxLevel.ToString());
                        m_NextChar.enchantLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), curMaxLevel.ToString());
                    }
                    else
                    {
                        if (nextCharLevel <= 1)
                        {
                            nextCharExp = curCharLvUpExpInfo.Lv[1];
                        }
                        else if (nextCharLevel >= curMaxLevel)
                        {
                            nextCharExp = curCharLvUpExpInfo.Lv[nextCharLevel - 1];
                        }
                        else
                        {
                            nextCharExp = curCharLvUpExpInfo.Lv[nextCharLevel];
                        }

                        nextCharLevel = nextCharLevel;
                        m_NextChar.charLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), nextCharLevel.ToString());
                        m_NextChar.enchantLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), nextCharLevel.ToString());
                    }

                    // 최대 경험치일 경우 '0'으로 만들어줌.
                    if (nextCharLevel <= curLevel)
                    {
                        // No level change: the gauge start is set from the target's current exp
                        // alone, and the coroutine then animates from there to the position that
                        // includes the material exp.
                        if (curCharExp <= 0)
                        {
                            m_NextChar.enchantCurrentLevelValue.value = 0f;
                            m_NextChar.enchantLevelValue.value = 0f;
                        }
                        else
                        {
                            if (curLevel >= curCharGrowupInfo.MaxLevel)
                            {
                                float sValue = 0f;

                                m_NextChar.enchantCurrentLevelValue.value = 0f;
                                m_NextChar.enchantLevelValue.value = sValue;
                            }
                            else
                            {
                                float sliderValue = 0.0f;

                                if (curLevel <= 1)
                                {
                                    sliderValue = ((float)curCharExp / curCharLvUpExpInfo.Lv[1]);
                                }
                                else
                                {
                                    int minValue = curCharLvUpExpInfo.Lv[curLevel - 1];
                                    if (curCharExp == minValue)
                                    {
                                        sliderValue = 0;
                                    }
                                    else
                                    {
                                        sliderValue = ((float)(curCharExp - minValue) / (float)minValue);
                                    }
                                }

                                m_NextChar.enchantCurrentLevelValue.value = 0f;
                                m_NextChar.enchantLevelValue.value = sliderValue;
                            }
                        }

                        // StopAllCoroutines ends every coroutine on this component, including an
                        // unfinished gauge animation, before a new one starts. countPlus is the
                        // level difference from the last preview: 3 to 5 gives 2 full sweeps
                        // before the final move, 5 back to 3 gives -2 empty sweeps.
                        StopAllCoroutines();
                        int countPlus = nextCharLevel - m_NextLevelGuageCount;
                        m_NextLevelGuageCount = nextCharLevel;
                        bool isCheckrepeatPlus = true;
                        // A shorter material list than at the last preview means a material was
                        // removed, and the gauge gets isCheckrepeatPlus false.
                        if (m_EnchantListCount > m_Data_CharEnchantList.Count)
                        {
                            isCheckrepeatPlus = false;
                        }
                        m_EnchantListCount = m_Data_CharEnchantList.Count;
                        StartCoroutine(coEnchantNextLevelGuage(nextCharLevel, targetCharExp, nextCharExp, countPlus, isCheckrepeatPlus));
                    }
                    else
                    {
                        // Same bookkeeping as above, but the gauge starts from whatever value it
                        // holds.
                        StopAllCoroutines();
                        int countPlus = nextCharLevel - m_NextLevelGuageCount;
                        m_NextLevelGuageCount = nextCharLevel;
                        bool isCheckrepeatPlus = true;
                        if (m_EnchantListCount > m_Data_CharEnchantList.Count)
                        {
                            isCheckrepeatPlus = false;
                        }
                        m_EnchantListCount = m_Data_CharEnchantList.Count;
                        StartCoroutine(coEnchantNextLevelGuage(nextCharLevel, targetCharExp, nextCharExp, countPlus, isCheckrepeatPlus));
                    }
                }

                // Each row shows the stat at the current level and at the preview level with the
                // same interpolation as the current-state panel, e.g. min 10, max 40, MaxLevel 10:
                // level 4 gives 20 and level 7 gives 10 + 6 * 30 / 9 = 30.
                for (int i = 0; i < statNameList.Count; i++)
                {
                    string statName = statNameList[i];
                    int maxInnerValue = max_statValueList[i];
                    int min_innerValue = min_statValueList[i];
                    int max_innerValue = increaseValueList[i];


                    if (min_innerValue > 0 && max_innerValue > 0)
                    {
                        m_NextEnchantStatObjList[i].gameObject.SetActive(true);

                        int currentUpvalue = Mathf.FloorToInt(min_innerValue + ((curLevel - 1) * (max_innerValue - min_innerValue)) / (curMaxLevel - 1));

                        int upValue = Mathf.FloorToInt(min_innerValue + ((nextCharLevel - 1) * (max_innerValue - min_innerValue)) / (curMaxLevel - 1));

                        m_NextEnchantStatObjList[i].NextInit(statName, currentUpvalue, upValue, maxInnerValue);
                    }
                    else
                    {
                        m_NextEnchantStatObjList[i].gameObject.SetActive(false);
                    }
                }

                m_NextCharacterStatInfoGrid.repositionNow = true;
                m_NextCharacterStatInfoGrid.Reposition();
                m_NextCharacterStatInfoScrollView.GetComponent<UIScrollView>().ResetPosition();

                // Enabled only here, with at least one material and the card info present; both
                // reset paths disable it.
                m_EnchantButton.isEnabled = true;
            }
            else
            {
                ResetEnchantSelectList();
            }
        }
        else
        {
            ResetEnchantSelectList();
        }
    }

    /// <summary>
    /// Moves a slider from its current value to targetValue. timer grows by deltaTime * speed per
    /// step with a 0.01 s wait between steps; Mathf.Lerp clamps t at 1, so the target is reached
    /// once timer hits 1, roughly 0.29 s at the default 3.5, and the 2 limit only bounds the loop.
    /// </summary>
    IEnumerator coShowCharacterStatChangeSpeed(UISlider slider, float targetValue, float speedValue = 3.5f)
    {
        float loopTimeLimit = 2f;
        float speed = speedValue;
        float timer = 0f;
        float sliderCurrentValue = slider.value;
        float sliderChangeValue = targetValue;

        while (true)
        {
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;
            slider.value = value;

            if (slider.value == sliderChangeValue || timer > loopTimeLimit)
            {
                slider.value = sliderChangeValue;
                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        yield return null;
    }

    /// <summary>
    /// Plays the preview gauge: a positive repeatCount fills the gauge that many times, a negative
    /// one empties it that many times, then coShowCharacterLevelChange makes the final move.
    /// Started by NextCharacterEnchantInfo right after StopAllCoroutines, so only one chain runs at
    /// a time.
    /// </summary>
    IEnumerator coEnchantNextLevelGuage(int enchantLevel, int nextTotalExp, int nextLevelUpExp, int repeatCount, bool isCheckrepeatPlus)
    {
        // 테이블 정보
        CCharCardInfo curCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Char_EnchantTgt.m_CharIdx, true);

        if (curCharCardInfo != null)
        {
            CCharGrowupInfo curCharGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(curCharCardInfo.Grade);
            CCharLvUpExp curCharLvUpExpInfo = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(curCharCardInfo.Grade);

            if (curCharGrowupInfo != null
                && curCharLvUpExpInfo != null)
            {
                // A preview level strictly between 1 and max with the total exactly on that
                // level's lower threshold cancels the sweeps and goes straight to the final move.
                if (enchantLevel < curCharGrowupInfo.MaxLevel
                && enchantLevel > 1)
                {
                    int minValue = curCharLvUpExpInfo.Lv[enchantLevel - 1];
                    if (nextTotalExp == minValue)
                    {
                        repeatCount = 0;
                    }
                }
            }
        }

        if (repeatCount == 0)
        {
            // Only this path passes isCheckrepeatPlus on; the sweep paths use its default true.
            StartCoroutine(coShowCharacterLevelChange(m_NextChar.enchantLevelValue, nextTotalExp, nextLevelUpExp, enchantLevel, isCheckrepeatPlus));
        }
        else if (repeatCount < 0)
        {
            int repeatCountAbs = Mathf.Abs(repeatCount);

            for (int i = 0; i < repeatCountAbs; i++)
            {
                // Between sweeps the gauge jumps back to full for 0.03 s so each empty sweep
                // starts from the top.
                if (i != 0)
                {
                    m_NextChar.enchantLevelValue.value = 1f;
                    yield return new WaitForSeconds(0.03f);
                }

                // yield return StartCoroutine waits for each sweep to finish before the next one.
                yield return StartCoroutine(coShowCharacterStatChangeSpeed(m_NextChar.enchantLevelValue, 0f));
            }

            // After the last empty sweep the final move starts from full.
            m_NextChar.enchantLevelValue.value = 1f;
            StartCoroutine(coShowCharacterLevelChange(m_NextChar.enchantLevelValue, nextTotalExp, nextLevelUpExp, enchantLevel));
        }
        else if (repeatCount > 0)
        {
            for (int i = 0; i < repeatCount; i++)
            {
                if (i != 0)
                {
                    m_NextChar.enchantLevelValue.value = 0f;
                    yield return new WaitForSeconds(0.03f);
                }

                yield return StartCoroutine(coShowCharacterStatChangeSpeed(m_NextChar.enchantLevelValue, 1f));
            }

            // After the filling sweeps the final move starts from empty, the start of the new
            // level.
            m_NextChar.enchantLevelValue.value = 0f;
            StartCoroutine(coShowCharacterLevelChange(m_NextChar.enchantLevelValue, nextTotalExp, nextLevelUpExp, enchantLevel));
        }

        yield return null;
    }

    /// <summary>
    /// Animates a slider to where nextTotalExp sits within the preview level, at speed 1.5 (about
    /// 0.67 s). Max level targets 0; level 1 targets nextTotalExp / nextLevelUpExp; higher levels
    /// target (total - Lv[level-1]) / (nextLevelUpExp - Lv[level-1]), e.g. Lv[3] = 500, next 900,
    /// total 700 gives 0.5.
    /// </summary>
    IEnumerator coShowCharacterLevelChange(UISlider slider, int nextTotalExp, int nextLevelUpExp, int enchantLevel, bool isCheckrepeatPlus = true)
    {
        float loopTimeLimit = 2f;
        float speed = 1.5f;
        float timer = 0f;
        float sliderCurrentValue = slider.value;
        float sliderChangeValue = 1f;
        bool isMaxLevel = false;

        CCharCardInfo curCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Char_EnchantTgt.m_CharIdx, true);

        if (curCharCardInfo != null)
        {
            CCharGrowupInfo curCharGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(curCharCardInfo.Grade);
            CCharLvUpExp curCharLvUpExpInfo = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(curCharCardInfo.Grade);

            if (curCharGrowupInfo != null
                && curCharLvUpExpInfo != null)
            {
                if (enchantLevel >= curCharGrowupInfo.MaxLevel)
                {
                    sliderChangeValue = 0f;
                    isMaxLevel = true;
                }
                else if (enchantLevel <= 1)
                {
                    sliderChangeValue = (float)nextTotalExp / (float)nextLevelUpExp;
                }
                else
                {
                    int minValue = curCharLvUpExpInfo.Lv[enchantLevel - 1];

                    // Exactly on the lower threshold the gauge fills to 1 when isCheckrepeatPlus
                    // is true or goes to 0 when false, and isMaxLevel then drops it to 0 after the
                    // animation.
                    if (nextTotalExp == minValue)
                    {
                        if (isCheckrepeatPlus == true)
                        {
                            sliderChangeValue = 1f;
                        }
                        else
                        {
                            sliderChangeValue = 0f;
                        }

                        isMaxLevel = true;
                    }
                    else
                    {
                        sliderChangeValue = ((float)(nextTotalExp - minValue) / (float)(nextLevelUpExp - minValue));
                    }
                }
            }
        }

        while (true)
        {
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;
            slider.value = value;

            if (slider.value == sliderChangeValue || timer > loopTimeLimit)
            {
                slider.value = sliderChangeValue;
                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        // Both the max-level and exact-threshold cases end on an empty gauge.
        if (isMaxLevel == true)
        {
            slider.value = 0f;
        }

        yield return null;
    }

    /// <summary>
    /// Moves a slider to targetValue / maxInnerValue with the same timing as
    /// coShowCharacterLevelChange.
    /// </summary>
    IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue)
    {
        float loopTimeLimit = 2f;
        float speed = 1.5f;
        float timer = 0f;
        float sliderCurrentValue = slider.value;
        float sliderChangeValue = ((float)targetValue / (float)maxInnerValue);

        while (true)
        {
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;
            slider.value = value;

            if (slider.value == sliderChangeValue || timer > loopTimeLimit)
            {
                slider.value = sliderChangeValue;
                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        yield return null;
    }

    #endregion

    #region 캐릭터 강화 재료 선택
    /// <summary>
    /// Rebuilds the material scroll from m_Data_CharEnchantList; clicking a row calls
    /// OnClickSelectEnchantListObj, which removes that material.
    /// </summary>
    private void SetCharacterEnchantInfo()
    {
        List<Data_Character> data_charEnchantList = m_Data_CharEnchantList;

        if (data_charEnchantList.Count > 0)
        {
            m_EnchantListEmtyLabel.gameObject.SetActive(false);

            #region Init
            // Cleared first so the check below always installs the new delegate, which captures
            // the current list object; after InitDataCharList replaces the field, only the next
            // call here binds rows to the new list.
            m_Scroll_EnchantList.onInitializeItem = null;

            UIRecycleListScroll.OnInitializeItem initDelegate = (go, seq) =>
            {
                Data_Character _data = data_charEnchantList[seq];

                if (_data != null)
                {
                    int enchatCharLevel = _data.m_Level;
                    int enchantCharIdx = _data.m_CharIdx;
                    int enchantCostumeIdx = _data.m_CostumeIdx;

                    // Rows are recycled for different indexes, so flags are reset for each seq
                    // before filling.
                    go.spriteSelect.gameObject.SetActive(false);
                    go.spriteNew.gameObject.SetActive(false);
                    go.Index = seq;

                    CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(enchantCharIdx, true);

                    if (charCardInfo != null)
                    {
                        go.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                        go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                        go.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), enchatCharLevel.ToString());
                        go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

                        // Set CharName String.
                        CCharInfo cCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
                        if (cCharInfo != null)
                        {
                            go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(cCharInfo.CharNameStrIdx);
                        }

                        CostumeDataInfo curCharCostumeObj = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(enchantCostumeIdx);
                        if (curCharCostumeObj != null)
                        {
                            string charImageName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade
                                (curCharCostumeObj.CostumeResIdx, (GradeIdx)curCharCostumeObj.EquipGrade, curCharCostumeObj.EquipType, (GradeIdx)charCardInfo.Grade);

                            go.iconTexture.color = Color.white;
                            go.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(charImageName);
                        }
                    }

                    // Stores the Data_Character on the row; the click handler reads it back under
                    // the same "data_character" key.
                    UIUserData uIUserData = ComUtils.AddComponent<UIUserData>(go.gameObject);
                    uIUserData.SetValue("data_character", _data);
                    // Bound by method name, so OnClickSelectEnchantListObj must keep that name and
                    // its single UIUserData parameter.
                    EventDelegate eventDelegateClick = new EventDelegate(this, "OnClickSelectEnchantListObj");
                    EventDelegate.Parameter parameterClick = setParamater(uIUserData, typeof(UIUserData));

                    eventDelegateClick.parameters[0] = parameterClick;
                    go.uiEventTrigger.onClick.Clear();
                    go.uiEventTrigger.onClick.Add(eventDelegateClick);
                }
            };

            if (m_Scroll_EnchantList.onInitializeItem == null)
            {
                m_Scroll_EnchantList.onInitializeItem = initDelegate;
            }

            m_Scroll_EnchantList.Init(data_charEnchantList.Count, true);
            #endregion
        }
        else
        {
            // Empty list: initialized with zero rows; the empty label is shown by the reset
            // methods, not here.
            m_Scroll_EnchantList.Init(data_charEnchantList.Count, true);
        }
    }
    #endregion

    #region 캐릭터 정렬
    /// <summary>
    /// Saves the sort type on LobbySceneController, where CreateContents reads it at the next
    /// opening, updates the dropdown colors, sorts the candidates with
    /// ComUtils.DataCharListSortCallBack and redraws the list. The default argument is GradeDown.
    /// </summary>
    void SetCharacterSortList(LobbySceneController.CharacterSortType characterSortType = LobbySceneController.CharacterSortType.GradeDown)
    {
        LobbySceneController.Instance.m_CharacterSortType = characterSortType;
        CharacterListUpTextColor();

        if (m_Data_CharList.Count > 0)
        {
            m_Data_CharList.Sort(ComUtils.DataCharListSortCallBack);
        }

        SetCharacterEnchantList(m_Data_CharList);
    }
    #endregion

    #region 캐릭터 강화 재료 리스트
    /// <summary>
    /// Builds fresh candidate objects from the owned inventory; both lists get new instances, so
    /// earlier isSelected flags and the selection are dropped. Cards with Adventure other than 0,
    /// Used equal to 1, or no card table entry are left out; the target is not excluded here,
    /// callers remove it.
    /// </summary>
    void InitDataCharList()
    {
        // Iterates a copy of the slot list, so nothing here changes the inventory's own list.
        List<UserCharCard> m_CharacterList = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
        m_Data_CharList = new List<Data_Character>();
        m_Data_CharEnchantList = new List<Data_Character>();

        // 이전에 저장되어있던 강화에 선택했던 TOTAL EXP가 남아있을 수 있으니 미리 '0'으로 초기화
        m_TotalEnchantExp = 0;

        if (m_CharacterList.Count > 0)
        {
            for (int i = 0; i < m_CharacterList.Count; i++)
            {
                int set_userCharacterIndex = m_CharacterList[i].UserCharIdx;
                int set_used = m_CharacterList[i].Used;
                int set_characterLevel = m_CharacterList[i].Level;
                int set_characterIndex = m_CharacterList[i].CharIdx;
                int set_characterExp = m_CharacterList[i].Exp;
                int set_adventure = m_CharacterList[i].Adventure;
                int set_costumeIdx = m_CharacterList[i].CostumeIdx;

                if (set_adventure == 0 && set_used != 1)
                {
                    CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(set_characterIndex, true);
                    if (charCardInfo != null)
                    {
                        Data_Character _data = new Data_Character();
                        _data.m_UserCharIdx = set_userCharacterIndex;
                        _data.m_Used = set_used;
                        _data.m_Level = set_characterLevel;
                        _data.m_CharIdx = set_characterIndex;
                        _data.m_Exp = set_characterExp;
                        _data.m_Adventure = set_adventure;
                        _data.m_CostumeIdx = set_costumeIdx;
                        _data.m_CollaboIdx = charCardInfo.CollaboIdx;
                        // Grade and type come from the card table, not from the inventory entry;
                        // the exp rules and batch select read them.
                        _data.m_grade = charCardInfo.Grade;
                        _data.m_Type = charCardInfo.Type;
                        _data.isSelected = false;
                        m_Data_CharList.Add(_data);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills the candidate scroll. Rows read m_Data_CharList by index rather than the parameter;
    /// every caller passes m_Data_CharList, so the row count and the list match.
    /// </summary>
    void SetCharacterEnchantList(List<Data_Character> userCharacterList)
    {
        m_CharacterListEmptyLabel.gameObject.SetActive(false);

        int characterCount = 0; // 강화 가능 캐릭터

        // The count equals userCharacterList.Count; nothing is filtered.
        for (int i = 0; i < userCharacterList.Count; i++)
        {
            characterCount++;
        }

        if (characterCount <= 0)
        {
            m_Scroll_CharList.Init(0, true);

            if (m_Data_Char_EnchantTgt.m_Type == 5)
            {
                m_CharacterListEmptyLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 303);     // "더 이상 같은 캐릭터를 강화할 수 없습니다"
            }
            else
            {
                m_CharacterListEmptyLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 111);     // "강화 가능한 캐릭터가 없습니다."
            }

            m_CharacterListEmptyLabel.gameObject.SetActive(true);

            return;
        }

        #region Init 캐릭터 목록
        // Cleared so the check below installs this freshly built delegate each time.
        m_Scroll_CharList.onInitializeItem = null;
        UIRecycleListScroll.OnInitializeItem initDelegate = (go, seq) =>
        {
            go.Index = seq;

            int enchatCharLevel = m_Data_CharList[seq].m_Level;
            int enchantCharIdx = m_Data_CharList[seq].m_CharIdx;
            int type = m_Data_CharList[seq].m_Type;
            int enchantCostumeIdx = m_Data_CharList[seq].m_CostumeIdx;
            bool isCharSelected = m_Data_CharList[seq].isSelected;

            // Recycled rows reset their look before the selected state is applied.
            go.iconTexture.color = Color.white;
            go.spriteSelect.gameObject.SetActive(false);
            go.spriteNew.gameObject.SetActive(false);
            go.wearSprite.gameObject.SetActive(false);

            // Selected candidates show the select sprite and a gray icon, the same look
            // ChangeUIState_CharListObj sets on click, so a redraw keeps them consistent.
            if (isCharSelected)
            {
                go.spriteSelect.gameObject.SetActive(true);

                if (go.iconTexture != null)
                {
                    go.iconTexture.color = Color.gray;
                }
            }

            // 기준 캐릭터가 아닌,
            CCharCardInfo currCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Char_EnchantTgt.m_CharIdx, true);
            CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(enchantCharIdx, true);
            int collaboType = charCardInfo.CollaboIdx;

            // Exp marker shown for a type 3 material or one with the target's ResIdx, the cases
            // that double exp for a target not of type 5.
            if (type == 3 || charCardInfo.ResIdx == currCharCardInfo.ResIdx)
            {
                go.ExpLabel.gameObject.SetActive(true);
            }
            else
            {
                go.ExpLabel.gameObject.SetActive(false);
            }

            if (charCardInfo != null)
            {
                go.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                go.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), enchatCharLevel.ToString());
                go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

                // Set CharName String.
                CCharInfo cCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
                if (cCharInfo != null)
                {
                    go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(cCharInfo.CharNameStrIdx);
                }

                CostumeDataInfo curCharCostumeObj = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(enchantCostumeIdx);
                if (curCharCostumeObj != null)
                {
                    string charImageName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade
                        (curCharCostumeObj.CostumeResIdx, (GradeIdx)curCharCostumeObj.EquipGrade, curCharCostumeObj.EquipType, (GradeIdx)charCardInfo.Grade);

                    go.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(charImageName);
                }

                // 콜라보 표식
                if (type == 5)
                {
                    go.FXCollaboObj.gameObject.SetActive(true);

                    switch (collaboType)
                    {
                        case 1:
                            go.CollaboSprite.spriteName = "icon_collabo_character_mudo";
                            break;

                        case 2:
                            go.CollaboSprite.spriteName = "icon_collabo_yulgang_s";
                            break;

                        case 3:
                            go.CollaboSprite.spriteName = "icon_collabo_character_rapper";
                            break;
                    }

                    go.nameLabel.color = Color.yellow;
                }
                else
                {
                    go.FXCollaboObj.gameObject.SetActive(false);
                    go.nameLabel.color = new Color(1f, 1f, 1f);
                }
            }

            // Bound by method name, passing the row itself; OnCharacterListEnchantObjClick reads
            // the Data_Character from the row's uIUserData.
            EventDelegate eventDelegateClick = new EventDelegate(this, "OnCharacterListEnchantObjClick");
            EventDelegate.Parameter parameterClick = setParamater(go, typeof(UIItemDisplayInfo));

            eventDelegateClick.parameters[0] = parameterClick;
            go.uiEventTrigger.onClick.Clear();
            go.uiEventTrigger.onClick.Add(eventDelegateClick);

            UIUserData uIUserData = ComUtils.AddComponent<UIUserData>(go.gameObject);
            // Stores the same object as in m_Data_CharList, so toggling isSelected through the row
            // changes the list entry.
            uIUserData.SetValue("data_character", m_Data_CharList[seq]);
        };

        if (m_Scroll_CharList.onInitializeItem == null)
        {
            m_Scroll_CharList.onInitializeItem = initDelegate;
        }

        m_Scroll_CharList.Init(characterCount, false);
        #endregion
    }

    public void OnCharacterTutorialClick()
    {
    }

    /// <summary>
    /// Toggles one candidate. Cards with Adventure other than 0 only get a toast.
    /// IsResultOverMaxLevel runs before isSelected changes: selecting adds the card's exp unless
    /// the threshold was already reached, in which case a toast is shown and nothing else changes;
    /// deselecting subtracts it. Grade 4 or more, or level above 1, needs confirmation before the
    /// card is added.
    /// </summary>
    public void OnCharacterListEnchantObjClick(UIItemDisplayInfo obj)
    {
        UIUserData uIUserData = obj.uIUserData;

        Data_Character _data = uIUserData.GetValue("data_character") as Data_Character;

        if (_data == null)
        {
            UnUse.Debugger.LogError("OnCharacterListEnchantObjClick :: data == null");
            return;
        }

        if (_data.m_Adventure != 0)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 114));
            return;
        }

        bool isResultOverMaxLevel = IsResultOverMaxLevel(_data);

        if (_data.isSelected == false)
        {
            if (isResultOverMaxLevel == true)
            {
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 113));
                return;
            }

            // Set before the popup so its cancel handler can undo the exp through
            // IsResultOverMaxLevel, which subtracts while isSelected is true.
            _data.isSelected = true;

            // True means a confirm popup is open and its ok handler adds the card; false adds it
            // here at once.
            if (CheckPopupCondition(_data, obj) == false)
            {
                ChangeUIState_CharListObj(obj, true);
                AddToEnchantList(_data);
            }
        }
        else
        {
            ChangeUIState_CharListObj(obj, false);
            _data.isSelected = false;
            RemoveFromEnchantList(_data);
        }

        if (m_Data_CharEnchantList.Count > 0)
        {
            m_EnchantBottomInfoLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 112), m_Data_CharEnchantList.Count);     // '{0}'장의 캐릭터가 선택되었습니다.
        }
        else
        {
            if (m_Data_Char_EnchantTgt.m_Type == 5)
            {
                m_EnchantBottomInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 989);
            }
            else
            {
                m_EnchantBottomInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 109);
            }
        }

        // Preview first, then the material scroll, then batch flags; while a confirm popup is open
        // these run without the pending card.
        NextCharacterEnchantInfo();
        SetCharacterEnchantInfo();
        CheckBatchSelectBtnState(_data);
    }

    /// <summary>
    /// Removes a material clicked in the material scroll and redraws both scrolls.
    /// </summary>
    public void OnClickSelectEnchantListObj(UIUserData obj)
    {
        UIUserData uIUserData = obj;

        Data_Character _data = uIUserData.GetValue("data_character") as Data_Character;

        if (_data == null)
        {
            UnUse.Debugger.LogError("OnClickSelectEnchantListObj :: data == null");
            return;
        }

        // Called while isSelected is still true, so the card's exp is subtracted from
        // m_TotalEnchantExp before it leaves the list.
        bool isResultOverMaxLevel = IsResultOverMaxLevel(_data);

        if (_data.isSelected == true)
        {
            _data.isSelected = false;
            RemoveFromEnchantList(_data);
        }

        m_EnchantBottomInfoLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 112), m_Data_CharEnchantList.Count);     // '{0}'장의 캐릭터가 선택되었습니다.

        NextCharacterEnchantInfo();
        // Started after NextCharacterEnchantInfo, whose StopAllCoroutines would otherwise stop it;
        // the material scroll is redrawn at the end of the frame.
        StartCoroutine(SetCharacter());
        CheckBatchSelectBtnState(_data);

        // The candidate list is redrawn so the removed card loses its selected look.
        SetCharacterEnchantList(m_Data_CharList);
    }

    IEnumerator SetCharacter()
    {
        yield return new WaitForEndOfFrame();
        SetCharacterEnchantInfo();
    }

    /// <summary>
    /// Keeps the running material exp and reports whether exp had already reached the max-level
    /// threshold Lv[maxLevel - 1] before this card. Example: threshold 1000, target exp 800, total
    /// 0: a 500 exp card returns false, total becomes 500 and m_IsResultMaxLevel turns true; the
    /// next card sees 1300, returns true and total stays. Must be called while isSelected still
    /// holds the pre-toggle value.
    /// </summary>
    bool IsResultOverMaxLevel(Data_Character data_charEnchant)
    {
        bool isResultOverMaxLevel = false;
        Data_Character currEnchantData = m_Data_Char_EnchantTgt;
        int curCharExp = 0;
        int maxLevel = 0;
        int enchatCharLevel = 0;
        int stuffGrade = 0;
        int totalAdditionalExp = 0;
        int additionalExp = 0;
        bool isSelected = false;
        int type = 0;
        int currResIdx = 0;
        int enchantResIdx = 0;
        CCharCardInfo enchantCharCardInfo = null;
        CCharGrowupInfo curCharGrowupInfo = null;
        CCharLvUpExp curCharLvUpExpInfo = null;
        CCharGrowupInfo enCharGrowupInfo = null;
        CCharCardInfo _charCardInfo = null;

        if (data_charEnchant == null)
        {
            UnUse.Debugger.LogError("LobbyUI_CharacterMenu_Character_Enchant_Popup :: CalculateEXP => 선택한 강화재료 캐릭터 == NULL");
        }

        // 테이블 정보
        curCharGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(currEnchantData.m_grade);
        curCharLvUpExpInfo = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(currEnchantData.m_grade);

        // 현재 강화할 캐릭터 대상 정보
        curCharExp = m_Data_Char_EnchantTgt.m_Exp;
        totalAdditionalExp = m_TotalEnchantExp;
        _charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(currEnchantData.m_CharIdx, true);
        currResIdx = _charCardInfo.ResIdx;

        if (curCharGrowupInfo !=null
            && curCharLvUpExpInfo != null)
        {
            maxLevel = curCharGrowupInfo.MaxLevel;

            // 선택한 강화 재투 정보
            enchatCharLevel = data_charEnchant.m_Level;
            stuffGrade = data_charEnchant.m_grade;
            isSelected = data_charEnchant.isSelected;
            type = data_charEnchant.m_Type;
            enchantCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(data_charEnchant.m_CharIdx, true);
            enchantResIdx = enchantCharCardInfo.ResIdx;
            enCharGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(stuffGrade);

            if (enCharGrowupInfo != null)
            {
                // Same exp rules as NextCharacterEnchantInfo: base AddExp plus AddAllow per level
                // above 1, then doubled, halved or quartered by type and ResIdx.
                additionalExp = enCharGrowupInfo.AddExp + ((enchatCharLevel - 1) * enCharGrowupInfo.AddAllow);
                if (m_Data_Char_EnchantTgt.m_Type == 5)
                {
                    if (enchantCharCardInfo.ResIdx == currResIdx)
                    {
                        additionalExp *= 2;
                    }
                    else
                    {
                        if (type == 3)
                        {
                            additionalExp = Mathf.FloorToInt(additionalExp * 0.5f);
                        }
                        else if (type == 1)
                        {
                            additionalExp = Mathf.FloorToInt(additionalExp * 0.25f);
                        }
                    }
                }
                else
                {
                    if (type == 3 || enchantResIdx == currResIdx)
                    {
                        additionalExp *= 2;
                    }
                }

                // isSelected decides the direction: a card not yet selected is being added.
                if (!isSelected)
                {
                    totalAdditionalExp += additionalExp;
                }
                else
                {
                    totalAdditionalExp -= additionalExp;
                }
            }

            int minValue = curCharLvUpExpInfo.Lv[maxLevel - 1];

            // 선택한 상황에서 강화 캐릭 선택 해제 시 최대레벨 초과 체크 OFF
            isResultOverMaxLevel = (m_TotalEnchantExp + curCharExp) >= minValue;

            // Threshold reached while adding: the total stays, so a rejected card adds nothing; a
            // removal always updates it.
            if(isResultOverMaxLevel == false || isSelected == true ) 
            {
                m_TotalEnchantExp = totalAdditionalExp;

                m_IsResultMaxLevel = ((m_TotalEnchantExp + curCharExp) >= minValue);
            }

            return isResultOverMaxLevel;
        }

        return isResultOverMaxLevel;
    }

    /// <summary>
    /// Asks for confirmation before adding a card of grade 4 or more or above level 1, checking
    /// grade first. ok adds the card and refreshes; cancel subtracts its exp and clears isSelected.
    /// Both set m_IsCreatContent false. Returns true when a popup was opened.
    /// </summary>
    bool CheckPopupCondition(Data_Character data, UIItemDisplayInfo obj)
    {
        if (data.m_grade >= 4)
        {
            UI_CommonPopup.DelOk ok = () =>
            {
                m_IsCreatContent = false;
                ChangeUIState_CharListObj(obj, true);
                AddToEnchantList(data);
                NextCharacterEnchantInfo();
                SetCharacterEnchantInfo();
            };

            UI_CommonPopup.DelCancel cancel = () =>
            {
                // Runs while isSelected is still true, so the exp added by the earlier
                // IsResultOverMaxLevel call is subtracted again.
                IsResultOverMaxLevel(data);
                data.isSelected = false;
                m_IsCreatContent = false;
            };

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 107),     // 확인  
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 105),     // 캐릭터를 강화 재료로 선택시 포함된 카드의 강화보상을 받을 수 없습니다. 강화 재료로 사용하시겠습니까?
                ok, cancel);

            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

            return true;
        }
        else if (data.m_Level > 1)
        {
            UI_CommonPopup.DelOk ok = () =>
            {
                m_IsCreatContent = false;
                ChangeUIState_CharListObj(obj, true);
                AddToEnchantList(data);
                NextCharacterEnchantInfo();
                SetCharacterEnchantInfo();
            };

            UI_CommonPopup.DelCancel cancel = () =>
            {
                IsResultOverMaxLevel(data);
                data.isSelected = false;
                m_IsCreatContent = false;
            };

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 107),     // 확인  
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 106),     // 캐릭터를 강화 재료로 선택시 캐릭터 강화 단계도 강화 재료에 포합됩니다. 강화 재료로 사용하시겠습니까?
                ok, cancel);

            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

            return true;
        }

        return false;
    }

    void AddToEnchantList(Data_Character data)
    {
        m_Data_CharEnchantList.Add(data);
    }

    void RemoveFromEnchantList(Data_Character data)
    {
        m_Data_CharEnchantList.Remove(data);
    }
    #endregion

    #region 캐릭터 강화 재료 리스트 UI
    /// <summary>
    /// Applies the selected or normal look to a candidate row; the icon tint is skipped when the
    /// row has no texture.
    /// </summary>
    private void ChangeUIState_CharListObj(UIItemDisplayInfo obj, bool isSelected)
    {
        if (isSelected == true)
        {
            UISprite sprite = obj.spriteSelect;
            UITexture texture = obj.iconTexture;
            if (texture != null)
            {
                texture.color = Color.gray;
            }

            sprite.gameObject.SetActive(true);
        }
        else
        {
            UISprite sprite = obj.spriteSelect;
            UITexture texture = obj.iconTexture;
            if (texture != null)
            {
                texture.color = Color.white;
            }

            sprite.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 리스팅 방법 설정
    private void CharacterListUpTextColor()
    {
        //All set Color.white
        m_CharListUp.gradeUp.gradientBottom = Color.white;
        m_CharListUp.gradeDown.gradientBottom = Color.white;
        m_CharListUp.levelUp.gradientBottom = Color.white;
        m_CharListUp.levelDown.gradientBottom = Color.white;

        switch (LobbySceneController.Instance.m_CharacterSortType)
        {
            case LobbySceneController.CharacterSortType.GradeUp:
                m_CharListUp.gradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;

            case LobbySceneController.CharacterSortType.GradeDown:
                m_CharListUp.gradeDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;

            case LobbySceneController.CharacterSortType.LevelUp:
                m_CharListUp.levelUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;

            case LobbySceneController.CharacterSortType.LevelDown:
                m_CharListUp.levelDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;

            default:
                m_CharListUp.gradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;
        }
    }

    /// <summary>
    /// Opens or closes the sort dropdown.
    /// </summary>
    public void OnCharacterListUpClick()
    {
        if (m_CharListUp.rootObj.activeSelf == true)
        {
            m_CharListUp.rootObj.SetActive(false);
        }
        else
        {
            m_CharListUp.rootObj.SetActive(true);
        }
    }

    /// <summary>
    /// Each sort handler sorts, closes the dropdown, sets the sort label and moves the marker to
    /// the chosen label's height.
    /// </summary>
    public void OnCharacterListUpGradeUpClick()
    {
        SetCharacterSortList(LobbySceneController.CharacterSortType.GradeUp);
        m_CharListUp.rootObj.SetActive(false);

        m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
        m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.gradeUp.transform.localPosition.y);
    }

    public void OnCharacterListUpGradeDownClick()
    {
        SetCharacterSortList(LobbySceneController.CharacterSortType.GradeDown);
        m_CharListUp.rootObj.SetActive(false);

        m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 61);
        m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.gradeDown.transform.localPosition.y);
    }

    public void OnCharacterListUpLevelUpClick()
    {
        SetCharacterSortList(LobbySceneController.CharacterSortType.LevelUp);
        m_CharListUp.rootObj.SetActive(false);

        m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 64);
        m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.levelUp.transform.localPosition.y);
    }


    public void OnCharacterListUpLevelDownClick()
    {
        SetCharacterSortList(LobbySceneController.CharacterSortType.LevelDown);
        m_CharListUp.rootObj.SetActive(false);

        m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 65);
        m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_CharListUp.levelDown.transform.localPosition.y);
    }
    #endregion

    #region 일괄 선택
    /// <summary>
    /// Rebuilds isChecked as all false only when it has fewer entries than buttons; otherwise
    /// existing flags are kept. Each button gets its grade (i+1) as the parameter of
    /// OnClickBatchSelectListObj, bound by name.
    /// </summary>
    void InitBatchSelect() {
        if(m_CharBatchSelect.isChecked.Count < m_CharBatchSelect.gradeBtnList.Count) {
            m_CharBatchSelect.isChecked.Clear();
            for(int i = 0; i < m_CharBatchSelect.gradeBtnList.Count; i++) {
                m_CharBatchSelect.isChecked.Add(false);
            }
        }

        for(int i = 0; i < m_CharBatchSelect.gradeBtnList.Count; i++) {
            int grade = i + 1;
            m_CharBatchSelect.gradeBtnList[i].onClick.Clear();
            EventDelegate.Parameter gradeParam = setParamater(grade, typeof(int));
            AddOnClickEvent(this, m_CharBatchSelect.gradeBtnList[i], "OnClickBatchSelectListObj", gradeParam);
        }
    }

    /// <summary>
    /// Toggles the batch panel; opening it refreshes the button states.
    /// </summary>
    public void OnClickBatchSelect()
    {
        if (m_CharBatchSelect.rootObj.activeSelf) {
            m_CharBatchSelect.rootObj.SetActive(false);
            return;
        }

        m_CharBatchSelect.rootObj.SetActive(true);

        SetBatchSelectList();
    }

    /// <summary>
    /// For grade i+1, counts level-1 cards among candidates and among materials. Equal counts mark
    /// the grade checked, including 0 and 0; unequal counts leave the flag as it is. Grades with no
    /// level-1 candidate are disabled and grayed. Example: three level-1 grade 2 candidates, all
    /// three selected, shows the select mark.
    /// </summary>
    void SetBatchSelectList()
    {
        for (int i = 0; i < m_CharBatchSelect.gradeBtnList.Count; i++) {
            UILabel gradeTxt = m_CharBatchSelect.gradeBtnLabelList[i];
            int curGradeExist = m_Data_CharList.FindAll(item => item.m_grade == (i + 1) && item.m_Level == 1).Count;
            int curGradeExistEnchantList = m_Data_CharEnchantList.FindAll(item => item.m_grade == (i + 1) && item.m_Level == 1).Count;

            if(curGradeExistEnchantList == curGradeExist) {
                m_CharBatchSelect.isChecked[i] = true;
            }

            if (curGradeExist > 0) {
                m_CharBatchSelect.gradeBtnList[i].isEnabled = true;
                if (m_CharBatchSelect.isChecked[i] == true)
                {
                    m_CharBatchSelect.SelectList[i].SetActive(true);
                }
                else {
                    gradeTxt.color = new Color(1f, 1f, 1f); ;
                    m_CharBatchSelect.SelectList[i].SetActive(false);
                }
            }
            else {
                m_CharBatchSelect.gradeBtnList[i].isEnabled = false;
                gradeTxt.color = new Color(0.5f, 0.5f, 0.5f); ;
                m_CharBatchSelect.SelectList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// After a single toggle, clears the grade's checked flag when not every level-1 card of that
    /// grade is selected. Indexing uses grade - 1, so the card's grade must have a batch button.
    /// </summary>
    void CheckBatchSelectBtnState(Data_Character data_Character) {
        int grade = data_Character.m_grade;
        int enchatCnt = m_Data_CharEnchantList.FindAll(item => item.m_grade == (grade) && item.m_Level == 1).Count;
        int curGradeTotalCnt = m_Data_CharList.FindAll(item => item.m_grade == (grade) && item.m_Level == 1).Count;

        if(enchatCnt < curGradeTotalCnt) {
            int gradeID = data_Character.m_grade - 1;
            UILabel gradeTxt = m_CharBatchSelect.gradeBtnLabelList[gradeID];
            m_CharBatchSelect.isChecked[gradeID] = false;
            gradeTxt.color = new Color(1f, 1f, 1f); ;
        }
    }

    /// <summary>
    /// Deselecting a checked grade, or selecting a grade below 4, runs at once; selecting grade 4
    /// or more waits for the popup's ok. The || keeps CheckPopupCondition from opening a popup for
    /// a checked grade. The panel is then closed through OnClickBatchSelect.
    /// </summary>
    public void OnClickBatchSelectListObj(int grade) {
        int gradeID = grade - 1;

        if(m_CharBatchSelect.isChecked[gradeID] == true || CheckPopupCondition(grade) == false) {
            BatchSelect(grade);
        }

        OnClickBatchSelect();
    }

    /// <summary>
    /// Grade 4 or more opens a confirm popup whose ok runs BatchSelect, and returns true. Batch
    /// selection adds only level-1 cards, so unlike the single-card check there is no level popup.
    /// </summary>
    bool CheckPopupCondition(int grade) {
        if (grade >= 4)
        {
            UI_CommonPopup.DelOk ok = () =>
            {
                m_IsCreatContent = false;
                BatchSelect(grade);
            };

            UI_CommonPopup.DelCancel cancel = () =>
            {
                m_IsCreatContent = false;
            };

            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 107),     // 확인  
                SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 105),     // 캐릭터를 강화 재료로 선택시 포함된 카드의 강화보상을 받을 수 없습니다. 강화 재료로 사용하시겠습니까?
                ok, cancel);

            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Checked grade: removes every material of that grade, any level. Unchecked: adds each
    /// unselected level-1 card of the grade, stopping at the first that IsResultOverMaxLevel
    /// rejects. Then refreshes preview, material scroll and candidate scroll and flips the flag; a
    /// rejection at the first card shows a toast and clears it instead.
    /// </summary>
    void BatchSelect(int grade) {
        int gradeID = grade - 1;
        bool isMaxLvCheck = false;   // 최대 레벨 초과 체크 중복 방지
        List<Data_Character> targetCharList = new List<Data_Character>();

        if (m_CharBatchSelect.isChecked[gradeID] == true) {
            targetCharList = m_Data_CharList.FindAll(item => item.m_grade == (grade));
        }
        else {
            targetCharList = m_Data_CharList.FindAll(item => item.m_grade == (grade) && item.m_Level == 1);
        }

        // No card matches: logs and returns with the flag unchanged.
        if(targetCharList.Count == 0) {
            UnUse.Debugger.Log("해당 등급에는 강화되어있는 캐릭터 밖에 없음");
            return;
        }

        for (int i = 0; i < targetCharList.Count; i++) {
            Data_Character findBatchData = m_Data_CharEnchantList.Find(item => item.m_UserCharIdx == targetCharList[i].m_UserCharIdx);
            if (m_CharBatchSelect.isChecked[gradeID] == true) {
                if (findBatchData != null) {
                    // Runs while isSelected is true, so the card's exp is subtracted.
                    IsResultOverMaxLevel(targetCharList[i]);
                    targetCharList[i].isSelected = false;
                    RemoveFromEnchantList(targetCharList[i]);
                }
            }else {
                if (findBatchData == null) {
                    // Runs while isSelected is false, so the card's exp is added unless the
                    // threshold was already reached.
                    bool resultCanOnlyOne = IsResultOverMaxLevel(targetCharList[i]);
                    if (resultCanOnlyOne == false) {
                        targetCharList[i].isSelected = true;
                        AddToEnchantList(targetCharList[i]);
                    }

                    if(resultCanOnlyOne == true) {
                        if(i == 0) {
                            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 113));
                            isMaxLvCheck = true;
                        }

                        break;
                    }
                }
            }
        }

        m_EnchantBottomInfoLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 112), m_Data_CharEnchantList.Count);
        NextCharacterEnchantInfo();
        SetCharacterEnchantInfo();
        SetCharacterEnchantList(m_Data_CharList);
        
        // Example: five level-1 grade 2 cards with the third rejected: two are added and the flag
        // flips to true; a rejection at the first card leaves the flag false.
        if(isMaxLvCheck == true) {
            m_CharBatchSelect.isChecked[gradeID] = false;
        }
        else {
            m_CharBatchSelect.isChecked[gradeID] = !m_CharBatchSelect.isChecked[gradeID];
        }
    }

    #endregion

    /// <summary>
    /// The back key closes the popup the same way as the close handler.
    /// </summary>
    protected override void BackButton()
    {
        OnCharacterEnchantPopupCloseClick();
    }
}
