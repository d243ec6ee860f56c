// Stands in for the Unity engine (UnityEngine.Resources, ResourceRequest, TextAsset). The project's art
// is not here: a prefab loaded by name is a blank GameObject (an asset, outside every scene) carrying the
// component the caller asks for, or else the components the host registered for the asset's last path part
// (Player.RegisterPrefab: the prefab wiring that is not here, with the views a host's build adds to it), or
// else the one whose class that part names; other assets are blank objects of the type asked for. Text
// assets are the files the project ships under Player.ResourcesFolder (path + .json, .txt, .bytes, ...);
// none there means null, as for a missing asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }

		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".json", ".txt", ".bytes", ".asset", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + "|" + path;
			Object o;
			if (s_Cache.TryGetValue(key, out o) && o) return o;
			o = Assets.Resolve(path, systemTypeInstance, FindFile(path));
			if (!ReferenceEquals(o, null)) s_Cache[key] = o;
			return o;
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest();
			r.m_Asset = Load(path, type);
			Player.Post(r.SetDone);
			return r;
		}

		// The shipped text files of a folder (text assets only: nothing else is here).
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> r = new List<Object>();
			string dir = Path.Combine(Player.ResourcesFolder, path);
			if (!typeof(TextAsset).IsAssignableFrom(systemTypeInstance) && systemTypeInstance != typeof(Object) || !Directory.Exists(dir)) return r.ToArray();
			foreach (string f in Directory.GetFiles(dir))
			{
				if (Array.IndexOf(s_TextExtensions, Path.GetExtension(f).ToLowerInvariant()) < 0) continue;
				string rel = (path.Length > 0 ? path.TrimEnd('/') + "/" : "") + Path.GetFileNameWithoutExtension(f);
				r.Add(Load(rel, typeof(TextAsset)));
			}
			return r.ToArray();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> p in new List<KeyValuePair<string, Object>>(s_Cache))
				if (ReferenceEquals(p.Value, assetToUnload)) s_Cache.Remove(p.Key);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			Player.Post(op.SetDone);
			return op;
		}

		static string FindFile(string path)
		{
			foreach (string ext in s_TextExtensions)
			{
				string f = Path.Combine(Player.ResourcesFolder, path + ext);
				if (File.Exists(f)) return f;
			}
			return null;
		}

		internal static void ResetAll() { s_Cache.Clear(); Assets.ResetAll(); }
	}

	// The placeholders shared by Resources and AssetBundle.
	internal static class Assets
	{
		static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>();
		static readonly Dictionary<string, Type[]> s_Prefabs = new Dictionary<string, Type[]>(StringComparer.OrdinalIgnoreCase);

		static readonly Dictionary<string, Action<GameObject>> s_Builds = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);
		internal static int Building;           // > 0 while a prefab's build runs: the objects it makes are assets

		internal static void RegisterPrefab(string assetName, Type[] components, Action<GameObject> build = null)
		{
			s_Prefabs[LastPart(assetName)] = components ?? new Type[0];
			if (build != null) s_Builds[LastPart(assetName)] = build; else s_Builds.Remove(LastPart(assetName));
		}
		internal static void ResetAll() { s_Prefabs.Clear(); s_Builds.Clear(); }

		internal static string LastPart(string path)
		{
			string n = path.Replace('\\', '/');
			int slash = n.LastIndexOf('/');
			if (slash >= 0) n = n.Substring(slash + 1);
			int dot = n.LastIndexOf('.');
			return dot > 0 ? n.Substring(0, dot) : n;
		}

		// The class of that name (a component or ScriptableObject) in the loaded assemblies, if any.
		internal static Type ClassNamed(string name)
		{
			Type found;
			if (s_Classes.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && !t.IsAbstract && !t.ContainsGenericParameters && (typeof(Component).IsAssignableFrom(t) || typeof(ScriptableObject).IsAssignableFrom(t))) { found = t; break; }
				if (found != null) break;
			}
			s_Classes[name] = found;
			return found;
		}

		internal static GameObject Prefab(string name, Type component)
		{
			GameObject go = new GameObject(name, true);
			Type[] registered;
			if (s_Prefabs.TryGetValue(name, out registered))
			{
				foreach (Type t in registered) if (t != null && !go.GetComponent(t)) go.AddComponent(t);
				Action<GameObject> build;
				if (s_Builds.TryGetValue(name, out build))
				{
					Building++;
					try { build(go); } finally { Building--; }
				}
			}
			else if (component != null) go.AddComponent(component);
			return go;
		}

		// What a load of that path and type gives: see the head of Resources.cs.
		internal static Object Resolve(string path, Type type, string file)
		{
			string name = LastPart(path);
			if (typeof(TextAsset).IsAssignableFrom(type))
				return file != null ? new TextAsset(File.ReadAllBytes(file), name) : null;
			Type named = ClassNamed(name);
			if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject) || type == typeof(Object) && named != null && typeof(ScriptableObject).IsAssignableFrom(named))
			{
				Type st = type == typeof(Object) ? named : type;
				if (st.IsAbstract) return null;
				ScriptableObject so = ScriptableObject.CreateInstance(st);
				so.name = name;
				if (file != null)
				{
					string text = new TextAsset(File.ReadAllBytes(file), name).text;
					if (text.TrimStart().StartsWith("{")) JsonUtility.FromJsonOverwrite(text, so);
				}
				return so;
			}
			if (type == typeof(Object) && file != null) return new TextAsset(File.ReadAllBytes(file), name);
			if (type == typeof(Object) || type == typeof(GameObject))
				return Prefab(name, named != null && typeof(Component).IsAssignableFrom(named) ? named : null);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type.IsInterface) return null;
				GameObject go = Prefab(name, named != null && typeof(Component).IsAssignableFrom(named) && !type.IsAssignableFrom(named) ? named : null);
				return go.GetComponent(type) ?? go.AddComponent(type);
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object blank;
			try { blank = (Object)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { blank = (Object)RuntimeHelpers.GetUninitializedObject(type); }
			blank.name = name;
			return blank;
		}
	}
}
