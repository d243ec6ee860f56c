/*
 * Shows one player's bar in the tutorial: a level, a name, a grade sprite, a character icon and an
 * animated money figure. SetCharacter goes from the card table to the costume table and then the
 * resource costume table to build the icon name. The money figure moves from tweenMoneyValue
 * toward currentMoney. Each new tween starts from wherever the last one left tweenMoneyValue, and
 * UpdateMoney adds to the balance that SetMoney set. ShowHeroSkillInfo hides the grade sprite and
 * fills the nested skill popup, while SetOrder scales the bar to 1.2 or back to 1.
 */
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using System;
using UnityEngine;
using UnityHelper;

public sealed class UITutorialPlayerBar : MonoBehaviour
{
    /// <summary>
    /// Write-only; shows the number as plain label text.
    /// </summary>
    public int Level
    {
        set
        {
            levelLabel.text = value.ToString();
        }
    }

    public string Name
    {
        get
        {
            return nameLabel.text;
        }

        set
        {
            nameLabel.text = value;
        }
    }

    private Texture Icon { set { iconTexture.mainTexture = value; } }

    [SerializeField]
    private UITutorialOpartsNotify opartsNotify;

    [SerializeField]
    private UILabel levelLabel;

    [SerializeField]
    private UILabel nameLabel;

    [SerializeField]
    private UISprite gradeSprite;

    [SerializeField]
    private UITexture iconTexture;

    [SerializeField]
    private UILabel totalMoneyLabel;

    [SerializeField]
    private UILabel currentMoneyLabel;

    [SerializeField]
    private HeroSkillInfoUI heroSkillInfoUI;

    /// <summary>
    /// Balance the label tweens toward; UpdateMoney adds deltas to it and clamps it at zero.
    /// </summary>
    private long currentMoney;

    private long totalMoney;

    /// <summary>
    /// Value the label shows during a tween. It starts at 0, so the first SetMoney(5000) counts the
    /// label up from 0 to 5000 over 1.5 s.
    /// </summary>
    private long tweenMoneyValue;

