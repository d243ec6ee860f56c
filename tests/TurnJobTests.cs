// The jobs after a PvP match, through the host as a player takes them (HostRun: the stand-in in this process, the
// host's scenes, the shipped tables): the match's replay file, picked in the PvP menu's file browser, and the same
// match from the menu's match history, played back on the board; the rematch asked on the result screen, which
// the stand-in's computer player accepts; and the hero and oopart selection before the hero challenge's turns.
using System.Linq;
using System.Reflection;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using Xunit;
using static HostRun;

public class TurnJobTests : EngineTest
{
	// A new player's match against the computer from the PvP menu, played by the game's auto button to its result.
	// The map's 30 rounds take some 10000 frames: the stand-in's room is held to its first two.
	static GameServer.Room MatchToItsResult()
	{
		HostRun.ToLobby();
		HostRun.Send("LobbySceneController", "OnPvpMenuClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("m_GameStartButton")), "the PvP menu never opened\n" + HostRun.Screen());
		HostRun.Send("m_GameStartButton", "OnClick");
		// The frames go at the engine's pace until the client is in the stand-in's room (its matching limit counts them).
		HostRun.Paced(() => UnityHelper.MonoSingleton<GameClient>.Instance.ReadyToGo);
		Assert.True(HostRun.Until(() => HostRun.Shows("ui_Auto"), 6000), "the match never began\n" + HostRun.Screen());
		GameServer.Room room = Room();
		lock (GameServer.Account.Gate) room.TurnLimit = 2;
		HostRun.Send("ui_Auto", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("(0)GameUI_PVPResult"), 6000), "no result\n" + HostRun.Screen());
		Assert.True(room.Ended);
		return room;
	}

	[Fact]
	public void AMatchsReplayFile_PickedFromThePvpMenu_PlaysItsPacketsOnTheBoard_ToItsResult()
	{
		GameServer.Room room = MatchToItsResult();
		HostRun.Frames(300);
		HostRun.Send("(0)GameUI_PVPResult", "onClickOKButton");
		HostRun.Frames(60);
		HostRun.Send("(0)GameUI_PVPResult", "onClickOKButton");
		Assert.True(HostRun.Until(HostRun.InLobby, 6000), "the lobby never came back\n" + HostRun.Screen());
		HostRun.Send("LobbySceneController", "OnPvpMenuClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("m_GameStartButton")), "the PvP menu never opened\n" + HostRun.Screen());

		// A picked file that is not a replay (not the client's cipher): the menu opens nothing.
		string wrong = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "turns-not-a-replay.replay");
		System.IO.File.WriteAllText(wrong, "not a replay");
		Crosstales.FB.FileBrowser.Picked = wrong;
		HostRun.Send("panel(lobby_ui_pvp_menu)(Clone)", "OnClickReplay");
		HostRun.Frames(30);
		Assert.False(HostRun.Shows("OkButton"), "a wrong file was offered\n" + HostRun.Screen());

		// The file the stand-in wrote for the match, picked in the file browser: the menu asks to play it.
		Crosstales.FB.FileBrowser.Picked = GameServer.Replays.File(room);
		HostRun.Send("panel(lobby_ui_pvp_menu)(Clone)", "OnClickReplay");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), "the replay was never offered\n" + HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");

		// The board plays the match's packets (no game socket) to its end: the result scene with the match's ranks (waited by
		// the clock: the game scene's bundles are read on other threads).
		Assert.True(HostRun.Within(() => HostRun.Shows("(0)GameUI_ReplayResult"), 180), "the replay never reached its end\n" + HostRun.Screen());
		Assert.True(UnityHelper.MonoSingleton<GameClient>.Instance.ReplayMode);
		// The result scene puts the player who watches first (Fx_GameResult), the other seat after.
		GameServer.Seat mine = room.Seats.First(s => !s.Computer), other = room.Seats.First(s => s.Computer);
		Assert.Equal(mine.Nickname, Text("ResultChar1/nickName"));
		Assert.Equal(other.Nickname, Text("ResultChar2/nickName"));

		// Its exit: the lobby again.
		Assert.True(HostRun.Until(() => HostRun.Shows("ResultExitButton"), 300), "no exit\n" + HostRun.Screen());
		HostRun.Send("ResultExitButton", "OnClick");
		Assert.True(HostRun.Until(HostRun.InLobby, 6000), "the lobby never came back\n" + HostRun.Screen());

