// The game server's plain stand-in: the social group's state of a player (missions, quests, friends, attendance,
// chat) is kept in the groups' files beside their paths; here is what they share: a reward given to the player.
// Goods (item type 1) go into the profile's numbers as the top menu shows them (100001 gems, 100002 gold,
// 100003 balloons, 100004 cash, 100005 keys), anything else into the inventory.
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>Gives the player count of that item; returns what was given in Item's shape (ItemType, ItemIdx, ItemCount).</summary>
		public JArray Reward(int itemType, int itemIdx, int count)
		{
			if (itemType == 1)
			{
				switch (itemIdx)
				{
					case 100001: Seed += count; break;
					case 100002: Gold += count; break;
					case 100003: Clover += count; break;
					case 100004: Cash += count; break;
					case 100005: MysteryKey += count; break;
				}
			}
			else AddItem(itemType, itemIdx, count);
			return new JArray(new JObject { ["ItemType"] = itemType, ["ItemIdx"] = itemIdx, ["ItemCount"] = count });
		}
	}
}
