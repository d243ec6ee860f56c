/*
 * Lets the player pick either one dice or up to three characters for an adventure. Which one
 * depends on whether the intent carries an earlier character selection. CreateContents reads the
 * intent and asks the server for the matching list. The response passes through
 * RequestUserListCallBack, which filters and sorts the inventory and fills one of two recycle
 * scrolls. Item setup registers labels with remaining adventure seconds, which Update counts down
 * once per second. OnClickSetItem records the choice, and DestroyContents hands it back through
 * IntentReturn; on a back-key cancel it hands back the earlier character selection instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LobbyUI_AdventureMenu_Select_Dice_Popup : ViewController
{
    public UIRecycleListScroll m_DiceListScroll;
    public UIRecycleListScroll m_CharacterListScroll;

    /// <summary>
    /// Stays null until a dice with no adventure time left is clicked. It is returned under
    /// "select_dice_info" whether or not the popup was cancelled.
    /// </summary>
    private CUserDice m_SelectDice;
    /// <summary>
    /// Seconds gathered since the last countdown tick. Update takes away exactly 1 per tick, so any
    /// fraction left over carries into the next tick.
    /// </summary>
    private float m_Time;
    /// <summary>
    /// Parallel to m_AdventureTimeList: the label at index i shows the seconds held at index i, so
    /// both lists must grow and shrink together.
    /// </summary>
    private List<UILabel> m_AdventureTimeTxtList = new List<UILabel>();
    /// <summary>
    /// Labels whose countdown reached zero in the current tick; they are taken out of
    /// m_AdventureTimeTxtList at the end of that tick.
    /// </summary>
    private List<UILabel> m_RemoveAdventureTimeTxtList = new List<UILabel>();
    private List<int> m_AdventureTimeList = new List<int>();
    /// <summary>
    /// Working selection: a copy of the earlier selection minus the card the popup was opened for.
    /// OnClickSetItem caps it at three.
    /// </summary>
    private List<UserCharCard> m_CharacterSelected = new List<UserCharCard>();
    /// <summary>
    /// Null means dice mode and non-null means character mode; every method branches on this.
    /// </summary>
    private List<UserCharCard> m_PreCharacterSelected;
    /// <summary>
    /// How many countdown entries Update walks. It is set to the size of the time list by item
    /// setup and after removals.
    /// </summary>
    private int m_ListCount = 0;
    /// <summary>
    /// Set only by BackButton, so that DestroyContents returns the earlier character list rather
    /// than the edited one.
    /// </summary>
    private bool m_Cancel = false;

    public override void CreateContents()
    {
        AllowBackKey = true;

        m_DiceListScroll.gameObject.SetActive(false);
        m_CharacterListScroll.gameObject.SetActive(false);

        // With no intent no request is sent, and both scrolls stay hidden.
        if (Intent != null)
        {
            if (Intent.ContainsKey("data_ui_SelectCharacter"))
            {
                m_PreCharacterSelected = Intent["data_ui_SelectCharacter"] as List<UserCharCard>;
                // Copies into a separate list so that edits leave m_PreCharacterSelected
                // untouched, since a cancel returns that list.
                m_CharacterSelected.AddRange(m_PreCharacterSelected);

                if (Intent.ContainsKey("data_ui_charcard"))
                {
                    UserCharCard tChaarCard = Intent["data_ui_charcard"] as UserCharCard;
                    // Drops the card that opened the popup from the working copy, so its slot can
                    // be chosen again.
                    m_CharacterSelected.Remove(tChaarCard);
                }
            }

            if (m_PreCharacterSelected == null)
            {
                // Both requests share one callback, and the mode is checked again in
                // RequestUserListCallBack.
                WebRequest.UserDiceList(ResponseUserDiceList);
            }
            else
            {
                WebRequest.UserCharacterList(-1, ResponseUserDiceList);
            }
        }

        Intent = null;
    }

    private void ResponseUserDiceList(WebResponse.ResponseData response)
    {
        // On failure nothing is shown and both scrolls stay hidden.
        if (response.Success)
        {
            RequestUserListCallBack();
        }
    }

    /// <summary>
    /// Only character mode differs between the two branches: a cancel returns
    /// m_PreCharacterSelected, otherwise the edited list. Dice mode returns m_SelectDice either
    /// way, which is null if nothing was picked.
    /// </summary>
    public override void DestroyContents()
    {
        if (!m_Cancel)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            if (m_PreCharacterSelected == null)
            {
                dic.Add("select_dice_info", m_SelectDice);
            }
            else
            {
                dic.Add("select_Character_List", m_CharacterSelected);
            }
            IntentReturn = dic;
        }
        else
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            if (m_PreCharacterSelected == null)
            {
                dic.Add("select_dice_info", m_SelectDice);
            }
            else
            {
                dic.Add("select_Character_List", m_PreCharacterSelected);
            }
            IntentReturn = dic;
        }
    }

    /// <summary>
    /// Counts down each registered label once per accumulated second. Example: labels at 5 and 1
    /// seconds become 4 and 0 on a tick. The second one is hidden, removed from both lists, and
    /// m_ListCount drops to 1.
    /// </summary>
    private void Update()
    {
        if (m_AdventureTimeTxtList.Count > 0)
        {
            // m_Time only grows while at least one label is registered, so the first tick comes
            // one second after registration.
            if (m_Time >= 1)
            {
                for (int i = 0; i < m_ListCount; ++i)
                {
                    m_AdventureTimeList[i] = m_AdventureTimeList[i] - 1;
                    m_AdventureTimeTxtList[i].text = string.Format("{0}{1}{2}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 362), "\n", ComUtils.GetFormatTime(m_AdventureTimeList[i]));
                    if (m_AdventureTimeList[i] <= 0)
                    {
                        m_AdventureTimeTxtList[i].gameObject.SetActive(false);
                        m_RemoveAdventureTimeTxtList.Add(m_AdventureTimeTxtList[i]);
                    }
                    // Cleanup waits until the last entry, so indices stay aligned with the label
                    // list during the loop.
                    if (i == m_ListCount - 1)
                    {
                        for (int j = 0; j < m_RemoveAdventureTimeTxtList.Count; ++j)
                        {
                            m_AdventureTimeTxtList.Remove(m_RemoveAdventureTimeTxtList[j]);
                        }
                        for (int j = 0; j < m_AdventureTimeList.Count; ++j)
                        {
                            if (m_AdventureTimeList[j] <= 0)
                            {
                                m_AdventureTimeList.Remove(m_AdventureTimeList[j]);
                                // Steps back after a removal so the element that shifted into slot
                                // j is checked too; otherwise two zeros in a row would leave one
                                // behind.
                                --j;
                            }
                        }
                        if (m_ListCount != m_AdventureTimeTxtList.Count)
                        {
                            m_ListCount = m_AdventureTimeTxtList.Count;
                        }

                        // Subtracts instead of resetting so overshoot is kept. Example: m_Time
                        // 1.03 becomes 0.03.
                        m_Time -= 1;
                    }
                }
            }
            m_Time += Time.deltaTime;
        }
    }

    public void OnPopupCloseClick()
    {
        // Closing is blocked while AllowBackKey is false.
        if (AllowBackKey)
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this);
        }
    }

    protected override void BackButton()
    {
        if (AllowBackKey)
        {
            // Set before closing so DestroyContents sees the cancel.
            m_Cancel = true;
            OnPopupCloseClick();
        }
    }

    /// <summary>
    /// Dice mode keeps only slots whose UserDiceIdx is not -1 and sorts them. Character mode drops
    /// cards whose table entry has Grade 1 or Type 3, then sorts. An empty result leaves the scroll
    /// hidden.
    /// </summary>
    private void RequestUserListCallBack()
    {
        if (m_PreCharacterSelected == null)
        {
            OwnDiceInven tOwnDiceInven = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory;

            List<CUserDice> tUserDiceList = tOwnDiceInven.Slot;

            // FindAll returns a new list, so the Sort below does not reorder the inventory's own
            // Slot list.
            tUserDiceList = tUserDiceList.FindAll(item => item.UserDiceIdx != -1);
            tUserDiceList.Sort(DiceListSortCallBack);

            if (tUserDiceList.Count > 0)
            {
                DiceInstance(tUserDiceList);
            }
        }
        else
        {
            // Copied so that removal and sorting leave the account inventory alone.
            List<UserCharCard> tCharCardList = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
            List<UserCharCard> tRemoveUserCharCardList = new List<UserCharCard>();

            for (int i = 0; i < tCharCardList.Count; ++i)
            {
                var tCharCard = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tCharCardList[i].CharIdx);
                if (tCharCard.Grade == 1 || tCharCard.Type == 3)
                {
                    tRemoveUserCharCardList.Add(tCharCardList[i]);
                }
            }
            // Removal happens in a second pass so the first loop's indices are not disturbed.
            for (int i = 0; i < tRemoveUserCharCardList.Count; ++i)
            {
                tCharCardList.Remove(tRemoveUserCharCardList[i]);
            }

            tCharCardList.Sort(CharacterListSortCallBack);

            if (tCharCardList.Count > 0)
            {
                ChracterInstance(tCharCardList);
            }
        }
    }

    private void DiceInstance(List<CUserDice> tDice)
    {
        // The scroll calls this for each item it shows, with seq as the index into tDice. Item
        // objects are reused, so every field and handler is set again on each call.
        UIRecycleListScroll.OnInitializeItem tOnInitializeItemList = (go, seq) =>
        {
            int tAdvantureTime = tDice[seq].Adventure;
            UIDiceDisplayInfo componentDice = go as UIDiceDisplayInfo;
            componentDice.Index = seq;

            UIUserData tUserDiceData = componentDice.uIUserData;
            tUserDiceData.SetValue("Select_Dice", tDice[seq]);

            var diceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(tDice[seq].DiceIdx);
            componentDice.Init(diceInfo, tDice[seq].Level, diceInfo.ResIdx, tDice[seq].Type);
            if (tAdvantureTime > 0)
            {
                componentDice.ExpLabel.text = string.Format("{0}{1}{2}", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 362), "\n", ComUtils.GetFormatTime(tAdvantureTime));
                componentDice.ExpLabel.gameObject.SetActive(true);
                // A reused item brings back a label that is already registered. Its time is
                // overwritten in place rather than added twice, which keeps the two lists
                // parallel.
                if (!m_AdventureTimeTxtList.Contains(componentDice.ExpLabel))
                {
                    m_AdventureTimeTxtList.Add(componentDice.ExpLabel);
                    m_AdventureTimeList.Add(tAdvantureTime);
                }
                else
                {
                    m_AdventureTimeList[m_AdventureTimeTxtList.IndexOf(componentDice.ExpLabel)] = tAdvantureTime;
                }
                m_ListCount = m_AdventureTimeList.Count;
            }


            // OnClickSetItem is bound by name; its two arguments are the display component and the
            // UIUserData holding this dice.
            EventDelegate tMoveEvent = new EventDelegate(this, "OnClickSetItem");
            EventDelegate.Parameter paramObj1 = setParamater(componentDice, typeof(UIItemDisplayInfo));
            EventDelegate.Parameter paramObj2 = setParamater(tUserDiceData, typeof(UIUserData));
            tMoveEvent.parameters[0] = paramObj1;
            tMoveEvent.parameters[1] = paramObj2;

            // Cleared first so a reused item does not also fire the handler of the dice it showed
            // before.
            go.uiEventTrigger.onClick.Clear();
            go.uiEventTrigger.onClick.Add(tMoveEvent);
        };

        m_DiceListScroll.gameObject.SetActive(true);
        m_DiceListScroll.onInitializeItem = tOnInitializeItemList;
        m_DiceListScroll.Init(tDice.Count, true);
    }

    private void ChracterInstance(List<UserCharCard> tCharCard)
    {
        UIRecycleListScroll.OnInitializeItem tOnInitializeItemList = (go, seq) =>
        {
            UserCharCard tUserCharCard = tCharCard[seq];

            int tLevel = tUserCharCard.Level;
            int tCharIdx = tUserCharCard.CharIdx;
            int tAdvantureTime = tUserCharCard.Adventure;
            int tCostume = tUserCharCard.CostumeIdx;
            go.Index = seq;

            var charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(tCharIdx);

            UIUserData tUserCharCardData = ComUtils.AddComponent<UIUserData>(go.gameObject);
            tUserCharCardData.SetValue("Select_Character", tUserCharCard);

            // The overlays are hidden first because a reused item may still show the previous
            // card's limit, select or new markers.
            go.LimitLabel.gameObject.SetActive(false);
            go.wearSprite.gameObject.SetActive(false);
            go.spriteNew.gameObject.SetActive(false);
            go.spriteSelect.gameObject.SetActive(false);

            if (charCardInfo != null)
            {
                if (go.gradeSpriteLine != null)
                {
                    go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                }

                if (go.gradeSpriteBg != null)
                {
                    go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
                }

                go.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();

                if (tLevel > 0)
                {
                    go.levelLabel.text = "Lv " + tLevel.ToString();
                }
                else
                {
                    go.levelLabel.text = string.Empty;
                }

                var charinfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
                if (charinfo != null)
                {
                    go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charinfo.CharNameStrIdx);
                }
                // The worn costume is tried first, then the card's default costume; with neither,
                // the icon texture is left as it was.
                CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(tCostume);// 착용복장
                if (costumeData == null)
                {
                    costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(charCardInfo.CostumeIdx); // 기본 복장
                }
                if (costumeData != null)
                {
                    string tIconImg = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(
                        costumeData.CostumeResIdx, (dalmeTra.BlueMarbleM.Client.Global.GradeIdx)costumeData.EquipGrade, costumeData.EquipType, (dalmeTra.BlueMarbleM.Client.Global.GradeIdx)charCardInfo.Grade);
                    go.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(tIconImg);
                }
            }

            // The selection marker is matched by UserCharIdx against the working selection.
            for (int i = 0; i < m_CharacterSelected.Count; ++i)
            {
                if (m_CharacterSelected[i].UserCharIdx == tUserCharCard.UserCharIdx)
                {
                    go.spriteSelect.gameObject.SetActive(true);
                    break;
                }
            }

            if (tAdvantureTime > 0)
            {
                go.LimitLabel.gameObject.SetActive(true);
                go.LimitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 137) + ComUtils.GetFormatTime(tAdvantureTime);
                // Same registration as for dice, so Update also counts down the character limit
                // labels.
                if (!m_AdventureTimeTxtList.Contains(go.LimitLabel))
                {
                    m_AdventureTimeTxtList.Add(go.LimitLabel);
                    m_AdventureTimeList.Add(tAdvantureTime);
                }
                else
                {
                    m_AdventureTimeList[m_AdventureTimeTxtList.IndexOf(go.LimitLabel)] = tAdvantureTime;
                }

                m_ListCount = m_AdventureTimeList.Count;
            }

            EventDelegate tMoveEvent = new EventDelegate(this, "OnClickSetItem");
            EventDelegate.Parameter paramObj1 = setParamater(go, typeof(UIItemDisplayInfo));
            EventDelegate.Parameter paramObj2 = setParamater(tUserCharCardData, typeof(UIUserData));
            tMoveEvent.parameters[0] = paramObj1;
            tMoveEvent.parameters[1] = paramObj2;

            go.uiEventTrigger.onClick.Clear();
            go.uiEventTrigger.onClick.Add(tMoveEvent);
            return;
        };

        m_CharacterListScroll.gameObject.SetActive(true);
        m_CharacterListScroll.onInitializeItem = tOnInitializeItemList;
        m_CharacterListScroll.Init(tCharCard.Count, true);
    }


    /// <summary>
    /// In dice mode, only a dice with Adventure at or below zero is accepted, and the popup closes
    /// at once. In character mode a click toggles the card: the active state of the select marker
    /// decides whether it is added or removed. Reaching three selections closes the popup.
    /// </summary>
    public void OnClickSetItem(UIItemDisplayInfo go, UIUserData UserData)
    {
        if (m_PreCharacterSelected == null)
        {
            CUserDice tDiceInfo = UserData.GetValue("Select_Dice") as CUserDice;

            if (tDiceInfo.Adventure <= 0)
            {
                m_SelectDice = tDiceInfo;
                OnPopupCloseClick();
            }
        }
        else
        {
            var tSelectTexture = go.spriteSelect;
            
            UserCharCard tCharCard = UserData.GetValue("Select_Character") as UserCharCard;

            if (tCharCard.Adventure <= 0)
            {
                // When three are already chosen, an unmarked card falls into the removal branch.
                // That branch finds no match, so the selection stays the same.
                if (!tSelectTexture.gameObject.activeSelf && 
                    m_CharacterSelected.Count != 3)
                {
                    m_CharacterSelected.Add(tCharCard);
                    tSelectTexture.gameObject.SetActive(true);
                    
                    if (m_CharacterSelected.Count == 3)
                    {
                        OnPopupCloseClick();
                    }
                }
                else
                {
                    for (int i = 0; i < m_CharacterSelected.Count; ++i)
                    {
                        // Matched by UserCharIdx, and only the first match is removed.
                        if (m_CharacterSelected[i].UserCharIdx == tCharCard.UserCharIdx)
                        {
                            m_CharacterSelected.Remove(m_CharacterSelected[i]);
                            break;
                        }
                    }
                    tSelectTexture.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Sorts in descending order by DiceIdx with its last four digits dropped, then by Level, then
    /// by the full DiceIdx. Example: 20105 and 10999 reduce to 2 and 1, so 20105 comes first.
    /// </summary>
    private int DiceListSortCallBack(CUserDice dice1, CUserDice dice2)
    {
        int dice1Idx = dice1.DiceIdx;
        int dice2Idx = dice2.DiceIdx;

        // 10,000이하의 숫자를 제거 합니다.
        dice1Idx = (int)(dice1Idx * 0.0001f);
        dice2Idx = (int)(dice2Idx * 0.0001f);



        if (dice1Idx > dice2Idx)
        { return -1; }
        else if (dice1Idx < dice2Idx)
        { return 1; }
        else
        {
            if (dice1.Level > dice2.Level)
            { return -1; }
            else if (dice1.Level < dice2.Level)
            { return 1; }
            else
            {
                if (dice1.DiceIdx > dice2.DiceIdx)
                { return -1; }
                else if (dice1.DiceIdx < dice2.DiceIdx)
                { return 1; }
            }

        }

        return 0;
    }

    /// <summary>
    /// Sorts in descending order by the table Grade, then by Level, then by CharIdx. A card missing
    /// from the table would make the Grade access fail.
    /// </summary>
    private int CharacterListSortCallBack(UserCharCard Char1, UserCharCard Char2)
    {
        CCharCardInfo tCharCard1 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(Char1.CharIdx);
        CCharCardInfo tCharCard2 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(Char2.CharIdx);



        if (tCharCard1.Grade > tCharCard2.Grade)
        { return -1; }
        else if (tCharCard1.Grade < tCharCard2.Grade)
        { return 1; }
        else
        {
            if (Char1.Level > Char2.Level)
            { return -1; }
            else if (Char1.Level < Char2.Level)
            { return 1; }
            else
            {
                if (Char1.CharIdx > Char2.CharIdx)
                { return -1; }
                else if (Char1.CharIdx < Char2.CharIdx)
                { return 1; }
            }

        }

        return 0;
    }
}
