using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace UnityHelper.AssetBundles
{
    /// <summary>
    /// <para><see cref="AssetBundle"/> 관리자 클래스</para>
    /// </summary>
    [Persistent(true)]
    public sealed class AssetBundleManager : MonoSingleton<AssetBundleManager>
    {
        #region Members
        // 기본 경로 작성 에디터 창에서 Simulation Mode 를 사용하기 위해 상수로 정의
        /// <summary>
        /// <see cref="AssetBundleManager"/> 내부 상수 편의를 위해 만들어진 프로퍼티
        /// <para>같은 이름의 상수 : "SimulateAssetBundles"</para>
        /// </summary>
        private const string SimulateAssetBundles = "SimulateAssetBundles";

        /// <summary>
        /// <see cref="AssetBundle"/> Manifest 파일 이름
        /// </summary>
        private const string ManifestFileName = "AssetBundleManifest";

        /// <summary>
        /// 다운로드 한 <see cref="AssetBundle"/> 리스트, 참조 횟수를 가기고 있음.
        /// </summary>
        internal Dictionary<string, LoadedAssetBundle> loadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();

        /// <summary>
        /// 다운로드 중 오류난 <see cref="AssetBundle"/> 리스트
        /// </summary>
        internal Dictionary<string, string> downloadingErrors = new Dictionary<string, string>();

        /// <summary>
        /// <see cref="AssetBundle"/> 별 Asset 의존성 목록
        /// </summary>
        internal Dictionary<string, string[]> dependencyInfos = new Dictionary<string, string[]>();

        /// <summary>
        /// 처리할 <see cref="AssetBundle"/> 의 Request 목록
        /// </summary>
        internal List<AssetBundleLoadOperation> progressOperations = new List<AssetBundleLoadOperation>();

        /// <summary>
        /// <see cref="AssetBundle"/> 다운로드 리스트. 중복하여 <see cref="AssetBundle"/> 을 다운로드 하지 않도록함.
        /// </summary>
        internal List<string> downloadingAssetBundles = new List<string>();

        /// <summary>
        /// <see cref="AssetBundle"/> 로드 경로 URL
        /// </summary>
        private string remoteRootURL = string.Empty;

        #endregion // Members

        #region Constructors

        /// <summary>
        /// <see cref="AssetBundle"/> 매니저
        /// </summary>
        public AssetBundleManager() { }

        #endregion // Constructors

        /// <summary>
        /// 에디터 모드 처리. Editor 에서 AssetBundle 미작업으로 리소스 확인모드.
        /// </summary>
        public static bool SimulateAssetBundle
        {
            get
            {
                // Always false, so the simulation branches in IsInitialized and Initialize never
                // run.
                return false;
            }
        }

        /// <summary>
        /// <see cref="AssetBundle"/> Manifest 파일,
        /// <see cref="M:AssetBundleManager.GetLoadedAssetBundle"/>, 
        /// <see cref="M:AssetBundleManager.LoadDependencies"/> 함수 에서 사용
        /// </summary>
        public AssetBundleManifest AssetBundleManifest { get; private set; }

        /// <summary>
        /// <see cref="AssetBundle"/> 초기화 상태 확인
        /// </summary>
        public static bool IsInitialized
        {
            get
            {
                if (Application.isEditor && SimulateAssetBundle)
                {
                    return true;
                }

                if (Instance == null)
                {
                    return false;
                }

                // True only once ProcessFinishedOperationManifest has assigned a non-null
                // manifest.
                return Instance.AssetBundleManifest != null;
            }
        }

        /// <summary>
        /// <see cref="AssetBundle"/> 로드 경로 지정
        /// </summary> 
        public string AssetBundlesRootPath
        {
            get
            {
                string rootPath = string.Empty;

                if (Application.isEditor)
                {
                    // Editor 에서는 StreamingAssets 경로 '을' PersistentDataPath 경로처럼 처리

                    // AssetBundle 경로는 Assets 폴더위에 있기 때문에 유니티 프로젝트 폴더 다음에 붙는다
                    var projectRootPath = Application.dataPath.Substring(0, Application.dataPath.IndexOf("Assets", StringComparison.OrdinalIgnoreCase) - 1);
                    // The project root is cut at the first "Assets", case-insensitive, minus the
                    // preceding slash. For example, dataPath "/Proj/Assets" gives IndexOf 6,
                    // Substring(0, 5) returns "/Proj", and the result is "/Proj/AssetBundles/"
                    // plus the platform name.
                    rootPath = string.Format("{0}/{1}/{2}", projectRootPath, "AssetBundles", Utility.ActivePlatformName);
                }
                else
                {
                    rootPath = Utility.CombinePath(Application.persistentDataPath, "AssetBundles");
                }

                return rootPath;
            }
        }

        /// <summary>
        /// 게임 데이터(DataTable 등) 경로 지정
        /// </summary> 
        public string GameDatascriptsPath
        {
            get
            {
                string rootPath = string.Empty;

                if (Application.isEditor)
                {
                    // Editor 에서는 StreamingAssets 경로 '을' PersistentDataPath 경로처럼 처리

                    // AssetBundle 경로는 Assets 폴더위에 있기 때문에 유니티 프로젝트 폴더 다음에 붙는다
                    var projectRootPath = Application.dataPath.Substring(0, Application.dataPath.IndexOf("Assets", StringComparison.OrdinalIgnoreCase) - 1);
                    // The same trimming as AssetBundlesRootPath applies, so in the editor
                    // "Resource" sits directly under the project folder.
                    rootPath = Utility.CombinePath(projectRootPath, "Resource");
                }
                else
                {
                    rootPath = Utility.CombinePath(Application.persistentDataPath, "Resource");
                }

                return rootPath;
            }
        }

        private void SetupRemoteRootURL()
        {
            // This is refreshed on every LoadManifest. Bundle loads read the field only after the
            // manifest exists, which requires Initialize to have run.
            remoteRootURL = Utility.FileRootPathPrefix + AssetBundlesRootPath;
        }

        /// <summary>
        /// <see cref="AssetBundle"/> 을 로딩하기 위한 <see cref="AssetBundleManager"/> Component 를 instance 에 반환.
        /// <para>스타트 코루틴 '을' 이용하여 <see cref="Update"/> 함수에서 <see cref="AssetBundleManifest"/> 을 로딩</para>
        /// </summary>
        /// <returns><see cref="AssetBundle"/> 로딩을 위한 <see cref="AssetBundleLoadOperation"/> 을 반환</returns>
        public AssetBundleLoadManifestOperation Initialize()
        {
            MonoSingleton<AssetBundleManager>.Create();

            // 게임 실행 시 에디터 모드에서는 개발 편의성을 위해 에셋번들 관련 처리 하지 않음.
            // 단, 빌드시에는 적용하도록 함
            if (Application.isEditor && SimulateAssetBundle)
            {
                return null;
            }

            // Manifest 로드 '에' 필요한 것은 AssetBundleManifest 로드 옵저버
            var ret = LoadManifest();

            // 부모 AssetBundle 인 ManifestAssetBundle 가져오기
            string bundleName = Utility.ActivePlatformName;
            // The manifest operation waits on the bundle queued by LoadManifest just above. That
            // download was added first, so in a shared Update pass it finishes before this
            // operation polls.
            var operation = new AssetBundleLoadManifestOperation(bundleName, ManifestFileName);
            progressOperations.Add(operation);

            Debug.Log(string.Format("AssetBundleManager.Initialize() : Request load AssetBundleManifest - [AssetBundleName] = {0}    [AssetName] = {1}    ", bundleName, ManifestFileName));
            // Callers can yield this operation. It finishes when the manifest asset request
            // completes, even if that request produced no manifest.
            return operation;
        }

        private AssetBundleDownloadFromWebOperation LoadManifest()
        {
            SetupRemoteRootURL();

            // AssetBundle 이름 설정
            string bundleName = Utility.ActivePlatformName;

            // bundleName is always the platform name here. A pending manifest download is
            // therefore only dropped from the list and a fresh request is sent; the null return
            // below is never reached.
            if (downloadingAssetBundles.Contains(bundleName))
            {
                if (bundleName.Equals(Utility.ActivePlatformName))
                {
                    // AssetBundleManifest 가 형식상 AssetBundle 이기 때문에
                    // 걸림없이 Update 를 반복적으로 하기 위해 이전 AssetBundleManifest 제거
                    downloadingAssetBundles.Remove(bundleName);
                    Debug.LogWarning("AssetBundleManager.LoadManifest() : Removed previous asset bundle manifest in DownloadingAssetBundles!");
                }
                else
                {
                    Debug.LogWarning("AssetBundleManager.LoadManifest() : Target asset exist in downloading asset bundle list. - [File Name] = " + bundleName);
                    return null;
                }
            }

            // 파일 경로 작성
            var filePath = Utility.CombinePath(AssetBundlesRootPath, bundleName);
            string bundleURL = string.Empty;
            UnityWebRequest request = null;
            // A copy under the persistent data path takes precedence over the one shipped in
            // StreamingAssets. No hash is passed, so the manifest bundle does not go through the
            // version cache.
            if (File.Exists(filePath))
            {
                bundleURL = Utility.CombinePath(remoteRootURL, bundleName);
                Debug.Log("AssetBundleManager.LoadManifest() : Asset Bundle URL = " + bundleURL);
                // 전처리된 Asset Bundle 경로에서 AssetBundle 을 가져옴
                request = UnityWebRequest.GetAssetBundle(bundleURL);
            }
            else
            {
                filePath = $"{Application.streamingAssetsPath}/AssetBundles/{Utility.ActivePlatformName}/{bundleName}";
                bundleURL = Utility.CombinePath(Utility.FileRootPathPrefix, filePath);
                Debug.Log("AssetBundleManager.LoadManifest() : Streamming Asset Bundle URL = " + bundleURL);
                // 실행 파일 포함 Asset Bundle 경로에서 AssetBundle 을 가져옴
                request = UnityWebRequest.GetAssetBundle(bundleURL);
            }

            if (request is null)
                return null;

            // The request is sent before it is wrapped. The operation only polls isDone and reads
            // the result.
            request.SendWebRequest();

            // AssetBundle 로딩을 위한 Downloader 
            var assetBundleDownloadFromWeb
                = new AssetBundleDownloadFromWebOperation(bundleName, request);

            // AssetBundle 로딩을 위한 Downloader 리스트에 추가
            progressOperations.Add(assetBundleDownloadFromWeb);

            // 다운로드 중인 파일 목록에 추가
            Debug.Log("AssetBundleManager.LoadManifest() : Add downloading asset bundle. [File Name] = " + bundleName);
            // The name is removed from this list in ProcessFinishedOperationDownload when the
            // operation ends, whether it succeeded or failed.
            downloadingAssetBundles.Add(bundleName);

            return assetBundleDownloadFromWeb;
        }

        public bool ExistManifest
        {
            get
            {
                // AssetBundle 이름 설정
                string bundleName = Utility.ActivePlatformName;

                // 파일 경로 작성
                var filePath1 = Utility.CombinePath(AssetBundlesRootPath, bundleName);
                // The same two locations are checked, in the same order, as in LoadManifest and
                // LoadAssetBundleInternal.
                if (File.Exists(filePath1))
                {
                    return true;
                }

                var filePath2 = $"{Application.streamingAssetsPath}/AssetBundles/{Utility.ActivePlatformName}/{bundleName}";
                if (File.Exists(filePath2))
                {
                    return true;
                }

                return false;
            }
        }

        public string RemoteRootURL
        {
            // Computed fresh on each read, unlike the remoteRootURL field, which changes only in
            // SetupRemoteRootURL.
            get { return Utility.FileRootPathPrefix + AssetBundlesRootPath; }
        }

        /// <summary>
        /// 로딩된 <see cref="AssetBundle"/> 을 가져옴.
        /// <para>다운로드 오류가 있거나 의존성 <see cref="AssetBundle"/> 이 모두 로딩되지 않았으면 null</para>
        /// </summary>
        /// <param name="assetBundleName">에셋 번들 파일 이름</param>
        /// <param name="error">다운로드 오류 메시지</param>
        /// <returns>로딩된 에셋 번들</returns>
        public LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            // 다운로드 중 오류가 발생한 목록에 있으면
            if (downloadingErrors.TryGetValue(assetBundleName, out error))
                return null;

            // Errors take precedence: a bundle listed in downloadingErrors returns null even if it
            // is also loaded.
            loadedAssetBundles.TryGetValue(assetBundleName, out LoadedAssetBundle bundle);
            if (bundle == null)
                return null;

            // 의존성 정보가 없으면 그대로 반환
            if (!dependencyInfos.TryGetValue(assetBundleName, out string[] dependencies))
                return bundle;

            // 의존성 에셋 번들이 모두 로딩되었는지 확인
            foreach (var dependency in dependencies)
            {
                // Empty dependency names are ignored rather than treated as missing.
                if (string.IsNullOrEmpty(dependency))
                    continue;

                loadedAssetBundles.TryGetValue(dependency, out LoadedAssetBundle dependentBundle);
                // Only presence is checked. A dependency that failed makes this return null with
                // error left null, because error only reflects this bundle's own entry.
                if (dependentBundle == null)
                    return null;
            }

            return bundle;
        }

        /// <summary>
        /// <para>
        /// 로컬 또는 원격 저장소에 있는 에셋 번들의 요청을 <see cref="UnityWebRequest"/> 로 등록한 <see cref="AssetBundleLoadOperation"/> 을 
        /// 로딩 리스트 <see cref="progressOperations"/> 에 추가. 
        /// 에셋 매니저 <see cref="Update"/> 에서 <see cref="AssetBundleLoadOperation"/>  에셋 번들 로딩 상황 처리
        /// <see cref="MoveNext"/> 를 통해 로딩 처리 시 자동 업데이트 처리.
        /// 
        /// <para>해당 함수를 통해 <see cref="AssetBundle"/> 로딩을 하지 않음</para>
        /// </para>
        /// </summary>
        /// <param name="assetBundleName">로딩할 에셋 번들 파일 이름</param>
        internal void LoadAssetBundle(string assetBundleName)
        {
            // 에셋 번들 로드
            bool isAlreadyProcessedLoad = LoadAssetBundleInternal(assetBundleName);

            // 에셋 번들 로드 요청이 새로 등록되었으면
            if (!isAlreadyProcessedLoad)
            {
                // 이미 로딩 된 것이 아니면 에셋 번들의 의존성 로드 후 에셋 번들 로딩 시도
                LoadDependencies(assetBundleName);
            }
            else
            {
                // This is also reached when the manifest is missing or the bundle is already
                // downloading. In every such case the dependencies are neither queued nor given
                // another reference.
                Debug.Log("AssetBundleManager.LoadAssetBundle() : Asset bundle was loaded already! [Asset Bundle Name] = " + assetBundleName);
            }
        }

        /// <summary>
        /// 에셋 번들 내 에셋의 종속성(Dependency) 파일을 로딩 처리한다.
        /// <para>로컬 또는 원격 저장소에 있는 에셋 번들의 요청을 <see cref="UnityWebRequest"/> 로 등록한 <see cref="AssetBundleLoadOperation"/> 을</para>
        ///  <para>로딩 리스트 <see cref="progressOperations"/> 에 추가. </para>
        ///  <para>에셋 매니저 <see cref="Update"/> 에서 <see cref="AssetBundleLoadOperation"/>  에셋 번들 로딩 상황 처리</para>
        ///  <para><see cref="MoveNext"/> 를 통해 로딩 처리 시 자동 업데이트 처리.</para>
        ///  <para>해당 함수를 통해 <see cref="AssetBundle"/> 로딩을 하지 않음</para>
        /// </summary>
        /// <param name="assetBundleName">에셋 번들 파일 이름</param>
        internal void LoadDependencies(string assetBundleName)
        {
            if (string.IsNullOrEmpty(assetBundleName))
                return;

            // GetAllDependencies returns direct and indirect dependencies, so the loop below
            // queues the whole chain without recursing. AssetBundleManifest must already be set,
            // because it is dereferenced without a check.
            var dependencies = AssetBundleManifest.GetAllDependencies(assetBundleName);
            Debug.Log("AssetBundleManager.LoadDependencies() : [" + assetBundleName + "] dependency count = " + dependencies.Length);
            // 의존성 에셋 번들 파일이 없으면
            if (dependencies is null || dependencies.Length <= 0)
                return;

            // 의존성 에셋 번들 정보 추가
            if (!dependencyInfos.ContainsKey(assetBundleName))
            {
                // The recorded list is what GetLoadedAssetBundle waits on and what
                // UnloadDependencies releases.
                dependencyInfos.Add(assetBundleName, dependencies);
                StringBuilder depends = new StringBuilder("AssetBundleManager.LoadDependencies() : Add dependency informations - [" + assetBundleName + "] depend by\n");
                foreach (var depend in dependencies)
                {
                    depends.AppendLine(depend);
                }
                Debug.Log(depends);
            }
            else
            {
                StringBuilder message = new StringBuilder("AssetBundleManager.LoadDependencies() : Dependency informations already exist!\n" + "[AssetBundleName] = " + assetBundleName);
                message.AppendLine("[Previous Dependencies]");
                var previous = dependencyInfos[assetBundleName];
                foreach (var item in previous)
                {
                    message.AppendLine(string.Format("    {0}", item));
                }

                message.AppendLine("[Now Dependencies]");
                foreach (var now in dependencies)
                {
                    message.AppendLine(string.Format("    {0}", now));
                }
                Debug.LogError(message);

                // This runs when the bundle is queued again while an earlier list is still
                // recorded, meaning UnloadDependencies was not called for it. The newest list
                // wins.
                dependencyInfos[assetBundleName] = dependencies;
            }

            // 의존성 에셋 번들 파일 관련 Downloader Request 요청
            foreach (var dependency in dependencies)
            {
                // 이전 의존성 처리
                LoadAssetBundleInternal(dependency);
            }
        }

        /// <summary>
        /// 에셋 번들을 로딩 처리한다.
        /// <para>로컬 또는 원격 저장소에 있는 에셋 번들의 요청을 <see cref="UnityWebRequest"/> 로 등록한 <see cref="AssetBundleLoadOperation"/> 을</para>
        ///  <para>로딩 리스트 <see cref="progressOperations"/> 에 추가. </para>
        ///  <para>에셋 매니저 <see cref="Update"/> 에서 <see cref="AssetBundleLoadOperation"/>  에셋 번들 로딩 상황 처리</para>
        ///  <para><see cref="MoveNext"/> 를 통해 로딩 처리 시 자동 업데이트 처리.</para>
        ///  <para>해당 함수를 통해 <see cref="AssetBundle"/> 로딩을 하지 않음</para>
        /// </summary>
        /// <param name="assetBundleName">에셋 번들 파일 이름</param>
        /// <returns>에셋 번들의 로딩 완료 여부</returns>
        private bool LoadAssetBundleInternal(string assetBundleName)
        {
            // An empty name counts as already handled, so nothing is queued for it.
            if (string.IsNullOrEmpty(assetBundleName))
                return true;

            Debug.Log("AssetBundleManager.LoadAssetBundleInternal() : [" + assetBundleName + "] load.");

            // 이미 로드 된 건지 처리
            loadedAssetBundles.TryGetValue(assetBundleName, out LoadedAssetBundle bundle);
            if (bundle != null)
            {
                // The manifest bundle is never reference-counted. Its old entry is unloaded and
                // removed so a new download can replace it.
                if (assetBundleName.Equals(Utility.ActivePlatformName))
                {
                    // AssetBundleManifest 가 형식상 AssetBundle 이기 때문에
                    // 걸림없이 Update 를 반복적으로 하기 위해 이전 AssetBundleManifest 제거
                    bundle.Unload(false);
                    loadedAssetBundles.Remove(assetBundleName);
                    Debug.LogWarning("AssetBundleManager.LoadAssetBundleInternal() : Removed previous asset bundle manifest in LoadedAssetBundles!");
                }
                else
                {
                    // 이미 사용중이었던 의존 에셋 번들 파일이면 Referenced Count 증가
                    // -> 향후 의존성 파일 제거 시 Referenced Count 가 1 이하가 될 때 언로드 처리
                    // 에셋 번들 파일을 이름을 Key 값으로 하여 에셋 번들 파일을 관리하기 때문에 중복 추가 없이 Referenced Count 증가
                    bundle.AddReferencedCount();
                    // The bundle is counted as one more user of an already loaded bundle.
                    // Returning true stops LoadAssetBundle from queuing the dependencies again.
                    return true;
                }
            }

            // 이미 등록된 에셋 번들이면
            if (downloadingAssetBundles.Contains(assetBundleName))
            {
                if (assetBundleName.Equals(Utility.ActivePlatformName))
                {
                    // Only the name is dropped, and the earlier manifest operation stays in
                    // progressOperations. This lets the manifest be requested again while a
                    // download is pending.
                    downloadingAssetBundles.Remove(assetBundleName);
                    Debug.LogWarning("AssetBundleManager.LoadAssetBundleInternal() : Removed previous asset bundle manifest in DownloadingAssetBundles!");
                }
                else
                {
                    Debug.LogWarning("AssetBundleManager.LoadAssetBundleInternal() : Target asset bundle was registerd Downloading list already! [Name] = " + assetBundleName);
                    // No reference is added for this second caller while the download is still
                    // pending.
                    return true;
                }
            }

            // 파일 경로 작성
            var filePath = Utility.CombinePath(AssetBundlesRootPath, assetBundleName);

            // Manifest 에 대한 null 체크
            if (AssetBundleManifest == null)
            {
                // No bundle can be requested before the manifest is loaded. Returning true keeps
                // LoadAssetBundle from queuing dependencies.
                Debug.LogError("AssetBundleManager.LoadAssetBundleInternal() : AssetBundleManifest is not exist! Not loaded yet or cannot find file.");
                return true;
            }

            // The manifest hash goes with a CRC of 0. Unity keys its cache on URL plus hash and
            // skips the CRC check.
            var hashResult = AssetBundleManifest.GetAssetBundleHash(assetBundleName);
            string bundleURL = string.Empty;
            UnityWebRequest request = null;
            if (File.Exists(filePath))
            {
                // 전처리된 Asset Bundle 경로에서 AssetBundle 을 가져옴
                bundleURL = Utility.CombinePath(remoteRootURL, assetBundleName);
                Debug.Log("AssetBundleManager.LoadAssetBundleInternal() : Asset Bundle URL = " + bundleURL);
                request = UnityWebRequest.GetAssetBundle(bundleURL, hashResult, 0);

                // 캐싱 테스트
                if (Caching.IsVersionCached(bundleURL, hashResult))
                {
                    // This is logging only. The request is sent either way, and Unity serves it
                    // from the cache when the hash matches.
                    Debug.Log("AssetBundleManager.LoadAssetBundleInternal() : IsVersionCached ==> " + bundleURL);
                }
            }
            // 실행 파일 포함 Asset Bundle 경로에서 AssetBundle 을 가져옴
            else
            {
                filePath = $"{Application.streamingAssetsPath}/AssetBundles/{Utility.ActivePlatformName}/{assetBundleName}";
                bundleURL = Utility.CombinePath(Utility.FileRootPathPrefix, filePath);
                Debug.Log("AssetBundleManager.LoadAssetBundleInternal() : Streamming Asset Bundle URL = " + bundleURL);
                request = UnityWebRequest.GetAssetBundle(bundleURL, hashResult, 0);

                // 캐싱 테스트
                if (Caching.IsVersionCached(bundleURL, hashResult))
                {
                    Debug.Log("AssetBundleManager.LoadAssetBundleInternal() : IsVersionCached ==> " + bundleURL);
                }
            }

            // The request is sent before the operation is queued. The operation only polls it.
            request.SendWebRequest();

            // AssetBundle 로딩을 위한 Downloader 에 요청 정보 등록
            var assetBundleDownloadFromWeb
                = new AssetBundleDownloadFromWebOperation(assetBundleName, request);

            // AssetBundle 로딩을 위한 Request 리스트에 추가
            progressOperations.Add(assetBundleDownloadFromWeb);

            // 다운로드 중인 파일 목록에 추가
            downloadingAssetBundles.Add(assetBundleName);
            // Returning false means a new download was queued, so LoadAssetBundle goes on to queue
            // the dependencies.
            return false;
        }

        /// <summary>
        /// 로딩된 에셋 번들의 참조 횟수 감소 처리.
        /// 횟수  1 이하일 때 에셋 번들에서 에셋 관련 언로드 처리.
        /// </summary>
        /// <param name="assetBundleName">에셋 번들 파일 이름</param>
        /// <param name="unloadAllLoadedObjects"><see cref="AssetBundle.Unload"/> 의 unloadAllLoadedObjects 와 동일한 매개변수</param>
        internal void UnloadAssetBundleInternal(string assetBundleName, bool unloadAllLoadedObjects)
        {
            // 이미 로드되오딘 에셋 번들인지 확인
            var bundle = GetLoadedAssetBundle(assetBundleName, out string error);

            // 언로드하려는 에셋번들 또는 메니패스트 파일을 포함하고 있지 않으면
            if (bundle == null)
            {
                // GetLoadedAssetBundle also returns null while a dependency is missing or the
                // bundle is in downloadingErrors. Such a bundle stays loaded with its count
                // unchanged.
                return;
            }

            // 에셋 번들이 참조하고 있는 횟수 제거
            // -> 향후 의존성 파일 제거 시 Referenced Count 가 1 이하가 될 때 언로드 처리
            if (bundle.RemoveReferencedCount() <= 0)
            {
                // 에센 번들 언로드. Referenced Count 가 0 이하 이므로 오류 우려없이 제거
                bundle.Unload(false);
                // Removing the entry makes a later load start a fresh download instead of adding a
                // reference.
                loadedAssetBundles.Remove(assetBundleName);
                Debug.LogFormat("AssetBundleManager.UnloadAssetBundleInternal : [{0}] has been unloaded successfully", assetBundleName);
            }
        }

        /// <summary>
        /// 에셋 번들이 로딩했던 의존성 파일의 목록 확인 후 의존성 처리된 에셋 번들 파일의 언로드 수행.
        /// </summary>
        /// <param name="assetBundleName">에셋 번들 파일 이름</param>
        /// <param name="unloadAllLoadedObjects">의존성 처리된 에셋 번들 파일의 언로드 수행 여부</param>
        internal void UnloadDependencies(string assetBundleName, bool unloadAllLoadedObjects)
        {
            // 에셋 번들 파일 관리 리스트에 에셋 번들 파일이 있으면
            if (!dependencyInfos.TryGetValue(assetBundleName, out string[] dependencies))
            {
                // Nothing is recorded for bundles without dependencies. This method never releases
                // the named bundle itself, only what it depended on.
                return;
            }

            // 등록된 의존성 에셋 번들의 언로드 처리
            for (var i = 0; i < dependencies.Length; i++)
            {
                // 등록된 의존성 에셋 번들의 언로드 처리
                UnloadAssetBundleInternal(dependencies[i], unloadAllLoadedObjects);
            }

            // 번들에 등록된 의존성 목록 제거
            dependencyInfos.Remove(assetBundleName);
        }

        internal bool RemoveFromDownloadingErrors(string assetBundleName)
        {
            Debug.Log("AssetBundleManager.RemoveFromDownloadingErrors() : [AssetBundleName] = " + assetBundleName);
            // Returns false when the bundle had no error entry.
            return downloadingErrors.Remove(assetBundleName);
        }

        private void Update()
        {
            // 사용할 만들어진 Downloader Request 가 있으면
            for (int i = 0; i < progressOperations.Count;)
            {
                // i advances only when the operation stays, because after RemoveAt the next item
                // slides into index i. Count is re-read on every pass.
                var operation = progressOperations[i];
                // 처리 중 끝나지 않으면
                if (operation.Update())
                {
                    // 계속 진행
                    ++i;
                }
                else
                {
                    // 작업이 완료되면 Downloader Request 진행중인 리스트에서 제거
                    progressOperations.RemoveAt(i);
                    // 작업이 끝났기 때문에 작업을 완료 처리
                    ProcessFinishedOperation(operation);
                }
            }
        }

        private void ProcessFinishedOperation(AssetBundleLoadOperation operation)
        {
            // Finished asset-load operations match neither branch and need no bookkeeping here.
            // Their results are read through GetAsset.
            if (operation is AssetBundleLoadManifestOperation)
            {
                ProcessFinishedOperationManifest(operation as AssetBundleLoadManifestOperation);
            }
            else if (operation is AssetBundleDownloadOperation)
            {
                ProcessFinishedOperationDownload(operation as AssetBundleDownloadOperation);

                // Retry 로 완료된 작업의 목록만 제거
                if (operation.IsDone())
                {
                    RemoveFromDownloadingErrors((operation as AssetBundleDownloadOperation).AssetBundleName);
                }
            }
        }

        private void ProcessFinishedOperationManifest(AssetBundleLoadManifestOperation operation)
        {
            if (operation is null)
                return;

            // 이미 로드 된 건지 처리
            if (loadedAssetBundles.ContainsKey(operation.AssetName))
            {
                loadedAssetBundles.Remove(operation.AssetName);
                Debug.LogWarning("AssetBundleManager.ProcessFinishedOperationManifest() : Removed previous asset bundle manifest!");
            }

            // This is assigned even when the manifest asset could not be read, in which case
            // IsInitialized stays false.
            AssetBundleManifest = operation.AssetBundleManifest;
            Debug.Log(string.Format("AssetBundleManager.ProcessFinishedOperationManifest() : Set manifest file - [Bundle Name] = {0}    [Asset Name] = {1}     ", operation.BundleName, operation.AssetName));
        }

        private void ProcessFinishedOperationDownload(AssetBundleDownloadOperation operation)
        {
            if (operation is null)
                return;

            // 오류가 없으면
            if (string.IsNullOrEmpty(operation.Error))
            {
                // 이미 로드 된 건지 처리
                if (loadedAssetBundles.ContainsKey(operation.AssetBundleName))
                {
                    if (operation.AssetBundleName.Equals(Utility.ActivePlatformName))
                    {
                        // AssetBundleManifest 의 경우 Referenced Count 가 낮기 때문에
                        // 다운로드를 재시도하였을 때 1이 넘어 제거되지 않음.

                        // AssetBundleManifest 가 형식상 AssetBundle 이기 때문에
                        // 걸림없이 Update 를 반복적으로 하기 위해 이전 AssetBundleManifest 제거
                        loadedAssetBundles.Remove(operation.AssetBundleName);
                        Debug.LogWarning("AssetBundleManager.ProcessFinishedOperationDownload() : Removed previous asset bundle manifest!");
                        // Remove followed by Add swaps in the new manifest bundle, since
                        // Dictionary.Add throws on an existing key.
                        loadedAssetBundles.Add(operation.AssetBundleName, operation.AssetBundle);
                    }
                    else
                    {
                        // 이미 등록된 에셋 번들이면 Referenced Count 증가
                        operation.AssetBundle.AddReferencedCount();
                    }
                }
                else
                {
                    // 새로 다운로드 받은 에셋 번들이면 목록에 추가
                    loadedAssetBundles.Add(operation.AssetBundleName, operation.AssetBundle);
                }
            }
            // 오류가 있으면
            else
            {
                // The full message is stored so that GetLoadedAssetBundle can hand it back through
                // its error parameter.
                string exceptionMsg = "AssetBundleManager.ProcessFinishedOperationDownload() : Failed to download asset bundle! + " + Environment.NewLine
                                    + "[AssetBundleName] = " + operation.AssetBundleName + Environment.NewLine
                                    + "[RequestURL] = " + operation.RequestURL + Environment.NewLine
                                    + "[ErrorMessage] = " + operation.Error;

                // 오류가 발생한 작업의 목록에 추가
                if (!downloadingErrors.ContainsKey(operation.AssetBundleName))
                {
                    downloadingErrors.Add(operation.AssetBundleName, exceptionMsg);
                }
                else
                {
                    // A repeated failure for the same bundle overwrites the earlier message.
                    downloadingErrors[operation.AssetBundleName] = exceptionMsg;
                }
            }

            // 완료된 작업의 목록만 제거
            downloadingAssetBundles.Remove(operation.AssetBundleName);
        }

        /// <summary>
        /// 리소스 로드 요청
        /// </summary>
        /// <typeparam name="T">결과 값을 리턴할 대상의 Type</typeparam>
        /// <param name="request">리소스 로드 요청</param>
        /// <param name="callback">리소스 로드 완료 후 처리할 콜백</param>
        /// <returns></returns>
        internal IEnumerator LoadAssetAsync<T>(AssetBundleLoadAssetOperation request, UnityAction<T> callback)
            where T : UnityEngine.Object
        {
            // Unity calls MoveNext each frame, so this waits until IsDone is true. This method
            // does not queue the operation, so the caller must add it to progressOperations for
            // its Update to run.
            yield return StartCoroutine(request);

            // The callback receives null if the load failed or the asset is not a T.
            callback(request.GetAsset<T>());
        }

        internal IEnumerator WaitProcessFinishedOperation<T>(string assetBundleName, string assetName, UnityAction<T> callback)
            where T : UnityEngine.Object
        {
            LoadedAssetBundle bundle = null;

            // 등록 요청한 에셋 번들 파일을 에셋 번들 매니저에 등록 데이터 처리될 때까지 대기
            while (true)
            {
                // The coroutine yields before the first check, so a bundle queued in the same
                // frame gets at least one manager Update. There is no timeout: the loop ends only
                // when the bundle appears in loadedAssetBundles or downloadingErrors.
                yield return null;

                // 파일 다운로드 및 처리 완료되면
                if (loadedAssetBundles.TryGetValue(assetBundleName, out bundle))
                {
                    break;
                }

                // 다운로드에 오류가 발생한 목록에 있으면
                if (downloadingErrors.ContainsKey(assetBundleName))
                {
                    bundle = null;
                    // The callback is told of the failure with null and is not called again.
                    callback(null);
                    Debug.LogError("AssetBundleManager.WaitProcessFinishedOperation() : Asset bundle included error list." + Environment.NewLine
                                 + "[AssetBundleName] = " + assetBundleName + Environment.NewLine
                                 + "[AssetName] = " + assetName);
                    break;
                }
            }

            if (bundle != null)
            {
                // Only the bundle itself has to be loaded here; its dependencies are not checked.
                // The asset loads in a separate coroutine that this one does not wait for.
                StartCoroutine(LoadAssetAsync<T>(bundle, assetName, (T asset) =>
                {
                    callback(asset);
                }));
            }
        }

        internal IEnumerator LoadAssetAsync<T>(LoadedAssetBundle bundle, string assetName, UnityAction<T> callback)
            where T : UnityEngine.Object
        {
            var request = bundle.AssetBundle.LoadAssetAsync(assetName, typeof(T));
            while (!request.isDone)
            {
                yield return null;
            }

            if (request.asset != null)
            {
                Debug.Log("AssetBundleManager.LoadAssetAsync() : Already loaded assetBundle ==> [AssetName] = " + bundle.AssetBundle.name);
                // Every successful asset load adds a reference, so each one needs a matching
                // UnloadAssetBundleInternal before the bundle can reach zero and unload.
                bundle.AddReferencedCount();
            }

            callback(request.asset as T);
        }

        internal IEnumerator UnloadUnusedAssets(UnityAction<bool, float> callback)
        {
            var request = Resources.UnloadUnusedAssets();
            while (!request.isDone)
            {
                // While the unload runs, this reports false with the current progress every frame.
                callback?.Invoke(request.isDone, request.progress);
                yield return null;
            }

            // The final report is always true with 1.0, even if the loop never ran.
            callback?.Invoke(true, 1.0f);
        }
    }
}
