/*
 * Shows one deck entry as a card with its character, ooparts slots and hero skill slots, and
 * reports press, click and release through callbacks set by SetEvent. ShowUI hands the DeckInfo to
 * ParseData, which keeps it and builds one data object per UI slot, taking slot open levels from
 * the slot table row for the character's grade. ShowUI then clears the selection and initializes
 * every child item, passing the character level so each slot can choose between a lock and a plus.
 * Touch can be turned off for a delay through a coroutine on the background collider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemUI_MudoCard : MonoBehaviour
{
    public GameObject       rootObj;
    public BoxCollider      BGcollider;

    public GameObject       uiToggle;
    public GameObject       uiTouchBlock;

    public UISprite         nameBG;

    public ItemUI_Char              uiChar;
    public List<ItemUI_Ooparts>     uiOoparts;
    public List<ItemUI_HeroSkill>   uiHeroSkills;
    /// <summary>
    /// DeckInfo is a struct, so this holds a copy, but its dictionary and arrays are still shared
    /// with the caller.
    /// </summary>
    public DeckInfo                 deckInfo { get; set; }
    public bool                     isSelected { get; private set; }


    Action<ItemUI_MudoCard> onPressCallback;
    Action<ItemUI_MudoCard> onClickCallback;
    Action<ItemUI_MudoCard> onReleaseCallback;

    public virtual void ShowUI(DeckInfo deckInfo)
    {
        Data_Character charData = new Data_Character();
        List<DataUI_Ooparts> oopartsDataList = new List<DataUI_Ooparts>();
        List<DataUI_HeroSkill> heroSkillDataList = new List<DataUI_HeroSkill>();

        ParseData(deckInfo, out charData, out oopartsDataList, out heroSkillDataList);

        IsSelected(false);

        uiChar.Init(charData);
        // The name background is picked from the name text the character item just drew, so this
        // call must come after uiChar.Init.
        SetNameBGColor(uiChar.charName.text);

        for (int i = 0; i < uiOoparts.Count; i++)
            uiOoparts[i].Init(i < oopartsDataList.Count ? oopartsDataList[i] : new DataUI_Ooparts(), CharLevel: charData.m_Level);

        // Passing the character level lets each slot compare it with its open type to decide
        // between a lock and a plus.
        for (int i = 0; i < uiHeroSkills.Count; i++)
            uiHeroSkills[i].Init(i < heroSkillDataList.Count ? heroSkillDataList[i] : new DataUI_HeroSkill(), charCardLevel: charData.m_Level);
    }

    protected void ParseData(DeckInfo deckInfo, out Data_Character charData, out List<DataUI_Ooparts> opartsDataList, out List<DataUI_HeroSkill> heroSkillDataList)
    {
        charData = new Data_Character();
        opartsDataList = new List<DataUI_Ooparts>();
        heroSkillDataList = new List<DataUI_HeroSkill>();

        this.deckInfo = deckInfo;

        var charInfo = deckInfo.charinfo;
        var oopartIdxs = deckInfo.oopartsIdx;
        var oopartLevels = deckInfo.oopartsLevel;
        var heroSkillIdxs = deckInfo.heroSkillIdx;

        // The dictionary indexer throws if any of these three keys is missing.
        int charIdx = charInfo["charIdx"];
        int charLevel = charInfo["charLevel"];
        int charGrade = charInfo["charGrade"];

        charData.m_CharIdx = charIdx;  // "charIdx"
        charData.m_Level = charLevel;  // "charLevel"
        charData.m_grade = charGrade;  // "charGrade"

        int[] openOop = new int[0];
        int[] openHeroSkill = new int[0];
        CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charData.m_grade);

        if (charSlotInfo != null)
        {
            openOop = charSlotInfo.OopartsSlot;
            openHeroSkill = charSlotInfo.HeroSlot;
        }

        for (int i = 0; i < uiOoparts.Count; i++)
        {
            DataUI_Ooparts oopartData = new DataUI_Ooparts();

            // Slot indexes start at 1, matching the 1 to 3 cases the hero skill slot uses for its
            // unlock level text.
            oopartData.m_SlotIdx = i + 1;
            oopartData.m_SlotOpenType = i < openOop.Length ? openOop[i] : -99;
            oopartData.m_OpartIdx = i < oopartIdxs.Length ? oopartIdxs[i] : -1;
            oopartData.m_Level = i < oopartLevels.Length ? oopartLevels[i] : -1;

            opartsDataList.Add(oopartData);
        }

        for (int i = 0; i < uiHeroSkills.Count; i++)
        {
            DataUI_HeroSkill heroSkillData = new DataUI_HeroSkill();

            heroSkillData.m_SlotIdx = i + 1;
            // A slot beyond the table row gets -99, and a slot beyond the deck's arrays gets -1,
            // an index that finds no hero. The hero skill slot treats -99 as open, since it is
            // neither -1 nor above the level.
            heroSkillData.m_SlotOpenType = i < openHeroSkill.Length ? openHeroSkill[i] : -99;
            heroSkillData.m_HeroIdx = (i < heroSkillIdxs.Length ? heroSkillIdxs[i] : -1);

            heroSkillDataList.Add(heroSkillData);
        }
    }

    protected void SetNameBGColor(string charName)
    {
        if (nameBG == null) return;

        string str_js = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 22);
        string str_jh = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 26);
        string str_hh = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 28);
        string str_ms = SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 24);

        // The displayed name is matched against four localized names, and any other name leaves
        // the sprite from the last match.
        if (charName == str_js)
        {
            nameBG.spriteName = "img_collabo_top_js";
        }
        else if (charName == str_jh)
        {
            nameBG.spriteName = "img_collabo_top_jh";
        }
        else if (charName == str_hh)
        {
            nameBG.spriteName = "img_collabo_top_hh";
        }
        else if (charName == str_ms)
        {
            nameBG.spriteName = "img_collabo_top_ms";
        }
    }

    /// <summary>
    /// Selection shows both the toggle mark and a block over the card.
    /// </summary>
    public void IsSelected(bool value)
    {
        isSelected = value;

        uiTouchBlock.SetActive(value);
        uiToggle.SetActive(value);
    }
    

    public void SetTouchActive(bool value)
    {
        BGcollider.enabled = value;
    }
    public void HoldTouchAct(float delay)
    {
        StartCoroutine(coHoldTouchAct(delay));
    }

    /// <summary>
    /// Overlapping calls each re-enable the collider when their own delay ends, so the shortest
    /// remaining wait reopens touch first. The wait uses scaled time.
    /// </summary>
    IEnumerator coHoldTouchAct(float delay)
    {
        SetTouchActive(false);
        yield return new WaitForSeconds(delay);
        SetTouchActive(true);
    }

    public void SetEvent(Action<ItemUI_MudoCard> onPressCallback = null,
        Action<ItemUI_MudoCard> onClickCallback = null,
        Action<ItemUI_MudoCard> onReleaseCallback = null)
    {
        this.onPressCallback = onPressCallback;
        this.onClickCallback = onClickCallback;
        this.onReleaseCallback = onReleaseCallback;
    }

    public void OnPressItem()
    {
        if (onPressCallback != null)
            onPressCallback(this);
    }

    public void OnClickItem()
    {
        if (onClickCallback != null)
            onClickCallback(this);
    }

    public void OnReleaseItem()
    {
        if (onReleaseCallback != null)
            onReleaseCallback(this);
    }

    public struct DeckInfo
    {
        public int deckIdx;
        public Dictionary<string, int> charinfo;
        public int[] oopartsIdx;
        public int[] oopartsLevel;
        public int[] heroSkillIdx;
        public int[] heroSkillLevel;
    }
}
