// The views of the other ways to play, as their scenes and prefabs would give them (the files are not here):
// the character choice a new player meets first (UICharacterSelect: a slot a choosable character of the
// InitCharChoice table, with its stats' rows, and the decision button), and the in-game tutorial's scene
// (TutorialStage). Only what the code looks up by name or binds.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using dalmeTra.BlueMarbleM.Client.UI;

public static partial class Scenes
{
	static partial void ModeScenes()
	{
		SceneManager.RegisterScene("CharacterSelect", CharacterSelect);
		SceneManager.RegisterScene(UnityHelper.SceneManager.SceneNames.Tutorial, TutorialScene);
		// The card a lobby mode shows when it opens (story, challenge, friends, adventure): its go button
		// (`send GoButton OnClick`) and its close (`send CloseButton OnClick`).
		Player.RegisterPrefab(dalmeTra.BlueMarbleM.Client.Global.PrefabAssets.UiTutorialOutOpenIcon, go =>
		{
			UITutorialLobbyOpen open = go.GetComponent<UITutorialLobbyOpen>();
			for (int i = 0; i < 3; i++)
			{
				open.IconLabelList.Add(Child<UILabel>(open.TypeE.transform, "IconLabel"));
				open.IconSpriteList.Add(Child<UISprite>(open.TypeE.transform, "IconSprite"));
			}
			UIButton goButton = Child<UIButton>(open.TypeE.transform, "GoButton");
			goButton.onClick.Add(new EventDelegate(open, "OnClickButton"));
			open.ButtonList.Add(goButton.gameObject);
			Child<UIButton>(open.TypeE.transform, "CloseButton").onClick.Add(new EventDelegate(open, "ClickCancel"));
		}, typeof(UITutorialLobbyOpen), typeof(UIPanel));
		// A lobby screen's tutorial on the player's first visit (TutorialManager.Enter*): its pages turn with
		// `send NextButton OnClick`, the last one ends it; the PvP one's start button starts a match.
		foreach (KeyValuePair<string, System.Type> tutorial in new Dictionary<string, System.Type>
		{
			{ "ui_tutorial_out_story", typeof(UITutorialLobbyStory) }, { "ui_tutorial_out_challenge", typeof(UITutorialLobbyChallenge) },
			{ "ui_tutorial_out_Adventure", typeof(UITutorialLobbyAdventure) }, { "ui_tutorial_out_dice", typeof(UITutorialLobbyDice) },
			{ "ui_tutorial_out_lobbychar", typeof(UITutorialLobbyDeck) }, { "ui_tutorial_out_lobbyooparts", typeof(UITutorialLobbyOoparts) },
			{ "ui_tutorial_out_lobbyheromanage", typeof(UITutorialLobbyHeroManage) }, { "ui_tutorial_out_social", typeof(UITutorialLobbySocial) },
			{ "ui_tutorial_out_pvp", typeof(UITutorialLobbyPvp) },
		})
			Player.RegisterPrefab(tutorial.Key, go =>
			{
				UITutorial popup = go.GetComponent<UITutorial>();
				Child<UIButton>(popup, "NextButton").onClick.Add(new EventDelegate(popup, "NextStep"));
				if (popup is UITutorialLobbyPvp) Child<UIButton>(popup, "StartButton").onClick.Add(new EventDelegate(popup, "OnClickStart"));
				// the PvP one's three pages, each pointing at its mode (TypeC), hidden until its step shows it
				if (popup is UITutorialLobbyPvp) for (int page = 0; page < 3; page++) popup.TypeCObj.Add(Child(popup.TypeC.transform, "Page" + page));
				if (popup is UITutorialLobbyPvp) foreach (GameObject page in popup.TypeCObj) page.SetActive(false);
			}, tutorial.Value, typeof(UIPanel));
		AdventureScreens();
		StoryScreens();
		ChallengeScreens();
		// The story's and the challenge's boards: their stages' maps (the settings' RES_MapBG), laid as the PvP ones,
		// and the loading screen a story or challenge game opens over the lobby (the PvP one has its own).
		foreach (string stages in new[] { "StoryMode/StoryStage", "ChallengeStage" })
			foreach (string file in Rows(stages).OfType<JObject>().Select(row => (string)row["StageFileName"]).Distinct())
				foreach (JObject setting in Rows("SlotData/" + file + "_setting").OfType<JObject>())
					Player.RegisterPrefab((string)setting["RES_MapBG"], BoardMap);
		Player.RegisterPrefab("uisceneloading", typeof(UISceneLoading), typeof(UIPanel));
		// The story's dialog over the board (the stage's script: its intro, its win or loss): a touch shows the
		// whole line or goes on (`send StoryNextButton OnClick`), the skip ends it (`send StorySkipButton OnClick`).
		Player.RegisterPrefab("ui_story_script", go =>
		{
			StoryDialogChat chat = go.GetComponent<StoryDialogChat>();
			Button(go, "StoryNextButton", chat, "SkipCommandClick");
			Button(go, "StorySkipButton", chat, "SkipAllClick");
		}, typeof(StoryDialogChat), typeof(UIPanel));
		// The story's result (GameUI_StageResult): three stars, the three star rewards' stamps, the buttons' grid with its
		// tween, and retry, ok (back to the lobby) and next stage (`send StoryResultOkButton OnClick`, ...).
		Player.RegisterPrefab("GameUI_StoryResult", go =>
		{
			GameUI_StageResult result = go.GetComponent<GameUI_StageResult>();
			for (int i = 0; i < 3; i++)
			{
				GameObject star = Child(result, "Star");
				result.stars.Add(new GameUI_StageResult.UIStar { starImg = star, ani = star.AddComponent<Animation>() });
				GameObject reward = Child(result.RewardWindow.transform, "StarReward");
				// The stamp of a reward newly earned: its clip, whose length the screen waits.
				Animation stamp = reward.AddComponent<Animation>();
				stamp.clip = new AnimationClip { name = "stamp", length = 0.5f };
				result.stageRewardList.Add(new GameUI_StageResult.UIStageReward
				{
					rootObj = reward, ani = stamp, iconRewardItem = Child<UITexture>(reward.transform, "Icon"),
					iconOwned = Child<UISprite>(reward.transform, "Owned"), getCondition = Child<UILabel>(reward.transform, "Condition"),
					turn = Child<UILabel>(reward.transform, "Turn"), itemName = Child<UILabel>(reward.transform, "ItemName"),
					itemCount = Child<UILabel>(reward.transform, "ItemCount"),
				});
			}
			result.uiOnFail = new GameUI_StageResult.UIOnFail
			{
				rootObj = Child(result, "Fail"), winCondition = Child<UILabel>(result, "WinCondition"), winCondition2 = Child<UILabel>(result, "WinCondition2"),
				winTip = Child<UILabel>(result, "WinTip"),
			};
			// The buttons' grid plays its tween once shown (kept after its end, as the prefab's).
			DG.Tweening.DOTweenAnimation tween = result.btnGrid.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
			tween.autoKill = false;
			tween.DOKill();
			tween.DORestart();
			foreach (KeyValuePair<UIButton, string> button in new Dictionary<UIButton, string>
			{
				{ result.m_ReTryBtn, "StoryResultRetryButton" }, { result.m_OkBtn, "StoryResultOkButton" }, { result.m_NextBtn, "StoryResultNextButton" },
			})
			{
				button.Key.name = button.Value;
				button.Key.transform.SetParent(result.btnGrid.transform, false);
			}
			result.m_ReTryBtn.onClick.Add(new EventDelegate(result, "onClickStageRetryButton"));
			result.m_OkBtn.onClick.Add(new EventDelegate(result, "onClickConfirmButton"));
			result.m_NextBtn.onClick.Add(new EventDelegate(result, "onClickNextStageButton"));
		}, typeof(GameUI_StageResult), typeof(UIPanel));
	}

