// The board job from the lobby, as a player runs it through the host: a new player (HostRun.ToLobby: the
// stand-in in this process, the host's scenes, the shipped tables), two gold start items the gold cannot pay together
// refused by the start (its message box, the balloon given back), a start item ticked and the PvP menu's start
// asking the lobby socket for a match (once cancelled while the stand-in waits for another player), the match
// against the stand-in's computer player on the game socket, the dice button pressed on the player's first turn and
// then the game's auto button playing on to the map's turn limit (30 rounds, as the table gives it), the result
// screen with its rewards (the balloon and the start item paid, a win's chest), the lobby again with the record
// changed, and a won chest opened and taken for gems. And the lobby socket's client left during a
// pending receive, which must not end the program.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using Xunit;
using static HostRun;

public class BoardJobTests : EngineTest
{
	// The whole match runs on the engine's frames (about 10000 of them: some 40 seconds here); the tables' PvP
	// maps all play 30 rounds, and a PvP player has no way out of a match of two (its exit button is a watcher's).
	[Fact]
	public void APvpMatchAgainstTheComputer_IsPlayedToItsResult_AndTheLobbyShowsTheRecord()
	{
		HostRun.ToLobby();
		HostRun.Send("LobbySceneController", "OnPvpMenuClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("m_GameStartButton")), "the PvP menu never opened\n" + HostRun.Screen());
		string balloons = Text("m_Balloon");
		GameServer.Account player = GameServer.Account.All.Single();
		int gold = player.Gold, clover = player.Clover;
		// Two gold items, each payable as ticked but not together (the gold spent elsewhere): the start's shortage box
		// unticks them and gives the balloon back (its label's count runs a second).
		int ownGold = SingletonGO<UserAccount>.Instance.UserInfo.Gold;
		SingletonGO<UserAccount>.Instance.UserInfo.Gold = 1200;
		HostRun.Do("StartItem1");
		HostRun.Do("StartItem2");
		HostRun.Send("m_GameStartButton", "OnClick");
		HostRun.Shown("ui_commonpopup_out(Clone)", 30);
		HostRun.Frames(40);
		Assert.Equal(balloons, Text("m_Balloon"));
		Assert.Empty(SingletonGO<UserAccount>.Instance.StartItemList);
		Assert.False(UICamera.ignoreAllEvents);
		HostRun.Do("ui_commonpopup_out(Clone)/CancelButton");
		SingletonGO<UserAccount>.Instance.UserInfo.Gold = ownGold;
		// A start item ticked (StartItem 100001, 500 gold).
		HostRun.Do("StartItem1");

		// The start asks for a match; cancelled while the stand-in waits for another player, the balloon comes back.
		HostRun.Send("m_GameStartButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("m_CancelBtn")), "the lobby never took the request\n" + HostRun.Screen());
		HostRun.Send("m_CancelBtn", "OnClick");
		Assert.True(HostRun.Until(() => !HostRun.Shows("m_WaitPopup")), "the wait never closed\n" + HostRun.Screen());
		Assert.True(HostRun.Until(() => Text("m_Balloon") == balloons, 300), "the balloon never came back: " + Text("m_Balloon"));
		Assert.Null(Room());

		// Matched against the computer: the game scene opens on the stand-in's room; the player rolls on its turn. The
		// frames go at the engine's pace until the client is in the room (its matching limit counts them).
		HostRun.Send("m_GameStartButton", "OnClick");
		HostRun.Paced(() => UnityHelper.MonoSingleton<GameClient>.Instance.ReadyToGo);
		Assert.True(HostRun.Until(() => HostRun.Shows("Btn_Dice/btnDice"), 6000), "the player's turn never came\n" + HostRun.Screen());
		GameServer.Room room = Room();
		Assert.Equal(2, room.Seats.Count);
		Assert.Contains(room.Seats, s => s.Computer);
		GameServer.Seat me = room.Seats.First(s => !s.Computer);
		dalmeTra.BlueMarbleM.Client.UI.playerBar bar = UnityEngine.Object.FindObjectsOfType<dalmeTra.BlueMarbleM.Client.UI.playerBar>().Single(b => b.Player != null && b.Player.IsUserPlayer);
		long money = bar.Player.CurrentMoney;
		Assert.True(string.IsNullOrEmpty(bar.m_MoneyUpDown.spriteName));
		HostRun.Send("Btn_Dice/btnDice", "OnPress", "true");
		HostRun.Frames(10);
		HostRun.Send("Btn_Dice/btnDice", "OnPress", "false");
		Assert.True(HostRun.Until(() => { lock (GameServer.Account.Gate) return me.Pos != 0; }, 3000), "the dice never moved the player");
		// The match took its balloon (checked now: a match played past the balloons' charge period gets it back).
		Assert.Equal(clover - 1, player.Clover);

		// The game's auto button plays the player's turns on until the result.
		HostRun.Send("ui_Auto", "OnClick");
		// The player's bar shows its money's first change with the arrow of its way (a loss the decrease arrow).
		Assert.True(HostRun.Until(() => !string.IsNullOrEmpty(bar.m_MoneyUpDown.spriteName), 10000), "the player's money never changed\n" + HostRun.Screen());
		Assert.Equal(bar.Player.CurrentMoney < money ? "arrow_decrease" : "arrow_increase", bar.m_MoneyUpDown.spriteName);
		Assert.True(HostRun.Until(() => HostRun.Shows("(0)GameUI_PVPResult"), 20000), "no result\n" + HostRun.Screen());
		Assert.True(room.Ended);
		Assert.Equal(1, me.Player.Battles.Count);
		GameServer.BattleRecord battle = me.Player.Battles[0];
		// The rewards /battle/reward gives for it: the stage's basic gold (PvpStage's BasicGold).
		string basic = "+" + GameServer.Tables.Row("PvpStage", "StageIDX", room.StageIdx)["BasicGold"];
		Assert.True(HostRun.Until(() => HostRun.Shows("basicGold") && Text("basicGold") == basic, 3000),
			"no rewards: " + (HostRun.Shows("basicGold") ? Text("basicGold") : "none shown") + "\n" + HostRun.Screen());
		// The start item took its price; a win gives the stage's chest, which the result shows.
		Assert.Equal(gold - 500 + battle.GetGold, player.Gold);
		Assert.Equal(battle.Win ? 1 : 0, player.Chests.Count);
		Assert.Equal(battle.Win, HostRun.Shows("boxIcon"));

		// The result's OK (once to skip its effects, once to leave): the lobby again, the record changed.
		HostRun.Frames(300);
		HostRun.Send("(0)GameUI_PVPResult", "onClickOKButton");
		HostRun.Frames(60);
		HostRun.Send("(0)GameUI_PVPResult", "onClickOKButton");
		Assert.True(HostRun.Until(HostRun.InLobby, 6000), "the lobby never came back\n" + HostRun.Screen());
		Assert.Equal(me.Player.BattlePoint.ToString(), Text("m_ArenaPoint"));
		Assert.Equal(battle.Win ? 1 : 0, SingletonGO<UserAccount>.Instance.UserPvpInfo[0].winCnt);
		Assert.Equal(battle.Win ? 0 : 1, SingletonGO<UserAccount>.Instance.UserPvpInfo[0].failCnt);
		if (!battle.Win) return;

		// The won chest in the PvP menu's first slot: opened (its time starts), then taken for the gems its time left costs.
		HostRun.Send("LobbySceneController", "OnPvpMenuClick");
		Assert.True(HostRun.Within(() => HostRun.Shows("RewardBoxInfo1/BG") && Program.FindTarget("RewardBoxInfo1/BG").GetComponent<UISprite>().spriteName == "box_chest_on"), "no chest\n" + HostRun.Screen());
		int gems = player.Seed;
		HostRun.Send("RewardBoxInfo1", "OnClickBox");
		HostRun.Send("ui_rewardbox_popup(Clone)", "OnClickUnLock", "1");
		Assert.True(HostRun.Within(() => player.Chests[0].Opened != null && !HostRun.Shows("ui_rewardbox_popup(Clone)")), "the chest never opened");
		HostRun.Send("RewardBoxInfo1", "OnClickBox");
		HostRun.Send("ui_rewardbox_popup(Clone)", "OnClickUnLock", "1");
		Assert.True(HostRun.Within(() => HostRun.Shows("gameui_result_chest(Clone)")), "the chest's reward never showed\n" + HostRun.Screen());
		Assert.Empty(player.Chests);
		Assert.True(player.Seed < gems);
	}

	// The lobby socket's client closed while its receive is pending (leaving a game, logging out): the receive's
	// end comes on a pool thread, where an exception would end this process. That end has run (its callback marks
	// the last event a receive again) and this process goes on; the client stays closed.
	[Fact]
	public void TheLobbySocketLeftDuringAReceive_EndsItsConnectionOnly()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		UnityHelper.Network.SocketClient client = new UnityHelper.Network.SocketClient();
		client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		using (TcpClient server = listener.AcceptTcpClient())
		{
			Assert.True(client.Connected);
			client.Disconnect();
			Assert.True(SpinWait.SpinUntil(() => client.LastNetworkEventType == UnityHelper.Network.NetworkEventType.Receive, 5000), "the pending receive never ended");
			Thread.Sleep(300);
			Assert.False(client.Connected);
		}
		listener.Stop();
	}
}
