// The game server's plain stand-in: the resource patch. /resource/last names a version and a few blank asset
// bundles (the packages the patch window fetches first) that this stand-in serves for download at
// /bundles/<name>; the client downloads each and shows the progress. The game tables are not handed by the
// patch: the game reads its shipped copies.
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static partial class Http
	{
		/// <summary>The resource version the stand-in serves.</summary>
		const int ResourceVersion = 1;

		/// <summary>The blank bundles and their sizes in bytes.</summary>
		static readonly string[] bundleNames = { "font", "loadingtip", "servicetarget" };
		const int BundleSize = 256 * 1024;

		static void RegisterPatch()
		{
			foreach (string name in bundleNames)
				OnFile("/bundles/" + name, () => new byte[BundleSize]);
			On("/resource/last", r =>
			{
				JArray resources = new JArray();
				foreach (string name in bundleNames)
					resources.Add(new JObject
					{
						["ResName"] = name, ["ResVer"] = ResourceVersion, ["ResUrl"] = Server.Url + "bundles/" + name,
						["ResDir"] = "", ["ResSize"] = BundleSize, ["OriginSize"] = BundleSize, ["IsCompress"] = 0,
					});
				return new JObject { ["lastResVer"] = ResourceVersion, ["resources"] = resources };
			});
		}
	}
}
