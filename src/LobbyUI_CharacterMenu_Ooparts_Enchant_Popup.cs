/*
 * Runs a popup that enhances one oopart (the target) by consuming another (the material) picked
 * from a scrollable inventory list. CreateContents copies the target from Intent, clears any
 * material choice, draws the target and its next-level preview, then builds a sorted, filtered
 * list. Clicking a list cell goes through OnOopartsListEnchantObjClick, then setOopart or
 * SetOopartSelectNull, then SetSelectEnchantOoparts, which computes the shown success chance and
 * enables the button. OnEnchantClick checks gold against the stored price and sends the request;
 * ResponseUserOpartsEnchant writes the server's record back into the target, redraws and opens the
 * result popup. The target, the material, the highlighted cell and the success flag are fields
 * shared by all of these steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;

public class LobbyUI_CharacterMenu_Ooparts_Enchant_Popup : ViewController
{
    /// <summary>
    /// Private target record built field by field in CreateContents, so later writes after a
    /// response land in this object and not in the caller's. m_Grade and m_Type are not copied
    /// there; m_Grade is first written in ResponseUserOpartsEnchant.
    /// </summary>
    private DataUI_Ooparts m_DataUI_Ooparts;
    /// <summary>
    /// Material chosen to be consumed; null means nothing is chosen. ResetOopartsEnchant clears it,
    /// and the click handlers set it from a list cell's user data.
    /// </summary>
    private DataUI_Ooparts m_DataUI_Ooparts_Select;

    public UILabel m_EnchantProbText;
    public UILabel m_EnchantLimitInfo;
    public UILabel m_SelectOopartsLevel;
    public UISprite m_SelectOopartsGrade;
    public UISprite m_SelectOopartsType;
    public UITexture m_SelectOopartsIcon;
    public UISprite m_SelectOopartsSpriteBg;
    public UISprite m_SelectOopartsSpriteLine;
    public UILabel m_SelectOopartsName;
    public UILabel m_SelectOopartsSkillInfo;
    public GameObject m_SelectNextOopartsObj;
    public UILabel m_SelectNextOopartsLevel;
    public UISprite m_SelectNextOopartsGrade;
    public UISprite m_SelectNextOopartsType;
    public UITexture m_SelectNextOopartsIcon;
    public UISprite m_SelectNextOopartsSpriteBg;
    public UISprite m_SelectNextOopartsSpriteLine;
    public UILabel m_SelectNextOopartsName;
    public UILabel m_SelectNextOopartsSkillInfo;
    public GameObject m_SelectEnchantOoparts;
    public UILabel m_SelectEnchantText;
    public UILabel m_SelectEnchantsOopartsLevel;
    public UISprite m_SelectEnchantsOopartsGrade;
    public UISprite m_SelectEnchantsOopartsType;
    public UITexture m_SelectEnchantsOopartsIcon;
    public UISprite m_SelectEnchantsSpriteBg;
    public UISprite m_SelectEnchantsSpriteLine;
    public UILabel m_EnchantProbValue;
    public UILabel m_EnchantBonusValue;
    public UISprite m_EnchantGold;
    public UISprite m_EnchantCash;
    public UILabel m_EnchantPrice;
    public UIButton m_EnchantButton;

    /// <summary>
    /// Set true after a successful enhance and turned into the "ooparts_enchant" return flag in
    /// DestroyContents, which clears it once it has been reported.
    /// </summary>
    private bool isCheckEnChanting = false;

    // 오파츠 서브 메뉴 - 인벤토리 - 스크롤 존
    public UILabel m_OopartsListEmptyLabel;
    public UIRecycleListScroll m_UIListScroll;
    public UIGrid m_OopartsGrid;
    public UIPanel m_OopartsScrollView;
    /// <summary>
    /// Working copy of the inventory slots, rebuilt on every sort: entries of table type 5 are
    /// removed, then the rest are sorted. SetOopartsEnchantList filters it further before display.
    /// </summary>
    private List<Oopart> m_UserOopartsList;

    /// <summary>
    /// List cell currently marked as the material; null means no cell is marked. Its null state
    /// decides which branch OnOopartsListEnchantObjClick takes, and it is cleared after a
    /// successful enhance.
    /// </summary>
    private UIItemDisplayInfo m_OopartsEnchantListSelectGameObject;

    public GameObject m_OopartListUpObj;
    public UILabel m_OopartsListUpGradeUp, m_OopartsListUpGradeDown, m_OopartsListUpLevelUp, m_OopartsListUpLevelDown;
    public UILabel m_SortLabel;
    public GameObject m_SortObj;
    
    /// <summary>
    /// Bonus percent shown next to the chance, copied from the target's m_MinLevelupRate and not
    /// from the material.
    /// </summary>
    private int m_EnchantFailBonusPercentValue;
    /// <summary>
    /// Gold cost of the next enhance, set in SetSelectOopartsEnchantInfo from the price table and
    /// compared with the user's gold in OnEnchantClick.
    /// </summary>
    private int m_EnchantPriceCnt;

    private void Start()
    {
        // Keeps the lobby top menu two depth units below this popup's panel so the popup draws
        // over it; the same call is repeated in OnResume and after each confirm popup so the
        // ordering holds again.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public void OnOopartsEnchantPopupCloseClick()
    {
        // Shared close path, also used by BackButton and by the response handler when the target
        // reaches max level.
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }

    public override void DestroyContents()
    {
        // The returned intent always carries "ooparts_enchant_popup"; "ooparts_enchant" is added
        // only if a successful enhance happened since the flag was last reported.
        var intent = new Dictionary<string, object>();
        intent.Add("ooparts_enchant_popup", true);
        if (isCheckEnChanting)
        {
            isCheckEnChanting = false;
            intent.Add("ooparts_enchant", true);
        }
        IntentReturn = intent;
    }

    public override void OnResume()
    {
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public override void CreateContents()
    {
        // Acts only when the intent holds a non-null DataUI_Ooparts under
        // "data_ui_ooparts_enchant". Intent is set to null afterwards so the same data is not read
        // twice.
        if (Intent != null)
        {
            if (Intent.ContainsKey("data_ui_ooparts_enchant"))
            {
                var dataUiOoparts = (DataUI_Ooparts)Intent["data_ui_ooparts_enchant"];
                if (dataUiOoparts != null)
                {
                    // A fresh object is filled with the six needed fields so the response handler
                    // can overwrite level and ids without touching the caller's instance.
                    m_DataUI_Ooparts = new DataUI_Ooparts();
                    m_DataUI_Ooparts.m_SlotIdx = dataUiOoparts.m_SlotIdx;
                    m_DataUI_Ooparts.m_UserOpartIdx = dataUiOoparts.m_UserOpartIdx;
                    m_DataUI_Ooparts.m_OpartIdx = dataUiOoparts.m_OpartIdx;
                    m_DataUI_Ooparts.m_Used = dataUiOoparts.m_Used;
                    m_DataUI_Ooparts.m_Level = dataUiOoparts.m_Level;
                    m_DataUI_Ooparts.m_MinLevelupRate = dataUiOoparts.m_MinLevelupRate;
                    // Order matters here: the reset clears the material and disables the button
                    // first, then the target is drawn, and only then is the list built, which
                    // needs m_DataUI_Ooparts to exclude the target itself.
                    ResetOopartsEnchant();
                    SetSelectOopartsEnchantInfo();
                    // For the four known sort types the matching click handler also sets the sort
                    // label and marker position; each of these resets and rebuilds the list
                    // itself. The call after the switch rebuilds again with the same stored type,
                    // which also covers values that fall to the default case.
                    switch (LobbySceneController.Instance.m_OopartsSortType)
                    {
                        case LobbySceneController.OopartsSortType.GradeUp:
                            OnClickOopartsListUpGradeUp();
                            break;
                        case LobbySceneController.OopartsSortType.GradeDown:
                            OnClickOopartsListUpGradeDown();
                            break;
                        case LobbySceneController.OopartsSortType.LevelUp:
                            OnClickOopartsListUpLevelUp();
                            break;
                        case LobbySceneController.OopartsSortType.LevelDown:
                            OnClickOopartsListUpLevelDown();
                            break;
                        default:
                            break;
                    }
                    SetOopartsEnchantSortList(LobbySceneController.Instance.m_OopartsSortType);
                }
            }
            Intent = null;
        }

        // 처음 팝업이 생성될 때는 백 키 활성화로 설정
        AllowBackKey = true;

        // Sends the popup-opened analytics event each time contents are created with or without
        // intent data.
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.OpartsEnchantPopUp();
    }

    /// <summary>
    /// Returns the material side to its empty state: next-level preview and material slot hidden,
    /// prompt text shown, gold icon on, cash icon off, button disabled, chance "-" and bonus "+0%".
    /// It does not clear the highlighted list cell; callers handle that.
    /// </summary>
    void ResetOopartsEnchant()
    {
        m_SelectNextOopartsObj.SetActive(false);
        m_SelectEnchantOoparts.SetActive(false);
        m_SelectEnchantText.gameObject.SetActive(true);
        m_EnchantGold.gameObject.SetActive(true);
        m_EnchantCash.gameObject.SetActive(false);
        m_EnchantButton.isEnabled = false;
        m_DataUI_Ooparts_Select = null;
        m_EnchantProbValue.text = "-";
        m_EnchantBonusValue.text = "+0%";
    }

    /// <summary>
    /// Builds the max-enhance line: the grade name wrapped in an NGUI color tag of the grade color,
    /// formatted into string 318 together with MaxEnhance. SetSelectOopartsEnchantInfo builds the
    /// same text inline.
    /// </summary>
    void SetEnchantLimitInfo()
    {
        if (m_DataUI_Ooparts != null)
        {
            var opartsIdx = m_DataUI_Ooparts.m_OpartIdx;
            var opartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIdx);
            if (opartsInfo != null)
            {
                var growupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsInfo.grade);
                if (growupInfo != null)
                {
                    // ToHtmlStringRGBA returns eight hex digits without a leading '#', which fits
                    // NGUI's [RRGGBBAA] tag; "[-]" closes it.
                    var colorHexStr = ColorUtility.ToHtmlStringRGBA(ComUtils.OopartsGradeColorConverter(opartsInfo.grade));
                    var strGrade = "[" + colorHexStr + "]" + SingletonGO<TableMGR>.Instance.OopartsGradeConverter(opartsInfo.grade) + "[-]";
                    m_EnchantLimitInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 318), strGrade, growupInfo.MaxEnhance.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Draws the target's current state and its one-level-higher preview from m_DataUI_Ooparts, and
    /// also sets the price, limit text and both skill texts. Level 0 or below shows no "+" prefix;
    /// for level 3 the current side shows "+3" and the preview "+4".
    /// </summary>
    void SetSelectOopartsEnchantInfo()
    {
        if (m_DataUI_Ooparts != null)
        {
            var opartsIdx = m_DataUI_Ooparts.m_OpartIdx;
            var opartsLevel = m_DataUI_Ooparts.m_Level;
            string levelStr = string.Empty;
            if (opartsLevel <= 0)
            {
                levelStr = string.Empty;
            }
            else
            {
                levelStr = "+" + opartsLevel.ToString();
            }

            // Both name labels start with a color tag and the level prefix; the table name and the
            // closing "[-]" are appended only after the table lookup succeeds, otherwise the
            // labels keep just the prefix.
            m_SelectOopartsName.text = "[659FFFFF]" + levelStr + " ";
            m_SelectNextOopartsName.text = "[659FFFFF]" + "+" + (opartsLevel + 1).ToString() + " ";
            m_SelectNextOopartsLevel.text = "+" + (opartsLevel + 1).ToString();

            if (opartsLevel <= 0)
            {
                m_SelectOopartsLevel.text = string.Empty;
            }
            else
            {
                m_SelectOopartsLevel.text = "+" + opartsLevel.ToString();
            }

            var opartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIdx);
            if (opartsInfo != null)
            {
                if (opartsInfo.Type == 2) // 콜라보 오파츠 타입 체크
                {
                    m_SelectOopartsType.gameObject.SetActive(true);
                    m_SelectNextOopartsType.gameObject.SetActive(true);
                }
                else
                {
                    m_SelectOopartsType.gameObject.SetActive(false);
                    m_SelectNextOopartsType.gameObject.SetActive(false);
                }
                m_SelectOopartsName.text = m_SelectOopartsName.text + SingletonGO<StrMGR>.Instance.GetString(opartsInfo.NameStrIdx) + "[-]";
                m_SelectNextOopartsName.text = m_SelectNextOopartsName.text + SingletonGO<StrMGR>.Instance.GetString(opartsInfo.NameStrIdx) + "[-]";
                m_SelectOopartsGrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();
                m_SelectOopartsSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();
                m_SelectOopartsSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();

                m_SelectNextOopartsGrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();
                m_SelectNextOopartsSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();
                m_SelectNextOopartsSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();

                var growupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsInfo.grade);
                if (growupInfo != null)
                {
                    // The preview level is drawn in the grade color once it reaches the cap. For
                    // example, with MaxEnhance 10 and level 9 the preview is 10, so it is colored;
                    // at level 8 it stays white.
                    if (growupInfo.MaxEnhance <= (opartsLevel + 1))
                    {
                        m_SelectNextOopartsLevel.color = ComUtils.OopartsGradeColorConverter(opartsInfo.grade);
                    }
                    else
                    {
                        m_SelectNextOopartsLevel.color = Color.white;
                    }
                }

                var priceInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsEnhancePriceInfoByGrade(opartsInfo.grade);
                if (priceInfo != null)
                {
                    // The cost of going from level L to L+1 is Plus[L]; levels 0 and below share
                    // Plus[0]. For example, a target at +2 costs Plus[2], and that value is also
                    // stored for the gold check.
                    if (opartsLevel <= 0)
                    {
                        m_EnchantPrice.text = ComUtils.GetComma(priceInfo.Plus[0]);
                        m_EnchantPriceCnt = priceInfo.Plus[0];
                    }
                    else
                    {
                        m_EnchantPrice.text = ComUtils.GetComma(priceInfo.Plus[opartsLevel]);
                        m_EnchantPriceCnt = priceInfo.Plus[opartsLevel];
                    }
                }

                var resource = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(opartsInfo.ResIdx);
                if (resource != null)
                {
                    m_SelectOopartsIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(resource.IconSpriteName);
                    m_SelectNextOopartsIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(resource.IconSpriteName);
                }
                                
                var growupInfo2 = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsInfo.grade);
                if (growupInfo2 != null)
                {
                    var colorHexStr = ColorUtility.ToHtmlStringRGBA(ComUtils.OopartsGradeColorConverter(opartsInfo.grade));
                    var strGrade = "[" + colorHexStr + "]" + SingletonGO<TableMGR>.Instance.OopartsGradeConverter(opartsInfo.grade) + "[-]";
                    m_EnchantLimitInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 318), strGrade, growupInfo2.MaxEnhance.ToString());

                    // Only the first entry of the table's Skill array is used for both skill
                    // texts.
                    var infoData = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(opartsInfo.Skill[0]);
                    if (infoData != null)
                    {
                        // The gap passed in is how many levels the target is below the cap, so
                        // parameters shrink by that many steps. With MaxEnhance 10 and level 3 the
                        // current text uses a gap of 7 and the preview uses 6.
                        m_SelectOopartsSkillInfo.text = SingletonGO<StrMGR>.Instance.GetString(infoData.ConditionStrIdx) + " " + "[9BC1FFFF]" + SetOopartsSkillText(infoData, growupInfo2.MaxEnhance - opartsLevel) + "[-]";
                        if (infoData.SProbANum > 0)
                        {
                            // Stepped chance equals Sprob minus gap times SProbANum. For example,
                            // Sprob 50, SProbANum 2 and gap 7 give 36, and the preview with gap 6
                            // gives 38. This form is appended without a line break; the fixed
                            // Sprob form starts a new line.
                            int enhanceProb = infoData.Sprob - ((growupInfo2.MaxEnhance - opartsLevel) * infoData.SProbANum);
                            m_SelectOopartsSkillInfo.text += "[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), enhanceProb) + "[-]";
                        }
                        else if (infoData.Sprob < 100)
                        {
                            m_SelectOopartsSkillInfo.text += "\n[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), infoData.Sprob) + "[-]";
                        }

                        m_SelectNextOopartsSkillInfo.text = SingletonGO<StrMGR>.Instance.GetString(infoData.ConditionStrIdx) + " " + "[9BC1FFFF]" + SetOopartsSkillText(infoData, growupInfo2.MaxEnhance - opartsLevel - 1) + "[-]";
                        if (infoData.SProbANum > 0)
                        {
                            int enhanceProb = infoData.Sprob - ((growupInfo2.MaxEnhance - opartsLevel - 1) * infoData.SProbANum);
                            m_SelectNextOopartsSkillInfo.text += "[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), enhanceProb) + "[-]";
                        }
                        else if (infoData.Sprob < 100)
                        {
                            m_SelectNextOopartsSkillInfo.text += "\n[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), infoData.Sprob) + "[-]";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the action text for a skill: each of up to three base values in Aparam is lowered by
    /// levelGab times its per-level step in aNumP, and the count of format arguments follows how
    /// many base values are set.
    /// </summary>
    string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
    {
        var strChange = string.Empty;
        var paramValue1 = oopartsSkillInfo.Aparam[0];
        var paramValue2 = oopartsSkillInfo.Aparam[1];
        var paramValue3 = oopartsSkillInfo.Aparam[2];
        int pparam1 = oopartsSkillInfo.aNumP[0];
        int pparam2 = oopartsSkillInfo.aNumP[1];
        int pparam3 = oopartsSkillInfo.aNumP[2];

        int param1Value = paramValue1;
        int param2Value = paramValue2;
        int param3Value = paramValue3;

        // A step of -1 leaves the base value unscaled. For example, base 30 with step 2 and gap 5
        // gives 20, while step -1 keeps 30.
        if (pparam1 != -1)
        {
            param1Value = paramValue1 - (levelGab * pparam1);
        }
        if (pparam2 != -1)
        {
            param2Value = paramValue2 - (levelGab * pparam2);
        }
        if (pparam3 != -1)
        {
            param3Value = paramValue3 - (levelGab * pparam3);
        }

        // The first base value equal to -1 decides the argument count: Aparam[0] gives none,
        // Aparam[1] one, Aparam[2] two, otherwise three. The checks use the unscaled values, so
        // scaling never changes the count, and the four branches cover every combination.
        if (paramValue1 == -1)
        {
            strChange = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
        }
        else if (paramValue1 != -1 && paramValue2 == -1)
        {
            strChange = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param1Value);
        }
        else if (paramValue2 != -1 && paramValue3 == -1)
        {
            strChange = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param1Value, param2Value);
        }
        else if (paramValue3 != -1)
        {
            strChange = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param1Value, param2Value, param3Value);
        }

        return strChange;
    }

    /// <summary>
    /// Drops the material and redraws the target alone; the caller has already un-highlighted the
    /// list cell.
    /// </summary>
    void SetSelectCancel()
    {
        ResetOopartsEnchant();
        SetSelectOopartsEnchantInfo();
    }

    /// <summary>
    /// Shows the chosen material and computes the displayed success chance. Passing null only
    /// clears the stored material and leaves the panel unchanged.
    /// </summary>
    public void SetSelectEnchantOoparts(DataUI_Ooparts dataUIOoparts)
    {
        m_DataUI_Ooparts_Select = dataUIOoparts;
        if (m_DataUI_Ooparts_Select != null)
        {
            m_SelectNextOopartsObj.SetActive(true);
            m_SelectEnchantOoparts.SetActive(true);
            m_SelectEnchantText.gameObject.SetActive(false);
            var opartsIdx = m_DataUI_Ooparts_Select.m_OpartIdx;
            var opartsLevel = m_DataUI_Ooparts_Select.m_Level;
            if (opartsLevel <= 0)
            {
                m_SelectEnchantsOopartsLevel.text = string.Empty;
            }
            else
            {
                m_SelectEnchantsOopartsLevel.text = "+" + opartsLevel.ToString();
            }

            var opartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIdx);
            if (opartsInfo != null)
            {
                if (opartsInfo.Type == 2) // 콜라보 오파츠 타입 체크
                {
                    m_SelectEnchantsOopartsType.gameObject.SetActive(true);
                }
                else
                {
                    m_SelectEnchantsOopartsType.gameObject.SetActive(false);
                }

                m_SelectEnchantsOopartsGrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();
                m_SelectEnchantsSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();
                m_SelectEnchantsSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsInfo.grade).ToLower();

                var resource = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(opartsInfo.ResIdx);
                if (resource != null)
                {
                    m_SelectEnchantsOopartsIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(resource.IconSpriteName);
                }

                var growupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsInfo.grade);
                if (growupInfo != null)
                {
                    // The material's level label uses the grade color when the material itself is
                    // at its own cap.
                    if (growupInfo.MaxEnhance <= opartsLevel)
                    {
                        m_SelectEnchantsOopartsLevel.color = ComUtils.OopartsGradeColorConverter(opartsInfo.grade);
                    }
                    else
                    {
                        m_SelectEnchantsOopartsLevel.color = Color.white;
                    }
                }

                // The chance table row is picked by the target's grade, and the column by the
                // material's grade. C through SSS are listed in order and read at grade minus 1,
                // so grade 1 reads MatC and grade 6 reads MatSSS.
                var oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts.m_OpartIdx);
                if (oopartsInfo != null)
                {
                    var probData = SingletonGO<TableMGR>.Instance.GetCharOopartsEnhanceProbInfoInfoByGrade(oopartsInfo.grade);
                    if (probData != null)
                    {
                        var probList = new List<int>();
                        probList.Add(probData.MatC);
                        probList.Add(probData.MatB);
                        probList.Add(probData.MatA);
                        probList.Add(probData.MatS);
                        probList.Add(probData.MatSS);
                        probList.Add(probData.MatSSS);
                        var enchtGrade = opartsInfo.grade;
                        // Material grades at or above the system limit are clamped to that limit
                        // before indexing, so higher grades reuse the limit's column.
                        if (enchtGrade >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetOopartsGradeLimit.val)
                        {
                            enchtGrade = SingletonGO<TableMGR>.Instance.SystemInfoData.GetOopartsGradeLimit.val;
                        }
                        // Each target level multiplies the chance by 0.9, and the table value is
                        // divided by 100. For example, a table value of 5000 with the target at
                        // level 2 gives 5000 × 0.81 / 100 = 40.5.
                        var ebchtPoint = (probList[enchtGrade - 1] * (Mathf.Pow(0.9f, m_DataUI_Ooparts.m_Level))) / 100;

                        var totalEbchtPoint = ebchtPoint;
                        if (m_DataUI_Ooparts_Select.m_Type == 3) // 경험치 타입일 시 강화 확률 보정
                        {
                            // Continuing the example, 40.5 × 1.5 = 60.75; the result is then
                            // capped at 100.
                            totalEbchtPoint = totalEbchtPoint * 1.5f;
                        }

                        if (totalEbchtPoint > 100)
                        {
                            totalEbchtPoint = 100;
                        }
                        m_EnchantFailBonusPercentValue = m_DataUI_Ooparts.m_MinLevelupRate;
                        // The int cast truncates toward zero, so 60.75 is shown as 60.
                        m_EnchantProbValue.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 138), ((int)totalEbchtPoint).ToString());
                        m_EnchantBonusValue.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 138), m_EnchantFailBonusPercentValue.ToString());

                        m_EnchantProbText.gameObject.SetActive(true);
                        m_EnchantProbValue.gameObject.SetActive(true);
                    }
                }
            }
            // The button is enabled whenever a material is set, even if one of the table lookups
            // above found nothing.
            m_EnchantButton.isEnabled = true;
        }
    }

    /// <summary>
    /// Needs both a target and a material. If the user has less gold than m_EnchantPriceCnt, which
    /// was computed for the target's current level, a confirm popup is shown; otherwise the request
    /// goes out with the target id, the material id and the target's stored grade.
    /// </summary>
    public void OnEnchantClick()
    {
        if (m_DataUI_Ooparts != null && m_DataUI_Ooparts_Select != null)
        {
            // 강화비용이 부족할 시 상점으로 이동 팝업 생성
            if (SingletonGO<UserAccount>.Instance.UserInfo.Gold < m_EnchantPriceCnt)
            {
                UI_CommonPopup.DelOk delOk = () =>
                {
                    // Opens the gold shop with the "gold" category only if that shop view is not
                    // already the top view, so a second copy is not stacked.
                    if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(dalmeTra.BlueMarbleM.Client.UI.LobbyUI_ShopMenu_GoldItem))
                    { // 코인 탭으로 이동
                        var reservInfo = new Dictionary<string, object>();
                        reservInfo.Add("category", "gold");
                        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter, reservInfo);
                    }
                };
                UI_CommonPopup.DelCancel delCancel = () =>
                {
                };
                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 56), delOk, delCancel);
                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
            }
            else
            {   // 강화비용이 충분할 시 서버통신
                // The server result comes back through ResponseUserOpartsEnchant, which reads both
                // m_DataUI_Ooparts and m_DataUI_Ooparts_Select.
                WebRequest.UserOpartsEnchant(m_DataUI_Ooparts.m_UserOpartIdx, m_DataUI_Ooparts_Select.m_UserOpartIdx,
                                             m_DataUI_Ooparts.m_Grade, // 각인시 필요한 값
                                             ResponseUserOpartsEnchant);
            }
        }
    }

    /// <summary>
    /// Handles the enhance result. On success it clears the list highlight, sets the return flag,
    /// copies the server record into the target and either redraws or, at max, only renames. On
    /// failure without an updated list it shows the server message. Otherwise it redraws and builds
    /// the fail text. When the server sent an updated list, the result popup is opened at the end.
    /// </summary>
    void ResponseUserOpartsEnchant(WebResponse.ResponseData response)
    {
        // Logged before any fields are overwritten, so analytics receives the levels from before
        // the enhance.
        UnityHelper.MonoSingleton<AnalyticsManager>.Instance.OpartsEnchantResult(response.Success,
            m_DataUI_Ooparts.m_OpartIdx, m_DataUI_Ooparts.m_Level,
            m_DataUI_Ooparts_Select.m_OpartIdx, m_DataUI_Ooparts_Select.m_Level);

        var webInfo = WebResponseUserOpartsEnchant.Create(response);

        string skillText = string.Empty;
        // This row, looked up by the old OpartIdx, supplies the grade, name and cap for the rest
        // of the method even after m_OpartIdx is replaced.
        var opartsData = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts.m_OpartIdx); // 강화시 보정 참조 하기 때문에 강화전 정보 참조.

        // 업데이트를 위해 강화 전 정보 가지고 있기 !!!
        var currentInfo = new DataUI_Ooparts();
        // Snapshot of level, id and grade taken before the update, passed to the result popup as
        // "currentinfo" for before/after display.
        currentInfo.m_Level = m_DataUI_Ooparts.m_Level;
        currentInfo.m_OpartIdx = m_DataUI_Ooparts.m_OpartIdx;
        currentInfo.m_Grade = opartsData.grade;

        // 팝업 생성에 필요한 UI.Data 제작
        var popupIntent = new Dictionary<string, object>();
        popupIntent.Add("ooparts_enchant_result_popup", true);
        popupIntent.Add("isresult", response.Success);
        popupIntent.Add("currentinfo", currentInfo);

        if (response.Success)
        {
            m_OopartsEnchantListSelectGameObject = null;
            isCheckEnChanting = true;

            m_DataUI_Ooparts.m_Grade = opartsData.grade; // 팝업 결과 텍스트 변경을 위해 강화 전 등급 가지고 있기

            skillText = m_SelectNextOopartsSkillInfo.text;
            // The preview text describes the level just reached, so it is read before any redraw
            // replaces it.
            popupIntent.Add("skillinfo", m_SelectNextOopartsSkillInfo.text);

            var updatedOopart = webInfo.oparts.updated[0];
            if (updatedOopart != null)
            {
                if (m_DataUI_Ooparts != null)
                {
                    m_DataUI_Ooparts.m_UserOpartIdx = updatedOopart.UserOpartIdx; // 획득
                    m_DataUI_Ooparts.m_OpartIdx = updatedOopart.OpartIdx;         // 획득
                    m_DataUI_Ooparts.m_Used = updatedOopart.Used;                 // 획득
                    m_DataUI_Ooparts.m_Level = updatedOopart.Level;               // 획득
                    m_DataUI_Ooparts.m_MinLevelupRate = updatedOopart.MinLevelupRate;

                    if (opartsData != null)
                    {
                        var growupInfo3 = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsData.grade);
                        if (growupInfo3 != null)
                        {
                            // At the cap the panel is not redrawn, because the popup closes at the
                            // end of this method; only the name label gets the new level. For
                            // example, with MaxEnhance 10 the new level is 10.
                            if (growupInfo3.MaxEnhance <= m_DataUI_Ooparts.m_Level)
                            {
                                m_SelectOopartsName.text = "+" + updatedOopart.Level.ToString() + " ";
                                m_SelectOopartsName.text = m_SelectOopartsName.text + "[659FFFFF]" + SingletonGO<StrMGR>.Instance.GetString(opartsData.NameStrIdx) + "[-]";
                            }
                            else
                            {
                                // Below the cap the material is cleared, the target is redrawn
                                // with its new level, price and preview, and the list is rebuilt
                                // from the current inventory.
                                ResetOopartsEnchant();
                                SetSelectOopartsEnchantInfo();
                                SetOopartsEnchantSortList(LobbySceneController.Instance.m_OopartsSortType);
                            }
                        }
                    }
                }
                // "resultinfo" holds the same object as m_DataUI_Ooparts, not a copy.
                popupIntent.Add("resultinfo", m_DataUI_Ooparts);
                popupIntent.Add("faillinfo", string.Empty);
            }
        }
        else
        {
            // Without an updated list only a message box with the server's text is shown; the
            // result popup is skipped because the final block requires that list.
            if (webInfo.oparts.updated == null) // 체크하지 말아야 할 경우
            {
                UI_CommonPopup.DelOk delOk = () =>
                {
                };
                // 리스폰스 받은 메세지 사용하기
                var strResponse = response.ResponseMessage;
                SingletonGO<ViewControllerMGR>.Instance.NotifyMessageBox(strResponse, delOk);
            }
            else
            {
                // The current skill text is read before the redraw below replaces the panel.
                popupIntent.Add("skillinfo", m_SelectOopartsSkillInfo.text);

                var updatedOopart = webInfo.oparts.updated[0];
                ResetOopartsEnchant();
                SetSelectOopartsEnchantInfo();
                SetOopartsEnchantSortList(LobbySceneController.Instance.m_OopartsSortType);
                // The new rate is stored after the redraw, so the bonus label reads "+0%" from the
                // reset until a material is chosen again; SetSelectEnchantOoparts then shows the
                // new rate.
                m_DataUI_Ooparts.m_MinLevelupRate = updatedOopart.MinLevelupRate;

                m_EnchantFailBonusPercentValue = m_DataUI_Ooparts.m_MinLevelupRate;	//기존 스트링에 정확한 값을 대입시켜준다.
                // String 319 is formatted with the new bonus percent and sent to the popup as
                // "faillinfo".
                skillText = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 319), m_EnchantFailBonusPercentValue.ToString());

                popupIntent.Add("faillinfo", skillText);
                popupIntent.Add("resultinfo", m_DataUI_Ooparts);
            }
        }
        // The result popup is opened whenever the server returned an updated list, on success or
        // on failure.
        if (webInfo.oparts.updated != null)
        {
            var growupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsData.grade);
            if (opartsData != null)
            {
                UI_CommonPopup.DelOk delOk = () =>
                {
                };

                var oopartsLevel = m_DataUI_Ooparts.m_Level;
                // "ismax" is true when the updated level is at or above the cap; in that case this
                // popup is closed before the result popup is loaded.
                if (oopartsLevel < growupInfo.MaxEnhance)
                {
                    popupIntent.Add("ismax", false);
                }
                else
                {
                    popupIntent.Add("ismax", true);
                    OnOopartsEnchantPopupCloseClick(); // 오파츠 만강일 시 강화 창 닫기
                }
                SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_ooparts_enchant_result_popup)", GameCommon.m_UiCenter, popupIntent);
            }
        }
    }

    /// <summary>
    /// oopartsSortType == 정렬 방식 <for select btn/> default == GradeDown
    /// </summary>
    /// <param name="oopartsSortType"></param>
    void SetOopartsEnchantSortList(LobbySceneController.OopartsSortType oopartsSortType = LobbySceneController.OopartsSortType.GradeDown)
    {
        // Hides the sort dropdown and rebuilds the working list from the inventory. The sort type
        // is written to LobbySceneController before recoloring and sorting, so
        // OopartsListUpTextColor reads it back and the next opening starts with it.
        m_OopartListUpObj.SetActive(false);
        m_UserOopartsList = new List<Oopart>(SingletonGO<UserAccount>.Instance.OopartsInven.Slot);

        for (int i = 0; i < m_UserOopartsList.Count; i++)
        {
            var opartsData = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_UserOopartsList[i].OpartIdx);
            if (opartsData.Type == 5)
            {
                // Decrementing i rechecks the element that shifted into the removed slot. For
                // example, in [a, b, c] with a and b both type 5, removing a moves b to index 0
                // and the loop visits index 0 again.
                m_UserOopartsList.RemoveAt(i);
                i--;
            }
        }

        LobbySceneController.Instance.m_OopartsSortType = oopartsSortType;
        OopartsListUpTextColor();

        m_UserOopartsList.Sort(ComUtils.OopartsSortCallBack); // types -> GradeUpDown

        SetOopartsEnchantList();
    }

    /// <summary>
    /// All four option labels are reset to white, and then only the stored type is highlighted. Any
    /// value outside the four cases highlights the GradeUp label.
    /// </summary>
    void OopartsListUpTextColor()
    {
        m_OopartsListUpGradeUp.gradientBottom = Color.white;
        m_OopartsListUpGradeDown.gradientBottom = Color.white;
        m_OopartsListUpLevelUp.gradientBottom = Color.white;
        m_OopartsListUpLevelDown.gradientBottom = Color.white;

        switch (LobbySceneController.Instance.m_OopartsSortType)
        {
            case LobbySceneController.OopartsSortType.GradeUp:
                m_OopartsListUpGradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;
            case LobbySceneController.OopartsSortType.GradeDown:
                m_OopartsListUpGradeDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;
            case LobbySceneController.OopartsSortType.LevelUp:
                m_OopartsListUpLevelUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;
            case LobbySceneController.OopartsSortType.LevelDown:
                m_OopartsListUpLevelDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;
            default:
                m_OopartsListUpGradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
                break;
        }
    }

    /// <summary>
    /// Builds the list of shown ooparts, leaving out entries with Used equal to 2, any oopart found
    /// in any deck's UserOparts, and the target itself. axisCnt always equals the count of shown
    /// entries; zero shows the empty label instead of cells.
    /// </summary>
    void SetOopartsEnchantList()
    {
        DeckInventory deckInventory = SingletonGO<UserAccount>.Instance.m_DeckInventory;
        List<CUserDeck> userDeckList = deckInventory.Slot.ConvertAll(item => (CUserDeck)item);

        List<Oopart> showUserOopartsList = new List<Oopart>();
        var axisCnt = 0;
        for (int n = 0; n < m_UserOopartsList.Count; n++)
        {
            var userOopartsSlotIdx = m_UserOopartsList[n].SlotIdx;
            var userOopartsIdx = m_UserOopartsList[n].UserOpartIdx;
            var opartsIdx = m_UserOopartsList[n].OpartIdx;
            var wearType = m_UserOopartsList[n].Used;
            var opartsLevel = m_UserOopartsList[n].Level;

            if (wearType != 2) // 장착하지 않은 오파츠
            {
                bool isShow = true;
                // The scan over all decks stops at the first match, since one hit is enough to
                // hide the entry.
                for (int i = 0; i < userDeckList.Count; i++)
                {
                    var unit = userDeckList[i].UserOparts;
                    for (int userUnitNum = 0; userUnitNum < unit.Length; userUnitNum++)
                    {
                        var userUnitUserOpartsIdx = unit[userUnitNum].UserOpartIdx;
                        if (userUnitUserOpartsIdx == userOopartsIdx) // 2 중으로 장착되있는 오파츠 제거
                        {
                            isShow = false;
                            break;
                        }
                    }
                    if (!isShow)
                    {
                        break;
                    }
                }
                if (isShow)
                {
                    // The target is hidden so it cannot be chosen as its own material.
                    if (userOopartsIdx == m_DataUI_Ooparts.m_UserOpartIdx) // 자신은  비활성
                    {
                        isShow = false;
                    }
                }
                if (isShow)
                {
                    axisCnt++;
                    showUserOopartsList.Add(m_UserOopartsList[n]);
                }
            }
        }

        if (axisCnt <= 0)
        {
            m_UIListScroll.Init(0, true);
            m_OopartsListEmptyLabel.gameObject.SetActive(true);
        }
        else
        {
            // The old callback is cleared so the one assigned below, which captures this call's
            // showUserOopartsList, is the one used; each rebuild replaces the previous closure.
            m_UIListScroll.onInitializeItem = null;
            // Called for each visible recycled cell, with seq indexing into showUserOopartsList.
            // Cells are reused, so every marker, label and color is reset before being set for the
            // current entry.
            UIRecycleListScroll.OnInitializeItem onInitializeItem = (UIItemDisplayInfo go, int seq) =>
            {
                var userOopartsSlotIdx = showUserOopartsList[seq].SlotIdx;
                var userOopartsIdx = showUserOopartsList[seq].UserOpartIdx;
                var opartsIdx = showUserOopartsList[seq].OpartIdx;
                var wearType = showUserOopartsList[seq].Used;
                var opartsLevel = showUserOopartsList[seq].Level;

                go.Index = seq;

                go.spriteSelect.gameObject.SetActive(false); // 오파츠 클릭 시 선택 유무 확인
                go.spriteNew.gameObject.SetActive(false);
                go.levelLabel.color = Color.white; // 만강 세이브 Sort 시 다른 데이터로 인지해 색이 변했을 시 해당 세이브 초기화
                go.spriteNew.gameObject.SetActive(false);
                go.wearSprite.gameObject.SetActive(false);
                go.wearLabel.text = string.Empty;

                // Used equal to 1 checks the current deck first. DeckIdx is used as a 1-based
                // index, so deck 1 reads userDeckList[0]. A match shows the worn label and takes
                // the deck slot index.
                if (wearType == 1) // 1 == 해당 덱에 장착되어 있는 오파츠 일 경우
                {
                    var curDeckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
                    var unit = userDeckList[curDeckIdx - 1].UserOparts;
                    if (unit != null && unit.Length > 0)
                    {
                        bool isWear = false;

                        for (int userUnitNum = 0; userUnitNum < unit.Length; userUnitNum++)
                        {
                            var userUnitUserOpartsIdx = unit[userUnitNum].UserOpartIdx;
                            var userUnitUserOpartsSlot = unit[userUnitNum].SlotIdx;

                            if (userOopartsIdx == userUnitUserOpartsIdx)
                            {
                                isWear = true;
                                userOopartsSlotIdx = userUnitUserOpartsSlot;
                                break;
                            }
                        }

                        if (isWear)
                        {
                            go.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 96);
                            go.wearLabel.gradientTop = new Color32(248, 209, 28, 255);
                            go.wearLabel.gradientBottom = new Color32(255, 245, 32, 255);
                            go.wearSprite.gameObject.SetActive(true);
                        }
                        else // 장착되어 있지만 다른 덱에 장착 되어 있을 시
                        {
                            // 장착 체크
                            bool isVector = false;
                            // Otherwise the other decks are scanned, and the label is formatted
                            // with the 1-based deck number i + 1.
                            for (int i = 0; i < userDeckList.Count; i++)
                            {
                                var unit1 = userDeckList[i].UserOparts;
                                for (int y = 0; y < unit1.Length; y++)
                                {
                                    var userUnitUserOpartsIdx = unit1[y].UserOpartIdx;
                                    if (userOopartsIdx == userUnitUserOpartsIdx)
                                    {
                                        go.wearLabel.gradientTop = new Color32(14, 210, 19, 255);
                                        go.wearLabel.gradientBottom = new Color32(12, 182, 17, 255);
                                        go.wearLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 97), (i + 1).ToString());
                                        isVector = true;
                                        break;
                                    }
                                    if (isVector)
                                    {
                                        break;
                                    }
                                }
                            }
                            go.wearSprite.gameObject.SetActive(isVector);
                        }
                    }
                }

                var opartsData = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIdx);
                if (opartsData != null)
                {
                    go.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsData.grade).ToLower();
                    go.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsData.grade).ToLower();
                    go.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(opartsData.grade).ToLower();
                    
                    var resource = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(opartsData.ResIdx);
                    if (resource != null)
                    {
                        go.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(resource.IconSpriteName);
                    }

                    // Table type 3 shows the exp label, and type 4 shows the event marker with
                    // either the remaining time or string 133 in gray.
                    if (opartsData.Type == 3)
                    {
                        go.ExpLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        go.ExpLabel.gameObject.SetActive(false);
                    }

                    //콜라보가 아니면 check 하지않고 넘어간다.
                    if (opartsData.Type == 2)
                    {
                        go.CollaboSprite.gameObject.SetActive(true);
                    }
                    else
                    {
                        go.CollaboSprite.gameObject.SetActive(false);
                    }

                    // 이벤트 오파츠 체크
                    if (opartsData.Type == 4)
                    {
                        go.Adventure.gameObject.SetActive(true);
                        go.nameLabel.gameObject.SetActive(true);
                        // A LimitPeriod of zero or less shows the fixed text instead of a time.
                        if (showUserOopartsList[seq].LimitPeriod > 0)
                        {
                            go.nameLabel.text = ComUtils.GetFormatTimeEventLimit(showUserOopartsList[seq].LimitPeriod);
                        }
                        else
                        {
                            go.nameLabel.text = string.Format("[969696FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 133));
                        }
                    }
                    else
                    {
                        go.Adventure.gameObject.SetActive(false);
                        go.nameLabel.gameObject.SetActive(false);
                    }

                    var growupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsData.grade);
                    if (growupInfo != null)
                    {
                        if (growupInfo.MaxEnhance <= opartsLevel)
                        {
                            go.levelLabel.color = ComUtils.OopartsGradeColorConverter(opartsData.grade);
                        }
                        else
                        {
                            go.levelLabel.color = Color.white;
                        }
                    }
                }

                // Level 0 leaves the label empty; positive levels show "+N".
                go.levelLabel.text = string.Empty;
                if(opartsLevel > 0)
                {
                    go.levelLabel.text = "+" + opartsLevel.ToString();
                }

                // 오파츠 리스트에서 오파츠 강화 선택
                if (m_OopartsEnchantListSelectGameObject != null && m_DataUI_Ooparts_Select != null)
                {
                    if (m_DataUI_Ooparts_Select.m_UserOpartIdx == userOopartsIdx)
                    {
                        go.spriteSelect.gameObject.SetActive(true);
                        go.iconTexture.color = Color.gray;
                    }
                    else
                    {
                        go.iconTexture.color = Color.white;
                    }
                }
                else
                {
                    go.iconTexture.color = Color.white;
                }

                // NGUI's EventDelegate binds the handler by method name, so renaming
                // OnOopartsListEnchantObjClick breaks the click binding. The two parameters are
                // filled with this cell and its icon texture.
                EventDelegate eventDelegate = new EventDelegate(this, "OnOopartsListEnchantObjClick");
                eventDelegate.parameters[0] = new EventDelegate.Parameter { obj = go, expectedType = typeof(UIItemDisplayInfo) };
                eventDelegate.parameters[1] = new EventDelegate.Parameter { obj = go.iconTexture, expectedType = typeof(UITexture) };

                //오파츠 클릭 즉시 타겟이 잡히지 않는 이유 OnclickAdd가 아닌 OnclickData가 이미 들어가 있음으로
                //EventDelegate를 직접 넣어주어 이미 리스트 되어 있는 opartData도 제외시켜 준다.
                go.uiEventTrigger.onClick.Clear();

                go.uiEventTrigger.onClick.Add(eventDelegate);

                // The DataUI_Ooparts stored under "data_ooparts" is what the click handler reads
                // back. Its m_SlotIdx may be the deck slot found in the wear scan above.
                UIUserData userData = ComUtils.AddComponent<UIUserData>(go.gameObject);
                DataUI_Ooparts dataUIOoparts = new DataUI_Ooparts();
                dataUIOoparts.m_SlotIdx = userOopartsSlotIdx;
                dataUIOoparts.m_Used = wearType;
                dataUIOoparts.m_UserOpartIdx = userOopartsIdx;
                dataUIOoparts.m_OpartIdx = opartsIdx;
                dataUIOoparts.m_Level = opartsLevel;
                dataUIOoparts.m_Type = opartsData.Type;
                dataUIOoparts.m_LimitPeriod = showUserOopartsList[seq].LimitPeriod;
                userData.SetValue("data_ooparts", dataUIOoparts);
            };
            if (m_UIListScroll.onInitializeItem == null)
            {
                m_UIListScroll.onInitializeItem = onInitializeItem;
            }
            m_UIListScroll.Init(axisCnt, false);
        }
    }

    /// <summary>
    /// Two paths, chosen by whether a cell is already highlighted. Clicking the highlighted
    /// material again deselects it. Choosing a different one, or a first one, asks for confirmation
    /// when its grade is at or above the limit (string 167) or when its level is above 0 (string
    /// 168). The grade check comes first, so a leveled high-grade material shows only 167.
    /// </summary>
    public void OnOopartsListEnchantObjClick(UIItemDisplayInfo obj, UITexture uitexture) // 교체 강화 선택에 이용
    {
        if (m_OopartsEnchantListSelectGameObject != null)
        {
            if (obj != null)
            {
                // 오파츠 강화 진행 시 선택된 오파츠 이름 점멸 방지 체크
                UIUserData prevUserData = m_OopartsEnchantListSelectGameObject.uIUserData; // 인터페이스 UIItemDisplayInfo로부터 UIUserData 받기
                // The previous material is re-read from the highlighted cell's user data,
                // overwriting the field before comparing it with the clicked cell.
                m_DataUI_Ooparts_Select = prevUserData.GetValue("data_ooparts") as DataUI_Ooparts; // UIUserData에 미리 제작해 놓은 DataUI_Ooparts.data_upparts 받기

                UIUserData objUserData = obj.uIUserData; // 인터페이스 UIItemDisplayInfo로부터 UIUserData 받기
                DataUI_Ooparts dataUI_Ooparts_obj = objUserData.GetValue("data_ooparts") as DataUI_Ooparts; // UIUserData에  미리 제작해 놓은 DataUI_Ooparts.data_upparts 받기

                if (m_DataUI_Ooparts_Select != null && dataUI_Ooparts_obj != null)
                {
                    if (m_DataUI_Ooparts_Select.m_UserOpartIdx == dataUI_Ooparts_obj.m_UserOpartIdx)
                    {
                        uitexture.color = Color.white;
                        UISprite sprite = m_OopartsEnchantListSelectGameObject.spriteSelect;
                        sprite.gameObject.SetActive(false);
                        m_OopartsEnchantListSelectGameObject = null;
                        SetSelectCancel();
                    }
                    else
                    {
                        var opartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(dataUI_Ooparts_obj.m_OpartIdx);
                        if (opartInfo != null)
                        {
                            if (opartInfo.grade >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetOopartsGradeLimit.val) // 재료 체크
                            {
                                UI_CommonPopup.DelOk delOk = () =>
                                {
                                    setOopart(uitexture, dataUI_Ooparts_obj, obj);
                                };
                                UI_CommonPopup.DelCancel delCancel = () =>
                                {
                                };
                                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 167), delOk, delCancel);
                                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                            }
                            else if (dataUI_Ooparts_obj.m_Level > 0) // 강화 비용 획득 체크
                            {
                                UI_CommonPopup.DelOk delOk = () =>
                                {
                                    setOopart(uitexture, dataUI_Ooparts_obj, obj);
                                };
                                UI_CommonPopup.DelCancel delCancel = () =>
                                {
                                };
                                SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 168), delOk, delCancel);
                                LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                            }
                            else
                            {
                                setOopart(uitexture, dataUI_Ooparts_obj, obj);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (obj != null)
            {
                UIUserData objUserData = obj.uIUserData; // 인터페이스 UIItemDisplayInfo로부터 UIUserData 받기
                m_DataUI_Ooparts_Select = objUserData.GetValue("data_ooparts") as DataUI_Ooparts; // UIUserData에 미리 제작해 놓은 DataUI_Ooparts.data_upparts 받기

                if (m_DataUI_Ooparts_Select != null)
                {
                    var opartsData = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts_Select.m_OpartIdx);
                    if (opartsData != null)
                    {
                        if (opartsData.grade >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetOopartsGradeLimit.val)
                        {
                            UI_CommonPopup.DelOk delOk = () =>
                            {
                                SetOopartSelectNull(uitexture, obj);
                            };
                            UI_CommonPopup.DelCancel delCancel = () =>
                            {
                            };
                            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 167), delOk, delCancel);
                            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                        }
                        else if (m_DataUI_Ooparts_Select.m_Level > 0)
                        {
                            UI_CommonPopup.DelOk delOk = () =>
                            {
                                SetOopartSelectNull(uitexture, obj);
                            };
                            UI_CommonPopup.DelCancel delCancel = () =>
                            {
                            };
                            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 168), delOk, delCancel);
                            LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
                        }
                        else
                        {
                            SetOopartSelectNull(uitexture, obj);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the highlight from the previous cell to the new one: restores the old icon color and
    /// marker, grays the new icon, records the new cell and then draws the material panel. It needs
    /// a highlighted cell already, which holds on the only path that calls it.
    /// </summary>
    void setOopart(UITexture uitexture, DataUI_Ooparts dataUI_Ooparts_obj, UIItemDisplayInfo obj)
    {
        UISprite defaultSprite = m_OopartsEnchantListSelectGameObject.spriteSelect;
        UITexture defaultTexure = m_OopartsEnchantListSelectGameObject.iconTexture;
        defaultTexure.color = Color.white;
        uitexture.color = Color.gray;
        defaultSprite.gameObject.SetActive(false); // 바뀌기 전 오파츠 선택 표시 비활성화
        m_OopartsEnchantListSelectGameObject = obj;
        UISprite tempSprite = m_OopartsEnchantListSelectGameObject.spriteSelect;
        tempSprite.gameObject.SetActive(true); // 바뀐 오파츠 선택상태 활성화
        SetSelectEnchantOoparts(dataUI_Ooparts_obj);
    }

    /// <summary>
    /// Used for the first selection, when there is no previous cell to restore. It draws the
    /// material stored in m_DataUI_Ooparts_Select at the moment the OK button runs.
    /// </summary>
    void SetOopartSelectNull(UITexture uitexture, UIItemDisplayInfo obj)
    {
        uitexture.color = Color.gray;
        m_OopartsEnchantListSelectGameObject = obj;
        UISprite tempSprite = m_OopartsEnchantListSelectGameObject.spriteSelect;
        tempSprite.gameObject.SetActive(true); // 바뀐 오파츠 선택상태 활성화
        SetSelectEnchantOoparts(m_DataUI_Ooparts_Select);
    }

    /// <summary>
    /// Toggles the sort dropdown; SetOopartsEnchantSortList also hides it after any sort choice.
    /// </summary>
    public void OnClickOopartsListUp()
    {
        if (m_OopartListUpObj.activeSelf)
        {
            m_OopartListUpObj.SetActive(false);
        }
        else
        {
            m_OopartListUpObj.SetActive(true);
        }
    }
    /// <summary>
    /// Each sort handler clears the material, rebuilds the list with its type, sets the sort label
    /// and moves the marker to the chosen option's y while keeping its x.
    /// </summary>
    public void OnClickOopartsListUpGradeUp()
    {
        ResetOopartsEnchant();
        SetOopartsEnchantSortList(LobbySceneController.OopartsSortType.GradeUp);
        m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
        m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUpGradeUp.transform.localPosition.y);
    }
    public void OnClickOopartsListUpGradeDown()
    {
        ResetOopartsEnchant();
        SetOopartsEnchantSortList(LobbySceneController.OopartsSortType.GradeDown);
        m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 61);
        m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUpGradeDown.transform.localPosition.y);
    }
    public void OnClickOopartsListUpLevelUp()
    {
        ResetOopartsEnchant();
        SetOopartsEnchantSortList(LobbySceneController.OopartsSortType.LevelUp);
        m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 64);
        m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUpLevelUp.transform.localPosition.y);
    }
    public void OnClickOopartsListUpLevelDown()
    {
        ResetOopartsEnchant();
        SetOopartsEnchantSortList(LobbySceneController.OopartsSortType.LevelDown);
        m_SortLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 65);
        m_SortObj.transform.localPosition = new Vector2(m_SortObj.transform.localPosition.x, m_OopartsListUpLevelDown.transform.localPosition.y);
    }

    /// <summary>
    /// The back key takes the same path as the close button; CreateContents enables it.
    /// </summary>
    protected override void BackButton()
    {
        OnOopartsEnchantPopupCloseClick();
    }
}
