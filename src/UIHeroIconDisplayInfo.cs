/*
 * Shows a hero skill icon in a slot. SetDisplay fills a slot with the hero's skill icon, star
 * sprite and level. SetLimit decides whether a slot is locked, then shows its unlock requirement
 * or a new marker. OnClickHeroInfo reports the hero index last given to SetDisplay through
 * OnInfoMethod.
 */
using UnityEngine;

/// <summary>
/// 프레임웍 단위 : UI - Display Info
/// </summary>
public sealed class UIHeroIconDisplayInfo : UIItemDisplayInfo
{
    int HeroIdx;

    public OnMethod<int> OnInfoMethod;

    public void SetDisplay(int heroidx, int heroLv, bool isAll = true)
    {
        HeroIdx = heroidx;

        spriteNew.gameObject.SetActive(false);
        LimitLabel.gameObject.SetActive(false);

        gradeSprite.gameObject.SetActive(true);
        iconTexture.gameObject.SetActive(true);
        levelLabel.gameObject.SetActive(true);

        // isAll is passed straight to the lookup. When no row is found, the level label stays
        // visible with its old text.
        CCharHeroInfo charHeroInfo = TableMGR.Instance.GetCharHeroInfoByIdx(heroidx, isAll);

        if (charHeroInfo != null)
        {
            levelLabel.text = string.Format("Lv.{0}", heroLv);
            gradeSprite.spriteName = "img_heroskill_star_" + charHeroInfo.Stars.ToString();

            CResCharHeroInfo resCharHeroInfo = TableMGR.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
            if (resCharHeroInfo != null)
            {
                // The icon name is the resource's skill icon sprite name with _n appended.
                iconTexture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(resCharHeroInfo.SkillIconSpriteName + "_n");
            }
        }
    }

    public void SetLimit(int openHeroSlotCount, int slotidx, int charCardLevel)
    {
        iconTexture.gameObject.SetActive(false);
        spriteNew.gameObject.SetActive(false);
        LimitLabel.gameObject.SetActive(false);

        // A slot is locked when openHeroSlotCount is -1 or exceeds charCardLevel. Otherwise
        // spriteNew is shown; the else-if below always holds when reached.
        if (openHeroSlotCount == -1 || openHeroSlotCount > charCardLevel)
        {
            // The requirement text is built once and cached in the label, and later calls reuse it
            // even if slotidx differs.
            if (string.IsNullOrEmpty(LimitLabel.text))
            {
                // The grade is slotidx + 3 passed through the converter, and the level is 1, 15 or
                // 25 for slots 0 to 2. For example, slot 1 gives grade 4 and level 15. Any other
                // slot gets level 0.
                string gradeText = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 137), TableMGR.Instance.CharacterGradeConverter(slotidx + 3));

                int level = 0;
                switch (slotidx)
                {
                    case 0:
                        level = 1;
                        break;
                    case 1:
                        level = 15;
                        break;
                    case 2:
                        level = 25;
                        break;
                    default:
                        break;
                }
                string levelText = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 50), level);

                LimitLabel.text = string.Format("{0}\n{1}", gradeText, levelText);
            }

            LimitLabel.gameObject.SetActive(true);
        }
        else if (openHeroSlotCount <= charCardLevel)
        {
            spriteNew.gameObject.SetActive(true);
        }
    }

    public void OnClickHeroInfo()
    {
        if (OnInfoMethod != null)
            OnInfoMethod(HeroIdx);
    }
}
