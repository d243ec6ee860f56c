// The scenes' roots, as the engine would load them (the scene files themselves are not here): each scene
// name the game loads, with the component its root object carries, and the few serialized references a
// job needs that the engine's blank objects cannot give (the title's login buttons and theme art, the
// terms' check marks, the lobby's camera and top menu lists, the UI layer's anchors), where the title's
// parts sit and which start hidden, and the prefabs the game loads by a name that does not name their
// class (the message boxes with their buttons).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using dalmeTra.MellaTia.Client.UI;

public static partial class Scenes
{
	public const string First = "Logo";

	public static void Register()
	{
		// The logo scene opens the title; Entry (after a log-out or a restart) loads Title again.
		SceneManager.RegisterScene("Logo", Title);
		SceneManager.RegisterScene("Entry", typeof(SceneEntry));
		SceneManager.RegisterScene("Title", Title);
		SceneManager.RegisterScene("CharacterSelect", typeof(UICharacterSelect));
		SceneManager.RegisterScene("Loading", typeof(UISceneLoading));
		SceneManager.RegisterScene("Lobby", Lobby);
		SceneManager.RegisterScene("InGame", InGame);
		SceneManager.RegisterScene(UnityHelper.SceneManager.SceneNames.Tutorial, typeof(TutorialStage));
		Prefabs();
		// Each group of jobs registers the views of its screens in a file of its own (host/Scenes.*.cs).
		CharacterMenus();
		ItemMenus();
		ShopMenus();
		SocialMenus();
		BoardScenes();
		ModeScenes();
		TutorialScenes();
		FriendlyMatchScenes();
		ChatScenes();
	}

	static partial void CharacterMenus();
	static partial void ItemMenus();
	static partial void ShopMenus();
	static partial void SocialMenus();
	static partial void BoardScenes();
	static partial void ModeScenes();
	static partial void TutorialScenes();
	static partial void FriendlyMatchScenes();
	static partial void ChatScenes();

