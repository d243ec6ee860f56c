using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHelper
{
	public static partial class ResourceManager
	{
		/// <summary>
		/// One cached asset of ResourceManager: the asset loaded from a path, how many loads use it
		/// (the first load is one use) and how many instances were made from it.
		/// </summary>
		private sealed class ResourceInfo
		{
			public Object Asset { get; private set; }
			public int UsedCount;
			public int InstanceCount;

			public ResourceInfo(Object asset)
			{
				Asset = asset;
				UsedCount = 1;
				InstanceCount = 0;
			}

			/// <summary>
			/// Gives back one use; with the last use gone the asset is dropped (and unloaded when
			/// asked and the asset is not a GameObject, which Unity cannot unload on its own).
			/// </summary>
			public void Unload(bool unloadAsset)
			{
				UsedCount--;
				if (UsedCount <= 0)
				{
					ForceUnload(unloadAsset);
				}
			}

			public void ForceUnload()
			{
				ForceUnload(true);
			}

			void ForceUnload(bool unloadAsset)
			{
				UsedCount = 0;
				if (unloadAsset && Asset != null && !(Asset is GameObject) && !(Asset is Component))
				{
					Resources.UnloadAsset(Asset);
				}
				Asset = null;
			}
		}
	}
}
