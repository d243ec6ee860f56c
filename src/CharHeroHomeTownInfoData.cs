using UnityEngine;
using System.Collections.Generic;

[ResourceData("CharHeroHometown")]
public class CharHeroHomeTownInfoData : BaseResourceData<List<CCharHeroHomeTownInfo>>
{
	/// <summary>
	/// 캐릭터 리소스의 번호에 따른 거래소 캐릭터
	/// 정보를 반환합니다. 없으면 null을 반환합니다.
	/// </summary>
	public CCharHeroHomeTownInfo FindFromCharacterResourceIndex(int charResourceIndex)
	{
		// Returns the first row whose charResIdx matches, or null when there is none.
		return Value.Find(item => item.charResIdx == charResourceIndex);
	}

	/// <summary>
	/// .ctor
	/// </summary>
	public CharHeroHomeTownInfoData(string name) : base(name, typeof(CharHeroHomeTownInfoData)) { }
}
