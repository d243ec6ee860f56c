// Stands in for the Unity engine (UnityEngine.SceneManagement): scenes whose root objects come from a
// registration that the host or the tests make (SceneManager.RegisterScene), loaded at the start of the
// next frame as Unity does; loading a scene alone destroys the objects of the scenes loaded before, but
// for those kept with DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	internal sealed class SceneData
	{
		static int s_NextHandle = 1;
		internal readonly int handle = s_NextHandle++;
		internal string name;
		internal int buildIndex;
		internal bool isLoaded;
	}

	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene : IEquatable<Scene>
	{
		internal SceneData m_Data;
		internal Scene(SceneData data) { m_Data = data; }

		public int handle { get { return m_Data != null ? m_Data.handle : 0; } }
		public string name { get { return m_Data != null ? m_Data.name : null; } }
		public int buildIndex { get { return m_Data != null ? m_Data.buildIndex : -1; } }
		public bool isLoaded { get { return m_Data != null && m_Data.isLoaded; } }
		public bool IsValid() { return m_Data != null; }
		/// <summary>
		/// Both overloads give an empty result in this stub for a scene that is invalid or not
		/// loaded, unlike Unity, which throws an ArgumentException for such a scene.
		/// </summary>
		public GameObject[] GetRootGameObjects() { return SceneManager.Roots(m_Data).ToArray(); }
		public void GetRootGameObjects(List<GameObject> rootGameObjects) { rootGameObjects.Clear(); rootGameObjects.AddRange(SceneManager.Roots(m_Data)); }

		public static bool operator ==(Scene lhs, Scene rhs) { return lhs.handle == rhs.handle; }
		public static bool operator !=(Scene lhs, Scene rhs) { return lhs.handle != rhs.handle; }
		public override bool Equals(object other) { return other is Scene && this == (Scene)other; }
		public bool Equals(Scene other) { return this == other; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		sealed class Registration { public string Name; public int BuildIndex; public Type[] Roots; public Action Build; }
		sealed class LoadRequest { public Registration Scene; public LoadSceneMode Mode; public AsyncOperation Operation; public bool Started; }

		static readonly List<Registration> s_Registered = new List<Registration>();
		static readonly List<SceneData> s_Loaded = new List<SceneData>();
		static readonly List<LoadRequest> s_Requests = new List<LoadRequest>();
		static SceneData s_Active, s_DontDestroy, s_Creation;

		static SceneManager() { ResetAll(); }

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		// ---------------------------------------------------------------- the host's and the tests' API

		/// <summary>Registers a scene (its build index is the order of registration): loading it makes one root
		/// GameObject per type, named after the type and carrying that component. Registering a name again replaces it.</summary>
		public static void RegisterScene(string name, params Type[] rootComponents) { Register(name, rootComponents, null); }

		/// <summary>Registers a scene whose loading runs <paramref name="build"/>; the objects it makes go to the new scene.</summary>
		public static void RegisterScene(string name, Action build) { Register(name, null, build); }

		static void Register(string name, Type[] roots, Action build)
		{
			Registration r = s_Registered.Find(x => x.Name == name);
			if (r == null) { r = new Registration { Name = name, BuildIndex = s_Registered.Count }; s_Registered.Add(r); }
			r.Roots = roots ?? new Type[0];
			r.Build = build;
		}

		// ---------------------------------------------------------------- Unity's API

		public static Scene GetActiveScene() { return new Scene(s_Active); }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Request(Lookup(sceneName), mode, null); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Request(Lookup(sceneBuildIndex), mode, null); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Request(Lookup(sceneName), mode, new AsyncOperation()); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Request(Lookup(sceneBuildIndex), mode, new AsyncOperation()); }

		// ---------------------------------------------------------------- engine-internal

		static Registration Lookup(string name)
		{
			Registration r = s_Registered.Find(x => x.Name == name);
			if (r == null) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
			return r;
		}
		static Registration Lookup(int buildIndex)
		{
			if (buildIndex < 0 || buildIndex >= s_Registered.Count) { Debug.LogError("Cannot load scene: Invalid scene index: " + buildIndex); return null; }
			return s_Registered[buildIndex];
		}

		static AsyncOperation Request(Registration r, LoadSceneMode mode, AsyncOperation op)
		{
			if (r == null) return null;
			s_Requests.Add(new LoadRequest { Scene = r, Mode = mode, Operation = op });
			return op;
		}

		// At the start of each frame: a plain load happens at once, an async one reaches 0.9 in its first
		// frame and is activated in a later one once allowSceneActivation holds; loads go in order.
		internal static void ProcessLoads()
		{
			while (s_Requests.Count > 0)
			{
				LoadRequest r = s_Requests[0];
				AsyncOperation op = r.Operation;
				if (op != null)
				{
					if (!r.Started) { r.Started = true; op.m_Progress = 0.9f; return; }
					if (!op.allowSceneActivation) return;
				}
				s_Requests.RemoveAt(0);
				Activate(r.Scene, r.Mode);
				if (op != null) op.SetDone();
			}
		}

		static void Activate(Registration r, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (SceneData s in s_Loaded.ToArray()) UnloadNow(s);
			SceneData sd = new SceneData { name = r.Name, buildIndex = r.BuildIndex, isLoaded = true };
			s_Loaded.Add(sd);
			if (mode == LoadSceneMode.Single) s_Active = sd;
			s_Creation = sd;
			Player.Suspend();
			try
			{
				foreach (Type t in r.Roots) new GameObject(t.Name).AddComponent(t);
				if (r.Build != null) r.Build();
			}
			catch (Exception e) { Debug.LogException(e); }
			finally { s_Creation = null; Player.Resume(); }
			UnityAction<Scene, LoadSceneMode> h = sceneLoaded;
			if (h != null)
			{
				try { h(new Scene(sd), mode); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		static void UnloadNow(SceneData s)
		{
			foreach (GameObject root in Roots(s)) Player.DestroyNow(root);
			s.isLoaded = false;
			s_Loaded.Remove(s);
			UnityAction<Scene> h = sceneUnloaded;
			if (h != null)
			{
				try { h(new Scene(s)); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static SceneData CreationScene { get { return s_Creation ?? s_Active; } }
		// While a scene's registration builds its objects (they come from the scene).
		internal static bool Building { get { return s_Creation != null; } }

		internal static SceneData SceneDataOf(GameObject go) { return go.m_Transform.root.m_GameObject.m_Scene; }
		internal static Scene SceneOf(GameObject go) { return go.m_IsAsset ? new Scene() : new Scene(SceneDataOf(go)); }

		internal static List<GameObject> Roots(SceneData s)
		{
			List<GameObject> r = new List<GameObject>();
			if (s == null) return r;
			foreach (GameObject go in Player.LiveObjects())
				if (go.m_Transform.m_Parent == null && go.m_Scene == s) r.Add(go);
			return r;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go == null || go.m_IsAsset) return;
			if (go.m_Transform.m_Parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
			go.m_Scene = s_DontDestroy;
		}

		internal static void ResetAll()
		{
			s_Registered.Clear(); s_Loaded.Clear(); s_Requests.Clear();
			sceneLoaded = null; sceneUnloaded = null;
			s_DontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true };
			s_Active = new SceneData { name = "", buildIndex = -1, isLoaded = true };
			s_Loaded.Add(s_Active);
			s_Creation = null;
		}
	}
}
