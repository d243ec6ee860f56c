using UnityEngine;
using System.Collections.Generic;

[ResourceData("CharGrowupInfo")]
public class CharGrowupInfoData : BaseResourceData<List<CCharGrowupInfo>>
{
	/// <summary> 
	/// .ctor
	/// </summary>
	public CharGrowupInfoData(string name) : base(name, typeof(CharGrowupInfoData)) { }

	/// <summary>
	/// 등급을 바탕으로 특정 데이터를 찾음
	/// </summary>
	public CCharGrowupInfo FindFromGrade(int grade)
	{
		// Returns the first growth row for the grade, or null when the grade is missing.
		return Value.Find(item => item.Grade == grade);
	}
}
