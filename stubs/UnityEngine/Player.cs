// Stands in for the Unity engine: the player loop. Not a Unity type: the host and the tests run frames
// through it (Player.RunFrames) and reset it (Player.Reset). It keeps the live objects, calls the message
// methods found by name (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationPause/Focus/Quit) in Unity's order, runs coroutines and Invoke, destroys objects at the end
// of the frame, clones objects for Instantiate, fills the null serialized references of components from a
// scene or a prefab with blank objects and gives null serialized strings, arrays, lists and [Serializable]
// class fields of those, of clones and of ScriptableObjects what Unity's deserializer gives.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		// ---------------------------------------------------------------- the host's and the tests' API

		/// <summary>Unscaled seconds one frame lasts (Time.unscaledDeltaTime); Time.deltaTime is this times Time.timeScale.</summary>
		public static float FrameTime { get; set; } = 1f / 30f;

		/// <summary>The folder under which Application.persistentDataPath, temporaryCachePath and dataPath lie.</summary>
		public static string DataFolder { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BlueMarble", "player");

		/// <summary>The folder that Resources.Load reads shipped text assets from (path + .json/.txt/.bytes/...).</summary>
		public static string ResourcesFolder { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>What Application.internetReachability answers.</summary>
		public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>Set once the game called Application.Quit (after OnApplicationQuit went out).</summary>
		public static bool QuitRequested { get; private set; }

		/// <summary>Every Debug.Log* line: (message, stack trace or "", type), also when the log is switched off.</summary>
		public static event Action<string, string, LogType> LogReceived;

		/// <summary>Runs <paramref name="count"/> frames: each one runs posted work and scene loads, Start for new
		/// components, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame coroutines, destroys.</summary>
		public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }

		/// <summary>Runs frames until <paramref name="condition"/> holds (checked before each frame), at most
		/// <paramref name="maxFrames"/>; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++) { if (condition()) return true; RunFrame(); }
			return condition();
		}

		/// <summary>The live root objects of every loaded scene, DontDestroyOnLoad ones included.</summary>
		public static GameObject[] GetRootObjects()
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in s_Objects) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) r.Add(go);
			return r.ToArray();
		}

		/// <summary>Sends OnApplicationPause(paused) to every live MonoBehaviour, as a player does when it is paused or resumed.</summary>
		public static void SendApplicationPause(bool paused) { Broadcast(m => m.OnApplicationPause, new object[] { paused }); }
		/// <summary>Sends OnApplicationFocus(focus) to every live MonoBehaviour.</summary>
		public static void SendApplicationFocus(bool focus) { Broadcast(m => m.OnApplicationFocus, new object[] { focus }); }

		/// <summary>Says which components a prefab loaded by that asset name carries (the wiring of the project's prefabs,
		/// which are not here): a Resources or AssetBundle load of a GameObject whose last path part is
		/// <paramref name="assetName"/> (case ignored) gives a blank GameObject carrying these components, instead of
		/// the class its name names. Registering a name again replaces it; register before the first load of that path.</summary>
		public static void RegisterPrefab(string assetName, params Type[] components) { Assets.RegisterPrefab(assetName, components); }
		/// <summary>The same, and <paramref name="build"/> then adds to each new asset of that name the views its file
		/// would hold (children, their components, the lists that name them); the objects it makes are part of the asset.</summary>
		public static void RegisterPrefab(string assetName, Action<GameObject> build, params Type[] components) { Assets.RegisterPrefab(assetName, components, build); }

		/// <summary>The player lets go of a key (Escape is the phone's back key): Input.GetKeyUp(key) is true during the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { Input.Release(key); }

		/// <summary>Destroys every object (OnDisable/OnDestroy go out), drops coroutines, invokes, pending work,
		/// scenes and prefab registrations, the cached resources and PlayerPrefs held in memory, and sets time back to 0.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GetRootObjects())
			{
				try { DestroyNow(go); } catch (Exception e) { Debug.LogException(e); }
			}
			s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_DestroyQueue.Clear(); s_Pending.Clear();
			Action ignored; while (s_Posted.TryDequeue(out ignored)) { }
			s_Suspend = 0; s_InFrame = false; s_EndOfFrame = false;
			SceneManager.ResetAll();
			Resources.ResetAll();
			AssetBundle.ResetAll();
			PlayerPrefs.ResetAll();
			Time.ResetAll();
			Input.ResetAll();
			QuitRequested = false;
		}

		// ---------------------------------------------------------------- engine-internal API

		/// <summary>Runs the action on the main thread at the start of the next frame (any thread may call).</summary>
		internal static void Post(Action action) { s_Posted.Enqueue(action); }

		internal static void Quit()
		{
			Broadcast(m => m.OnApplicationQuit, null);
			QuitRequested = true;
		}

		internal static void RaiseLog(string message, string stackTrace, LogType type)
		{
			Action<string, string, LogType> h = LogReceived;
			if (h != null) h(message, stackTrace, type);
		}

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
		static readonly List<MonoBehaviour> s_Pending = new List<MonoBehaviour>();
		static int s_Suspend;
		static bool s_InFrame, s_EndOfFrame;

		static void RunFrame()
		{
			s_InFrame = true; s_EndOfFrame = false;
			try
			{
				Time.BeginFrame(FrameTime);
				RunPosted();
				SceneManager.ProcessLoads();
				RunStarts();
				RunMessage(m => m.FixedUpdate);
				RunCoroutines(Phase.Fixed);
				RaiseStep(PhysicsStep);
				RunMessage(m => m.Update);
				RunInvokes();
				RunCoroutines(Phase.Normal);
				RaiseStep(AnimationStep);
				RunMessage(m => m.LateUpdate);
				s_EndOfFrame = true;
				RunCoroutines(Phase.EndOfFrame);
				ProcessDestroys();
			}
			finally { s_InFrame = false; s_EndOfFrame = false; }
		}

		// Runs what was posted before this frame began; what those actions post waits for the next frame.
		static void RunPosted()
		{
			Action a;
			for (int n = s_Posted.Count; n > 0 && s_Posted.TryDequeue(out a); n--)
			{
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
		}

		/// <summary>Raised each frame after FixedUpdate and its coroutines, before Update (Unity's physics pass).</summary>
		internal static event Action PhysicsStep;
		/// <summary>Raised each frame after Update, Invoke and coroutines, before LateUpdate (Unity's animation pass).</summary>
		internal static event Action AnimationStep;

		static void RaiseStep(Action step)
		{
			if (step == null) return;
			try { step(); } catch (Exception e) { Debug.LogException(e); }
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 1000; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
				{
					if (b.m_Started || !b.m_EnableSent || b.m_Destroyed) continue;
					b.m_Started = true; any = true;
					IEnumerator e = Call(b, MessagesOf(b).Start, null) as IEnumerator;
					if (e != null && !b.m_Destroyed) StartCoroutine(b, e, "Start");
				}
				if (!any) break;
			}
		}

		static void RunMessage(Func<Messages, MethodInfo> pick)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (!b.m_Started || !b.m_EnableSent || b.m_Destroyed) continue;
				MethodInfo m = pick(MessagesOf(b));
				if (m != null) Call(b, m, null);
			}
		}

		static void Broadcast(Func<Messages, MethodInfo> pick, object[] args)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				if (b.m_Destroyed || !b.m_Awoken) continue;
				MethodInfo m = pick(MessagesOf(b));
				if (m != null) Call(b, m, args);
			}
		}

		// ---------------------------------------------------------------- message methods found by name

		sealed class Messages
		{
			public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationFocus, OnApplicationQuit;
		}
		static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();

		static Messages MessagesOf(object o)
		{
			Type t = o.GetType();
			Messages m;
			if (s_Messages.TryGetValue(t, out m)) return m;
			m = new Messages
			{
				Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), Start = FindMethod(t, "Start", 0),
				FixedUpdate = FindMethod(t, "FixedUpdate", 0), Update = FindMethod(t, "Update", 0), LateUpdate = FindMethod(t, "LateUpdate", 0),
				OnDisable = FindMethod(t, "OnDisable", 0), OnDestroy = FindMethod(t, "OnDestroy", 0),
				OnApplicationPause = FindMethod(t, "OnApplicationPause", 1), OnApplicationFocus = FindMethod(t, "OnApplicationFocus", 1),
				OnApplicationQuit = FindMethod(t, "OnApplicationQuit", 0),
			};
			s_Messages[t] = m;
			return m;
		}

		static bool IsEngineBase(Type t) { return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object) || t == typeof(ValueType); }

		// A method of the class or its bases, private ones too, with that many parameters (-1: any).
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && (parameters < 0 || m.GetParameters().Length == parameters)) return m;
			return null;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target as Object); }
			catch (Exception e) { Debug.LogException(e, target as Object); }
			return null;
		}

		internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options, int direction)
		{
			List<GameObject> targets = new List<GameObject>();
			if (direction < 0) { for (Transform t = go.m_Transform; t != null; t = t.m_Parent) targets.Add(t.m_GameObject); }
			else if (direction > 0) { foreach (Component c in go.GetComponentsInChildren(typeof(Transform), false)) targets.Add(c.m_GameObject); }
			else targets.Add(go);
			bool received = false;
			foreach (GameObject target in targets)
			{
				if (target.m_Destroyed || !target.activeInHierarchy) continue;
				foreach (Component c in target.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed) continue;
					object[] args;
					MethodInfo m = FindReceiver(b.GetType(), methodName, value, out args);
					if (m == null) continue;
					received = true;
					Call(b, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static MethodInfo FindReceiver(Type type, string name, object value, out object[] args)
		{
			args = null;
			MethodInfo none = null, one = null;
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 && none == null) none = m;
					else if (ps.Length == 1 && one == null && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
				}
			if (one != null && (value != null || none == null)) { args = new object[] { value }; return one; }
			return none;
		}

		// ---------------------------------------------------------------- objects, components, activation

		internal static void RegisterGameObject(GameObject go)
		{
			go.m_Scene = SceneManager.CreationScene;
			s_Objects.Add(go);
		}

		internal static GameObject[] LiveObjects()
		{
			List<GameObject> r = new List<GameObject>(s_Objects.Count);
			foreach (GameObject go in s_Objects) if (!go.m_Destroyed) r.Add(go);
			return r.ToArray();
		}

		internal static Object[] FindObjects(Type type, bool firstOnly)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				else foreach (Component c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
				if (firstOnly && r.Count > 0) break;
			}
			return r.ToArray();
		}

		static Component CreateComponent(Type type)
		{
			try { return (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (MissingMethodException) { return (Component)RuntimeHelpers.GetUninitializedObject(type); }
			return null;
		}

		static bool IsAttribute(CustomAttributeData a, string name) { return a.AttributeType.Name == name || a.AttributeType.Name == name + "Attribute"; }
		static IEnumerable<Type> AttributeTypesOf(Type type, string attributeName)
		{
			foreach (CustomAttributeData a in type.GetCustomAttributesData())
				if (IsAttribute(a, attributeName))
					foreach (CustomAttributeTypedArgument arg in a.ConstructorArguments)
						if (arg.Value is Type) yield return (Type)arg.Value;
		}
		static bool HasAttribute(MemberInfo member, string attributeName, bool inherit)
		{
			Type type = member as Type;
			if (type == null)
			{
				foreach (CustomAttributeData a in member.GetCustomAttributesData()) if (IsAttribute(a, attributeName)) return true;
				return false;
			}
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
			{
				foreach (CustomAttributeData a in t.GetCustomAttributesData()) if (IsAttribute(a, attributeName)) return true;
				if (!inherit) break;
			}
			return false;
		}

		internal static Component AddComponent(GameObject go, Type type, bool fill)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
			{
				Debug.LogError("AddComponent asking for invalid type" + (type != null ? " '" + type.FullName + "'" : ""));
				return null;
			}
			if (go.m_Destroyed) { Debug.LogError("AddComponent on a destroyed GameObject"); return null; }
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (!type.IsInstanceOfType(go.m_Transform)) ReplaceTransform(go, type);
				return go.m_Transform;
			}
			if (HasAttribute(type, "DisallowMultipleComponent", true) && go.GetComponent(type) != null)
			{
				Debug.LogWarning("The component " + type.Name + " can't be added because " + go.name + " already contains the same component.");
				return null;
			}
			foreach (Type required in AttributeTypesOf(type, "RequireComponent"))
				if (go.GetComponent(required) == null) AddComponent(go, required, fill);
			Component c = CreateComponent(type);
			if (c == null) return null;
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (fill) { Deserialize(c); FillReferences(c); }
			ComponentAdded(c);
			return c;
		}

		static void ReplaceTransform(GameObject go, Type type)
		{
			Transform old = go.m_Transform;
			Transform nt = (Transform)CreateComponent(type);
			if (nt == null) return;
			nt.m_GameObject = go;
			nt.localPosition = old.localPosition; nt.localRotation = old.localRotation; nt.localScale = old.localScale;
			nt.m_Parent = old.m_Parent;
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = nt;
			foreach (Transform c in old.m_Children) { c.m_Parent = nt; nt.m_Children.Add(c); }
			old.m_Children.Clear();
			old.m_Destroyed = true;
			go.m_Components[go.m_Components.IndexOf(old)] = nt;
			go.m_Transform = nt;
		}

		static void ComponentAdded(Component c)
		{
			if (c.m_GameObject.m_IsAsset) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			s_Behaviours.Add(b);
			if (s_Suspend > 0) { s_Pending.Add(b); return; }
			if (c.m_GameObject.activeInHierarchy) Activate(b);
		}

		// Awake once (the object being active), then OnEnable if the behaviour is enabled.
		static void Activate(MonoBehaviour b)
		{
			if (b.m_Destroyed) return;
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Call(b, MessagesOf(b).Awake, null);
				if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			}
			if (b.m_Enabled && !b.m_EnableSent)
			{
				b.m_EnableSent = true;
				Call(b, MessagesOf(b).OnEnable, null);
			}
		}

		static void Deactivate(MonoBehaviour b)
		{
			if (!b.m_EnableSent) return;
			b.m_EnableSent = false;
			Call(b, MessagesOf(b).OnDisable, null);
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (b.m_Destroyed || b.m_GameObject == null || b.m_GameObject.m_IsAsset || !b.m_Awoken || !b.m_GameObject.activeInHierarchy) return;
			if (b.m_Enabled) Activate(b); else Deactivate(b);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (go.m_IsAsset || go.m_Destroyed || go.activeInHierarchy == wasActive) return;
			if (wasActive) DeactivateTree(go.m_Transform, true);
			else ActivateTree(go.m_Transform);
		}

		static void ActivateTree(Transform t)
		{
			GameObject go = t.m_GameObject;
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				if (s_Suspend > 0) s_Pending.Add(b);
				else if (go.activeInHierarchy) Activate(b);
			}
			foreach (Transform child in t.m_Children.ToArray()) ActivateTree(child);
		}

		// OnDisable for what was active below (and at) t; its coroutines stop, as Unity stops them.
		static void DeactivateTree(Transform t, bool top)
		{
			GameObject go = t.m_GameObject;
			if (!top && !go.m_ActiveSelf) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				Deactivate(b);
				StopCoroutines(b, x => true);
			}
			foreach (Transform child in t.m_Children.ToArray()) DeactivateTree(child, false);
		}

		// While suspended (Instantiate, scene loading), Awake/OnEnable wait until every object is made.
		internal static void Suspend() { s_Suspend++; }
		internal static void Resume()
		{
			if (--s_Suspend > 0) return;
			MonoBehaviour[] list = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (MonoBehaviour b in list)
				if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy) Activate(b);
		}

		// ---------------------------------------------------------------- destroying

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
		}

		static void ProcessDestroys()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				List<Object> due = new List<Object>();
				for (int i = 0; i < s_DestroyQueue.Count; i++)
					if (s_DestroyQueue[i].Value <= Time.s_Time + 1e-6) { due.Add(s_DestroyQueue[i].Key); s_DestroyQueue.RemoveAt(i); i--; }
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (!go.m_IsAsset && go.activeInHierarchy) DeactivateTree(go.m_Transform, true);
				DestroyTree(go.m_Transform);
				Transform p = go.m_Transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.m_Transform);
				return;
			}
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
			Component c = obj as Component;
			if (c != null)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) { Deactivate(b); if (b.m_Awoken) Call(b, MessagesOf(b).OnDestroy, null); Forget(b); }
				if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
				return;
			}
			ScriptableObject so = obj as ScriptableObject;
			if (so != null) { Call(so, MessagesOf(so).OnDisable, null); Call(so, MessagesOf(so).OnDestroy, null); }
			obj.m_Destroyed = true;
		}

		static void DestroyTree(Transform t)
		{
			GameObject go = t.m_GameObject;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_Destroyed) { if (b.m_Awoken) Call(b, MessagesOf(b).OnDestroy, null); Forget(b); }
			}
			foreach (Transform child in t.m_Children.ToArray()) DestroyTree(child);
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		static void Forget(MonoBehaviour b)
		{
			b.m_Destroyed = true;
			b.m_EnableSent = false;
			s_Behaviours.Remove(b);
			StopCoroutines(b, x => true);
			CancelInvoke(b, null);
		}

		// ---------------------------------------------------------------- coroutines

		enum Phase { Fixed, Normal, EndOfFrame }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.m_Destroyed || owner.m_GameObject == null || owner.m_GameObject.m_IsAsset || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, methodName);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value)
		{
			MethodInfo m = FindMethod(owner.GetType(), methodName, value == null ? -1 : 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			IEnumerator e;
			try { e = (IEnumerator)m.Invoke(owner, args); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, owner); return null; }
			return StartCoroutine(owner, e, methodName);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)owner && !c.m_Done && which(c)) Stop(c);
		}

		static void Stop(Coroutine c)
		{
			c.m_Done = true;
			if (c.m_Nested != null) Stop(c.m_Nested);
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			foreach (Coroutine w in c.m_Waiters.ToArray())
				if (!w.m_Done && w.m_Wait == Coroutine.Wait.OnCoroutine && w.m_WaitOn == c) { w.m_Wait = Coroutine.Wait.Running; Step(w); }
			c.m_Waiters.Clear();
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				if (c.m_Done) return;
				if (c.m_Owner.m_Destroyed) { Stop(c); return; }
				c.m_Nested = null;
				bool more;
				try { more = c.m_Routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, c.m_Owner); Finish(c); return; }
				if (c.m_Done) return;
				if (!more) { Finish(c); return; }
				if (Wait(c, c.m_Routine.Current)) return;
			}
		}

		// Sets what the coroutine waits for; false when it may go on at once.
		static bool Wait(Coroutine c, object y)
		{
			c.m_WaitFrame = Time.frameCount;
			c.m_WaitOn = null;
			if (y is WaitForSeconds) { c.m_Wait = Coroutine.Wait.Seconds; c.m_ResumeTime = Time.s_Time + ((WaitForSeconds)y).m_Seconds; return true; }
			if (y is WaitForEndOfFrame) { c.m_Wait = Coroutine.Wait.EndOfFrame; c.m_WaitFrame = s_InFrame && !s_EndOfFrame ? Time.frameCount : Time.frameCount + 1; return true; }
			if (y is WaitForFixedUpdate) { c.m_Wait = Coroutine.Wait.FixedUpdate; return true; }
			Coroutine other = y as Coroutine;
			if (other != null)
			{
				if (other.m_Done) return false;
				c.m_Wait = Coroutine.Wait.OnCoroutine; c.m_WaitOn = other; other.m_Waiters.Add(c);
				return true;
			}
			if (y is AsyncOperation) { c.m_Wait = Coroutine.Wait.OnAsync; c.m_WaitOn = y; return true; }
			IEnumerator e = y as IEnumerator;
			if (e != null)
			{
				Coroutine nested = new Coroutine(c.m_Owner, e, null);
				s_Coroutines.Add(nested);
				Step(nested);
				if (nested.m_Done) return false;
				c.m_Nested = nested;
				c.m_Wait = Coroutine.Wait.OnCoroutine; c.m_WaitOn = nested; nested.m_Waiters.Add(c);
				return true;
			}
			c.m_Wait = Coroutine.Wait.NextFrame;
			return true;
		}

		static void RunCoroutines(Phase phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed) { Stop(c); continue; }
				bool go = false;
				switch (c.m_Wait)
				{
					case Coroutine.Wait.NextFrame: go = phase == Phase.Normal && Time.frameCount > c.m_WaitFrame; break;
					case Coroutine.Wait.Seconds: go = phase == Phase.Normal && Time.frameCount > c.m_WaitFrame && Time.s_Time + 1e-6 >= c.m_ResumeTime; break;
					case Coroutine.Wait.OnAsync: go = phase == Phase.Normal && ((AsyncOperation)c.m_WaitOn).isDone; break;
					case Coroutine.Wait.EndOfFrame: go = phase == Phase.EndOfFrame && Time.frameCount >= c.m_WaitFrame; break;
					case Coroutine.Wait.FixedUpdate: go = phase == Phase.Fixed && Time.frameCount > c.m_WaitFrame; break;
				}
				if (!go) continue;
				c.m_Wait = Coroutine.Wait.Running;
				Step(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// ---------------------------------------------------------------- Invoke

		sealed class InvokeEntry { public MonoBehaviour Owner; public string Name; public double Due; public float Rate; public bool Cancelled; }

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			if (repeatRate != -1f && repeatRate <= 0.00001f) { Debug.LogError("Invoke repeat rate has to be larger than 0.00001F"); return; }
			s_Invokes.Add(new InvokeEntry { Owner = owner, Name = methodName, Due = Time.s_Time + time, Rate = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			foreach (InvokeEntry e in s_Invokes) if (e.Owner == (object)owner && (methodName == null || e.Name == methodName)) e.Cancelled = true;
			s_Invokes.RemoveAll(e => e.Cancelled);
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			foreach (InvokeEntry e in s_Invokes) if (!e.Cancelled && e.Owner == (object)owner && (methodName == null || e.Name == methodName)) return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.Cancelled || e.Owner.m_Destroyed) { e.Cancelled = true; continue; }
				if (Time.s_Time + 1e-6 < e.Due) continue;
				if (e.Rate > 0f) e.Due += e.Rate; else e.Cancelled = true;
				MethodInfo m = FindMethod(e.Owner.GetType(), e.Name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Name + " couldn't be called.");
				else Call(e.Owner, m, null);
			}
			s_Invokes.RemoveAll(e => e.Cancelled);
		}

		// ---------------------------------------------------------------- serialized fields

		static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, FieldInfo[]> s_SerializedWithProperties = new Dictionary<Type, FieldInfo[]>();

		// The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized],
		// of a type Unity serializes, the bases' first; with withProperties also public auto-properties' values.
		internal static FieldInfo[] SerializedFields(Type type, bool withProperties)
		{
			Dictionary<Type, FieldInfo[]> cache = withProperties ? s_SerializedWithProperties : s_Serialized;
			FieldInfo[] r;
			if (cache.TryGetValue(type, out r)) return r;
			List<Type> chain = new List<Type>();
			for (Type t = type; !IsEngineBase(t); t = t.BaseType) chain.Insert(0, t);
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || !IsSerializableType(f.FieldType)) continue;
					if (f.IsPublic || HasAttribute(f, "SerializeField", false) || (withProperties && IsPublicAutoProperty(t, f))) list.Add(f);
				}
			r = list.ToArray();
			cache[type] = r;
			return r;
		}

		static bool IsPublicAutoProperty(Type t, FieldInfo f)
		{
			if (!f.Name.StartsWith("<") || !f.Name.EndsWith(">k__BackingField")) return false;
			PropertyInfo p = t.GetProperty(f.Name.Substring(1, f.Name.Length - 17), BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
			return p != null && p.GetGetMethod() != null && p.GetSetMethod(true) != null;
		}

		static bool IsSimpleSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsArray || t.IsPointer || t.ContainsGenericParameters) return false;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsSerializable;
		}
		internal static bool IsSerializableType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSimpleSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSimpleSerializable(t.GetGenericArguments()[0]);
			return IsSimpleSerializable(t);
		}

		internal const int MaxFillDepth = 3;

		// Whether a component added to that object comes from a scene or a prefab (the host's scene builds,
		// a prefab asset and its build), which is deserialized and whose serialized references the missing
		// files would have wired; a component the code adds at run time to an object of its own gets neither:
		// it keeps what its constructor and field initializers give, as in Unity.
		internal static bool FromSceneOrPrefab(GameObject go) { return go.m_IsAsset || SceneManager.Building; }

		// A component's serialized references as the scene or prefab it comes from would have wired them: a
		// null field of GameObject or component type gets a blank child object (named after the field)
		// carrying that component.
		static void FillReferences(Component c)
		{
			GameObject go = c.m_GameObject;
			foreach (FieldInfo f in SerializedFields(c.GetType(), false))
			{
				Type ft = f.FieldType;
				if (!typeof(Object).IsAssignableFrom(ft) || go.m_FillDepth >= MaxFillDepth) continue;
				bool isGo = ft == typeof(GameObject);
				if (!isGo && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour))) continue;
				if (!ReferenceEquals(f.GetValue(c), null)) continue;
				GameObject child = new GameObject(f.Name, go.m_IsAsset);
				child.m_FillDepth = go.m_FillDepth + 1;
				child.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(child.m_Transform);
				object value = isGo ? (object)child : ft == typeof(Transform) ? child.m_Transform : AddComponent(child, ft, true);
				if (value != null) f.SetValue(c, value);
			}
		}

		// The serialized fields of a component from a scene or a prefab, of a clone or of a ScriptableObject as
		// Unity's deserializer gives them (Deserialized).
		static void Deserialize(object o)
		{
			foreach (FieldInfo f in SerializedFields(o.GetType(), false))
				if (NeedsDeserializing(f.FieldType)) f.SetValue(o, Deserialized(f.FieldType, f.GetValue(o), 0));
		}

		// Unity's serializer never leaves a serialized string, array, List<> or [Serializable] class null: it
		// gives an empty string, an empty array or list, a new instance; inside such a class or struct, and in
		// the elements of such arrays and lists, the same for their own serialized fields, down to Unity's
		// depth limit of 10. Object references stay as they are.
		internal const int MaxSerializationDepth = 10;
		static readonly Dictionary<Type, bool> s_NeedsDeserializing = new Dictionary<Type, bool>();

		internal static object Deserialized(Type t, object v, int depth)
		{
			if (t == typeof(string)) return v ?? "";
			if (!NeedsDeserializing(t)) return v;
			bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
			if (t.IsArray || isList)
			{
				IList list = (IList)(v ?? (t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t)));
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				if (depth + 1 < MaxSerializationDepth && NeedsDeserializing(e))
					for (int i = 0; i < list.Count; i++) list[i] = Deserialized(e, list[i], depth + 1);
				return list;
			}
			if (depth >= MaxSerializationDepth) return v;
			if (v == null)
			{
				try { v = Activator.CreateInstance(t, true); }
				catch (MissingMethodException) { v = RuntimeHelpers.GetUninitializedObject(t); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			}
			foreach (FieldInfo f in SerializedFields(t, false))
				if (NeedsDeserializing(f.FieldType)) f.SetValue(v, Deserialized(f.FieldType, f.GetValue(v), depth + 1));
			return v;
		}

		// Whether Unity's deserializer would give a value of that type something where it holds nothing: a
		// string, array, List<> or [Serializable] class, or a struct holding one of those.
		static bool NeedsDeserializing(Type t)
		{
			bool r;
			if (s_NeedsDeserializing.TryGetValue(t, out r)) return r;
			if (t == typeof(string) || t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) r = true;
			else if (t.IsPrimitive || t.IsEnum || typeof(Object).IsAssignableFrom(t) || !IsSimpleSerializable(t)) r = false;
			else if (!t.IsValueType) r = true;
			else
			{
				s_NeedsDeserializing[t] = false;
				foreach (FieldInfo f in SerializedFields(t, false)) if (NeedsDeserializing(f.FieldType)) { r = true; break; }
			}
			s_NeedsDeserializing[t] = r;
			return r;
		}

		// ---------------------------------------------------------------- Instantiate

		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool hasPose, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
			if (srcGo == null)
			{
				Object copy;
				if (original is ScriptableObject)
				{
					copy = ScriptableObject.CreateInstance(original.GetType());
					CopyFields(original, copy, new Dictionary<Object, Object>(), true);
				}
				else copy = original.MemberwiseCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone;
			Suspend();
			try
			{
				clone = CloneTree(srcGo, map);
				clone.name = srcGo.name + "(Clone)";
				Transform src = srcGo.m_Transform, rt = clone.m_Transform;
				if (parent != null && worldPositionStays) { rt.position = src.position; rt.rotation = src.rotation; rt.localScale = src.lossyScale; }
				if (parent != null) rt.SetParent(parent, worldPositionStays);
				else { rt.position = src.position; rt.rotation = src.rotation; }
				if (hasPose) { rt.position = position; rt.rotation = rotation; }
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) { CopyFields(pair.Key, pair.Value, map, true); Deserialize(pair.Value); }
			}
			finally { Resume(); }
			Object result;
			return map.TryGetValue(original, out result) ? result : clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag; go.layer = src.layer;
			if (src.m_Transform.GetType() != typeof(Transform)) ReplaceTransform(go, src.m_Transform.GetType());
			Transform st = src.m_Transform, t = go.m_Transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			if (st.GetType() != typeof(Transform)) CopyFields(st, t, map, true);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component nc = CreateComponent(c.GetType());
				if (nc == null) continue;
				nc.m_GameObject = go;
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)nc).m_Enabled = b.m_Enabled;
				go.m_Components.Add(nc);
				map[c] = nc;
				ComponentAdded(nc);
			}
			foreach (Transform child in st.m_Children)
			{
				GameObject cc = CloneTree(child.m_GameObject, map);
				cc.m_Transform.m_Parent = t;
				t.m_Children.Add(cc.m_Transform);
			}
			return go;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool withProperties)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType(), withProperties))
				f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			// A serialized struct is copied field by field, so that the objects it names are the copy's own.
			if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
			Array a = v as Array;
			if (a != null)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (!IsSimpleSerializable(t)) return v;
			object copy;
			try { copy = Activator.CreateInstance(t, true); }
			catch (Exception) { copy = RuntimeHelpers.GetUninitializedObject(t); }
			foreach (FieldInfo f in SerializedFields(t, false)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}

		// ---------------------------------------------------------------- ScriptableObject messages

		// Its serialized fields as Unity's deserializer gives them (Deserialize), then Awake and OnEnable.
		internal static void ScriptableCreated(ScriptableObject so)
		{
			Deserialize(so);
			Call(so, MessagesOf(so).Awake, null);
			Call(so, MessagesOf(so).OnEnable, null);
		}
	}
}