	// The prefabs the game loads by an asset name that names no class, with the components they carry: the
	// lobby's theme and management menu, and each screen (its class and its UIPanel) that the title and the
	// lobby open by name.
	static void Prefabs()
	{
		Player.RegisterPrefab("lobbytheme-default", typeof(LobbyTheme));
		Player.RegisterPrefab("uilobbymanagementmenu-default", typeof(UILobbyManagementMenu));
		Player.RegisterPrefab("character_gacha_scene", typeof(MainUI_Character_Gacha));
		// The lobby's effects of money gained (LobbySceneController.performanceAdd*), which fly to the top menu.
		Player.RegisterPrefab("fx_ui_add_coin", typeof(EffectAddCoin));
		Player.RegisterPrefab("fx_ui_add_jewel", typeof(EffectAddCoin));
		Player.RegisterPrefab("fx_ui_add_goldbar", typeof(EffectAddGoldbar));
		// The characters' models (the lobby home and the board play their animations), by the names the shipped
		// tables give them.
		foreach (string model in TableNames("RES_Char", "Model").Concat(TableNames("RES_Costume", "Model_C", "Model_B", "Model_A", "Model_S", "Model_SS")))
			Player.RegisterPrefab(model, typeof(Animation));
		foreach (KeyValuePair<string, Type> screen in new Dictionary<string, Type>
		{
			{ "panel(main_ui_toast)", typeof(MainUI_Toast) },
			{ "panel(main_ui_reward_item)", typeof(MainUI_Reward_Item) }, { "panel(story_chapter)", typeof(MainUI_Story) },
			{ "panel(lobby_ui_mission)", typeof(LobbyUI_MissionMenu) }, { "panel(lobby_ui_Acheievment)", typeof(LobbyUI_Acheievment) },
			{ "Panel(lobby_ui_quest)", typeof(LobbyUI_QuestMenu) }, { "Panel(lobby_ui_quest_tutorial)", typeof(LobbyUI_YunaGuide) },
			{ "Panel(lobby_ui_NextTutorialQuest)", typeof(LobbyUI_NextQuest) }, { "UI_RefreashQuestPopup", typeof(UI_RefreashQuest) },
			{ "panel(lobby_ui_Attence)", typeof(LobbyUI_Attence) }, { "panel(lobby_ui_season_reward)", typeof(LobbyUI_SeasonReward) },
			{ "panel(lobby_ui_setting)", typeof(LobbyUI_Setting) },
			{ "panel(lobby_ui_mailbox)", typeof(LobbyUI_MailBox) }, { "panel(lobby_ui_mailbox_receiveAll_popup)", typeof(LobbyUI_MailBoxReceiveAll) },
			{ "panel(lobby_ui_select_item)", typeof(LobbyUI_Select_Item) }, { "UI_CostumeOverLap_Popup", typeof(UI_CostumeOverLapPopup) },
			// the shop, the gacha and their popups
			{ "panel(lobby_ui_shop_menu_Gold)", typeof(LobbyUI_ShopMenu_GoldItem) }, { "panel(lobby_ui_shop_menu_Item)", typeof(LobbyUI_ShopMenu_GameItem) },
			{ "UI_ShopGuide", typeof(UIPopupShopGuide) }, { "UI_PackagePopup", typeof(UI_PackageListPopup) },
			{ "UI_ShopPopup", typeof(UIShopPopUpDisplayInfo) }, { "UI_ShopLimitPopup", typeof(UIShopPopUpDisplayInfo) },
			{ "UI_Mileage_List_Popup", typeof(LobbyUI_MileageList) },
			{ "gameui_result_chest", typeof(GameUI_ResultChest) }, { "UI_LackMaterialPurchase_Popup", typeof(UIPopupLackMaterialPurchase) },
			{ "panel(lobby_ui_shop_gacha)", typeof(MainUI_Gacha_Result) }, { "Panel(gacha_open)", typeof(MainUI_Gacha_Open) },
			{ "ooparts_gacha_scene", typeof(MainUI_Ooparts_Gacha) }, { "gameui_growupguide", typeof(GameUI_GrowUpGuide) },
			// characters, ooparts, heroes, costumes, dice
			{ "panel(lobby_ui_character_menu)", typeof(LobbyUI_CharacterMenu) },
			{ "panel(lobby_ui_character_menu_detail_info_popup)", typeof(LobbyUI_CharacterMenu_Detail_Popup) },
			{ "panel(lobby_ui_character_menu_ability_detail_info)", typeof(LobbyUI_CharacterMenu_Ability_Detail_Info) },
			{ "panel(lobby_ui_character_menu_character_enchant_popup)", typeof(LobbyUI_CharacterMenu_Character_Enchant_Popup) },
			{ "panel(lobby_ui_character_menu_character_enchant_result_popup)", typeof(LobbyUI_CharacterMenu_Enchant_Result_Popup) },
			{ "panel(lobby_ui_character_menu_character_compose_popup)", typeof(LobbyUI_CharacterMenu_Compose_Popup) },
			{ "panel(lobby_ui_character_menu_character_compose_result_popup)", typeof(LobbyUI_CharacterMenu_Compose_Result_Popup) },
			{ "panel(lobby_ui_character_menu_character_promotion)", typeof(LobbyUI_CharacterMenu_Promotion) },
			{ "panel(lobby_ui_character_menu_character_sell_popup)", typeof(LobbyUI_CharacterMenu_Character_Sell_Popup) },
			{ "panel(lobby_ui_character_menu_ooparts_detail_info_popup)", typeof(LobbyUI_CharacterMenu_Oopart_Detail_Popup) },
			{ "panel(lobby_ui_character_menu_ooparts_enchant_popup)", typeof(LobbyUI_CharacterMenu_Ooparts_Enchant_Popup) },
			{ "panel(lobby_ui_character_menu_ooparts_enchant_result_popup)", typeof(LobbyUI_CharacterMenu_Ooparts_Enchant_Result_Popup) },
			{ "panel(lobby_ui_character_menu_ooparts_compose_popup)", typeof(LobbyUI_CharacterMenu_Ooparts_Compose_Popup) },
			{ "panel(lobby_ui_character_menu_ooparts_sell_popup)", typeof(LobbyUI_CharacterMenu_Ooparts_Sell_Popup) },
			{ "panel(lobby_ui_character_menu_block_popup)", typeof(LobbyUI_CharacterMenu_Block_Popup) },
			{ "panel(lobby_ui_character_menu_hero_skill_star_up_popup)", typeof(LobbyUI_CharacterMenu_HeroSkill_Star_Up_Popup) },
			{ "hero_levelup_popup", typeof(LobbyUI_CharacterMenu_HeroSkill_Star_Up_Result) },
			{ "panel(lobby_ui_blackshop_character_detail_info_popup)", typeof(LobbyUI_BlackShop_Character_Detail_Info_Popup) },
			{ "panel(lobby_ui_adventureItem_detail_info_popup)", typeof(LobbyUI_CharacterMenu_AdventureItem_Detail_Popup) },
			{ "Panel(lobby_ui_illustrated_book)", typeof(LobbyUI_Illustrated_Book) }, { "panel(lobby_ui_illustrated_book_popup)", typeof(LobbyUI_Illustrated_Book_Popup) },
			{ "UI_Illustrated_book_plus_popup", typeof(UIPopupInventoryPlus) }, { "UI_GrowGuide", typeof(UIPopupGrowGuide) },
			{ "panel(lobby_ui_collabo_exchange)", typeof(LobbyUI_Collabo_Exchange) }, { "panel(lobby_ui_collabo_get_popup)", typeof(LobbyUI_Collabo_Get_Popup) },
			{ "panel(lobby_ui_collabo_upgrade_popup)", typeof(LobbyUI_Collabo_Upgrade_Popup) },
			{ "Panel(lobby_ui_hero_manage)", typeof(LobbyUI_Hero_Manage) }, { "Panel(lobby_ui_hero_get_popup)", typeof(LobbyUI_HeroGetPopup) },
			{ "UI_HeroComboPopup", typeof(UIPopupHeroCombo) }, { "UI_HeroInfoPopup_out", typeof(UIHeroDisplayInfo) },
			{ "UI_HeroSkillInfoPopup", typeof(UIPopupHeroSkillInfo) },
			{ "panel(lobby_ui_costumeshop_menu)", typeof(LobbyUI_CostumeShopMenu) }, { "panel(lobby_ui_charactercostume_menu)", typeof(LobbyUI_CharacterCostumeMenu) },
			{ "panel(lobby_ui_costume_detail_info_popup)", typeof(LobbyUI_Costume_Detail_Info_Popup) },
			{ "panel(lobby_ui_dice_menu)", typeof(LobbyUI_DiceMenu) }, { "panel(lobby_ui_dice_menu_detail_popup)", typeof(LobbyUI_DiceMenu_Detail_Popup) },
			{ "panel(lobby_ui_dice_menu_enchant_popup)", typeof(LobbyUI_DiceMenu_Enchant_Popup) },
			// adventures
			{ "panel(lobby_ui_adventure_menu)", typeof(LobbyUI_AdventureMenu) }, { "panel(lobby_ui_adventure_menu_space)", typeof(LobbyUI_AdventureMenu_Space) },
			{ "panel(lobby_ui_adventure_menu_ruins)", typeof(LobbyUI_AdventureMenu_Ruins) }, { "panel(lobby_ui_adventure_menu_time)", typeof(LobbyUI_AdventureMenu_Time) },
			{ "panel(lobby_ui_adventure_start_popup)", typeof(LobbyUI_AdventureMenu_Space_Start_Popup) },
			{ "panel(lobby_ui_adventure_DiceSelcet_popup)", typeof(LobbyUI_AdventureMenu_Select_Dice_Popup) },
			{ "panel(lobby_ui_adventure_Inventory)", typeof(LobbyUI_Adventure_Inventory) }, { "panel(lobby_ui_goldbar_rewardlist)", typeof(LobbyUI_GoldBarList) },
			// PvP, challenges, replays
			{ "panel(lobby_ui_pvp_menu)", typeof(LobbyUI_PvpMenu) }, { "panel(lobby_ui_ai_ranking_menu)", typeof(LobbyUI_AiRankingMenu) },
			{ "panel(lobby_ui_pvp_menu_character_deck_info_popup)", typeof(LobbyUI_PvpMenu_Character_Deck_Info_Popup) },
			{ "panel(lobby_ui_pvp_menu_character_deck_ability_detail_info)", typeof(LobbyUI_PvpMenu_Character_Deck_Ability_Detail_Info) },
			{ "UI_SeasonRewardInfoPopup", typeof(UIPopupSeasonReward) }, { "UI_TeamplayPopup", typeof(UI_TeamPlayPopup) },
			{ "UI_Teamplay_friendlist_Popup", typeof(UI_TeamPlay_FriendList_Popup) }, { "Alert_obj(TeamInvite)", typeof(UITeamInviteAlert) },
			{ "UI_MatchPopup", typeof(UIRematchResponseDisplayInfo) }, { "UI_RematchPopup", typeof(UI_Rematch) },
			{ "Panel(Challenge)", typeof(LobbyUI_Challege) }, { "Panel(ChallengeDetailPopup)", typeof(LobbyUI_ChallengeDetailPopup) },
			{ "Panel(ChallengeStart)", typeof(LobbyUI_ChallengeStart) }, { "UI_ChallengeRetry_Popup", typeof(UI_ChallegeRetryPopup) },
			{ "panel(lobby_ui_replay)", typeof(LobbyUI_Replay) }, { "panel(lobby_ui_watching)", typeof(LobbyUI_Watching) },
			// friends
			{ "Panel(lobby_ui_friend_list)", typeof(LobbyUI_FriendList) }, { "Panel(lobby_ui_friend_info)", typeof(LobbyUI_PlayerDeckInfo) },
			{ "Panel(lobby_ui_friend_manage)", typeof(LobbyUI_FriendManage) }, { "Panel(lobby_ui_friend_requestlist)", typeof(LobbyUI_FriendRequestList) },
			{ "Panel(lobby_ui_friend_invite_event)", typeof(LobbyUI_InviteEvent) }, { "UI_FriendSimpleInfo_Popup", typeof(UI_FriendSimpleInfoPopup) },
			{ "panel(lobby_ui_friendlymatch_menu)", typeof(LobbyUI_FriendlyMatch) }, { "panel(lobby_ui_friendlist_popup)", typeof(LobbyUI_FriendlyMatchList) },
			{ "UI_ChangeNickPopup", typeof(UIPopupChangeNickName) },
		})
			Player.RegisterPrefab(screen.Key, screen.Value, typeof(UIPanel));
		// The message boxes with their ok, cancel and centre buttons, each with its label, whose click reaches
		// the box's own handler: UI_CommonPopup lays out buttons, UI_CommonPopup_out event triggers.
		Player.RegisterPrefab("UI_CommonPopup", go => CommonPopupButtons(go, false), typeof(UI_CommonPopup), typeof(UIPanel));
		Player.RegisterPrefab("UI_CommonPopup_out", go => CommonPopupButtons(go, true), typeof(UI_CommonPopup), typeof(UIPanel));
	}

