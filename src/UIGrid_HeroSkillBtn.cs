using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 히어로 스킬 UIGrid
/// </summary>
public sealed class UIGrid_HeroSkillBtn : UIGrid
{
	protected override void ResetPosition(List<Transform> list)
	{
		// The list is reversed in place before layout, so the children are laid out in reverse
		// order.
		list.Reverse();
		base.ResetPosition(list);
	}
}
