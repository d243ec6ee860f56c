/*
 * Holds the app-wide build and runtime settings in one asset, which Instance loads lazily and
 * caches; if no asset is found, an empty in-memory instance is used instead. The ServiceTarget,
 * MarketKind, TargetPlatform and DefaultLanguage getters treat one enum value as "unset" and fill
 * it from currentBuildSettings on first read, so currentBuildSettings should be assigned before
 * those reads matter. Apply copies one BuildSettings entry into the fields and registers its
 * addresses. ConnectionAddress resolves a server address in three tiers: runtime ConnectionInfo,
 * then the matching buildSettings entry, then the built-in defaults. The language getters persist
 * the choice in PlayerPrefs, and the build helpers delete and recursively copy asset bundle
 * folders on disk.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client {
	/// <summary>
	/// 앱 설정.
	/// </summary>
	public sealed class AppSettings : ScriptableObject {
		// 설정 에셋 파일 이름.
		public const string SettingsAssetName = "AppSettings";

		// 설정 에셋 파일이 위치하는 리소스 폴더 경로.
		public const string SettingsPath = "setting/Resources";

		// 설정 에셋 파일 확장자. 참고로 이 경우만 Unity3d 원래 설정처럼 .asset을 사용.
		public const string SettingsAssetExtension = ".asset";

        // 싱글턴.
        private static AppSettings instance;

        /// <summary>
		/// 서비스 타겟.
		/// </summary>
		[HideInInspector]
		public eServiceTarget serviceTarget;

		/// <summary>
		/// 시장 종류.
		/// </summary>
		[HideInInspector]
		public eMarketKind marketKind;

		/// <summary>
		/// The field starts as en, so the DefaultLanguage fallback to currentBuildSettings only
		/// happens after something stores the max sentinel here.
		/// </summary>
		[HideInInspector]
		public eSupportLanguage defaultLanguage = eSupportLanguage.en;

		/// <summary>
		/// 타겟 플랫폼.
		/// </summary>
		[HideInInspector]
		public ePlatformTarget targetPlatform;

		/// <summary>
		/// 서비스 모드.
		/// </summary>
		[HideInInspector]
		public eServiceMode serviceMode;

		/// <summary>
		/// 빌드된 앱이 로그를 남기는지의 여부.
		/// </summary>
		[HideInInspector]
		public bool logEnabled;

		[HideInInspector]
		public bool adjustToAnalytics;
		/// <summary>
		/// 애플리케이션 버전.
		/// </summary>
		[HideInInspector]
		public string applicationVersion = "0.0.0.0";

		/// <summary>
		/// 국가 코드. 예: KOR, USA, CHN, jP, TUK
		/// </summary>
		[HideInInspector]
		public string nationCode = "NONE";

		/// <summary>
		/// GameServerKindName lowercases this value's enum name, so Real gives "real" and Test
		/// gives "test".
		/// </summary>
		[HideInInspector]
        public eGameServerKind gameServerMode = eGameServerKind.Real;

		[HideInInspector]
        public bool resourceLoadEditor = true;

        public bool isDevelopmentBuild = false;

		public bool useScriptDebugging = false;

		/// <summary>
		/// This is the source for the sentinel fallbacks in the getters below. It must be non-null
		/// when DeleteAssetForBuild copies folders or when UseVivoxChatSDK is read for a non-China
		/// target, because both dereference it directly.
		/// </summary>
		[HideInInspector]
		public BuildSettings currentBuildSettings;

		/// <summary>
		/// GetBuildSettings searches this list in order, skips null entries and returns the first
		/// entry whose target and market both match, so a later duplicate is never chosen.
		/// </summary>
		[SerializeField]
		public List<BuildSettings> buildSettings = new List<BuildSettings>();

		/// <summary>
		/// 서비스 타겟 별 연결 정보.
		/// </summary>
		private Dictionary<eServiceTarget, ConnectionInfo> connectionInfos = new Dictionary<eServiceTarget, ConnectionInfo>();

		/// <summary>
		/// 저장된 리소스를 구성할 때 적용되었던 마지막 리소스 버전.
		/// </summary>
		private LastResourceVersion lastResourceVersionInfo;
		// 마지막 리소스 버전 정보.

		private bool activateNaverCafePlug = true;

		/// <summary>
		/// Starts at the Invaild (-1) member until something assigns a real format.
		/// </summary>
		[HideInInspector]
		public eBuildFormat BuildFormat = eBuildFormat.Invaild;

		// 캐릭터 등급 제한 값. -1이면 아직 테이블에서 읽지 않음.
		private int charGradeLimit = -1;

		/// <summary>
		/// Unity builds ScriptableObject instances through CreateInstance or asset loading, and
		/// Instance uses both routes.
		/// </summary>
		public AppSettings() {
			// pass.
		}

		/// <summary>
		/// 게임서버 모드 이름.
		/// </summary>
		public string GameServerKindName {
			get {
				return this.gameServerMode.ToString().ToLower();
			}
		}

		public bool ActivateNaverCafePlug {
			get {
				return this.activateNaverCafePlug;
			}
			set {
				activateNaverCafePlug = value;
			}
		}

		/// <summary>
		/// AppSettings 유니티 엔진 에셋 파일 로드.
		/// 에셋 파일이 없는 경우 빈 앱 설정 파일 생성하여 메모리내에만 만들어둠.
		/// </summary>
		public static AppSettings Instance {
			get {
                // The first access loads the asset named by SettingsAssetName from any Resources
                // folder. The result is cached in the static field, so later reads skip the load.
                if ( instance == null) {
					instance = Resources.Load(AppSettings.SettingsAssetName) as AppSettings;

					// When no asset exists, an unsaved instance with the field initializer
					// defaults is created and cached too, so the load is not retried while that
					// instance lives.
					if ( instance == null) {
						instance = ScriptableObject.CreateInstance<AppSettings>();
					}
				}
			    return instance;
			}
		}

		//캐쉬상점제한이 필요한 경우의 검증 처리. 지금은 중국 버전만 하지만 다른 버전도 해야 할수도 있으니 해당 변수를 사용하여야 한다.
		public bool IsLimitShopGoods
		{
			get
			{
				// Reads the ServiceTarget property rather than the field, so an Invalid target is
				// first filled from currentBuildSettings; only the two China targets return true.
				if (eServiceTarget.China_Licensed == ServiceTarget || eServiceTarget.China_NoLicensed == ServiceTarget)
				{
					return true;
				}
				else 
					return false;
			}
		}

		/// <summary>
		/// 중국 버전에서 캐릭터 등급 제한이 5 미만이면 SS 슬롯을 숨김.
		/// </summary>
		public bool HideSlotSS
		{
			get
			{
				if (eServiceTarget.China_Licensed == ServiceTarget || eServiceTarget.China_NoLicensed == ServiceTarget)
				{
					// The table is read once and then cached in charGradeLimit; the read needs the
					// table manager's data to be loaded. For example, a limit of 4 hides the slot
					// (4 < 5) and a limit of 5 shows it.
					if (charGradeLimit == -1)
					{
						charGradeLimit = SingletonGO<TableMGR>.Instance.SystemInfoData.GetCharGradeLimit.val;
					}
					return charGradeLimit < 5;
				}
				return false;
			}
		}
		
		public void Apply(BuildSettings buildSetting) {
			// A null build setting leaves every field unchanged.
			if (buildSetting == null) {
				return;
			}
			this.ApplicationVersion = buildSetting.version;
			this.ServiceTarget = buildSetting.serviceTarget;
			this.MarketKind = buildSetting.market;
			this.TargetPlatform = buildSetting.targetPlatform;
			// The ConnectionInfo replaces any entry already registered for that target.
			// SetConnectionInfo ignores it when the target is Invalid, in which case the build's
			// addresses are not registered.
			this.SetConnectionInfo(new ConnectionInfo(buildSetting.serviceTarget, buildSetting.Addresses));
			this.DefaultLanguage = buildSetting.defaultLanguage;
			this.ApplicationVersion = buildSetting.version;
		}

		/// <summary>
		/// The paste folder is always removed recursively first, so a copy starts from an empty
		/// destination.
		/// </summary>
		public void DeleteAssetForBuild(string pasteAssetbundleFolderPath, string copyAssetbundleFolderPath, bool IsCopy) {

			Debug.Log(pasteAssetbundleFolderPath);
			if (System.IO.Directory.Exists(pasteAssetbundleFolderPath)) {
				System.IO.Directory.Delete(pasteAssetbundleFolderPath, true);
				Debug.Log("delete0");
			}

			// The copy runs only when IsCopy is true, the current build target is not Global and
			// the source folder exists, so every other case ends with the paste folder absent.
			// Because && short-circuits, currentBuildSettings is read only when IsCopy is true.
			if (IsCopy == true && currentBuildSettings.serviceTarget != eServiceTarget.Global &&  System.IO.Directory.Exists(copyAssetbundleFolderPath)) {
				System.IO.Directory.CreateDirectory(pasteAssetbundleFolderPath);
				SetDirectory(copyAssetbundleFolderPath, pasteAssetbundleFolderPath);
				Debug.Log("Createfile");
			}
		}

		/// <summary>
		/// Copies depth-first: first the files at this level, then each subfolder is created if
		/// needed and recursed into with the matching destination path.
		/// </summary>
		private void SetDirectory(string copyAssetbundleFolderPath, string pasteAssetbundleFolderPath) {

			CopyFiles(copyAssetbundleFolderPath, pasteAssetbundleFolderPath);

			string[] directorys = System.IO.Directory.GetDirectories(copyAssetbundleFolderPath);

			foreach (string directory in directorys) {
				// GetDirectories returns paths that start with the given root, so cutting the root
				// length plus one separator leaves the child name; for example "Bundles/ios" under
				// "Bundles" gives "ios".
				string folder = directory.Substring(copyAssetbundleFolderPath.Length + 1);

       
                string destfolderpath = System.IO.Path.Combine(pasteAssetbundleFolderPath, folder);
				Debug.Log(folder);
                Debug.Log(destfolderpath);

                if (!System.IO.Directory.Exists(destfolderpath)) {
					System.IO.Directory.CreateDirectory(destfolderpath);
				}

				SetDirectory(directory, destfolderpath);
			}
		}

		/// <summary>
		/// Copies only the top level of files and overwrites existing ones. The extension is
		/// lowercased before the check, so both "a.manifest" and "a.MANIFEST" are skipped.
		/// </summary>
		private void CopyFiles(string rootpath, string destfolderpath) {
			string[] fileEntries = System.IO.Directory.GetFiles(rootpath);
			foreach (string file in fileEntries) {
				string filename = System.IO.Path.GetFileName(file);
				var ex = System.IO.Path.GetExtension(filename).ToLower();
				if (ex.Equals(".manifest")) {
					continue;
				}
				
                var destPath = System.IO.Path.Combine(destfolderpath, filename);
				System.IO.File.Copy(file, destPath, true);
			}
		}
		
		/// <summary>
		/// 게임 관련 문서 내용들이 들어있는 디렉터리의 경로를 애셋 패스의 상대 경로로 돌려줌.
		/// </summary>
		/// <returns>The game datascript directory.</returns>
		/// <param name="serviceTarget">Service target.</param>
		public string GetGameDatascriptDirectory(eServiceTarget serviceTarget) {
			// Uses the parameter, not the stored target. Global shares the KR folder; for example
			// Thailand gives "XML" combined with "TH", and an unlisted target gives an empty
			// string.
			string dir;
			switch (serviceTarget) {
				case eServiceTarget.Global:
				case eServiceTarget.Korea:
					dir = UnityHelper.Utility.CombinePath("XML", "KR");
					break;
				case eServiceTarget.Thailand:
					dir = UnityHelper.Utility.CombinePath("XML", "TH");
					break;
				case eServiceTarget.China_Licensed:
				case eServiceTarget.China_NoLicensed:
					dir = UnityHelper.Utility.CombinePath("XML", "CN");
					break;
				default:
					dir = string.Empty;
					break;
			}
			return dir;
		}

		#region Getter, Setter

		/// <summary>
		/// 어디에 서비스할 것인지를 나타내는 값.
		/// </summary>
		/// <value>The service target.</value>
		public eServiceTarget ServiceTarget {
			get { 
				// The assignment goes through the setter, so once currentBuildSettings fills an
				// Invalid value it is kept. With no build settings the value stays Invalid.
				if (serviceTarget == eServiceTarget.Invalid) {
					if (currentBuildSettings != null) {
						this.ServiceTarget = this.currentBuildSettings.serviceTarget;
					}
				}
				return serviceTarget; 
			}
			set {
				serviceTarget = value;
			}
		}

		public eMarketKind MarketKind {
			get { 
				// Same lazy fill as ServiceTarget, with Invalid as the unset marker.
				if (marketKind == eMarketKind.Invalid) {
					if (this.currentBuildSettings != null) {
						this.MarketKind = this.currentBuildSettings.market;
					}
				}
				return marketKind; 
			}
			set {
				marketKind = value;
			}
		}

		/// <summary>
		/// 타겟 플랫폼 설정.
		/// </summary>
		/// <value>The target platform.</value>
		public ePlatformTarget TargetPlatform {
			get { 
				// All is the unset marker here, so a stored All is always replaced by the build
				// settings' platform when those exist.
				if (targetPlatform == ePlatformTarget.All) {
					if (this.currentBuildSettings != null) {
						this.TargetPlatform = this.currentBuildSettings.targetPlatform;
					}
				}
				return targetPlatform; 
			}
			set {
				targetPlatform = value;
			}
		}

		/// <summary>
		/// 서비스 모드 설정.
		/// </summary>
		/// <value>The service mode.</value>
		public eServiceMode ServiceMode {
			get { return serviceMode; }
			set {
				serviceMode = value;
			}
		}

		/// <summary>
		/// 앱 버전 설정.
		/// </summary>
		/// <value>The application version.</value>
		public string ApplicationVersion {
			get {
				// Only Korea Development floors the version. The stored string must have four
				// dot-separated integer parts, or the indexing or Convert throws.
				if (this.ServiceTarget == eServiceTarget.Korea && this.ServiceMode == eServiceMode.Development) {
					string[] versions = applicationVersion.Split('.');
					int vservice = Convert.ToInt32(versions[0]),
						vmajor   = Convert.ToInt32(versions[1]),
						vminor   = Convert.ToInt32(versions[2]),
						vbug     = Convert.ToInt32(versions[3]);
					
					string fix = "3.1.1.0";
					
					if (vservice < 3) {
						return fix;
					}
					else {
						if (vservice == 3 && vmajor < 1) {
							return fix;
						}

						if (vservice == 3 && vmajor == 1 && vminor < 1) {
							return fix;
						}
						
						return applicationVersion;
					}
				}
				else {
					return applicationVersion;
				}
			}
			// The setter stores the raw value; the floor above is applied only on read.
			set {
				applicationVersion = value;
			}
		}

		/// <summary>
		/// 국가 코드는 언어 설정에만 이용함.
		/// </summary>
		/// <value>The nation code.</value>
		public string NationCode {
			get {
				return this.nationCode;
			}
			set {
				this.nationCode = value;
			}
		}

		/// <summary>
		/// 마지막으로 적용된 애셋 리소스 버전.
		/// </summary>
		/// <value>The last resource version.</value>
		public int LastResourceVersion {
			get {
				// Returns 0 both when no version info is attached and when it has no entry for the
				// current target and mode pair.
				if (this.LastResourceVersionInfo == null) {
					return 0;
				}
				LastResourceVersion.ServiceModeInfo serviceModeInfo = this.LastResourceVersionInfo.Get(this.ServiceTarget, this.ServiceMode);
				return (serviceModeInfo != null) ? serviceModeInfo.lastResourceVersion : 0;
			}
		}

		public string ApplicationVersionWhenSavedResourceAssets {
			get {
				// Returns an empty string in the same two cases as LastResourceVersion.
				if (this.LastResourceVersionInfo == null) {
					return string.Empty;
				}
				LastResourceVersion.ServiceModeInfo serviceModeInfo = this.LastResourceVersionInfo.Get(this.ServiceTarget, this.ServiceMode);
				return (serviceModeInfo != null) ? serviceModeInfo.savedApplicationVersion : string.Empty;
			}
		}

		public LastResourceVersion LastResourceVersionInfo {
			get {
				return this.lastResourceVersionInfo;
			}
			set {
				this.lastResourceVersionInfo = value;
			}
		}

		/// <summary>
		/// 처음.
		/// </summary>
		public eSupportLanguage DefaultLanguage {
			get { 
				// max is the unset marker; it is replaced from currentBuildSettings when those
				// exist.
				if (defaultLanguage == eSupportLanguage.max) {
					if (this.currentBuildSettings != null) {
						this.DefaultLanguage = this.currentBuildSettings.defaultLanguage;
					}
				}
				return defaultLanguage; 
			}
			set {
				defaultLanguage = value;
			}
		}

		/// <summary>
		/// 현재 적용된 언어
		/// </summary>
		public eSupportLanguage CurrentLanguage {
			get {
				eSupportLanguage resultLanguage = eSupportLanguage.en;

				// On the first read with no saved key, the language is chosen from the service
				// target and system language and saved, so later reads return the saved value even
				// if the system language changes.
				if (!PlayerPrefs.HasKey("CurrentLanguage")) {
					resultLanguage = SetupDefaultLanguage(this.ServiceTarget);

					// SetupDefaultLanguage resolves every target to a concrete language, so this
					// branch runs only if it ever returns max. When it does, currentBuildSettings
					// must be non-null.
					if (resultLanguage == eSupportLanguage.max) {
						resultLanguage = this.currentBuildSettings.defaultLanguage;
					}

					PlayerPrefs.SetInt("CurrentLanguage", (int)resultLanguage);
				}
				else {
					resultLanguage = (eSupportLanguage)PlayerPrefs.GetInt("CurrentLanguage", (int)this.DefaultLanguage);
				}
				return resultLanguage;
			}

			// Writing the key makes every later read take the saved branch.
			set {
				PlayerPrefs.SetInt("CurrentLanguage", (int)value);
			}
		}

		public string DisplayVersionString {
			get {
			string displayVersion = string.Format("v{0}-{1}.{2}.{3}({4})", ApplicationVersion, DisplayServiceTargetName, DisplayServiceModeName, MarketCodeName, this.CurrentLanguage);
			return displayVersion;
			}
		}

		/// <summary>
		/// 서비스 타겟 이름 돌려줌.
		/// </summary>
		/// <value>The display service target name.</value>
		public string DisplayServiceTargetName {
			get {
				// Reads the ServiceTarget property, so an Invalid field may be filled from build
				// settings before the switch.
				switch (this.ServiceTarget) {
					case eServiceTarget.Global:
						return "global";
					case eServiceTarget.Korea:
						return "korea";
					case eServiceTarget.Thailand:
						return "thailand";
					case eServiceTarget.China_Licensed:
						{
							return "china-licensed";
						}
					case eServiceTarget.China_NoLicensed:
						{
							return "china-no_licensed";
						}
					default:
						return "unknown";
				}
			}
		}

		/// <summary>
		/// 마켓 코드 이름 돌려줌.
		/// </summary>
		/// <value>The market code name.</value>
		public string MarketCodeName {
			get {
				// ChinaMarket_MJ shares the "G" code with GooglePlayStore; Invalid and
				// ReplayClient fall to "N".
				switch (this.MarketKind) {
					case eMarketKind.Appstore:
						return "A";

					case eMarketKind.GooglePlayStore:
						return "G";

					case eMarketKind.FacebookGameRoom:
						return "F";

					case eMarketKind.OneStore:
						return "O";

					case eMarketKind.ChinaMarket_MJ:
						return "G";

					default:
						return "N";
				}
			}
		}

		/// <summary>
		/// 서비스 모드 이름 돌려줌.
		/// </summary>
		/// <value>The display service mode name.</value>
		public string DisplayServiceModeName {
			get {
				// Reads the field directly; ServiceMode has no sentinel fallback, so Invalid gives
				// "Unknown".
				switch (this.ServiceMode) {
					case eServiceMode.Development:
						return "Dev";
					case eServiceMode.Release:
						return "Release";
					case eServiceMode.QualityAssurance:
						return "QA";
					case eServiceMode.Live:
						return "Live";
					case eServiceMode.LocalTest:
						return "LocalTest";
					default:
						return "Unknown";
				}
			}
		}

		public bool IsLive
		{
            get
            {
                // Reads the field directly, so it is true only when the mode was explicitly set to
                // Live.
                return (this.serviceMode == eServiceMode.Live) ? true : false;
            }
		}

        public string ServerName { get; set; }

		public bool UseVivoxChatSDK
		{
			get
			{
				bool useSDK = false;
				// Reads the raw field, not the property, so an Invalid target is not filled first
				// and takes the build settings' flag like any non-China target.
				if (serviceTarget != eServiceTarget.China_Licensed && serviceTarget != eServiceTarget.China_NoLicensed) 
				{
					useSDK = currentBuildSettings.useVivoxChatSDK;
				}
				return useSDK;
			}
		}

		private eSupportLanguage SetupDefaultLanguage(eServiceTarget serviceTarget) {
			eSupportLanguage resultLanguage = eSupportLanguage.en;
			// The default case recurses once with Global, so Invalid behaves like Global: a Korean
			// system gives kr and anything else gives en.
			switch (serviceTarget) {
			case eServiceTarget.Global:
				resultLanguage = SetupDefaultLanguageBySystemForGlobalService ();
				break;
			case eServiceTarget.Korea:
				resultLanguage = eSupportLanguage.kr;
				break;
			case eServiceTarget.Thailand:
				resultLanguage = SetupDefaultLanguageBySystemForThailandService();
				break;
			case eServiceTarget.China_Licensed:
			case eServiceTarget.China_NoLicensed:
				resultLanguage = SetupDefaultLanguageBySystemForChinaService ();
				break;
			default:
				resultLanguage = SetupDefaultLanguage (eServiceTarget.Global);
				break;
			}
			return resultLanguage;
		}

		private eSupportLanguage SetupDefaultLanguageBySystemForGlobalService() {
			eSupportLanguage resultLanguage = eSupportLanguage.en;
			switch (UnityEngine.Application.systemLanguage) {
				case SystemLanguage.Korean:
					resultLanguage = eSupportLanguage.kr;
					break;
				default:
					resultLanguage = eSupportLanguage.en;
					break;
			}
			return resultLanguage;
		}

		private eSupportLanguage SetupDefaultLanguageBySystemForThailandService() {
			eSupportLanguage resultLanguage = eSupportLanguage.th;
			// Both branches give th, so Thailand always resolves to th whatever the system
			// language.
			switch (UnityEngine.Application.systemLanguage) {
			case SystemLanguage.Thai:
				resultLanguage = eSupportLanguage.th;
				break;
			default:
				resultLanguage = eSupportLanguage.th;
				break;
			}
			return resultLanguage;
		}

		private eSupportLanguage SetupDefaultLanguageBySystemForChinaService() {
			eSupportLanguage resultLanguage = eSupportLanguage.chs;
			// Every branch gives chs, so both China targets always resolve to chs.
			switch (UnityEngine.Application.systemLanguage) {
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
				resultLanguage = eSupportLanguage.chs;
				break;
			default:
				resultLanguage = eSupportLanguage.chs;
				break;
			}
			return resultLanguage;
		}

		/// <summary>
		/// 현재 서비스 타겟에 적용된 서버 주소.
		/// </summary>
		/// <value>The service connection address.</value>
		public string ConnectionAddress {
			get {
				// Resolution order: the runtime ConnectionInfo for the target and mode, then the
				// buildSettings entry matching target and market, then the built-in defaults.
				// Korea has no default table, so it gives an empty string when the first two tiers
				// miss.
				string address = this.GetConnectionAddress(this.ServiceTarget, this.ServiceMode);
				if (string.IsNullOrEmpty(address)) {
					BuildSettings built = GetBuildSettings(this.ServiceTarget, this.MarketKind);
					if (built != null) {
						address = built.GetConnectionAddress(this.ServiceMode);
					}
				}
				if (string.IsNullOrEmpty(address)) {
					address = ConnectionInfo.GetDefaultAddress(this.ServiceTarget, this.ServiceMode);
				}
				return address;
			}
			set {
				// Writes into the runtime ConnectionInfo for the current target and creates one
				// when it is missing. For an Invalid target SetConnectionInfo does not store the
				// new info, so the address is dropped.
				ConnectionInfo connection = this.GetConnectionInfo(this.ServiceTarget);
				if (connection == null) {
					connection = new ConnectionInfo(this.ServiceTarget);
					this.SetConnectionInfo(connection);
				}
				connection.SetConnectionAddress(this.ServiceMode, value);
			}
		}

		private BuildSettings GetBuildSettings(eServiceTarget serviceTarget, eMarketKind market) {
			BuildSettings result = null;
			foreach (BuildSettings b in buildSettings) {
				if (b == null) {
					continue;
				}
				if (b.serviceTarget == serviceTarget && b.market == market) {
					result = b;
					break;
				}
			}
			return result;
		}

		private string GetConnectionAddress(eServiceTarget serviceTarget, eServiceMode serviceMode) {
			ConnectionInfo info = this.GetConnectionInfo(serviceTarget);
			if (info == null) {
				return string.Empty;
			}
			return info.GetConnectionAddress(serviceMode);
		}

		private ConnectionInfo GetConnectionInfo(eServiceTarget serviceTarget) {
			ConnectionInfo result;
			// An unregistered target gives null instead of throwing.
			return this.connectionInfos.TryGetValue(serviceTarget, out result) ? result : null;
		}

		private void SetConnectionInfo(ConnectionInfo connectionInfo) {
			if (connectionInfo == null) {
				return;
			}
			// Invalid is never used as a key, so lookups for it always miss.
			if (connectionInfo.serviceTarget == eServiceTarget.Invalid) {
				return;
			}
			// An existing entry for the same target is replaced, not merged.
			if (this.connectionInfos.ContainsKey(connectionInfo.serviceTarget)) {
				this.connectionInfos[connectionInfo.serviceTarget] = connectionInfo;
			}
			else {
				this.connectionInfos.Add(connectionInfo.serviceTarget, connectionInfo);
			}
		}

		#endregion

		#region embedded types

		/// <summary>
		/// 마켓 종류.
		/// </summary>
		public enum eMarketKind {
			/// <summary>
			/// These enums are stored as integers in the serialized asset, and eSupportLanguage in
			/// PlayerPrefs, so changing a member's number changes what already-stored values mean.
			/// </summary>
			Invalid = 0,
			Appstore = 1,
			GooglePlayStore = 2,
			FacebookGameRoom = 3,
			OneStore = 100,
			ChinaMarket_MJ = 10000,
			ReplayClient = 900000
		}

		/// <summary>
		/// 플랫폼 목표 종류.
		/// </summary>
		public enum ePlatformTarget {
			All = 0,
			x86 = 1,
			x64 = 2,
			OSX = 3,
			Linux = 4,
			iOS = 5,
			Android = 6
		}

		/// <summary>
		/// 서비스 대상.
		/// </summary>
		public enum eServiceTarget {
			/// <summary>
			/// Invalid is the unset marker that the ServiceTarget getter fills from build settings.
			/// </summary>
			Invalid = 0,
			Global = 1,
			Korea = 2,
			Thailand = 3,
            China_Licensed = 1000,
			China_NoLicensed = 1001,
		}

		/// <summary>
		/// 서비스 모드.
		/// </summary>
		public enum eServiceMode {
			Invalid = 0,
			Development = 1,
			Release = 2,
			/// <summary>
			/// This mode has no case in the default address tables, so it resolves to an empty
			/// default address.
			/// </summary>
			[Obsolete("사용하지 말 것.")]
			QualityAssurance = 3,
			Live = 4,
			LocalTest = 100,
		}

		public enum eSupportLanguage {
			/// <summary>
			/// max is the unset marker used by DefaultLanguage and CurrentLanguage, not a real
			/// language.
			/// </summary>
			Unknown = -1,
			kr = 0,
			en = 1,
			jp = 2,
			cht = 3,
			chs = 4,
			th = 5,
			max = 6
		}

		public enum eGameServerKind : int {
			Test = 0,
			Real = 1,
			Max = 2
		}

		public enum eBuildFormat {
			/// <summary>
			/// The initial value of BuildFormat, meaning no format has been assigned yet.
			/// </summary>
			Invaild = -1,
			Full = 0,
			Minimum = 1
		}

		/// <summary>
		/// 연결 정보.
		/// </summary>
		[Serializable]
		public class ConnectionInfo {
			/// <summary>
			/// 서비스 타겟.
			/// </summary>
			public eServiceTarget serviceTarget;
			
			/// <summary>
			/// 서비스 모드.
			/// </summary>
			public Dictionary<eServiceMode, string> addresses = new Dictionary<eServiceMode, string>();

            /// <summary>
            /// 생성자.
            /// </summary>
            /// <param name="serviceTarget">Service target.</param>
            public ConnectionInfo(eServiceTarget serviceTarget) {
                // Keeps the field's empty dictionary, so SetConnectionAddress can add entries to
                // it.
                this.serviceTarget = serviceTarget;
            }

            /// <summary>
            /// 생성자.
            /// </summary>
            /// <param name="serviceTarget">Service target.</param>
            /// <param name="addresses">Addresses.</param>
            public ConnectionInfo(eServiceTarget serviceTarget, Dictionary<eServiceMode, string> addresses) {
                // The given dictionary is stored as passed. A null one makes GetConnectionAddress
                // return empty and SetConnectionAddress do nothing.
                this.serviceTarget = serviceTarget;
                this.addresses = addresses;
            }
			
			/// <summary>
			/// 주어진 서비스 타겟과 모드에 따른 서버 주소 돌려줌.
			/// </summary>
			/// <param name="serviceTarget">Service target.</param>
			/// <param name="serviceMode">Service mode.</param>
			public static string GetDefaultAddress(eServiceTarget serviceTarget, eServiceMode serviceMode) {
				// Korea and Invalid have no case, so they get an empty string.
				switch (serviceTarget) {
					case eServiceTarget.Global:
						return GetDefaultAddressGlobal(serviceMode);
					case eServiceTarget.Thailand:
						return GetDefaultAddressThailand(serviceMode);
					case eServiceTarget.China_Licensed:
						return GetDefaultAddressChinaLicensed(serviceMode);
					case eServiceTarget.China_NoLicensed:
						return GetDefaultAddressChinaNoLicensed(serviceMode);
					default:
						return string.Empty;
				}
			}
			
			/// <summary>
			/// 주어진 서비스 모드에 따른 서버 주소 돌려줌.
			/// </summary>
			/// <param name="serviceMode">Service mode.</param>
			public string GetConnectionAddress(eServiceMode serviceMode) {
				// A null or empty table and a missing mode all give an empty string, which
				// ConnectionAddress treats as "try the next tier".
				if (this.addresses == null || this.addresses.Count <= 0) {
					return string.Empty;
				}
				string result;
				return this.addresses.TryGetValue(serviceMode, out result) ? result : string.Empty;
			}
			
			/// <summary>
			/// 주어진 서비스 모드와 주소 설정.
			/// </summary>
			/// <param name="serviceMode">Service mode.</param>
			/// <param name="address">Address.</param>
			public void SetConnectionAddress(eServiceMode serviceMode, string address) {
				if (this.addresses == null) {
					return;
				}
				// The add-or-replace keeps one address per mode.
				if (this.addresses.ContainsKey(serviceMode)) {	// 이미 존재하는 서비스 모드면,
					this.addresses[serviceMode] = address;		// 해당 서비스 모드의 서버 주소를 변경.
				}
				else {											// 존재하지 않는 서비스 모드면, 새로 추가.
					this.addresses.Add(serviceMode, address);
				}
			}
			
			private static string GetDefaultAddressGlobal(eServiceMode serviceMode) {
				// Development and LocalTest share the same test host; Invalid and QualityAssurance
				// give an empty string.
				switch (serviceMode) {
					case eServiceMode.Development:		return "http://test-api.game-global.example";
					case eServiceMode.Release:			return "http://release-api.game-global.example";
					case eServiceMode.Live:				return "http://api.game-global.example";
					case eServiceMode.LocalTest:		return "http://test-api.game-global.example";
					default:							return string.Empty;
				}
			}
			
			private static string GetDefaultAddressThailand(eServiceMode serviceMode) {
				// Development and LocalTest share a host here too, and only Live uses https.
				switch (serviceMode) {
					case eServiceMode.Development:		return "http://th-test-api-kr.game-kr.example";
					case eServiceMode.Release:			return "http://th-release-api.game-kr.example";
					case eServiceMode.Live:				return "https://api.game-app.example";
					case eServiceMode.LocalTest:		return "http://th-test-api-kr.game-kr.example";
					default:							return string.Empty;
				}
			}
			
			private static string GetDefaultAddressChinaLicensed(eServiceMode serviceMode) {
				// Development, Release and Live all return the same host; only LocalTest differs.
				switch (serviceMode) {
					case eServiceMode.Development:		return "http://cn-bs-api.partner-cn.example";
					case eServiceMode.Release:			return "http://cn-bs-api.partner-cn.example";
					case eServiceMode.Live:				return "http://cn-bs-api.partner-cn.example";
					case eServiceMode.LocalTest:		return "http://cn-test-api.game-kr.example";
					default:							return string.Empty;
				}
			}

			private static string GetDefaultAddressChinaNoLicensed(eServiceMode serviceMode) {
				// Each mode has its own host, with LocalTest pointing to the same host as the
				// licensed table's LocalTest.
				switch (serviceMode) {
					case eServiceMode.Development:		return "http://cn-test-api.partner-cn.example";
					case eServiceMode.Release:			return "http://cn-release-api.partner-cn.example";
					case eServiceMode.Live:				return "http://cn-live-api.partner-cn.example";
					case eServiceMode.LocalTest:		return "http://cn-test-api.game-kr.example";
					default:							return string.Empty;
				}
			}
		}
		#endregion Declarations
	}
}
