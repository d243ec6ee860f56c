/*
 * Shows the player's current PvP deck in a lobby popup: the equipped character as a 3D model drawn
 * to a render texture, its oopart and hero skill slots, and toggles to switch between decks. The
 * view manager calls CreateContents, which runs SetPvpCharacterDeck, then SetDeckToggle, then
 * SetUserDeck, and that fills SetDeckOoparts and SetDeckHero. A deck toggle sends a server
 * request, and a successful reply runs the same chain again. Each slot widget stores its 1-based
 * slot number in UIUserData, and the tip and lock handlers read it back to find their widget.
 * Closing hands a dictionary to the parent in DestroyContents, and an ability detail view can open
 * over the popup, hiding the model until it returns.
 */
using static dalmeTra.BlueMarbleM.Client.Global;

using System.Collections.Generic;

using UnityEngine;

using UnityHelper;


namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class LobbyUI_PvpMenu_Character_Deck_Info_Popup : ViewController
	{


		#region 변수

		/// <summary>
		/// Deck toggles in on-screen order. SetUserDeck tags each toggle's UIUserData with the
		/// DeckIdx of the deck at the same position after sorting, and OnClickToggleDeck reads that
		/// tag back to ask for the switch.
		/// </summary>
		public List<UIToggle> m_RootToggleDeckList = new List<UIToggle>();
		/// <summary>
		/// Big and small labels of the three toggles. Start writes the digits 1 to 3 into both
		/// sets.
		/// </summary>
		public UILabel m_ToggleDeck1BigLabel;
		public UILabel m_ToggleDeck2BigLabel;
		public UILabel m_ToggleDeck3BigLabel;

		public UILabel m_ToggleDeck1SmallLabel;
		public UILabel m_ToggleDeck2SmallLabel;
		public UILabel m_ToggleDeck3SmallLabel;
		#endregion

		#region 텍스쳐 관련 변수

		#endregion

		#region 스프라이트(Image) 관련 변수

		#endregion

		[SerializeField]
		public GameObject m_DeckInfoRoot;
		[SerializeField]
		public GameObject m_3DModelRoot;

		public DeckInventory m_DeckInventory;

		/// <summary>
		/// Model created by SetUserDeck for the current deck's costume. Update turns it while a
		/// drag is flagged, and its Animation component is kept for
		/// OnClickPvpDeckCharacterAnimationChange.
		/// </summary>
		GameObject m_PvpDeckModel;
		Animation m_PvpDeckModelAnimation;
		[SerializeField]
		public GameObject m_DeckManage;

		/// <summary>
		/// Oopart slot widgets in slot order. Index i shows the deck oopart whose SlotIdx is i + 1.
		/// </summary>
		public List<UIItemDisplayListInfo> m_DeckOopartsList = new List<UIItemDisplayListInfo>();

		/// <summary>
		/// Hero skill slot widgets in slot order. Index i shows the deck hero whose SlotIdx is i +
		/// 1.
		/// </summary>
		public List<UIItemDisplayListInfo> m_DeckHeroSkillList = new List<UIItemDisplayListInfo>();

		/// <summary>
		/// Tip popups, indexed by slot tag minus one so each tip lines up with the slot at the same
		/// index. SetPvpCharacterDeck hides all of them before each rebuild.
		/// </summary>
		public List<UIItemDisplayListInfo> m_DeckOopartsTipList = new List<UIItemDisplayListInfo>();

		public List<UIItemDisplayListInfo> m_DeckHeroSkillTipList = new List<UIItemDisplayListInfo>();

		[SerializeField] 
		public GameObject m_closeBtn;

		[SerializeField]
		public RenderTexture m_RenderTexture;

		[SerializeField]
		public UISprite m_GradeSprite;
		[SerializeField]
		public UILabel m_LevelLabel;
		[SerializeField]
		public UILabel m_NameLabel;


		/// <summary>
		/// Decks from the account's inventory, cast to CUserDeck and sorted by DeckIdx ascending so
		/// list positions match toggle positions.
		/// </summary>
		private List<CUserDeck> m_UserDeckList;
		private List<Oopart> m_UserOopartsList;
		private List<CharHero> m_UserHeroSkillList;

		/// <summary>
		/// Set by whichever close handler removes the popup, then passed back in DestroyContents
		/// under return_character_menu_direct.
		/// </summary>
		bool m_IsCharacterDirect = false;
		/// <summary>
		/// True between the rotation press and release handlers. Update only turns the model while
		/// it is set.
		/// </summary>
		bool m_IsCheckCharacterRotation = false;

		/// <summary>
		/// Ability detail view opened by OnClickShowPvpCharacterDeckAbility. Once it is non-null, a
		/// successful deck change calls that method again so the detail follows the new deck.
		/// </summary>
		ViewController m_CurrentDeckAbility;

		/// <summary>
		/// Guards CreateContents so the deck UI is built only on the first call.
		/// CheckReturnCallBack also clears it when the detail view returns.
		/// </summary>
		bool m_IsCreatContent = true;

		#region 프리팹_내부에서 버튼Event_처리

		/// <summary>
		/// Return callback of the ability detail view. It blocks a later rebuild in CreateContents,
		/// clears Intent when a result dictionary arrives, and shows the model root that
		/// OnClickShowPvpCharacterDeckAbility hid.
		/// </summary>
		void CheckReturnCallBack(Dictionary<string, object> dic)
		{
			m_IsCreatContent = false;

			if (dic != null)
			{
				if (dic.ContainsKey("return_pvp_character_deck_ability_show_close"))
				{
					
				}

				Intent = null;
			}

			m_3DModelRoot.SetActive(true);
		}

		void Start()
		{
			m_ToggleDeck1BigLabel.text = "1";
			m_ToggleDeck2BigLabel.text = "2";
			m_ToggleDeck3BigLabel.text = "3";

			m_ToggleDeck1SmallLabel.text = "1";
			m_ToggleDeck2SmallLabel.text = "2";
			m_ToggleDeck3SmallLabel.text = "3";

			// Puts the lobby top menu two depth steps below this popup's panel so the popup draws
			// above it. The same call is repeated on resume and after the ability detail opens.
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}

		/// <summary>
		/// The back key uses the plain close path, so m_IsCharacterDirect stays false.
		/// </summary>
		protected override void BackButton()
		{
			OnClickPvpCharacterDeckClose();
		}

		/// <summary>
		/// Both close handlers remove this view through the manager and differ only in the flag,
		/// which DestroyContents then reports to the parent.
		/// </summary>
		public void OnClickPvpCharacterDeckClose()
		{
			m_IsCharacterDirect = false;
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}

		public void OnClickCharacterMenuDirect()
		{
			m_IsCharacterDirect = true;
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
		}

		#endregion

		/// <summary>
		/// Runs as the view is removed. It hands the parent a dictionary that marks the return from
		/// this popup and says whether the character menu should open directly, and it switches off
		/// the detail camera root that SetUserDeck switched on.
		/// </summary>
		public override void DestroyContents()
		{
			Dictionary<string, object> kDicTemp = new Dictionary<string, object>();

			kDicTemp.Add("return_pvp_character_deck", true);
			kDicTemp.Add("return_character_menu_direct", m_IsCharacterDirect);

			LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(false);

			IntentReturn = kDicTemp;
		}

		public override void OnResume()
		{
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}

		#region 뷰_콘트롤_매니저( ViewControllerMGR )_수행_함수
		//>뷰 콘트롤 매니저에 의해서, 객체가 Instantiate_생성후, 최초 한번 호출.(최초 생성시, 컨트롤 매니저에 의해서 수행.)
		public override void CreateContents()
		{
			// 프리팹 생성 시, 한번만 등록하도록 되어 있음.
			if (m_IsCreatContent == true)
			{
				// Clearing the guard first means any later call only re-enables the back key.
				// Rotation and direct-menu flags start from false on the first build.
				m_IsCreatContent = false;

				m_IsCharacterDirect = false;
				m_IsCheckCharacterRotation = false;

				// A friendly match opens the popup without deck management, so that button is
				// hidden.
				if ((Intent != null) && Intent.ContainsKey("FriendlyMatch"))
				{
					m_DeckManage.SetActive( false );
					// Centres the close button horizontally and keeps its height.
					m_closeBtn.transform.localPosition = new Vector2( 0, m_closeBtn.transform.localPosition.y );
				}

				SetPvpCharacterDeck();
			}

			// Set on every call, including calls that skip the build.
			AllowBackKey = true;
		}
		#endregion

		void SetPvpCharacterDeck()
		{
			// Closes any tip left open from an earlier deck before the slots are rebuilt.
			for (int i = 0; i < m_DeckHeroSkillTipList.Count; i++)
			{
				m_DeckHeroSkillTipList[i].gameObject.SetActive(false);
			}

			for (int i = 0; i < m_DeckOopartsTipList.Count; i++)
			{
				m_DeckOopartsTipList[i].gameObject.SetActive(false);
			}
			SetDeckToggle();
		}

		void SetDeckToggle()
		{
			// Only DeckIdx 1, 2 and 3 select a toggle, e.g. DeckIdx 2 selects the second one. Any
			// other value leaves every toggle as it was.
			int lastselect_deckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
			if (lastselect_deckIdx == 1)
			{
				m_RootToggleDeckList[0].value = true;
			}
			else if (lastselect_deckIdx == 2)
			{
				m_RootToggleDeckList[1].value = true;
			}
			else if (lastselect_deckIdx == 3)
			{
				m_RootToggleDeckList[2].value = true;
			}

			// Also reached from ResponseUserDeckUse, so the model and slots are rebuilt after each
			// successful deck switch.
			SetUserDeck();
		}

		void SetUserDeck()
		{
			DeckInventory userDeckInventory = SingletonGO<UserAccount>.Instance.m_DeckInventory;

			m_UserDeckList = userDeckInventory.Slot.ConvertAll<CUserDeck>(item =>
			{
				return (CUserDeck)item;
			});

			// Sorting lines decks up with toggles: an inventory order of 3, 1, 2 becomes 1, 2, 3,
			// so toggle i gets the i-th smallest index. Reading m_UserDeckList[i] for each toggle
			// expects at least as many decks as toggles.
			m_UserDeckList.Sort(SortDeckIdx);

			// 덱 순서와 토글 순서가 같으므로.
			for (int i = 0; i < m_RootToggleDeckList.Count; i++)
			{
				int deckIdx = m_UserDeckList[i].DeckIdx;
				UIUserData uiUserData = m_RootToggleDeckList[i].GetComponent<UIUserData>();
				uiUserData.m_Tag = deckIdx;
			}

			// The shown deck comes from UserInfo.CurDeck, not from the toggle state, so the view
			// follows the deck the account marks as in use.
			CUserDeck search = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
			int curDeckIdx = search.DeckIdx;

			UserCharCard userChar = search.UserChar;
			int userCharIdx = userChar.UserCharIdx;
			int used = userChar.Used;
			int level = userChar.Level;
			int charIdx = userChar.CharIdx;
			int costumeIdx = userChar.CostumeIdx;
			CharHero[] userHeroes = search.UserHeros;
			Oopart[] userOoparts = search.UserOparts;

			// If the card lookup fails, grade, name and model keep their earlier values, but the
			// level label and both slot rows below are still filled.
			CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx);
			if (charCardInfo != null)
			{
				m_GradeSprite.spriteName = "img_badge_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
				CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
				if (charInfo != null)
				{
					m_NameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
				}

				CCharCardInfo charCharInfo = SingletonGO<TableMGR>.Instance.CharCardInfoData.FindFromCardIndex(charIdx);
				CostumeDataInfo costumeInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);

				// A missing costume returns at once, which skips the level label, the HideSlotSS
				// handling and both slot builders for this deck.
				if (costumeInfo == null)
				{
					return;
				}

				// 해당 덱에 장착한 캐릭터의 costumeModel을 다시 읽어오도록 해야함.
				string resResourceStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindModelStrFromResCostumeIdxnGrade((costumeInfo).CostumeResIdx, (Global.GradeIdx)costumeInfo.EquipGrade, costumeInfo.EquipType, (Global.GradeIdx)charCharInfo.Grade);
	
				
				// An empty model string keeps the previous model and leaves the detail camera as
				// it was.
				if (!string.IsNullOrEmpty(resResourceStr))
				{
					// Children of the model root are destroyed first, so only the new deck's model
					// stays under it.
					ComUtils.DestroyChildAll(m_3DModelRoot.transform);

					// The asset path joins "character" with the model name, and the same name is
					// used as the asset to load and place under the model root.
					GameObject newCostumeModel = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadAndInstantiate(UnityHelper.Utility.CombinePath("character", resResourceStr), resResourceStr, m_3DModelRoot.transform);

					// The character camera renders into m_RenderTexture, and its root is switched
					// on. DestroyContents switches that root off again.
					LobbySceneController.Instance.CharModelCamera.targetTexture = m_RenderTexture;
					LobbySceneController.Instance.m_DetailModelCameraRoot.SetActive(true);


					if (newCostumeModel != null)
					{
						// GetComponentsInChildren includes the model's own transform, so the root
						// and every descendant move to the UI layer.
						var allTransform = newCostumeModel.GetComponentsInChildren<Transform>();

						// Layer 수정
						for (int i = 0; i < allTransform.Length; i++)
						{
							allTransform[i].gameObject.layer = LayerMask.NameToLayer("UI");
						}


						// If the load returns null, m_PvpDeckModel and its Animation still point
						// at the previous model.
						m_PvpDeckModel = newCostumeModel;

						m_PvpDeckModelAnimation = newCostumeModel.GetComponent<Animation>();
					}
				}
			}

			// Fills table string (OUTGAMEUI, 50) with the character card's level.
			m_LevelLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level);

			// With HideSlotSS, the fourth oopart slot and the third hero slot are hidden. The
			// builders below still fill them.
			if (AppSettings.Instance.HideSlotSS)
			{
				m_DeckOopartsList[3].gameObject.SetActive(false);
				m_DeckHeroSkillList[2].gameObject.SetActive(false);
			}

			SetDeckOoparts(userOoparts, charIdx, level);
			SetDeckHero(userHeroes, charIdx, level);
		}

		/// <summary>
		/// Orders decks by DeckIdx ascending and returns 0 for equal indexes, for List.Sort.
		/// </summary>
		int SortDeckIdx(CUserDeck DeckA, CUserDeck DeckB)
		{
			int DeckAIdx = DeckA.DeckIdx;
			int DeckBIdx = DeckB.DeckIdx;

			if (DeckAIdx > DeckBIdx)
			{
				return 1;
			}
			else if (DeckAIdx < DeckBIdx)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Rebuilds every oopart slot for the given character card. Each slot is reset to empty,
		/// then the deck oopart with the matching 1-based SlotIdx fills it with icon, grade art,
		/// level and press-to-tip handler. The grade's slot table then decides whether the slot is
		/// locked, open and empty, or left as filled. Nothing changes if the card, character or
		/// slot table lookup fails.
		/// </summary>
		void SetDeckOoparts(Oopart[] charOopartList, int charCardIdx, int charCardLevel)
		{
			CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCardIdx);
			if (charCardInfo != null)
			{
				CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
				if (charInfo != null)
				{
					CCharSlotInfo checkSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charCardInfo.Grade);
					if (checkSlotInfo != null)
					{
						// Open levels per slot for this character grade. -1 means the slot never
						// opens at this grade; any other value is the character level needed. The
						// array is indexed by widget index, so it needs one entry per widget.
						int[] checkSlotArray = checkSlotInfo.OopartsSlot;
						for (int i = 0; i < m_DeckOopartsList.Count; i++)
						{
							bool isSelect = false;

							var eventTrigger = m_DeckOopartsList[i].EventTriggerList[0];
							// Handlers from an earlier build are cleared first, because this
							// method runs again after every deck change.
							eventTrigger.onPress.Clear();
							UISprite iconSpriteGradeBg = m_DeckOopartsList[i].gradeSpriteBg;
							UISprite iconSpriteSelect = m_DeckOopartsList[i].spriteSelect;
							UISprite iconSpriteGradeLine = m_DeckOopartsList[i].gradeSpriteLine;
							UITexture iconTexture = m_DeckOopartsList[i].iconTexture;
							UISprite iconSpriteGrade = m_DeckOopartsList[i].gradeSprite;
							UILabel iconLabelLevel = m_DeckOopartsList[i].levelLabel;
							UISprite iconSpriteNew = m_DeckOopartsList[i].spriteNew;
							UILabel iconLabelLimit = m_DeckOopartsList[i].LimitLabel;
							UISprite iconCollaboEffect = m_DeckOopartsList[i].CollaboSprite;
							UILabel AdventureLabel = m_DeckOopartsList[i].AdventureLabel;
							UILabel iconCollaboLimitLabel = m_DeckOopartsList[i].LabelList[0];
							GameObject FXCollaboObj = m_DeckOopartsList[i].GameObjectList[0];
							// Fixed depths stack the parts from background (6) up to the limit
							// label (13), so icon, grade badge and level text draw in that order.
							iconSpriteGradeBg.depth = 6;
							iconSpriteSelect.depth = 7;
							iconSpriteGradeLine.depth = 7;
							iconTexture.depth = 8;
							iconSpriteGrade.depth = 9;
							iconLabelLevel.depth = 10;
							iconSpriteNew.depth = 11;
							iconLabelLimit.depth = 13;

							AdventureLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 341);

							// UserOparts 데이터에서 SlotIdx는 1부터 시작하기 때문에. 화면 0부터 4까지 연결시켜주기 위함.
							int curSlotIdx = i + 1;
							UIUserData uiUserData = m_DeckOopartsList[i].uIUserData;
							uiUserData.m_Tag = curSlotIdx;

							// Each slot starts from the empty look. The filled, locked or
							// open-empty branch below then switches on the parts it needs.
							iconTexture.mainTexture = null;
							iconSpriteSelect.gameObject.SetActive(true);
							iconSpriteGradeLine.gameObject.SetActive(false);
							iconTexture.gameObject.SetActive(false);
							iconSpriteGrade.gameObject.SetActive(false);
							iconLabelLevel.gameObject.SetActive(false);
							iconSpriteNew.gameObject.SetActive(false);
							iconLabelLimit.gameObject.SetActive(false);
							AdventureLabel.gameObject.SetActive(false);
							iconCollaboEffect.gameObject.SetActive(false);
							iconCollaboLimitLabel.gameObject.SetActive(false);

							// The lock caption is built only while the label is empty, so it is
							// worked out on the first build and kept after that. Slot i shows
							// grade CharacterGradeConverter(i + 2) and level 1 for i = 0,
							// otherwise i * 5. For example, slot index 3 gives converter value 5
							// and level 15.
							if (string.IsNullOrEmpty(iconLabelLimit.text))
							{
								string textGrade = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(i + 2));
								string textLevel = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), (i == 0) ? 1 : i * 5);
								iconLabelLimit.text = string.Format("{0}\n{1}", textGrade, textLevel);
							}

							// Finds the deck oopart stored for this slot. The first match fills it
							// and ends the search, and an empty array leaves the slot unfilled.
							for (int j = 0; j < charOopartList.Length; j++)
							{
								int slotIdx = charOopartList[j].SlotIdx;
								int userOpartsIdx = charOopartList[j].UserOpartIdx;
								int opartsIdx = charOopartList[j].OpartIdx;
								int used = charOopartList[j].Used;
								int level = charOopartList[j].Level;


								if (slotIdx == curSlotIdx)
								{
									CCharOopartsInfo checkOopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(opartsIdx);
									if (checkOopartsInfo != null)
									{
										CCharOopartsResourceInfo checkOopartsResourceInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(checkOopartsInfo.ResIdx);
										if (checkOopartsResourceInfo != null)
										{
											iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(checkOopartsResourceInfo.IconSpriteName);
										}

										// 소지하고있는 옵파츠는 LevelMax에 도달했는지 체크해서 Ui표시.
										CCharOopartsGrowupInfo checkOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(checkOopartsInfo.grade);
										// The level text takes the grade colour only once the
										// level reaches MaxEnhance for that grade, e.g. MaxEnhance
										// 10 at level 10. Below that it is white.
										if (checkOopartsGrowupInfo != null)
										{
											if (checkOopartsGrowupInfo.MaxEnhance <= level)
											{
												iconLabelLevel.color = ComUtils.OopartsGradeColorConverter(checkOopartsInfo.grade);
											}
											else
											{
												iconLabelLevel.color = Color.white;
											}
										}

										iconSpriteGradeBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(checkOopartsInfo.grade).ToLower();
										iconSpriteGrade.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(checkOopartsInfo.grade).ToLower();
										iconSpriteGradeLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(checkOopartsInfo.grade).ToLower();
									}
									// Type 2 shows the collaboration sprite. Type 5 shows the
									// limit label with one string while UsageLimitTime is above
									// zero, and another string plus the FX object once it is zero
									// or below.
									if (checkOopartsInfo != null && checkOopartsInfo.Type == 2)
									{
										iconCollaboEffect.gameObject.SetActive( true );
									}	
									else if ( checkOopartsInfo != null && checkOopartsInfo.Type == 5 )
									{
										iconCollaboLimitLabel.gameObject.SetActive(true);

										if (charOopartList[j].UsageLimitTime > 0 )
										{
											iconCollaboLimitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2 , 191);
										}
										else
										{
											iconCollaboLimitLabel.text = SingletonGO<StrMGR>.Instance.GetString( Category.OUTGAMEUI2 , 195 );
											FXCollaboObj.SetActive( true );
										}
									}

									// Level 0 shows no text, and level 3 shows "+3".
									iconLabelLevel.text = string.Empty;
									if (level > 0)
									{
										iconLabelLevel.text = "+" + level.ToString();
									}

									isSelect = true;

									iconSpriteSelect.gameObject.SetActive(false);
									iconSpriteGradeLine.gameObject.SetActive(true);
									iconTexture.gameObject.SetActive(true);
									iconSpriteGrade.gameObject.SetActive(true);
									iconLabelLevel.gameObject.SetActive(true);
									iconSpriteNew.gameObject.SetActive(false);
									iconLabelLimit.gameObject.SetActive(false);

									// Pressing a filled slot opens its tip. The EventDelegate
									// calls OnShowOopartsTipClick by name with this slot's
									// UIUserData, whose tag and stored values say which slot and
									// oopart to show.
									EventDelegate eventDelegate = new EventDelegate(this, "OnShowOopartsTipClick");
									EventDelegate.Parameter parameter = new EventDelegate.Parameter();
									parameter.obj = m_DeckOopartsList[i].uIUserData;
									parameter.expectedType = typeof(UIUserData);
									eventDelegate.parameters[0] = parameter;
									eventTrigger.onClick.Clear();
									eventTrigger.onPress.Clear();
									eventTrigger.onPress.Add(eventDelegate);

									// OnShowOopartsTipClick reads these keys back and casts them
									// to int.
									uiUserData.SetValue("opartsidx", opartsIdx);
									uiUserData.SetValue("level", level);
									uiUserData.SetValue("UsageLimitTime" , charOopartList[j].UsageLimitTime );

									break;
								}
							}

							// 옵파츠 슬롯 오픈 레벨에 도달하지 못하였을 때.
							int checkLevel = checkSlotArray[i];
							// The slot is locked when the table says -1 or the character's level
							// is below the open level, e.g. open level 15 at level 12. This check
							// runs after the search, so an equipped oopart keeps its icon but its
							// handlers are swapped for the lock toast and a ButtonTweenScale
							// click.
							if (checkLevel == -1 || checkLevel > charCardLevel)
							{
								eventTrigger.onPress.Clear();
								eventTrigger.onClick.Clear();
								EventDelegate eventDelegate = new EventDelegate(this, "OnOopartsLockIconClick");
								EventDelegate.Parameter parameter = new EventDelegate.Parameter();
								parameter.obj = m_DeckOopartsList[i].uIUserData;
								parameter.expectedType = typeof(UIUserData);
								eventDelegate.parameters[0] = parameter;

								EventDelegate eventDelegateButtonAni = new EventDelegate(this, "ButtonTweenScale");
								EventDelegate.Parameter parameterButtonAni = new EventDelegate.Parameter();
								parameterButtonAni.obj = eventTrigger.gameObject.transform;
								parameterButtonAni.expectedType = typeof(Transform);
								eventDelegateButtonAni.parameters[0] = parameterButtonAni;

								eventTrigger.onClick.Clear();
								eventTrigger.onClick.Add(eventDelegate);
								eventTrigger.onClick.Add(eventDelegateButtonAni);

								iconLabelLimit.gameObject.SetActive(true);

								// Locked slots use the background for CharacterGradeConverter(3),
								// whatever the character's own grade.
								iconSpriteGradeBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(3).ToLower();

								// A locked slot that still holds an oopart shows the grade frame,
								// and an empty one shows the select sprite.
								if (iconTexture.mainTexture != null)
								{
									iconSpriteSelect.gameObject.SetActive(false);
									iconSpriteGradeLine.gameObject.SetActive(true);
								}
								else
								{
									iconSpriteSelect.gameObject.SetActive(true);
									iconSpriteGradeLine.gameObject.SetActive(false);
								}
							}
							else if (!isSelect && checkLevel <= charCardLevel)
							{
								// An open slot with no oopart gets no handlers and shows the new
								// sprite, with the same background as a locked slot.
								eventTrigger.onClick.Clear();
								eventTrigger.onPress.Clear();
								iconSpriteSelect.gameObject.SetActive(true);
								iconSpriteGradeLine.gameObject.SetActive(false);
								iconTexture.gameObject.SetActive(false);
								iconSpriteGrade.gameObject.SetActive(false);
								iconLabelLevel.gameObject.SetActive(false);
								iconSpriteNew.gameObject.SetActive(true);
								iconLabelLimit.gameObject.SetActive(false);

								iconSpriteGradeBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(3).ToLower();
							}

						}
					}
				}
			}
		}

		/// <summary>
		/// Checks grades from the character's own grade up to 6, with idx tracking the grade. It
		/// stops at the first grade whose table opens this slot (value 1 or more) and toasts that
		/// grade with a level taken from the slot number alone: slot 1 gives level 1, otherwise
		/// (slot − 1) × 5, so slot 3 gives 10. There is no toast while LobbySceneController reports
		/// one showing, or when no grade up to 6 opens the slot.
		/// </summary>
		public void OnOopartsLockIconClick(UIUserData uiUserData)
		{
			if (uiUserData != null)
			{
				int oopartsIdx = uiUserData.m_Tag;
				CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
				if (charCardInfo != null)
				{
					int idx = charCardInfo.Grade;

					for (int i = charCardInfo.Grade; i <= 6; i++)
					{
						CCharSlotInfo checkSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(idx);
						if (checkSlotInfo != null)
						{
							int[] checkSlotArray = checkSlotInfo.OopartsSlot;
							// The tag holds the 1-based slot number written in SetDeckOoparts, not
							// an oopart index.
							int checkSlotIdx = oopartsIdx - 1;
							int checkLevel = checkSlotArray[checkSlotIdx];
							if (checkLevel >= 1)
							{
								if (!LobbySceneController.Instance.m_IsToast)
								{
									int lv = checkSlotIdx * 5;
									if (checkSlotIdx == 0)
									{
										lv = 1;
									}

									var toast = SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1006), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(idx), lv));
									// The toast is placed at a local z of -50.
									toast.transform.localPosition = Vector3.back * 50.0f;									
								}
								break;
							}
						}
						idx++;
					}
				}
			}
		}

		public void OnOopartsPlusIconClick(GameObject obj)
		{
		}

		/// <summary>
		/// Rebuilds every hero skill slot in the same way as SetDeckOoparts, using the grade's
		/// HeroSlot table. A matching hero gets a star sprite, an icon and a press-to-tip handler.
		/// Locked slots get the lock sprite, a caption and the lock toast handler. Open empty slots
		/// show the plus sprite.
		/// </summary>
		void SetDeckHero(CharHero[] charHeroList, int charCardIdx, int charCardLevel)
		{
			CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCardIdx);
			if (charCardInfo != null)
			{
				CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);
				if (charInfo != null)
				{
					CCharSlotInfo checkSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(charCardInfo.Grade);
					if (checkSlotInfo != null)
					{
						// Hero open levels per slot for this grade, read the same way as the
						// oopart table: -1 means the slot never opens, otherwise the level needed.
						int[] checkSlotArray = checkSlotInfo.HeroSlot;

						for (int i = 0; i < m_DeckHeroSkillList.Count; i++)
						{
							bool isSelect = false;

							var eventTrigger = m_DeckHeroSkillList[i].EventTriggerList[0];
							eventTrigger.onPress.Clear();
							UISprite iconSpriteGradeBg = m_DeckHeroSkillList[i].SpriteList[0];
							UITexture iconTexture = m_DeckHeroSkillList[i].TextureList[0];
							UISprite iconSpriteStar = m_DeckHeroSkillList[i].SpriteList[1];
							UISprite iconSpritePlus = m_DeckHeroSkillList[i].SpriteList[2];
							UILabel iconLabelPlus = m_DeckHeroSkillList[i].LabelList[1];
							UILabel iconLabelEmpty = m_DeckHeroSkillList[i].LabelList[0];
							iconLabelEmpty.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 158);
							iconSpriteGradeBg.depth = 6;
							iconTexture.depth = 7;
							iconSpriteStar.depth = 8;
							iconSpritePlus.depth = 9;
							iconLabelPlus.depth = 10;

							// UserHeros 데이터에서 SlotIdx는 1부터 시작하기 때문에. 화면 0부터 3까지 연결시켜주기 위함.
							int curSlotIdx = i + 1;
							// The 1-based slot number stored here is what the tip and lock
							// handlers use to find their widgets.
							UIUserData uiUserData = m_DeckHeroSkillList[i].uIUserData;
							uiUserData.m_Tag = curSlotIdx;

							iconTexture.mainTexture = null;
							iconSpriteGradeBg.spriteName = "img_character_heroskill_empty";
							iconSpriteStar.gameObject.SetActive(false);
							iconTexture.gameObject.SetActive(false);
							iconSpritePlus.gameObject.SetActive(false);
							iconLabelPlus.gameObject.SetActive(false);
							iconLabelEmpty.gameObject.SetActive(false);

							// Slot i shows grade CharacterGradeConverter(i + 3) and a fixed level
							// of 1, 15 or 25 for i = 0, 1 or 2. Any further slot would get level
							// 0. The caption is built only while the label is empty.
							if (string.IsNullOrEmpty(iconLabelPlus.text))
							{
								string strTextGrade = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(i + 3));
								int textLevel = 0;
								switch (i)
								{
									case 0:
										textLevel = 1;
										break;
									case 1:
										textLevel = 15;
										break;
									case 2:
										textLevel = 25;
										break;
								}
								string strTextLevel = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), textLevel);
								iconLabelPlus.text = string.Format("{0}\n{1}", strTextGrade, strTextLevel);
							}


							// The first hero whose SlotIdx matches fills the slot. The star sprite
							// comes from its Stars value, and the icon comes from the resource
							// skill icon name with "_n" added.
							for (int j = 0; j < charHeroList.Length; j++)
							{
								int slotIdx = charHeroList[j].SlotIdx;
								int userHeroIdx = charHeroList[j].UserHeroIdx;
								int resIdx = charHeroList[j].ResIdx;
								int used = charHeroList[j].Used;
								int heroIdx = charHeroList[j].HeroIdx;
								int pieceCount = charHeroList[j].PieceCnt;

								if (slotIdx == curSlotIdx)
								{
									CCharHeroInfo checkCharHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charHeroList[j].HeroIdx);
									if (checkCharHeroInfo != null)
									{
										iconSpriteStar.spriteName = "img_heroskill_star_" + checkCharHeroInfo.Stars.ToString();
										CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(checkCharHeroInfo.charResIdx);
										if (resCharHeroInfo != null)
										{
											iconTexture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(resCharHeroInfo.SkillIconSpriteName + "_n");
										}
									}

									isSelect = true;
									iconSpriteStar.gameObject.SetActive(true);
									iconTexture.gameObject.SetActive(true);
									iconLabelPlus.gameObject.SetActive(false);
									iconSpritePlus.gameObject.SetActive(false);


									// Pressing a filled hero slot opens its tip through
									// OnShowHeroSkillTipClick, called by name with this slot's
									// UIUserData.
									EventDelegate eventDelegate = new EventDelegate(this, "OnShowHeroSkillTipClick");
									EventDelegate.Parameter parameter = new EventDelegate.Parameter();
									parameter.obj = m_DeckHeroSkillList[i].uIUserData;
									parameter.expectedType = typeof(UIUserData);
									eventDelegate.parameters[0] = parameter;
									eventTrigger.onClick.Clear();
									eventTrigger.onPress.Clear();
									eventTrigger.onPress.Add(eventDelegate);

									// OnShowHeroSkillTipClick reads this key back as an int.
									uiUserData.SetValue("heroidx", heroIdx);

									break;
								}
							}

							// 영웅 슬롯 오픈 레벨에 도달하지 못하였을 때.
							int checkLevel = checkSlotArray[i];
							// Same lock rule as ooparts: -1 or a level above the character's level
							// locks the slot and swaps its handlers for the lock toast and
							// ButtonTweenScale.
							if (checkLevel == -1 || checkLevel > charCardLevel)
							{
								eventTrigger.onPress.Clear();
								eventTrigger.onClick.Clear();
								EventDelegate eventDelegate = new EventDelegate(this, "OnHeroSkillLockIconClick");
								EventDelegate.Parameter parameter = new EventDelegate.Parameter();
								parameter.obj = m_DeckHeroSkillList[i].uIUserData;
								parameter.expectedType = typeof(UIUserData);
								eventDelegate.parameters[0] = parameter;

								EventDelegate eventDelegateButtonAni = new EventDelegate(this, "ButtonTweenScale");
								EventDelegate.Parameter parameterButtonAni = new EventDelegate.Parameter();
								parameterButtonAni.obj = eventTrigger.gameObject.transform;
								parameterButtonAni.expectedType = typeof(Transform);
								eventDelegateButtonAni.parameters[0] = parameterButtonAni;

								eventTrigger.onClick.Clear();
								eventTrigger.onClick.Add(eventDelegate);
								eventTrigger.onClick.Add(eventDelegateButtonAni);

								iconSpriteGradeBg.spriteName = "img_character_heroskill_lock";
								iconLabelPlus.gameObject.SetActive(true);
							}
							else if (!isSelect && checkLevel <= charCardLevel)
							{
								// An open hero slot with no hero gets no handlers and shows the
								// plus sprite.
								eventTrigger.onPress.Clear();
								eventTrigger.onClick.Clear();

								iconTexture.gameObject.SetActive(false);
								iconSpritePlus.gameObject.SetActive(true);
								iconLabelPlus.gameObject.SetActive(false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same grade search as the oopart lock toast, using HeroSlot. Slots 1 to 3 map to levels
		/// 1, 15 and 25, and any higher slot shows level 0.
		/// </summary>
		public void OnHeroSkillLockIconClick(UIUserData uiUserData)
		{
			if (uiUserData != null)
			{
				int heroSlotIdx = uiUserData.m_Tag;
				CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx);
				if (charCardInfo != null)
				{
					int idx = charCardInfo.Grade;

					for (int i = charCardInfo.Grade; i <= 6; i++)
					{
						CCharSlotInfo checkSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(idx);
						if (checkSlotInfo != null)
						{
							int[] checkSlotArray = checkSlotInfo.HeroSlot;
							int checkSlotIdx = heroSlotIdx - 1;
							int checkLevel = checkSlotArray[checkSlotIdx];
							if (checkLevel >= 1)
							{
								if (!LobbySceneController.Instance.m_IsToast)
								{
									int lv = 0;
									switch (checkSlotIdx)
									{
										case 0:
											lv = 1;
											break;
										case 1:
											lv = 15;
											break;
										case 2:
											lv = 25;
											break;
									}

									var toast = SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1006), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(idx), lv));
									toast.transform.localPosition = Vector3.back * 50.0f;
								}
								break;
							}

						}
						idx++;
					}
				}
			}
		}

		public void OnHeroSkillPlusIconClick(GameObject obj)
		{
		}
		#region 프리팹_내부에서 버튼Event_처리
		public void OnClickToggleDeck()
		{
			// UIButton.current is the button NGUI is firing right now, so the deck tag comes from
			// the toggle that was pressed.
			Transform parentTransform = UIButton.current.transform;
			UIUserData userData = parentTransform.GetComponent<UIUserData>();

			if (userData != null)
			{
				int lastDeckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
				// Tapping the deck already in use sends nothing. Any other deck goes to the
				// server, and the reply arrives in ResponseUserDeckUse.
				if (lastDeckIdx != userData.m_Tag)
				{
					WebRequest.UserDeckUse(userData.m_Tag, ResponseUserDeckUse);
				}
			}
		}

		void ResponseUserDeckUse(WebResponse.ResponseData response)
		{
			// Only a successful response changes anything. On failure, the view and toggles stay
			// as they were.
			if (response.Success)
			{
				// SetDeckToggle reads UserInfo.CurDeck again and rebuilds the model and slots from
				// it.
				SetDeckToggle();

				Dictionary<string, object> kDicTemp = new Dictionary<string, object>();
				kDicTemp.Add("return_character_deck_change", true);

				// 바뀐 덱 인덱스만 업데이트 해주도록 요청.
				IntentReturn = kDicTemp;
				// The callback hands the change flag to the listener at once. DestroyContents
				// later assigns a new IntentReturn that lacks this key.
				if (OnIntentResultCallBack != null)
				{
					OnIntentResultCallBack(kDicTemp);
				}

				// 덱 변경 Ui가 열린 상태에서 바꾸면 바뀐 덱으로 세팅.
				if (m_CurrentDeckAbility != null)
				{
					OnClickShowPvpCharacterDeckAbility();
				}
			}
		}

		/// <summary>
		/// Fills and shows the tip of a filled oopart slot, using the slot number and the oopart
		/// index, level and UsageLimitTime that SetDeckOoparts stored on the slot's UIUserData.
		/// </summary>
		public void OnShowOopartsTipClick(UIUserData uiUserData)
		{
			if (uiUserData != null)
			{
				int oopartsIdx = (int)uiUserData.GetValue("opartsidx");
				int level = (int)uiUserData.GetValue("level");
				int usageLimitTime = (int)uiUserData.GetValue("UsageLimitTime");

				// Slot number minus one picks the tip at the same index as the slot, e.g. slot 2
				// uses the second tip.
				UIPanel panel = m_DeckOopartsTipList[uiUserData.m_Tag - 1].RootPanel;
				UISprite iconSpriteGradeBg = m_DeckOopartsTipList[uiUserData.m_Tag - 1].SpriteList[0];
				UISprite iconSpriteGradeLine = m_DeckOopartsTipList[uiUserData.m_Tag - 1].SpriteList[1];
				UISprite iconSpriteIcon = m_DeckOopartsTipList[uiUserData.m_Tag - 1].SpriteList[2];
				UISprite iconspriteColabSprite = m_DeckOopartsTipList[uiUserData.m_Tag - 1].SpriteList[3];
				UILabel iconLabelLevel = m_DeckOopartsTipList[uiUserData.m_Tag - 1].LabelList[0];
				UILabel iconLabelName = m_DeckOopartsTipList[uiUserData.m_Tag - 1].LabelList[1];
				UILabel iconLabelDesc = m_DeckOopartsTipList[uiUserData.m_Tag - 1].LabelList[2];
				UITexture iconTextureIcon = m_DeckOopartsTipList[uiUserData.m_Tag - 1].TextureList[0];
				UILabel iconlabelColabLimit = m_DeckOopartsTipList[uiUserData.m_Tag - 1].LimitLabel;
				GameObject iconFXCollabo = m_DeckOopartsTipList[uiUserData.m_Tag - 1].FXCollaboObj;

				CCharOopartsInfo checkOpartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartsIdx);
				if (checkOpartsInfo != null)
				{
					iconSpriteIcon.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(checkOpartsInfo.grade).ToLower();
					iconSpriteGradeBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(checkOpartsInfo.grade).ToLower();
					iconSpriteGradeLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(checkOpartsInfo.grade).ToLower();

					// Name and description text are wrapped in NGUI colour markup, closed by [-].
					iconLabelName.text = "[659FFFFF]" + SingletonGO<StrMGR>.Instance.GetString(checkOpartsInfo.NameStrIdx) + "[-]";

					iconspriteColabSprite.gameObject.SetActive( false );
					iconlabelColabLimit.gameObject.SetActive(false);

					if (checkOpartsInfo.Type == 2)
					{
						iconspriteColabSprite.gameObject.SetActive(true);
					}
					else if ( checkOpartsInfo.Type == 5 )
					{
						iconlabelColabLimit.gameObject.SetActive(true);

						if (usageLimitTime > 0)
						{
							iconlabelColabLimit.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191);
						}
						else
						{
							iconlabelColabLimit.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 195);
							iconFXCollabo.SetActive(true);
						}
					}

					CCharOopartsResourceInfo checkOopartsResourceInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(checkOpartsInfo.ResIdx);
					if (checkOopartsResourceInfo != null)
					{
						iconTextureIcon.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(checkOopartsResourceInfo.IconSpriteName);
					}

					// 소지하고있는 옵파츠는 LevelMax에 도달했는지 체크해서 Ui표시.
					CCharOopartsGrowupInfo checkOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(checkOpartsInfo.grade);
					// The description and level colour are set only when the growth row exists,
					// because the skill text needs MaxEnhance − level. The colour changes only at
					// max level; otherwise the label keeps its current colour.
					if (checkOopartsGrowupInfo != null)
					{
						if (checkOopartsGrowupInfo.MaxEnhance <= level)
						{
							iconLabelLevel.color = ComUtils.OopartsGradeColorConverter(checkOpartsInfo.grade);
						}

						// Only the first skill of the oopart is described.
						CCharOopartsSkillInfo oopartsSkillInfo = SingletonGO<TableMGR>.Instance.GetOopartsSkillInfoByIdx(checkOpartsInfo.Skill[0]);
						if (oopartsSkillInfo != null)
						{
							iconLabelDesc.text = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ConditionStrIdx) + "\n" + "[9BC1FFFF]" + SetOopartsSkillText(oopartsSkillInfo, checkOopartsGrowupInfo.MaxEnhance - level) + "[-]";

							// When SProbANum is positive, the shown chance drops by SProbANum for
							// each missing level: Sprob 50, SProbANum 5, MaxEnhance 10 and level 7
							// give 50 − 3 × 5 = 35. Otherwise a fixed chance is shown only when it
							// is below 100.
							if (oopartsSkillInfo.SProbANum > 0)
							{
								int value = oopartsSkillInfo.Sprob - ((checkOopartsGrowupInfo.MaxEnhance - level) * oopartsSkillInfo.SProbANum);
								iconLabelDesc.text += "[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), value) + "[-]";
							}
							else if (oopartsSkillInfo.Sprob < 100)
							{
								iconLabelDesc.text += "[FF5565FF]" + string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 747), oopartsSkillInfo.Sprob) + "[-]";
							}
						}
					}
				}

				// Level text follows the slot rule: nothing for 0, and "+level" above it.
				iconLabelLevel.text = string.Empty;
				if (level > 0)
				{
					iconLabelLevel.text = "+" + level.ToString();
				}

				// 최대한위로 올라오도록.
				panel.depth = 100;
				// The tip panel sits 50 above this view's root panel when that panel exists, and
				// otherwise stays at 100.
				UIPanel rootPanel = RootView.GetComponent<UIPanel>();
				if (rootPanel != null)
				{
					panel.depth = rootPanel.depth + 50;
				}

				m_DeckOopartsTipList[uiUserData.m_Tag - 1].gameObject.SetActive(true);
			}
		}


		/// <summary>
		/// Hides the object the close button passes and ignores null.
		/// </summary>
		public void OnOopartsTipCloseClick(GameObject obj)
		{
			if (obj != null)
			{
				obj.SetActive(false);
			}
		}

		/// <summary>
		/// Builds an oopart skill line from its action string and up to three parameters. Each
		/// parameter whose aNumP entry is not -1 is lowered by levelGab times that entry: Aparam
		/// 30, aNumP 2 and levelGab 3 give 24. At max level levelGab is 0, so the table values show
		/// unchanged.
		/// </summary>
		string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
		{
			string skillDesc = string.Empty;

			int aParam1 = oopartsSkillInfo.Aparam[0];
			int aParam2 = oopartsSkillInfo.Aparam[1];
			int aParam3 = oopartsSkillInfo.Aparam[2];

			int aNum1 = oopartsSkillInfo.aNumP[0];
			int aNum2 = oopartsSkillInfo.aNumP[1];
			int aNum3 = oopartsSkillInfo.aNumP[2];

			int Aparam1 = aParam1;
			int Aparam2 = aParam2;
			int Aparam3 = aParam3;

			if (aNum1 != -1)
			{
				Aparam1 = aParam1 - (levelGab * aNum1);
			}
			if (aNum2 != -1)
			{
				Aparam2 = aParam2 - (levelGab * aNum2);
			}
			if (aNum3 != -1)
			{
				Aparam3 = aParam3 - (levelGab * aNum3);
			}

			// The number of format arguments follows the raw table values, not the adjusted ones.
			// A first value of -1 gives plain text, a second -1 gives one value, a third -1 gives
			// two, and otherwise three are used.
			if (aParam1 == -1)
			{
				skillDesc = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
			}
			else if (aParam1 != -1 && aParam2 == -1)
			{
				skillDesc = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), Aparam1);
			}
			else if (aParam2 != -1 && aParam3 == -1)
			{
				skillDesc = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), Aparam1, Aparam2);
			}
			else if (aParam3 != -1)
			{
				skillDesc = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), Aparam1, Aparam2, Aparam3);
			}

			return skillDesc;
		}

		/// <summary>
		/// Fills and shows the tip of a filled hero slot from the hero index stored on the slot's
		/// UIUserData. Nothing opens if the hero table has no row for it.
		/// </summary>
		public void OnShowHeroSkillTipClick(UIUserData userData)
		{
			if (userData != null)
			{
				int heroIdx = (int)userData.GetValue("heroidx");

				UIPanel panel = m_DeckHeroSkillTipList[userData.m_Tag - 1].RootPanel;
				UILabel iconLabelName = m_DeckHeroSkillTipList[userData.m_Tag - 1].LabelList[0];
				UILabel iconLabelDesc = m_DeckHeroSkillTipList[userData.m_Tag - 1].LabelList[1];
				UITexture iconTextureSkill = m_DeckHeroSkillTipList[userData.m_Tag - 1].TextureList[0];
				UISprite iconSpriteStar = m_DeckHeroSkillTipList[userData.m_Tag - 1].SpriteList[0];

				CCharHeroInfo checkCharHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
				if (checkCharHeroInfo != null)
				{
					iconSpriteStar.spriteName = "img_heroskill_star_" + checkCharHeroInfo.Stars.ToString();

					// Only the first skill is described. With no skill entry the description keeps
					// its earlier text, and a skill index missing from the table shows string
					// (OUTGAMEUI2, 176) in colour markup.
					if (checkCharHeroInfo.Skill != null && checkCharHeroInfo.Skill.Length > 0)
					{
						int heroSkill = checkCharHeroInfo.Skill[0];
						CCharHeroSkillInfo charHeroSkillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(heroSkill);
						if (charHeroSkillInfo != null)
						{
							string textCondition = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ConditionStrIdx);
							string textDesc = "\n" + "[FFDB5CFF]" + SetHeroSkillText(charHeroSkillInfo) + "[-]";

							iconLabelDesc.text = textCondition + textDesc;
						}
						else
						{
							iconLabelDesc.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
						}
					}

					CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(checkCharHeroInfo.charResIdx);
					if (charInfo != null)
					{
						iconLabelName.text = "[FFC600FF]" + SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx) + "[-]";
					}

					CResCharHeroInfo resCharHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(checkCharHeroInfo.charResIdx);
					if (resCharHeroInfo != null)
					{
						iconTextureSkill.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(resCharHeroInfo.SkillIconSpriteName + "_n");
					}

					// 최대한위로 올라오도록.
					panel.depth = 100;
					// Like the oopart tip, the panel is raised 50 above this view's root panel
					// when that panel exists.
					UIPanel rootPanel = RootView.GetComponent<UIPanel>();
					if (rootPanel != null)
					{
						panel.depth = rootPanel.depth + 50;
					}

					m_DeckHeroSkillTipList[userData.m_Tag - 1].gameObject.SetActive(true);
				}
			}
		}

		public void OnHeroSkillTipCloseClick(GameObject obj)
		{
			if (obj != null)
			{
				obj.SetActive(false);
			}
		}

		/// <summary>
		/// Uses the same argument-count rule as SetOopartsSkillText, but passes the table values
		/// unchanged because no level gap is applied here.
		/// </summary>
		string SetHeroSkillText(CCharHeroSkillInfo charHeroSkillInfo)
		{
			string skillDesc = string.Empty;

			int aParam1 = charHeroSkillInfo.Aparam[0];
			int aParam2 = charHeroSkillInfo.Aparam[1];
			int aParam3 = charHeroSkillInfo.Aparam[2];

			if (aParam1 == -1)
			{
				skillDesc = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx);
			}
			else if (aParam1 != -1 && aParam2 == -1)
			{
				skillDesc = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), aParam1);
			}
			else if (aParam2 != -1 && aParam3 == -1)
			{
				skillDesc = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), aParam1, aParam2);
			}
			else if (aParam3 != -1)
			{
				skillDesc = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), aParam1, aParam2, aParam3);
			}

			return skillDesc;
		}

		/// <summary>
		/// Moves the deck model to its next animation clip. It does nothing when the model has no
		/// Animation component.
		/// </summary>
		public void OnClickPvpDeckCharacterAnimationChange()
		{
			if (m_PvpDeckModelAnimation != null)
			{
				int clipCount = m_PvpDeckModelAnimation.GetClipCount();
				Debug.Log(clipCount.ToString());

				int playAniNum = 0;
				List<string> clipNameList = new List<string>();

				// Clip names are collected in the order the Animation lists its states, and the
				// search below uses the same positions.
				foreach (AnimationState state in m_PvpDeckModelAnimation)
				{
					clipNameList.Add(state.clip.name);
					Debug.Log(state.clip.name.ToString());
				}

				try
				{
					if (m_PvpDeckModelAnimation != null)
					{
						// Finds the first clip that is playing and steps to the next one. With
						// three clips and the third playing, the index becomes 3 and wraps to 0;
						// with none playing, the first clip starts.
						for (int j = 0; j < clipCount; j++)
						{
							if (m_PvpDeckModelAnimation.IsPlaying(clipNameList[j]))
							{
								playAniNum = j + 1;
								break;
							}
						}

						if (playAniNum >= clipCount)
						{
							playAniNum = 0;
						}

						if (clipNameList.Count > 0)
						{
							m_PvpDeckModelAnimation.Play(clipNameList[playAniNum]);
							// Loop wrap mode is set only on this path.
							m_PvpDeckModelAnimation[clipNameList[playAniNum]].wrapMode = WrapMode.Loop;
						}
						else
						{
							m_PvpDeckModelAnimation.Play("idle");
						}
					}
				}
				catch
				{
					// If anything above throws, playback falls back to the first clip, or to
					// "idle" when there are no clips.
					playAniNum = 0;

					if (clipNameList.Count > 0)
					{
						m_PvpDeckModelAnimation.Play(clipNameList[playAniNum]);
					}
					else
					{
						m_PvpDeckModelAnimation.Play("idle");
					}

				}


			}
		}


		public void OnClickShowPvpCharacterDeckAbility()
		{
			// If the detail view is already on top, it is refreshed through CreateContents instead
			// of loading a second copy. That path relies on m_CurrentDeckAbility being the view on
			// top.
			if (SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_PvpMenu_Character_Deck_Ability_Detail_Info))
			{
				// CheckReturnCallBack runs when the detail view returns and shows the model root
				// again.
				m_CurrentDeckAbility = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(Global.AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_pvp_menu_character_deck_ability_detail_info)", transform, null, CheckReturnCallBack, null, false);
				AddChild(m_CurrentDeckAbility);
			}
			else
			{
				m_CurrentDeckAbility.CreateContents();
			}

			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);

			// The model root stays hidden while the detail view is open.
			m_3DModelRoot.SetActive(false);

		}

		public void OnClickPvpDeckCharacterRotationPress()
		{
			// Arms the drag rotation in Update until the release handler clears it.
			m_IsCheckCharacterRotation = true;
		}

		public void OnClickPvpDeckCharacterRotationRelease()
		{
			m_IsCheckCharacterRotation = false;
			// Clearing isRotStart makes the next drag take a fresh start rotation and cursor.
			isRotStart = false;
		}


		/// <summary>
		/// Drag state for Update: whether a drag has started, the model's starting Euler angles,
		/// the cursor positions and the rotation being built.
		/// </summary>
		bool isRotStart = false;
		Vector3 vStartRot, vTouchStart, vTouchMove;
		Vector3 vRotValue;
		/// <summary>
		/// Turns the deck model around its Y axis while the left mouse button is held and the press
		/// handler has armed rotation.
		/// </summary>
		private void Update()
		{
			if (Input.GetMouseButton(0))
			{
				// Holding the mouse without the press flag does nothing.
				if (!m_IsCheckCharacterRotation) return;
				var vCursorPos = Input.mousePosition;

				if ( false == isRotStart)
				{
					isRotStart = true;

					// The first frame of a drag stores the model's rotation and the cursor. Later
					// frames rotate from that start instead of adding up frame by frame, and they
					// need m_PvpDeckModel to have been set by SetUserDeck.
					vStartRot = m_PvpDeckModel.transform.localRotation.eulerAngles;
					vTouchStart = vCursorPos;
				}
				else
				{
					float fDistance = Vector3.Distance(vCursorPos, vTouchStart);
					// Moves of 0.2 pixels or less are ignored. The yaw is the start yaw minus 0.3
					// degrees per pixel of horizontal travel, so dragging 100 pixels right
					// subtracts 30 degrees; X keeps its start value and Z is set to zero.
					if (fDistance > 0.2f)
					{
						vTouchMove = vCursorPos - vTouchStart;

						vRotValue.x = vStartRot.x;
						vRotValue.y = vStartRot.y - (vTouchMove.x * 0.3f);
						vRotValue.z = 0.0f;

						m_PvpDeckModel.transform.localRotation = Quaternion.Euler(vRotValue);
					}
				}
			}
		}
		#endregion
	}
}
