/*
 * Computes a character's six shown stats and animates one slider per stat. Init must run first.
 * ParseStatData scales each stat from the card's minimum toward its maximum by level and adds
 * percent bonuses from the given parts. SetStatName labels the rows. ShowCharStatSlider then fills
 * each slider to the stat's value over that stat's cap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public class ItemUI_CharStat : MonoBehaviour 
{
    /// <summary>
    /// One stat row: statValue is the shown number, and statInner is the cap that scales the
    /// slider.
    /// </summary>
    [Serializable]
    public class UI_StatInfo
    {
        [HideInInspector]
        public int statValue;
        [HideInInspector]
        public int statInner;
        public UILabel statName;
        public UILabel statValueTxt;
        public UISlider slider;
    }

	public List<UI_StatInfo> statInfoList;

    public void Init(Data_Character data, List<DataUI_Ooparts> oopartsData)
    {
        ParseStatData(data, oopartsData);
        SetStatName();

        for (int i = 0; i < statInfoList.Count; i++)
        {
            statInfoList[i].statValueTxt.text = statInfoList[i].statValue.ToString();
        }
    }

    #region 캐릭터 스탯 슬라이더 (Character Stat Slider)

    void ParseStatData(Data_Character data, List<DataUI_Ooparts> oopartsData)
    {
        int level = data.m_Level;
        int charIdx = data.m_CharIdx;
        // The min, max and cap lists hold six stats in the same order as the statInfoList rows.
        // The caps come from the shared stat point table, not from the card.
        List<int> listMinValue = new List<int>();  // 주사위 운, 제어 캐릭터, 출발 보상, 건설 비용, 통행료 비용, 인수 비용
        List<int> listMaxValue = new List<int>();  // 주사위 운, 제어 캐릭터, 출발 보상, 건설 비용, 통행료 비용, 인수 비용
        List<int> listMaxInnerValue = new List<int>();  // 주사위 운, 제어 캐릭터, 출발 보상, 건설 비용, 통행료 비용, 인수 비용

        CCharCardInfo cardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx, true);
        CCharGrowupInfo growInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(cardInfo.Grade);
        // The top level of the card's grade marks the end of the level scale.
        int maxLevel = growInfo.MaxLevel;
        if(cardInfo != null)
        {
            // 캐릭터 스탯치 1
            int stat_dice_1 = cardInfo.StatDiceLucky_Min;
            int stat_dice_2 = cardInfo.StatDiceControlUP_Min;
            int stat_dice_3 = cardInfo.StatStartMoneyUP_Min;
            int stat_dice_4 = cardInfo.StatBuildCostDC_Min;
            int stat_dice_5 = cardInfo.StatTollCostDC_Min;
            int stat_dice_6 = cardInfo.StatTakeOverDC_Min;

            // 실제 카드 표시용 스탯치. 아이템 부재 시 이 수치대로 표시.
            listMinValue.Add(stat_dice_1);
            listMinValue.Add(stat_dice_2);
            listMinValue.Add(stat_dice_3);
            listMinValue.Add(stat_dice_4);
            listMinValue.Add(stat_dice_5);
            listMinValue.Add(stat_dice_6);

            // 캐릭터 스탯치 2
            int stat_dice_7 = cardInfo.StatDiceLucky_Max;
            int stat_dice_8 = cardInfo.StatDiceControlUP_Max;
            int stat_dice_9 = cardInfo.StatStartMoneyUP_Max;
            int stat_dice_10 = cardInfo.StatBuildCostDC_Max;
            int stat_dice_11 = cardInfo.StatTollCostDC_Max;
            int stat_dice_12 = cardInfo.StatTakeOverDC_Max;

            // 실제 카드 표시용 스탯치. 아이템 부재 시 이 수치대로 표시.
            listMaxValue.Add(stat_dice_7);
            listMaxValue.Add(stat_dice_8);
            listMaxValue.Add(stat_dice_9);
            listMaxValue.Add(stat_dice_10);
            listMaxValue.Add(stat_dice_11);
            listMaxValue.Add(stat_dice_12);

            // 캐릭터 스탯치 3
            listMaxInnerValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
            listMaxInnerValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
            listMaxInnerValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
            listMaxInnerValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
            listMaxInnerValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
            listMaxInnerValue.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT); 
        }

		//옵션 스탯 적용
        List<int> listOopartsValue = new List<int>(); 

        // Bonus slots start at zero, so a stat with no matching part keeps its level value.
        for (int i = 0; i < 12; i++)
        {
            listOopartsValue.Add(0);
        }

        if (oopartsData != null && oopartsData.Count > 0)
        {
            for (int i = 0; i < oopartsData.Count; i++)
            {
                int opartsIndex = oopartsData[i].m_OpartIdx;
                int opratsLevel = oopartsData[i].m_Level;
                // Parts with index -1 are skipped.
                if (opartsIndex == -1)
                {
                    continue;
                }

                CCharOopartsInfo opartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIndex, true);
                // Only the first skill of each part counts.
                CCharOopartsSkillInfo skillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(opartsInfo.Skill[0]);
                CCharOopartsGrowupInfo opartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(opartsInfo.grade);

                // How many levels the part is short of its max enhance; this is 0 at max enhance.
                int levelGab = opartsGrowupInfo.MaxEnhance - opratsLevel;
                // Only skills with condition 2024 add a bonus, and the action id picks the slot.
                // Because the slot is assigned, not added to, a later part with the same action
                // replaces an earlier one.
                if (skillInfo.ConditionIdx == 2024)
                {
                    int stat = GetOopartsStat(skillInfo, levelGab);
                    if (skillInfo.ActionIdx == 1035)
                    {
                        listOopartsValue[0] = stat; // 주사위 운
                    }
                    else if (skillInfo.ActionIdx == 1034)
                    {
                        listOopartsValue[1] = stat; // 제어 캐릭터
                    }
                    else if (skillInfo.ActionIdx == 1031)
                    {
                        listOopartsValue[3] = stat;
                    }
                    else if (skillInfo.ActionIdx == 1033)
                    {
                        listOopartsValue[11] = stat;
                    }
                }
            }
        }

        for (int i = 0; i < statInfoList.Count; i++)
        {
            int statRetMin = listMinValue[i];
            int statRetMax = listMaxValue[i];
            float statRetOption = listOopartsValue[i];
            // Bonuses are percents, so 10 becomes 0.1.
            statRetOption *= 0.01f;
            UISlider slider = statInfoList[i].slider;
            slider.value = 0;

            int statRet = 0;

            // 레벨 차이 반영 - 기본스탯 + ((레벨-1) * (스탯max-스탯min) / (레벨max-1))
            statRet = Mathf.FloorToInt(statRetMin + ((level - 1) * (statRetMax - statRetMin) / (maxLevel - 1)));
            // A 10 percent bonus on 23 adds floor(2.3) = 2, giving 25.
            if (statRetOption != 0)
            {
                // 캐릭터 스탯 * 옵션 스탯(보정치, %)
                statRet += Mathf.FloorToInt(statRet * statRetOption);
            }
            statInfoList[i].statValue = statRet;
            statInfoList[i].statInner = listMaxInnerValue[i];
        }
    }

    void SetStatName()
    {
        List<string> listStatName = new List<string>();

        // Names are added in this id order, so row i gets the i-th name, and rows beyond six get
        // empty text.
        string name01 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);
        string name02 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);
        string name03 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);
        string name04 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);
        string name05 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);
        string name06 = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);

        listStatName.Add(name01);
        listStatName.Add(name02);
        listStatName.Add(name03);
        listStatName.Add(name04);
        listStatName.Add(name05);
        listStatName.Add(name06);

        if (statInfoList == null || statInfoList.Count == 0)
            return;

        for (int i = 0; i < statInfoList.Count; i++)
        {
            statInfoList[i].statName.text = i < listStatName.Count ? listStatName[i] : string.Empty;
        }
    }

    int GetOopartsStat(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
    {
        int aparam = oopartsSkillInfo.Aparam[0];
        int anum = oopartsSkillInfo.aNumP[0];
        // With anum -1 the first parameter is used as it is. Otherwise, for example, aparam 20 and
        // anum 2 at three levels short give 20 - 6 = 14.
        int stat = aparam;
        if (anum != -1)
        {
            stat = aparam - (levelGab * anum);
        }
        return stat;
    }

    /// <summary>
    /// Stopping earlier fills first keeps two runs from driving the same slider.
    /// </summary>
    public void ShowCharStatSlider()
    {
        // slider.value 설정
        StopAllCoroutines();
        for (int i = 0; i < statInfoList.Count; i++)
        {
            statInfoList[i].slider.value = 0;
            StartCoroutine(coShowCharacterStatChange(statInfoList[i].slider, statInfoList[i].statValue, statInfoList[i].statInner));
        }
    }

    IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue)
    {
        float loopTimeLimit = 2.0f;
        float lerpValue = 0;
        float speed = 1.5f;
        float timer = 0.0f;
        float sliderCurrentValue = slider.value;
        // The fill target is value over cap; for example, 25 of 100 gives 0.25.
        float sliderChangeValue = (float)targetValue / (float)maxInnerValue;

        while (true)
        {
            // Lerp clamps its factor at 1 and timer grows by 1.5 per second, so the fill reaches
            // the target after about 0.67 seconds. The 2-second limit ends the loop if the
            // equality test never holds.
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;
            lerpValue = value;

            slider.value = lerpValue;

            if (slider.value == sliderChangeValue || timer > loopTimeLimit)
            {
                // Snapping to the target makes the slider end on the exact value.
                slider.value = sliderChangeValue;
                break;
            }
            yield return new WaitForSeconds(0.01f);
        }
		
        yield return null;
    }
    #endregion
}
