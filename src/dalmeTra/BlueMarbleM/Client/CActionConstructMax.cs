/*
 * On Enter, asks each block that LandMGR returns for the target player to build up to its maximum
 * level through RequestToBuy. Nothing happens if the target is not a CPlayer or the list is null
 * or empty. Update is not overridden, so the base reports done on its first call.
 */
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
	/// <summary>
	/// 건설레벨 최대
	/// </summary>
	public sealed class CActionConstructMax : CActionBase
	{
		public CActionConstructMax()
		{
			Init( dalmeTra.BlueMarbleM.Client.ActionQueueType.ByOrder, dalmeTra.BlueMarbleM.Client.ActorType.Game, dalmeTra.BlueMarbleM.Client.ActorType.PlayerActive, null );
		}

		public override void Enter()
		{
			base.Enter();

			CPlayer player = TargetObj as CPlayer;
			if ( player == null ) return;

			List<CBlock> blockList = LandMGR.Instance.GetLandsByPlayer( player );
			if ( blockList != null && blockList.Count > 0 )
			{
				foreach ( var block in blockList )
				{
                    block.RequestToBuy( player, 0, block.MaxBuildLevel, true );
				}
			}
		}
	}
}