	static void CommonPopupButtons(GameObject prefab, bool triggers)
	{
		UI_CommonPopup popup = prefab.GetComponent<UI_CommonPopup>();
		foreach (string button in new[] { "Ok", "Cancel", "Center" })
		{
			GameObject go = new GameObject(button + "Button");
			go.transform.SetParent(prefab.transform, false);
			new GameObject("Label").AddComponent<UILabel>().transform.SetParent(go.transform, false);
			EventDelegate click = new EventDelegate(popup, "On" + button + "Click");
			if (triggers) { popup.m_EventTriggers.Add(go.AddComponent<UIEventTrigger>()); go.GetComponent<UIEventTrigger>().onClick.Add(click); }
			else { popup.m_Buttons.Add(go.AddComponent<UIButton>()); go.GetComponent<UIButton>().onClick.Add(click); }
		}
	}

	// LogoSceneController with its title, whose login container for this build's market and service
	// target holds the login buttons (guest, Google, Facebook, company account), each reaching
	// MainUI_Title.OnClickLogin, and a saved account's touch to start.
	static void Title()
	{
		LogoSceneController logo = new GameObject("LogoSceneController").AddComponent<LogoSceneController>();
		MainUI_Title title = (MainUI_Title)Serialized(logo, "mainuiTitle");
		// The title and the patch window are drawn under the scene's UI root.
		Transform root = ((UIRoot)Serialized(logo, "root")).transform;
		title.transform.SetParent(root, false);
		new GameObject("UIPatchWindow").AddComponent<UIPatchWindow>().transform.SetParent(root, false);

		GameObject buttons = new GameObject("LoginButtons");
		buttons.transform.SetParent(title.transform, false);
		// The guest, Google, Facebook and company account buttons; each click reaches the title's OnClickLogin.
		foreach (Type kind in new[] { typeof(DeviceLogin), typeof(GoogleLogin), typeof(FacebookLogin), typeof(CompanyLogin) })
		{
			BaseLogin login = (BaseLogin)new GameObject(kind.Name).AddComponent(kind);
			login.transform.SetParent(buttons.transform, false);
			login.OnLoginCallback.AddListener(title.OnClickLogin);
		}

		BuildSettings build = AppSettings.Instance.currentBuildSettings;
		MainUI_Title.LoginContainer container = new MainUI_Title.LoginContainer();
		container.ServieceTarget = build.serviceTarget;
		container.MarketType = build.market;
		container.TargetObject = buttons;
		((System.Collections.Generic.List<MainUI_Title.LoginContainer>)Serialized(title, "loginContainers")).Add(container);

		// The default theme's title art for this build's service target, a hidden logo for each language, over
		// its background and the earth.
		MainUI_TitleThemeDefault theme = ((MainUI_TitleTheme)Serialized(title, "titleTheme")).themeDefault;
		theme.uiTextureBackground = new GameObject("background").AddComponent<UITexture>();
		theme.uiTextureBackground.transform.SetParent(theme.transform, false);
		GameObject earth = new GameObject("earth");
		earth.transform.SetParent(theme.transform, false);
		Field(theme, "earth").SetValue(theme, earth);
		MainUI_Title.DisplayInfoByServiceTarget art = new MainUI_Title.DisplayInfoByServiceTarget { serviceTarget = build.serviceTarget };
		List<MainUI_Title.DisplayInfoByLanguage> logos = new List<MainUI_Title.DisplayInfoByLanguage>();
		foreach (AppSettings.eSupportLanguage language in Enum.GetValues(typeof(AppSettings.eSupportLanguage)))
		{
			if (language == AppSettings.eSupportLanguage.Unknown) continue;
			GameObject mark = new GameObject("logo_" + language);
			mark.transform.SetParent(theme.transform, false);
			mark.SetActive(false);
			logos.Add(new MainUI_Title.DisplayInfoByLanguage { languageCode = language, logo = mark });
		}
		art.displayInfos = logos.ToArray();
		Field(theme, "displayInfos").SetValue(theme, new[] { art });

		// The terms' check marks (provision, personal information, night push), which its agree buttons tick.
		UIPolicy policy = (UIPolicy)Serialized(title, "policy");
		UISprite[] checks = new UISprite[3];
		for (int i = 0; i < checks.Length; i++)
		{
			checks[i] = new GameObject("Checkmark").AddComponent<UISprite>();
			checks[i].transform.SetParent(policy.transform, false);
			checks[i].gameObject.SetActive(false);
		}
		Field(policy, "checkSprite").SetValue(policy, checks);

		// A saved account's "touch to start", whose click reaches the title's OnClickTouch.
		GameObject touch = (GameObject)Serialized(title, "touchObject");
		touch.AddComponent<UIButton>().onClick.Add(new EventDelegate(title, "OnClickTouch"));

		// The persistent UI (PersistentUI, kept across scenes: a UI root of its own, where the scene change's
		// cover is drawn), its frame hidden until the cover opens.
		PersistentUI persistent = new GameObject("PersistentUI").AddComponent<PersistentUI>();
		UnityEngine.Object.DestroyImmediate(((UIRoot)Serialized(persistent, "root")).gameObject);
		Field(persistent, "root").SetValue(persistent, persistent.gameObject.AddComponent<UIRoot>());
		((GameObject)Serialized(persistent, "frameObject")).SetActive(false);

		// The parts the title opens itself start hidden, as in the scene.
		buttons.SetActive(false);
		policy.gameObject.SetActive(false);
		foreach (string part in new[] { "touchObject", "nickNameRoot", "emailRoot" }) ((GameObject)Serialized(title, part)).SetActive(false);
	}

