/*
 * Works out which asset bundles and zipped resource packages must be fetched, downloads them one
 * at a time over HTTP into the local asset bundle root, unpacks compressed packages, and records
 * each finished file in an AES-encrypted per-file version record. Two initialization paths fill
 * ActionDownloadAssetBundles. One compares local, temp and remote JSON manifests. The other takes
 * a server resource list, moves firstDownloadFilePackageInfos to the front and skips entries whose
 * stored version already matches. Each queued entry is then run through the Request coroutine;
 * failures collect in FailedDownloadAssetBundles, and SwapAssetBundleDownload turns them into the
 * next queue. The nested LargeFileDownload streams one file at a time and mirrors its progress
 * into PlayerPrefs, while IsDownloaded answers per-file questions from the same version records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using dalmeTra.BlueMarbleM.Client;
using UnityHelper;
using Newtonsoft.Json;
using UnityHelper.AssetBundles;


#region Definition

/// <summary>
/// Singleton that owns the download queue, the failed-download list and the single
/// LargeFileDownload reused for every request; its OnDestroy and OnApplicationQuit forward to that
/// downloader before calling the base versions.
/// </summary>
[Persistent(false)]
public sealed class AssetBundleDownloader : MonoSingleton<AssetBundleDownloader>
{
    /// <summary>
    /// Fragment size that Request passes to LargeFileDownload: 1024 * 1024 * 2 = 2,097,152 bytes
    /// per streamed fragment, also used as the FileStream buffer size when fragments are written.
    /// </summary>
    public const int DownloadFileSizeAtOnce = 1024 * 1024 * 2;

    /// <summary>
    /// Both manifest names are resolved against the local asset bundle root by
    /// AssetBundlesPatchLocalPath and AssetBundlesPatchTempPath; the first is also appended to the
    /// remote platform folder by GetAssetBundlesPatchRemotePath.
    /// </summary>
    public const string AssetBundlePatchFileName = "AssetBundleVersion.json";
    public const string AssetBundlePatchTempFileName = "AssetBundleTemp.json";

    /// <summary>
    /// Keys under which LargeFileDownload records the file it is writing, the bytes written so far
    /// and the version being fetched; ResetDownloadingAssetBundleInfo and a successful Finished put
    /// them back to an empty path, 0 and -1.
    /// </summary>
    public static class PlayerPrefsKey
    {
        public const string DownloadingAssetPath = "DownloadingAssetPath";
        public const string DownloadedAssetFileSize = "DownloadedAssetFileSize";
        public const string DownloadedAssetFileVersion = "DownloadedAssetFileVersion";
    }

    /// <summary>
    /// Shape of the manifest that LoadSavePatchFile reads into SavedAssetBundlesVersion; it is a
    /// separate type from the UnityHelper.AssetBundles list used by the local, remote and temp
    /// manifest properties. Version starts at 1 when the JSON does not set it.
    /// </summary>
    [Serializable]
    public sealed class AssetBundleVersionList
    {
        public int Count;
        public int Version = 1;
        public List<AssetBundleVersion> List = new List<AssetBundleVersion>();
    }


    /// <summary>
    /// Per-file record that SaveFromPatchFile writes encrypted after a successful download and
    /// LoadFromPatchFile reads back; IsDownloaded and ConfigureDownloadAssetBundleInfos compare its
    /// Version with the server's ResVer.
    /// </summary>
    [Serializable]
    public sealed class AssetBundleVersion
    {
        public int Version;
        public long Size;
        public long OriginSize;
        public string Name = string.Empty;
    }

    #endregion

    #region Member Variables

    /// <summary>
    /// Stored by either Initialize overload. It is invoked with true once a download queue has been
    /// built, or with false when the remote manifest cannot be fetched or parsed.
    /// </summary>
    UnityAction<bool> initializedCallback;

    /// <summary>
    /// Created by the first Request and reused for every later one, so only one file is streamed at
    /// a time and each Request replaces the handlers set by the previous one.
    /// </summary>
    LargeFileDownload largeFileDownload = null;
    
    // body part resource version information
    List<WebResponseResourceLast.ResourceInfo> patchResourceAssetInfos = null;
    /// <summary>
    /// Numerator of the progress fraction that Request shows after an uncompressed download; the
    /// denominator is the size of patchResourceAssetInfos.
    /// </summary>
    int downloadedAssetCount = 0;
    
    #endregion

    #region Member Properties
    
    /// <summary>
    /// Rebuilt as an empty list at the start of each Verification and filled by
    /// AddDownloadAssetBundle; SwapAssetBundleDownload replaces it with a copy of the failed list.
    /// </summary>
    public List<AssetBundleDownload> ActionDownloadAssetBundles { get; private set; }

    /// <summary>
    /// Stays null until RegisterFailedDownloadAssetBundle creates it on the first failure;
    /// SwapAssetBundleDownload resets it to an empty list.
    /// </summary>
    public List<AssetBundleDownload> FailedDownloadAssetBundles { get; private set; }

    /// <summary>
    /// Parsed from AssetBundleVersion.json by LoadLocalPatchFile. It is null when that file is
    /// missing or does not parse, and the manifest Verification treats null as a first download.
    /// </summary>
    public UnityHelper.AssetBundles.AssetBundleVersionList LocalAssetBundlesVersion { get; private set; }

    /// <summary>
    /// Set by LoadRemotePatchFile; null while the request is in flight or after it fails.
    /// </summary>
    public UnityHelper.AssetBundles.AssetBundleVersionList RemoteAssetBundlesVersion { get; private set; }
    
    /// <summary>
    /// Parsed from AssetBundleTemp.json; if it is still null when the manifest Verification
    /// finishes, an empty in-memory list stamped with the remote Version takes its place.
    /// </summary>
    public UnityHelper.AssetBundles.AssetBundleVersionList TempAssetBundlesVersion { get; private set; }
    
    /// <summary>
    /// Read by LoadSavePatchFile on the server-response path from the same AssetBundleVersion.json
    /// that LoadLocalPatchFile uses, but into this class's own list shape.
    /// </summary>
    public AssetBundleVersionList SavedAssetBundlesVersion { get; private set; }

    /// <summary>
    /// Base server URL from the first Initialize overload; GetAssetBundlesRemotePath appends the
    /// platform folder to it.
    /// </summary>
    public string ExternalURL { get; private set; }

    /// <summary>
    /// Both roots come from AssetBundleManager; ClearAssetBundles and ClearDatascripts delete these
    /// directories recursively.
    /// </summary>
    string AssetBundlesLocalPath => AssetBundleManager.Instance.AssetBundlesRootPath;
    
    string GameDatascriptsPath => AssetBundleManager.Instance.GameDatascriptsPath;

    string AssetBundlesPatchLocalPath
    {
        get
        {
            string assetBundlePatchFilePath = Utility.CombinePath(AssetBundlesLocalPath, AssetBundlePatchFileName);
            return assetBundlePatchFilePath;
        }
    }

    string AssetBundlesPatchTempPath 
    {
        get
        {
            string assetBundlePatchFilePath = Utility.CombinePath(AssetBundlesLocalPath, AssetBundlePatchTempFileName);
            return assetBundlePatchFilePath;
        }
    }

    #endregion
    
    #region API Function

    /// <summary>
    /// Each platform fetches from its own subfolder, named by Utility.ActivePlatformName, below the
    /// given base URL.
    /// </summary>
    string GetAssetBundlesRemotePath(string remoteURL) 
    {
        string assetBundlesRemotePath = Utility.CombinePath(remoteURL, Utility.ActivePlatformName);
        return assetBundlesRemotePath;
    }

    /// <summary>
    /// Builds base URL, then platform folder, then AssetBundleVersion.json, going through
    /// GetAssetBundlesRemotePath for the first two parts.
    /// </summary>
    public string GetAssetBundlesPatchRemotePath(string remoteURL)
    {        
        string remoteDirectoryPath = GetAssetBundlesRemotePath(remoteURL);
        string assetBundlePatchFileRemotePath = Utility.CombinePath(remoteDirectoryPath, AssetBundlePatchFileName);
        return assetBundlePatchFileRemotePath;
    }

    /// <summary>
    /// Manifest path. The local and temp manifests are loaded synchronously first because the
    /// parameterless Verification, reached only after the remote manifest arrives, compares against
    /// them. initializedCallback therefore fires later, from inside the coroutine.
    /// </summary>
    public void Initialize(string externalURL, UnityAction<bool> initializedCallback)
    {
        ExternalURL = externalURL;
        this.initializedCallback = initializedCallback;

        LoadLocalPatchFile();
        LoadTempPatchFile();

        StartCoroutine(LoadRemotePatchFile());
    }

    /// <summary>
    /// Server-response path. It completes synchronously, so initializedCallback(true) runs before
    /// this method returns. firstDownloadFilePackageInfos has to be filled before this call,
    /// because Verification uses it to reorder the resource list.
    /// </summary>
    public void Initialize(WebResponseResourceLast response, UnityAction<bool> initializedCallback)
    {
        LoadSavePatchFile();
        
        this.initializedCallback = initializedCallback;
        Verification(response);
    }

    /// <summary>
    /// True when no priority packages are listed, or when every non-null entry passes IsDownloaded;
    /// null entries are ignored. Because IsDownloaded returns true for names absent from the server
    /// list, such packages count as present.
    /// </summary>
    public bool IsDownloadedFirstRequiredAssets
    {
        get
        {
            if(firstDownloadFilePackageInfos.Count <= 0)
            {
                return true;
            }

            foreach (var packageInfo in firstDownloadFilePackageInfos)
            {
                if(packageInfo == null)
                {
                    continue;
                }

                if(IsDownloaded(packageInfo.filePackageName) == false)
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// The manifest bundle carries the active platform's name, so it is checked by that name
    /// through the same IsDownloaded rules.
    /// </summary>
    public bool IsDownloadedAssetBundleManifest
    {
        get
        {
            return IsDownloaded(Utility.ActivePlatformName);
        }
    }

    /// <summary>
    /// Names a package that is to be fetched ahead of the others. Request sets isDownloaded and
    /// invokes callback once that package is in place. Plain files are matched against
    /// filePackageName alone; compressed ones against filePackageName plus .zip.
    /// </summary>
    public sealed class DownloadAssetPackageInfo
    {
        public readonly string filePackageName;
        public readonly UnityAction callback;
        public bool isDownloaded;

        public DownloadAssetPackageInfo(string packageFileName, UnityAction callback = null)
        {
            this.filePackageName = packageFileName;
            this.callback = callback;
        }
    }

    /// <summary>
    /// This class never adds entries itself. ReorderAssetDownloading,
    /// IsDownloadedFirstRequiredAssets and Request all read it.
    /// </summary>
    public List<DownloadAssetPackageInfo> firstDownloadFilePackageInfos = new List<DownloadAssetPackageInfo>();

    #endregion

    #region Private Function
 
    /// <summary>
    /// Coroutine that polls once per frame until the GET finishes, with a 10 second timeout. Only
    /// isNetworkError is checked, so a response with an HTTP error status still reaches the JSON
    /// parse. A parse exception, or any exception thrown inside Verification including from its
    /// callback, is caught and reported as initializedCallback(false).
    /// </summary>
    IEnumerator LoadRemotePatchFile()
    {
        // Cleared first so that a failed fetch leaves it null rather than still holding an older
        // manifest.
        RemoteAssetBundlesVersion = null;

        string remotePatchURL = GetAssetBundlesPatchRemotePath(ExternalURL);
        using (var request = UnityWebRequest.Get(remotePatchURL))
        {
            request.timeout = 10;

            var operation = request.SendWebRequest();
            while (operation.isDone == false)
            {
                yield return null;
            }

            if (!request.isNetworkError)
            {
                try
                {
                    var result = DownloadHandlerBuffer.GetContent(request);
                    RemoteAssetBundlesVersion = JsonUtility.FromJson<UnityHelper.AssetBundles.AssetBundleVersionList>(result);
                    
                    Verification();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                    initializedCallback(false);
                }
            }
            else
            {
                Debug.LogError(request.error);
                initializedCallback(false);
            }
        }
    }

    /// <summary>
    /// Writes the record as indented JSON, AES-encrypted with TableMGR.ResourceKey, to fileName
    /// plus .txt under the asset bundle root, replacing any earlier file. The cache entry is
    /// removed and then re-added so Add never meets a duplicate key, and later LoadFromPatchFile
    /// calls return the new version without reading the disk.
    /// </summary>
    void SaveFromPatchFile(string fileName, AssetBundleVersion assetBundleVersion)
    {
        string directoryPath = AssetBundlesLocalPath;

        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }

        string filePath = Utility.CombinePath(directoryPath, fileName);
        filePath = $"{filePath}.txt";

        using (StreamWriter writer = new StreamWriter(File.Create(filePath)))
        {
            string jsonStr = JsonUtility.ToJson(assetBundleVersion, true);
            
            string encrypt = ComUtils.AESEncrypt256(TableMGR.ResourceKey, jsonStr);

            writer.Write(encrypt);
            writer.Flush();
        }
        
        assetBundleVersionDict.Remove(fileName);
        assetBundleVersionDict.Add(fileName, assetBundleVersion);
        
        Debug.Log($"AssetBundleDownloader.SaveFromPatchFile() : Save patch file. => {fileName}{Environment.NewLine}" +
                        $"[FilePath] = {filePath}{Environment.NewLine}" + 
                        $"[Name] = {assetBundleVersion.Name}{Environment.NewLine}" + 
                        $"[Version] = {assetBundleVersion.Version}{Environment.NewLine}" + 
                        $"[Size] = {assetBundleVersion.Size}{Environment.NewLine}" + 
                        $"[OriginSize] = {assetBundleVersion.OriginSize}{Environment.NewLine}");
    }

    /// <summary>
    /// Cache of version records keyed by resource name. Both SaveFromPatchFile and
    /// LoadFromPatchFile fill it, so each record file is decrypted at most once per instance unless
    /// it is overwritten.
    /// </summary>
    Dictionary<string, AssetBundleVersion> assetBundleVersionDict = new Dictionary<string, AssetBundleVersion>();
    
    /// <summary>
    /// Returns the cached record, or else decrypts fileName plus .txt from the asset bundle root.
    /// It returns null when the file does not exist or any step throws, and callers treat null as
    /// not downloaded. A null parse result is not cached, so the file is read again on the next
    /// call.
    /// </summary>
    AssetBundleVersion LoadFromPatchFile(string fileName)
    {
        AssetBundleVersion assetBundleVersion = null;

        try
        {
            if (assetBundleVersionDict.TryGetValue(fileName, out assetBundleVersion) == false) 
            {
                string directoryPath = AssetBundlesLocalPath;
            
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                string filePath = Utility.CombinePath(directoryPath, fileName);
                filePath = $"{filePath}.txt";

                if (File.Exists(filePath))
                {
                    StreamReader reader = new StreamReader(filePath);
                    
                    string encrypt = reader.ReadToEnd();
                    reader.Close();
                    
                    string jsonStr = ComUtils.AESDecrypt256(TableMGR.ResourceKey, encrypt);
                    assetBundleVersion = JsonUtility.FromJson<AssetBundleVersion>(jsonStr);
                    
                    if (assetBundleVersion != null)
                    {
                        assetBundleVersionDict.Add(fileName, assetBundleVersion);
                        Debug.Log($"AssetBundleDownloader.LoadFromPatchFile() : Load saved patch file. => {fileName}{Environment.NewLine}" +
                                  $"[FilePath] = {filePath}{Environment.NewLine}" + 
                                  $"[Name] = {assetBundleVersion.Name}{Environment.NewLine}" + 
                                  $"[Version] = {assetBundleVersion.Version}{Environment.NewLine}" + 
                                  $"[Size] = {assetBundleVersion.Size}{Environment.NewLine}" + 
                                  $"[OriginSize] = {assetBundleVersion.OriginSize}{Environment.NewLine}");
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

        return assetBundleVersion;
    }

    /// <summary>
    /// Creates the root directory if it is absent. SavedAssetBundlesVersion stays null unless the
    /// manifest exists and parses; only the parse is inside the try.
    /// </summary>
    void LoadSavePatchFile()
    {
        string directoryPath = AssetBundlesLocalPath;

        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }

        SavedAssetBundlesVersion = null;

        string filePath = AssetBundlesPatchLocalPath;

        if (File.Exists(filePath))
        {
            StreamReader reader = new StreamReader(filePath);
            var jsonString = reader.ReadToEnd();
            reader.Close();

            try
            {
                SavedAssetBundlesVersion = JsonUtility.FromJson<AssetBundleVersionList>(jsonString);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                SavedAssetBundlesVersion = null;
            }
        }  
    }
    
    /// <summary>
    /// Same pattern as LoadSavePatchFile, but fills LocalAssetBundlesVersion, which the manifest
    /// Verification uses to choose between a first download and a comparison.
    /// </summary>
    void LoadLocalPatchFile()
    {
        string directoryPath = AssetBundlesLocalPath;
        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }

        LocalAssetBundlesVersion = null;

        string filePath = AssetBundlesPatchLocalPath;
        if (File.Exists(filePath))
        {
            StreamReader reader = new StreamReader(filePath);
            var jsonString = reader.ReadToEnd();
            reader.Close();

            try
            {
                LocalAssetBundlesVersion = JsonUtility.FromJson<UnityHelper.AssetBundles.AssetBundleVersionList>(jsonString);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                LocalAssetBundlesVersion = null;
            }
        } 
    }

    /// <summary>
    /// Same pattern again for AssetBundleTemp.json. A missing or unreadable temp manifest leaves
    /// TempAssetBundlesVersion null, and Verification replaces that null later.
    /// </summary>
    void LoadTempPatchFile()
    {
        string directoryPath = AssetBundlesLocalPath;
        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }

        TempAssetBundlesVersion = null;

        string filePath = AssetBundlesPatchTempPath;
        if (File.Exists(filePath))
        {
            StreamReader reader = new StreamReader(filePath);
            var jsonString = reader.ReadToEnd();
            reader.Close();

            try
            {
                TempAssetBundlesVersion = JsonUtility.FromJson<UnityHelper.AssetBundles.AssetBundleVersionList>(jsonString);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                TempAssetBundlesVersion = null;
            }
        }
    }
    
    /// <summary>
    /// Before any server resource list is set, the answer is simply whether a file with that name
    /// exists directly under the asset bundle root. Otherwise it looks for the entry whose ResName
    /// equals fileName (case-sensitive) and requires a stored record whose Version equals ResVer. A
    /// name that is not in the list logs an error and returns true.
    /// </summary>
    public bool IsDownloaded(string fileName)
    {
        if(patchResourceAssetInfos == null)
        {
            // We need this.
            bool localAssetExist = ExistAsset(fileName);
            Debug.Log($"AssetBundleDownloader.IsDownloaded() : Patch resource informations not exist.\n" + 
                      $"[FileName] = {fileName}\n" + 
                      $"[Existance] = {localAssetExist}");
            return localAssetExist;
        }

        for (int i = 0; i < patchResourceAssetInfos.Count; i++)
        {
            // For the China_Licensed and China_NoLicensed service targets, this check runs on
            // every loop pass before any name is compared. Without a native login it reports to
            // NetworkMGR and returns false whatever the name is. An empty list skips the loop, and
            // with it this check.
            if ((AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_Licensed
                 || AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.China_NoLicensed))
            {
                Debug.Log($"NetworkMGR IsDownloaded :: isNativeLogin : {NativeBinding.IsNativeLogin}");
                if (NativeBinding.IsNativeLogin == false)
                {
                    NetworkMGR.Instance.LoginInfoError();
                    return false;
                }
            }

            var patchResourceAssetInfo = patchResourceAssetInfos[i];
            if(patchResourceAssetInfo.ResName == fileName)
            {
                AssetBundleVersion localAssetBundleVersionInfo = LoadFromPatchFile(fileName);
                if (localAssetBundleVersionInfo == null)
                {
                    // We need this.
                    Debug.Log($"AssetBundleDownloader.IsDownloaded() : File was not downloded. [FileName] = {fileName}");
                    return false;
                }
                
                if(localAssetBundleVersionInfo.Version != patchResourceAssetInfo.ResVer)
                {
                    // We need this.
                    Debug.Log($"AssetBundleDownloader.IsDownloaded() : File was download, but it is not final version. [FileName] = {fileName}\n" + 
                              $"[AsserBundle Version] : {localAssetBundleVersionInfo.Version}\n" + 
                              $"[Local File Version] : {patchResourceAssetInfo.ResVer}");
                    return false;
                }
                
                Debug.Log($"AssetBundleDownloader.IsDownloaded() : File was downloded as final version. [FileName] = {fileName}\n" + 
                          $"[AsserBundle Version] : {localAssetBundleVersionInfo.Version}\n" + 
                          $"[Local File Version] : {patchResourceAssetInfo.ResVer}");

                return true;
            }
        }

        // We need this.
        Debug.LogError($"AssetBundleDownloader.IsDownloaded() : File was not found in patch resources list.\n" + 
                       $"[FileName] = {fileName}");
        return true;
    }
    
    /// <summary>
    /// Checks only that the file is present at root plus name; it does not look at any version.
    /// </summary>
    bool ExistAsset(string assetFileName)
    {
        string directoryPath = AssetBundlesLocalPath;
        string filePath = Utility.CombinePath(directoryPath, assetFileName);

        return File.Exists(filePath);
    }
    
    
    
    /// <summary>
    /// Order matters here. A full-packed build may first wipe local files and version prefs. The
    /// list is then reordered and stored in patchResourceAssetInfos, and only after that does
    /// ConfigureDownloadAssetBundleInfos compare it with the stored records. A null Resources list
    /// leaves the queue empty but still reports true.
    /// </summary>
    void Verification(WebResponseResourceLast response)
    {
        ActionDownloadAssetBundles = new List<AssetBundleDownload>();

        AdditionalVerificationForFullPackedBuild();
        
        var assetLists = response.Resources;
        patchResourceAssetInfos = ReorderAssetDownloading(assetLists);

        ConfigureDownloadAssetBundleInfos(AssetBundlesLocalPath);
        
        this.initializedCallback(true);
    }
    
    /// <summary>
    /// Applies only to the Full build format. If the app version saved with the resources is
    /// present and equal to the current one, nothing happens. Otherwise the asset bundle and data
    /// script directories are deleted, the in-progress download prefs are reset and the last
    /// resource version is cleared, so every resource is fetched again.
    /// </summary>
    void AdditionalVerificationForFullPackedBuild()
    {
        if (AppSettings.Instance.BuildFormat != AppSettings.eBuildFormat.Full)
        {
            return;
        }

        LastResourceVersion lastResourceVersion = AppSettings.Instance.LastResourceVersionInfo;
        string savedAppVersion = AppSettings.Instance.ApplicationVersionWhenSavedResourceAssets;

        // We need this!
        if (!string.IsNullOrEmpty(savedAppVersion) && AppSettings.Instance.ApplicationVersion.Equals(savedAppVersion))
        {
            return;
        }
        
        // 여기서 완전 팩은 강제로 재다운 받도록 하기.
        ClearAssetBundles();
        Debug.Log($"AssetBundleDownloader.AdditionalVerificationForFullPackedBuild() : Delete downloaded assets previously! [Last Saved App version] = {savedAppVersion}");
        
        // We need this!
        ClearDatascripts();
        Debug.Log($"AssetBundleDownloader.AdditionalVerificationForFullPackedBuild() : Delete game data scripts previously! [Last Saved App version] = {savedAppVersion}");

        // We need this!
        // Stop Downloading AssetBundle and next downloading when done previously downloading
        ResetDownloadingAssetBundleInfo();
        
        // We need this.
        ClearResourceVersion();
    }
    
    /// <summary>
    /// Recursive delete of the whole root. This also removes the encrypted version records and
    /// manifests stored there, while assetBundleVersionDict keeps any records it has already
    /// cached.
    /// </summary>
    void ClearAssetBundles()
    {
        string directoryPath = AssetBundlesLocalPath;
        Debug.Log($"AssetBundleDownloader.ClearAssetBundles() : Delete asset bundles directory [Path] = {directoryPath}");
        
        DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);

        if (dirInfo.Exists)
        {
            dirInfo.Delete(true);
        }
    }
    
    void ClearDatascripts()
    {
        string directoryPath = GameDatascriptsPath;
        Debug.Log($"AssetBundleDownloader.ClearAssetBundles() : Delete game datascripts directory [Path] = {directoryPath}");
        
        DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);

        if (dirInfo.Exists)
        {
            dirInfo.Delete(true);
        }
    }

    /// <summary>
    /// Writes the same values that a successful LargeFileDownload.Finished writes: an empty path,
    /// size 0 and version -1.
    /// </summary>
    void ResetDownloadingAssetBundleInfo()
    {
        PlayerPrefs.SetString(PlayerPrefsKey.DownloadingAssetPath, string.Empty);
        PlayerPrefs.SetInt(PlayerPrefsKey.DownloadedAssetFileSize, 0);
        PlayerPrefs.SetInt(PlayerPrefsKey.DownloadedAssetFileVersion, -1);
    }
    
    /// <summary>
    /// Returns early when no last resource version is held. Otherwise it empties that version,
    /// stores the emptied JSON, resets the theme to GENERAL with empty theme data, and calls
    /// PlayerPrefs.Save so the reset persists.
    /// </summary>
    void ClearResourceVersion()
    {
        if (AppSettings.Instance.LastResourceVersionInfo == null)
        {
            return;
        }
        
        AppSettings.Instance.LastResourceVersionInfo.Clear();
        string lastResourceVersion = JsonUtility.ToJson(AppSettings.Instance.LastResourceVersionInfo);
        PlayerPrefs.SetString(ResourceAssethelper.PlayerPrefsKey.LastResourceVersion, lastResourceVersion);
        PlayerPrefs.SetInt(ResourceAssethelper.PlayerPrefsKey.GameTheme, (int)eGameTheme.GENERAL);
        PlayerPrefs.SetString(ResourceAssethelper.PlayerPrefsKey.GameThemeData, string.Empty);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Set additional asset downloading informations.
    /// </summary>
    /// <param name="localURL"></param>
    void ConfigureDownloadAssetBundleInfos(string localURL)
    {
        // Queues every listed resource whose stored record is missing or carries any different
        // version, not only a lower one; any nonzero IsCompress counts as compressed. ResUrl is
        // passed as the remote address, and AddDownloadAssetBundle keeps an address unchanged when
        // it equals the version's Url.
        if (string.IsNullOrEmpty(localURL))
        {
            return;
        }

        if(patchResourceAssetInfos == null)
        {
            return;
        }
        
        for(int i = 0; i < patchResourceAssetInfos.Count; i++)
        {            
            WebResponseResourceLast.ResourceInfo patchResourceAssetInfo = patchResourceAssetInfos[i];
            var localAssetBundleVersionInfo = LoadFromPatchFile(patchResourceAssetInfo.ResName);
            if(localAssetBundleVersionInfo != null && localAssetBundleVersionInfo.Version == patchResourceAssetInfo.ResVer)
            {
                continue;
            }

            bool isCompress = patchResourceAssetInfo.IsCompress != 0;
            var assetBundleVersion = new UnityHelper.AssetBundles.AssetBundleVersion(patchResourceAssetInfo.ResVer, patchResourceAssetInfo.ResName, patchResourceAssetInfo.ResUrl, patchResourceAssetInfo.ResDir, patchResourceAssetInfo.ResSize, patchResourceAssetInfo.OriginSize, isCompress);
            AddDownloadAssetBundle(patchResourceAssetInfo.ResUrl, localURL, assetBundleVersion);
        }
    }

    /// <summary>
    /// Builds the queue from the manifests. With no local manifest, every remote entry is queued.
    /// When the remote list version is higher, an entry is queued if it is missing from the local
    /// list, has a higher remote version, or its file is absent; otherwise only entries whose file
    /// is absent are queued. Example: local list 3, remote 4, a bundle at version 2 in both lists
    /// is queued only if its file is missing.
    /// </summary>
    void Verification()
    {
        ActionDownloadAssetBundles = new List<AssetBundleDownload>();

        string localURL = AssetBundlesLocalPath;
        string remoteURL = GetAssetBundlesRemotePath(ExternalURL);
        Debug.Log($"AssetBundleDownloader.Verification() : Asset URL - \nLocal URL : {localURL}\nRemote URL : {remoteURL}\n");

        // 최초 다운로드인 경우..
        if (LocalAssetBundlesVersion == null)
        {
            Debug.Log($"AssetBundleDownloader.Verification() : Local asset bundle not exist");

            for (int i = 0; i < RemoteAssetBundlesVersion.List.Count; i++)
            {
                var remoteAssetBundleVersion = RemoteAssetBundlesVersion.List[i];
                AddDownloadAssetBundle(remoteURL, localURL, remoteAssetBundleVersion);
            }
        }
        // 최초 다운로드가 아닌 경우..
        else
        {
            Debug.Log($"AssetBundleDownloader.Verification() : Local asset bundle exist\nLocal Version : {LocalAssetBundlesVersion.Version}\nRemote Version : {RemoteAssetBundlesVersion.Version}");

            // 리모트 버전이 로컬버전 보다 높은 경우
            if (RemoteAssetBundlesVersion.Version > LocalAssetBundlesVersion.Version)
            {
                for (int i = 0; i < RemoteAssetBundlesVersion.List.Count; i++)
                {
                    var remoteAssetBundleVersion = RemoteAssetBundlesVersion.List[i];

                    // Entries are matched by exact Name; an entry present locally at an equal or
                    // higher version falls through to the file-existence check.
                    var localAssetBundleVersion = LocalAssetBundlesVersion.List.Find(item => { return item.Name.Equals(remoteAssetBundleVersion.Name); });
                    
                    // 로컬에 해당 파일이 없는 경우
                    if (localAssetBundleVersion == null)
                    {
                        AddDownloadAssetBundle(remoteURL, localURL, remoteAssetBundleVersion);
                        continue;
                    }

                    Debug.Log($"AssetBundleDownloader.Verification() : Comapare asset bundle version \nLocal Version : {localAssetBundleVersion.Version}\nRemote Version : {remoteAssetBundleVersion.Version}");

                    // 버전이 상이한 경우
                    if (remoteAssetBundleVersion.Version > localAssetBundleVersion.Version)
                    {
                        AddDownloadAssetBundle(remoteURL, localURL, remoteAssetBundleVersion);
                        continue;
                    }
                    
                    // 버전이 같아도 파일이 없는경우
                    string path = System.IO.Path.Combine(localURL, remoteAssetBundleVersion.Name);
                    if(File.Exists(path) == false)
                    {
                        AddDownloadAssetBundle(remoteURL, localURL, remoteAssetBundleVersion);
                    }
                }
            }
            // 리모트 버전이 로컬버전 보다 낮거나 같은 경우
            else
            {
                for (int i = 0; i < RemoteAssetBundlesVersion.List.Count; i++)
                {
                    var remoteAssetBundleVersion = RemoteAssetBundlesVersion.List[i];

                    string path = System.IO.Path.Combine(localURL, remoteAssetBundleVersion.Name);
                    if (File.Exists(path) == false)
                    {
                        AddDownloadAssetBundle(remoteURL, localURL, remoteAssetBundleVersion);
                    }
                }
            }
        }

        // The temp manifest is created only in memory; nothing here writes it to
        // AssetBundleTemp.json.
        if (TempAssetBundlesVersion == null)
        {
            TempAssetBundlesVersion = new UnityHelper.AssetBundles.AssetBundleVersionList();
            TempAssetBundlesVersion.Version = RemoteAssetBundlesVersion.Version;
        }
        
        initializedCallback(true);
    }

    // caution) maintain list index because this is connected with body part resource version informations.
    List<WebResponseResourceLast.ResourceInfo> ReorderAssetDownloading(List<WebResponseResourceLast.ResourceInfo> downloadList)
    {
        // Null, single-entry or empty lists come back unchanged, as does any list when no priority
        // packages are set. Otherwise, priority packages found in the list come first, in
        // firstDownloadFilePackageInfos order and matched without regard to case, followed by the
        // remaining entries in their original order. Example: list [a, B, c] with priorities [b,
        // x] gives [B, a, c], and x is skipped. A name listed twice among the priorities is added
        // twice.
        if(downloadList == null)
        {
            return null;
        }        
        
        if(downloadList.Count <= 1)
        {
            return downloadList;
        }
        
        if(firstDownloadFilePackageInfos == null || firstDownloadFilePackageInfos.Count <= 0)
        {
            return downloadList;
        }
        
        List<WebResponseResourceLast.ResourceInfo> infos = new List<WebResponseResourceLast.ResourceInfo>();
        
        StringBuilder builder = new StringBuilder();

        foreach (var filePackageInfo in firstDownloadFilePackageInfos)
        {
            if(filePackageInfo == null)
            {
                continue;
            }

            bool exists = downloadList.Exists(item => { return item.ResName.Equals(filePackageInfo.filePackageName, StringComparison.OrdinalIgnoreCase); });
            if(exists)
            {
                var resourceInfo = downloadList.Find(item => { return item.ResName.Equals(filePackageInfo.filePackageName, StringComparison.OrdinalIgnoreCase); });
                
                infos.Add(resourceInfo);
                builder.AppendLine(resourceInfo.ToString());
            }
        }

        builder.AppendLine($"AssetBundleDownloader.ReorderAssetDownloading() : Patch resources informations");
        
        foreach (var resourceInfo in downloadList)
        {
            bool passed = firstDownloadFilePackageInfos.Exists(target => { return string.Equals(target.filePackageName, resourceInfo.ResName, StringComparison.OrdinalIgnoreCase); });
            
            if(passed)
            {
                continue;
            }
            
            infos.Add(resourceInfo);
            builder.AppendLine(resourceInfo.ToString());
        }

        Debug.Log(builder.ToString());
        return infos;
    }

    /// <summary>
    /// RemoteURL is the given address unchanged when it equals the version's Url; otherwise Name is
    /// appended to it. BundleName is always the last segment of Url, so the local target is the
    /// root plus that segment, whatever Name holds. Example: a Url ending in locale.zip.enc gives
    /// the BundleName locale.zip.enc, which Save later recognizes.
    /// </summary>
    void AddDownloadAssetBundle(string remoteURL, string localURL, UnityHelper.AssetBundles.AssetBundleVersion remoteAssetBundleVersion)
    {
        var downloadInfo = new AssetBundleDownload();
        downloadInfo.RemoteURL = string.Equals(remoteURL, remoteAssetBundleVersion.Url) ? remoteURL : Utility.CombinePath(remoteURL, remoteAssetBundleVersion.Name);
        downloadInfo.BundleName = Path.GetFileName(remoteAssetBundleVersion.Url);
        downloadInfo.LocalURL = Utility.CombinePath(localURL, downloadInfo.BundleName);
        downloadInfo.SubDirectoryPath = remoteAssetBundleVersion.SubDirectoryPath;
        downloadInfo.Version = remoteAssetBundleVersion.Version;
        downloadInfo.IsCompress = remoteAssetBundleVersion.IsCompress;
        downloadInfo.Size = remoteAssetBundleVersion.Size;
        downloadInfo.OriginSize = remoteAssetBundleVersion.OriginSize;
        downloadInfo.Name = remoteAssetBundleVersion.Name;

        ActionDownloadAssetBundles.Add(downloadInfo);
        Debug.Log($"AssetBundleDownloader.AddDownloadAssetBundle() : Add download info : {downloadInfo.ToString()}");
    }

    /// <summary>
    /// Copies the failed entries into a fresh queue and starts a new empty failed list, so a retry
    /// pass can run the same Request steps over them.
    /// </summary>
    public void SwapAssetBundleDownload()
    {
        ActionDownloadAssetBundles = new List<AssetBundleDownload>(FailedDownloadAssetBundles);
        FailedDownloadAssetBundles = new List<AssetBundleDownload>();
    }
    
    /// <summary>
    /// Coroutine for one queued entry. It streams the file to LocalURL and waits until
    /// LargeFileDownload reports Completed. Compressed packages are then extracted through Save;
    /// for plain files the sub directory is prepared. On success it writes the per-file version
    /// record, and at the end it resets the patch window progress to 0.
    /// </summary>
    public IEnumerator Request(AssetBundleDownload download)
    {
        bool success = false;

        Debug.Log($"AssetBundleDownloader.Request() : AssetBundles Downloading ==> {download.RemoteURL}");
        
        if (largeFileDownload == null)
        {
            largeFileDownload = new LargeFileDownload();
        }

        largeFileDownload.Request(download.RemoteURL, download.LocalURL, download.Version, 10, DownloadFileSizeAtOnce);
        // Handlers are assigned after the request is sent and are read only when it finishes.
        // Because the downloader instance is shared, each assignment replaces the lambdas left
        // from the previous file.
        largeFileDownload.OnDownloadFailed = () =>
        {
            Debug.LogError(download.RemoteURL);
            RegisterFailedDownloadAssetBundle(download);
            success = false;
        };
        largeFileDownload.OnDownloadFinished = () =>
        {
            success = true;
        };

        largeFileDownload.OnDownloadProgress = (progress) =>
        {
            UIPatchWindow.instance.CurrentProgress = progress;
        };

        // Finished sets Completed only after the success or failure callback has run, so success
        // holds its final value when this wait ends.
        yield return new WaitUntil(() => largeFileDownload.Completed);

        // A failed compressed download has already been registered by OnDownloadFailed, so nothing
        // more happens for it here.
        if (download.IsCompress)
        {
            if (success)
            {
                 // bundleName = "~~~.zip or ~~~.zip.enc"
                yield return StartCoroutine(Save(download.LocalURL, download.BundleName, (arg0) =>
                {
                    success = arg0;
                    if (success == false)
                    {
                        RegisterFailedDownloadAssetBundle(download);
                    }

                    // Compressed bundles match a priority package by filePackageName plus .zip; an
                    // encrypted name ending in .zip.enc matches none of them.
                    var firstDownloadFilePackageInfo = firstDownloadFilePackageInfos.FirstOrDefault(target => download.BundleName.Equals(target.filePackageName + ".zip"));
                    if (success && firstDownloadFilePackageInfo != null)
                    {
                        // The package is marked downloaded and its callback invoked only when
                        // extraction reported success.
                        firstDownloadFilePackageInfo.isDownloaded = true;
                        firstDownloadFilePackageInfo.callback?.Invoke();
                    }

                }));
            }
        }
        else
        {
            if (success)
            {
                string directoryPath = AssetBundlesLocalPath;

                // A file that occupies the sub directory path is deleted so the directory can be
                // created. Errors in this block are only logged and do not change success.
                string subDirectoryPath = Utility.CombinePath(directoryPath, download.SubDirectoryPath);
                try
                {
                    if (string.IsNullOrEmpty(subDirectoryPath) == false)
                    {
                        if (!Directory.Exists(subDirectoryPath))
                        {
                            if (File.Exists(subDirectoryPath))
                            {
                                File.Delete(subDirectoryPath);
                            }
                            
                            Directory.CreateDirectory(subDirectoryPath);
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning(subDirectoryPath);
                    Debug.LogError(e.Message);
                }

                // Plain files match a priority package by exact bundle name. This branch runs only
                // after a successful download.
                var firstDownloadFilePackageInfo = firstDownloadFilePackageInfos.FirstOrDefault(target => download.BundleName.Equals(target.filePackageName));
                if (firstDownloadFilePackageInfo != null)
                {
                    firstDownloadFilePackageInfo.isDownloaded = true;
                    firstDownloadFilePackageInfo.callback?.Invoke();
                }

                if(patchResourceAssetInfos != null && patchResourceAssetInfos.Count > 0)
                {
                    // Example: 3 of 12 resources gives 0.25.
                    UIPatchWindow.instance.CurrentProgress = (float)downloadedAssetCount / (float)patchResourceAssetInfos.Count;
                }
            }
        }

        // The record saved under download.Name is what IsDownloaded and
        // ConfigureDownloadAssetBundleInfos compare with ResVer on later runs, so a version
        // mismatch makes the file queue again.
        if(success)
        {
            var assetBundleVersion = new AssetBundleVersion();
            assetBundleVersion.Name = download.Name;
            assetBundleVersion.Version = download.Version;
            assetBundleVersion.Size = download.Size;
            assetBundleVersion.OriginSize = download.OriginSize;

            SaveFromPatchFile(download.Name, assetBundleVersion);
        }

        UIPatchWindow.instance.CurrentProgress = 0f;
    }

    /// <summary>
    /// Creates the list on first use, so callers may register a failure before any retry pass has
    /// set it up.
    /// </summary>
    void RegisterFailedDownloadAssetBundle(AssetBundleDownload download)
    {
        if(FailedDownloadAssetBundles == null)
        {
            FailedDownloadAssetBundles = new List<AssetBundleDownload>();
        }
        
        FailedDownloadAssetBundles.Add(download);
    }
    
    /// <summary>
    /// Unpacks the downloaded zip at path into the asset bundle root, or into the resource
    /// directory for the jsondata and locale packages, then deletes the archive and reports through
    /// callback. Success turns false if opening throws or yields no archive; problems with single
    /// entries are only logged and leave success true.
    /// </summary>
    IEnumerator Save(string path, string name, UnityAction<bool> callback)
    {
        bool success         = true;
        UIPatchWindow.instance.Content = string.Empty;
        UIPatchWindow.instance.CurrentProgress = 0;
	
        string directoryPath = AssetBundlesLocalPath;
        string targetPath    = path;
        
        // Only the last extension counts, compared case-insensitively: locale.zip.enc gives .enc,
        // while locale.zip gives .zip.
        bool hasCrypt        = Path.GetExtension(path).ToLower().Equals(".enc");
        bool isSpecialFile   = false;
        
        // The jsondata and locale packages also mark TableMGR or StrMGR as Dirty, but only
        // jsondata entries are stored encrypted.
        if (name.Equals("jsondata.zip.enc") || name.Equals("jsondata.zip"))
        {
            isSpecialFile      = true;
            SingletonGO<TableMGR>.Instance.Dirty = true;
            directoryPath      = ComUtils.GetResourceDirectory(); 
        }
        else if (name.Equals("locale.zip.enc") || name.Equals("locale.zip"))
        {
            isSpecialFile      = false;
            SingletonGO<StrMGR>.Instance.Dirty = true;
            directoryPath      = ComUtils.GetResourceDirectory();
        }
            
        ICSharpCode.SharpZipLib.Zip.ZipFile zipFile = null;

        try {
            if (hasCrypt) {
                Debug.Log($"AssetBundleDownloader.Save() : Crypted file. [path] = {targetPath}");
                using FileStream fileStream = File.Open(targetPath, FileMode.Open);
                var binaryReader = new BinaryReader(fileStream);
                var fileData     = binaryReader.ReadBytes((int)fileStream.Length);

                var encString    = System.Text.Encoding.UTF8.GetString(fileData);
                // The whole file is read, decoded as UTF-8 text and decrypted into bytes. A null
                // result leaves zipFile null, which the check below turns into failure.
                var dycString    = ComUtils.AESDecrypt256Byte(TableMGR.ResourceKey, encString);
                
                if (dycString != null)
                {
                    MemoryStream ms = new MemoryStream(dycString);
                    zipFile = new ICSharpCode.SharpZipLib.Zip.ZipFile(ms);
                }
            } else {
                Debug.Log($"AssetBundleDownloader.Save() : Not crypted file. [path] = {targetPath}");
                zipFile = ComUtils.ZipHelper.Open(targetPath);
            }
        } catch (Exception e) {
            success              = false;
            Debug.LogError(e.Message);
        }

        if (zipFile != null)
        {
            string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 7);
            int currentProgressCount = 0;
            int yieldFrameCount = 10;
            // Null entries and directory entries are skipped. The title shows the entry index plus
            // one and the count; for example, the third of 40 entries shows 3 and 40.
            for (int zipEntryIndex = 0; zipEntryIndex < zipFile.Count; ++zipEntryIndex)
            {
                var zipEntry = zipFile[zipEntryIndex];
                if (zipEntry == null)
                {
                    continue;
                }

                if (!zipEntry.IsFile)
                {
                    continue;
                }
                
                if (Application.isEditor)
                {
                    var titleEditor = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 8);
                    UIPatchWindow.instance.Title = string.Format(titleEditor, zipEntry.Name, zipEntryIndex + 1, zipFile.Count);
                }
                else
                {
                    UIPatchWindow.instance.Title = string.Format(title, zipEntryIndex + 1, zipFile.Count);
                }
                
                bool needCryptWhenSave = (isSpecialFile) ? true : false;

                yield return ExtractGameData(zipFile, zipEntry, title, directoryPath, needCryptWhenSave);

                // Set to index divided by Count after each entry, so with 4 entries it reads 0,
                // 0.25, 0.5, 0.75, and reaches 1 only through the assignment after the loop.
                UIPatchWindow.instance.CurrentProgress = (float)zipEntryIndex / (float)zipFile.Count;

                if (++currentProgressCount > yieldFrameCount)
                {
                    currentProgressCount = 0;
                }

                // While a loading movie plays, a 0.01 second wait after each entry spreads
                // extraction over frames.
                if (SingletonGO<AppMGR>.Instance.IsPlayMovieOnLoading)
                {
                    yield return new WaitForSeconds(0.01f);
                }
            }
            
            UIPatchWindow.instance.CurrentProgress = 1;
		
        } else {
            success = false;
        }

        if (SingletonGO<AppMGR>.Instance.IsPlayMovieOnLoading)
        {
            yield return new WaitForSeconds(0.01f);
        }
        
        // The archive is closed and the downloaded file deleted on both success and failure, so a
        // package that fails must be downloaded again.
        ComUtils.ZipHelper.Close(zipFile);

        // zip 파일 지우기
        ComUtils.FileUtil.Delete(targetPath);

        callback(success);
	
        yield return null;
    }

    /// <summary>
    /// Both paths are made absolute, and exactly one separator is appended to the folder so a
    /// sibling that shares a prefix does not pass. Example: folder /data/res accepts
    /// /data/res/a.txt but rejects /data/res2/a.txt. The comparison is ordinal, so a difference in
    /// case counts as outside. An empty folder stands for the current directory.
    /// </summary>
    static bool IsPathInsideFolder(string path, string folder)
    {
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }

    /// <summary>
    /// Writes one zip entry to outFolder plus the entry name. Any existing file or directory at the
    /// target is removed and the parent directory created first. Entries of size zero end after
    /// that cleanup, so no file is created for them. Encrypted output is Base64 text of the
    /// AES-encrypted bytes; plain output is copied in 1 MiB writes.
    /// </summary>
    IEnumerator ExtractGameData(ICSharpCode.SharpZipLib.Zip.ZipFile zipFile, ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry, string format, string outFolder, bool needCryptWhenSave)
    {
        if (zipFile == null)
        {
            yield break;
        }

        if (zipEntry == null)
        {
            yield break;
        }

        if (!zipEntry.IsFile)
        {
            yield break;
        }
        
        string fileName      = zipEntry.Name;                                   
        string fullZipToPath = Path.Combine(outFolder, fileName);

        // Entry names such as ../x, or absolute names that Path.Combine lets replace outFolder,
        // are logged and skipped; Save then continues with the next entry.
        if (IsPathInsideFolder(fullZipToPath, outFolder) == false)
        {
            Debug.LogError($"AssetBundleDownloader.ExtractGameData() : Entry path is outside of the output folder. [Entry] = {fileName}");
            yield break;
        }

        string directoryName = Path.GetDirectoryName(fullZipToPath);            //文件的目录名称
        
        try
        {
            if (File.Exists(fullZipToPath))
            {
                File.Delete(fullZipToPath);
            }

            // A directory with the entry's file name is removed recursively so that File.Create
            // below can succeed.
            if (Directory.Exists(fullZipToPath))
            {
                DirectoryInfo targetDir = new DirectoryInfo(fullZipToPath);
                targetDir.Delete(true);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(fullZipToPath);
            Debug.LogError(e.Message);
        }
        
        try
        {
            if (directoryName.Length > 0 && !Directory.Exists(directoryName))
            {
                // A file sitting where the parent directory should be is deleted first.
                if (File.Exists(directoryName))
                {
                    File.Delete(directoryName);
                }

                Directory.CreateDirectory(directoryName);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(directoryName);
            Debug.LogError(e.Message);
        }

        if (zipEntry.Size <= 0)
        {
            yield break;
        }
        
        using Stream zipStream = zipFile.GetInputStream(zipEntry);
        using FileStream        streamWriter = File.Create(fullZipToPath);
        
        if (needCryptWhenSave)
        {
            var buffer      = new byte[zipEntry.Size];
            ICSharpCode.SharpZipLib.Core.StreamUtils.ReadFully(zipStream, buffer);

            if (SingletonGO<AppMGR>.Instance.IsPlayMovieOnLoading)
            {
                yield return new WaitForSeconds(0.01f);
            }

            var storeBytes = ComUtils.AESEncrypt256(TableMGR.ResourceKey, buffer);
            // If encryption returns nothing, the coroutine ends and the file just created stays
            // empty.
            if (storeBytes == null || storeBytes.Length <= 0)
            {
                yield break;
            }

            var fileString = Convert.ToBase64String(storeBytes);
            using StreamWriter writer = new StreamWriter(streamWriter);
            writer.Write(fileString);
            writer.Flush();
        }
        else
        {            
            using BinaryWriter writer      = new BinaryWriter(streamWriter);            

            // Example: an entry of 2,621,440 bytes gives writeCount 2 and remainByteCount 524,288.
            // Two full 1,048,576-byte writes start at offsets 0 and 1,048,576, and the rest starts
            // at 2,097,152.
            int bufferSize                    = 1024 * 1024;
            int writeCount                    = (int)zipEntry.Size / bufferSize;
            int remainByteCount               = (int)zipEntry.Size % bufferSize;
            var buffer                        = new byte[zipEntry.Size];            
            ICSharpCode.SharpZipLib.Core.StreamUtils.ReadFully(zipStream, buffer);

            if (SingletonGO<AppMGR>.Instance.IsPlayMovieOnLoading)
            {
                yield return new WaitForSeconds(0.01f);
            }

            for (int count = 0; count < writeCount; count++)
            {
                int filePositionStart = bufferSize * count;
                
                writer.Write(buffer, filePositionStart, bufferSize);
                writer.Flush();

                if (SingletonGO<AppMGR>.Instance.IsPlayMovieOnLoading)
                {
                    yield return new WaitForSeconds(0.01f);
                }
            }

            if (remainByteCount > 0)
            {
                int filePositionStart = bufferSize * writeCount;
                
                writer.Write(buffer, filePositionStart, remainByteCount);
                writer.Flush();

                if (SingletonGO<AppMGR>.Instance.IsPlayMovieOnLoading)
                {
                    yield return new WaitForSeconds(0.01f);
                }
            }
        }
    }
    
    #endregion

    #region Overrided MonoBehaviour

    /// <summary>
    /// Aborts any unfinished transfer before the singleton itself is torn down.
    /// </summary>
    protected override void OnDestroy()
    {
        if (largeFileDownload != null)
        {
            largeFileDownload.OnDestroy();
        }

        base.OnDestroy();
    }

    protected override void OnApplicationQuit()
    {
        if (largeFileDownload != null)
        {
            largeFileDownload.OnApplicationQuit();
        }

        base.OnApplicationQuit();
    }

    #endregion

    #region 2GB 이상 다운로드
    /// <summary>
    /// Streams one HTTP download at a time through BestHTTP into a file. Fragments are written as
    /// they arrive, and after each batch the path, bytes written and version are recorded in
    /// PlayerPrefs. Completed becomes true only in Finished, after the success or failure callback
    /// has run; Request resets it for the next file.
    /// </summary>
    public sealed class LargeFileDownload
    {
        BestHTTP.HTTPRequest request;
        /// <summary>
        /// Defaults that each Request call overwrites with its own arguments.
        /// </summary>
        int fragmentByteSize    = 1024 * 4;
        int timeOutSeconds      = 10;
        string downloadPath     = string.Empty;                 // root path + additional path + file name
        int assetVersion        = -1;
        /// <summary>
        /// Bytes written so far. It is also the seek position when the file stream opens and the
        /// range start sent with the request; both are 0 because Request resets it.
        /// </summary>
        int downloadedByteSize  = 0;

        /// <summary>
        /// Opened when the first fragment batch arrives and closed in Finished.
        /// </summary>
        System.IO.FileStream    fileStream;                     // download fragment file stream

        public bool Completed { get; private set; }
        public float Progress { get; private set; }
        

        public UnityAction      OnDownloadFinished;             // default download finish callback
        public UnityAction      OnDownloadFailed;               // download finish callback when failed download.
        public UnityAction<float> OnDownloadProgress;   // how progress download progress

        /// <summary>
        /// Aborts only a request still below the Finished state. Its progress and finish handlers
        /// are detached first, so the abort produces no calls back into this object.
        /// </summary>
        public void OnDestroy()
        {
            if (request == null)
            {
                return;
            }

            if (request.State >= BestHTTP.HTTPRequestStates.Finished)
            {
                return;
            }

            request.OnProgress = null;
            request.Callback = null;
            request.Abort();
            request = null;
        }

        public void OnApplicationQuit()
        {
            if (request == null)
            {
                return;
            }
        }

        /// <summary>
        /// Any existing file at downloadPath is deleted whichever branch runs, so each download
        /// starts from byte 0, and the parent directory is created. The connect timeout is twice
        /// the processing timeout, for example 20 and 10 seconds for the default of 10. With
        /// UseStreaming set, the body arrives as fragments of fragmentByteSize, which
        /// OnRequestFinished hands to ProcessFragments.
        /// </summary>
        public void Request(string remoteUrl, string downloadPath, int assetVersion, int timeOutSeconds = 10, int fragmentByteSize = 1024 * 4)
        {
            downloadedByteSize = 0;
            if (string.IsNullOrEmpty(downloadPath) == false)
            {
                if (File.Exists(downloadPath))
                {
                    string lastDownloadingPath = PlayerPrefs.GetString(PlayerPrefsKey.DownloadingAssetPath, string.Empty);
                    if (lastDownloadingPath.Equals(downloadPath))
                    {
                        File.Delete(downloadPath);
                    }
                    else
                    {
                        File.Delete(downloadPath);
                    }

                    File.Delete(downloadPath);
                }

                string directory = System.IO.Path.GetDirectoryName(downloadPath);
                ComUtils.CreateDirectory(directory);
            }

            Completed = false;
            Progress = 0f;

            this.timeOutSeconds = timeOutSeconds;
            this.fragmentByteSize = fragmentByteSize;
            this.downloadPath = downloadPath;
            this.assetVersion = assetVersion;

            request = new BestHTTP.HTTPRequest(new System.Uri(remoteUrl), OnRequestFinished);

            request.OnProgress = OnProgress;                                                // echo progress handler
            request.ConnectTimeout = TimeSpan.FromSeconds(this.timeOutSeconds * 2);
            request.Timeout = TimeSpan.FromSeconds(this.timeOutSeconds);
            request.DisableCache = true;
            request.UseStreaming = true;
            request.StreamFragmentSize = this.fragmentByteSize;                             // request Single fragment size
            request.SetRangeHeader(downloadedByteSize);

            request.Send();

            // Recorded after Send, so the prefs name this path, 0 bytes and this version as the
            // transfer in progress.
            UnityEngine.PlayerPrefs.SetString(PlayerPrefsKey.DownloadingAssetPath, this.downloadPath);
            UnityEngine.PlayerPrefs.SetInt(PlayerPrefsKey.DownloadedAssetFileSize, downloadedByteSize);
            UnityEngine.PlayerPrefs.SetInt(PlayerPrefsKey.DownloadedAssetFileVersion, this.assetVersion);
        }

        void OnProgress(BestHTTP.HTTPRequest originalRequest, long downloaded, long downloadLength)
        {
            // Example: 3 MiB of 12 MiB gives 0.25; Clamp01 keeps the value between 0 and 1.
            Progress = UnityEngine.Mathf.Clamp01(downloaded / (float)downloadLength);
            OnDownloadProgress?.Invoke(Progress);
        }

        void OnRequestFinished(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
        {
            // With streaming, BestHTTP calls this repeatedly in the Processing state to hand over
            // fragments, and once more when the request ends. Every terminal state other than a
            // successful Finished ends in Finished(false), which fires OnDownloadFailed.
            switch (originalRequest.State)
            {
                // The request finished without any problem.
                // Since it has the IsStreamed property in "processing" state.
                case BestHTTP.HTTPRequestStates.Processing:
                    ProcessFragments(response.GetStreamedFragments());
                    break;
                case BestHTTP.HTTPRequestStates.Finished:
                    if (response.IsSuccess)
                    {
                        // finish streaming
                        ProcessFragments(response.GetStreamedFragments());

                        if (response.IsStreamingFinished)
                        {
                            string logString = "Streaming finished!";
                            Debug.Log(logString);
                            Finished(true);
                        }
                    }
                    else
                    {
                        string errorString = string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
                            response.StatusCode,
                            response.Message,
                            response.DataAsText);
                        Debug.LogError(errorString);
                        Finished(false);
                    }
                    break;
                // The request finished with an unexpected error.The request's Exception property may contain more info about the error.
                case BestHTTP.HTTPRequestStates.Error:
                    string exceptionMessage = originalRequest.Exception != null ? (originalRequest.Exception.Message + "\n" + originalRequest.Exception.StackTrace) : "No Exception";
                    string error = "Request Finished with Error!\n" + exceptionMessage;
                    Debug.LogError(error);
                    Finished(false);
                    break;
                // The request aborted, initiated by the user.
                case BestHTTP.HTTPRequestStates.Aborted:
                    string abort = "Request Aborted!";
                    Debug.LogWarning(abort);
                    Finished(false);
                    break;
                // Ceonnecting to the server is timed out.
                case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
                    string timedOut = "Connection Timed Out!";
                    Debug.LogError(timedOut);
                    Finished(false);
                    break;
                // The request didn't finished in the given time.
                case BestHTTP.HTTPRequestStates.TimedOut:
                    string processingTimedOut = "Processing the request Timed Out!";
                    Debug.LogError(processingTimedOut);
                    Finished(false);
                    break;
            }
        }

        /// <summary>
        /// Writes the batch in order, skipping null fragments, and advances downloadedByteSize by
        /// each length; three 2 MiB fragments move it from 0 to 6,291,456. The prefs are then
        /// updated to reflect the bytes written so far.
        /// </summary>
        void ProcessFragments(System.Collections.Generic.List<byte[]> fragments)
        {
            if (fragments == null)
            {
                return;
            }

            if (fragments.Count <= 0)
            {
                return;
            }

            if (fileStream == null)
            {
                // Opened with OpenOrCreate and FileShare.None, so no other handle can open the
                // file until Finished closes it.
                fileStream = new System.IO.FileStream(downloadPath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.None, fragmentByteSize);
                fileStream.Seek(downloadedByteSize, System.IO.SeekOrigin.Begin);
            }

            for (int i = 0; i < fragments.Count; i++)
            {
                byte[] frag = fragments[i];
                if (frag == null)
                {
                    continue;
                }

                fileStream.Write(frag, 0, frag.Length);
                downloadedByteSize += frag.Length;
            }
            
            string lastDownloadingPath = UnityEngine.PlayerPrefs.GetString(PlayerPrefsKey.DownloadingAssetPath, string.Empty);
            if(lastDownloadingPath.Equals(downloadPath) == false)
            {
                UnityEngine.PlayerPrefs.SetString(PlayerPrefsKey.DownloadingAssetPath, downloadPath);
            }
            UnityEngine.PlayerPrefs.SetInt(PlayerPrefsKey.DownloadedAssetFileSize, downloadedByteSize);
            UnityEngine.PlayerPrefs.SetInt(PlayerPrefsKey.DownloadedAssetFileVersion, assetVersion);
        }

        /// <summary>
        /// Closes the file before any callback runs, so Request can hand it to Save afterwards.
        /// Only success clears the download prefs; after a failure they still name the partial
        /// file. Completed is set last because Request's WaitUntil watches it.
        /// </summary>
        void Finished(bool success)
        {
            if (fileStream != null)
            {
                fileStream.Flush();
                fileStream.Close();
                fileStream = null;
            }

            if (success == false)
            {
                OnDownloadFailed?.Invoke();
            }
            else
            {
                OnDownloadFinished?.Invoke();

                UnityEngine.PlayerPrefs.SetString(PlayerPrefsKey.DownloadingAssetPath, string.Empty);
                UnityEngine.PlayerPrefs.SetInt(PlayerPrefsKey.DownloadedAssetFileSize, 0);
                UnityEngine.PlayerPrefs.SetInt(PlayerPrefsKey.DownloadedAssetFileVersion, -1);
            }

            downloadPath = string.Empty;
            request = null;
            Completed = true;           // must call this

        }
    }

    #endregion
}
