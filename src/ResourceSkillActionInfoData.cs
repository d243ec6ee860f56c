using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lookup table for skill action rows loaded from the RES_SkillAction sheet. Returns null when no
/// row has the given index.
/// </summary>
[ResourceData("RES_SkillAction")]
public class ResourceSkillActionInfoData : BaseResourceData<List<CResSkillActionInfo>> {

	/// <summary>
	/// .ctor
	/// </summary>
	public ResourceSkillActionInfoData(string name) : base(name, typeof(ResourceSkillActionInfoData)) { }

	/// <summary>
	/// 해당 인덱스를 바탕으로 찾기
	/// </summary>
	public CResSkillActionInfo FindFromIndex(int index) {
		return Value.Find(item => item.Idx == index);
	}
}
