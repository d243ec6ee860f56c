/*
 * Lazily provides one scene instance of component T. On first access it looks for an existing T in
 * the scene; if there is none, it creates a GameObject named "[s]" plus the type name under the
 * RootManager transform and adds T to it. A single found instance, or a newly created one, is
 * registered in the RootManager singleton list. Destroy removes the instance's GameObject.
 */
using UnityEngine;

public class SingletonGO<T> : MonoBehaviour where T : MonoBehaviour
{
	/**
	 *  保存实例对象
	 */
	private static T _instance;
	
	public static T Instance
	{
		get
		{
            // While the application is terminating, null is returned and no search or creation is
            // done.
            if (_instance == null)
            {
                //  Don't find a application , when output unknow bug
                if (UnityHelper.BaseMonoBehaviour.IsApplicationTerminating)
                    return null;
                //  查询场景是否存在实例 ref to UnityEngine.Object
                _instance = (T)FindObjectOfType(typeof(T));
                // With two or more T objects in the scene, an error is logged and the object
                // FindObjectOfType returned is handed back without being added to RootManager's
                // list; it stays cached for later calls.
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    Debug.LogError("Warning!! There are 2+ " + typeof(T) + " class");
                    return _instance;
                }
                if (_instance == null)
                {
                    //  生成实例对象    
                    GameObject go = new GameObject{};
                    _instance = go.AddComponent<T>();
                    //  命名对象
                    go.name = "[s]" + typeof(T)
                        ;
                    go.transform.SetParent(UnityHelper.MonoSingleton<RootManager>.Instance.CachedTransform);
                    
                }
                UnityHelper.MonoSingleton<RootManager>.Instance.SingletonList.Add(_instance);
            }
			return _instance;
		}
	}
	
	/// <summary>
	/// Destroys the whole GameObject carrying the instance, not only the T component; _instance
	/// itself is not reassigned here.
	/// </summary>
	public static void Destroy()
	{
		if (_instance != null)
			GameObject.Destroy(_instance.gameObject);
	}
}
