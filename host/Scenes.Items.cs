// The views of the dice, ooparts, inventory, illustrated book and collabo screens, as their prefabs would give
// them (the prefab files are not here): the lists of views their code indexes, the template row of each list
// (the row class the code casts to, clickable itself) and the buttons whose clicks reach the screens' handlers.
// Only what the code looks up or binds; the building blocks (Child, Click, Row, List, Views) are in
// Scenes.Characters.cs.
using System.Linq;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json.Linq;

public static partial class Scenes
{
	static partial void ItemMenus()
	{
		Player.RegisterPrefab("panel(lobby_ui_dice_menu)", DiceMenu, typeof(LobbyUI_DiceMenu), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_dice_menu_detail_popup)", DiceDetail, typeof(LobbyUI_DiceMenu_Detail_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_dice_menu_enchant_popup)", DiceEnchant, typeof(LobbyUI_DiceMenu_Enchant_Popup), typeof(UIPanel));
		// The dice the menus roll (RES_Dice's models) are the board's (Scenes.Turns.cs, DiceModel).

		Player.RegisterPrefab("panel(lobby_ui_character_menu_ooparts_detail_info_popup)", OopartDetail, typeof(LobbyUI_CharacterMenu_Oopart_Detail_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_ooparts_enchant_popup)", OopartEnchant, typeof(LobbyUI_CharacterMenu_Ooparts_Enchant_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_ooparts_enchant_result_popup)", OopartEnchantResult, typeof(LobbyUI_CharacterMenu_Ooparts_Enchant_Result_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_ooparts_compose_popup)", OopartCompose, typeof(LobbyUI_CharacterMenu_Ooparts_Compose_Popup), typeof(UIPanel));
		Player.RegisterPrefab("UI_ComposeFullPopup", OopartComposeResult, typeof(LobbyUI_CharacterMenu_Ooparts_Compose_Result_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_ooparts_sell_popup)", OopartSell, typeof(LobbyUI_CharacterMenu_Ooparts_Sell_Popup), typeof(UIPanel));

		Player.RegisterPrefab("panel(lobby_ui_adventure_Inventory)", AdventureInventory, typeof(LobbyUI_Adventure_Inventory), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_adventureItem_detail_info_popup)", AdventureItemDetail, typeof(LobbyUI_CharacterMenu_AdventureItem_Detail_Popup), typeof(UIPanel));
		Player.RegisterPrefab("UI_AdventureItem_Sell_Popup", AdventureItemSell, typeof(LobbyUI_AdventureItem_Sell), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_illustrated_book)", IllustratedBook, typeof(LobbyUI_Illustrated_Book), typeof(UIPanel));
		// A character card's detail: the six stat rows its code fills (each a name, a number and a bar).
		Player.RegisterPrefab("panel(lobby_ui_illustrated_book_popup)",
			go => Views(go.GetComponent<LobbyUI_Illustrated_Book_Popup>(), "m_StatBar", 6), typeof(LobbyUI_Illustrated_Book_Popup), typeof(UIPanel));
		Player.RegisterPrefab("UI_Illustrated_book_plus_popup", BagPlus, typeof(UIPopupInventoryPlus), typeof(UIPanel));

		Player.RegisterPrefab("panel(lobby_ui_collabo_exchange)", CollaboExchange, typeof(LobbyUI_Collabo_Exchange), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_collabo_get_popup)", CollaboGet, typeof(LobbyUI_Collabo_Get_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_character_promotion)", Promotion, typeof(LobbyUI_CharacterMenu_Promotion), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_collabo_upgrade_popup)", CollaboUpgrade, typeof(LobbyUI_Collabo_Upgrade_Popup), typeof(UIPanel));
	}

