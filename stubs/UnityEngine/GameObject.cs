// Stands in for the Unity engine (UnityEngine.GameObject): the hierarchy's nodes, their components,
// activation (with Awake/OnEnable/OnDisable as Unity calls them) and the message sending by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;                 // a prefab or bundle asset: outside every scene, gets no messages
		internal SceneManagement.SceneData m_Scene;
		internal int m_FillDepth;                // how deep in the filling of serialized references it was made
		internal Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		// Made while the host builds a prefab's views (Player.RegisterPrefab with a build), it is part of that asset.
		public GameObject(string name) : this(name, Assets.Building > 0) { }
		public GameObject(string name, params Type[] components) : this(name, Assets.Building > 0) { foreach (Type t in components) AddComponent(t); }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset) Player.RegisterGameObject(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, whereas Unity throws a UnityException when
		/// the tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		int m_Layer;
		public int layer
		{
			get { return m_Layer; }
			set { if (value < 0 || value > 31) { Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]"); return; } m_Layer = value; }
		}
		public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.SceneOf(this); } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		[Obsolete("gameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Player.ActiveChanged(this, was);
		}
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Player.AddComponent(this, componentType, Player.FromSceneOrPrefab(this)); }

		static bool Is(Component c, Type type) { return !c.m_Destroyed && type.IsInstanceOfType(c); }
		static bool NameIs(Component c, string type) { Type t = c.GetType(); return !c.m_Destroyed && (t.Name == type || t.FullName == type); }

		/// <summary>
		/// A T that is neither a Component nor an interface simply finds nothing here and yields
		/// default(T); Unity throws an ArgumentException saying the requested component must derive
		/// from MonoBehaviour or Component or be an interface.
		/// </summary>
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { foreach (Component c in m_Components) if (Is(c, type)) return c; return null; }
		public Component GetComponent(string type) { foreach (Component c in m_Components) if (NameIs(c, type)) return c; return null; }
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public T[] GetComponents<T>() { List<T> r = new List<T>(); foreach (Component c in m_Components) if (Is(c, typeof(T))) r.Add((T)(object)c); return r.ToArray(); }
		public Component[] GetComponents(Type type) { List<Component> r = new List<Component>(); foreach (Component c in m_Components) if (Is(c, type)) r.Add(c); return r.ToArray(); }
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

		// Depth first, this object first; inactive objects only when asked.
		void Collect(Type type, bool includeInactive, List<Component> into, bool firstOnly)
		{
			if (!includeInactive && !activeInHierarchy) return;
			Walk(m_Transform, type, includeInactive, into, firstOnly);
		}
		static bool Walk(Transform t, Type type, bool includeInactive, List<Component> into, bool firstOnly)
		{
			GameObject go = t.m_GameObject;
			if (!includeInactive && !go.m_ActiveSelf) return false;
			foreach (Component c in go.m_Components)
				if (Is(c, type)) { into.Add(c); if (firstOnly) return true; }
			foreach (Transform child in t.m_Children.ToArray())
				if (Walk(child, type, includeInactive, into, firstOnly)) return true;
			return false;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { List<Component> r = new List<Component>(); Collect(type, includeInactive, r, true); return r.Count > 0 ? r[0] : null; }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<Component> r = new List<Component>(); Collect(typeof(T), includeInactive, r, false); return r.ConvertAll(c => (T)(object)c).ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { List<Component> r = new List<Component>(); Collect(type, includeInactive, r, false); return r.ToArray(); }

		// This object and its parents, active ones only unless asked.
		List<Component> CollectUp(Type type, bool includeInactive, bool firstOnly)
		{
			List<Component> r = new List<Component>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
				foreach (Component c in t.m_GameObject.m_Components)
					if (Is(c, type)) { r.Add(c); if (firstOnly) return r; }
			}
			return r;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public T GetComponentInParent<T>(bool includeInactive) { List<Component> r = CollectUp(typeof(T), includeInactive, true); return r.Count > 0 ? (T)(object)r[0] : default(T); }
		public Component GetComponentInParent(Type type) { List<Component> r = CollectUp(type, false, true); return r.Count > 0 ? r[0] : null; }
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return CollectUp(typeof(T), includeInactive, false).ConvertAll(c => (T)(object)c).ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Player.SendMessage(this, methodName, value, options, 0); }
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Player.SendMessage(this, methodName, parameter, options, 1); }

		// By name or path ("a/b/c"; a leading '/' means from a root), active objects only.
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Player.LiveObjects())
			{
				if (go.name != first || !go.activeInHierarchy) continue;
				if (fromRoot && go.m_Transform.m_Parent != null) continue;
				if (slash < 0) return go;
				Transform t = go.m_Transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// An undefined tag just finds nothing here and returns null, while Unity throws a
		/// UnityException for it; Unity also offers FindWithTag and FindGameObjectsWithTag, which
		/// this stub lacks.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { foreach (GameObject go in Player.LiveObjects()) if (go.tag == tag && go.activeInHierarchy) return go; return null; }
	}
}
