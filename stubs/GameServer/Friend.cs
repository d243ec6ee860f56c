// The game server's plain stand-in: friends (/sns/*). The people a player meets here are the stand-in's other
// players and its computer players (GameServer.Battles.Computers); each player keeps the friends, the requests it sent and
// the requests it got (Account.FriendIds, FriendRequestsSent, FriendRequestsGot). A new player has been asked by
// the computer players but the first (their requests wait in its list); a request to a player shows in that
// player's list, one to a computer player stays unanswered. Accepting makes both friends, denying drops the
// request, deleting ends the friendship on both sides. A balloon goes to a friend once a day (the friend gets
// one balloon); the list tells the seconds until the next (fTime). Each person is answered in the client's
// Friend shape; the details of the player, another player or a computer player (/sns/fdetailinfo) in
// WebResponseFriendDeckInfo's.
// Facebook has no friends here: the client's sign-in never signs in, so its lists stay empty, and so does the
// invite event's list of the friends who joined on the player's Facebook invitation (/sns/fbfriendevent).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterFriend()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_friend_list)", "ui/prefab/lobby/panel(lobby_ui_friend_manage)",
				"ui/prefab/lobby/panel(lobby_ui_friend_requestlist)", "ui/prefab/lobby/panel(lobby_ui_friend_info)",
				"ui/prefab/lobby/panel(lobby_ui_friend_invite_event)");
			On("/sns/flist", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				return new JObject
				{
					["marble_friends"] = new JObject { ["current"] = new JArray(r.Player.Friends().Select(id => r.Player.FriendJson(id))) },
					["facebook_friends"] = new JObject { ["current"] = new JArray() },
					["friends_request_count"] = r.Player.RequestsGot().Count, ["not_reward_friends"] = 0, ["fb_today_count"] = 0,
				};
			});
			On("/sns/fadvice", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["friends_advice_list"] = new JObject { ["current"] = new JArray(Account.People().Where(id => r.Player.Meets(id)).Select(id => r.Player.FriendJson(id))) },
			});
			On("/sns/fsearch", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				string nick = r.Get<string>("nickName") ?? "";
				return new JObject
				{
					["sns_userInfo"] = new JObject { ["current"] = new JArray(Account.People().Where(id => id != r.Player.UserId
						&& string.Equals(Account.PersonName(id), nick, StringComparison.OrdinalIgnoreCase)).Select(id => r.Player.FriendJson(id))) },
				};
			});
			On("/sns/finvite", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				long target = r.Get<long>("targetUserId");
				if (Account.PersonName(target) == null || target == r.Player.UserId) return Fail(150, "no such player");
				if (r.Player.Friends().Contains(target)) return Fail(151, "already friends");
				if (r.Player.FriendRequestsSent.Contains(target)) return Fail(152, "already asked");
				if (r.Player.RequestsGot().Contains(target)) return Fail(153, "this player asked you: accept the request");
				r.Player.FriendRequestsSent.Add(target);
				Account other = Account.FindById(target);
				if (other != null) other.FriendRequestsGot.Add(r.Player.UserId);
				return new JObject();
			});
			On("/sns/befriendslist", r => r.Player == null ? Fail(110, "not logged in") : RequestLists(r.Player));
			On("/sns/freqOk", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				long from = r.Get<long>("targetUserId");
				if (!r.Player.RequestsGot().Contains(from)) return Fail(154, "no such request");
				JObject answer = RequestLists(r.Player.Accept(from));
				answer["friends_list"] = new JObject { ["created"] = new JArray(r.Player.FriendJson(from)) };
				return answer;
			});
			On("/sns/frequestacceptall", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				List<long> from = r.Player.RequestsGot();
				foreach (long id in from) r.Player.Accept(id);
				JObject answer = RequestLists(r.Player);
				answer["friends_list"] = new JObject { ["created"] = new JArray(from.Select(id => r.Player.FriendJson(id))) };
				return answer;
			});
			On("/sns/frequestdeny", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				long from = r.Get<long>("targetUserId");
				if (!r.Player.RequestsGot().Contains(from)) return Fail(154, "no such request");
				r.Player.Deny(from);
				return RequestLists(r.Player);
			});
			On("/sns/frequestdenyall", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				foreach (long id in r.Player.RequestsGot()) r.Player.Deny(id);
				return RequestLists(r.Player);
			});
			On("/sns/friendcancel", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				long target = r.Get<long>("targetUserId");
				if (!r.Player.Friends().Contains(target)) return Fail(155, "not a friend");
				r.Player.FriendIds.Remove(target);
				Account other = Account.FindById(target);
				if (other != null) other.FriendIds.Remove(r.Player.UserId);
				return new JObject { ["friends_list"] = new JObject { ["current"] = new JArray(r.Player.Friends().Select(id => r.Player.FriendJson(id))) } };
			});
			On("/sns/fballoon", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				long target = r.Get<long>("targetUserId");
				if (!r.Player.Friends().Contains(target)) return Fail(155, "not a friend");
				if (!r.Player.SendBalloon(target)) return Fail(156, "a balloon already went to this friend today");
				return r.Player.WithCommon(new JObject { ["friends_list"] = new JObject { ["updated"] = new JArray(r.Player.FriendJson(target)) } });
			});
			On("/sns/fballoonall", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				List<long> sent = r.Player.Friends().Where(id => r.Player.SendBalloon(id)).ToList();
				return r.Player.WithCommon(new JObject { ["friends_list"] = new JObject { ["updated"] = new JArray(sent.Select(id => r.Player.FriendJson(id))) } });
			});
			On("/sns/fbfriendevent", r => r.Player == null ? Fail(110, "not logged in") : new JObject
			{
				["fb_invite_friends"] = new JObject { ["current"] = new JArray() }, ["fb_today_count"] = 0,
			});
			On("/sns/fdetailinfo", r =>
			{
				if (r.Player == null) return Fail(110, "not logged in");
				long target = r.Get<long>("targetUserId");
				Account other = Account.FindById(target);
				Computer computer = other == null ? Battles.FindComputer(target) : null;
				if (other == null && computer == null) return Fail(150, "no such player");
				// A computer player shows what it plays with: its seat's card at its level in each deck, and its dice.
				Seat seat = computer != null ? Rooms.SeatOf(computer, null) : null;
				JObject card = seat != null ? Tables.Row("CharCard", "CardIdx", seat.CharIdx) : null;
				JArray decks = new JArray();
				for (int d = 1; seat != null && d <= 3; d++)
					decks.Add(new JObject
					{
						["DeckIdx"] = d, ["UserHeros"] = new JArray(), ["UserOparts"] = new JArray(), ["UserChar"] = new JObject
						{
							["CharIdx"] = seat.CharIdx, ["Level"] = seat.CharLevel, ["CostumeIdx"] = card != null ? (int?)card["CostumeIdx"] ?? 0 : 0,
						},
					});
				return new JObject
				{
					["sns_userinfo"] = other != null ? other.UserInfo() : Account.Current(new JObject
					{
						["UserId"] = target, ["NickName"] = computer.Nickname, ["Level"] = computer.Level, ["BattlePoint"] = computer.BattlePoint,
						["Nation"] = "", ["CurDice"] = new JObject { ["DiceIdx"] = seat.DiceIdx, ["Level"] = 1 }, ["CurDeck"] = decks[0],
					}),
					["sns_PVPinfo"] = new JObject { ["current"] = new JArray(other != null ? other.PvpInfo()
						: new JObject { ["ptBattle"] = computer.BattlePoint, ["chapterId"] = "CHAPTER_WORLDHERO" }) },
					["sns_PVPinfo_10"] = new JObject { ["current"] = new JArray() },
					["sns_Deck"] = other != null ? other.DeckSection() : Account.Current(decks),
					["TotalRank"] = 0, ["AranaRank"] = 0,
					["friend"] = r.Player.Friends().Contains(target) ? 1 : 0,
					["friendInvite"] = r.Player.FriendRequestsSent.Contains(target) ? 1 : 0,
					["friendRequest"] = r.Player.RequestsGot().Contains(target) ? 1 : 0,
				};
			});
		}

		// The requests the player got (friends_request_list) and the invitations of the player's social account
		// (friends_invite_list: none, no one signs in to Facebook here).
		static JObject RequestLists(Account a)
		{
			return new JObject
			{
				["friends_request_list"] = new JObject { ["current"] = new JArray(a.RequestsGot().Select(id => a.FriendJson(id))) },
				["friends_invite_list"] = new JObject { ["current"] = new JArray() },
			};
		}
	}

	public partial class Account
	{
		public List<long> FriendIds = new List<long>();
		public List<long> FriendRequestsSent = new List<long>();
		public List<long> FriendRequestsGot = new List<long>();
		/// <summary>The computer players whose request to this player is gone (accepted or denied).</summary>
		public List<long> ComputerRequestsDone = new List<long>();
		/// <summary>The day a balloon last went to each friend.</summary>
		public Dictionary<long, DateTime> BalloonsSent = new Dictionary<long, DateTime>();

		/// <summary>Everyone a player may meet: the stand-in's players and its computer players.</summary>
		public static IEnumerable<long> People()
		{
			return All.Select(a => a.UserId).Concat(GameServer.Battles.Computers.Select(c => c.UserId));
		}

		/// <summary>The name of a player or computer player (null for no one).</summary>
		public static string PersonName(long id)
		{
			Account a = FindById(id);
			if (a != null) return a.NickName;
			Computer c = GameServer.Battles.FindComputer(id);
			return c != null ? c.Nickname : null;
		}

		public List<long> Friends()
		{
			return FriendIds.ToList();
		}

		/// <summary>The requests waiting for this player: other players', and the computer players' but the first.</summary>
		public List<long> RequestsGot()
		{
			return FriendRequestsGot.Concat(GameServer.Battles.Computers.Skip(1).Select(c => c.UserId)
				.Where(id => !ComputerRequestsDone.Contains(id) && !FriendIds.Contains(id))).Distinct().ToList();
		}

		/// <summary>Whether the player may ask that one: someone else, not a friend, not asked either way yet.</summary>
		public bool Meets(long id)
		{
			return id != UserId && !FriendIds.Contains(id) && !FriendRequestsSent.Contains(id) && !RequestsGot().Contains(id);
		}

		/// <summary>The request from that one accepted: both are friends.</summary>
		public Account Accept(long from)
		{
			Deny(from);
			if (!FriendIds.Contains(from)) FriendIds.Add(from);
			Account other = FindById(from);
			if (other != null)
			{
				other.FriendRequestsSent.Remove(UserId);
				if (!other.FriendIds.Contains(UserId)) other.FriendIds.Add(UserId);
			}
			return this;
		}

		/// <summary>The request from that one dropped.</summary>
		public void Deny(long from)
		{
			FriendRequestsGot.Remove(from);
			if (GameServer.Battles.FindComputer(from) != null && !ComputerRequestsDone.Contains(from)) ComputerRequestsDone.Add(from);
			Account other = FindById(from);
			if (other != null) other.FriendRequestsSent.Remove(UserId);
		}

		/// <summary>A balloon to that friend, once a day: the friend (a player) gets one balloon.</summary>
		public bool SendBalloon(long friend)
		{
			DateTime day;
			if (BalloonsSent.TryGetValue(friend, out day) && day == DateTime.Today) return false;
			BalloonsSent[friend] = DateTime.Today;
			Account other = FindById(friend);
			if (other != null) other.Clover++;
			return true;
		}

		/// <summary>That person as this player sees them, in the client's Friend shape.</summary>
		public JObject FriendJson(long id)
		{
			Account a = FindById(id);
			Computer c = a == null ? GameServer.Battles.FindComputer(id) : null;
			DateTime day;
			bool balloonSent = BalloonsSent.TryGetValue(id, out day) && day == DateTime.Today;
			JObject card = Tables.Rows("CharCard").OfType<JObject>().FirstOrDefault();
			return new JObject
			{
				["uId"] = id, ["nickname"] = a != null ? a.NickName : c != null ? c.Nickname : "", ["Nation"] = a != null ? a.Nation ?? "" : "",
				["pfImg"] = "", ["sType"] = 1,
				["fTime"] = balloonSent ? (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds : 0,
				["on"] = Online(id) ? 1 : 0, ["battle"] = InGame(id) ? 1 : 0, ["battlePoint"] = a != null ? a.BattlePoint : c != null ? c.BattlePoint : 0,
				["charIdx"] = card != null ? card.Value<int>("CardIdx") : 0,
				["logindate"] = 0, ["friendPvp"] = 1,
				["friendInvate"] = Meets(id) ? 1 : 0, ["friendRequest"] = RequestsGot().Contains(id) ? 1 : 0,
				["friendBalloon"] = 1,
			};
		}
	}
}
