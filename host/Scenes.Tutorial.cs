// The views of the tutorials, as their scenes and prefabs would give them (the files are not here): the
// in-game tutorial's scene (InGameTutorial_origin: TutorialStage with its twelve step panels, the board of its
// map's slots, the scene's resources: coins, vehicles, the signs and buildings the steps show), the achieved
// tutorial quest's popup (its reward's slot and its shortcut), and the tutorial quests' list (LobbyUI_YunaGuide:
// a row a quest, whose button takes an achieved quest's reward). Only what the code looks up by name or binds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using dalmeTra.BlueMarbleM.Client.UI;
using dalmeTra.MellaTia.Client.UI;

public static partial class Scenes
{
	static partial void TutorialScenes()
	{
		// The in-game tutorial's scene: TutorialStage with its skip (host/Scenes.Modes.cs), and what it plays on.
		SceneManager.RegisterScene(UnityHelper.SceneManager.SceneNames.Tutorial, () => { TutorialScene(); TutorialStageViews(); });
		// The hero the tutorial summons (RES_CharHero's models), as the characters' models: an Animation.
		foreach (string model in TableNames("RES_CharHero", "Model"))
			Player.RegisterPrefab(model, typeof(Animation));
		// A tutorial quest achieved (the lobby shows it over the next screen, or at once): its reward's slot, its
		// shortcut (`send QuestShortcutButton OnClick`); `send ui_tutorial_out_quest(Clone) BackButton` closes it.
		Player.RegisterPrefab("ui_tutorial_out_quest", go =>
		{
			UITutorialQuestPopup popup = go.GetComponent<UITutorialQuestPopup>();
			UnityEngine.Object.DestroyImmediate(popup.RewardItemDisplayInfo.gameObject);
			popup.RewardItemDisplayInfo = Slot(popup, "RewardItem", 3, 3, 2, 0);
			Button(go, "QuestShortcutButton", popup, "OnClickShorcut");
		}, typeof(UITutorialQuestPopup), typeof(UIPanel));
		Player.RegisterPrefab("Panel(lobby_ui_quest_tutorial)", TutorialQuestList, typeof(LobbyUI_YunaGuide), typeof(UIPanel));
	}

	// LobbyUI_YunaGuide: the tutorial quests' list (TutorialQuestRow: its title marks and its reward's slot; its
	// button calls OnClickItemButton of the row: the quest's shortcut, or an achieved quest's reward).
	static void TutorialQuestList(GameObject go)
	{
		LobbyUI_YunaGuide guide = go.GetComponent<LobbyUI_YunaGuide>();
		UIQuestDisplayInfo row = Row<UIQuestDisplayInfo>(guide.RecycleListScroll, "TutorialQuestRow");
		row.DescPoint = new[] { Child<UISprite>(row, "DescPoint0"), Child<UISprite>(row, "DescPoint1") };
		row.RewardItem = new List<UIItemDisplayListInfo> { Slot(row, "RewardItem0", 3, 3, 2, 0), Slot(row, "RewardItem1", 3, 3, 2, 0) };
		Click(row.ButtonSprite, row, "OnClickItemButton");
		List(guide.RecycleListScroll, row, 3, 1);
	}

	// The step panels' contents, in TutorialStage's play order (tutorials[N-1] is UITutorialInGameStepN): how many
	// contents each panel has (TutorialStage.Action_StepN handles them up to the last, which ends the panel or
	// the action), and which of them are scripts (the keys of the step class's texts, scriptTextList); the
	// others are actions, touched to go on.
	static readonly int[][] TutorialSteps =
	{
		new[] { 11, 0, 1, 5, 6, 8, 9, 10 }, new[] { 3, 0, 1 }, new[] { 5, 0, 2 }, new[] { 3, 1, 2 }, new[] { 2, 1 }, new[] { 3, 1, 2 },
		new[] { 8, 1, 4, 6, 7 }, new[] { 2, 1 }, new[] { 9, 1, 4, 8 }, new[] { 4, 1, 2, 3 }, new[] { 12, 1, 4, 5, 7 }, new[] { 2, 1 },
	};