	// The challenges (LobbyUI_Challege): the list's cards (the hero card cloned for a challenge of the list, clicked as a
	// whole: `send HeroChallenge(Clone) OnClick`), the detail popup with its enter and close, the start screen with its
	// start (`ChallengeStartButton`), back and take-all buttons, the retry popup. The cards', the gauge's and the
	// rewards' lists hold six views each.
	static void ChallengeScreens()
	{
		Player.RegisterPrefab("Panel(Challenge)", go =>
		{
			LobbyUI_Challege list = go.GetComponent<LobbyUI_Challege>();
			ChallengeLists(list);
			// The character's and the ooparts' cards hold their views under their objects.
			Fill(list, Field(list, "m_CharChallenge"), list.m_CharChallengeObj.transform, 6, 0);
			Fill(list, Field(list, "m_OopartsChallenge"), list.m_OopartsChallengeObj.transform, 6, 0);
			foreach (UIChallengeIslandDisplayInfo card in new[] { list.m_SpecialChallengeObj, list.m_CollaboChallengeObj })
			{
				ChallengeLists(card);
				UnityEngine.Object.DestroyImmediate(card.uiEventTrigger.gameObject);
				card.uiEventTrigger = card.gameObject.AddComponent<UIEventTrigger>();
				card.gameObject.SetActive(false);
			}
			list.m_SpecialChallengeObj.name = "HeroChallenge";
			list.m_CollaboChallengeObj.name = "CollaboChallenge";
			Button(go, "ChallengeBackButton", list, "OnClickBack");
		}, typeof(LobbyUI_Challege), typeof(UIPanel));
		Player.RegisterPrefab("Panel(ChallengeDetailPopup)", go =>
		{
			LobbyUI_ChallengeDetailPopup popup = go.GetComponent<LobbyUI_ChallengeDetailPopup>();
			ChallengeLists(popup);
			Button(go, "ChallengeEnterButton", popup, "OnClickEnter");
			Button(go, "ChallengeCloseButton", popup, "OnClickClose");
		}, typeof(LobbyUI_ChallengeDetailPopup), typeof(UIPanel));
		Player.RegisterPrefab("Panel(ChallengeStart)", go =>
		{
			LobbyUI_ChallengeStart start = go.GetComponent<LobbyUI_ChallengeStart>();
			ChallengeLists(start);
			foreach (UIItemDisplayListInfo reward in new[] { start.m_CurReward, start.m_NextReward, start.m_AlwaysCurReward, start.m_AlwaysNextReward, start.m_CollaboCurReward, start.m_CollaboNextReward })
				ChallengeLists(reward);
			foreach (string field in new[] { "m_HeroStartBtn", "m_AlwaysStartBtn", "m_CollaboStartBtn" })
			{
				GameObject button = (GameObject)Serialized(start, field);
				button.name = "ChallengeStartButton";
				Click(button.AddComponent<UIButton>(), start, "OnClickChallengeStart");
			}
			GameObject all = (GameObject)Serialized(start, "m_GetItemBtn");
			all.name = "ChallengeRewardButton";
			Click(all.AddComponent<UIButton>(), start, "OnClickGetItemAll");
			Button(go, "ChallengeStartBackButton", start, "OnClickBack");
		}, typeof(LobbyUI_ChallengeStart), typeof(UIPanel));
		Player.RegisterPrefab("UI_ChallengeRetry_Popup", go => ChallengeLists(go.GetComponent<UI_ChallegeRetryPopup>()), typeof(UI_ChallegeRetryPopup), typeof(UIPanel));
	}

