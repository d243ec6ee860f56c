/*
 * Opens the takeover popup for a block. Enter reads the block, target player, maximum level and
 * cost from Params and spawns GameUI_TakeOver. Update finishes once the popup reports isDone.
 */
using UnityEngine;

using UnityHelper;


namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class CActionTakeOver : CActionBase
    {
		private GameUI_TakeOver uiTakeOver = null;
		
        public CActionTakeOver()
            : base()
        {
            Init(ActionQueueType.ByOrder, ActorType.Game, ActorType.PlayerActive, null);
        }

        public override void Enter()
        {
            base.Enter();

			CBlock block = null;
			CPlayer targetPlayer = null;
			int blockMaxLv = 0;
			int takeoverCost = 0;
			// Params needs four entries in this order, with the last two as boxed ints. A missing
			// block or player leaves no popup, so Update ends at once.
			if (Params != null)
			{
				block = Params[0] as CBlock;
				targetPlayer = Params[1] as CPlayer;
				blockMaxLv = (int)Params[2];
				takeoverCost = (int)Params[3];
			}
			
            if (block == null || targetPlayer == null)
            {
                return;
            }
            
            uiTakeOver = (GameUI_TakeOver)InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, ("GameUI_TakeOver"), true);
            uiTakeOver.Init(block, targetPlayer, blockMaxLv, takeoverCost);
        }

        public override bool Update(float deltaTime)
        {
            if (uiTakeOver == null || uiTakeOver.isDone)
            {
                return true;
            }

            return false;
        }
    }
}
