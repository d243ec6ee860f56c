/*
 * Loads one named asset of a given type from a bundle that the manager reports as ready. The
 * caller polls Update. While GetLoadedAssetBundle returns null (bundle not loaded yet, a
 * dependency missing, or a recorded download error), Update keeps returning true and stores the
 * latest error. Once the bundle is available, Update starts LoadAssetAsync, returns true once
 * more, and returns false from then on. IsDone is true when an error exists before any request is
 * started, or when the request finishes.
 */
using System;
using UnityEngine;

namespace UnityHelper.AssetBundles
{
    /// <summary>
    /// <see cref="AssetBundleLoadOperation"/> 의 파생클래스.
    /// <para><see cref="AssetBundle"/> 속 Asset 로드 처리</para>
    /// </summary>
    public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        /// <summary>
        /// <see cref="AssetBundle"/> 에서 특정 에셋을 가져옴.
        /// </summary>
        /// <typeparam name="T">가져오려는 에셋 타입</typeparam>
        /// <returns></returns>
        public abstract T GetAsset<T>() where T : UnityEngine.Object;
    }

    /// <summary>
    /// <see cref="AssetBundleLoadAssetOperation"/> 의 파생 클래스.
    /// <para> Asset 로드 구현부 처리</para>
    /// </summary>
    public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
    {
        protected string bundleName;
        protected string assetName;
        protected Type assetType;
        protected string error;

        /// <summary>
        /// Stays null until the bundle is available; the whole state machine keys off this field.
        /// </summary>
        protected AssetBundleRequest assetBundleRequest = null;

        public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, Type assetType)
        {
            this.bundleName = bundleName;
            this.assetName = assetName;
            this.assetType = assetType;
        }

        /// <summary>
        /// <see cref="AssetBundle"/> 에서 특정 에셋을 가져옴.
        /// </summary>
        /// <typeparam name="T">가져오려는 에셋 타입</typeparam>
        /// <returns></returns>
        public override T GetAsset<T>()
        {
            // Yields null before completion, and also when the asset cannot be cast to T.
            if (assetBundleRequest != null && assetBundleRequest.isDone)
                return assetBundleRequest.asset as T;
            else
                return default;
        }

        public override bool IsDone()
        {
            // <see cref="AssetBundleRequest"/> 생성 전
            if (assetBundleRequest is null && !string.IsNullOrEmpty(error))
            {
                // This log repeats on every IsDone call while the error persists, for example on
                // each coroutine step.
                string logMsg = "AssetBundleLoadAssetOperationFull.IsDone() : Asset bundle download error!" + Environment.NewLine
                                + "[AssetBundleName] = " + bundleName + Environment.NewLine
                                + "[AssetName] = " + assetName + Environment.NewLine
                                + "[AssetType] = " + assetType + Environment.NewLine
                                + "[ErrorMessage] = " + error + Environment.NewLine;
                Debug.LogError(logMsg);
                return true;
            }

            bool isDone = assetBundleRequest != null && assetBundleRequest.isDone ? true : false;
            if (isDone)
            {
                // Clears this bundle's download-error entry once its asset has loaded.
                MonoSingleton<AssetBundleManager>.Instance.RemoveFromDownloadingErrors(bundleName);
            }

            return isDone;
        }

        public override bool Update()
        {
            // After the request exists, returning false lets the manager's loop drop this
            // operation.
            if (assetBundleRequest != null)
                return false;

            // The error is overwritten on every call; TryGetValue leaves it null when no error is
            // recorded.
            var bundle = MonoSingleton<AssetBundleManager>.Instance.GetLoadedAssetBundle(bundleName, out error);
            if (bundle != null)
            {
                assetBundleRequest = bundle.AssetBundle.LoadAssetAsync(assetName, assetType);
                return true;
            }
            else
            {
                // Keeps polling, since the bundle or its dependencies may still be downloading.
                return true;
            }
        }

        public string BundleName { get { return bundleName; } }

        public string AssetName { get { return assetName; } }

        public Type AssetType { get { return assetType; } }

        public string Error { get { return error; } }

        public AssetBundleRequest AssetBundleRequest { get { return assetBundleRequest; } }
    }
}