	// Six views in each empty list or array of views a challenge screen wires.
	static void ChallengeLists(Component screen)
	{
		for (Type t = screen.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				if ((f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					&& typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0]))
					Fill(screen, f, screen.transform, 6, 0);
	}

	// The story's books (MainUI_Story): a scrolling list of UIStoryDisplayInfo books, one a chapter (`send
	// StoryBook(Clone) OnClick` opens it), each with its five stage toggles (`send StageToggle#2 OnClick`), their stars,
	// and the page's start button (`send StoryStartButton OnClick`).
	static void StoryScreens()
	{
		Player.RegisterPrefab("panel(story_chapter)", go =>
		{
			MainUI_Story story = go.GetComponent<MainUI_Story>();
			UIStoryDisplayInfo book = Row<UIStoryDisplayInfo>(story.m_BookListScroll, "StoryBook");
			book.eventTrigger = book.uiEventTrigger;
			book.chapters = new UIToggle[5];
			book.chaptersTrigger = new UIEventTrigger[5];
			book.CheckmarkList = new UISprite[5];
			book.BackgroundList = new UISprite[5];
			for (int i = 0; i < 5; i++)
			{
				book.chapters[i] = Child<UIToggle>(book, "StageToggle");
				book.chaptersTrigger[i] = book.chapters[i].gameObject.AddComponent<UIEventTrigger>();
				book.CheckmarkList[i] = Child<UISprite>(book.chapters[i], "Checkmark");
				book.BackgroundList[i] = Child<UISprite>(book.chapters[i], "Background");
			}
			book.ConditionStars = Stars(book, "ConditionStar");
			book.Chapter1Stars = Stars(book, "Stage1Star");
			book.Chapter2Stars = Stars(book, "Stage2Star");
			book.Chapter3Stars = Stars(book, "Stage3Star");
			book.Chapter4Stars = Stars(book, "Stage4Star");
			book.Chapter5Stars = Stars(book, "Stage5Star");
			book.colliders = new Collider[0];
			book.rootCollider = book.gameObject.AddComponent<BoxCollider>();
			List(story.m_BookListScroll, book, 1, 3);
			GameObject start = (GameObject)Serialized(story, "startButton");
			start.name = "StoryStartButton";
			Click(start.AddComponent<UIButton>(), story, "onClickGameStart");
			story.closeButton.name = "StoryCloseButton";
			Click(story.closeButton.AddComponent<UIButton>(), story, "OnStroyEntryCloseClick");
		}, typeof(MainUI_Story), typeof(UIPanel));
	}

