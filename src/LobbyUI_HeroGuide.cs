/*
 * Runs a hero guide panel with four tabs that switch which content objects and labels are visible.
 * Start opens the skill-growth tab, which builds one row per hero grade from a template row and
 * sets each row's three skill-level icons from the tables. The other three tabs hide that grid and
 * show fixed title, summary and tip text. Close hides the whole panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class LobbyUI_HeroGuide : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel BottomLabel;

    public UIGrid SkillGrowContentObj;
    public UIHeroSkillGrowDisplayInfo SkillGrowInfo;
    public GameObject SkillGrowSummaryObj;

    public UILabel SummaryLabel; // 설명
    public UILabel TipLabel; // 팁
    public GameObject BasicSkillContentObj; // 기본 스킬게시판
    public GameObject DiceSkillContentObj; // 주사위 스킬게시판
    public GameObject HeroSkillContentObj; // 자원 스킬게시판

    /// <summary>
    /// Rows of the growth grid; they are added in OnClickSkillGrow and never removed.
    /// </summary>
    List<UIHeroSkillGrowDisplayInfo> SkillGrowList = new List<UIHeroSkillGrowDisplayInfo>(5);

    void Start()
    {
        OnClickSkillGrow();
    }

    public void OnClickSkillGrow()
    {
        BasicSkillContentObj.SetActive(false);
        DiceSkillContentObj.SetActive(false);
        HeroSkillContentObj.SetActive(false);

        SummaryLabel.gameObject.SetActive(false);
        SkillGrowSummaryObj.gameObject.SetActive(true);
        SkillGrowContentObj.gameObject.SetActive(true);
        TitleLabel.text = "_영웅 등급별 스킬 레벨";

        // Rows still missing. With a grade limit of 5, the first call gives 5 and adds the
        // template plus 4 clones; later calls give 0, so no duplicate rows are made.
        int capacity = TableMGR.Instance.SystemInfoData.GetHeroGradeLimit.val - SkillGrowList.Count;

        if (0 < capacity)
        {
            // The template itself becomes the first row, which is why cloning starts at 1.
            SkillGrowList.Add(SkillGrowInfo);

            for (int i = 1; i < capacity; i++)
            {
                SkillGrowList.Add(Instantiate(SkillGrowInfo, SkillGrowContentObj.transform));
            }

            // Lays out the newly added children in the grid.
            SkillGrowContentObj.Reposition();
        }

        // Reused for every row; index 0, 1, 2 is basic, dice, hero, matching GradeSpriteArray.
        int[] skillArray = new int[3];

        for (int i = 0; i < SkillGrowList.Count; i++)
        {
            // Row i shows grade i + 1, so row 0 gets img_hero_star_1.
            SkillGrowList[i].gradeSprite.spriteName = string.Format("img_hero_star_{0}", i + 1);
            // 테이블에서 영웅 등급별 스킬 레벨 값을 가져온다.
            CCharHeroInfo charHeroInfo = TableMGR.Instance.GetCharHeroNextStarUpInfoByIdx(1001, i + 1, true);
            // The lookup above uses the fixed index 1001 with grade i + 1 for every row.
            skillArray[0] = charHeroInfo.BasicSkillLv;
            skillArray[1] = charHeroInfo.DiceSkillLv;
            skillArray[2] = charHeroInfo.HeroSkillLv;

            for (int j = 0; j < skillArray.Length; j++)
            {
                SkillGrowList[i].GradeSpriteArray[j].spriteName = TableMGR.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(skillArray[j]).SkillLvIcon;
            }
        }
    }

    public void OnClickBasicSkill()
    {
        // Each non-growth tab shows only its own board and the summary label.
        BasicSkillContentObj.SetActive(true);
        DiceSkillContentObj.SetActive(false);
        HeroSkillContentObj.SetActive(false);

        SummaryLabel.gameObject.SetActive(true);
        SkillGrowSummaryObj.gameObject.SetActive(false);
        SkillGrowContentObj.gameObject.SetActive(false);
        TitleLabel.text = "_기본 스킬";
        SummaryLabel.text = "_기본 스킬 설명";
        TipLabel.text = "_기본 스킬 팁";
    }

    public void OnClickDiceSkill()
    {
        BasicSkillContentObj.SetActive(false);
        DiceSkillContentObj.SetActive(true);
        HeroSkillContentObj.SetActive(false);

        SummaryLabel.gameObject.SetActive(true);
        SkillGrowSummaryObj.gameObject.SetActive(false);
        SkillGrowContentObj.gameObject.SetActive(false);
        TitleLabel.text = "_주사위 스킬";
        SummaryLabel.text = "_주사위 스킬 설명";
        TipLabel.text = "_주사위 스킬 팁";
    }

    public void OnClickHeroSkill()
    {
        BasicSkillContentObj.SetActive(false);
        DiceSkillContentObj.SetActive(false);
        HeroSkillContentObj.SetActive(true);

        SummaryLabel.gameObject.SetActive(true);
        SkillGrowSummaryObj.gameObject.SetActive(false);
        SkillGrowContentObj.gameObject.SetActive(false);
        TitleLabel.text = "_영웅 스킬";
        SummaryLabel.text = "_영웅 스킬 설명";
        TipLabel.text = "_영웅 스킬 팁";
    }

    public void OnClickClose()
    {
        // Start does not run again when the panel is reactivated, so the last chosen tab stays
        // shown.
        gameObject.SetActive(false);
    }
}
