// The game server's plain stand-in: what a new player starts with, and what the title's loading chain reads
// of a player (quick chat lines, tutorial quests). The energy comes from the System table
// (ENERGY_RECOVERY_LIMIT), the tutorial quests from Tutorial_Quest; the characters, decks, dice and items are
// the other groups' state (Account.<Group>.cs), made from the tables when first asked.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>The quick chat lines by slot (/chat/*).</summary>
		public SortedDictionary<int, string> ChatLines = new SortedDictionary<int, string>();

		List<JObject> tutorialQuests;

		/// <summary>The tutorial types (TutorialManager.TutorialType, ENTER_NAVIGAITON 1 to CHESTFIRST 20).</summary>
		public const int TutorialCount = 20;

		/// <summary>A new player's gold: enough for a few of the lobby's jobs (an enchant with two materials costs 20,000).</summary>
		public const int NewPlayerGold = 50000;

		/// <summary>A newly registered player's first money and energy, and the bags of its steps (CharCardInventory
		/// and OopartsInventory: the Slot of the step CharInvenLv and OpartInvenLv name). Its tutorials all start not
		/// done (a 0 for each type), so the title takes it to the character choice and the in-game tutorial.</summary>
		public void NewPlayer()
		{
			Gold = NewPlayerGold;
			Seed = 100;
			JObject energy = Tables.Row("System", "ID", "ENERGY_RECOVERY_LIMIT");
			Clover = energy != null ? energy.Value<int>("val") : 0;
			MaxCharCnt = (int?)Tables.Row("CharCardInventory", "Step", CharInvenLv)?["Slot"] ?? MaxCharCnt;
			MaxOpartCnt = (int?)Tables.Row("OopartsInventory", "Step", OpartInvenLv)?["Slot"] ?? MaxOpartCnt;
			for (int i = 0; i < TutorialCount; i++) Tutorials.Add(0);
		}

		/// <summary>The tutorial quests in QuestTutorialData's shape, one a Tutorial_Quest row, none done yet.</summary>
		public List<JObject> TutorialQuests
		{
			get
			{
				if (tutorialQuests == null)
				{
					tutorialQuests = new List<JObject>();
					foreach (JObject row in Tables.Rows("Tutorial_Quest"))
						tutorialQuests.Add(new JObject
						{
							["Idx"] = tutorialQuests.Count + 1, ["TutorialIdx"] = row["TutorialIdx"], ["KindIdx"] = row["QuestScript"],
							["AchieveCnt"] = row["QuestCnt"], ["CurrentCnt"] = 0, ["NoticeState"] = 0, ["State"] = 0,
						});
				}
				return tutorialQuests;
			}
		}
	}
}
