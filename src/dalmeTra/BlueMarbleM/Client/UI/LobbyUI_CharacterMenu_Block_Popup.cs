/*
 * Shows the current deck's oopart and hero skill slots in a blocking popup and lets the player
 * pick the slot that a pending oopart or hero skill goes into. CreateContents reads the intent and
 * draws every slot through SetUserDeck, using the deck and the game tables. It then copies the
 * pending item, makes the open slots of that kind clickable and disables the other kind's slots. A
 * click sends an equip or hero-use web request, and a successful response sets a wear flag and
 * closes the popup. DestroyContents turns those flags, plus the pending item when nothing was
 * worn, into IntentReturn.
 */
using UnityEngine;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client.UI;


namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class LobbyUI_CharacterMenu_Block_Popup : ViewController
	{
		/// <summary>
		/// Oopart slot views: entry i stands for deck slot i+1. Each entry is expected to carry at
		/// least seven sprites, three labels, one texture and one event trigger, because the code
		/// below indexes them directly.
		/// </summary>
		public List<UIItemDisplayListInfo> m_DeckOopartsList = new List<UIItemDisplayListInfo>();
		/// <summary>
		/// Hero skill slot views: entry i stands for deck slot i+1. Each entry is read for three
		/// sprites, two labels, one texture and one event trigger.
		/// </summary>
		public List<UIItemDisplayListInfo> m_DeckHeroSkillList = new List<UIItemDisplayListInfo>();

		/// <summary>
		/// Popup-owned copy made in CreateContents; OnOopartsChangeClick reads its m_OpartIdx and
		/// m_UserOpartIdx, so an oopart click needs the intent to have supplied it.
		/// </summary>
		private DataUI_Ooparts m_DataUI_Ooparts;			// 덱 아이템
        /// <summary>
        /// Popup-owned copy made in CreateContents; its m_UserHeroIdx is the hero sent by both
        /// hero-use requests.
        /// </summary>
        private DataUI_HeroSkill m_DataUI_HeroSkill;		// 덱 히어로

        /// <summary>
        /// The UIUserData of the slot clicked last, holding that slot's 1-based m_Tag.
        /// </summary>
        private UIUserData m_UiUserData;					
		/// <summary>
		/// Deck inventory slots in inventory order; OnHeroChangeClick reads them at DeckIdx - 1.
		/// </summary>
		private List<CUserDeck> m_UserDeckList;				

		/// <summary>
		/// Set only by a successful equip response; DestroyContents reports it as
		/// return_wear_ooparts.
		/// </summary>
		private bool m_IsCheckOopartsWear;					
		/// <summary>
		/// Set only by a successful hero-use response; DestroyContents reports it as
		/// return_wear_hero_skill.
		/// </summary>
		private bool m_IsCheckHeroSkillWear;				
        private GameObject tutorialData;					
        /// <summary>
        /// Slot whose UIUserData tag chooses the target slot in OnTutorialHeroChangeClick.
        /// </summary>
        private GameObject tutorialSlot;					

		/// <summary>
		/// Sets the lobby top menu's depth to two below this popup's panel depth, so under NGUI
		/// draw order the menu renders behind the popup.
		/// </summary>
		private				 void		Start()						
		{
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth( RootView.GetComponent<UIPanel>().depth - 2 );	
		}

        public void OnClickCharacterMenuBlockPopupClose()
        {
            // Removes this view controller; every close path in this class, including the back key
            // and locked-slot taps, goes through here.
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }

        /// <summary>
        /// Always marks the result as coming from this popup. For each kind, it reports whether a
        /// wear succeeded; when one did not, it hands back this popup's copy of the pending item,
        /// which is null if the intent never supplied one.
        /// </summary>
        public override		void		DestroyContents()
        {
            Dictionary<string, object> intent = new Dictionary<string, object>();
            intent.Add("wear_block_popup", true);

            if (m_IsCheckOopartsWear == true)
            {
                intent.Add("return_wear_ooparts", true);
            }
            else
            {
                intent.Add("return_wear_ooparts", false);
                intent.Add("data_ui_ooparts", m_DataUI_Ooparts);
            }

            if (m_IsCheckHeroSkillWear == true)
            {
                intent.Add("return_wear_hero_skill", true);
            }
            else
            {
                intent.Add("return_wear_hero_skill", false);
                intent.Add("data_ui_heroskill", m_DataUI_HeroSkill);
            }

            IntentReturn = intent;
        }

        /// <summary>
        /// Everything except AllowBackKey happens only while Intent is set. With no intent, no
        /// slots are drawn and no clicks are bound.
        /// </summary>
        public		override	void		CreateContents()
		{
			if( Intent != null )
			{
                // Slots must be drawn first: the wear steps below read each slot's open-level
                // label to tell open slots from locked ones.
                SetUserDeck();

                // If the intent holds both change keys, this oopart block runs first. The hero
                // block then calls ResetOopartsWidget, which clears these bindings, so only the
                // hero slots stay clickable.
                if( Intent.ContainsKey( "data_ui_ooparts_change" ) == true )
                {
                    DataUI_Ooparts dataUiOoparts = (DataUI_Ooparts)Intent[ "data_ui_ooparts_change" ];

                    if( dataUiOoparts != null )
                    {
                        // Copies field by field into a new object, so later reads and the value
                        // handed back in DestroyContents use the popup's own instance.
                        m_DataUI_Ooparts						= new DataUI_Ooparts();
                        m_DataUI_Ooparts.m_SlotIdx				= dataUiOoparts.m_SlotIdx;
                        m_DataUI_Ooparts.m_UserOpartIdx			= dataUiOoparts.m_UserOpartIdx;
                        m_DataUI_Ooparts.m_OpartIdx				= dataUiOoparts.m_OpartIdx;
                        m_DataUI_Ooparts.m_Used					= dataUiOoparts.m_Used;
                        m_DataUI_Ooparts.m_Level				= dataUiOoparts.m_Level;
                        m_DataUI_Ooparts.m_Type					= dataUiOoparts.m_Type;

                        SetOopartsWear();
                        // Disables the hero skill widgets and clears their clicks, so only oopart
                        // slots respond while an oopart is being placed.
                        ResetHeroSkillWidget();
                    }
                }

                if( Intent.ContainsKey( "data_ui_hero_skill_change" ) == true )
                {
                    DataUI_HeroSkill dataUiHeroSkill = (DataUI_HeroSkill)Intent[ "data_ui_hero_skill_change" ];

                    if( dataUiHeroSkill != null )
                    {
                        m_DataUI_HeroSkill						= new DataUI_HeroSkill();
                        m_DataUI_HeroSkill.m_SlotIdx			= dataUiHeroSkill.m_SlotIdx;
                        m_DataUI_HeroSkill.m_UserHeroIdx		= dataUiHeroSkill.m_UserHeroIdx;
                        m_DataUI_HeroSkill.m_ResIdx				= dataUiHeroSkill.m_ResIdx;
                        m_DataUI_HeroSkill.m_Used				= dataUiHeroSkill.m_Used;
                        m_DataUI_HeroSkill.m_HeroIdx			= dataUiHeroSkill.m_HeroIdx;
                        m_DataUI_HeroSkill.m_PieceCnt			= dataUiHeroSkill.m_PieceCnt;

                        SetHeroSkillWear();
                        // Disables the oopart widgets and clears their clicks, so only hero slots
                        // respond while a hero skill is being placed.
                        ResetOopartsWidget();
                    }
                }

                // Clearing the intent means a later CreateContents call skips redrawing and
                // rebinding.
                Intent = null;
			}

            AllowBackKey = true;
		}

        /// <summary>
        /// Loads the deck inventory, reads the current deck's character card, oopart list and hero
        /// list, then redraws both slot rows for that card's index and level.
        /// </summary>
        private void SetUserDeck()
        {
            DeckInventory deck = SingletonGO<UserAccount>.Instance.m_DeckInventory;
            // Casts each inventory slot to CUserDeck; the list keeps inventory order, which
            // OnHeroChangeClick relies on.
            m_UserDeckList = deck.Slot.ConvertAll(item => (CUserDeck)item);

            CUserDeck userDeck      = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
            UserCharCard userChar   = userDeck.UserChar;
            int userCharIdx         = userChar.UserCharIdx;
            int used                = userChar.Used;
            int level               = userChar.Level;
            int charIdx             = userChar.CharIdx;
            Oopart[] userOparts     = userDeck.UserOparts;
            CharHero[] userHeros    = userDeck.UserHeros;

            // With this setting, the fourth oopart slot and the third hero slot are hidden, so the
            // lists must hold at least four and three entries.
            if (AppSettings.Instance.HideSlotSS == true)
            {
                m_DeckOopartsList[3].gameObject.SetActive(false);
                m_DeckHeroSkillList[2].gameObject.SetActive(false);
            }

            SetDeckOoparts(userOparts, charIdx, level);
            SetDeckHero(userHeros, charIdx, level);
        }

		/// <summary>
		/// For each oopart slot, the method resets the widgets to a locked default and shows the
		/// oopart equipped in that slot. It then uses the grade's slot table and the card level to
		/// decide between the locked, empty-open and equipped looks. It returns without drawing if
		/// any of the three table lookups fails.
		/// </summary>
		private void SetDeckOoparts( Oopart[] charOopartList, int charCardIdx, int charCardLevel )
		{
			CCharCardInfo cCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx( charCardIdx, true );

			if( cCharCardInfo == null ) return;

			CCharInfo cCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx( cCharCardInfo.ResIdx );
			if( cCharInfo == null ) return;

			CCharSlotInfo cCharSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade( cCharCardInfo.Grade );
			if( cCharSlotInfo == null ) return;

			// One required level per slot, indexed like m_DeckOopartsList; -1 marks a slot that
			// this grade never opens.
			int[] openGradeSlot = cCharSlotInfo.OopartsSlot;

			for( int deckOopart = 0; deckOopart < m_DeckOopartsList.Count; ++deckOopart )
			{
				bool isBreak = false;

				UIEventTrigger eventTrigger	= m_DeckOopartsList[deckOopart].EventTriggerList[0];
				// Drops any click handlers from an earlier draw; only SetOopartsWear adds them
				// back.
				eventTrigger.onClick.Clear();

				UISprite backGroundSprite	= m_DeckOopartsList[deckOopart].SpriteList[0];
				UISprite lockSprite			= m_DeckOopartsList[deckOopart].SpriteList[1];
				UISprite plusSprite			= m_DeckOopartsList[deckOopart].SpriteList[2];
				UITexture texture			= m_DeckOopartsList[deckOopart].TextureList[0];
				UISprite gradeBorderSprite	= m_DeckOopartsList[deckOopart].SpriteList[3];
				UILabel enhanceLabel		= m_DeckOopartsList[deckOopart].LabelList[0];
				UISprite unUseSprite		= m_DeckOopartsList[deckOopart].SpriteList[4];
				UILabel openLevelLabel		= m_DeckOopartsList[deckOopart].LabelList[2];
				UISprite challengPageSprite = m_DeckOopartsList[deckOopart].SpriteList[6];
			
				UILabel tutorialLabel		= m_DeckOopartsList[deckOopart].LabelList[1];

				// Base layering for the normal view; SetOopartsWear raises open slots to 11
				// through 16.
				backGroundSprite.depth		= 6;
				lockSprite.depth			= 7;
				plusSprite.depth			= 7;
				texture.depth				= 8;
				gradeBorderSprite.depth		= 9;
				enhanceLabel.depth			= 10;
				unUseSprite.depth			= 11;
				openLevelLabel.depth		= 13;
                tutorialLabel.text          = SingletonGO<StrMGR>.Instance.GetString((int)eUI_STR.UISTR_TUTORIAL_POS);

				// Deck slots are 1-based, so list entry 0 matches oopart SlotIdx 1.
				int tag = deckOopart + 1;
				UIUserData uiUserData   = m_DeckOopartsList[deckOopart].UserData;
				uiUserData.m_Tag        = tag;

				texture.mainTexture		= null;

				lockSprite.gameObject.SetActive( true );
				plusSprite.gameObject.SetActive( false );
				texture.gameObject.SetActive( false );
				gradeBorderSprite.gameObject.SetActive( false );
				enhanceLabel.gameObject.SetActive( false );
				unUseSprite.gameObject.SetActive( false );
				openLevelLabel.gameObject.SetActive( false );
                tutorialLabel.gameObject.SetActive(false);
				challengPageSprite.gameObject.SetActive( false );


				// The unlock text is built only while the label is empty, so a redraw keeps the
				// first text.
				if( string.IsNullOrEmpty( openLevelLabel.text ) == true )
				{
					string shortFormText		= string.Format( SingletonGO<StrMGR>.Instance.GetString( (int)eUI_STR.UISTR_OPEN_GRADE ), SingletonGO<TableMGR>.Instance.CharacterGradeConverter( deckOopart + 2 ) );
					// Required level is 1 for the first slot and index times 5 for the others; for
					// example, index 2 shows grade converter of 4 and level 10.
					string shortLevelFormText	= string.Format( SingletonGO<StrMGR>.Instance.GetString( (int)eUI_STR.UISTR_OPEN_LEVEL ), deckOopart == 0 ? 1 : deckOopart * 5 );
					openLevelLabel.text			= string.Format( "{0}\n{1}", shortFormText, shortLevelFormText );
				}

				for( int userOopart = 0; userOopart < charOopartList.Length; ++userOopart)
				{
					int slotIdx     = charOopartList[userOopart].SlotIdx;
					int userOpartIdx= charOopartList[userOopart].UserOpartIdx;
					int opartIdx    = charOopartList[userOopart].OpartIdx;
					int used        = charOopartList[userOopart].Used;
					int level       = charOopartList[userOopart].Level;

					// Only the first oopart whose SlotIdx equals this slot's tag is shown, because
					// the inner loop breaks after it.
					if( slotIdx == tag )
					{
						CCharOopartsInfo cCharOopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx( opartIdx, true );
						if( cCharOopartsInfo != null )
						{
							CCharOopartsResourceInfo cCharOopartsResourceInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx( cCharOopartsInfo.ResIdx );
							if( cCharOopartsResourceInfo != null )
							{
								// If the resource row is missing, the texture stays null, which
								// the locked-slot check below reads as no icon.
								texture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>( cCharOopartsResourceInfo.IconSpriteName );
							}

							CCharOopartsGrowupInfo cCharOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade( cCharOopartsInfo.grade );

							// An oopart at or past its grade's max enhance gets the grade colour
							// on its enhance label; for example, MaxEnhance 10 with level 10 is
							// coloured. A null growup row leaves the colour unchanged.
							if( cCharOopartsGrowupInfo != null && cCharOopartsGrowupInfo.MaxEnhance <= level )
							{
								enhanceLabel.color = ComUtils.OopartsGradeColorConverter( cCharOopartsInfo.grade );
							}

							// Sprite names end in the lowercased grade string, so the atlas needs
							// names such as oopart_grade_ followed by each grade.
							gradeBorderSprite.spriteName			= "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cCharOopartsInfo.grade ).ToLower();
							backGroundSprite.spriteName				= "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cCharOopartsInfo.grade ).ToLower();
							plusSprite.spriteName					= "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter( cCharOopartsInfo.grade ).ToLower();

							if( cCharOopartsInfo.Type == H_OOPARTS_TYPE.TYPE_LIMIT )	//! 도전
							{
								challengPageSprite.gameObject.SetActive( true );
							}
						}

						enhanceLabel.text = string.Empty;

						// Level 0 shows no enhance text; level 3 shows "+3".
						if( level > 0 )
						{
							enhanceLabel.text = ( "+" + level.ToString() );
						}

						// Records that an oopart fills this slot, so the empty-open branch below
						// is skipped.
						isBreak = true;

						lockSprite.gameObject.SetActive( false );
						plusSprite.gameObject.SetActive( true );
						texture.gameObject.SetActive( true );
						gradeBorderSprite.gameObject.SetActive( true );
						enhanceLabel.gameObject.SetActive( true );
						unUseSprite.gameObject.SetActive( false );
						openLevelLabel.gameObject.SetActive( false );

						DataUI_Ooparts dataOoparts = new DataUI_Ooparts();
						dataOoparts.m_SlotIdx		= slotIdx;
						dataOoparts.m_Used			= used;
						dataOoparts.m_UserOpartIdx	= userOpartIdx;
						dataOoparts.m_OpartIdx		= opartIdx;
						dataOoparts.m_Level			= level;
						dataOoparts.m_IsCheckChange = false;

						// Stores the equipped oopart on the slot under data_ooparts.
						uiUserData.SetValue( "data_ooparts",dataOoparts );
						break;
					}
				}

				int openGradeLevel = openGradeSlot[deckOopart];
				// A locked slot shows its unlock text. If an icon was loaded, the slot shows the
				// plus frame over it; otherwise it shows the lock.
				if( openGradeLevel == -1 || openGradeLevel > charCardLevel )
				{
					openLevelLabel.gameObject.SetActive( true );

					if( texture.mainTexture != null )
					{
						lockSprite.gameObject.SetActive( false );
						plusSprite.gameObject.SetActive( true );
					}
					else
					{
						lockSprite.gameObject.SetActive( true );
						plusSprite.gameObject.SetActive( false );
					}
				}
				else if( isBreak == false && openGradeLevel <= charCardLevel && isBreak == false )
				{
					lockSprite.gameObject.SetActive( true );
					plusSprite.gameObject.SetActive( false );

					texture.gameObject.SetActive( false );
					gradeBorderSprite.gameObject.SetActive( false );
					enhanceLabel.gameObject.SetActive( false );
					unUseSprite.gameObject.SetActive( true );

					openLevelLabel.gameObject.SetActive( false );
				}
			}
		}

		/// <summary>
		/// Hero slot counterpart of SetDeckOoparts. It uses the HeroSlot table, draws an empty
		/// background by default, and shows a lock background, plus sprite or star and icon
		/// according to unlock state and what is equipped.
		/// </summary>
		private void SetDeckHero(CharHero[] charHeroList, int charCardIdx, int charCardLevel)
		{
			CCharCardInfo cCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx( charCardIdx, true );
			if( cCharCardInfo == null ) return;

			CCharInfo cCharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx( cCharCardInfo.ResIdx );
			if( cCharInfo == null ) return;

			CCharSlotInfo cCharSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade( cCharCardInfo.Grade );
			if( cCharSlotInfo == null ) return;

			// One required level per hero slot, indexed like m_DeckHeroSkillList; -1 marks a slot
			// that is never opened.
			int[] openGradeSlot					= cCharSlotInfo.HeroSlot;

			for( int deckHeroSkill = 0; deckHeroSkill < m_DeckHeroSkillList.Count; ++deckHeroSkill )
			{
				bool isSetSkillL83 = false;

				UIEventTrigger eventTrigger	= m_DeckHeroSkillList[deckHeroSkill].EventTriggerList[0];
				eventTrigger.onClick.Clear();

				UISprite backGroundSprite	= m_DeckHeroSkillList[deckHeroSkill].SpriteList[0];
				UITexture texture			= m_DeckHeroSkillList[deckHeroSkill].TextureList[0];
				UISprite starSprite			= m_DeckHeroSkillList[deckHeroSkill].SpriteList[1];
				UISprite plusSprite			= m_DeckHeroSkillList[deckHeroSkill].SpriteList[2];
				UILabel openLabel			= m_DeckHeroSkillList[deckHeroSkill].LabelList[1];

				UILabel tutorialLabel		= m_DeckHeroSkillList[deckHeroSkill].LabelList[0];
				tutorialLabel.text			= SingletonGO<StrMGR>.Instance.GetString( (int)eUI_STR.UISTR_TUTORIAL_HERO );

				backGroundSprite.depth		= 6;
				texture.depth				= 7;
				starSprite.depth			= 8;
				plusSprite.depth			= 9;
				openLabel.depth				= 10;

				int tag = deckHeroSkill + 1;
				UIUserData uiUserData   = m_DeckHeroSkillList[deckHeroSkill].UserData;
				uiUserData.m_Tag        = tag;

				texture.mainTexture = null;
				// Default background for every slot; it is replaced below only when the slot is
				// locked.
				backGroundSprite.spriteName = "img_character_heroskill_empty";

				starSprite.gameObject.SetActive( false );
				texture.gameObject.SetActive( false );
				plusSprite.gameObject.SetActive( false );
				openLabel.gameObject.SetActive( false );
				tutorialLabel.gameObject.SetActive( false );

				if( string.IsNullOrEmpty( openLabel.text ) == true )
				{
					// Grade text starts at converter value 3 for the first hero slot.
					string shortFormText		= string.Format( SingletonGO<StrMGR>.Instance.GetString( (int)eUI_STR.UISTR_OPEN_GRADE ), SingletonGO<TableMGR>.Instance.CharacterGradeConverter( deckHeroSkill + 3 ) );
					int openLabelLevel			= 0;
					// Unlock levels are 1, 15 and 25 for the first three slots; any further slot
					// would show level 0.
					switch( deckHeroSkill )
					{
						case 0: openLabelLevel = 1; 	break;
						case 1:	openLabelLevel = 15; 	break;
						case 2:	openLabelLevel = 25; 	break;
					}

					string shortLevelFormText	= string.Format( SingletonGO<StrMGR>.Instance.GetString( (int)eUI_STR.UISTR_OPEN_LEVEL ), openLabelLevel );
					openLabel.text				= string.Format( "{0}\n{1}", shortFormText, shortLevelFormText );
				}

				for( int userHero = 0; userHero < charHeroList.Length; ++userHero )
				{
					int slotIdx     = charHeroList[userHero].SlotIdx;
					int userHeroIdx = charHeroList[userHero].UserHeroIdx;
					int resIdx      = charHeroList[userHero].ResIdx;
					int used        = charHeroList[userHero].Used;
					int heroIdx     = charHeroList[userHero].HeroIdx;
					int pieceCount  = charHeroList[userHero].PieceCnt;

					// Matches hero SlotIdx to the 1-based slot tag and shows only the first match.
					if( slotIdx == tag )
					{
						CCharHeroInfo cCharHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx( charHeroList[userHero].HeroIdx, true );
						if( cCharHeroInfo != null )
						{
							// Star art is chosen by star count, so 3 stars gives
							// img_heroskill_star_3.
							starSprite.spriteName = "img_heroskill_star_" + cCharHeroInfo.Stars.ToString();

							CResCharHeroInfo cResCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx( cCharHeroInfo.charResIdx );
							if( cResCharHeroInfo != null )
							{
								// The icon name is the table's skill icon name plus "_n".
								texture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>( cResCharHeroInfo.SkillIconSpriteName + "_n" );
							}
						}

						// Marks the slot as filled, so the empty-open branch below does not show
						// the plus sprite.
						isSetSkillL83 = true;
						starSprite.gameObject.SetActive( true );
						texture.gameObject.SetActive( true );
						openLabel.gameObject.SetActive( false );
						plusSprite.gameObject.SetActive( false );

						UIUserData iuUserData           = m_DeckHeroSkillList[deckHeroSkill].UserData;
						DataUI_HeroSkill dataHeroSkill  = new DataUI_HeroSkill();
						dataHeroSkill.m_SlotIdx         = slotIdx;
						dataHeroSkill.m_UserHeroIdx     = userHeroIdx;
						dataHeroSkill.m_ResIdx          = resIdx;
						dataHeroSkill.m_Used            = used;
						dataHeroSkill.m_HeroIdx         = heroIdx;
						dataHeroSkill.m_PieceCnt        = pieceCount;
						// Stores the equipped hero on the slot under data_heroSkill.
						iuUserData.SetValue("data_heroSkill", dataHeroSkill);
						break;
					}
				}

				int openGradeLevel = openGradeSlot[deckHeroSkill];
				// Locked slots show the lock background and unlock text; open empty slots show the
				// plus sprite; open filled slots keep the star and icon.
				if( openGradeLevel == -1 || openGradeLevel > charCardLevel )
				{
					backGroundSprite.spriteName = "img_character_heroskill_lock";
					openLabel.gameObject.SetActive( true );
				}
				else if (isSetSkillL83 == false && openGradeLevel <= charCardLevel)
				{
					texture.gameObject.SetActive( false );
					plusSprite.gameObject.SetActive( true );
					openLabel.gameObject.SetActive( false );
				}
			}
		}

		/// <summary>
		/// Binds each oopart slot for a placement choice. Open slots are those whose unlock label
		/// is inactive; they are raised in depth, show the tutorial label and call
		/// OnOopartsChangeClick with the slot's UIUserData. Locked slots close the popup when
		/// tapped.
		/// </summary>
		private void SetOopartsWear()
		{
			for( int deckOopart = 0; deckOopart < m_DeckOopartsList.Count; ++deckOopart )
			{
				UISprite backGroundSprite	= m_DeckOopartsList[deckOopart].SpriteList[0];
				UISprite lockSprite			= m_DeckOopartsList[deckOopart].SpriteList[1];
				UISprite plusSprite			= m_DeckOopartsList[deckOopart].SpriteList[2];
				UITexture texture			= m_DeckOopartsList[deckOopart].TextureList[0];
				UISprite gradeBorderSprite	= m_DeckOopartsList[deckOopart].SpriteList[3];
				UILabel enhanceLabel		= m_DeckOopartsList[deckOopart].LabelList[0];
				UISprite unUseSprite		= m_DeckOopartsList[deckOopart].SpriteList[4];
				UILabel openLevelLabel		= m_DeckOopartsList[deckOopart].LabelList[2];

				UIEventTrigger eventTrigger	= m_DeckOopartsList[deckOopart].EventTriggerList[0];
				eventTrigger.onClick.Clear();

				if( openLevelLabel.gameObject.activeInHierarchy == false )
				{
					backGroundSprite.depth		= 11;
					lockSprite.depth			= 12;
					plusSprite.depth			= 12;
					texture.depth				= 13;
					gradeBorderSprite.depth		= 14;
					enhanceLabel.depth			= 15;
					unUseSprite.depth			= 16;

					UILabel tutorialLabel = m_DeckOopartsList[deckOopart].LabelList[1];
					tutorialLabel.gameObject.SetActive( true );

					// NGUI resolves the method by name on this object, and setting parameters[0]
					// supplies the slot's UIUserData as its argument.
					EventDelegate oopartsChangeDelegate			= new EventDelegate( this, "OnOopartsChangeClick" );
					EventDelegate.Parameter oopartsParameter	= new EventDelegate.Parameter();
					oopartsParameter.obj						= m_DeckOopartsList[deckOopart].UserData;
					oopartsParameter.expectedType				= typeof( UIUserData );

					oopartsChangeDelegate.parameters[0]			= oopartsParameter;
					// Second handler on the same click, with the slot's transform as its argument.
					EventDelegate tweenScaleDelegate			= new EventDelegate( this,"ButtonTweenScale" );
					EventDelegate.Parameter transformParameter	= new EventDelegate.Parameter();
					transformParameter.obj						= m_DeckOopartsList[deckOopart].transform;
					transformParameter.expectedType				= typeof( Transform );

					tweenScaleDelegate.parameters[0]			= transformParameter;

					eventTrigger.onClick.Clear();
					eventTrigger.onClick.Add( oopartsChangeDelegate );
					eventTrigger.onClick.Add( tweenScaleDelegate );
				}
				else
				{
					// Tapping a locked slot closes the popup without any request.
					EventDelegate.Add( eventTrigger.onClick, new EventDelegate.Callback( OnClickCharacterMenuBlockPopupClose ) );
				}
			}
		}

		public void OnTutorialOpartsChangeClick()
		{
		}

        /// <summary>
        /// Picks the target slot for the pending oopart. It scans the current deck for the first
        /// equipped oopart of the same table Kind. If none is found, or it sits in the clicked
        /// slot, the request goes straight to the clicked slot; otherwise the player is asked
        /// first.
        /// </summary>
        public void OnOopartsChangeClick(UIUserData uiUserData)
        {
            CUserDeck cUserDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
            m_UiUserData = uiUserData;

            Oopart[] oparts = cUserDeck.UserOparts;
            // Table row of the pending oopart; its Kind is compared with each equipped oopart's
            // Kind below.
            var InUseOpartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(m_DataUI_Ooparts.m_OpartIdx, true);

            DataUI_Ooparts data = m_UiUserData.GetValue("data_ooparts") as DataUI_Ooparts;
            if (m_UiUserData != null)
            {
                int DeckTag = 0;
                int LocalizationIdx = 0;

                foreach (var item in oparts)
                {
                    var info = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(item.OpartIdx, true);
                    // DeckTag stays 0 when no equipped oopart shares the Kind, and LocalizationIdx
                    // then stays 0.
                    if (InUseOpartInfo.Kind == info.Kind)
                    {
                        DeckTag = item.SlotIdx;
                        LocalizationIdx = info.NameStrIdx;
                        break;
                    }
                }

                int userOpartIdx = m_DataUI_Ooparts.m_UserOpartIdx;
                int deckIdx = cUserDeck.DeckIdx;
                int OpartSlot = 0;

                // For example, if the same Kind sits in slot 2 and slot 2 is clicked, the equip
                // goes to slot 2 at once. If slot 3 is clicked, the confirmation is shown instead.
                if (DeckTag == 0 || DeckTag == m_UiUserData.m_Tag)
                {
                    OpartSlot = m_UiUserData.m_Tag;

                    WebRequest.UserOpartsEquip(userOpartIdx, deckIdx, OpartSlot, ResponseUserOpartsEquip);
                }
                else
                {

                    UI_CommonPopup.DelOk OkCallback = () =>
                    {
                        // Confirming sends the oopart to the slot that already holds that Kind,
                        // not to the clicked slot.
                        OpartSlot = DeckTag;
                        WebRequest.UserOpartsEquip(userOpartIdx, deckIdx, OpartSlot, ResponseUserOpartsEquip);
                    };

                    UI_CommonPopup.DelCancel CancelCallback = () =>
                    {
                        // Declining closes the popup without a request, so the oopart wear flag
                        // stays false.
                        OnClickCharacterMenuBlockPopupClose();
                    };

                    // The message names the equipped oopart of the same Kind through its name
                    // string index.
                    SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut(string.Empty,
                                                                           string.Format(SingletonGO<StrMGR>.Instance.GetString((int)eUI_STR.UISTR_OOPARTS_SAME_DEC), SingletonGO<StrMGR>.Instance.GetString(LocalizationIdx)),
                                                                           OkCallback,
                                                                           CancelCallback,
                                                                           null,
                                                                           null,
                                                                           null,
                                                                           SingletonGO<StrMGR>.Instance.GetString((int)eUI_STR.UISTR_AGREEMENT),
                                                                           string.Empty
                                                                           );
                }
            }
        }

        /// <summary>
        /// The popup closes on both outcomes, but only success sets the flag. DestroyContents
        /// therefore reports return_wear_ooparts as true only after a confirmed equip.
        /// </summary>
        private void ResponseUserOpartsEquip(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                m_IsCheckOopartsWear = true;
                OnClickCharacterMenuBlockPopupClose();
            }
            else
            {
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
            }
        }

        /// <summary>
        /// Turns off the UIWidget on every oopart slot and clears its click list, leaving those
        /// slots inert.
        /// </summary>
        private void ResetOopartsWidget()
        {
            for (int deckHeroSkill = 0; deckHeroSkill < m_DeckOopartsList.Count; ++deckHeroSkill)
            {
                UIWidget widget = m_DeckOopartsList[deckHeroSkill].GetComponent<UIWidget>();
                widget.enabled = false;

                UIEventTrigger eventTrigger = m_DeckOopartsList[deckHeroSkill].EventTriggerList[0];
                eventTrigger.onClick.Clear();
            }
        }

        /// <summary>
        /// Same as ResetOopartsWidget for hero slots, except that it reads the UIEventTrigger with
        /// GetComponent on the slot object.
        /// </summary>
        private void ResetHeroSkillWidget()
        {
            for (int deckHeroSkill = 0; deckHeroSkill < m_DeckHeroSkillList.Count; ++deckHeroSkill)
            {
                UIWidget widget = m_DeckHeroSkillList[deckHeroSkill].GetComponent<UIWidget>();
                widget.enabled = false;

                UIEventTrigger eventTrigger = m_DeckHeroSkillList[deckHeroSkill].GetComponent<UIEventTrigger>();
                eventTrigger.onClick.Clear();
            }
        }

		/// <summary>
		/// Hero counterpart of SetOopartsWear: open slots, whose unlock label is inactive, are
		/// raised in depth and call OnHeroChangeClick with the slot's UIUserData. Locked slots
		/// close the popup when tapped.
		/// </summary>
		private void SetHeroSkillWear()
		{
			for( int deckHeroSkill = 0; deckHeroSkill < m_DeckHeroSkillList.Count; ++deckHeroSkill )
			{
				UISprite backGroundSprite	= m_DeckHeroSkillList[deckHeroSkill].SpriteList[0];
				UITexture texture			= m_DeckHeroSkillList[deckHeroSkill].TextureList[0];
				UISprite starSprite			= m_DeckHeroSkillList[deckHeroSkill].SpriteList[1];
				UISprite plusSprite			= m_DeckHeroSkillList[deckHeroSkill].SpriteList[2];
				UILabel openLabel			= m_DeckHeroSkillList[deckHeroSkill].LabelList[1];

				UIEventTrigger eventTrigger	= m_DeckHeroSkillList[deckHeroSkill].EventTriggerList[0];
				eventTrigger.onClick.Clear();

				if( openLabel.gameObject.activeInHierarchy == false )
				{
					backGroundSprite.depth	= 12;
					texture.depth			= 13;
					starSprite.depth		= 14;
					plusSprite.depth		= 15;

					UILabel tutorialLabel = m_DeckHeroSkillList[deckHeroSkill].LabelList[0];
					tutorialLabel.gameObject.SetActive( true );

					// Resolved by name on this object; parameters[0] passes the slot's UIUserData.
					EventDelegate heroSkillChangeDelegate		= new EventDelegate( this, "OnHeroChangeClick" );
					EventDelegate.Parameter heroSkillParameter	= new EventDelegate.Parameter();
					heroSkillParameter.obj						= m_DeckHeroSkillList[deckHeroSkill].UserData;
					heroSkillParameter.expectedType				= typeof( UIUserData );

					heroSkillChangeDelegate.parameters[0]		= heroSkillParameter;
					EventDelegate tweenScaleDelegate			= new EventDelegate( this, "ButtonTweenScale" );
					EventDelegate.Parameter transformParameter	= new EventDelegate.Parameter();
					transformParameter.obj						= m_DeckHeroSkillList[deckHeroSkill].transform;
					transformParameter.expectedType				= typeof( Transform );

					tweenScaleDelegate.parameters[0]			= transformParameter;

					eventTrigger.onClick.Add( heroSkillChangeDelegate );
					eventTrigger.onClick.Add( tweenScaleDelegate );
				}
				else
				{
					EventDelegate.Add(eventTrigger.onClick, new EventDelegate.Callback(OnClickCharacterMenuBlockPopupClose));
				}
			}
		}

		/// <summary>
		/// Tutorial path that sends the pending hero to the slot tagged on tutorialSlot. It runs
		/// the normal response handling first and then reports the success flag to the callback.
		/// </summary>
		public void OnTutorialHeroChangeClick( UnityEngine.Events.UnityAction<bool> callback )
		{
			UIUserData uiUserData = tutorialSlot.GetComponent<UIUserData>();

			WebRequest.UserHeroUse(
				m_DataUI_HeroSkill.m_UserHeroIdx, 
				SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx, 
				uiUserData.m_Tag, 
			    (response) =>
			    {
					ResponseUserHeroUse( response );
					callback( response.Success );
			    } );

			return;
		}

        /// <summary>
        /// Sends the pending hero to the clicked slot for the current deck; both branches send the
        /// same request.
        /// </summary>
        public void OnHeroChangeClick(UIUserData uIUserData)
        {
            m_UiUserData = uIUserData;
            if (m_UiUserData != null)
            {
                int currentDeckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
                int userHeroIdx = m_DataUI_HeroSkill.m_UserHeroIdx;
                // DeckIdx is 1-based against the inventory list, so DeckIdx 1 reads entry 0.
                CharHero[] charHeroList = m_UserDeckList[currentDeckIdx - 1].UserHeros;

                if (charHeroList != null && charHeroList.Length > 0)
                {
                    int deckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
                    int decTag = m_UiUserData.m_Tag;

                    WebRequest.UserHeroUse(
						userHeroIdx, 
						deckIdx, 
						decTag, 
						ResponseUserHeroUse );

                }
                else
                {
                    int deckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
                    int decTag = m_UiUserData.m_Tag;

					WebRequest.UserHeroUse(
						userHeroIdx, 
						deckIdx, 
						decTag, 
						ResponseUserHeroUse );

                }
            }
        }

        /// <summary>
        /// On failure nothing changes and the popup stays open, so the player can pick again or
        /// close it.
        /// </summary>
        private void ResponseUserHeroUse(WebResponse.ResponseData response)
        {
            if (response.Success == true)
            {
                m_IsCheckHeroSkillWear = true;
                OnClickCharacterMenuBlockPopupClose();
            }
        }

        /// <summary>
        /// The back key, allowed once CreateContents runs, closes the popup the same way as the
        /// close button.
        /// </summary>
        protected override void BackButton()
        {
            OnClickCharacterMenuBlockPopupClose();
        }

    }
}
