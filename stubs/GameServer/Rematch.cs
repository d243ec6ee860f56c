// The game server's plain stand-in: the rematch after a PvP match, on the lobby socket (AppMGR's
// RequestRematchCheck/ResponseRematch*, LobbyClient's rematch message, UIRematchResponseDisplayInfo). The check
// (31000 -> 31001) and the request (31010 -> 31011) answer whether the other player of the match can be asked:
// WAITING, or NOTCONNECT (not on the lobby socket), GAMING (in a match in play), MATCHING (waiting for one),
// LACKBALLOON (the asking player has no balloon). A player asked gets the rematch message (31100) and answers it
// (31200); the stand-in's computer player answers at once and accepts. The answer (31201) goes to both; an
// accepted rematch is a new match of the two on the same stage (FROM_LOBBY, as the matching makes it).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		// The popups the rematch opens over the result screen (blank in the patch's pack): the question, the wait,
		// the asked player's answer.
		static void RegisterRematchBundles()
		{
			Bundle("ui/prefab/popup/ui_commonpopup", "ui/prefab/popup/ui_rematchpopup", "ui/prefab/popup/ui_matchpopup");
		}
	}

	public static partial class LobbySocket
	{
		// ResponsePvpGameRematchCheck.State / ResponsePvpGameRematch.State; ResponsePvpGameRematchSelect.State.
		const int WAITING = 0, NOTCONNECT = 1, GAMING = 2, MATCHING = 3, REJECT = 4, LACKBALLOON = 5;
		const int SELECT_REJECT = 0, SELECT_ACCEPT = 1;

		static void RegisterRematch()
		{
			// PVP_REMATCH_CHECK: may the other player be asked?
			On(31000, (session, body) =>
			{
				long from = body.Value<long?>("sUserID") ?? 0, to = body.Value<long?>("rUserID") ?? 0;
				session.Send(31001, new JObject { ["sUserID"] = from, ["rUserID"] = to, ["Result"] = RematchState(session, to) });
			});

			// PVP_REMATCH: the other player is asked (a computer player answers at once).
			On(31010, (session, body) =>
			{
				long from = body.Value<long?>("sUserID") ?? 0, to = body.Value<long?>("rUserID") ?? 0;
				int state = RematchState(session, to);
				session.Send(31011, new JObject { ["sUserID"] = from, ["rUserID"] = to, ["Result"] = state });
				if (state != WAITING) return;
				Server.Log("rematch: " + (string)body["sNickname"] + " asks " + to);
				if (Battles.FindComputer(to) != null)
				{
					RematchAnswer(from, to, SELECT_ACCEPT);
					return;
				}
				Account other = Account.FindById(to);
				LobbyOf(to).Send(31100, new JObject
				{
					["sUserID"] = from, ["rUserID"] = to, ["sNickname"] = body["sNickname"] ?? "", ["sCharIdx"] = body["sCharIdx"] ?? 0,
					["sCharLevel"] = body["sCharLevel"] ?? 0, ["rNickname"] = other != null ? other.NickName ?? "" : "",
				});
			});

			// PVP_REMATCH_SELECT: the player asked accepts or refuses (sUserID the one who asked).
			On(31200, (session, body) =>
			{
				RematchAnswer(body.Value<long?>("sUserID") ?? 0, body.Value<long?>("rUserID") ?? 0, body.Value<int?>("Result") ?? SELECT_REJECT);
			});
		}

		/// <summary>The connected lobby socket of that player, or null.</summary>
		internal static Session LobbyOf(long userId)
		{
			return Sessions.LastOrDefault(s => s.Connected && s.Player != null && s.Player.UserId == userId);
		}

		/// <summary>Whether the other player (a client or a computer player) can be asked for a rematch now.</summary>
		static int RematchState(Session session, long to)
		{
			if (session.Player == null) return NOTCONNECT;
			if (session.Player.Clover < 1) return LACKBALLOON;
			if (Battles.FindComputer(to) != null) return WAITING;
			if (LobbyOf(to) == null) return NOTCONNECT;
			if (Room.All.Any(r => r.Playing && !r.Ended && r.Seats.Any(s => s.UserId == to && s.Session != null && !s.Bankrupt))) return GAMING;
			if (queue.Any(w => w.Player != null && w.Player.UserId == to)) return MATCHING;
			return WAITING;
		}

		/// <summary>The answer to both players; an accepted one is a new match on the stage of their last one.</summary>
		static void RematchAnswer(long from, long to, int result)
		{
			Room last = Room.All.LastOrDefault(r => r.Ended && r.SeatOf(from) != null && r.SeatOf(to) != null);
			if (last == null) result = SELECT_REJECT;
			Session asking = LobbyOf(from), asked = LobbyOf(to);
			JObject answer = new JObject { ["sUserID"] = from, ["rUserID"] = to, ["Result"] = result };
			if (asking != null) asking.Send(31201, answer);
			if (asked != null) asked.Send(31201, answer);
			Server.Log("rematch: " + to + (result == SELECT_ACCEPT ? " accepts" : " refuses"));
			if (result != SELECT_ACCEPT || asking == null) return;
			JObject request = new JObject { ["PvpChapterId"] = last.ChapterId };
			List<Waiting> players = new List<Waiting> { new Waiting { Session = asking, Player = asking.Player, Request = request, StageIdx = last.StageIdx } };
			if (asked != null) players.Add(new Waiting { Session = asked, Player = asked.Player, Request = request, StageIdx = last.StageIdx });
			Match(players, Battles.FindComputer(to), last.PlayAI);
		}
	}
}
