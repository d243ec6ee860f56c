// The game server's plain stand-in: a player's state in the other ways to play (adventures; story stages and
// challenges beside them): what the mode's paths change, kept as plain data.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>The adventures sent out, one a kind at most (AdventureType 1 space, 2 ruins, 3 time): AdventureType,
		/// AdventureIdx, the characters' and the dice's user indexes, Start (unix seconds) and TravelTime (seconds).</summary>
		public List<JObject> Adventures = new List<JObject>();

		/// <summary>The adventures' travel time added up (the gold bar's progress), and the last gold bar step taken.</summary>
		public int TotalTravelTime;
		public int GoldbarStep;

		/// <summary>The story stages played: the best star count of each StageIDX (a key a stage), and the stage under way (0 none).</summary>
		public JObject StageStars = new JObject();
		public int PlayingStage;
		/// <summary>When the stage under way was started (its game is the room made after it).</summary>
		public DateTime StageStarted;

		/// <summary>The stars a story stage has (0: not cleared).</summary>
		public int Stars(int stageIdx)
		{
			return (int?)StageStars[stageIdx.ToString()] ?? 0;
		}

		public static int Now { get { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; } }

		/// <summary>The adventure of that kind under way or finished, or null.</summary>
		public JObject Adventure(int adventureType)
		{
			return Adventures.FirstOrDefault(a => (int)a["AdventureType"] == adventureType);
		}

		/// <summary>The seconds left of an adventure (0: it has arrived).</summary>
		public static int RemainTime(JObject adventure)
		{
			return Math.Max(0, (int)adventure["Start"] + (int)adventure["TravelTime"] - Now);
		}
	}
}
