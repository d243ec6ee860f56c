/*
 * Static helpers for asset paths, platform names, JSON formatting and NGUI color tags. The path
 * helpers join parts with forward slashes, and FileRootPathPrefix supplies the file URI prefix for
 * the running platform.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace UnityHelper
{
	public static class Utility
	{
		#region Enums & Constant / Readonly Memeber Variables

		public const string AssetBundlesPath 		= "AssetBundles";
		public const string GameDataScriptsPath 	= "Resource";
		public const string AssetBundlesOutputPath 	= "AssetBundlesOutput";
		public const string AssetBundlesLatestPath 	= "Latest";
		public const string AssetBundlesRepositoryPath 	= "Repository";
		public const string AssetBundlesDownloadPath = "Download";

		#endregion

		#region Public Static Functions
		public static bool ExistAsset(string directoryPath, string assetName)
		{
			string filePath = CombinePath(directoryPath, assetName);

			return File.Exists(filePath);
		}

		public static string FileRootPathPrefix
		{
			get
			{
				if(Application.platform == RuntimePlatform.WindowsEditor || 
					Application.platform == RuntimePlatform.WindowsPlayer || 
					Application.platform == RuntimePlatform.WSAPlayerX64 ||
					Application.platform == RuntimePlatform.WSAPlayerX86 ||
					Application.platform == RuntimePlatform.WSAPlayerARM)
				{
					return "file:///";
				}
				
				return "file://"; //OtherWise
			}
		}

		/// <summary>
		/// Example: CombinePath("a\\b", "c") gives "a/b/c"; backslashes in either part become
		/// forward slashes.
		/// </summary>
		public static string CombinePath(string rootPath, string subPath)
		{
			string combinePath = string.Format("{0}/{1}", rootPath, subPath);
			combinePath = combinePath.Replace("\\", "/");

			return combinePath;
		}

		/// <summary>
		/// Nothing is inserted between title and extension, so the extension carries its own dot:
		/// ("dir", "data", ".json") gives "dir/data.json". Backslashes are left unchanged here.
		/// </summary>
		public static string MakeFilePath(string directory, string fileTitle, string extension)
		{
			return string.Format("{0}/{1}{2}", directory, fileTitle, extension);
		}

		public static string ActivePlatformName
		{
			get
			{
				string activePlatform = GetPlatformForAssetBundles(Application.platform);

				return activePlatform;
			}
		}

		/// <summary>
		/// Platforms not listed, editors included, return null.
		/// </summary>
		private static string GetPlatformForAssetBundles(RuntimePlatform platform)
		{
			switch (platform)
			{
				case RuntimePlatform.Android:
					return "Android";
				case RuntimePlatform.IPhonePlayer:
					return "iOS";
				case RuntimePlatform.WindowsPlayer:
					return "Facebook";
				case RuntimePlatform.OSXPlayer:
					return "OSX";
				default:
					return null;
			}
		}

		/// <summary>
		/// Null or empty input returns string.Empty; otherwise the reader's tokens are rewritten
		/// with four-space indentation.
		/// </summary>
		public static string ConvertJsonPrettify(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return string.Empty;
			}

			string result = json;

			using (StringReader sr = new StringReader(json))
			using (StringWriter sw = new StringWriter())
			{
				JsonTextReader reader = new JsonTextReader(sr);
				JsonTextWriter writer = new JsonTextWriter(sw);
				writer.Formatting = Formatting.Indented;
				writer.IndentChar = ' ';
				writer.Indentation = 4;
				writer.WriteToken(reader);

				result = sw.ToString();
			}

			return result;
		}

        /// <summary>
        /// NGUI Lable의 텍스트에 적용시킬 색상값으로 변환
        /// 변환된 색상값은 NGUI Lable의 텍스트 컴포넌트의 BBCode를 활성화 시 적용된다.
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string ToNguiLabelColorCode(this Color32 color)
        {
            // Example: Color32(255, 128, 0, 255) gives "[FF8000FF]", each byte as two uppercase
            // hex digits in RGBA order.
            return string.Format("[{0:X2}{1:X2}{2:X2}{3:X2}]", color.r, color.g, color.b, color.a);
        }

		#endregion
	}
}
