/*
 * Shows a hero's combo skill as three stages, each with an icon, a description and reached or
 * not-reached markers. OnCreate sets the fixed descriptions, and Init then marks the stages from
 * the hero's combo level and writes the combo effect text. ComboDataArray must hold at least three
 * entries.
 */
using System;
using UnityEngine;

public class UIPopupHeroCombo : ViewController
{
    /// <summary>
    /// Holds the scene parts for one combo stage; PossibleObj and NotPossibleObj are the reached
    /// and not-reached markers.
    /// </summary>
    [Serializable]
    public class ComboData
    {
        public GameObject PossibleObj;
        public GameObject NotPossibleObj;
        public UISprite IconSprite;
        public UILabel DescLabel;
    }
    public ComboData[] ComboDataArray;
    public UILabel BottomLabel;

    public override void OnCreate(string assetName)
    {
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;
        base.OnCreate(assetName);

        ComboDataArray[0].DescLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 255);
        ComboDataArray[1].DescLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 322);
        ComboDataArray[2].DescLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 323);
    }

    public void Init(CCharHeroInfo cCharHeroInfo, string imageprefab)
    {
        // Below combo level 1, all three icons use the hero's skill image. The first stage shows
        // neither marker, the other two show not reached, and the bottom label is fixed string
        // 324.
        if (cCharHeroInfo.ComboLv < 1)
        {
            ComboDataArray[0].IconSprite.spriteName = string.Format("icon_skill_{0}", imageprefab);
            ComboDataArray[0].PossibleObj.SetActive(false);
            ComboDataArray[0].NotPossibleObj.SetActive(false);

            ComboDataArray[1].IconSprite.spriteName = string.Format("icon_skill_{0}", imageprefab);
            ComboDataArray[1].PossibleObj.SetActive(false);
            ComboDataArray[1].NotPossibleObj.SetActive(true);

            ComboDataArray[2].IconSprite.spriteName = string.Format("icon_skill_{0}", imageprefab);
            ComboDataArray[2].PossibleObj.SetActive(false);
            ComboDataArray[2].NotPossibleObj.SetActive(true);

            BottomLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 324);
        }
        else
        {
            // At level 1, the first icon becomes "icon_skill_none" and stage two is reached while
            // stage three is not. At level 2 or higher, both stages two and three are reached.
            if (cCharHeroInfo.ComboLv == 1)
            {          
                ComboDataArray[0].IconSprite.spriteName = "icon_skill_none";
                ComboDataArray[0].PossibleObj.SetActive(false);
                ComboDataArray[0].NotPossibleObj.SetActive(false);

                ComboDataArray[1].IconSprite.spriteName = string.Format("icon_skill_{0}", imageprefab);
                ComboDataArray[1].PossibleObj.SetActive(true);
                ComboDataArray[1].NotPossibleObj.SetActive(false);

                ComboDataArray[2].IconSprite.spriteName = string.Format("icon_skill_{0}", imageprefab);
                ComboDataArray[2].PossibleObj.SetActive(false);
                ComboDataArray[2].NotPossibleObj.SetActive(true);
            }
            else
            {
                ComboDataArray[0].IconSprite.spriteName = "icon_skill_none";
                ComboDataArray[0].PossibleObj.SetActive(false);
                ComboDataArray[0].NotPossibleObj.SetActive(false);

                ComboDataArray[1].IconSprite.spriteName = string.Format("icon_skill_{0}", imageprefab);
                ComboDataArray[1].PossibleObj.SetActive(true);
                ComboDataArray[1].NotPossibleObj.SetActive(false);

                ComboDataArray[2].IconSprite.spriteName = string.Format("icon_skill_{0}", imageprefab);
                ComboDataArray[2].PossibleObj.SetActive(true);
                ComboDataArray[2].NotPossibleObj.SetActive(false);
            }

            // The bottom text joins the combo skill's condition string with its action string,
            // filled with the first Aparam value.
            var comboSkillInfo = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(cCharHeroInfo.ComboSkill);

            BottomLabel.text = string.Format("{0} {1}",
                SingletonGO<StrMGR>.Instance.GetString(comboSkillInfo.ConditionStrIdx),
                string.Format(SingletonGO<StrMGR>.Instance.GetString(comboSkillInfo.ActionStrIdx), comboSkillInfo.Aparam[0]));
        }
    }

    protected override void BackButton()
    {
        if (AllowBackKey)
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }
}
