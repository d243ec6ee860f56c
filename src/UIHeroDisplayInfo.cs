/*
 * Shows a hero in two places: a lobby popup opened through an Intent carrying a hero index, and a
 * card cell in the hero inventory screen. CreateContents reads the SimpleHeroidx intent, fills the
 * popup through SetDisplayDetailInfo, binds the confirm trigger to BackButton, then clears Intent
 * so the data is consumed once. SetDisplayHeroCard is called per inventory slot with table rows
 * the caller has already looked up. SetHeroSkillText formats a skill description with up to three
 * parameters, where -1 marks an unused one.
 */
using UnityEngine;

/// <summary>
/// 프레임웍 단위 : UI - Display Info
/// </summary>
public sealed class UIHeroDisplayInfo : UIItemDisplayInfo
{
    public UISprite starSprite;//히어로 등급
    public UITexture HeroPieceTexture;//히어로 pieceItem
    public UILabel heroName;//히어로 이름

    public GameObject levelUpTri;

    public UILabel infoCurrentLabel;//히어로 스킬정보

    public UIButton unUseButton;
    public UIButton useButton;

    public UIEventTrigger unUseTrigger;
    public UIEventTrigger useTrigger;
    public UILabel unuseLabel;
    public UILabel useLabel;

    //히어로 선택 모달
    public UILabel currentGradeLabel;//현재 등급
    public UIProgressBar ProgressBar;//경험치

    public UIEventTrigger Eventtrigger;//4성 이상 안내 모달

    [Header("HeroStatnLevel")]
    public UISprite HeroUpSprite;
    public UISprite BasicLevelSprite;
    public UILabel BasicLabel;
    public UISprite DiceLevelSprite;
    public UILabel DiceLabel;
    public UISprite HeroLevelSprite;
    public UILabel HeroLabel;

    int HeroIdx;

    /// <summary>
    /// The three labels are optional in the prefab, and each is filled only when assigned.
    /// </summary>
    void Start()
    {
        if (BasicLabel != null)
            BasicLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI2, 181);

