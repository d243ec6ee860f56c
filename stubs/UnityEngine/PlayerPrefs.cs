// Stands in for the Unity engine (UnityEngine.PlayerPrefs): ints, floats and strings by key, kept in
// PlayerPrefs.json under Application.persistentDataPath (written on every change and on Save).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Loads the key map from the JSON file on first use, starting empty with a warning if the file
	/// cannot be read. Values are stored as invariant-culture text tagged with their kind, and a
	/// getter returns its default when the key is missing or holds another kind.
	/// </summary>
	public static class PlayerPrefs
	{
		// key -> [kind ("int", "float", "string"), value as text]
		static Dictionary<string, string[]> s_Prefs;
		static readonly object s_Lock = new object();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (s_Prefs != null) return s_Prefs;
				s_Prefs = new Dictionary<string, string[]>();
				string path = FilePath;
				if (File.Exists(path))
				{
					try { s_Prefs = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? new Dictionary<string, string[]>(); }
					catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message); }
				}
				return s_Prefs;
			}
		}

		static void Set(string key, string kind, string value) { lock (s_Lock) { Prefs[key] = new[] { kind, value }; Save(); } }
		static string Get(string key, string kind) { lock (s_Lock) { string[] v; return Prefs.TryGetValue(key, out v) && v.Length == 2 && v[0] == kind ? v[1] : null; } }

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, "float"); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
		public static bool HasKey(string key) { lock (s_Lock) return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (s_Lock) { if (Prefs.Remove(key)) Save(); } }
		public static void DeleteAll() { lock (s_Lock) { Prefs.Clear(); Save(); } }

		public static void Save()
		{
			lock (s_Lock)
			{
				if (s_Prefs == null) return;
				File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Prefs));
			}
		}

		// Drops what is held in memory; the next use reads the file under the (maybe new) data folder.
		internal static void ResetAll() { lock (s_Lock) s_Prefs = null; }
	}
}
