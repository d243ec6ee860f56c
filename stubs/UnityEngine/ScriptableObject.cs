// Stands in for the Unity engine (UnityEngine.ScriptableObject): data objects outside the hierarchy;
// Awake and OnEnable are called when one is made, as Unity does.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public ScriptableObject() { }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) { Debug.LogError("Instance of " + type + " couldn't be created because it is not a ScriptableObject type."); return null; }
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Player.ScriptableCreated(so);
			return so;
		}
	}
}