	// LobbySceneController with its camera and its top menu's panel and lists, and the UI layer whose anchors
	// it finds by name.
	static void Lobby()
	{
		LobbySceneController lobby = new GameObject("LobbySceneController").AddComponent<LobbySceneController>();
		lobby.m_MainCameraSet.AddComponent<Camera>();
		lobby.m_LobbyUITopMenu.gameObject.AddComponent<UIPanel>();
		lobby.m_LobbyUITopMenu.m_CategoryInfoList = new[] { new CategoryInfo { New = new GameObject("New") }, new CategoryInfo { New = new GameObject("New") } };
		// Where the dice menus' dice land, under the cameras that draw them.
		foreach (GameObject dice in new[] { lobby.m_DiceModelRenderCameraRoot, lobby.m_DiceModelRenderCameraPopupRoot })
			new GameObject("dice_effect_position").transform.SetParent(dice.transform, false);
		// The challenge's map behind its start screen (LobbyUI_ChallengeStart): a stage's place for each win count of
		// the ChallengeStage table (0 to its most), where the camera stands and moves after a game, and the bridge
		// that a win lights between two.
		int wins = TableNames("ChallengeStage", "WinCount").Select(int.Parse).DefaultIfEmpty(0).Max();
		for (int win = 0; win <= wins; win++)
		{
			Transform stage = new GameObject("ChallengeStage" + win).transform;
			stage.SetParent(lobby.transform, false);
			stage.localPosition = new Vector3(win * 10, 0, 5);
			lobby.m_StageTransform.Add(stage);
			if (win > 0) lobby.m_FXBridge.Add(new GameObject("ChallengeBridge" + win));
		}
		Transform layer = new GameObject("UI_Layer").AddComponent<UIRoot>().transform;
		Anchors(layer, "Bottom_Center_Panel");
		// The top menu (the player's name, level and money) is drawn at the layer's top.
		lobby.m_LobbyUITopMenu.transform.SetParent(layer.Find("Top_Center_Panel"), false);
		// The event chat's room starts closed, as in the scene (its button opens it); its views: host/Scenes.Chat.cs.
		lobby.m_LobbyUITopMenu.m_ChatRoom.SetActive(false);
		EventChat(lobby.m_LobbyUITopMenu);
		// The layer the lobby puts its effects, message boxes and the mail box's popups on (the camera manager
		// finds it as IndicateCamera2D/LayerDepth10 of the UI root) is drawn by the UI layer.
		Transform indicate = new GameObject("IndicateCamera2D").transform;
		indicate.SetParent(layer, false);
		lobby.LayerDepth10.SetParent(indicate, false);
		// The layer of its toasts (Camera2D/LayerPopup of the UI root, with the UI camera).
		Transform camera2D = new GameObject("Camera2D").AddComponent<Camera>().transform;
		camera2D.SetParent(layer, false);
		new GameObject("LayerPopup").transform.SetParent(camera2D, false);
	}

