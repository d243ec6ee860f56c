// The game server's plain stand-in: a player's friendly matches (FriendlyMatch.cs): the count of those begun today,
// which the friendly room (FriendBattleCnt of JOIN_GAME) and the match's reward (/battle/reward) name, and whether a
// person is online (on the lobby socket; the computer players always are) and in a game (seated in a room not ended),
// as the friends' list shows them.
using System;
using System.Linq;

namespace GameServer
{
	public partial class Account
	{
		public int FriendBattleCnt;
		public DateTime FriendBattleDay;

		/// <summary>The friendly matches the player began today.</summary>
		public int FriendBattles()
		{
			return FriendBattleDay == DateTime.Today ? FriendBattleCnt : 0;
		}

		/// <summary>That player's friendly matches of today (0 for a computer player or no one).</summary>
		public static int FriendBattles(long userId)
		{
			Account a = FindById(userId);
			return a != null ? a.FriendBattles() : 0;
		}

		public void CountFriendBattle()
		{
			FriendBattleCnt = FriendBattles() + 1;
			FriendBattleDay = DateTime.Today;
		}

		public static bool Online(long id)
		{
			return GameServer.Battles.FindComputer(id) != null || LobbySocket.LobbyOf(id) != null;
		}

		public static bool InGame(long id)
		{
			return SeatedIn(id) != null;
		}

		/// <summary>The room not ended where that player sits connected (a game, or a friendly room before its start), or null.</summary>
		public static Room SeatedIn(long id)
		{
			return Room.All.FirstOrDefault(r => !r.Ended && r.Seats.Any(s => s.UserId == id && s.Session != null));
		}
	}
}
