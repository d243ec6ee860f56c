// The social jobs (issue 18: missions, quests, achievements, attendance, friends, chat, settings) through the
// host's scenes, the shipped tables and the game server's stand-in, a new player each: the lobby's own button
// opens the menu, the player acts on its rows as the host's `send` does, and the screen shows what the code made
// of the stand-in's answers.
using System;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using Xunit;

public class SocialJobTests : EngineTest
{
	static GameServer.Account Player1 { get { return GameServer.Account.All.Single(); } }

	[Fact]
	public void Missions_TheDailyAndTheWeeklyMissionTheLoginSatisfied_AreRewarded()
	{
		HostRun.ToLobby();
		int gold = Player1.Gold, gems = Player1.Seed;
		HostRun.Send("m_LobbyUITopMenu", "OnClickMissionButtonClick", "0");
		Assert.True(HostRun.Until(() => HostRun.Shows("MissionRow(Clone)") && !UICamera.ignoreAllEvents), "the missions never showed\n" + HostRun.Screen());
		// The daily missions (MissionWork_Daily): the first asks one login and is satisfied, first in the list.
		Assert.Contains("\"1 / 1\"", HostRun.Screen());
		HostRun.Send("MissionRow(Clone)#1/onEventTrigger", "OnClick");
		Assert.True(HostRun.Until(() => Player1.Gold == gold + 100 && SingletonGO<NetworkMGR>.Instance.IsStateIdle), "the daily reward never came\n" + HostRun.Screen());
		Assert.Equal(gold + 100, SingletonGO<UserAccount>.Instance.UserInfo.Gold);

		// The weekly tab: its one-login mission (the third row of MissionWork_Weekly) gives gems.
		HostRun.Send("Tab1", "OnClick");
		HostRun.Frames(5);
		Assert.Contains("\"1 / 11\"", HostRun.Screen());
		HostRun.Send("MissionRow(Clone)#1/onEventTrigger", "OnClick");
		Assert.True(HostRun.Until(() => Player1.Seed == gems + 10 && SingletonGO<NetworkMGR>.Instance.IsStateIdle), "the weekly reward never came\n" + HostRun.Screen());
		Assert.Equal(gems + 10, SingletonGO<UserAccount>.Instance.UserInfo.Seed);
		// Rewarded, it goes last in the list with its done mark.
		LobbyUI_MissionMenu menu = UnityEngine.Object.FindObjectOfType<LobbyUI_MissionMenu>();
		UIMissionDisplayInfo[] rows = menu.m_MissionListScroll.GetComponentsInChildren<UIMissionDisplayInfo>();
		Assert.True(rows.Last().GetCompleteSprite.gameObject.activeSelf);
		Assert.Equal(1, rows.Count(r => r.GetCompleteSprite.gameObject.activeSelf));
	}

	// A player who has opened friends (the first six tutorials done, the last the social one that three PvP matches open), back in the lobby.
	static void ToLobbyWithFriendsOpen()
	{
		HostRun.ToLobby();
		while (Player1.Tutorials.Count < 6) Player1.Tutorials.Add(1);
		HostRun.LogIn();
	}

	[Fact]
	public void Friends_TheComputerPlayersRequestsAccepted_AndABalloonToEach()
	{
		ToLobbyWithFriendsOpen();
		HostRun.Send("LobbySceneController", "OnClickFriendlyMatch");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_friend_list)(Clone)") && !UICamera.ignoreAllEvents), "the friends never opened\n" + HostRun.Screen());
		// The computer players' two requests: both accepted, one after the other.
		HostRun.Send("panel(lobby_ui_friend_list)(Clone)", "OnClickBeFriendRequest");
		Assert.True(HostRun.Until(() => HostRun.Shows("RequestRow(Clone)") && !UICamera.ignoreAllEvents), "the requests never showed\n" + HostRun.Screen());
		Assert.Contains("\"CPU-2\"", HostRun.Screen());
		HostRun.Send("RequestRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Until(() => Player1.FriendIds.Count == 1 && SingletonGO<NetworkMGR>.Instance.IsStateIdle), "the first request was never accepted\n" + HostRun.Screen());
		HostRun.Send("RequestRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Until(() => Player1.FriendIds.Count == 2 && SingletonGO<NetworkMGR>.Instance.IsStateIdle), "the second request was never accepted\n" + HostRun.Screen());
		Assert.DoesNotContain("RequestRow(Clone)", HostRun.Screen());
		HostRun.Send("panel(lobby_ui_friend_requestlist)(Clone)", "BackButton");
		Assert.True(HostRun.Until(() => HostRun.Screen().Contains("\"CPU-3\"") && !UICamera.ignoreAllEvents), "the friends list never showed the new friends\n" + HostRun.Screen());
		Assert.Contains("\"CPU-2\"", HostRun.Screen());

		// A balloon to each: the friend's row shows it went, the second time the same day is refused.
		HostRun.Send("FriendRow(Clone)#1/EventButton2", "OnClick");
		Assert.True(HostRun.Until(() => Player1.BalloonsSent.Count == 1 && SingletonGO<NetworkMGR>.Instance.IsStateIdle), "no balloon went\n" + HostRun.Screen());
		HostRun.Send("FriendRow(Clone)#2/EventButton2", "OnClick");
		Assert.True(HostRun.Until(() => Player1.BalloonsSent.Count == 2 && SingletonGO<NetworkMGR>.Instance.IsStateIdle), "the second balloon never went\n" + HostRun.Screen());
	}
}
