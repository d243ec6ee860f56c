/*
 * Fills one skill row with a one-letter category (H hero, O oopart, C costume) and a description
 * built from table data. Each init method looks up the skill through TableMGR and joins a
 * condition string from StrMGR with an action string formatted from the skill's parameters. Slot
 * -1 greys the row out; other slots tint the action text with NGUI colour tags.
 */
using UnityEngine;

public class ItemUI_Character_Skill_Info : MonoBehaviour {
    public UILabel infoLabel;
    public UILabel categoryLabel;

    // 히어로 스킬
    public void HeroInit(int heroIdx, int Slot) {
        categoryLabel.text = "H";

        // 히어로 ID를 통해 스킬 ID 확인
        CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);

        // When the hero or its skill list is missing, only the "H" category is set and infoLabel
        // keeps its old text.
        if (charHeroInfo != null)
        {
            if (charHeroInfo.Skill != null && charHeroInfo.Skill.Length > 0)
            {
                // Only the first skill in the hero's list is described.
                int heroSkillIdx = charHeroInfo.Skill[0];
                CCharHeroSkillInfo charHeroSkillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(heroSkillIdx);
                if(charHeroSkillInfo != null)
                {
                    // 최종으로 재료로 붙는 스킬의 description을 입력.

                    string descriptionString = string.Empty;

                    // Slot -1 shows the description in grey; any other slot colours the action
                    // part with a cyan tag.
                    if (Slot == -1)
                    {
                        descriptionString = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ConditionStrIdx);
                        descriptionString += SetHeroSkillText(charHeroSkillInfo);
                        infoLabel.color = Color.gray;
                        categoryLabel.color = Color.gray;
                    }
                    else
                    {
                        descriptionString = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ConditionStrIdx);
                        // The cyan tag has no closing "[-]", so the colour runs to the end of the
                        // label text.
                        descriptionString = descriptionString + "[00FFFFFF]" + SetHeroSkillText(charHeroSkillInfo);
                    }
                    infoLabel.text = descriptionString;
                }
                else
                {
                    // A missing skill record shows a fixed string from the OUTGAMEUI2 table in red
                    // instead of a description.
                    infoLabel.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
                }
            }
        }
    }

    // 오파츠 스킬
    public void OopartsInit(int opartIdx, int Slot, int level) {
        categoryLabel.text = "O";

        // 오파츠 ID를 통해 스킬 ID 확인
        CCharOopartsInfo charOopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartIdx);

        if (charOopartInfo != null)
        {
            //오파츠의 고유능력 db 확인.
            CCharOopartsGrowupInfo charOopartsGrowupInfo= SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(charOopartInfo.grade);
            if (charOopartsGrowupInfo != null)
            {
                //오파츠 스킬 db 확인
                CCharOopartsSkillInfo charOopartSkillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(charOopartInfo.Skill[0]);
                if (charOopartSkillInfo != null)
                {
                    string descriptionString = string.Empty;
                    // The activation chance drops by SProbANum for each level below MaxEnhance,
                    // e.g. Sprob 30, MaxEnhance 5, level 3, SProbANum 2 gives 30 - 2 * 2 = 26.
                    int sprob = charOopartSkillInfo.Sprob - ((charOopartsGrowupInfo.MaxEnhance - level) * charOopartSkillInfo.SProbANum);

                    if (Slot == -1) {
                        descriptionString = SingletonGO<StrMGR>.Instance.GetString(charOopartSkillInfo.ConditionStrIdx);
                        descriptionString = descriptionString + SetOopartsSkillText(charOopartSkillInfo, charOopartsGrowupInfo.MaxEnhance - level);

                        // The reduced chance is used only when SProbANum is positive; otherwise
                        // the base Sprob is shown unchanged.
                        if (charOopartSkillInfo.SProbANum > 0)
                        {
                            descriptionString += string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), sprob);
                        }
                        else
                        {
                            descriptionString += string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), charOopartSkillInfo.Sprob);
                        }

                        infoLabel.color = Color.gray;
                        categoryLabel.color = Color.gray;
                    }
                    else
                    {
                        descriptionString = SingletonGO<StrMGR>.Instance.GetString(charOopartSkillInfo.ConditionStrIdx);
                        // Action text is tinted light blue and the chance line red, each closed
                        // with "[-]" so the colours don't spill.
                        descriptionString = descriptionString + "[9BC1FFFF]" + SetOopartsSkillText(charOopartSkillInfo, charOopartsGrowupInfo.MaxEnhance - level) + "[-]";

                        if (charOopartSkillInfo.SProbANum > 0)
                        {
                            descriptionString = descriptionString + "[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), sprob) + "[-]";
                        }
                        else
                        {
                            descriptionString = descriptionString + "[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), charOopartSkillInfo.Sprob) + "[-]";
                        }
                    }
                    infoLabel.text = descriptionString;
                }
            }
        }
    }

    // 코스튬 스킬
    public void CostumeSkillInit(CostumePRSkillDataInfo costumePRSkillDataInfo) {
        categoryLabel.text = "C";

        // The condition text and the costume skill text are joined with a single space.
        infoLabel.text = string.Format("{0} {1}", 
            SingletonGO<StrMGR>.Instance.GetString(costumePRSkillDataInfo.ConditionStrIdx),
            ComUtils.GetCostumeSkillText(costumePRSkillDataInfo,0));
    }

    // 히어로 스킬에 대한 설명 문구를 반환.
    string SetHeroSkillText(CCharHeroSkillInfo charHeroSkillInfo) {

        string tempReturnString = string.Empty;
        // The first -1 among the three parameters decides how many are passed to the format
        // string, e.g. {5, 10, -1} formats with two values. If the first is -1, the string is used
        // unformatted.
        int actionParam1 = charHeroSkillInfo.Aparam[0];
        int actionParam2 = charHeroSkillInfo.Aparam[1];
        int actionParam3 = charHeroSkillInfo.Aparam[2];

        if (actionParam1 == -1)
        {
            tempReturnString = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx);
        }
        else if (actionParam1 != -1 && actionParam2 == -1)
        {
            tempReturnString = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), actionParam1);
        }
        else if (actionParam2 != -1 && actionParam3 == -1)
        {
            tempReturnString = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), actionParam1, actionParam2);
        }
        else if (actionParam3 != -1)
        {
            tempReturnString = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), actionParam1, actionParam2, actionParam3);
        }

        return tempReturnString;
    }

    // 오파츠 스킬에 대한 설명 문구를 반환.
    string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab) {
        string tempReturnString = string.Empty;
        int actionParam1 = oopartsSkillInfo.Aparam[0];
        int actionParam2 = oopartsSkillInfo.Aparam[1];
        int actionParam3 = oopartsSkillInfo.Aparam[2];

        int nActionParamType1 = oopartsSkillInfo.aNumP[0];
        int nActionParamType2 = oopartsSkillInfo.aNumP[1];
        int nActionParamType3 = oopartsSkillInfo.aNumP[2];

        int actionParamValue1 = actionParam1;
        int actionParamValue2 = actionParam2;
        int actionParamValue3 = actionParam3;

        if (nActionParamType1 != -1) {
            actionParamValue1 = actionParam1 - (levelGab * nActionParamType1);
        }

        if (nActionParamType2 != -1)
        {
            actionParamValue2 = actionParam2 - (levelGab * nActionParamType2);
        }

        if (nActionParamType3 != -1)
        {
            actionParamValue3 = actionParam3 - (levelGab * nActionParamType3);
        }

        // The argument count is chosen from the raw Aparam values, not the reduced ones, so a
        // parameter reduced to -1 still counts as present.
        if (actionParam1 == -1) {
            tempReturnString = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
        }
        else if (actionParam1 != -1 && actionParam2 == -1) {
            tempReturnString = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), actionParamValue1);
        }
        else if (actionParam2 != -1 && actionParam3 == -1) {
            tempReturnString = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), actionParamValue1, actionParamValue2);
        }
        else if (actionParam3 != -1) {
            tempReturnString = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), actionParamValue1, actionParamValue2, actionParamValue3);
        }

        return tempReturnString;
    }
}
