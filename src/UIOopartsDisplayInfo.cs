/*
 * Fills one equipment slot cell with an oopart's icon, grade frames, enhancement level and status
 * markers, or shows it as an empty or locked slot. SetDisplay draws an item and SetLimit draws an
 * empty slot; each switches parts on or off on the same base-class widgets. SetDisplay keeps the
 * looked-up oopart row and its level, and OnClickOopartsInfo passes them to the OnInfoMethod
 * callback. Calling SetDisplay again on the same cell overwrites those values. Some parts are only
 * switched when their condition holds, so they can keep state from an earlier call.
 */
using UnityEngine;

public sealed class UIOopartsDisplayInfo : UIItemDisplayInfo
{
    /// <summary>
    /// Called by OnClickOopartsInfo with the oopart row and enhancement level from the most recent
    /// SetDisplay.
    /// </summary>
    public OnMethod<CCharOopartsInfo, int> OnInfoMethod;
    public UILabel RentalLabel;
    public GameObject OverObj;
    public GameObject OverLapObj;

    /// <summary>
    /// Set by SetDisplay and only read by OnClickOopartsInfo, so it stays null until SetDisplay has
    /// run once.
    /// </summary>
    private CCharOopartsInfo OopartsInfo;
    private int Level;

    /// <summary>
    /// Index and Level are set first, so a click reports this oopart even though the remaining
    /// lookups can still fail. An openOopartsSlotCount of -1, or a value above charCardLevel, marks
    /// the slot as locked.
    /// </summary>
    public void SetDisplay(int oopartidx, int oopartlevel, int usageLimitTime, int openOopartsSlotCount, int slotidx, int charCardLevel, int costumeIdx, bool isAll = true)
    {
        Index = oopartidx;
        Level = oopartlevel;
        spriteNew.gameObject.SetActive(false);
        if (LimitLabel != null)
            LimitLabel.gameObject.SetActive(false);

        if (RentalLabel != null)
            RentalLabel.gameObject.SetActive(false);

        // The locked-slot caption is built only when the label is still empty, so the first text
        // stays on the label for later calls. For example, slotidx 2 formats grade string 137 with
        // CharacterGradeConverter(4) and level string 50 with 10. Slot 0 uses level 1 rather than
        // 0.
        if (openOopartsSlotCount == -1 || openOopartsSlotCount > charCardLevel)
        {
            if (string.IsNullOrEmpty(LimitLabel.text))
            {
                var grade = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(slotidx + 2));
                var level = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), slotidx == 0 ? 1 : slotidx * 5);
                LimitLabel.text = string.Format("{0}\n{1}", grade, level);
            }

            LimitLabel.gameObject.SetActive(true);
        }

        gradeSprite.gameObject.SetActive(true);
        gradeSpriteBg.gameObject.SetActive(true);
        gradeSpriteLine.gameObject.SetActive(true);
        iconTexture.gameObject.SetActive(true);
        levelLabel.gameObject.SetActive(true);

        OopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartidx, isAll);
        var nGrade = OopartsInfo.grade;

        // The three frame sprites share one grade name, lower-cased, and differ only by prefix.
        gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(nGrade).ToLower();
        gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(nGrade).ToLower();
        gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(nGrade).ToLower();

        var temp = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(OopartsInfo.ResIdx);
        if (temp != null)
        {
            iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(temp.IconSpriteName);
        }

        // The level turns the grade colour once the level reaches the grade's MaxEnhance and is
        // white below that. When no growth row exists, the colour from the previous call is left
        // in place.
        var growUpInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(nGrade);
        if (growUpInfo != null)
        {
            if (growUpInfo.MaxEnhance <= oopartlevel)
            {
                levelLabel.color = ComUtils.OopartsGradeColorConverter(nGrade);
            }
            else
            {
                levelLabel.color = Color.white;
            }
        }

        // OverObj and the wear sprite are reset before the type checks, so only the branch that
        // matches this oopart turns them back on.
        wearSprite.gameObject.SetActive(false);
        if (OverObj != null)
            OverObj.SetActive(false);
        if (OopartsInfo.Type == 2)
        {
            wearSprite.gameObject.SetActive(true);
        }
        else if (OopartsInfo.Type == 5 && RentalLabel != null)
        {
            RentalLabel.gameObject.SetActive(true);
            if (usageLimitTime > 0)
            {
                RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191);
            }
            else if (usageLimitTime == -99)
            {
                RentalLabel.gameObject.SetActive(false);
            }
            else
            {
                RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 195);
                OverObj.SetActive(true);
            }
        }

        // OverLapObj lights when the costume's PR or PA skill exists and has the same Kind as this
        // oopart. With costumeIdx 0 or less it is left as it was.
        if (OverLapObj != null && costumeIdx > 0)
        {
            var costData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);
            var active = false;
            if (costData != null)
            {
                if (costData.PRSkill > 0 && costData.PRKind == OopartsInfo.Kind)
                {
                    active = true;
                }
                else if (costData.PASkill > 0 && costData.PAKind == OopartsInfo.Kind)
                {
                    active = true;
                }
            }

            OverLapObj.SetActive(active);
        }

        // The level text stays empty at level 0, and a positive level such as 3 shows "+3".
        levelLabel.text = string.Empty;
        if (oopartlevel > 0)
            levelLabel.text = string.Format("+{0}", oopartlevel.ToString());
    }

    /// <summary>
    /// Draws the cell as an empty slot: it hides the icon, the New marker and the caption, and sets
    /// both background sprites to "img_item_bg". It uses the same lock test and caption cache as
    /// SetDisplay, and an unlocked slot shows the New marker.
    /// </summary>
    public void SetLimit(int openOopartsSlotCount, int slotidx, int charCardLevel)
    { 
        spriteNew.gameObject.SetActive(false);
        LimitLabel.gameObject.SetActive(false);
        iconTexture.gameObject.SetActive(false);

        gradeSpriteBg.spriteName = "img_item_bg";
        gradeSpriteLine.spriteName = "img_item_bg";
        if (openOopartsSlotCount == -1 || openOopartsSlotCount > charCardLevel)
        {
            if (string.IsNullOrEmpty(LimitLabel.text))
            {
                var grade = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(slotidx + 2));
                var level = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), slotidx == 0 ? 1 : slotidx * 5);
                LimitLabel.text = string.Format("{0}\n{1}", grade, level);
            }

            LimitLabel.gameObject.SetActive(true);
        }
        else if (openOopartsSlotCount <= charCardLevel)
        {
            spriteNew.gameObject.SetActive(true);
        }
    }

    public void OnClickOopartsInfo()
    {
        if (OnInfoMethod != null)
            OnInfoMethod(OopartsInfo, Level);
    }
}
