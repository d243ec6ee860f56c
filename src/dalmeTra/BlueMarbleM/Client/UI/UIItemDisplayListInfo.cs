/*
 * Generic list item that exposes its widgets as typed lists and fills them for a reward entry.
 * SetItemDisplay first hides the optional icon and grade parts, then switches on the item type.
 * The types are adventure summon items, costume pieces, oopart pieces or any other item. Each
 * branch looks up its name and icon tables and turns on only its own widgets. It also sets the
 * grade background and frame sprites from the converted grade. The count label and name label are
 * written last.
 */
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UIItemDisplayListInfo : UIItemDisplayInfo
    {
        /// <summary>
        /// Slots are addressed by position, and SetItemDisplay needs at least two sprites and one
        /// texture.
        /// </summary>
        [Space]
        public List<UILabel> LabelList;
        public List<UISprite> SpriteList;
        public List<UITexture> TextureList;
        public List<UIButton> ButtonList;
        public List<UIEventTrigger> EventTriggerList;
        public List<UISlider> SliderList;
        public List<GameObject> GameObjectList;
        public List<UIPanel> PanelList;
        public UIUserData UserData;

        public UISprite NationSprite;

        /// <summary>
        /// itemIdx is the table key for the chosen type. itemCnt gets an x prefix for summon and
        /// plain items and a + prefix for pieces, e.g. 3 gives x3 or +3.
        /// </summary>
        public void SetItemDisplay(int itemIdx, int itemType, int itemCnt)
        {
            // Hides the optional parts first so a reused item shows only what this type turns on.
            if (iconTexture != null)
            {
                iconTexture.gameObject.SetActive(false);
            }

            if (SpriteList[0] != null)
            {
                SpriteList[0].gameObject.SetActive(false);
            }

            if (SpriteList[1] != null)
            {
                SpriteList[1].gameObject.SetActive(false);
            }

            if (gradeSprite != null)
            {
                gradeSprite.gameObject.SetActive(false);
            }

            if (TextureList[0] != null)
            {
                TextureList[0].gameObject.SetActive(false);
            }

            // The name stays empty when no table row supplies one.
            string name = string.Empty;
            string itemCntText = string.Empty;

            switch (itemType)
            {
                case (int)Global.ITEMTYPE.ADV_SUMMON_HERO:
                case (int)Global.ITEMTYPE.ADV_SUMMON_CHAR:
                case (int)Global.ITEMTYPE.ADV_SUMMON_OOPARTS:
                    {
                        itemCntText = string.Format("x{0}", itemCnt);

                        iconTexture.gameObject.SetActive(true);

                        // Name and icon come from two adventure tables keyed by the same itemIdx,
                        // and each is set only if its row exists.
                        CAdventureItemInfo AdventureItem = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(itemIdx);

                        if (AdventureItem != null)
                        {
                            name = SingletonGO<StrMGR>.Instance.GetString(AdventureItem.NameStrIdx);
                        }

                        CResAdventureItemInfo resAdventureItemInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(itemIdx);

                        if (resAdventureItemInfo != null)
                        {
                            iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfo.IconSpriteName);
                        }

                        // Each summon type has its own grade look. Characters use the grade badge
                        // in SpriteList[0], ooparts use gradeSprite with oopart sprite names, and
                        // heroes use a star sprite in SpriteList[1].
                        switch (itemType)
                        {
                            case (int)Global.ITEMTYPE.ADV_SUMMON_CHAR:
                                {
                                    SpriteList[0].gameObject.SetActive(true);
                                    SpriteList[0].spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItem.Grade).ToLower();
                                    gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItem.Grade).ToLower();
                                    gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItem.Grade).ToLower();
                                }
                                break;
                            case (int)Global.ITEMTYPE.ADV_SUMMON_OOPARTS:
                                {
                                    gradeSprite.gameObject.SetActive(true);
                                    gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItem.Grade).ToLower();
                                    gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItem.Grade).ToLower();
                                    gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItem.Grade).ToLower();
                                }
                                break;
                            case (int)Global.ITEMTYPE.ADV_SUMMON_HERO:
                                {
                                    SpriteList[1].gameObject.SetActive(true);
                                    // The star sprite takes the raw grade number rather than the
                                    // converted name, e.g. grade 3 gives img_hero_star_3.
                                    SpriteList[1].spriteName = "img_hero_star_" + AdventureItem.Grade;
                                    gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItem.Grade).ToLower();
                                    gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(AdventureItem.Grade).ToLower();
                                }
                                break;
                        }
                    }
                    break;
                case (int)Global.ITEMTYPE.COSTUME_PIECE:
                    {
                        itemCntText = string.Format("+{0}", itemCnt);

                        TextureList[0].gameObject.SetActive(true);
                        SpriteList[0].gameObject.SetActive(true);

                        // Here itemIdx is a character card index: its ResIdx leads to the name and
                        // its CostumeIdx to the portrait.
                        CCharCardInfo cardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(itemIdx);
                        CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(cardInfo.ResIdx);

                        CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(cardInfo.CostumeIdx);

                        // The portrait is set only when a costume row exists.
                        if (costumeData != null)
                        {
                            string iconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeData.CostumeResIdx, (Global.GradeIdx)costumeData.EquipGrade, costumeData.EquipType, (Global.GradeIdx)cardInfo.Grade);
                            TextureList[0].mainTexture = ComUtils.AssetBundles.GetCharacterIcon(iconStr);
                        }

                        name = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

                        gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade).ToLower();
                        gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade).ToLower();
                        SpriteList[0].spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cardInfo.Grade).ToLower();
                    }
                    break;
                case (int)Global.ITEMTYPE.OOPARTS_PIECE:
                    {
                        itemCntText = string.Format("+{0}", itemCnt);

                        gradeSprite.gameObject.SetActive(true);
                        iconTexture.gameObject.SetActive(true);

                        // The oopart row gives the grade and name, and its ResIdx leads to the
                        // icon.
                        CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(itemIdx);
                        CCharOopartsResourceInfo oopartsResourceInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfo.ResIdx);

                        gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
                        gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
                        gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
                        iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResourceInfo.IconSpriteName);

                        name = SingletonGO<StrMGR>.Instance.GetString(oopartsInfo.NameStrIdx);
                    }
                    break;
                default:
                    {
                        itemCntText = string.Format("x{0}", itemCnt);
                        iconTexture.gameObject.SetActive(true);

                        // Plain items use the neutral item background and frame instead of grade
                        // art.
                        gradeSpriteBg.spriteName = "img_item_bg";
                        gradeSpriteLine.spriteName = "img_item_frame";

                        // The same itemIdx keys both the item table (name) and the resource table
                        // (icon).
                        CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(itemIdx);
                        CResItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemIdx);
                        iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo);

                        name = SingletonGO<StrMGR>.Instance.GetString(itemInfo.NameStrIdx);
                    }
                    break;
            }

            levelLabel.text = itemCntText;

            // nameLabel is optional on the prefab.
            if (nameLabel != null)
            {
                nameLabel.text = name;
            }
        }
    }
}
