// Stands in for NGUI (EventDelegate): a call kept in a widget's event list, either a C# callback or a method
// named on a MonoBehaviour with parameters (a value, or a field of an object as a prefab wires them; the method found by name when first run, as NGUI does, so that a clone of
// the component still calls it). Execute(list) runs every entry, logging what throws, and drops one-shots.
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
		[NonSerialized] object mValue;

		public Parameter() { }
		public Parameter(object val) { mValue = val; }
		public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }

		/// <summary>The value set, else obj's field or property of that name (as a prefab wires an argument), else obj
		/// (null once obj is destroyed).</summary>
		public object value
		{
			get
			{
				if (mValue != null) return mValue;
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
			set { mValue = value; }
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	public bool oneShot;

	[NonSerialized] Callback mCachedCallback;
	[NonSerialized] bool mRawDelegate;
	[NonSerialized] bool mCached;
	[NonSerialized] MethodInfo mMethod;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target { get { return mTarget; } }
	public string methodName { get { return mMethodName; } }

	/// <summary>The method's parameters, one each (made when first asked), for the caller to fill.</summary>
	public Parameter[] parameters
	{
		get
		{
			if (!mCached) Cache();
			return mParameters;
		}
	}

	public bool isValid
	{
		get
		{
			if (!mCached) Cache();
			return (mRawDelegate && mCachedCallback != null) || (mTarget != null && !string.IsNullOrEmpty(mMethodName));
		}
	}

	public void Set(Callback call)
	{
		Clear();
		if (call == null) return;
		mTarget = call.Target as MonoBehaviour;
		if (ReferenceEquals(mTarget, null))
		{
			mRawDelegate = true;
			mCachedCallback = call;
			mMethodName = null;
		}
		else
		{
			mMethodName = call.Method.Name;
			mRawDelegate = false;
		}
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		Clear();
		mTarget = target;
		mMethodName = methodName;
	}

	public void Clear()
	{
		mTarget = null;
		mMethodName = null;
		mRawDelegate = false;
		mCachedCallback = null;
		mParameters = null;
		mCached = false;
		mMethod = null;
	}

	// Finds the named method; a method without parameters becomes the cached callback.
	void Cache()
	{
		mCached = true;
		if (mRawDelegate || mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
		mMethod = Player.FindMethod(mTarget.GetType(), mMethodName, -1);
		if (mMethod == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return;
		}
		ParameterInfo[] info = mMethod.GetParameters();
		if (info.Length == 0)
		{
			mCachedCallback = () => mMethod.Invoke(mTarget, null);
			mParameters = null;
			return;
		}
		mCachedCallback = null;
		if (mParameters == null || mParameters.Length != info.Length)
		{
			mParameters = new Parameter[info.Length];
			for (int i = 0; i < info.Length; i++) mParameters[i] = new Parameter();
		}
		for (int i = 0; i < info.Length; i++) mParameters[i].expectedType = info[i].ParameterType;
	}

	public bool Execute()
	{
		if (!mCached) Cache();
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mMethod == null) return false;
		object[] args = new object[mParameters.Length];
		for (int i = 0; i < args.Length; i++) args[i] = mParameters[i] != null ? mParameters[i].value : null;
		mMethod.Invoke(mTarget, args);
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		Callback callback = obj as Callback;
		if (callback != null)
		{
			if (callback.Equals(mCachedCallback)) return true;
			MonoBehaviour mb = callback.Target as MonoBehaviour;
			return !ReferenceEquals(mb, null) && mTarget == mb && string.Equals(mMethodName, callback.Method.Name);
		}
		EventDelegate del = obj as EventDelegate;
		if (del != null)
		{
			if (mRawDelegate || del.mRawDelegate) return mRawDelegate == del.mRawDelegate && Equals(mCachedCallback, del.mCachedCallback);
			return mTarget == del.mTarget && string.Equals(mMethodName, del.mMethodName);
		}
		return false;
	}

	public override int GetHashCode() { return 0; }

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

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list)
			if (del != null && del.isValid) return true;
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

	/// <summary>Adds a copy of ev (its parameters shared), unless the list already calls the same.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (ev.mRawDelegate || ev.target == null || string.IsNullOrEmpty(ev.methodName))
		{
			Add(list, ev.mCachedCallback, oneShot);
			return;
		}
		if (list == null) return;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(ev)) return;
		EventDelegate copy = new EventDelegate(ev.target, ev.methodName);
		copy.oneShot = oneShot;
		if (ev.mParameters != null && ev.mParameters.Length > 0) copy.mParameters = (Parameter[])ev.mParameters.Clone();
		list.Add(copy);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].Equals(callback)) { list.RemoveAt(i); return true; }
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].Equals(ev)) { list.RemoveAt(i); return true; }
		return false;
	}
}
