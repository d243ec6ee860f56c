// The other ways to play (the tutorials, adventure, story, challenge) through the host's scenes, the shipped
// tables and the game server's stand-in, from the lobby as a player takes them (HostRun).
using System.Linq;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static HostRun;

public class ModeJobTests : EngineTest
{
	[Fact]
	public void NewPlayer_ChoosesItsCharacter_SkipsTheInGameTutorial_TheLobbyOpensItsModes()
	{
		// The title's own rule: tutorial 3 not done, so the character choice (InitCharChoice's three, the first selected).
		HostRun.ToCharacterChoice();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Assert.Equal(GameServer.Account.TutorialCount, player.Tutorials.Count(t => t == 0));
		Do("Slot#2");
		Do("DecisionButton");
		Shown("OkButton");
		Do("OkButton");
		// The second choice's deck is the one in use, as its InitCharChoice row sets it; the first tutorials are done;
		// the tutorial scene opens.
		Shown("SkipButton");
		Assert.Equal(2, player.DeckIdx);
		JObject row = GameServer.Tables.Row("InitCharChoice", "Idx", 2);
		Assert.Equal((int)row["CharIdx"], (int)player.Char(player.CurrentDeck.UserCharIdx)["CharIdx"]);
		Assert.Equal((int)row["HeroOne"], (int)player.Hero(player.CurrentDeck.Heros[0])["HeroIdx"]);
		Assert.Equal((int)row["OopartsOne"], (int)player.Opart(player.CurrentDeck.Oparts[0])["OpartIdx"]);
		Assert.Equal((int)row["Dice"], (int)player.CurDice()["DiceIdx"]);
		Assert.Equal(new[] { 1, 1, 1, 1 }, player.Tutorials.Take(4));
		// Its skip popup: no goes back to the tutorial, yes to the lobby.
		Do("SkipButton");
		Do("SkipNoButton");
		Assert.False(HostRun.Shows("SkipYesButton"));
		Do("SkipButton");
		Do("SkipYesButton");
		Assert.True(HostRun.Until(HostRun.InLobby, 6000), "the lobby never opened\n" + HostRun.Screen());
		// The PvP count opens friends, story and challenge (and with it the adventure), each on its card.
		Assert.True(HostRun.Until(() => player.Tutorials[8] == 1 && Idle(), 300), "the modes never opened");
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { 6, 8, 9, 18 }.Select(t => player.Tutorials[t - 1]));
		Shown("CloseButton");
		HostRun.CloseOpenedModes();
	}

	[Fact]
	public void Adventure_EachKindGoesOut_AndComesBackWithItsReward_TheGoldBarsStepsAreTakenToTheLastAndReset_AndAStartWithNothingChosenIsRefused()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		// The lobby's first visit opened the modes; with the challenge the stand-in opened the adventure.
		Assert.Equal(1, SingletonGO<UserAccount>.Instance.GetTutorial(8));
		Do("LobbySceneController", "OnAdventureArrowClick");
		Shown("SpaceButton");
		string[] kinds = { "Space", "Ruins", "Time" };
		for (int type = 1; type <= 3; type++)
		{
			string kind = kinds[type - 1];
			Do(kind + "Button");
			Shown(kind + "Place");
			Do(kind + "Place");
			Shown("AdventureStartButton");
			if (type == 1)
			{
				// No characters, no dice: the popup's own check stops the start with its toast; nothing goes out.
				Do("AdventureStartButton");
				Assert.NotNull(Object.FindObjectOfType<MainUI_Toast>());
				Assert.Empty(player.Adventures);
				Assert.True(HostRun.Shows("AdventureStartButton"));
			}
			// The auto choice takes three characters (not grade C) and a dice at home; they go out.
			Do("AutoSelectButton");
			Do("AdventureStartButton");
			Shown(kind + "DirectButton");
			JObject adventure = player.Adventure(type);
			Assert.NotNull(adventure);
			Assert.All(adventure["UserCharIdxs"], i => Assert.Equal(1, (int)player.Char((int)i)["Adventure"]));
			// Finishing it at once costs the gems that the menu counted from the time left (FastComplete).
			int gems = player.Seed, items = player.Items.Sum(i => (int)i["ItemCnt"]);
			int quoted = int.Parse(Program.FindTarget(kind + "DirectButton/Price").GetComponent<UILabel>().text);
			Do(kind + "DirectButton");
			Shown("OkButton");
			Do("OkButton");
			Shown("m_EventTrigger");
			Assert.Null(player.Adventure(type));
			Assert.Equal(gems - quoted, player.Seed);
			Assert.True(player.Items.Sum(i => (int)i["ItemCnt"]) > items, "no reward in the inventory");
			Assert.Contains("x ", HostRun.Screen());
			Assert.All(adventure["UserCharIdxs"], i => Assert.Equal(0, (int)player.Char((int)i)["Adventure"]));
			Do("m_EventTrigger");
			Shown(kind + "Button");
			if (type == 1)
			{
				// The first adventure's travel time reached the gold bar's first step: taken.
				int gold = player.Gold;
				Do("GoldBarButton");
				Shown("m_EventTrigger");
				Assert.Equal(1, player.GoldbarStep);
				Do("m_EventTrigger");
				Shown(kind + "Button");
			}
		}
		Assert.Equal(60 + 120 + 180, player.TotalTravelTime);
		// The travel time reached each later step of GoldBarBonus: taken one after another, the list staying up to date.
		int steps = SingletonGO<TableMGR>.Instance.GoldBarBonusInfoData.Value.Count;
		for (int step = 2; step <= steps; step++)
		{
			Do("GoldBarButton");
			Shown("m_EventTrigger");
			Assert.Equal(step, player.GoldbarStep);
			Do("m_EventTrigger");
			Assert.True(HostRun.Until(() => !HostRun.Shows("m_EventTrigger") && Idle()), "the reward never closed\n" + HostRun.Screen());
		}
		// The last step taken: the button opens the steps' list, whose refresh, confirmed, starts the bar again.
		Do("GoldBarButton");
		Shown("GoldBarRow(Clone)");
		Do("panel(lobby_ui_goldbar_rewardlist)(Clone)", "OnClickFreash");
		Shown("OkButton");
		Do("OkButton");
		Assert.True(HostRun.Until(() => player.GoldbarStep == 0 && player.TotalTravelTime == 0 && Idle()), "the gold bar was never reset\n" + HostRun.Screen());
	}

	// The player's turns played until the named screen shows: the dice button (its press and release), a land bought
	// when offered (or, not buying, declined), a takeover declined, lands sold when short, the island's roll, the space
	// trip stayed, the story's dialog skipped.
	static bool PlayUntil(string shown, int frames = 40000)
	{
		return PlayUntil(() => HostRun.Shows(shown), frames);
	}

	static bool PlayUntil(System.Func<bool> done, int frames = 40000, bool buy = true)
	{
		for (int i = 0; i < frames && !done(); i += 20)
		{
			// The dice button takes a press once its collider is on (it scales in first, and is off while it goes).
			if (HostRun.Shows("Btn_Dice/btnDice") && Object.FindObjectOfType<GameUI_DiceButton>().btnDice.enabled)
			{
				HostRun.Send("Btn_Dice/btnDice", "OnPress", "true");
				HostRun.Frames(10);
				HostRun.Send("Btn_Dice/btnDice", "OnPress", "false");
			}
			foreach (string button in new[] { buy ? "BuyBtn" : "CloseButton", "CloseButton", "AutoSellButton", "m_btnDice", "CancelButton", "StorySkipButton" })
				if (HostRun.Shows(button)) HostRun.Send(button, "OnClick");
			HostRun.Frames(20);
		}
		return done();
	}

	// The book of the first chapter opened from the lobby's story button, once its opening has ended.
	static MainUI_Story OpenStoryBook()
	{
		Do("LobbySceneController", "OnStageMenuClick");
		Shown("StoryBook(Clone)");
		MainUI_Story story = Object.FindObjectOfType<MainUI_Story>();
		System.Func<bool> idle = () => !story.m_DisableWhileAniPlaying.gameObject.activeSelf;
		Assert.True(HostRun.Until(idle, 300), "the screen's opening never ended");
		Do("StoryBook(Clone)");
		Shown("GO_ChapterBookPopUP");
		Assert.True(HostRun.Until(idle, 300), "the book's opening never ended");
		return story;
	}

	// The whole stage is played on the engine's frames (the story has no auto button: the dice are pressed on each
	// of the player's turns, 30 rounds as the stage's setting gives them).
	[Fact]
	public void Story_ALockedStageHasNoStart_TheFirstStageIsPlayedToItsResult_AndAWinOpensTheNext()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		// The lobby's first visit opens the story (tutorial 18) after the lobby shows (and after the achieved tutorial
		// quest's popup and the day's attendance, when they show first, are closed): until then its button shows the
		// opening's condition instead.
		Assert.True(HostRun.Until(() =>
		{
			if (HostRun.Shows("ui_tutorial_out_quest(Clone)")) HostRun.Send("ui_tutorial_out_quest(Clone)", "BackButton");
			if (HostRun.Shows("panel(lobby_ui_attence)(Clone)")) HostRun.Send("panel(lobby_ui_attence)(Clone)", "OnClickPopupClose");
			if (HostRun.Shows("CloseButton")) HostRun.Send("CloseButton", "OnClick");
			return SingletonGO<UserAccount>.Instance.GetTutorial(0x12) == 1 && Idle();
		}, 6000), "the story never opened\n" + HostRun.Screen());
		// The book screen comes from its asset bundle, loaded asynchronously once the manifest is there.
		OpenStoryBook();
		// The second stage while the first has no star: the code's own warning instead of the start.
		Do("StageToggle#2");
		Assert.True(HostRun.Shows("WarningStart"), HostRun.Screen());
		Assert.False(HostRun.Shows("StoryStartButton"));
		Do("StageToggle#1");
		Shown("StoryStartButton");
		Assert.False(HostRun.Shows("WarningStart"));
		Do("StoryStartButton");
		int first = (int)GameServer.Tables.Rows("StoryStage").OfType<JObject>().OrderBy(r => (int)r["StageIDX"]).First()["StageIDX"];
		Assert.True(HostRun.Within(() => player.PlayingStage != 0), "the stage never started");
		Assert.Equal(first, player.PlayingStage);

		// The stage's game: its map and its computer player (the stage's NPC), the story's dialog first (skipped).
		Shown("StorySkipButton", 6000);
		GameServer.Room room = Room();
		Assert.Equal("STORY", room.GameMode);
		Assert.Equal((string)GameServer.Tables.Row("StoryStage", "StageIDX", first)["StageFileName"], room.BoardFile);
		GameServer.Seat enemy = Assert.Single(room.Seats, s => s.Computer);
		Assert.Equal(3, enemy.CharType);
		Do("StorySkipButton");
		// Played to the turn limit (or a bankruptcy): the result with the stars of the turns, /stage/end's rewards.
		int gold = player.Gold;
		Assert.True(PlayUntil("StoryResultOkButton"), "no result\n" + HostRun.Screen());
		Assert.True(room.Ended);
		bool won = room.SeatOf(player.UserId).Rank == 1;
		Assert.Equal(won ? (room.Turn <= 15 ? 3 : room.Turn <= 20 ? 2 : 1) : 0, player.Stars(first));
		Assert.Equal(won ? player.Stars(first) : 0, Object.FindObjectOfType<GameUI_StageResult>().stars.Count(s => s.starImg.activeSelf));
		Assert.Equal(won, player.Gold > gold);
		Assert.Equal(won, HostRun.Shows("StoryResultNextButton"));
		Assert.Equal(0, player.PlayingStage);
		// Back to the lobby: the second stage starts once the first has a star.
		Do("StoryResultOkButton");
		Assert.True(HostRun.Until(HostRun.InLobby, 6000), "the lobby never came back\n" + HostRun.Screen());
		HostRun.CloseOpenedModes();
		OpenStoryBook();
		Do("StageToggle#2");
		Assert.Equal(won, HostRun.Shows("StoryStartButton"));
		Assert.Equal(!won, HostRun.Shows("WarningStart"));
	}

	[Fact]
	public void Challenge_TheEntryPaysAndJoins_TheFirstStageIsPlayedToItsResult_WhichTheRunCounts()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Do("LobbySceneController", "OnClickChallenge");
		// The ChallengeKind table's hero challenge, open for a week from this first visit, its entry 50 gems.
		Shown("HeroChallenge(Clone)");
		Assert.NotNull(player.ChallengeFirstVisit);
		Do("HeroChallenge(Clone)");
		Shown("ChallengeEnterButton");
		Assert.Contains("m_AlwaysPrice  \"50\"", HostRun.Screen());
		Do("ChallengeEnterButton");
		// Joined: the gems paid, the start screen with no wins of the stage table's three.
		Shown("ChallengeStartButton");
		Assert.Equal(50, player.Seed);
		JObject run = Assert.Single(player.ChallengeRuns);
		Assert.Contains("m_ChallengeCount  \"0/3\"", HostRun.Screen());
		Assert.False(HostRun.Shows("ChallengeEnterButton"));
		// The start is answered and the lobby socket's matching plays the run's next stage (the first win's map)
		// against a computer player, to its result (logging no exception, the ones the code catches and logs too);
		// /challenge/end, and the challenges' list again.
		string logged = null;
		Player.LogReceived += (message, stack, type) => { if (type == LogType.Exception || message.Contains("StackTrace")) logged = logged ?? message; };
		Do("ChallengeStartButton");
		Assert.True(HostRun.Until(() => Room() != null, 600), "no game for the start");
		GameServer.Room room = Room();
		Assert.Equal("CHALLENGE", room.GameMode);
		Assert.Equal((string)GameServer.Tables.Rows("ChallengeStage").OfType<JObject>().First(r => (int)r["WinCount"] == 1)["StageFileName"], room.BoardFile);
		Assert.True(PlayUntil(() => room.Ended && HostRun.InLobby() && HostRun.Shows("HeroChallenge(Clone)")), "the challenges never came back\n" + HostRun.Screen());
		Assert.Null(logged);
		bool won = room.SeatOf(player.UserId).Rank == 1;
		Assert.Equal(won ? 1 : 0, (int)run["CurWinCount"]);
		Assert.Equal(won ? 0 : 1, (int)run["CurLoseCount"]);
		Assert.Equal(0, player.PvpWins + player.PvpLoses);
		// The run's start screen again, with its count of wins.
		string count = "m_ChallengeCount  \"" + (won ? 1 : 0) + "/3\"";
		Assert.True(HostRun.Until(() => HostRun.Shows("ChallengeStartButton") && HostRun.Screen().Contains(count), 600), count + "\n" + HostRun.Screen());
	}

	[Fact]
	public void Challenge_TheThirdLossEndsTheRun_ItsRetryPopupPaysTheGemsAndTheRunGoesOn()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		Do("LobbySceneController", "OnClickChallenge");
		Shown("HeroChallenge(Clone)");
		Do("HeroChallenge(Clone)");
		Shown("ChallengeEnterButton");
		Do("ChallengeEnterButton");
		Shown("ChallengeStartButton");
		JObject run = Assert.Single(player.ChallengeRuns);
		// Buying nothing, the player loses each game at its turn limit to the computer's lands (a rare win only counts
		// on the way); the stand-in's run ends at the third loss, and the start screen opens the code's retry popup.
		for (int game = 0; game < 6 && !HostRun.Shows("ui_challengeretry_popup(Clone)"); game++)
		{
			int played = player.Battles.Count;
			Do("ChallengeStartButton");
			Assert.True(PlayUntil(() => player.Battles.Count > played && HostRun.InLobby() && HostRun.Shows("ChallengeStartButton"), buy: false),
				"the start screen never came back\n" + HostRun.Screen());
			HostRun.Frames(60);
		}
		Assert.Equal(3, (int)run["CurLoseCount"]);
		// The start screen back from the game on the challenge's map (the camera at its stage's place): the hero
		// challenge's card with the run's losses.
		Assert.True(HostRun.Shows("m_HeroObj"));
		Assert.Contains("PriceLabel  \"30\"", HostRun.Screen());
		Assert.True(HostRun.Shows("ChallengeRewardButton"));
		// Its retry pays the 30 gems, clears the losses and gives the start back.
		int seed = player.Seed;
		Do("ui_challengeretry_popup(Clone)", "OnClickRetry");
		Assert.True(HostRun.Until(() => !HostRun.Shows("ui_challengeretry_popup(Clone)"), 600), "the popup never closed\n" + HostRun.Screen());
		Assert.Equal(seed - 30, player.Seed);
		Assert.Equal(0, (int)run["CurLoseCount"]);
		Assert.False(HostRun.Shows("ChallengeRewardButton"));
	}
}
