// The tutorials (the new player's in-game tutorial, the tutorial quests, the growth guide's reward)
// through the host's scenes, the shipped tables and the game server's stand-in, as a player takes them (HostRun).
using System.Linq;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static HostRun;

public class TutorialJobTests : EngineTest
{
	// The in-game tutorial's twelve steps as a player takes them (README): S a page of the step's script (a touch
	// ends its typing, the next goes on), A its action, D the dice button (pressed, held, released), H the
	// hint's page after a missed destiny roll, W the board's own moves.
	static readonly string[] InGameTutorialSteps =
	{
		"S S A A A S W S S S A D S S W S W", "S S A W", "S D W A S S A A W", "W S S", "A D W S", "W S S S", "W S A A S A W S S", "W S W",
		"D W S A W D W S A W D W A S W", "W S W S W", "W S D W A W S S A S A W A D H D W", "W S",
	};

	// The host's lines for a step's letters.
	static System.Collections.Generic.IEnumerable<string> InGameTutorialLines(string step)
	{
		foreach (string move in step.Split(' '))
		{
			switch (move)
			{
				case "S": yield return "send Script OnClick"; yield return "frames 10"; yield return "send Script OnClick"; break;
				case "A": yield return "send Action OnClick"; break;
				case "D": yield return "send diceButton OnPress"; yield return "frames 12"; yield return "send diceButton OnRelease"; break;
				case "H": yield return "send dialog/script OnClick"; yield return "frames 10"; yield return "send dialog/script OnClick"; break;
				case "W": yield return "frames 240"; continue;
			}
			yield return "frames 20";
		}
	}

	static object Field(object owner, string name)
	{
		return owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(owner);
	}

	[Fact]
	public void InGameTutorial_ANewPlayerPlaysItsTwelveStepsToTheResult_AMissedDestinyRollShowsTheHint_TheLobbyOpens()
	{
		HostRun.ToCharacterChoice();
		Do("DecisionButton");
		Shown("OkButton");
		Do("OkButton");
		Shown("Script");
		TutorialStage stage = Object.FindObjectOfType<TutorialStage>();
		for (int step = 0; step < InGameTutorialSteps.Length; step++)
			foreach (string line in InGameTutorialLines(InGameTutorialSteps[step]))
			{
				string[] words = line.Split(' ');
				if (words[0] == "frames") HostRun.Frames(int.Parse(words[1]));
				else Assert.True(Program.Send(words[1], words[2], null), "step " + (step + 1) + ": " + line + " (panel " + Field(stage, "actionIndex") + ")\n" + HostRun.Screen());
			}
		// All twelve panels played; the destiny roll's miss (its press held too short) showed the hint (H) and the retry
		// took 7; the players' money as the steps paid it (the rival's all gone); the result, then the lobby.
		Assert.Equal(12, (int)Field(stage, "actionIndex"));
		Assert.True((bool)Field(stage, "diceFail"));
		Assert.Equal("3.15K", ((UILabel)Field(Field(stage, "myPlayerBar"), "currentMoneyLabel")).text);
		Assert.Equal("0", ((UILabel)Field(Field(stage, "enemyPlayerBar"), "currentMoneyLabel")).text);
		// Its turn gauge counts the three turns: 1, 2, 3.
		Assert.Equal("3", ((UILabel)Field(TutorialResource.Instance.TurnGauge, "countLabel")).text);
		Assert.True(HostRun.Until(() => TutorialResource.Instance.ResultCharacter.gameObject.activeSelf, 300), "no result");
		Assert.True(HostRun.Within(HostRun.InLobby, 60), "the lobby never opened\n" + HostRun.Screen());
	}

	[Fact]
	public void TutorialQuests_TheCharacterChoiceAchievesThem_ThePopupShowsTheReward_TheListGivesItOnce()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		// The character choice's /tutorial/end 4 ended the first tutorials: their quests are achieved, and the lobby
		// shows the first one's reward over the first screen above it (the day's attendance).
		Assert.All(player.TutorialQuests, q => Assert.Equal(1, (int)q["State"]));
		Shown("ui_tutorial_out_quest(Clone)");
		Assert.Contains("\"x100\"", HostRun.Screen());
		Do("ui_tutorial_out_quest(Clone)", "BackButton");
		Do("panel(lobby_ui_attence)(Clone)", "OnClickPopupClose");
		// The tutorial quests' list: the first quest's reward (100 gold), then the same row again: received, nothing.
		Do("m_LobbyUITopMenu", "OnClickTutorialQuest");
		Shown("TutorialQuestRow(Clone)");
		int gold = player.Gold;
		Do("TutorialQuestRow(Clone)#1/ButtonSprite");
		Shown("m_EventTrigger");
		Assert.Equal(gold + 100, player.Gold);
		Assert.Equal(2, (int)player.TutorialQuests[0]["State"]);
		// Its reward screen closes once shown whole (its touch), the top menu shows the gold.
		Assert.True(HostRun.Until(() =>
		{
			if (HostRun.Shows("m_EventTrigger")) HostRun.Send("m_EventTrigger", "OnClick");
			return !SingletonGO<ViewControllerMGR>.Instance.m_ActiveList.Any(v => v is MainUI_Gacha_Result);
		}, 600), "the reward never closed\n" + HostRun.Screen());
		// The received quest's row shows its complete mark; its button again does nothing.
		Assert.Contains("CompleteSprite", HostRun.Screen().Split("TutorialQuestRow(Clone)")[1]);
		Assert.DoesNotContain("CompleteSprite", HostRun.Screen().Split("TutorialQuestRow(Clone)")[2]);
		Do("TutorialQuestRow(Clone)#1/ButtonSprite");
		Assert.True(HostRun.Until(() => Idle(), 100));
		Assert.Equal(gold + 100, player.Gold);
		Assert.DoesNotContain(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList, v => v is MainUI_Gacha_Result);
	}
}
