// The views of the character, deck, hero and costume screens, as their prefabs would give them (the prefab files
// are not here): each screen's lists of toggles, slots and tabs that its code indexes, the template row of each
// of its scrolling lists (the row class its code casts to, clickable itself) with the rows and columns the list
// shows, and the buttons whose clicks reach the screen's handlers. Only what the code looks up or binds.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static partial void CharacterMenus()
	{
		Player.RegisterPrefab("panel(lobby_ui_character_menu)", CharacterMenu, typeof(LobbyUI_CharacterMenu), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_detail_info_popup)", CharacterDetail, typeof(LobbyUI_CharacterMenu_Detail_Popup), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_hero_manage)", HeroManage, typeof(LobbyUI_Hero_Manage), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_character_enchant_popup)", CharacterEnchant, typeof(LobbyUI_CharacterMenu_Character_Enchant_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_character_enchant_result_popup)",
			go => Views(go.GetComponent<LobbyUI_CharacterMenu_Enchant_Result_Popup>(), "m_CharStatList", 6), typeof(LobbyUI_CharacterMenu_Enchant_Result_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_character_compose_popup)", CharacterCompose, typeof(LobbyUI_CharacterMenu_Compose_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_character_compose_result_popup)", ComposeResult, typeof(LobbyUI_CharacterMenu_Compose_Result_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_character_sell_popup)", CharacterSell, typeof(LobbyUI_CharacterMenu_Character_Sell_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_hero_skill_star_up_popup)", HeroStarUp, typeof(LobbyUI_CharacterMenu_HeroSkill_Star_Up_Popup), typeof(UIPanel));
		Player.RegisterPrefab("hero_levelup_popup", HeroResult, typeof(LobbyUI_CharacterMenu_HeroSkill_Star_Up_Result), typeof(UIPanel));
		Player.RegisterPrefab("hero_upgrade_popup", HeroResult, typeof(LobbyUI_CharacterMenu_HeroSkill_Star_Up_Result), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_character_menu_block_popup)", DeckSlots, typeof(LobbyUI_CharacterMenu_Block_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_pvp_menu_character_deck_info_popup)", PvpDeck, typeof(LobbyUI_PvpMenu_Character_Deck_Info_Popup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_costumeshop_menu)", CostumeShop, typeof(LobbyUI_CostumeShopMenu), typeof(UIPanel));
		Player.RegisterPrefab("UI_CostumePackagePopup", CostumePackage, typeof(UI_CostumePackagePopup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_charactercostume_menu)", CharacterCostumes, typeof(LobbyUI_CharacterCostumeMenu), typeof(UIPanel));
	}

	// LobbyUI_CharacterMenu: the three deck toggles (UIUserData tags; a click uses that deck), the three tabs (characters, ooparts,
	// heroes), the deck's four oopart slots and three hero slots with their tips, and the three lists.
	static void CharacterMenu(GameObject go)
	{
		LobbyUI_CharacterMenu menu = go.GetComponent<LobbyUI_CharacterMenu>();
		for (int i = 1; i <= 3; i++)
		{
			UIToggle deck = Child<UIToggle>(menu, "Deck" + i);
			UIUserData tag = deck.gameObject.AddComponent<UIUserData>();
			EventDelegate use = new EventDelegate(menu, "OnClickToggleDeck");
			use.parameters[0].obj = tag;
			use.parameters[0].field = "m_Tag"; // the deck's number, which the menu gives the toggle
			deck.gameObject.AddComponent<UIEventTrigger>().onClick.Add(use);
			menu.m_RootToggleDeckList.Add(deck);
		}
		string[] tabs = { "TabCharacter", "TabOoparts", "TabHero" };
		string[] clicks = { "OnClickCharacter", "OnClickOoparts", "OnClickHero" };
		for (int i = 0; i < tabs.Length; i++)
		{
			UIToggle tab = Child<UIToggle>(menu, tabs[i]);
			Click(tab, menu, clicks[i]);
			menu.m_RootToggleEquipList.Add(tab);
			menu.m_RootToggleViewEquipList.Add(Child(menu, tabs[i] + "View"));
		}
		for (int i = 1; i <= 4; i++)
		{
			menu.m_DeckOopartsList.Add(Slot(menu, "OopartSlot" + i, 8, 3, 1, 0));
			menu.m_DeckOopartsTipList.Add(Child(menu, "OopartTip" + i));
		}
		for (int i = 1; i <= 3; i++)
		{
			menu.m_DeckHeroSkillList.Add(Slot(menu, "HeroSlot" + i, 3, 3, 1, 1));
			menu.m_DeckHeroSkillTipList.Add(Child(menu, "HeroTip" + i));
		}
		foreach (string[] b in new[] { new[] { "CharacterSellButton", "OnClickCharacterSell" }, new[] { "OopartsSellButton", "OnClickOopartsSell" },
			new[] { "AbilityButton", "OnClickShowAbility" }, new[] { "BookButton", "OnClickBook" }, new[] { "InventoryPlusButton", "OnClickInventoryPlus" },
			new[] { "HeroManagementButton", "OnClickHeroManagement" }, new[] { "CharacterCloseButton", "OnClickCharacterClose" } })
			Click(Child(menu, b[0]).transform, menu, b[1]);
		List(menu.m_EndlessScroll_Char, Row<UICharacterDisplayInfo>(menu.m_EndlessScroll_Char, "CharacterCell"), 2, 10);
		List(menu.m_EndlessScroll_OOparts, Row<UIOopartsDisplayInfo>(menu.m_EndlessScroll_OOparts, "OopartCell"), 2, 10);
		List(menu.m_EndlessScroll_HeroSkill, Row<UIHeroDisplayInfo>(menu.m_EndlessScroll_HeroSkill, "HeroCell"), 2, 10);
		// The overlay that a tap on the disabled hero toggle shows for three seconds starts hidden.
		menu.m_DisableObj.SetActive(false);
	}

	// LobbyUI_CharacterMenu_Detail_Popup: the chosen and the deck's character's views, and the chosen one's
	// buttons (enchant, compose, put in the deck, close, costume, top level and back).
	static void CharacterDetail(GameObject go)
	{
		LobbyUI_CharacterMenu_Detail_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Detail_Popup>();
		Views(popup, "m_SelectChar");
		Views(popup, "m_CurrentChar");
		Views(popup, "m_CurrentHexagonStats", 6);
		Views(popup, "m_SelectHexagonStats", 6);
		for (int i = 1; i <= 3; i++)
		{
			UIToggle deck = Child<UIToggle>(popup, "DetailDeck" + i);
			UIUserData data = deck.gameObject.AddComponent<UIUserData>();
			EventDelegate click = new EventDelegate(popup, "OnClickToggleDeck");
			click.parameters[0].obj = data;
			deck.gameObject.AddComponent<UIEventTrigger>().onClick.Add(click);
			popup.m_RootToggleDeckList.Add(deck);
			popup.m_RootUIUserDataList.Add(data);
			popup.m_ToggleDeckLabelList.Add(Child<UILabel>(deck, "Label"));
		}
		object buttons = Views(popup, "m_SelectUI");
		foreach (string[] b in new[] { new[] { "enchantButton", "OnClickCharacterInfoEnchactButton" }, new[] { "composeButton", "OnClickCharacterInfoComposeButton" },
			new[] { "changeButton", "OnClickCharacterInfoChangeButton" }, new[] { "confirmButton", "OnSelectCharacterDetailInfoPopupCloseClick" },
			new[] { "costumeButton", "OnClickCostumeInfo" }, new[] { "maxButton", "OnClickCharacterInfoTopMaxButton" },
			new[] { "topMaxButton", "OnClickCharacterInfoTopMaxButton" }, new[] { "topBaseButton", "OnClickCharacterInfoTopBaseButton" } })
			Click((Component)buttons.GetType().GetField(b[0]).GetValue(buttons), popup, b[1]);
	}

	// LobbyUI_CharacterMenu_Character_Enchant_Popup: the materials to choose from and the chosen ones (rows clicked
	// as a whole), the character before and after, the sort and grade-batch views and the enchant button.
	static void CharacterEnchant(GameObject go)
	{
		LobbyUI_CharacterMenu_Character_Enchant_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Character_Enchant_Popup>();
		List(popup.m_Scroll_CharList, Row<UIItemDisplayInfo>(popup.m_Scroll_CharList, "EnchantCell"), 2, 10);
		List(popup.m_Scroll_EnchantList, Row<UIItemDisplayInfo>(popup.m_Scroll_EnchantList, "EnchantChosenCell"), 1, 10);
		Views(popup, "m_PrevChar");
		Views(popup, "m_NextChar");
		Views(popup, "m_CharListUp");
		Views(popup, "m_CharBatchSelect", 7);
		Click(popup.m_EnchantButton, popup, "OnEnchantClick");
		popup.m_PrevCharacterStatInfoScrollView.gameObject.AddComponent<UIScrollView>();
		popup.m_NextCharacterStatInfoScrollView.gameObject.AddComponent<UIScrollView>();
	}

	// LobbyUI_CharacterMenu_Compose_Popup: the partners to choose from (rows clicked as a whole), the chosen
	// character and partner, the compose button and the four compose materials (each clicked through Button0).
	static void CharacterCompose(GameObject go)
	{
		LobbyUI_CharacterMenu_Compose_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Compose_Popup>();
		List(popup.m_UIListScroll, Row<UIItemDisplayInfo>(popup.m_UIListScroll, "ComposeCell"), 2, 10);
		Views(popup, "m_SelectChar");
		Views(popup, "m_SelectCompose");
		object button = Views(popup, "m_ComposeBtn");
		Click((Component)button.GetType().GetField("button").GetValue(button), popup, "OnComposeClick");
		LobbyUI_CharacterMenu_Compose_Popup.ComposeMaterial materials = popup.m_ComposeMat;
		materials.rootObj04 = Child<UIGrid>(popup, "ComposeMaterials");
		materials.matList04 = new List<UIItemDisplayListInfo>();
		for (int i = 0; i < 4; i++) materials.matList04.Add(Slot(materials.rootObj04, "ComposeMaterial" + i, 4, 3, 1, 1));
		popup.m_ComposeMat = materials;
		Click(Child(popup, "ComposeCloseButton").transform, popup, "OnCharacterComposePopupCloseClick");
	}

	// LobbyUI_CharacterMenu_Compose_Result_Popup: its effect's animation (a clip of a second, after which the
	// result shows) and the effect's parts.
	static void ComposeResult(GameObject go)
	{
		LobbyUI_CharacterMenu_Compose_Result_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Compose_Result_Popup>();
		((Animation)popup.GetType().GetField("m_fxAni", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup)).clip = new AnimationClip { length = 1f };
		Views(popup, "m_AniGameObjectList");
	}

	// LobbyUI_CharacterMenu_Character_Sell_Popup: the characters to choose from and the chosen ones (rows clicked
	// as a whole), the sort and grade-batch views, the sell button and the close.
	static void CharacterSell(GameObject go)
	{
		LobbyUI_CharacterMenu_Character_Sell_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Character_Sell_Popup>();
		List(popup.m_UIListScroll, Row<UIItemDisplayInfo>(popup.m_UIListScroll, "SellCell"), 2, 10);
		List(popup.m_UIListScrollSelect, Row<UIItemDisplayInfo>(popup.m_UIListScrollSelect, "SellChosenCell"), 1, 10);
		Views(popup, "m_CharListUp");
		Views(popup, "m_CharBatchSelect", 7);
		Click(popup.m_SellButton, popup, "OnSellClick");
		Click(Child(popup, "SellCloseButton").transform, popup, "OnCharacterSellPopupCloseClick");
	}

	// LobbyUI_CharacterMenu_HeroSkill_Star_Up_Popup: the hero's skills now and at the next star (icons, labels,
	// descriptions), its materials and the star-up button.
	static void HeroStarUp(GameObject go)
	{
		LobbyUI_CharacterMenu_HeroSkill_Star_Up_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_HeroSkill_Star_Up_Popup>();
		foreach (string views in new[] { "m_CurrentSkillIconArray", "m_CurrentSkillLabelArray", "m_CurrentSkillDescArray", "m_NextSkillIconArray",
			"m_NextSkillLabelArray", "m_NextSkillDescArray", "m_StarUpMaterialList" })
			Views(popup, views);
		Click(Child(popup, "StarUpButton").transform, popup, "OnHeroSkillStarUpClick");
	}

	// LobbyUI_CharacterMenu_HeroSkill_Star_Up_Result (a hero's level up, hero_levelup_popup, and its star up,
	// hero_upgrade_popup): the grade stars and their backgrounds that it lays out.
	static void HeroResult(GameObject go)
	{
		LobbyUI_CharacterMenu_HeroSkill_Star_Up_Result result = go.GetComponent<LobbyUI_CharacterMenu_HeroSkill_Star_Up_Result>();
		Views(result, "m_GradeList", 5);
		Views(result, "m_GradeBGList", 5);
	}

	// LobbyUI_CharacterMenu_Block_Popup (a hero or an oopart put in the deck): the deck's four oopart and three
	// hero slots, each clicked through its first event trigger (Button0).
	static void DeckSlots(GameObject go)
	{
		LobbyUI_CharacterMenu_Block_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Block_Popup>();
		for (int i = 1; i <= 4; i++) popup.m_DeckOopartsList.Add(Slot(popup, "BlockOopartSlot" + i, 8, 3, 1, 1));
		for (int i = 1; i <= 3; i++) popup.m_DeckHeroSkillList.Add(Slot(popup, "BlockHeroSlot" + i, 3, 3, 1, 1));
	}

	// LobbyUI_PvpMenu_Character_Deck_Info_Popup (the PvP menu's deck): its three deck buttons (UIUserData tags, a
	// click uses that deck), the deck's oopart and hero slots and their tips.
	static void PvpDeck(GameObject go)
	{
		LobbyUI_PvpMenu_Character_Deck_Info_Popup popup = go.GetComponent<LobbyUI_PvpMenu_Character_Deck_Info_Popup>();
		for (int i = 1; i <= 3; i++)
		{
			UIToggle deck = Child<UIToggle>(popup, "PvpDeck" + i);
			deck.gameObject.AddComponent<UIUserData>();
			deck.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(popup, "OnClickToggleDeck"));
			popup.m_RootToggleDeckList.Add(deck);
		}
		for (int i = 1; i <= 4; i++)
		{
			UIItemDisplayListInfo slot = Slot(popup, "PvpOopartSlot" + i, 3, 2, 1, 1);
			slot.GameObjectList.Add(Child(slot, "Object0"));
			popup.m_DeckOopartsList.Add(slot);
			popup.m_DeckOopartsTipList.Add(Slot(popup, "PvpOopartTip" + i, 3, 3, 1, 1));
		}
		for (int i = 1; i <= 3; i++)
		{
			popup.m_DeckHeroSkillList.Add(Slot(popup, "PvpHeroSlot" + i, 3, 2, 1, 1));
			popup.m_DeckHeroSkillTipList.Add(Slot(popup, "PvpHeroTip" + i, 3, 3, 1, 1));
		}
	}

	// LobbyUI_CostumeShopMenu: its two tabs (the characters, the costume packs), each toggle's change showing
	// its list, and the two lists' rows (a character card, clicked for its costumes; a costume pack).
	static void CostumeShop(GameObject go)
	{
		LobbyUI_CostumeShopMenu shop = go.GetComponent<LobbyUI_CostumeShopMenu>();
		string[] tabs = { "TabCostumeCharacters", "TabCostumePacks" };
		shop.TabToggleArray = new UIToggle[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			UIToggle tab = Child<UIToggle>(shop, tabs[i]);
			tab.group = 41;
			UIUserData tag = tab.gameObject.AddComponent<UIUserData>();
			tag.m_Tag = i;
			EventDelegate change = new EventDelegate(shop, "OnToggleTab");
			change.parameters[0].obj = tag;
			change.parameters[0].field = "m_Tag";
			tab.onChange.Add(change);
			shop.TabToggleArray[i] = tab;
		}
		UnityEngine.Object.DestroyImmediate(shop.CharCardDisplayInfo.gameObject);
		UICharacterDisplayInfo card = Row<UICharacterDisplayInfo>(shop, "CostumeCharacterCard");
		Click(card, card, "OnClickChar");
		shop.CharCardDisplayInfo = card;
		UnityEngine.Object.DestroyImmediate(shop.CostumeGoodsDisplayInfo.gameObject);
		shop.CostumeGoodsDisplayInfo = CostumePack(shop, "CostumeGoods");
		List(shop.RecycleListScroll, card, 2, 10);
		shop.CheckObj.SetActive(false);
	}

	// LobbyUI_CharacterCostumeMenu: the costume packs' list of one character (worn, bought, to buy), its
	// grades' titles and the skill views.
	static void CharacterCostumes(GameObject go)
	{
		LobbyUI_CharacterCostumeMenu menu = go.GetComponent<LobbyUI_CharacterCostumeMenu>();
		Views(menu, "GradeDataArray", 5);
		Views(menu, "skillInfoForNotUsingCostumeSkill");
		Views(menu, "skillInfoForUsingCostumeSkill");
		foreach (string grade in new[] { "c", "b", "a", "s", "ss" }) Child<UILabel>(menu.GradeGrid, "label(" + grade + ")");
		List(menu.RecycleListScroll, CostumePack(menu.RecycleListScroll, "CostumePack"), 1, 10);
	}

	// UI_CostumePackagePopup (a costume pack bought): its labels, the pack's view, the list of what it gives and
	// the purchase button.
	static void CostumePackage(GameObject go)
	{
		UI_CostumePackagePopup popup = go.GetComponent<UI_CostumePackagePopup>();
		Views(popup, "m_MenuLabel");
		UnityEngine.Object.DestroyImmediate(popup.CostumePackDisplayInfo.gameObject);
		popup.CostumePackDisplayInfo = Child<UICostumePackDisplayInfo>(popup, "PackageView");
		List(popup.RecycleScroll, Row<UIItemDisplayInfo>(popup.RecycleScroll, "PackageItem"), 1, 5);
		Click(Child(popup, "PackagePurchaseButton").transform, popup, "OnClickPurchase");
	}

	// A costume pack's row: clicked to wear (OnClickWear), to buy (PurchaseButton), to show (ShowButton).
	static UICostumePackDisplayInfo CostumePack(Component parent, string name)
	{
		UICostumePackDisplayInfo pack = Row<UICostumePackDisplayInfo>(parent, name);
		Click(pack, pack, "OnClickWear");
		Click(Child(pack, "PurchaseButton").transform, pack, "OnClickPurchase");
		Click(Child(pack, "ShowButton").transform, pack, "OnClickShow");
		return pack;
	}

	// LobbyUI_Hero_Manage: the hero cards' list (a card clicked opens its detail), the info and story tabs, and
	// the hero detail (LobbyUI_Hero_Detail_Popup, hidden until a card opens it) with its level rows, skill info
	// and materials; the skill guide, hidden until opened.
	static void HeroManage(GameObject go)
	{
		LobbyUI_Hero_Manage manage = go.GetComponent<LobbyUI_Hero_Manage>();
		foreach (string[] tab in new[] { new[] { "TabHeroInfo", "OnToggleHeroInfo" }, new[] { "TabHeroStory", "OnToggleHeroStory" } })
		{
			UIToggle toggle = Child<UIToggle>(manage, tab[0]);
			Click(toggle, manage, tab[1]);
			manage.m_ToggleList.Add(toggle);
		}
		UIHeroManageCardInfo card = Row<UIHeroManageCardInfo>(manage.m_MainHeroScroll, "HeroCard");
		Views(card, "SkillDataArray");
		Click(card, card, "OnClickEvent");
		List(manage.m_MainHeroScroll, card, 2, 5);
		List(manage.m_HeroSkillInfoScroll, Row<UIItemDisplayInfo>(manage.m_HeroSkillInfoScroll, "SkillRow"), 1, 3);

		LobbyUI_Hero_Detail_Popup detail = manage.m_DetailPopup;
		UnityEngine.Object.DestroyImmediate(detail.heromanage.gameObject);
		detail.heromanage = manage;
		UIHeroLevelDisplayInfo level = Row<UIHeroLevelDisplayInfo>(detail.m_RecycleListScroll, "LevelRow");
		Views(level, "LevelDataList");
		List(detail.m_RecycleListScroll, level, 10, 1);
		foreach (UIItemDisplayListInfo synth in new[] { detail.m_ComposeSynth1, detail.m_ComposeSynth2, detail.m_ComposeSynth3 })
		{
			foreach (string list in new[] { "LabelList", "SpriteList", "TextureList", "SliderList" }) Views(synth, list, 5);
		}
		Views(detail.HeroSkillInfo, "m_SkillInfoList");
		Views(detail.HeroSkillInfo, "m_DiceSkillInfoList");
		detail.gameObject.SetActive(false);

		Views(manage.m_HeroGuide.SkillGrowInfo, "GradeSpriteArray");
		manage.m_HeroGuide.gameObject.SetActive(false);
	}

	// ------------------------------------------------------------------ building blocks

	// A group of views the prefab wires in a [Serializable] class or struct field of the screen: under an object
	// named after the field, a blank child for each of the group's GameObject and component fields, and `count`
	// entries in each of its lists and arrays (of views, or of groups filled the same way).
	static object Views(Component screen, string field, int count = 3)
	{
		FieldInfo f = screen.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Fill(screen, f, screen.transform, count, 0);
		return f.GetValue(screen);
	}

	static object Group(Type type, object group, Transform root, int count, int depth)
	{
		if (group == null) group = Activator.CreateInstance(type);
		foreach (FieldInfo g in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) Fill(group, g, root, count, depth);
		return group;
	}

	// A field of a group (or of the screen) given what it holds nothing of: its view, its group, or `count` of them.
	static void Fill(object owner, FieldInfo g, Transform root, int count, int depth)
	{
		object value = g.GetValue(owner);
		Type t = g.FieldType;
		Type element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		if (element != null)
		{
			if (depth > 2 || value != null && ((System.Collections.IList)value).Count > 0) return;
			System.Collections.IList list = t.IsArray ? Array.CreateInstance(element, count) : (System.Collections.IList)Activator.CreateInstance(t);
			for (int i = 0; i < count; i++)
			{
				object item = View(element, root, g.Name + i, count, depth + 1) ?? (element.IsValueType ? Activator.CreateInstance(element) : null);
				if (t.IsArray) list[i] = item; else if (item != null) list.Add(item);
			}
			g.SetValue(owner, list);
		}
		else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
		{
			if ((UnityEngine.Object)value != null) return;
			object item = View(t, root, g.Name, count, depth + 1);
			if (item != null) g.SetValue(owner, item);
		}
		else if (value == null)
		{
			object item = View(t, root, g.Name, count, depth + 1);
			if (item != null) g.SetValue(owner, item);
		}
		else if (!t.IsPrimitive && !t.IsEnum && t != typeof(string) && t.IsSerializable && !IsEngine(t) && depth <= 2)
			g.SetValue(owner, Group(t, value, Child(root, g.Name).transform, count, depth + 1));
	}

	static bool IsEngine(Type t)
	{
		return t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
	}

	// One view of that type under the root: a child object (with the component), or a group of views.
	static object View(Type t, Transform root, string name, int count, int depth)
	{
		if (t == typeof(GameObject)) return Child(root, name);
		if (t == typeof(Transform)) return Child(root, name).transform;
		if (typeof(Component).IsAssignableFrom(t)) return t.IsAbstract ? null : Child(root, name).AddComponent(t);
		if (t.IsPrimitive || t.IsEnum || t == typeof(string) || !t.IsSerializable || depth > 2 || IsEngine(t)) return null;
		return Group(t, null, Child(root, name).transform, count, depth);
	}

	static GameObject Child(Component parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static T Child<T>(Component parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	// A click on that object (its UIEventTrigger's onClick) calls the handler of that name on the target.
	static void Click(Component button, MonoBehaviour target, string handler)
	{
		UIEventTrigger trigger = button.GetComponent<UIEventTrigger>() ?? button.gameObject.AddComponent<UIEventTrigger>();
		EventDelegate.Add(trigger.onClick, new EventDelegate(target, handler));
	}

	// A slot shown with UIItemDisplayListInfo's lists (sprites, labels, textures, event triggers: children
	// Button0...), a widget clickable itself (its own UIEventTrigger) and carrying its UIUserData.
	static UIItemDisplayListInfo Slot(Component parent, string name, int sprites, int labels, int textures, int triggers)
	{
		UIItemDisplayListInfo slot = Child<UIItemDisplayListInfo>(parent, name);
		slot.gameObject.AddComponent<UIEventTrigger>();
		slot.gameObject.AddComponent<UIUserData>();
		slot.gameObject.AddComponent<UIWidget>();
		for (int i = 0; i < sprites; i++) slot.SpriteList.Add(Child<UISprite>(slot, "Sprite" + i));
		for (int i = 0; i < labels; i++) slot.LabelList.Add(Child<UILabel>(slot, "Label" + i));
		for (int i = 0; i < textures; i++) slot.TextureList.Add(Child<UITexture>(slot, "Texture" + i));
		for (int i = 0; i < triggers; i++) slot.EventTriggerList.Add(Child<UIEventTrigger>(slot, "Button" + i));
		return slot;
	}

	// The template row of a scrolling list: the row class its code casts to, whose own UIEventTrigger and
	// UIUserData are the ones the code binds and reads (a row is clicked as a whole).
	static T Row<T>(Component list, string name) where T : UIItemDisplayInfo
	{
		T row = Child<T>(list, name);
		if (row.uiEventTrigger != null) UnityEngine.Object.DestroyImmediate(row.uiEventTrigger.gameObject);
		row.uiEventTrigger = row.gameObject.AddComponent<UIEventTrigger>();
		if (row.uIUserData != null) UnityEngine.Object.DestroyImmediate(row.uIUserData.gameObject);
		row.uIUserData = row.gameObject.AddComponent<UIUserData>();
		row.gameObject.SetActive(false);
		return row;
	}

	// A scrolling list showing that row, rows by columns at a time.
	static void List(UIRecycleListScroll list, UIItemDisplayInfo row, int rows, int columns)
	{
		if (list.m_Prefab != null && list.m_Prefab != row) UnityEngine.Object.DestroyImmediate(list.m_Prefab.gameObject);
		list.m_Prefab = row;
		list.m_MaxCreateRow = rows;
		list.m_MaxCreateCol = columns;
		list.m_PrefabsWidth = 100;
		list.m_PrefabsHeight = 100;
	}
}
