// The tutorials (issue 20: the new player's in-game tutorial, the tutorial quests, the growth guide's reward)
// through the host's scenes, the shipped tables and the game server's stand-in, as a player takes them (HostRun).
using System.Linq;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class TutorialJobTests : EngineTest
{
	// The host's `send`, then the frames a player takes before the next touch.
	static void Do(string name, string method = "OnClick")
	{
		HostRun.Send(name, method);
		HostRun.Frames(10);
	}

	static void Shown(string name, int frames = 1500)
	{
		Assert.True(HostRun.Until(() => HostRun.Shows(name), frames), name + " never showed\n" + HostRun.Screen());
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
		Assert.True(HostRun.Until(() => SingletonGO<NetworkMGR>.Instance.IsStateIdle, 100));
		Assert.Equal(gold + 100, player.Gold);
		Assert.DoesNotContain(SingletonGO<ViewControllerMGR>.Instance.m_ActiveList, v => v is MainUI_Gacha_Result);
	}
}
