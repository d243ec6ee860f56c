// The views of the other ways to play, as their scenes and prefabs would give them (the files are not here):
// the character choice a new player meets first (UICharacterSelect: a slot a choosable character of the
// InitCharChoice table, with its stats' rows, and the decision button), and the in-game tutorial's scene
// (TutorialStage). Only what the code looks up by name or binds.
using System.Collections.Generic;
using System.Linq;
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
			}, tutorial.Value, typeof(UIPanel));
	}

	// TutorialStage, with the skip button (`send SkipButton OnClick`) and its popup's yes and no
	// (`send SkipYesButton OnClick`: the code's own skip to the lobby).
	static void TutorialScene()
	{
		TutorialStage stage = new GameObject("TutorialStage").AddComponent<TutorialStage>();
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
		GameObject decision = new GameObject("DecisionButton");
		decision.transform.SetParent(root, false);
		decision.AddComponent<UIButton>().onClick.Add(new EventDelegate(select, "OnDecision"));
	}
}