	// LobbyUI_DiceMenu: the dice list (a row clicked opens its detail) in a scroll view, the six stats' gauges,
	// and the buttons that show the highest level's stats or the current ones.
	static void DiceMenu(GameObject go)
	{
		LobbyUI_DiceMenu menu = go.GetComponent<LobbyUI_DiceMenu>();
		menu.m_DiceListScrollPanel.gameObject.AddComponent<UIScrollView>();
		for (int i = 0; i < 6; i++) menu.m_ForegroundList.Add(Child<UISprite>(menu, "Gauge" + i));
		Object.DestroyImmediate(menu.m_DiceListPrefab.gameObject);
		menu.m_DiceListPrefab = Template<UIDiceDisplayInfo>(menu, "DiceCell");
		Click(menu.m_AbilityMaxButton.transform, menu, "OnShowAbilityMaxClick");
		Click(menu.m_AbilityCurrentButton.transform, menu, "OnShowAbilityCurrentClick");
	}

	// LobbyUI_DiceMenu_Detail_Popup: the six stats' gauges and the buttons of an owned die (change to it, enchant),
	// of the die in use (enchant) and the close button.
	static void DiceDetail(GameObject go)
	{
		LobbyUI_DiceMenu_Detail_Popup popup = go.GetComponent<LobbyUI_DiceMenu_Detail_Popup>();
		for (int i = 0; i < 6; i++) popup.m_ForegroundList.Add(Child<UISprite>(popup, "Gauge" + i));
		// Each group of buttons shows or hides as one.
		Under(popup.m_UseDiceButton, popup.m_UseDiceButtonEnchant, popup.m_UseDiceButtonLevelMax, popup.m_UseDiceButtonLevelMaxLabel);
		Under(popup.m_OwnDiceButton, popup.m_OwnDiceButtonChange, popup.m_OwnDiceButtonEnchant, popup.m_OwnDiceButtonLevelMax, popup.m_OwnDiceButtonLevelMaxLabel);
		Under(popup.m_BuyDiceButton, popup.m_BuyDiceButtonCash, popup.m_BuyDiceButtonGold, popup.m_BuyDiceButtonGoldDisable.transform, popup.m_BuyForGoldMissionLabel, popup.m_BuyForGoldMissionCntLabel);
		Click(popup.m_OwnDiceButtonChange, popup, "OnShowPopupDiceChangeClick");
		Click(popup.m_OwnDiceButtonEnchant, popup, "OnShowPopupDiceEnchantClick");
		Click(popup.m_UseDiceButtonEnchant, popup, "OnShowPopupDiceEnchantClick");
		Click(popup.m_OwnDiceButtonLevelMax, popup, "OnDiceDetailPopupLevelMaxClick");
		Click(popup.m_BuyDiceButtonCash, popup, "OnDiceDetailPopupBuyCashClick");
		Click(popup.m_BuyDiceButtonGold, popup, "OnDiceDetailPopupBuyGoldClick");
		Click(popup.m_UseDiceButtonLevelMax, popup, "OnDiceDetailPopupLevelMaxClick");
		Click(Child(popup, "DiceDetailClose").transform, popup, "OnDiceDetailPopupCloseClick");
	}

	// LobbyUI_DiceMenu_Enchant_Popup: the enchant and close buttons.
	static void DiceEnchant(GameObject go)
	{
		LobbyUI_DiceMenu_Enchant_Popup popup = go.GetComponent<LobbyUI_DiceMenu_Enchant_Popup>();
		Click(Child(popup, "DiceEnchantButton").transform, popup, "OnDiceEnchantClick");
		Click(Child(popup, "DiceEnchantClose").transform, popup, "OnDiceEnchantPopupCloseClick");
	}

	// LobbyUI_CharacterMenu_Oopart_Detail_Popup: its enchant, compose and close buttons.
	static void OopartDetail(GameObject go)
	{
		LobbyUI_CharacterMenu_Oopart_Detail_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Oopart_Detail_Popup>();
		Click(popup.m_SelectEnchantButton, popup, "OnClickOopartsEnchactButton");
		Click(popup.m_SelectComposeButton, popup, "OnClickOopartsInfoComposeButton");
		Click(Child(popup, "OopartDetailClose").transform, popup, "OnOopartsDetailInfoPopupCloseClick");
	}

