/*
 * Shows the character a player has just received from a collaboration exchange. CreateContents
 * reads the card, name and character data from the incoming Intent, requests the 2D art and fills
 * the level and grade, then SetCharacterEnchantResultInfo instantiates the 3D model and starts
 * ShowEnchantResultEffect. That coroutine plays the happy clip and switches to idle. Only then
 * does it reveal the stat panel, enable the close collider and call SetCharacterInfo, which builds
 * one row per positive stat and animates each row's slider. Closing is blocked until this sequence
 * ends, and DestroyContents hands the card back through IntentReturn.
 */
using System.Collections;
using System.Collections.Generic;

using static ComUtils;

using DG.Tweening;

using static dalmeTra.BlueMarbleM.Client.Global;

using UnityEngine;


public sealed class LobbyUI_Collabo_Get_Popup : ViewController
{
    public Transform	m_ModelRoot		= null;
    public Animation	m_Animation		= null;

    public UILabel		m_charName	= null;
    public UITexture	m_charTexture	= null;

    public UILabel		m_CharacterName	= null;
    public UISprite		m_CharacterGrade	= null;

    /// <summary>
    /// Disabled in CreateContents and re-enabled only at the end of ShowEnchantResultEffect, so the
    /// popup cannot be dismissed mid-animation.
    /// </summary>
    public Collider     m_CloseCol  = null;

    /// <summary>
    /// Hidden in Start and shown by ShowEnchantResultEffect just before SetCharacterInfo fills it
    /// with rows.
    /// </summary>
    public GameObject   m_StatInfoRoot  = null;

    public UILabel      m_ResultLevel       = null;
    public UISlider     m_ResultLevelValue  = null;

    public UIPanel		m_CharacterStatInfoScrollView   = null;
    public UIGrid       m_CharacterStatInfoGrid         = null;
    /// <summary>
    /// Template instantiated under m_CharacterStatInfoGrid once for each stat whose minimum is
    /// above zero.
    /// </summary>
    public ItemUI_Character_Stat_Info_Ability m_CharacterStatPrefab  = null;

    /// <summary>
    /// Set from the Intent's cardInfo entry and returned unchanged in DestroyContents.
    /// </summary>
    private CCharCardInfo       m_Chardinfo = null;
    /// <summary>
    /// Character level, experience, grade and index taken from the Intent; its level feeds the stat
    /// formula in SetCharacterInfo.
    /// </summary>
    private Data_Character		m_Data_Character  = null;

    private void Start()  {
        // Stats stay hidden until the model's happy clip has finished.
        m_StatInfoRoot.SetActive(false);
        // Places the lobby top menu two depth steps below this popup's root panel, so the popup
        // draws above it.
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
    }

    public void OnClickCloseViewController()    {
         SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }

    public override void DestroyContents()  {
        // Builds the result Intent at teardown: a collabo_exchange flag of true plus the same
        // CCharCardInfo that was received, for whoever reads IntentReturn.
        var Intent = new Dictionary<string, object>();
        Intent.Add("collabo_exchange", true);
        Intent.Add("cardInfo", m_Chardinfo);
        IntentReturn = Intent;
    }

