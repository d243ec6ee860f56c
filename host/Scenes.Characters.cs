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
	}

	// LobbyUI_CharacterMenu: the three deck toggles (UIUserData tags), the three tabs (characters, ooparts,
	// heroes), the deck's four oopart slots and three hero slots with their tips, and the three lists.
	static void CharacterMenu(GameObject go)
	{
		LobbyUI_CharacterMenu menu = go.GetComponent<LobbyUI_CharacterMenu>();
		for (int i = 1; i <= 3; i++)
		{
			UIToggle deck = Child<UIToggle>(menu, "Deck" + i);
			deck.gameObject.AddComponent<UIUserData>();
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
		List(menu.m_EndlessScroll_Char, Row<UICharacterDisplayInfo>(menu.m_EndlessScroll_Char, "CharacterCell"), 2, 10);
		List(menu.m_EndlessScroll_OOparts, Row<UIOopartsDisplayInfo>(menu.m_EndlessScroll_OOparts, "OopartCell"), 2, 10);
		List(menu.m_EndlessScroll_HeroSkill, Row<UIHeroDisplayInfo>(menu.m_EndlessScroll_HeroSkill, "HeroCell"), 2, 10);
	}

	// LobbyUI_CharacterMenu_Detail_Popup: the chosen and the deck's character's views, and the chosen one's
	// buttons (enchant, compose, put in the deck, close, costume, top level and back).
	static void CharacterDetail(GameObject go)
	{
		LobbyUI_CharacterMenu_Detail_Popup popup = go.GetComponent<LobbyUI_CharacterMenu_Detail_Popup>();
		Views(popup, "m_SelectChar");
		Views(popup, "m_CurrentChar");
		object buttons = Views(popup, "m_SelectUI");
		foreach (string[] b in new[] { new[] { "enchantButton", "OnClickCharacterInfoEnchactButton" }, new[] { "composeButton", "OnClickCharacterInfoComposeButton" },
			new[] { "changeButton", "OnClickCharacterInfoChangeButton" }, new[] { "confirmButton", "OnSelectCharacterDetailInfoPopupCloseClick" },
			new[] { "costumeButton", "OnClickCostumeInfo" }, new[] { "maxButton", "OnClickCharacterInfoTopMaxButton" },
			new[] { "topMaxButton", "OnClickCharacterInfoTopMaxButton" }, new[] { "topBaseButton", "OnClickCharacterInfoTopBaseButton" } })
			Click((Component)buttons.GetType().GetField(b[0]).GetValue(buttons), popup, b[1]);
	}

	// ------------------------------------------------------------------ building blocks

	// A group of views the prefab wires in a [Serializable] class or struct field of the screen: under an object
	// named after the field, a blank child for each of the group's GameObject and component fields.
	static object Views(Component screen, string field)
	{
		FieldInfo f = screen.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		object group = f.GetValue(screen) ?? Activator.CreateInstance(f.FieldType);
		GameObject root = Child(screen, field);
		foreach (FieldInfo g in f.FieldType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (g.GetValue(group) as UnityEngine.Object != null) continue;
			if (g.FieldType == typeof(GameObject)) g.SetValue(group, Child(root.transform, g.Name));
			else if (g.FieldType == typeof(Transform)) g.SetValue(group, Child(root.transform, g.Name).transform);
			else if (typeof(Component).IsAssignableFrom(g.FieldType) && !g.FieldType.IsAbstract) g.SetValue(group, Child(root.transform, g.Name).AddComponent(g.FieldType));
		}
		f.SetValue(screen, group);
		return group;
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

	// A slot shown with UIItemDisplayListInfo's lists (sprites, labels, textures, event triggers), clickable
	// itself (its own UIEventTrigger) and carrying its UIUserData.
	static UIItemDisplayListInfo Slot(Component parent, string name, int sprites, int labels, int textures, int triggers)
	{
		UIItemDisplayListInfo slot = Child<UIItemDisplayListInfo>(parent, name);
		slot.gameObject.AddComponent<UIEventTrigger>();
		slot.gameObject.AddComponent<UIUserData>();
		for (int i = 0; i < sprites; i++) slot.SpriteList.Add(Child<UISprite>(slot, "Sprite" + i));
		for (int i = 0; i < labels; i++) slot.LabelList.Add(Child<UILabel>(slot, "Label" + i));
		for (int i = 0; i < textures; i++) slot.TextureList.Add(Child<UITexture>(slot, "Texture" + i));
		for (int i = 0; i < triggers; i++) slot.EventTriggerList.Add(Child<UIEventTrigger>(slot, "Button" + i));
		return slot;
	}

	// The template row of a scrolling list: the row class its code casts to, whose own UIEventTrigger is the
	// one the code binds (a row is clicked as a whole).
	static T Row<T>(Component list, string name) where T : UIItemDisplayInfo
	{
		T row = Child<T>(list, name);
		if (row.uiEventTrigger != null) UnityEngine.Object.DestroyImmediate(row.uiEventTrigger.gameObject);
		row.uiEventTrigger = row.gameObject.AddComponent<UIEventTrigger>();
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
