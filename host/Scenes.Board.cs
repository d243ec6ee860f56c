// The views of the board's screens, as their prefabs would give them (the prefab files are not here): the
// characters' models (an Animation, which the lobby and the board play), the PvP menu's lists and wait popup,
// and the in-game screens the match opens by name. Only what the code looks up or binds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static partial void BoardScenes()
	{
		// The game scene: as host/Scenes.cs builds it, with the cameras and UI layers the board finds by name.
		// The loading scene between a game and the lobby: its loading screen, and the lobby's load that the scene
		// starts (AppMGR.LoadLobbyScene, on the persistent AppMGR so that it outlives this scene).
		UnityEngine.SceneManagement.SceneManager.RegisterScene("Loading", () =>
		{
			new GameObject("UISceneLoading").AddComponent<UISceneLoading>();
			SingletonGO<AppMGR>.Instance.StartCoroutine(SingletonGO<AppMGR>.Instance.LoadLobbyScene());
		});
		UnityEngine.SceneManagement.SceneManager.RegisterScene("InGame", () => { InGame(); BoardCameras(); TurnSceneButtons(); });
		// The characters' models (RES_Char's Model names): the lobby and the board animate them.
		for (int i = 101; i <= 106; i++)
			Player.RegisterPrefab("char_" + i, typeof(Animation));
		Player.RegisterPrefab("panel(lobby_ui_pvp_menu)", PvpMenu, typeof(LobbyUI_PvpMenu), typeof(UIPanel));
		// The board: the PvP maps (their land pivots around the square), the goods and money boards of the map's
		// size, the land blocks (a collider to touch) and the land cards (the parts CBlock finds by name).
		foreach (string map in new[] { "map_pvp_1", "map_pvp_2" })
			Player.RegisterPrefab(map, BoardMap);
		foreach (string size in new[] { "7x7", "9x9" })
		{
			Player.RegisterPrefab("goods_" + size, BoardGoods, typeof(Goods));
			Player.RegisterPrefab("money_" + size, typeof(MoveMoney));
		}
		// The objects of the island, the space trip and the balloon blocks, which play their animations.
		foreach (string obj in new[] { "Board_Object_Island", "board_obj_columbiast_fbx", "board_obj_Ballooning_fbx" })
			Player.RegisterPrefab(obj, typeof(CBoardObjInfo));
		Player.RegisterPrefab("ui_stepcounter", typeof(UI_LandStepCounter));
		// The owner's tag a tour spot shows, in each player's colour, with its controller (the board and the tutorial's
		// blocks add one only where the tag has none).
		foreach (string colour in new[] { "red", "blue", "green", "yellow", "orange", "mint", "navy" })
			Player.RegisterPrefab("tag_" + colour, typeof(LandOwnerTagController));
		// The game's screens loaded by names that name no class: the start banner, the players' bars.
		Player.RegisterPrefab("ui_game_start", typeof(UI_GameStart));
		Player.RegisterPrefab("ui_firstselect", typeof(Animation));
		Player.RegisterPrefab("UI_Synchronizing", typeof(UI_NotifyMessage));
		Player.RegisterPrefab("ui_first_select_icon_left", typeof(UI_FirstPlayerInfo));
		Player.RegisterPrefab("ui_first_select_icon_right", typeof(UI_FirstPlayerInfo));
		for (int i = 0; i < 4; i++)
			Player.RegisterPrefab("PlayerBar_" + i, typeof(playerBar));
		Player.RegisterPrefab("BlockInfo", BoardLandCard);
		Player.RegisterPrefab("BlockInfo_Corner", BoardLandCard);
		Player.RegisterPrefab("panel(lobby_ui_ai_ranking_menu)", AiRankingMenu, typeof(LobbyUI_AiRankingMenu), typeof(UIPanel));
		// The result: the win's warning banner, the players' result scene (by the number of players).
		Player.RegisterPrefab("UI_EventWarning", typeof(UI_EventWarning));
		foreach (string result in new[] { "ui_game_result_character2", "ui_game_result_character3", "ui_game_result_character4", "ui_game_result_character_chall" })
			Player.RegisterPrefab(result, BoardResultScene, typeof(Fx_GameResult));
		// The chest tutorial (the first reward chest's, UITutorialLobbyChest): its pages, hidden until their step shows them
		// (a TypeA one, three screenshots, four TypeC ones pointing at the chest or its popup), and its mask's material;
		// `send NextButton OnClick` turns a page, `send ActionButton OnClick` (on a TypeC page) does what it points at.
		Player.RegisterPrefab("ui_tutorial_out_chest", go =>
		{
			UITutorialLobbyChest tutorial = go.GetComponent<UITutorialLobbyChest>();
			tutorial.TypeAObj.Add(BoardChild(tutorial.TypeA, "Page"));
			for (int i = 0; i < 3; i++) tutorial.TypeBTipGuideScreenshots.Add(BoardChild(tutorial.TypeB, "Screenshot" + i).AddComponent<UILoadingTipGuide>());
			for (int i = 0; i < 4; i++) tutorial.TypeCObj.Add(BoardChild(tutorial.TypeC, "Page" + i));
			foreach (GameObject page in tutorial.TypeAObj.Concat(tutorial.TypeBTipGuideScreenshots.Select(s => s.gameObject)).Concat(tutorial.TypeCObj))
				page.SetActive(false);
			tutorial.AlphaMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
			BoardClick(BoardChild(go, "NextButton"), tutorial, "NextStep");
			BoardClick(BoardChild(tutorial.TypeC, "ActionButton"), tutorial, "OnClickAction");
		}, typeof(UITutorialLobbyChest), typeof(UIPanel));
		// A chest's popup (UIPopupRewardBox, `ui_rewardbox_popup(Clone)` as its bundle names it): its key and gem buttons'
		// places and views (background, icon, text, price icon, price). `send ui_rewardbox_popup(Clone) OnClickUnLock 1`
		// opens a waiting chest, or takes an opened or locked one's reward for gems (`... OnClickUnLock 2` for keys).
		Player.RegisterPrefab("UI_RewardBox_popup", go =>
		{
			UIPopupRewardBox popup = go.GetComponent<UIPopupRewardBox>();
			for (int i = 0; i < 2; i++)
			{
				GameObject button = BoardChild(go, i == 0 ? "KeyButton" : "GemButton");
				popup.BtnTransformArray[i] = button.transform;
				popup.BtnDataArray[i] = new UIPopupRewardBox.BtnClass
				{
					BGSprite = BoardChild(button, "BGSprite").AddComponent<UISprite>(), IconSprite = BoardChild(button, "IconSprite").AddComponent<UISprite>(),
					DescLabel = BoardChild(button, "DescLabel").AddComponent<UILabel>(), GoodSprite = BoardChild(button, "GoodSprite").AddComponent<UISprite>(),
					GoodLabel = BoardChild(button, "GoodLabel").AddComponent<UILabel>(),
				};
			}
		}, typeof(UIPopupRewardBox), typeof(UIPanel));
		// The PvP result's screen: its rank marks, reward panels and players' rows.
		Player.RegisterPrefab("GameUI_PVPResult", PvpResult, typeof(GameUI_PVPResult), typeof(UIPanel));
		// The scene change's cover, made under the persistent UI when a match ends.
		Player.RegisterPrefab("uichangescene", typeof(UIChangeScene), typeof(UIPanel));
		// The loading screen of a PvP match on the map of the day.
		Player.RegisterPrefab("uisceneloadingtodaysmap", typeof(UISceneLoadingTodaysMap), typeof(UIPanel));
		// The turns' screens (host/Scenes.Turns.cs).
		TurnScreens();
	}

	// LobbyUI_PvpMenu: the two mode tabs (against players, against the computer), the start items' toggles, the
	// reward boxes, the wait popup with its cancel button, and the balloon's effect.
	static void PvpMenu(GameObject go)
	{
		LobbyUI_PvpMenu menu = go.GetComponent<LobbyUI_PvpMenu>();
		menu.MatchAIObjList = new List<GameObject> { BoardChild(go, "MatchPvp"), BoardChild(go, "MatchAI") };
		menu.MatchAISelectObjList = new List<GameObject> { BoardChild(go, "SelectPvp"), BoardChild(go, "SelectAI") };
		menu.MatchAIObjList[1].SetActive(false);
		BoardFill(menu, "OopartsDisplayArray", 4);
		BoardFill(menu, "HeroDisplayArray", 3);
		BoardFill(menu, "RewardBoxInfo", 5);
		BoardFill(menu, "m_SelectPeoplesSpriteArray", 4);
		// The start items' toggles (`send StartItem1 OnClick`), each tagged with its StartItem row, whose change calls
		// OnClickStartItemToggle with the toggle.
		for (int i = 1; i <= 3; i++)
		{
			GameObject item = BoardChild(go, "StartItem" + i);
			UIToggle toggle = item.AddComponent<UIToggle>();
			item.AddComponent<UIUserData>().m_Tag = 100000 + i;
			EventDelegate change = new EventDelegate(menu, "OnClickStartItemToggle");
			change.parameters[0] = new EventDelegate.Parameter(item, null) { expectedType = typeof(GameObject) };
			toggle.onChange.Add(change);
			menu.m_ToggleStartItemButtonRoot.Add(toggle);
		}
		// The room number's field starts hidden (OnClickWatchingList shows it).
		menu.WatchingInput.gameObject.SetActive(false);
		// The three chapters' maps, each with its chapter's data.
		menu.m_EconomyWarMap.AddComponent<DataUI_Pvp_Chapter>();
		menu.m_WorldWarMap.AddComponent<DataUI_Pvp_Chapter>();
		menu.m_GodWarMap.AddComponent<DataUI_Pvp_Chapter>();
		// The wait popup (hidden until a match is asked for) holds the cancel button, shown once the lobby takes
		// the request; the balloon's effect plays a particle system.
		menu.m_CancelBtn.transform.SetParent(menu.m_WaitPopup.transform, false);
		menu.m_CancelBtn.SetActive(false);
		BoardClick(menu.m_CancelBtn, menu, "OnClickWaitPopupCancel");
		menu.m_WaitPopup.SetActive(false);
		BoardClick(menu.m_GameStartButton.gameObject, menu, "onClickStartGame");
		BoardChild(menu.m_FXSubtractBalloon, "Particle").AddComponent<ParticleSystem>();
		menu.m_FXSubtractBalloon.SetActive(false);
	}

	// The game scene's main camera (the board's), and under its UI root the 2D camera with its layers: the
	// players' bars (1p..4p), the popup and on-land layers, the indicator camera's top layer and the fade.
	static void BoardCameras()
	{
		GameObject main = new GameObject("Main Camera");
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
		// The right side's buttons and their auto button are loaded by the game when the turns begin (the scene
		// leaves these references empty).
		UnityEngine.Object.Destroy(((Component)Serialized(game, "buttonRightSide")).gameObject);
		UnityEngine.Object.Destroy((GameObject)Serialized(game, "m_AutoButton"));
		Field(game, "buttonRightSide").SetValue(game, null);
		Field(game, "m_AutoButton").SetValue(game, null);
		GameObject root = ((UIController)Serialized(game, "uiController")).gameObject;
		GameObject camera2D = BoardChild(root, "Camera2D");
		camera2D.AddComponent<Camera>();
		GameObject layer = BoardChild(camera2D, "UI_Layer");
		BoardChild(BoardChild(layer, "Top_Center"), "Top_Center_Panel").AddComponent<UIPanel>();
		GameObject bars = BoardChild(layer, "PlayerBar");
		for (int i = 1; i <= 4; i++) BoardChild(bars, i + "p");
		BoardChild(camera2D, "LayerPopup");
		BoardChild(camera2D, "LayerOnLand");
		BoardChild(BoardChild(root, "IndicateCamera2D"), "LayerDepth10");
		BoardChild(root, "fade");
	}

	// LobbyUI_AiRankingMenu: its tabs (the whole ranking, then one a PvP stage level) with their labels (two a
	// tab), and the ranking's list with its row (the labels, sprites and triggers the row's columns fill).
	static void AiRankingMenu(GameObject go)
	{
		LobbyUI_AiRankingMenu menu = go.GetComponent<LobbyUI_AiRankingMenu>();
		int tabs = 1 + SingletonGO<TableMGR>.Instance.PvpStageInfoData.FindFromChapterId("CHAPTER_WORLDHERO").Count;
		for (int i = 0; i < tabs; i++)
		{
			menu.MatchAIToggleObjList.Add(BoardChild(go, "RankTab" + i));
			menu.MatchAIToggleLabelList.Add(BoardChild(go, "RankTabLabel" + (2 * i)).AddComponent<UILabel>());
			menu.MatchAIToggleLabelList.Add(BoardChild(go, "RankTabLabel" + (2 * i + 1)).AddComponent<UILabel>());
		}
		UIItemDisplayListInfo row = BoardChild(menu.m_RankingList.gameObject, "RankRow").AddComponent<UIItemDisplayListInfo>();
		for (int i = 0; i < 4; i++) row.LabelList.Add(BoardChild(row.gameObject, "Label" + i).AddComponent<UILabel>());
		for (int i = 0; i < 3; i++) row.SpriteList.Add(BoardChild(row.gameObject, "Sprite" + i).AddComponent<UISprite>());
		for (int i = 0; i < 3; i++) row.EventTriggerList.Add(BoardChild(row.gameObject, "Trigger" + i).AddComponent<UIEventTrigger>());
		row.gameObject.SetActive(false);
		if (menu.m_RankingList.m_Prefab != null) UnityEngine.Object.DestroyImmediate(menu.m_RankingList.m_Prefab.gameObject);
		menu.m_RankingList.m_Prefab = row;
		menu.m_RankingList.m_MaxCreateRow = 10;
		menu.m_RankingList.m_MaxCreateCol = 1;
		menu.m_RankingList.m_PrefabsWidth = 100;
		menu.m_RankingList.m_PrefabsHeight = 100;
		// The matching's wait popup and its cancel button start hidden, as the PvP menu's.
		menu.m_CancelBtn.SetActive(false);
		menu.m_WaitPopup.SetActive(false);
	}

	// The players' result scene: a character a player, and its animation, whose event at its end (2 seconds)
	// shows the result's screen.
	static void BoardResultScene(GameObject go)
	{
		Fx_GameResult fx = go.GetComponent<Fx_GameResult>();
		fx.charList = new List<ResultFxChar>();
		for (int i = 0; i < 4; i++) fx.charList.Add(BoardChild(go, "ResultChar" + (i + 1)).AddComponent<ResultFxChar>());
		Animation animation = go.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip { name = "result", length = 2f };
		clip.AddEvent(new AnimationEvent { time = 2f, functionName = "ShowEndResult" });
		animation.AddClip(clip, clip.name);
		animation.clip = clip;
		UnityEngine.Object.Destroy(((Component)Serialized(fx, "resultAnimation")).gameObject);
		Field(fx, "resultAnimation").SetValue(fx, animation);
	}

	// GameUI_PVPResult: the rank marks and rows (ResultRanks), the win and lose panels with their gold and key labels,
	// and the defence's labels.
	static void PvpResult(GameObject go)
	{
		GameUI_PVPResult result = go.GetComponent<GameUI_PVPResult>();
		ResultRanks(result, result.rankList);
		BoardViews(result, "winReward");
		BoardViews(result, "loseReward");
		BoardViews(result, "defIcon");
		// The question of a rematch that the other player asks, which the result screen shows itself (its ResponseObj, as
		// the lobby's UI_MatchPopup): its answers. It starts hidden; the question opens it.
		TurnButton(result.ResponseObj.gameObject, "AcceptButton", result.ResponseObj, "OnClickAccept");
		TurnButton(result.ResponseObj.gameObject, "DeclineButton", result.ResponseObj, "OnClickDeCline");
		result.ResponseObj.gameObject.SetActive(false);
	}

	// A result screen's rank marks (its rankUI's, one a player) and a row a player (ItemUI_PvpResultRank, its nickname,
	// points and their icons), the row's views under its rootObj, which the screen hides for a seat no player took.
	static void ResultRanks(Component result, List<ItemUI_PvpResultRank> rows)
	{
		object rank = BoardViews(result, "rankUI");
		List<UISprite> marks = (List<UISprite>)rank.GetType().GetField("rankUIList").GetValue(rank);
		for (int i = 0; i < 4; i++)
		{
			marks.Add(BoardChild(result.gameObject, "RankMark" + (i + 1)).AddComponent<UISprite>());
			ItemUI_PvpResultRank row = BoardChild(result.gameObject, "RankRow" + (i + 1)).AddComponent<ItemUI_PvpResultRank>();
			foreach (string fx in new[] { "pvpIconFx_Up", "pvpIconFx_Down" })
			{
				ItemUI_PvpResultRank.PvpIconFx icon = new ItemUI_PvpResultRank.PvpIconFx { rootObj = BoardChild(row.gameObject, fx) };
				icon.varPoint = BoardChild(icon.rootObj, "varPoint").AddComponent<UILabel>();
				row.GetType().GetField(fx).SetValue(row, icon);
			}
			BoardChild(row.btnFriend.gameObject, "Label").AddComponent<UILabel>();
			foreach (Transform part in row.transform.Cast<Transform>().Where(t => t.gameObject != row.rootObj).ToList())
				part.SetParent(row.rootObj.transform, false);
			rows.Add(row);
		}
	}

	// A group of views the prefab wires in a [Serializable] class field of the screen: under an object named after
	// the field (and its root, when it has one), a blank child for each of the group's GameObject and component fields.
	static object BoardViews(Component screen, string field)
	{
		FieldInfo f = Field(screen, field);
		object group = f.GetValue(screen) ?? Activator.CreateInstance(f.FieldType);
		GameObject root = BoardChild(screen.gameObject, field);
		// A group with a root of its own (the reward panels' `root`, which the screen shows or hides) holds its other
		// views under that root.
		FieldInfo own = f.FieldType.GetField("root");
		if (own != null && own.FieldType == typeof(GameObject) && own.GetValue(group) == null)
		{
			own.SetValue(group, BoardChild(root, "root"));
			root = (GameObject)own.GetValue(group);
		}
		foreach (FieldInfo g in f.FieldType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (g.GetValue(group) != null && !(g.GetValue(group) is IList)) continue;
			if (g.FieldType == typeof(GameObject)) g.SetValue(group, BoardChild(root, g.Name));
			else if (typeof(Component).IsAssignableFrom(g.FieldType) && !g.FieldType.IsAbstract) g.SetValue(group, BoardChild(root, g.Name).AddComponent(g.FieldType));
			else if (g.FieldType.IsGenericType && g.GetValue(group) == null) g.SetValue(group, Activator.CreateInstance(g.FieldType));
		}
		f.SetValue(screen, group);
		return group;
	}

	// A map: Lands/0..N-1, the pivots of its lands around the square (a 9x9 map has 32, 8 a side), 6 apart.
	static void BoardMap(GameObject go)
	{
		Transform lands = BoardChild(go, "Lands").transform;
		const int side = 8;
		for (int i = 0; i < side * 4; i++)
		{
			int edge = i / side, k = i % side;
			Vector3 p = edge == 0 ? new Vector3(k, 0, 0) : edge == 1 ? new Vector3(side, 0, k) : edge == 2 ? new Vector3(side - k, 0, side) : new Vector3(0, 0, side - k);
			BoardChild(lands.gameObject, i.ToString()).transform.localPosition = p * 6f;
		}
	}

	// The goods board: a player's corner a banner (`goods_1p` to `goods_4p`), with the slots PlayerUI3d shows that
	// player's bonus cards and heroes in.
	static void BoardGoods(GameObject go)
	{
		for (int p = 1; p <= 4; p++)
		{
			GameObject corner = BoardChild(go, "goods_" + p + "p");
			for (int i = 1; i <= PlayerUI3d.TotalCardCnt; i++) BoardChild(corner, "my_card" + i);
			for (int i = 1; i <= PlayerUI3d.TotalHeroCnt; i++) BoardChild(corner, "hero" + i);
		}
	}

	// A land card: the parts CBlock finds by name (the toll plate and its label, the rate label, the icon).
	static void BoardLandCard(GameObject go)
	{
		GameObject plate = BoardChild(go, "Sprite(TollBG)");
		plate.AddComponent<UISprite>();
		BoardChild(plate, "Label(Toll)").AddComponent<UILabel>();
		BoardChild(go, "Label(Rate)").AddComponent<UILabel>();
		BoardChild(go, "board_icon");
	}

	// An array field of the screen filled with a blank child carrying the element's component, one a slot.
	static void BoardFill(Component screen, string field, int count)
	{
		FieldInfo f = screen.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		Type element = f.FieldType.GetElementType();
		Array array = Array.CreateInstance(element, count);
		for (int i = 0; i < count; i++)
			array.SetValue(BoardChild(screen.gameObject, field + (i + 1)).AddComponent(element), i);
		f.SetValue(screen, array);
	}

	// A button whose click reaches the screen's handler.
	static void BoardClick(GameObject button, MonoBehaviour target, string handler)
	{
		UIEventTrigger trigger = button.GetComponent<UIEventTrigger>() ?? button.AddComponent<UIEventTrigger>();
		EventDelegate.Add(trigger.onClick, new EventDelegate(target, handler));
	}

	static GameObject BoardChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
