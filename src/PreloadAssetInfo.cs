/// <summary>
/// One asset that a match loads ahead into a pool (AppMGR's preload): the pool's key, where the
/// prefab is (asset bundle and asset name) and how many instances to make.
/// </summary>
public sealed class PreloadAssetInfo
{
    public string Key { get; private set; }
    public string AssetBundleName { get; private set; }
    public string AssetName { get; private set; }
    public int Count { get; private set; }

    public static PreloadAssetInfo Create(string key, string assetBundleName, string assetName, int count)
    {
        return new PreloadAssetInfo { Key = key, AssetBundleName = assetBundleName, AssetName = assetName, Count = count };
    }
}
