// The social jobs (missions, quests, achievements, attendance, friends, chat, settings) through the
// host's scenes, the shipped tables and the game server's stand-in, a new player each: the lobby's own button
// opens the menu, the player acts on its rows as the host's `send` does, and the screen shows what the code made
// of the stand-in's answers.
using System;
using System.Linq;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using Xunit;
using static HostRun;

public class SocialJobTests : EngineTest
{
	static GameServer.Account Player1 { get { return GameServer.Account.All.Single(); } }

	// A new player in the lobby home, the day's attendance screen (which the lobby opens on the day's first
	// entry) and the tutorial quests' popup closed.
	static void ToLobby()
	{
		HostRun.ToLobby();
		CloseAttendance();
		// The tutorial quests' popup, which the lobby shows once another screen has been over it.
		if (HostRun.Until(() => HostRun.Shows("ui_tutorial_out_quest(Clone)"), 30))
		{
			HostRun.Send("ui_tutorial_out_quest(Clone)", "BackButton");
			Assert.True(HostRun.Until(() => !HostRun.Shows("ui_tutorial_out_quest(Clone)")), "the tutorial quests' popup never closed\n" + HostRun.Screen());
		}
	}

	// A new player in the lobby home, for whom the lobby's first visit opened friends: its alerts, with no
	// screen over the lobby, asked the stand-in to mark the social tutorial (6) done, and story's and
	// challenge's at once, and showed the opened modes' cards (HostRun.ToLobby closes them). Each answer carries
	// the whole tutorials' list and the client keeps the last it reads, so an answer made before friends' mark
	// may unmark it on the client while the stand-in keeps it: friends then stay locked until the lobby is
	// entered again, and the player logs in again. Then the friends' button pressed and the list shown.
	static void ToFriends()
	{
		ToLobby();
		if (!HostRun.Until(() => SingletonGO<UserAccount>.Instance.GetTutorial(6) == 1, 100))
		{
			Assert.Equal(1, Player1.Tutorials[5]);
			HostRun.LogIn();
			HostRun.Frames(10);
			Assert.Equal(1, SingletonGO<UserAccount>.Instance.GetTutorial(6));
		}
		HostRun.Send("LobbySceneController", "OnClickFriendlyMatch");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_friend_list)(Clone)") && !UICamera.ignoreAllEvents), "the friends never opened\n" + HostRun.Screen());
	}

	static void CloseAttendance()
	{
		if (!HostRun.Until(() => HostRun.Shows("panel(lobby_ui_attence)(Clone)"), 100)) return;
		HostRun.Send("panel(lobby_ui_attence)(Clone)", "OnClickPopupClose");
		Assert.True(HostRun.Until(() => !HostRun.Shows("panel(lobby_ui_attence)(Clone)")), "the attendance never closed\n" + HostRun.Screen());
	}

	[Fact]
	public void Missions_TheDailyAndTheWeeklyMissionTheLoginSatisfied_AreRewarded()
	{
		ToLobby();
		int gold = Player1.Gold, gems = Player1.Seed;
		HostRun.Send("m_LobbyUITopMenu", "OnClickMissionButtonClick", "0");
		Assert.True(HostRun.Until(() => HostRun.Shows("MissionRow(Clone)") && !UICamera.ignoreAllEvents), "the missions never showed\n" + HostRun.Screen());
		// The daily missions (MissionWork_Daily): the first asks one login and is satisfied, first in the list.
		Assert.Contains("\"1 / 1\"", HostRun.Screen());
		HostRun.Send("MissionRow(Clone)#1/onEventTrigger", "OnClick");
		Assert.True(HostRun.Until(() => Player1.Gold == gold + 100 && Idle()), "the daily reward never came\n" + HostRun.Screen());
		Assert.Equal(gold + 100, SingletonGO<UserAccount>.Instance.UserInfo.Gold);

		// The weekly tab: its one-login mission (the third row of MissionWork_Weekly) gives gems.
		HostRun.Send("Tab1", "OnClick");
		HostRun.Frames(5);
		Assert.Contains("\"1 / 11\"", HostRun.Screen());
		HostRun.Send("MissionRow(Clone)#1/onEventTrigger", "OnClick");
		Assert.True(HostRun.Until(() => Player1.Seed == gems + 10 && Idle()), "the weekly reward never came\n" + HostRun.Screen());
		Assert.Equal(gems + 10, SingletonGO<UserAccount>.Instance.UserInfo.Seed);
		// Rewarded, it goes last in the list with its done mark.
		LobbyUI_MissionMenu menu = UnityEngine.Object.FindObjectOfType<LobbyUI_MissionMenu>();
		UIMissionDisplayInfo[] rows = menu.m_MissionListScroll.GetComponentsInChildren<UIMissionDisplayInfo>();
		Assert.True(rows.Last().GetCompleteSprite.gameObject.activeSelf);
		Assert.Equal(1, rows.Count(r => r.GetCompleteSprite.gameObject.activeSelf));
	}

	[Fact]
	public void Quests_ThreeQuestsFillTheTicket_ItsChestGivesTheRewardChestRows()
	{
		ToLobby();
		int gold = Player1.Gold, gems = Player1.Seed, balloons = Player1.Clover;
		HostRun.Send("m_LobbyUITopMenu", "OnClickQuestButtonClick", "0");
		Assert.True(HostRun.Until(() => HostRun.Shows("QuestRow(Clone)") && !UICamera.ignoreAllEvents), "the quests never showed\n" + HostRun.Screen());
		// The chest before its points: the menu sends nothing.
		HostRun.Send("panel(lobby_ui_quest)(Clone)", "OnClickQTReward");
		HostRun.Frames(10);
		Assert.False(UICamera.ignoreAllEvents);
		Assert.Contains("QTicketCurrentLabel  \"0/30\"", HostRun.Screen());
		// The first slot's one-login quest, then the second and the third slot changed to the DailyQuest table's
		// other one-login quests (4, 5) and theirs: 10 quest points each.
		for (int slot = 1; slot <= 3; slot++)
		{
			if (slot > 1)
			{
				HostRun.Send("QuestRow(Clone)#" + slot + "/FXCollaboObj", "OnClick");
				Assert.True(HostRun.Until(() => HostRun.Shows("ui_refreashquestpopup(Clone)")), "the change was never asked\n" + HostRun.Screen());
				HostRun.Send("ui_refreashquestpopup(Clone)", "OnClickConfirm");
				Assert.True(HostRun.Until(() => Player1.QuestSlots()[slot - 1].QuestIdx == slot + 2 && !UICamera.ignoreAllEvents), "the slot was never changed\n" + HostRun.Screen());
			}
			HostRun.Send("QuestRow(Clone)#" + slot + "/ButtonSprite", "OnClick");
			Assert.True(HostRun.Until(() => Player1.QuestPoints == slot * 10 && HostRun.Shows("m_EventTrigger") && !UICamera.ignoreAllEvents), "no reward came\n" + HostRun.Screen());
			HostRun.Send("m_EventTrigger", "OnClick");
			Assert.True(HostRun.Until(() => !HostRun.Shows("m_EventTrigger") && !UICamera.ignoreAllEvents), "the reward never closed\n" + HostRun.Screen());
		}
		Assert.True(HostRun.Until(() => HostRun.Screen().Contains("QTicketCurrentLabel  \"30/30\"") || HostRun.Shows("QTicketGetObj")), "the ticket never filled\n" + HostRun.Screen());
		// The full chest opened: its points spent, the RewardChest rows of its index (1,000 gold, 10 gems) given;
		// the player's taps reveal them, then the reward screen shows them.
		HostRun.Send("panel(lobby_ui_quest)(Clone)", "OnClickQTReward");
		Assert.True(HostRun.Until(() => HostRun.Shows("gameui_result_chest(Clone)") && !UICamera.ignoreAllEvents), "the chest never opened\n" + HostRun.Screen());
		Assert.Equal(0, Player1.QuestPoints);
		Assert.Equal(gold + 100 + 1000, Player1.Gold);
		Assert.Equal(gems + 5 + 10, Player1.Seed);
		Assert.Equal(balloons + 1, Player1.Clover);
		Assert.Contains("QTicketCurrentLabel  \"0/30\"", HostRun.Screen());
		HostRun.Frames(10);
		HostRun.Send("gameui_result_chest(Clone)", "OnRewardComfirmClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_shop_gacha)(Clone)")), "the chest's rewards never showed\n" + HostRun.Screen());
		Assert.Contains("\"x 1000\"", HostRun.Screen());
		Assert.Equal(gold + 1100, SingletonGO<UserAccount>.Instance.UserInfo.Gold);
	}

	[Fact]
	public void Missions_TheDailyTabsBonus_WaitsForAllItsMissions_ThenIsTakenOnce()
	{
		// Three logins today satisfy the three daily missions (one, two and three logins).
		ToLobby();
		HostRun.LogIn();
		HostRun.LogIn();
		int gems = Player1.Seed;
		HostRun.Send("m_LobbyUITopMenu", "OnClickMissionButtonClick", "0");
		Assert.True(HostRun.Until(() => HostRun.Shows("MissionRow(Clone)") && !UICamera.ignoreAllEvents), "the missions never showed\n" + HostRun.Screen());
		LobbyUI_MissionMenu menu = UnityEngine.Object.FindObjectOfType<LobbyUI_MissionMenu>();
		// The bonus before its missions are rewarded: its button takes no click, nothing is sent.
		HostRun.Send("m_AddRewardCollider", "OnClick");
		HostRun.Frames(10);
		Assert.Empty(Player1.MissionBonuses);
		for (int i = 1; i <= 3; i++)
		{
			HostRun.Send("MissionRow(Clone)#1/onEventTrigger", "OnClick");
			Assert.True(HostRun.Until(() => Player1.MissionsRewarded.Count == i && HostRun.Shows("m_EventTrigger") && Idle()), "mission " + i + " was never rewarded\n" + HostRun.Screen());
			HostRun.Send("m_EventTrigger", "OnClick");
			Assert.True(HostRun.Until(() => !HostRun.Shows("m_EventTrigger")), "the reward never closed\n" + HostRun.Screen());
		}
		// All three rewarded: the gauge is full and the bonus waits; taken, it gives the gems and shows as received.
		Assert.True(menu.m_AddRewardCollider.enabled);
		HostRun.Send("m_AddRewardCollider", "OnClick");
		Assert.True(HostRun.Until(() => Player1.MissionBonuses.Count == 1 && HostRun.Shows("m_EventTrigger") && Idle()), "the bonus never came\n" + HostRun.Screen());
		Assert.Equal(gems + GameServer.Account.MissionBonusGems, Player1.Seed);
		Assert.False(menu.m_AddRewardCollider.enabled);
		Assert.True(menu.m_AddRewardGetSprite.gameObject.activeSelf);
		HostRun.Send("m_EventTrigger", "OnClick");
		HostRun.Send("m_AddRewardCollider", "OnClick");
		HostRun.Frames(10);
		Assert.Single(Player1.MissionBonuses);
	}

	[Fact]
	public void NextQuest_EachTutorialQuestsRewardNamesTheQuestAfterIt_ItsNextClosesIt()
	{
		ToLobby();
		HostRun.Send("m_LobbyUITopMenu", "OnClickTutorialQuest");
		Assert.True(HostRun.Until(() => HostRun.Shows("TutorialQuestRow(Clone)") && !UICamera.ignoreAllEvents), "the tutorial quests never showed\n" + HostRun.Screen());
		// The character choice achieved the first tutorial quests; the first's and the second's rewards taken in the
		// list, each opens the screen naming the quest after it (Tutorial_Quest's AfterTutorialIdx) under its reward.
		for (int quest = 1; quest <= 2; quest++)
		{
			HostRun.Send("TutorialQuestRow(Clone)#" + quest + "/ButtonSprite", "OnClick");
			Assert.True(HostRun.Until(() => HostRun.Shows("m_EventTrigger") && !UICamera.ignoreAllEvents), "no reward came\n" + HostRun.Screen());
			LobbyUI_NextQuest next = UnityEngine.Object.FindObjectOfType<LobbyUI_NextQuest>();
			Assert.NotNull(next);
			Assert.Equal(quest + 1, (int)typeof(LobbyUI_NextQuest).GetField("nextidx", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(next));
			Assert.True(HostRun.Until(() =>
			{
				if (HostRun.Shows("m_EventTrigger")) HostRun.Send("m_EventTrigger", "OnClick");
				return !HostRun.Shows("panel(lobby_ui_shop_gacha)(Clone)");
			}, 600), "the reward never closed\n" + HostRun.Screen());
			// Its one page read, the next quest's tutorial follows (not -1): the screen just closes.
			Assert.True(HostRun.Shows("panel(lobby_ui_nexttutorialquest)(Clone)"));
			HostRun.Send("panel(lobby_ui_nexttutorialquest)(Clone)", "OnClickNext");
			Assert.True(HostRun.Until(() => !HostRun.Shows("panel(lobby_ui_nexttutorialquest)(Clone)")), "the next quest's screen never closed\n" + HostRun.Screen());
			Assert.True(HostRun.Shows("panel(lobby_ui_quest_tutorial)(Clone)"));
		}
	}

	[Fact]
	public void Friends_TheComputerPlayersRequestsAccepted_ABalloonToEach_AndAComputerFriendsProfileOpens()
	{
		ToFriends();
		// The computer players' two requests: both accepted, one after the other.
		HostRun.Send("panel(lobby_ui_friend_list)(Clone)", "OnClickBeFriendRequest");
		Assert.True(HostRun.Until(() => HostRun.Shows("RequestRow(Clone)") && !UICamera.ignoreAllEvents), "the requests never showed\n" + HostRun.Screen());
		Assert.Contains("\"CPU-2\"", HostRun.Screen());
		HostRun.Send("RequestRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Until(() => Player1.FriendIds.Count == 1 && Idle()), "the first request was never accepted\n" + HostRun.Screen());
		HostRun.Send("RequestRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Until(() => Player1.FriendIds.Count == 2 && Idle()), "the second request was never accepted\n" + HostRun.Screen());
		Assert.DoesNotContain("RequestRow(Clone)", HostRun.Screen());
		HostRun.Send("panel(lobby_ui_friend_requestlist)(Clone)", "BackButton");
		Assert.True(HostRun.Until(() => HostRun.Screen().Contains("\"CPU-3\"") && !UICamera.ignoreAllEvents), "the friends list never showed the new friends\n" + HostRun.Screen());
		Assert.Contains("\"CPU-2\"", HostRun.Screen());

		// A balloon to each: the friend's row shows it went, the second time the same day is refused.
		HostRun.Send("FriendRow(Clone)#1/EventButton2", "OnClick");
		Assert.True(HostRun.Until(() => Player1.BalloonsSent.Count == 1 && Idle()), "no balloon went\n" + HostRun.Screen());
		HostRun.Send("FriendRow(Clone)#2/EventButton2", "OnClick");
		Assert.True(HostRun.Until(() => Player1.BalloonsSent.Count == 2 && Idle()), "the second balloon never went\n" + HostRun.Screen());

		// A computer friend's profile: its name and its points, and the card its seat plays in its deck.
		HostRun.Send("FriendRow(Clone)#2/EventButton3", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_friend_info)(Clone)") && Idle()), "the profile never opened\n" + HostRun.Screen());
		LobbyUI_PlayerDeckInfo profile = UnityEngine.Object.FindObjectOfType<LobbyUI_PlayerDeckInfo>();
		GameServer.Computer computer = GameServer.Battles.Computers.Single(c => c.Nickname == profile.NickName.text);
		Assert.Equal(computer.BattlePoint.ToString(), profile.m_ArenaInfo.ArenaScore.text);
		int grade = (int)GameServer.Tables.Row("CharCard", "CardIdx", GameServer.Rooms.SeatOf(computer, null).CharIdx)["Grade"];
		Assert.Equal("grade_" + SingletonGO<TableMGR>.Instance.CharacterGradeConverter(grade).ToLower(), profile.m_CharacterInfo.Grade.spriteName);
	}

	[Fact]
	public void Friends_ARequestDenied_TheFirstComputerPlayerFoundAndAsked_AFriendDeleted()
	{
		ToFriends();
		// One request accepted, the other denied: one friend.
		HostRun.Send("panel(lobby_ui_friend_list)(Clone)", "OnClickBeFriendRequest");
		Assert.True(HostRun.Until(() => HostRun.Shows("RequestRow(Clone)") && !UICamera.ignoreAllEvents), "the requests never showed\n" + HostRun.Screen());
		HostRun.Send("RequestRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Until(() => Player1.FriendIds.Count == 1 && Idle()), "the request was never accepted\n" + HostRun.Screen());
		HostRun.Send("RequestRow(Clone)#1/EventButton2", "OnClick");
		Assert.True(HostRun.Until(() => Player1.RequestsGot().Count == 0 && Idle()), "the request was never denied\n" + HostRun.Screen());
		Assert.Single(Player1.FriendIds);
		Assert.DoesNotContain("RequestRow(Clone)", HostRun.Screen());
		HostRun.Send("panel(lobby_ui_friend_requestlist)(Clone)", "BackButton");
		Assert.True(HostRun.Until(() => HostRun.Shows("FriendRow(Clone)") && !UICamera.ignoreAllEvents), "the friends list never came back\n" + HostRun.Screen());

		// The management: a name no one has finds no one; the first computer player's name finds it, and it is asked.
		HostRun.Send("panel(lobby_ui_friend_list)(Clone)", "OnClickManageFriends");
		Assert.True(HostRun.Until(() => HostRun.Shows("ManageRow(Clone)") && Idle()), "the management never opened\n" + HostRun.Screen());
		HostRun.Send("m_Input", "Insert", "nobody");
		HostRun.Send("panel(lobby_ui_friend_manage)(Clone)", "OnClickFriendSearch");
		Assert.True(HostRun.Until(() => !HostRun.Shows("RecommendRow(Clone)") && Idle()), "a name no one has found someone\n" + HostRun.Screen());
		HostRun.Send("panel(lobby_ui_friend_manage)(Clone)", "OnClickSearchCancel");
		HostRun.Send("m_Input", "Insert", "CPU-1");
		HostRun.Send("panel(lobby_ui_friend_manage)(Clone)", "OnClickFriendSearch");
		Assert.True(HostRun.Until(() => HostRun.Shows("RecommendRow(Clone)") && Idle()), "the search found no one\n" + HostRun.Screen());
		Assert.Contains("\"CPU-1\"", HostRun.Screen());
		HostRun.Send("RecommendRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Until(() => Player1.FriendRequestsSent.Count == 1 && Idle()), "the request never went\n" + HostRun.Screen());
		Assert.False(HostRun.Shows("RecommendRow(Clone)"));

		// The friend deleted, once the message box is answered.
		HostRun.Send("ManageRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("OkButton")), "the delete was never asked\n" + HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");
		Assert.True(HostRun.Until(() => Player1.FriendIds.Count == 0 && Idle()), "the friend was never deleted\n" + HostRun.Screen());
		Assert.False(HostRun.Shows("ManageRow(Clone)"));
	}

	// A search shows its finds in place of the recommendations (a new player's: CPU-1, whom no one asked); cancelled, it
	// shows the recommendations again.
	[Fact]
	public void Friends_ASearchCancelled_TheRecommendationsShowAgain()
	{
		ToFriends();
		HostRun.Send("panel(lobby_ui_friend_list)(Clone)", "OnClickManageFriends");
		Assert.True(HostRun.Until(() => HostRun.Shows("RecommendRow(Clone)") && Idle()), "no one was recommended\n" + HostRun.Screen());
		HostRun.Send("m_Input", "Insert", "nobody");
		HostRun.Send("panel(lobby_ui_friend_manage)(Clone)", "OnClickFriendSearch");
		Assert.True(HostRun.Until(() => !HostRun.Shows("RecommendRow(Clone)") && Idle()), "a name no one has found someone\n" + HostRun.Screen());
		HostRun.Send("panel(lobby_ui_friend_manage)(Clone)", "OnClickSearchCancel");
		Assert.True(HostRun.Until(() => HostRun.Shows("RecommendRow(Clone)")), "the recommendations never came back\n" + HostRun.Screen());
		Assert.Contains("\"CPU-1\"", HostRun.Screen());
	}

	// The friendly match: CPU-2's request accepted, CPU-2 invited from its row of the friends list. The
	// room opens with both players (the computer ready at once) and the day's friendly matches left; the master's
	// start plays the match on the board (held to its first two rounds) to the friendly result, whose count of
	// rewarded matches left is one less; back in the lobby the stand-in counts the match.
	[Fact]
	public void FriendlyMatch_CPU2InvitedFromTheFriendsList_ItsGameIsPlayedToTheResult_AndCounted()
	{
		ToFriends();
		HostRun.Send("panel(lobby_ui_friend_list)(Clone)", "OnClickBeFriendRequest");
		Assert.True(HostRun.Within(() => HostRun.Shows("RequestRow(Clone)") && !UICamera.ignoreAllEvents), "the requests never showed\n" + HostRun.Screen());
		HostRun.Send("RequestRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Within(() => Player1.FriendIds.Count == 1 && Idle()), "the request was never accepted\n" + HostRun.Screen());
		HostRun.Send("panel(lobby_ui_friend_requestlist)(Clone)", "BackButton");
		Assert.True(HostRun.Within(() => HostRun.Shows("FriendRow(Clone)") && !UICamera.ignoreAllEvents), "the friends never came back\n" + HostRun.Screen());
		Assert.Equal("img_friend_contact_on", Program.FindTarget("FriendRow(Clone)#1/LogOnOffSprite").GetComponent<UISprite>().spriteName);

		HostRun.Send("FriendRow(Clone)#1/EventButton1", "OnClick");
		Assert.True(HostRun.Within(() => HostRun.Shows("OkButton")), "the match was never offered\n" + HostRun.Screen());
		HostRun.Send("OkButton", "OnClick");
		Assert.True(HostRun.Within(() => HostRun.Shows("Player1/nameLabel") && Text("Player1/nameLabel") == "CPU-2"), "CPU-2 never took its seat\n" + HostRun.Screen());
		Assert.Equal("(10/10)", Text("m_FriendlyMatchLeftCount"));
		HostRun.Send("StartButton", "OnClick");
		Assert.True(HostRun.Within(() => HostRun.Shows("ui_Auto"), 120), "the match never began\n" + HostRun.Screen());
		GameServer.Room room = Room();
		Assert.Equal("FRIENDLY", room.GameMode);
		lock (GameServer.Account.Gate) room.TurnLimit = 2;
		HostRun.Send("ui_Auto", "OnClick");
		Assert.True(HostRun.Within(() => HostRun.Shows("(0)GameUI_FriendResult"), 180),
			"no result (the room's round " + room.Turn + " of " + room.TurnLimit + (room.Ended ? ", ended" : "") + ")\n" + HostRun.Screen());
		Assert.Equal("4 / 5", Text("FriendBattleCnt"));
		HostRun.Send("(0)GameUI_FriendResult", "onClickOKButton");
		Assert.True(HostRun.Within(HostRun.InLobby, 120), "the lobby never came back\n" + HostRun.Screen());
		Assert.Equal(1, Player1.FriendBattles());
	}

	[Fact]
	public void Settings_TheMusicAndThePushTurnedOff_AreKeptByTheServerWhenTheSettingsClose()
	{
		ToLobby();
		Assert.Equal(1, (int)Player1.Settings["BGM"]);
		HostRun.Send("m_LobbyUITopMenu", "OnClickOption");
		Assert.True(HostRun.Until(() => HostRun.Shows("BGMOff") && Idle()), "the settings never opened\n" + HostRun.Screen());
		HostRun.Frames(2);
		HostRun.Send("BGMOff", "OnClick");
		HostRun.Send("PushOff", "OnClick");
		Assert.Equal(0, Config.BackgroundVolume);
		Assert.Equal(0, Config.Push);
		HostRun.Send("panel(lobby_ui_setting)(Clone)", "BackButton");
		Assert.True(HostRun.Until(() => !HostRun.Shows("panel(lobby_ui_setting)(Clone)") && Idle()), "the settings never closed\n" + HostRun.Screen());
		Assert.Equal(0, (int)Player1.Settings["BGM"]);
		Assert.Equal(0, (int)Player1.Settings["push"]);
		Assert.Equal(0, SingletonGO<UserAccount>.Instance.UserGameSetting.BGM);
	}

	[Fact]
	public void NickName_ABannedWordIsRefusedByTheCode_AFreeNameIsTaken()
	{
		ToLobby();
		HostRun.Send("m_LobbyUITopMenu", "OnClickPlayerInfo");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_friend_info)(Clone)") && Idle()), "the profile never opened\n" + HostRun.Screen());
		HostRun.Send("panel(lobby_ui_friend_info)(Clone)", "OnClickChangeNickName");
		Assert.True(HostRun.Until(() => HostRun.Shows("NickNameInput")), "the nickname popup never opened\n" + HostRun.Screen());
		// The BannedWords table's word in the name: the code refuses it with a toast, nothing is sent.
		HostRun.Send("NickNameInput", "Insert", "mybadword");
		HostRun.Send("ui_changenickpopup(Clone)", "OnClickChangeNickName");
		HostRun.Frames(10);
		Assert.Equal("Guest" + Player1.UserId, Player1.NickName);
		Assert.Equal(0, Player1.NickNameChanges);
		// Closed and opened again, with a name of no banned word: the stand-in takes it (the first change is free).
		HostRun.Send("ui_changenickpopup(Clone)", "OnClickPopUpClose");
		Assert.True(HostRun.Until(() => !HostRun.Shows("NickNameInput")), "the nickname popup never closed\n" + HostRun.Screen());
		HostRun.Send("panel(lobby_ui_friend_info)(Clone)", "OnClickChangeNickName");
		Assert.True(HostRun.Until(() => HostRun.Shows("NickNameInput")), "the nickname popup never opened again\n" + HostRun.Screen());
		HostRun.Send("NickNameInput", "Insert", "Marble");
		HostRun.Send("ui_changenickpopup(Clone)", "OnClickChangeNickName");
		Assert.True(HostRun.Until(() => Player1.NickName == "Marble" && Idle()), "the name was never changed\n" + HostRun.Screen());
		HostRun.Frames(10);
		Assert.Equal("Marble", SingletonGO<UserAccount>.Instance.UserInfo.NickName);
		Assert.Equal(1, SingletonGO<UserAccount>.Instance.UserInfo.nickNamechange);
		Assert.Contains("m_NickName  \"Marble\"", HostRun.Screen());
		Assert.False(HostRun.Shows("NickNameInput"));
	}

	[Fact]
	public void Attendance_TheDaysFirstLobbyCountsADay_ItsRewardIsGiven_AndTheScreenChecksIt()
	{
		HostRun.ToLobby();
		// The lobby's alert chain counted today and opened the attendance screen: day 1 checked, its reward
		// (the Attendance table's first row: 100 gold) in the profile.
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_attence)(Clone)") && Idle()), "the attendance never opened\n" + HostRun.Screen());
		Assert.Equal(1, Player1.AttendDays);
		Assert.Equal(GameServer.Account.NewPlayerGold + 100, Player1.Gold);
		LobbyUI_Attence attendance = UnityEngine.Object.FindObjectOfType<LobbyUI_Attence>();
		Assert.Equal(28, attendance.m_CheckList.Count);
		Assert.True(attendance.m_CheckList[0].gameObject.activeSelf);
		Assert.False(attendance.m_CheckList[1].gameObject.activeSelf);
		Assert.Equal("x100", attendance.CountLabel.text);
		HostRun.Send("panel(lobby_ui_attence)(Clone)", "OnClickPopupClose");
		Assert.True(HostRun.Until(() => !HostRun.Shows("panel(lobby_ui_attence)(Clone)")), "the attendance never closed\n" + HostRun.Screen());
		Assert.Equal(0, SingletonGO<UserAccount>.Instance.IsAttend);

		// The same day again (the next login): not counted twice; the lobby's own button shows the same day.
		HostRun.LogIn();
		HostRun.Frames(60);
		Assert.Equal(1, Player1.AttendDays);
		Assert.False(HostRun.Shows("panel(lobby_ui_attence)(Clone)"));
		HostRun.Send("m_LobbyUITopMenu", "OnClickAtenceButtonClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_attence)(Clone)") && Idle()), "the attendance never opened\n" + HostRun.Screen());
		attendance = UnityEngine.Object.FindObjectOfType<LobbyUI_Attence>();
		Assert.True(attendance.m_CheckList[0].gameObject.activeSelf);
		Assert.False(attendance.m_CheckList[1].gameObject.activeSelf);

		// The next day's login, no tutorial quest newly achieved: the attendance opens, then the PvP menu, and no
		// tutorial quests' popup with them (the account's achieved list stays null).
		lock (GameServer.Account.Gate) Player1.LastAttendDay = DateTime.Today.AddDays(-1);
		HostRun.LogIn();
		string exception = null;
		Player.LogReceived += (message, stack, type) => { if (type == LogType.Exception) exception = message + stack; };
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_attence)(Clone)") && Idle()), "the attendance never opened\n" + HostRun.Screen());
		CloseAttendance();
		HostRun.Send("LobbySceneController", "OnPvpMenuClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_pvp_menu)(Clone)") && Idle()), "the PvP menu never opened\n" + HostRun.Screen());
		Assert.False(HostRun.Shows("ui_tutorial_out_quest(Clone)"));
		Assert.Null(exception);
	}

	[Fact]
	public void Chat_TheLobbyJoinsTheOpenChannel_ALineGoesToItsMembersTheSenderToo_AnEmptyOrBannedLineNowhere_ALinesPlayerOpensItsInfo()
	{
		ToLobby();
		LobbyUI_TopMenu top = LobbySceneController.Instance.m_LobbyUITopMenu;
		Communicate chat = CommunicationManager.Instance.CommunicationClient;
		Assert.True(Within(() => chat.LoginState == CommunicateLoginState.LoggedIn && chat.TextState == ChannelConnectionState.Connected && !UICamera.ignoreAllEvents),
			"the chat never joined its channel\n" + HostRun.Screen());
		// Another player in the same channel, through the chat service's client: a computer player, whom the
		// stand-in knows.
		GameServer.Computer cpu = GameServer.Battles.Computers[0];
		VivoxUnity.ChatService other = new VivoxUnity.ChatService();
		System.Collections.Generic.List<string> heard = new System.Collections.Generic.List<string>();
		other.Received = line => heard.Add((line.Channel == null ? "direct " : "") + line.Name + ": " + line.Text);
		bool joined = false;
		other.Login(SingletonGO<UserAccount>.Instance.VivoxInfo.VivoxAPIEndPoint, cpu.UserId.ToString(), ok => other.Join(SingletonGO<UserAccount>.Instance.ChannelName, j => joined = j));
		Assert.True(Within(() => joined), "the other player never joined");

		HostRun.Send("m_LobbyUITopMenu", "OnClickOpenChatRoom");
		Assert.True(HostRun.Until(() => top.m_ChatRoom.activeSelf && Idle() && !UICamera.ignoreAllEvents), "the chat room never opened\n" + HostRun.Screen());
		Assert.Equal("", top.m_ChatNoticeLabel.text);
		HostRun.Send("m_ChatInput", "Insert", "hello");
		HostRun.Send("m_LobbyUITopMenu", "OnSubmitOpenChannel");
		Assert.Equal("", top.m_ChatInput.value);
		HostRun.Send("m_LobbyUITopMenu", "OnSubmitOpenChannel");
		HostRun.Send("m_ChatInput", "Insert", "a badword here");
		HostRun.Send("m_LobbyUITopMenu", "OnSubmitOpenChannel");
		Assert.True(Within(() => heard.Count == 1), "the line never reached the other player");
		other.Send(SingletonGO<UserAccount>.Instance.ChannelName, null, "Other", "", "hi");
		Assert.True(Within(() => heard.Count == 2 && top.m_EventChat.OpenChatHistoryList.Count == 2), "the lines never came back\n" + HostRun.Screen());
		Assert.Equal(new[] { Player1.NickName + ": hello", "Other: hi" }, heard);
		Assert.Equal(new[] { Player1.NickName + " hello True", "Other hi False" }, top.m_EventChat.OpenChatHistoryList.Select(m => m.Nickname + " " + m.Message + " " + m.IsMe));
		Assert.Equal("[5EC4FFFF]Other: [-]hi", top.m_PreviewChatLine.text);
		Assert.Equal(2, top.m_ChatRecycleScroll.m_Panel.GetComponentsInChildren<UIPopupChatLine>().Length);

		// The player's own line opens nothing; the other's opens that player's info, whose direct message (no text)
		// goes to that player alone.
		HostRun.Send("ChatLine(Clone)#1", "OnClickUserInfo");
		HostRun.Frames(10);
		Assert.False(HostRun.Shows("ui_friendsimpleinfo_popup(Clone)"));
		HostRun.Send("ChatLine(Clone)#2", "OnClickUserInfo");
		Assert.True(HostRun.Until(() => HostRun.Shows("ui_friendsimpleinfo_popup(Clone)") && Idle()), "the player's info never opened\n" + HostRun.Screen());
		Assert.Equal(cpu.Nickname, UnityEngine.Object.FindObjectOfType<UI_FriendSimpleInfoPopup>().NickNameLabel.text);
		HostRun.Send("ui_friendsimpleinfo_popup(Clone)", "OnClickDirectMessage");
		Assert.True(Within(() => heard.Count == 3), "the direct message never reached the other player");
		Assert.Equal("direct " + Player1.NickName + ": ", heard[2]);
		other.Logout();
	}

	[Fact]
	public void Achievements_TheTwoFirstLoginAchievements_AreRewarded()
	{
		ToLobby();
		int gold = Player1.Gold, gems = Player1.Seed;
		HostRun.Send("m_LobbyUITopMenu", "OnClickAcheievmentButtonClick");
		Assert.True(HostRun.Until(() => HostRun.Shows("AchievementRow(Clone)") && Idle()), "the achievements never showed\n" + HostRun.Screen());
		// The Achievement table's one-login rows (4: 10 gems, 5: 500 gold) are satisfied and claimable; the
		// chained ones wait for their first.
		for (int i = 0; i < 2; i++)
		{
			HostRun.Send("AchievementRow(Clone)#1/onEventTrigger", "OnClick");
			Assert.True(HostRun.Until(() => HostRun.Shows("m_EventTrigger") && Idle()), "no reward showed\n" + HostRun.Screen());
			HostRun.Send("m_EventTrigger", "OnClick");
			Assert.True(HostRun.Until(() => !HostRun.Shows("m_EventTrigger") && Idle()), "the reward never closed\n" + HostRun.Screen());
		}
		Assert.Equal(gems + 10, Player1.Seed);
		Assert.Equal(gold + 500, Player1.Gold);
		Assert.Equal(2, Player1.MissionsRewarded.Count(m => m.Type == 104));
		Assert.Equal(gold + 500, SingletonGO<UserAccount>.Instance.UserInfo.Gold);
	}

	[Fact]
	public void EventList_TheCheckInRowOpensTheAttendance_TheBlankRowsOpenNothing()
	{
		ToLobby();
		HostRun.Send("m_LobbyUITopMenu", "OnClickEventList");
		Assert.True(HostRun.Until(() => HostRun.Shows("EventRow(Clone)") && Idle()), "the events never showed\n" + HostRun.Screen());
		// The stand-in has no web events: the list is the check-in row and five blank ones.
		LobbyUI_EventList list = UnityEngine.Object.FindObjectOfType<LobbyUI_EventList>();
		UIEventDisplayInfo[] rows = list.EventRecycleScroll.GetComponentsInChildren<UIEventDisplayInfo>();
		Assert.Equal(6, rows.Length);
		Assert.True(rows[0].CheckIn.gameObject.activeSelf);
		Assert.True(rows[1].TypeObject.activeSelf);
		HostRun.Send("EventRow(Clone)#2", "OnClickObj");
		HostRun.Frames(10);
		Assert.False(HostRun.Shows("panel(lobby_ui_attence)(Clone)"));
		HostRun.Send("EventRow(Clone)#1", "OnClickObj");
		Assert.True(HostRun.Until(() => HostRun.Shows("panel(lobby_ui_attence)(Clone)") && Idle()), "the check-in never opened the attendance\n" + HostRun.Screen());
	}
}
