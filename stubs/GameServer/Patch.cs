// The game server's plain stand-in: the resource patch. /resource/last names the packs of this version, which
// the stand-in serves for download at /bundles/<file>: three blank packages the patch window fetches first
// (font, loadingtip, servicetarget) and a zip pack "assets" holding a blank asset bundle file for each bundle
// the screens load (the art is not here: the engine stand-in gives a blank placeholder for what a bundle
// holds). A group whose screens load a bundle names it with Bundle("dir/name") in its Register method.
// The game tables are not handed by the patch: the game reads its shipped copies.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		static readonly string[] firstPackages = { "font", "loadingtip", "servicetarget" };
		const int PackageSize = 256 * 1024;
		static readonly SortedSet<string> bundles = new SortedSet<string>(StringComparer.Ordinal);

		/// <summary>Puts a blank asset bundle of that name (its path under the client's AssetBundles folder,
		/// lower case as the client loads it) into the patch's "assets" pack.</summary>
		public static void Bundle(params string[] names)
		{
			foreach (string name in names) bundles.Add(name.ToLowerInvariant());
		}

		static void RegisterPatch()
		{
			// What the lobby loads on entry: its theme, its management menu, the character's model and shadow.
			Bundle("lobby/theme/lobbytheme-default", "ui/prefab/lobby/uilobbymanagementmenu-default", "character/char_lobby", "effect/fx_character_shadow");
			// The characters' models that the tables name (RES_Char, RES_Costume), which the lobby home shows.
			foreach (JObject row in Tables.Rows("RES_Char"))
				if (row["Model"] != null) Bundle("character/" + row.Value<string>("Model"));
			foreach (JObject row in Tables.Rows("RES_Costume"))
				foreach (string grade in new[] { "C", "B", "A", "S", "SS" })
					if (row["Model_" + grade] != null) Bundle("character/" + row.Value<string>("Model_" + grade));
			// The dice models that the tables name (RES_Dice).
			foreach (JObject row in Tables.Rows("RES_Dice"))
				if (row["DiceModelPrefab"] != null) Bundle("dice3d/" + row.Value<string>("DiceModelPrefab"));
			// The common message box and the toast the lobby's screens open, the colours the lobby reads.
			Bundle("ui/prefab/popup/ui_commonpopup_out", "ui/prefab/etc/panel(main_ui_toast)", "common/color_info_manager");
			// The scenes the title loads from bundles (a new player first chooses a character).
			Bundle("scene/characterselect");
			// The loading tips the patch window shows while it downloads.
			Bundle("loadingtip/loadingtipguides-korea");
			foreach (string name in firstPackages)
				OnFile("/bundles/" + name, () => new byte[PackageSize]);
			OnFile("/bundles/assets.zip", AssetsPack);
			On("/resource/last", r =>
			{
				JArray resources = new JArray();
				foreach (string name in firstPackages)
					resources.Add(Resource(name, name, 1, PackageSize, false));
				// The pack's version follows its contents, so a player who has an older pack downloads the new one.
				resources.Add(Resource("assets", "assets.zip", AssetsVersion(), AssetsPack().Length, true));
				return new JObject { ["lastResVer"] = 1, ["resources"] = resources };
			});
		}

		static JObject Resource(string name, string file, int version, long size, bool zip)
		{
			return new JObject
			{
				["ResName"] = name, ["ResVer"] = version, ["ResUrl"] = Server.Url + "bundles/" + file,
				["ResDir"] = "", ["ResSize"] = size, ["OriginSize"] = size, ["IsCompress"] = zip ? 1 : 0,
			};
		}

		static int AssetsVersion()
		{
			int hash = 17;
			foreach (char c in string.Join("\n", bundles)) hash = unchecked(hash * 31 + c);
			return (hash & 0x7fffffff) % 1000000 + 1;
		}

		// A zip of one blank file for each bundle, at its path.
		static byte[] AssetsPack()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
					foreach (string name in bundles)
						using (Stream entry = zip.CreateEntry(name).Open()) entry.WriteByte(0);
				return stream.ToArray();
			}
		}
	}
}
