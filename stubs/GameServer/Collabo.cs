// The game server's plain stand-in: the collabo pieces (/collabo/piecelist): the player's items (the skeleton's
// Items; the pieces are ItemType 41, whose Item row's ItemVal is the character card they make) in the common
// `inventory` section, which the client sorts into its collabo inventory.
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterCollabo()
		{
			On("/collabo/piecelist", r =>
			{
				r.Player.GiveFirstItems();
				return r.Player.WithCommon(new JObject { ["inventory"] = r.Player.Inventory() });
			});
		}
	}
}