    public override void CreateContents()   {
        // Locked until ShowEnchantResultEffect re-enables it.
        m_CloseCol.enabled = false;
        if (Intent != null) {
            // Only an Intent carrying collabo_get_popup fills the fields, but the steps after this
            // block read m_Chardinfo and m_Data_Character either way, so callers are expected to
            // supply these entries.
            if (Intent.ContainsKey("collabo_get_popup"))   {
                m_Chardinfo         = (CCharCardInfo)Intent["cardInfo"];
                // The same charname value goes to both labels; SetCharacterEnchantResultInfo may
                // later replace m_CharacterName with the table's name string.
                m_charName.text     = (string)Intent["charname"];
                m_CharacterName.text= (string)Intent["charname"];
                m_Data_Character    = (Data_Character)Intent["data_char"];

                CResCharCardInfo resCharCard = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(m_Chardinfo.CardIdx);

                string strResName   = resCharCard.ImagePrefab;
                // The bundle path is the character2d folder joined with the prefab name, and the
                // asset inside has that same name; loading is asynchronous, so the texture appears
                // later.
                string assetBundlePath = UnityHelper.Utility.CombinePath("character2d", strResName);
                AssetBundles.LoadAssetAsyncTexture(assetBundlePath, strResName, m_charTexture, null);
            }
            // The size is forced right after the load request: 480 by 480 for every card except
            // index 30303, which gets 444 by 444.
            m_charTexture.width     = 480;
            m_charTexture.height    = 480;
            int rarelyIDX = m_Chardinfo.CardIdx;
            if (rarelyIDX != 30303) {
            }   else    {
                m_charTexture.width     = 444;
                m_charTexture.height    = 444;
            }

            // The sprite name is grade_ plus the lower-cased converter result, so a result of "A"
            // gives grade_a; the later methods overwrite it from the table card.
            m_CharacterGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(m_Chardinfo.Grade).ToLower();

            m_ResultLevel.text = "Lv. " + m_Data_Character.m_Level;
            // The slider receives m_Exp as it is, with no division by a maximum.
            m_ResultLevelValue.value = m_Data_Character.m_Exp;

            // Model creation and the reveal sequence begin only after all labels are set.
            SetCharacterEnchantResultInfo();
        }
    }

    /// <summary>
    /// Loads an icon asynchronously; the callback checks target because the widget may have been
    /// destroyed before the asset arrives, and Unity's equality check reports destroyed objects as
    /// null.
    /// </summary>
    private void LoadCharacterIcon(string assetName, UITexture target) {
        AssetBundles.LoadAssetAsyncCharacterIcon(assetName, delegate(Texture asset) {
            if (target != null) {
                target.mainTexture = asset;
            }
        });
    }