		// The same match from the menu's match history (/battle/replay): its row's replay, downloaded from the
		// address /battle/replaydata gives, plays to its end too.
		HostRun.Send("LobbySceneController", "OnPvpMenuClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("m_GameStartButton")), "the PvP menu never opened\n" + HostRun.Screen());
		HostRun.Send("panel(lobby_ui_pvp_menu)(Clone)", "OnClickMatchHistory");
		Assert.True(HostRun.Within(() => HostRun.Shows("ReplayObj")), "no match in the history\n" + HostRun.Screen());
		HostRun.Send("ReplayObj", "OnClick");
		Assert.True(HostRun.Within(() => HostRun.Shows("OkButton")), "the replay was never offered\n" + HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");
		Assert.True(HostRun.Within(() => HostRun.Shows("(0)GameUI_ReplayResult"), 180), "the downloaded replay never reached its end\n" + HostRun.Screen());
		Assert.Equal(other.Nickname, Text("ResultChar2/nickName"));
	}

	[Fact]
	public void ARematchAskedOnTheResult_IsAcceptedByTheComputer_AndTheSameStageIsPlayedAgain()
	{
		GameServer.Room room = MatchToItsResult();
		HostRun.Frames(300);
		HostRun.Send("(0)GameUI_PVPResult", "OnClickRematch");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), "the rematch was never asked to confirm\n" + HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");

		// The lobby socket's check and request, the computer's acceptance, a new room of the same players on the
		// same stage, and the game scene again on it.
		Assert.True(HostRun.Until(() => Room() != room, 3000), "no new match\n" + HostRun.Screen());
		GameServer.Room again = Room();
		Assert.Equal(room.StageIdx, again.StageIdx);
		Assert.Equal(room.Seats.Select(s => s.UserId).OrderBy(id => id), again.Seats.Select(s => s.UserId).OrderBy(id => id));
		Assert.True(HostRun.Until(() => again.Playing && HostRun.Shows("ui_Auto"), 6000), "the new match never began\n" + HostRun.Screen());
	}

	// A selection screen's round is on (its round count set; before it, the cards show the basic hero).
	static bool Round<T>() where T : Component
	{
		T screen = Object.FindObjectOfType<T>();
		return screen != null && (int)typeof(T).GetField("groupCnt", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen) >= 0;
	}

	[Fact]
	public void TheHeroChallenge_AsksForAHeroAndAnOopart_ThePicksAreThePlayers_ThenItsTurnsBegin()
	{
		HostRun.ToLobby();
		GameServer.Account player = Assert.Single(GameServer.Account.All);
		HostRun.Send("LobbySceneController", "OnClickChallenge");
		Assert.True(HostRun.Until(() => HostRun.Shows("HeroChallenge(Clone)"), 1500), "no challenge\n" + HostRun.Screen());
		HostRun.Send("HeroChallenge(Clone)", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("ChallengeEnterButton"), 1500), "no entry\n" + HostRun.Screen());
		HostRun.Send("ChallengeEnterButton", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("ChallengeStartButton"), 1500), "no start\n" + HostRun.Screen());
		HostRun.Send("ChallengeStartButton", "OnClick");

		// The round of two heroes (the CharHero table's first two; the screen first shows the challenge's basic hero),
		// the second picked, the first tapped in the same moment: the mark stays on the second; then the ooparts' round,
		// the first picked and the second tapped at once.
		Assert.True(HostRun.Until(() => Round<GameUI_SelectHero>() && HostRun.Shows("HeroCard2"), 6000), "no hero to pick\n" + HostRun.Screen());
		GameServer.Room room = Room();
		Assert.Equal("CHALL_HERO", room.ChallengeType);
		int hero = (int)GameServer.Tables.Rows("CharHero")[1]["HeroIdx"];
		HostRun.Send("HeroCard2", "OnClick");
		HostRun.Send("HeroCard1", "OnClick");
		GameUI_SelectHero heroes = Object.FindObjectOfType<GameUI_SelectHero>();
		Assert.True(heroes.heroSelectList[1].spriteSelect.gameObject.activeSelf, "the picked hero is not marked");
		Assert.False(heroes.heroSelectList[0].spriteSelect.gameObject.activeSelf, "the other hero is marked");
		Assert.True(HostRun.Until(() => Round<GameUI_SelectOoparts>() && HostRun.Shows("OopartsCard1"), 1500), "no oopart to pick\n" + HostRun.Screen());
		int oopart = (int)GameServer.Tables.Rows("Ooparts")[0]["Idx"];
		HostRun.Send("OopartsCard1", "OnClick");
		HostRun.Send("OopartsCard2", "OnClick");

		// The picks are the player's, one each (the client keeps the hero as the challenge's), and the turns begin.
		System.Func<int, bool> sent = command => { lock (GameServer.Account.Gate) return room.Record.Any(p => p.Cmd == command); };
		Assert.True(HostRun.Until(() => sent(ResponsePacketDefine.SELECT_CHAR_SKILL_FINISH), 1500), "the selection never finished\n" + HostRun.Screen());
		Assert.True(HostRun.Until(() => HostRun.Shows("Btn_Dice/btnDice") || sent(H_SERVERPACKET.TSA_DICERESULT_S2AC), 3000), "the turns never began\n" + HostRun.Screen());
		GameServer.Seat seat = room.SeatOf(player.UserId);
		Assert.Equal(hero, (int)seat.State["Heros"][0]["Idx"]);
		Assert.Equal(oopart, (int)Assert.Single(seat.State["Oparts"])["Idx"]);
		Assert.Equal(hero, SingletonGO<UserAccount>.Instance.CurrentChallengeInfo.SelectHeroIndex);
	}

}