	// LobbyUI_CharacterMenu_Ooparts_Enchant_Popup: the materials' list (a row clicked is the material), the enchant
	// and close buttons.
	static void OopartEnchant(GameObject go)
	{
		LobbyUI_CharacterMenu_Ooparts_Enchant_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Ooparts_Enchant_Popup>();
		List(popup.m_UIListScroll, Row<UIOopartsDisplayInfo>(popup.m_UIListScroll, "MaterialCell"), 2, 5);
		EventDelegate.Add(popup.m_EnchantButton.onClick, new EventDelegate(popup, "OnEnchantClick"));
		Click(Child(popup, "OopartEnchantClose").transform, popup, "OnOopartsEnchantPopupCloseClick");
	}

	// LobbyUI_CharacterMenu_Ooparts_Enchant_Result_Popup: the enchanted oopart's view and the close button.
	static void OopartEnchantResult(GameObject go)
	{
		LobbyUI_CharacterMenu_Ooparts_Enchant_Result_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Ooparts_Enchant_Result_Popup>();
		Views(popup, "OopartsInfo"); // the enchanted oopart's view
		popup.m_Animation.clip = new AnimationClip { name = "enchant_result", length = 1f }; // the effect the details wait for
		Click(Child(popup, "EnchantResultClose").transform, popup, "OnClickCloseViewController");
	}

	// LobbyUI_CharacterMenu_Ooparts_Compose_Popup: the two materials' slots, the list of ooparts to compose with
	// (a row clicked is the second one), the compose and close buttons.
	static void OopartCompose(GameObject go)
	{
		LobbyUI_CharacterMenu_Ooparts_Compose_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Ooparts_Compose_Popup>();
		for (int i = 0; i < 2; i++) popup.m_ComposeMaterialList.Add(Slot(popup, "Material" + i, 4, 3, 1, 1));
		List(popup.m_UIListScroll, Row<UIOopartsDisplayInfo>(popup.m_UIListScroll, "ComposeCell"), 2, 5);
		EventDelegate.Add(popup.m_ComposeButton.onClick, new EventDelegate(popup, "OnOopartsComposeClick"));
		Click(Child(popup, "OopartComposeClose").transform, popup, "OnOopartsComposePopupCloseClick");
	}

	// LobbyUI_CharacterMenu_Ooparts_Compose_Result_Popup (UI_ComposeFullPopup): the effect it waits for and its close.
	static void OopartComposeResult(GameObject go)
	{
		LobbyUI_CharacterMenu_Ooparts_Compose_Result_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Ooparts_Compose_Result_Popup>();
		popup.m_Animation.clip = new AnimationClip { name = "compose_result", length = 1f }; // the effect the result waits for
		Click(Child(popup, "ComposeResultClose").transform, popup, "OnClickCloseBtn");
	}

