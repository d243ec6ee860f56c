// The game server's plain stand-in: the social group's state of a player (missions, friends, attendance) is
// kept in the groups' files beside their paths; here is what they share: a reward given to the player, as the
// shop gives an item (Account.Give: goods into the profile's numbers, anything else into the inventory).
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>Gives the player count of that item; returns what was given in Item's shape (ItemType, ItemIdx, ItemCount).</summary>
		public JArray Reward(int itemType, int itemIdx, int count)
		{
			return Give(itemType, itemIdx, count, new JArray());
		}
	}
}
