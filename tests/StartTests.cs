// The start through the host's scenes and the game server's stand-in: a new player from the title
// to the lobby home, the same data folder logging in again without the terms, and a closed port's message box.
using System;
using System.Net;
using System.Net.Sockets;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	public override void Dispose()
	{
		GameServer.Account.StateFile = null;
		base.Dispose();
	}

	[Fact]
	public void ANewPlayerReachesTheLobby_AndTheSavedAccountLogsInAgainWithoutTheTerms()
	{
		// The stand-in keeps its players in the data folder, as the host starts it.
		GameServer.Account.StateFile = System.IO.Path.Combine(Player.DataFolder, "game-server-stand-in.json");
		// The first start reads the asset bundles' manifest shipped in StreamingAssets, later the patch's: none fails.
		string failed = null;
		Player.LogReceived += (message, stack, type) => { if (message.Contains("Asset is not loaded yet")) failed = failed ?? message; };
		HostRun.ToLobby();
		Assert.True(failed == null, failed);

		GameServer.Account player = Assert.Single(GameServer.Account.All);
		UserInfo info = SingletonGO<UserAccount>.Instance.UserInfo;
		Assert.Equal(player.UserId, info.UserId);
		Assert.Equal(player.NickName, info.NickName);
		Assert.Equal(player.Gold, info.Gold);
		Assert.True(info.Gold > 0);
		string screen = HostRun.Screen();
		Assert.Contains("\"" + player.NickName + "\"", screen);

		// The next run: the stand-in restarts from its file, the player from its data folder.
		GameServer.Account.Clear();
		GameServer.Account.Load();
		HostRun.LogIn();

		GameServer.Account again = Assert.Single(GameServer.Account.All);
		Assert.Equal(player.UserId, again.UserId);
		Assert.Equal(player.UserId, SingletonGO<UserAccount>.Instance.UserInfo.UserId);
		Assert.Equal(2, again.LoginCount);
		Assert.Contains("\"" + player.NickName + "\"", HostRun.Screen());
	}

	[Fact]
	public void AClosedPortGivesTheMessageBox_WhoseButtonCloses()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		AppSettings.Instance.ConnectionAddress = "http://127.0.0.1:" + port;
		Assert.True(HostRun.Until(() => HostRun.Shows("DeviceLogin")), HostRun.Screen());

		HostRun.Send("DeviceLogin", "OnLogin");

		// The login fails, so the terms open; they ask for the server list, whose failure the message box tells
		// with its ok button (which asks again).
		Assert.True(HostRun.Until(() => HostRun.Shows("UI_CommonPopup_out") && HostRun.Shows("OkButton")), HostRun.Screen());
		Assert.True(HostRun.Shows("policy"));
		GameObject box = GameObject.Find("UI_CommonPopup_out");
		HostRun.Send("OkButton", "OnClick");
		Assert.True(HostRun.Until(() => box == null, 30), HostRun.Screen());
	}
}
