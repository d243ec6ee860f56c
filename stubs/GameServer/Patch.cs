// The game server's plain stand-in: the resource patch. /resource/last names the packs of this version for the
// asset-bundle platform of the requesting device (the header's Device: Android, iOS, "Facebook" for the Windows
// player, OSX), which the stand-in serves for download at /bundles/<platform>/<file>: the platform's manifest
// bundle (named as the platform; the engine stand-in reads a blank AssetBundleManifest from it), the three
// packages the patch window fetches first (font and loadingtip blank; servicetarget a zip of the bundles under
// its folder, the voices, as a blank file of its name would stand where that folder goes) and a zip pack
// "assets" holding a blank asset bundle file for each other bundle the screens load (the art is not here: the
// engine stand-in gives a blank placeholder for what a bundle holds). A device of no such platform gets a
// failure.
// A group whose screens load a bundle names it with Bundle("dir/name") in its Register method.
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
		static readonly string[] firstPackages = { "font", "loadingtip" };
		const string ServiceTarget = "servicetarget";
		const int PackageSize = 256 * 1024;
		static readonly SortedSet<string> bundles = new SortedSet<string>(StringComparer.Ordinal);
		// The Global service target's voice folders: English, and Korean when the player chooses it.
		static readonly string[] voiceFolders = { "servicetarget/common/language/english/sound/voice", "servicetarget/global/language/korean/sound/voice" };

		/// <summary>Puts a blank asset bundle of that name (its path under the client's AssetBundles folder,
		/// lower case as the client loads it) into the patch's "assets" pack.</summary>
		public static void Bundle(params string[] names)
		{
			foreach (string name in names) bundles.Add(name.ToLowerInvariant());
		}

		/// <summary>The maps of a stage table's rows (their boards' settings' RES_MapBG), in that folder of map/.</summary>
		static void MapBundles(string stages, string folder)
		{
			foreach (JObject stage in Tables.Rows(stages).OfType<JObject>())
				foreach (JObject setting in Tables.Rows("SlotData/" + (string)stage["StageFileName"] + "_setting").OfType<JObject>())
					Bundle("map/" + folder + "/" + (string)setting["RES_MapBG"]);
		}

		static void RegisterPatch()
		{
			// What the lobby loads on entry: its theme, its management menu, the character's model and shadow, the banner's
			// default picture (the banner shows in Korean); the effects of the money gained and spent (LobbySceneController).
			Bundle("lobby/theme/lobbytheme-default", "ui/prefab/lobby/uilobbymanagementmenu-default", "character/char_lobby", "effect/fx_character_shadow",
				"ui/texture/common/defaultimage", "effect/fx_ui_add_coin", "effect/fx_ui_subtract_coin", "effect/fx_ui_add_jewel", "effect/fx_ui_add_goldbar");
			// The characters' models that the tables name (RES_Char, RES_Costume), which the lobby home shows,
			// and their whole-body pictures (ImagePrefab), which the character choice loads.
			foreach (JObject row in Tables.Rows("RES_Char"))
			{
				if (row["Model"] != null) Bundle("character/" + row.Value<string>("Model"));
				if (row["ImagePrefab"] != null) Bundle("character2d/" + row.Value<string>("ImagePrefab"));
			}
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
			// The sounds the Sound tables name: music and effects under sound/, the voices under the voice folders.
			foreach (string table in new[] { "BGM", "FX", "Voice" })
				foreach (JObject row in Tables.Rows("Sound/" + table))
					foreach (string dir in table != "Voice" ? new[] { "sound/" + table } : voiceFolders)
						Bundle(dir + "/" + row.Value<string>("FileName"));
			foreach (string platform in bundlePlatforms.Values)
			{
				OnFile("/bundles/" + platform + "/" + platform, () => new byte[1]);
				foreach (string name in firstPackages)
					OnFile("/bundles/" + platform + "/" + name, () => new byte[PackageSize]);
				OnFile("/bundles/" + platform + "/" + ServiceTarget + ".zip", () => Pack(true));
				OnFile("/bundles/" + platform + "/assets.zip", () => Pack(false));
			}
			On("/resource/last", r =>
			{
				string platform;
				string device = r.Header != null ? (string)r.Header["Device"] : null;
				if (device == null || !bundlePlatforms.TryGetValue(device, out platform))
					return Fail(1, "no asset bundles for the device " + device);
				JArray resources = new JArray();
				// The manifest knows the bundles of the assets pack: it changes with it.
				resources.Add(Resource(platform, platform, platform, Version(bundles), 1, false));
				foreach (string name in firstPackages)
					resources.Add(Resource(platform, name, name, 1, PackageSize, false));
				// A pack's version follows its contents, so a player who has an older pack downloads the new one.
				resources.Add(Resource(platform, ServiceTarget, ServiceTarget + ".zip", Version(PackBundles(true)), Pack(true).Length, true));
				resources.Add(Resource(platform, "assets", "assets.zip", Version(PackBundles(false)), Pack(false).Length, true));
				return new JObject { ["lastResVer"] = 1, ["resources"] = resources };
			});
		}

		// The devices (RuntimePlatform names) the game builds asset bundles for, and their bundles' platform.
		static readonly Dictionary<string, string> bundlePlatforms = new Dictionary<string, string>
		{
			["Android"] = "Android", ["IPhonePlayer"] = "iOS", ["WindowsPlayer"] = "Facebook", ["OSXPlayer"] = "OSX",
		};

		static JObject Resource(string platform, string name, string file, int version, long size, bool zip)
		{
			return new JObject
			{
				["ResName"] = name, ["ResVer"] = version, ["ResUrl"] = Server.Url + "bundles/" + platform + "/" + file,
				["ResDir"] = "", ["ResSize"] = size, ["OriginSize"] = size, ["IsCompress"] = zip ? 1 : 0,
			};
		}

		static int Version(IEnumerable<string> names)
		{
			int hash = 17;
			foreach (char c in string.Join("\n", names)) hash = unchecked(hash * 31 + c);
			return (hash & 0x7fffffff) % 1000000 + 1;
		}

		// The bundles of a pack: the service target's (those under its folder), or the assets pack's (the others).
		static IEnumerable<string> PackBundles(bool serviceTarget)
		{
			return bundles.Where(b => b.StartsWith(ServiceTarget + "/", StringComparison.Ordinal) == serviceTarget);
		}

		// A zip of one blank file for each bundle of the pack, at its path.
		static byte[] Pack(bool serviceTarget)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
					foreach (string name in PackBundles(serviceTarget))
						using (Stream entry = zip.CreateEntry(name).Open()) entry.WriteByte(0);
				return stream.ToArray();
			}
		}
	}
}
