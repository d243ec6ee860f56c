// The tests' way through the host, as a player takes it: the game server's stand-in started in this process
// (GameServer.Server on a free port, knowing no player yet) with the settings pointed at it, the host's scenes
// (Scenes.Register), the first scene loaded, and the player's input as the host reads it: frames, send, screen.
// ToLobby takes a new player from the title to the lobby home (the guest button, the terms, the registration
// and login, the server list, the patch's download agreed in its message box, the title's loading chain);
// LogIn takes a player whose account this data folder saved back to the lobby with the title's touch.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public static class HostRun
{
	/// <summary>The stand-in's address, forgetting the players of earlier tests; the settings point at it.</summary>
	public static string Server()
	{
		GameServer.Server.Start(0);
		GameServer.Account.Clear();
		string url = GameServer.Server.Url;
		dalmeTra.BlueMarbleM.Client.AppSettings.Instance.ConnectionAddress = url;
		return url;
	}

	/// <summary>The stand-in, the host's scenes and the first scene, run until the title shows its login buttons
	/// (a new player) or its touch to start (a saved account).</summary>
	public static void Title()
	{
		Server();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Assert.True(Until(() => Shows("DeviceLogin") || Shows("touchObject")), "the title never showed its login\n" + Screen());
	}

	/// <summary>N frames, each followed by a short sleep so that the stand-in's answers (its own threads) come in.</summary>
	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Player.QuitRequested; i++) { Player.RunFrames(1); Thread.Sleep(1); }
	}

	/// <summary>Frames until the condition holds (false when it never did within that many frames).</summary>
	public static bool Until(Func<bool> condition, int frames = 3000)
	{
		for (int i = 0; i < frames && !condition(); i++) { Player.RunFrames(1); Thread.Sleep(2); }
		return condition();
	}

	/// <summary>Frames until the condition holds or that many seconds have passed (false then), for what waits on another
	/// thread (the stand-in's answers, a bundle read on Task.Run): a loaded machine may run it late however many frames go by.</summary>
	public static bool Within(Func<bool> condition, int seconds = 30)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition() && clock.Elapsed.TotalSeconds < seconds) { Player.RunFrames(1); Thread.Sleep(2); }
		return condition();
	}

	/// <summary>Frames at the engine's own pace (a frame, then Player.FrameTime of the wall clock, as the host runs them) until the
	/// condition holds or that many seconds have passed (false then), for an answer that the stand-in gives after a wait of its own
	/// clock while the client counts its own limit for it in frames: the matching (the stand-in waits 1.5 to 2 seconds for another
	/// player; AppMGR's 30 seconds of matching are 900 frames, which Until's quick frames run through in about 2 seconds).</summary>
	public static bool Paced(Func<bool> condition, int seconds = 30)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition() && clock.Elapsed.TotalSeconds < seconds) { Player.RunFrames(1); Thread.Sleep(TimeSpan.FromSeconds(Player.FrameTime)); }
		return condition();
	}

	/// <summary>The host's `send OBJECT METHOD [ARG]` (a button's handler, as the scene's wiring would call it).</summary>
	public static void Send(string name, string method, string argument = null)
	{
		Assert.True(Program.Send(name, method, argument), "no active object named " + name + "\n" + Screen());
	}

	/// <summary>The host's `send`, then the frames a player takes before the next touch.</summary>
	public static void Do(string name, string method = "OnClick", string argument = null)
	{
		Send(name, method, argument);
		Frames(10);
	}

	/// <summary>Frames until the object of that name shows (it must).</summary>
	public static void Shown(string name, int frames = 3000)
	{
		Assert.True(Until(() => Shows(name), frames), name + " never showed\n" + Screen());
	}

	/// <summary>The host's `screen`.</summary>
	public static string Screen() { return Program.Screen(); }

	/// <summary>The host's `send` name (NAME#N: the N-th of a list's rows) shown on screen.</summary>
	public static bool Shows(string name)
	{
		GameObject go = Program.FindTarget(name);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>The text of the label of that name (there must be one).</summary>
	public static string Text(string name)
	{
		GameObject go = Program.FindTarget(name);
		Assert.True(go != null, "no " + name + "\n" + Screen());
		return go.GetComponent<UILabel>().text;
	}

	public static bool Idle() { return SingletonGO<NetworkMGR>.Instance.IsStateIdle; }

	/// <summary>The stand-in's room of this test's player (the last one it played in).</summary>
	public static GameServer.Room Room()
	{
		lock (GameServer.Account.Gate) return GameServer.Room.All.LastOrDefault(r => r.Seats.Any(s => !s.Computer && GameServer.Account.All.Contains(s.Player)));
	}

	/// <summary>True once the lobby home is up and its first requests are answered.</summary>
	public static bool InLobby()
	{
		return LobbySceneController.Instance != null && LobbySceneController.Instance.IsInitialized && Idle();
	}

	/// <summary>A new player from the title to its character choice: the guest button, the terms agreed, the patch's
	/// download agreed (its message box's ok).</summary>
	public static void ToCharacterChoice()
	{
		Title();
		Send("DeviceLogin", "OnLogin");
		Assert.True(Until(() => Shows("policy")), "the terms never opened\n" + Screen());
		Send("policy", "OnClickStart");
		Assert.True(Until(() => Shows("OkButton")), "the patch never asked to download\n" + Screen());
		Send("OkButton", "OnClick");
		Assert.True(Within(() => Shows("DecisionButton"), 60), "the character choice never opened\n" + Screen());
	}

	/// <summary>A new player from the title to the lobby home.</summary>
	public static LobbySceneController ToLobby()
	{
		ToCharacterChoice();
		// A new player chooses its character (the first one, selected as the choice opens) and agrees in the
		// message box; the in-game tutorial opens, which the player skips (its skip popup's yes): the lobby.
		Send("DecisionButton", "OnClick");
		Assert.True(Until(() => Shows("OkButton")), "the choice was never asked to confirm\n" + Screen());
		Send("OkButton", "OnClick");
		Assert.True(Until(() => Shows("SkipButton"), 3000), "the in-game tutorial never opened\n" + Screen());
		Send("SkipButton", "OnClick");
		Send("SkipYesButton", "OnClick");
		Assert.True(Until(InLobby, 6000), "the lobby never opened\n" + Screen());
		CloseOpenedModes();
		return LobbySceneController.Instance;
	}

	/// <summary>The lobby's first visit opens the modes the player's PvP games allow (friends, story, challenge),
	/// each shown on a card: closes them (their close button), back to the lobby home.</summary>
	public static void CloseOpenedModes()
	{
		Until(() => TutorialManager.Instance.TutorialPopup.Count > 0 && Idle(), 150);
		while (Shows("CloseButton")) { Send("CloseButton", "OnClick"); Frames(5); }
		Assert.True(Until(InLobby), "the lobby never came back\n" + Screen());
	}

	/// <summary>The player whose account this data folder saved, back from the title to the lobby home with the
	/// title's touch to start (the application restarted: a new player on the same data).</summary>
	public static LobbySceneController LogIn()
	{
		Player.Reset();
		EngineTest.AllowSingletons();
		dalmeTra.BlueMarbleM.Client.AppSettings.Instance.ConnectionAddress = GameServer.Server.Url;
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);
		Assert.True(Until(() => Shows("touchObject")), "the title never offered its touch to start\n" + Screen());
		Send("touchObject", "OnClick");
		// A player whose first lobby's tutorial (TUTORIALMAP) is not done, of the first persona, is taken back
		// into the in-game tutorial (MainUI_Title): it skips it again.
		Assert.True(Until(() => InLobby() || Shows("SkipButton"), 6000), "the lobby never opened\n" + Screen());
		if (Shows("SkipButton"))
		{
			Send("SkipButton", "OnClick");
			Send("SkipYesButton", "OnClick");
		}
		Assert.True(Until(InLobby, 6000), "the lobby never opened\n" + Screen());
		return LobbySceneController.Instance;
	}
}
