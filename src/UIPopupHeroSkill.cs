/*
 * Shows a hero's three skills, basic, dice and hero skill, and the three dice-skill steps. Each
 * appears as unlocked or locked, based on whether the hero is owned and on its skill levels. Start
 * fills the fixed titles, and Init sets the popup name and calls SetInfo. The Thailand service
 * target switches between two sets of scene parts. Both lists are indexed alongside three-element
 * arrays, so each list can hold at most three entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// Holds the scene parts for one skill row.
/// </summary>
[Serializable]
public class SkillDataClass
{
    public UILabel Title;
    public UISprite BG;
    public UISprite SkillLevelIconSprite;
    public UILabel SkillInfoLabel;
}

public class UIPopupHeroSkillInfo : ViewController
{
    public UILabel Title;
    public List<SkillDataClass> m_SkillInfoList;
    public List<SkillDataClass> m_DiceSkillInfoList;

    public GameObject ThObj;
    public GameObject KrObj;

    protected override void BackButton()
    {
        SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
    }
	// Use this for initialization
	void Start ()
    {
        m_SkillInfoList[0].Title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 206);
        m_SkillInfoList[1].Title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 207);
        m_SkillInfoList[2].Title.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 208);

        m_DiceSkillInfoList[0].SkillInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 196);
        m_DiceSkillInfoList[1].SkillInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 174);
        m_DiceSkillInfoList[2].SkillInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 175);
	}

    public void Init(string name, CharHero heroInfo, CCharHeroInfo charHeroInfo)
    {
        AllowBackKey = true;
        UICamera.ignoreAllEvents = false;

        Title.text = name;

        SetInfo(heroInfo, charHeroInfo);
    }

    public void SetInfo(CharHero heroInfo, CCharHeroInfo charHero)
    {
        // Exactly one of ThObj and KrObj is active, depending on whether the service target is
        // Thailand.
        var isTH = AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand;
        ThObj.SetActive(isTH);
        KrObj.SetActive(!isTH);
        CCharHeroSkillInfo[] skillInfos = new CCharHeroSkillInfo[3];
        skillInfos[0] = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(charHero.BasicSkill);
        skillInfos[1] = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(charHero.DiceSkill);
        skillInfos[2] = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(charHero.Skill[0]);
        // A level of -1 marks a locked skill. For a locked skill, the row shows the skill of the
        // hero's next star-up at EPIC grade instead.
        var skillLevels = new int[3] { charHero.BasicSkillLv, charHero.DiceSkillLv, charHero.HeroSkillLv };
        // A HeroIdx of -1 or below means the hero is not owned, and the else branch then draws
        // every row as locked.
        if (heroInfo.HeroIdx > -1)
        {
            for (int i = 0; i < m_SkillInfoList.Count; i++)
            {
                m_SkillInfoList[i].BG.color = new Color32(236, 236, 236, 255);
                m_SkillInfoList[i].SkillLevelIconSprite.spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(skillLevels[i]).SkillLvIcon;
                if (skillLevels[i] == -1)
                {
                    m_SkillInfoList[i].BG.color = new Color32(101, 101, 101, 255);
                    CCharHeroInfo temp = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(heroInfo.ResIdx, (int)E_CharGrade.EPIC, true);
                    skillInfos[i] = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(temp.Skill[0]);
                }
                string skillActionText = string.Empty;
                // The basic skill's number is a summon cost worked out from the hero's MaxLv and
                // current HeroLv. The other skills fill their action string from Aparam.
                if (i == 0)
                {
                    skillActionText = string.Format(" [FFC600FF]{0}[-]", string.Format(SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ActionStrIdx), ComUtils.GetHeroSkillSummonMoney(skillInfos[i], charHero.MaxLv, heroInfo.HeroLv)));
                }
                else
                {
                    skillActionText= string.Format(" [FFC600FF]{0}[-]", ComUtils.StringFormat(SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ActionStrIdx), skillInfos[i].Aparam));
                }

                // The [RRGGBBAA]...[-] tags are NGUI label colour markup: grey for the condition
                // and gold for the action.
                m_SkillInfoList[i].SkillInfoLabel.text = string.Format("[474747FF]{0}[-]{1}", SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ConditionStrIdx), skillActionText);
            }
            String image = string.Empty;
            for (int i = 0; i < m_DiceSkillInfoList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        image = "img_diceskill_critical_";
                        break;
                    case 1:
                        image = "img_diceskill_danger_";
                        break;
                    case 2:
                        image = "img_diceskill_speed_";
                        break;
                }
                // A dice step is unlocked when its index is below DiceSkillLv and takes the "n"
                // sprite with a cyan outlined label. Otherwise it takes "f" with a plain grey
                // label. For example, DiceSkillLv 2 unlocks critical and danger but not speed.
                if (i < skillLevels[1])
                {
                    image = string.Format("{0}{1}",image,'n');
                    m_DiceSkillInfoList[i].SkillInfoLabel.effectStyle = UILabel.Effect.Outline8;
                    m_DiceSkillInfoList[i].SkillInfoLabel.color = new Color32(146, 242, 255, 255);
                }
                else
                {
                    image = string.Format("{0}{1}", image, 'f');
                    m_DiceSkillInfoList[i].SkillInfoLabel.effectStyle = UILabel.Effect.None;
                    m_DiceSkillInfoList[i].SkillInfoLabel.color = new Color32(163, 163, 163, 255);
                }
                m_DiceSkillInfoList[i].SkillLevelIconSprite.spriteName = image;
            }
        }
        else
        {

            // Rows for a hero that is not owned are darkened and use the level -1 icon. The summon
            // cost uses the hero's MInLv instead of a current level.
            for (int i = 0; i < m_SkillInfoList.Count; i++)
            {
                m_SkillInfoList[i].BG.color = new Color32(101, 101, 101, 255);
                m_SkillInfoList[i].SkillLevelIconSprite.spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(-1).SkillLvIcon;
                
                if (skillLevels[i] == -1)
                {
                    CCharHeroInfo temp = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(heroInfo.ResIdx, (int)E_CharGrade.EPIC, true);
                    skillInfos[i] = SingletonGO<TableMGR>.Instance.CharHeroSkillInfoData.FindFromSkillIndex(temp.Skill[0]);
                }
                string skillActionText = string.Empty;
                if(i == 0)
                {
                    skillActionText = string.Format(" {0}", string.Format(SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ActionStrIdx), ComUtils.GetHeroSkillSummonMoney(skillInfos[i], charHero.MaxLv, charHero.MInLv)));
                }
                else
                {
                    skillActionText = string.Format(" {0}", ComUtils.StringFormat(SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ActionStrIdx), skillInfos[i].Aparam));
                }

                m_SkillInfoList[i].SkillInfoLabel.text = string.Format("[474747FF]{0}{1}[-]", SingletonGO<StrMGR>.Instance.GetString(skillInfos[i].ConditionStrIdx), skillActionText);
            }
            String image = string.Empty;
            // Every dice step is drawn with its locked "f" sprite and grey label.
            for (int i = 0; i < m_DiceSkillInfoList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        image = "img_diceskill_critical_f";
                        break;
                    case 1:
                        image = "img_diceskill_danger_f";
                        break;
                    case 2:
                        image = "img_diceskill_speed_f";
                        break;
                }
                m_DiceSkillInfoList[i].SkillInfoLabel.effectStyle = UILabel.Effect.None;
                m_DiceSkillInfoList[i].SkillInfoLabel.color = new Color32(163, 163, 163, 255);
                m_DiceSkillInfoList[i].SkillLevelIconSprite.spriteName = image;
            }
        }
    }
}
