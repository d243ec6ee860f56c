/*
 * Fills one hero card in the hero management list from a CharHero record and table lookups,
 * choosing among several visual states. SetDisplay first picks the hero table row: owned heroes
 * use HeroIdx, and unowned ones use a star-up lookup on ResIdx. It then sets the piece item, the
 * skill-level icons and the deck or ownership label. The bottom area becomes a max notice, a piece
 * progress bar, a full ready bar or an upgrade prompt. The level text and equip state it builds go
 * to HeroDisplay at the end. A blinking alpha effect runs as a coroutine on the shared
 * CoroutineManager, so its handle is kept in effectcor and stopped on redisplay and in OnDisable.
 */
using DG.Tweening;
using static dalmeTra.BlueMarbleM.Client.Global;
using System.Collections;
using UnityEngine;
using UnityHelper;

public class UIHeroManageCardInfo : UIItemDisplayInfo
{
    /// <summary>
    /// Click callback that OnClickEvent invokes with the inherited uIUserData.
    /// </summary>
    public OnMethod<UIUserData> OnInfoMethod;

    public UILabel Title = null;
    public UISprite Frame = null;
    public UISprite FrameBG = null;
    public UILabel StateLabel = null;
    public UISprite StateSprite = null;

    public GameObject HeroCardRootObj = null;

    [System.Serializable]
    public class SkillDataClass
    {
        public UILabel SkillName;
        public UISprite SkillLevel;
        public UISprite SkillBG;
    }

    /// <summary>
    /// Start and SetDisplay index entries 0 to 2 directly, so the array needs at least three
    /// entries: 0 is the basic skill, 1 the dice skill and 2 the ultimate.
    /// </summary>
    public SkillDataClass[] SkillDataArray;

    [Space]
    [Header("HeroCard")]
    public UIHeroDisplayInfo HeroDisplay;

    [Space]
    [Header("ProgressBar")]
    public UILabel ProgressbarLabel;
    public UISprite ProgressbarBG;
    public UISprite ProgressbarFG;

    [Space]
    [Header("MaxBar")]
    public UILabel MaxDescLabel;
    public UISprite MaxDescBG;

    [Space]
    [Header("HeroPiece")]
    public UITexture PieceIconTexture;
    public UILabel PieceTitleLabel;
    public UILabel PieceCountLabel;

    /// <summary>
    /// Handle of the blinking coroutine; it runs on CoroutineManager rather than on this object, so
    /// it has to be stopped explicitly.
    /// </summary>
    Coroutine effectcor;

