/*
 * Wraps one opened AssetBundle with a reference count and an unload event. Construction counts as
 * the first reference, each LoadAsset call adds one, and RemoveReferencedCount takes one off.
 * Unload releases the bundle, fires and then clears unloadEvent, resets the count to zero, marks
 * the entry unfinished and drops the bundle reference.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


namespace UnityHelper.AssetBundles
{
	public class LoadedAssetBundle
	{

		internal UnityEvent unloadEvent = new UnityEvent();

		public LoadedAssetBundle(string assetName, AssetBundle assetBundle)
		{
			if (assetBundle == null)
			{
				Debug.LogWarning(string.Format(
						"LoadedAssetBundle() : [{0}] has not asset bundles."
						, assetName
						));
			}

			AssetName = assetName;
			AssetBundle = assetBundle;
			// The creator holds the first reference, so a new entry starts at 1.
			AddReferencedCount();
			Finished = true;
		}

		public string AssetName
		{
			get;
			private set;
		}

		public AssetBundle AssetBundle
		{
			get;
			private set;
		}

		public bool Finished
		{
			get;
			private set;
		}

	

		public int ReferencedCount
		{
			get;
			private set;
		}
        public void AddReferencedCount()
        {
            this.ReferencedCount++;
        }

        /// <summary>
        /// Returns the count after decrementing; nothing stops it going below zero.
        /// </summary>
        public int RemoveReferencedCount()
        {
            return --this.ReferencedCount;
        }
		internal void Unload(bool unloadAllLoadedObjects = false)
		{
			if (AssetBundle != null)
			{
				AssetBundle.Unload(unloadAllLoadedObjects); // unloadAllLoadedObjects 가 true 면 로드된 에셋까지 모두 해제, false 면 에셋번들만 메모리에서 해제한다.
			}


			// Listeners run before the bundle reference is cleared below.
			unloadEvent.Invoke(); // 콜백 이벤트, 에셋번들의 Unload 시점에 호출된다.

			// Listeners are removed after firing, so each registration runs at most once.
			unloadEvent.RemoveAllListeners();
			ReferencedCount = 0;
			Finished = false;

			AssetBundle = null;
		}

		public T LoadAsset<T>(string assetName) where T : UnityEngine.Object
		{
			// Each call adds a reference, so every asset taken this way needs a matching release.
			AddReferencedCount();

			return AssetBundle.LoadAsset<T>(assetName);
		}
	}
}
