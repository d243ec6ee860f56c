/*
 * Extends the hero skill slot into a tooltip that adds the hero's name and the condition and
 * action text of its first skill, and can be attached beside a target widget. Init filters out
 * missing heroes and lets the base class draw the icon, stars and level. It then fills the text
 * from the hero, character and skill tables.
 */
using System;
using UnityEngine;

public class ItemUI_HeroSkillDetail : ItemUI_HeroSkill
{
    public UISprite tooltipBG;
    public UILabel nameTxt;
    public UILabel infoTxt;
    
    public override void Init(DataUI_HeroSkill data, Action<ItemUI_HeroSkill> onPressCallback = null, Action<ItemUI_HeroSkill> onClickCallback = null, Action<ItemUI_HeroSkill> onReleaseCallback = null, int charCardLevel = 0)
    {
        // Returning here skips base.Init, so the callbacks and data held from an earlier call stay
        // in place.
        if(data == null || data.m_HeroIdx < 0)
        {
            rootObj_Hero.SetActive(false);
            infoTxt.gameObject.SetActive(false);
            return;
        }

        rootObj_Hero.SetActive(true);
        infoTxt.gameObject.SetActive(true);
        // Index 0 passes the guard above but still hides the whole tooltip.
        gameObject.SetActive(data != null && data.m_HeroIdx > 0);

        base.Init(data, onPressCallback, onClickCallback, onReleaseCallback, charCardLevel);

        // The base class shows the empty root when the hero lookup fails, but the tooltip keeps it
        // hidden in every case.
        if (rootObj_Empty != null)
            rootObj_Empty.SetActive(false);

        CCharHeroInfo heroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(data.m_HeroIdx, true);
        if (heroInfo == null)
            return;

        CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(heroInfo.charResIdx);
        // The name is wrapped in an NGUI color tag.
        if (charInfo != null)
            nameTxt.text = "[FFDB5CFF]" + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx) + "[-]";

        if (heroInfo.Skill[0] > -1)
        {
            CCharHeroSkillInfo skillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(heroInfo.Skill[0]);
            if(skillInfo != null)
            {
                if (!string.IsNullOrEmpty(infoTxt.text))
                    infoTxt.text += "\n";

                // The action string is a format pattern filled with the skill's first three Aparam
                // values.
                infoTxt.text = SingletonGO<StrMGR>.Instance.GetString(skillInfo.ConditionStrIdx) +
                    "\n[FFDB5CFF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(skillInfo.ActionStrIdx), skillInfo.Aparam[0], skillInfo.Aparam[1], skillInfo.Aparam[2]) + "[-]";
            }
        }
        else
        {
            // When the hero has no first skill, a fixed string from the OUTGAMEUI2 table is shown
            // inside a color tag.
            infoTxt.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
        }
    }


    public enum POSTYPE
    {
        TOP,
        BOTTOM,
        RIGHT,
        LEFT
    }

    /// <summary>
    /// Offsets are measured from the target's pivot. For a target 100 by 40 and a background 60
    /// high, TOP gives (-50, 50) and BOTTOM gives (-50, -50), while LEFT and RIGHT keep y at 0.
    /// </summary>
    public void SetPos(UIWidget tgt, POSTYPE posType)
    {
        Transform tr = this.transform;
        float _x = 0;
        float _y = 0;

        switch (posType)
        {
            case POSTYPE.TOP:
                _x = -(tgt.width * 0.5f);
                _y = (tgt.height + tooltipBG.height) * 0.5f;
                break;
            case POSTYPE.BOTTOM:
                _x = -(tgt.width * 0.5f);
                _y = -((tgt.height + tooltipBG.height) * 0.5f);
                break;
            case POSTYPE.LEFT:
                _x = -(tgt.width * 0.5f + tooltipBG.width);
                break;
            case POSTYPE.RIGHT:
                _x = (tgt.width * 0.5f);
                break;
        }

        tr.SetParent(tgt.transform);
        // Set after reparenting, so the offset is applied in the target's own space.
        tr.localPosition = new Vector3(_x, _y, 0);
    }
}