    /// <summary>
    /// Fills the three fixed skill-name labels once; the per-hero skill levels are set later in
    /// SetDisplay.
    /// </summary>
    void Start()
    {
        SkillDataArray[0].SkillName.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI2, (int)SIC.MY_HERO_SKILL_NAME_1);
        SkillDataArray[1].SkillName.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI2, (int)SIC.MY_HERO_SKILL_NAME_2);
        SkillDataArray[2].SkillName.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI2, (int)SIC.MY_HERO_SKILL_NAME_3);
    }

    /// <summary>
    /// IsCard switches between the full card root and the plain piece icon. Throughout, a HeroIdx
    /// above -1 marks an owned hero, and -1 or lower is treated as not yet owned.
    /// </summary>
    public void SetDisplay(CharHero charHero, bool IsCard)
    {
        bool isHaveStateSpriteDisplay = false;

        HeroCardRootObj.SetActive(IsCard);
        PieceIconTexture.gameObject.SetActive(!IsCard);

        CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHero.ResIdx);
        CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHero.ResIdx);
        // Unowned heroes have no hero row of their own, so the star-up entry for their ResIdx
        // (called with argument 1) supplies stars, level caps and piece costs.
        CCharHeroInfo CharHeroInfo = charHero.HeroIdx > -1 ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charHero.HeroIdx) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(charHero.ResIdx, 1);

        bool isMaxStar = false;
        // Counts as max star only when the row's star count exactly equals the system grade limit.
        if (CharHeroInfo.Stars == SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
        {
            isMaxStar = true;
        }

        // UpgradeReqIdx names the piece item and is the key for both the resource table (icon) and
        // the item table (name).
        CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(CharHeroInfo.UpgradeReqIdx);
        CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(CharHeroInfo.UpgradeReqIdx);
        PieceIconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);
        PieceTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx);
        PieceCountLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, (int)SIC.MY_HERO_HAVE_STONE_TEXT), charHero.PieceCnt);

        // 영웅 카드의 그레이드는 스킬 레벨로 출력함
        if (charHero.HeroIdx > -1)
        {
            int ultimateSkillLv = (CharHeroInfo.HeroSkillLv);
            // Icons come from the skill table by level: the basic and dice skills use their own
            // levels, and the ultimate uses HeroSkillLv.
            SkillDataArray[0].SkillLevel.spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(CharHeroInfo.BasicSkillLv).SkillLvIcon;
            SkillDataArray[1].SkillLevel.spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(CharHeroInfo.DiceSkillLv).SkillLvIcon;
            SkillDataArray[2].SkillLevel.spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(ultimateSkillLv).SkillLvIcon;

            SkillDataArray[0].SkillBG.color = new Color32(235, 235, 235, 255);
            SkillDataArray[1].SkillBG.color = new Color32(235, 235, 235, 255);
            SkillDataArray[2].SkillBG.color = new Color32(235, 235, 235, 255);
        }
        else
        {
            // Unowned heroes show the icon stored for level -1 on every slot, with a darker
            // background tint than owned heroes get.
            string skillLvIcon = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(-1).SkillLvIcon;
            for (int i = 0; i < SkillDataArray.Length; ++i)
            {
                SkillDataArray[i].SkillLevel.spriteName = skillLvIcon;
                SkillDataArray[i].SkillBG.color = new Color32(101, 101, 101, 255);
            }
        }

        // Display
        Title.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

        // Current deck index, compared below against each deck this hero belongs to.
        int equipDeckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
        // Equip state passed to HeroDisplay: 0 is unowned or idle, 1 is in some deck, 2 is in the
        // current deck, and -1 is unowned with enough pieces to obtain.
        int equipState = 0;
        // Resets the label effect and frame so a reused card does not keep the previous hero's
        // styling.
        StateLabel.effectStyle = UILabel.Effect.None;
        Frame.spriteName = "box_blueline_lite";

        if (charHero.HeroIdx > -1)
        {
            StateLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI2, (int)SIC.MY_HERO_STATE_HOLDON);
            StateLabel.color = new Color32(30, 66, 89, 255);
            FrameBG.color = Color.white;

            // Used above 0 means the hero sits in at least one deck. The label first names
            // Decks[0], then switches to the current-team text if any listed deck matches; e.g.
            // Decks {2,5} with current deck 5 gives state 2.
            if (charHero.Used > 0)
            {
                equipState = 1;
                StateLabel.color = new Color32(220, 114, 0, 255);
                Frame.spriteName = "box_pinkline_lite";
                StateLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, (int)COMMON.TEAM_TEXT), charHero.Decks[0]);

                for (int i = 0; i < charHero.Decks.Length; ++i)
                {
                    if (equipDeckIdx == charHero.Decks[i])
                    {
                        equipState = 2;
                        StateLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, (int)COMMON.CURRENT_TEAM_TEXT));
                        break;
                    }
                }
            }
        }
        else
        {
            StateLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI2, (int)SIC.MY_HERO_STATE_YET);
            StateLabel.color = new Color32(124, 126, 129, 255);
            FrameBG.color = new Color32(197, 197, 197, 255);
        }

        // Default level text, e.g. HeroLv 7 gives Lv.7; later branches may replace it.
        string levelText = string.Format("Lv.{0}", charHero.HeroLv.ToString());


        // Star Up & Max Level
        if (isMaxStar && charHero.HeroLv >= CharHeroInfo.MaxLv)
        {
            //MAX
            StateSprite.gameObject.SetActive(false);
            ProgressbarLabel.gameObject.SetActive(false);
            MaxDescLabel.gameObject.SetActive(true);

            MaxDescLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI2, (int)SIC.MY_HERO_ALREADY_MAX);
            MaxDescBG.color = new Color32(245, 224, 191, 255);
        }
        else
        {
            StateSprite.gameObject.SetActive(true);

            // Stops any blink left from an earlier call and restores full opacity before this
            // state may start another.
            if (effectcor != null)
            {
                StateSprite.color = Color.white;
                MonoSingleton<CoroutineManager>.Instance.StopCoroutine(effectcor);
            }
            if (charHero.HeroLv < CharHeroInfo.MaxLv)
            {
                // Owned heroes compare pieces against the level-up cost, while unowned heroes
                // compare against the cost to obtain the hero.
                if ((charHero.HeroIdx > -1 && CharHeroInfo.LvUpReqPiece > charHero.PieceCnt) || (charHero.HeroIdx <= -1 && CharHeroInfo.UpgradeReqPiece > charHero.PieceCnt))
                {
                    StateSprite.gameObject.SetActive(false);
                    ProgressbarLabel.gameObject.SetActive(true);
                    MaxDescLabel.gameObject.SetActive(false);

                    int ReqPieceCount = 0;
                    if (charHero.HeroIdx > -1)
                    {
                        ReqPieceCount = CharHeroInfo.LvUpReqPiece;
                    }
                    else
                    {
                        ReqPieceCount = CharHeroInfo.UpgradeReqPiece;
                    }

                    ProgressbarLabel.text = string.Format("{0} / {1}", charHero.PieceCnt.ToString(), ReqPieceCount.ToString());

                    // Fill width is the piece ratio times the background width, clamped to that
                    // width; e.g. width 200 with 5 of 20 pieces gives 50.
                    int barSize = (int)Mathf.Clamp((float)(ProgressbarBG.width * ((float)charHero.PieceCnt / (float)ReqPieceCount)), 0, ProgressbarBG.width);

                    // Below 38 pixels the foreground is drawn as Simple instead of Sliced.
                    if (barSize < 38)
                    {
                        ProgressbarFG.type = UIBasicSprite.Type.Simple;
                    }
                    else
                    {
                        ProgressbarFG.type = UIBasicSprite.Type.Sliced;
                    }
                    // With zero pieces the fill is hidden rather than drawn at width zero.
                    ProgressbarFG.gameObject.SetActive((barSize == 0) ? false : true);
                    ProgressbarFG.width = barSize;
                    ProgressbarFG.spriteName = "box_bar_peach";
                }
                else
                {
                    ProgressbarLabel.gameObject.SetActive(true);
                    MaxDescLabel.gameObject.SetActive(false);
                    ProgressbarFG.gameObject.SetActive(true);

                    // With enough pieces the bar is drawn full, whatever the exact count.
                    ProgressbarFG.type = UIBasicSprite.Type.Sliced;
                    ProgressbarFG.width = ProgressbarBG.width;
                    ProgressbarFG.spriteName = "box_bar_mint";
                    if (charHero.HeroIdx > -1)
                    {
                        // An owned hero that can level up blinks the level-up icon and shows
                        // current and next level, e.g. Lv.4 and Lv.5.
                        effectcor = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(setEffect());
                        isHaveStateSpriteDisplay = true;
                        StateSprite.spriteName = "icon_lvup";
                        levelText = string.Format("Lv.{0}         Lv.{1}", charHero.HeroLv, charHero.HeroLv + 1);
                    }
                    else
                    {
                        // An unowned hero that can be obtained gets the held label, and equipState
                        // -1 makes the icon size fixed further down.
                        StateSprite.spriteName = "icon_point";
                        levelText = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, (int)COMMON.MY_HERO_HOLD);
                        StateLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI2, (int)SIC.MY_HERO_STATE_HOLDON);
                        StateLabel.color = new Color32(30, 66, 89, 255);
                        equipState = -1;
                    }

                    int ReqPieceCount = 0;
                    if (charHero.HeroIdx > -1)
                    {
                        ReqPieceCount = CharHeroInfo.LvUpReqPiece;
                    }
                    else
                    {
                        ReqPieceCount = CharHeroInfo.UpgradeReqPiece;
                    }

                    ProgressbarLabel.text = string.Format("{0} / {1}", charHero.PieceCnt.ToString(), ReqPieceCount.ToString());
                }
            }
            else
            {
                // Level capped but stars below the limit: blinks the upgrade icon and shows the
                // full-level notice instead of a bar.
                effectcor = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(setEffect());
                StateSprite.spriteName = "icon_upgrade";
                ProgressbarLabel.gameObject.SetActive(false);
                MaxDescLabel.gameObject.SetActive(true);

                levelText = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI, (int)COMMON.HERO_UPGRADE_BTN_TEXT);
                MaxDescLabel.text = SingletonGO<StrMGR>.Instance.GetString((int)Category.OUTGAMEUI2, (int)SIC.MY_HERO_FULL_LV);
                MaxDescBG.color = new Color32(245, 224, 215, 255);
            }

            // The icon is sized to its sprite, except the obtain icon, which is forced to 30 by
            // 30.
            StateSprite.MakePixelPerfect();
            if (equipState == -1)
            {
                StateSprite.width = 30;
                StateSprite.height = 30;
            }
        }

        // Forwards the level text, equip state and whether a state icon is shown to the card
        // display.
        HeroDisplay.SetDisplayHeroCard(levelText, charHero, CharHeroInfo, resCharHeroInfo, equipState, isHaveStateSpriteDisplay);
    }

    /// <summary>
    /// Blinks StateSprite by moving alpha up and down at one unit per second of frame time, keeping
    /// the colour it had when started. For example, alpha 0.98 plus 0.03 exceeds 1, so the next
    /// frames fade down. It loops until stopped.
    /// </summary>
    IEnumerator setEffect()
    {
        float alpha = 1;
        float dir = 1;
        Color color = StateSprite.color;

        while (true)
        {
            StateSprite.color = new Color(color.r, color.g, color.b, alpha);

            alpha += Time.deltaTime * dir;

            if (alpha > 1)
            {
                dir = -1;

            }
            else if (alpha < 0)
            {
                dir = 1;
            }
            yield return null;
        }
    }

    public void OnClickEvent()
    {
        OnInfoMethod(uIUserData);
    }

    /// <summary>
    /// Stops the blink when the card is disabled, because the coroutine's host would otherwise keep
    /// running it, and restores full opacity.
    /// </summary>
    public void OnDisable()
    {
        if (effectcor != null)
        {
            StateSprite.color = Color.white;
            MonoSingleton<CoroutineManager>.Instance.StopCoroutine(effectcor);
        }
    }
}
