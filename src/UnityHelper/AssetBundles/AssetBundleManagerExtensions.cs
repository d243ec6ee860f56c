/*
 * Static helpers that load asset bundles from disk, either synchronously or through
 * AssetBundleManager coroutines, hand out their assets, and release them by reference count. All
 * bundle state lives on the AssetBundleManager singleton: loadedAssetBundles maps bundle names to
 * LoadedAssetBundle entries, dependencyInfos records each bundle's loaded dependency list, and
 * downloadingAssetBundles and downloadingErrors steer the async route. Synchronous loads go
 * through the private LoadFromFile, which loads dependencies first and then either opens the file
 * or adds a reference to an existing entry. Unloading takes references off and removes entries
 * that reach zero. A separate static dictionary caches textures by key, independent of the
 * bundles.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Text;
using System.Linq;
using System.IO;

namespace UnityHelper.AssetBundles
{
	public static class AssetBundleManagerExtensions
	{
		/// <summary>
		/// Texture cache keyed by caller-chosen strings; entries are only added when the key is
		/// absent, and a stale entry is dropped when a read finds its texture destroyed.
		/// </summary>
		static Dictionary<string, TextureAssetData> cachedTextureAsset = new Dictionary<string, TextureAssetData>();





		/// <summary>
		/// A second call with a key already present keeps the first texture and ignores the new
		/// one.
		/// </summary>
		public static void AddTexture(string key, Texture asset)
		{
			TextureAssetData data = null;

			if( cachedTextureAsset.TryGetValue( key, out data) == false)
			{
				data = new TextureAssetData();
				data.SetAsset(asset);

				cachedTextureAsset.Add(key, data);
			}
		}
		/// <summary>
		/// Each hit adds a reference on the cached entry. A destroyed Unity texture compares equal
		/// to null, so in that case the entry is removed and null is returned.
		/// </summary>
		public static Texture GetTexture(string key)
		{
			Texture asset = null;

			TextureAssetData data = null;

			if( cachedTextureAsset.TryGetValue(key, out data) == true)
			{
				asset = data.GetAsset();

				if( asset == null)
				{
					cachedTextureAsset.Remove(key);
				}
			}

			return asset;
		}
		/// <summary>
		/// Only forgets the entries; the textures themselves are not destroyed here.
		/// </summary>
		public static void ClearCachedTextures()
		{
			cachedTextureAsset.Clear();
		}






		/// <summary>
		/// 필요한 Scene 에셋번들과 종속 경로의 다른 에셋번들을 모두 로드하는 예제.
		/// (Should use the name as it's defined in the importer. In Play Mode, scenes must have been added to the Build Settings or included in transform loaded * AssetBundle.)
		/// </summary>
		/// <param name="assetBundleName">Asset bundle name.</param>
		/// <param name="sceneName">Scene name. Case-sensitive.</param>

		public static AsyncOperation LoadSceneAsyncFromFile( this string assetBundleName, string sceneName, bool allowSceneActivation = true)
		{
			AsyncOperation operation = null;

			// Bundle names are used lowercase as dictionary keys, so lowering here makes lookups
			// match whatever casing the caller used; sceneName keeps its case.
			assetBundleName = assetBundleName.ToLower();

			Debug.Log(string.Format(
				"Loading Scene... AssetBundleName : {0}, AssetName : {1}"
				, assetBundleName
				, sceneName
				));


			// The scene's bundle and its dependencies must be open before SceneManager can find
			// the scene by name, so the scene load only starts when the bundle opened; otherwise
			// null is returned.
			LoadedAssetBundle loadedAssetBundle = LoadFromFile(assetBundleName);

			if (loadedAssetBundle != null && loadedAssetBundle.AssetBundle != null)
			{
				operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
			}

			if (operation != null)
			{
				// With false, Unity loads the scene up to 0.9 progress and waits until the caller
				// sets allowSceneActivation to true.
				operation.allowSceneActivation = allowSceneActivation;
			}

            return operation;
		}

		public static bool LoadSceneFromFile(string assetBundleName, string sceneName)
		{
			assetBundleName = assetBundleName.ToLower();

			Debug.Log(string.Format(
				"Loading Scene... AssetBundleName : {0}, AssetName : {1}"
				, assetBundleName
				, sceneName
				));

			// Synchronous counterpart: returns false without touching scenes when the bundle could
			// not be opened, and each successful call adds one reference to the bundle entry.
			LoadedAssetBundle loadedAssetBundle = LoadFromFile(assetBundleName);
			

			if (loadedAssetBundle == null)
			{
				return false;
			}

			if (loadedAssetBundle.AssetBundle == null)
			{
				return false;
			}

			UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, LoadSceneMode.Single);

			return true;
		}


		/// <summary>
		/// 필요한 Asset 에셋번들과 종속 경로의 다른 에셋번들을 모두 로드하고 에셋을 콜백으로 전달한다.
		/// </summary>
		/// <param name="assetBundleName">Assets 경로기반의 에셋번들 이름을 사용하며 소문자를 사용한다. 사용 처리된 에셋번들살 Unload 하려면 assetBundleName 동일한 문자열을 필요로 하기 때문이다. 또한 대소문자 구별이 있다.</param>
		/// <param name="assetName">확장자를 생략하여 사용하며 대소문자 구별을 한다.</param>
		public static void LoadFromFile<T>(string assetBundleName, string assetName, UnityAction<T> callback)
			where T : UnityEngine.Object
		{


			// Unlike LoadAsset<T>, neither name is trimmed or lowercased here. The callback is
			// invoked synchronously, with the asset or with null when the bundle failed to open.
			LoadedAssetBundle loadedAssetBundle = LoadFromFile(assetBundleName);

			if (loadedAssetBundle != null && loadedAssetBundle.AssetBundle != null)
			{
				callback.Invoke(loadedAssetBundle.AssetBundle.LoadAsset<T>(assetName));
				return;
			}
			callback.Invoke(default(T));
		}

		static void LoadDependencies(string assetBundleName)
		{
			// A bundle already in dependencyInfos is skipped, so repeated loads of the same bundle
			// do not add dependency references again. With no manifest or an empty dependency list
			// no record is made.
			if (MonoSingleton<AssetBundleManager>.Instance.dependencyInfos.ContainsKey(assetBundleName))
				return;

			if (MonoSingleton<AssetBundleManager>.Instance.AssetBundleManifest == null)
				return;

			string[] dependencies = MonoSingleton<AssetBundleManager>.Instance.AssetBundleManifest.GetAllDependencies(assetBundleName);

			if (dependencies.Length == 0)
				return;

			// Recorded before the dependencies load, so UnloadDependencies can later release
			// exactly this list, and a nested LoadFromFile for the same name does not load it
			// twice.
			MonoSingleton<AssetBundleManager>.Instance.dependencyInfos.Add(assetBundleName, dependencies);

			System.Text.StringBuilder builder = new StringBuilder();
			builder.AppendLine(
				string.Format(
					"AssetBundleManagerExtensions.LoadDependencies() : [{0}] load dependency assets. [Count] = "
					, assetBundleName
					, (dependencies != null) ? dependencies.Length : 0

				));

			for (int i = 0; i < dependencies.Length; i++)
			{
				string dependName = dependencies[i];

				if (string.IsNullOrEmpty(dependName))
					continue;

				// Each dependency goes through LoadFromFile, which loads its own dependencies in
				// turn or adds a reference if it is already open. The first failure stops the
				// loop; later dependencies stay unloaded while the record above remains.
				LoadedAssetBundle loadedAssetBundle = LoadFromFile(dependName);
				if (loadedAssetBundle == null)
				{
					Debug.LogError(string.Format(
						"AssetBundleManagerExtensions.LoadDependencies() : Dependency asset bundle loading failed. [{0}]"
						, dependName
						));
					return;
				}

				builder.AppendLine(dependName);
			}
		}

		/// <summary>
		/// assetBundleName 은 AssetBundlesRootPath 하위의 파일 경로를 포함한 에셋번들 이름들을 사용한다.
		/// 이름은 소문자만 사용해야 하며 대소문자를 구분한다.
		/// </summary>
		/// <param name="assetBundleName">Final name is AssetBundlesRootPath + assetBundleName</param>

		static LoadedAssetBundle LoadFromFile(string assetBundleName)
		{
			// Dependencies are loaded first so they are in memory before any asset is taken from
			// this bundle.
			LoadDependencies(assetBundleName);

			LoadedAssetBundle loadedAssetBundle = null;
			// The first load opens the file and creates an entry with one reference. Later loads
			// of the same name only increment that entry's count, so every successful call needs
			// one matching unload.
			if (MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles.TryGetValue(assetBundleName, out loadedAssetBundle) == false)
			{
				string filePath = Utility.CombinePath(MonoSingleton<AssetBundleManager>.Instance.AssetBundlesRootPath, assetBundleName);

				Debug.Log(string.Format(
					"AssetBundleManagerExtensions.LoadFromFile() : filePath = {0}"
					, filePath
					));

				AssetBundle assetBundle = null;

				if (!System.IO.File.Exists(filePath)) // 파일이 없으면 StreamingAssets 의 플랫폼 경로로 한번더 확인한다.
				{
					// Fallback location: StreamingAssets/AssetBundles, then the active platform
					// name, then the bundle name.
					filePath = string.Format("{0}/{1}/{2}/{3}", Application.streamingAssetsPath, "AssetBundles", Utility.ActivePlatformName, assetBundleName);

					Debug.Log(string.Format(
						"AssetBundleManagerExtensions.LoadFromFile() : filePath = {0} (Retry)"
						, filePath
						));

					if (System.IO.File.Exists(filePath))
					{
						assetBundle = AssetBundle.LoadFromFile(filePath);
					}
				}
				else
				{
					assetBundle = AssetBundle.LoadFromFile(filePath);
				}

				// A file missing in both places and a failed open both end here. No entry is
				// added, so a later call tries the disk again.
				if (assetBundle == null)
				{
					string str = "AssetBundleManagerExtensions.LoadFromFile() : Can't load asset bundle file !" + System.Environment.NewLine
								+ "[AssetBundleName] = " + assetBundleName + System.Environment.NewLine
								+ "[FilePath] = " + filePath;

					Debug.LogError(str);
					return null;
				}


				loadedAssetBundle = new LoadedAssetBundle(assetBundleName, assetBundle);
				MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles.Add(assetBundleName, loadedAssetBundle);
			}
			else
			{
				if (loadedAssetBundle != null)
				{
					loadedAssetBundle.AddReferencedCount();
				}
				else
				{
					// A key mapped to null is treated as absent: it is removed and the load
					// restarts from the top, dependencies included.
					MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles.Remove(assetBundleName);
					return LoadFromFile(assetBundleName);
				}
			}

			return loadedAssetBundle;
		}

		public static Texture2D LoadTexture2D(this string assetBundleName, string assetName)
		{
			return LoadAsset<Texture2D>(assetBundleName, assetName);
		}
		/// <summary>
		/// The wrapper lets callback be null, since LoadAssetAsync invokes its callback unguarded.
		/// </summary>
		public static void LoadTexture2D(string assetBundleName, string assetName, UnityAction<Texture2D> callback)
		{
			LoadAssetAsync<Texture2D>(assetBundleName, assetName,
				(texture) =>
				{
					if (callback != null)
					{
						callback(texture);
					}
				});
		}

		public static Texture LoadTexture(this string assetBundleName, string assetName)
		{
			return LoadAsset<Texture>(assetBundleName, assetName);
		}
		public static void LoadTexture(string assetBundleName, string assetName, UnityAction<Texture> callback)
		{
			LoadAssetAsync<Texture>(assetBundleName, assetName,
				(texture) =>
				{
					if (callback != null)
					{
						callback(texture);
					}
				});
		}



		public static GameObject LoadGameObject(string assetBundleName, string assetName)
		{
			return LoadAsset<GameObject>(assetBundleName, assetName);
		}
		public static void LoadGameObject(string assetBundleName, string assetName, UnityAction<GameObject> callback)
		{
			LoadAssetAsync<GameObject>(assetBundleName, assetName,
				(asset) =>
				{
					if (callback != null)
					{
						callback(asset);
					}
				});
		}




		/// <summary>
		/// Returns component T from the clone, or null when the prefab lacks one; the clone takes
		/// the prefab's name instead of Unity's default clone name.
		/// </summary>
		public static T LoadPrefab<T>(string assetBundleName, string assetName)
			where T : UnityEngine.MonoBehaviour
		{
			GameObject assetObject = LoadGameObject(assetBundleName, assetName);
			GameObject instance = GameObject.Instantiate(assetObject);
			instance.name = assetObject.name;

			return instance.GetComponent<T>();
		}

		/// <summary>
		/// Unlike LoadPrefab, the clone keeps Unity's default name, and when the prefab could not
		/// be loaded the callback is not invoked at all.
		/// </summary>
		public static void LoadPrefabAsync<T>(string assetBundleName, string assetName, UnityAction<T> callback)
			where T : UnityEngine.MonoBehaviour
		{
			LoadAssetAsync<GameObject>(assetBundleName, assetName,
				(assetObject) =>
				{
					if (assetObject == null)
					{
						return;
					}

					GameObject instance = GameObject.Instantiate(assetObject);
					if (instance == null)
					{
						return;
					}
					T component = instance.GetComponent<T>();

					if (callback != null)
					{
						callback(component);
					}
				});
		}


		public static AudioClip LoadAudioClip(string assetBundleName, string assetName)
		{
			return LoadAsset<AudioClip>(assetBundleName, assetName);
		}
		/// <summary>
		/// The callback is invoked without a null check, so it must be non-null.
		/// </summary>
		public static void LoadAudioClip(string assetBundleName, string assetName, UnityAction<AudioClip> callback)
		{
			LoadAssetAsync<AudioClip>(assetBundleName, assetName,
				(asset) =>
				{
					callback(asset);
				});
		}

		/// <summary>
		/// 필요한 Asset 에셋번들과 종속 경로의 다른 에셋번들을 모두 로드하고 에셋번들을 UnLoadAll() 시켜줄 필요가 있는 예제.
		/// </summary>
		/// <param name="assetBundleName">Assets 경로기반의 에셋번들 이름을 사용하며 소문자를 사용한다. 사용 처리된 에셋번들살 Unload 하려면 assetBundleName 동일한 문자열을 필요로 하기 때문이다. 또한 대소문자 구별이 있다.</param>
		/// <param name="assetName">확장자를 생략하여 사용하며 대소문자 구별을 한다.</param>

		public static void LoadAssetAsync<Type>(string assetBundleName, string assetName, UnityAction<Type> callback)
			where Type : UnityEngine.Object
		{


			// Checked in order: a recorded download error fails at once with null; an already
			// loaded bundle loads the asset in a coroutine; a bundle still downloading is waited
			// for; otherwise a new load operation is queued. Names are matched as given, not
			// lowercased. The error path and a null operation call back synchronously.
			if (MonoSingleton<AssetBundleManager>.Instance.downloadingErrors.ContainsKey(assetBundleName) == true)
			{
				Debug.LogError(MonoSingleton<AssetBundleManager>.Instance.downloadingErrors[assetBundleName]);
				callback(default(Type));
				return;
			}

			LoadedAssetBundle loadedAssetBundle = null;
			if (MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles.TryGetValue(assetBundleName, out loadedAssetBundle) == true)
			{
				MonoSingleton<AssetBundleManager>.Instance.StartCoroutine(MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync<Type>(loadedAssetBundle, assetName,
					(asset) =>
					{
						callback(asset);
					}));
			}
			else if (MonoSingleton<AssetBundleManager>.Instance.downloadingAssetBundles.Contains(assetBundleName) == true)
			{
				MonoSingleton<AssetBundleManager>.Instance.StartCoroutine(MonoSingleton<AssetBundleManager>.Instance.WaitProcessFinishedOperation<Type>(assetBundleName, assetName, callback));
			}
			else
			{
				AssetBundleLoadAssetOperation operation = LoadAssetAsync(assetBundleName, assetName, typeof(Type));
				if (operation == null)
				{
					callback(default(Type));
				}
				else
				{
					MonoSingleton<AssetBundleManager>.Instance.StartCoroutine(MonoSingleton<AssetBundleManager>.Instance.LoadAssetAsync<Type>(operation, callback));
				}
			}
		}


		/// <summary>
		/// Both names are trimmed and lowercased, e.g. " UI/Main " becomes "ui/main". Returns null
		/// when the bundle cannot be opened or holds no such asset; each call adds a reference to
		/// the bundle entry through LoadFromFile.
		/// </summary>
		public static T LoadAsset<T>(string assetBundleName, string assetName)
			where T : UnityEngine.Object
		{
			assetBundleName = assetBundleName.Trim().ToLower();
			assetName = assetName.Trim().ToLower();

			T asset = default(T);

			LoadedAssetBundle loadedAssetBundle = LoadFromFile(assetBundleName);

			if (loadedAssetBundle != null && loadedAssetBundle.AssetBundle != null)
			{
				asset = loadedAssetBundle.AssetBundle.LoadAsset<T>(assetName);
			}


			return asset;
		}

		/// <summary>
		/// Starts the bundle load on the manager and returns the same operation that is added to
		/// progressOperations, so the caller can drive it in a coroutine.
		/// </summary>
		public static AssetBundleLoadAssetOperation LoadAssetAsync( string assetBundleName, string assetName, System.Type type)
		{
			assetBundleName = assetBundleName.ToLower();
			assetName = assetName.ToLower();


			Debug.Log(string.Format(
				"AssetBundleManagerExtensions.LoadAssetAsync() : Load Asset Async... [AssetBundleName] = {0}, [AssetName] = {1}, [Type] = {2}"
				, assetBundleName
				, assetName
				, type
				));


			AssetBundleLoadAssetOperation operation = null;

			MonoSingleton<AssetBundleManager>.Instance.LoadAssetBundle(assetBundleName);
			operation = new AssetBundleLoadAssetOperationFull(assetBundleName, assetName, type);
			MonoSingleton<AssetBundleManager>.Instance.progressOperations.Add(operation);

			return operation;
		}

		/// <summary>
		/// Takes one reference off and unloads the bundle only when the count reaches zero or
		/// below; the returned count tells callers whether to remove the entry. E.g. a bundle
		/// loaded twice has count 2: the first call returns 1 and keeps it, the second returns 0
		/// and unloads.
		/// </summary>
		static int UnloadAssetBundle(LoadedAssetBundle bundle, bool unloadAllLoadedObjects)
		{

			int result = bundle.RemoveReferencedCount();
			if (result <= 0)
			{
				bundle.Unload(unloadAllLoadedObjects);
			}

			return result;

		}

		/// <summary>
		/// Takes one reference off each dependency recorded for assetBundleName, then forgets the
		/// record, so a later load adds dependency references again. Dependencies that reach zero
		/// go into removeKeys instead of being removed here, because the caller is enumerating
		/// loadedAssetBundles.
		/// </summary>
		static void UnloadDependencies(string assetBundleName, bool unloadAllLoadedObjects, ref List<string> removeKeys)
		{
			string[] dependencies = null;
			if (MonoSingleton<AssetBundleManager>.Instance.dependencyInfos.TryGetValue(assetBundleName, out dependencies) == false)
				return;

			for (int i = 0; i < dependencies.Length; i++)
			{
				string dependency = dependencies[i];

				if (string.IsNullOrEmpty(dependency))
					continue;

				string error = string.Empty;
				LoadedAssetBundle loadedAssetBundle = MonoSingleton<AssetBundleManager>.Instance.GetLoadedAssetBundle(dependency, out error);
				// A dependency already released to zero in this pass is not released again.
				if (loadedAssetBundle == null || removeKeys.Contains(dependency))
					continue;

				int result = UnloadAssetBundle(loadedAssetBundle, unloadAllLoadedObjects);
				if (result <= 0)
				{
					removeKeys.Add(dependency);
				}
			}

			MonoSingleton<AssetBundleManager>.Instance.dependencyInfos.Remove(assetBundleName);
		}

		public static void UnloadAll(bool unloadAllLoadedObjects = false)
		{
			// Removal is deferred to this list because loadedAssetBundles cannot change while it
			// is being enumerated. E.g. a bundle with count 3 that no other bundle depends on
			// loses one reference here and one in the second pass below, and survives with count
			// 1.
			List<string> cachedRemoveKeys = new List<string>();

			foreach (var item in MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles)
			{
				var loadedAssetBundle = item.Value;
				// A bundle already released to zero as another bundle's dependency is not released again.
				if (loadedAssetBundle != null && cachedRemoveKeys.Contains(item.Key) == false)
				{
					int result = UnloadAssetBundle(loadedAssetBundle, unloadAllLoadedObjects);
					if (result <= 0)
					{
						cachedRemoveKeys.Add(item.Key);

						Debug.Log(string.Format(
							"AssetBundleManagerExtensions.UnLoadAll() : [{0}] asset has been unloaded successfully"
							, item.Key
							));
					}
				}

				// 종속된 에셋번들의 메모리 해제 작업
				UnloadDependencies(item.Key, unloadAllLoadedObjects, ref cachedRemoveKeys);
			}

			// 에셋번들을 Unload 하고 Dictionary 에서 제거한다.
			for (int i = 0; i < cachedRemoveKeys.Count; i++)
			{
				// Removes the entries that reached zero in the first pass, whether released
				// directly or as a dependency.
				string removeKey = cachedRemoveKeys[i];

				if (string.IsNullOrEmpty(removeKey))
					continue;


				MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles.Remove(removeKey);

			}

			// 남은 에셋번들이 있는 경우. 참조 카운트가 남아 Unload 되지 않은 에셋번들을 출력하고 다시 Unload 처리한다.
			if (MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles.Count > 0)
			{
				StringBuilder builder = new StringBuilder();
				builder.AppendLine(
					string.Format(
						"AssetBundleManagerExtensions.UnLoadAll() : Remain assets exist!  Count = {0}"
						, AssetBundleManager.Instance.loadedAssetBundles.Count
						));

				foreach (var item in AssetBundleManager.Instance.loadedAssetBundles)
				{
					var loadedAssetBundle = item.Value;
					if (loadedAssetBundle == null)
						continue;

					string info = string.Format(
							"[Name] = {0}    [ReferenceCount] = {1}"
							, loadedAssetBundle.AssetBundle.name
							, loadedAssetBundle.ReferencedCount
							);

					builder.AppendLine(info);
				}

				Debug.LogError(builder.ToString());

				// The second pass again takes only one reference per remaining entry. Entries that
				// reach zero are collected and removed after the loop, for the same enumeration
				// reason as above.
				List<string> remainRemoveKeys = new List<string>();
				foreach (var item in AssetBundleManager.Instance.loadedAssetBundles)
				{
					var key = item.Key;
					var value = item.Value;

					if (value == null)
						continue;

					// The second pass again decrements only one reference. Entries that reach
					// zero are removed from the dictionary after iterating.
					if (UnloadAssetBundle(value, unloadAllLoadedObjects) <= 0)
					{
						remainRemoveKeys.Add(key);
					}

				}

				for (int i = 0; i < remainRemoveKeys.Count; i++)
				{
					AssetBundleManager.Instance.loadedAssetBundles.Remove(remainRemoveKeys[i]);
				}
			}




			// Append: Print Info
			StringBuilder builderFinal = new StringBuilder();

			// Lists only the names released in the first pass; second-pass removals are not
			// counted.
			builderFinal.AppendLine(string.Format(
					"AssetBundleManagerExtensions.UnLoadAll() : Unload all assets. (Count = {0})"
					, cachedRemoveKeys.Count
					));

			foreach (var cachedRemoveKey in cachedRemoveKeys)
			{
				string info = string.Format("[Name] = " + cachedRemoveKey);

				builderFinal.AppendLine(info);
			}

			Debug.Log(builderFinal.ToString());
		}

		public static void UnloadUnusedAssets(UnityAction<bool, float> callback)
		{
			// The coroutine runs on the manager object over later frames, so this call returns at
			// once.
			MonoSingleton<AssetBundleManager>.Instance.StartCoroutine(MonoSingleton<AssetBundleManager>.Instance.UnloadUnusedAssets(callback));
		}
		public static void UnloadAssetBundleAll()
		{
			// Unlike UnloadAll, reference counts are ignored: every entry still holding a
			// reference is unloaded together with its loaded assets. Entries already at zero are
			// not unloaded again but are still cleared below. The texture cache is untouched.
			var enumerator = MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Value.ReferencedCount > 0)
				{
					enumerator.Current.Value.Unload(true); // 에셋번들과 로드된 에셋을 모두 Unload 처리한다.
				}
			}

			MonoSingleton<AssetBundleManager>.Instance.loadedAssetBundles.Clear();
			MonoSingleton<AssetBundleManager>.Instance.dependencyInfos.Clear();
		}
		public static void UnloadAssetBundle(this string assetBundleName, bool unloadAllLoadedObjects = false)
		{
		    // The bundle's own entry is released first, then the dependencies recorded for it.
		    MonoSingleton<AssetBundleManager>.Instance.UnloadAssetBundleInternal(assetBundleName, unloadAllLoadedObjects);
		    MonoSingleton<AssetBundleManager>.Instance.UnloadDependencies(assetBundleName, unloadAllLoadedObjects);
		}


		public static bool PreloadAssetBundle( string assetBundleName)
		{
			// The reference added here stays until a matching unload.
			LoadedAssetBundle loadedAssetBundle = LoadFromFile(assetBundleName);

			return loadedAssetBundle != null ? true : false;


		}


		public static GameObject LoadAndInstantiate(this string assetBundleName, string assetName, Transform parent = null, bool active = true)
		{
			// The active flag is set on the prefab asset itself before cloning, so the clone
			// starts in that state and the prefab keeps it for later instantiations.
			var prefab = LoadGameObject(assetBundleName, assetName); // 이미 로드된 LoadedAssetBundle 이 있으면 재사용한다.

            GameObject instantiateObject = null;

            if(prefab != null)
            {
                prefab.SetActive(active);

                instantiateObject = GameObject.Instantiate(prefab);
                // The clone is placed under parent with zero local position, identity rotation and
                // unit scale.
                instantiateObject.SetParent( parent);
                instantiateObject.SetLocalPosition(Vector3.zero);
                instantiateObject.transform.localRotation = Quaternion.identity;
                instantiateObject.transform.localScale = Vector3.one;
            }
            

			return instantiateObject;
		}

		public static void LoadAssetAsyncAndInstantiate(string assetBundleName, string assetName, Transform parent, UnityAction<GameObject> callback)
		{


			// Forwards to the callback overload of LoadAndInstantiate, which loads asynchronously.
			LoadAndInstantiate(assetBundleName, assetName, parent, callback);
		}
		public static void LoadAndInstantiate(string assetBundleName, string assetName, Transform parent, UnityAction<GameObject> callback)
		{
			// Names are lowercased before the async lookup. No active flag is applied here, so the
			// clone keeps the prefab's own active state, and the callback receives null when the
			// asset failed to load.
			LoadAssetAsync<GameObject>(assetBundleName.ToLower(), assetName.ToLower(),
				(asset) =>
				{
					GameObject instance = null;
					if (asset != null)
					{
						instance = GameObject.Instantiate(asset);
						instance.SetParent(parent);
						instance.SetLocalPosition(Vector3.zero);
						instance.transform.localRotation = Quaternion.identity;
						instance.transform.localScale = Vector3.one;

					}

					if (callback != null)
						callback(instance);
				});
		}
	}
}
