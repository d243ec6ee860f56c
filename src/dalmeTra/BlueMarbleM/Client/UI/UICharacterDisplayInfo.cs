/*
 * Fills a character card from TableMGR and StrMGR with grade frames, costume icon, name and level,
 * can grey it out for unowned characters, and reports clicks. SetDisplay stores the card row and
 * level that OnClickChar later passes to OnInfoMethod. A click before SetDisplay therefore passes
 * a null card.
 */
using System;
using System.Text;
using UnityEngine;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    public sealed class UICharacterDisplayInfo : UIItemDisplayInfo
    {
        [Space(20f)]
        public GameObject CostumeAlertObj;
        /// <summary>
        /// Click callback; while unset, clicks do nothing.
        /// </summary>
        public UIItemDisplayInfo.OnMethod<CCharCardInfo, int> OnInfoMethod;

        public GameObject CostumeNew;

        private CCharCardInfo CharCardInfo;

        /// <summary>
        /// Level given to SetDisplay, where -1 means no level.
        /// </summary>
        private int Level;

        /// <summary>
        /// A card row must exist for charidx, as its grade is read at once.
        /// </summary>
        public void SetDisplay(int charidx, int charlevel = -1, int costumeIdx = 0)
        {
            Level = charlevel;
            CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charidx, true);

            int charGrade = CharCardInfo.Grade;

            if (this.wearSprite != null)
                wearSprite.gameObject.SetActive(false);

            // The grade is turned into a lower-case name and appended to each sprite prefix; the
            // optional front frame adds "2" after it.
            this.gradeSpriteBg.spriteName = string.Format("{0}{1}", "img_character_bg_grade_", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charGrade).ToLower());
            if (this.frontGradeSpriteLine != null)
                this.frontGradeSpriteLine.spriteName = string.Format("{0}{1}{2}", "img_character_frame_grade_", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charGrade).ToLower(), "2");
            this.gradeSpriteLine.spriteName = string.Format("{0}{1}", "img_character_frame_grade_", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charGrade).ToLower());

            this.gradeSprite.spriteName = string.Format("{0}{1}", "grade_", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charGrade).ToLower());

            CostumeDataInfo Costume = null;
            // A costume is looked up only for a positive index. If that index is not found, the
            // card's own costume index is tried. With no costume, the icon texture is left as it
            // was.
            if (costumeIdx > 0)
            {
                Costume = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);
                if (Costume == null)
                {
                    Costume = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(CharCardInfo.CostumeIdx);
                }
            }

            if (Costume != null)
            {
                // The icon name depends on the costume resource, its grade and equip type, and the
                // card's grade.
                string CharIconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(Costume.CostumeResIdx, (Global.GradeIdx)Costume.EquipGrade, Costume.EquipType, (Global.GradeIdx)CharCardInfo.Grade);
                this.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(CharIconStr);
            }

            if (this.nameLabel != null)
            {
                CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharCardInfo.ResIdx);
                this.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
            }

            // The level label is hidden for -1, but its text is still formatted.
            this.levelLabel.gameObject.SetActive(charlevel != -1);
            this.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), charlevel);

            if (CostumeAlertObj != null)
                CostumeAlertObj.SetActive(false);
        }

        /// <summary>
        /// Owned cards draw in white and unowned ones in grey; optional widgets are skipped when
        /// unassigned.
        /// </summary>
        public void SetColor(bool isHave)
        {
            Color color;
            if (isHave)
            {
                color = Color.white;
            }
            else
            {
                color = Color.gray;
            }

            this.gradeSpriteBg.color = color;
            if (this.frontGradeSpriteLine != null)
                this.frontGradeSpriteLine.color = color;
            this.gradeSpriteLine.color = color;
            this.gradeSprite.color = color;
            this.iconTexture.color = color;
            if (this.nameLabel != null)
                this.nameLabel.color = color;
            this.levelLabel.color = color;
        }

        public void SetCostumeNew(bool isActive)
        {
            // CostumeNew must be assigned; unlike CostumeAlertObj, it is used without a null
            // check.
            CostumeNew.SetActive(isActive);
        }

        public void OnClickChar()
        {
            if (OnInfoMethod != null)
                OnInfoMethod(CharCardInfo, Level);
        }
    }
}
