/*
 * Holds building resource name rows and picks one by building style, block type and build level.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("BlockData/BuildingResName")]
public class ResourceBuildInfoData : BaseResourceData<List<CResBuildInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceBuildInfoData(string name) : base(name, typeof(ResourceBuildInfoData)) { }

	public CResBuildInfo FindFromMatch(int style, int blockType, int level)
	{
		// All three values must match, and the first such row wins.
		return Value.Find(item => item.BuildingStyle == style
			&& item.BlockTypeValue == blockType
			&& item.BuildLevel == level);
	}
}
