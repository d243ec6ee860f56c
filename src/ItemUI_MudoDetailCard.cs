/*
 * Fills a detail card from one deck entry and switches between its four info panels. ShowUI parses
 * the deck into one character record plus ooparts and hero-skill lists. It feeds the same lists to
 * the card slots and to the detail lists, then resets the view to the default panel. ShowInfo can
 * be called afterwards to swap panels.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemUI_MudoDetailCard : ItemUI_MudoCard
{
    public enum INFOTYPE
    {
        DEFAULT = 0
        , STAT
        , OOPARTS
        , HEROSKILL
    }

    public GameObject rootDefaultInfo;
    public GameObject rootStatInfo;
    public GameObject rootOopartsInfo;
    public GameObject rootHeroSkillInfo;

    public ItemUI_CharStat charStat;
    public List<ItemUI_OopartsDetail> opartsDetailList;
    public List<ItemUI_HeroSkillDetail> heroSkillDetailList;

    public override void ShowUI(DeckInfo deckInfo)
    {
        IsSelected(false);

        var uiCharData = new Data_Character();
        var uiOopartsDataList = new List<DataUI_Ooparts>();
        var uiHeroSkillDataList = new List<DataUI_HeroSkill>();

        // Data setting
        ParseData(deckInfo, out uiCharData, out uiOopartsDataList, out uiHeroSkillDataList);

        #region SET VALUE
        // 기본덱
        uiChar.Init(uiCharData);
        SetNameBGColor(uiChar.charName.text);

        // Each slot takes data by index, and slots past the parsed list get a fresh empty
        // DataUI_Ooparts. With 3 parsed entries and 5 slots, slots 3 and 4 show as empty instead
        // of keeping earlier data. The character level is passed so each slot can judge whether an
        // empty slot is locked.
        for (int i = 0; i < uiOoparts.Count; i++)
        {
            uiOoparts[i].Init(i < uiOopartsDataList.Count ? uiOopartsDataList[i] : new DataUI_Ooparts(), CharLevel: uiCharData.m_Level);
        }

        for (int i = 0; i < uiHeroSkills.Count; i++)
        {
            uiHeroSkills[i].Init(i < uiHeroSkillDataList.Count ? uiHeroSkillDataList[i] : new DataUI_HeroSkill(), charCardLevel: uiCharData.m_Level);
        }

        // 부족정보 - 오파츠
        for (int i = 0; i < opartsDetailList.Count; i++)
        {
            opartsDetailList[i].Init(i < uiOopartsDataList.Count ? uiOopartsDataList[i] : new DataUI_Ooparts());
        }
        // 부족정보 - 부족스킬
        for (int i = 0; i < heroSkillDetailList.Count; i++)
        {
            heroSkillDetailList[i].Init(i < uiHeroSkillDataList.Count ? uiHeroSkillDataList[i] : new DataUI_HeroSkill());
        }

        // 장착 오파츠 상태 표시
        charStat.Init(uiCharData, uiOopartsDataList);
        #endregion

        ShowInfo(INFOTYPE.DEFAULT);
    }

    public void ShowInfo(INFOTYPE infoType)
    {
        // Each root compares against a different enum value, so exactly one panel is active per
        // call. The stat slider is refreshed only when the stat panel is the one shown.
        rootDefaultInfo.SetActive(infoType == INFOTYPE.DEFAULT);
        rootStatInfo.SetActive(infoType == INFOTYPE.STAT);
        rootOopartsInfo.SetActive(infoType == INFOTYPE.OOPARTS);
        rootHeroSkillInfo.SetActive(infoType == INFOTYPE.HEROSKILL);

        if (infoType == INFOTYPE.STAT)
            charStat.ShowCharStatSlider();
    }
}