        if (DiceLabel != null)
            DiceLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI, 80);

        if (HeroLabel != null)
            HeroLabel.text = StrMGR.Instance.GetString(Category.OUTGAMEUI, 248);
    }

    #region LobbyUI
    /// <summary>
    /// 로비용
    /// </summary>
    public override void CreateContents()
    {
        this.AllowBackKey = true;

        if (this.Intent != null)
        {
            if (this.Intent.ContainsKey("SimpleHeroidx"))
            {
                GetComponent<UIPanel>().useSortingOrder = true;

                // The intent value is unboxed with a direct cast, so it must hold an int.
                HeroIdx = (int)this.Intent["SimpleHeroidx"];

                unuseLabel.effectColor = new Color32(13, 91, 179, 255);
                spriteNew.color = Color.white;

                // Title, button text and button sprite are passed in so the same detail layout can
                // carry other labels.
                SetDisplayDetailInfo(HeroIdx, StrMGR.Instance.GetString(Category.INGAMEUI, 186), StrMGR.Instance.GetString(Category.OUTGAMEUI, 13), "btn_basic_blue");
                SetButtonConfirm();
            }
        }

        // Once Intent is cleared, a later CreateContents call without a new intent leaves the
        // previous display untouched.
        this.Intent = null;
    }

    /// <summary>
    /// 단일 인포창 생성 Hero Info 
    /// </summary>
    /// <param name="HeroIdx"></param>
    public void SetDisplayDetailInfo(int HeroIdx, string title, string btnlabel, string btnspritename)
    {
        //히어로 인덱스가 -1인 경우가 있을 수 있으므로 캐릭터 정보를 리턴하지 말고 빈값 리턴하도록.
        CCharHeroInfo charHeroInfo = TableMGR.Instance.GetCharHeroInfoByIdx(HeroIdx, true);
        // When the lookup yields null, nothing is written and the popup keeps its previous
        // contents.
        if (charHeroInfo != null)
        {
            // The star count drives both the sprite name and the count label. For example, 4 stars
            // gives img_hero_star_4 and x4.
            gradeSprite.spriteName = "img_hero_star_" + charHeroInfo.Stars.ToString();

            currentGradeLabel.text = "x" + charHeroInfo.Stars.ToString();

            this.nameLabel.text = title;
            this.unuseLabel.text = btnlabel;
            this.spriteNew.spriteName = btnspritename;

            // Only the first skill index is shown. With no skills, infoCurrentLabel keeps its old
            // text; with a missing skill row, it shows a fallback string in red.
            if (charHeroInfo.Skill != null && charHeroInfo.Skill.Length > 0)
            {
                int idx = charHeroInfo.Skill[0];
                CCharHeroSkillInfo heroSkill = TableMGR.Instance.GetCharHeroSkillInfoBySkillIdx(idx);
                if (heroSkill != null)
                {
                    string actionValue = StrMGR.Instance.GetString(heroSkill.ConditionStrIdx);

                    // These are NGUI color tags: the skill text is tinted yellow, and [-] restores
                    // the previous color.
                    string skillString = " [FFDB5CFF]" + SetHeroSkillText(heroSkill) + "[-]";

                    this.infoCurrentLabel.text = string.Format("{0}{1}", actionValue, skillString);
                }
                else
                {
                    this.infoCurrentLabel.text = string.Format("[FF0000FF]{0}[-]", StrMGR.Instance.GetString(Category.OUTGAMEUI2, 176));
                }
            }

            // The name and detail come from the character table and the icon from the resource
            // hero table. Both are keyed by charResIdx and each is skipped on its own when its row
            // is absent.
            CCharInfo charInfo = TableMGR.Instance.GetCharInfoByResIdx(charHeroInfo.charResIdx);

            if (charInfo != null)
            {
                this.heroName.text = "[FFC600FF]" + StrMGR.Instance.GetString(charInfo.CharNameStrIdx) + "[-]";
                this.wearLabel.text = StrMGR.Instance.GetString(charInfo.CharDetailStrIdx);
            }
            CResCharHeroInfo resCharHeroInfo = TableMGR.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
            if (resCharHeroInfo != null)
            {
                iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon("chara_" + resCharHeroInfo.ImagePrefab + "_info");
            }

            // Each skill level maps to an icon row through FindFromLevel. That row is dereferenced
            // directly, so each of the three levels is expected to exist in the table.
            BasicLevelSprite.spriteName = TableMGR.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfo.BasicSkillLv).SkillLvIcon;
            DiceLevelSprite.spriteName = TableMGR.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfo.DiceSkillLv).SkillLvIcon;
            HeroLevelSprite.spriteName = TableMGR.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfo.HeroSkillLv).SkillLvIcon;
        }
    }

    /// <summary>
    /// Adds to the trigger's existing delegates instead of replacing them. CreateContents calls it
    /// once per intent it handles.
    /// </summary>
    void SetButtonConfirm()
    {
        EventDelegate eventDelegate = new EventDelegate(this, "BackButton");
        unUseTrigger.onClick.Add(eventDelegate);
    }
    #endregion

    #region HeroScreenUI
    /// <summary>
    /// 히어로화면에서 인벤토리에 들어있는 히어로 셀을 생성한다. ("히어로월드" 버튼을 누르고 나타나는 슬롯)
    /// </summary>
    public void SetDisplayHeroCard(string lvstate, CharHero heroInfo, CCharHeroInfo charHeroInfo, CResCharHeroInfo resCharHeroInfo, int isUsed = 0, bool lvup = false)
    {
        //히어로 이름
        nameLabel.text = lvstate;
        //히어로 레벨업 이펙트
        if (levelUpTri != null)
            levelUpTri.SetActive(lvup);

        //히어로 등급 스프라이트 및 배경 설정
        gradeSprite.spriteName = "img_hero_star_" + (heroInfo.HeroIdx > -1 ? charHeroInfo.Stars.ToString() : "0");
        // The star sprite above falls back to 0 for an unowned hero (HeroIdx -1). The background
        // and frame here always use charHeroInfo.Stars, so charHeroInfo must be supplied in both
        // cases.
        gradeSpriteBg.spriteName = "img_character_bg_grade_" + TableMGR.Instance.CharacterGradeConverter(charHeroInfo.Stars).ToLower();
        gradeSpriteLine.spriteName = "img_character_frame_grade_" + TableMGR.Instance.CharacterGradeConverter(charHeroInfo.Stars).ToLower();

        //아이콘은 resIdx 기준
        if (resCharHeroInfo != null)
        {
            iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon("chara_" + resCharHeroInfo.ImagePrefab + "_info");
        }

        // The icon is full colour when the hero is owned or isUsed is -1, and gray otherwise.
        if (heroInfo.HeroIdx > -1 || isUsed == -1)
            iconTexture.color = Color.white;
        else
            iconTexture.color = Color.gray;

        // For isUsed, -1 and 0 hide the wear badge. A value of 1 shows a deck string formatted
        // with heroInfo.Decks[0]. Any other value shows a different string with gradient colours
        // from ComUtils.
        switch (isUsed)
        {
            case -1:
            case 0:
                wearSprite.gameObject.SetActive(false);
                break;
            default:
                wearSprite.gameObject.SetActive(true);

                if(isUsed == 1)
                {
                    wearLabel.text = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 97), heroInfo.Decks[0]);
                }
                else
                {
                    // Only this branch sets the gradient, so a cell reused from here keeps that
                    // gradient if it is later shown with isUsed 1.
                    wearLabel.text = string.Format(StrMGR.Instance.GetString(Category.OUTGAMEUI, 96));
                    wearLabel.gradientTop = ComUtils.WearLabel_GradientColor_Top();
                    wearLabel.gradientBottom = ComUtils.WearLabel_GradientColor_Bottom();
                }
                break;
        }
    }
    #endregion HeroScreenUI

    /// <summary>
    /// 스킬 텍스트 세팅
    /// </summary>
    /// <param name="charHeroSkillInfo"></param>
    /// <returns></returns>
    string SetHeroSkillText(CCharHeroSkillInfo charHeroSkillInfo)
    {
        // Aparam must hold at least three entries. The format call gets as many arguments as the
        // last parameter that is not -1. For example, {5, 7, -1} formats with 5 and 7, and {5, -1,
        // -1} with 5 alone. When paramA is -1, the final test is always true, so exactly one
        // branch runs and the raw string is returned.
        string _skillString = string.Empty;

        int paramA = charHeroSkillInfo.Aparam[0];
        int paramB = charHeroSkillInfo.Aparam[1];
        int paramC = charHeroSkillInfo.Aparam[2];

        if (paramC != -1)
        {
            _skillString = string.Format(StrMGR.Instance.GetString(charHeroSkillInfo.ActionStrIdx), paramA, paramB, paramC);
        }
        else if (paramB != -1)
        {
            _skillString = string.Format(StrMGR.Instance.GetString(charHeroSkillInfo.ActionStrIdx), paramA, paramB);
        }
        else if (paramA != -1)
        {
            _skillString = string.Format(StrMGR.Instance.GetString(charHeroSkillInfo.ActionStrIdx), paramA);
        }
        else if (paramA == -1)
        {
            _skillString = StrMGR.Instance.GetString(charHeroSkillInfo.ActionStrIdx);
        }

        return _skillString;
    }
}
