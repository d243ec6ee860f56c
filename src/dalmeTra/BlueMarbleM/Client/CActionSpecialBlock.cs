/*
 * Queues a single CTaskAngelOrDevil. GenerateTasks passes it Params[0] and Params[1], which that
 * task reads as a change flag and the land data.
 */
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
	public sealed class CActionSpecialBlock : CPlayerAction
	{
		public CActionSpecialBlock()
			: base()
		{
			// Command의 Index를 멤버변수 ActionObject로부터 가져오지 않고 생성자에서 바로 대입함.(디버깅을 위해)
			this.Command = H_SERVERPACKET.GA_LANDCHANGE_S2AC;
			Init(ActionQueueType.Immediate, ActorType.PlayerActive, ActorType.None, null);
        }

        public override void Enter()
        {
            base.Enter();
		}

		protected override void GenerateTasks()
		{
			this.Tasks = new List<CTask>();
			
			CTaskAngelOrDevil ad_func	= CTask.Create<CTaskAngelOrDevil>(null, new object[] { Params[0], Params[1] });
			this.Tasks.Add(ad_func);
		}

	}
}
