/*
 * Shows the result popup after a character enchant. CreateContents reads the new and previous
 * character data from the Intent, sets the title sprite and loads the character model under a
 * UI-layer root. A coroutine then plays the result effect and the model's happy animation before
 * it reveals the stat panel. In that panel SetCharacterInfo fills six stat bars interpolated by
 * level, and ShowLevelGauge animates the experience bar from the previous state to the new one.
 * The first close click skips straight to that panel, a later click closes the popup only once the
 * gauge sequence has set m_Delay, and DestroyContents hands a flag back to the caller.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using UnityHelper;
using UnityHelper.AssetBundles;

public sealed class LobbyUI_CharacterMenu_Enchant_Result_Popup : ViewController {
    public Data_Character m_Data_Character;
    /// <summary>
    /// Character state before the enchant; ShowLevelGauge uses its level and exp as the gauge's
    /// starting point.
    /// </summary>
    private Data_Character m_Data_CharPrev;

    public UISprite m_Title;
    public UILabel m_CharacterName;
    public UISprite m_CharacterGrade;

    public Transform m_FxPrefRoot;
    public GameObject m_FxPref;

    [SerializeField]
    private Transform m_CharacterModelRoot;
    [SerializeField]
    private GameObject m_ResultFx;

    public GameObject m_StatInfoRoot;
    public UILabel m_ResultLevel;
    public UISlider m_ResultLevelValue;

    public UIScrollView m_CharacterStatInfoScrollView;
    public UIGrid m_CharacterStatInfoGrid;
    public GameObject m_CharacterStatPrefab;
    /// <summary>
    /// Rows for the six stats, indexed in the order SetCharacterInfo builds them (control, luck,
    /// start money, build cost, toll, takeover), so it needs at least six entries.
    /// </summary>
    public List<ItemUI_Character_Stat_Info_Ability> m_CharStatList;

    /// <summary>
    /// Set from the Intent; SetUI picks the title sprite from these two flags, and max level wins
    /// over level-up.
    /// </summary>
    bool m_IsResultLevelUp = false;
    bool m_IsResultMaxLevel = false;
    /// <summary>
    /// Becomes true 0.5 s after the level gauge sequence starts its final fill; until then a close
    /// click on the open stat panel does nothing.
    /// </summary>
    bool m_Delay = false;
    /// <summary>
    /// Handle of the intro coroutine, kept so a close click can stop it and skip ahead.
    /// </summary>
    private Coroutine m_EffectCoroutine;

    private void Start()
    {
        // The stat panel stays hidden until the intro finishes or the player clicks close; the
        // close handler uses this active state to tell the first click from later ones.
        m_StatInfoRoot.SetActive(false);

        MonoSingleton<SoundManager>.Instance.PlaySound("CHAR_LEVELUP", SoundInfoData.SoundType.FX);
        MonoSingleton<TutorialManager>.Instance.SuccesEnchant();
        // Puts the lobby top menu two depths below this popup's panel, so the popup draws over it.
        LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(
           RootView.GetComponent<UIPanel>().depth - 2);
    }

    /// <summary>
    /// 팝업이 닫힐때 외부로 컨트롤 정보들을 반환하기 위해서 호출되는 API.
    /// </summary>
    public override void DestroyContents()
    {
        // The caller receives this key set to true when the popup closes.
        Dictionary<string, object> retIntent = new Dictionary<string, object>();
        retIntent.Add("character_enchant_result_popup", true);

        IntentReturn = retIntent;
    }

    /// <summary>
    /// 팝업 생성시 호출되는 API
    /// </summary>
    override public void CreateContents()
    {
        // Once the guard key is present, every key read below must exist too, because the
        // Dictionary indexer throws on a missing key.
        if (Intent != null) {

            // The result effect starts hidden; the intro coroutine turns it on after its first
            // wait.
            LoadFxPref();

            if (Intent.ContainsKey("character_enchant_popup")) {
                Data_Character l_char = (Data_Character)Intent["character_enchant_result"];
                Data_Character l_prevChar = (Data_Character)Intent["character_enchant_prevChar"];
                m_IsResultLevelUp = (bool)Intent["character_enchant_result_isLevelUp"];
                m_IsResultMaxLevel = (bool)Intent["character_enchant_result_isMaxLevel"];

                if (l_char != null && l_prevChar != null) {
                    m_Data_Character = l_char;
                    m_Data_CharPrev = l_prevChar;

                    // The old model is destroyed before the new one is instantiated under the same
                    // root.
                    ResetCharacterEnchantResult();
                    SetCharacterEnchantResultInfo();
                } 
                
                SetUI();
            }

            // Clearing the Intent makes any later CreateContents call do nothing.
            Intent = null;
        }
    }

    void SetUI()
    {
        m_ResultLevel.text = "Lv. " + m_Data_Character.m_Level;

        m_Title.spriteName = "img_enhance_success";

        // Each branch calls MakePixelPerfect, so the widget takes the native size of whichever
        // image was chosen.
        if (m_IsResultMaxLevel) {
            m_Title.spriteName = "img_enhance_full_success"; // levelUP 및 maxLevelUP 
            m_Title.MakePixelPerfect();
            return;
        }
        if (m_IsResultLevelUp) {
            m_Title.spriteName = "img_levelup"; // levelUP 및 maxLevelUP 
            m_Title.MakePixelPerfect();
            return;
        }
        m_Title.MakePixelPerfect();
    }

    private void ResetCharacterEnchantResult()
    {
        // 캐릭터 UI
        ComUtils.DestroyChildAll(m_CharacterModelRoot);
    }

    private void LoadFxPref()
    {
        m_ResultFx.SetActive(false);
    }

    private void SetCharacterEnchantResultInfo()
    {
        int charIdx = m_Data_Character.m_CharIdx;
        int costumeIdx = m_Data_Character.m_CostumeIdx;

        // 캐릭터 UI
        CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx);
        // Without card info nothing here is shown: no grade, name or model, and no intro coroutine
        // starts.
        if (charCardInfo != null) {

            m_CharacterGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

            CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);

            if (charInfo != null) {
                m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
            }

            // The costume model is tried first; an empty name falls back to the model of the
            // character's card resource.
            string modelName = string.Empty;

            CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);
            if (costumeInfo != null) {
                modelName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindModelStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx, (Global.GradeIdx)costumeInfo.EquipGrade, costumeInfo.EquipType, (Global.GradeIdx)charCardInfo.Grade);
            }

            GameObject model = null;
            if (modelName != string.Empty) {
                model = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("character", modelName), modelName, m_CharacterModelRoot, true);
            } else {

                CResCharCardInfo charResCardStr = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(charIdx);

                string strModelName = charResCardStr.Model;

                model = AssetBundleManagerExtensions.LoadAndInstantiate(Utility.CombinePath("character", strModelName), strModelName, m_CharacterModelRoot, true);
            }

            if (model != null) {

                // GetComponentsInChildren includes the root, so every object of the model, the
                // root included, is put on the UI layer.
                Transform[] childs = model.GetComponentsInChildren<Transform>();
                for (int i = 0; i < childs.Length; ++i) {
                    childs[i].gameObject.layer = LayerMask.NameToLayer("UI");
                }

                Animation charAni = model.GetComponent<Animation>();

                // This starts only when a model loaded; otherwise the stat panel appears only
                // through the close button.
                m_EffectCoroutine = StartCoroutine(ShowEnchantResultEffect(charAni));
            }
        }
    }

    /// <summary>
    /// Timeline: wait 0.2 s, show the effect, wait 2 s, play happy for its clip length, then switch
    /// to idle and show the stat panel with its bars and gauge.
    /// </summary>
    private IEnumerator ShowEnchantResultEffect(Animation charAni)
    {
        yield return new WaitForSeconds(0.2f);

        m_ResultFx.SetActive(true);

        yield return new WaitForSeconds(2.0f);

        charAni.Play("happy");
        yield return new WaitForSeconds(charAni.GetClip("happy").length);

        charAni.Play("idle");

        m_StatInfoRoot.SetActive(true);

        SetCharacterInfo();
        ShowLevelGauge();
    }

    private void SetCharacterInfo()
    {
        Data_Character curCharacterData = m_Data_Character;

        CCharGrowupInfo growInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(curCharacterData.m_grade);

        int character_level = curCharacterData.m_Level;
        // The grade's MaxLevel is the upper end of the stat interpolation below.
        int character_level_max = growInfo.MaxLevel;

        // 캐릭터 ID 얻어오기
        int char_id = curCharacterData.m_CharIdx;

        // 캐릭터 능력치 정보
        List<string> str_statList = new List<string>();
        List<int> int_maxStatList = new List<int>();

        // The titles are fetched in the stat order that every list below shares, which is why the
        // string indices run 6, 5, 1, 2, 3, 4.
        string str_stat_title1 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);
        string str_stat_title2 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);
        string str_stat_title3 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);
        string str_stat_title4 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);
        string str_stat_title5 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);
        string str_stat_title6 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);

        str_statList.Add(str_stat_title1);
        str_statList.Add(str_stat_title2);
        str_statList.Add(str_stat_title3);
        str_statList.Add(str_stat_title4);
        str_statList.Add(str_stat_title5);
        str_statList.Add(str_stat_title6);

        // Maximum points per stat, in the same order, used as the full width of each bar.
        int_maxStatList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
        int_maxStatList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
        int_maxStatList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
        int_maxStatList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
        int_maxStatList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
        int_maxStatList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

        List<int> intStatList = new List<int>();
        List<int> intStatList_Lv_Max = new List<int>();

        // Min is a stat's value at level 1 and Max its value at MaxLevel, as the interpolation
        // below uses them.
        CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(char_id);

        if (charCardInfo != null) {

            m_CharacterGrade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

            CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);

            if (charInfo != null) {
                m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
            }

            //제어
            int stat_DiceControlUP_Value_No1 = charCardInfo.StatDiceControlUP_Min;
            //행운
            int stat_DiceLucky_Value_No2 = charCardInfo.StatDiceLucky_Min;
            //시작금
            int stat_StartMoneyUP_Value_No3 = charCardInfo.StatStartMoneyUP_Min;
            //건축저렴
            int stat_BuildCostDC_Value_No4 = charCardInfo.StatBuildCostDC_Min;
            //통행료저렴
            int stat_TollCostDC_Value_No5 = charCardInfo.StatTollCostDC_Min;
            //인수비용
            int stat_TakeOverCostDC_Value_No6 = charCardInfo.StatTakeOverDC_Min;

            intStatList.Add(stat_DiceControlUP_Value_No1);
            intStatList.Add(stat_DiceLucky_Value_No2);
            intStatList.Add(stat_StartMoneyUP_Value_No3);
            intStatList.Add(stat_BuildCostDC_Value_No4);
            intStatList.Add(stat_TollCostDC_Value_No5);
            intStatList.Add(stat_TakeOverCostDC_Value_No6);

            //제어
            int lv_max_stat_DiceControlUP_Value_No1 = charCardInfo.StatDiceControlUP_Max;
            //행운
            int lv_max_stat_DiceLucky_Value_No2 = charCardInfo.StatDiceLucky_Max;
            //시작금
            int lv_max_stat_StartMoneyUP_Value_No3 = charCardInfo.StatStartMoneyUP_Max;
            //건축저렴
            int lv_max_stat_BuildCostDC_Value_No4 = charCardInfo.StatBuildCostDC_Max;
            //통행료저렴
            int lv_max_stat_TollCostDC_Value_No5 = charCardInfo.StatTollCostDC_Max;
            //인수비용
            int lv_max_stat_TakeOverCostDC_Value_No6 = charCardInfo.StatTakeOverDC_Max;

            intStatList_Lv_Max.Add(lv_max_stat_DiceControlUP_Value_No1);
            intStatList_Lv_Max.Add(lv_max_stat_DiceLucky_Value_No2);
            intStatList_Lv_Max.Add(lv_max_stat_StartMoneyUP_Value_No3);
            intStatList_Lv_Max.Add(lv_max_stat_BuildCostDC_Value_No4);
            intStatList_Lv_Max.Add(lv_max_stat_TollCostDC_Value_No5);
            intStatList_Lv_Max.Add(lv_max_stat_TakeOverCostDC_Value_No6);
        }

        // Both lists stay empty when the card is missing, and then no row is touched.
        if (intStatList.Count > 0 && intStatList_Lv_Max.Count > 0) {

            for (int i = 0; i < intStatList.Count; ++i) {

                int stat_value = intStatList[i];
                int lv_max_stat_value = intStatList_Lv_Max[i];

                string stat_title = str_statList[i];

                // A stat whose level-1 value is zero or less has its row hidden, and the grid
                // reposition below lays out the rows that remain.
                if(stat_value > 0) {

                    UISlider slider = m_CharStatList[i].baseSlider;
                    UISlider bonusSlider = m_CharStatList[i].bonusSlider;
                    UILabel labelTitle = m_CharStatList[i].titleLabel;
                    UILabel labelBase = m_CharStatList[i].statBaseLabel;
                    UILabel labelBonus = m_CharStatList[i].statBonusLabel;

                    // The bars start empty so the coroutine animates them up from zero, and the
                    // bonus label just shows "-".
                    slider.value = 0f;
                    bonusSlider.value = 0f;
                    labelBonus.text = "-";
                    labelTitle.text = stat_title;

                    // 해당 캐릭터의 레벨업 증감 수치 * 해당 목표 레벨 = 강화 결과 수치
                    int gradeIncreseValue = Mathf.FloorToInt(stat_value + (((character_level - 1) * (lv_max_stat_value - stat_value)) / (character_level_max - 1)));

                    // The value rises linearly from Min at level 1 to Max at max level, and
                    // integer division truncates. For example, Min 10, Max 40, level 5 and max
                    // level 11 give 10 + 4*30/10 = 22.
                    labelBase.text = gradeIncreseValue.ToString();

                    // The fill is the value over the stat's max points, so 22 of 50 gives 0.44;
                    // the row coroutines run in parallel.
                    StartCoroutine(coShowCharacterStatChange(slider, gradeIncreseValue, int_maxStatList[i]));

                } else {

                    m_CharStatList[i].gameObject.SetActive(false);
                }                
            }
        }

        m_CharacterStatInfoGrid.repositionNow = true;
        m_CharacterStatInfoGrid.Reposition();
        m_CharacterStatInfoScrollView.ResetPosition();
    }

    private void ShowLevelGauge()
    {
        int level = m_Data_Character.m_Level;
        int exp = m_Data_Character.m_Exp;

        int prevLevel = m_Data_CharPrev.m_Level;
        int prevExp = m_Data_CharPrev.m_Exp;

        int nextTotalExp = 0;

        CCharGrowupInfo growInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(m_Data_Character.m_grade);
        CCharLvUpExp lvUpInfo = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(m_Data_Character.m_grade);

        // Lv is indexed by level: Lv[L-1] is where level L starts and Lv[L] is the total needed
        // for the next level, as the gauge math uses them. Level 1 uses Lv[1], and max level
        // reuses Lv[L-1].
        if (level <= 1) {
            nextTotalExp = lvUpInfo.Lv[1];
        } else if (level >= growInfo.MaxLevel) {
            nextTotalExp = lvUpInfo.Lv[level - 1];
        } else {
            nextTotalExp = lvUpInfo.Lv[level];
        }

        // Without a level gain, the gauge first jumps to the previous fill; with a gain it starts
        // from the slider's current value.
        if (level <= prevLevel) {

            if (prevExp <= 0) {
                m_ResultLevelValue.value = 0f;

            } else if (prevLevel >= growInfo.MaxLevel) {
                float resultValue = 0f;

                m_ResultLevelValue.value = resultValue;
            } else {
                float resultValue = 0f;

                if (prevLevel <= 1) {

                    resultValue = (float)prevExp / lvUpInfo.Lv[1];

                } else {
                    int temp = lvUpInfo.Lv[prevLevel - 1];

                    if (prevExp == temp) {
                        resultValue = 0f;

                    } else {
                        // This fill is measured against the start threshold itself: with
                        // Lv[prevLevel-1] = 200 and prevExp 250 it starts at 0.25.
                        resultValue = (float)(prevExp - temp) / (float)(temp);
                    }
                }

                m_ResultLevelValue.value = resultValue;
            }

            StopCoroutine("coShowCharacterLevelChange");

            // The level difference is zero or negative in this branch, and its sign and size
            // decide how many whole-bar sweeps run.
            int repeatCount = level - prevLevel;
            bool plusAss = true;
            // The current exp goes into the callee's nextTotalExp parameter, and the next
            // threshold into nextLevelUpExp.
            StartCoroutine(coEnchantNextLevelGuage(level, exp, nextTotalExp, repeatCount, plusAss));
            
        } else {
            StopCoroutine("coShowCharacterLevelChange");

            // The level difference is positive here, so the bar fills once per level gained.
            int repeatCount = level - prevLevel;
            bool plusAss = true;
            StartCoroutine(coEnchantNextLevelGuage(level, exp, nextTotalExp, repeatCount, plusAss));
        }
    }

    /// <summary>
    /// Plays one whole-bar sweep per level crossed, then starts the final fill animation, and
    /// finally sets m_Delay.
    /// </summary>
    private IEnumerator coEnchantNextLevelGuage(int enchantLevel, int nextTotalExp, int nextLevelUpExp, int repeatCount, bool isCheckrepeatPlus)
    {
        CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx);
        if (charCardInfo != null) {

            CCharGrowupInfo growInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charCardInfo.Grade);
            CCharLvUpExp lvUpInfo = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(charCardInfo.Grade);

            if (growInfo != null && lvUpInfo != null) {

                // When the new level lies inside the table and exp sits exactly on its start
                // threshold, the sweeps are skipped and the bar goes straight to its final fill.
                if(enchantLevel >= growInfo.MaxLevel) {

                } else if(enchantLevel <= 1) {

                } else {
                    int temp = lvUpInfo.Lv[enchantLevel - 1];

                    if (nextTotalExp == temp) {
                        repeatCount = 0;
                    }
                }
            }
        }

        // With no sweeps, the final fill animation starts at once.
        if(repeatCount == 0) {

            StartCoroutine(coShowCharacterLevelChange(m_ResultLevelValue, nextTotalExp, nextLevelUpExp, enchantLevel, isCheckrepeatPlus));

        } else if(repeatCount < 0) {

            // A negative count drains the bar to empty once per level, setting it back to full
            // with a 0.03 s pause between drains.
            int repeatCountAbs = Mathf.Abs(repeatCount);

            for (int i = 0; i < repeatCountAbs; ++i) {

                if(i != 0) {
                    m_ResultLevelValue.value = 1f;//100%
                    yield return new WaitForSeconds(0.03f);
                }

                yield return StartCoroutine(coShowCharacterStatChangeSpeed(m_ResultLevelValue, 0f, 3.5f));
            }

            m_ResultLevelValue.value = 1f;//100%

            StartCoroutine(coShowCharacterLevelChange(m_ResultLevelValue, nextTotalExp, nextLevelUpExp, enchantLevel, true));

        } else if(repeatCount > 0) {

            // From level 3 to 5, for example, the bar fills to 100% twice, drops to 0 with a 0.03
            // s pause before the second fill, and then animates from 0 to the fraction of level 5.
            for (int i = 0; i < repeatCount; ++i) {

                if (i != 0) {
                    m_ResultLevelValue.value = 0f; 
                    yield return new WaitForSeconds(0.03f);
                }

                yield return StartCoroutine(coShowCharacterStatChangeSpeed(m_ResultLevelValue, 1f, 3.5f));
            }

            m_ResultLevelValue.value = 0f;

            StartCoroutine(coShowCharacterLevelChange(m_ResultLevelValue, nextTotalExp, nextLevelUpExp, enchantLevel, true));
        }

        // The final fill is started but not awaited, so m_Delay becomes true 0.5 s after it
        // begins.
        yield return new WaitForSeconds(0.5f);

        m_Delay = true;
    }

    /// <summary>
    /// Computes the target fill from the exp within the level, then lerps the slider to it.
    /// </summary>
    private IEnumerator coShowCharacterLevelChange(UISlider slider, int nextTotalExp, int nextLevelUpExp, int enchantLevel, bool isCheckrepeatPlus = true)
    {
        float loopTimeLimit = 2.0f;
        float speed = 1.5f;
        float timer = 0.0f;
        float sliderCurrentValue = slider.value;
        float sliderChangeValue = 1f;//default 100%
        bool isMaxLevel = false;

        CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx);
        if (charCardInfo != null) {

            CCharGrowupInfo growInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charCardInfo.Grade);
            CCharLvUpExp lvUpInfo = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(charCardInfo.Grade);

            if (growInfo != null && lvUpInfo != null) {

                // At max level the bar animates to empty and is reset to empty afterwards.
                if(enchantLevel >= growInfo.MaxLevel) {
                    sliderChangeValue = 0f;
                    isMaxLevel = true;

                } else if(enchantLevel <= 1) {
                    // At level 1 the fill is exp over Lv[1], the first threshold.
                    sliderChangeValue = (float)nextTotalExp / (float)nextLevelUpExp;
                } else {
                    int temp = lvUpInfo.Lv[enchantLevel - 1];

                    // When exp sits exactly on the start threshold, the bar animates to full or
                    // empty according to isCheckrepeatPlus and is then reset to empty after the
                    // loop.
                    if (nextTotalExp == temp) {
                        
                        if(isCheckrepeatPlus == true) {
                            sliderChangeValue = 1f;

                        } else {
                            sliderChangeValue = 0f;
                        }

                        isMaxLevel = true;

                    } else {
                        // With Lv[4] = 100, Lv[5] = 300 and exp 150 at level 5, the bar ends at
                        // 50/200 = 0.25.
                        sliderChangeValue = (float)(nextTotalExp - temp) / (float)(nextLevelUpExp - temp);
                    }
                }
            }
        }

        // Mathf.Lerp clamps t to 0..1, so the value reaches the target once the timer passes 1,
        // about 0.67 s at speed 1.5. The 2 s limit ends the loop even if the slider's stored value
        // never compares equal to the target.
        while (true) {
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;

            slider.value = value;

            if (slider.value == sliderChangeValue || timer > loopTimeLimit) {
                slider.value = sliderChangeValue;

                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        if (isMaxLevel) {
            slider.value = 0.0f;
        }
        yield return null;
    }

    private IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue)
    {
        float loopTimeLimit = 2.0f;
        float speed = 1.5f;
        float timer = 0.0f;
        float sliderCurrentValue = slider.value;
        // Both integers are cast before dividing, so the fill keeps its fraction.
        float sliderChangeValue = (float)targetValue / (float)maxInnerValue;

        while (true) {
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;

            slider.value = value;

            if (slider.value == sliderChangeValue || timer > loopTimeLimit) {
                slider.value = sliderChangeValue;

                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        yield return null;
    }

    /// <summary>
    /// The first click, while the stat panel is still hidden, skips the intro: it stops the effect
    /// coroutine, hides the effect and runs the same panel setup the coroutine would. Later clicks
    /// close the popup only after m_Delay is set.
    /// </summary>
    public void OnCharacterComposeResultPopupCloseClick()
    {
        if (m_StatInfoRoot.activeSelf == false) {
            if (m_EffectCoroutine != null) {
                StopCoroutine(m_EffectCoroutine);
                m_EffectCoroutine = null;
            }
            m_ResultFx.SetActive(false);

            m_StatInfoRoot.SetActive(true);

            SetCharacterInfo();
            ShowLevelGauge();

        } else {

            if (m_Delay == true) {

                // After the view controller is removed, the lobby plays its gold-subtract
                // performance on the top menu's gold icon.
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);

                LobbySceneController.Instance.performanceSubtractGold(LobbySceneController.Instance.m_GoldIconTransForm, 1.5f, true);
            }
        }
    }

    /// <summary>
    /// The same lerp loop as the others, but aimed at a raw slider value; at speed 3.5 one sweep
    /// takes about 0.29 s of frame time.
    /// </summary>
    private IEnumerator coShowCharacterStatChangeSpeed(UISlider slider, float targetValue, float speedValue = 3.5f)
    {
        float loopTimeLimit = 2.0f;
        float speed = speedValue;
        float timer = 0.0f;
        float sliderCurrentValue = slider.value;
        float sliderChangeValue = targetValue;

        while (true) {
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;

            slider.value = value;

            if (slider.value == sliderChangeValue || timer > loopTimeLimit) {
                slider.value = sliderChangeValue;

                break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        yield return null;
    }
}
