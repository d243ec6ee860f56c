using UnityEngine;

/// <summary>
/// 마블하우스 턴 카운트 토스트
/// </summary>
public class UI_TurnCountToast : MonoBehaviour
{
	public UISprite turnNum;
	
	/// <summary>
	/// 초기화
	/// </summary>
	/// <param name="leftTurn"></param>
	public void Init(int leftTurn)
	{
		// A value of 0 leaves the sprite unchanged.
		if (leftTurn == 0)	// 구매만하고 한번도 거주하지 않았을 경우
			return;

		// The sprite name is built from the number, for example 2 gives "img_turn_num_2", so a
		// matching sprite must exist in the atlas.
		string spriteName = "img_turn_num_" + leftTurn;
		turnNum.spriteName = spriteName;
	}
}
