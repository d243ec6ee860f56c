using System.Text;

namespace UnityHelper.AssetBundles
{
	/// <summary>
	/// AssetBundle 다운로드 정보 구조체입니다.
	/// </summary>
	public struct AssetBundleDownload
	{
		/// <summary>
		/// 다운로드할 에셋 번들 원격지 URL.
		/// </summary>
		public string RemoteURL;

		/// <summary>
		/// 다운로드된 에셋 번들 로컬 URL.
		/// </summary>
		public string LocalURL;

		/// <summary>
		/// 에셋 번들 서브 디렉토리 경로.
		/// </summary>
		public string SubDirectoryPath;

		/// <summary>
		/// 에셋 번들 파일 이름.
		/// </summary>
		public string BundleName;

		/// <summary>
		/// 에셋 번들 이름.
		/// </summary>
		public string Name;

		/// <summary>
		/// 에셋 번들 버전.
		/// </summary>
		public int Version;

		/// <summary>
		/// 에셋 번들 압축 여부.
		/// </summary>
		public bool IsCompress;

		/// <summary>
		/// 에셋 번들 파일 크기.
		/// </summary>
		public long Size;

		/// <summary>
		/// 에셋 번들 파일 압축 전 크기.
		/// </summary>
		public long OriginSize;

		/// <summary>
		/// Formats every field as a brace-wrapped block for logging. A null string field prints as
		/// an empty value, because string concatenation treats null as empty.
		/// </summary>
		public override string ToString()
		{
			// The header ends with "\n", while AppendLine adds Environment.NewLine, so on Windows
			// the first line ending differs from the rest.
			StringBuilder builder = new StringBuilder("AssetBundleDownload\n");

			builder.AppendLine("{");
			builder.AppendLine("    RemoteURL : " + RemoteURL);
			builder.AppendLine("    LocalURL : " + LocalURL);
			builder.AppendLine("    SubDirectoryPath : " + SubDirectoryPath);
			builder.AppendLine("    BundleName : " + BundleName);
			builder.AppendLine("    Name : " + Name);
			builder.AppendLine("    Version : " + Version);
			builder.AppendLine("    IsCompress : " + IsCompress);
			builder.AppendLine("    Size : " + Size);
			builder.AppendLine("    OriginSize : " + OriginSize);
			builder.AppendLine("}");

			return builder.ToString();
		}
	}
}