	// Six star sprites: three empty, then the three lit ones.
	static UISprite[] Stars(Component book, string name)
	{
		UISprite[] stars = new UISprite[6];
		for (int i = 0; i < stars.Length; i++) stars[i] = Child<UISprite>(book, name);
		return stars;
	}

	// The adventure menu (Space, Ruins and Time, each a root with its start, under way and arrived parts), the
	// kinds' screens (a place for each adventure the Adventure table lists of that kind) and the start popup (three
	// character slots, the dice, the auto choice, the start).
	static void AdventureScreens()
	{
		Player.RegisterPrefab("panel(lobby_ui_adventure_menu)", go =>
		{
			LobbyUI_AdventureMenu menu = go.GetComponent<LobbyUI_AdventureMenu>();
			// The menu shows the lobby's UFO as a render texture (the lobby's UFO object carries it).
			menu.RenderTextureObj.AddComponent<UITexture>();
			if (LobbySceneController.Instance != null && LobbySceneController.Instance.m_UFOObj.GetComponent<UITexture>() == null)
				LobbySceneController.Instance.m_UFOObj.AddComponent<UITexture>();
			string[] kinds = { "Space", "Ruins", "Time" };
			string[] start = { "SpaceClick", "RuinsClick", "TimeClick" };
			string[] direct = { "OnAdventureSpaceDirectClick", "OnRuinDirectClick", "OnTimeDirectClick" };
			string[] reward = { "OnAdventureSpaceFinishRewardClick", "OnRuinFinishRewardClick", "OnTimeFinishRewardClick" };
			for (int i = 0; i < kinds.Length; i++)
			{
				LobbyUI_AdventureMenu.RootMenu root = new LobbyUI_AdventureMenu.RootMenu { m_Root = Child(menu, kinds[i] + "Root") };
				root.m_Start = Button(root.m_Root, kinds[i] + "Button", menu, start[i]);
				root.m_Ing = Button(root.m_Root, kinds[i] + "DirectButton", menu, direct[i]);
				root.m_IngRemainTime = Child<UILabel>(root.m_Ing.transform, "RemainTime");
				root.m_IngPrice = Child<UILabel>(root.m_Ing.transform, "Price");
				root.m_Finish = Button(root.m_Root, kinds[i] + "RewardButton", menu, reward[i]);
				foreach (GameObject part in new[] { root.m_Start, root.m_Ing, root.m_Finish }) part.SetActive(false);
				menu.m_RootMenuList.Add(root);
			}
			for (int i = 0; i < 3; i++) menu.m_GoldBarLabel.Add(Child<UILabel>(menu.m_GoldBarObj.transform, "GoldBarLabel"));
			Click(menu.m_GoldBarObj.AddComponent<UIButton>(), menu, "OnClickGoldBar");
			menu.m_GoldBarObj.name = "GoldBarButton";
			Click(menu.m_Inventory.AddComponent<UIButton>(), menu, "OnClickInventory");
			menu.m_Inventory.name = "InventoryButton";
			Button(go, "AdventureCloseButton", menu, "OnClickAdventureClose");
		}, typeof(LobbyUI_AdventureMenu), typeof(UIPanel));

		Player.RegisterPrefab("panel(lobby_ui_adventure_menu_space)", go =>
		{
			LobbyUI_AdventureMenu_Space space = go.GetComponent<LobbyUI_AdventureMenu_Space>();
			foreach (JObject row in AdventureRows(1)) space.m_SpaceObjList.Add(AdventurePlace(space, "SpacePlace", (int)row["Idx"]));
			Button(go, "SpaceCloseButton", space, "OnClickAdventureSpaceClose");
		}, typeof(LobbyUI_AdventureMenu_Space), typeof(UIPanel));

		Player.RegisterPrefab("panel(lobby_ui_adventure_menu_ruins)", go =>
		{
			LobbyUI_AdventureMenu_Ruins ruins = go.GetComponent<LobbyUI_AdventureMenu_Ruins>();
			foreach (JObject row in AdventureRows(2))
			{
				ruins.m_SpaceObjList.Add(AdventurePlace(ruins, "RuinsPlace", (int)row["Idx"]));
				ruins.m_FXSpaceObjList.Add(Child(ruins, "FX"));
				ruins.m_FXIconObjList.Add(Child(ruins, "FXIcon"));
				ruins.m_FXIconReplaceObjList.Add(Child(ruins, "FXIconReplace"));
			}
			Button(go, "RuinsCloseButton", ruins, "OnClickAdventureRuinsClose");
		}, typeof(LobbyUI_AdventureMenu_Ruins), typeof(UIPanel));

		Player.RegisterPrefab("panel(lobby_ui_adventure_menu_time)", go =>
		{
			LobbyUI_AdventureMenu_Time time = go.GetComponent<LobbyUI_AdventureMenu_Time>();
			foreach (JObject row in AdventureRows(3))
			{
				UIItemDisplayListInfo place = AdventurePlace(time, "TimePlace", (int)row["Idx"]);
				place.gameObject.AddComponent<UIButton>();
				time.m_SpaceObjList.Add(place);
				time.m_FXSpaceObjList.Add(Child(time, "FX"));
			}
			Button(go, "TimeCloseButton", time, "OnClickAdventureTimeClose");
			// The cut-in played when an adventure goes out, whose end (its animation's event) closes the screen.
			GameObject effect = Child(time, "TimeEffect");
			TweenAlpha cutIn = effect.AddComponent<TweenAlpha>();
			cutIn.duration = 1f;
			cutIn.onFinished.Add(new EventDelegate(time, "OnEffectFinished"));
			effect.SetActive(false);
			Field(time, "effectHandle").SetValue(time, new[] { effect });
		}, typeof(LobbyUI_AdventureMenu_Time), typeof(UIPanel));

		Player.RegisterPrefab("panel(lobby_ui_adventure_start_popup)", go =>
		{
			LobbyUI_AdventureMenu_Space_Start_Popup popup = go.GetComponent<LobbyUI_AdventureMenu_Space_Start_Popup>();
			for (int i = 0; i < 3; i++)
			{
				UIItemDisplayListInfo slot = Child<UIItemDisplayListInfo>(popup, "CharacterSlot");
				for (int n = 0; n < 2; n++) slot.LabelList.Add(Child<UILabel>(slot, "Label"));
				for (int n = 0; n < 3; n++) slot.SpriteList.Add(Child<UISprite>(slot, "Sprite"));
				slot.TextureList.Add(Child<UITexture>(slot, "Icon"));
				slot.gameObject.SetActive(false);
				popup.m_CharacterList.Add(slot);
			}
			// Each slot's filled views, and its empty mark last; the minus buttons after the first setting.
			foreach (List<GameObject> views in new[] { popup.m_CharacterL, popup.m_CharacterC, popup.m_CharacterR })
				for (int n = 0; n < 4; n++) views.Add(Child(popup, "SlotView"));
			for (int n = 0; n < 4; n++) popup.m_SettingUI.Add(Child(popup, "Setting"));
			for (int n = 0; n < 2; n++) popup.m_DiceRoot.LabelList.Add(Child<UILabel>(popup.m_DiceRoot, "Label"));
			popup.m_DiceRoot.SpriteList.Add(Child<UISprite>(popup.m_DiceRoot, "Icon"));
			popup.m_BonusRewardOopartsObjList.Add(Child<UIItemDisplayInfo>(popup, "BonusReward"));
			List(popup.m_RewardScrollList, Row<UIItemDisplayInfo>(popup.m_RewardScrollList, "RewardRow"), 1, 5);
			List(popup.m_RewardSynthList, Row<UIItemDisplayInfo>(popup.m_RewardSynthList, "SynthRow"), 1, 5);
			popup.m_RewardSynthList.gameObject.SetActive(false);
			popup.m_RewardBonusList.SetActive(false);
			popup.m_SpaceAdventureStartButton.name = "AdventureStartButton";
			popup.m_SpaceAdventureStartButton.onClick.Add(new EventDelegate(popup, "OnSpaceAdventureStartClick"));
			Button(go, "AutoSelectButton", popup, "OnAutoSelectClick");
			Button(go, "DiceSelectButton", popup, "OnSelectDiceClick");
			Button(go, "AdventureCancelButton", popup, "OnCancel");
		}, typeof(LobbyUI_AdventureMenu_Space_Start_Popup), typeof(UIPanel));
	}