	// LobbyUI_CharacterMenu_Ooparts_Sell_Popup: the ooparts' list (a row clicked is chosen or let go), the chosen
	// ones' list, the sort menu, the choice of a whole grade (one button a grade) and the sell and close buttons.
	static void OopartSell(GameObject go)
	{
		LobbyUI_CharacterMenu_Ooparts_Sell_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Ooparts_Sell_Popup>();
		List(popup.m_UIListScroll, Row<UIOopartsDisplayInfo>(popup.m_UIListScroll, "SellCell"), 2, 5);
		List(popup.m_UIListScrollSelect, Row<UIOopartsDisplayInfo>(popup.m_UIListScrollSelect, "ChosenCell"), 1, 10);
		LobbyUI_CharacterMenu_Ooparts_Sell_Popup.OopartsListUp sort = popup.m_OopartsListUp;
		sort.rootObj = Child(popup, "SortMenu");
		sort.gradeUp = Child<UILabel>(sort.rootObj.transform, "GradeUp");
		sort.gradeDown = Child<UILabel>(sort.rootObj.transform, "GradeDown");
		sort.levelUp = Child<UILabel>(sort.rootObj.transform, "LevelUp");
		sort.levelDown = Child<UILabel>(sort.rootObj.transform, "LevelDown");
		popup.m_OopartsListUp = sort;
		LobbyUI_CharacterMenu_Ooparts_Sell_Popup.OopartBatchSelect batch = popup.m_OopartBatchSelect;
		batch.rootObj = Child(popup, "GradeChoice");
		batch.gradeBtnList = new System.Collections.Generic.List<UIButton>();
		batch.SelectList = new System.Collections.Generic.List<GameObject>();
		batch.gradeLabelList = new System.Collections.Generic.List<UILabel>();
		batch.isChecked = new System.Collections.Generic.List<bool>();
		for (int grade = 1; grade <= 6; grade++)
		{
			UIButton button = Child<UIButton>(batch.rootObj.transform, "Grade" + grade);
			batch.gradeBtnList.Add(button);
			batch.gradeLabelList.Add(Child<UILabel>(button, "Label"));
			batch.SelectList.Add(Child(button, "Chosen"));
		}
		popup.m_OopartBatchSelect = batch;
		Click(Child(popup, "GradeChoiceButton").transform, popup, "OnClickBatchSelect");
		EventDelegate.Add(popup.m_SellButton.onClick, new EventDelegate(popup, "OnSellClick"));
		Click(Child(popup, "OopartSellClose").transform, popup, "OnOopartsSellPopupCloseClick");
	}

	// LobbyUI_Adventure_Inventory (the adventure menu's inventory): the items' list (a row clicked opens the
	// item's detail).
	static void AdventureInventory(GameObject go)
	{
		LobbyUI_Adventure_Inventory inventory = go.GetComponent<LobbyUI_Adventure_Inventory>();
		List(inventory.m_RecycleScroll, Row<UIItemDisplayInfo>(inventory.m_RecycleScroll, "InventoryCell"), 2, 5);
	}

	// LobbyUI_CharacterMenu_AdventureItem_Detail_Popup (an adventure item): the week's seven days and its sell
	// and close buttons.
	static void AdventureItemDetail(GameObject go)
	{
		LobbyUI_CharacterMenu_AdventureItem_Detail_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_AdventureItem_Detail_Popup>();
		Views(popup, "DaysObjList", 7);
		Click(Child(popup, "ItemSellButton").transform, popup, "OnClickSellButtion");
		Click(Child(popup, "ItemDetailClose").transform, popup, "OnClickPopupClose");
	}

	// LobbyUI_AdventureItem_Sell: the four labels and four grade sprites its code writes, the count's minus and
	// plus, and the sell and cancel buttons (with the colliders the code switches off while it closes).
	static void AdventureItemSell(GameObject go)
	{
		LobbyUI_AdventureItem_Sell popup = go.GetComponent<LobbyUI_AdventureItem_Sell>();
		for (int i = 0; i < 4; i++) popup.m_UiLabelList.Add(Child<UILabel>(popup, "Label" + i));
		for (int i = 0; i < 4; i++) popup.ItemInfoSprite.Add(Child<UISprite>(popup, "GradeSprite" + i));
		popup.m_SellSlider.value = 0f; // the count starts at none
		Object.DestroyImmediate(popup.OkBtnCol.gameObject);
		Object.DestroyImmediate(popup.CancelBtnCol.gameObject);
		popup.OkBtnCol = Child<BoxCollider>(popup, "ItemSellOk");
		Click(popup.OkBtnCol, popup, "OnClickSellButton");
		popup.CancelBtnCol = Child<BoxCollider>(popup, "ItemSellCancel");
		Click(popup.CancelBtnCol, popup, "OnClickCancelButton");
		Click(Child(popup, "CountMinus").transform, popup, "OnClickMinus");
		Click(Child(popup, "CountPlus").transform, popup, "OnClickPlus");
	}

