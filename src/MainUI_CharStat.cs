using UnityEngine;
using UnityEngine.UI;

// skill배열에서, 0번이 1, 1번이 2번 능력
// skillRate배열에서, 0번이 1, 1번이 2번 능력의 수치가 지정되어있음

public class MainUI_CharStat : MonoBehaviour
{
	public UILabel Dice_Control;  // 주사위 제어
	public UILabel Double_Control; // 더블로 제어
	public UILabel BuildCost_DC; // 건축비할인
	public UILabel TollCost_Off; // 통행료할인
	public UILabel IslandToll_DC; // 섬 t/p할인
	public UILabel StartMoney_Up; // 출발지을 넘을 때 돈 증가
	public UILabel TakeOver_DC; // 인수비 할인
	public UILabel IslandEscape_Up; // 섬 탈출 확률 상승

	public UILabel Skill1Text;
	public UILabel Skill2Text;

	public GameObject m_Target;
	private Camera _uiCam;

	private int[] tempSkill;

	/// <summary>
	/// At most two skills are supported, because skill longer than 2 overflows tempSkill. An
	/// unmapped id leaves 0 in its slot. skillRate needs at least two values.
	/// </summary>
	public void Init(GameObject _target, int[] stat, int[] skill, int[] skillRate, float x, float y)
	{
		if (_target != null)
			m_Target = _target;
		tempSkill = new int[2];
		for (int i =0; i<skill.Length; i++)
		{
			switch (skill[i])
			{
				case (int)eCardArc.Skill_DotaDefend:	// 도타들어옴
					tempSkill[i] = (int)eAllyAbility.Skill_DotaDefend;
					break;
				case (int)eCardArc.Skill_FreeShop:		// 통행료 면제
					tempSkill[i] = (int)eAllyAbility.Skill_FreeShop;
					break;
				case (int)eCardArc.Skill_ControlDice:	// 자유 주사위
					tempSkill[i] = (int)eAllyAbility.Skill_ControlDice;
					break;
				case (int)eCardArc.Skill_IncreseCash:	// 보너스 현금
					tempSkill[i] = (int)eAllyAbility.Skill_IncreseCash;
					break;
				case (int)eCardArc.Skill_DoubleDice:	// 더블 주사위
					tempSkill[i] = (int)eAllyAbility.Skill_DoubleDice;
					break;
				case (int)eCardArc.Skill_landPrice:		// 건축비 할인
					tempSkill[i] = (int)eAllyAbility.Skill_landPrice;
					break;
				case (int)eCardArc.Skill_InvadePrice:	// 점령비 할인
					tempSkill[i] = (int)eAllyAbility.Skill_InvadePrice;
					break;
				case (int)eCardArc.Skill_IslandDown:	// 섬탈출 주사위
					tempSkill[i] = (int)eAllyAbility.Skill_IslandDown;
					break;
				case (int)eCardArc.Skill_AirDice:		// 에어 주사위
					tempSkill[i] = (int)eAllyAbility.Skill_AirDice;
					break;
			}
		}
		
		// The ability text is a format string filled with the rate of the same index.
		Skill1Text.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(tempSkill[0]), skillRate[0]);
		Skill2Text.text = string.Format(SingletonGO<StrMGR>.Instance.GetString(tempSkill[1]), skillRate[1]);

		// 부모를 인형으로 바꾸고, 스케일을 조절한 후 초기화
		gameObject.transform.parent = m_Target.transform;
		gameObject.transform.localScale = Vector3.one;
		// The offset is added to the target's world position, but the result is assigned as a
		// local position.
		transform.localPosition = new Vector3(m_Target.transform.position.x+x, m_Target.transform.position.y+y, 0);
	}
}