	// GameController, whose UI layer (uiController) holds the anchors its Start finds by name, and the
	// scene's pool of in-game objects and screens.
	static void InGame()
	{
		GameController game = new GameObject("GameController").AddComponent<GameController>();
		Anchors(((UIController)Serialized(game, "uiController")).gameObject.AddComponent<UIRoot>().transform, "Bottom_Center");
		new GameObject("InGamePoolManager").AddComponent<InGamePoolManager>();
	}

	// A UI layer's anchors (the bottom centre's name differs between the lobby and the game); the *_Panel
	// ones carry a UIPanel.
	static void Anchors(Transform layer, string bottomCenter)
	{
		foreach (string anchor in new[] { "Center_Panel", "Left", "Right", "Top_Center_Panel", "Top_Left_Panel", "Top_Right_Panel", "Bottom_Right_Panel", "Bottom_Left_Panel", bottomCenter, "Center" })
		{
			GameObject go = new GameObject(anchor);
			go.transform.SetParent(layer, false);
			if (anchor.EndsWith("Panel")) go.AddComponent<UIPanel>();
		}
	}

	// The values of those fields in the rows of a shipped table (src/Resources/XML/KR/<table>.json).
	static IEnumerable<string> TableNames(string table, params string[] fields)
	{
		string file = System.IO.Path.Combine(Player.ResourcesFolder, "XML", "KR", table + ".json");
		if (!System.IO.File.Exists(file)) return new string[0];
		return Newtonsoft.Json.Linq.JArray.Parse(System.IO.File.ReadAllText(file)).Children<Newtonsoft.Json.Linq.JObject>()
			.SelectMany(row => fields.Select(f => (string)row[f])).Where(n => !string.IsNullOrEmpty(n)).Distinct().ToArray();
	}

	static object Serialized(object component, string field)
	{
		return Field(component, field).GetValue(component);
	}

	static FieldInfo Field(object component, string field)
	{
		return component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
	}
}
