/*
 * Drives a lobby popup that compares a chosen character card with the character equipped in the
 * user's current deck. It shows header info, experience bars, synthesis materials, costume
 * abilities, and six stats displayed either as list rows with animated sliders or as two overlaid
 * hexagon meshes. CreateContents reads the card from the Intent and runs ResetCharacterInfo before
 * the fill methods, because that reset caches the bar minimum width and clears the action flags
 * they depend on. Button handlers either send web requests whose callbacks refresh the view, or
 * set one close-reason flag and close; DestroyContents turns those flags, or the adventure route
 * stored by the item popup callback, into IntentReturn for the opener. Costume text is driven by
 * whichever SkillInfo set the AppMGR flag selects, and SelectSkillGridGui must initialize that set
 * before SetCostumeInfo runs.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;


namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// 캐릭터 메뉴 상세보기 팝업
    /// </summary>

	public sealed class LobbyUI_CharacterMenu_Detail_Popup : ViewController
	{ 		
		#region UI


        /// <summary>
        /// Label pairs for the equipped character's hexagon view, indexed in the same stat order as
        /// the names built in SetCharacterStatInfo. Both stat builders index it from 0 to 5, so it
        /// needs six entries. Count is hidden for a stat the card has no range for.
        /// </summary>
        public List<HexagonStats> m_CurrentHexagonStats;
        /// <summary>
        /// The same six label pairs for the chosen card's hexagon. Name and Count share the tint
        /// that marks the stat as higher than, equal to or lower than the equipped character's.
        /// </summary>
        public List<HexagonStats> m_SelectHexagonStats;

        /// <summary>
        /// Receive the meshes SetMesh builds: the current filter gets the equipped character's
        /// values and the select filter gets the chosen card's values.
        /// </summary>
        public MeshFilter m_CurrentMeshFilter;
        public MeshFilter m_SelectMeshFilter;

        /// <summary>
        /// Their material colors are set on every stat fill. The select renderer's GameObject is
        /// also hidden while the material item popup is open, with its prior state kept in
        /// IsActive.
        /// </summary>
        public MeshRenderer m_SelectMeshRender;
        public MeshRenderer m_CurrentMeshRender;

        /// <summary>
        /// Serializable so the inspector can assign the labels per stat. Count shows the computed
        /// value and Name shows the localized stat name.
        /// </summary>
        [System.Serializable]
        public struct HexagonStats
        {
            public UILabel Count;
            public UILabel Name;
        }





        public UIPanel m_CharacterMenuDetailPanel;

		/// <summary>
		/// Stat rows for the chosen card and the equipped character. They are created from the
		/// prefabs the first time SetCharacterStatInfo runs and reused on each later refresh, and
		/// position i holds stat i.
		/// </summary>
		private List<ItemUI_Character_Detail_Stat_Info> m_SelectCharacterStatObjList = new List<ItemUI_Character_Detail_Stat_Info>();
		private List<ItemUI_Character_Detail_Stat_Info> m_CurrentCharacterStatObjList = new List<ItemUI_Character_Detail_Stat_Info>();

		/// <summary>
		/// The chosen card handed in through the Intent. It is the caller's object, it is changed
		/// in place (isSelected and the costume fields), and it is sent back in IntentReturn for
		/// enchant and compose. The fill methods and most handlers read it, so they rely on
		/// CreateContents having set it.
		/// </summary>
		private Data_Character m_Data_Character;

		public UIScrollView m_SelectCharacterStatInfoScrollView;
		public UIGrid m_SelectCharacterStatInfoGrid;

		/// <summary>
		/// Row prefab for the chosen card's list; m_CharacterStatPrefab below fills the equipped
		/// character's list.
		/// </summary>
		public ItemUI_Character_Detail_Stat_Info m_SelectCharacterStatPrefab;

		public UIScrollView m_CurrentCharacterStatInfoScrollView;
		public UIGrid m_CurrentCharacterStatInfoGrid;

		public ItemUI_Character_Detail_Stat_Info m_CharacterStatPrefab;

        /// <summary>
        /// List and hexagon roots for each side. The list roots follow m_IsViewStats and the
        /// hexagon roots follow its inverse, so one form per side is visible when all four are
        /// assigned.
        /// </summary>
        public GameObject CurrentStatsListInfo;
        public GameObject CurrentStatsHexagonInfo;
        public GameObject SelectStatsListInfo;
        public GameObject SelectStatsHexagonInfo;

        public UIToggle uiToggleChangeView;

        /// <summary>
        /// True shows the list form and false the hexagon form. It starts at true and is flipped
        /// only by the toggle handler; the change-button popup callbacks restore the chosen side
        /// from it.
        /// </summary>
        private bool m_IsViewStats = true;

		#region SelectInfo

		/// <summary>
		/// Action buttons under the chosen card. ResetCharacterInfo hides them all, and
		/// SetSelectCharacterButton turns on the set that fits the card. topMax and topBase swap
		/// the stat preview between current levels and max levels.
		/// </summary>
		[System.Serializable]
		public struct SelectInfoUI
		{
			public UIEventTrigger enchantButton;
			public UIEventTrigger composeButton;
			public UIEventTrigger maxButton;
			public UIEventTrigger changeButton;
			public UIEventTrigger confirmButton;
			public UIEventTrigger costumeButton;

			public UIEventTrigger topMaxButton;
			public UIEventTrigger topBaseButton;

			/// <summary>
			/// Caption of the compose button, taken from one of two string entries depending on
			/// whether the card type is 5.
			/// </summary>
			public UILabel composeLabel;
		}

		public SelectInfoUI m_SelectUI;

		//---------------
		public GameObject m_SelectCharacterImageRoot;
		#endregion

		#region SelectChar

		/// <summary>
		/// Widgets for the chosen card. The experience bar is foregroundSprite sized as a fraction
		/// of backgroundSprite's width. ComposeSynth1 and ComposeSynth2 show the two synthesis
		/// materials with their owned and required counts.
		/// </summary>
		[System.Serializable]
		public struct SelectCharacterUI
		{
			public UILabel nameLabel;
			public UILabel levelLabel;
			public UISprite grade;

			public UISprite foregroundSprite;
			public UISprite backgroundSprite;
			public UILabel topLevelPercent;

			public UILabel heroDetail;

			public UILabel ComposeSynthTitle;
			public UIItemDisplayInfo ComposeSynth1;
			public UIItemDisplayInfo ComposeSynth2;
		} public SelectCharacterUI m_SelectChar;

		#endregion

		#region CurrentChar

		/// <summary>
		/// Header and experience bar for the equipped character, filled by SetUserDeck and
		/// SetCharacterStatInfo using the same bar rules as the chosen card.
		/// </summary>
		[System.Serializable]
		public struct CurrentCharacterUI
		{
			public UILabel nameLabel;
			public UILabel levelLabel;
			public UISprite grade;

			public UISprite foregroundSprite;
			public UISprite backgroundSprite;
			public UILabel topLevelPercent;
		} public CurrentCharacterUI m_CurrentChar;

		#endregion


		/// <summary>
		/// Receives the chosen card's 2D image through an asynchronous asset bundle load in
		/// SetSelectCharacterInfo. DestroyContents unloads whatever texture it holds.
		/// </summary>
		public UITexture m_SpriteCharacterTexture;


		#region Costume

		[Header("Costume")]
		public UITexture CostumeIconTexutre;

		public UISprite CostumeGradeFrameSprite;
		public UISprite CostumeGradeBGSprite;

		public UILabel CostumeTitleLabel;
		public UILabel CostumeInfoLabel;


        /// <summary>
        /// One selectable costume ability text. The SetupSkillInfo methods set enabled,
        /// descriptionText and the background's visibility. SetupDisplayInfo copies descriptionText
        /// into CostumeInfoLabel only when enabled is true, and the cycle handler treats an entry
        /// with an active background as selectable.
        /// </summary>
        [System.Serializable]
        public sealed class AbilityDisplayInfo
        {
            [HideInInspector] public bool enabled;
            public UILabel uiLabelTitle;
            public UISprite uiSpriteBackground;

            [HideInInspector] public string titleText;
            [HideInInspector] public string descriptionText;

        }
        /// <summary>
        /// Groups the promotion, passive and status entries with their icon grid. Two instances
        /// exist and CurrentSkillInfo picks one. Navigation through Next, Previous, First, Last and
        /// Get works on the list Initialize builds, not on the fields directly.
        /// </summary>
        [System.Serializable]
        public sealed class SkillInfo
        {
            public AbilityDisplayInfo displayInfoPromotionSkill;
            public AbilityDisplayInfo displayInfoStatus;
            public AbilityDisplayInfo displayInfoPassiveSkill;

            [Space] public UIGrid uiGridSkillIcons;


            /// <summary>
            /// Navigation order, filled only by Initialize. Before Initialize runs, First, Last and
            /// Get return null, and Next or Previous on a non-null entry also return null.
            /// </summary>
            private List<AbilityDisplayInfo> displayInfos = new List<AbilityDisplayInfo>(3);

            /// <summary>
            /// Clears the list first so a later call does not duplicate entries, then adds
            /// promotion, passive and status in that order, which is the cycling order. Unassigned
            /// entries are skipped: with the passive field unset the list is [promotion, status]
            /// and status sits at index 1.
            /// </summary>
            public void Initialize()
            {
                displayInfos.Clear();
                if (displayInfoPromotionSkill != null)
                {
                    displayInfos.Add(displayInfoPromotionSkill);
                }
                if (displayInfoPassiveSkill != null)
                {
                    displayInfos.Add(displayInfoPassiveSkill);
                }
                if (displayInfoStatus != null)
                {
                    displayInfos.Add(displayInfoStatus);
                }
            }

            /// <summary>
            /// Shows or hides only the icon grid's GameObject and leaves the entries' own objects
            /// alone. Nothing happens when the grid is unassigned or already in the requested
            /// state.
            /// </summary>
            public void SetActive(bool active)
            {
                if (uiGridSkillIcons == null)
                {
                    return;
                }

                if (uiGridSkillIcons.gameObject.activeSelf != active)
                {
                    uiGridSkillIcons.gameObject.SetActive(active);
                }
            }

            /// <summary>
            /// Counts registered entries whether or not they are enabled. OnClickCostumeSkillInfo
            /// uses this count to bound its search loop.
            /// </summary>
            public int DisplayInfoCount
            {
                get { return displayInfos.Count; }
            }

            /// <summary>
            /// Counts enabled entries straight from the three fields, so it does not depend on
            /// Initialize. With promotion and status enabled and passive disabled, it returns 2.
            /// </summary>
            public int ActiveMenuCount
            {
                get
                {
                    int count = 0;

                    if (displayInfoPromotionSkill != null && displayInfoPromotionSkill.enabled) count++;
                    if (displayInfoPassiveSkill != null && displayInfoPassiveSkill.enabled) count++;
                    if (displayInfoStatus != null && displayInfoStatus.enabled) count++;

                    return count;
                }
            }

            /// <summary>
            /// A null argument yields the status entry rather than a list position. Otherwise it
            /// returns the entry before the given one. For the first entry, Get(-1) returns null,
            /// and an entry not in the list also gives null.
            /// </summary>
            public AbilityDisplayInfo Previous(AbilityDisplayInfo displayInfo)
            {
                if (displayInfo == null)
                {
                    return displayInfoStatus;
                }

                // The delegate compares with ==, which for this class without an operator overload
                // is reference identity, so only the exact registered instance is found.
                int displayInfoIndex = displayInfos.FindIndex(
                    delegate(AbilityDisplayInfo target)
                    {
                        return target == displayInfo;
                    }
                );

                if (displayInfoIndex < 0)
                {
                    return null;
                }

                return Get(displayInfoIndex - 1);
            }

            /// <summary>
            /// Mirror of Previous. With the list [promotion, passive, status], Next(passive) is
            /// status and Next(status) is Get(3), which is null. Callers wrap around by falling
            /// back to First.
            /// </summary>
            public AbilityDisplayInfo Next(AbilityDisplayInfo displayInfo)
            {
                if (displayInfo == null)
                {
                    return displayInfoStatus;
                }

                int displayInfoIndex = displayInfos.FindIndex(
                    delegate(AbilityDisplayInfo target)
                    {
                        return target == displayInfo;
                    }
                );

                if (displayInfoIndex < 0)
                {
                    return null;
                }

                return Get(displayInfoIndex + 1);
            }

            /// <summary>
            /// Null for an empty list; otherwise the first registered entry.
            /// </summary>
            public AbilityDisplayInfo First
            {
                get { return displayInfos.Count > 0 ? Get(0) : null; }
            }

            /// <summary>
            /// For an empty list the index is -1, and Get's range check turns that into null.
            /// </summary>
            public AbilityDisplayInfo Last
            {
                get
                {
                    if (displayInfos == null) return null;

                    int index = displayInfos.Count - 1;
                    return Get(index);
                }
            }

            /// <summary>
            /// Returns null for any index outside 0 to Count - 1 instead of throwing. Previous,
            /// Next and Last rely on this to signal the ends of the list.
            /// </summary>
            public AbilityDisplayInfo Get(int index)
            {
                if (index < 0 || index >= displayInfos.Count)
                {
                    return null;
                }

                return displayInfos[index];
            }
        }



        /// <summary>
        /// Two alternative ability layouts. SelectSkillGridGui initializes and shows the one
        /// matching AppMGR.UseCostumeSkillSystem and hides the other, and CurrentSkillInfo returns
        /// that same one on each access.
        /// </summary>
        public LobbyUI_CharacterMenu_Detail_Popup.SkillInfo skillInfoForNotUsingCostumeSkill;
        public LobbyUI_CharacterMenu_Detail_Popup.SkillInfo skillInfoForUsingCostumeSkill;



		/// <summary>
		/// Costume area shown for cards not of type 3. For type 3 it is hidden, and
		/// NonCostumeInfoLabel shows the costume description instead.
		/// </summary>
		public GameObject CostumeRootObj;

		public UILabel NonCostumeInfoLabel;
		#endregion 
		#endregion

		/// <summary>
		/// Flips the stored flag instead of reading toggle.value, then writes the flag back into
		/// the toggle so both stay in step. A null toggle leaves everything unchanged. Each root is
		/// null-checked, so a side missing one of its forms still works.
		/// </summary>
		public void OnClickStatsViewChangeToggle(UIToggle toggle)
		{
			if (toggle != null)
			{
                m_IsViewStats = !m_IsViewStats;
                toggle.value = m_IsViewStats;
                if (CurrentStatsListInfo != null)
                {
                    CurrentStatsListInfo.SetActive(m_IsViewStats);
                }
                if (SelectStatsListInfo != null)
                {
                    SelectStatsListInfo.SetActive(m_IsViewStats);
                }
                if (CurrentStatsHexagonInfo != null)
                {
                    CurrentStatsHexagonInfo.SetActive(!m_IsViewStats);
                }
                if (SelectStatsHexagonInfo != null)
                {
                    SelectStatsHexagonInfo.SetActive(!m_IsViewStats);
                }
            }
		}

        // 캐릭터 상세보기 팝업 닫기
        public void OnSelectCharacterDetailInfoPopupCloseClick()
        {
            // Common close path. The enchant, compose, equip, adventure-route and back-key
            // handlers all end here; the first four set the flag that DestroyContents turns into
            // return data before calling it.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }

        /// <summary>
        /// Builds the return dictionary for the opener. The adventure route takes precedence over
        /// everything else. Otherwise the dictionary always carries return_character_detail_popup
        /// plus at most one of the change, enchant or compose keys.
        /// </summary>
        public override void DestroyContents()
        {
            // Releases the character texture that SetSelectCharacterInfo loaded into
            // m_SpriteCharacterTexture.
            UnityEngine.Resources.UnloadAsset(m_SpriteCharacterTexture.mainTexture);

            Dictionary<string, object> dic = new Dictionary<string, object>();            
            if (m_IsAdventureDirect)
            {
                dic.Add("character_compose_popup", true);
                dic.Add("return_adventure_Go_StageIdx", m_AdventureIdx);
                dic.Add("return_adventure_Go_StageType", m_AdventureType);
                dic.Add("return_adventure_direct_charCompose", true);
                // Cleared once its keys are written, so the route chosen in CheckReturnCallBack
                // applies to this close only.
                m_IsAdventureDirect = false;
            }
            else
            {
                dic.Add("return_character_detail_popup", true);

                // Checked in the order change, enchant, compose. ResetCharacterInfo clears all
                // three and each handler sets one just before closing, so normally only one is
                // true when this runs.
                if (m_IsCheckCharacterChange == true)
                {
                    dic.Add("return_character_change", true);
                }
                else if (m_IsCheckCharacterEnchantPopup == true)
                {
                    dic.Add("return_character_enchant", true);
                    dic.Add("data_ui_character", m_Data_Character);
                }
                else if (m_IsCheckCharacterComposePopup == true)
                {
                    // For a type 5 card the compose button leads to promotion, so the promotion
                    // key is returned instead of the compose key. Both send the card along.
                    if (m_Data_Character.m_Type == 5)
                    {
                        dic.Add("return_character_promotion", true);
                        dic.Add("data_ui_character", m_Data_Character);
                    }
                    else
                    {
                        dic.Add("return_character_compose", true);
                        dic.Add("data_ui_character", m_Data_Character);
                    }
                }
            }

            IntentReturn = dic;

            // Reverses the MoveDownEarth(true) call made in CreateContents.
            LobbySceneController.Instance.MoveDownEarth(false);
        }

		/// <summary>
		/// Sets up the popup when it opens. The skill grid is chosen first because SetCostumeInfo
		/// reads CurrentSkillInfo and the cycle handler needs its Initialize list. When the Intent
		/// holds a card, the reset, info, button, costume and stat fills run in that order. The
		/// deck header and view roots are set up whether or not a card was given.
		/// </summary>
		public override void CreateContents()
		{
            SelectSkillGridGui(SingletonGO<AppMGR>.Instance.UseCostumeSkillSystem);

            if (Intent != null)
            {
                if (Intent.ContainsKey("data_ui_character"))
                {
                    Data_Character tmpData = (Data_Character)Intent["data_ui_character"];
                    
                    if (tmpData != null)
                    {
                        // The card is also stored on a UIUserData component added to the root
                        // view, under the key data_character.
                        UIUserData tmpUserData = ComUtils.AddComponent<UIUserData>(RootView.gameObject);
                        tmpUserData.SetValue("data_character", tmpData);
                        m_Data_Character = tmpData;
                        // The card is the caller's object rather than a copy, so clearing
                        // isSelected here is visible to the caller too.
                        m_Data_Character.isSelected = false;
                        // ResetCharacterInfo must run before the fills. It caches the MinWidth
                        // that both experience bars compare against, hides the action buttons that
                        // SetSelectCharacterButton then shows, and clears the close-reason flags.
                        ResetCharacterInfo();
                        SetSelectCharacterInfo();
                        SetSelectCharacterButton();

                        SetCostumeInfo();

                        SetCharacterStatInfo();
                    }
                }

                // With the Intent set to null, a later CreateContents on this instance skips the
                // card block instead of reloading the same card.
                this.Intent = null;
            }
			// Reads the deck number from the account's current deck, selects the matching tab and
			// refreshes the equipped character's header.
			ResetUserDeckList();

			LobbySceneController.Instance.MoveDownEarth(true);


            // Applies the stored view mode, which is true on the first open, so the roots and the
            // toggle match it from the start.
            if (CurrentStatsListInfo != null)
            {
                CurrentStatsListInfo.SetActive(m_IsViewStats);
            }
            if (SelectStatsListInfo != null)
            {
                SelectStatsListInfo.SetActive(m_IsViewStats);
            }
            if (CurrentStatsHexagonInfo != null)
            {
                CurrentStatsHexagonInfo.SetActive(!m_IsViewStats);
            }
            if (SelectStatsHexagonInfo != null)
            {
                SelectStatsHexagonInfo.SetActive(!m_IsViewStats);
            }

            if (uiToggleChangeView != null)
            {
                uiToggleChangeView.value = m_IsViewStats;
            }

            AllowBackKey = true;
        }

		#region Deck

		/// <summary>
		/// Deck tabs: toggles 0 to 2 stand for deck numbers 1 to 3. The UIUserData at the same
		/// position carries that number in m_Tag, set in SetUserDeck, and Start writes the label
		/// texts 1, 2, 3 and so on.
		/// </summary>
		public List<UIToggle> m_RootToggleDeckList = new List<UIToggle>();
		public List<UIUserData> m_RootUIUserDataList = new List<UIUserData>();
		public List<UILabel> m_ToggleDeckLabelList = new List<UILabel>();

		/// <summary>
		/// One-based number of the account's current deck. OnClickToggleDeck compares tab tags
		/// against it to skip a request for the deck already in use, and the return dictionaries
		/// carry it.
		/// </summary>
		private int m_CurrentDeckIndex;

		private List<CUserDeck> m_UserDeckList;

		private void ResetUserDeckList()
		{
			m_CurrentDeckIndex = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
			SetDeckToggle();
		}

		/// <summary>
		/// Deck numbers 1, 2 and 3 switch on tabs 0, 1 and 2; any other number leaves the tabs as
		/// they are. SetUserDeck runs in every case.
		/// </summary>
		private void SetDeckToggle()
		{
			if (m_CurrentDeckIndex == 1)
			{
				m_RootToggleDeckList[0].value = true;
			}
			else if (m_CurrentDeckIndex == 2)
			{
				m_RootToggleDeckList[1].value = true;
			}
			else if (m_CurrentDeckIndex == 3)
			{
				m_RootToggleDeckList[2].value = true;
			}

			SetUserDeck();
		}

		/// <summary>
		/// Tags the tabs and fills the equipped character's header. The loop indexes the sorted
		/// deck list and m_RootUIUserDataList by tab position, so both need at least as many
		/// entries as there are tabs.
		/// </summary>
		private void SetUserDeck()
		{
			DeckInventory data_UserDeckInfo = SingletonGO<UserAccount>.Instance.m_DeckInventory;

			// Each inventory slot is cast to CUserDeck; a slot of any other type would throw here.
			m_UserDeckList = data_UserDeckInfo.Slot.ConvertAll<CUserDeck>(delegate (CUserSlotBaseForCard item) {
				return (CUserDeck)item;
			});
			m_UserDeckList.Sort(ComUtils.UserDeckListSortCallBack);

			for(int i = 0; i < m_RootToggleDeckList.Count; i++)
			{
				int DeckIdx = m_UserDeckList[i].DeckIdx;

				UIUserData uiUserData = m_RootUIUserDataList[i];
				// The tag is the tab position plus one, so the third tab sends deck number 3 from
				// OnClickToggleDeck.
				uiUserData.m_Tag = i + 1;                   // 덱번호
			}


			CUserDeck data_DeckInfo = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;

			int DeckIndex = data_DeckInfo.DeckIdx;         //덱번호

			UserCharCard data_CharInfo = data_DeckInfo.UserChar;
			int CharIndex = data_CharInfo.UserCharIdx;	 //유저 보유 캐릭터 Index
			int CharIsUsed = data_CharInfo.Used;			//캐릭터 사용여부
			int CharLevel = data_CharInfo.Level;			//캐릭터 레벨
			int CharResIdx = data_CharInfo.CharIdx;        //캐릭터 리소스 번호


			UISprite CharTypeGrade_Sprite = m_CurrentChar.grade;
			UILabel CharLevel_Label = m_CurrentChar.levelLabel;
			UILabel CharName_Label = m_CurrentChar.nameLabel;

			// Grade sprite and name come from the card table. The sprite name is grade_ followed
			// by the lowercased grade text, and a missing card leaves both unchanged.
			CCharCardInfo data_CharCardInfo_Cur = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(CharResIdx, true);
			if (data_CharCardInfo_Cur != null)
			{
				CharTypeGrade_Sprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(data_CharCardInfo_Cur.Grade).ToLower();

				CCharInfo data_CharInfo_Cur = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(data_CharCardInfo_Cur.ResIdx);
				if (data_CharInfo_Cur != null)
				{
					CharName_Label.text = SingletonGO<StrMGR>.Instance.GetString(data_CharInfo_Cur.CharNameStrIdx);
				}
			}
			// Uses a format string from the string table with the level as its argument. The label
			// is set even when the card lookup fails.
			CharLevel_Label.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), CharLevel);
		}

		/// <summary>
		/// Sends a deck-use request only for a tab whose tag differs from the current deck.
		/// Clicking the active tab or passing null does nothing.
		/// </summary>
		public void OnClickToggleDeck(UIUserData uIUserData)
		{
			UIUserData tmpUserData = uIUserData;
			if (tmpUserData != null)
			{
				if (m_CurrentDeckIndex != tmpUserData.m_Tag)
				{
					WebRequest.UserDeckUse(tmpUserData.m_Tag, ResponseUserDeckUse);
				}
			}
		}

		/// <summary>
		/// On success the popup stays open and refreshes the tabs, the chosen card's info and
		/// buttons, and the stat comparison against the new equipped character. A failed response
		/// changes nothing.
		/// </summary>
		private void ResponseUserDeckUse(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				// The deck number is read back from the account rather than taken from the clicked
				// tag.
				m_CurrentDeckIndex = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
				SetDeckToggle();

				// ResetCharacterInfo clears the close-reason flags and hides the buttons, and
				// SetSelectCharacterButton shows them again, because confirm versus change depends
				// on the equipped character. The costume panel is not refreshed here.
				ResetCharacterInfo();
				SetSelectCharacterInfo();
				SetSelectCharacterButton();

				SetCharacterStatInfo();

				// The opener is told at once through the callback, with return_deck_change holding
				// the new deck number, without waiting for the popup to close.
				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic.Add("return_character_detail_popup", true);
				dic.Add("return_deck_change", m_CurrentDeckIndex);

				IntentReturn = dic;

				if (OnIntentResultCallBack != null)
				{
					OnIntentResultCallBack(dic);
				}
			}
		}
		#endregion


		#region 캐릭터 변경 및 합성

		/// <summary>
		/// Minimum width of the experience bar sprite in Sliced mode, cached by ResetCharacterInfo.
		/// A bar narrower than this is drawn as a Simple sprite instead.
		/// </summary>
		private int MinWidth = 0;

		private void ResetCharacterInfo()
		{
			// minWidth is read while the type is Sliced, since that is the mode the bars are
			// compared against. The type is then set back to Simple with zero width until a fill
			// sets it.
			m_SelectChar.foregroundSprite.type = UIBasicSprite.Type.Sliced;
			MinWidth = m_SelectChar.foregroundSprite.minWidth;

			m_SelectChar.foregroundSprite.type = UIBasicSprite.Type.Simple;
			m_SelectChar.foregroundSprite.width = 0;

			m_CurrentChar.foregroundSprite.type = UIBasicSprite.Type.Simple;
			m_CurrentChar.foregroundSprite.width = 0;

			// The model_2d child is destroyed immediately rather than at the end of the frame, so
			// it is already gone for the rest of this call chain.
			Transform tm = m_SelectCharacterImageRoot.transform.Find("model_2d");
			if (tm != null)
			{
				DestroyImmediate(tm.gameObject);
			}

			m_SelectUI.enchantButton.gameObject.SetActive(false);
			m_SelectUI.composeButton.gameObject.SetActive(false);
			m_SelectUI.maxButton.gameObject.SetActive(false);
			m_SelectUI.changeButton.gameObject.SetActive(false);
			m_SelectUI.confirmButton.gameObject.SetActive(false);
			m_SelectUI.costumeButton.gameObject.SetActive(false);
			// The max-stat preview button is offered to every card type except 3. The base button
			// is hidden, so stats start in current-level mode.
			if(m_Data_Character.m_Type == 3)
            {
				m_SelectUI.topMaxButton.gameObject.SetActive(false);
			}
            else
            {
				m_SelectUI.topMaxButton.gameObject.SetActive(true);
			}
			
			m_SelectUI.topBaseButton.gameObject.SetActive(false);

			// Clearing the flags means DestroyContents reports only an action chosen after the
			// latest reset.
			m_IsCheckCharacterChange = false;
			m_IsCheckCharacterEnchantPopup = false;
			m_IsCheckCharacterComposePopup = false;
		}

		/// <summary>
		/// Type 3 cards get only the confirm button. Other cards get confirm when they are in use
		/// and are the equipped card of the current deck, and change otherwise, plus compose,
		/// enchant and costume. For example, with m_Used 1 but a different user card in the current
		/// deck, change is shown.
		/// </summary>
		private void SetSelectCharacterButton()
		{
			if (m_Data_Character != null)
			{
				int CharIndex = m_Data_Character.m_UserCharIdx;
				int CharIsUsed = m_Data_Character.m_Used;
				int CharType = m_Data_Character.m_Type;
				if (CharType != 3)
				{
					if (CharIsUsed == 1)
					{
						CUserDeck data_DeckInfo = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
						int CurUserCharIdx = data_DeckInfo.UserChar.UserCharIdx;
						if (CurUserCharIdx == CharIndex)
						{
							m_SelectUI.confirmButton.gameObject.SetActive(true);
						}
						else
						{
							m_SelectUI.changeButton.gameObject.SetActive(true);
						}
					}
					else
					{
						m_SelectUI.changeButton.gameObject.SetActive(true);
					}

					if(CharType == 5)
                    {
						m_SelectUI.composeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 22);
					}
					else
                    {
						m_SelectUI.composeLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 21);
					}
					m_SelectUI.composeButton.gameObject.SetActive(true);
					m_SelectUI.enchantButton.gameObject.SetActive(true);
					m_SelectUI.costumeButton.gameObject.SetActive(true);
				}
                else
                {
					m_SelectUI.composeButton.gameObject.SetActive(false);
					m_SelectUI.enchantButton.gameObject.SetActive(false);
					m_SelectUI.costumeButton.gameObject.SetActive(false);
					m_SelectUI.confirmButton.gameObject.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Fills the chosen card's side: grade, name, description, 2D image, level, experience bar
		/// and the synthesis area. Experience runs from the table entry for the current level to
		/// the next one: at level 3 with Lv[2] at 100, Lv[3] at 250 and 175 exp, the bar is (175 -
		/// 100) / (250 - 100) = 0.5, shown as 50%.
		/// </summary>
		private void SetSelectCharacterInfo()
		{
			if (m_Data_Character != null)
			{
				int CharLevel = m_Data_Character.m_Level;
				int CharResIdx2 = m_Data_Character.m_CharIdx;
				int CharExp = m_Data_Character.m_Exp;

				CCharCardInfo data_CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(CharResIdx2, true);
				if (data_CharCardInfo != null)
				{
					m_SelectChar.grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(data_CharCardInfo.Grade).ToLower();

					CCharInfo data_CharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(data_CharCardInfo.ResIdx);
					if (data_CharInfo != null)
					{
						m_SelectChar.heroDetail.text = SingletonGO<StrMGR>.Instance.GetString(data_CharInfo.CharDetailStrIdx);
						m_SelectChar.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(data_CharInfo.CharNameStrIdx);
					}

					CResCharCardInfo res_CharCardInfo = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(data_CharCardInfo.CardIdx);
					if (res_CharCardInfo != null)
					{
						string imageName = res_CharCardInfo.ImagePrefab;
						string imagePath = UnityHelper.Utility.CombinePath("character2d", imageName);

						// The image is requested asynchronously into the texture, while the
						// position lookup below works from the image name, not from the loaded
						// asset.
						ComUtils.AssetBundles.LoadAssetAsyncTexture(imagePath, imageName, m_SpriteCharacterTexture);

						// IndexOf returning 0 means the name starts with enhance_man; those images
						// share the enchant position entry.
						int index = imageName.IndexOf("enhance_man");
						if (index == 0)
							imageName = "enchant";

						CharPosmanager.SetPosTexture(imageName, m_SpriteCharacterTexture);
					}


					CCharGrowupInfo data_CharGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo.Grade);

					if (data_CharGrowUpInfo != null)
					{
						m_SelectChar.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), CharLevel) + " / " + data_CharGrowUpInfo.MaxLevel.ToString();

						CCharLvUpExp data_CharLvExp = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(data_CharCardInfo.Grade);

						float percentValue = 0.0f;
						if (data_CharLvExp != null)
						{
							// Zero or negative exp gives an empty bar, and a level at or above the
							// grade's max gives a full bar. The label texts set in these branches
							// are replaced by the percent text further down.
							if (CharExp <= 0)
							{
								percentValue = 0;
								m_SelectChar.topLevelPercent.text = string.Empty;
							}
							else if (CharLevel >= data_CharGrowUpInfo.MaxLevel)
							{
								percentValue = 1;
								m_SelectChar.topLevelPercent.text = string.Empty;
							}
							else
							{
                                // Level 1 measures from zero: 40 exp with Lv[1] at 80 gives 0.5.
                                if (CharLevel <= 1)
                                {
									percentValue = (float)CharExp / (float)data_CharLvExp.Lv[1];
								}
								else
								{
									int prevTable = data_CharLvExp.Lv[CharLevel - 1];
									int NextTable = data_CharLvExp.Lv[CharLevel];

									// Exp equal to the current level's threshold is treated as the
									// start of the bar.
									if (CharExp == prevTable)
									{
										percentValue = 0;
									}
									else
									{
										percentValue = (float)(CharExp - prevTable) / (float)(NextTable - prevTable);
									}
								}

								m_SelectChar.topLevelPercent.text = string.Empty;
							}
						}

						// Bar width is floored from the fraction: 0.5 of a 300-wide background
						// gives 150.
						int targetWidth = Mathf.FloorToInt(percentValue * m_SelectChar.backgroundSprite.width);

						m_SelectChar.foregroundSprite.type = targetWidth < MinWidth ? UIBasicSprite.Type.Simple : UIBasicSprite.Type.Sliced;
						m_SelectChar.foregroundSprite.width = targetWidth;

						// The percent is floored, so 0.999 shows 99% and only a full bar shows
						// 100%.
						m_SelectChar.topLevelPercent.text = string.Format("{0}%", Mathf.FloorToInt(percentValue * 100f).ToString());
					}

					// The synthesis area appears when the card has a first material (-1 means
					// none), is not type 3, and is below the system grade limit. Otherwise, type 5
					// cards get a title picked by m_CollaboIdx and other cards get a title picked
					// by grade.
					if (data_CharCardInfo.SynthItemOne_Idx != -1 && m_Data_Character.m_Type != 3 && m_Data_Character.m_grade < SingletonGO<TableMGR>.Instance.SystemInfoData.GetCharGradeLimit.val)
					{
						m_Synth1Idx = data_CharCardInfo.SynthItemOne_Idx;
						m_Synth2Idx = data_CharCardInfo.SynthItemTwo_Idx;

						// Owned counts come from the first inventory slot matching each material.
						// With no match, the count field keeps the value it already held.
						List<CUserAdventureInventory> adventureData = SingletonGO<UserAccount>.Instance.m_OwnAdventureInventory.Slot;

						if (adventureData.Count > 0)
                        {
							for(int i = 0; i < adventureData.Count; i++)
                            {
								if(adventureData[i].ItemIdx == data_CharCardInfo.SynthItemOne_Idx)
                                {
									m_Synth1Count = adventureData[i].ItemCnt;
									break;
                                }
                            }

							for (int i = 0; i < adventureData.Count; i++)
							{
								if (adventureData[i].ItemIdx == data_CharCardInfo.SynthItemTwo_Idx)
								{
									m_Synth2Count = adventureData[i].ItemCnt;
									break;
								}
							}
						}

						// Effects start hidden. A material's effect is shown only when the
						// adventure that drops it is in the user's list with State 1, and the
						// matching GetPossible flag is then set. Nothing here sets those flags
						// back to false.
						m_SelectChar.ComposeSynth2.FXCollaboObj.SetActive(false);
						m_SelectChar.ComposeSynth1.FXCollaboObj.SetActive(false);

						int chapter = 0;
						CAdventureInfo AdventureInfo;
						// The drop area returned for the material is used as an adventure index to
						// find the matching entry in the user's adventure list.
						chapter = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(data_CharCardInfo.SynthItemOne_Idx);
						AdventureInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(chapter);

						List<AdventureDetail> myAdvenDetail= SingletonGO<UserAccount>.Instance.m_AdventureDetailList;
						for(int i= 0; i< myAdvenDetail.Count; i++)
						{
							if(myAdvenDetail[i].AdventureIdx == AdventureInfo.Idx)
							{
								if(myAdvenDetail[i].State == 1)
                                {
									m_Synth1GetPossible = true;
									m_SelectChar.ComposeSynth1.FXCollaboObj.SetActive(true);
                                }
                                else
                                {
									m_SelectChar.ComposeSynth1.FXCollaboObj.SetActive(false);
								}
								break;
							}
						}

						chapter = SingletonGO<TableMGR>.Instance.AdventureSpaceRewardInfoData.FindDropAreaFromIndex(data_CharCardInfo.SynthItemTwo_Idx);
						AdventureInfo = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(chapter);

						for (int i = 0; i < myAdvenDetail.Count; i++)
						{
							if (myAdvenDetail[i].AdventureIdx == AdventureInfo.Idx)
							{
								if (myAdvenDetail[i].State == 1)
								{
									m_Synth2GetPossible = true;
									m_SelectChar.ComposeSynth2.FXCollaboObj.SetActive(true);
								}
								else
								{
									m_SelectChar.ComposeSynth2.FXCollaboObj.SetActive(false);
								}
								break;
							}
						}

						m_SelectChar.ComposeSynth1.gameObject.SetActive(true);
						m_SelectChar.ComposeSynth2.gameObject.SetActive(true);

						m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 592);
						// The title is raised by 55 units when the material icons are shown, and
						// centered in the other branches.
						m_SelectChar.ComposeSynthTitle.transform.localPosition = Vector3.up * 55.0f;

						string s1 = m_Synth1Count.ToString();
						string s2 = m_Synth2Count.ToString();

						// Owned counts are wrapped in color markup: the red code when short of the
						// requirement and the green code otherwise. For example, 3 owned of 5
						// gives a red 3 followed by / 5.
						if (m_Synth1Count < data_CharCardInfo.SynthItemOne_cnt)
                        {
							s1 = "[FF0000FF]" + s1 + "[-]";
                        }
                        else
                        {
							s1 = "[00FF00FF]" + s1 + "[-]";
						}

						if (m_Synth2Count < data_CharCardInfo.SynthItemTwo_cnt)
						{
							s2 = "[FF0000FF]" + s2 + "[-]";
						}
						else
						{
							s2 = "[00FF00FF]" + s2 + "[-]";
						}

						m_SelectChar.ComposeSynth1.levelLabel.text = (string.Format("{0} / {1}", s1, data_CharCardInfo.SynthItemOne_cnt));
						m_SelectChar.ComposeSynth2.levelLabel.text = (string.Format("{0} / {1}", s2, data_CharCardInfo.SynthItemTwo_cnt));

						SetSynthItemInfo(m_SelectChar.ComposeSynth1, data_CharCardInfo.SynthItemOne_Idx);
						SetSynthItemInfo(m_SelectChar.ComposeSynth2, data_CharCardInfo.SynthItemTwo_Idx);

						// The same item indices are kept in m_Synth1Idx and m_Synth2Idx, which
						// OnClickItemInfo matches to pick the owned count and flag.
						m_SelectChar.ComposeSynth1.Index = data_CharCardInfo.SynthItemOne_Idx;
						m_SelectChar.ComposeSynth2.Index = data_CharCardInfo.SynthItemTwo_Idx;
					}
					else if (m_Data_Character.m_Type == 5)
					{
						m_SelectChar.ComposeSynth1.gameObject.SetActive(false);
						m_SelectChar.ComposeSynth2.gameObject.SetActive(false);
						switch (m_Data_Character.m_CollaboIdx)
						{
							case 1:
								m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 560);
								break;
							case 2:
								m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 561);
								break;
							case 3:
								m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 256);
								break;
						}
						// Font size 33 is set only in this branch and is not restored in the
						// others.
						m_SelectChar.ComposeSynthTitle.fontSize = 33;
						m_SelectChar.ComposeSynthTitle.transform.localPosition = Vector3.zero;
                    }
                    else
					{
						m_SelectChar.ComposeSynth1.gameObject.SetActive(false);
						m_SelectChar.ComposeSynth2.gameObject.SetActive(false);

						if (m_Data_Character.m_grade == 1)
                        {
							m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 594);
						}
                        else
                        {
							m_SelectChar.ComposeSynthTitle.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 593);
						}

						m_SelectChar.ComposeSynthTitle.transform.localPosition = Vector3.zero;
					}

				}
			}
		}

		/// <summary>
		/// Opens the material detail popup for item Idx using a temporary inventory entry. An Idx
		/// matching neither material sends count 0 and GetReward false. The chosen card's hexagon
		/// mesh is hidden while the popup is open, and CheckReturnCallBack restores it.
		/// </summary>
		public void OnClickItemInfo(int Idx)
        {
			CUserAdventureInventory temp = new CUserAdventureInventory();
			temp.ItemIdx = Idx;
			bool GetPossible = false;
			if (m_Synth1Idx == Idx)
            {
				GetPossible = m_Synth1GetPossible;
				temp.ItemCnt = m_Synth1Count;
            }
			else if(m_Synth2Idx == Idx)
            {
				GetPossible = m_Synth2GetPossible;
				temp.ItemCnt = m_Synth2Count;
            }
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("parent", this);
			intent.Add("data_adventureItem", temp);
			intent.Add("FromInventory", false);
			intent.Add("GetReward", GetPossible);
			// Remembers whether the mesh was visible, so the return callback restores that state
			// instead of forcing it on.
			IsActive = m_SelectMeshRender.gameObject.activeSelf;
			m_SelectMeshRender.gameObject.SetActive(false);
			LobbyUI_CharacterMenu_AdventureItem_Detail_Popup popup = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_adventureItem_detail_info_popup)", transform, intent, CheckReturnCallBack) as LobbyUI_CharacterMenu_AdventureItem_Detail_Popup;

			// Enables sorting order on the new popup's root panel.
			popup.RootPanel.useSortingOrder = true;
		}

		/// <summary>
		/// Restores the mesh first, whatever the popup returned. When both keys are present it
		/// records the adventure index and type. If the direct flag is true, it sets
		/// m_IsAdventureDirect and closes, so DestroyContents sends the adventure keys instead of
		/// the usual ones.
		/// </summary>
		void CheckReturnCallBack(Dictionary<string, object> dic)
        {
			m_SelectMeshRender.gameObject.SetActive(IsActive);
			if (dic != null)
            {
				if(dic.ContainsKey("return_adventureItem_detail_popup") && dic.ContainsKey("adventure_direct_detail_popup"))
                {
					bool v = (bool)dic["adventure_direct_detail_popup"];
					m_AdventureIdx = (int)dic["return_adventureItem_detail_popup"];
					CAdventureInfo info = SingletonGO<TableMGR>.Instance.GetAdventureInfoByIdx(m_AdventureIdx);
					m_AdventureType = info.AdventureType;

					if (v)
                    {
						m_IsAdventureDirect = true;
						OnSelectCharacterDetailInfoPopupCloseClick();
					}
                }
            }
		}

		/// <summary>
		/// The icon comes from the resource table entry. The three grade sprites come from the
		/// item's grade text, each as a prefix plus the lowercased grade, using the same naming as
		/// character grades.
		/// </summary>
		private void SetSynthItemInfo(UIItemDisplayInfo SynthInfo, int Idx)
		{
			CAdventureItemInfo itemInfo = SingletonGO<TableMGR>.Instance.GetAdventureItemInfoByIdx(Idx, true);

			CResAdventureItemInfo resItemInfo = SingletonGO<TableMGR>.Instance.GetResAdventureItemInfoByResIdx(Idx);

			SynthInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetItemIcon<Texture>(resItemInfo.IconSpriteName);

			SynthInfo.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(itemInfo.Grade).ToLower();
			SynthInfo.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(itemInfo.Grade).ToLower();
			SynthInfo.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(itemInfo.Grade).ToLower();
		}

		/// <summary>
		/// Builds the six-stat comparison between the equipped character (current) and the chosen
		/// card (target). Each stat's value is min + (level - 1) * (max - min) / (maxLevel - 1) in
		/// integer math: min 10, max 40, level 5 and max level 11 give 10 + 4 * 30 / 10 = 22. Stats
		/// without both min and max above zero are hidden and count as 0 in the mesh. Sliders
		/// animate to value / table max point.
		/// </summary>
		private void SetCharacterStatInfo()
		{

			CUserDeck data_DeckInfo = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
			UserCharCard data_CharInfo = data_DeckInfo.UserChar;

			int CharIndex = data_CharInfo.UserCharIdx;      //유저 보유 캐릭터 Index
			int CharIsUsed = data_CharInfo.Used;            //캐릭터 사용여부
			int CharLevel = data_CharInfo.Level;            //캐릭터 레벨
			int CharResIdx = data_CharInfo.CharIdx;         //캐릭터 리소스 번호
			int CharExp = data_CharInfo.Exp;

			int MaxLevel = 0;
			int MaxLevel2 = 0;

			List<string> StatsName = new List<string>();

			List<int> statMaxPointList = new List<int>();
			List<int> currentStat_MinData = new List<int>();
			List<int> currentStat_MaxData = new List<int>();
			List<int> targetStat_MinData = new List<int>();
			List<int> targetStat_MaxData = new List<int>();

			string statName_Dice = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6);        // 주사위 주작
			string statName_Lunky = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5);       // 더 높은 숫자
			string statName_Cash = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1);        // 시작하는 현금
			string statName_BuildDisCount = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2);   // 건설비 할인
			string statName_TollDisCount = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3);    // 통행료 할인
			string statName_TokeOverDisCount = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4);  // 인수 할인

			// The name order sets the stat order for every per-stat list here: max points, min and
			// max values, rows and hexagon labels all use index i.
			StatsName.Add(statName_Dice);
			StatsName.Add(statName_Lunky);
			StatsName.Add(statName_Cash);
			StatsName.Add(statName_BuildDisCount);
			StatsName.Add(statName_TollDisCount);
			StatsName.Add(statName_TokeOverDisCount);

            // Starts at the existing count, so rows are instantiated only on the first call and
            // reused afterwards.
            for (int i = m_CurrentCharacterStatObjList.Count; i < StatsName.Count; i++)
			{
				ItemUI_Character_Detail_Stat_Info Obj = Instantiate<ItemUI_Character_Detail_Stat_Info>(m_CharacterStatPrefab, m_CurrentCharacterStatInfoGrid.transform);
				m_CurrentCharacterStatObjList.Add(Obj);
			}

			for (int i = m_SelectCharacterStatObjList.Count; i < StatsName.Count; i++)
			{
				ItemUI_Character_Detail_Stat_Info Obj = Instantiate<ItemUI_Character_Detail_Stat_Info>(m_SelectCharacterStatPrefab, m_SelectCharacterStatInfoGrid.transform);
				m_SelectCharacterStatObjList.Add(Obj);
			}

			// Slider scale per stat; each value is shown as value / MaxPT.
			statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
			statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
			statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
			statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
			statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
			statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);

			// Header and experience bar for the equipped character, using the same bar rules as
			// the chosen card's side.
			CCharCardInfo data_CharCardInfo_Cur = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(CharResIdx, true);
			if (data_CharCardInfo_Cur != null)
			{
				m_CurrentChar.grade.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(data_CharCardInfo_Cur.Grade).ToLower();
				m_CurrentChar.levelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), CharLevel);

				CCharInfo data_CharInfo_Cur = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(data_CharCardInfo_Cur.ResIdx);
				if (data_CharInfo_Cur != null)
				{
					m_CurrentChar.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(data_CharInfo_Cur.CharNameStrIdx);
				}

				CCharGrowupInfo data_CharGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo_Cur.Grade);

				if (data_CharGrowUpInfo != null)
				{
					MaxLevel = data_CharGrowUpInfo.MaxLevel;

					CCharLvUpExp data_CharLvExp = SingletonGO<TableMGR>.Instance.GetCharLvExpInfoByGrade(data_CharCardInfo_Cur.Grade);

					if (data_CharLvExp != null)
					{
						float percentValue = 0.0f;
						if (CharExp <= 0)
						{
							percentValue = 0;
							m_CurrentChar.topLevelPercent.text = "0%";
						}
						else if (CharLevel >= data_CharGrowUpInfo.MaxLevel)
						{
							percentValue = 1;
							m_CurrentChar.topLevelPercent.text = string.Empty;
						}
						else
						{
                            if (CharLevel <= 1)
                            {
								percentValue = (float)CharExp / (float)data_CharLvExp.Lv[1];
							}
							else
							{
								int prevTable = data_CharLvExp.Lv[CharLevel - 1];
								int NextTable = data_CharLvExp.Lv[CharLevel];

								if (CharExp == prevTable)
								{
									percentValue = 0;
								}
								else
								{
									percentValue = (float)(CharExp - prevTable) / (float)(NextTable - prevTable);
								}
							}
							m_CurrentChar.topLevelPercent.text = string.Empty;
						}
						int targetWidth = Mathf.FloorToInt(percentValue * m_CurrentChar.backgroundSprite.width);
						m_CurrentChar.foregroundSprite.type = targetWidth < MinWidth ? UIBasicSprite.Type.Simple : UIBasicSprite.Type.Sliced;
						m_CurrentChar.foregroundSprite.width = targetWidth;

						m_CurrentChar.topLevelPercent.text = string.Format("{0}%", Mathf.FloorToInt(percentValue * 100f).ToString());
					}
				}

				int currentMinDice = data_CharCardInfo_Cur.StatDiceControlUP_Min;
				int currentMinLunky = data_CharCardInfo_Cur.StatDiceLucky_Min;
				int currentMinCash = data_CharCardInfo_Cur.StatStartMoneyUP_Min;
				int currentMinBuildDisCount = data_CharCardInfo_Cur.StatBuildCostDC_Min;
				int currentMinTollDisCount = data_CharCardInfo_Cur.StatTollCostDC_Min;
				int currentMinTokeOverDisCount = data_CharCardInfo_Cur.StatTakeOverDC_Min;

				int currentMaxDice = data_CharCardInfo_Cur.StatDiceControlUP_Max;
				int currentMaxLunky = data_CharCardInfo_Cur.StatDiceLucky_Max;
				int currentMaxCash = data_CharCardInfo_Cur.StatStartMoneyUP_Max;
				int currentMaxBuildDisCount = data_CharCardInfo_Cur.StatBuildCostDC_Max;
				int currentMaxTollDisCount = data_CharCardInfo_Cur.StatTollCostDC_Max;
				int currentMaxTokeOverDisCount = data_CharCardInfo_Cur.StatTakeOverDC_Max;

				currentStat_MinData.Add(currentMinDice);
				currentStat_MinData.Add(currentMinLunky);
				currentStat_MinData.Add(currentMinCash);
				currentStat_MinData.Add(currentMinBuildDisCount);
				currentStat_MinData.Add(currentMinTollDisCount);
				currentStat_MinData.Add(currentMinTokeOverDisCount);

				currentStat_MaxData.Add(currentMaxDice);
				currentStat_MaxData.Add(currentMaxLunky);
				currentStat_MaxData.Add(currentMaxCash);
				currentStat_MaxData.Add(currentMaxBuildDisCount);
				currentStat_MaxData.Add(currentMaxTollDisCount);
				currentStat_MaxData.Add(currentMaxTokeOverDisCount);
			}

			// MaxLevel2, taken from the chosen card's grade, is the denominator for target values,
			// while current values use the equipped card's MaxLevel.
			CCharCardInfo data_CharCardInfo_Target = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx, true);
			if (data_CharCardInfo_Target != null)
			{
				CCharGrowupInfo data_CharGrowUpInfo2 = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo_Target.Grade);
				MaxLevel2 = data_CharGrowUpInfo2.MaxLevel;

				int targetMinDice = data_CharCardInfo_Target.StatDiceControlUP_Min;
				int targetMinLunky = data_CharCardInfo_Target.StatDiceLucky_Min;
				int targetMinCash = data_CharCardInfo_Target.StatStartMoneyUP_Min;
				int targetMinBuildDisCount = data_CharCardInfo_Target.StatBuildCostDC_Min;
				int targetMinTollDisCount = data_CharCardInfo_Target.StatTollCostDC_Min;
				int targetMinTokeOverDisCount = data_CharCardInfo_Target.StatTakeOverDC_Min;

				int targetMaxDice = data_CharCardInfo_Target.StatDiceControlUP_Max;
				int targetMaxLunky = data_CharCardInfo_Target.StatDiceLucky_Max;
				int targetMaxCash = data_CharCardInfo_Target.StatStartMoneyUP_Max;
				int targetMaxBuildDisCount = data_CharCardInfo_Target.StatBuildCostDC_Max;
				int targetMaxTollDisCount = data_CharCardInfo_Target.StatTollCostDC_Max;
				int targetMaxTokeOverDisCount = data_CharCardInfo_Target.StatTakeOverDC_Max;

				targetStat_MinData.Add(targetMinDice);
				targetStat_MinData.Add(targetMinLunky);
				targetStat_MinData.Add(targetMinCash);
				targetStat_MinData.Add(targetMinBuildDisCount);
				targetStat_MinData.Add(targetMinTollDisCount);
				targetStat_MinData.Add(targetMinTokeOverDisCount);

				targetStat_MaxData.Add(targetMaxDice);
				targetStat_MaxData.Add(targetMaxLunky);
				targetStat_MaxData.Add(targetMaxCash);
				targetStat_MaxData.Add(targetMaxBuildDisCount);
				targetStat_MaxData.Add(targetMaxTollDisCount);
				targetStat_MaxData.Add(targetMaxTokeOverDisCount);
			}

			// Runs only when both card lookups succeeded, since each pair of lists is filled only
			// inside its own lookup's block.
			if (currentStat_MinData.Count > 0 && currentStat_MaxData.Count > 0 && targetStat_MinData.Count > 0 && targetStat_MaxData.Count > 0)
			{
				int count_Max = 6;

				List<int> targetStatList = new List<int>();
				List<int> currentStatList = new List<int>();

				for (int i = 0; i < count_Max; i++)
				{
					string name = StatsName[i];
					int statMaxPoint = statMaxPointList[i];

					int min = currentStat_MinData[i];
					int max = currentStat_MaxData[i];
					int minT = targetStat_MinData[i];
					int maxT = targetStat_MaxData[i];

					int currentValue = 0;
					int targetValue = 0;

					UISprite currentStatSprite = null;
					UISlider currentLevelSlider = null;
					UISprite currentBlueSprite = null;
					UISprite currentRedSprite = null;
					UILabel currentBlueStatLabel = null;
					UILabel currentRedStatLabel = null;
					UILabel currentNonStatLabel = null;


					if (min > 0 && max > 0)
					{
						currentStatSprite = m_CurrentCharacterStatObjList[i].currentStatSprite;
						currentLevelSlider = m_CurrentCharacterStatObjList[i].currentStatSlider;
						currentBlueSprite = m_CurrentCharacterStatObjList[i].currentBlueSprite;
						currentBlueStatLabel = m_CurrentCharacterStatObjList[i].currentBlueStatLabel;
						currentRedSprite = m_CurrentCharacterStatObjList[i].currentRedSprite;
						currentRedStatLabel = m_CurrentCharacterStatObjList[i].currentRedStatLabel;
						currentNonStatLabel = m_CurrentCharacterStatObjList[i].currentNonStatLabel;

						CharLevel = data_CharInfo.Level;
						// The integer product is divided before FloorToInt, so truncation happens
						// in the division and FloorToInt only converts the result.
						currentValue = Mathf.FloorToInt((min + (CharLevel - 1) * (max - min) / (MaxLevel - 1)));

						m_CurrentCharacterStatObjList[i].gameObject.SetActive(true);
						m_CurrentCharacterStatObjList[i].Init(currentValue, name);
						currentLevelSlider = m_CurrentCharacterStatObjList[i].currentStatSlider;

						m_CurrentHexagonStats[i].Count.gameObject.SetActive(true);
						m_CurrentHexagonStats[i].Name.text = name;
						m_CurrentHexagonStats[i].Count.text = currentValue.ToString();

						currentStatList.Add(currentValue);
					}
					else
					{
                        m_CurrentCharacterStatObjList[i].gameObject.SetActive(false);
                        m_CurrentHexagonStats[i].Count.gameObject.SetActive(false);
                        currentStatList.Add(0);
                    }

					UISlider selectLevelSlider = null;
					UISprite selectStatSprite = null;
					UISprite selectBlueSprite = null;
					UISprite selectRedSprite = null;
					UILabel selectBlueStatLabel = null;
					UILabel selectRedStatLabel = null;
					UILabel selectNonStatLabel = null;

					if (minT > 0 && maxT > 0)
					{
						selectStatSprite = m_SelectCharacterStatObjList[i].currentStatSprite;
						selectLevelSlider = m_SelectCharacterStatObjList[i].currentStatSlider;
						selectBlueSprite = m_SelectCharacterStatObjList[i].currentBlueSprite;
						selectBlueStatLabel = m_SelectCharacterStatObjList[i].currentBlueStatLabel;
						selectRedSprite = m_SelectCharacterStatObjList[i].currentRedSprite;
						selectRedStatLabel = m_SelectCharacterStatObjList[i].currentRedStatLabel;
						selectNonStatLabel = m_SelectCharacterStatObjList[i].currentNonStatLabel;

						CharLevel = m_Data_Character.m_Level;
						targetValue = Mathf.FloorToInt(minT + (CharLevel - 1) * (maxT - minT) / (MaxLevel2 - 1));

						m_SelectCharacterStatObjList[i].gameObject.SetActive(true);
						m_SelectCharacterStatObjList[i].Init(targetValue, name);
						selectLevelSlider = m_SelectCharacterStatObjList[i].currentStatSlider;

						m_SelectHexagonStats[i].Count.gameObject.SetActive(true);
						m_SelectHexagonStats[i].Name.text = name;
						m_SelectHexagonStats[i].Count.text = targetValue.ToString();

						targetStatList.Add(targetValue);
					}
					else
					{
						m_SelectCharacterStatObjList[i].gameObject.SetActive(false);
						m_SelectHexagonStats[i].Count.gameObject.SetActive(false);
						targetStatList.Add(0);
					}


					// Both cards have the stat. The current row shows the increase gauge when the
					// equipped character is higher, and the target row shows the decrease gauge;
					// both display the same difference, so current 22 and target 15 give 7 on each
					// row. Equal values show '-' on both rows.
					if (currentValue != 0 && targetValue != 0)
					{
						if (currentValue > targetValue)
						{
							//증가할 때.
							if (currentBlueSprite != null && currentBlueStatLabel != null)
							{
								currentStatSprite.spriteName = "img_state_gauge_increase";

								currentBlueStatLabel.text = (currentValue - targetValue).ToString();

								// One tint per outcome: the same three colors mark higher, equal
								// and lower on both hexagons.
								m_CurrentHexagonStats[i].Name.color = new Color(1f, 0.7490196f, 0.26666668f);
								m_CurrentHexagonStats[i].Count.color = m_CurrentHexagonStats[i].Name.color;
							}
						}
						else if (currentValue == targetValue)
						{
							// 아무일도 없을 때.

							if (currentLevelSlider != null && currentNonStatLabel != null)
							{
								currentNonStatLabel.text = "-";
								currentStatSprite.spriteName = "img_state_gauge";

								m_CurrentHexagonStats[i].Name.color = new Color(0.078431375f, 0.90588236f, 0.68235296f);
								m_CurrentHexagonStats[i].Count.color = m_CurrentHexagonStats[i].Name.color;
							}
						}
						else
						{
							//감소할 때.
							if (currentLevelSlider != null && currentRedSprite != null && currentRedStatLabel != null)
							{
								currentStatSprite.spriteName = "img_state_gauge_decrease";

								currentRedStatLabel.text = (targetValue - currentValue).ToString();

								m_CurrentHexagonStats[i].Name.color = new Color(1f, 0.32941177f, 0.42745098f);
								m_CurrentHexagonStats[i].Count.color = m_CurrentHexagonStats[i].Name.color;
							}
						}

						// Animates the current row's slider to currentValue / statMaxPoint.
						StartCoroutine(coShowCharacterStatChange(currentLevelSlider, currentValue, statMaxPoint));

						if (targetValue > currentValue)
						{
							//남은 포인트 + 총 갯수
							if (selectLevelSlider != null && selectBlueSprite != null && selectBlueStatLabel != null)
							{
								selectStatSprite.spriteName = "img_state_gauge_increase";

								selectBlueSprite.gameObject.SetActive(true);
								selectBlueStatLabel.text = (targetValue - currentValue).ToString();

								m_SelectHexagonStats[i].Name.color = new Color(1f, 0.7490196f, 0.26666668f);
								m_SelectHexagonStats[i].Count.color = m_SelectHexagonStats[i].Name.color;
							}

						}
						else if (targetValue == currentValue)
						{
							if (selectLevelSlider != null && selectNonStatLabel != null)
							{
								selectStatSprite.spriteName = "img_state_gauge";

								selectNonStatLabel.gameObject.SetActive(true);
								selectNonStatLabel.text = "-";

								m_SelectHexagonStats[i].Name.color = new Color(0.078431375f, 0.90588236f, 0.68235296f);
								m_SelectHexagonStats[i].Count.color = m_SelectHexagonStats[i].Name.color;
							}
						}
						else
						{
							if (selectLevelSlider != null && selectRedSprite != null && selectRedStatLabel != null)
							{
								selectStatSprite.spriteName = "img_state_gauge_decrease";

								selectRedSprite.gameObject.SetActive(true);
								selectRedStatLabel.text = (currentValue - targetValue).ToString();

								m_SelectHexagonStats[i].Name.color = new Color(1f, 0.32941177f, 0.42745098f);
								m_SelectHexagonStats[i].Count.color = m_SelectHexagonStats[i].Name.color;
							}
						}
						StartCoroutine(coShowCharacterStatChange(selectLevelSlider, targetValue, statMaxPoint));
					}
					else
					{
						if (currentValue != 0 && currentLevelSlider != null && currentNonStatLabel != null)
						{
							currentStatSprite.spriteName = "img_state_gauge";
							currentNonStatLabel.text = "-";

							m_CurrentHexagonStats[i].Name.color = new Color(0.078431375f, 0.90588236f, 0.68235296f);
							m_CurrentHexagonStats[i].Count.color = m_CurrentHexagonStats[i].Name.color;

							StartCoroutine(coShowCharacterStatChange(currentLevelSlider, currentValue, statMaxPoint));
						}

						if (targetValue != 0 && selectLevelSlider != null && selectNonStatLabel != null)
						{
							selectStatSprite.spriteName = "img_state_gauge";
							selectNonStatLabel.gameObject.SetActive(true);
							selectNonStatLabel.text = "-";

							m_SelectHexagonStats[i].Name.color = new Color(0.078431375f, 0.90588236f, 0.68235296f);
							m_SelectHexagonStats[i].Count.color = m_SelectHexagonStats[i].Name.color;

							StartCoroutine(coShowCharacterStatChange(selectLevelSlider, targetValue, statMaxPoint));
						}
					}
				}

                // New meshes are created on each call; SetMesh fills and returns the same instance
                // it is given.
                Mesh Target_Mesh = new Mesh();
                Mesh Current_Mesh = new Mesh();

                Target_Mesh = SetMesh(targetStatList, Target_Mesh);
                Current_Mesh = SetMesh(currentStatList, Current_Mesh);



                // Colors are given as 0 to 255 components divided by 255. Alpha 180 of 255 makes
                // both hexagons partly transparent.
                m_SelectMeshRender.material.color = new Color(38f / 255f, 171f / 255f, 240f / 255f, 180f / 255f);
                m_CurrentMeshRender.material.color = new Color(254f / 255f, 243f / 255f, 220f / 255f, 180f / 255f);

                m_SelectMeshFilter.mesh = Target_Mesh;
                m_CurrentMeshFilter.mesh = Current_Mesh;
            }

            // The grids re-lay their children after rows were shown or hidden, and the scroll
            // views go back to their start.
            m_CurrentCharacterStatInfoGrid.repositionNow = true;
            m_CurrentCharacterStatInfoGrid.Reposition();
            m_CurrentCharacterStatInfoScrollView.ResetPosition();

            m_SelectCharacterStatInfoGrid.repositionNow = true;
            m_SelectCharacterStatInfoGrid.Reposition();
            m_SelectCharacterStatInfoScrollView.ResetPosition();
        }

        /// <summary>
        /// Builds a radar polygon with vertex 0 at the origin and one vertex per stat at 60-degree
        /// steps, each at a distance equal to the stat value. Stat 0 at 20 sits at (20, 0); stat 1
        /// at 10 sits at (5, 8.66). The triangle table fans out from the origin and refers to
        /// vertices up to 6, so callers pass six values. Both callers add one value per stat, using
        /// 0 for missing ones, which collapses that corner onto the origin.
        /// </summary>
        Mesh SetMesh(List<int> StatList, Mesh HexMesh)
        {

			List<Vector3> verts = new List<Vector3>();

			verts.Add(new Vector3(0, 0, 0));

			for (int i = 0; i < 6; ++i)
			{
				float angle = 60 * Mathf.Deg2Rad * i;

				if (i < StatList.Count)
				{
                    verts.Add(new Vector3(StatList[i] * Mathf.Cos(angle), StatList[i] * Mathf.Sin(angle)));
                }

			}

			HexMesh.vertices = verts.ToArray();

			// Each triangle goes origin, one corner, then the previous corner, which is clockwise
			// in the XY plane.
			int[] tris = { 0, 1, 6,

						   0, 6, 5,

						   0, 5, 4,

						   0, 4, 3,

						   0, 3, 2,

						   0, 2, 1
			};

			// Vertices are assigned before triangles because Unity checks triangle indices against
			// the vertex count already set.
			HexMesh.triangles = tris;

			return HexMesh;
		}

        /// <summary>
        /// Moves a slider from its present value to targetValue / maxInnerValue. The timer grows by
        /// 1.5 per second and Lerp clamps it at 1, so the slider reaches the target after about
        /// 0.67 s and the equality check ends the loop. The timer limit of 2 is a second exit that
        /// snaps to the target. For example, 30 of 60 animates to 0.5.
        /// </summary>
        IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue)
        {

            float loopTimeLimit = 2f;
            float speed = 1.5f;

            float timer = 0f;

            float sliderCurrentValue = slider.value;
            float sliderChangeValue = (float)targetValue / (float)maxInnerValue;

            while (true)
            {
                float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
                timer += Time.deltaTime * speed;

                slider.value = value;

                if (slider.value == sliderChangeValue || timer > loopTimeLimit)
                {
                    slider.value = sliderChangeValue;
                    break;
                }

                // Each step waits at least 0.01 s, so in practice the slider updates once per
                // frame whenever frames take longer than that.
                yield return new WaitForSeconds(0.01f);
            }

            yield return null;
        }

        /// <summary>
        /// Recomputes the stat rows and hexagons for both sides, either at current levels (isBase
        /// true) or at each card's max level (false). It reuses the rows and meshes that
        /// SetCharacterStatInfo created and does not pass names, so that method must have run
        /// first.
        /// </summary>
        private void SetCharacterBaseMaxStatInfo(bool isBase)
        {

            CUserDeck data_DeckInfo = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
            UserCharCard data_CharInfo = data_DeckInfo.UserChar;

            int CharIndex = data_CharInfo.UserCharIdx;      //유저 보유 캐릭터 Index
            int CharIsUsed = data_CharInfo.Used;            //캐릭터 사용여부
            int CharLevel = data_CharInfo.Level;            //캐릭터 레벨
            int CharResIdx = data_CharInfo.CharIdx;         //캐릭터 리소스 번호

            int MaxLevel = 0;
            int MaxLevel2 = 0;



            List<int> statMaxPointList = new List<int>();
            List<int> currentStat_MinData = new List<int>();
            List<int> currentStat_MaxData = new List<int>();
            List<int> targetStat_MinData = new List<int>();
            List<int> targetStat_MaxData = new List<int>();

            statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceControlUPValue().MaxPT);
            statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatDiceLuckyUPValue().MaxPT);
            statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatStartMoneyUPValue().MaxPT);
            statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatBuildCostDCValue().MaxPT);
            statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTollCostDCValue().MaxPT);
            statMaxPointList.Add(SingletonGO<TableMGR>.Instance.CharStatPtData.GetStatTakeOverDCValue().MaxPT);


            CCharCardInfo data_CharCardInfo_Cur = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(CharResIdx, true);
            if (data_CharCardInfo_Cur != null)
            {
                CCharGrowupInfo data_CharGrowUpInfo_Cur = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo_Cur.Grade);
                MaxLevel = data_CharGrowUpInfo_Cur.MaxLevel;

                int currentMinDice = data_CharCardInfo_Cur.StatDiceControlUP_Min;
                int currentMinLunky = data_CharCardInfo_Cur.StatDiceLucky_Min;
                int currentMinCash = data_CharCardInfo_Cur.StatStartMoneyUP_Min;
                int currentMinBuildDisCount = data_CharCardInfo_Cur.StatBuildCostDC_Min;
                int currentMinTollDisCount = data_CharCardInfo_Cur.StatTollCostDC_Min;
                int currentMinTokeOverDisCount = data_CharCardInfo_Cur.StatTakeOverDC_Min;

                int currentMaxDice = data_CharCardInfo_Cur.StatDiceControlUP_Max;
                int currentMaxLunky = data_CharCardInfo_Cur.StatDiceLucky_Max;
                int currentMaxCash = data_CharCardInfo_Cur.StatStartMoneyUP_Max;
                int currentMaxBuildDisCount = data_CharCardInfo_Cur.StatBuildCostDC_Max;
                int currentMaxTollDisCount = data_CharCardInfo_Cur.StatTollCostDC_Max;
                int currentMaxTokeOverDisCount = data_CharCardInfo_Cur.StatTakeOverDC_Max;


                currentStat_MinData.Add(currentMinDice);
                currentStat_MinData.Add(currentMinLunky);
                currentStat_MinData.Add(currentMinCash);
                currentStat_MinData.Add(currentMinBuildDisCount);
                currentStat_MinData.Add(currentMinTollDisCount);
                currentStat_MinData.Add(currentMinTokeOverDisCount);

                currentStat_MaxData.Add(currentMaxDice);
                currentStat_MaxData.Add(currentMaxLunky);
                currentStat_MaxData.Add(currentMaxCash);
                currentStat_MaxData.Add(currentMaxBuildDisCount);
                currentStat_MaxData.Add(currentMaxTollDisCount);
                currentStat_MaxData.Add(currentMaxTokeOverDisCount);
            }

            CCharCardInfo data_CharCardInfo_Target = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx, true);
            if (data_CharCardInfo_Target != null)
            {
                CCharGrowupInfo data_CharGrowUpInfo2 = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo_Target.Grade);
                MaxLevel2 = data_CharGrowUpInfo2.MaxLevel;

                int targetMinDice = data_CharCardInfo_Target.StatDiceControlUP_Min;
                int targetMinLunky = data_CharCardInfo_Target.StatDiceLucky_Min;
                int targetMinCash = data_CharCardInfo_Target.StatStartMoneyUP_Min;
                int targetMinBuildDisCount = data_CharCardInfo_Target.StatBuildCostDC_Min;
                int targetMinTollDisCount = data_CharCardInfo_Target.StatTollCostDC_Min;
                int targetMinTokeOverDisCount = data_CharCardInfo_Target.StatTakeOverDC_Min;

                int targetMaxDice = data_CharCardInfo_Target.StatDiceControlUP_Max;
                int targetMaxLunky = data_CharCardInfo_Target.StatDiceLucky_Max;
                int targetMaxCash = data_CharCardInfo_Target.StatStartMoneyUP_Max;
                int targetMaxBuildDisCount = data_CharCardInfo_Target.StatBuildCostDC_Max;
                int targetMaxTollDisCount = data_CharCardInfo_Target.StatTollCostDC_Max;
                int targetMaxTokeOverDisCount = data_CharCardInfo_Target.StatTakeOverDC_Max;


                targetStat_MinData.Add(targetMinDice);
                targetStat_MinData.Add(targetMinLunky);
                targetStat_MinData.Add(targetMinCash);
                targetStat_MinData.Add(targetMinBuildDisCount);
                targetStat_MinData.Add(targetMinTollDisCount);
                targetStat_MinData.Add(targetMinTokeOverDisCount);

                targetStat_MaxData.Add(targetMaxDice);
                targetStat_MaxData.Add(targetMaxLunky);
                targetStat_MaxData.Add(targetMaxCash);
                targetStat_MaxData.Add(targetMaxBuildDisCount);
                targetStat_MaxData.Add(targetMaxTollDisCount);
                targetStat_MaxData.Add(targetMaxTokeOverDisCount);
            }

            if (currentStat_MinData.Count > 0 && currentStat_MaxData.Count > 0 && targetStat_MinData.Count > 0 && targetStat_MaxData.Count > 0)
            {
                int count_Max = 6;

                int currentTotalCount = 0;
                int targetTotalCount = 0;

                List<int> targetStatList = new List<int>();
                List<int> currentStatList = new List<int>();

                for (int i = 0; i < count_Max; i++)
                {

                    int statMaxPoint = statMaxPointList[i];

                    int min = currentStat_MinData[i];
                    int max = currentStat_MaxData[i];
                    int minT = targetStat_MinData[i];
                    int maxT = targetStat_MaxData[i];

                    int currentValue = 0;
                    int targetValue = 0;

                    UISprite currentStatSprite = null;
                    UISlider currentLevelSlider = null;
                    UISprite currentBlueSprite = null;
                    UISprite currentRedSprite = null;
                    UILabel currentBlueStatLabel = null;
                    UILabel currentRedStatLabel = null;
                    UILabel currentNonStatLabel = null;


                    if (min > 0 && max > 0)
                    {
                        m_CurrentCharacterStatObjList[i].gameObject.SetActive(true);
                        CharLevel = data_CharInfo.Level;            //캐릭터 레벨

                        if (isBase)
                        {
                            currentValue = Mathf.FloorToInt((min + (CharLevel - 1) * (max - min) / (MaxLevel - 1)));
                            m_CurrentCharacterStatObjList[i].Init(currentValue, null);
                        }
                        else
                        {
                            if (data_CharCardInfo_Cur != null)
                            {
                                CCharGrowupInfo data_CharGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo_Cur.Grade);

                                if (data_CharGrowUpInfo != null)
                                {
                                    // At max level the formula reduces to min + (max - min) = max,
                                    // so min 10 and max 40 give 40.
                                    currentValue = Mathf.FloorToInt((min + (MaxLevel - 1) * (max - min) / (MaxLevel - 1)));
                                    m_CurrentCharacterStatObjList[i].Init(currentValue, null);
                                }
                            }
                        }

                        // currentTotalCount goes up on every pass in both branches, so it always
                        // equals i and picks the same row as above.
                        currentStatSprite = m_CurrentCharacterStatObjList[currentTotalCount].currentStatSprite;
                        currentLevelSlider = m_CurrentCharacterStatObjList[currentTotalCount].currentStatSlider;
                        currentBlueSprite = m_CurrentCharacterStatObjList[currentTotalCount].currentBlueSprite;
                        currentBlueStatLabel = m_CurrentCharacterStatObjList[currentTotalCount].currentBlueStatLabel;
                        currentRedSprite = m_CurrentCharacterStatObjList[currentTotalCount].currentRedSprite;
                        currentRedStatLabel = m_CurrentCharacterStatObjList[currentTotalCount].currentRedStatLabel;
                        currentNonStatLabel = m_CurrentCharacterStatObjList[currentTotalCount].currentNonStatLabel;
                        currentTotalCount++;

                        m_CurrentHexagonStats[i].Count.text = currentValue.ToString();

                        currentStatList.Add(currentValue);
                    }
                    else
                    {
                        m_CurrentCharacterStatObjList[currentTotalCount].gameObject.SetActive(false);
                        currentTotalCount++;
                        currentStatList.Add(0);
                    }

                    UISlider selectLevelSlider = null;
                    UISprite selectStatSprite = null;
                    UISprite selectBlueSprite = null;
                    UISprite selectRedSprite = null;
                    UILabel selectBlueStatLabel = null;
                    UILabel selectRedStatLabel = null;
                    UILabel selectNonStatLabel = null;

                    if (minT > 0 && maxT > 0)
                    {
                        m_SelectCharacterStatObjList[i].gameObject.SetActive(true);
                        CharLevel = m_Data_Character.m_Level;

                        if (isBase)
                        {
                            targetValue = Mathf.FloorToInt(minT + (CharLevel - 1) * (maxT - minT) / (MaxLevel2 - 1));
                            m_SelectCharacterStatObjList[i].Init(targetValue, null);
                        }
                        else
                        {
                            if (data_CharCardInfo_Target != null)
                            {
                                CCharGrowupInfo data_CharGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo_Target.Grade);

                                if (data_CharGrowUpInfo != null)
                                {
                                    targetValue = Mathf.FloorToInt(minT + (MaxLevel2 - 1) * (maxT - minT) / (MaxLevel2 - 1));
                                    m_SelectCharacterStatObjList[i].Init(targetValue, null);
                                }
                            }
                        }

                        selectStatSprite = m_SelectCharacterStatObjList[targetTotalCount].currentStatSprite;
                        selectLevelSlider = m_SelectCharacterStatObjList[targetTotalCount].currentStatSlider;
                        selectBlueSprite = m_SelectCharacterStatObjList[targetTotalCount].currentBlueSprite;
                        selectBlueStatLabel = m_SelectCharacterStatObjList[targetTotalCount].currentBlueStatLabel;
                        selectRedSprite = m_SelectCharacterStatObjList[targetTotalCount].currentRedSprite;
                        selectRedStatLabel = m_SelectCharacterStatObjList[targetTotalCount].currentRedStatLabel;
                        selectNonStatLabel = m_SelectCharacterStatObjList[targetTotalCount].currentNonStatLabel;
                        targetTotalCount++;

                        m_SelectHexagonStats[i].Count.text = targetValue.ToString();

                        targetStatList.Add(targetValue);
                    }
                    else
                    {
                        m_SelectCharacterStatObjList[targetTotalCount].gameObject.SetActive(false);
                        targetTotalCount++;
                        targetStatList.Add(0);
                    }


                    if (currentValue != 0 && targetValue != 0)
                    {
                        if (currentValue > targetValue)
                        {
                            //증가할 때.
                            if (currentLevelSlider != null && currentBlueSprite != null && currentBlueStatLabel != null)
                            {
                                currentStatSprite.spriteName = "img_state_gauge_increase";

                                currentBlueStatLabel.text = (currentValue - targetValue).ToString();

                                m_CurrentHexagonStats[i].Name.color = new Color(1f, 0.7490196f, 0.26666668f);
                                m_CurrentHexagonStats[i].Count.color = m_CurrentHexagonStats[i].Name.color;
                            }
                        }
                        else if (currentValue == targetValue)
                        {
                            // 아무일도 없을 때.

                            if (currentLevelSlider != null && currentNonStatLabel != null)
                            {
                                currentStatSprite.spriteName = "img_state_gauge";
                                currentNonStatLabel.text = "-";

                                m_CurrentHexagonStats[i].Name.color = new Color(0.078431375f, 0.90588236f, 0.68235296f);
                                m_CurrentHexagonStats[i].Count.color = m_CurrentHexagonStats[i].Name.color;
                            }
                        }
                        else
                        {
                            //감소할 때.
                            if (currentLevelSlider != null && currentRedSprite != null && currentRedStatLabel != null)
                            {
                                currentStatSprite.spriteName = "img_state_gauge_decrease";

                                currentRedStatLabel.text = (targetValue - currentValue).ToString();

                                m_CurrentHexagonStats[i].Name.color = new Color(1f, 0.32941177f, 0.42745098f);
                                m_CurrentHexagonStats[i].Count.color = m_CurrentHexagonStats[i].Name.color;
                            }
                        }

                        StartCoroutine(coShowCharacterStatChange(currentLevelSlider, currentValue, statMaxPoint));



                        if (targetValue > currentValue)
                        {
                            //남은 포인트 + 총 갯수
                            if (selectLevelSlider != null && selectBlueSprite != null && selectBlueStatLabel != null)
                            {
                                selectBlueSprite.gameObject.SetActive(true);

                                selectStatSprite.spriteName = "img_state_gauge_increase";
                                selectBlueStatLabel.text = (targetValue - currentValue).ToString();

                                m_SelectHexagonStats[i].Name.color = new Color(1f, 0.7490196f, 0.26666668f);
                                m_SelectHexagonStats[i].Count.color = m_SelectHexagonStats[i].Name.color;
                            }

                        }
                        else if (targetValue == currentValue)
                        {
                            if (selectLevelSlider != null && selectNonStatLabel != null)
                            {
                                selectNonStatLabel.gameObject.SetActive(true);

                                selectStatSprite.spriteName = "img_state_gauge";
                                selectNonStatLabel.text = "-";

                                m_SelectHexagonStats[i].Name.color = new Color(0.078431375f, 0.90588236f, 0.68235296f);
                                m_SelectHexagonStats[i].Count.color = m_SelectHexagonStats[i].Name.color;
                            }
                        }
                        else
                        {
                            if (selectLevelSlider != null && selectRedSprite != null && selectRedStatLabel != null)
                            {
                                selectRedSprite.gameObject.SetActive(true);

                                selectStatSprite.spriteName = "img_state_gauge_decrease";

                                selectRedStatLabel.text = (currentValue - targetValue).ToString();

                                m_SelectHexagonStats[i].Name.color = new Color(1f, 0.32941177f, 0.42745098f);
                                m_SelectHexagonStats[i].Count.color = m_SelectHexagonStats[i].Name.color;
                            }
                        }
                        StartCoroutine(coShowCharacterStatChange(selectLevelSlider, targetValue, statMaxPoint));
                    }
                    else
                    {
                        if (currentValue != 0 && currentLevelSlider != null && currentNonStatLabel != null)
                        {
                            currentNonStatLabel.text = "-";

                            StartCoroutine(coShowCharacterStatChange(currentLevelSlider, currentValue, statMaxPoint));
                        }

                        if (targetValue != 0 && selectLevelSlider != null && selectNonStatLabel != null)
                        {
                            selectNonStatLabel.gameObject.SetActive(true);
                            selectNonStatLabel.text = "-";

                            StartCoroutine(coShowCharacterStatChange(selectLevelSlider, targetValue, statMaxPoint));
                        }
                    }

                }

                // Unlike SetCharacterStatInfo, this rewrites the meshes already on the filters
                // instead of making new ones.
                Mesh Target_Mesh = m_SelectMeshFilter.mesh;
                Mesh Current_Mesh = m_CurrentMeshFilter.mesh;

                Target_Mesh = SetMesh(targetStatList, Target_Mesh);
                Current_Mesh = SetMesh(currentStatList, Current_Mesh);



                m_SelectMeshRender.material.color = new Color(38f / 255f, 171f / 255f, 240f / 255f, 180f / 255f);
                m_CurrentMeshRender.material.color = new Color(254f / 255f, 243f / 255f, 220f / 255f, 180f / 255f);

                m_SelectMeshFilter.mesh = Target_Mesh;
                m_CurrentMeshFilter.mesh = Current_Mesh;
            }
        }

		//기본 선택(타켓) 카드의 캐릭터 등급에 대한 스탯을 최대치로 보여준다
		public void OnClickCharacterInfoTopMaxButton()
        {
			// A card already at its grade's max level gets a toast instead, since there is nothing
			// higher to preview.
			CCharCardInfo data_CharCardInfo_Cur = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx, true);
			if (data_CharCardInfo_Cur != null)
			{
				CCharGrowupInfo data_CharGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo_Cur.Grade);

				if (data_CharGrowUpInfo != null)
				{
					if (data_CharGrowUpInfo.MaxLevel <= m_Data_Character.m_Level)
					{
						string msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 100);
						SingletonGO<ViewControllerMGR>.Instance.ShowToast(msg, 0, Global.ToastType.toast_default, 1.0f);
                    }
					else
                    {
						// Stops the slider animations started by the previous fill so they do not
						// keep writing the sliders the new fill animates. This stops every
						// coroutine on this component.
						StopAllCoroutines();
						m_SelectUI.topMaxButton.gameObject.SetActive(false);
						m_SelectUI.topBaseButton.gameObject.SetActive(true);
						SetCharacterBaseMaxStatInfo(false);
					}
				}
			}
		}

		//기본 선택(타켓) 카드의 스탯을 현재 레벨 기준으로 보여준다
		public void OnClickCharacterInfoTopBaseButton()
		{
			// Applies the same stop as the max button, swaps the buttons back, and recomputes the
			// rows at current levels.
			StopAllCoroutines();
			m_SelectUI.topMaxButton.gameObject.SetActive(true);
			m_SelectUI.topBaseButton.gameObject.SetActive(false);
			SetCharacterBaseMaxStatInfo(true);
		}

		/// <summary>
		/// Enchant requires the card to be below its max level. The level cap here comes from
		/// m_grade, while the other handlers look the grade up in the card table. Passing the check
		/// sets the enchant flag and closes, and DestroyContents then sends the enchant keys with
		/// the card.
		/// </summary>
		public void OnClickCharacterInfoEnchactButton()
		{
			if (m_Data_Character != null)
			{
				int CharLevel = m_Data_Character.m_Level;
				int CharType = m_Data_Character.m_grade;
				CCharGrowupInfo data_CharGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(CharType);

				if (data_CharGrowUpInfo != null)
				{
					if (data_CharGrowUpInfo.MaxLevel <= CharLevel)
					{
						string msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 100);
						SingletonGO<ViewControllerMGR>.Instance.ShowToast(msg, 0, Global.ToastType.toast_default, 1.0f);
					}
					else
					{
						m_IsCheckCharacterEnchantPopup = true;

						OnSelectCharacterDetailInfoPopupCloseClick();
					}
				}
			}
		}

		/// <summary>
		/// Shows the change-confirmation popup for the tutorial with empty OK and cancel handlers;
		/// no request is sent from here.
		/// </summary>
		public void OnTutorialChangeCharacter()
		{
			UI_CommonPopup.DelOk delOk = new UI_CommonPopup.DelOk(delegate ()
			{

			});
			UI_CommonPopup.DelCancel delCancel = new UI_CommonPopup.DelCancel(delegate ()
			{

			});

			string titleStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 90);
			string infoStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 141);

			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(titleStr, infoStr, delOk, delCancel, null, null, null, string.Empty, string.Empty);
		}

		/// <summary>
		/// Equips the chosen card into the current deck and reports the result.
		/// ResponseCharacterEquip runs first, then callback receives response.Success, so it is
		/// also called with false on failure. callback must not be null.
		/// </summary>
		public void OnTutorialChangeCharacterEquip(UnityAction<bool> callback)
		{
			int CharIndex = m_Data_Character.m_UserCharIdx;
			int DeckIndex = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;

			WebRequest.CharacterEquip(CharIndex, DeckIndex, delegate (WebResponse.ResponseData response)
			{
				ResponseCharacterEquip(response);
				callback(response.Success);
			});
		}

		/// <summary>
		/// Asks for confirmation before equipping. The chosen side's stat roots are hidden while
		/// the popup is up, and both OK and cancel restore the form m_IsViewStats selects. Only OK
		/// sends the equip request for the current deck.
		/// </summary>
		public void OnClickCharacterInfoChangeButton()
		{
			UI_CommonPopup.DelOk delOk = new UI_CommonPopup.DelOk(delegate ()
			{
				if (m_IsViewStats)
				{
                    if (SelectStatsHexagonInfo != null)
                    {
                        SelectStatsHexagonInfo.SetActive(false);
                    }
                    if (SelectStatsListInfo != null)
                    {
                        SelectStatsListInfo.SetActive(true);
                    }
                }
				else
				{
                    if (SelectStatsHexagonInfo != null)
                    {
                        SelectStatsHexagonInfo.SetActive(true);
                    }
                    if (SelectStatsListInfo != null)
                    {
                        SelectStatsListInfo.SetActive(false);
                    }
                }
				if (m_Data_Character != null)
				{
					int CharIndex = m_Data_Character.m_UserCharIdx;
					int DeckIndex = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;

					WebRequest.CharacterEquip(CharIndex, DeckIndex, ResponseCharacterEquip);
				}
			});
			UI_CommonPopup.DelCancel delCancel = new UI_CommonPopup.DelCancel(delegate ()
			{
				if (m_IsViewStats)
				{
                    if (SelectStatsHexagonInfo != null)
                    {
                        SelectStatsHexagonInfo.SetActive(false);
                    }
                    if (SelectStatsListInfo != null)
                    {
                        SelectStatsListInfo.SetActive(true);
                    }
                }
				else
				{
                    if (SelectStatsHexagonInfo != null)
                    {
                        SelectStatsHexagonInfo.SetActive(true);
                    }
                    if (SelectStatsListInfo != null)
                    {
                        SelectStatsListInfo.SetActive(false);
                    }
                }
			});

            if (SelectStatsHexagonInfo != null)
            {
                SelectStatsHexagonInfo.SetActive(false);
            }
            if (SelectStatsListInfo != null)
            {
                SelectStatsListInfo.SetActive(false);
            }
            string msg = string.Empty;
            CUserDeck data_DeckInfo = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
            UserCharCard data_CharInfo = data_DeckInfo.UserChar;
            CCharCardInfo data_CharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(data_CharInfo.CharIdx, true);
            // The message depends on grade: a chosen card of equal or higher grade than the
            // equipped one gets one text, and a lower grade gets the other.
            if (m_Data_Character.m_grade >= data_CharCardInfo.Grade)
            {
                msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 141);
            }
            else
            {
                msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1001);
            }
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 90),
                msg,
				delOk, delCancel, null, null, null, string.Empty, string.Empty);

			// Places the top menu two depths below this popup's root panel, the same placement
			// Start applies.
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}

		/// <summary>
		/// Close-reason flags: set by the enchant, compose and equip paths, cleared by
		/// ResetCharacterInfo, and read by DestroyContents.
		/// </summary>
		private bool m_IsCheckCharacterChange;
		private bool m_IsCheckCharacterEnchantPopup;
		private bool m_IsCheckCharacterComposePopup;

		/// <summary>
		/// Set by CheckReturnCallBack when the material popup asks to jump to an adventure;
		/// DestroyContents checks it before any other flag.
		/// </summary>
		private bool m_IsAdventureDirect;

		private int m_AdventureIdx;
		private int m_AdventureType;
		/// <summary>
		/// Material indices, owned counts and availability flags filled by SetSelectCharacterInfo
		/// and read by OnClickItemInfo.
		/// </summary>
		private int m_Synth1Idx;
		private int m_Synth1Count;
		private bool m_Synth1GetPossible;
		private int m_Synth2Idx;
		private int m_Synth2Count;
		private bool m_Synth2GetPossible;

		/// <summary>
		/// Whether the chosen card's hexagon mesh was visible before the material popup hid it.
		/// </summary>
		private bool IsActive;

		/// <summary>
		/// On success it marks a character change, sends return_char_change with the current deck
		/// number to the opener at once, and closes the popup. It then shows a notice when any of
		/// the four opart values in the response is nonzero. A failed response does nothing.
		/// </summary>
		private void ResponseCharacterEquip(WebResponse.ResponseData response)
		{
			if (response.Success)
			{
				WebResponseChangeChar data = WebResponseChangeChar.Create(response);

				// Set before closing so that DestroyContents adds return_character_change.
				m_IsCheckCharacterChange = true;

				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic.Add("return_character_detail_popup", true);
				dic.Add("return_char_change", m_CurrentDeckIndex);

				IntentReturn = dic;

				if (OnIntentResultCallBack != null)
				{
					OnIntentResultCallBack(dic);
				}

				OnSelectCharacterDetailInfoPopupCloseClick();

				if (data.opart.Opart1 != 0 || data.opart.Opart2 != 0 || data.opart.Opart3 != 0 || data.opart.Opart4 != 0)
				{
					UI_CommonPopup.DelOk delOk = new UI_CommonPopup.DelOk(delegate () {

					});

					string titleStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 90);
					string infoStr = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1002);

					SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(titleStr, infoStr, delOk, null, null, null, null, string.Empty, string.Empty);
				}

			}
		}

		/// <summary>
		/// Checks the compose preconditions in order, showing a toast and stopping at the first
		/// failure. The card must be at max level, and when it is, its grade must be below the
		/// system limit. It must also not sit in any deck, and its adventure state must be 0.
		/// Passing all checks sets the compose flag and closes. If the card lookup fails, the level
		/// and grade checks are skipped.
		/// </summary>
		public void OnClickCharacterInfoComposeButton()
		{
			if (m_Data_Character != null)
			{
				int CharIndex = m_Data_Character.m_UserCharIdx;
				int CharLevel = m_Data_Character.m_Level;
				int CharResIdx = m_Data_Character.m_CharIdx;
				int m_CharAdventureState = m_Data_Character.m_Adventure;

				CCharCardInfo data_CharCardInfo_Cur = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(CharResIdx, true);
				if (data_CharCardInfo_Cur != null)
                {
					CCharGrowupInfo data_CharGrowUpInfo = SingletonGO<TableMGR>.Instance.GetCharGrowupInfoByGrade(data_CharCardInfo_Cur.Grade);
					if (data_CharGrowUpInfo != null)
					{
						if (data_CharGrowUpInfo.MaxLevel <= CharLevel)
						{
							if (SingletonGO<TableMGR>.Instance.SystemInfoData.GetCharGradeLimit.val <= data_CharCardInfo_Cur.Grade)
							{
								string msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 293);
								SingletonGO<ViewControllerMGR>.Instance.ShowToast(msg, 0, Global.ToastType.toast_default, 1.0f);
								return;
							}
						}
						else
						{
							string msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 290);
							SingletonGO<ViewControllerMGR>.Instance.ShowToast(msg, 0, Global.ToastType.toast_default, 1.0f);
							return;
						}
						
					}
				}

				DeckInventory data_UserDeckInfo = SingletonGO<UserAccount>.Instance.m_DeckInventory;

				List<CUserDeck> DeckList = data_UserDeckInfo.Slot.ConvertAll<CUserDeck>(delegate (CUserSlotBaseForCard item) {
					return (CUserDeck)item;
				});



				// Finds the first deck holding this user card; deck number 0 means none was found.
				// A card in deck 2 produces the deck-in-use message formatted with 2.
				int CurDeck = 0;
				for (int i = 0; i < DeckList.Count; i++)
				{
					int UserCharIndex = DeckList[i].UserChar.UserCharIdx;

					if (UserCharIndex == CharIndex)
					{
						CurDeck = DeckList[i].DeckIdx;
						break;
					}
				}

				if (CurDeck != 0)
				{
					string msg = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 121), CurDeck);
					SingletonGO<ViewControllerMGR>.Instance.ShowToast(msg, 0, Global.ToastType.toast_default, 1.0f);
					return;
				}
                else
                {
					if(m_CharAdventureState != 0)
                    {
						string msg = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 125);
						SingletonGO<ViewControllerMGR>.Instance.ShowToast(msg, 0, Global.ToastType.toast_default, 1.0f);
						return;
					}
				}
				m_IsCheckCharacterComposePopup = true;
				OnSelectCharacterDetailInfoPopupCloseClick();
			}
		}
		#endregion

		#region Costume
		/// <summary>
		/// Fills the costume panel for the chosen card. Nothing changes when there is no card or
		/// its costume index is not in the costume table, so the panel keeps what it showed before.
		/// </summary>
		private void SetCostumeInfo()
		{
			if (m_Data_Character == null)
			{
				return;
			}

			//코스튬이 리소스상의 코스튬이 아닐때(리소스 상으로 지원하지 않는 캐릭터일 때)
			CostumeDataInfo tempCostumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(m_Data_Character.m_CostumeIdx);
			if (tempCostumeDataInfo == null)
			{
				return;
			}

			//코스튬이 비활성화 인 경우
			if (m_Data_Character.m_Type == 3)
			{
				CostumeRootObj.SetActive(false);

				CostumeGradeBGSprite.gameObject.SetActive(false);
				NonCostumeInfoLabel.gameObject.SetActive(true);
				NonCostumeInfoLabel.text = SingletonGO<StrMGR>.Instance.GetString(tempCostumeDataInfo.DescStrIdx);
			}
			else
			{
				NonCostumeInfoLabel.gameObject.SetActive(false);

				CostumeRootObj.SetActive(true);

				CostumeGradeBGSprite.gameObject.SetActive(true);

				//코스튬 설정
				SetCostumeInfoDetail(tempCostumeDataInfo);
			}
		}

		/// <summary>
		/// Sets the icon, title and grade frames, fills the three ability entries, then picks the
		/// first text to show by priority: promotion, passive, status. When no ability is enabled
		/// the costume description is shown instead, and SetupDisplayInfo leaves it in place
		/// because the status fallback is disabled.
		/// </summary>
		private void SetCostumeInfoDetail(CostumeDataInfo costumeDataInfo)
		{
			if (costumeDataInfo == null)
			{
				return;
			}

			ResCostumeDataInfo tempResCostumeDataInfo = SingletonGO<TableMGR>.Instance.ResCostumeData.FindFromResCostumeIdx(costumeDataInfo.CostumeResIdx);

			CostumeIconTexutre.mainTexture = ComUtils.AssetBundles.GetCostumeIcon<Texture>(tempResCostumeDataInfo.IconFileName);
			CostumeTitleLabel.text = SingletonGO<StrMGR>.Instance.GetString(costumeDataInfo.NameStrIdx);

			string xxx = SingletonGO<TableMGR>.Instance.CharacterGradeConverter(costumeDataInfo.Grade).ToLower();
			CostumeGradeFrameSprite.spriteName = string.Format("{0}{1}", "img_character_frame_grade_", xxx);
			CostumeGradeBGSprite.spriteName = string.Format("{0}{1}", "img_character_bg_grade_", xxx);

			//코스튬 설명은, 스킬 표시모드로 설정하고, 각 항목을 설정해준다
			bool exsistSkillInfoPromotion = SetupSkillInfoPromotion(costumeDataInfo);
			bool exsistSkllInfoStatus = SetupSkillInfoStatus(costumeDataInfo);
			bool exsistSkillInfoPassive = SetupSkillInfoPassive(costumeDataInfo);

			//사용되는 스킬이 없을 때는 코스튬 설명을 출력한다
			if (!exsistSkillInfoPromotion && !exsistSkllInfoStatus && !exsistSkillInfoPassive)
			{
				string descriptionText = SingletonGO<StrMGR>.Instance.GetString(costumeDataInfo.DescStrIdx);
				CostumeInfoLabel.text = descriptionText;
			}

			//우선순위: 프로모션, 패시브, 스텟상승
			//첫회 표시 우선순위에 대한 설정 한다
			if (CurrentSkillInfo.displayInfoPromotionSkill != null && CurrentSkillInfo.displayInfoPromotionSkill.enabled == true)
			{
				currentDisplayInfo = CurrentSkillInfo.displayInfoPromotionSkill;
			}
			else if (CurrentSkillInfo.displayInfoPassiveSkill != null && CurrentSkillInfo.displayInfoPassiveSkill.enabled == true)
			{
				currentDisplayInfo = CurrentSkillInfo.displayInfoPassiveSkill;
			}
			else
			{
				currentDisplayInfo = CurrentSkillInfo.displayInfoStatus;
			}
			
			SetupDisplayInfo(currentDisplayInfo);

			if (CurrentSkillInfo != null && CurrentSkillInfo.uiGridSkillIcons != null)
				CurrentSkillInfo.uiGridSkillIcons.Reposition();
		}

		//설정할 수 있으면 True
		private bool SetupSkillInfoPromotion(CostumeDataInfo costumeDataInfo)
		{
			if (costumeDataInfo == null)
			{
				return false;
			}

			if (CurrentSkillInfo.displayInfoPromotionSkill == null)
			{
				return false;
			}

			//PRSkill
			bool isPromotionSkillEnabled = costumeDataInfo.PRSkill != -1 && m_Data_Character.m_ActLimitTime > 0 ? true : false;
			CurrentSkillInfo.displayInfoPromotionSkill.enabled = isPromotionSkillEnabled;
			if (isPromotionSkillEnabled)
			{
				CostumePRSkillDataInfo costumePRSkillData = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(costumeDataInfo.PRSkill);

				string conditionText = SingletonGO<StrMGR>.Instance.GetString(costumePRSkillData.ConditionStrIdx);
				string valueText = ComUtils.GetCostumeSkillText(costumePRSkillData, 0);
				CurrentSkillInfo.displayInfoPromotionSkill.descriptionText = string.Format("{0} {1}", conditionText, valueText);

				if (CurrentSkillInfo.displayInfoPromotionSkill.uiSpriteBackground != null)
				{
					CurrentSkillInfo.displayInfoPromotionSkill.uiSpriteBackground.gameObject.SetActive(true);
				}
			}
			else
			{
				CurrentSkillInfo.displayInfoPromotionSkill.descriptionText = string.Empty;

				if (CurrentSkillInfo.displayInfoPromotionSkill.uiSpriteBackground != null)
				{
					CurrentSkillInfo.displayInfoPromotionSkill.uiSpriteBackground.gameObject.SetActive(false);
				}
			}

			return isPromotionSkillEnabled;
		}

		/// <summary>
		/// Enabled when PASkill is above zero. Its data comes from the same PR skill table under
		/// that index, and the text is built like the promotion entry.
		/// </summary>
		private bool SetupSkillInfoPassive(CostumeDataInfo costumeDataInfo)
		{
			if (costumeDataInfo == null)
			{
				return false;
			}

			if (CurrentSkillInfo.displayInfoPassiveSkill == null)
			{
				return false;
			}

			//PASkill
			bool isPassiveSkillEnabled = costumeDataInfo.PASkill > 0 ? true : false;
			CurrentSkillInfo.displayInfoPassiveSkill.enabled = isPassiveSkillEnabled;

			

			if (isPassiveSkillEnabled)
			{
				CostumePRSkillDataInfo costumePASkillData = SingletonGO<TableMGR>.Instance.CostumePRSkillData.FindFromPRSkillIdx(costumeDataInfo.PASkill);

				string conditionText = SingletonGO<StrMGR>.Instance.GetString(costumePASkillData.ConditionStrIdx);
				string valueText = ComUtils.GetCostumeSkillText(costumePASkillData, 0);
				
				CurrentSkillInfo.displayInfoPassiveSkill.descriptionText = string.Format("{0} {1}", conditionText, valueText);

				if (CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground != null)
				{
					CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground.gameObject.SetActive(true);
				}
			}
			else
			{
				CurrentSkillInfo.displayInfoPassiveSkill.descriptionText = string.Empty;

				if (CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground != null)
				{
					CurrentSkillInfo.displayInfoPassiveSkill.uiSpriteBackground.gameObject.SetActive(false);
				}
			}

			return isPassiveSkillEnabled;
		}

		/// <summary>
		/// Lists each added stat whose max is not -1 as name +value, separated by newlines; a value
		/// of 0 is still listed. With dice control 3 and toll 5, the text is the dice name +3, a
		/// newline, then the toll name +5. The entry is enabled only when at least one line was
		/// produced.
		/// </summary>
		private bool SetupSkillInfoStatus(CostumeDataInfo costumeDataInfo)
		{
			if (costumeDataInfo == null)
            {
				return false;
            }

			if (CurrentSkillInfo.displayInfoStatus == null)
			{
				return false;
			}

			// Names are in the same order as the six costume fields below, matching the stat order
			// used elsewhere in the popup.
			string[] statName_List = new string[6]
			{
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 6),
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 5),
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1),
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 2),
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 3),
				SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 4)
			};

			int[] statMaxValue_List = new int[6]
			{
				costumeDataInfo.AddStatDiceControlUP_Max,
				costumeDataInfo.AddStatDiceLucky_Max,
				costumeDataInfo.AddStatStartMoneyUP_Max,
				costumeDataInfo.AddStatBuildCostDC_Max,
				costumeDataInfo.AddStatTollCostDC_Max,
				costumeDataInfo.AddStatTakeOverDC_Max
			};

			string addStatusText = string.Empty;
			for (int i = 0; i < statMaxValue_List.Length; ++i)
			{
				int value = statMaxValue_List[i];
				if (value != -1)
				{
					if (addStatusText.Length > 0)
					{
						addStatusText += string.Format("\n{0} +{1}", statName_List[i], value);
					}
					else
					{
						addStatusText += string.Format("{0} +{1}", statName_List[i], value);
					}
					
				}
			}

			bool isStatEnabled = !string.IsNullOrEmpty(addStatusText) ? true : false;
			CurrentSkillInfo.displayInfoStatus.enabled = isStatEnabled;

			if (isStatEnabled)
			{
				CurrentSkillInfo.displayInfoStatus.descriptionText = addStatusText;

				if (CurrentSkillInfo.displayInfoStatus.uiSpriteBackground != null)
				{
					CurrentSkillInfo.displayInfoStatus.uiSpriteBackground.gameObject.SetActive(true);
				}
			}
			else
			{
				CurrentSkillInfo.displayInfoStatus.descriptionText = string.Empty;

				if (CurrentSkillInfo.displayInfoStatus.uiSpriteBackground != null)
				{
					CurrentSkillInfo.displayInfoStatus.uiSpriteBackground.gameObject.SetActive(false);
				}
			}

			return isStatEnabled;
		}

		/// <summary>
		/// Requests the costume list for the card's resource index. Input and the back key stay
		/// blocked until ResponseCostumeList re-enables them.
		/// </summary>
		public void OnClickCostumeInfo()
        {
			if (m_Data_Character == null)
            {
				return;
            }

			CCharCardInfo tempCCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx, true);
			if (tempCCharCardInfo == null)
            {
				return;
            }

			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			WebRequest.CostumeList(tempCCharCardInfo.ResIdx, ResponseCostumeList);
		}

		/// <summary>
		/// On success, stores a deferred method on the lobby controller that opens the costume
		/// menu, then calls ChangeWindow. Input and the back key are unblocked whether or not the
		/// request succeeded.
		/// </summary>
		private void ResponseCostumeList(WebResponse.ResponseData response)
        {
			if (response.Success)
			{
				WebResponseCostumeList data = WebResponseCostumeList.Create(response);

				LobbySceneController.Instance.m_VoidMethod = delegate ()
				{
					CCharCardInfo TargetData = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(m_Data_Character.m_CharIdx, true);

					// Collects the user's cards that share the chosen card's resource index from
					// the first two returned lists. It then replaces every entry with the chosen
					// card's CharIdx by a fresh copy built from m_Data_Character, so the menu sees
					// the current costume and time values.
					List<UserCharCard>[] UserCharList = SingletonGO<TableMGR>.Instance.GetOneByTypeofUserCharCardList(true);

					List<UserCharCard> MyCharList = new List<UserCharCard>();
					List<UserCharCard> AllCharList = new List<UserCharCard>();
					AllCharList.AddRange(UserCharList[0]);
					AllCharList.AddRange(UserCharList[1]);

					List<CCharCardInfo> SameByteData = SingletonGO<TableMGR>.Instance.GetCharCardInfoByResIdx(TargetData.ResIdx, true);
					for (int i = 0; i < SameByteData.Count; i++)
					{
						for (int j = 0; j < AllCharList.Count; j++)
						{
							if (SameByteData[i].CardIdx == AllCharList[j].CharIdx)
							{
								MyCharList.Add(AllCharList[j]);
							}
						}
					}

					for (int i = 0; i < MyCharList.Count; i++)
					{
						if (MyCharList[i].CharIdx == m_Data_Character.m_CharIdx)
						{
							UserCharCard temp = new UserCharCard();
							temp.CharIdx = m_Data_Character.m_CharIdx;
							temp.UserCharIdx = m_Data_Character.m_UserCharIdx;
							temp.Used = m_Data_Character.m_Used;
							temp.CostumeIdx = m_Data_Character.m_CostumeIdx;
							temp.ActLimitTime = m_Data_Character.m_ActLimitTime;

							MyCharList[i] = temp;
						}
					}

					LobbyUI_CharacterCostumeMenu UiCharacterCostumeMenu = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_CHARACTERCOSTUME_MENU, GameCommon.m_UiCenter, null, null) as LobbyUI_CharacterCostumeMenu;
					// RefreashData is passed as the callback that reports the selected costume
					// index and time back to this popup.
					UiCharacterCostumeMenu.Init(MyCharList,TargetData, data.costumes.current, data.products, RefreashData);
				};

				LobbySceneController.Instance.ChangeWindow();

			}

			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}

		/// <summary>
		/// Writes the new costume values onto the shared card object and rebuilds the costume panel
		/// from them.
		/// </summary>
		private void RefreashData(int costumeidx, int actlimittime)
        {
			m_Data_Character.m_CostumeIdx = costumeidx;
			m_Data_Character.m_ActLimitTime = actlimittime;
			SetCostumeInfo();
		}

		/// <summary>
		/// Opens the costume detail popup for the card's current costume with mode argument 2, then
		/// moves the popup and its children to the PopupUI layer.
		/// </summary>
		public void OnClickCostumeIcon()
		{
			LobbyUI_Costume_Detail_Info_Popup temp = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, Global.LOBBY_UI_COSTUME_DETAIL_INFO_POPUP, null, null, null, null, true) as LobbyUI_Costume_Detail_Info_Popup;
			CostumeDataInfo tempCostumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(m_Data_Character.m_CostumeIdx);
			temp.Init(tempCostumeDataInfo, m_Data_Character.m_ActLimitTime, 2);
			GameObjectExtensions.SetLayer(temp.gameObject, LayerMask.NameToLayer("PopupUI"), true);
		}

		/// <summary>
		/// Shows the promotion text when that entry exists and is enabled. currentDisplayInfo is
		/// not changed, so a later cycle click continues from the entry it last held.
		/// </summary>
		public void OnClickButtonCostumePromotionSkill()
        {
			if (CurrentSkillInfo.displayInfoPromotionSkill == null)
            {
				return;
            }

			if (CurrentSkillInfo.displayInfoPromotionSkill.enabled == false)
			{
				return;
			}
			SetupDisplayInfo(CurrentSkillInfo.displayInfoPromotionSkill);
		}

		/// <summary>
		/// Same as the promotion handler, for the passive entry.
		/// </summary>
		public void OnClickButtonCostumePassiveSkill()
		{
			if (CurrentSkillInfo.displayInfoPassiveSkill == null)
			{
				return;
			}

			if (CurrentSkillInfo.displayInfoPassiveSkill.enabled == false)
			{
				return;
			}
			SetupDisplayInfo(CurrentSkillInfo.displayInfoPassiveSkill);
		}

		/// <summary>
		/// Same as the promotion handler, for the status entry.
		/// </summary>
		public void OnClickButtonCostumeStatus()
		{
			if (CurrentSkillInfo.displayInfoStatus == null)
			{
				return;
			}

			if (CurrentSkillInfo.displayInfoStatus.enabled == false)
			{
				return;
			}
			SetupDisplayInfo(CurrentSkillInfo.displayInfoStatus);
		}

		/// <summary>
		/// Cycles to the next selectable entry: Next wraps to First at the end, and the first entry
		/// with an active background wins. With [promotion inactive, passive active, status active]
		/// and status current, Next gives null, First gives promotion, which is skipped, and
		/// passive is chosen. The counter allows DisplayInfoCount + 1 steps, enough to come back
		/// around to the starting entry.
		/// </summary>
		public void OnClickCostumeSkillInfo()
		{
			if (CurrentSkillInfo == null)
			{
				return;
			}

			if (currentDisplayInfo != null)
			{
				int repeatCounter = 0;
				do
				{
					currentDisplayInfo = CurrentSkillInfo.Next(currentDisplayInfo);
					if (currentDisplayInfo == null)
					{
						currentDisplayInfo = CurrentSkillInfo.First;
					}

					if (currentDisplayInfo.uiSpriteBackground.gameObject.activeSelf == true)
					{
						//활성화 되어있는 Sprite를 찾으면, 그 해당 설정으로 진행 한다
						break;
					}
				} while (repeatCounter++ < CurrentSkillInfo.DisplayInfoCount);
			}

			//NULL일 경우 fallback
			if (currentDisplayInfo == null)
			{
				currentDisplayInfo = CurrentSkillInfo.First;
			}

			SetupDisplayInfo(currentDisplayInfo);
		}

		public SkillInfo CurrentSkillInfo
		{
			get
			{
				// Read on every access, so it matches the set SelectSkillGridGui prepared only
				// while the AppMGR flag keeps the same value.
				return SingletonGO<AppMGR>.Instance.UseCostumeSkillSystem ? skillInfoForUsingCostumeSkill : skillInfoForNotUsingCostumeSkill;
			}
		}

		/// <summary>
		/// The entry whose text was last chosen, either by SetCostumeInfoDetail or by the cycle
		/// handler.
		/// </summary>
		private AbilityDisplayInfo currentDisplayInfo = null;

		/// <summary>
		/// A null or disabled entry leaves CostumeInfoLabel unchanged, which is how the description
		/// set by SetCostumeInfoDetail stays visible.
		/// </summary>
		private void SetupDisplayInfo(AbilityDisplayInfo displayInfo)
		{
			if (displayInfo == null)
			{
				return;
			}

			if (displayInfo.enabled == false)
			{
				return;
			}

			CostumeInfoLabel.text = displayInfo.descriptionText;
		}

		#endregion

		/// <summary>
		/// The back key uses the same close path as the close button.
		/// </summary>
		protected override void BackButton()
		{
			OnSelectCharacterDetailInfoPopupCloseClick();
		}

		void Awake()
		{

		}

		/// <summary>
		/// Numbers the deck tab labels from 1 and places the top menu two depths below this popup's
		/// panel.
		/// </summary>
		void Start()
		{
			for (int i = 0; i < m_ToggleDeckLabelList.Count; i++)
				m_ToggleDeckLabelList[i].text = (i + 1).ToString();

			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}

        /// <summary>
        /// Initializes and shows the ability set for the current mode and hides the other. Each
        /// branch null-checks its set, so a layout may leave the unused set unassigned.
        /// </summary>
        private void SelectSkillGridGui(bool usingCostumeSkillSystem)
        {
            if (usingCostumeSkillSystem)
            {
                if (skillInfoForNotUsingCostumeSkill != null)
                {
                    skillInfoForNotUsingCostumeSkill.SetActive(false);
                }

                if (skillInfoForUsingCostumeSkill != null)
                {
                    skillInfoForUsingCostumeSkill.Initialize();
                    skillInfoForUsingCostumeSkill.SetActive(true);
                }
            }
            else
            {
                if (skillInfoForNotUsingCostumeSkill != null)
                {
                    skillInfoForNotUsingCostumeSkill.Initialize();
                    skillInfoForNotUsingCostumeSkill.SetActive(true);
                }

                if (skillInfoForUsingCostumeSkill != null)
                {
                    skillInfoForUsingCostumeSkill.SetActive(false);
                }
            }
        }



    }
}