	// TutorialStage's views: its cameras (the board's main camera with the move its first step plays, the UI
	// cameras), the UI roots its panels sit under (the dice button, the players' bars, the dialogs, the step
	// panels), the step panels with their contents (a content's touch: `send Script OnClick`, `send Action
	// OnClick`; the dice button: `send diceButton OnPress`, `send diceButton OnRelease`), the board
	// (TutorialBlockManager: a block a slot of its map) and the scene's resources (TutorialResource).
	static void TutorialStageViews()
	{
		TutorialStage stage = UnityEngine.Object.FindObjectOfType<TutorialStage>();
		Camera main = (Camera)Serialized(stage, "mainCamera");
		main.tag = "MainCamera";
		main.transform.position = new Vector3(0f, 60f, -60f);
		// The camera's move to the board's view, which the first step plays (DOPlay) after its greeting.
		DOTweenAnimation move = main.gameObject.AddComponent<DOTweenAnimation>();
		move.animationType = DG.Tweening.Core.DOTweenAnimationType.Move;
		move.endValueV3 = new Vector3(0f, 40f, -40f);
		move.autoPlay = false;
		move.autoKill = false;
		Transform popUp = (Transform)Serialized(stage, "uiRootPopUp");
		new GameObject("Camera").AddComponent<Camera>().transform.SetParent(popUp, false);
		Transform normal = (Transform)Serialized(stage, "uiRootNormal");
		normal.gameObject.AddComponent<UIRoot>();
		foreach (string view in new[] { "diceButton", "myPlayerBar", "enemyPlayerBar", "dialog", "dangerDialog", "titlePanel", "NameLabel", "LoadingPanel" })
			((Component)Serialized(stage, view)).transform.SetParent(normal, false);
		((GameObject)Serialized(stage, "atlantisText")).transform.SetParent(normal, false);
		foreach (string view in new[] { "dialog", "dangerDialog" })
			((Component)Serialized(stage, view)).gameObject.SetActive(false);
		foreach (string view in new[] { "atlantisText", "atlantisEffect" })
			((GameObject)Serialized(stage, view)).SetActive(false);
		// The players' bars' hero skill panel (shown when the hero is summoned), hidden until then.
		foreach (string bar in new[] { "myPlayerBar", "enemyPlayerBar" })
		{
			Component owner = (Component)Serialized(stage, bar);
			object info = Serialized(owner, "heroSkillInfoUI");
			GameObject root = Child(owner, "HeroSkillInfo");
			info.GetType().GetField("rootObj").SetValue(info, root);
			foreach (FieldInfo part in info.GetType().GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
				part.SetValue(info, Child(root.transform, part.Name).AddComponent(part.FieldType));
			root.SetActive(false);
		}
		// The dice button starts hidden; its step shows it.
		((Component)Serialized(stage, "diceButton")).gameObject.SetActive(false);

		// The twelve step panels, each with its contents (a content shows its script or its action).
		Type[] steps = Enumerable.Range(1, TutorialSteps.Length).Select(i => typeof(UITutorialInGameBase).Assembly.GetType("UITutorialInGameStep" + i)).ToArray();
		UITutorialInGameBase[] panels = new UITutorialInGameBase[steps.Length];
		for (int i = 0; i < steps.Length; i++)
		{
			UITutorialInGameBase panel = (UITutorialInGameBase)new GameObject(steps[i].Name).AddComponent(steps[i]);
			panel.transform.SetParent(popUp, false);
			panel.Contents = new TutorialContent[TutorialSteps[i][0]];
			for (int c = 0; c < panel.Contents.Length; c++)
				panel.Contents[c] = TutorialStepContent(panel, c, TutorialSteps[i].Skip(1).Contains(c));
			panels[i] = panel;
		}
		Field(stage, "tutorials").SetValue(stage, panels);

		TutorialBoard();
		TutorialResources(normal);
	}

	// A step panel's content: its script (a label the typewriter writes; a touch finishes the line, the next one
	// shows the next line or goes on) or its action (a touch goes on).
	static TutorialContent TutorialStepContent(UITutorialInGameBase panel, int index, bool script)
	{
		TutorialContent content = Child<TutorialContent>(panel, "Content" + index);
		foreach (string blank in new[] { "script", "action" })
		{
			UnityEngine.Object.DestroyImmediate(((Component)Serialized(content, blank)).gameObject);
			Field(content, blank).SetValue(content, null);
		}
		TutorialBase data;
		if (script)
		{
			TutorialScript text = Child<TutorialScript>(content, "Script");
			UnityEngine.Object.DestroyImmediate(((Component)Serialized(text, "typeWriter")).gameObject);
			UILabel label = (UILabel)Serialized(text, "label");
			Field(text, "typeWriter").SetValue(text, label.gameObject.AddComponent<TypewriterEffect>());
			Field(content, "script").SetValue(content, text);
			data = text;
		}
		else
		{
			TutorialAction action = Child<TutorialAction>(content, "Action");
			Field(content, "action").SetValue(content, action);
			data = action;
		}
		Field(content, "tutorialData").SetValue(content, data);
		return content;
	}

	// TutorialBlockManager's blocks: one a slot of the tutorial's map (SlotData/TutorialStage_1-1_9_map), round a
	// square board whose sides are a quarter of them (the corners start a side); each with its collider, its two
	// building places, its landmark's level dots and its toll rate's label (hidden until the rate goes up).
	static void TutorialBoard()
	{
		TutorialBlockManager manager = new GameObject("TutorialBlockManager").AddComponent<TutorialBlockManager>();
		int count = TableNames("SlotData/TutorialStage_1-1_9_map", "SlotIndex").Count();
		int side = count / 4;
		TutorialBlock[] blocks = new TutorialBlock[count];
		for (int i = 0; i < count; i++)
		{
			TutorialBlock block = Child<TutorialBlock>(manager, "Block" + i);
			int k = i % side;
			float far = side * 2f, step = 4f;
			Vector3[] starts = { new Vector3(far, 0, -far), new Vector3(-far, 0, -far), new Vector3(-far, 0, far), new Vector3(far, 0, far) };
			Vector3[] ways = { Vector3.left, Vector3.forward, Vector3.right, Vector3.back };
			block.transform.position = starts[i / side] + ways[i / side] * (step * k);
			block.Type = k == 0 ? TutorialBlock.BlockType.CORNER : TutorialBlock.BlockType.NORMAL;
			block.gameObject.AddComponent<BoxCollider>();
			Field(block, "constructs").SetValue(block, new[] { Child(block, "Construct0").transform, Child(block, "Construct1").transform });
			object rate = Serialized(block, "landmarkRate");
			GameObject root = Child(block, "LandmarkRate");
			rate.GetType().GetField("rootObj").SetValue(rate, root);
			rate.GetType().GetField("dots").SetValue(rate, Enumerable.Range(0, 3).Select(d => { GameObject dot = Child(root.transform, "Dot" + d); dot.SetActive(false); return dot; }).ToArray());
			root.SetActive(false);
			block.tollRate.gameObject.SetActive(false);
			blocks[i] = block;
		}
		Field(manager, "blocks").SetValue(manager, blocks);
	}

	// TutorialResource (the scene's, host/Scenes.Modes.cs): the coins that fly for a payment (as many as MoneyMoveCnt's most), hidden until they fly;
	// what the steps show (the signs, buildings, tour tags, effects, the shuttle, the result) hidden until then;
	// the Atlantis object's animation; its UI parts (the money balloons, the turn gauge, the order roll, the
	// result) under the scene's UI root.
	static void TutorialResources(Transform ui)
	{
		TutorialResource resources = UnityEngine.Object.FindObjectOfType<TutorialResource>();
		int coins = TableNames("MoneyMoveCnt", "MoneyCnt").Select(int.Parse).Max();
		resources.InGameMoneyList = Enumerable.Range(0, coins).Select(i => { GameObject coin = Child(resources, "Money"); coin.SetActive(false); return coin; }).ToArray();
		resources.Atlantis.AddComponent<Animation>();
		foreach (string hidden in new[] { "salaryObject", "spaceStationObject", "middleNoticeObject", "halfNoticeObject", "heroEffect", "spawnHeroEffect",
			"SignRed", "SignRed2", "TourYellow", "TourRed", "BuildingRed", "BuildingRed2", "BuildingRed3", "BuildingYellow", "Atlantis", "tourEffect",
			"GetHeroEffect", "FirstSelect", "LineColor", "ColorWin", "IndustrialRevolutionText", "ChanceColorEvent", "SpaceShipEvent" })
			((GameObject)Serialized(resources, hidden)).SetActive(false);
		foreach (Component part in new Component[] { resources.MoneyBalloon, resources.MoneyBalloon2, resources.Train, resources.ResultCharacter })
			part.gameObject.SetActive(false);
		foreach (Component part in new Component[] { resources.MoneyBalloon, resources.MoneyBalloon2, resources.TurnGauge, resources.ResultCharacter })
			part.transform.SetParent(ui, false);
		resources.FirstSelect.transform.SetParent(ui, false);
	}
}
