// Stands in for NGUI (EventDelegate): a call kept in a widget's event list, either a C# callback or a method
// named on a MonoBehaviour with its parameters (a value, or a field of an object as a prefab wires them). The
// method is looked up by its name when the call runs, so that a clone of the component calls its own.
// Execute(list) runs every entry, logging what throws, and drops one-shots.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		[NonSerialized] public Type expectedType = typeof(void);
		[NonSerialized] object given;

		public Parameter() { }
		public Parameter(object val) { given = val; }
		public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }

		/// <summary>The value set, else obj's field or property of that name (as a prefab wires an argument), else obj
		/// (null once obj is destroyed).</summary>
		public object value
		{
			get
			{
				if (given != null) return given;
				if (obj != null && !string.IsNullOrEmpty(this.field))
				{
					FieldInfo f = obj.GetType().GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (f != null) return f.GetValue(obj);
					PropertyInfo p = obj.GetType().GetProperty(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (p != null) return p.GetValue(obj, null);
				}
				if (obj != null) return obj;
				return null;
			}
			set { given = value; }
		}
	}

	[SerializeField] MonoBehaviour owner;
	[SerializeField] string method;
	[SerializeField] Parameter[] arguments;
	public bool oneShot;
	[NonSerialized] Callback call; // a callback on no MonoBehaviour, run as it is

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	/// <summary>The named method's parameters, one each, for the caller to fill.</summary>
	public Parameter[] parameters
	{
		get
		{
			MethodInfo m = Method();
			int count = m == null ? 0 : m.GetParameters().Length;
			if (arguments == null || arguments.Length != count)
			{
				arguments = new Parameter[count];
				for (int i = 0; i < count; i++) arguments[i] = new Parameter();
			}
			return arguments;
		}
	}

	/// <summary>A callback on a MonoBehaviour is kept as that component and its method's name; any other as it is.</summary>
	void Set(Callback call)
	{
		MonoBehaviour target = call == null ? null : call.Target as MonoBehaviour;
		Set(target, ReferenceEquals(target, null) ? null : call.Method.Name);
		if (ReferenceEquals(target, null)) this.call = call;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		owner = target;
		method = methodName;
		arguments = null;
		call = null;
	}

	MethodInfo Method()
	{
		if (call != null || owner == null || string.IsNullOrEmpty(method)) return null;
		MethodInfo m = Player.FindMethod(owner.GetType(), method, -1);
		if (m == null) Debug.LogError("Could not find method '" + method + "' on " + owner.GetType());
		return m;
	}

	void Execute()
	{
		if (call != null)
		{
			call();
			return;
		}
		MethodInfo m = Method();
		if (m == null) return;
		Parameter[] p = parameters;
		object[] args = new object[p.Length];
		for (int i = 0; i < args.Length; i++) args[i] = p[i] != null ? p[i].value : null;
		m.Invoke(owner, args);
	}

	// Whether both make the same call (the same callback, or the same component's method of the same name).
	bool Same(EventDelegate other)
	{
		if (call != null || other.call != null) return Equals(call, other.call);
		return owner == other.owner && method == other.method;
	}

	// ------------------------------------------------------------------ event lists

	/// <summary>Runs every entry of the list (what throws is logged); one-shot entries are dropped after running.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try { del.Execute(); }
				catch (Exception ex) { Debug.LogException(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex); }
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			++i;
		}
	}

	public static void Set(List<EventDelegate> list, Callback callback) { Set(list, new EventDelegate(callback)); }

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
		return Add(list, del);
	}

	/// <summary>Adds the entry unless the list already makes the same call (then that one is given).</summary>
	public static EventDelegate Add(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Same(del)) return d;
		list.Add(del);
		return del;
	}
}
