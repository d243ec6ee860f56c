// The game server's plain stand-in: the shipped game tables (src/Resources/XML/KR/<name>.json, the same files
// the game reads), so that the ids the stand-in hands out are the ones the game finds in its tables.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Tables
	{
		static readonly Dictionary<string, JArray> cache = new Dictionary<string, JArray>();

		/// <summary>The rows of the shipped table of that name (an empty list when there is no such table).</summary>
		public static JArray Rows(string name)
		{
			lock (cache)
			{
				JArray rows;
				if (cache.TryGetValue(name, out rows)) return rows;
				rows = new JArray();
				string path = Find(name + ".json");
				if (path != null)
				{
					JToken json = JToken.Parse(File.ReadAllText(path));
					if (json is JArray) rows = (JArray)json;
					else if (json is JObject)
					{
						// A table kept as an object holding its row list under one key.
						foreach (JProperty p in ((JObject)json).Properties())
							if (p.Value is JArray) { rows = (JArray)p.Value; break; }
					}
				}
				else Server.Log("no table " + name);
				cache[name] = rows;
				return rows;
			}
		}

		/// <summary>The first row whose field has that value, or null.</summary>
		public static JObject Row(string name, string field, object value)
		{
			foreach (JObject row in Rows(name))
				if (row[field] != null && row[field].ToString() == Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture))
					return row;
			return null;
		}

		// Beside the program (copied from the project), beside the game (its Resources), or in the source tree.
		static string Find(string file)
		{
			string baseDir = AppContext.BaseDirectory;
			foreach (string dir in new[] { Path.Combine(baseDir, "Tables"), Path.Combine(baseDir, "Resources", "XML", "KR") })
				if (In(dir, file) != null) return In(dir, file);
			for (DirectoryInfo d = new DirectoryInfo(baseDir); d != null; d = d.Parent)
			{
				string p = In(Path.Combine(d.FullName, "src", "Resources", "XML", "KR"), file);
				if (p != null) return p;
			}
			return null;
		}

		// A table in a folder of its own (PVPMode/PvpStage, as TableMGR names it) is found by its file name too.
		static string In(string dir, string file)
		{
			if (File.Exists(Path.Combine(dir, file))) return Path.Combine(dir, file);
			if (!Directory.Exists(dir) || file.Contains("/")) return null;
			string[] found = Directory.GetFiles(dir, file, SearchOption.AllDirectories);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
