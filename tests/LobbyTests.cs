// Part lobby: the lobby's PvP button while its request waits and after a failed answer, which the game server's
// stand-in never gives: a new player in the lobby home through the host (HostRun), then the settings pointed at a
// test server of its own (tests/TestServer.cs) that holds its answer back, then refuses.
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using Xunit;

public class LobbyTests : EngineTest
{
	[Fact]
	public void PvpMenu_ClickedAgainWhileWaiting_AsksOnce_AndAFailedAnswerUnlocksTheLobbyToAskAgain()
	{
		LobbySceneController lobby = HostRun.ToLobby();
		using (var server = new TestServer())
		{
			server.Answer("/battle/pvpstartinfo", "{'result':'N','resCode':500,'resMessage':'busy'}");
			server.Hold();

			HostRun.Send("LobbySceneController", "OnPvpMenuClick");
			HostRun.Send("LobbySceneController", "OnPvpMenuClick"); // the button is blocked while the first request waits
			Assert.False(lobby.AllowBackKey);
			server.Release();
			Assert.True(HostRun.Within(() => lobby.AllowBackKey), "the failed answer never unlocked the lobby");

			Assert.Single(server.Paths, "/battle/pvpstartinfo");
			Assert.False(HostRun.Shows("panel(lobby_ui_pvp_menu)(Clone)"));
			Assert.False(UICamera.ignoreAllEvents);
			HostRun.Send("LobbySceneController", "OnPvpMenuClick");
			Assert.True(HostRun.Within(() => server.Paths.Count(p => p == "/battle/pvpstartinfo") == 2), "the lobby did not let the PvP menu be asked for again");
		}
	}
}