	// The rows of the Adventure table of that kind (1 space, 2 ruins, 3 time).
	static IEnumerable<JObject> AdventureRows(int type)
	{
		return Rows("Adventure").OfType<JObject>().Where(row => (int)row["AdventureType"] == type);
	}

	// A kind's place of one adventure (its DataUI_Adventure_Space names it), with its four labels and four sprites;
	// hidden until the detail shows it, clicked as a whole.
	static UIItemDisplayListInfo AdventurePlace(Component screen, string name, int adventureIdx)
	{
		UIItemDisplayListInfo place = Child<UIItemDisplayListInfo>(screen, name);
		place.gameObject.AddComponent<UIEventTrigger>();
		place.gameObject.AddComponent<DataUI_Adventure_Space>().m_AdventureIdx = adventureIdx;
		for (int n = 0; n < 4; n++) place.LabelList.Add(Child<UILabel>(place, "Label"));
		for (int n = 0; n < 4; n++) place.SpriteList.Add(Child<UISprite>(place, "Sprite"));
		place.gameObject.SetActive(false);
		return place;
	}

	// A button under that object whose click calls the handler of that name on the target.
	static GameObject Button(GameObject parent, string name, MonoBehaviour target, string handler)
	{
		UIButton button = Child<UIButton>(parent.transform, name);
		button.onClick.Add(new EventDelegate(target, handler));
		return button.gameObject;
	}

