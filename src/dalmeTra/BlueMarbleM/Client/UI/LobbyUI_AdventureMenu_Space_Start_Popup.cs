/*
 * Runs a lobby popup where the player prepares a timed adventure: three character slots, one dice
 * slot, a reward strip and per-reward synthesis lists. CreateContents reads the adventure record
 * passed in the intent, copies the player's inventories and fills the labels and reward list
 * through SetBaseInfo and SetRewardItem. The select-popup callback, the auto-select button and the
 * minus buttons all change the selection. Each keeps m_UserCharCardList, m_UserCharCardIdxList and
 * m_UserDiceIdx in step with the slot visuals. OnSpaceAdventureStartClick checks the item cost,
 * sends the start request, and on success schedules a device notification, plays an effect and
 * closes the view. Whether a start happened is reported through IntentReturn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// A ViewController. CreateContents, HideContents and DestroyContents are the lifecycle
    /// overrides used here. Intent carries the input dictionary and IntentReturn carries the result
    /// dictionary back to whoever opened the view.
    /// </summary>
    public class LobbyUI_AdventureMenu_Space_Start_Popup : ViewController
    {
        /// <summary>
        /// Adventure record handed in under the "data_ui_adventure_space" intent key. SetBaseInfo
        /// does nothing while it is null. SetDice, the auto-select clear branch and the push
        /// notification all read its travel time or type.
        /// </summary>
        DataUI_Adventure_Space m_DataUI_Adventure_Space;

        /// <summary>
        /// One display per character slot, indexed 0, 1 and 2 in step with m_CharacterL,
        /// m_CharacterC and m_CharacterR. Its Count is also the divisor for every average level and
        /// grade shown in the bonus label, and the number of cards auto-select places when it
        /// sorts.
        /// </summary>
        public List<UIItemDisplayListInfo> m_CharacterList = new List<UIItemDisplayListInfo>();

        /// <summary>
        /// Visuals of the left, centre and right slots. In each list, every element except the last
        /// is shown while the slot holds a card, and the last element is the empty-slot
        /// placeholder. ChangeButton, OnCharacterSlotClick and the reset paths test or switch that
        /// last element to mark a slot as empty.
        /// </summary>
        public List<GameObject> m_CharacterL = new List<GameObject>();
        public List<GameObject> m_CharacterC = new List<GameObject>();
        public List<GameObject> m_CharacterR = new List<GameObject>();

        /// <summary>
        /// Indexed by Global.SpaceAdventureSetting. The loops here start at index 1, so they leave
        /// index 0 alone. The entries after Dice belong to the character slots, with slot 0 paired
        /// to RCharacter and slot 2 to LCharacter wherever the code links a slot to an entry.
        /// </summary>
        public List<GameObject> m_SettingUI = new List<GameObject>();

        /// <summary>
        /// Main panel of this popup. CreateContents sets its sortingOrder, and its alpha is set to
        /// 0 while a picker popup is open and back to 1 in SelectPopupCallBack.
        /// </summary>
        public UIPanel m_Panel;

        public UILabel m_CharacterBonusLabel;
        public UILabel m_DiceBonusLabel;

        public UILabel m_AdventureTypeName;
        public UILabel m_AdventureAreaName;
        public UILabel m_AdventureTimeName;
		public UILabel m_AdventureTimeName2;
		public GameObject m_LockBGGameObject;
		public BoxCollider m_AutoCol;
		public BoxCollider m_StartCol;

        public UILabel m_AdventureAreaTime;

        /// <summary>
        /// The enabled flag of this trigger also works as a gate for Update's marker logic. Every
        /// path that opens another popup switches it off, and the matching return path switches it
        /// back on.
        /// </summary>
        public UIEventTrigger m_SpaceAdventureStartButton;

        /// <summary>
        /// Dice slot display. Its active state means a dice is chosen, and ChangeButton tests it
        /// for that. LabelList holds the name at 0 and the level at 1, and SpriteList holds the
        /// icon at 0.
        /// </summary>
        public UIItemDisplayListInfo m_DiceRoot;
        public UILabel m_DiceEmptyText;

        public UIPanel m_ToastPopUp;
        public UILabel m_ToastLabel;

        /// <summary>
        /// Recycled list of the adventure's rewards, filled by SetRewardItem. Its scroll view is
        /// also where a clicked reward item is put back by OnClickRewardSynthClose.
        /// </summary>
        public UIRecycleListScroll m_RewardScrollList;

        //Synth
        public UIRecycleListScroll m_RewardSynthList;

        /// <summary>
        /// Bonus explanation list. Update only moves markers while this list and the synthesis list
        /// are both hidden.
        /// </summary>
        public GameObject m_RewardBonusList;
        public UIItemDisplayInfo m_CharacterPrefab;
        public UIItemDisplayInfo m_OopartsPrefab;
        public UIItemDisplayInfo m_HeroPrefab;

        public UILabel m_Lock1;
        public UILabel m_Lock2;

        public UILabel m_MaterialInfo;

        public UILabel m_SynthBonusTitle;
        public UILabel m_SynthBonusInfoTitle;
        public UILabel m_SynthTitle;

        public UILabel m_BonusLabel;

        /// <summary>
        /// Distinct synthesis or upgrade material indices that SetBaseInfo gathers from what the
        /// player owns. SetRewardItem lights a reward's marker when the reward's RewardOneIdx is in
        /// this list.
        /// </summary>
        List<int> m_HaveObjList = new List<int>();

        public UILabel m_BalloonCostLabel;        //소모값
        public UILabel m_BalloonCount;            //스프라이트 갯수
        public GameObject m_EffectBalloon;
        public ParticleSystem m_BalloonParticle;
        /// <summary>
        /// Shown for the length of the start effect in ResponseAdventureStart and hidden again by
        /// DelayClose.
        /// </summary>
        public GameObject m_BtnBlock;

        public UILabel m_AutoLabel;

        /// <summary>
        /// Arrow that marks the clicked reward. It is reparented between the synthesis list and the
        /// clicked item by OnClickRewardInfo and OnClickRewardSynthClose.
        /// </summary>
        public Transform m_SynthArrow;

        public UITexture m_BonusIconTexture;
        public UILabel m_BonusIconLabel;

        /// <summary>
        /// SetBonusIcon uses only the first entry of this list and hides the rest.
        /// </summary>
        public List<UIItemDisplayInfo> m_BonusRewardOopartsObjList;
        public List<UIItemDisplayInfo> m_BonusRewardCharObjList;

        /// <summary>
        /// m_SelectBonusSynth and m_SelectBonusSynthOrigin are the two parents the bonus icon moves
        /// between. m_SelectSynth receives the clicked reward item while the synthesis list is
        /// open.
        /// </summary>
        public UIPanel m_SelectBonusSynth;
        public UIPanel m_SelectBonusSynthOrigin;
        public UIPanel m_SelectSynth;

        #region [ Class Variable ]
        /// <summary>
        /// Stays -1 until CreateContents reads the intent. OnSpaceAdventureStartClick only proceeds
        /// with a value above 0.
        /// </summary>
        int m_AdventureIdx = -1;
        /// <summary>
        /// Picks the branch in SetBaseInfo (1, 2 or 3), the bonus table lookup in SetBonusIcon and
        /// the grade converter used for the material line.
        /// </summary>
        int m_AdventureType = -1;
        /// <summary>
        /// UserDiceIdx of the chosen dice, or -1 for none. Only SetDice sets a real value, and
        /// every clear path puts it back to -1.
        /// </summary>
        int m_UserDiceIdx = -1;

        /// <summary>
        /// Travel seconds after SetDice subtracts the dice bonus. ResponseAdventureStart uses this
        /// reduced value as the notification delay.
        /// </summary>
        int m_TravelTime;

        /// <summary>
        /// UserCharIdx values sent with the start request, kept in step with m_UserCharCardList.
        /// SetCharacter appends to both lists, and OnClickMinusBtn removes the same card from both.
        /// The start needs exactly three entries here.
        /// </summary>
        List<int> m_UserCharCardIdxList = new List<int>();
        List<UserCharCard> m_UserCharCardList = new List<UserCharCard>();

        /// <summary>
        /// Copies of the inventory slot lists taken in CreateContents. SetBaseInfo, the synthesis
        /// list callback and the sort comparers read these copies, while auto-select reads the live
        /// inventory.
        /// </summary>
        List<UserCharCard> m_UserCharacterList;
        List<Oopart> m_UserOopartsList;
        List<CharHero> m_HeroInven;

        #endregion

        /// <summary>
        /// Sets fixed label texts and hides this popup's own toast. SetBonusIcon picks its bonus
        /// table by m_AdventureType as it stands when Start runs.
        /// </summary>
        private void Start()
        {
            m_SynthBonusTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 887);
            m_DiceEmptyText.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 198);

            m_ToastPopUp.gameObject.SetActive(false);

            SetBonusIcon();

			m_AdventureTimeName2.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 904);
		}

		/// <summary>
		/// Only calls HideContents, which in this class just records the start flag in
		/// IntentReturn.
		/// </summary>
		public void OnAdventureMenuSpaceStartPopupClick()
        {
            HideContents();
        }
        /// <summary>
        /// Shows or hides the root view and leaves every selection field unchanged.
        /// </summary>
        public void UpdateToggleAdventureSpace(bool on)
        {
            RootView.SetActive(on);
        }
        #region [ Life Cycle ]

        /// <summary>
        /// Puts isCheckSpaceAdventureStart under "space_adventure_popup" so the opener can tell
        /// whether an adventure started. DestroyContents writes the same entry, so the value is
        /// returned on either path.
        /// </summary>
        public override void HideContents()
        {
            var intent = new Dictionary<string, object>();

            intent.Add("space_adventure_popup", isCheckSpaceAdventureStart);

            IntentReturn = intent;
        }

        public override void DestroyContents()
        {
            // ResponseAdventureStart sets UICamera.ignoreAllEvents before DelayClose runs.
            // Clearing it here keeps UICamera input from staying ignored once this view is gone.
            // StopAllCoroutines also ends MoveScroll, ShowToast and DelayClose if any are still
            // running.
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;

            StopAllCoroutines();

            m_ToastPopUp.gameObject.SetActive(false);

            var intent = new Dictionary<string, object>();

            intent.Add("space_adventure_popup", isCheckSpaceAdventureStart);

            IntentReturn = intent;
        }

        /// <summary>
        /// Set true only after a successful start response.
        /// </summary>
        bool isCheckSpaceAdventureStart = false;
        /// <summary>
        /// Result of the latest synthesis-table lookup in OnClickRewardInfo. As a field it keeps
        /// its value from one click to the next.
        /// </summary>
        List<CInfoBase> SynthInfoList;

        /// <summary>
        /// Two-state flag for the auto button: while false a press fills the slots, while true a
        /// press clears them. ChangeButton sets it true once the dice and all three slots are
        /// filled.
        /// </summary>
        bool isCheckAutoButton = false;

        /// <summary>
        /// Number of entries in the current synthesis list. SetRewardSynth sets it, and
        /// OnClickRewardInfo passes it to MoveScroll.
        /// </summary>
        int m_TotalCount = 0;

        /// <summary>
        /// Reads the intent once, then clears it. The inventories are copied first because
        /// SetBaseInfo, reached through the intent branch, reads those copies.
        /// </summary>
        public override void CreateContents()
        {
            isCheckSpaceAdventureStart = false;
            // Building new lists from the slot lists fixes which items this popup works with.
            // Later additions to or removals from the inventories do not change these lists.
            m_UserCharacterList = new List<UserCharCard>(SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot);
            m_UserOopartsList = new List<Oopart>(SingletonGO<UserAccount>.Instance.OopartsInven.Slot);
            m_HeroInven = new List<CharHero>(SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot);

            // On a new instance no cards are chosen yet, so the bonus label is hidden and the
            // material line shows its empty text at font size 20. The select, auto and minus paths
            // switch it back to 24 when cards appear.
            if (m_UserCharCardList.Count == 0)
            {
                m_CharacterBonusLabel.gameObject.SetActive(false);
                m_MaterialInfo.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI , 905);
                m_MaterialInfo.fontSize = 20;
            }

            if (Intent != null)
            {
                if (Intent.ContainsKey("data_ui_adventure_space"))
                {
                    int State = 0;
                    // Same sortingOrder value that ShowToast gives the toast panel.
                    m_Panel.sortingOrder = 17;
                    m_DataUI_Adventure_Space = (DataUI_Adventure_Space)Intent["data_ui_adventure_space"];
                    // State is read with a direct cast, so the intent must carry "State" whenever
                    // it carries the adventure record. Any value other than 1 shows the lock
                    // background and disables the auto and start colliders, which leaves the popup
                    // view-only.
                    State = (int)Intent["State"];

					if (State != 1)
					{
						m_LockBGGameObject.SetActive(true);
						m_AutoCol.enabled = false;
						m_StartCol.enabled = false;
                    }
                    m_AdventureIdx = m_DataUI_Adventure_Space.m_AdventureIdx;
                    m_AdventureType = m_DataUI_Adventure_Space.m_AdventureType;

                    CAdventureInfo adventureInfo = SingletonGO<TableMGR>.Instance.AdventureInfoData.FindFromIndex(m_AdventureIdx);

                    // For example, a BonusDropProb of 150 is shown as 15. The "[ff9600]" prefix is
                    // an NGUI colour tag that tints the number inside the formatted text.
                    float Converter = adventureInfo.BonusDropProb/10;

                    string ColorChanger = string.Format("{0}{1}", "[ff9600]", Converter.ToString());
                    m_BonusLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,585), ColorChanger);

                    // The reset runs before SetBaseInfo, so the slots start empty and the reward
                    // list is rebuilt from the copies taken above.
                    ResetSpaceAdventureInfo();
                    SetBaseInfo();

                    // The cost is shown twice: once as a plain number and once with a leading
                    // minus sign, for example 5 and -5.
                    m_BalloonCostLabel.text = string.Format("{0}", adventureInfo.UseItemCnt.ToString());
                    m_BalloonCount.text = string.Format("-{0}", m_BalloonCostLabel.text);

                    //컨텐츠 오픈 문구
                    string OpenDay = string.Empty;

                    // Only the first element of OpenDay is used, and only when the array has more
                    // than two elements. A value not in Global.Day leaves OpenDay empty, and both
                    // lock labels then show the format with an empty day.
                    if (adventureInfo.OpenDay.Length > 2)
                    {
                        switch (adventureInfo.OpenDay[0])
                        {
                            case (int)Global.Day.Monday:
                                OpenDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 222);
                                break;

                            case (int)Global.Day.Tuesday:
                                OpenDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 223);
                                break;

                            case (int)Global.Day.Wednesday:
                                OpenDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 224);
                                break;

                            case (int)Global.Day.Thursday:
                                OpenDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 225);
                                break;

                            case (int)Global.Day.Friday:
                                OpenDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 226);
                                break;

                            case (int)Global.Day.Saturday:
                                OpenDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 227);
                                break;

                            case (int)Global.Day.Sunday:
                                OpenDay = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 228);
                                break;
                        }

                        m_Lock1.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 583), OpenDay);
                        m_Lock2.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 583), OpenDay);
                    }
                }
                // Clearing Intent keeps a later CreateContents from applying the same data again.
                Intent = null;
            }
            AllowBackKey = true;
        }

        /// <summary>
        /// Empties the selection state and hides the dice slot. It also hides the filled-slot
        /// visuals and the setting entries 1 up to m_CharacterL.Count - 1. The placeholders are not
        /// switched on here, because the loop stops before the last element of each slot list.
        /// </summary>
        void ResetSpaceAdventureInfo()
        {
            isCheckSpaceAdventureStart = false;
            isCheckAutoButton = false;

            m_UserCharCardIdxList.Clear();
            m_UserCharCardList.Clear();

            m_UserDiceIdx = -1;

            m_DiceRoot.gameObject.SetActive(false);

            for (int i = 0; i < m_CharacterL.Count - 1; i++)
            {
                m_CharacterL[i].SetActive(false);
                m_CharacterC[i].SetActive(false);
                m_CharacterR[i].SetActive(false);

                // Offset by one, so setting entry 0 is skipped.
                m_SettingUI[i + 1].SetActive(false);
            }

            m_DiceEmptyText.gameObject.SetActive(true);

            m_DiceBonusLabel.gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Builds m_HaveObjList from the owned items that match the adventure type and picks the
        /// reward table for that type. It then drops rewards switched off for
        /// AppSettings.Instance.ServiceTarget, hands the rest to SetRewardItem and fills the name
        /// and time labels. For a type other than 1, 2 or 3, the reward list and the type label
        /// stay empty.
        /// </summary>
        public void SetBaseInfo()
        {
            if (m_DataUI_Adventure_Space != null)
            {
                List<CAdventureRewardInfo> RewardList = new List<CAdventureRewardInfo>();

                var type = string.Empty;

                m_HaveObjList.Clear();

                switch (m_AdventureType)
                {
                    case 1:
                        for (int i = 0; i < m_UserCharacterList.Count; i++)
                        {
                            CCharCardInfo cardInfo = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromCardIndex(m_UserCharacterList[i].CharIdx, true);

                            // Each card adds two material indices. Contains keeps the list free of
                            // duplicates, so two cards sharing a material add it only once.
                            if (!m_HaveObjList.Contains(cardInfo.SynthItemOne_Idx))
                                m_HaveObjList.Add(cardInfo.SynthItemOne_Idx);
                            if (!m_HaveObjList.Contains(cardInfo.SynthItemTwo_Idx))
                                m_HaveObjList.Add(cardInfo.SynthItemTwo_Idx);
                        }

                        type = SingletonGO<StrMGR>.Instance.GetString(Category.ADVENTURE, 0);
                        RewardList = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindAllRewardItem(m_AdventureIdx);
                        break;

                    case 2:
                        for (int i = 0; i < m_UserOopartsList.Count; i++)
                        {
                            // Null slots are skipped. The copy can hold empty entries, and the
                            // lookup reads OpartIdx.
                            if (m_UserOopartsList[i] == null)
                                continue;

                            CCharOopartsInfo oopartsInfo = SingletonGO<TableMGR>.Instance.CharOopartsInfoData.FindFromIndex(m_UserOopartsList[i].OpartIdx , true);

                            if (!m_HaveObjList.Contains(oopartsInfo.SynthItemOne_Idx))
                                m_HaveObjList.Add(oopartsInfo.SynthItemOne_Idx);
                            if (!m_HaveObjList.Contains(oopartsInfo.SynthItemTwo_Idx))
                                m_HaveObjList.Add(oopartsInfo.SynthItemTwo_Idx);

                        }
                        type = SingletonGO<StrMGR>.Instance.GetString(Category.ADVENTURE, 2);
                        RewardList = SingletonGO<TableMGR>.Instance.AdventureHistoricRewardInfoData.FindAllRewardItem(m_AdventureIdx);
                        break;

                    case 3:
                        for (int i = 0; i < m_HeroInven.Count; i++)
                        {
                            if (m_HeroInven[i] == null)
                                continue;
                            if (m_HeroInven[i].HeroIdx != -1)
                            {
                                // The hero table is looked up with HeroIdx + 1 here, while
                                // SetRewardSynth looks heroes up with HeroIdx - 1. Slots with
                                // HeroIdx -1 and heroes with no table row add nothing.
                                CCharHeroInfo heroInfo = SingletonGO<TableMGR>.Instance.CharHeroInfoData.FindFromHeroIndex(m_HeroInven[i].HeroIdx + 1, true);

                                if (heroInfo != null)
                                {
                                    if (!m_HaveObjList.Contains(heroInfo.UpgradeOne_Idx))
                                        m_HaveObjList.Add(heroInfo.UpgradeOne_Idx);
                                    if (!m_HaveObjList.Contains(heroInfo.UpgradeTwo_Idx))
                                        m_HaveObjList.Add(heroInfo.UpgradeTwo_Idx);
                                }
                            }
                        }

                        type = SingletonGO<StrMGR>.Instance.GetString(Category.ADVENTURE, 4);
                        RewardList = SingletonGO<TableMGR>.Instance.AdventureTimeRewardInfoData.FindAllRewardItem(m_AdventureIdx);
                        break;
                }
                // RemoveAll runs before SetRewardItem, so the scroll list is sized to the enabled
                // rewards only.
                RewardList.RemoveAll(item => item.GetOnOff(AppSettings.Instance.ServiceTarget) == false);
                SetRewardItem(RewardList);

                CAdventureInfo adventureInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(m_AdventureIdx);

                if (adventureInfo != null)
                {
                    m_AdventureTypeName.text = type;
                    m_AdventureAreaName.text = SingletonGO<StrMGR>.Instance.GetString(adventureInfo.NameStrIdx);

                    // Hours within the day. For example, 7200 s gives 2, and 90000 s gives 1
                    // because 90000 % 86400 = 3600, so whole days drop out.
                    m_AdventureTimeName.text = (m_DataUI_Adventure_Space.m_TravelTime % 86400 / 3600).ToString();

                    // Korean uses GetFormatTimeLeft and other languages use GetFormatTime. The
                    // same split recurs in SetDice and in the auto-select clear branch.
                    if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
                    {
                        m_AdventureAreaTime.text = ComUtils.GetFormatTimeLeft(m_DataUI_Adventure_Space.m_TravelTime);
                    }
                    else
                    {
                        m_AdventureAreaTime.text = ComUtils.GetFormatTime(m_DataUI_Adventure_Space.m_TravelTime);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the first enabled bonus reward for the adventure type as a fixed icon with its
        /// description. BonusList[0] is read unconditionally, so at least one enabled entry must
        /// exist. The bonus reward index is used as the key for both the item table and the
        /// resource table.
        /// </summary>
        void SetBonusIcon()
        {
            var BonusList = SingletonGO<TableMGR>.Instance.BonusRewradInfoData.FindFromAdventureType(m_AdventureType);
            BonusList.RemoveAll(item => item.GetOnOff(AppSettings.Instance.ServiceTarget) == false);

            if (m_AdventureType == 3)
            {
                m_SynthBonusInfoTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 889);
            }
            else
                m_SynthBonusInfoTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 888);


            CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(BonusList[0].BonusRewardIdx);
            CResItemInfo resItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(BonusList[0].BonusRewardIdx);


            m_BonusIconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItem);

            m_BonusIconLabel.text = SingletonGO<StrMGR>.Instance.GetString(itemInfo.DecStrIdx);

            // Only the first display is used, stripped down to its icon with every label, frame
            // and badge turned off. The remaining displays are hidden.
            for (int i = 0; i < m_BonusRewardOopartsObjList.Count; i++)
            {
                if (i == 0)
                {
                    m_BonusRewardOopartsObjList[i].gameObject.SetActive(true);

                    m_BonusRewardOopartsObjList[i].gradeSprite.gameObject.SetActive(false);
                    m_BonusRewardOopartsObjList[i].levelLabel.gameObject.SetActive(false);
                    m_BonusRewardOopartsObjList[i].nameLabel.gameObject.SetActive(false);

                    m_BonusRewardOopartsObjList[i].wearLabel.gameObject.SetActive(false);
                    m_BonusRewardOopartsObjList[i].wearSprite.gameObject.SetActive(false);
                    m_BonusRewardOopartsObjList[i].spriteSelect.gameObject.SetActive(false);

                    m_BonusRewardOopartsObjList[i].gradeSpriteBg.enabled = false;
                    m_BonusRewardOopartsObjList[i].gradeSpriteLine.gameObject.SetActive(false);
                    m_BonusRewardOopartsObjList[i].spriteNew.gameObject.SetActive(false);
                    m_BonusRewardOopartsObjList[i].Adventure.gameObject.SetActive(false);
                    m_BonusRewardOopartsObjList[i].ExpLabel.gameObject.SetActive(false);

                    m_BonusRewardOopartsObjList[i].iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItem);
                }
                else
                {
                    m_BonusRewardOopartsObjList[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Builds the icon list for every enabled bonus reward, then shows them in turn, one per
        /// second, with no end condition. It runs until the component's coroutines are stopped or
        /// its object is deactivated.
        /// </summary>
        IEnumerator SetTextureCycle()
        {
            var BonusRewardLIst = SingletonGO<TableMGR>.Instance.BonusRewradInfoData.FindFromAdventureType(m_AdventureType);
            BonusRewardLIst.RemoveAll(item => item.GetOnOff(AppSettings.Instance.ServiceTarget) == false);

            List<Texture> TextureList = new List<Texture>();

            for (int i = 0; i < BonusRewardLIst.Count; i++)
            {
                var itemIdx = BonusRewardLIst[i].BonusRewardIdx;

                CItemNewInfo itemInfo = SingletonGO<TableMGR>.Instance.GetItemNewInfoByIdx(itemIdx);
                CResItemInfo resItem = SingletonGO<TableMGR>.Instance.GetResItemInfoByResIdx(itemIdx);

                TextureList.Add(ComUtils.AssetBundles.GetItemIcon<Texture>(resItem));
            }

            while (true)
            {
                for (int i = 0; i < TextureList.Count; i++)
                {
                    m_BonusIconTexture.mainTexture = TextureList[i];

                    yield return new WaitForSeconds(1f);
                }
            }
        }

        /// <summary>
        /// Hides the owned markers so they do not draw over the explanation. It also moves the
        /// bonus icon under m_SelectBonusSynth, so the icon shows together with the opened bonus
        /// list.
        /// </summary>
        public void OnClickOpenBonusExplainPopUP()
        {
            for (int i = 0; i < m_FXHave.Count; i++)
            {
                m_FXHave[i].SetActive(false);
            }

            m_BonusIconTexture.transform.SetParent(m_SelectBonusSynth.transform);
            m_BonusIconLabel.gameObject.SetActive(true);
            m_RewardBonusList.gameObject.SetActive(true);
        }

        /// <summary>
        /// Reverses the open step and turns the markers back on. After the icon is moved back under
        /// m_SelectBonusSynthOrigin it is switched off and on, so NGUI works out again which panel
        /// draws it.
        /// </summary>
        public void OnClickCloseBonusExplainPopUP()
        {
            for (int i = 0; i < m_FXHave.Count; i++)
            {
                m_FXHave[i].SetActive(true);
            }

            m_BonusIconTexture.transform.SetParent(m_SelectBonusSynthOrigin.transform);
            m_BonusIconTexture.gameObject.SetActive(false);
            m_BonusIconTexture.gameObject.SetActive(true);

            m_RewardBonusList.gameObject.SetActive(false);
            m_BonusIconLabel.gameObject.SetActive(false);
        }


        /// <summary>
        /// Binds rewardList to the recycled scroll list. initFunc runs for each visible item, with
        /// seq as the index into rewardList, so one display object is refilled many times as the
        /// list scrolls.
        /// </summary>
        void SetRewardItem(List<CAdventureRewardInfo> rewardList)
        {
            List<CUserAdventureInventory> UserAdventureInventory = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot;

            UIRecycleListScroll.OnInitializeItem initFunc = (UIItemDisplayInfo go, int seq) =>
            {
                // RewardOneIdx is the key for the resource lookup, the adventure item lookup and
                // the owned check below.
                int tidx = rewardList[seq].RewardOneIdx;

                go.Index = seq;

                CResAdventureItemInfo resAdventureItemInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(tidx);
                CAdventureItemInfo cAdventureItemInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(tidx, true);

                go.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resAdventureItemInfo.IconSpriteName);

                // Every optional part is reset first, because a recycled display may still show
                // parts from the reward it held before. The switch then turns on the grade part
                // that fits the reward type.
                go.gradeSprite.gameObject.SetActive(false);
                go.spriteSelect.gameObject.SetActive(false);
                go.spriteNew.gameObject.SetActive(false);
                go.levelLabel.gameObject.SetActive(false);
                go.wearSprite.gameObject.SetActive(false);
                go.nameLabel.gameObject.SetActive(true);

                switch (rewardList[seq].RewardOneType)
                {
                    case (int)Global.ItemType.CHARACTER_CARD:
                        go.spriteNew.gameObject.SetActive(true);
                        go.spriteNew.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cAdventureItemInfo.Grade).ToLower();
                        go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cAdventureItemInfo.Grade).ToLower();
                        go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cAdventureItemInfo.Grade).ToLower();
                        break;

                    case (int)Global.ItemType.OOPARTS_CARD:
                        go.gradeSprite.gameObject.SetActive(true);
                        go.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cAdventureItemInfo.Grade).ToLower();
                        go.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cAdventureItemInfo.Grade).ToLower();
                        go.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(cAdventureItemInfo.Grade).ToLower();
                        break;
                    case (int)Global.ItemType.HERO:
                        go.spriteSelect.gameObject.SetActive(true);
                        go.spriteSelect.spriteName = "img_hero_star_" + cAdventureItemInfo.Grade.ToString();
                        go.gradeSpriteBg.spriteName = "img_item_bg";
                        go.gradeSpriteLine.spriteName = "img_item_frame";
                        break;
                }

                // The marker lights when the reward is one of the owned materials gathered in
                // SetBaseInfo, and the display then joins m_FXHave. The check below removes a
                // display reused for a reward that is not owned, so m_FXHave keeps only lit
                // markers.
                go.FXHaveObj.SetActive(false);

                for (int i = 0; i < m_HaveObjList.Count; i++)
                {
                    if (m_HaveObjList[i] == rewardList[seq].RewardOneIdx)
                    {
                        if (!m_FXHave.Contains(go.FXHaveObj))
                            m_FXHave.Add(go.FXHaveObj);

                        go.FXHaveObj.SetActive(true);

                        break;
                    }
                }

                if (m_FXHave.Contains(go.FXHaveObj))
                {
                    if(!go.FXHaveObj.activeSelf)
                        m_FXHave.Remove(go.FXHaveObj);
                }

                go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(cAdventureItemInfo.NameStrIdx);

                // NGUI's EventDelegate finds OnClickRewardInfo by name, so the three parameters
                // must match its signature in order and type. Clearing onClick first stops a
                // recycled display from firing the handler of an earlier reward.
                EventDelegate slotEventDelegateClick = new EventDelegate(this, "OnClickRewardInfo");
                slotEventDelegateClick.parameters[0] = new EventDelegate.Parameter { value = rewardList[seq], expectedType = typeof(CAdventureRewardInfo) };
                slotEventDelegateClick.parameters[1] = new EventDelegate.Parameter { obj = go.transform, expectedType = typeof(Transform) };
                slotEventDelegateClick.parameters[2] = new EventDelegate.Parameter { obj = go.FXHaveObj, expectedType = typeof(GameObject) };
                go.uiEventTrigger.onClick.Clear();
                go.uiEventTrigger.onClick.Add(slotEventDelegateClick);
            };

            // The callback is assigned before Init, because Init creates the items for
            // rewardList.Count entries and fills them through it.
            m_RewardScrollList.onInitializeItem = initFunc;
            m_RewardScrollList.Init(rewardList.Count, true);

        }

        /// <summary>
        /// Runs only while neither the synthesis list nor the bonus list is open and the start
        /// button is enabled. Each owned marker is then shown only when its x in this popup's local
        /// space lies strictly between -432 and -70, so -200 shows and -40 hides.
        /// </summary>
        void Update()
        {
            if (!m_RewardSynthList.gameObject.activeSelf && !m_RewardBonusList.activeSelf)
            {
                if (m_SpaceAdventureStartButton.enabled == true)
                {
                    for (int i = 0; i < m_FXHave.Count; i++)
                    {
                        Vector3 Pos = this.transform.InverseTransformPoint(m_FXHave[i].transform.position);
                        float MoveX = Pos.x;

                        if (MoveX > -432f && MoveX < -70)
                        {
                            m_FXHave[i].SetActive(true);
                        }
                        else
                        {
                            m_FXHave[i].SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes OnClickRewardInfo: the markers come back on, the arrow returns under the
        /// synthesis list and the clicked item returns under the reward scroll view. Hiding the
        /// synthesis list also ends the MoveScroll loop, which only runs while that list is active.
        /// </summary>
        public void OnClickRewardSynthClose()
        {
            for (int i = 0; i < m_FXHave.Count; i++)
            {
                m_FXHave[i].SetActive(true);
            }

            m_SynthArrow.SetParent(m_RewardSynthList.transform);

            m_SelectSynthTrans.SetParent(m_RewardScrollList.m_ScrollView.transform);
            m_SelectSynthTrans.gameObject.SetActive(false);
            // Switching the item off and on after the move makes NGUI work out again which panel
            // draws it.
            m_SelectSynthTrans.gameObject.SetActive(true);

            m_RewardSynthList.gameObject.SetActive(false);
        }

        /// <summary>
        /// Transform of the reward item clicked last. OnClickRewardInfo moves it into m_SelectSynth
        /// and OnClickRewardSynthClose moves it back.
        /// </summary>
        Transform m_SelectSynthTrans;
        /// <summary>
        /// Opens the synthesis list for a clicked reward. The arrow takes the item's position while
        /// parented to the synthesis list, then is parented to the item so it follows it. The item
        /// itself moves into the m_SelectSynth panel. All owned markers except the clicked one are
        /// hidden.
        /// </summary>
        void OnClickRewardInfo(CAdventureRewardInfo RewardInfo,Transform WorldPos , GameObject FXObj)
        {
            m_FXSynthHave.Clear();
            m_SelectSynthTrans = WorldPos;

            m_SynthArrow.SetParent(m_RewardSynthList.transform);

            Vector3 ItemPos = this.transform.InverseTransformPoint(m_SelectSynthTrans.position);
            m_SynthArrow.localPosition = ItemPos;
            m_SynthArrow.SetParent(m_SelectSynthTrans);

            m_SelectSynthTrans.SetParent(m_SelectSynth.transform);

            m_RewardSynthList.gameObject.SetActive(true);

            for (int i = 0; i < m_FXHave.Count; i++)
            {
                if (m_FXHave[i] != FXObj)
                {
                    m_FXHave[i].SetActive(false);
                }
            }

            // The reward type picks the title, the table searched for items that use RewardOneIdx
            // as a material, and the prefab for the list. The item width is the prefab's
            // background width plus 20. The hero case takes that width from the character prefab.
            switch (RewardInfo.RewardOneType)
            {
                case (int)Global.ItemType.CHARACTER_CARD:
                    m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 586);
                    SynthInfoList = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromSynthItemIdx(RewardInfo.RewardOneIdx);

                    if (SynthInfoList != null)
                    {
                        m_RewardSynthList.m_Prefab = m_CharacterPrefab;
                        m_RewardSynthList.m_PrefabsWidth = m_CharacterPrefab.gradeSpriteBg.width + 20;
                    }
                    break;
                case (int)Global.ItemType.OOPARTS_CARD:
                    m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 587);
                    SynthInfoList = SingletonGO<TableMGR>.Instance.CharOopartsInfoData.FindFromSynthItemIdx(RewardInfo.RewardOneIdx);

                    if (SynthInfoList != null)
                    {
                        m_RewardSynthList.m_Prefab = m_OopartsPrefab;
                        m_RewardSynthList.m_PrefabsWidth = m_OopartsPrefab.gradeSpriteBg.width + 20;
                    }
                    break;
                case (int)Global.ItemType.HERO:
                    m_SynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 588);
                    SynthInfoList = SingletonGO<TableMGR>.Instance.CharHeroInfoData.FindFromSynthItemIdx(RewardInfo.RewardOneIdx);

                    if (SynthInfoList != null)
                    {
                        m_RewardSynthList.m_Prefab = m_HeroPrefab;
                        m_RewardSynthList.m_PrefabsWidth = m_CharacterPrefab.gradeSpriteBg.width + 20;
                    }
                    break;
            }

            if (SynthInfoList != null)
            {
                SetRewardSynth(SynthInfoList, RewardInfo.RewardOneType);
                // The title's depth is set one above the list widget, so it draws on top of the
                // list.
                m_SynthTitle.depth = m_RewardSynthList.m_Widget.depth + 1;

                // SetRewardSynth sets m_TotalCount, so this call has to come after it.
                StartCoroutine(MoveScroll(m_TotalCount));
            }
        }

        /// <summary>
        /// Scrolls the synthesis list back and forth only when its content is wider than the panel,
        /// for example 8 items of width 140 give 1120 against a 1000-wide panel. Nothing happens
        /// otherwise. The loop ends on the first frame the list is inactive.
        /// </summary>
        IEnumerator MoveScroll(int count)
        {
            int width = m_RewardSynthList.m_PrefabsWidth * count;
            float MovePosX = 0;
            bool IsRight = false;

            if (width > m_RewardSynthList.m_Panel.width)
            {
                while (m_RewardSynthList.gameObject.activeSelf)
                {
                    // The drag amount changes by 0.01 per frame. From 0 it first steps to -0.01,
                    // turns right, climbs just past 1 and turns back, so each sweep takes about
                    // 100 frames.
                    if (MovePosX < 0)
                        IsRight = true;
                    else if (MovePosX > 1)
                        IsRight = false;

                    if (IsRight)
                    {
                        m_RewardSynthList.m_ScrollView.SetDragAmount(MovePosX, 0.5f, false);
                        MovePosX += 0.01f;
                    }
                    else
                    {
                        m_RewardSynthList.m_ScrollView.SetDragAmount(MovePosX, 0.5f, false);
                        MovePosX -= 0.01f;
                    }

                    // Owned markers in the synthesis list are shown only while their local x lies
                    // strictly between -336 and 266.
                    for (int i = 0; i < m_FXSynthHave.Count; i++)
                    {
                        Vector3 Pos = this.transform.InverseTransformPoint(m_FXSynthHave[i].transform.position);
                        float MoveX = Pos.x;

                        if (MoveX > -336f && MoveX < 266)
                        {
                            m_FXSynthHave[i].SetActive(true);
                        }
                        else
                        {
                            m_FXSynthHave[i].SetActive(false);
                        }
                    }

                    yield return null;
                }
            }
        }

        /// <summary>
        /// m_FXSynthHave holds markers lit in the synthesis list; OnClickRewardInfo clears it and
        /// SetRewardSynth's callback fills it. m_FXHave holds lit markers in the reward list; it is
        /// kept by SetRewardItem's callback and switched by Update and the open/close handlers.
        /// </summary>
        List<GameObject> m_FXSynthHave = new List<GameObject>();
        List<GameObject> m_FXHave = new List<GameObject>();

        /// <summary>
        /// Casts the lookup result into the list that matches Type, sorts owned entries first and
        /// binds the list to the synthesis scroll list. For heroes, each entry is replaced by the
        /// table row at HeroIdx - 1 and entries with no row are skipped. m_TotalCount is therefore
        /// taken after filtering and can be smaller than SynthInfo.Count.
        /// </summary>
        void SetRewardSynth(List<CInfoBase> SynthInfo, int Type)
        {
            List<CCharCardInfo> CharCardInfo = new List<CCharCardInfo>();
            List<CCharOopartsInfo> CharOopartsInfo = new List<CCharOopartsInfo>();
            List<CCharHeroInfo> CharHeroInfo = new List<CCharHeroInfo>();

            m_TotalCount = 0;

            switch (Type)
            {
                case (int)Global.ItemType.CHARACTER_CARD:
                    for (int i = 0; i < SynthInfo.Count; i++)
                    {
                        CharCardInfo.Add(SynthInfo[i] as CCharCardInfo);
                    }
                    m_TotalCount = CharCardInfo.Count;

                    // List.Sort is not stable, so the order inside the owned group and inside the
                    // not-owned group is not kept.
                    CharCardInfo.Sort(SortHaveChar);

                    break;
                case (int)Global.ItemType.OOPARTS_CARD:
                    for (int i = 0; i < SynthInfo.Count; i++)
                    {
                        CharOopartsInfo.Add(SynthInfo[i] as CCharOopartsInfo);
                    }
                    m_TotalCount = CharOopartsInfo.Count;

                    CharOopartsInfo.Sort(SortHaveOoparts);

                    break;
                case (int)Global.ItemType.HERO:
                    for (int i = 0; i < SynthInfo.Count; i++)
                    {
                        CCharHeroInfo info = SynthInfo[i] as CCharHeroInfo;

                        CCharHeroInfo HeroInfo = SingletonGO<TableMGR>.Instance.CharHeroInfoData.FindFromHeroIndex(info.HeroIdx - 1, true);

                        if (HeroInfo == null) 
                            continue;

                        CharHeroInfo.Add(HeroInfo);
                    }

                    CharHeroInfo.Sort(SortHaveHero);

                    m_TotalCount = CharHeroInfo.Count;
                    break;
            }

            // 리스트 초기화 설정
            UIRecycleListScroll.OnInitializeItem initFunc = (UIItemDisplayInfo go, int seq) =>
            {
                // Type is captured from the enclosing call, so each item is filled from the list
                // built above for that type.
                go.Index = seq;

                switch (Type)
                {
                    case (int)Global.ItemType.CHARACTER_CARD:

                        go.levelLabel.gameObject.SetActive(false);
                        go.wearSprite.gameObject.SetActive(false);
                        go.spriteNew.gameObject.SetActive(false);
                        go.spriteSelect.gameObject.SetActive(false);
                        go.Adventure.gameObject.SetActive(false);

                        go.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharCardInfo[seq].Grade).ToLower();
                        go.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharCardInfo[seq].Grade).ToLower();
                        go.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharCardInfo[seq].Grade).ToLower();

                        go.FXHaveObj.SetActive(false);

                        // A card counts as owned when any card in the inventory copy has the same
                        // CharIdx. The loop stops at the first match.
                        for (int i = 0; i < m_UserCharacterList.Count; i++)
                        {
                            if (m_UserCharacterList[i].CharIdx == CharCardInfo[seq].CardIdx)
                            {
                                go.FXHaveObj.SetActive(true);
                                if (!m_FXSynthHave.Contains(go.FXHaveObj))
                                    m_FXSynthHave.Add(go.FXHaveObj);
                                break;
                            }
                        }

                        CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharCardInfo[seq].ResIdx);
                        if (charInfo != null)
                            go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

                        // This icon loads asynchronously through LoadCharacterIcon. The oopart and
                        // hero icons below are assigned at once.
                        CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(CharCardInfo[seq].CostumeIdx);
                        if(costumeInfo != null)
                        {
                            string sIconPath = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx, (Global.GradeIdx)costumeInfo.EquipGrade, costumeInfo.EquipType, (Global.GradeIdx)CharCardInfo[seq].Grade);
                            LoadCharacterIcon(sIconPath, go.iconTexture);
                        }

                        break;

                    case (int)Global.ItemType.OOPARTS_CARD:
                        
                        go.Adventure.gameObject.SetActive(true);

                        go.levelLabel.gameObject.SetActive(false);
                        go.wearSprite.gameObject.SetActive(false);
                        go.spriteNew.gameObject.SetActive(false);
                        go.spriteSelect.gameObject.SetActive(false);

                        go.nameLabel.gameObject.SetActive(true);
                        go.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(CharOopartsInfo[seq].NameStrIdx);

                        go.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharOopartsInfo[seq].grade).ToLower();
                        go.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharOopartsInfo[seq].grade).ToLower();
                        go.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharOopartsInfo[seq].grade).ToLower();

                        go.FXHaveObj.SetActive(false);

                        for (int i = 0; i < m_UserOopartsList.Count; i++)
                        {
                            if (m_UserOopartsList[i].OpartIdx == CharOopartsInfo[seq].Idx)
                            {
                                go.FXHaveObj.SetActive(true);
                                if (!m_FXSynthHave.Contains(go.FXHaveObj))
                                    m_FXSynthHave.Add(go.FXHaveObj);
                                break;
                            }
                        }

                        // Type 2 ooparts show the collab sprite moved to y -8. Other types hide
                        // it, which also clears it from a recycled display.
                        if (CharOopartsInfo[seq].Type == 2)
                        {
                            go.CollaboSprite.transform.localPosition = new Vector3(go.CollaboSprite.transform.localPosition.x, -8);
                            go.CollaboSprite.gameObject.SetActive(true);
                        }
                        else
                        {
                            go.CollaboSprite.gameObject.SetActive(false);
                        }

                        CCharOopartsResourceInfo OopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(CharOopartsInfo[seq].ResIdx);
                        if (OopartsInfo != null)
                            go.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(OopartsInfo.IconSpriteName);

                        break;
                    case (int)Global.ItemType.HERO:
                        // OnClickRewardInfo sets the hero prefab for this type, so the item is
                        // read as a UIHeroDisplayInfo.
                        UIHeroDisplayInfo heroInfo = go as UIHeroDisplayInfo;

                        go.wearSprite.gameObject.SetActive(false);

                        // The star sprite uses Stars when HeroIdx is above -1, and star 0
                        // otherwise. The background and frame always go through
                        // CharacterGradeConverter with Stars.
                        heroInfo.gradeSprite.spriteName = "img_hero_star_" + (CharHeroInfo[seq].HeroIdx > -1 ? CharHeroInfo[seq].Stars.ToString() : "0");
                        heroInfo.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharHeroInfo[seq].Stars).ToLower();
                        heroInfo.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharHeroInfo[seq].Stars).ToLower();

                        CCharInfo resCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(CharHeroInfo[seq].charResIdx);
                        heroInfo.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(resCharInfo.CharNameStrIdx);

                        CResCharHeroInfo charkHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(CharHeroInfo[seq].charResIdx);

                        heroInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon("chara_" + charkHeroInfo.ImagePrefab + "_info");

                        heroInfo.FXHaveObj.SetActive(false);

                        // Hero ownership is matched on HeroIdx against the inventory copy.
                        for (int i = 0; i < m_HeroInven.Count; i++)
                        {
                            if (m_HeroInven[i].HeroIdx == CharHeroInfo[seq].HeroIdx)
                            {
                                heroInfo.FXHaveObj.SetActive(true);
                                if (!m_FXSynthHave.Contains(go.FXHaveObj))
                                    m_FXSynthHave.Add(go.FXHaveObj);
                                break;
                            }
                        }

                        break;
                }
            };

            // The callback is assigned before Init, because Init fills m_TotalCount items through
            // it.
            m_RewardSynthList.onInitializeItem = initFunc;
            m_RewardSynthList.Init(m_TotalCount, true);
        }

        /// <summary>
        /// Comparer that puts owned cards before cards not owned, returning -1, 1 or 0. It scans
        /// the whole inventory copy on every comparison and has no tie-break inside a group.
        /// </summary>
        int SortHaveChar(CCharCardInfo CardInfo1, CCharCardInfo CardInfo2)
        {
            int isHaveItem1 = 0;
            int isHaveItem2 = 0;
            for (int i = 0; i < m_UserCharacterList.Count; i++)
            {
                if (m_UserCharacterList[i].CharIdx == CardInfo1.CardIdx)
                {
                    isHaveItem1 = 1;
                }
                if (m_UserCharacterList[i].CharIdx == CardInfo2.CardIdx)
                {
                    isHaveItem2 = 1;
                }
            }
            if (isHaveItem1 > isHaveItem2)
            {
                return -1;
            }
            else if (isHaveItem1 < isHaveItem2)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same owned-first rule as SortHaveChar, matched on OpartIdx against Idx.
        /// </summary>
        int SortHaveOoparts(CCharOopartsInfo OopartsInfo1, CCharOopartsInfo OopartsInfo2)
        {
            int isHaveItem1 = 0;
            int isHaveItem2 = 0;
            for (int i = 0; i < m_UserOopartsList.Count; i++)
            {
                if (m_UserOopartsList[i].OpartIdx == OopartsInfo1.Idx)
                {
                    isHaveItem1 = 1;
                }
                if (m_UserOopartsList[i].OpartIdx == OopartsInfo2.Idx)
                {
                    isHaveItem2 = 1;
                }
            }
            if (isHaveItem1 > isHaveItem2)
            {
                return -1;
            }
            else if (isHaveItem1 < isHaveItem2)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same owned-first rule, matched on HeroIdx against the hero inventory copy.
        /// </summary>
        int SortHaveHero(CCharHeroInfo HeroInfo1, CCharHeroInfo HeroInfo2)
        {
            int isHaveItem1 = 0;
            int isHaveItem2 = 0;
            for (int i = 0; i < m_HeroInven.Count; i++)
            {
                if (m_HeroInven[i].HeroIdx == HeroInfo1.HeroIdx)
                {
                    isHaveItem1 = 1;
                }
                if (m_HeroInven[i].HeroIdx == HeroInfo2.HeroIdx)
                {
                    isHaveItem2 = 1;
                }
            }
            if (isHaveItem1 > isHaveItem2)
            {
                return -1;
            }
            else if (isHaveItem1 < isHaveItem2)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// The callback checks target against null because the texture may be destroyed before the
        /// asset arrives. Unity's overloaded == treats a destroyed object as null.
        /// </summary>
        void LoadCharacterIcon(string assetName, UITexture target)
        {
            ComUtils.AssetBundles.LoadAssetAsyncCharacterIcon<Texture>(assetName, (Texture asset) =>
            {
                if (target != null)
                {
                    target.mainTexture = asset;
                }
            });
        }

        /// <summary>
        /// Disabling the start button pauses Update's marker logic. The markers and the panel alpha
        /// are hidden so nothing shows through the dice picker, and SelectPopupCallBack restores
        /// both.
        /// </summary>
        public void OnSelectDiceClick()
        {
            m_SpaceAdventureStartButton.enabled = false;

            for (int i = 0; i < m_FXHave.Count; i++)
            {
                if (m_FXHave[i].activeSelf == true)
                    m_FXHave[i].SetActive(false);
            }

            var intent = new Dictionary<string, object>();
            intent.Add("data_ui_SelectDice", 0);

            m_Panel.alpha = 0;

            // Loads the same prefab as OnCharacterSlotClick. The two calls differ by intent key
            // and by parent, which here is null.
            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
                    "panel(lobby_ui_adventure_DiceSelcet_popup)",
                    null,
                    intent,
                    SelectPopupCallBack);
        }

        /// <summary>
        /// Finds which filled slot was clicked. If that slot's placeholder is inactive, its card is
        /// passed as "data_ui_charcard" along with the full current selection.
        /// </summary>
        public void OnCharacterSlotClick(GameObject Mine)
        {
            UserCharCard userCharCard = null;

            bool Check = false;

            // The loop only reaches slot indices below the number of chosen cards, and every case
            // reads the placeholder position from m_CharacterL.Count.
            for (int i = 0; i < m_UserCharCardList.Count; i++)
            {
                if (m_CharacterList[i].gameObject == Mine)
                {
                    switch (i)
                    {
                        case 0:
                            Check = m_CharacterL[m_CharacterL.Count - 1].activeSelf;
                            break;

                        case 1:
                            Check = m_CharacterC[m_CharacterL.Count - 1].activeSelf;
                            break;

                        case 2:
                            Check = m_CharacterR[m_CharacterL.Count - 1].activeSelf;
                            break;
                    }

                    if (!Check)
                        userCharCard = m_UserCharCardList[i];
                }
            }

            // Disables the start button and hides the markers, the same as OnSelectDiceClick,
            // before the picker opens.
            m_SpaceAdventureStartButton.enabled = false;

            for (int i = 0; i < m_FXHave.Count; i++)
            {
                if (m_FXHave[i].activeSelf == true)
                    m_FXHave[i].SetActive(false);
            }

            m_Panel.alpha = 0;

            var intent = new Dictionary<string, object>();
            intent.Add("data_ui_SelectCharacter", m_UserCharCardList);

            if (userCharCard != null)
                intent.Add("data_ui_charcard", userCharCard);

            SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
                    "panel(lobby_ui_adventure_DiceSelcet_popup)", GameCommon.m_UiCenter,
                    intent,
                    SelectPopupCallBack);
        }

        /// <summary>
        /// Handles the picker's result. Deactivating the object first also stops any coroutines
        /// running on it, which is how Unity treats inactive objects. An empty dictionary changes
        /// no selection. Either way, the start button, panel alpha and object are restored at the
        /// end.
        /// </summary>
        void SelectPopupCallBack(Dictionary<string, object> dic)
        {
            gameObject.SetActive(false);
            if (dic.Count != 0)
            {
                if (dic.ContainsKey("select_dice_info"))
                {
                    CUserDice userDice = dic["select_dice_info"] as CUserDice;
                    SetDice(userDice);
                    // SetDice fills the dice slot and recomputes the travel time, then the dice
                    // setting entry is shown.
                    m_SettingUI[(int)Global.SpaceAdventureSetting.Dice].SetActive(true);
                }
                else if (dic.ContainsKey("select_Character_List"))
                {
                    // The returned list is copied before m_UserCharCardList is cleared, in case
                    // the picker handed back that same list.
                    List<UserCharCard> userChar = new List<UserCharCard>();
                    userChar.AddRange(dic["select_Character_List"] as List<UserCharCard>);

                    m_UserCharCardList.Clear();
                    m_UserCharCardIdxList.Clear();

                    // Only the filled visuals are hidden here. The placeholders are set by the
                    // count switch below.
                    for (int i = 0; i < m_CharacterL.Count - 1; i++)
                    {
                        m_CharacterL[i].gameObject.SetActive(false);
                        m_CharacterC[i].gameObject.SetActive(false);
                        m_CharacterR[i].gameObject.SetActive(false);
                    }
                    int avgLevel = 0;
                    int avgGrade = 0;
                    for (int i = 0; i < userChar.Count; i++)
                    {
                        // Cards fill the slots from index 0 in list order, and SetCharacter
                        // appends each one to both selection lists.
                        SetCharacter(userChar[i], i);
                        CCharCardInfo cCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(userChar[i].CharIdx, true);
                        int CharGrade = cCharCardInfo.Grade;
                        avgLevel += userChar[i].Level;
                        avgGrade += CharGrade;
                    }

                    // The averages divide by the slot count, not by the number of cards chosen.
                    // With three slots, two cards of level 10 and 20 give 30 / 3 = 10. Integer
                    // division truncates.
                    avgLevel /= m_CharacterList.Count;
                    avgGrade /= m_CharacterList.Count;

                    string ColorChanger = string.Empty;

                    // The material line uses the converter for the adventure type, and the hero
                    // converter is given avgGrade - 1. Any other type leaves the material text
                    // unchanged.
                    switch (m_AdventureType)
                    {
                        case (int)Global.AdventureType.AdultMaterial:
                            ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(avgGrade), "[-]");
                            m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                            break;
                        case (int)Global.AdventureType.OopartMaterial:
                            ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.OopartsGradeConverter(avgGrade), "[-]");
                            m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                            break;
                        case (int)Global.AdventureType.HeroMaterial:
                            ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.HeroGradeConverter(avgGrade - 1), "[-]");
                            m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                            break;
                    }

                    if (!m_CharacterBonusLabel.gameObject.activeSelf)
                    {
                        m_CharacterBonusLabel.gameObject.SetActive(true);
                        m_MaterialInfo.fontSize = 24;
                    }
                    m_CharacterBonusLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 210), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(avgGrade)) + " - " +
                        string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), avgLevel);

                    // Slots fill from the left. With one card, the centre and right placeholders
                    // show and only the RCharacter entry is on. With three cards, SetCharacter has
                    // already hidden every placeholder.
                    switch (userChar.Count)
                    {
                        case 0:
                            m_CharacterL[m_CharacterL.Count - 1].SetActive(true);
                            m_CharacterC[m_CharacterC.Count - 1].SetActive(true);
                            m_CharacterR[m_CharacterR.Count - 1].SetActive(true);

                            m_SettingUI[(int)Global.SpaceAdventureSetting.RCharacter].SetActive(false);
                            m_SettingUI[(int)Global.SpaceAdventureSetting.CCharacter].SetActive(false);
                            m_SettingUI[(int)Global.SpaceAdventureSetting.LCharacter].SetActive(false);
                            break;
                        case 1:
                            m_CharacterC[m_CharacterC.Count - 1].SetActive(true);
                            m_CharacterR[m_CharacterR.Count - 1].SetActive(true);

                            m_SettingUI[(int)Global.SpaceAdventureSetting.RCharacter].SetActive(true);
                            m_SettingUI[(int)Global.SpaceAdventureSetting.CCharacter].SetActive(false);
                            m_SettingUI[(int)Global.SpaceAdventureSetting.LCharacter].SetActive(false);
                            break;
                        case 2:
                            m_CharacterR[m_CharacterR.Count - 1].SetActive(true);

                            m_SettingUI[(int)Global.SpaceAdventureSetting.RCharacter].SetActive(true);
                            m_SettingUI[(int)Global.SpaceAdventureSetting.CCharacter].SetActive(true);
                            m_SettingUI[(int)Global.SpaceAdventureSetting.LCharacter].SetActive(false);
                            break;

                        case 3:
                            m_SettingUI[(int)Global.SpaceAdventureSetting.RCharacter].SetActive(true);
                            m_SettingUI[(int)Global.SpaceAdventureSetting.CCharacter].SetActive(true);
                            m_SettingUI[(int)Global.SpaceAdventureSetting.LCharacter].SetActive(true);
                            break;
                    }
                }

                // ChangeButton sets the auto label and flag from whether the dice and all three
                // slots are now filled.
                ChangeButton();

            }
            m_SpaceAdventureStartButton.enabled = true;

            m_Panel.alpha = 1;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Switches between filling and clearing the selection. When filling, it reads the live
        /// inventories. A character qualifies when its Adventure is 0, its grade is not C and its
        /// type is not hero. A dice qualifies when it has a real UserDiceIdx and its Adventure is
        /// 0.
        /// </summary>
        public void OnAutoSelectClick()
        {
            if (!isCheckAutoButton)
            {
                isCheckAutoButton = true;

                m_SpaceAdventureStartButton.enabled = false;

                var UserCharCardList = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot;
                var UserDiceList = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Slot;

                // FindAll returns a new list, so the inventory itself is not filtered.
                UserDiceList = UserDiceList.FindAll(item => item.UserDiceIdx != -1 );

                List<UserCharCard> EnableChar = new List<UserCharCard>();
                List<CUserDice> EnableDice = new List<CUserDice>();

                for (int i = 0; i < UserCharCardList.Count; i++)
                {
                    int Adventure = UserCharCardList[i].Adventure;
                    CCharCardInfo cardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(UserCharCardList[i].CharIdx, true);

                    if (Adventure == 0 && cardInfo.Grade != (int)Global.GradeIdx.C && cardInfo.Type != (int)Global.CharType.HERO)
                        EnableChar.Add(UserCharCardList[i]);
                }

                for (int i = 0; i < UserDiceList.Count; i++)
                {
                    int Adventure = UserDiceList[i].Adventure;
                    if (Adventure == 0)
                        EnableDice.Add(UserDiceList[i]);
                }

                // This check counts dice with a real index whatever their Adventure value. The
                // EnableDice check below then decides whether a dice can actually be placed.
                if (EnableChar.Count > 2 && UserDiceList.Count > 0)
                {
                    var SetLieChar = false;

                    // Characters are replaced only when fewer than three are chosen. With three
                    // already chosen, the current cards are kept and count as set.
                    if (EnableChar.Count >= 3 && m_UserCharCardIdxList.Count < 3)
                    {
                        m_UserCharCardList.Clear();
                        m_UserCharCardIdxList.Clear();

                        var avgLevel = 0;
                        var avgGrade = 0;

                        // With more than three candidates, the list is sorted by grade then level,
                        // highest first, and the first m_CharacterList.Count are placed. For
                        // example, (grade 2, level 9), (grade 3, level 5) and (grade 2, level 3)
                        // order as (3,5), (2,9), (2,3).
                        if (EnableChar.Count > 3)
                        {
                            EnableChar.Sort(CharGradeAscendingOrder);

                            for (int i = 0; i < m_CharacterList.Count; i++)
                            {
                                UserCharCard ownChar = EnableChar[i];
          
                                // 캐릭터 선택
                                SetLieChar = SetCharacter(ownChar, i);
                                // SetLieChar ends up holding only the result of the last
                                // SetCharacter call.
                                CCharCardInfo cCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(ownChar.CharIdx, true);
                                int CharGrade = cCharCardInfo.Grade;
                                avgLevel += ownChar.Level;
                                avgGrade += CharGrade;
                            }

                            avgLevel /= m_CharacterList.Count;
                            avgGrade /= m_CharacterList.Count;

                            var ColorChanger = string.Empty;

                            switch (m_AdventureType)
                            {
                                case (int)Global.AdventureType.AdultMaterial:
                                    ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(avgGrade), "[-]");
                                    m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                                    break;
                                case (int)Global.AdventureType.OopartMaterial:
                                    ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.OopartsGradeConverter(avgGrade), "[-]");
                                    m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                                    break;
                                case (int)Global.AdventureType.HeroMaterial:
                                    ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.HeroGradeConverter(avgGrade - 1), "[-]");
                                    m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                                    break;
                            }

                            if (!m_CharacterBonusLabel.gameObject.activeSelf)
                            {
                                m_CharacterBonusLabel.gameObject.SetActive(true);
                                m_MaterialInfo.fontSize = 24;
                            }
                            m_CharacterBonusLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 210), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(avgGrade)) + " - " +
                                string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), avgLevel);
                        }
                        else if (EnableChar.Count == 3)
                        {
                            // With exactly three candidates, they are placed in inventory order
                            // without sorting.
                            for (int i = 0; i < EnableChar.Count; i++)
                            {
                                UserCharCard ownChar = EnableChar[i];

                                // 캐릭터 선택
                                SetLieChar = SetCharacter(ownChar, i);
                                CCharCardInfo cCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(ownChar.CharIdx, true);
                                int CharGrade = cCharCardInfo.Grade;
                                avgLevel += ownChar.Level;
                                avgGrade += CharGrade;
                            }

                            avgLevel /= m_CharacterList.Count;
                            avgGrade /= m_CharacterList.Count;

                            var ColorChanger = string.Empty;

                            switch (m_AdventureType)
                            {
                                case (int)Global.AdventureType.AdultMaterial:
                                    ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(avgGrade), "[-]");
                                    m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                                    break;
                                case (int)Global.AdventureType.OopartMaterial:
                                    ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.OopartsGradeConverter(avgGrade), "[-]");
                                    m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                                    break;
                                case (int)Global.AdventureType.HeroMaterial:
                                    ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.HeroGradeConverter(avgGrade - 1), "[-]");
                                    m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                                    break;
                            }
                            if (!m_CharacterBonusLabel.gameObject.activeSelf)
                            {
                                m_CharacterBonusLabel.gameObject.SetActive(true);
                                m_MaterialInfo.fontSize = 24;
                            }
                            m_CharacterBonusLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 210), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(avgGrade)) + " - " +
                                string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), avgLevel);
                        }
                    }
                    else
                    {
                        SetLieChar = true;
                    }

                    var SetLieDice = false;

                    // The best dice is chosen with the grade-then-index order, but it is only
                    // placed when no dice is chosen yet. In both cases SetLieDice becomes true.
                    if (EnableDice.Count > 0)
                    {
                        // 주사위 등급
                        EnableDice.Sort(DiceGradeAscendingOrder);

                        CUserDice cUserDice = EnableDice[0];

                        if (m_UserDiceIdx == -1)
                            SetDice(cUserDice);

                        SetLieDice = true;
                    }

                    // ChangeButton runs only when both parts count as set, and it sets
                    // isCheckAutoButton so the next press clears. Otherwise the selection lists
                    // and dice index are reset, a toast is shown and the flag goes back to false.
                    if (SetLieDice && SetLieChar)
                    {
                        ChangeButton();
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 234),
                            0, Global.ToastType.toast_default, 1f);
                    }
                    else
                    {
                        m_UserDiceIdx = -1;
                        m_UserCharCardIdxList.Clear();
                        m_UserCharCardList.Clear();
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 331), 0, Global.ToastType.toast_default, 1f);
                        isCheckAutoButton = false;
                    }
                }
                else
                {
                    // The toast reports characters first: too few characters gives one message,
                    // otherwise a missing dice gives the other.
                    if (EnableChar.Count < 3)
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 232), 0, Global.ToastType.toast_default, 1f);
                    else if (EnableDice.Count < 1)
                        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 233), 0, Global.ToastType.toast_default, 1f);

                    isCheckAutoButton = false;
                }

                m_SpaceAdventureStartButton.enabled = true;
            }
            else
            {
                // Clear branch: empties every slot, shows all three placeholders, hides the dice
                // and its bonus label, and shows the base travel time again.
                isCheckAutoButton = false;

                int TravelTime = m_DataUI_Adventure_Space.m_TravelTime;

                m_AutoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 201);

                for (int i = 1; i < m_SettingUI.Count; i++)
                {
                    m_SettingUI[i].SetActive(false);
                }

                m_UserDiceIdx = -1;

                m_UserCharCardList.Clear();
                m_UserCharCardIdxList.Clear();

                for (int i = 0; i < m_CharacterL.Count - 1; i++)
                {
                    m_CharacterL[i].SetActive(false);
                    m_CharacterC[i].SetActive(false);
                    m_CharacterR[i].SetActive(false);
                }

                m_CharacterL[m_CharacterL.Count - 1].SetActive(true);
                m_CharacterC[m_CharacterC.Count - 1].SetActive(true);
                m_CharacterR[m_CharacterR.Count - 1].SetActive(true);

                m_DiceRoot.gameObject.SetActive(false);
                m_DiceEmptyText.gameObject.SetActive(true);
                m_DiceBonusLabel.gameObject.SetActive(false);

                if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
                {
                    m_AdventureAreaTime.text = ComUtils.GetFormatTimeLeft(m_DataUI_Adventure_Space.m_TravelTime);
                }
                else
                {
                    m_AdventureAreaTime.text = ComUtils.GetFormatTime(m_DataUI_Adventure_Space.m_TravelTime);
                }

                // The material line returns to its empty text and size 20 only if the bonus label
                // was showing.
                if (m_CharacterBonusLabel.gameObject.activeSelf)
                {
                    m_CharacterBonusLabel.gameObject.SetActive(false);
                    m_MaterialInfo.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI , 905);
                    m_MaterialInfo.fontSize = 20;
                }
            }
        }

        /// <summary>
        /// Shows this popup's own toast panel for five seconds. OnClickToastOff can end it early,
        /// but its StopAllCoroutines also stops every other coroutine on this component.
        /// </summary>
        IEnumerator ShowToast(string WariningText)
        {
            m_ToastLabel.text = WariningText;

            m_ToastPopUp.depth = 999;
            m_ToastPopUp.sortingOrder = 17;
            m_ToastPopUp.gameObject.SetActive(true);

            yield return new WaitForSeconds(5.0f);
            m_ToastPopUp.gameObject.SetActive(false);
        }

        /// <summary>
        /// Orders higher grade first and, within the same grade, higher level first. Equal pairs
        /// return 0.
        /// </summary>
        int CharGradeAscendingOrder(UserCharCard userChar1, UserCharCard userChar2)
        {
            CCharCardInfo CardInfo1 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(userChar1.CharIdx, true);
            CCharCardInfo CardInfo2 = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(userChar2.CharIdx, true);

            int CharGrade1 = CardInfo1.Grade;
            int CharGrade2 = CardInfo2.Grade;

            if (CharGrade1 > CharGrade2)
            {
                return -1;
            }
            else if (CharGrade1 < CharGrade2)
            {
                return 1;
            }
            else
            {
                if (userChar1.Level > userChar2.Level)
                {
                    return -1;
                }
                else if (userChar1.Level < userChar2.Level)
                {
                    return 1;
                }

                return 0;
            }
        }

        /// <summary>
        /// Orders higher dice grade first, then higher DiceIdx first. Equal pairs return 0.
        /// </summary>
        int DiceGradeAscendingOrder(CUserDice dice1, CUserDice dice2)
        {
            CDiceInfo diceInfo1 = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(dice1.DiceIdx);
            CDiceInfo diceInfo2 = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(dice2.DiceIdx);

            int DiceGrade1 = diceInfo1.Grade;
            int DiceGrade2 = diceInfo2.Grade;

            if (DiceGrade1 > DiceGrade2)
            {
                return -1;
            }
            else if (DiceGrade1 < DiceGrade2)
            {
                return 1;
            }
            else
            {
                if (dice1.DiceIdx > dice2.DiceIdx)
                {
                    return -1;
                }
                else if (dice1.DiceIdx < dice2.DiceIdx)
                {
                    return 1;
                }

                return 0;
            }
        }

        public void OnClickToastOff()
        {
            StopAllCoroutines();
            m_ToastPopUp.gameObject.SetActive(false);
        }

        /// <summary>
        /// When the dice is shown and all three placeholders are hidden, the auto label switches to
        /// its second text, every setting entry from index 1 is shown and isCheckAutoButton becomes
        /// true. Otherwise the label goes back and the entries of empty slots and an empty dice
        /// slot are hidden. The flag becomes false, and entries of filled slots are left as they
        /// are.
        /// </summary>
        void ChangeButton()
        {
            if (m_DiceRoot.gameObject.activeSelf && !m_CharacterL[m_CharacterL.Count - 1].activeSelf && !m_CharacterC[m_CharacterC.Count - 1].activeSelf && !m_CharacterR[m_CharacterR.Count - 1].activeSelf)
            {
                m_AutoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 202);
                for (int i = 1; i < m_SettingUI.Count; i++)
                {
                    m_SettingUI[i].SetActive(true);
                }
                isCheckAutoButton = true;
            }
            else
            {
                m_AutoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 201);

                // The left placeholder is paired with RCharacter and the right one with
                // LCharacter, the same pairing SelectPopupCallBack uses.
                if (m_CharacterL[m_CharacterL.Count - 1].activeSelf)
                    m_SettingUI[(int)Global.SpaceAdventureSetting.RCharacter].SetActive(false);
                if (m_CharacterC[m_CharacterC.Count - 1].activeSelf)
                    m_SettingUI[(int)Global.SpaceAdventureSetting.CCharacter].SetActive(false);
                if (m_CharacterR[m_CharacterR.Count - 1].activeSelf)
                    m_SettingUI[(int)Global.SpaceAdventureSetting.LCharacter].SetActive(false);

                if (m_DiceEmptyText.gameObject.activeSelf)
                    m_SettingUI[(int)Global.SpaceAdventureSetting.Dice].SetActive(false);

                isCheckAutoButton = false;
            }
        }

        /// <summary>
        /// Places a card in slot Num (0 left, 1 centre, 2 right). The card and its UserCharIdx are
        /// appended to the selection lists before any lookup. The slot's filled visuals are shown,
        /// its placeholder hidden, and the name, level, grade frames and icon filled in. Returns
        /// true when the card table has a row for the card.
        /// </summary>
        public bool SetCharacter(UserCharCard userCharCard, int Num)
        {
            List<GameObject> m_CList = new List<GameObject>();

            switch (Num)
            {
                case 0:
                    m_CList = m_CharacterL;
                    break;
                case 1:
                    m_CList = m_CharacterC;
                    break;
                case 2:
                    m_CList = m_CharacterR;
                    break;
            }

            int charIdx = userCharCard.UserCharIdx;
            int Used = userCharCard.Used;
            int level = userCharCard.Level;
            int CardIdx = userCharCard.CharIdx;
            int CostumeIdx = userCharCard.CostumeIdx;

            m_UserCharCardList.Add(userCharCard);
            m_UserCharCardIdxList.Add(charIdx);

            // LabelList and SpriteList are read by position: label 0 is the name and label 1 the
            // level; sprite 0 is the grade, 1 the frame and 2 the background.
            UILabel nameLabel = m_CharacterList[Num].LabelList[0];
            UILabel levelLabel = m_CharacterList[Num].LabelList[1];

            UISprite gradeSprite = m_CharacterList[Num].SpriteList[0];

            UITexture iconTexture = m_CharacterList[Num].TextureList[0];

            for (int i = 0; i < m_CList.Count - 1; i++)
            {
                m_CList[i].SetActive(true);
            }

            m_CList[m_CList.Count - 1].SetActive(false);

            CCharCardInfo cardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(CardIdx, true);
            int CharGrade = cardInfo.Grade;

            if (cardInfo != null)
            {
                UISprite gradeSpriteLine = m_CharacterList[Num].SpriteList[1];
                UISprite gradeSpriteBG = m_CharacterList[Num].SpriteList[2];

                if (gradeSpriteLine != null)
                {
                    gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharGrade).ToLower();
                }
                if (gradeSpriteBG != null)
                {
                    gradeSpriteBG.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharGrade).ToLower();
                }

                gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(CharGrade).ToLower();

                levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level.ToString());

                CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(cardInfo.ResIdx);
                if (charInfo != null)
                    nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);

                // The card's own costume is tried first, then the default costume from the card
                // table.
                CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(CostumeIdx);
                if (costumeInfo == null)
                {
                    costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(cardInfo.CostumeIdx);
                }

                if (costumeInfo != null)
                {
                    var sIconPath = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeInfo.CostumeResIdx, (Global.GradeIdx)costumeInfo.EquipGrade, costumeInfo.EquipType, (Global.GradeIdx)cardInfo.Grade);
                    iconTexture.mainTexture = ComUtils.AssetBundles.GetCharacterIcon(sIconPath);
                }

                m_CharacterList[Num].gameObject.SetActive(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ignores null. Otherwise it stores the dice index, fills the dice slot from the dice
        /// table and works out the time the dice saves, which is subtracted from m_TravelTime.
        /// </summary>
        public void SetDice(CUserDice userDice)
        {
            if (userDice != null)
            {
                int userdiceIdx = userDice.UserDiceIdx;
                int dicedIdx = userDice.DiceIdx;
                int Used = userDice.Used;
                int level = userDice.Level;

                m_UserDiceIdx = userdiceIdx;

                UILabel nameLabel = m_DiceRoot.LabelList[0];
                UILabel levelLabel = m_DiceRoot.LabelList[1];
                UISprite iconTexture = m_DiceRoot.SpriteList[0];

                CDiceInfo cDiceInfo = SingletonGO<TableMGR>.Instance.GetDiceInfoByIndex(userDice.DiceIdx);
                if (cDiceInfo != null)
                {
                    nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(cDiceInfo.DiceNameStrIdx);
                    levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level.ToString());

                    CResDIceInfo resDiceInfo = SingletonGO<TableMGR>.Instance.GetResDiceInfoByIndex(cDiceInfo.ResIdx);
                    if (resDiceInfo != null)
                        iconTexture.spriteName = resDiceInfo.DiceImageFile;

                    m_DiceRoot.gameObject.SetActive(true);
                    m_DiceEmptyText.gameObject.SetActive(false);

                    m_DiceBonusLabel.gameObject.SetActive(true);

                    // m_TravelTime restarts from the base time on every call, so choosing another
                    // dice does not stack savings.
                    m_TravelTime = m_DataUI_Adventure_Space.m_TravelTime;
                    int timer = m_TravelTime;      //원본시간
                    int Bonustime = 0;
                    //DIce 레벨에 따른 보너스율 추출

                    CAdventureDiceBonusInfo cAdventureDiceBonusInfo = SingletonGO<TableMGR>.Instance.AdventureDiceBonusInfoData.FindFromGrade(cDiceInfo.Grade);
                    // The bonus rate is interpolated from the level-one value to the max-level
                    // value. With LvOne 50, LvMax 150, MaxEnhancing 11 and level 6, it is 50 + 100
                    // * 5 / 10 = 100, then cast to int.
                    int bonusRate = (int)(cAdventureDiceBonusInfo.DiceBonus_LvOne + ((float)(cAdventureDiceBonusInfo.DiceBonus_LvMax - cAdventureDiceBonusInfo.DiceBonus_LvOne)) 
                        * (float)(level - 1) / (cDiceInfo.MaxEnhancing - 1));


                    // The rate is applied per thousand. At 3600 s and rate 100, the saving is 360
                    // s and m_TravelTime becomes 3240.
                    Bonustime = (int)(((float)timer * ((float)bonusRate))/1000);
                    m_TravelTime -= Bonustime;

                    // The area time label shows the base time from m_DataUI_Adventure_Space. The
                    // saving appears on its own line in m_DiceBonusLabel.
                    if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.kr)
                    {
                        m_AdventureAreaTime.text = ComUtils.GetFormatTimeLeft(m_DataUI_Adventure_Space.m_TravelTime);
                    }
                    else
                    {
                        m_AdventureAreaTime.text = ComUtils.GetFormatTime(m_DataUI_Adventure_Space.m_TravelTime);
                    }

                    m_DiceBonusLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 46), ComUtils.GetFormatTimeLeft(Bonustime));
                }
            }
        }

        /// <summary>
        /// The start needs a valid adventure, exactly three character indices and a chosen dice.
        /// Otherwise a toast is shown.
        /// </summary>
        public void OnSpaceAdventureStartClick()
        {
            if (m_AdventureIdx > 0 && m_UserCharCardIdxList.Count == 3 && m_UserDiceIdx != -1)
            {
                var cAdventureInfo = SingletonGO<TableMGR>.Instance.AdventureInfoData.FindFromIndex(m_AdventureIdx);

                // If the player's Clover count is below the adventure's UseItemCnt, a popup offers
                // the shop page opened with category "balloon". Both answers re-enable the start
                // button, and cancel also restores the markers.
                if (SingletonGO<UserAccount>.Instance.UserInfo.Clover < cAdventureInfo.UseItemCnt)
                {
                    m_SpaceAdventureStartButton.enabled = false;

                    for (int i = 0; i < m_FXHave.Count; i++)
                    {
                        m_FXHave[i].SetActive(false);
                    }

                    UI_CommonPopup.DelOk ok = delegate ()
                    {
                        var intent = new Dictionary<string, object>();

                        intent.Add("category", "balloon");

                        SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby,
                            "panel(lobby_ui_shop_menu_Gold)", GameCommon.m_UiCenter,
                            intent,
                            null);

                        m_SpaceAdventureStartButton.enabled = true;
                    };

                    UI_CommonPopup.DelCancel cancel = delegate ()
                    {
                        for (int i = 0; i < m_FXHave.Count; i++)
                        {
                            m_FXHave[i].SetActive(true);
                        }

                        m_SpaceAdventureStartButton.enabled = true;
                    };

                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty, SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 58), ok, cancel);
                    // The lobby top menu depth is matched to this view's panel while the popup is
                    // up.
                    LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);
                }
                else
                {
                    // Input and the back key stay blocked until ResponseAdventureStart runs, so no
                    // further clicks reach the UI while the request is pending.
                    UICamera.ignoreAllEvents = true;
                    AllowBackKey = false;
                    
                    WebRequest.AdventureStart(m_AdventureType, m_AdventureIdx, m_UserCharCardIdxList, m_UserDiceIdx, ResponseAdventureStart);
                }
            }
            else
                SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 331), 0, Global.ToastType.toast_default, 1f);
        }

        /// <summary>
        /// Input is restored first, so a failed response only hands control back and changes
        /// nothing else.
        /// </summary>
        private void ResponseAdventureStart(WebResponse.ResponseData response)
        {
            UICamera.ignoreAllEvents = false;
            AllowBackKey = true;

            if (response.Success == true)
            {
                // With pushes enabled, a local notification is scheduled after m_TravelTime
                // seconds, the time left after the dice saving. It uses the adventure index as its
                // id, and its title and text come from the adventure type.
                if (Config.Push == 1)
                {
                    int _Time = m_TravelTime;
                    string TitleMsg = string.Empty;
                    string Msg = string.Empty;

                    switch (m_DataUI_Adventure_Space.m_AdventureType)
                    {
                        case 1:
                            TitleMsg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 836);
                            Msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 837);
                            break;

                        case 2:
                            TitleMsg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 838);
                            Msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 839);
                            break;

                        case 3:
                            TitleMsg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 840);
                            Msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 841);
                            break;
                    }

                    if (Application.platform == RuntimePlatform.Android)
                    {
                        var notification = new Assets.SimpleAndroidNotifications.NotificationParams
                        {
                            Id = m_AdventureIdx,
                            Delay = System.TimeSpan.FromSeconds(_Time),
                            Title = TitleMsg,
                            Message = Msg,
                            Sound = true,
                            Vibrate = false,
                            LargeIcon = "app_icon",
                            ExecuteMode = Assets.SimpleAndroidNotifications.NotificationExecuteMode.Inexact,
                            Multiline = true,
                            CallbackData = string.Format("Adventure : {0}", m_AdventureIdx)
                        };
                        Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(notification);
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        UnityHelper.NotificationManager.iOS.ScheduleLocalNotification(m_AdventureIdx, Msg, System.TimeSpan.FromSeconds(_Time));
                    }
                }

                m_EffectBalloon.SetActive(true);

                isCheckSpaceAdventureStart = true;

                m_BtnBlock.SetActive(true);

                // Marks the chosen dice as in progress in the local inventory. Auto-select only
                // takes dice whose Adventure is 0.
                var temp = SingletonGO<UserAccount>.Instance.m_OwnDiceInventory.Slot.Find(item => item.UserDiceIdx == m_UserDiceIdx);
                temp.Adventure = (int)Global.AdventureStatus.IN_PROGRESS;

                // Input is blocked again while the effect plays. DestroyContents lifts the block
                // when the view is removed.
                UICamera.ignoreAllEvents = true;
                AllowBackKey = false;

                StartCoroutine(DelayClose());
            }
        }


        /// <summary>
        /// Sets the lobby's m_IsPerformance flag, waits until the balloon particle stops playing,
        /// hides the effect and the button blocker, then closes through BackButton.
        /// </summary>
        IEnumerator DelayClose()
        {

            LobbySceneController.Instance.m_IsPerformance = true;

            yield return new WaitWhile(() => m_BalloonParticle.isPlaying == true);

            m_EffectBalloon.SetActive(false);
            m_BtnBlock.SetActive(false);

            BackButton();
        }

        public void OnCancel()
        {
            // Asks ViewControllerMGR to remove this view, which leads to DestroyContents and its
            // IntentReturn.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }

        protected override void BackButton()
        {
            OnCancel();
        }

        /// <summary>
        /// Empties the slot whose display is Mine and hides the setting entry MineMinus. Any
        /// removal puts the auto button back into filling mode.
        /// </summary>
        public void OnClickMinusBtn(GameObject Mine, GameObject MineMinus)
        {
            m_AutoLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 201);
            isCheckAutoButton = false;

            if (m_DiceRoot.gameObject == Mine)
            {
                m_UserDiceIdx = -1;

                m_DiceRoot.gameObject.SetActive(false);
                m_DiceEmptyText.gameObject.SetActive(true);
                m_DiceBonusLabel.gameObject.SetActive(false);

                m_SettingUI[(int)Global.SpaceAdventureSetting.Dice].SetActive(false);
            }
            else
            {
                UserCharCard userChar = new UserCharCard();

                int UserCharIdx = -1;

                for (int i = 0; i < m_CharacterList.Count; i++)
                {
                    if (m_CharacterList[i].gameObject == Mine)
                    {
                        UserCharIdx = i;
                        // Removing an earlier card shifts the later ones down, so the slot index
                        // can be past the end of the list. In that case the last card in the list
                        // is taken.
                        if (i < m_UserCharCardList.Count)
                        {
                            userChar = m_UserCharCardList[i];
                            m_UserCharCardList.Remove(m_UserCharCardList[i]);
                        }
                        else
                        {
                            var lastIndex = m_UserCharCardList.Count - 1;
                            userChar = m_UserCharCardList[lastIndex];
                            m_UserCharCardList.Remove(m_UserCharCardList[lastIndex]);
                        }
                        break;
                    }
                }

                // The matching UserCharIdx is removed from the index list so both selection lists
                // stay in step.
                for (int i = 0; i < m_UserCharCardIdxList.Count; i++)
                {
                    if (userChar.UserCharIdx == m_UserCharCardIdxList[i])
                    {
                        m_UserCharCardIdxList.Remove(m_UserCharCardIdxList[i]);
                        break;
                    }
                }

                // Only entries after Dice are searched, since the dice entry is handled in the
                // branch above.
                for (int i = (int)Global.SpaceAdventureSetting.Dice + 1; i < m_SettingUI.Count; i++)
                {
                    if (m_SettingUI[i] == MineMinus)
                    {
                        m_SettingUI[i].SetActive(false);
                        break;
                    }
                }

                // All three loops are bounded by m_CharacterL.Count, so the three slot lists are
                // expected to have the same length.
                switch (UserCharIdx)
                {
                    case 0:
                        for (int i = 0; i < m_CharacterL.Count - 1; i++)
                        {
                            m_CharacterL[i].SetActive(false);
                        }

                        m_CharacterL[m_CharacterL.Count - 1].SetActive(true);
                        break;

                    case 1:
                        for (int i = 0; i < m_CharacterL.Count - 1; i++)
                        {
                            m_CharacterC[i].SetActive(false);
                        }

                        m_CharacterC[m_CharacterC.Count - 1].SetActive(true);
                        break;

                    case 2:
                        for (int i = 0; i < m_CharacterL.Count - 1; i++)
                        {
                            m_CharacterR[i].SetActive(false);
                        }

                        m_CharacterR[m_CharacterR.Count - 1].SetActive(true);
                        break;
                }

                // The averages again divide by the slot count: with one level-12 card left and
                // three slots, the label shows 12 / 3 = 4. With no cards left, the bonus label is
                // hidden and the empty text returns at size 20.
                if (m_UserCharCardList.Count > 0)
                {
                    int level = 0;
                    int grade = 0;

                    for (int i = 0; i < m_UserCharCardList.Count; i++)
                    {
                        CCharCardInfo cardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_UserCharCardList[i].CharIdx, true);
                        int CharGrade = cardInfo.Grade;
                        level += m_UserCharCardList[i].Level;
                        grade += CharGrade;
                    }

                    level /= m_CharacterList.Count;
                    grade /= m_CharacterList.Count;

                    string ColorChanger = string.Empty;

                    switch (m_AdventureType)
                    {
                        case (int)Global.AdventureType.AdultMaterial:
                            ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade), "[-]");
                            m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                            break;
                        case (int)Global.AdventureType.OopartMaterial:
                            ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.OopartsGradeConverter(grade), "[-]");
                            m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                            break;
                        case (int)Global.AdventureType.HeroMaterial:
                            ColorChanger = string.Format("{0}{1}{2}", "[ff9600]", SingletonGO<TableMGR>.Instance.HeroGradeConverter(grade - 1), "[-]");
                            m_MaterialInfo.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 890), ColorChanger);
                            break;
                    }

                    if (!m_CharacterBonusLabel.gameObject.activeSelf)
                    {
                        m_CharacterBonusLabel.gameObject.SetActive(true);
                        m_MaterialInfo.fontSize = 24;
                    }

                    m_CharacterBonusLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 210), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade)) + " - " +
                        string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level);
                }
                else
                {
                    m_CharacterBonusLabel.gameObject.SetActive(false);
                    m_MaterialInfo.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI , 905);
                    m_MaterialInfo.fontSize = 20;
                }
            }
        }
    }
}
