// Stands in for the Unity engine (UnityEngine.AssetBundle and its requests, AssetBundleManifest, Hash128,
// Caching). A bundle file's contents cannot be read here: a bundle loads when its file exists and then
// gives, for any asset name, the same blank placeholders as Resources (no text assets); it lists no names.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
		readonly string m_Path;
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

		AssetBundle(string path, string name) { m_Path = path; this.name = name; }

		static AssetBundle Open(string path, string name)
		{
			if (path != null && s_Loaded.Exists(b => b.m_Path == path))
			{
				Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
				return null;
			}
			AssetBundle b = new AssetBundle(path, name);
			s_Loaded.Add(b);
			return b;
		}

		public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0u, 0ul); }
		public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path, crc, 0ul); }
		/// <summary>
		/// Here crc and offset are ignored and only the file's existence is checked. Unity starts
		/// reading the bundle at byte offset and, when crc is not zero, fails to load if the
		/// content's CRC does not match.
		/// </summary>
		public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
		{
			if (path == null || !File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			return Open(Path.GetFullPath(path), Path.GetFileName(path).ToLowerInvariant());
		}
		public static AssetBundle LoadFromMemory(byte[] binary) { return LoadFromMemory(binary, 0u); }
		public static AssetBundle LoadFromMemory(byte[] binary, uint crc)
		{
			if (binary == null || binary.Length == 0) { Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'."); return null; }
			// The bytes are never read here, so any non-empty array loads. Unity fails and returns
			// null when the data is not a valid bundle.
			return Open(null, "");
		}
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return Later(LoadFromMemory(binary)); }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { return Later(LoadFromMemory(binary, crc)); }
		static AssetBundleCreateRequest Later(AssetBundle b) { AssetBundleCreateRequest r = new AssetBundleCreateRequest(); r.m_Bundle = b; Player.Post(r.SetDone); return r; }

		public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (AssetBundle b in s_Loaded.ToArray()) b.Unload(unloadAllObjects); }

		public string[] GetAllAssetNames() { return new string[0]; }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name, Type type)
		{
			if (m_Destroyed) { Debug.LogError("AssetBundle has been unloaded"); return null; }
			if (name == null) throw new NullReferenceException("The input asset name cannot be null.");
			string key = type.FullName + "|" + name;
			Object o;
			if (m_Assets.TryGetValue(key, out o) && o) return o;
			o = Assets.Resolve(name, type, null);
			if (!ReferenceEquals(o, null)) m_Assets[key] = o;
			return o;
		}
		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest r = new AssetBundleRequest();
			Object o = LoadAsset(name, type);
			r.m_Assets = ReferenceEquals(o, null) ? new Object[0] : new[] { o };
			Player.Post(r.SetDone);
			return r;
		}
		/// <summary>
		/// These always return empty arrays here. Unity returns every asset in the bundle, or every
		/// one of the given type.
		/// </summary>
		public Object[] LoadAllAssets() { return new Object[0]; }
		public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }
		public Object[] LoadAllAssets(Type type) { return new Object[0]; }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in m_Assets.Values) Player.DestroyNow(o);
			m_Assets.Clear();
			s_Loaded.Remove(this);
			m_Destroyed = true;
		}

		internal static void ResetAll() { s_Loaded.Clear(); }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundle m_Bundle;
		public AssetBundle assetBundle { get { return m_Bundle; } }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		internal Object[] m_Assets = new Object[0];
		public Object asset { get { return m_Assets.Length > 0 ? m_Assets[0] : null; } }
	}

	// A manifest read from no bundle: it knows no bundles, dependencies or hashes.
	public class AssetBundleManifest : Object
	{
		public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
		public Hash128 GetAssetBundleHash(string assetBundleName) { return new Hash128(); }
	}

	[Serializable]
	public struct Hash128 : IEquatable<Hash128>
	{
		ulong m_Hi, m_Lo;
		public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3) { m_Lo = ((ulong)u32_1 << 32) | u32_0; m_Hi = ((ulong)u32_3 << 32) | u32_2; }
		public bool isValid { get { return m_Hi != 0 || m_Lo != 0; } }
		public static Hash128 Parse(string hashString)
		{
			Hash128 h = new Hash128();
			string s = (hashString ?? "").PadRight(32, '0');
			h.m_Lo = Convert.ToUInt64(s.Substring(0, 16), 16);
			h.m_Hi = Convert.ToUInt64(s.Substring(16, 16), 16);
			return h;
		}
		public override string ToString() { return m_Lo.ToString("x16") + m_Hi.ToString("x16"); }
		public static bool operator ==(Hash128 a, Hash128 b) { return a.m_Hi == b.m_Hi && a.m_Lo == b.m_Lo; }
		public static bool operator !=(Hash128 a, Hash128 b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is Hash128 && this == (Hash128)obj; }
		public bool Equals(Hash128 other) { return this == other; }
		public override int GetHashCode() { return m_Hi.GetHashCode() ^ m_Lo.GetHashCode(); }
	}

	// The download cache of bundles: always ready, holding nothing.
	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static bool IsVersionCached(string url, int version) { return false; }
		public static bool IsVersionCached(string url, Hash128 hash) { return false; }
	}
}
