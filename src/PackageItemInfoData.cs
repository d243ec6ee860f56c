/*
 * Wraps the PackageItem table with the same row type and PakageItemIdx lookup as the GachaPackage
 * wrapper, returning every match.
 */
using System.Collections.Generic;


[ResourceData("PackageItem")]
    public class PackageItemInfoData : BaseResourceData<List<CGachaPakageInfo>>
{
        public PackageItemInfoData(string name) : base(name, typeof(PackageItemInfoData))
    {
    }

    public List<CGachaPakageInfo> FindFromItemIndex(int itemIndex)
    {
        return this.Value.FindAll(item => item.PakageItemIdx == itemIndex);
    }
}
