// The views of the shop's, the gacha's, the mail box's and the coupon's screens that their prefabs held and the
// code looks up or binds: the recycled lists' row templates (each row's trigger and data on the row itself, so
// that a click on a row reaches the handler the list binds with the row's data), the tabs with the argument their events pass, and the
// lists of slots a screen indexes. Everything else the screens use is a blank view the engine gives.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static partial void ShopMenus()
	{
		Player.RegisterPrefab("panel(lobby_ui_mailbox)", MailBox, typeof(LobbyUI_MailBox), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_mailbox_receiveAll_popup)", MailBoxReceiveAll, typeof(LobbyUI_MailBoxReceiveAll), typeof(UIPanel));
		Player.RegisterPrefab("UI_CouponInputPopup", CouponInput, typeof(UI_CouponInputPopup), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_shop_menu_Gold)", GoldShop, typeof(LobbyUI_ShopMenu_GoldItem), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_shop_menu_Item)", ItemShop, typeof(LobbyUI_ShopMenu_GameItem), typeof(UIPanel));
		Player.RegisterPrefab("UI_Mileage_List_Popup", MileageList, typeof(LobbyUI_MileageList), typeof(UIPanel));
		Player.RegisterPrefab("UI_MessagePopup", MessagePopup, typeof(UI_MessagePopup), typeof(UIPanel));
		Player.RegisterPrefab("character_gacha_scene", CharacterGacha, typeof(MainUI_Character_Gacha));
		Player.RegisterPrefab("panel(main_ui_reward_item)", RewardItem, typeof(MainUI_Reward_Item), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_shop_gacha)", GachaResult, typeof(MainUI_Gacha_Result), typeof(UIPanel));
		Player.RegisterPrefab("panel(lobby_ui_goldbar_rewardlist)", GoldBarList, typeof(LobbyUI_GoldBarList), typeof(UIPanel));
		Player.RegisterPrefab("UI_MonthlyPopup", MonthlyPopup, typeof(UI_MonthlyPopup), typeof(UIPanel));
	}

	// The monthly product's popup: its eight labels (price, days, the one-off and daily counts, the total) and
	// the total package's icon, title and three grade backgrounds.
	static void MonthlyPopup(GameObject go)
	{
		UI_MonthlyPopup popup = go.GetComponent<UI_MonthlyPopup>();
		popup.m_MenuLabel = new List<UILabel>();
		for (int i = 0; i < 8; i++) popup.m_MenuLabel.Add(ShopChild<UILabel>(go.transform, "MenuLabel" + i));
		Views(popup, "m_TotalDailyPackage");
	}

	// The mail box: its three tabs (system, friends, messages) and the list's row.
	static void MailBox(GameObject go)
	{
		LobbyUI_MailBox box = go.GetComponent<LobbyUI_MailBox>();
		box.m_TabToggle = ShopTabs(go.transform, "MailTab", 3, 0, 1801, box, "OnToggleTypeCategory");
		ShopListRow<UIMailItemDisplayInfo>(box.m_MailListScroll, "MailRow", 600, 120, 5, 1);
	}

	static void MailBoxReceiveAll(GameObject go)
	{
		LobbyUI_MailBoxReceiveAll popup = go.GetComponent<LobbyUI_MailBoxReceiveAll>();
		popup.panelList = new List<UIPanel>();
		ShopListRow<UIMailItemDisplayInfo>(popup.m_MailListScroll, "ReceivedRow", 150, 150, 2, 4);
	}

	// The coupon popup's text field writes the label the popup sends.
	static void CouponInput(GameObject go)
	{
		UI_CouponInputPopup popup = go.GetComponent<UI_CouponInputPopup>();
		UIInput input = ShopChild<UIInput>(go.transform, "CouponInput");
		input.label = popup.m_InputLabel;
	}

	// The goods shop: its tabs (daily pack, gems, gold, balloons: tags 1 to 4), the labels it indexes, and the
	// rows of its list (a product, and a monthly product).
	static void GoldShop(GameObject go)
	{
		LobbyUI_ShopMenu_GoldItem shop = go.GetComponent<LobbyUI_ShopMenu_GoldItem>();
		shop.m_ToggleList = ShopTabs(go.transform, "ShopTab", 4, 1, 1802, shop, "OnToggleItemCategory");
		for (int i = 0; i < 9; i++) shop.m_MenuLabelList.Add(ShopChild<UILabel>(go.transform, "MenuLabel" + i));
		UIShopDisplayInfo product = ShopListRow<UIShopDisplayInfo>(shop.m_ShopListScroll, "ProductRow", 310, 230, 2, 3);
		UIShopDisplayInfo monthly = ShopRow<UIShopDisplayInfo>(shop.m_ShopListScroll.transform, "MonthlyRow");
		shop.ScrollItemList.Add(product);
		shop.ScrollItemList.Add(monthly);
	}

	// The item shop: the black market's list rows and the label of its reloads.
	static void ItemShop(GameObject go)
	{
		LobbyUI_ShopMenu_GameItem shop = go.GetComponent<LobbyUI_ShopMenu_GameItem>();
		ShopListRow<UIShopDisplayInfo>(shop.m_ShopListScroll, "BlackRow", 310, 230, 2, 3);
	}

	// The mileage steps' rows: a step's reward slots (icon, grade sprites, count) and its claim trigger.
	static void MileageList(GameObject go)
	{
		LobbyUI_MileageList list = go.GetComponent<LobbyUI_MileageList>();
		UIItemDisplayListInfo row = ShopListRow<UIItemDisplayListInfo>(list.m_MileageListScroll, "MileageRow", 600, 150, 5, 1);
		ShopSlots(row, 2, 8, 3, 1, 1);
	}

	// The message popup's two views, reading and writing, each under its own root.
	static void MessagePopup(GameObject go)
	{
		UI_MessagePopup popup = go.GetComponent<UI_MessagePopup>();
		popup.ReadMessageInfo = ShopViewGroup<UI_MessagePopup.ReadMessage>(go.transform, "ReadMessage");
		popup.WriteMessageInfo = ShopViewGroup<UI_MessagePopup.WriteMessage>(go.transform, "WriteMessage");
	}

	// A group of views a screen keeps in a class of its own: its root (RootObj) and a view for each of its other
	// fields, under that root.
	static T ShopViewGroup<T>(Transform parent, string name) where T : new()
	{
		T group = new T();
		GameObject root = new GameObject(name);
		root.transform.SetParent(parent, false);
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.Name == "RootObj") f.SetValue(group, root);
			else if (f.FieldType == typeof(GameObject)) { GameObject view = new GameObject(f.Name); view.transform.SetParent(root.transform, false); f.SetValue(group, view); }
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(group, new GameObject(f.Name).AddComponent(f.FieldType));
			Component component = f.GetValue(group) as Component;
			if (component != null) component.transform.SetParent(root.transform, false);
		}
		return group;
	}

	// The gacha scene's places where the drawn characters stand, one a character drawn at once.
	static void CharacterGacha(GameObject go)
	{
		MainUI_Character_Gacha gacha = go.GetComponent<MainUI_Character_Gacha>();
		gacha.m_CharPosList = ShopChildren<Transform>(go.transform, "CharPos", 10);
	}

	// The gacha result's reward slots (name and count, background, frame, star and special background, the two
	// icons), the two atlases its stars take (characters', ooparts'), and its close trigger.
	static void GachaResult(GameObject go)
	{
		MainUI_Gacha_Result result = go.GetComponent<MainUI_Gacha_Result>();
		RewardSlots(result, 10, 4, 2);
		result.m_Atlas = ShopChildren<UIAtlas>(go.transform, "Atlas", 2);
		result.m_EventTrigger.onClick.Add(new EventDelegate(result, "OnRewardComfirmClick"));
	}

	// The reward popup's slots (background, frame, grade, star and gacha sprites; name and count; the character's
	// and the item's pictures), its bonus slots (shown only for a bonus), the two atlases its grades take, and its confirm trigger.
	static void RewardItem(GameObject go)
	{
		MainUI_Reward_Item reward = go.GetComponent<MainUI_Reward_Item>();
		RewardSlots(reward, 5, 5, 3);
		foreach (UIItemDisplayListInfo bonus in new[] { reward.m_RewardBonusItem, reward.m_RewardBonusChar })
		{
			ShopSlots(bonus, 2, 5, 3, 0, 0);
			bonus.gameObject.SetActive(false);
		}
		reward.m_Atlas = ShopChildren<UIAtlas>(go.transform, "Atlas", 2);
		reward.m_EventTrigger.onClick.Add(new EventDelegate(reward, "OnRewardComfirmClick"));
	}

	// The gold bar steps' rows: the step's icon, sprites, slider and trigger.
	static void GoldBarList(GameObject go)
	{
		LobbyUI_GoldBarList list = go.GetComponent<LobbyUI_GoldBarList>();
		UIItemDisplayListInfo row = ShopListRow<UIItemDisplayListInfo>(list.m_RecycleList, "GoldBarRow", 600, 150, 6, 1);
		ShopSlots(row, 0, 0, 1, 1, 1);
	}

	// The screen's reward slots (its rewardItemList: RewardSlot0...), each with two labels and that many sprites and textures.
	static void RewardSlots(Component screen, int count, int sprites, int textures)
	{
		List<UIItemDisplayListInfo> slots = (List<UIItemDisplayListInfo>)Field(screen, "rewardItemList").GetValue(screen);
		for (int i = 0; i < count; i++)
		{
			UIItemDisplayListInfo slot = ShopChild<UIItemDisplayListInfo>(screen.transform, "RewardSlot" + i);
			ShopSlots(slot, 2, sprites, textures, 0, 0);
			slots.Add(slot);
		}
	}

	// A recycled list's row template (hidden; the list clones it), its trigger and its data on the row itself.
	static T ShopListRow<T>(UIRecycleListScroll list, string name, int width, int height, int rows, int columns) where T : UIItemDisplayInfo
	{
		T row = ShopRow<T>(list.transform, name);
		if (list.m_Prefab != null) UnityEngine.Object.DestroyImmediate(list.m_Prefab.gameObject, true);
		list.m_Prefab = row;
		list.m_PrefabsWidth = width;
		list.m_PrefabsHeight = height;
		list.m_MaxCreateRow = rows;
		list.m_MaxCreateCol = columns;
		return row;
	}

	static T ShopRow<T>(Transform parent, string name) where T : UIItemDisplayInfo
	{
		T row = ShopChild<T>(parent, name);
		row.uiEventTrigger = row.gameObject.AddComponent<UIEventTrigger>();
		row.uIUserData = row.gameObject.AddComponent<UIUserData>();
		row.gameObject.SetActive(false);
		return row;
	}

	// A row's indexed lists of views, that many of each.
	static void ShopSlots(UIItemDisplayListInfo row, int labels, int sprites, int textures, int sliders, int triggers)
	{
		row.LabelList = ShopChildren<UILabel>(row.transform, "Label", labels);
		row.SpriteList = ShopChildren<UISprite>(row.transform, "Sprite", sprites);
		row.TextureList = ShopChildren<UITexture>(row.transform, "Texture", textures);
		row.SliderList = ShopChildren<UISlider>(row.transform, "Slider", sliders);
		row.EventTriggerList = new List<UIEventTrigger>();
		if (triggers > 0) row.EventTriggerList.Add(row.uiEventTrigger);
	}

	static List<T> ShopChildren<T>(Transform parent, string name, int count) where T : Component
	{
		List<T> list = new List<T>();
		for (int i = 0; i < count; i++) list.Add(ShopChild<T>(parent, name + i));
		return list;
	}

	// Tabs of one toggle group; each one's change calls the screen's handler with its own number (first, first + 1, ...).
	static List<UIToggle> ShopTabs(Transform parent, string name, int count, int first, int group, MonoBehaviour screen, string handler)
	{
		List<UIToggle> tabs = new List<UIToggle>();
		for (int i = 0; i < count; i++)
		{
			UIToggle tab = ShopChild<UIToggle>(parent, name + (first + i));
			tab.group = group;
			TabArgument argument = tab.gameObject.AddComponent<TabArgument>();
			argument.screen = screen;
			argument.handler = handler;
			argument.number = first + i;
			tab.onChange.Add(new EventDelegate(argument, "OnChange"));
			tabs.Add(tab);
		}
		return tabs;
	}

	static T ShopChild<T>(Transform parent, string name) where T : Component
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent, false);
		return child.AddComponent<T>();
	}
}

/// <summary>The number a tab's change passes to its screen's handler (the argument the prefab's event held).</summary>
public sealed class TabArgument : MonoBehaviour
{
	public MonoBehaviour screen;
	public string handler;
	public int number;

	public void OnChange()
	{
		screen.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(screen, new object[] { number });
	}
}
