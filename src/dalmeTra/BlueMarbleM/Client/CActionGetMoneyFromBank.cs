/*
 * Gives the target player money from the bank when the action enters. The amount is scaled by an
 * optional skill type before RequestToMakeBondOfWhichDeptorIsBank is called on AppMGR.
 */
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
	/// <summary>
	/// 은행에서 돈 가져오기(누적 융자)
	/// Params[0] : Money To Get
	/// </summary>
	public sealed class CActionGetMoneyFromBank : CActionBase
	{
		public CActionGetMoneyFromBank()
			: base()
		{
			Init(ActionQueueType.ByOrder, ActorType.Game, ActorType.PlayerActive, null);
		}

		public override void Enter()
		{
			base.Enter();

			CPlayer targetPlayer = TargetObj as CPlayer;
			if (targetPlayer == null)
			{
				return;
			}

			if (Params == null || Params.Length < 1)
			{
				return;
			}

			// [AOS] 특수도장 사용
			long target_money = (long)Params[0];
			int iSpecialSkillType = 0;
			long moneyToGet = target_money;
			if (Params.Length > 1)
				iSpecialSkillType = (int)Params[1];
			// Type 1 multiplies Params[0] by the player's land count, so 500 with 4 lands gives
			// 2000. Type 2 takes Params[0] percent of current money, so 10 of 30000 gives 3000.
			// Other types keep Params[0].
			if (iSpecialSkillType == 1)
			{
				// 랜드 한땅 계산
				moneyToGet = target_money * SingletonGO<LandMGR>.Instance.GetLandsByPlayer(targetPlayer).Count;
			}
			else if (iSpecialSkillType == 2)
			{
				// 자산의 x%
				moneyToGet = (targetPlayer.CurrentMoney * target_money / 100);
			}

			SingletonGO<AppMGR>.Instance.RequestToMakeBondOfWhichDeptorIsBank(targetPlayer, moneyToGet, true);
		}
	}
}
