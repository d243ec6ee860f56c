// Stands in for the Unity engine (UnityEngine.Application, RuntimePlatform, SystemLanguage,
// NetworkReachability, SystemInfo): a desktop player of this game (not the editor, not Android or iOS) whose
// data folders lie under Player.DataFolder, which the host can set, and whose StreamingAssets (read-only, the
// build's own files) lie beside the program: the project's src/StreamingAssets. The game builds asset bundles
// for the Windows player ("Facebook") and the OSX player only, so the platform is OSXPlayer on macOS and
// WindowsPlayer on Windows and on Linux (a Linux player would have no bundles to load).
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
	}

	public enum SystemLanguage
	{
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7,
		Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15,
		Greek = 16, Hebrew = 17, Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22,
		Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
		Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
		Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42,
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform
		{
			get
			{
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.WindowsPlayer;
			}
		}

		static string Folder(params string[] parts) { return Path.Combine(Player.DataFolder, Path.Combine(parts)).Replace('\\', '/'); }
		static string Made(string path) { Directory.CreateDirectory(path); return path; }
		public static string dataPath { get { return Folder("Data"); } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets").Replace('\\', '/'); } }
		public static string persistentDataPath { get { return Made(Folder("persistent")); } }
		public static string temporaryCachePath { get { return Made(Folder("cache")); } }

		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get { return Player.InternetReachability; } }

		// The language of the process's culture (CultureInfo.CurrentUICulture), as a player takes the system's.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				switch (c.TwoLetterISOLanguageName)
				{
					case "af": return SystemLanguage.Afrikaans; case "ar": return SystemLanguage.Arabic; case "eu": return SystemLanguage.Basque;
					case "be": return SystemLanguage.Belarusian; case "bg": return SystemLanguage.Bulgarian; case "ca": return SystemLanguage.Catalan;
					case "cs": return SystemLanguage.Czech; case "da": return SystemLanguage.Danish; case "nl": return SystemLanguage.Dutch;
					case "en": return SystemLanguage.English; case "et": return SystemLanguage.Estonian; case "fo": return SystemLanguage.Faroese;
					case "fi": return SystemLanguage.Finnish; case "fr": return SystemLanguage.French; case "de": return SystemLanguage.German;
					case "el": return SystemLanguage.Greek; case "he": return SystemLanguage.Hebrew; case "hu": return SystemLanguage.Hungarian;
					case "is": return SystemLanguage.Icelandic; case "id": return SystemLanguage.Indonesian; case "it": return SystemLanguage.Italian;
					case "ja": return SystemLanguage.Japanese; case "ko": return SystemLanguage.Korean; case "lv": return SystemLanguage.Latvian;
					case "lt": return SystemLanguage.Lithuanian; case "nb": case "nn": case "no": return SystemLanguage.Norwegian;
					case "pl": return SystemLanguage.Polish; case "pt": return SystemLanguage.Portuguese; case "ro": return SystemLanguage.Romanian;
					case "ru": return SystemLanguage.Russian; case "hr": case "sr": case "bs": return SystemLanguage.SerboCroatian;
					case "sk": return SystemLanguage.Slovak; case "sl": return SystemLanguage.Slovenian; case "es": return SystemLanguage.Spanish;
					case "sv": return SystemLanguage.Swedish; case "th": return SystemLanguage.Thai; case "tr": return SystemLanguage.Turkish;
					case "uk": return SystemLanguage.Ukrainian; case "vi": return SystemLanguage.Vietnamese;
					case "zh":
						string n = c.Name;
						return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		// A desktop player hands the address to the system browser; this one only logs it.
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		// Sends OnApplicationQuit to the behaviours and sets Player.QuitRequested; the host ends the program.
		public static void Quit() { Player.Quit(); }
	}

	public static class SystemInfo
	{
		// Stable for this machine and user, as Unity's desktop identifier is for the machine.
		public static string deviceUniqueIdentifier
		{
			get
			{
				using (SHA1 sha = SHA1.Create())
				{
					byte[] h = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					StringBuilder sb = new StringBuilder();
					foreach (byte b in h) sb.Append(b.ToString("x2"));
					return sb.ToString();
				}
			}
		}
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
		// Nothing is drawn: Unity's name for a player without graphics.
		public static string graphicsDeviceName { get { return "Null Device"; } }
	}
}
