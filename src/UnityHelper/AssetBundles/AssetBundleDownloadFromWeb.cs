/*
 * Wraps an asset bundle UnityWebRequest that has already been sent, and turns its completion into
 * either a LoadedAssetBundle or an Error string. The base class's Update polls DownloadDone on
 * every call. The first time DownloadDone is true, Update runs DownloadFinished once, latches done
 * and returns false. The manager's loop then removes the operation and reads AssetBundle and
 * Error. For the platform-named manifest bundle, an existing loadedAssetBundles entry is unloaded
 * and removed so it can be replaced. For any other name, an existing entry is reused instead of
 * reading the downloaded content.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace UnityHelper.AssetBundles
{
    /// <summary>
    /// <see cref="AssetBundle"/> 다운로드를 시작하고 진행 및 결과처리를 위해 관리하는 클래스
    /// </summary>
    public class AssetBundleDownloadFromWebOperation : AssetBundleDownloadOperation
    {
        /// <summary>
        /// Owned by this operation: it is disposed and set to null in DownloadFinished, so nothing
        /// may read it after that.
        /// </summary>
        private UnityWebRequest request;
        /// <summary>
        /// Copied at construction so RequestURL still answers after the request has been disposed,
        /// as the manager's error message needs.
        /// </summary>
        private string url;

        /// <summary>
        /// <see cref="AssetBundle"/> 과 <see cref="UnityWebRequest"/> 을 등록
        /// </summary>
        /// <param name="assetBundleName"><see cref="AssetBundle"/> 이름</param>
        /// <param name="request"><see cref="AssetBundle"/> 다운로드 요청</param>
        public AssetBundleDownloadFromWebOperation(string assetBundleName
            , UnityWebRequest request) : base(assetBundleName)
        {
            this.request = request;

            // The request must not be null here, or this line throws.
            url = this.request.url;
        }

        protected override void DownloadFinished()
        {
            // A null or empty request.error is taken as success.
            Error = request.error;
            if (string.IsNullOrEmpty(Error))
            {
                // 이전 <see cref="AssetBundle"/> 이 리스트에 이미 등록되어있으면
                if (AssetBundleManager.Instance.loadedAssetBundles.TryGetValue(AssetBundleName, out LoadedAssetBundle loadedAssetBundle))
                {
                    if (AssetBundleName.Equals(Utility.ActivePlatformName))
                    {
                        // AssetBundleManifest 가 형식상 AssetBundle 이기 때문에
                        // 걸림없이 Update 를 반복적으로 하기 위해 이전 AssetBundleManifest 제거
                        loadedAssetBundle.Unload(false);
                        AssetBundleManager.Instance.loadedAssetBundles.Remove(AssetBundleName);
                        Debug.LogWarning("AssetBundleDownloadFromWebOperation.DownloadFinished() : Removed previous asset bundle manifest in LoadedAssetBundles!");
                    }
                    else
                    {
                        // Reusing the existing entry leaves AssetBundle non-null, so the
                        // GetContent step below is skipped; the manager then adds a reference to
                        // this same entry.
                        AssetBundle = loadedAssetBundle;
                        Debug.LogWarning("AssetBundleDownloadFromWebOperation.DownloadFinished() : Loaded asset bundle info was changed that has same name. [Asset Bundle Name] = " + AssetBundleName);
                    }
                }

                // Null when no entry existed, or when the manifest entry was just removed above.
                if (AssetBundle == null)
                {
                    // 다운로드 받은 <see cref="AssetBundle"/> 등록
                    var assetBundle = DownloadHandlerAssetBundle.GetContent(request);
                    if (assetBundle == null)
                    {
                        // Turning empty content into an Error makes the manager store this bundle
                        // in downloadingErrors rather than loadedAssetBundles.
                        Error = string.Format("'{0}'의 에셋번들이 없습니다.", AssetBundleName);
                    }
                    else
                    {
                        AssetBundle = new LoadedAssetBundle(AssetBundleName, assetBundle);
                    }
                }
            }
            else
            {
                string error = "AssetBundleDownloadFromWebOperation.DownloadFinished() : Asset is not loaded yet." + Environment.NewLine
                                + "[AssetBundleName] = " + AssetBundleName + Environment.NewLine
                                + "[URL] = " + request.url + Environment.NewLine
                                + "[Message] = " + Error;
                Debug.LogError(error);
            }

            // Runs on both the success and error paths; afterwards DownloadDone reports true
            // through the null check.
            request.Dispose();
            request = null;
        }

        /// <summary>
        /// <see cref="AssetBundle"/> 다운로드 상태 확인
        /// </summary>
        protected override bool DownloadDone
        {
            get
            {
                // The null check is needed because DownloadFinished nulls the request.
                return (request is null) || request.isDone;
            }
        }

        /// <summary>
        /// 요청 URL
        /// </summary>
        public override string RequestURL
        {
            get
            {
                return url;
            }
        }
    }

    /// <summary>
    /// <see cref="AssetBundleLoadOperation"/> 의 파생 클래스.
    /// <para><see cref="AssetBundle"/> 다운로드 구현부 처리</para>
    /// </summary>
    public abstract class AssetBundleDownloadOperation : AssetBundleLoadOperation
    {
        /// <summary>
        /// 요청 URL
        /// </summary>
        public abstract string RequestURL { get; }

        protected abstract bool DownloadDone { get; }

        protected abstract void DownloadFinished();

        public AssetBundleDownloadOperation(string assetBundleName)
        {
            AssetBundleName = assetBundleName;
        }

        public string AssetBundleName { get; private set; }

        public LoadedAssetBundle AssetBundle { get; protected set; }

        public string Error { get; protected set; }

        private bool done;

        public override bool Update()
        {
            // Example: while isDone is false, Update returns true and the operation stays listed;
            // on the first call where it is true, DownloadFinished runs, done latches and false is
            // returned, so DownloadFinished never runs twice.
            if ((!done) && (DownloadDone))
            {
                DownloadFinished();
                done = true;
            }

            return !done;
        }

        /// <summary>
        /// Also read by MoveNext when the operation is yielded in a coroutine.
        /// </summary>
        public override bool IsDone()
        {
            return done;
        }
    }
}