	// LobbyUI_Illustrated_Book: the characters' and ooparts' tabs (a tab turned on lists its kind), the list (a row
	// clicked shows its detail), the owned-only switch, the sort buttons and the labels of the sort and the choice
	// menus that its code writes.
	static void IllustratedBook(GameObject go)
	{
		LobbyUI_Illustrated_Book book = go.GetComponent<LobbyUI_Illustrated_Book>();
		Tabs(book.m_ToggleList, book, 42, "OnClickToggle", "BookTabCharacters", "BookTabOoparts");
		List(book.m_RecycleScroll, Row<UIMailItemDisplayInfo>(book.m_RecycleScroll, "BookCell"), 2, 5);
		// The owned-only switch is a toggle: its change calls the handler, which reads the toggle's value.
		Child<UIToggle>(book, "HaveOnlyButton").onChange.Add(new EventDelegate(book, "OnClickToggleHaveItem"));
		for (int i = 0; i < 5; i++)
		{
			book.m_ButtonList.Add(Child(book, "SortButton" + i));
			book.m_BatchList.Add(Child(book, "SortMenu" + i));
			book.m_SortTypeOnoff.Add(Child(book, "SortOn" + i));
		}
		for (int i = 0; i < 8; i++)
		{
			book.m_BatchGradeLabelList.Add(Child<UILabel>(book.m_BatchList[0].transform, "Grade" + i));
			book.m_BatchGradeViewLabelList.Add(Child<UILabel>(book.m_BatchList[1].transform, "GradeView" + i));
			book.m_BatchCharLabelList.Add(Child<UILabel>(book.m_BatchList[2].transform, "Kind" + i));
			book.m_BatchStatLabelList.Add(Child<UILabel>(book.m_BatchList[3].transform, "Stat" + i));
		}
	}

	// UIPopupInventoryPlus (a bag's next step): the six labels its code writes, its expand button and its close.
	static void BagPlus(GameObject go)
	{
		UIPopupInventoryPlus popup = go.GetComponent<UIPopupInventoryPlus>();
		for (int i = 0; i < 6; i++) popup.LabelList.Add(Child<UILabel>(popup, "Label" + i));
		popup.uiEventTrigger.name = "BagPlusButton";
		Click(popup.uiEventTrigger, popup, "InventoryPlus");
		Click(Child(popup, "BagPlusClose").transform, popup, "OnClickPopUpClose");
	}

	// LobbyUI_Collabo_Exchange: the two collabo tabs (a tab turned on lists its characters) with the six names the
	// code writes, the owned-only switch, and the list of characters (a row of ten pieces or more exchanges them).
	static void CollaboExchange(GameObject go)
	{
		LobbyUI_Collabo_Exchange exchange = go.GetComponent<LobbyUI_Collabo_Exchange>();
		Tabs(exchange.m_ToggleCollabo, exchange, 41, "OnClickToggle", "CollaboTab0", "CollaboTab1", "CollaboTab2");
		for (int i = 0; i < 6; i++) exchange.m_ToggleName.Add(Child<UILabel>(exchange, "TabName" + i));
		Click(Child(exchange, "HaveOnlyButton").transform, exchange, "OnClickHaveList");
		UIItemDisplayListInfo row = Row<UIItemDisplayListInfo>(exchange.m_RecycleScroll, "CollaboCell");
		for (int i = 0; i < 11; i++) row.SpriteList.Add(Child<UISprite>(row, "Piece" + i));
		row.PanelList.Add(Child<UIPanel>(row, "Panel"));
		List(exchange.m_RecycleScroll, row, 2, 5);
	}

	// LobbyUI_Collabo_Get_Popup: the stats' scroll view and the close button.
	static void CollaboGet(GameObject go)
	{
		LobbyUI_Collabo_Get_Popup popup = go.GetComponent<LobbyUI_Collabo_Get_Popup>();
		popup.m_CharacterStatInfoScrollView.gameObject.AddComponent<UIScrollView>();
		Click(Child(popup, "CloseButton").transform, popup, "OnClickCloseViewController");
	}

