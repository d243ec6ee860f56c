/*
 * Keeps reusable GameObject instances in named pools so callers can spawn and recycle them instead
 * of instantiating and destroying. A name is first matched against the serialized pool list. If
 * nothing matches, the prefab is loaded from an asset bundle and a new pool is created for it.
 * Three dictionaries tie names, prefabs and outstanding instances to their pool, and only
 * instances recorded as spawned are taken back on recycle. UI instances also go through
 * ViewControllerMGR on spawn and recycle. Every static entry point reads Instance, so Awake must
 * have run first.
 */
using dalmeTra.BlueMarbleM.Client;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityHelper.AssetBundles;

public class InGamePoolManager : MonoBehaviour
{
	/// <summary>
	/// UI pools put their root under GameCommon.m_UiCenter and hand their ViewController to
	/// ViewControllerMGR on recycle, while InGameObj pools put their root under this manager.
	/// </summary>
	public enum ObjType
	{
		UI,
		InGameObj,
	}

	[System.Serializable]
	private class ObjPool
	{
		public string name = string.Empty;
		public GameObject prefab;
		public ObjType type = ObjType.InGameObj;
		[SerializeField]
		private Stack<GameObject> objects = new Stack<GameObject>();
		/// <summary>
		/// Rises in Create and falls in Delete, so it counts live instances made by this pool, not
		/// free ones.
		/// </summary>
		private int instancedCount;

		private bool initialized;
		private readonly string RootName = "[Root]";
		/// <summary>
		/// This is the root object that Initialize creates, and Create and Recycle reparent
		/// instances under it.
		/// </summary>
		private Transform parent;

		public int InstancedCount
		{
			get
            {
				return this.instancedCount;
            }
		}

		internal GameObject Create()
        {
			GameObject instance = null;

			StringBuilder builder = new StringBuilder();
			// Clone names carry the creation index, so the third clone of a pool named Coin is
			// "(2)Coin".
			builder.AppendFormat("({0}){1}", instancedCount, name);

			// The prefab is made inactive for the Instantiate call so the clone starts inactive,
			// then made active again so the prefab itself is left as it was.
			prefab.SetActive(false);

			instance = Instantiate(prefab);
			instance.SetParent(parent);
			instance.ResetTransform();
			instance.SetName(builder.ToString());

			prefab.SetActive(true);

			instancedCount++;

			return instance;
		}

		internal void Initialize()
        {
            // Returns early without a prefab or once the root exists, so repeated calls make at
            // most one root.
            if (prefab == null || initialized)
            {
                return;
            }

            if (string.IsNullOrEmpty(name))
            {
                name = prefab.name;
            }

            StringBuilder builder = new StringBuilder();
            builder.Append(RootName);
            builder.Append(name);

            GameObject rootGameObj = new GameObject(builder.ToString());
            Transform rootTransform = (type == ObjType.UI) ? GameCommon.m_UiCenter : InGamePoolManager.Instance.transform;
            rootGameObj.SetParent(rootTransform);
            rootGameObj.ResetLocalTransform();
            parent = rootGameObj.transform;
            initialized = true;
        }

		internal GameObject Spawn()
        {
			GameObject instance = null;
			if (objects.Count > 0)
            {
				instance = objects.Pop();
				// A free object destroyed while pooled compares equal to null in Unity. It is
				// logged, as an error in the editor and a warning elsewhere, and Spawn recurses to
				// pop the next one, falling back to Create once the stack is empty.
				if (instance == null)
                {
                    if(Application.isEditor == true)
                    {
						Debug.LogErrorFormat("Pool Spawn Instance null ==> {0}", name);
					}
					else
                    {
						Debug.LogWarningFormat("Pool Spawn Instance null ==> {0}", name);
					}

					return Spawn();
				}
			}
			else
            {
				instance = Create();
			}

			return instance;
        }

		internal void Recycle(GameObject instance)
        {
			instance.SetActive(false);
			instance.SetParent(parent);
			// Resets the layer to the prefab's, so a layer changed while the object was in use
			// does not carry over to the next spawn.
			instance.SetLayer(prefab.layer, true);

			if (type == ObjType.UI)
            {
				ViewController child = instance.GetComponent<ViewController>();
				SingletonGO<ViewControllerMGR>.Instance.Recycle(child);
			}

			objects.Push(instance);
		}

