/*
 * Shows the outcome of a collaboration character upgrade. The pre-upgrade character from
 * current_data_char fills every MaterialList slot and has its model placed under m_CurrentRoot.
 * The upgraded card from result_char has its model placed under m_ResultRoot and drives the
 * labels. CreateContents runs both setups once, guarded by m_first. ShowEnchantResultEffect waits
 * for m_UpgradeAni to stop, plays the result model's happy clip, hides the current model and
 * switches to idle. It then reveals the stat panel, enables closing and calls SetCharacterInfo,
 * which builds stat rows from the upgraded card's level.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using static ComUtils;

using DG.Tweening;

using static dalmeTra.BlueMarbleM.Client.Global;

using UnityEngine;

public sealed class LobbyUI_Collabo_Upgrade_Popup : ViewController
{
    /// <summary>
    /// Widgets for one material slot; Serializable so the slots can be filled in the inspector.
    /// </summary>
    [Serializable]
    public class MaterialInfo
    {
        public UISprite BG;
        public UISprite LineBG;
        public UILabel Name;
        /// <summary>
        /// Receives the grade_ sprite of the pre-upgrade character.
        /// </summary>
        public UISprite Geade;
        public UILabel Level;

        public UITexture CharIcon;
        public UISprite CollaboIcon;
    }

    /// <summary>
    /// Every slot receives identical data from the pre-upgrade character; with zero slots, only the
    /// model step of SetMaterialInfo does anything.
    /// </summary>
    public List<MaterialInfo> MaterialList;

    /// <summary>
    /// Parent for the pre-upgrade model; deactivated after the result model's happy clip.
    /// </summary>
    public Transform    m_CurrentRoot   = null;
    /// <summary>
    /// Parent for the upgraded model, whose Animation drives the reveal sequence.
    /// </summary>
    public Transform    m_ResultRoot    = null;

    /// <summary>
    /// The reveal waits for as long as this animation is playing.
    /// </summary>
    public Animation	m_UpgradeAni    = null;

    public UILabel      m_CharacterName     = null;
    public UISprite     m_CharacterGrade    = null;

    /// <summary>
    /// Disabled in CreateContents and re-enabled only at the end of ShowEnchantResultEffect.
    /// </summary>
    public Collider     m_CloseCol  = null;

    public GameObject   m_StatInfoRoot  = null;

    public UILabel      m_ResultLevel       = null;
    public UISlider     m_ResultLevelValue  = null;

    public UIPanel		m_CharacterStatInfoScrollView   = null;
    public UIGrid       m_CharacterStatInfoGrid         = null;
    public ItemUI_Character_Stat_Info_Ability m_CharacterStatPrefab  = null;

    private CCharCardInfo       m_Chardinfo = null;
    /// <summary>
    /// The upgraded card from the Intent; its CharIdx and Level drive the labels, the result model
    /// and the stat rows.
    /// </summary>
    private UserCharCard        m_ResultChar= null;
    /// <summary>
    /// The pre-upgrade character shown in the material slots and under m_CurrentRoot.
    /// </summary>
    private Data_Character		m_Data_Character  = null;

    /// <summary>
    /// Set after the first setup so that repeated CreateContents calls do not instantiate models or
    /// rows again.
    /// </summary>
    private bool                m_first     = false;

    private void Start()  {
        m_StatInfoRoot.SetActive(false);
        // Places the lobby top menu two depth steps below this popup's root panel.
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public void OnClickCloseViewController()    {
         SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }

    /// <summary>
    /// Sets no IntentReturn when the popup is torn down.
    /// </summary>
    public override void DestroyContents()  {
    }

    public override void CreateContents()   {
        m_CloseCol.enabled = false;

        if (Intent != null) {
            // Without the collabo_upgrade_popup key the two fields keep their earlier values, yet
            // the setup below still reads them.
            if (Intent.ContainsKey("collabo_upgrade_popup"))   {
                m_Data_Character    = (Data_Character)Intent["current_data_char"];
                m_ResultChar        = (UserCharCard)Intent["result_char"];
            }

            // SetUpGradeResultInfo runs first, so its coroutine is already waiting on m_UpgradeAni
            // when the material slots and the current model are built in this same call.
            if (!m_first) {
                SetUpGradeResultInfo();
                SetMaterialInfo();
                m_first = true;
            }
        }
    }

    public void SetMaterialInfo() {
        // Card, name and resource rows all come from the pre-upgrade character's index: ResIdx
        // selects the name entry and CardIdx the model entry.
        CCharCardInfo   card        = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx, true);
        CCharInfo       info        = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(card.ResIdx);
        CResCharCardInfo resChar    = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(card.CardIdx);

        // The icon string is found through the card's costume, using its CostumeResIdx, equip
        // grade and equip type plus the card's own grade, with both grades cast to GradeIdx.
        CostumeDataInfo swap        = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(card.CostumeIdx);
        string costumeResIcon       = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(swap.CostumeResIdx, (dalmeTra.BlueMarbleM.Client.Global.GradeIdx)swap.EquipGrade, swap.EquipType, (dalmeTra.BlueMarbleM.Client.Global.GradeIdx)card.Grade);

        for (int i = 0; i < MaterialList.Count; i++)  {
            // Background, frame and grade sprites share the lower-cased grade text, so a converter
            // result of "A" gives img_character_bg_grade_a.
            MaterialList[i].BG.spriteName       = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_Data_Character.m_grade).ToLower();
            MaterialList[i].LineBG.spriteName   = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_Data_Character.m_grade).ToLower();
            MaterialList[i].Name.text           = SingletonGO<StrMGR>.Instance.GetString(info.CharNameStrIdx);
            MaterialList[i].Name.color          = Color.yellow;
            MaterialList[i].Geade.spriteName    = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_Data_Character.m_grade).ToLower();
            // Only the number is shown here, while the result label adds the Lv. prefix.
            MaterialList[i].Level.text          = string.Format("{0}", m_Data_Character.m_Level);
            // The icon texture is assigned straight from the return value, with no callback.
            MaterialList[i].CharIcon.mainTexture= AssetBundles.GetCharacterIcon(costumeResIcon);

            // Collabo index values other than the three listed leave the slot's collabo sprite
            // unchanged.
            switch (m_Data_Character.m_CollaboIdx) {
                case H_SHOP_COLLABO.COLLABO_MUDO:
                        MaterialList[i].CollaboIcon.spriteName   = "icon_collabo_character_mudo";
                    break;

                case H_SHOP_COLLABO.COLLABO_YULGANG:
                        MaterialList[i].CollaboIcon.spriteName   = "icon_collabo_yulgang_s";
                    break;

                case H_SHOP_COLLABO.COLLABO_RAPPER:
                        MaterialList[i].CollaboIcon.spriteName   = "icon_collabo_character_rapper";
                    break;
            }
        }

        // The current model is parented under m_CurrentRoot and moved to the UI layer, but no clip
        // is started here; it stays visible until ShowEnchantResultEffect hides its root.
        if (resChar != null) {
            string charModel    = resChar.Model;
            GameObject cloneModel= UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", charModel), charModel, m_CurrentRoot, true);

            if (cloneModel != null)    {
                Transform[] trfsDescCharTransform   = cloneModel.GetComponentsInChildren<Transform>();
                for (int i = 0; i < trfsDescCharTransform.Length; i++)    {
                    trfsDescCharTransform[i].gameObject.layer = LayerMask.NameToLayer("UI");
                }
            }
        }
    }

    private void SetUpGradeResultInfo()    {
        // Everything in this method comes from the upgraded card, m_ResultChar.
        int charIDX = m_ResultChar.CharIdx;

        m_ResultLevel.text      = string.Format("Lv. {0}", m_ResultChar.Level);
        // The level slider is set empty rather than filled from experience.
        m_ResultLevelValue.value = 0.0f;

        CCharCardInfo card      = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIDX, true);

        // When the card is not found, the model and reveal sequence are skipped, so the stat panel
        // stays hidden and the close collider stays disabled.
        if (card != null)    {
            m_CharacterGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(card.Grade).ToLower();

            CCharInfo info = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(card.ResIdx);
            if (info != null)   {
                m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString(info.CharNameStrIdx);
            }

            CResCharCardInfo resChar = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charIDX);
            if (resChar != null)   {
                string charModel = resChar.Model;
                // The result model goes under m_ResultRoot and is moved to the UI layer like the
                // current one.
                GameObject cloneModel = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", charModel), charModel, m_ResultRoot, true);
                if (cloneModel != null)    {
                    Transform[] trfsDescCharTransform   = cloneModel.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < trfsDescCharTransform.Length; i++)    {
                        trfsDescCharTransform[i].gameObject.layer = LayerMask.NameToLayer("UI");
                    }
                    Animation charAni = cloneModel.GetComponent<Animation>();
                    StartCoroutine(ShowEnchantResultEffect(charAni));
                }
            }
        }
    }

    private IEnumerator ShowEnchantResultEffect(Animation charAni)  {
        // Polls every frame until the upgrade animation stops instead of using a fixed delay; if
        // it is not playing, the wait ends immediately.
        yield return new WaitWhile(()=> { return m_UpgradeAni.isPlaying; });

        charAni.clip    = charAni.GetClip("happy");
        charAni.Play("happy");

        yield return new WaitForSeconds(charAni.GetClip("happy").length);
        charAni.clip    = charAni.GetClip("idle");

        // After one happy clip length the pre-upgrade model's root is hidden before idle starts,
        // leaving only the upgraded model on screen.
        m_CurrentRoot.gameObject.SetActive(false);
        charAni.Play("idle");

        // The stat panel and the close collider become available only after the happy clip.
        m_StatInfoRoot.SetActive(true);

        m_CloseCol.enabled  = true;

        SetCharacterInfo();
        yield break;
    }

    void SetCharacterInfo() {
        CCharCardInfo card          = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_ResultChar.CharIdx, true);
        CCharInfo info              = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(card.ResIdx);
        // The growth row is chosen by the upgraded card's grade and the level comes from
        // m_ResultChar.Level, so the rows show post-upgrade values.
        CCharGrowupInfo cCharGrowup = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(card.Grade);
        int levelValue          = m_ResultChar.Level;
        int levelMaxValue       = cCharGrowup.MaxLevel;
        int charIDX             = m_ResultChar.CharIdx;

        List<string>    ListTitles  = new List<string>();
        List<int>       ListMaxValue= new List<int>();

        // Titles, MaxPT values and min/max pairs must share one order, because the loop pairs them
        // by index.
        string strControlDice       = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_DICECONTORLUP);
        string strLuckyDice         = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_LUCKY);
        string strCashCoinPerGo     = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_STARTMONEYUP);
        string strCostForBuilding   = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_BUILDCOSTDC);
        string strTollCost          = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_TOLLCOSTDC);
        string strCostForGettingProperty    = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_TAKEOVERDC);

        ListTitles.Add(strControlDice);
        ListTitles.Add(strLuckyDice);
        ListTitles.Add(strCashCoinPerGo);
        ListTitles.Add(strCostForBuilding);
        ListTitles.Add(strTollCost);
        ListTitles.Add(strCostForGettingProperty);

        // Each stat's MaxPT is the divisor that turns a stat value into a slider fill between 0
        // and 1.
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

        List<int>       ListEquipStatMin      = new List<int>();
        List<int>       ListEquipStatMax      = new List<int>();

        CCharCardInfo resCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIDX, true);
        // When this lookup finds no card, both lists stay empty and no rows are created, but the
        // grid is still repositioned.
        if (resCharCardInfo != null)   {
            m_CharacterGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(resCharCardInfo.Grade).ToLower();

            if (info != null)   {
                m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString(info.CharNameStrIdx);
            }

            int statControlDiceUP		= resCharCardInfo.StatDiceControlUP_Min;
            int statDiceLucky		    = resCharCardInfo.StatDiceLucky_Min;
            int statCashCoinPerGO	    = resCharCardInfo.StatStartMoneyUP_Min;
            int statBuildingCost	    = resCharCardInfo.StatBuildCostDC_Min;
            int statTollCost		    = resCharCardInfo.StatTollCostDC_Min;
            int statCostForGetting      = resCharCardInfo.StatTakeOverDC_Min;

            ListEquipStatMin.Add(statControlDiceUP);
            ListEquipStatMin.Add(statDiceLucky);
            ListEquipStatMin.Add(statCashCoinPerGO);
            ListEquipStatMin.Add(statBuildingCost);
            ListEquipStatMin.Add(statTollCost);
            ListEquipStatMin.Add(statCostForGetting);

            int statControlDiceUPMax    = resCharCardInfo.StatDiceControlUP_Max;
            int statDiceLuckyMax        = resCharCardInfo.StatDiceLucky_Max;
            int statCashCoinPerGOMax    = resCharCardInfo.StatStartMoneyUP_Max;
            int statBuildingCostMax     = resCharCardInfo.StatBuildCostDC_Max;
            int statTollCostMax         = resCharCardInfo.StatTollCostDC_Max;
            int statCostForGettingMax   = resCharCardInfo.StatTakeOverDC_Max;

            ListEquipStatMax.Add(statControlDiceUPMax);
            ListEquipStatMax.Add(statDiceLuckyMax);
            ListEquipStatMax.Add(statCashCoinPerGOMax);
            ListEquipStatMax.Add(statBuildingCostMax);
            ListEquipStatMax.Add(statTollCostMax);
            ListEquipStatMax.Add(statCostForGettingMax);

        }

        if (ListEquipStatMin.Count > 0 && ListEquipStatMax.Count > 0)    {
            for (int i = 0; i < ListEquipStatMin.Count; i++)    {
                int innerValue  = ListEquipStatMin[i];
                int innerMAX    = ListEquipStatMax[i];
                string title    = ListTitles[i];

                // Only stats with a positive minimum get a row.
                if (innerValue > 0) {
                    ItemUI_Character_Stat_Info_Ability statAbilityItem  = GameObject.Instantiate(m_CharacterStatPrefab, m_CharacterStatInfoGrid.transform) as ItemUI_Character_Stat_Info_Ability;
                    UISlider baseSlider = statAbilityItem.baseSlider;
                    UISlider bonusSlider= statAbilityItem.bonusSlider;
                    UILabel titleLabel  = statAbilityItem.titleLabel;
                    UILabel statBaseLabel = statAbilityItem.statBaseLabel;
                    UILabel statBonusLabel= statAbilityItem.statBonusLabel;

                    // Only the base slider animates; the bonus slider stays empty and its label
                    // shows a dash.
                    baseSlider.value        = 0.0f;
                    bonusSlider.value       = 0.0f;
                    statBonusLabel.text     = "-";

                    titleLabel.text         = title;

                    // Interpolates from min at level 1 to max at the maximum level in integer
                    // math. With min 5, max 20 and level 10 of 30: 5 + 9*15/29 = 5 + 135/29 = 5 +
                    // 4 = 9, because the fraction is dropped before FloorToInt sees it.
                    int finalValue          = Mathf.FloorToInt(innerValue + (levelValue - 1) * (innerMAX - innerValue) / (levelMaxValue - 1));
                    statBaseLabel.text      = finalValue.ToString();

                    // The slider target is finalValue over this stat's MaxPT.
                    StartCoroutine(coShowCharacterStatChange(baseSlider, finalValue, ListMaxValue[i]));
                }
            }
        }

        // Rows were added this frame, so the grid is repositioned at once and the scroll view
        // reset to its start.
        m_CharacterStatInfoGrid.repositionNow   = true;
        m_CharacterStatInfoGrid.Reposition();

        m_CharacterStatInfoScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Eases the slider toward targetValue/maxInnerValue. Lerp clamps timer to 0..1 while timer
    /// grows by 1.5 per second, so the fill completes in about 0.67 seconds and the equality test
    /// ends the loop, with the two-second limit as a backstop. A target of 9 with MaxPT 30 fills to
    /// 0.3.
    /// </summary>
    private IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue) {
        float loopTimeLimit = 2.0f;
        float speed = 1.5f;
        float timer = 0;
        float sliderCurrentValue = slider.value;
        float sliderChangeValue = (float)targetValue / (float)maxInnerValue;
        while (true) {
            // Lerp uses timer before it is advanced, so the first step shows the starting value.
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer); 
            timer += Time.deltaTime * speed;

            slider.value = value;
            if (slider.value == sliderChangeValue || timer > loopTimeLimit) {
                // Snaps to the exact target in case the time limit ended the loop first.
                slider.value = sliderChangeValue;
                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        // One further frame passes before the coroutine ends.
        yield return null;
    }

}
