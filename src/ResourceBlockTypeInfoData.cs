/*
 * Holds block type rows and finds one by Type, logging when the type is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ResourceData("BlockData/RES_BlockType")]
public class ResourceBlockTypeInfoData : BaseResourceData<List<CResBlockTypeInfo>>
{
    /// <summary>
    /// .ctor
    /// </summary>
    public ResourceBlockTypeInfoData(string name) : base(name, typeof(ResourceBlockTypeInfoData)) { }

	public CResBlockTypeInfo FindFromType(int type)
	{
		// A null or empty list returns null silently; only a failed search on a filled list logs
		// an error.
		if (null == Value)
		{
			return null;
		}
		else if (Value.Count <= 0)
		{
			return null;
		}

		CResBlockTypeInfo find = Value.FirstOrDefault(item => item.Type == type);
		if (null == find)
		{
			Debug.LogError(string.Format("ResourceBlockTypeInfoData.FindFromType() : Failed to find data. [type] = {0}", type));
		}

		return find;
	}
}
