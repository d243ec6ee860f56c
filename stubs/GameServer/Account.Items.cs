// The game server's plain stand-in: a player's ooparts and dice while it runs, in the client's own shapes
// (Oopart, CUserDice), their numbering, and what the client's common sections read of them (`oparts`, `dices`,
// UserInfo.CurDice). A new player's first ones come from the shipped tables: the first two dice rows (the first
// in use), and two ooparts of each of the first three rows of the lowest grade, and two more of the first at
// their grade's top level (OopartsGrowupInfo's MaxEnhance: ready to compose).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		List<JObject> oparts, dices;
		int lastUserOpartIdx, lastUserDiceIdx, lastInvenIdx;
		readonly List<int> opartsSeen = new List<int>();
		/// <summary>Every character card index the player ever held (the illustrated book; the character paths fill it).</summary>
		public readonly List<int> CharsSeen = new List<int>();

		/// <summary>The player's ooparts, each in Oopart's shape.</summary>
		public List<JObject> Oparts
		{
			get
			{
				if (oparts == null)
				{
					oparts = new List<JObject>();
					List<JObject> rows = Tables.Rows("Ooparts").OfType<JObject>().OrderBy(r => (int?)r["grade"] ?? 0).ToList();
					List<JObject> first = rows.Where(r => (int?)r["grade"] == (int?)rows[0]["grade"]).Take(3).ToList();
					for (int twice = 0; twice < 2; twice++)
						foreach (JObject row in first) AddOpart((int)row["Idx"]);
					int top = (int?)Tables.Row("OopartsGrowupInfo", "Grade", (int?)rows[0]["grade"] ?? 0)?["MaxEnhance"] ?? 0;
					for (int twice = 0; twice < 2 && first.Count > 0; twice++) AddOpart((int)first[0]["Idx"])["Level"] = top;
				}
				return oparts;
			}
		}

		/// <summary>Every oopart index the player ever held (the illustrated book).</summary>
		public List<int> OpartsSeen
		{
			get { return Oparts != null ? opartsSeen : null; }
		}

		/// <summary>A new oopart of that table index, in the bag.</summary>
		public JObject AddOpart(int opartIdx)
		{
			JObject row = Tables.Row("Ooparts", "Idx", opartIdx);
			JObject o = new JObject
			{
				["SlotIdx"] = 0, ["UserOpartIdx"] = ++lastUserOpartIdx, ["OpartIdx"] = opartIdx, ["Used"] = 0,
				["Kind"] = row != null ? (int?)row["Kind"] ?? 0 : 0, ["Level"] = 0, ["LevelupCnt"] = 0, ["MinLevelupRate"] = 0,
				["Decks"] = new JArray(), ["LimitPeriod"] = 0, ["UsageLimitTime"] = 0, ["NewGet"] = 0,
			};
			(oparts ?? Oparts).Add(o);
			if (!opartsSeen.Contains(opartIdx)) opartsSeen.Add(opartIdx);
			return o;
		}

		public JObject Opart(int userOpartIdx)
		{
			return Oparts.FirstOrDefault(o => (int)o["UserOpartIdx"] == userOpartIdx);
		}

		/// <summary>The common `oparts` section with the whole bag.</summary>
		public JObject OpartSection()
		{
			return Current(new JArray(Oparts.Select(o => o.DeepClone())));
		}

		/// <summary>Every die of the Dice table that is switched on (OnOff; the tutorial's danger and destiny dice are not), each
		/// in CUserDice's shape: the player's own with their UserDiceIdx and level, the others with UserDiceIdx -1 and their
		/// prices (the client lists both).</summary>
		public List<JObject> Dices
		{
			get
			{
				if (dices == null)
				{
					dices = new List<JObject>();
					int owned = 0;
					foreach (JObject row in Tables.Rows("Dice").OfType<JObject>().Where(r => ((int?)r["OnOff"] ?? 1) > 0))
					{
						bool own = owned++ < 2;
						dices.Add(new JObject
						{
							["UserDiceIdx"] = own ? ++lastUserDiceIdx : -1, ["DiceIdx"] = row["DiceIdx"], ["ResIdx"] = row["ResIdx"],
							["Type"] = row["DiceType"] ?? 0, ["Level"] = own ? 1 : 0, ["Used"] = own && owned == 1 ? 1 : 0,
							["BuyGold"] = (int?)row["BuyPriceGold"] ?? -1, ["Adventure"] = 0, ["MissionCnt"] = 0, ["OnSale"] = 0,
							["OrgGemCnt"] = row["BuyPriceCashe"] ?? 0, ["SaleGemCnt"] = -1, ["OrgGoldCnt"] = row["BuyPriceGold"] ?? 0, ["SaleGoldCnt"] = -1,
						});
					}
					JObject used = dices.FirstOrDefault(d => (int)d["Used"] == 1);
					if (used != null) UserDiceIdx = (int)used["UserDiceIdx"];
				}
				return dices;
			}
		}

		public JObject Dice(int userDiceIdx)
		{
			return userDiceIdx == -1 ? null : Dices.FirstOrDefault(d => (int)d["UserDiceIdx"] == userDiceIdx);
		}

		/// <summary>UserInfo.CurDice: the die in use.</summary>
		public JObject CurDice()
		{
			JObject used = Dices.FirstOrDefault(d => (int)d["Used"] == 1);
			return used != null ? (JObject)used.DeepClone() : new JObject();
		}

		/// <summary>A die the player buys: the row's die becomes theirs.</summary>
		public JObject OwnDice(JObject dice)
		{
			dice["UserDiceIdx"] = ++lastUserDiceIdx;
			dice["Level"] = 1;
			return dice;
		}

		bool itemsGiven;

		/// <summary>A new player's first items (the skeleton's Items, CUserAdventureInventory's shape), given once: ten of
		/// each adventure item (AdvItem: the ooparts' compose materials are among them), and collabo
		/// pieces (Item rows of type 41): ten of the first (one exchange's worth) and four of the second.</summary>
		public void GiveFirstItems()
		{
			if (itemsGiven) return;
			itemsGiven = true;
			foreach (JObject row in Tables.Rows("AdvItem").OfType<JObject>()) AddItem((int?)row["ItemType"] ?? 0, (int)row["Idx"], 10);
			int n = 0;
			foreach (JObject row in Tables.Rows("Item").OfType<JObject>().Where(r => (int?)r["ItemType"] == 41).Take(2)) AddItem(41, (int)row["Idx"], n++ == 0 ? 10 : 4);
		}

		/// <summary>An item of the inventory (skeleton's Items) by its InvenIdx.</summary>
		public JObject Item(int invenIdx)
		{
			return Items.FirstOrDefault(i => (int)i["InvenIdx"] == invenIdx);
		}

		/// <summary>Adds count of that item to the inventory (a new entry, or the one of the same type and index).</summary>
		public JObject AddItem(int itemType, int itemIdx, int count)
		{
			JObject item = Items.FirstOrDefault(i => (int)i["ItemType"] == itemType && (int)i["ItemIdx"] == itemIdx);
			if (item == null)
			{
				if (lastInvenIdx == 0 && Items.Count > 0) lastInvenIdx = Items.Max(i => (int)i["InvenIdx"]);
				item = new JObject { ["InvenIdx"] = ++lastInvenIdx, ["ItemType"] = itemType, ["ItemIdx"] = itemIdx, ["ItemCnt"] = 0, ["UpdateDate"] = 0 };
				Items.Add(item);
			}
			item["ItemCnt"] = (int)item["ItemCnt"] + count;
			return item;
		}
	}
}
