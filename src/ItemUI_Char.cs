/*
 * Shows one character slot and passes press, click and release back to the callbacks given to
 * Init. Init redraws the grade frames, level, name and costume icon only when the character index
 * changes, and loads the icon asynchronously. The callbacks are replaced on every call.
 */
using System;
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

public class ItemUI_Char : MonoBehaviour 
{
    public UISprite bg;
    public UISprite outline;
	public UITexture icon_Char;
	public UISprite grade;
    public UILabel level;
	public UILabel charName;
    public Data_Character data;
    /// <summary>
    /// Each callback receives this slot; a null callback makes its handler do nothing.
    /// </summary>
    System.Action<ItemUI_Char> onPressCallback;
    System.Action<ItemUI_Char> onClickCallback;
    System.Action<ItemUI_Char> onReleaseCallback;

    public void Init(Data_Character data, System.Action<ItemUI_Char> onPressCallback = null, System.Action<ItemUI_Char> onClickCallback = null, System.Action<ItemUI_Char> onReleaseCallback = null)
    {
        if (data != null)
        {
            // The same index with a new data object or a new level redraws nothing and keeps the
            // stored data.
            if (this.data == null || this.data.m_CharIdx != data.m_CharIdx)
            {
                // Cleared first so the old face does not show while the new icon loads.
                icon_Char.mainTexture = null;
                this.data = data;
                // The level is the first argument of an OUTGAMEUI template.
                level.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), data.m_Level);
                CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(data.m_CharIdx, true);
                if (charCardInfo != null)
                {
                    // One grade string names three sprites: if the converter gives "A", they are
                    // grade_a, img_character_bg_grade_a and img_character_frame_grade_a.
                    string idx = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                    grade.spriteName = "grade_" + idx;
                    bg.spriteName = "img_character_bg_grade_" + idx;
                    outline.spriteName = "img_character_frame_grade_" + idx;
                    CCharInfo character = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
                    if (character != null)
                    {
                        charName.text = SingletonGO<StrMGR>.Instance.GetString(character.CharNameStrIdx);

                        string idx_File = string.Empty; // 프로필용 스프라이트명
                        // 코스튬 사용
                        CostumeDataInfo item_Costume = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(data.m_CostumeIdx);
                        // The costume in the data wins, and the card's own costume is the
                        // fallback.
                        if (item_Costume == null)
                        {
                            item_Costume = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfo.CostumeIdx);
                        }

                        // If neither costume is found, the icon stays empty after the clear above.
                        if (item_Costume != null)
                        {
                            idx_File = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(item_Costume.CostumeResIdx, (GradeIdx)item_Costume.EquipGrade, item_Costume.EquipType, (GradeIdx)charCardInfo.Grade);	// 금칠/은칠/동칠
                            ComUtils.AssetBundles.LoadAssetAsyncCharacterIcon<Texture>(idx_File, asset =>
                            {
                                // The slot may be destroyed before the async load finishes.
                                // A load for a previous character must not replace the current icon.
                                if(icon_Char != null && this.data == data)
                                icon_Char.mainTexture = asset;
                            });
                        }
                    }
                }
            }
        }
        else
        {
            // Null data clears the icon and the stored data, so the next data is drawn again.
            this.data = null;
            icon_Char.mainTexture = null;
        }
        // Callbacks are set even when the redraw is skipped, and passing none clears them.
        this.onPressCallback = onPressCallback;
        this.onClickCallback = onClickCallback;
        this.onReleaseCallback = onReleaseCallback;
    }

    public void OnPressItem()
    {
        if (onPressCallback != null)
        {
            onPressCallback(this);
        }
    }

    public void OnClickItem()
    {
        if (onClickCallback != null)
        {
            onClickCallback(this);
        }
    }

    public void OnReleaseItem()
    {
        if (onReleaseCallback != null)
        {
            onReleaseCallback(this);
        }
    }
}
