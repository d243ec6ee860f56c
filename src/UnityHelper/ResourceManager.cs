/*
 * Caches assets loaded from Resources by case-insensitive path, keeping one ResourceInfo per path
 * and per asset so Load, Instantiate and Unload can count uses and instances. Load fills both maps
 * on the first successful load and raises UsedCount on later ones. Unload and ForceUnload remove
 * the entries again. LoadAsync does not use the cache.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHelper
{
	public static partial class ResourceManager
	{
		#region Member Variables
		private static Dictionary<string, ResourceInfo> ResourceInfoDict = new Dictionary<string, ResourceInfo>(System.StringComparer.OrdinalIgnoreCase);
		private static Dictionary<Object, ResourceInfo> ObjectInfoDict = new Dictionary<Object, ResourceInfo>();
		#endregion

		#region Public Functions

		public static void UnloadUnusedAssets()
		{
			CoroutineManager.StartCoroutine(Resources.UnloadUnusedAssets(), null);
		}

		/// <summary>
		/// Counts an instance only when original came from Load; other objects are instantiated
		/// with no bookkeeping.
		/// </summary>
		public static T Instantiate<T>(Object original) where T : Object
		{
			if (ObjectInfoDict.TryGetValue(original, out var info))
			{
				info.InstanceCount++;
			}

			return Object.Instantiate(original) as T;
		}
		public static GameObject LoadAndInstantiate(string path, Transform parent = null, bool fromEditor = false, string extension = "")
		{
			GameObject original = Load<GameObject>(path, fromEditor, extension);
			GameObject ret = null;
			if(original != null)
			{
				ret = ResourceManager.Instantiate<GameObject>(original);
				if(parent != null)
				{
					ret.transform.parent = parent;
					ret.transform.localPosition = Vector3.zero;
					ret.transform.localScale = Vector3.one;
					ret.transform.localRotation = Quaternion.Euler(Vector3.zero);
				}

				// The clone is named after the last path segment, so "UI/Popup" yields "Popup"
				// instead of Unity's "(Clone)" suffix; a failed load logs an error and returns
				// null.
				ret.name = System.IO.Path.GetFileName(path);
            }

            if (ret == null)
            {
                Debug.LogError(path + " is NULL !!!");
            }

            return ret;
		}

		public static T Load<T>(string path, bool fromEditor = false, string extension = "") where T : Object
		{
			if(string.IsNullOrEmpty(path))
			{
				Debug.LogError(string.Format("<color=red>ResourceManager.Load() : Resource Load Fail ==> </color>Path : {0}", path));
				return null;
			}

			if (!ResourceInfoDict.TryGetValue(path, out var info))
			{
				T asset;

				if(fromEditor)
				{
					asset = Resources.Load<T>(path);
				}
				else
				{
					asset = Resources.Load<T>(path);
				}

				if(asset != null)
				{
					info = new ResourceInfo(asset);
					ResourceInfoDict.Add(path, info);

					ObjectInfoDict.Add(asset, info);
				}
			}
			else
			{
				// A first load leaves UsedCount as the ResourceInfo constructor set it; only
				// repeat loads of a cached path increment it.
				info.UsedCount++;
			}

			if(info == null || info.Asset == null)
			{
				return null;
			}
			else
			{
				return info.Asset as T;
			}
		}

		public static void Unload(string path, bool unloadAsset = false)
		{
			if(ResourceInfoDict.TryGetValue(path, out var info))
			{
				// The asset-keyed entry is removed when this call brings the count to zero or
				// below, tested before info.Unload runs. The path entry is removed only if
				// UsedCount is at most zero afterwards.
				if(info.UsedCount - 1 <= 0)
				{
					ObjectInfoDict.Remove(info.Asset);
				}

				info.Unload(unloadAsset);

				if(info.UsedCount <= 0)
				{
					ResourceInfoDict.Remove(path);
				}
			}
		}

		public static void ForceUnload(string path)
		{
			if(ResourceInfoDict.TryGetValue(path, out var info))
			{
				ObjectInfoDict.Remove(info.Asset);

				info.ForceUnload();
				ResourceInfoDict.Remove(path);
			}
		}

		public static IEnumerator LoadAsync<T>(string path, System.Action<T> callback) where T : Object
		{
			ResourceRequest request = Resources.LoadAsync(path);
			while(!request.isDone)
			{
				yield return null;
			}

			// Uses the non-generic LoadAsync, so an asset of another type reaches callback as
			// null.
			callback(request.asset as T);
		}
		#endregion
	}
}
