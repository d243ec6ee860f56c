/*
 * Keeps one Pool per key in a static dictionary. Each pool has a prefab loaded from an asset
 * bundle, a container object under one persistent root, and a list of every instance it has made.
 * Spawn asks the container for an idle instance; when none is left, it creates one and takes it
 * straight away. CreatePool only tops a pool up to a count and never shrinks it. A pool whose
 * container was destroyed is rebuilt on its next use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper.AssetBundles;

namespace UnityHelper
{
	/// <summary>
	/// Pools of objects made from asset bundle prefabs, by key (the key is the asset name unless
	/// given). Spawn takes an object from its pool (making one when the pool is empty), Recycle
	/// gives it back (PoolObject / PoolContainer) instead of destroying it. Pools made with
	/// PoolMode.Once belong to one match and are deleted with DeleteAll(Once); Manually pools stay.
	/// </summary>
	public static class PoolManager
	{
		public enum PoolMode
		{
			Manually,
			Once,
		}

		private sealed class Pool
		{
			public string key;
			public PoolMode mode;
			public GameObject prefab;
			public PoolContainer container;
			/// <summary>
			/// Every instance ever created, idle or in use. Spawn and Recycle leave it unchanged,
			/// so its Count is the total made, not the idle count.
			/// </summary>
			public List<GameObject> instances = new List<GameObject>();

			public GameObject Create()
			{
				// Instantiated under the container with worldPositionStays false. The name is
				// reset to the prefab's name, dropping the (Clone) suffix Unity adds.
				GameObject instance = Object.Instantiate(prefab, container.transform, false);
				instance.name = prefab.name;
				// A prefab without its own IPoolObject component gets a PoolObject added.
				IPoolObject poolObject = instance.GetComponent<IPoolObject>();
				if (poolObject == null)
				{
					poolObject = instance.AddComponent<PoolObject>();
				}
				instances.Add(instance);
				// Handed to the container as idle straight away, so a new instance starts out
				// pooled and must be taken before use.
				container.Recycle(poolObject);
				return instance;
			}
		}

		private static readonly Dictionary<string, Pool> pools = new Dictionary<string, Pool>();
		private static Transform root;

		public static void CreatePool(string assetBundleName, string assetName, string key, int count, PoolMode mode = PoolMode.Manually)
		{
			Pool pool = GetOrCreatePool(assetBundleName, assetName, key, mode);
			if (pool == null)
			{
				return;
			}

			// Starts from the current count: a count of 5 on a pool of 3 makes 2 more, and a count
			// at or below the current size makes none.
			for (int i = pool.instances.Count; i < count; ++i)
			{
				pool.Create();
			}
		}

		public static IEnumerator CreatePoolInstantiate(string key, string assetBundleName, string assetName, int count, PoolMode mode = PoolMode.Manually)
		{
			CreatePool(assetBundleName, assetName, key, count, mode);
			// All instances are created before the single yield, so the coroutine only delays its
			// own completion by one frame.
			yield return null;
		}

		public static int GetInstancedCount(string key)
		{
			Pool pool;
			return (key != null && pools.TryGetValue(key, out pool)) ? pool.instances.Count : 0;
		}

		public static GameObject Spawn(string key, bool active = true)
		{
			Pool pool;
			if (key == null || !pools.TryGetValue(key, out pool))
			{
				Debug.LogWarning("PoolManager.Spawn() : No pool ==> " + key);
				return null;
			}

			// Take returning null means no idle instance is left, so one is created and Take is
			// called again.
			IPoolObject poolObject = pool.container.Take();
			if (poolObject == null)
			{
				pool.Create();
				poolObject = pool.container.Take();
			}

			GameObject instance = poolObject.PoolTransform.gameObject;
			instance.SetActive(active);
			return instance;
		}

		public static T Spawn<T>(string key, bool active = true) where T : Component
		{
			GameObject instance = Spawn(key, active);
			return instance != null ? instance.GetComponent<T>() : null;
		}

		public static GameObject Spawn(string assetBundleName, string assetName, Transform parent = null, bool active = true, int count = 1, PoolMode mode = PoolMode.Manually)
		{
			// The asset name doubles as the pool key here.
			return Spawn(assetBundleName, assetName, assetName, count, parent, active, mode);
		}

		public static GameObject Spawn(string assetBundleName, string assetName, string key, int count, Transform parent = null)
		{
			return Spawn(assetBundleName, assetName, key, count, parent, true, PoolMode.Manually);
		}

		private static GameObject Spawn(string assetBundleName, string assetName, string key, int count, Transform parent, bool active, PoolMode mode)
		{
			CreatePool(assetBundleName, assetName, key, count, mode);

			// Taken inactive so it can be reparented first, then set to the requested active
			// state.
			GameObject instance = Spawn(key, false);
			if (instance == null)
			{
				return null;
			}

			if (parent != null)
			{
				instance.transform.SetParent(parent, false);
			}
			instance.SetActive(active);
			return instance;
		}

		/// <summary>
		/// Gives the object back to its pool after delay seconds; an object no pool made is
		/// destroyed instead.
		/// </summary>
		public static void Recycle(GameObject instance, float delay = 0.0f)
		{
			if (instance == null)
			{
				return;
			}

			if (delay > 0.0f)
			{
				// The delayed call runs Recycle again with zero delay, so the null check and pool
				// check happen when it fires, not now.
				CoroutineManager.Start(delay, () => Recycle(instance, 0.0f));
				return;
			}

			IPoolObject poolObject = instance.GetComponent<IPoolObject>();
			// Objects with no IPoolObject, or with no container, are destroyed rather than pooled.
			if (poolObject != null && poolObject.PoolContainer != null)
			{
				poolObject.PoolRecycle();
			}
			else
			{
				Object.Destroy(instance);
			}
		}

		public static void RecycleAll(PoolMode mode)
		{
			foreach (Pool pool in pools.Values)
			{
				if (pool.mode != mode)
				{
					continue;
				}

				for (int i = 0; i < pool.instances.Count; ++i)
				{
					Recycle(pool.instances[i]);
				}
			}
		}

		public static void DeleteAll(PoolMode mode)
		{
			// Keys are gathered here and removed after the loop, because removing entries from
			// pools while enumerating its Values throws.
			List<string> keys = new List<string>();
			foreach (Pool pool in pools.Values)
			{
				if (pool.mode != mode)
				{
					continue;
				}

				for (int i = 0; i < pool.instances.Count; ++i)
				{
					// Skips instances already destroyed elsewhere, since Unity's == treats a
					// destroyed object as null.
					if (pool.instances[i] != null)
					{
						Object.Destroy(pool.instances[i]);
					}
				}
				if (pool.container != null)
				{
					Object.Destroy(pool.container.gameObject);
				}
				keys.Add(pool.key);
			}

			for (int i = 0; i < keys.Count; ++i)
			{
				pools.Remove(keys[i]);
			}
		}

		private static Pool GetOrCreatePool(string assetBundleName, string assetName, string key, PoolMode mode)
		{
			Pool pool;
			// key must not be null here, because Dictionary.TryGetValue throws on a null key.
			if (pools.TryGetValue(key, out pool))
			{
				// An existing entry is reused only while its container object is alive; otherwise
				// the stale entry is dropped and rebuilt below.
				if (pool.container != null)
				{
					return pool;
				}
				pools.Remove(key);
			}

			GameObject prefab = AssetBundleManagerExtensions.LoadGameObject(assetBundleName, assetName);
			// A missing prefab returns null and adds no entry, so the next call tries to load it
			// again.
			if (prefab == null)
			{
				Debug.LogWarning(string.Format("PoolManager.CreatePool() : Prefab not found ==> {0}/{1}", assetBundleName, assetName));
				return null;
			}

			// The root is created once, on first need, and DontDestroyOnLoad keeps it, and every
			// container under it, across scene loads.
			if (root == null)
			{
				GameObject rootObject = new GameObject("[PoolManager]");
				Object.DontDestroyOnLoad(rootObject);
				root = rootObject.transform;
			}

			GameObject containerObject = new GameObject("[Pool]" + key);
			containerObject.transform.SetParent(root, false);

			pool = new Pool();
			pool.key = key;
			pool.mode = mode;
			pool.prefab = prefab;
			pool.container = containerObject.AddComponent<PoolContainer>();
			pools.Add(key, pool);
			return pool;
		}
	}
}
