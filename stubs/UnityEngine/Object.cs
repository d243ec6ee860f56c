// Stands in for the Unity engine (UnityEngine.Object): names, identity, Unity's `== null` for destroyed
// objects, Destroy, Instantiate and FindObjectOfType (the work is done by the frame loop in Player.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;
		internal int m_InstanceID = s_NextId++;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }
		public int GetInstanceID() { return m_InstanceID; }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			bool xa = IsAlive(x), ya = IsAlive(y);
			if (!xa || !ya) return !xa && !ya;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return IsAlive(exists); }
		public override bool Equals(object other)
		{
			if (other == null) return !IsAlive(this);
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object MemberwiseCopy() { Object o = (Object)MemberwiseClone(); o.m_InstanceID = s_NextId++; return o; }

		public static void Destroy(Object obj) { Player.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Player.Destroy(obj, t); }
		[Obsolete("use Object.Destroy instead.")]
		public static void DestroyObject(Object obj) { Player.Destroy(obj, 0f); }
		[Obsolete("use Object.Destroy instead.")]
		public static void DestroyObject(Object obj, float t) { Player.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Player.DestroyNow(obj); }
		/// <summary>
		/// allowDestroyingAssets is ignored here, and the object goes to Player.DestroyNow either
		/// way, unlike Unity, which refuses to destroy an asset unless this flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Player.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) { SceneManagement.SceneManager.DontDestroyOnLoad(target); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { Object[] all = Player.FindObjects(type, true); return all.Length > 0 ? all[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(Player.FindObjects(typeof(T), false), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			// As in Unity, the array is of the type asked for, so a caller may cast it to that type's array.
			Object[] found = Player.FindObjects(type, false);
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Player.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Player.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Player.Instantiate(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Player.Instantiate(original, null, false, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Player.Instantiate(original, parent, false, true, position, rotation); }
		public static Object Instantiate(Object original) { return Player.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Transform parent) { return Player.Instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Player.Instantiate(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Player.Instantiate(original, null, false, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Player.Instantiate(original, parent, false, true, position, rotation); }
	}

	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
