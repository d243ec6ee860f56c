// The game server's plain stand-in: a player's state in the challenges (/challenge/*): when the player first saw
// them (the stand-in's schedule starts there) and the runs joined, kept as plain data.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>The player's first visit of the challenge list (the server's clock, as its currentDate; null before it).</summary>
		public DateTime? ChallengeFirstVisit;

		/// <summary>The runs joined, one a challenge at most: ChallengeIdx, UserChallengeIdx, CurWinCount, CurLoseCount.</summary>
		public List<JObject> ChallengeRuns = new List<JObject>();
		public int LastUserChallengeIdx;

		/// <summary>The challenge games (BattleIdx) already counted in their runs.</summary>
		public HashSet<int> ChallengeGamesCounted = new HashSet<int>();

		/// <summary>The run of that challenge under way, or null.</summary>
		public JObject ChallengeRun(int challengeIdx)
		{
			return ChallengeRuns.FirstOrDefault(c => (int)c["ChallengeIdx"] == challengeIdx);
		}
	}
}