	// TutorialStage and the scene's resources (TutorialResource), with the skip button (`send SkipButton OnClick`) and its popup's yes and no
	// (`send SkipYesButton OnClick`: the code's own skip to the lobby).
	static void TutorialScene()
	{
		TutorialStage stage = new GameObject("TutorialStage").AddComponent<TutorialStage>();
		new GameObject("TutorialResource").AddComponent<TutorialResource>();
		Transform popUp = (Transform)Serialized(stage, "uiRootPopUp");
		popUp.gameObject.AddComponent<UIRoot>();
		GameObject skip = new GameObject("SkipButton");
		skip.transform.SetParent(popUp, false);
		skip.AddComponent<UIButton>().onClick.Add(new EventDelegate(stage, "OnClickSkipBtn"));
		GameObject popup = (GameObject)Serialized(stage, "skipPopup");
		popup.transform.SetParent(popUp, false);
		popup.SetActive(false);
		Child<UIButton>(popup.transform, "SkipYesButton").onClick.Add(new EventDelegate(stage, "OnClickSkip"));
		Child<UIButton>(popup.transform, "SkipNoButton").onClick.Add(new EventDelegate(stage, "OnClickCancel"));
	}

	// UICharacterSelect: three slots (the InitCharChoice rows' places), each with its card (name, grade, text,
	// the six stats' rows) whose click selects it (`send Slot#N OnClickChar`), and the decision button
	// (`send DecisionButton OnClick`), whose message box's ok takes the choice.
	static void CharacterSelect()
	{
		UICharacterSelect select = new GameObject("UICharacterSelect").AddComponent<UICharacterSelect>();
		Transform root = new GameObject("UI_Root").AddComponent<UIRoot>().transform;
		Field(select, "popUpRoot").SetValue(select, root);
		int slots = TableNames("InitCharChoice", "Idx").Count();
		Transform[] places = new Transform[slots];
		List<UICharacterSelectItem> cards = (List<UICharacterSelectItem>)Serialized(select, "CharInfoList");
		for (int i = 0; i < slots; i++)
		{
			places[i] = new GameObject("CharacterSlot").transform;
			places[i].SetParent(select.transform, false);
			UICharacterSelectItem card = new GameObject("Slot").AddComponent<UICharacterSelectItem>();
			card.transform.SetParent(root, false);
			card.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(card, "OnClickChar"));
			card.StatObject.transform.SetParent(card.transform, false);
			card.StatObject.SetActive(false);
			card.SelectCharNameLabel.transform.SetParent(card.transform, false);
			card.SelectCharGradeSprite.transform.SetParent(card.transform, false);
			for (int stat = 0; stat < 6; stat++)
			{
				GameObject row = new GameObject("Stat");
				row.transform.SetParent(card.StatObject.transform, false);
				card.RootStatList.Add(row);
				card.StatNameList.Add(Child<UILabel>(row.transform, "Name"));
				card.StatNumList.Add(Child<UILabel>(row.transform, "Value"));
				card.MaxStatNumList.Add(Child<UILabel>(row.transform, "MaxValue"));
				card.StatSlideList.Add(Child<UISlider>(row.transform, "Bar"));
				card.MaxStatSlideList.Add(Child<UISlider>(row.transform, "MaxBar"));
			}
			cards.Add(card);
		}
		Field(select, "characterSlot").SetValue(select, places);
		// The stats' switch between the level-1 and the top-level values (its two faces).
		List<GameObject> statSwitch = (List<GameObject>)Serialized(select, "StatOnOffBtn");
		foreach (string face in new[] { "StatMaxButton", "StatNowButton" })
		{
			UIButton button = Child<UIButton>(root, face);
			button.onClick.Add(new EventDelegate(select, "OnClickStatOn"));
			statSwitch.Add(button.gameObject);
		}
		GameObject decision = new GameObject("DecisionButton");
		decision.transform.SetParent(root, false);
		decision.AddComponent<UIButton>().onClick.Add(new EventDelegate(select, "OnDecision"));
	}
}
