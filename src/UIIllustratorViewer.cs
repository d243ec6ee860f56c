/*
 * Fills a character viewer with a name, a grade sprite and a 2D character image, all looked up
 * from game tables. Set takes a hero and loads its image at once; a hero without an index falls
 * back to the star-up info for level 1. SetChar takes a character card and loads its image
 * asynchronously into the texture. Start fills two fixed labels from the string table.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityHelper;
using UnityHelper.AssetBundles;

public sealed class UIIllustratorViewer : MonoBehaviour
{
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UILabel rotateLabel;
    [SerializeField]
    private UILabel touchLabel;
    [SerializeField]
    private UISprite gradeSprite;
    [SerializeField]
    private UITexture characterTexture;

    public bool Visible
    {
        set
        {
            this.gameObject.SetActive(value);
        }
        get
        {
            return this.gameObject.activeSelf;
        }
    }

    private void Start()
    {
        rotateLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 446);
        touchLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 364);
    }

    public void Set(CharHero charHero)
    {
        // A HeroIdx of -1 or below switches to the next-star-up lookup by ResIdx with level 1.
        var charHeroInfo = charHero.HeroIdx > -1 ? SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charHero.HeroIdx) : SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(charHero.ResIdx, 1);
        var charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHero.ResIdx);
        var resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHero.ResIdx);
        var imgName = resCharHeroInfo.ImagePrefab;
        // The bundle path and the asset both use the image name, under the character2d folder.
        var path = UnityHelper.Utility.CombinePath("character2d", imgName);

        this.characterTexture.mainTexture = AssetBundleManagerExtensions.LoadAsset<Texture>(path, imgName);

        // Sprite names follow img_hero_star_N; a hero without an index always shows
        // img_hero_star_1.
        string star = charHero.HeroIdx > -1 ? charHeroInfo.Stars.ToString() : "1";
        this.gradeSprite.spriteName = "img_hero_star_" + star;
        this.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
    }

    public void SetChar(CCharCardInfo CharInfo)
    {
        int grade = CharInfo.Grade;
		int ResIdx = CharInfo.ResIdx;
		int Idx = CharInfo.CardIdx;

		CCharInfo tmpChar = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(ResIdx);
		
        this.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(tmpChar.CharNameStrIdx);
        // The sprite name is grade_ followed by the converted grade text in lower case.
        this.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade).ToLower();

		CResCharCardInfo tmpResCard = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(Idx);
        string imgName = tmpResCard.ImagePrefab;
        var path = UnityHelper.Utility.CombinePath("character2d", imgName);
        // Card images load asynchronously, unlike the synchronous load in Set.
        ComUtils.AssetBundles.LoadAssetAsyncTexture(path, imgName, this.characterTexture);
    }
}
