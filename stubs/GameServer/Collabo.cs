// The game server's plain stand-in: the collabo pieces (/collabo/piecelist): the player's items (the skeleton's
// Items; the pieces are ItemType 41, whose Item row's ItemVal is the character card they make) in the common
// `inventory` section, which the client sorts into its collabo inventory; and the exchange (/collabo/alignment):
// ten pieces of a character (the ten the client asks for) become that character, answered as
// WebResponseCollaboList reads it (the pieces under `items`, the new character under `chars`).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterCollabo()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_collabo_exchange)", "ui/prefab/lobby/panel(lobby_ui_collabo_get_popup)");
			On("/collabo/piecelist", r =>
			{
				r.Player.GiveFirstItems();
				return r.Player.WithCommon(new JObject { ["inventory"] = r.Player.Inventory() });
			});

			On("/collabo/alignment", r =>
			{
				Account p = r.Player;
				int cardIdx = r.Get<int>("charIdx");
				JObject item = p.Items.FirstOrDefault(i => (int)i["ItemType"] == 41 && (int?)Tables.Row("Item", "Idx", (int)i["ItemIdx"])?["ItemVal"] == cardIdx);
				if (item == null || (int)item["ItemCnt"] < PiecesOfACharacter) return Fail(1, "not enough pieces");
				item["ItemCnt"] = (int)item["ItemCnt"] - PiecesOfACharacter;
				JObject created = p.AddChar(cardIdx);
				return p.WithCommon(new JObject
				{
					["items"] = new JObject { ["updated"] = new JArray(item.DeepClone()) },
					["inventory"] = new JObject { ["updated"] = new JArray(item.DeepClone()) },
					["chars"] = new JObject { ["created"] = new JArray(created.DeepClone()) },
				});
			});
		}

		/// <summary>The pieces an exchange takes (the client offers it from ten: "{0}/10").</summary>
		const int PiecesOfACharacter = 10;
	}
}