		internal void Delete(GameObject instance)
        {
			// Destroys the object and lowers the count, but touches neither the free stack nor the
			// manager's maps.
			Destroy(instance);
			instancedCount--;
		}

		internal void DeleteAll()
        {
			// Destroys each free object, then the root, which also takes down any instance still
			// parented under it.
			if(objects.Count > 0)
            {
				while(true)
                {
					Destroy(objects.Pop());

					if (objects.Count <= 0)
						break;
				}
            }

			Destroy(parent.gameObject);
		}

		internal int FreeCount()
        {
			return objects.Count;
        }
	}

	public static InGamePoolManager Instance;

	[SerializeField]
	List<ObjPool> objectPools = new List<ObjPool>();
	/// <summary>
	/// Maps a pool name to its registered pool, filled only by CreateOnce.
	/// </summary>
	Dictionary<string, ObjPool> pooledNameMaps = new Dictionary<string, ObjPool>();
	/// <summary>
	/// Maps a prefab to its pool, so CreatePoolInstantiate can find an existing pool by prefab.
	/// </summary>
	Dictionary<GameObject, ObjPool> pooledObjectMaps = new Dictionary<GameObject, ObjPool>();
	/// <summary>
	/// Maps each instance currently out of its pool to that pool, and Recycle accepts only
	/// instances found here.
	/// </summary>
	Dictionary<GameObject, ObjPool> spawnedObjectMaps = new Dictionary<GameObject, ObjPool>();

	private void Awake()
	{
		Instance = this;
	}

	public static GameObject Spawn(string assetBundleName, string assetName, string name, ObjType type = ObjType.InGameObj, bool active = true)
	{
		GameObject instance = null;
		if (Instance.pooledNameMaps.ContainsKey(name) == false)
		{
			Instance.CreateOnce(name);
		}

		ObjPool pool = null;
		if (Instance.pooledNameMaps.TryGetValue(name, out pool))
		{
			instance = pool.Spawn();
			instance.SetActive(active);
            
			if (Instance.spawnedObjectMaps.ContainsKey(instance) == false)
			{
				Instance.spawnedObjectMaps.Add(instance, pool);
			}
		}
		else
        {
			// When no pool matches the name, the prefab is loaded from the bundle and a new pool
			// is built. The type argument takes effect only here, since an existing pool keeps its
			// own type.
			GameObject prefab = UnityHelper.AssetBundles.AssetBundleManagerExtensions.LoadGameObject(assetBundleName, assetName);
			if (prefab != null)
            {
				instance = Instance.CreatePool(prefab, name, type);
			}
		}

		return instance;
	}

	public static ViewController SpawnUI(string assetBundleName, string assetName, bool active = true)
	{
		// The asset name doubles as the pool name, so each UI asset gets a single pool.
		ViewController viewController = Spawn(assetBundleName, assetName, assetName, ObjType.UI, active).GetComponent<ViewController>();
		if(viewController != null)
        {
			SingletonGO<ViewControllerMGR>.Instance.Push(viewController);
		}
		return viewController;
	}

	public static UiType SpawnUI<UiType>(string assetBundleName, string assetName, bool active = true) where UiType : ViewController
    {
		// The as cast yields null when the spawned ViewController is not a UiType.
		return SpawnUI(assetBundleName, assetName, active) as UiType;
	}
    
	public static GameObject SpawnUI(string assetBundleName, string assetName, string name, bool active = true)
	{
		GameObject instance = Spawn(assetBundleName, assetName, name, ObjType.UI, active);
		ViewController viewController = instance.GetComponent<ViewController>();
        if (viewController != null)
        {
            SingletonGO<ViewControllerMGR>.Instance.Push(viewController);
        }

        return instance;
	}

	public static GameObject SpawnUI(string assetBundleName, string assetName, string name, Transform parent, bool active = true)
	{
		GameObject instance = Spawn(assetBundleName, assetName, name, ObjType.UI, active);
		// The instance is reparented after spawning and its local transform reset, so it sits at
		// the new parent's origin.
		instance.SetParent(parent);
		instance.ResetLocalTransform();
		ViewController viewController = instance.GetComponent<ViewController>();
		if (viewController != null)
        {
			SingletonGO<ViewControllerMGR>.Instance.Push(viewController);
		}
		return instance;
	}