    void SetCharacterEnchantResultInfo()    {
        // Looks the card up again by the index from m_Data_Character, not by m_Chardinfo; the
        // grade and name found here replace those set in CreateContents.
        int nCharIDX = m_Data_Character.m_CharIdx;

        CCharCardInfo ccharInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(nCharIDX, true);

        if (ccharInfo != null)    {
            m_CharacterGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(ccharInfo.Grade).ToLower();

            CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(ccharInfo.ResIdx);
            if (charInfo != null)   {
                m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
            }

            // Character Model Set
            CResCharCardInfo resCharCardInfo = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(nCharIDX);
            // Without a resource entry or an instantiated model no coroutine starts, so the stat
            // panel stays hidden and the close collider stays disabled.
            if (resCharCardInfo != null)   {
                string charModel = resCharCardInfo.Model;
                GameObject cloneModel = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", charModel), charModel, m_ModelRoot, true);
                if (cloneModel != null)    {
                    Transform[] trfsDescCharTransform   = cloneModel.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < trfsDescCharTransform.Length; i++)    {
                        // Every child transform moves to the UI layer, so the model is drawn by
                        // whichever camera renders that layer.
                        trfsDescCharTransform[i].gameObject.layer = LayerMask.NameToLayer("UI");
                    }
                    Animation charAni   = cloneModel.GetComponent<Animation>();
                    StartCoroutine(ShowEnchantResultEffect(charAni));
                }
            }
        }
    }

    private IEnumerator ShowEnchantResultEffect(Animation charAni)  {
        // A fixed two-second pause before the happy clip, independent of any other animation on
        // the popup.
        yield return new WaitForSeconds(2.0f);
        charAni.clip    = charAni.GetClip("happy");
        charAni.Play("happy");

        // Waits exactly one length of the happy clip before switching to idle.
        yield return new WaitForSeconds(charAni.GetClip("happy").length);
        charAni.clip    = charAni.GetClip("idle");
        charAni.Play("idle");

        // The stat panel, close collider and stat rows appear only after both waits.
        m_StatInfoRoot.SetActive(true);

        m_CloseCol.enabled  = true;

        SetCharacterInfo();
        yield break;
    }

    void SetCharacterInfo() {
        Data_Character currentCharInfo  = m_Data_Character;

        // The maximum level for the character's grade is the upper end of the interpolation below.
        CCharGrowupInfo cCharGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(currentCharInfo.m_grade);
        int levelValue      = currentCharInfo.m_Level;
        int levelMaxValue   = cCharGrowupInfo.MaxLevel;

        int charIDX         = m_Data_Character.m_CharIdx;

        List<string>    ListTitles  = new List<string>();
        List<int>       ListMaxValue= new List<int>();

        // The six titles, the six MaxPT values and the six min/max pairs must be added in the same
        // order, because the loop pairs them by index.
        string strControlDice   = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_DICECONTORLUP);
        string strLuckyDice     = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_LUCKY);

        string strCashCoinPerGo = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_STARTMONEYUP);
        string strCostForBuilding = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_BUILDCOSTDC);
        string strTollCost      = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_TOLLCOSTDC);
        string strCostForGettingProperty    = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, TXOUTGAMEUI.OUT_STAT_TAKEOVERDC);

        ListTitles.Add(strControlDice);
        ListTitles.Add(strLuckyDice);
        ListTitles.Add(strCashCoinPerGo);
        ListTitles.Add(strCostForBuilding);
        ListTitles.Add(strTollCost);
        ListTitles.Add(strCostForGettingProperty);

        // Each stat's MaxPT is the divisor that turns a stat value into a 0..1 slider fill.
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
        ListMaxValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

        List<int>       ListEquipStatMin      = new List<int>();
        List<int>       ListEquipStatMax      = new List<int>();

        CCharCardInfo resCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIDX, true);
        // When the card is not found, both lists stay empty and no rows are created, but the grid
        // is still repositioned.
        if (resCharCardInfo != null)   {
            m_CharacterGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(resCharCardInfo.Grade).ToLower();

            CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(resCharCardInfo.ResIdx);
            if (charInfo != null)   {
                m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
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

                // Stats with a minimum of zero or less get no row, so the grid may hold fewer than
                // six entries.
                if (innerValue > 0) {
                    ItemUI_Character_Stat_Info_Ability statAbilityItem  = GameObject.Instantiate(m_CharacterStatPrefab, m_CharacterStatInfoGrid.transform) as ItemUI_Character_Stat_Info_Ability;
                    UISlider baseSlider = statAbilityItem.baseSlider;
                    UISlider bonusSlider= statAbilityItem.bonusSlider;
                    UILabel titleLabel  = statAbilityItem.titleLabel;
                    UILabel statBaseLabel = statAbilityItem.statBaseLabel;
                    UILabel statBonusLabel= statAbilityItem.statBonusLabel;

                    baseSlider.value        = 0.0f;
                    bonusSlider.value       = 0.0f;
                    // Only the base slider is animated; the bonus slider stays empty and its label
                    // shows a dash.
                    statBonusLabel.text     = "-";

                    titleLabel.text         = title;

                    // Interpolates linearly from min at level 1 to max at the grade's maximum
                    // level, in integer math, so the division truncates. With min 10, max 50 and
                    // level 5 of 21: 10 + 4*40/20 = 18.
                    int finalValue          = Mathf.FloorToInt(innerValue + (levelValue - 1) * (innerMAX - innerValue) / (levelMaxValue - 1));
                    statBaseLabel.text      = finalValue.ToString();

                    // Each row animates independently from 0 toward finalValue divided by that
                    // stat's MaxPT.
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
    /// Eases the slider from its current value to targetValue/maxInnerValue. Lerp clamps t to 0..1
    /// and timer grows by 1.5 per second, so the fill arrives after about 0.67 seconds; once t
    /// reaches 1 the value equals the target exactly and the equality test ends the loop, with the
    /// two-second limit as a second exit. A target of 18 with MaxPT 100 fills to 0.18.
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