	// LobbyUI_CharacterMenu_Promotion (a collaboration character's promotion): the list of characters like it (a row
	// clicked fills the next empty slot, or empties its slot), its not-chosen mark hidden; the three material slots
	// (each shows its empty mark, a click empties it) with their arrows; the promotion button (its collider off and its
	// block mark on until three are chosen) and the close.
	static void Promotion(GameObject go)
	{
		LobbyUI_CharacterMenu_Promotion promotion = go.GetComponent<LobbyUI_CharacterMenu_Promotion>();
		UIItemDisplayInfo row = Row<UIItemDisplayInfo>(promotion.m_RecycleScroll, "PromotionCell");
		row.spriteSelect.gameObject.SetActive(false);
		List(promotion.m_RecycleScroll, row, 2, 5);
		for (int i = 0; i < 3; i++)
		{
			UIItemDisplayInfo slot = Child<UIItemDisplayInfo>(promotion, "PromotionMaterial" + i);
			slot.gradeSpriteBg.gameObject.SetActive(false);
			slot.gameObject.AddComponent<UIEventTrigger>().onClick.Add(Tagged(slot, i, new EventDelegate(promotion, "OnClickCharacterMaterial")));
			promotion.m_PromotionMaterialList.Add(slot);
			UISprite line = Child<UISprite>(promotion, "PromotionLine" + i);
			line.gameObject.SetActive(false);
			promotion.m_Lines.Add(line);
		}
		Object.DestroyImmediate(promotion.m_PromotionButtonCol.gameObject);
		promotion.m_PromotionButtonCol = Child<BoxCollider>(promotion, "PromotionButton");
		promotion.m_PromotionButtonCol.enabled = false;
		Click(promotion.m_PromotionButtonCol, promotion, "OnClickPromotion");
		Click(Child(promotion, "PromotionClose").transform, promotion, "OnClickBackButton");
	}

	// LobbyUI_Collabo_Upgrade_Popup (a promotion's result): the three materials' views, the effect it waits for, the
	// stats' scroll view and the close (its collider, on once the result shows).
	static void CollaboUpgrade(GameObject go)
	{
		LobbyUI_Collabo_Upgrade_Popup popup = go.GetComponent<LobbyUI_Collabo_Upgrade_Popup>();
		Views(popup, "MaterialList");
		popup.m_UpgradeAni.clip = new AnimationClip { name = "collabo_upgrade", length = 1f }; // the effect the result waits for
		popup.m_CharacterStatInfoScrollView.gameObject.AddComponent<UIScrollView>();
		Object.DestroyImmediate(popup.m_CloseCol.gameObject);
		popup.m_CloseCol = Child<BoxCollider>(popup, "UpgradeClose");
		Click(popup.m_CloseCol, popup, "OnClickCloseViewController");
	}

	// The template of a list whose code makes its rows with Instantiate under a grid and shows them as they come:
	// the row (the class the code casts to, clicked as a whole) kept under a hidden holder.
	static T Template<T>(Component screen, string name) where T : UIItemDisplayInfo
	{
		GameObject holder = Child(screen, name + "Template");
		holder.SetActive(false);
		T row = Child<T>(holder.transform, name);
		if (row.uiEventTrigger != null) Object.DestroyImmediate(row.uiEventTrigger.gameObject);
		row.uiEventTrigger = row.gameObject.AddComponent<UIEventTrigger>();
		if (row.uIUserData != null) Object.DestroyImmediate(row.uIUserData.gameObject);
		row.uIUserData = row.gameObject.AddComponent<UIUserData>();
		return row;
	}

	// Views that the prefab holds under a group's object (shown and hidden with it).
	static void Under(GameObject group, params Component[] views)
	{
		foreach (Component view in views) view.transform.SetParent(group.transform, false);
	}

	// The rows of a shipped table (as the game reads it).
	static JArray Rows(string table)
	{
		TextAsset text = Resources.Load<TextAsset>("XML/KR/" + table);
		return text != null ? JArray.Parse(text.text) : new JArray();
	}
}
