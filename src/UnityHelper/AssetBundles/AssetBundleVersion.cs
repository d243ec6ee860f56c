/*
 * Serializable records that describe downloadable asset bundles. AssetBundleVersion holds one
 * bundle's relative name, source URL, subdirectory, version number, sizes, compression flag and
 * CRC. AssetBundleVersionList wraps a list of them with its own version and a Count field. Count
 * is a plain field that is set separately from List.
 */
using System;
using System.Collections.Generic;

namespace UnityHelper.AssetBundles
{
	[System.Serializable]
	public class AssetBundleVersion
	{
		/// <summary>
		/// aaa/bbb/ccc.assetbundle
		/// </summary>
		public string Name = string.Empty;
		/// <summary>
		/// http://localhost:8080/
		/// </summary>
		public string Url = string.Empty;
		/// <summary>
		/// aaa/bbb/
		/// </summary>
		public string SubDirectoryPath = string.Empty;

		public int Version;
		public long Size;
		/// <summary>
		/// Size and OriginSize are separate fields so a compressed bundle can carry both its stored
		/// size and its original size.
		/// </summary>
		public long OriginSize;
		public bool IsCompress;
		/// <summary>
		/// Stays 0 when the constructor's crc argument is omitted.
		/// </summary>
		public long CRC;

		/// <summary>
		/// Leaves the string fields empty and the numeric fields zero, for filling field by field.
		/// </summary>
		public AssetBundleVersion(){}
		public AssetBundleVersion(int version, string name, string url, string subDirectoryPath, long size, long originSize, bool isCompress, long crc = 0)
		{
			this.Version = version;
			this.Name = name;
			this.Url = url;
			this.SubDirectoryPath = subDirectoryPath;
			this.Size = size;
			this.OriginSize = originSize;
			this.IsCompress = isCompress;
			this.CRC = crc;
		}
	}

	[System.Serializable]
	public class AssetBundleVersionList
	{
		/// <summary>
		/// Starts at 1 when nothing sets it.
		/// </summary>
		public int Version = 1;
		public int Count;
		public List<AssetBundleVersion> List = new List<AssetBundleVersion>();
	}
}
