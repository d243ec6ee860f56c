/*
 * Pays a salary to the active player after a short effect delay. Update counts down half a second,
 * then adds Params[0] as money and shows the support-money effect on the owning block, finishing
 * in that same frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityHelper;

using ArrayList	= System.Collections.Generic.List<object>;
using Hashtable	= System.Collections.Generic.Dictionary<string, object>;

namespace dalmeTra.BlueMarbleM.Client
{
	public class CActionGetSalary : CActionBase
	{
		private float m_RemainTime = 0.5f;

		public CActionGetSalary()
			: base()
		{
			Init(ActionQueueType.Immediate, ActorType.BlockActivePlayerOn, ActorType.PlayerActive, null);
        }

        public override void Enter()
        {
        }

        public override bool Update(float deltaTime)
        {
            // With no player target the action ends at once and pays nothing.
            CPlayer activePlayerObj = TargetObj as CPlayer;
            if (activePlayerObj == null)
            {
                return true;
            }

            // 이팩트 딜레이 처리
            m_RemainTime -= deltaTime;
            if (m_RemainTime <= 0)
            {
                // 1. 급여를 지급한다.
                CBlock block = Owner as CBlock;
                long salary = 0;
                if (block != null)
                {
                    // Params[0] must hold a boxed long, since unboxing a boxed int to long throws.
                    salary = (long)Params[0];

                    // The AppMGR flag cancels exactly one salary and is cleared here, so the next
                    // salary pays normally.
                    if (SingletonGO<AppMGR>.Instance.nNoSalary == true)
                    {
                        SingletonGO<AppMGR>.Instance.nNoSalary = false;
                        salary = 0;
                    }
                }

                // Nothing is added or shown when the owner isn't a block or the amount is zero.
                if (Owner != null && salary > 0)
                {
                    activePlayerObj.AddMoney(salary, true);
                    block.ShowNoticeFx("Fx_18_Support_money", true, true, 5f);
                }
                return true;
            }
            return false;
        }
	}
}
