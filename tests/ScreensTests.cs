// Part screens: the back key as BackButtonManager reads it over a screen of the lobby (a new player's, through the
// host: HostRun), ignored while a request waits for its answer (held back by a test server of its own,
// tests/TestServer.cs, as the game server's stand-in never does) or while a toast shows.
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using Xunit;

public class ScreensTests : EngineTest
{
	static ViewController Top { get { return SingletonGO<ViewControllerMGR>.Instance.GetTopViewController(); } }

	static void Back()
	{
		Player.ReleaseKey(KeyCode.Escape);
		Player.RunFrames(1);
	}

	[Fact]
	public void BackKey_IsIgnoredWhileARequestIsInFlightOrAToastShows()
	{
		HostRun.ToLobby();
		HostRun.Send("m_LobbyUITopMenu", "OnClickEventList");
		Assert.True(HostRun.Until(() => HostRun.Shows("EventRow(Clone)") && HostRun.Idle()), "the events never showed\n" + HostRun.Screen());
		// The tutorial quests' popup, which the lobby shows once a screen has been over it, takes the back key first.
		if (HostRun.Until(() => HostRun.Shows("ui_tutorial_out_quest(Clone)"), 30)) HostRun.Send("ui_tutorial_out_quest(Clone)", "BackButton");
		Assert.True(HostRun.Until(() => ViewControllerMGR.TutorialViewController == null), "the tutorial quests' popup never closed\n" + HostRun.Screen());
		ViewController screen = Assert.IsType<LobbyUI_EventList>(Top); // its back key closes it at once

		using (var server = new TestServer())
		{
			server.Hold();
			bool answered = false;
			WebRequest.IsPlay(r => answered = true);
			Back();
			Assert.Same(screen, Top); // a request is in flight
			server.Release();
			Assert.True(HostRun.Within(() => answered));
		}

		SingletonGO<ViewControllerMGR>.Instance.ShowToast("busy");
		Back();
		Assert.Same(screen, Top); // a toast shows

		Assert.True(HostRun.Until(() => ViewControllerMGR.ToastViewController == null, 120));
		Back();
		Assert.NotSame(screen, Top);
	}
}
