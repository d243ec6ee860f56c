// The other ways to play (issue 20: the tutorials, adventure, story, challenge) through the host's scenes, the shipped
// tables and the game server's stand-in, from the lobby as a player takes them (HostRun).
using System.Linq;
using dalmeTra.BlueMarbleM.Client.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class ModeJobTests : EngineTest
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
	public void Adventure_EachKindGoesOut_AndComesBackWithItsReward_TheGoldBarIsTaken_AndAStartWithNothingChosenIsRefused()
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
			// Finishing it at once costs the gems that the menu counted from the time left.
			int gems = player.Seed, items = player.Items.Sum(i => (int)i["ItemCnt"]);
			Do(kind + "DirectButton");
			Shown("OkButton");
			Do("OkButton");
			Shown("m_EventTrigger");
			Assert.Null(player.Adventure(type));
			Assert.True(player.Seed < gems, "no gems paid");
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
	}
}