    public void SetCharacter(int characterIndex)
    {
        CCharCardInfo charCardInfoByIdx = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(characterIndex);
        // The card's grade picks the grade sprite here, and the same grade is also passed into the
        // icon lookup below.
        SetGradeSprite(charCardInfoByIdx.Grade);

        CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfoByIdx.CostumeIdx);
        // The icon name depends on the costume's resource index, equip grade and equip type, and
        // the card grade; the int grades are cast to GradeIdx.
        string characterIconName = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeDataInfo.CostumeResIdx, (GradeIdx)costumeDataInfo.EquipGrade, costumeDataInfo.EquipType, (GradeIdx)charCardInfoByIdx.Grade);
        SetCharacterIcon(characterIconName);
    }

    private void SetCharacterIcon(string iconName)
    {
        Icon = ComUtils.AssetBundles.GetCharacterIcon(iconName);
    }

    private void SetGradeSprite(int grade)
    {
        // The converter's text is lowercased and prefixed, so a result of "A" gives the sprite
        // name "grade_a".
        var gradeName = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade).ToLower();

        gradeSprite.spriteName = $"grade_{gradeName}";
        // Re-enabled here because ShowHeroSkillInfo hides this sprite.
        gradeSprite.gameObject.SetActive(true);
    }

    public void SetMoney(long money)
    {
        totalMoney = money;
        totalMoneyLabel.text = SingletonGO<GuiMGR>.Instance.numberToStr(money);

        currentMoney = money;
        // Eases out over 1.5 s and reformats the label through numberToStr on every update, so the
        // running value is shown, not just the final one.
        DOTween.To(() => tweenMoneyValue, value => tweenMoneyValue = value, currentMoney, 1.5f).SetEase(Ease.OutQuad).OnUpdate(() =>
        {
            currentMoneyLabel.text = SingletonGO<GuiMGR>.Instance.numberToStr(tweenMoneyValue);
        });
    }

    public void UpdateMoney(long money)
    {
        // The delta may be negative. With 300 and UpdateMoney(-500) the sum is -200, which is
        // clamped to 0, so the label tweens down to 0.
        currentMoney += money;

        if (currentMoney < 0)
            currentMoney = 0;

        DOTween.To(() => tweenMoneyValue, value => tweenMoneyValue = value, currentMoney, 1.5f).SetEase(Ease.OutQuad).OnUpdate(() =>
        {
            currentMoneyLabel.text = SingletonGO<GuiMGR>.Instance.numberToStr(tweenMoneyValue);
        });
    }

    public void ShowOparts(int opartsIndex)
    {
        // Does nothing when no notify widget is assigned.
        if (opartsNotify != null)
        {
            opartsNotify.Set(opartsIndex);
        }
    }

    public void HideOparts()
    {
        opartsNotify.gameObject.SetActive(false);
    }

    public void ShowHeroSkillInfo(int heroIdx)
    {
        // The hero record supplies the resource index, and the resource record supplies
        // ImagePrefab for the icon name "chara_{ImagePrefab}_info".
        CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
        CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);

        gradeSprite.gameObject.SetActive(false);
        SetCharacterIcon($"chara_{resCharHeroInfo.ImagePrefab}_info");

        heroSkillInfoUI.ShowHeroSkillInfoPop(heroIdx);
    }

    public void HideHeroSkillInfo()
    {
        heroSkillInfoUI.rootObj.SetActive(false);
    }

    [Serializable]
    private sealed class HeroSkillInfoUI
    {
        public GameObject rootObj;

        public UILabel heroName;
        public UILabel info;
        public UITexture icon;
        public UISprite startImg;

        public void ShowHeroSkillInfoPop(int heroIdx)
        {
            string heroSkillText_Final = string.Empty;
            string heroSkillText_Active = string.Empty;

            // The name is only written when the character record exists; otherwise the label keeps
            // its previous text.
            CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByHeroIdx(heroIdx);
            if (charInfo != null)
            {
                heroName.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
            }

            CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
            if (charHeroInfo != null)
            {
                // Only the first skill in the array is shown. A null or empty array leaves the
                // info text unchanged.
                if (charHeroInfo.Skill != null && charHeroInfo.Skill.Length > 0)
                {
                    int skillIdx = charHeroInfo.Skill[0];
                    CCharHeroSkillInfo charHeroSkillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(skillIdx);
                    if (charHeroSkillInfo != null)
                    {
                        heroSkillText_Final = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ConditionStrIdx);
                        heroSkillText_Active = ComUtils.GetHeroSkillText_Active(charHeroSkillInfo);
                        // The condition text goes on the first line and the active effect on the
                        // second, in the colour given by the bracket markup and closed by [-].
                        info.text = heroSkillText_Final + "\n[4EF9E4FF]" + heroSkillText_Active + "[-]";
                    }
                    else
                    {
                        // A skill index with no skill record shows a fixed string from the
                        // OUTGAMEUI2 table in red.
                        info.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
                    }
                }

                // The icon sprite name gets the suffix "_n" before it is loaded as a skill icon.
                CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
                if (resCharHeroInfo != null)
                {
                    icon.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(resCharHeroInfo.SkillIconSpriteName + "_n");
                }

                // Stars 3 gives "img_heroskill_star_3".
                startImg.spriteName = "img_heroskill_star_" + charHeroInfo.Stars;
            }

            // The popup root is shown even when no hero record was found.
            rootObj.SetActive(true);
        }
    }

    /// <summary>
    /// True grows the bar to 1.2 on x and y over 0.2 s; false returns it to 1.
    /// </summary>
    public void SetOrder(bool order)
    {
        if(order)
        {
            TweenScale(transform, new Vector3(1.2f, 1.2f, 1f), 0.2f);
        }
        else
        {
            TweenScale(transform, new Vector3(1f,1f,1f), 0.2f);
        }
    }
    private void TweenScale(Transform target, Vector3 scale, float duration)
    {
        target.DOScale(scale, duration);
    }
}
