// The game server's plain stand-in: the illustrated book (/book/list): the characters and ooparts the player has
// held (WebResponseIllustrateHaveList's bookchars and bookoparts): the ooparts from the player's own record
// (Account.Items.cs), the characters from CharsSeen, which the character paths fill.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static void RegisterBook()
		{
			Bundle("ui/prefab/lobby/panel(lobby_ui_illustrated_book)", "ui/prefab/lobby/panel(lobby_ui_illustrated_book_popup)", "ui/prefab/popup/ui_illustrated_book_plus_popup");
			On("/book/list", r =>
			{
				Account p = r.Player;
				return new JObject
				{
					["bookchars"] = new JArray(p.CharsSeen.Select(i => new JObject { ["CharIdx"] = i })),
					["bookoparts"] = new JArray(p.OpartsSeen.Select(i => new JObject { ["OpartIdx"] = i })),
				};
			});
		}
	}
}