	public static void Recycle(GameObject other, float delay = 0f)
	{
		if(other != null)
        {
			// Recycling runs after the delay through CoroutineManager. The object is checked again
			// inside the callback because it may have been destroyed during the wait.
			UnityHelper.CoroutineManager.Start(delay, ()=>
			{
				if (other != null)
				{
					Instance.Recycle(other);
				}
			});
        }
	}

	/// <summary>
	/// Preloads a pool, adding at most one free instance per call. For example, with poolSize 3 and
	/// FreeCount 1 it creates one and leaves 2 free, and a second call reaches 3.
	/// </summary>
	public static IEnumerator CreatePoolInstantiate(string assetBundleName, string assetName, string name, int poolSize = 1, ObjType type = ObjType.InGameObj)
    {
		GameObject prefab = AssetBundleManagerExtensions.LoadGameObject(assetBundleName, assetName);

		if(prefab != null)
        {
            ObjPool pool = null;
			if(Instance.pooledObjectMaps.TryGetValue(prefab, out pool))
            {
				if(poolSize > pool.FreeCount())
                {
					// A fresh instance goes straight to the free stack, so it is never entered in
					// spawnedObjectMaps.
					pool.Recycle(pool.Create());
				}
            }
			else
            {
				// A new pool's first instance is recorded as spawned, so recycling it through the
				// manager moves it onto the free stack.
				Instance.Recycle(Instance.CreatePool(prefab, name, type));
			}
        }

		yield return null;
	}

	/// <summary>
	/// Appends a pool for the prefab, registers it through CreateOnce and returns its first spawned
	/// instance.
	/// </summary>
	private GameObject CreatePool(GameObject prefab, string name, ObjType type)
    {
		GameObject instance = null;

		ObjPool objPool = new ObjPool();

		objPool.name = name;
		objPool.prefab = prefab;
		objPool.type = type;
		objectPools.Add(objPool);

		CreateOnce(name);

		instance = Spawn(name);

		return instance;
	}

	/// <summary>
	/// Works like the static Spawn without the asset-bundle fallback, returning null when no pool
	/// matches the name.
	/// </summary>
	private GameObject Spawn(string name, bool active = true)
	{
		GameObject instance = null;
		if (Instance.pooledNameMaps.ContainsKey(name) == false)
		{
			Instance.CreateOnce(name);
		}

		ObjPool pool = null;
		if(Instance.pooledNameMaps.TryGetValue(name, out pool))
        {
			instance = pool.Spawn();
			instance.SetActive(active);

			if (Instance.spawnedObjectMaps.ContainsKey(instance) == false)
			{
				Instance.spawnedObjectMaps.Add(instance, pool);
			}

		}

		return instance;
	}

	/// <summary>
	/// Registers the first serialized pool whose name matches, filling an empty name from the
	/// prefab's name. A prefab already pooled under another name keeps its first pool.
	/// </summary>
	private void CreateOnce(string name)
	{
		if (pooledNameMaps.ContainsKey(name))
			return;

		for (int i = 0; i < objectPools.Count; ++i)
		{
			ObjPool pool = objectPools[i];
			if (pool == null || pool.prefab == null)
				continue;

			if (string.IsNullOrEmpty(pool.name))
			{
				pool.name = pool.prefab.name;
			}

			if (name.Equals(pool.name))
			{
				if (pooledObjectMaps.ContainsKey(pool.prefab) == false)
					pooledObjectMaps.Add(pool.prefab, pool);
				pooledNameMaps.Add(pool.name, pool);

				pool.Initialize();
				break;
			}
		}
	}

	private void Recycle(GameObject instance)
	{
		ObjPool pool = null;
		if(spawnedObjectMaps.TryGetValue(instance, out pool))
		{
				// The entry is removed before pooling, so recycling the same object twice pushes
				// it onto the stack only once.
				spawnedObjectMaps.Remove(instance);
				pool.Recycle(instance);
		}
	}
}
