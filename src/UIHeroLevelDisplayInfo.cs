/*
 * Draws one step of a hero's upgrade track, either a grade step (level 0) or a level step within a
 * grade, each using its own layout from LevelDataList. SetDisplay compares the step's grade and
 * level with the hero's current ones to choose an on or off look. Reached steps start an animated
 * connector line, and the hero's current step hides it. The step's grade, level and transform are
 * stored for OnClickTrigger to pass to the callback. Start requires LevelDataList[1] to hold at
 * least three skill entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

public class UIHeroLevelDisplayInfo : UIItemDisplayInfo
{
    public OnMethod<int, int, Transform> GetOnMethod;

    public List<LevelDataClass> LevelDataList;

    public GameObject LineBGObj;
    public UISprite LineSprite;
    public UISprite BasicSkillUpBGSprite;

    int Level;
    int Star;
    Transform OnTrans;
    /// <summary>
    /// Handle of the line animation started on CoroutineManager, kept so the current step can stop
    /// it.
    /// </summary>
    Coroutine LineRoutine;

    void Start()
    {
        LevelDataList[1].SkillDataList[0].SkillTitle.text = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 181);
        LevelDataList[1].SkillDataList[1].SkillTitle.text = StrMGR.Instance.GetString(Category.OUTGAMEUI, 80);
        LevelDataList[1].SkillDataList[2].SkillTitle.text = StrMGR.Instance.GetString(Category.OUTGAMEUI, 248);
    }

    public void SetDisplay(int heroCurGradeNum, int gradeNum, int level, int curLevel, int resIdx, bool isExpanding, OnMethod<int, int, Transform> onMethod)
    {
        GetOnMethod = onMethod;

        LevelDataClass LDClass = null;

        string IconSpriteName = string.Empty;

        Star = gradeNum;
        Level = level;

        LineBGObj.SetActive(true);

        OnTrans = this.transform;

        // The next star-up row for this resource and grade supplies the skill levels, the basic
        // skill and the max level, and both branches below read it.
        CCharHeroInfo nextGradeInfo = TableMGR.Instance.GetCharHeroNextStarUpInfoByIdx(resIdx, gradeNum, true);

        // Level 0 selects the grade layout, LevelDataList[1], and any other level selects the
        // level layout, LevelDataList[0]. Only the chosen layout's label is shown.
        if (level == 0)
        {
            LevelDataList[0].LevelLabel.gameObject.SetActive(false);
            LevelDataList[1].LevelLabel.gameObject.SetActive(true);

            LDClass = LevelDataList[1];

            // A grade above the hero's current grade is unreached and drawn gray. Otherwise it is
            // reached and its line animates.
            if (gradeNum > heroCurGradeNum)
            {
                IconSpriteName = "img_herostar_upgrad_off";

                // Color32 converts to Color and is scaled per channel by gray (0.5). For example,
                // red 201/255 ≈ 0.79 becomes about 0.39, and alpha stays 1.
                gradeSpriteBg.color = new Color32(201, 158, 100, 255) * Color.gray;
                gradeSpriteLine.color = Color.gray;
                gradeSprite.color = Color.gray;

                LDClass.LevelLabel.gradientTop = new Color32(58, 49, 37, 255);
                LDClass.LevelLabel.gradientBottom = new Color32(58, 49, 37, 255);

                LineSprite.gameObject.SetActive(false);
            }
            else
            {
                IconSpriteName = "img_herostar_upgrad_on";

                gradeSpriteBg.color = new Color32(201, 158, 100, 255);
                gradeSpriteLine.color = Color.white;
                gradeSprite.color = Color.white;

                LDClass.LevelLabel.gradientTop = new Color32(245, 230, 89, 255);
                LDClass.LevelLabel.gradientBottom = new Color32(247, 203, 81, 255);

                LineRoutine = CoroutineManager.Instance.StartCoroutine(SetLine());
            }

            // Skill icons go in the order basic, dice, hero, and each takes the sprite colour just
            // set, so they are gray when unreached. The loop reads at most three levels.
            int[] SkillLevelArray = new int[3] { nextGradeInfo.BasicSkillLv, nextGradeInfo.DiceSkillLv, nextGradeInfo.HeroSkillLv };

            for (int i = 0; i < LDClass.SkillDataList.Count; i++)
            {
                LDClass.SkillDataList[i].IconSprite.spriteName = TableMGR.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(SkillLevelArray[i]).SkillLvIcon;
                LDClass.SkillDataList[i].IconSprite.color = gradeSprite.color;
            }

            gradeSprite.spriteName = string.Format("img_heroskill_star_{0}", gradeNum);
            LDClass.LevelLabel.text = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 249), gradeNum);
        }
        else
        {
            LevelDataList[0].LevelLabel.gameObject.SetActive(true);
            LevelDataList[1].LevelLabel.gameObject.SetActive(false);

            LDClass = LevelDataList[0];

            // A step is off when its level is past curLevel within the current grade, or when its
            // whole grade is above the hero's. For example, at grade 3 level 5, step (3, 6) is
            // off, while (3, 4) and (2, 9) are on.
            if ((level > curLevel && gradeNum == heroCurGradeNum) || gradeNum > heroCurGradeNum)
            {
                IconSpriteName = "img_hero_lvup_off";

                LDClass.LevelLabel.color = new Color32(120, 112, 97, 255);
                LDClass.LevelLabel.effectColor = Color.black;

                LDClass.SkillDataList[0].SkillTitle.color = new Color32(120, 112, 97, 255);
                LDClass.SkillDataList[0].SkillTitle.effectColor = Color.black;
                LDClass.SkillDataList[0].IconSprite.color = new Color32(120, 112, 97, 255);

                BasicSkillUpBGSprite.color = Color.black;

                LineSprite.gameObject.SetActive(false);
            }
            else
            {
                IconSpriteName = "img_hero_lvup_on";

                LDClass.LevelLabel.color = new Color32(161, 255, 249, 255);
                LDClass.LevelLabel.effectColor = new Color32(1, 49, 124, 255);

                LDClass.SkillDataList[0].SkillTitle.color = new Color32(255, 217, 132, 255);
                LDClass.SkillDataList[0].SkillTitle.effectColor = new Color32(76, 44, 31, 255);
                LDClass.SkillDataList[0].IconSprite.color = new Color32(255, 217, 132, 255);

                BasicSkillUpBGSprite.color = new Color32(76, 44, 31, 255);

                LineRoutine = CoroutineManager.Instance.StartCoroutine(SetLine());
            }

            // The bonus number is the first aNumP value of the next grade's basic skill.
            int basicAPNum = TableMGR.Instance.CharHeroSkillInfoData.FindFromSkillIndex(nextGradeInfo.BasicSkill).aNumP[0];

            LDClass.SkillDataList[0].SkillTitle.text = string.Format("{0}  \n(+{1}{2})",
                StrMGR.Instance.GetString(Category.OUTGAMEUI2, 165), basicAPNum, StrMGR.Instance.GetString(Category.INGAMEUI, 91));

            LDClass.LevelLabel.text = string.Format("Lv.{0}", level);
        }

        // At or above the grade limit from SystemInfoData, the connector background is hidden,
        // except while expanding on a level other than the row's MaxLv.
        if (gradeNum >= TableMGR.Instance.SystemInfoData.GetHeroGradeLimit.val)
        {
            if ((isExpanding && level == nextGradeInfo.MaxLv) || !isExpanding)
                LineBGObj.SetActive(false);
        }

        // The hero's own current step stops any running line animation and hides the line,
        // overriding the on branch above.
        if (level == curLevel && gradeNum == heroCurGradeNum)
        {
            if (LineRoutine != null)
                CoroutineManager.Instance.StopCoroutine(LineRoutine);
            LineSprite.gameObject.SetActive(false);
        }

        LDClass.LevelIconSprite.spriteName = IconSpriteName;
    }

    /// <summary>
    /// Widens the line by one unit per wait, about one frame each, until it reaches 230. It runs on
    /// CoroutineManager rather than this component, and it never resets the width, so a line
    /// already at 230 simply appears.
    /// </summary>
    IEnumerator SetLine()
    {
        LineSprite.gameObject.SetActive(true);
        while (LineSprite.width < 230)
        {
            LineSprite.width++;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    public void OnClickTrigger()
    {
        if (GetOnMethod != null)
            GetOnMethod(Star, Level, OnTrans);
    }

    /// <summary>
    /// Serializable so the layouts and their skill entries can be assigned in the Inspector.
    /// </summary>
    [System.Serializable]
    public class LevelDataClass
    {
        public UISprite LevelIconSprite;
        public UILabel LevelLabel;
        public List<SkillDataClass> SkillDataList;

        [System.Serializable]
        public class SkillDataClass
        {
            public UISprite IconSprite;
            public UILabel SkillTitle;
        }
    }
}
