/*
 * Support types for the static texture cache. LoadedAssetData carries a name and a reference count
 * that only subclasses may set. TextureAssetData holds one texture and counts each read that finds
 * it still alive.
 */
using UnityEngine;

namespace UnityHelper.AssetBundles
{
    public abstract class LoadedAssetData
    {
        protected LoadedAssetData()
        {

        }

        public string Name
        {
            get;
            protected set;
        }

        public int ReferencedCount
        {
            get;
            protected set;
        }
    }

    public class TextureAssetData : LoadedAssetData
    {
        private Texture asset;

        public TextureAssetData()
        {
            
        }

        public Texture GetAsset()
        {

            // A destroyed texture compares equal to null, so no reference is counted and the
            // caller can detect the stale entry.
            if (this.asset != null)
            {
                base.ReferencedCount++;
            }

            return this.asset;
        }

        public void SetAsset(Texture asset)
        {
            this.asset = asset;

        }
    }
}
