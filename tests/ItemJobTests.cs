// The items' jobs (issue 17: dice, ooparts, inventory, illustrated book, collabo) through the host's scenes, the
// shipped tables and the game server's stand-in, from the lobby as a player takes them (HostRun), with the
// screen showing what the code made of the stand-in's answers.
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class ItemJobTests : EngineTest
{
	// The lobby home of a new player, any message box its entry opened answered with its cancel.
	static GameServer.Account Lobby()
	{
		HostRun.ToLobby();
		HostRun.Frames(10);
		while (HostRun.Shows("CancelButton")) Do("CancelButton", "OnClick");
		return Assert.Single(GameServer.Account.All);
	}

	// The host's `send`, then the frames a player takes before the next touch.
	static void Do(string name, string method, string argument = null)
	{
		HostRun.Send(name, method, argument);
		HostRun.Frames(10);
	}

	static bool Idle() { return SingletonGO<NetworkMGR>.Instance.IsStateIdle; }

	static void Answered() { Assert.True(HostRun.Until(Idle), "a request was never answered\n" + HostRun.Screen()); HostRun.Frames(5); }

	[Fact]
	public void Dice_TheSecondDieIsPutInUse_ThenEnchanted_AndAGemPurchaseBeyondTheGemsIsStopped()
	{
		GameServer.Account player = Lobby();
		Do("menuDice", "OnClickButton");
		Assert.True(HostRun.Until(() => HostRun.Shows("DiceCell(Clone)")), "the dice menu never opened\n" + HostRun.Screen());
		JObject second = player.Dices.Where(d => (int)d["UserDiceIdx"] > 0).Last();
		string icon = (string)GameServer.Tables.Row("RES_Dice", "ResIdx", (int)second["ResIdx"])["DiceImageFile"];

		// The owned die not in use is listed last (in use first, then by order); it is put in use.
		Do("DiceCell(Clone)#6", "OnClick");
		Do("m_OwnDiceButtonChange", "OnClick");
		Do("OkButton", "OnClick");
		Answered();
		Assert.Equal((int)second["UserDiceIdx"], SingletonGO<UserAccount>.Instance.UserInfo.CurDice.UserDiceIdx);
		Assert.Contains("m_DiceIcon  [" + icon + "]", HostRun.Screen());

		// The die in use (now first) is enchanted: its level and the gold are the stand-in's.
		Do("DiceCell(Clone)#1", "OnClick");
		Do("m_UseDiceButtonEnchant", "OnClick");
		Do("DiceEnchantButton", "OnClick");
		Answered();
		Assert.Equal(2, (int)second["Level"]);
		string screen = HostRun.Screen();
		Assert.Contains("m_CurrentGrade  \"(Lv 2 / ", screen);
		string gold = "m_Gold  \"" + player.Gold.ToString("N0") + "\"";
		Assert.True(HostRun.Until(() => HostRun.Screen().Contains(gold), 300), gold + "\n" + HostRun.Screen());

		// A die priced beyond the player's gems: the code offers the shop instead of asking the server.
		Do("DiceEnchantClose", "OnClick");
		Do("DiceDetailClose", "OnClick");
		HostRun.Frames(5);
		Do("DiceCell(Clone)#2", "OnClick");
		int gems = player.Seed, owned = player.Dices.Count(d => (int)d["UserDiceIdx"] > 0);
		Do("m_BuyDiceButtonCash", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), "no message box for too few gems\n" + HostRun.Screen());
		Answered();
		Assert.Equal(gems, player.Seed);
		Assert.Equal(owned, player.Dices.Count(d => (int)d["UserDiceIdx"] > 0));
	}
}
