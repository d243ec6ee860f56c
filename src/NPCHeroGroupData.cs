/*
 * Holds NPC hero group rows and returns every row that belongs to a group.
 */
using UnityEngine;
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;

[ResourceData("NPCHeroGroup")]
public class NPCHeroGroupData : BaseResourceData<List<CNPCHeroGroup>>
{
	/// <summary>
	/// .ctor
	/// </summary>
	public NPCHeroGroupData(string name) : base(name, typeof(NPCHeroGroupData)) { }

	public List<CNPCHeroGroup> FindFromGroupId(int groupId)
	{
		// FindAll builds a new list, which is empty when the group id has no rows.
		return Value.FindAll(item => item.GroupID == groupId);
	}
}
