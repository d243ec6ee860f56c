/*
 * Shows the current deck's character with its ooparts and hero-skill slots, beside three inventory
 * tabs drawn in UIRecycleListScroll views. CreateContents reads an optional "category" intent and
 * calls ResetUserDeckList, which fills the deck slots (SetUserDeck) and picks a tab
 * (SetEquipToggle) whose click handler loads its list. Each list is fetched from the server once
 * per static packet flag; otherwise it is re-sorted from the cached UserAccount inventory. It is
 * then bound to its scroll through a per-item delegate. Popups opened here report back through the
 * CheckReturn...CallBack methods, most of which redraw via ResetUserDeckList. DestroyContents
 * restores the lobby model and returns a "return_character_menu" intent.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using dalmeTra.BlueMarbleM.Client.UI;

using UnityHelper;

public sealed class LobbyUI_CharacterMenu : ViewController
{
	/// <summary>
	/// Tabs of the menu. The numeric values matter: OnClickInventoryPlus passes
	/// (int)m_CharacterMenuType to the inventory-plus popup, so character is 1, ooparts 2 and
	/// heroSkill 3. The value none only serves StartMenuType as "no pending tab".
	/// </summary>
	public enum CharacterMenuType
	{
		none = 0,
		character,
		ooparts,
		heroSkill,
	}

	/// <summary>
	/// One-shot tab override shared by all instances. SetEquipToggle copies it into
	/// m_CharacterMenuType and sets it back to none, so it wins over the "category" intent handled
	/// earlier in CreateContents, and it is used only once.
	/// </summary>
	public static CharacterMenuType StartMenuType = CharacterMenuType.none;

	/// <summary>
	/// Hero-list sort order. HeroSkillSortCallBack puts more stars first for StarUp and fewer stars
	/// first for StarDown.
	/// </summary>
	public enum HeroSkillSortType
	{
		StarUp,
		StarDown,
	}

	/// <summary>
	/// Tab currently shown. SetCharacterList, SetOopartsList and SetHeroList set it once their list
	/// is bound. SetEquipToggle, the book request and the inventory-plus popup read it.
	/// </summary>
	private CharacterMenuType m_CharacterMenuType = CharacterMenuType.character;

	/// <summary>
	/// Character data from the last list click or tutorial click. It is passed to the detail popup.
	/// </summary>
	private Data_Character m_Data_Character; // 캐릭터

	private DataUI_Ooparts m_DataUI_Ooparts; // 옵파츠
	private DataUI_HeroSkill m_DataUI_HeroSkill; // 히어로

	private HeroSkillSortType m_HeroSkillSortType;

	public UILabel m_ToggleDeck1Label;
	public UILabel m_ToggleDeck2Label;
	public UILabel m_ToggleDeck3Label;

	public GameObject m_CharacterBottomBaseInfo;
	public UILabel m_CharacterListEmptyLabel;

	public GameObject m_OopartsBottomBaseInfo;
	public GameObject m_OopartsBottomEnchantPopupInfo; 
	public UILabel m_OopartsBottomEnchantInfoLabel;
	public GameObject m_OopartsBottomComposePopupInfo;
	public UILabel m_OopartsBottomComposeInfoLabel;
	public UILabel m_OopartsListEmptyLabel;

	public GameObject m_CharacterDeckInfoRoot;
	public UILabel m_DeckInfoName;
	public UILabel m_DeckInfoLevel;
	public UISprite m_DeckInfoGrade;

	/// <summary>
	/// One toggle per deck, where index = deck number - 1. SetUserDeck tags each toggle with i + 1,
	/// and SetDeckToggle selects entry m_CurrentDeckIndex - 1.
	/// </summary>
	public List<UIToggle> m_RootToggleDeckList = new List<UIToggle>(); // 덱 체인지 토글

	/// <summary>
	/// Deck ooparts slot widgets, one per slot, where slot number = index + 1. SetDeckOoparts reads
	/// SpriteList entries 0 to 4, 6 and 7, LabelList 0 to 2 and TextureList 0, so each prefab must
	/// supply that many. Entry 3 is hidden when AppSettings.HideSlotSS is set.
	/// </summary>
	public List<UIItemDisplayListInfo> m_DeckOopartsList = new List<UIItemDisplayListInfo>();
	/// <summary>
	/// Deck hero-skill slot widgets. LabelList[1] is the lock caption, and OnHeroSkillUseClick
	/// counts the inactive ones to find usable slots. Entry 2 is hidden when HideSlotSS is set.
	/// </summary>
	public List<UIItemDisplayListInfo> m_DeckHeroSkillList = new List<UIItemDisplayListInfo>();

	public List<GameObject> m_DeckOopartsTipList = new List<GameObject>();
	public List<GameObject> m_DeckHeroSkillTipList = new List<GameObject>();

	/// <summary>
	/// Tab toggles: index 0 is character, 1 is ooparts and 2 is hero skill. SetEquipToggle selects
	/// one, and OnClickCharacterClose clears all three.
	/// </summary>
	public List<UIToggle> m_RootToggleEquipList = new List<UIToggle>(); // 장비 치체인지 토글
	public List<GameObject>  m_RootToggleViewEquipList = new List<GameObject>();



	public UIRecycleListScroll    m_EndlessScroll_Char; // 캐릭터 메뉴 스크롤 리스트 (relative)
	public GameObject m_CharacterListUpObj;
	public UILabel m_CharacterBagCount; // 캐릭터 메뉴 수량
	public GameObject m_CharacterCrnSort; // 정렬 비교 오브젝트
	public UILabel m_CharacterCrn; // 비교 텍스트
	public UILabel m_CharacterListUpGradeUp; // 캐릭터 등금 높은 순
	public UILabel m_CharacterListUpGradeDown; // 캐릭터 등금 낮은 순
	public UILabel m_CharacterListUpLevelUp; // 캐릭터 레벨 높은 순
	public UILabel m_CharacterListUpLevelDown; // 캐릭터 레벨 낮은 순
	/// <summary>
	/// Character inventory in display order. It is rebuilt from m_OwnCharacterInventory.Slot by
	/// SetCharacterSortList, and the scroll delegate indexes it by item seq.
	/// </summary>
	private List<UserCharCard> m_UserCharacterList;

	public UIRecycleListScroll    m_EndlessScroll_OOparts; // OOparts 메뉴 스크롤 리스트 (relative)
	public GameObject             m_OopartListUpObj;
	public GameObject m_OopartcrnSort; // 오파츠 정렬 비교 오브젝트
	public UILabel m_OopartsCrn; // 오파츠 비교 텍스트
	public UILabel m_OopartsBagCount; // 오파츠 메뉴 수량
	public UILabel m_OopartsListUpGradeUp; // 오파츠 등급 높은 순
	public UILabel m_OopartsListUpGradeDown; // 오파츠 등급 낮은 순
	public UILabel m_OopartsListUpLevelUp; // 오파츠 레벨 높은 순
	public UILabel m_OopartsListUpLevelDown; // 오파츠 레벨 낮은 순
	/// <summary>
	/// Ooparts inventory in display order, rebuilt by SetOopartsSortList and indexed by seq in the
	/// ooparts scroll delegate.
	/// </summary>
	private List<Oopart> m_UserOopartsList;

	public UIRecycleListScroll m_EndlessScroll_HeroSkill; // 영웅 메뉴 스크롤 리스트 (relative)
	public GameObject m_HeroSkillListUpObj;
	public UILabel m_HeroSkillBagCount; // 영웅 메뉴 수량
	public UILabel m_HeroSkillListUpGradeUp; // 영웅 스킬 성급 높은 순
	public UILabel m_HeroSkillListUpGradeDown; // 영웅 스킬 성급 낮은 순
	/// <summary>
	/// Hero-skill inventory in display order, rebuilt by SetHeroSkillSortList.
	/// </summary>
	private List<CharHero> m_UserHeroSkillList;

	public DeckInventory m_DeckInventory;
	public GameObject m_FXAddInventory;
	public ParticleSystem m_AddInventoryParticle;
	public UILabel m_PlusInventory;
	public TweenAlpha m_PlusTweenAlpha;
	public TweenScale m_PlusTweenScale;

	public GameObject m_DisableObj;

	public UISprite m_CharTabNewObj;
	public UISprite m_OopartTabNewObj;

	public GameObject m_HeroToggleObj;
	public GameObject m_HeroToggleDisableObj;
	

	/// <summary>
	/// Decks sorted by ComUtils.UserDeckListSortCallBack. The ooparts and hero delegates index it
	/// with DeckIdx - 1, so that sort must put deck n at position n - 1.
	/// </summary>
	private List<CUserDeck> m_UserDeckList;
	/// <summary>
	/// Characters drawn with the new mark. The character scroll delegate adds to it, and NewCheck
	/// clears the marks when the user switches tabs.
	/// </summary>
	private List<UserCharCard> m_NewCharacterList; // NEW 캐릭터 리스트
	private List<Oopart> m_NewOopartsList; //  NEW 오파츠 리스트
	/// <summary>
	/// Ability detail panel opened by OnClickShowAbility. When it is set, CharChange refreshes it,
	/// and a character click removes it before opening the detail popup.
	/// </summary>
	private ViewController m_CurrentDeckAbility;

	/// <summary>
	/// Per-tab "load on next response" flags. SetEquipToggle sets only the active tab's flag.
	/// Handling a tab's response clears its own flag and sets the other two, so a later switch
	/// reloads that tab while a repeated response for the same tab does nothing.
	/// </summary>
	private bool m_IsCheckCharacterButton;
	private bool m_IsCheckOopartsButton;
	private bool m_IsCheckHeroButton;

	/// <summary>
	/// Static, so the state outlives this view: once a list request has been sent, later openings
	/// re-sort the cached inventory instead of asking again. CreateContents clears one of them for
	/// a "category" intent, and ooparts composition clears the ooparts flag.
	/// </summary>
	private static bool m_IsCheckCharacterPacket = false;
	private static bool m_IsCheckOopartsPacket = false;
	private static bool m_IsCheckHeroSkillPacket = false;
	
	/// <summary>
	/// Deck number of the current deck, starting at 1. It is read from UserAccount by
	/// ResetUserDeckList and ResponseUserDeckUse.
	/// </summary>
	public int m_CurrentDeckIndex; // 현재 덱 Idx
	/// <summary>
	/// Stage index and type taken from a popup or the illustrated book. DestroyContents forwards
	/// them in the return intent when m_IsAdventureDirect is set.
	/// </summary>
	private int AdvIdx = 0;
	private int AdvType = 0;
	private bool m_IsAdventureDirect = false;

 	/// <summary>
 	/// True only between the rotate-button press and release. Update ignores mouse drags while it
 	/// is false, and SetUserDeck clears it.
 	/// </summary>
 	private bool m_IsCheckCharacterRotation;
 	private DataUI_Ooparts tutorialOparts;
 	private GameObject tutorialHero;

 	/// <summary>
 	/// Drag-rotation state for Update: start rotation and touch position are captured on the first
 	/// held frame, and the drag offset and the resulting Euler angles are computed on later frames.
 	/// </summary>
 	private bool isRotStart = false;
 	private Vector3 vStartRot = Vector3.zero;
 	private Vector3 vTouchStart = Vector3.zero;
 	private Vector3 vTouchMove = Vector3.zero;
 	private Vector3 vRotValue = Vector3.zero;

	private Transform resetTrans; // 업데이트 되는 방향이 변경되기 때문에 사용

	/// <summary>
	/// Inventory-plus effect coroutine. It runs on the CoroutineManager singleton rather than on
	/// this object, so StopAllCoroutines here does not stop it; the callbacks and
	/// OnClickInventoryPlus stop it explicitly.
	/// </summary>
	private Coroutine EffectCoroutine;

	private int CharListCnt = 0;
	private int OpartsListCnt = 0;

	/// <summary>
	/// Model positions saved in OnCreate: the lobby position to restore on close, and the shifted
	/// position used while this menu is open.
	/// </summary>
	private Vector3 vCharPositionBase;
	private Vector3 vCharPositionDeck;

	/// <summary>
	/// Character data indexed by scroll seq and padded with nulls. OnCharacterTutorialClick reads
	/// it by index.
	/// </summary>
	private List<Data_Character> dataCharacter = new List<Data_Character>();

	/// <summary>
	/// Result handler for every character popup opened from this menu, and it passes itself on to
	/// the popups it opens. A detail-popup result either redraws, switches deck, changes character,
	/// or chains to the enchant, compose or promotion popup. Enchant, compose and sell results
	/// redraw the deck.
	/// </summary>
	private void		CheckReturnCharacterCallBack( Dictionary<string, object> dic ) // 콜캘
	{
		// An open popup interrupts the inventory-plus effect, so its coroutine is stopped before
		// anything else.
		if(EffectCoroutine != null)
			MonoSingleton<CoroutineManager>.Instance.StopCoroutine(EffectCoroutine);

		// Set while this view is closing or suppressing rebuilds. The handler then ignores the
		// result entirely, and the effect object is left as it was.
		if( IsDontCreateContents ) return;

		m_FXAddInventory.SetActive(false);

		if( dic != null )
		{
			if( dic.ContainsKey("return_character_detail_popup"))
			{
				if( dic.ContainsKey("."))
				{
					// After redrawing, the parent gets the same "return_character_change" notice
					// that CharChange sends, both through IntentReturn and through the result
					// callback if one is registered.
					ResetUserDeckList();


					var intent = new Dictionary<string, object>();
					// 캐릭터 관련
					intent.Add( "return_character_change", true );
					this.IntentReturn = intent;
					if( OnIntentResultCallBack != null ) OnIntentResultCallBack(intent);
				}
				else if( dic.ContainsKey("return_deck_change") )
				{
					// The value is unboxed as an int deck number. OnClickToggleDeck sends a
					// request only when it differs from the current deck.
					OnClickToggleDeck((int)dic["return_deck_change"]);
				}
				else if( dic.ContainsKey("return_char_change") )
				{
					CharChange();
				}
				else if( dic.ContainsKey("return_character_enchant") ) // 강화 팝업 창
				{
					Dictionary<string, object> dic_popup = new Dictionary<string, object>();
					bool EnchantEnable = (bool)dic["return_character_enchant"];

					if( dic.ContainsKey("data_ui_character") )
					{
						Data_Character   dataUI_Character = (Data_Character) dic["data_ui_character"];

						if( dataUI_Character != null ) {
							dic_popup.Add( "data_ui_character_enchant", dataUI_Character );
							// The enchant popup reports back to this same method, so its result is
							// handled by the "character_enchant_popup" branch below.
							SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby,
																	 				 "panel(lobby_ui_character_menu_character_enchant_popup)", 
																	 				 GameCommon.m_UiCenter,
																	 				 dic_popup,
																	 				 new ViewController.OnIntentCallBack(CheckReturnCharacterCallBack) );
						}
					}					
				}
				else if( dic.ContainsKey("return_character_compose") ) // 합성 팝업 창
				{
					Dictionary<string, object> dic_popup = new Dictionary<string, object>();
					bool ComposeEnable = (bool)dic["return_character_compose"];

					if( dic.ContainsKey("data_ui_character") )
					{
						Data_Character   dataUI_Character = (Data_Character) dic["data_ui_character"];

						if( dataUI_Character != null ) {
							dic_popup.Add( "data_ui_character_compose", dataUI_Character );
							SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby,
																	 				 "panel(lobby_ui_character_menu_character_compose_popup)", 
																	 				 GameCommon.m_UiCenter,
																	 				 dic_popup,
																	 				 new ViewController.OnIntentCallBack(CheckReturnCharacterCallBack) );
						}
					}					
				}
				else if( dic.ContainsKey("return_character_promotion") ) // 승급 팝업 창
				{
					var PromoteEnable = (bool)dic["return_character_promotion"];
					if( dic.ContainsKey("data_ui_character") )
					{
						var dataUI_Character = (Data_Character)dic["data_ui_character"];

						if( dataUI_Character != null )
						{
							var popupDic = new Dictionary<string, object>();
							popupDic.Add( "data_ui_character_Promotion", dataUI_Character );
							SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby,
																	 				 "panel(lobby_ui_character_menu_character_promotion)", 
																	 				 GameCommon.m_UiCenter,
																	 				 popupDic,
																	 				 new ViewController.OnIntentCallBack(CheckReturnCharacterCallBack) );
						}
					}
				}
				else
				{
					// Any other detail-popup result shows the character list items again, undoing
					// OnClickCharacterSell and RequestIllustrateListCallBack, which hide them
					// before opening their popups.
					var listChileDic = m_EndlessScroll_Char.GetObjectList();
					for (int i = 0; i < listChileDic.Count; i++)
					{
						listChileDic[i].gameObject.SetActive( true );
					}
				}

			}
			else if( dic.ContainsKey("character_enchant_popup") )
			{
				ResetUserDeckList();
			}
			else if( dic.ContainsKey("character_compose_popup") ) // 합성 팝업 창
			{
				if(dic.ContainsKey("character_compose")) 
				{
					if(dic.ContainsKey("data_character_compose_result")) 
					{
						// Result, target and selected characters from composition. The result
						// popup opens only when all three are non-null.
						Data_Character   ComposeResient = (Data_Character) dic["data_character_compose_result"];
						Data_Character   ComposeTarget = (Data_Character) dic["data_character_compose_target"];
						Data_Character   ComposeSelected = (Data_Character) dic["data_character_compose_selected"];

						if( ComposeResient != null && ComposeTarget != null && ComposeSelected != null ) 
						{
							Dictionary<string, object> dic_popup = new Dictionary<string, object>();
							dic_popup.Add( "data_char_compose_result", ComposeResient );
							dic_popup.Add( "data_char_compose_target", ComposeTarget );
							dic_popup.Add( "data_char_compose_selected", ComposeSelected );
							SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby,
																	 				 "panel(lobby_ui_character_menu_character_compose_result_popup)", 
																	 				 GameCommon.m_UiCenter,
																	 				 dic_popup,
																	 				 new ViewController.OnIntentCallBack(CheckReturnCharacterCallBack) );
						}
					}
					// The deck is redrawn after composition whether or not the result popup was
					// opened.
					ResetUserDeckList();
				}
				// Composition can end with a jump to an adventure stage. The stage is stored, the
				// flag is set and the menu closes, and DestroyContents then puts the stage into
				// the return intent.
				if( dic.ContainsKey("return_adventure_direct_charCompose") ) // 합성 팝업 창
				{
					var isAdventure = (bool)dic["return_adventure_direct_charCompose"];

					if(isAdventure)
					{
						AdvIdx = (int)dic["return_adventure_Go_StageIdx"];
						AdvType = (int)dic["return_adventure_Go_StageType"];
						m_IsAdventureDirect = true;
						OnClickCharacterClose();
					}
				}
			}
			else if( dic.ContainsKey("character_compose_result_popup") )
			{
			}
			else if( dic.ContainsKey("character_enchant_result_popup") )
			{
				ResetUserDeckList();
			}
			else if( dic.ContainsKey("character_sell_popup") )
			{
				ResetUserDeckList();
			}
			// The consumed result is dropped so a later CreateContents does not read it as a
			// "category" request.
			this.Intent = null;
		}
	}
	
	/// <summary>
	/// Result handler for ooparts popups. The detail popup can lead to enchant, compose or a slot
	/// change (the block popup), and each of these reports back here. Enchant, compose, sell,
	/// unequip and successful wear results redraw the deck.
	/// </summary>
	private void		CheckReturnOopartsCallBack( Dictionary<string, object> dic ) // 콜백
	{	
		if(EffectCoroutine != null)
			MonoSingleton<CoroutineManager>.Instance.StopCoroutine(EffectCoroutine);

		m_FXAddInventory.SetActive(false);
		
		if( dic != null )
		{
			if( dic.ContainsKey("ooparts_detail_info_popup") ) // 빈 슬롯 오파츠 팝업 콜백
			{
				if(dic.ContainsKey("return_ooparts_enchant")) // 오파츠 강화창 이동
				{
					if( dic.ContainsKey("data_ui_ooparts_enchant") )
					{
						DataUI_Ooparts dataUI_OOparts = (DataUI_Ooparts) dic["data_ui_ooparts_enchant"];

						if( dataUI_OOparts != null )
						{
							Dictionary<string, object> dic_popup = new Dictionary<string, object>();
							dic_popup.Add( "data_ui_ooparts_enchant", dataUI_OOparts );
							SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby,
																	 				 "panel(lobby_ui_character_menu_ooparts_enchant_popup)", 
																	 				 GameCommon.m_UiCenter,
																	 				 dic_popup,
																	 				 new ViewController.OnIntentCallBack(CheckReturnOopartsCallBack) );
						}
					}					
				}
				else if(dic.ContainsKey("return_ooparts_compose")) // 오파츠 합성창 이동
				{
					if( dic.ContainsKey("data_ui_ooparts_compose") )
					{
						DataUI_Ooparts dataUI_OOparts = (DataUI_Ooparts) dic["data_ui_ooparts_compose"];

						if( dataUI_OOparts != null )
						{
							Dictionary<string, object> dic_popup = new Dictionary<string, object>();
							dic_popup.Add( "data_ui_ooparts_compose", dataUI_OOparts );
							SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby,
																	 				 "panel(lobby_ui_character_menu_ooparts_compose_popup)", 
																	 				 GameCommon.m_UiCenter,
																	 				 dic_popup,
																	 				 new ViewController.OnIntentCallBack(CheckReturnOopartsCallBack) );
						}
					}
				}
				else if(dic.ContainsKey("return_ooparts_change")) // 오파츠 변경 창
				{
					if( dic.ContainsKey("data_ui_ooparts_change") )
					{
						DataUI_Ooparts dataUI_OOparts = (DataUI_Ooparts) dic["data_ui_ooparts_change"];

						if( dataUI_OOparts != null )
						{
							Dictionary<string, object> dic_popup = new Dictionary<string, object>();
							dic_popup.Add( "data_ui_ooparts_change", dataUI_OOparts );
							
							// Before the block popup opens, the ability detail panel is closed if
							// it is active. The view just below it in the active list is first
							// marked IsDontCreateContents, so removing the panel does not make
							// that view rebuild.
							for (int i = 0; i < SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count; i++)
							{
								if(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i].GetType() == typeof(LobbyUI_CharacterMenu_Ability_Detail_Info))
								{
									SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i-1].IsDontCreateContents = true;
									SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
									break;
								}
							}

							SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby,
																	 				 "panel(lobby_ui_character_menu_block_popup)", 
																	 				 GameCommon.m_UiCenter,
																	 				 dic_popup,
																	 				 new ViewController.OnIntentCallBack(CheckReturnOopartsCallBack) );
						}
					}
				}
				else if(dic.ContainsKey("return_ooparts_unuse"))
				{
					ResetUserDeckList();
				}
			}
			else if( dic.ContainsKey("ooparts_enchant_popup") ) // 오파츠 강화
			{
				if( dic.ContainsKey("ooparts_enchant") )
				{
					ResetUserDeckList();
				}
			}
			else if( dic.ContainsKey("ooparts_compose_popup") ) // 오파츠 합성
			{
				if( dic.ContainsKey("ooparts_compose") )
				{
					ResetUserDeckList();
					// Clearing the packet flag before SetEquipToggle makes the next ooparts
					// adventure-detail response fetch the list from the server again instead of
					// re-sorting the cached inventory.
					m_IsCheckOopartsPacket = false;
					SetEquipToggle();
				}

				if( dic.ContainsKey("return_adventure_direct_oopartsCompose") ) // 합성 팝업 창
				{
					var isAdventure = (bool)dic["return_adventure_direct_oopartsCompose"];

					if(isAdventure)
					{
						AdvIdx = (int)dic["return_adventure_Go_StageIdx"];
						AdvType = (int)dic["return_adventure_Go_StageType"];
						m_IsAdventureDirect = true;
						OnClickCharacterClose();
					}
				}
			}
			else if( dic.ContainsKey("ooparts_sell_popup") ) // 오파츠 판매
			{
				if( dic.ContainsKey("ooparts_sell") )
				{
					ResetUserDeckList();
				}
			}
			else if(dic.ContainsKey("wear_block_popup"))
			{
				if(dic.ContainsKey("return_wear_ooparts"))
				{
					if( dic.ContainsKey("return_wear_ooparts") )
					{
						// A failed wear sends the user back to the ooparts detail popup. A
						// successful wear redraws the deck.
						var isResult = (bool)dic["return_wear_ooparts"];

						if(!isResult)
						{
							DataUI_Ooparts dataUI_OOparts = (DataUI_Ooparts) dic["data_ui_ooparts"];

							if( dataUI_OOparts != null )
							{
								Dictionary<string, object> dic_popup = new Dictionary<string, object>();
								dic_popup.Add( "data_ui_ooparts", dataUI_OOparts );
								SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby,
																							"panel(lobby_ui_character_menu_ooparts_detail_info_popup)", 
																							GameCommon.m_UiCenter,
																							dic,
																							new ViewController.OnIntentCallBack(CheckReturnOopartsCallBack) );

							}
						}
						else
						{
							ResetUserDeckList();
						}
					}
				}
			}
			this.Intent = null;
		}
	}
	
	/// <summary>
	/// Result handler for the hero-skill block popup. Only a successful wear triggers a redraw.
	/// </summary>
	private void		CheckReturnHeroSkillCallBack( Dictionary<string, object> dic ) // 정보 팝업 창 콜백
	{	
		if(EffectCoroutine != null)
			MonoSingleton<CoroutineManager>.Instance.StopCoroutine(EffectCoroutine);

		m_FXAddInventory.SetActive(false);
		
		if( dic != null )
		{
			if(dic.ContainsKey("wear_block_popup"))
			{
				if(dic.ContainsKey("return_wear_hero_skill"))
				{
					if( dic.ContainsKey("return_wear_hero_skill") )
					{
						var isResult = (bool)dic["return_wear_hero_skill"];

						if(isResult)
						{
							ResetUserDeckList();
						}
						else
						{
						}
					}
				}
			}
			this.Intent = null;
		}
	}

	/// <summary>
	/// Shared result handler for the ability detail panel and the hero star-up popup. Hero unlock
	/// and wear results redraw the deck; closing the ability view changes nothing.
	/// </summary>
	private void		CheckReturnCallBack( Dictionary<string, object> dic ) // 콜백
	{	
		if( dic != null )
		{
			if( dic.ContainsKey("hero_skill_popup")) 
			{
				if( dic.ContainsKey("hero_skill") ) // 영웅 스킬 해금
				{
					ResetUserDeckList();
				}
			}
			else if( dic.ContainsKey("ability_show_close")) // 능력치 보기 닫기버튼
			{
			}
			else if(dic.ContainsKey("wear_block_popup"))
			{
				if(dic.ContainsKey("return_wear"))
				{
					ResetUserDeckList();
				}
			}
			this.Intent = null;
		}
	}

	/// <summary>
	/// Runs once after creation. It sets the sort captions, clears the lobby top menu's new badge
	/// for this menu and matches the top menu's depth to this panel. It also grants a pending
	/// grow-guide reward when one exists.
	/// </summary>
	void Start()
	{
		m_CharacterCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
		m_OopartsCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);

		m_ToggleDeck1Label.text = "1";
		m_ToggleDeck2Label.text = "2";
		m_ToggleDeck3Label.text = "3";

		// 캐릭터 New Icon, 캐릭터 트리거 버튼
		if(LobbySceneController.Instance.m_LobbyUITopMenu.UiManagementMenu.menuCharacter.uiSpriteNoticeNew.gameObject.activeSelf)
		{
			LobbySceneController.Instance.m_LobbyUITopMenu.UiManagementMenu.menuCharacter.uiSpriteNoticeNew.gameObject.SetActive(false);
		}

		SingletonGO<ViewControllerMGR>.Instance.LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth);

		// A non-zero Guide means a grow-guide step has just been completed. Content creation is
		// suppressed until GuideRewardReturnCallBack runs after the reward popup closes.
		int guide = SingletonGO<UserAccount>.Instance.ThisResultGame.Guide;
		if(guide != 0)
		{
			IsDontCreateContents = true;
			var growGuideData = SingletonGO<TableMGR>.Instance.GrowGuideInfoData.FindByIndex(guide);
			var rweardList = new List<Item>();
			// A reward index of -1 marks an empty reward column, so the list holds zero, one or
			// two items.
			if(growGuideData.GuideRewardOneIdx != -1)
			{
				var item = new Item();
				item.ItemIdx = growGuideData.GuideRewardOneIdx;
				item.ItemType = growGuideData.GuideRewardOneType;
				item.ItemCount = growGuideData.GuideRewardOneCnt;
				rweardList.Add(item);
			}
			if(growGuideData.GuideRewardTwoIdx != -1)
			{
				var item = new Item();
				item.ItemIdx = growGuideData.GuideRewardTwoIdx;
				item.ItemType = growGuideData.GuideRewardTwoType;
				item.ItemCount = growGuideData.GuideRewardTwoCnt;
				rweardList.Add(item);
			}
			
			MainUI_Reward_Item rewardPopup = (MainUI_Reward_Item)SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(main_ui_reward_item)", null, null, GuideRewardReturnCallBack);
			
			var str = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 399);
			rewardPopup.InitItemReward(rweardList, 1, str);
		}
	}
	/// <summary>
	/// After the guide reward popup closes, this opens the grow-guide panel at the camera depth
	/// returned by GetDepth100 and allows content creation again.
	/// </summary>
	private void GuideRewardReturnCallBack( Dictionary<string, object> dic ) // 콜백
	{
		SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_GrowGuide", SingletonGO<CamMGR>.Instance.GetDepth100());
	
		IsDontCreateContents = false;
	}

	/// <summary>
	/// Closes the menu. In the flat lobby the scene switches its window back. Coroutines on this
	/// object stop, IsDontCreateContents blocks rebuilds triggered by popups closing, and the three
	/// tab toggles are cleared before the view removes itself.
	/// </summary>
	public void OnClickCharacterClose() // 캐릭터 메뉴 닫는 버튼
	{	
		if( LobbySceneController.Instance.IsUseEarth3D() == false )
		{
			LobbySceneController.Instance.m_VoidMethod = null;
			LobbySceneController.Instance.ChangeWindow();
		}

		StopAllCoroutines();

		IsDontCreateContents = true;

		m_RootToggleEquipList[0].Set( false, true );
		m_RootToggleEquipList[1].Set( false, true );
		m_RootToggleEquipList[2].Set( false, true );
		
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, false);
	}

	/// <summary>
	/// Runs just before the view closes. In the flat lobby the model goes back to its saved
	/// position. Its rotation is identity with 15 added to the raw quaternion x component, not to
	/// an Euler angle, and its scale is 1.1.
	/// </summary>
	public override void DestroyContents() // 닫기 직전 무엇을 할지
	{
		if( LobbySceneController.Instance.IsUseEarth3D() == false )
		{
			// 캐릭터 모델 회전을 초기 상태로 
			LobbySceneController.Instance.LobbyCharacterTransform.position = vCharPositionBase;

			var idQ = Quaternion.identity;
			idQ.x += 15.0f;

			LobbySceneController.Instance.LobbyCharacterTransform.rotation = idQ;
			LobbySceneController.Instance.LobbyCharacterTransform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		}

		// Items are no longer new once the menu closes, so their NewGet marks are cleared in the
		// local lists. Clearing any oopart also drops the account-wide ooparts alert.
		if(m_UserCharacterList != null)
		{
			for(int i=0 ; i < m_UserCharacterList.Count ; i++)
			{
				if(m_UserCharacterList[i].NewGet == 1)
				{
					m_UserCharacterList[i].NewGet = 0;
				}
			}
		}

		if(m_UserOopartsList != null)
		{
			for(int i=0 ; i < m_UserOopartsList.Count ; i++)
			{
				if(m_UserOopartsList[i].NewGet == 1)
				{
					m_UserOopartsList[i].NewGet = 0;
					SingletonGO<UserAccount>.Instance.OopartsNewAlert = false;
				}
			}
		}

		// The sort choices live on the scene controller, so they are reset here and the next
		// opening starts with grade-descending order.
		LobbySceneController.Instance.m_CharacterSortType = LobbySceneController.CharacterSortType.GradeUp;
		LobbySceneController.Instance.m_OopartsSortType = LobbySceneController.OopartsSortType.GradeUp;

		var intent = new Dictionary<string, object>();
		intent.Add( "return_character_menu", true );
		// The adventure fields are sent once and then cleared, so a later close does not repeat
		// the jump.
		if(m_IsAdventureDirect)
		{
			intent.Add( "return_adventure_direct", true );
			intent.Add( "return_adventure_Go_StageIdx", AdvIdx );
			intent.Add( "return_adventure_Go_StageType", AdvType );
			m_IsAdventureDirect = false;
		}

		LobbySceneController.Instance.m_DeckToggleState = 0;
		this.IntentReturn = intent;
	}

	/// <summary>
	/// The character tab is selected first. In the flat lobby the model is moved 6 units right and
	/// 1.4 down. The two-argument Vector3 sets z to 0: base (1, 2, 3) becomes (7, 0.6, 0).
	/// </summary>
	public override void			OnCreate(string assetName)
	{
		base.OnCreate( assetName );

		m_CharacterMenuType = CharacterMenuType.character;
		
		if( LobbySceneController.Instance.IsUseEarth3D() == false )
		{
			vCharPositionBase = LobbySceneController.Instance.LobbyCharacterTransform.position;
			vCharPositionDeck = new Vector3( vCharPositionBase.x + 6f, vCharPositionBase.y - 1.4f );
			LobbySceneController.Instance.LobbyCharacterTransform.position = vCharPositionDeck;
		}

		// 인벤토리 목록 초기화
		m_EndlessScroll_Char.m_ScrollView.currentMomentum = Vector2.zero;
		m_EndlessScroll_Char.m_ScrollView.DisableSpring();
		m_EndlessScroll_Char.m_Panel.transform.localPosition = Vector2.zero;
		m_EndlessScroll_Char.m_Panel.clipOffset = Vector2.zero;
		m_EndlessScroll_Char.m_ScrollView.ResetPosition();
		m_EndlessScroll_Char.OnAllItem();

		m_EndlessScroll_OOparts.m_ScrollView.currentMomentum = Vector2.zero;
		m_EndlessScroll_OOparts.m_ScrollView.DisableSpring();
		m_EndlessScroll_OOparts.m_Panel.transform.localPosition = Vector2.zero;
		m_EndlessScroll_OOparts.m_Panel.clipOffset = Vector2.zero;
		m_EndlessScroll_OOparts.m_ScrollView.ResetPosition();
		m_EndlessScroll_OOparts.OnAllItem();

		m_EndlessScroll_HeroSkill.m_ScrollView.currentMomentum = Vector2.zero;
		m_EndlessScroll_HeroSkill.m_ScrollView.DisableSpring();
		m_EndlessScroll_HeroSkill.m_Panel.transform.localPosition = Vector2.zero;
		m_EndlessScroll_HeroSkill.m_Panel.clipOffset = Vector2.zero;
		m_EndlessScroll_HeroSkill.m_ScrollView.ResetPosition();
		m_EndlessScroll_HeroSkill.OnAllItem();
	}

	/// <summary>
	/// Returning from a covering view puts the flat-lobby model back into the deck pose: shifted
	/// position, no rotation, unit scale, with the lobby model's second argument set.
	/// </summary>
	public override void OnResume()
	{
		if( LobbySceneController.Instance.IsUseEarth3D() == false )
		{
			LobbySceneController.Instance.LobbyCharacterTransform.position = vCharPositionDeck;
			LobbySceneController.Instance.LobbyCharacterTransform.rotation = Quaternion.identity;
			LobbySceneController.Instance.LobbyCharacterTransform.localScale = Vector3.one;
			LobbySceneController.Instance.SetLobbyModelEnable( false, true );
		}
	}

	/// <summary>
	/// Builds the screen each time the view is shown. The model is placed and the flat backgrounds
	/// hidden, the optional "category" intent is applied, and ResetUserDeckList draws the deck and
	/// the chosen tab. Finally the back key is allowed and the ooparts new badge follows the
	/// account flag.
	/// </summary>
	public override void CreateContents()
	{
		if( LobbySceneController.Instance.IsUseEarth3D() == false )
		{
			if( vCharPositionDeck != LobbySceneController.Instance.LobbyCharacterTransform.position )
			{
				LobbySceneController.Instance.LobbyCharacterTransform.position = vCharPositionDeck;
			}
			LobbySceneController.Instance.LobbyCharacterTransform.rotation = Quaternion.identity;
			LobbySceneController.Instance.LobbyCharacterTransform.localScale = Vector3.one;
			LobbySceneController.Instance.SetLobbyModelEnable( false, true );

			// 평지변경.
			LobbySceneController.Instance.PlainBGSetActive(false);
			LobbySceneController.Instance.AdventureEarthBgSetActive(false);
		}

		SingletonGO<ViewControllerMGR>.Instance
			.LobbyUITopMenu
			.UpdateToggleTopMenu(true, false);
		
		resetTrans = m_PlusInventory.transform;

		m_HeroToggleObj.SetActive(true);
		m_HeroToggleDisableObj.SetActive(false);


		// A "category" intent of "character", "ooparts" or "heroSkill" selects that tab and clears
		// its packet flag, so the list is refetched from the server. Other values leave the tab
		// unchanged. OnClickCharacterBuy and OnClickOopartsBuy send the same strings to the shop.
		if(this.Intent != null)
		{
			if( this.Intent.ContainsKey("category") )
			{
				var category = this.Intent["category"].ToString();
				if(category == "character")
				{
					if(m_CharacterMenuType != CharacterMenuType.character)
					{
						m_CharacterMenuType = CharacterMenuType.character;
					}
					m_IsCheckCharacterPacket = false;
				}
				else if(category == "ooparts")
				{
					if(m_CharacterMenuType != CharacterMenuType.ooparts)
					{
						m_CharacterMenuType = CharacterMenuType.ooparts;
					}
					m_IsCheckOopartsPacket = false;
				}
				else if(category == "heroSkill")
				{
					if(m_CharacterMenuType != CharacterMenuType.heroSkill)
					{
						m_CharacterMenuType = CharacterMenuType.heroSkill;
					}
					m_IsCheckHeroSkillPacket = false;
				}
				this.Intent = null;
			}
		}

		ResetUserDeckList();

		AllowBackKey = true;
		IsDontCreateContents = true;

		MonoSingleton<AnalyticsManager>.Instance.EnterDeck();

		// The sort markers start at the grade-descending label. SetCharacterSortList and
		// SetOopartsSortList move them to the stored sort type once their lists load.
		m_OopartcrnSort.transform.localPosition = new Vector2(m_OopartcrnSort.transform.localPosition.x, m_OopartsListUpGradeUp.transform.localPosition.y);
		m_CharacterCrnSort.transform.localPosition = new Vector2(m_CharacterCrnSort.transform.localPosition.x, m_CharacterListUpGradeUp.transform.localPosition.y);

		IsDontCreateContents = false;

		m_OopartTabNewObj.gameObject.SetActive(SingletonGO<UserAccount>.Instance.OopartsNewAlert);
	}

	/// <summary>
	/// Central redraw. It shows the deck info again (OnCharacterTutorialClick hides it), reads the
	/// current deck number from the account, hides the hero tips and rebuilds the deck and the
	/// current tab.
	/// </summary>
	private void	ResetUserDeckList() // 유저 덱 세팅
	{
		if(!m_CharacterDeckInfoRoot.activeSelf)
		{
			m_CharacterDeckInfoRoot.SetActive(true);
		}

		m_CurrentDeckIndex = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
		
		for(int i=0 ; i < m_DeckHeroSkillTipList.Count; i++)
		{
			m_DeckHeroSkillTipList[i].SetActive(false);
		}

		SetDeckToggle();
	}

	/// <summary>
	/// The deck number starts at 1, so deck 1 selects m_RootToggleDeckList[0]. A number above the
	/// toggle count would be out of range. The deck slots are filled before the tab is loaded.
	/// </summary>
	private void			SetDeckToggle() // 덱 토글 상태
	{
		m_RootToggleDeckList[m_CurrentDeckIndex - 1].Set( true, true );

		SetUserDeck();
		SetEquipToggle();
	}
	
	/// <summary>
	/// Chooses the tab: a pending StartMenuType first, otherwise the current one. It sets only that
	/// tab's button flag and calls its click handler. With ooparts, for example, toggle 1 is set,
	/// only m_IsCheckOopartsButton is true and OnClickOoparts sends its request.
	/// </summary>
	private void			SetEquipToggle() // 장비 토글 상태
	{
		if( StartMenuType != CharacterMenuType.none )
		{
			m_CharacterMenuType = StartMenuType;
			StartMenuType = CharacterMenuType.none;

		}
		// 장비 종류별 토글 상태
		if( m_CharacterMenuType == CharacterMenuType.character )
		{
			m_RootToggleEquipList[0].Set( true, true );
			
			// Main UI Character Detail Click
			m_IsCheckCharacterButton = true;
			m_IsCheckOopartsButton = false;
			m_IsCheckHeroButton = false;
			OnClickCharacter();
		}
		else if( m_CharacterMenuType == CharacterMenuType.ooparts )
		{
			m_RootToggleEquipList[1].Set( true, true );

			// Main UI ooparts Detail Click
			m_IsCheckCharacterButton = false;
			m_IsCheckOopartsButton = true;
			m_IsCheckHeroButton = false;
			OnClickOoparts();
		}
		else if( m_CharacterMenuType == CharacterMenuType.heroSkill )
		{
			m_RootToggleEquipList[2].Set( true, true );
			
			m_IsCheckCharacterButton = false;
			m_IsCheckOopartsButton = false;
			m_IsCheckHeroButton = true;
			OnClickHero();
		}

	}
	
	/// <summary>
	/// Fills the deck panel for UserInfo.CurDeck. It builds the sorted deck list, tags the deck
	/// toggles 1 to n and shows the character's grade badge, name and level. The ooparts and hero
	/// slots are then filled from the deck's arrays, limited by the character's grade and level.
	/// </summary>
	private void			SetUserDeck() // 유저 덱
	{
		m_IsCheckCharacterRotation = false;
		// 덱 정보
		DeckInventory deckInventory = SingletonGO<UserAccount>.Instance.m_DeckInventory;
		m_UserDeckList = deckInventory.Slot.ConvertAll<CUserDeck>((CUserSlotBaseForCard item) => { return (CUserDeck) item; });
		// 덱 정렬
		m_UserDeckList.Sort(ComUtils.UserDeckListSortCallBack);

		// 덱 정보 설정
		for(int i=0 ; i < m_RootToggleDeckList.Count; i++)
		{
			// 덱 UIUserData Tag 설정 후 카드 정보 변경
			UIUserData uiUserData = m_RootToggleDeckList[i].GetComponent<UIUserData>();
			uiUserData.m_Tag = i + 1;
		}

		// 현재 덱 정보 

		CUserDeck currentDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
		
		// 캐릭터
		UserCharCard userChar = currentDeck.UserChar;
		int userCharIdx = userChar.UserCharIdx;
		int used = userChar.Used;
		int level = userChar.Level;
		int charIdx = userChar.CharIdx;
		int costumeIdx = userChar.CostumeIdx;
		CharHero[] charHeroList = currentDeck.UserHeros;
		Oopart[] charOopartList = currentDeck.UserOparts;
		CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx);

		if(charCardInfo != null)
		{
			// The badge sprite name is a prefix plus the lower-cased result of
			// CharacterGradeConverter for the card grade. Name and badge are left unchanged when
			// the table lookups fail.
			m_DeckInfoGrade.spriteName = "img_badge_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
			CCharInfo CharInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);

			if(CharInfo != null)
			{
				m_DeckInfoName.text = SingletonGO<StrMGR>.Instance.GetString(CharInfo.CharNameStrIdx);
			}	
		}

		m_DeckInfoLevel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), level);

		if(AppSettings.Instance.HideSlotSS)
		{
			m_DeckOopartsList[3].gameObject.SetActive(false);
			m_DeckHeroSkillList[2].gameObject.SetActive(false);
		}

		SetDeckOoparts(charOopartList, charIdx, level, costumeIdx);
		SetDeckHero(charHeroList, charIdx, level);
	}

	/// <summary>
	/// Draws each ooparts slot. Every widget is reset to the empty look, then filled from the deck
	/// oopart whose SlotIdx equals the slot number. The slot is then marked locked or open from the
	/// grade's OopartsSlot limits. Each widget's click list is rebuilt for detail, lock or add.
	/// </summary>
	private void			SetDeckOoparts(Oopart[] charOopartList, int charCardIdx, int charCardLevel, int costumeIdx)
	{
		CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCardIdx);
		int resIdx = charCardInfo.ResIdx;
		int grade = charCardInfo.Grade;

		if(charCardInfo != null)
		{
			// Character Basic Info
			CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(resIdx);

			if(charInfo != null)
			{
				// Character Slot Info
				CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(grade);
				
				if(charSlotInfo != null)
				{
					int[] oopartsLimitArr = charSlotInfo.OopartsSlot;
					// 오파츠 정보 설정
					for(int i=0 ; i < m_DeckOopartsList.Count; i++)
					{
						bool isCheckOopart = false;
						UIEventTrigger uiEventTrigger = m_DeckOopartsList[i].GetComponent<UIEventTrigger>();
						uiEventTrigger.onClick.Clear();
						UISprite backSprite = m_DeckOopartsList[i].SpriteList[0];
						UISprite gradeFrameSprite = m_DeckOopartsList[i].SpriteList[2];
						UISprite gradeSprite = m_DeckOopartsList[i].SpriteList[1];
						UITexture iconTexture = m_DeckOopartsList[i].TextureList[0];
						UISprite emptySprite = m_DeckOopartsList[i].SpriteList[3];
						UILabel enchantLabel = m_DeckOopartsList[i].LabelList[0];
						UISprite unUnsedSprite = m_DeckOopartsList[i].SpriteList[4];
						UILabel unUnsedLabel = m_DeckOopartsList[i].LabelList[2];
						UISprite composeSprite = m_DeckOopartsList[i].SpriteList[6];
						UISprite costumeSprite = m_DeckOopartsList[i].SpriteList[7];
						UILabel enterLabel = m_DeckOopartsList[i].LabelList[1];

						UILabel limitLabel = m_DeckOopartsList[i].LimitLabel;
						GameObject limitPeriodEffect = m_DeckOopartsList[i].FXCollaboObj;

						// Fixed depths keep the layers in order within a slot: back 6, grade and
						// frame 7, icon 8, grade overlay 9, enchant text 10, lock sprite 11, lock
						// caption 13.
						backSprite.depth		= 6;
						gradeFrameSprite.depth 	= 7;
						gradeSprite.depth       = 7;
						iconTexture.depth		= 8;
						emptySprite.depth		= 9;
						enchantLabel.depth		= 10;
						unUnsedSprite.depth		= 11;
						unUnsedLabel.depth		= 13;
						enterLabel.text 		= SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 341);

						int seq = i + 1;
						UIUserData uiUserData = m_DeckOopartsList[i].GetComponent<UIUserData>();
						uiUserData.m_Tag = seq;
						
						iconTexture.mainTexture = null;

						gradeSprite.gameObject.SetActive( true );
						gradeFrameSprite.gameObject.SetActive( false );
						iconTexture.gameObject.SetActive( false );
						emptySprite.gameObject.SetActive( false );
						enchantLabel.gameObject.SetActive( false );
						unUnsedSprite.gameObject.SetActive( false );
						unUnsedLabel.gameObject.SetActive( false );
						enterLabel.gameObject.SetActive( false );
						composeSprite.gameObject.SetActive( false );
						limitLabel.gameObject.SetActive( false );
						costumeSprite.gameObject.SetActive( false );

						// The lock caption is computed only while the label is empty, so it is set
						// once per widget. It shows the converted grade i + 2 and level 1 for the
						// first slot, else i * 5. For i = 2 that gives CharacterGradeConverter(4)
						// and level 10.
						if(string.IsNullOrEmpty(unUnsedLabel.text))
						{
							var gradeStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(i + 2));
							var levelStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), i == 0 ? 1 : i * 5);
							unUnsedLabel.text = string.Format("{0}\n{1}", gradeStr, levelStr);
						}

						// Deck ooparts are matched to widgets by SlotIdx, not by array order. The
						// first match wins, and a slot with no match stays empty.
						for(int j=0 ; j < charOopartList.Length; j++)
						{
							int slotIdx = charOopartList[j].SlotIdx;
							int userOopartIdx = charOopartList[j].UserOpartIdx;
							int oopartIdx = charOopartList[j].OpartIdx;
							int used = charOopartList[j].Used;
							int level = charOopartList[j].Level;
							int minLevelupRate = charOopartList[j].MinLevelupRate;
							int limitPeriod = charOopartList[j].LimitPeriod;
							int usageLimitTime = charOopartList[j].UsageLimitTime;

							if(slotIdx == seq)
							{
								var oopartsInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartIdx);
								if(oopartsInfo != null)
								{
									var type = oopartsInfo.Type;
									var oopartsResInfo = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(oopartsInfo.ResIdx);
									if(oopartsResInfo != null)
										iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResInfo.IconSpriteName);

									var charOopartsGrowupInfo = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(oopartsInfo.grade);
									if(charOopartsGrowupInfo != null)
									{
										// At or above the grade's MaxEnhance, the enchant number
										// takes the grade color; below it, the text is white.
										if(charOopartsGrowupInfo.MaxEnhance <= level)
										{
											enchantLabel.color = ComUtils.OopartsGradeColorConverter(oopartsInfo.grade);
										}
										else
										{
											enchantLabel.color = Color.white;
										}
									}

									if( type == 2 ) // Collabo
									{
										composeSprite.gameObject.SetActive( true );
									}
									else if( type == 5 ) // Rental
									{
										limitLabel.gameObject.SetActive( true );
										// For rental ooparts, a UsageLimitTime of 0 or less
										// selects the expired string and turns on the limit
										// effect. A positive value shows the other string with the
										// effect off.
										if(usageLimitTime > 0)
										{
											limitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191);
											limitPeriodEffect.SetActive(false);
										}
										else // 만료됨
										{
											limitLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 195);
											limitPeriodEffect.SetActive(true);
										}
									}

									backSprite.spriteName 			= "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
									emptySprite.spriteName 			= "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
									gradeFrameSprite.spriteName		= "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(oopartsInfo.grade).ToLower();
									
									// The enchant text stays blank at level 0 and reads "+3" at
									// level 3.
									enchantLabel.text = string.Empty;
									if(level > 0)
									{
										enchantLabel.text 				= "+" + level.ToString();
									}
									
									isCheckOopart = true;

									gradeSprite.gameObject.SetActive( false );
									gradeFrameSprite.gameObject.SetActive( true );
									iconTexture.gameObject.SetActive( true );
									emptySprite.gameObject.SetActive( true );
									enchantLabel.gameObject.SetActive( true );
									unUnsedSprite.gameObject.SetActive( false );
									unUnsedLabel.gameObject.SetActive( false );

									// The slot keeps its oopart under "data_ooparts" for
									// OnOopartObjectDetailListClick. m_IsCheckChange is false
									// here, as it is for equipped items in the inventory list.
									var userData = ComUtils.AddComponent<UIUserData>(m_DeckOopartsList[i].gameObject);
									var dataUI_Ooparts = new DataUI_Ooparts();
									dataUI_Ooparts.m_SlotIdx = slotIdx;
									dataUI_Ooparts.m_Used = used;
									dataUI_Ooparts.m_UserOpartIdx = userOopartIdx;
									dataUI_Ooparts.m_OpartIdx = oopartIdx;
									dataUI_Ooparts.m_Level = level;
									dataUI_Ooparts.m_MinLevelupRate = minLevelupRate;
									dataUI_Ooparts.m_IsCheckChange = false;
									dataUI_Ooparts.m_Type = type;
									dataUI_Ooparts.m_LimitPeriod = limitPeriod;
									dataUI_Ooparts.m_UsageLimitTime = usageLimitTime;

									userData.SetValue("data_ooparts", dataUI_Ooparts);

									// NGUI EventDelegate binds by method name, so renaming
									// OnOopartObjectDetailListClick silently breaks this click.
									// Parameter 0 carries the slot GameObject.
									EventDelegate ed = new EventDelegate(this, "OnOopartObjectDetailListClick");
									EventDelegate.Parameter epGameObjecteParameter = new EventDelegate.Parameter();
									epGameObjecteParameter.obj = m_DeckOopartsList[i].gameObject;
									epGameObjecteParameter.expectedType = typeof(GameObject);
									ed.parameters[0] = epGameObjecteParameter;

									// 버튼 확대 및 회전 연출
									EventDelegate ed_Scale = new EventDelegate(this, "ButtonTweenScale");
									EventDelegate.Parameter epScaleParameter = new EventDelegate.Parameter();
									epScaleParameter.obj = m_DeckOopartsList[i].gameObject.transform;
									epScaleParameter.expectedType = typeof(Transform);
									ed_Scale.parameters[0] = epScaleParameter;

									uiEventTrigger.onClick.Clear();
									uiEventTrigger.onClick.Add( ed );
									uiEventTrigger.onClick.Add( ed_Scale );
									

								}
								// The costume marker is evaluated only for an occupied slot. It
								// lights when the costume's PR skill is positive and PRKind
								// matches the oopart's Kind, or the same holds for PA.
								CostumeDataInfo costumeDataInfo = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);

								bool isTypeActive = false;
								if(costumeDataInfo != null)
								{
									if(costumeDataInfo.PRSkill > 0 && costumeDataInfo.PRKind == charOopartList[j].Kind)
									{

										isTypeActive = true;
									}
									else if(costumeDataInfo.PASkill > 0 && costumeDataInfo.PAKind == charOopartList[j].Kind)
									{
										isTypeActive = true;
									}
								}
								costumeSprite.gameObject.SetActive(isTypeActive);

								break;
							}
						}

						// The limits array is indexed per widget and needs at least as many
						// entries as m_DeckOopartsList. A limit of -1 never unlocks. Otherwise the
						// slot opens once the character level reaches it: with limit 10, level 8
						// is locked and level 10 is open.
						int oopartSlotLimit = oopartsLimitArr[i];

						if(oopartSlotLimit == -1 || oopartSlotLimit > charCardLevel)
						{
							uiEventTrigger.onClick.Clear();
							EventDelegate ed = new EventDelegate(this, "OnOopartsLockIconClick");
							EventDelegate.Parameter epGameObjecteParameter = new EventDelegate.Parameter();
							epGameObjecteParameter.obj = m_DeckOopartsList[i].gameObject;
							epGameObjecteParameter.expectedType = typeof(GameObject);
							ed.parameters[0] = epGameObjecteParameter;

							// 버튼 확대 및 회전 연출.
							EventDelegate ed_Scale = new EventDelegate(this, "ButtonTweenScale");
							EventDelegate.Parameter epScaleParameter = new EventDelegate.Parameter();
							epScaleParameter.obj = m_DeckOopartsList[i].gameObject.transform;
							epScaleParameter.expectedType = typeof(Transform);
							ed_Scale.parameters[0] = epScaleParameter;

							uiEventTrigger.onClick.Clear();
							uiEventTrigger.onClick.Add( ed );
							uiEventTrigger.onClick.Add( ed_Scale );

							unUnsedLabel.gameObject.SetActive(true);
							backSprite.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(3).ToLower();

							// A locked slot that still holds an oopart keeps its icon and frame,
							// but its click now shows the unlock toast instead of the detail
							// popup.
							if(iconTexture.mainTexture != null)
							{
								gradeSprite.gameObject.SetActive( false );
								gradeFrameSprite.gameObject.SetActive( true );
							}
							else
							{
								gradeSprite.gameObject.SetActive( true );
								gradeFrameSprite.gameObject.SetActive( false );
							}

						}
						else if(!isCheckOopart && oopartSlotLimit <= charCardLevel)
						{
							uiEventTrigger.onClick.Clear();
							EventDelegate ed = new EventDelegate(this, "OnOopartsPlusIconClick");
							EventDelegate.Parameter epGameObjecteParameter = new EventDelegate.Parameter();
							epGameObjecteParameter.obj = m_DeckOopartsList[i].gameObject;
							epGameObjecteParameter.expectedType = typeof(GameObject);
							ed.parameters[0] = epGameObjecteParameter;

							// 버튼 확대 및 회전 연출.
							EventDelegate ed_Scale = new EventDelegate(this, "ButtonTweenScale");
							EventDelegate.Parameter epScaleParameter = new EventDelegate.Parameter();
							epScaleParameter.obj = m_DeckOopartsList[i].gameObject.transform;
							epScaleParameter.expectedType = typeof(Transform);
							ed_Scale.parameters[0] = epScaleParameter;

							uiEventTrigger.onClick.Clear();
							uiEventTrigger.onClick.Add( ed );
							uiEventTrigger.onClick.Add( ed_Scale );

							gradeSprite.gameObject.SetActive( true );
							gradeFrameSprite.gameObject.SetActive( false );
							iconTexture.gameObject.SetActive( false );
							emptySprite.gameObject.SetActive( false );
							enchantLabel.gameObject.SetActive( false );
							unUnsedSprite.gameObject.SetActive( true );
							unUnsedLabel.gameObject.SetActive( false );
							backSprite.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(3).ToLower();
						}
					}
				}	
			}
		}
	}

	/// <summary>
	/// Unlock hint for a locked ooparts slot. Grades from the character's current grade up to the
	/// system grade limit are scanned, and the first grade whose limit for this slot is at least 1
	/// is named in the toast. The toast's level comes from the slot position, not from the table.
	/// </summary>
	public void OnOopartsLockIconClick(GameObject obj)
	{
		if(obj != null)
		{
			UIUserData uiUserData = obj.GetComponent<UIUserData>();

			if(uiUserData != null)
			{
				int seq = uiUserData.m_Tag;
				int currCardIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx;
				CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(currCardIdx);

				if(charCardInfo != null)
				{
					int currGrade = charCardInfo.Grade;
					int maxGrade = SingletonGO<TableMGR>.Instance.SystemInfoData.GetCharGradeLimit.val;
					for (int i = currGrade; i <= maxGrade; i++)
					{
						CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(i);
					
						if(charSlotInfo != null)
						{
							int[] oopartsLimitArr = charSlotInfo.OopartsSlot;
							int idx = seq - 1;
							int needLevel = oopartsLimitArr[idx];
							if(needLevel >=  1)
							{
								// Same level rule as the slot caption: slot index 0 shows level 1,
								// index 2 shows level 10, index 3 shows level 15.
								int level = (idx) * 5;
								if(idx == 0)
								{
									level = 1;
								}
								
								// No new toast is shown while the scene reports one already
								// displayed.
								if(!LobbySceneController.Instance.m_IsToast)
								{
									SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1006), 
																									SingletonGO<TableMGR>.Instance.CharacterGradeConverter(i),
																									level));
								}
								break;
							}

						}
					}
				}
			}			
		}
	}
	/// <summary>
	/// The add action on an empty ooparts slot only switches tabs. If the ooparts tab is already
	/// shown, nothing happens.
	/// </summary>
	public void OnOopartsPlusIconClick(GameObject obj)
	{
		if(m_CharacterMenuType != CharacterMenuType.ooparts)
		{
			m_CharacterMenuType = CharacterMenuType.ooparts;
			SetEquipToggle();
		}
	}

	/// <summary>
	/// Hero-skill counterpart of SetDeckOoparts. Each widget is reset to the empty back, filled
	/// from the deck hero whose SlotIdx equals the slot number, then locked or opened from the
	/// grade's HeroSlot limits. An occupied slot's click opens the unequip tip.
	/// </summary>
	private void			SetDeckHero(CharHero[] charHeroList, int charCardIdx, int charCardLevel)
	{
		CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charCardIdx);

		if(charCardInfo != null)
		{
			// Character Basic Info
			CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);

			if(charInfo != null)
			{
				// Character Slot Info
				int grade = charCardInfo.Grade;
				CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(grade);
				
				if(charSlotInfo != null)
				{
					int[] HeroLimitArr = charSlotInfo.HeroSlot;
					// 영웅 스킬 정보 설정
					for(int i=0 ; i < m_DeckHeroSkillList.Count; i++)
					{
						bool isCheckHero = false;
						UIEventTrigger uiEventTrigger = m_DeckHeroSkillList[i].EventTriggerList[0];
						UISprite backSprite = m_DeckHeroSkillList[i].SpriteList[0];
						UITexture iconTexture = m_DeckHeroSkillList[i].TextureList[0];
						UISprite heroStarSprite = m_DeckHeroSkillList[i].SpriteList[1];
						UISprite emptySprite = m_DeckHeroSkillList[i].SpriteList[2];
						UILabel unUnsedLabel = m_DeckHeroSkillList[i].LabelList[1];
						UILabel enterLabel = m_DeckHeroSkillList[i].LabelList[0];
						UILabel enchantLabel = m_DeckHeroSkillList[i].LabelList[2];

						enterLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 158);
						

						backSprite.depth		= 6;
						iconTexture.depth 		= 7;
						heroStarSprite.depth	= 8;
						emptySprite.depth       = 9;
						unUnsedLabel.depth		= 10;
						

						int seq = i + 1;
						UIUserData uiUserData = m_DeckHeroSkillList[i].UserData;
						uiUserData.m_Tag = seq;
						
						iconTexture.mainTexture = null;
						backSprite.spriteName = "img_character_heroskill_empty";

						heroStarSprite.gameObject.SetActive( false );
						iconTexture.gameObject.SetActive( false );
						emptySprite.gameObject.SetActive( false );
						unUnsedLabel.gameObject.SetActive( false );
						enterLabel.gameObject.SetActive( false );
						enchantLabel.gameObject.SetActive( false );

						if(string.IsNullOrEmpty(unUnsedLabel.text))
						{
							// The caption shows grade i + 3 with the fixed levels 1, 15 and 25 for
							// slots 0, 1 and 2. It is written only while the label is empty.
							var gradeStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 137), SingletonGO<TableMGR>.Instance.CharacterGradeConverter(i + 3));
							var levelValue = 0;
							switch (i)
							{
								case 0 :
									levelValue = 1;
									break;
								case 1 :
									levelValue = 15;
									break;
								case 2 :
									levelValue = 25;
									break;
							}
							var levelStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 50), levelValue);
							unUnsedLabel.text = string.Format("{0}\n{1}", gradeStr, levelStr);
						}

						for(int j=0 ; j < charHeroList.Length; j++)
						{
							int slotIdx = charHeroList[j].SlotIdx;
							int userHeroIdx = charHeroList[j].UserHeroIdx;
							int resIdx = charHeroList[j].ResIdx;
							int used = charHeroList[j].Used;
							int heroIdx = charHeroList[j].HeroIdx;
							int pieceCnt = charHeroList[j].PieceCnt;

							if(slotIdx == seq)
							{
								// 영웅 스킬 리소스 정보
								CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charHeroList[j].HeroIdx);
								if(charHeroInfo != null)
								{
									// The star sprite name ends in the star count, and the icon is
									// the hero's skill icon name with "_n" appended.
									heroStarSprite.spriteName			= "img_heroskill_star_" + charHeroInfo.Stars.ToString();
									
									var heroResInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
									if(heroResInfo != null)
									{
										iconTexture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(heroResInfo.SkillIconSpriteName + "_n");										
									}
									
								}

								isCheckHero = true;

								heroStarSprite.gameObject.SetActive( true );
								iconTexture.gameObject.SetActive( true );
								enchantLabel.gameObject.SetActive( true );
								unUnsedLabel.gameObject.SetActive( false );
								emptySprite.gameObject.SetActive( false );

								enchantLabel.text = string.Format("Lv.{0}",charHeroList[j].HeroLv);

								EventDelegate ed = new EventDelegate(this, "OnShowHeroSkillTipClick");

								EventDelegate.Parameter epUserDataParameter = new EventDelegate.Parameter();
								// The tip handler gets the slot's UIUserData rather than its
								// GameObject, and reads "data_heroSkill" from it.
								epUserDataParameter.obj = uiUserData;
								epUserDataParameter.expectedType = typeof(UIUserData);
								ed.parameters[0] = epUserDataParameter;

								// 버튼 확대 및 회전 연출.
								EventDelegate ed_Scale = new EventDelegate(this, "ButtonTweenScale");
								EventDelegate.Parameter epScaleParameter = new EventDelegate.Parameter();
								epScaleParameter.obj = m_DeckHeroSkillList[i].gameObject.transform;
								epScaleParameter.expectedType = typeof(Transform);
								ed_Scale.parameters[0] = epScaleParameter;

								uiEventTrigger.onClick.Clear();
								uiEventTrigger.onClick.Add( ed );
								uiEventTrigger.onClick.Add( ed_Scale );

								// 데이터 적재
								DataUI_HeroSkill dataUI_HeroSkill 	= new DataUI_HeroSkill();
								dataUI_HeroSkill.m_SlotIdx 			= slotIdx;
								dataUI_HeroSkill.m_UserHeroIdx 		= userHeroIdx;
								dataUI_HeroSkill.m_ResIdx 			= resIdx;
								dataUI_HeroSkill.m_Used 			= used;
								dataUI_HeroSkill.m_HeroIdx 			= heroIdx;
								dataUI_HeroSkill.m_PieceCnt 		= pieceCnt;
								uiUserData.SetValue("data_heroSkill", dataUI_HeroSkill);
								break;
							}
						}

						int heroSlotLimit = HeroLimitArr[i];

						// A limit of -1, or one above the character level, locks the slot: the
						// lock back sprite and caption are shown and the click gives the unlock
						// hint, even when a hero is equipped there.
						if(heroSlotLimit == -1 || heroSlotLimit > charCardLevel)
						{
							uiEventTrigger.onClick.Clear();
							EventDelegate ed = new EventDelegate(this, "OnHeroSkillLockIconClick");
							EventDelegate.Parameter epGameObjecteParameter = new EventDelegate.Parameter();
							epGameObjecteParameter.obj = m_DeckHeroSkillList[i].gameObject;
							epGameObjecteParameter.expectedType = typeof(GameObject);
							ed.parameters[0] = epGameObjecteParameter;

							// 버튼 확대 및 회전 연출.
							EventDelegate ed_Scale = new EventDelegate(this, "ButtonTweenScale");
							EventDelegate.Parameter epScaleParameter = new EventDelegate.Parameter();
							epScaleParameter.obj = m_DeckHeroSkillList[i].gameObject.transform;
							epScaleParameter.expectedType = typeof(Transform);
							ed_Scale.parameters[0] = epScaleParameter;

							uiEventTrigger.onClick.Clear();
							uiEventTrigger.onClick.Add( ed );
							uiEventTrigger.onClick.Add( ed_Scale );

							backSprite.spriteName = "img_character_heroskill_lock";
							unUnsedLabel.gameObject.SetActive(true);

						}
						else if(!isCheckHero && heroSlotLimit <= charCardLevel)
						{
							uiEventTrigger.onClick.Clear();
							EventDelegate ed = new EventDelegate(this, "OnHeroSkillPlusIconClick");
							EventDelegate.Parameter epGameObjecteParameter = new EventDelegate.Parameter();
							epGameObjecteParameter.obj = m_DeckHeroSkillList[i].gameObject;
							epGameObjecteParameter.expectedType = typeof(GameObject);
							ed.parameters[0] = epGameObjecteParameter;

							// 버튼 확대 및 회전 연출.
							EventDelegate ed_Scale = new EventDelegate(this, "ButtonTweenScale");
							EventDelegate.Parameter epScaleParameter = new EventDelegate.Parameter();
							epScaleParameter.obj = m_DeckHeroSkillList[i].gameObject.transform;
							epScaleParameter.expectedType = typeof(Transform);
							ed_Scale.parameters[0] = epScaleParameter;

							uiEventTrigger.onClick.Clear();
							uiEventTrigger.onClick.Add( ed );
							uiEventTrigger.onClick.Add( ed_Scale );

							iconTexture.gameObject.SetActive( false );
							emptySprite.gameObject.SetActive( true );
							unUnsedLabel.gameObject.SetActive( false );

						}
					}
				}	
			}
		}
	}

	/// <summary>
	/// Unlock hint for a locked hero slot, scanning grades as the ooparts version does. The level
	/// comes from the fixed table 1, 15, 25 by slot index; an index past 2 leaves it 0.
	/// </summary>
	public void OnHeroSkillLockIconClick(GameObject obj)
	{
		if(obj != null)
		{
			UIUserData uiUserData = obj.GetComponent<UIUserData>();

			if(uiUserData != null)
			{
				int seq = uiUserData.m_Tag;
				int currCardIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.UserChar.CharIdx;
				CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(currCardIdx);

				if(charCardInfo != null)
				{
					int currGrade = charCardInfo.Grade;
					int maxGrade = SingletonGO<TableMGR>.Instance.SystemInfoData.GetCharGradeLimit.val;
					for (int i = currGrade; i <= maxGrade; i++)
					{
						CCharSlotInfo charSlotInfo = SingletonGO<TableMGR>.Instance.GetCharSlotInfoByGrade(i);
					
						if(charSlotInfo != null)
						{
							int[] HeroLimitArr = charSlotInfo.HeroSlot;
							int idx = seq - 1;
							int needLevel = HeroLimitArr[idx];
							if(needLevel >=  1)
							{
								int level = 0;
								switch (idx)
								{
									case 0 :
										level = 1;
										break;
									case 1 :
										level = 15;
										break;
									case 2 :
										level = 25;
										break;
								}

								if(!LobbySceneController.Instance.m_IsToast)
								{
									SingletonGO<ViewControllerMGR>.Instance.ShowToast(string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 1006), 
																									SingletonGO<TableMGR>.Instance.CharacterGradeConverter(i),
																									level));
								}
								
								break;
							}
						}
					}
				}
			}			
		}
	}
	/// <summary>
	/// Switches to the hero tab only when another tab is shown.
	/// </summary>
	public void OnHeroSkillPlusIconClick(GameObject obj)
	{
		if(m_CharacterMenuType != CharacterMenuType.heroSkill)
		{
			m_CharacterMenuType = CharacterMenuType.heroSkill;
			SetEquipToggle();
		}

	}

	/// <summary>
	/// Character tab click. Input and the back key are blocked while the adventure detail for
	/// category 1 is requested, and NewCheck clears the marks seen so far. The active tab's new
	/// badge is drawn at 30 px and (63, 23), the other at 26 px and (60, 20).
	/// </summary>
	public void OnClickCharacter()
	{
		UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkDeckCharacter);

		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		WebRequest.UserAdventureDetail(1, ResponseUserCharAdventureDetail ); // 모험상세(캐릭)요청
	
		NewCheck();
		
		if(m_CharTabNewObj.gameObject.activeSelf)
		{
			m_CharTabNewObj.transform.localPosition = new Vector3(63,23);
			m_CharTabNewObj.height = 30;
			m_CharTabNewObj.width = 30;
		}
		if(m_OopartTabNewObj.gameObject.activeSelf)
		{
			m_OopartTabNewObj.transform.localPosition = new Vector3(60,20);
			m_OopartTabNewObj.width = 26;
			m_OopartTabNewObj.height = 26;
		}
	}

	/// <summary>
	/// Adventure details for characters have arrived. If this tab's flag is set, it is consumed and
	/// the list is either requested once or re-sorted from the cached inventory. The tutorial step
	/// runs only when no grow-guide reward is pending, and input is unblocked at the end.
	/// </summary>
	private void ResponseUserCharAdventureDetail(WebResponse.ResponseData response)
	{
		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		if ( response.Success )
		{
			if(!m_IsCheckCharacterButton)
			{
				m_IsCheckOopartsButton = true;
				m_IsCheckHeroButton = true;
			}
			else
			{
				m_IsCheckCharacterButton = false;
				m_IsCheckOopartsButton = true;
				m_IsCheckHeroButton = true;

				if(!m_IsCheckCharacterPacket)
				{
					m_IsCheckCharacterPacket = true;
					UICamera.ignoreAllEvents = true;
					AllowBackKey = false;
					WebRequest.UserCharacterList( SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx, ResponseUserCharacterList);
				}
				else
				{
					SetCharacterSortList(LobbySceneController.Instance.m_CharacterSortType);
				}
			}

			if(SingletonGO<UserAccount>.Instance.ThisResultGame.Guide == 0)
			{
				MonoSingleton<TutorialManager>.Instance.EnterCharacter();
			}
		}	

		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	public void OnTutorialCharacterRefresh()
	{
		SetCharacterSortList(LobbySceneController.Instance.m_CharacterSortType);
	}

	/// <summary>
	/// On failure the list is not rebuilt; only input and the back key are restored.
	/// </summary>
	private void ResponseUserCharacterList(WebResponse.ResponseData response)
	{
		if ( response.Success )
		{
			SetCharacterSortList(LobbySceneController.Instance.m_CharacterSortType);
		}
		else
		{
			UICamera.ignoreAllEvents = false;
			AllowBackKey = true;
		}
	}
	
	/// <summary>
	/// Copies the owned-character slots into a new list so sorting does not reorder the inventory,
	/// and starts a new new-item list. It stores the sort type on the scene controller where the
	/// list sort reads it, updates the sort captions, sorts, binds the scroll and unblocks input.
	/// </summary>
	private void			SetCharacterSortList(LobbySceneController.CharacterSortType characterSortType = LobbySceneController.CharacterSortType.GradeUp)
	{
		m_CharacterListUpObj.SetActive( false );

		m_UserCharacterList = new List<UserCharCard>( SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory.Slot );
		m_NewCharacterList = new List<UserCharCard>();

		LobbySceneController.Instance.m_CharacterSortType = characterSortType;

		CharacterListUpTextColor();
		SortChartList( m_UserCharacterList );
		
		SetCharacterList();

		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	/// <summary>
	/// Orders the list in place. The current deck's character comes first, then characters used by
	/// other decks, then newly obtained ones, then the rest, each group sorted by
	/// ComUtils.CharacterListSortCallBack. With A current, B in deck 2, C new and D plain, the
	/// result is A, B, C, D.
	/// </summary>
	private void SortChartList( List<UserCharCard> tList )
	{
		DeckInventory deckInventory = SingletonGO<UserAccount>.Instance.m_DeckInventory; // 덱 인벤토리
		List<CUserDeck> deckList = deckInventory.Slot.ConvertAll<CUserDeck>( ( CUserSlotBaseForCard item ) => { return (CUserDeck) item; } );
		CUserDeck currentDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
		UserCharCard currentChar = currentDeck.UserChar;
		List<UserCharCard> equipList = new List<UserCharCard>();
		List<UserCharCard> noEquipList = new List<UserCharCard>();
		List<UserCharCard> charAllList = new List<UserCharCard>();
		List<UserCharCard> delList = new List<UserCharCard>();
		// currentChar starts as the deck's own card object and is replaced by the matching
		// inventory entry when one is found, so the first row can come from outside the inventory.
		int currentCharIdx = currentChar.UserCharIdx;

		if(deckList != null)
		{
			//카드정보들을 덱에 있을시 리스트에 저장
			for(int i=0; i < deckList.Count; ++i)
			{
				CUserDeck userDeck = deckList[i];
				UserCharCard useDeckChar = userDeck.UserChar;
				int userDeckUserCharIdx = useDeckChar.UserCharIdx;

				for(var j=0; j < tList.Count; j++)
				{
					if(currentCharIdx != userDeckUserCharIdx)
					{
						if(tList[j].UserCharIdx == userDeckUserCharIdx && !equipList.Contains(tList[j]))
						{
							equipList.Add(tList[j]);
							delList.Add(tList[j]);
						}
					}
					else
					{
						if(tList[j].UserCharIdx == currentCharIdx)
						{
							currentChar = tList[j];
							delList.Add(tList[j]);
						}
					}
				}
			}

			for (int i = 0; i < tList.Count; i++)
			{
				if(tList[i].NewGet == 1)
				{
					noEquipList.Add(tList[i]);
					delList.Add(tList[i]);
				}
			}

			// Removal happens after the scans so the loops above never modify tList while indexing
			// it.
			for(var j=0; j < delList.Count; j++)
			{
				tList.Remove(delList[j]);
			}
		}
		charAllList.AddRange(tList);

		equipList.Sort( ComUtils.CharacterListSortCallBack );
		noEquipList.Sort( ComUtils.CharacterListSortCallBack );
		charAllList.Sort( ComUtils.CharacterListSortCallBack );

		// The list is refilled in place, so m_UserCharacterList keeps the same object.
		tList.Clear();
		tList.Add(currentChar);
		tList.AddRange(equipList);
		tList.AddRange(noEquipList);
		tList.AddRange(charAllList);
	}

	/// <summary>
	/// Resets all four sort labels to white and highlights the chosen one. It sets the caption to
	/// that order's string and moves the marker to the chosen label's height; an unknown type gets
	/// the grade-descending look.
	/// </summary>
	private void			CharacterListUpTextColor()
	{
		// 정렬 텍스트 초기화
		m_CharacterListUpGradeUp.gradientBottom = Color.white;
		m_CharacterListUpGradeDown.gradientBottom = Color.white;
		m_CharacterListUpLevelUp.gradientBottom = Color.white;
		m_CharacterListUpLevelDown.gradientBottom = Color.white;
		
		var type = LobbySceneController.Instance.m_CharacterSortType;
		// 정렬 타입 대입
		if(type == LobbySceneController.CharacterSortType.GradeUp)
		{
			m_CharacterListUpGradeUp.gradientBottom	= ComUtils.SelectedSortType_LabelColor();
			m_CharacterCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
			m_CharacterCrnSort.transform.localPosition = new Vector2(m_CharacterCrnSort.transform.localPosition.x, m_CharacterListUpGradeUp.transform.localPosition.y);
		}
		else if(type == LobbySceneController.CharacterSortType.GradeDown)
		{
			m_CharacterListUpGradeDown.gradientBottom	= ComUtils.SelectedSortType_LabelColor();
			m_CharacterCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 61);
			m_CharacterCrnSort.transform.localPosition = new Vector2(m_CharacterCrnSort.transform.localPosition.x, m_CharacterListUpGradeDown.transform.localPosition.y);
		}
		else if(type == LobbySceneController.CharacterSortType.LevelUp)
		{
			m_CharacterListUpLevelUp.gradientBottom	= ComUtils.SelectedSortType_LabelColor();
			m_CharacterCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 64);
			m_CharacterCrnSort.transform.localPosition = new Vector2(m_CharacterCrnSort.transform.localPosition.x, m_CharacterListUpLevelUp.transform.localPosition.y);
		}
		else if(type == LobbySceneController.CharacterSortType.LevelDown)
		{
			m_CharacterListUpLevelDown.gradientBottom	= ComUtils.SelectedSortType_LabelColor();
			m_CharacterCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 65);
			m_CharacterCrnSort.transform.localPosition = new Vector2(m_CharacterCrnSort.transform.localPosition.x, m_CharacterListUpLevelDown.transform.localPosition.y);
		}
		else // 기본 초기화
		{
			m_CharacterListUpGradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_CharacterCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
			m_CharacterCrnSort.transform.localPosition = new Vector2(m_CharacterCrnSort.transform.localPosition.x, m_CharacterListUpGradeUp.transform.localPosition.y);
		}
	}

	/// <summary>
	/// Binds the character list to its scroll. The old item delegate is dropped so the new one,
	/// which reads the current m_UserCharacterList, is installed. The tab new badge is hidden here
	/// and turned back on by the delegate when it draws a new item.
	/// </summary>
	private void SetCharacterList()
	{
		m_CharacterMenuType = CharacterMenuType.character;

		m_EndlessScroll_Char.onInitializeItem = null;
		this.dataCharacter.Clear();

		m_CharTabNewObj.gameObject.SetActive(false);

		// Draws list item seq. It sets the adventure mark, the deck marker, grade sprites, name
		// and level, the costume icon and collabo look, and the new mark. It stores a
		// Data_Character on the item and in dataCharacter, then binds the item click to
		// OnCharacterObjectListClick.
		UIRecycleListScroll.OnInitializeItem eventHandler = delegate( UIItemDisplayInfo go, int seq )
		{
			int userCharIdx = m_UserCharacterList[seq].UserCharIdx;
			int used = m_UserCharacterList[seq].Used;
			int level = m_UserCharacterList[seq].Level;
			int charIdx = m_UserCharacterList[seq].CharIdx;
			int exp = m_UserCharacterList[seq].Exp;
			int adventure = m_UserCharacterList[seq].Adventure;
			int NewGet = m_UserCharacterList[seq].NewGet;
			int costumeIdx = m_UserCharacterList[seq].CostumeIdx;
			int limitPeriod = m_UserCharacterList[seq].ActLimitTime;
			UICharacterDisplayInfo uiCharacterDisplayInfo = (UICharacterDisplayInfo) go;

			uiCharacterDisplayInfo.Index = seq;
			uiCharacterDisplayInfo.spriteSelect.gameObject.SetActive(false);
			
			uiCharacterDisplayInfo.spriteNew.gameObject.SetActive(false);
			uiCharacterDisplayInfo.Adventure.gameObject.SetActive(false);
			uiCharacterDisplayInfo.wearSprite.gameObject.SetActive(false);
			
			CUserDeck userDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
			int currentCharIdx = userDeck.UserChar.UserCharIdx;

			// The current deck's character gets the equipped caption. Another character gets "deck
			// n" for the first deck in inventory order that uses it, and no marker when no deck
			// does.
			bool isEnableCardWear = false;
			if(currentCharIdx == userCharIdx)
			{
				isEnableCardWear = true;
			}

			if(adventure != 0)
			{
				uiCharacterDisplayInfo.Adventure.gameObject.SetActive(true);
				uiCharacterDisplayInfo.AdventureLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,213);
			}

			//장착가능시
			if(isEnableCardWear)
			{
				uiCharacterDisplayInfo.wearLabel.gradientTop = ComUtils.WearLabel_GradientColor_Top();
				uiCharacterDisplayInfo.wearLabel.gradientBottom = ComUtils.WearLabel_GradientColor_Bottom();
				uiCharacterDisplayInfo.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 96);
				uiCharacterDisplayInfo.wearSprite.gameObject.SetActive(true);
			}
			else
			{
				DeckInventory deckInven = SingletonGO<UserAccount>.Instance.m_DeckInventory;
				List<CUserDeck> deckList = deckInven.Slot.ConvertAll<CUserDeck>( ( CUserSlotBaseForCard item ) => { return (CUserDeck) item; } );
				bool isDeckUse = false;
				int deckIdx = 0;

				for(int i=0 ; i < deckList.Count; i++) //덱 갯수만큼 for문
				{
					int deckUserCharIdx = deckList[i].UserChar.UserCharIdx;
					//현재 카드가 덱에 있을시
					if(userCharIdx == deckUserCharIdx)
					{
						deckIdx = i + 1; //현재 덱 Idx를 구한다.
						isDeckUse = true;
						break;
					}
					if(isDeckUse)
					{
						break;
					}
				}

				if(isDeckUse)
				{
					uiCharacterDisplayInfo.wearLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 97), deckIdx.ToString());
					uiCharacterDisplayInfo.wearLabel.gradientTop = ComUtils.WearDeckLabel_GradientColor_Top();
					uiCharacterDisplayInfo.wearLabel.gradientBottom = ComUtils.WearDeckLabel_GradientColor_Bottom();
					uiCharacterDisplayInfo.wearSprite.gameObject.SetActive(true);
				}
				else
				{
					uiCharacterDisplayInfo.wearSprite.gameObject.SetActive(false);
				}	
			}

			CCharCardInfo charCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charIdx);

			if(charCardInfo != null)
			{
				uiCharacterDisplayInfo.gradeSprite.spriteName = "grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
				
				uiCharacterDisplayInfo.gradeSpriteLine.spriteName = "img_character_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
				uiCharacterDisplayInfo.levelLabel.text = "Lv " + level.ToString();
				uiCharacterDisplayInfo.gradeSpriteBg.spriteName = "img_character_bg_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(charCardInfo.Grade).ToLower();
				
				CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charCardInfo.ResIdx);

				if(charInfo != null)
				{
					uiCharacterDisplayInfo.nameLabel.text = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
				}
				uiCharacterDisplayInfo.ExpLabel.gameObject.SetActive( false );

				// The icon loads only when the costume is found in the table. Otherwise the widget
				// keeps whatever texture it had.
				CostumeDataInfo costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);

				if(costumeData != null)
				{
					var iconStr = SingletonGO<TableMGR>.Instance.ResCostumeData.FindCharIconStrFromResCostumeIdxnGrade(costumeData.CostumeResIdx, (GradeIdx)costumeData.EquipGrade, costumeData.EquipType, (GradeIdx)charCardInfo.Grade);
					
					LoadCharacterIcon(iconStr, uiCharacterDisplayInfo.iconTexture);
				}

				// cType == 5 콜라보
				if(charCardInfo.Type  == 5)
				{
					uiCharacterDisplayInfo.FXCollaboObj.SetActive(true);
					switch ( charCardInfo.CollaboIdx )
					{
						case 1 :
						uiCharacterDisplayInfo.CollaboSprite.spriteName = "icon_collabo_character_mudo";
						break;
						case 2 :
						uiCharacterDisplayInfo.CollaboSprite.spriteName = "icon_collabo_yulgang_s";
						break;
						case 3 :
						uiCharacterDisplayInfo.CollaboSprite.spriteName = "icon_collabo_character_rapper";
						break;
					}
					uiCharacterDisplayInfo.nameLabel.color = Color.yellow;
				}
				else
				{
					uiCharacterDisplayInfo.FXCollaboObj.SetActive(false);
					uiCharacterDisplayInfo.nameLabel.color = Color.white;
				}

			}

			if(NewGet == 1)
			{
				uiCharacterDisplayInfo.spriteNew.gameObject.SetActive(true);
				m_CharTabNewObj.gameObject.SetActive(true);
				m_NewCharacterList.Add(m_UserCharacterList[seq]);
			}

			// The costume alert is set only for a positive costume index and shows when the
			// costume's Type is not 1. For index 0 the alert keeps its previous state.
			if(costumeIdx > 0)
			{
				var costumeData = SingletonGO<TableMGR>.Instance.CostumeData.FindFromCostumeIdx(costumeIdx);
				uiCharacterDisplayInfo.CostumeAlertObj.SetActive(costumeData != null && costumeData.Type != 1);
			}
			
			UIUserData uiUserData = ComUtils.AddComponent<UIUserData>(((UICharacterDisplayInfo) go).gameObject);
			var dataCharacter = new Data_Character();
			dataCharacter.m_UserCharIdx = userCharIdx;
			dataCharacter.m_Used = used;
			dataCharacter.m_Level = level;
			dataCharacter.m_CharIdx = charIdx;
			dataCharacter.m_Exp = exp;
			dataCharacter.m_Adventure = adventure;
			dataCharacter.m_CostumeIdx	= costumeIdx;
			dataCharacter.m_ActLimitTime = limitPeriod;
			dataCharacter.m_grade = charCardInfo.Grade;
			dataCharacter.m_CollaboIdx = charCardInfo.CollaboIdx;
			dataCharacter.m_Type = charCardInfo.Type;
			uiUserData.SetValue("data_character", dataCharacter);
			while(this.dataCharacter.Count <= seq) this.dataCharacter.Add(null);
			this.dataCharacter[seq] = dataCharacter;

			EventDelegate ed = new EventDelegate(this, "OnCharacterObjectListClick");
			EventDelegate.Parameter epGameObjecteParameter = new EventDelegate.Parameter();
			epGameObjecteParameter.obj = ((UICharacterDisplayInfo) go).gameObject;
			epGameObjecteParameter.expectedType = typeof(GameObject);
			ed.parameters[0] = epGameObjecteParameter;
			uiCharacterDisplayInfo.uiEventTrigger.onClick.Clear();
			uiCharacterDisplayInfo.uiEventTrigger.onClick.Add( ed );

			return;
			
		};

		// InitializeItem 할당
		if(m_EndlessScroll_Char.onInitializeItem == null)
		{
			m_EndlessScroll_Char.onInitializeItem = eventHandler;
		}

		// 스크롤 수량 초기화
		m_EndlessScroll_Char.Init(m_UserCharacterList.Count);
		
		OwnCharacterInven ownCharacterInven = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;
		// The bag count reads "used / max" from the owned-character inventory.
		m_CharacterBagCount.text = ownCharacterInven.GetSlotQuantity().ToString() + " / " + ownCharacterInven.GetMaxCapa().ToString();
	}

	/// <summary>
	/// Loads a character icon asynchronously. The callback checks the target because a Unity object
	/// destroyed before loading ends compares equal to null.
	/// </summary>
	private void		LoadCharacterIcon(string assetName, UITexture target)
	{

		ComUtils.AssetBundles.LoadAssetAsyncCharacterIcon<Texture>(assetName, 
															(Texture asset) => {
															// 텍스처 넣을 게임오브젝트 하기
															if(target != null) target.mainTexture = asset;
														});
	}

	/// <summary>
	/// Tutorial entry that opens the detail popup for the character at list position index. The
	/// deck info panel is hidden until ResetUserDeckList shows it again.
	/// </summary>
	public void OnCharacterTutorialClick(int index = 0)
	{
		m_Data_Character = dataCharacter[index];
		if(m_Data_Character != null)
		{
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("data_ui_character", m_Data_Character);
			m_CharacterDeckInfoRoot.SetActive(false);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
				( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_detail_info_popup)", GameCommon.m_UiCenter, intent, CheckReturnCharacterCallBack );
		
		}
	}


	/// <summary>
	/// Opens the character detail popup for a clicked item. An open ability panel is removed first,
	/// with IsDontCreateContents set around the removal so this view does not rebuild.
	/// </summary>
	public void		OnCharacterObjectListClick(GameObject obj) // 캐릭터 터치시
	{
		UIUserData uiUserData = obj.GetComponent<UIUserData>();
		Data_Character dataCharacter = uiUserData.GetValue("data_character") as Data_Character;
		m_Data_Character = dataCharacter;
		if(m_Data_Character != null)
		{
			if(m_CurrentDeckAbility != null)
			{
				IsDontCreateContents = true;
				SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(m_CurrentDeckAbility, true);
				IsDontCreateContents = false;
			}

			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("data_ui_character", m_Data_Character);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
				( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_detail_info_popup)", GameCommon.m_UiCenter, intent, CheckReturnCharacterCallBack );
		}	
	}

	/// <summary>
	/// Tutorial entry that selects the ooparts toggle and draws the ooparts list without a server
	/// request.
	/// </summary>
	public void OnTutorialClickOoparts()
	{
		m_RootToggleEquipList[1].Set( true, true );
		SetOopartsSortList(LobbySceneController.Instance.m_OopartsSortType);
	}

	/// <summary>
	/// Ooparts tab click. Adventure detail for category 2 is requested with input blocked, and new
	/// marks are cleared. The new badges are sized the other way round from OnClickCharacter, so
	/// the ooparts badge is the large one.
	/// </summary>
	public void OnClickOoparts()
	{
		UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkDeckOoparts);

		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		WebRequest.UserAdventureDetail(2, ResponseUserOopartsAdventureDetail ); // 모험상세(오파츠)요청

		NewCheck();
		
		if(m_CharTabNewObj.gameObject.activeSelf)
		{
			m_CharTabNewObj.transform.localPosition = new Vector3(60,20);
			m_CharTabNewObj.height = 26;
			m_CharTabNewObj.width = 26;
		}
		if(m_OopartTabNewObj.gameObject.activeSelf)
		{
			m_OopartTabNewObj.transform.localPosition = new Vector3(63,23);
			m_OopartTabNewObj.width = 30;
			m_OopartTabNewObj.height = 30;
		}
	}

	/// <summary>
	/// Clears new marks for items that were drawn as new. Each match resets NewGet on the list
	/// item, drops it from the new list and hides the tab badge. An empty new list just hides its
	/// badge. Hiding the ooparts badge also clears the account's ooparts alert.
	/// </summary>
	private void NewCheck()
	{
		if(m_NewCharacterList != null && m_UserCharacterList != null && m_NewCharacterList.Count > 0 && m_UserCharacterList.Count > 0)
		{
			for(int i =0; i < m_UserCharacterList.Count; i++)
			{
				for(int j = 0; j< m_NewCharacterList.Count; j++)
				{
					if(m_UserCharacterList[i].UserCharIdx == m_NewCharacterList[j].UserCharIdx)
					{
						m_UserCharacterList[i].NewGet = 0;
						m_NewCharacterList.Remove(m_NewCharacterList[j]);

						if(m_CharTabNewObj.gameObject.activeSelf)
						{
							m_CharTabNewObj.gameObject.SetActive(false);
						}
					}
				}
			}
		}
		else if(m_NewCharacterList != null && m_NewCharacterList.Count == 0 && m_CharTabNewObj.gameObject.activeSelf)
		{
			m_CharTabNewObj.gameObject.SetActive(false);
		}

		if(m_NewOopartsList != null && m_UserOopartsList != null && m_NewOopartsList.Count > 0 && m_UserOopartsList.Count > 0)
		{
			for(var i=0; i < m_UserOopartsList.Count; i++)
			{
				for(var j=0; j < m_NewOopartsList.Count; j++)
				{
					if(m_UserOopartsList[i].UserOpartIdx == m_NewOopartsList[j].UserOpartIdx)
					{
						m_UserOopartsList[i].NewGet = 0;
						m_NewOopartsList.Remove(m_NewOopartsList[j]);
						
						if(m_OopartTabNewObj.gameObject.activeSelf)
						{
							m_OopartTabNewObj.gameObject.SetActive(false);
							SingletonGO<UserAccount>.Instance.OopartsNewAlert = false;
						}
					}
				}
			}
		}
		else if(m_NewOopartsList != null && m_NewOopartsList.Count == 0 && m_OopartTabNewObj.gameObject.activeSelf)
		{
			m_OopartTabNewObj.gameObject.SetActive(false);
			SingletonGO<UserAccount>.Instance.OopartsNewAlert = false;
		}
	}

	/// <summary>
	/// Ooparts counterpart of ResponseUserCharAdventureDetail. The list request is sent without
	/// blocking input, the tutorial runs only without a pending guide reward, and analytics records
	/// the visit.
	/// </summary>
	private void ResponseUserOopartsAdventureDetail(WebResponse.ResponseData response)
	{
		if ( response.Success )
		{
			if(!m_IsCheckOopartsButton)
			{
				m_IsCheckCharacterButton = true;
				m_IsCheckHeroButton = true;
			}
			else
			{
				m_IsCheckCharacterButton = true;
				m_IsCheckOopartsButton = false;
				m_IsCheckHeroButton = true;

				if( !m_IsCheckOopartsPacket )
				{
					m_IsCheckOopartsPacket = true;

					WebRequest.UserOpartsList( ResponseUserOopartsList );
				}
				else
				{
					SetOopartsSortList(LobbySceneController.Instance.m_OopartsSortType);
				}
			}
			if(SingletonGO<UserAccount>.Instance.ThisResultGame.Guide == 0)
			{
				MonoSingleton<TutorialManager>.Instance.EnterOopart();
			}

			MonoSingleton<AnalyticsManager>.Instance.EnterOparts();
		}
		
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	private void ResponseUserOopartsList(WebResponse.ResponseData response)
	{
		if ( response.Success )
		{
			SetOopartsSortList(LobbySceneController.Instance.m_OopartsSortType);
		}
	}

	/// <summary>
	/// Rebuilds the ooparts list. It copies the inventory slots, starts a new new-item list, stores
	/// the sort type on the scene controller, updates captions, sorts and binds the scroll.
	/// </summary>
	private void			SetOopartsSortList(LobbySceneController.OopartsSortType oopartsSortType = LobbySceneController.OopartsSortType.GradeUp)
	{
		// Ooparts List Display Sort Setting
		m_OopartListUpObj.SetActive( false );

		m_UserOopartsList = new List<Oopart>( SingletonGO<UserAccount>.Instance.OopartsInven.Slot );
		m_NewOopartsList = new List<Oopart>();

		LobbySceneController.Instance.m_OopartsSortType = oopartsSortType;
		OopartsListUpTextColor();
		SortOopartsList(m_UserOopartsList);
		SetOopartsList();
	}

	/// <summary>
	/// Orders ooparts in place: equipped in the current deck, then equipped in other decks, then
	/// new ones, then the rest, each group sorted by ComUtils.OopartsSortCallBack. With X in the
	/// current deck, Y in deck 2, Z new and W plain, the result is X, Y, Z, W.
	/// </summary>
	private void SortOopartsList( List<Oopart> tList )
	{
		List<int> oopartsIdxList = new List<int>();
		List<Oopart> ShortTimeOopartList = new List<Oopart>();
		List<Oopart> EquipOopartList = new List<Oopart>();
		List<Oopart> NoEquipOopartList = new List<Oopart>();
		List<Oopart> OopartAllList = new List<Oopart>();

		DeckInventory deckInventory = SingletonGO<UserAccount>.Instance.m_DeckInventory; // 덱 인벤토리
		List<CUserDeck> deckList = deckInventory.Slot.ConvertAll<CUserDeck>( ( CUserSlotBaseForCard item ) => { return (CUserDeck) item; } );
		CUserDeck currentDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
		Oopart[] currentDeckOoparts = currentDeck.UserOparts;

		if(deckList != null)
		{
			//선택한 덱 오파츠 정보를 리스트에 저장
			for(var i=0 ; i < deckList.Count; i++)
			{
				CUserDeck userDeck = deckList[i];
				Oopart[] userDeckOopart = userDeck.UserOparts;
				for(var j=0; j < userDeckOopart.Length; j++)
				{
					oopartsIdxList.Add(userDeckOopart[j].UserOpartIdx);
				}
			}

			for(var i=0; i < oopartsIdxList.Count; i++)
			{
				for(var j=0; j < tList.Count; j++)
				{
					if(tList[j].UserOpartIdx == oopartsIdxList[i])
					{
						ShortTimeOopartList.Add(tList[j]);
						// Remove deletes the first equal entry, and j-- keeps the next element
						// from being skipped after the shift.
						tList.Remove(tList[j]);
						j--;
					}
				}
			}

			for (int i = 0; i < tList.Count; i++)
			{
				if(tList[i].NewGet == 1)
				{
					NoEquipOopartList.Add(tList[i]);
					tList.Remove(tList[i]);
					i--;
				}
			}

			// Items of the current deck move from the other-deck group into the first group.
			for(var i=0 ; i < currentDeckOoparts.Length; i++)
			{
				for(var j=0; j < ShortTimeOopartList.Count; j++)
				{
					if(ShortTimeOopartList[j].UserOpartIdx == currentDeckOoparts[i].UserOpartIdx)
					{
						EquipOopartList.Add(ShortTimeOopartList[j]);
						ShortTimeOopartList.Remove(ShortTimeOopartList[j]);
						j--;
					}
				}
			}
			OopartAllList.Clear();
			OopartAllList.AddRange(tList);
		}

		EquipOopartList.Sort( ComUtils.OopartsSortCallBack );
		ShortTimeOopartList.Sort( ComUtils.OopartsSortCallBack );
		NoEquipOopartList.Sort( ComUtils.OopartsSortCallBack );
		OopartAllList.Sort( ComUtils.OopartsSortCallBack );

		tList.Clear();
		tList.AddRange(EquipOopartList);
		tList.AddRange(ShortTimeOopartList);
		tList.AddRange(NoEquipOopartList);
		tList.AddRange(OopartAllList);
	}

	private void			OopartsListUpTextColor()
	{
		// 정렬 텍스트 초기화
		m_OopartsListUpGradeUp.gradientBottom = Color.white;
		m_OopartsListUpGradeDown.gradientBottom = Color.white;
		m_OopartsListUpLevelUp.gradientBottom = Color.white;
		m_OopartsListUpLevelDown.gradientBottom = Color.white;

		var type = LobbySceneController.Instance.m_OopartsSortType;

		// 정렬 타입 대입
		if(type == LobbySceneController.OopartsSortType.GradeUp)
		{
			m_OopartsListUpGradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_OopartsCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
			m_OopartcrnSort.transform.localPosition = new Vector2(m_OopartcrnSort.transform.localPosition.x, m_OopartsListUpGradeUp.transform.localPosition.y);
		}
		else if(type == LobbySceneController.OopartsSortType.GradeDown)
		{
			m_OopartsListUpGradeDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_OopartsCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 61);
			m_OopartcrnSort.transform.localPosition = new Vector2(m_OopartcrnSort.transform.localPosition.x, m_OopartsListUpGradeDown.transform.localPosition.y);
		}
		else if(type == LobbySceneController.OopartsSortType.LevelUp)
		{
			m_OopartsListUpLevelUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_OopartsCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 64);
			m_OopartcrnSort.transform.localPosition = new Vector2(m_OopartcrnSort.transform.localPosition.x, m_OopartsListUpLevelUp.transform.localPosition.y);
		}
		else if(type == LobbySceneController.OopartsSortType.LevelDown)
		{
			m_OopartsListUpLevelDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_OopartsCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 65);
			m_OopartcrnSort.transform.localPosition = new Vector2(m_OopartcrnSort.transform.localPosition.x, m_OopartsListUpLevelDown.transform.localPosition.y);
		}
		else // 기본 초기화
		{
			m_OopartsListUpGradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
			m_OopartsCrn.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 60);
			m_OopartcrnSort.transform.localPosition = new Vector2(m_OopartcrnSort.transform.localPosition.x, m_OopartsListUpGradeUp.transform.localPosition.y);
		}
	}

	/// <summary>
	/// Binds the ooparts list to its scroll, dropping the old delegate first, and updates the bag
	/// count.
	/// </summary>
	private void SetOopartsList()
	{
		m_CharacterMenuType = CharacterMenuType.ooparts;
		m_EndlessScroll_OOparts.onInitializeItem = null;

		// Draws oopart item seq. It resets every marker, sets the new mark and the deck marker,
		// then grade sprites, icon, level color and type markers. It binds the detail click and
		// stores a DataUI_Ooparts whose m_IsCheckChange is false only for items in the current
		// deck.
		UIRecycleListScroll.OnInitializeItem eventHandler_of_endlessScroll2 = delegate( UIItemDisplayInfo go, int seq )
		{
			int slotIdx = m_UserOopartsList[seq].SlotIdx;
			int userOopartIdx = m_UserOopartsList[seq].UserOpartIdx;
			int oopartIdx = m_UserOopartsList[seq].OpartIdx;
			int used = m_UserOopartsList[seq].Used;
			int level = m_UserOopartsList[seq].Level;
			int minLevelupRate = m_UserOopartsList[seq].MinLevelupRate;
			int NewGet = m_UserOopartsList[seq].NewGet;
			bool isWearEnable = true;
			UIOopartsDisplayInfo uiOopartsDisplayInfo = (UIOopartsDisplayInfo) go;

			uiOopartsDisplayInfo.Index = seq;
			
			uiOopartsDisplayInfo.wearSprite.gameObject.SetActive( false);
			uiOopartsDisplayInfo.spriteNew.gameObject.SetActive( false);
			uiOopartsDisplayInfo.ExpLabel.gameObject.SetActive( false ); 
			uiOopartsDisplayInfo.CollaboSprite.gameObject.SetActive(false);
			uiOopartsDisplayInfo.Adventure.gameObject.SetActive(false);
			uiOopartsDisplayInfo.nameLabel.gameObject.SetActive(false);
			uiOopartsDisplayInfo.RentalLabel.gameObject.SetActive(false);
			uiOopartsDisplayInfo.OverObj.SetActive(false);
			uiOopartsDisplayInfo.wearLabel.text = string.Empty;
			uiOopartsDisplayInfo.levelLabel.color = Color.white;

			int currentDeckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
			Oopart[] m_UserCurrentDeckOoparts = m_UserDeckList[currentDeckIdx - 1].UserOparts;
			// Only the local copy of NewGet is cleared. The item joins m_NewOopartsList, and
			// NewCheck clears the real mark on the next tab switch.
			if(NewGet == 1)
			{
				NewGet = 0;
				uiOopartsDisplayInfo.spriteNew.gameObject.SetActive(true);
				m_NewOopartsList.Add(m_UserOopartsList[seq]);
			}

			if( m_UserCurrentDeckOoparts != null && m_UserCurrentDeckOoparts.Length >= 0 )
			{
				bool isCheckOoparts = false;
				for(int i = 0; i < m_UserCurrentDeckOoparts.Length; i++ )
				{
					int uerDeckOopartIdx = m_UserCurrentDeckOoparts[i].UserOpartIdx;
					int deckSlotIdx = m_UserCurrentDeckOoparts[i].SlotIdx;

					// An item equipped in the current deck takes that deck's slot number, so the
					// detail popup gets the equipped slot.
					if(userOopartIdx == uerDeckOopartIdx)
					{
						isCheckOoparts = true;
						slotIdx = deckSlotIdx;
						break;
					}
				}

				// 장착가능시
				if(isCheckOoparts)
				{
					uiOopartsDisplayInfo.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 96);
					uiOopartsDisplayInfo.wearLabel.gradientTop = new Color32(248, 209, 28, 255);
					uiOopartsDisplayInfo.wearLabel.gradientBottom = new Color32(255, 245, 32, 255);		
					uiOopartsDisplayInfo.wearLabel.applyGradient = true;
					uiOopartsDisplayInfo.wearSprite.gameObject.SetActive(true);
					isWearEnable = false;
				}
				else
				{
					DeckInventory deckInven = SingletonGO<UserAccount>.Instance.m_DeckInventory;
					List<CUserDeck> deckList = deckInven.Slot.ConvertAll<CUserDeck>( ( CUserSlotBaseForCard item ) => { return (CUserDeck) item; } );
					bool isDeckUse = false;

					// Decks are walked by m_UserDeckList position, so "deck n" uses sorted order.
					// An item found in no deck has its marker hidden.
					for(var i=0; i < deckList.Count; i++)
					{
						Oopart[] deckOoparts = m_UserDeckList[i].UserOparts;
						for(var j=0; j < deckOoparts.Length; j++)
						{
							int deckOodartUserIdx = deckOoparts[j].UserOpartIdx;
							if(userOopartIdx == deckOodartUserIdx)
							{
								uiOopartsDisplayInfo.wearLabel.gradientTop = new Color32(14, 210, 19, 255);
								uiOopartsDisplayInfo.wearLabel.gradientBottom = new Color32(12, 182, 17, 255);
								uiOopartsDisplayInfo.wearLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 97), (i+1).ToString());
								isDeckUse = true;
								break;
							}

							if(isDeckUse)
							{
								break;
							}						
						}
					}
					uiOopartsDisplayInfo.wearSprite.gameObject.SetActive(isDeckUse);
				}
			}
			
			Debug.Log("Oopart Index = " + oopartIdx);
			CCharOopartsInfo OopartInfo = SingletonGO<TableMGR>.Instance.GetOopartsInfoByIdx(oopartIdx);
			if(OopartInfo != null)
			{
				uiOopartsDisplayInfo.gradeSprite.spriteName = "oopart_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(OopartInfo.grade).ToLower();

				uiOopartsDisplayInfo.gradeSpriteBg.spriteName = "img_ooparts_back_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(OopartInfo.grade).ToLower();
				uiOopartsDisplayInfo.gradeSpriteLine.spriteName = "img_ooparts_frame_grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(OopartInfo.grade).ToLower();

				var oopartsResource = SingletonGO<TableMGR>.Instance.GetOopartsResourceInfoByResIdx(OopartInfo.ResIdx);
				if(oopartsResource != null)
					uiOopartsDisplayInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetOpartsIcon<Texture>(oopartsResource.IconSpriteName);

				// At or above MaxEnhance for its grade, the level text takes the grade color;
				// otherwise it is white.
				var oopartsGrwoup = SingletonGO<TableMGR>.Instance.GetCharOopartsGrowupInfoByGrade(OopartInfo.grade);
				if(oopartsGrwoup != null)
				{
					if(oopartsGrwoup.MaxEnhance <= level)
					{
						uiOopartsDisplayInfo.levelLabel.color = ComUtils.OopartsGradeColorConverter(OopartInfo.grade);
					}
					else
					{
						uiOopartsDisplayInfo.levelLabel.color = Color.white;
					}
				}

				// cType 2 = 콜라보 오파츠
				switch(OopartInfo.Type)
				{
					case 2:
						uiOopartsDisplayInfo.CollaboSprite.gameObject.SetActive(true);
						break;
					case 4:
						uiOopartsDisplayInfo.Adventure.gameObject.SetActive(true);
						uiOopartsDisplayInfo.nameLabel.gameObject.SetActive(true);
						if(m_UserOopartsList[seq].LimitPeriod > 0)
						{
							uiOopartsDisplayInfo.nameLabel.text = ComUtils.GetFormatTimeEventLimit(m_UserOopartsList[seq].LimitPeriod);
						}
						else
						{
							uiOopartsDisplayInfo.nameLabel.text = string.Format("[969696FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 133));
						}
						break;
					case 5:
						uiOopartsDisplayInfo.RentalLabel.gameObject.SetActive(true);
						if(m_UserOopartsList[seq].UsageLimitTime > 0)
						{
							uiOopartsDisplayInfo.RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 191);
						}
						else
						{
							uiOopartsDisplayInfo.RentalLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 195);
							uiOopartsDisplayInfo.OverObj.SetActive(true);
						}
						break;

				}
				
			}

			// The level text stays blank at 0 and reads "+5" at level 5.
			uiOopartsDisplayInfo.levelLabel.text = string.Empty;
			if(level > 0)
			{
				uiOopartsDisplayInfo.levelLabel.text = "+" + level.ToString();
			}

			EventDelegate ed = new EventDelegate(this, "OnOopartObjectDetailListClick");
			EventDelegate.Parameter epGameObjecteParameter = new EventDelegate.Parameter();
			epGameObjecteParameter.obj = ((UIOopartsDisplayInfo) go).gameObject;
			epGameObjecteParameter.expectedType = typeof(GameObject);
			ed.parameters[0] = epGameObjecteParameter;
			uiOopartsDisplayInfo.uiEventTrigger.onClick.Clear();
			uiOopartsDisplayInfo.uiEventTrigger.onClick.Add( ed );

			// 각 오파츠 DataUI 세팅
			var userData	= ComUtils.AddComponent<UIUserData>(((UIOopartsDisplayInfo) go).gameObject);
			var dataUI_Oopart = new DataUI_Ooparts();
			dataUI_Oopart.m_SlotIdx 			= slotIdx;
			dataUI_Oopart.m_Used 				= used;
			dataUI_Oopart.m_UserOpartIdx 		= userOopartIdx;
			dataUI_Oopart.m_OpartIdx 			= oopartIdx;
			dataUI_Oopart.m_Level 				= level;
			dataUI_Oopart.m_MinLevelupRate 		= minLevelupRate;
			dataUI_Oopart.m_IsCheckChange 		= isWearEnable;
			dataUI_Oopart.m_Type 		= OopartInfo.Type;
			dataUI_Oopart.m_LimitPeriod 		= m_UserOopartsList[seq].LimitPeriod;

			dataUI_Oopart.m_UsageLimitTime 		= m_UserOopartsList[seq].UsageLimitTime;
			userData.SetValue("data_ooparts", dataUI_Oopart);
			
			return;
		};

		// InitializeItem 할당
		if(m_EndlessScroll_OOparts.onInitializeItem == null)
		{
			m_EndlessScroll_OOparts.onInitializeItem = eventHandler_of_endlessScroll2;
		}

		// 스크롤 수량 초기화
		m_EndlessScroll_OOparts.Init(m_UserOopartsList.Count);

		OopartsInventory oopartsInveyVar = SingletonGO<UserAccount>.Instance.OopartsInven;
		m_OopartsBagCount.text = oopartsInveyVar.GetSlotQuantity().ToString() + " / " + oopartsInveyVar.GetMaxCapa().ToString();
	}

	/// <summary>
	/// Tutorial entry that opens the ooparts detail popup for the stored tutorial oopart, when it
	/// is set.
	/// </summary>
	public void OnTutorialOopartObjectDetailListClick()
	{
		m_DataUI_Ooparts = tutorialOparts;
		if(m_DataUI_Ooparts != null)
		{
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("data_ui_ooparts", m_DataUI_Ooparts);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
				( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_ooparts_detail_info_popup)", GameCommon.m_UiCenter, intent, CheckReturnOopartsCallBack );
		}
	}
	/// <summary>
	/// Stores the clicked oopart and requests adventure detail for category 2. The detail popup
	/// opens only from the response.
	/// </summary>
	public void OnOopartObjectDetailListClick(GameObject obj)
	{
		UIUserData uiUserData = obj.GetComponent<UIUserData>();
		DataUI_Ooparts dataUI_Ooparts = uiUserData.GetValue("data_ooparts") as DataUI_Ooparts;
		m_DataUI_Ooparts = dataUI_Ooparts;

		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		WebRequest.UserAdventureDetail(2, ResponseOopartsAdventureDetail ); // 모험상세(오파츠)요청
	}

	/// <summary>
	/// Opens the detail popup only when the request succeeded and a selection exists, then unblocks
	/// input in every case.
	/// </summary>
	private void ResponseOopartsAdventureDetail(WebResponse.ResponseData response )
	{
		UICamera.ignoreAllEvents = true;
		AllowBackKey = false;
		if ( response.Success && m_DataUI_Ooparts != null)
		{
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("data_ui_ooparts", m_DataUI_Ooparts);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
				( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_ooparts_detail_info_popup)", GameCommon.m_UiCenter, intent, CheckReturnOopartsCallBack );
		}
		
		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}

	/// <summary>
	/// Hides the given tip object; a null object is ignored.
	/// </summary>
	public void		OnOopartsTipCloseClick(GameObject obj)
	{
		if(obj != null)
		{
			obj.SetActive(false);
		}
	}

	private string SetOopartsSkillText(CCharOopartsSkillInfo oopartsSkillInfo, int levelGab)
	{
		string returnStr = string.Empty;

		int actionParam1 = oopartsSkillInfo.Aparam[0];
		int actionParam2 = oopartsSkillInfo.Aparam[1];
		int actionParam3 = oopartsSkillInfo.Aparam[2];
		int actionNumParam1 = oopartsSkillInfo.aNumP[0];
		int actionNumParam2 = oopartsSkillInfo.aNumP[1];
		int actionNumParam3 = oopartsSkillInfo.aNumP[2];
		int param1 = actionParam1;
		int param2 = actionParam2;
		int param3 = actionParam3;

		if(actionNumParam1 != -1)
		{
			param1 = actionParam1 - (levelGab * actionNumParam1);
		}
		if(actionNumParam2 != -1)
		{
			param2 = actionParam2 - (levelGab * actionNumParam2);
		}
		if(actionNumParam3 != -1)
		{
			param3 = actionParam3 - (levelGab * actionNumParam3);
		}

		if(actionParam1 == -1)
		{
			returnStr = SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx);
		}
		else if(actionParam1 != -1 && actionParam2 == -1)
		{
			returnStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param1);
		}
		else if(actionParam2 != -1 && actionParam3 == -1)
		{
			returnStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param1, param2);
		}
		else if(actionParam3 != -1)
		{
			returnStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(oopartsSkillInfo.ActionStrIdx), param1, param2, param3);
		}

		return returnStr;
	}

	private void RequestUserOopartsEquipCallBack( IDictionary json )
	{
		ResetUserDeckList();
	}

	/// <summary>
	/// Hero tab click. Unlike the other tabs it makes no adventure-detail request. A set flag is
	/// consumed here and triggers the first list request or a re-sort in star-descending order; a
	/// clear flag only sets the other two tabs' flags.
	/// </summary>
	public void OnClickHero()
	{
		
		UnityHelper.MonoSingleton<IGAWorksManager>.Instance.ShowPopUp(IGAWorksManager.LiveOperation.LinkDeckSummonHero);
		if(!m_IsCheckHeroButton)
		{
			m_IsCheckCharacterButton = true;
			m_IsCheckOopartsButton = true;
		}
		else
		{
			m_IsCheckCharacterButton = true;
			m_IsCheckOopartsButton = true;
			m_IsCheckHeroButton = false;

			if(!m_IsCheckHeroSkillPacket)
			{
				m_IsCheckHeroSkillPacket = true;
				WebRequest.UserHeroList( ResponseUserHeroList );
			}
			else
			{
				SetHeroSkillSortList(HeroSkillSortType.StarUp);
			}
		}
		
		MonoSingleton<AnalyticsManager>.Instance.EnterHero();

		NewCheck();
		
		if(m_CharTabNewObj.gameObject.activeSelf)
		{
			m_CharTabNewObj.transform.localPosition = new Vector3(60,20);
			m_CharTabNewObj.height = 26;
			m_CharTabNewObj.width = 26;
		}
		if(m_OopartTabNewObj.gameObject.activeSelf)
		{
			m_OopartTabNewObj.transform.localPosition = new Vector3(60,20);
			m_OopartTabNewObj.width = 26;
			m_OopartTabNewObj.height = 26;
		}
	}

	/// <summary>
	/// Shows the disable overlay for three seconds through DisableOnOff, run on this object.
	/// </summary>
	public void OnClickDisableHeroToggle()
	{
		StartCoroutine(DisableOnOff());
	}

	/// <summary>
	/// Hides the overlay whenever this component is disabled.
	/// </summary>
	void OnDisable()
    {
		m_DisableObj.SetActive(false);
		StopCoroutine( DisableOnOff() );
    }

	public IEnumerator DisableOnOff()
	{
		m_DisableObj.SetActive(true);
		yield return new WaitForSeconds(3f);
		m_DisableObj.SetActive(false);
	}

	private void ResponseUserHeroList(WebResponse.ResponseData response)
	{
		if ( response.Success )
		{
			SetHeroSkillSortList(HeroSkillSortType.StarUp);
		}
	}

	/// <summary>
	/// Rebuilds the hero list from the hero inventory slots with the given star order, updating
	/// captions, sorting and binding the scroll.
	/// </summary>
	private void			SetHeroSkillSortList(HeroSkillSortType heroSkillSortType = HeroSkillSortType.StarUp)
	{
		m_HeroSkillListUpObj.SetActive( false );

		m_UserHeroSkillList = new List<CharHero>( SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot );

		m_HeroSkillSortType = heroSkillSortType;

		HeroSkillListUpTextColor();
		SortHerosList(m_UserHeroSkillList);
		
		SetHeroList();
	}
	
	/// <summary>
	/// Orders heroes in place: heroes equipped in the current deck first, in deck order and
	/// unsorted, then the rest sorted by HeroSkillSortCallBack. Entries with HeroIdx -1 are
	/// removed. With an empty deck array the first loop does not run, so a separate pass removes
	/// them.
	/// </summary>
	private void SortHerosList( List<CharHero> tList )
	{
		List<CharHero> equipList = new List<CharHero>();
		List<CharHero> noEquipList = new List<CharHero>();
		List<CharHero> delList = new List<CharHero>();

		CUserDeck currentDeck = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck;
		CharHero[] heroList = currentDeck.UserHeros;
		if(heroList != null)
		{
			for(var i=0; i < heroList.Length ; i++)
			{
				int userHeroIdx = heroList[i].UserHeroIdx;
				for(var j = 0; j < tList.Count; j++)
				{
					if(tList[j].UserHeroIdx == userHeroIdx && tList[j].HeroIdx != -1)
					{
						equipList.Add(tList[j]);
						delList.Add(tList[j]);
					}
					else if(tList[j].HeroIdx == -1)
					{
						delList.Add(tList[j]);
					}
				}
			}

			if(heroList.Length == 0)
			{
				for(var i=0; i < tList.Count; i++)
				{
					if(tList[i].HeroIdx == -1)
					{
						delList.Add(tList[i]);
					}
				}
			}

			// Removing an entry that is already gone returns false, so the repeated -1 entries
			// collected once per deck hero do no harm.
			for(var i=0; i < delList.Count; i++)
			{
				tList.Remove(delList[i]);
			}

			noEquipList.AddRange(tList);
		}

		noEquipList.Sort( HeroSkillSortCallBack );

		tList.Clear();
		tList.AddRange(equipList);
		tList.AddRange(noEquipList);
	}

	/// <summary>
	/// Highlights the label of the chosen star order, and any other value highlights the
	/// star-descending one.
	/// </summary>
	private void			HeroSkillListUpTextColor()
	{
		m_HeroSkillListUpGradeUp.gradientBottom = Color.white;
		m_HeroSkillListUpGradeDown.gradientBottom = Color.white;

		if(m_HeroSkillSortType == HeroSkillSortType.StarUp)
		{
			m_HeroSkillListUpGradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
		}
		else if(m_HeroSkillSortType == HeroSkillSortType.StarDown)
		{
			m_HeroSkillListUpGradeDown.gradientBottom = ComUtils.SelectedSortType_LabelColor();
		}
		else
		{
			m_HeroSkillListUpGradeUp.gradientBottom = ComUtils.SelectedSortType_LabelColor();
		}
	}
	
	/// <summary>
	/// Compares by star count from the hero table. A hero missing from the table counts as 0 stars.
	/// Under StarUp, 5 stars against 3 returns -1, so 5 comes first; StarDown reverses this, and
	/// equal counts return 0.
	/// </summary>
	private int				HeroSkillSortCallBack( CharHero charHero1, CharHero charHero2 )
	{
		int starCount1 = 0;
		int starCount2 = 0;
		
		// default : HeroIdx이 -1일 경우 스킬 미획득 상태
		// -> HeroIdx 사용해서 table 정보 조회
		CCharHeroInfo charHeroInfo1 = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charHero1.HeroIdx);

		if(charHeroInfo1 != null)
		{
			starCount1 = charHeroInfo1.Stars;
		}
		
		CCharHeroInfo charHeroInfo2 = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(charHero2.HeroIdx);

		if(charHeroInfo2 != null)
		{
			starCount2 = charHeroInfo2.Stars;
		}

		if(m_HeroSkillSortType == HeroSkillSortType.StarUp)
		{
			if(starCount1 > starCount2)
			{
				return -1;
			}
			else if(starCount1 < starCount2)
			{
				return 1;
			}

			return 0;
		}
		else if(m_HeroSkillSortType == HeroSkillSortType.StarDown)
		{
			if(starCount1 < starCount2)
			{
				return -1;
			}
			else if(starCount1 > starCount2)
			{
				return 1;
			}
			
			return 0;
		}
		else
		{
			if(starCount1 > starCount2)
			{
				return -1;
			}
			else if(starCount1 < starCount2)
			{
				return 1;
			}
			
			return 0;
		}
	}

	/// <summary>
	/// Binds the hero list to its scroll, then recounts the bag total.
	/// </summary>
	private void SetHeroList()
	{
		m_CharacterMenuType = CharacterMenuType.heroSkill;

		m_EndlessScroll_HeroSkill.onInitializeItem = null;
		
		// Draws hero item seq. It sets the level, deck marker and use/unuse buttons, then stars,
		// upgrade icon, skill level icons, skill text, name and icon. It binds unuse, use and info
		// clicks and stores a DataUI_HeroSkill under "data_heroSkill".
		UIRecycleListScroll.OnInitializeItem eventHandler_of_endlessScroll3 = delegate( UIItemDisplayInfo go, int seq )
		{
			int slotIdx = m_UserHeroSkillList[seq].SlotIdx;
			int userHeroIdx = m_UserHeroSkillList[seq].UserHeroIdx;
			int resIdx = m_UserHeroSkillList[seq].ResIdx;
			int used = m_UserHeroSkillList[seq].Used;
			int heroIdx = m_UserHeroSkillList[seq].HeroIdx;
			int pieceCnt = m_UserHeroSkillList[seq].PieceCnt;

			string heroNameDetailInfo = string.Empty;
			UIHeroDisplayInfo uiHeroDisplayInfo = (UIHeroDisplayInfo) go;
			
			uiHeroDisplayInfo.Index = seq;
			uiHeroDisplayInfo.ExpLabel.text = string.Format("Lv.{0}",m_UserHeroSkillList[seq].HeroLv);
			uiHeroDisplayInfo.wearSprite.gameObject.SetActive(false);

			int currentDeckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
			CharHero[] m_UserCurrentDeckHeros = m_UserDeckList[currentDeckIdx - 1].UserHeros;
			
			// With no heroes in the current deck, every item gets the unequipped look and the use
			// button.
			if(m_UserCurrentDeckHeros != null && m_UserCurrentDeckHeros.Length > 0)
			{
				bool isCheckHeroSkill = false;
				for(int i = 0; i < m_UserCurrentDeckHeros.Length; i++ )
				{
					int uerDeckHeroIdx = m_UserCurrentDeckHeros[i].UserHeroIdx;
					int deckSlotIdx = m_UserCurrentDeckHeros[i].SlotIdx;

					if(userHeroIdx == uerDeckHeroIdx)
					{
						isCheckHeroSkill = true;
						slotIdx = deckSlotIdx;
						break;
					}
				}

				// 장착가능시
				if(isCheckHeroSkill)
				{
					// Equipped in the current deck: pink frame, and the unequip button replaces
					// the use button.
					uiHeroDisplayInfo.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 96);
					uiHeroDisplayInfo.wearLabel.gradientTop = ComUtils.WearLabel_GradientColor_Top();
					uiHeroDisplayInfo.wearLabel.gradientBottom = ComUtils.WearLabel_GradientColor_Bottom();
					uiHeroDisplayInfo.wearSprite.gameObject.SetActive(true);
					uiHeroDisplayInfo.spriteSelect.spriteName = "box_pinkline_lite";
					uiHeroDisplayInfo.unUseButton.gameObject.SetActive(true);
					uiHeroDisplayInfo.useTrigger.gameObject.SetActive(false);
				}
				else
				{
					DeckInventory deckInven = SingletonGO<UserAccount>.Instance.m_DeckInventory;
					List<CUserDeck> deckList = deckInven.Slot.ConvertAll<CUserDeck>( ( CUserSlotBaseForCard item ) => { return (CUserDeck) item; } );
					bool isDeckUse = false;
					int deckIdx = 0;

					for(var i=0; i < deckList.Count; i++)
					{
						CharHero[] deckHeroSkill = m_UserDeckList[i].UserHeros;
						for(var j=0; j < deckHeroSkill.Length; j++)
						{
							int deckHeroSkillUserIdx = deckHeroSkill[j].UserHeroIdx;
							if(userHeroIdx == deckHeroSkillUserIdx)
							{
								deckIdx = i + 1;
								isDeckUse = true;
								break;
							}

							if(isDeckUse)
							{
								break;
							}
						}
					}

					if(isDeckUse)
					{
						uiHeroDisplayInfo.wearLabel.gradientTop = new Color(14, 210, 19);
						uiHeroDisplayInfo.wearLabel.gradientBottom = new Color(12, 182, 17);
						uiHeroDisplayInfo.wearLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 97), deckIdx.ToString());
					}
					else
					{
						uiHeroDisplayInfo.wearSprite.gameObject.SetActive(false);
						uiHeroDisplayInfo.spriteSelect.spriteName = "box_blueline_lite";
					}
					uiHeroDisplayInfo.unUseButton.gameObject.SetActive(false);
					uiHeroDisplayInfo.useTrigger.gameObject.SetActive(true);
				}
			}
			else
			{
				uiHeroDisplayInfo.wearSprite.gameObject.SetActive(false);
				uiHeroDisplayInfo.spriteSelect.spriteName = "box_blueline_lite";
				uiHeroDisplayInfo.unUseButton.gameObject.SetActive(false);
				uiHeroDisplayInfo.useTrigger.gameObject.SetActive(true);
			}
			// Button captions are set after the deck branch, so every item gets the same unequip
			// and use texts.
			uiHeroDisplayInfo.unuseLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 20);
			uiHeroDisplayInfo.useLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 19);
			uiHeroDisplayInfo.wearLabel.text = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 96);

			// CharHeroSkill
			CCharHeroInfo charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(heroIdx);
			if(charHeroInfo != null)
			{
				uiHeroDisplayInfo.starSprite.spriteName = "img_heroskill_star_" + charHeroInfo.Stars.ToString();
				uiHeroDisplayInfo.HeroUpSprite.gameObject.SetActive(true);
				// The upgrade icon shows "level up" while below MaxLv with enough pieces, and
				// nothing while below MaxLv without them. At MaxLv it shows "upgrade" while the
				// stars are below the system hero grade limit, and nothing otherwise. For example,
				// level 3 of 5 with 10 pieces against 8 required shows level up.
				if( m_UserHeroSkillList[seq].HeroLv < charHeroInfo.MaxLv ) // 승급가능
				{
					if(charHeroInfo.LvUpReqPiece <= m_UserHeroSkillList[seq].PieceCnt)
					{
						uiHeroDisplayInfo.HeroUpSprite.spriteName = "icon_lvup";
					}
					else
					{
						uiHeroDisplayInfo.HeroUpSprite.gameObject.SetActive(false);
					}
				}
				else if( charHeroInfo.Stars < SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val) // 성급 만랩아니고 5성 아니면
				{
					uiHeroDisplayInfo.HeroUpSprite.spriteName = "icon_upgrade";
				}
				else
				{
					uiHeroDisplayInfo.HeroUpSprite.gameObject.SetActive(false);
				}
				
				// FindFromLevel's result is used directly, so the resource table needs an entry
				// for every skill level in use.
				uiHeroDisplayInfo.BasicLevelSprite.spriteName =  SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfo.BasicSkillLv).SkillLvIcon;
				uiHeroDisplayInfo.DiceLevelSprite.spriteName = SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfo.DiceSkillLv).SkillLvIcon;
				uiHeroDisplayInfo.HeroLevelSprite.spriteName =  SingletonGO<TableMGR>.Instance.ResourceCharHeroSkillInfoData.FindFromLevel(charHeroInfo.HeroSkillLv).SkillLvIcon;

				// Only the first skill is described: condition text followed by the ability text
				// after an NGUI color tag. When the skill index is missing from the table, a red
				// error string is shown instead.
				if(charHeroInfo.Skill != null && charHeroInfo.Skill.Length > 0)
				{
					CCharHeroSkillInfo skillInfo = null;
					int currentSkillIdx = charHeroInfo.Skill[0];
					uiHeroDisplayInfo.currentGradeLabel.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 249), charHeroInfo.Stars.ToString());

					
					if(charHeroInfo.Stars >= SingletonGO<TableMGR>.Instance.SystemInfoData.GetHeroGradeLimit.val)
					{
						skillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(currentSkillIdx);
						if(skillInfo != null)
						{
							var conditionStr = SingletonGO<StrMGR>.Instance.GetString(skillInfo.ConditionStrIdx);
							var abilityStr = " [FFDB5CFF]" + SetHeroSkillText(skillInfo);
							uiHeroDisplayInfo.infoCurrentLabel.text = string.Format("{0}{1}", conditionStr, abilityStr);
						}
						else
						{
							uiHeroDisplayInfo.infoCurrentLabel.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
						}
						
					}
					else
					{
						skillInfo = SingletonGO<TableMGR>.Instance.GetCharHeroSkillInfoBySkillIdx(currentSkillIdx);
						if(skillInfo != null)
						{
							var conditionStr = SingletonGO<StrMGR>.Instance.GetString(skillInfo.ConditionStrIdx);
							var abilityStr = " [FFDB5CFF]" + SetHeroSkillText(skillInfo);
							uiHeroDisplayInfo.infoCurrentLabel.text = string.Format("{0}{1}", conditionStr, abilityStr);
						}
						else
						{
							uiHeroDisplayInfo.infoCurrentLabel.text = string.Format("[FF0000FF]{0}[-]", SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 176));
						}
					}

				}
				
				CCharInfo charInfo = SingletonGO<TableMGR>.Instance.GetCharInfoByResIdx(charHeroInfo.charResIdx);

				if(charInfo != null)
				{
					heroNameDetailInfo = SingletonGO<StrMGR>.Instance.GetString(charInfo.CharNameStrIdx);
					uiHeroDisplayInfo.heroName.text = string.Format("[FFC600FF]{0}[-]", heroNameDetailInfo);
				}

				var heroResourceInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(charHeroInfo.charResIdx);
				if(heroResourceInfo != null)
				{
					uiHeroDisplayInfo.iconTexture.mainTexture = ComUtils.AssetBundles.GetSkillIcon<Texture>(heroResourceInfo.SkillIconSpriteName + "_n");
				}
			}
			
			// Unequip and use each run two delegates: this menu's handler with the item
			// GameObject, and the item's own ButtonTweenScale on the button's transform.
			EventDelegate unUseEd = new EventDelegate( this, "OnHeroSkillUnUseClick" );
			EventDelegate.Parameter epGameObjecteParameter1 = new EventDelegate.Parameter();
			epGameObjecteParameter1.obj = ((UIHeroDisplayInfo) go).gameObject;
			epGameObjecteParameter1.expectedType = typeof(GameObject);
			unUseEd.parameters[0] = epGameObjecteParameter1;

			EventDelegate useEd = new EventDelegate( this, "OnHeroSkillUseClick" );
			EventDelegate.Parameter epGameObjecteParameter2 = new EventDelegate.Parameter();
			epGameObjecteParameter2.obj = ((UIHeroDisplayInfo) go).gameObject;
			epGameObjecteParameter2.expectedType = typeof(GameObject);
			useEd.parameters[0] = epGameObjecteParameter2;

			// 버튼 확대 및 회전 연출.
			EventDelegate ed_Scale = new EventDelegate(uiHeroDisplayInfo, "ButtonTweenScale");
			EventDelegate.Parameter epScaleParameter1 = new EventDelegate.Parameter();
			epScaleParameter1.obj = uiHeroDisplayInfo.unUseButton.transform;
			epScaleParameter1.expectedType = typeof(Transform);
			ed_Scale.parameters[0] = epScaleParameter1;

			EventDelegate ed_Scale2 = new EventDelegate(uiHeroDisplayInfo, "ButtonTweenScale");
			EventDelegate.Parameter epScaleParameter2 = new EventDelegate.Parameter();
			epScaleParameter2.obj = uiHeroDisplayInfo.useTrigger.transform;
			epScaleParameter2.expectedType = typeof(Transform);
			ed_Scale2.parameters[0] = epScaleParameter2;

			uiHeroDisplayInfo.unUseButton.onClick.Clear();
			uiHeroDisplayInfo.unUseButton.onClick.Add( unUseEd );
			uiHeroDisplayInfo.unUseButton.onClick.Add( ed_Scale );
			
			uiHeroDisplayInfo.useTrigger.onClick.Clear();
			uiHeroDisplayInfo.useTrigger.onClick.Add( useEd );
			uiHeroDisplayInfo.useTrigger.onClick.Add( ed_Scale2 );

			// The info click passes its three arguments as stored values: the name found above
			// (empty when the table lookup failed), the CharHero and the table entry.
			EventDelegate ed = new EventDelegate(this, "OnClickHeroSkillInfo");
			EventDelegate.Parameter epGameObjecteParameter3 = new EventDelegate.Parameter();
			epGameObjecteParameter3.value = heroNameDetailInfo;
			epGameObjecteParameter3.expectedType = typeof(string);
			EventDelegate.Parameter epGameObjecteParameter4 = new EventDelegate.Parameter();
			epGameObjecteParameter4.value = m_UserHeroSkillList[seq];
			epGameObjecteParameter4.expectedType = typeof(CharHero);
			EventDelegate.Parameter epGameObjecteParameter5 = new EventDelegate.Parameter();
			epGameObjecteParameter5.value = charHeroInfo;
			epGameObjecteParameter5.expectedType = typeof(CCharHeroInfo);
			ed.parameters[0] = epGameObjecteParameter3;
			ed.parameters[1] = epGameObjecteParameter4;
			ed.parameters[2] = epGameObjecteParameter5;
			uiHeroDisplayInfo.uiEventTrigger.onClick.Clear();
			uiHeroDisplayInfo.uiEventTrigger.onClick.Add( ed );

			var userData	= ComUtils.AddComponent<UIUserData>(((UIHeroDisplayInfo) go).gameObject);
			var dataUI_HeroSkill = new DataUI_HeroSkill();
			dataUI_HeroSkill.m_SlotIdx = slotIdx;
			dataUI_HeroSkill.m_UserHeroIdx = userHeroIdx;
			dataUI_HeroSkill.m_ResIdx = resIdx;
			dataUI_HeroSkill.m_Used = used;
			dataUI_HeroSkill.m_HeroIdx = heroIdx;
			dataUI_HeroSkill.m_PieceCnt = pieceCnt;
			userData.SetValue("data_heroSkill", dataUI_HeroSkill);
			
			return;
		};

		// InitializeItem 할당
		if(m_EndlessScroll_HeroSkill.onInitializeItem == null)
		{
			m_EndlessScroll_HeroSkill.onInitializeItem = eventHandler_of_endlessScroll3;
		}

		// 스크롤 수량 초기화
		m_EndlessScroll_HeroSkill.Init(m_UserHeroSkillList.Count, true);

		// The bag total counts heroes that resolve to table data: owned ones by HeroIdx, unowned
		// ones (HeroIdx -1) through their first star-up entry by ResIdx. The label reads owned
		// count " / " that total.
		var cnt = 0;
		var HeroList = SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot;

		for (int i = 0; i < SingletonGO<UserAccount>.Instance.HeroSkillInven.Slot.Count; i++)
		{
			var data = HeroList[i];
			if(data == null)
				continue;
			
			CCharHeroInfo charHeroInfo = null;
			if(data.HeroIdx > -1)
			{
				charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(data.HeroIdx);
			}
			else
			{
				charHeroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroNextStarUpInfoByIdx(data.ResIdx, 1, true);
			}
			
			if(charHeroInfo != null)
			{
				cnt++;
			}
		}
		m_HeroSkillBagCount.text = string.Format("{0}{1}{2}", SingletonGO<UserAccount>.Instance.HeroSkillInven.GetHaveHeroCount().ToString(), " / ", cnt);
	}

	/// <summary>
	/// Opens the hero info popup for an equipped deck slot as an unequip prompt. The popup's
	/// confirm trigger gets UnusedPacket with the current deck number, the slot number and the
	/// popup object.
	/// </summary>
	public void		OnShowHeroSkillTipClick(UIUserData uiUserData)
	{
		UIItemDisplayInfo uiItemDisplayInfo = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp( AssetBundlePathes.Ui_Prefab_Popup, "UI_HeroInfoPopup_out", GameCommon.m_UiCenter);

		UIHeroDisplayInfo uiHeroDisplayInfo = (UIHeroDisplayInfo) uiItemDisplayInfo;
		DataUI_HeroSkill dataUI_HeroSkill = uiUserData.GetValue("data_heroSkill") as DataUI_HeroSkill;
		m_DataUI_HeroSkill = dataUI_HeroSkill;

		if(m_DataUI_HeroSkill != null && uiUserData != null)
		{
			// 영웅 스킬 해제
			string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 395);
			string Ok = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 20); // 예
			uiHeroDisplayInfo.SetDisplayDetailInfo(m_DataUI_HeroSkill.m_HeroIdx, title, Ok, "btn_basic_orang" );

			int deckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
			int slotIdx = m_DataUI_HeroSkill.m_SlotIdx;

			EventDelegate de = new EventDelegate(this, "UnusedPacket");

			EventDelegate.Parameter ep_1 = new EventDelegate.Parameter();
			ep_1.value = deckIdx;
			ep_1.expectedType = typeof(int);

			EventDelegate.Parameter ep_2 = new EventDelegate.Parameter();
			ep_2.value = slotIdx;
			ep_2.expectedType = typeof(int);

			EventDelegate.Parameter ep_3 = new EventDelegate.Parameter();
			ep_3.obj = uiItemDisplayInfo.gameObject;
			ep_3.expectedType = typeof(GameObject);

			de.parameters[0] = ep_1;
			de.parameters[1] = ep_2;
			de.parameters[2] = ep_3;

			uiHeroDisplayInfo.unUseTrigger.onClick.Add(de);
		
		}

	}

	/// <summary>
	/// Sends the unequip for the hero stored at click time and closes the popup straight away. The
	/// deck redraws only when ResponseUserHeroUnUse reports success.
	/// </summary>
	private void UnusedPacket(int currentDeckIdx, int slotIdx, GameObject PopUpObj)
	{
		WebRequest.UserHeroUnUse( m_DataUI_HeroSkill.m_UserHeroIdx, currentDeckIdx, slotIdx, ResponseUserHeroUnUse );
		SingletonGO<ViewControllerMGR>.Instance.RemoveViewController( PopUpObj.GetComponent<ViewController>(), true );
	}

	/// <summary>
	/// Hides the given tip object; a null object is ignored.
	/// </summary>
	public void		OnHeroSkillTipCloseClick(GameObject obj)
	{
		if(obj != null)
		{
			obj.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the action string with as many parameters as are in use, picking the highest one that
	/// is not -1. Parameters (10, 20, -1) format two arguments; (-1, x, y) with the third at -1 and
	/// the second not -1 still formats two.
	/// </summary>
	private string SetHeroSkillText(CCharHeroSkillInfo charHeroSkillInfo)
	{
		string returnStr = string.Empty;

		int actionParam1 = charHeroSkillInfo.Aparam[0];
		int actionParam2 = charHeroSkillInfo.Aparam[1];
		int actionParam3 = charHeroSkillInfo.Aparam[2];

		if(actionParam3 != -1)
		{
			returnStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), actionParam1, actionParam2, actionParam3);
		}
		else if(actionParam2 != -1)
		{
			returnStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), actionParam1, actionParam2);
		}
		else if(actionParam1 != -1)
		{
			returnStr = string.Format(SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx), actionParam1);
		}
		else if(actionParam1 == -1)
		{
			returnStr = SingletonGO<StrMGR>.Instance.GetString(charHeroSkillInfo.ActionStrIdx);	
		}
		
		return returnStr;
	}

	/// <summary>
	/// Asks for confirmation before unequipping a hero from the list. Deck number and slot are
	/// captured at click time, and cancelling does nothing. The top menu is lowered two depth steps
	/// below this panel while the confirmation is shown.
	/// </summary>
	public void OnHeroSkillUnUseClick(GameObject obj)
	{
		UIUserData uiUserData = obj.GetComponent<UIUserData>();
		DataUI_HeroSkill dataUI_HeroSkill = uiUserData.GetValue("data_heroSkill") as DataUI_HeroSkill;
		m_DataUI_HeroSkill = dataUI_HeroSkill;
		if(m_DataUI_HeroSkill != null)
		{
			int userHeroIndex = m_DataUI_HeroSkill.m_UserHeroIdx;
			int currentDeckIdx = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;
			int slotIdx = m_DataUI_HeroSkill.m_SlotIdx;

			UI_CommonPopup.DelOk delOk = delegate()
			{
				WebRequest.UserHeroUnUse( userHeroIndex, currentDeckIdx, slotIdx, ResponseUserHeroUnUse );
			};
			UI_CommonPopup.DelCancel delCancel = delegate()
			{
			};

			SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut( SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 395), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 332), delOk, delCancel );
			
			LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
		}
	}

	/// <summary>
	/// Opens the star-up popup for the clicked hero. Its result comes back through
	/// CheckReturnCallBack.
	/// </summary>
	public void OnHeroSkillUpClick(GameObject obj)
	{
		UIUserData uiUserData = obj.GetComponent<UIUserData>();
		DataUI_HeroSkill dataUI_HeroSkill = uiUserData.GetValue("data_heroSkill") as DataUI_HeroSkill;
		m_DataUI_HeroSkill = dataUI_HeroSkill;
		
		if(m_DataUI_HeroSkill != null)
		{
			Dictionary<string, object> intent = new Dictionary<string, object>();
			intent.Add("data_ui_hero_skill_star_up", m_DataUI_HeroSkill);
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
				( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_hero_skill_star_up_popup)", GameCommon.m_UiCenter, intent, CheckReturnCallBack );
		}
	}

	private void ResponseUserHeroUnUse(WebResponse.ResponseData response)
	{
		if ( response.Success )
		{
			ResetUserDeckList();
		}
	}
	public void OnTutorialHeroSkillUseClick()
	{
		OnHeroSkillUseClick(tutorialHero);
	}

	/// <summary>
	/// Equip action from the hero list. Slots whose lock caption is hidden count as unlocked,
	/// occupied or not, and with none a toast is shown. Otherwise the ability panel is closed as in
	/// the ooparts change flow, and the block popup opens for choosing a slot.
	/// </summary>
	public void		OnHeroSkillUseClick(GameObject obj)
	{
		// 해제된 히어로 슬롯이 있는지 확인
		int emptySlotCount = 0;
		for(int i=0; i < m_DeckHeroSkillList.Count; i++)
		{
			UILabel skillLockLabel = m_DeckHeroSkillList[i].LabelList[1];
			
			if(skillLockLabel != null)
			{
				if(!skillLockLabel.gameObject.activeSelf)
				{
					emptySlotCount++;
				}
			}
		}
		
		if(emptySlotCount <= 0)
		{
			SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI,309));
		}
		else
		{
			DataUI_HeroSkill dataUI_HeroSkill = (DataUI_HeroSkill) obj.GetComponent<UIUserData>().GetValue("data_heroSkill");
			m_DataUI_HeroSkill = dataUI_HeroSkill;
			if(m_DataUI_HeroSkill != null)
			{
				Dictionary<string, object> intent = new Dictionary<string, object>();
				intent.Add("data_ui_hero_skill_change", m_DataUI_HeroSkill);
				for (int i = 0; i < SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Count; i++)
				{
					if(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i].GetType() == typeof(LobbyUI_CharacterMenu_Ability_Detail_Info))
					{
						SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i-1].IsDontCreateContents = true;
						SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList[i], true);
						break;
					}
				}
				SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
					( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_block_popup)", GameCommon.m_UiCenter, intent, CheckReturnHeroSkillCallBack );				
			}
		}
	}
	/// <summary>
	/// Opens the hero skill info popup and passes it the values bound in the list delegate.
	/// </summary>
	public void OnClickHeroSkillInfo(string heroName, CharHero charHero, CCharHeroInfo charHeroInfo)
	{
		UIPopupHeroSkillInfo uiPopupHeroSkillInfo = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_HeroSkillInfoPopup", GameCommon.m_UiCenter, null, null, null, true) as UIPopupHeroSkillInfo;
		uiPopupHeroSkillInfo.Init(heroName, charHero, charHeroInfo);
	}

	/// <summary>
	/// Tutorial step that makes deck 2 current. When it is already current the callback gets true
	/// at once. Otherwise the callback gets the request result, and the deck is redrawn only on
	/// success.
	/// </summary>
	public void	OnTutorialSelectDeck(UnityAction<bool> callback)
	{
		if(m_CurrentDeckIndex != 2)
		{
			WebRequest.UserDeckUse( 2, ( WebResponse.ResponseData response ) =>
			{
				if ( response.Success ) 
				{
					m_CurrentDeckIndex = 2;
					ResponseUserDeckUse(response);
				}
				callback( response.Success );
			} );
		}
		else
		{
			callback(true);
		}
	}

	/// <summary>
	/// utag is the 1-based deck number from the toggle's tag. A request is sent only for a
	/// different deck.
	/// </summary>
	public void OnClickToggleDeck( int utag )
	{
		if(m_CurrentDeckIndex != utag)
		{
			WebRequest.UserDeckUse( utag, ResponseUserDeckUse );
		}
	}
	
	/// <summary>
	/// The deck number is read back from the account after the switch rather than taken from the
	/// requested tag.
	/// </summary>
	private void ResponseUserDeckUse(WebResponse.ResponseData response)
	{
		if ( response.Success )
		{
			m_CurrentDeckIndex = SingletonGO<UserAccount>.Instance.UserInfo.CurDeck.DeckIdx;

			CharChange();
		}
	}

	/// <summary>
	/// Redraws deck and tab, tells the parent the character changed, and rebuilds the ability panel
	/// when one is open.
	/// </summary>
	private void CharChange()
	{
		SetDeckToggle();

		var intent = new Dictionary<string, object>();
		// 캐릭터 관련
		intent.Add( "return_character_change", true );
		this.IntentReturn = intent;
		if( OnIntentResultCallBack != null ) OnIntentResultCallBack(intent);

		if(m_CurrentDeckAbility != null)
		{
			OnClickShowAbility();
		}
	}
	
	/// <summary>
	/// Opens or closes the character sort dropdown.
	/// </summary>
	public void OnCharacterListUpClick()
	{
		if ( m_CharacterListUpObj.activeSelf )
		{
			m_CharacterListUpObj.SetActive(false);
		}
		else
		{
			m_CharacterListUpObj.SetActive(true);
		}
	}

	public void OnOopartsListUpClick()
	{
		if ( m_OopartListUpObj.activeSelf )
		{
			m_OopartListUpObj.SetActive(false);
		}
		else
		{
			m_OopartListUpObj.SetActive(true);
		}
	}

	public void OnHeroSkillListUpClick()
	{
		if ( m_HeroSkillListUpObj.activeSelf )
		{
			m_HeroSkillListUpObj.SetActive(false);
		}
		else
		{
			m_HeroSkillListUpObj.SetActive(true);
		}
	}

	
	/// <summary>
	/// Behaves exactly like OnCharacterListUpClick: it flips the dropdown's visibility.
	/// </summary>
	public void OnClickCharacterListUpClose()
	{
		if ( m_CharacterListUpObj.activeSelf )
		{
			m_CharacterListUpObj.SetActive(false);
		}
		else
		{
			m_CharacterListUpObj.SetActive(true);
		}
	}

	/// <summary>
	/// Each sort entry rebuilds the character list in its order. SetCharacterSortList also hides
	/// the dropdown.
	/// </summary>
	public void OnCharacterListUpGradeUpClick()
	{
		SetCharacterSortList(LobbySceneController.CharacterSortType.GradeUp);
	}

	public void OnCharacterListUpGradeDownClick()
	{
		SetCharacterSortList(LobbySceneController.CharacterSortType.GradeDown);
	}

	public void OnCharacterListUpLevelUpClick()
	{
		SetCharacterSortList(LobbySceneController.CharacterSortType.LevelUp);
	}

	public void OnCharacterListUpLevelDownClick()
	{
		SetCharacterSortList(LobbySceneController.CharacterSortType.LevelDown);
	}

	/// <summary>
	/// Flips the ooparts sort dropdown's visibility.
	/// </summary>
	public void OnClickOopartsListUpClose()
	{
		if ( m_OopartListUpObj.activeSelf )
		{
			m_OopartListUpObj.SetActive(false);
		}
		else
		{
			m_OopartListUpObj.SetActive(true);
		}
	}

	/// <summary>
	/// Each entry rebuilds the ooparts list in its order and hides the dropdown.
	/// </summary>
	public void OnOopartsListUpGradeUpClick()
	{
		SetOopartsSortList(LobbySceneController.OopartsSortType.GradeUp);
	}

	public void OnOopartsListUpGradeDownClick()
	{
		SetOopartsSortList(LobbySceneController.OopartsSortType.GradeDown);
	}

	public void OnOopartsListUpLevelUpClick()
	{
		SetOopartsSortList(LobbySceneController.OopartsSortType.LevelUp);
	}

	public void OnOopartsListUpLevelDownClick()
	{
		SetOopartsSortList(LobbySceneController.OopartsSortType.LevelDown);
	}

	/// <summary>
	/// Flips the hero sort dropdown's visibility.
	/// </summary>
	public void OnClickHeroSkillListUpClose()
	{
		if ( m_HeroSkillListUpObj.activeSelf )
		{
			m_HeroSkillListUpObj.SetActive(false);
		}
		else
		{
			m_HeroSkillListUpObj.SetActive(true);
		}
	}

	/// <summary>
	/// Star-count descending order.
	/// </summary>
	public void OnHeroSkillListUpGradeUpClick()
	{
		SetHeroSkillSortList(HeroSkillSortType.StarUp);
	}

	/// <summary>
	/// Star-count ascending order.
	/// </summary>
	public void OnHeroSkillListUpGradeDownClick()
	{
		SetHeroSkillSortList(HeroSkillSortType.StarDown);
	}

	/// <summary>
	/// Opens the ability detail panel as a child under this view's transform. When it is already
	/// the top view, the stored panel rebuilds its contents instead of opening a second copy.
	/// </summary>
	public void OnClickShowAbility()
	{
		StopAllCoroutines();
		if(SingletonGO<ViewControllerMGR>.Instance.GetTopViewController().GetType() != typeof(LobbyUI_CharacterMenu_Ability_Detail_Info))
		{
			m_CurrentDeckAbility = SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_ability_detail_info)", this.transform, null, CheckReturnCallBack );
			AddChild( m_CurrentDeckAbility );
		}
		else
		{
			m_CurrentDeckAbility.CreateContents();
		}
	}

	/// <summary>
	/// The character list items are hidden while the sell popup is open. Its result returns through
	/// CheckReturnCharacterCallBack.
	/// </summary>
	public void OnClickCharacterSell()
	{
		var listChileDic = m_EndlessScroll_Char.GetObjectList();
		for (int i = 0; i < listChileDic.Count; i++)
		{
			listChileDic[i].gameObject.SetActive( false );
		}

		SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
			( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_character_sell_popup)", GameCommon.m_UiCenter, null, CheckReturnCharacterCallBack );
	}

	public void OnClickOopartsSell()
	{
		SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate
			( AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_character_menu_ooparts_sell_popup)", GameCommon.m_UiCenter, null, CheckReturnOopartsCallBack );
	}

	/// <summary>
	/// Asks the root lobby controller to change the model's animation. A null controller is
	/// ignored.
	/// </summary>
	public void OnClickDeckCharacterAnimationChange() // 캐릭터 보기상태
	{
		LobbySceneController sceneController = (LobbySceneController) SingletonGO<ViewControllerMGR>.Instance.GetBackRootViewController();
		
		if(sceneController != null)
		{
			sceneController.SetCharacterMenuAnimationChange();
		}
	}
	/// <summary>
	/// Starts drag rotation: Update only rotates while this flag is set.
	/// </summary>
	public void OnClickDeckCharacterRotationPress() // 누르고 있는 중
	{
		m_IsCheckCharacterRotation = true;
	}
	/// <summary>
	/// Ends drag rotation, so the next press captures a fresh start point.
	/// </summary>
	public void OnClickDeckCharacterRotationRelease() // 손을 땔 시에
	{
		m_IsCheckCharacterRotation = false;
		isRotStart = false;
	}
	/// <summary>
	/// Drag rotation of the lobby model. On the first held frame the start rotation and touch point
	/// are captured. Later frames that moved more than 0.2 px set yaw to start yaw minus 0.3 per
	/// horizontal pixel, keeping x and zeroing z. Dragging 100 px right turns the yaw by -30
	/// degrees.
	/// </summary>
	private void Update() 
	{
		if(Input.GetMouseButton(0))
		{
			if(!m_IsCheckCharacterRotation)
			{
				return;
			}

			LobbySceneController sceneController = (LobbySceneController) SingletonGO<ViewControllerMGR>.Instance.GetBackRootViewController();

			Vector3 vCurrTouch = Input.mousePosition;
			if(!isRotStart)
			{
				isRotStart = true;
				vStartRot = sceneController.LobbyCharacterTransform.localRotation.eulerAngles;
				vTouchStart = vCurrTouch;
			}
			else if(Vector3.Distance(vCurrTouch, vTouchStart) > 0.2f)
			{
				vTouchMove = vCurrTouch - vTouchStart;
				vRotValue.x = vStartRot.x;
				vRotValue.y = vStartRot.y - (vTouchMove.x * 0.3f); // 화면 터치한 만큼 
				vRotValue.z = 0;

				sceneController.SetCharacterMenuAnimationRotation(vRotValue);
			}
		}
	}

	/// <summary>
	/// Only shows a toast with message 328; no list changes.
	/// </summary>
	public void OnClickCharacterEnchantListUp()
	{
		SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 328));
	}

	/// <summary>
	/// Requests the collection data before opening the illustrated book.
	/// </summary>
	public void OnClickBook()
	{
		WebRequest.GetIllustrateList(RequestIllustrateListCallBack);
	}

	/// <summary>
	/// On success the character list items are hidden, and the book opens with the owned character
	/// and oopart lists. Its category follows the current tab; the hero tab sends no category.
	/// </summary>
	private void RequestIllustrateListCallBack(WebResponse.ResponseData response)
	{
		if( response.Success )
		{
			var listChileDic = m_EndlessScroll_Char.GetObjectList();
			for (int i = 0; i < listChileDic.Count; i++)
			{
				listChileDic[i].gameObject.SetActive( false );
			}

			var illustrateHaveList = WebResponseIllustrateHaveList.Create(response);
			
			var charList = illustrateHaveList.bookchars;
			var opartList = illustrateHaveList.bookoparts;

			var intent = new Dictionary<string, object>();

			intent.Add("CharList", charList);
			intent.Add("OopartList", opartList);
			switch(m_CharacterMenuType)
			{
				case CharacterMenuType.character:
				intent.Add("Category", (int)Constants.IllustratedBook.Character);
				break;
				case CharacterMenuType.ooparts:
				intent.Add("Category", (int)Constants.IllustratedBook.Oopart);
				break;
			}
			
			SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "Panel(lobby_ui_illustrated_book)", GameCommon.m_UiCenter, intent, IllustratedCallBack);
		}
		
	}

	/// <summary>
	/// Result of the illustrated book. Shop type 0 opens the character shop and 1 the ooparts shop.
	/// An adventure index closes the menu with that stage in the return intent.
	/// </summary>
	private void IllustratedCallBack( Dictionary<string, object> dic )
	{

		if( dic != null )
		{
			if( dic.ContainsKey("go_shop_Type") )
			{
				int type = (int)dic["go_shop_Type"];
				switch(type)
				{
					case 0 :
						OnClickCharacterBuy();
						break;
					case 1 :
						OnClickOopartsBuy();
						break;
				}
			}
			else if( dic.ContainsKey("AdventureIdx") ) 
			{
				m_IsAdventureDirect = true;
				AdvIdx = (int)dic["AdventureIdx"];
				AdvType = (int)dic["AdventureType"];
				OnClickCharacterClose();
			}
		}
	}

	/// <summary>
	/// Stops any running add effect, rewinds its tweens and opens the inventory-plus popup for the
	/// current tab number.
	/// </summary>
	public void OnClickInventoryPlus()
	{
		// UIPopupInventoryPlus
		if(EffectCoroutine != null)
			MonoSingleton<CoroutineManager>.Instance.StopCoroutine(EffectCoroutine);

		m_PlusTweenAlpha.ResetToBeginning();
		m_PlusTweenScale.ResetToBeginning();
		m_FXAddInventory.SetActive(false);

		var plusPopup = SingletonGO<ViewControllerMGR>.Instance.CreateItemWithInfoPopUp(AssetBundlePathes.Ui_Prefab_Popup, "UI_Illustrated_book_plus_popup", this.transform, InventoryPlusReturnCallBack) as UIPopupInventoryPlus;
		plusPopup.SetPopUpInfoDisplay((int)m_CharacterMenuType);
	}

	/// <summary>
	/// Unless the popup was cancelled, the bag count of the current tab is refreshed and the cost
	/// and add effects play. Input stays blocked until DelayFXAddInventory ends; the hero tab
	/// refreshes no count. On cancel only IsDontCreateContents is set.
	/// </summary>
	private void InventoryPlusReturnCallBack(Dictionary<string, object> dic)
	{
		if(!dic.ContainsKey("return_cancel"))
		{
			switch(m_CharacterMenuType)
			{
				case CharacterMenuType.character :
				OwnCharacterInven ownCharacterInven = SingletonGO<UserAccount>.Instance.m_OwnCharacterInventory;
				m_CharacterBagCount.text = ownCharacterInven.GetSlotQuantity().ToString() + " / " + ownCharacterInven.GetMaxCapa().ToString();
				break;
				case CharacterMenuType.ooparts :
				OopartsInventory ooparts = SingletonGO<UserAccount>.Instance.OopartsInven;
				m_OopartsBagCount.text = ooparts.GetSlotQuantity().ToString() + " / " + ooparts.GetMaxCapa().ToString();
				break;
			}

			LobbySceneController.Instance.performanceSubtractSeed( LobbySceneController.Instance.m_SeedIconTransform , 1.5f );
			m_FXAddInventory.SetActive(true);
			m_PlusTweenAlpha.PlayForward();
			m_PlusTweenScale.PlayForward();

			UICamera.ignoreAllEvents = true;
			AllowBackKey = false;
			EffectCoroutine = MonoSingleton<CoroutineManager>.Instance.StartCoroutine(DelayFXAddInventory());
		}
		else
		{
			IsDontCreateContents = true;
		}
	}

	/// <summary>
	/// Waits while the particle system plays, then rewinds the tweens, hides the effect and
	/// unblocks input.
	/// </summary>
	private IEnumerator DelayFXAddInventory()
	{
		yield return new WaitWhile(() => { return m_AddInventoryParticle.isPlaying; } );
		m_PlusTweenAlpha.ResetToBeginning();
		m_PlusTweenScale.ResetToBeginning();
		m_FXAddInventory.SetActive(false);

		UICamera.ignoreAllEvents = false;
		AllowBackKey = true;
	}
	
	/// <summary>
	/// Shows an information popup with a no-op OK. The top menu drops two depth steps below this
	/// panel.
	/// </summary>
	public void OnClickHeroSkillInventoryPlus()
	{
		UI_CommonPopup.DelOk delOk = delegate()
		{
		};
		
		SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopupOut( SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 903), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 328), delOk, null );

		LobbySceneController.Instance.m_LobbyUITopMenu.SetLobbyTopMenuDepth(RootView.GetComponent<UIPanel>().depth - 2);
	}

	private void OopartSlotPlusCallBack( WebResponse.ResponseData response )
	{
		if ( response.Success )
		{	
		}
	}

	/// <summary>
	/// Opens the item shop on the "character" category, the key the shop's CreateContents also
	/// understands.
	/// </summary>
	public void OnClickCharacterBuy()
	{
		var illustrateDic = new Dictionary<string, object>();
		illustrateDic.Add("category", "character");
		SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter, illustrateDic);
	}

	/// <summary>
	/// Opens the item shop on the "ooparts" category.
	/// </summary>
	public void OnClickOopartsBuy()
	{
		var illustrateDic = new Dictionary<string, object>();
		illustrateDic.Add("category", "ooparts");
		SingletonGO<ViewControllerMGR>.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Lobby, "panel(lobby_ui_shop_menu_Item)", GameCommon.m_UiCenter, illustrateDic);
	}

	public void OnClickHeroManagement()
	{
		LobbySceneController.Instance.OnClickHeroManagement();
	}

	/// <summary>
	/// The hardware back key closes the menu the same way as the close button.
	/// </summary>
	protected override void BackButton()
	{
		OnClickCharacterClose();
	}
}
