/*
 * Builds a detail panel for the character and dice of the user's current deck. It combines table
 * minimum and maximum stats, scaled by level, with percentage bonuses from equipped ooparts skills
 * and flat extras from the costume, and feeds each result to one stat row. CreateContents calls
 * SetCharacterInfo, which fills the stat rows, then shows or hides a costume skill row, grows the
 * hero and oopart skill row pools and hands off to SetSkillInfo to bind them. Rows are
 * instantiated into lists kept on the instance and reused across calls, shown or hidden with
 * SetActive rather than destroyed. Closing goes through OnClickOnShowAbilityClose, and
 * DestroyContents leaves a flag in IntentReturn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene wiring (grids, prefabs, labels) arrives through the public fields, and the private lists
/// hold the rows instantiated from the prefabs.
/// </summary>
public sealed class LobbyUI_CharacterMenu_Ability_Detail_Info : ViewController
{
    public UIGrid m_CharacterStatInfoGrid;
    /// <summary>
    /// Cloned once per stat into m_CharacterStatInfoGrid, so twelve rows exist after the first
    /// build.
    /// </summary>
    public ItemUI_Character_Stat_Info_Ability m_CharacterStatPrefab;
    public UIGrid m_CharacterSkillInfoGrid;
    /// <summary>
    /// Used both for the hero skill rows and for the single costume skill row.
    /// </summary>
    public ItemUI_Character_Skill_Info m_HeroSkillPrefab;
    public ItemUI_Character_Skill_Info m_OopartsPrefab;

    public UISprite m_CharacterGrade;
    public UILabel m_CharacterLevel;
    public UILabel m_CharacterName;

    public UISprite m_InfoBG;

    public UILabel m_CharStatLabel;//캐릭터 능력치
    public UILabel m_DiceStatLabel;//주사위 능력치
    public UILabel m_OopartHeroSkillLabel;//[999999]에 장착된 조각/영웅 스킬

    /// <summary>
    /// Created on the first build in which the costume has a PR skill and actLimitTime is positive;
    /// on later builds it is only reactivated or hidden.
    /// </summary>
    private ItemUI_Character_Skill_Info m_ItemUICharacterCostumeSkillInfo;
    /// <summary>
    /// Row i shows stat i of the shared order set up in SetCharacterInfo (0–5 character, 6–11
    /// dice). These lists grow when more rows are needed and are never shrunk.
    /// </summary>
    private List<ItemUI_Character_Stat_Info_Ability> m_ItemUICharacterStatInfoAbilityList = new List<ItemUI_Character_Stat_Info_Ability>();
    private List<ItemUI_Character_Skill_Info> m_ItemUICharacterHeroSkillInfoList = new List<ItemUI_Character_Skill_Info>();
    private List<ItemUI_Character_Skill_Info> m_ItemUICharacterOopartsSkillInfoList = new List<ItemUI_Character_Skill_Info>();

    public void OnClickOnShowAbilityClose()
    {
        // Shared by the close button and BackButton, so both close the panel the same way.
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
    }

    public override void DestroyContents()
    {
        // Whoever reads IntentReturn gets this single key set to true, marking that the ability
        // panel was closed.
        var param = new Dictionary<string, object>();
        param.Add("ability_show_close", true);
        IntentReturn = param;
    }

    public override void CreateContents()
    {
        // The top menu toggle is updated before the panel content is built.
        SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.UpdateToggleTopMenu(true);
        ResetCharacterInfo();
        SetCharacterInfo();

        // Set only after the content is built.
        AllowBackKey = true;
    }

    void ResetCharacterInfo()
    {
    }

    void SetCharacterInfo()
    {
        // Nothing is passed in: the deck and dice come straight from the account singleton, so the
        // panel always reflects the current selection.
        var userDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
        var userDice = SingletonGO<UserAccount>.Instance.UserInfo.CurDice;


        var userCharCard = userDeck.UserChar;
        var userOopartList = userDeck.UserOparts;//장착된 조각

        int curCharIdx = userCharCard.UserCharIdx;
        int curCharUse = userCharCard.Used;
        int curCharLv = userCharCard.Level;
        int curDiceLv = userDice.Level;

        int charIndex = userCharCard.CharIdx;
        int diceIndex = userDice.DiceIdx;
        int costumeIndex = userCharCard.CostumeIdx;
        int actLimitTime = userCharCard.ActLimitTime;

        List<string> abilityName = new List<string>();
        List<int> abilityValue = new List<int>();

        //stat
        string statName0 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);
        string statName1 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);
        string statName2 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);
        string statName3 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);
        string statName4 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);
        string statName5 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);
        string statName6 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 326);
        string statName7 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 9);
        string statName8 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 10);
        string statName9 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 8);
        string statName10 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 11);
        string statName11 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 7);
        // The order of these twelve names is the index order used by abilityValue, minList,
        // maxList, oopartPercentList and the row list: slots 0–5 are character stats and 6–11 dice
        // stats.
        abilityName.Add(statName0);
        abilityName.Add(statName1);
        abilityName.Add(statName2);
        abilityName.Add(statName3);
        abilityName.Add(statName4);
        abilityName.Add(statName5);
        abilityName.Add(statName6);
        abilityName.Add(statName7);
        abilityName.Add(statName8);
        abilityName.Add(statName9);
        abilityName.Add(statName10);
        abilityName.Add(statName11);

        // Each stat's table MaxPT, in the same order as the names, later passed as the third Init
        // argument of its row.
        abilityValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldKeyLuckValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatSalaryUPValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatGoldBonusUPValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatLoanBonusUPValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatIslandEscapeDCValue().MaxPT);
        abilityValue.Add(SingletonGO<TableMGR>.Instance.DiceStatPtData.GetStatDiceDoubleUPValue().MaxPT);

        // On the first call the list is empty (0 < 12), so all twelve rows are created; later
        // calls find twelve rows and reuse them.
        if (m_ItemUICharacterStatInfoAbilityList.Count < abilityName.Count)
        {
            for (int i = 0; i < abilityName.Count; i++)
            {
                if (i == 6)
                {
                    // Reparenting the dice label right before the seventh row is cloned puts it at
                    // the end of the grid's children, so it sits after the six character rows and
                    // before the six dice rows in sibling order.
                    m_DiceStatLabel.transform.SetParent(m_CharacterStatInfoGrid.transform);
                }

                var abilityInfo = UnityEngine.Object.Instantiate(m_CharacterStatPrefab, m_CharacterStatInfoGrid.transform);
                m_ItemUICharacterStatInfoAbilityList.Add(abilityInfo);
            }
        }

        List<int> minList = new List<int>();
        List<int> maxList = new List<int>();

        // May be null when the deck has no matching costume; the costume extras below fall back to
        // 0 in that case.
        CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIndex);
        CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIndex);
        CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charCardInfo.Grade);
        CCharGrowupInfo charGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(charCardInfo.Grade);
        CDiceInfo diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(diceIndex);
        // Level ranges used as the upper end of the stat interpolation below, for character stats
        // and dice stats respectively.
        int maxCharLevel = charGrowupInfo.MaxLevel;
        int maxDiceLevel = diceInfo.MaxEnhancing;
        // Indexed by the position of each equipped oopart; a -1 entry makes that oopart contribute
        // no stat bonus.
        int[] oopartsSlot = charSlotInfo.OopartsSlot;
        
        CharHero[] userHeroeList = userDeck.UserHeros;
        Oopart[] userOopartsList = userDeck.UserOparts;
        // Only this branch fills minList and maxList; if it is skipped they stay empty and the
        // stat row loop further down does nothing.
        if (charCardInfo != null)
        {
            // The badge sprite name is built from the lowercased converted grade, so the sprite
            // atlas must contain a matching "img_badge_grade_" entry.
            m_CharacterGrade.spriteName = "img_badge_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
            var charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
            if (charInfo!=null)
            {
                // When no char info is found the name label keeps whatever text it had before.
                m_CharacterName.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
            }

            // The level is inserted into a localized format string rather than concatenated.
            m_CharacterLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), curCharLv);

            int minStatDiceControlUP = charCardInfo.StatDiceControlUP_Min;
            int minStatDiceLucky = charCardInfo.StatDiceLucky_Min;
            int minStatStartMoneyUP = charCardInfo.StatStartMoneyUP_Min;
            int minStatBuildCostDC = charCardInfo.StatBuildCostDC_Min;
            int minStatTollCostDC = charCardInfo.StatTollCostDC_Min;
            int minStatTakeOverDC = charCardInfo.StatTakeOverDC_Min;

            int minStatGoldKeyLuck= diceInfo.StatGoldKeyLuck_Min;
            int minStatSalaryUP = diceInfo.StatSalaryUP_Min;
            int minStatGoldBonusUP = diceInfo.StatGoldBonusUP_Min;
            int minStatLoanBonusUP = diceInfo.StatLoanBonusUP_Min;
            int minStatIslandEscapeDC = diceInfo.StatIslandEscapeDC_Min;
            int minStatDiceDoubleUP = diceInfo.StatDiceDoubleUP_Min;

    
            // Same order as abilityName: six minimums from the character card, then six from the
            // dice.
            minList.Add(minStatDiceControlUP);
            minList.Add(minStatDiceLucky);
            minList.Add(minStatStartMoneyUP);
            minList.Add(minStatBuildCostDC);
            minList.Add(minStatTollCostDC);
            minList.Add(minStatTakeOverDC);
            minList.Add(minStatGoldKeyLuck);
            minList.Add(minStatSalaryUP);
            minList.Add(minStatGoldBonusUP);
            minList.Add(minStatLoanBonusUP);
            minList.Add(minStatIslandEscapeDC);
            minList.Add(minStatDiceDoubleUP);



            int maxStatDiceControlUP = charCardInfo.StatDiceControlUP_Max;
            int maxStatDiceLucky = charCardInfo.StatDiceLucky_Max;
            int maxStatStartMoneyUP = charCardInfo.StatStartMoneyUP_Max;
            int maxStatBuildCostDC = charCardInfo.StatBuildCostDC_Max;
            int maxStatTollCostDC = charCardInfo.StatTollCostDC_Max;
            int maxStatTakeOverDC = charCardInfo.StatTakeOverDC_Max;

            int maxStatGoldKeyLuck = diceInfo.StatGoldKeyLuck_Max;
            int maxStatSalaryUP = diceInfo.StatSalaryUP_Max;
            int maxStatGoldBonusUP = diceInfo.StatGoldBonusUP_Max;
            int maxStatLoanBonusUP = diceInfo.StatLoanBonusUP_Max;
            int maxStatIslandEscapeDC = diceInfo.StatIslandEscapeDC_Max;
            int maxStatDiceDoubleUP = diceInfo.StatDiceDoubleUP_Max;


            // Maximums in the identical order, so minList[i] and maxList[i] always describe the
            // same stat.
            maxList.Add(maxStatDiceControlUP);
            maxList.Add(maxStatDiceLucky);
            maxList.Add(maxStatStartMoneyUP);
            maxList.Add(maxStatBuildCostDC);
            maxList.Add(maxStatTollCostDC);
            maxList.Add(maxStatTakeOverDC);
            maxList.Add(maxStatGoldKeyLuck);
            maxList.Add(maxStatSalaryUP);
            maxList.Add(maxStatGoldBonusUP);
            maxList.Add(maxStatLoanBonusUP);
            maxList.Add(maxStatIslandEscapeDC);
            maxList.Add(maxStatDiceDoubleUP);

        }

        // One percentage slot per stat, starting at 0. Slots are overwritten, not summed, so when
        // two ooparts write the same slot the later one in the deck wins.
        List<float> oopartPercentList = new List<float>();//조각 UP
        for (int j = 0; j < 12; j++)
        {
            oopartPercentList.Add(0);
        }

        // Walks the deck's equipped ooparts; position j selects both the oopart and its slot entry
        // in oopartsSlot.
        for (int j = 0; j < userOopartList.Length; j++)
        {
            if (oopartsSlot[j] != -1)
            {
                int sIdx = userOopartList[j].SlotIdx;
                int userOopartIdx = userOopartList[j].UserOpartIdx;
                int opartIdx = userOopartList[j].OpartIdx;
                int level = userOopartList[j].Level;

                CCharOopartsInfo oopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartIdx);
                // Only the first skill listed on the oopart is considered for stat bonuses.
                CCharOopartsSkillInfo skillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(oopartInfo.Skill[0]);

                CCharOopartsGrowupInfo oopartGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartInfo.grade);


                // How many enhance levels the oopart is below its grade's cap. Example: MaxEnhance
                // 10, level 7 gives 3; at the cap the gap is 0 and the table value is used
                // unchanged.
                int levelGap = oopartGrowupInfo.MaxEnhance - level;

                // Only skills with this condition code change the stats shown; skills with any
                // other condition leave every slot at 0.
                if (skillInfo.ConditionIdx == 2024)
                {
                    float percent = GetStat(skillInfo, levelGap);
                    // Each single-value action code is routed to one fixed stat slot; the slot
                    // index is what links it to a row.
                    if (skillInfo.ActionIdx == 1035)
                    {
                        oopartPercentList[1] = percent;
                    }
                    else if (skillInfo.ActionIdx == 1034)
                    {
                        oopartPercentList[0] = percent;
                    }
                    else if (skillInfo.ActionIdx == 1031)
                    {
                        oopartPercentList[3] = percent;
                    }
                    else if (skillInfo.ActionIdx == 1033 || skillInfo.ActionIdx == 1105)
                    {
                        // Two different action codes feed the same slot 11.
                        oopartPercentList[11] = percent;
                    }
                    else if (skillInfo.ActionIdx == 1110)
                    {
                        oopartPercentList[2] = percent;
                    }
                    else if (skillInfo.ActionIdx == 1021)
                    {
                        oopartPercentList[4] = percent;
                    }
                    else
                    {
                        // Remaining codes may carry several values; for the two handled below the
                        // first two values go to slots 0 and 1, with 1104 writing them in swapped
                        // order. Any other code leaves the slots untouched.
                        var percentList = GetStats(skillInfo, levelGap);

                        if (skillInfo.ActionIdx == 1104)
                        {
                            oopartPercentList[1] = percentList[0];
                            oopartPercentList[0] = percentList[1];
                        }
                        else if (skillInfo.ActionIdx == 1103)
                        {
                            oopartPercentList[0] = percentList[0];
                            oopartPercentList[1] = percentList[1];
                        }
                        else if (skillInfo.ActionIdx == 1103)
                        {
                            oopartPercentList[0] = percentList[0];
                            oopartPercentList[1] = percentList[1];
                        }
                    }
                }
            }

        }


        // Costume extras apply only to the six character stats; a null costume or a -1 table entry
        // counts as 0.
        int[] extraAbility = new int[6];//이벤타 능력치
        extraAbility[0] = (costumeData == null || costumeData.AddStatDiceControlUP_Min == -1) ? 0 : costumeData.AddStatDiceControlUP_Min;
        extraAbility[1] = (costumeData == null || costumeData.AddStatDiceLucky_Min == -1) ? 0 : costumeData.AddStatDiceLucky_Min;
        extraAbility[2] = (costumeData == null || costumeData.AddStatStartMoneyUP_Min == -1) ? 0 : costumeData.AddStatStartMoneyUP_Min;
        extraAbility[3] = (costumeData == null || costumeData.AddStatBuildCostDC_Min == -1) ? 0 : costumeData.AddStatBuildCostDC_Min;
        extraAbility[4] = (costumeData == null || costumeData.AddStatTollCostDC_Min == -1) ? 0 : costumeData.AddStatTollCostDC_Min;
        extraAbility[5] = (costumeData == null || costumeData.AddStatTakeOverDC_Min == -1) ? 0 : costumeData.AddStatTakeOverDC_Min;

        string[] extraAbilityName = new string[6];
        extraAbilityName[0] = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);
        extraAbilityName[1] = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);
        extraAbilityName[2] = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);
        extraAbilityName[3] = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);
        extraAbilityName[4] = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);
        extraAbilityName[5] = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);

        int[] extraAbilityMax = new int[6];
        extraAbilityMax[0] = (costumeData != null) ? costumeData.AddStatDiceControlUP_Max : 0;
        extraAbilityMax[1] = (costumeData != null) ? costumeData.AddStatDiceLucky_Max : 0;
        extraAbilityMax[2] = (costumeData != null) ? costumeData.AddStatStartMoneyUP_Max : 0;
        extraAbilityMax[3] = (costumeData != null) ? costumeData.AddStatBuildCostDC_Max : 0;
        extraAbilityMax[4] = (costumeData != null) ? costumeData.AddStatTollCostDC_Max : 0;
        extraAbilityMax[5] = (costumeData != null) ? costumeData.AddStatTakeOverDC_Max : 0;

        //조각, 의상에 따라 능력치 표시
        if (minList.Count > 0 && maxList.Count > 0)
        {
            // Runs only when the card-info branch filled the min/max lists.
            for (int i = 0; i < minList.Count; i++)
            {
                int minStat = minList[i];//기본 능력치
                int maxStat = maxList[i];
                // Converts the stored percentage to a fraction, e.g. 15 becomes 0.15, before it is
                // handed to the row.
                float charOopartAdditionalStatPercent = oopartPercentList[i] / 100f;
                // Dice stats (i ≥ 6) never get a costume extra.
                int extraAbilityIndex = (i < extraAbility.Length) ? extraAbility[i] : 0;
                string abilityNameIndex = abilityName[i];
                // A row is shown when the stat has a positive base or a positive costume extra; a
                // base of -1 with an extra is then displayed from 0.
                if (minStat > 0 || extraAbilityIndex > 0)
                {
                    minStat = (minStat == -1) ? 0 : minStat;

                    m_ItemUICharacterStatInfoAbilityList[i].gameObject.SetActive(true);

                    int statValue = 0;
                    if (i<6)
                    {
                        // Linear interpolation from min at level 1 to max at the level cap, in
                        // integer arithmetic. Example: min 10, max 50, level 3, cap 5 gives 10 +
                        // (2*40)/4 = 30; the division truncates before FloorToInt, which only
                        // converts the result.
                        statValue = Mathf.FloorToInt(minStat + ((curCharLv - 1) * (maxStat - minStat) / (maxCharLevel - 1)));
                    }
                    else
                    {
                        // Same interpolation for dice stats, driven by dice level and the dice
                        // enhance cap instead.
                        statValue = Mathf.FloorToInt(minStat + ((curDiceLv - 1) * (maxStat - minStat) / (maxDiceLevel - 1)));
                    }

                    // The row receives the name, the interpolated base, the table MaxPT, the
                    // oopart fraction and the costume extra, and does its own display math.
                    m_ItemUICharacterStatInfoAbilityList[i].Init(abilityNameIndex, statValue, abilityValue[i], charOopartAdditionalStatPercent, extraAbilityIndex);
                }
                else
                {
                    // Hidden rows keep their previous data until they are shown again.
                    m_ItemUICharacterStatInfoAbilityList[i].gameObject.SetActive(false);
                }
            }
        }

        // Rows were toggled on and off, so the grid is laid out again right away to close the
        // gaps.
        m_CharacterStatInfoGrid.repositionNow = true;
        m_CharacterStatInfoGrid.Reposition();



        // The costume skill row needs all three: a costume, a PR skill other than -1, and a
        // positive actLimitTime.
        if (costumeData != null && costumeData.PRSkill != -1 && actLimitTime > 0)
        {
            if (m_ItemUICharacterCostumeSkillInfo == null)
            {
                m_ItemUICharacterCostumeSkillInfo = UnityEngine.Object.Instantiate(m_HeroSkillPrefab, m_CharacterSkillInfoGrid.transform);
            }

            var costumePRSkillDataInfo = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(costumeData.PRSkill);
            m_ItemUICharacterCostumeSkillInfo.CostumeSkillInit(costumePRSkillDataInfo);

            m_ItemUICharacterCostumeSkillInfo.gameObject.SetActive(true);
        }
        else if (m_ItemUICharacterCostumeSkillInfo != null)
        {
            // Hiding rather than destroying lets a later build reuse the same object.
            m_ItemUICharacterCostumeSkillInfo.gameObject.SetActive(false);
        }

        // Becomes true only when at least one new skill row was instantiated on this call.
        bool update = false;
        // Starting at the current pool size means existing rows are reused and only the shortfall
        // is created.
        for (int i = m_ItemUICharacterHeroSkillInfoList.Count; i < userHeroeList.Length; i++)
        {
            var heroSkillInfo = UnityEngine.Object.Instantiate(m_HeroSkillPrefab, m_CharacterSkillInfoGrid.transform);
            m_ItemUICharacterHeroSkillInfoList.Add(heroSkillInfo);
            update = true;
        }
        // Same growth rule for oopart rows, cloned from their own prefab.
        for (int i = m_ItemUICharacterOopartsSkillInfoList.Count; i < userOopartList.Length; i++)
        {
            var oopartSkillInfo = UnityEngine.Object.Instantiate(m_OopartsPrefab, m_CharacterSkillInfoGrid.transform);
            m_ItemUICharacterOopartsSkillInfoList.Add(oopartSkillInfo);
            update = true;
        }

        if (update)
        {
            // Moving every row out of the grid and back places it last among the siblings, so the
            // hero rows end up in order followed by the oopart rows; the costume row is not moved.
            for (int i = 0; i < m_ItemUICharacterHeroSkillInfoList.Count; i++)
            {
                m_ItemUICharacterHeroSkillInfoList[i].transform.SetParent(transform);
                m_ItemUICharacterHeroSkillInfoList[i].transform.SetParent(m_CharacterSkillInfoGrid.transform);
            }
            for (int i = 0; i < m_ItemUICharacterOopartsSkillInfoList.Count; i++)
            {
                m_ItemUICharacterOopartsSkillInfoList[i].transform.SetParent(transform);
                m_ItemUICharacterOopartsSkillInfoList[i].transform.SetParent(m_CharacterSkillInfoGrid.transform);
            }
        }
        // Binding and visibility of the skill rows happen in SetSkillInfo, which relies on the
        // pools grown above being at least as long as the arrays.
        SetSkillInfo(userHeroeList, userOopartList, charCardInfo);
    }

    /// <summary>
    /// Binds pooled skill rows by position: row i shows hero or oopart i and takes its slot value
    /// from the grade's slot table; surplus rows are hidden.
    /// </summary>
    void SetSkillInfo(CharHero[] charHeroList, Oopart[] charOopartList, CCharCardInfo cardInfo)
    {
        bool enableHero = false;
        bool enableOoparts = false;

        var charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(cardInfo.Grade);
        // The background height is 30 per skill row plus one extra row. Example: 2 heroes and 3
        // ooparts give (2 + 3 + 1) * 30 = 180.
        m_InfoBG.height = (charHeroList.Length + charOopartList.Length + 1) * 30;

        if (charHeroList.Length>0)
        {
            enableHero = true;

            // Indexed by row position, so the grade's hero slot table needs an entry for every
            // equipped hero.
            int[] heroSlotSeq = charSlotInfo.HeroSlot;

            for (int i = 0; i < m_ItemUICharacterHeroSkillInfoList.Count; i++)
            {
                if (i < charHeroList.Length)
                {
                    m_ItemUICharacterHeroSkillInfoList[i].gameObject.SetActive(true);
                    int charIdx = charHeroList[i].SlotIdx;
                    int userHeroIdx = charHeroList[i].UserHeroIdx;
                    int resIdx = charHeroList[i].ResIdx;
                    int used = charHeroList[i].Used;
                    int heroIdx = charHeroList[i].HeroIdx;
                    int pieceCount = charHeroList[i].PieceCnt;

                    // The row is initialized from the hero index and the slot value at the same
                    // position.
                    m_ItemUICharacterHeroSkillInfoList[i].HeroInit(heroIdx, heroSlotSeq[i]);
                }
                else
                {
                    m_ItemUICharacterHeroSkillInfoList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With no heroes every pooled hero row is hidden.
            for (int i = 0; i < m_ItemUICharacterHeroSkillInfoList.Count; i++)
            {
                m_ItemUICharacterHeroSkillInfoList[i].gameObject.SetActive(false);
            }
        }
        if (charOopartList.Length>0)
        {
            enableOoparts = true;

            int[] oopartsSlot = charSlotInfo.OopartsSlot;

            for (int i = 0; i < m_ItemUICharacterOopartsSkillInfoList.Count; i++)
            {
                if (i < charOopartList.Length)
                {
                    m_ItemUICharacterOopartsSkillInfoList[i].gameObject.SetActive(true);
                    int slotIdx = charOopartList[i].SlotIdx;
                    int userOopartIdx = charOopartList[i].UserOpartIdx;
                    int oopartIdx = charOopartList[i].OpartIdx;
                    int used = charOopartList[i].Used;
                    int level = charOopartList[i].Level;

                    // Oopart rows also receive the enhance level in addition to the index and slot
                    // value.
                    m_ItemUICharacterOopartsSkillInfoList[i].OopartsInit(oopartIdx, oopartsSlot[i], level);
                }
                else
                {
                    m_ItemUICharacterOopartsSkillInfoList[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_ItemUICharacterOopartsSkillInfoList.Count; i++)
            {
                m_ItemUICharacterOopartsSkillInfoList[i].gameObject.SetActive(false);
            }
        }
        // The skill grid is laid out again only when at least one hero or oopart is equipped.
        if (!enableHero && !enableOoparts)
        {
            return;
        }

        m_CharacterSkillInfoGrid.repositionNow = true;
        m_CharacterSkillInfoGrid.Reposition();
    }

    /// <summary>
    /// Scales the skill's first parameter down by the level gap: Aparam[0] - gap * aNumP[0].
    /// Example: 20 with step 2 and gap 3 gives 14; a step of -1 returns the table value as a fixed
    /// value.
    /// </summary>
    int GetStat(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
    {
        int firstValue = oopartsSkillInfo.Aparam[0];
        int firstUpgradeAp = oopartsSkillInfo.aNumP[0];


        int value = firstValue;

        if (firstUpgradeAp != -1)
        {
            value = firstValue - (levelGab * firstUpgradeAp);
        }

        return value;
    }

    /// <summary>
    /// Applies the GetStat rule to every parameter, skipping entries equal to -1. Skipped entries
    /// shift later ones down, e.g. Aparam [10, -1, 8] yields two values.
    /// </summary>
    List<int> GetStats(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
    {
        List < int > values=new List<int>();
        for (int i=0;i<oopartsSkillInfo.Aparam.Length;i++)
        {
            if (oopartsSkillInfo.Aparam[i] != -1)
            {
                int firstValue = oopartsSkillInfo.Aparam[i];
                int firstUpgradeAp = oopartsSkillInfo.aNumP[i];
               

                if (firstUpgradeAp != -1)
                {
                    values.Add( firstValue - (levelGab * firstUpgradeAp));
                }
                else
                {
                    values.Add(firstValue);
                }
            }
        }

        

        return values;
    }

    /// <summary>
    /// The back key closes the panel through the same path as the close button.
    /// </summary>
    protected override void BackButton()
    {
        OnClickOnShowAbilityClose();

    }
}
