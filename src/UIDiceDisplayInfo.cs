using UnityEngine;

/// <summary>
/// User interface dice display info.
/// </summary>
public sealed class UIDiceDisplayInfo : UIItemDisplayInfo
{
    /// <summary>
    /// The buy gold.
    /// </summary>
    public UISprite BuyGold;

    /// <summary>
    /// The buy gem.
    /// </summary>
    public UISprite BuyGem;

    /// <summary>
    /// The limit.
    /// </summary>
    public UISprite Limit;

    /// <summary>
    /// The dice icon.
    /// </summary>
    public UISprite DiceIcon;

    /// <summary>
    /// The type of the dice.
    /// </summary>
    public UISprite DiceTypeBG;

    /// <summary>
    /// The sale count.
    /// </summary>
    public UILabel SaleCnt;

    /// <summary>
    /// Init the specified DiceInfo, level, resIdx and diceType.
    /// </summary>
    /// <param name="DiceInfo">Dice info.</param>
    /// <param name="level">Level.</param>
    /// <param name="resIdx">Res index.</param>
    /// <param name="diceType">Dice type.</param>
    public void Init(CDiceInfo DiceInfo, int level, int resIdx, int diceType)
    {
        levelLabel.gameObject.SetActive(true);

        // Optional children are checked for null because not every dice prefab includes them; all
        // start hidden before the type decides what to show.
        if (wearSprite != null) wearSprite.gameObject.SetActive(false);
        if (spriteNew != null) spriteNew.gameObject.SetActive(false);
        if (ExpLabel != null) ExpLabel.gameObject.SetActive(false);
        if (DiceTypeBG != null) DiceTypeBG.gameObject.SetActive(false);
        if (BuyGold != null) BuyGold.gameObject.SetActive(false);
        if (BuyGem != null) BuyGem.gameObject.SetActive(false);
        if (SaleCnt != null) SaleCnt.gameObject.SetActive(false);
        gradeSpriteBg.color = Color.white;

        nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(DiceInfo.DiceNameStrIdx);

        if (DiceInfo.MaxEnhancing <= level)
        {
            levelLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 27);
        }
        else
        {
            if (level <= 0)
                level = 1;

            levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level);
        }

        CResDIceInfo resinfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(resIdx);
        if (resinfo != null)
        {
            DiceIcon.spriteName = resinfo.DiceImageFile;
        }

        // diceType 1 is a normal die and 2 a collaboration die with green highlight, effect and a
        // linked hero skill icon. Other values leave the name color and effect as they were.
        if (diceType == 1)
        {
            nameLabel.color = Color.white;
            FXCollaboObj.gameObject.SetActive(false);
        }
        else if (diceType == 2)
        {
            nameLabel.color = new Color32(0, 235, 0, 255);
            if (DiceTypeBG != null)
            {
                DiceTypeBG.gameObject.SetActive(true);
                DiceTypeBG.color = new Color32(0, 235, 0, 255);
            }
            FXCollaboObj.gameObject.SetActive(true);

            iconTexture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>("icon_skill_" + DiceInfo.DiceLinkHero + "_n");
        }
    }
}
