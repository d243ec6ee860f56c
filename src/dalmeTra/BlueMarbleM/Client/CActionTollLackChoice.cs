/*
 * Opens GameUI_TollLackChoice with values read from Params, plus the owner as source player and
 * TargetObj as target player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client
{
	public sealed class CActionTollLackChoice : CActionBase
	{
		public CActionTollLackChoice()
			: base()
		{
			Init(ActionQueueType.Immediate, ActorType.PlayerActive, ActorType.PlayerActive, null);
		}

		public override void Enter()
		{
			CPlayer srcPlayer = Owner as CPlayer;
			CPlayer targetPlayer = TargetObj as CPlayer;
			int lackTollReason = 0;
			List<CBlock> block_tollList = new List<CBlock>();
			int lackState = 0;
			int tileIdx = 0;
			long landTruePrice = 0;
			long landTakeOverPrice = 0;

            if (Params != null)
            {
				// The first two entries are read together. With fewer than two, the reason stays 0
				// and the block list stays empty.
				if(Params.Length >= 2)
				{
					// Parsing the text accepts any boxed value whose string is an integer, for
					// example an int 3 or the string "3".
					lackTollReason = int.Parse(Params[0].ToString());
					block_tollList = (List<CBlock>)Params[1];
				}
				
				// Entries 2 to 5 are each optional and default to 0, so a shorter array still
				// opens the popup.
				if (Params.Length > 2)
				{
					lackState = (int)Params[2];
				}

				if (Params.Length > 3)
				{
					tileIdx = (int)Params[3];
				}

				if (Params.Length > 4)
				{
					landTruePrice = (long)Params[4];
				}

				if (Params.Length > 5)
				{
					landTakeOverPrice = (long)Params[5];
				}
			}

			GameUI_TollLackChoice lackChoiceUi = (GameUI_TollLackChoice)InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, ("GameUI_TollLackChoice"), true);
			lackChoiceUi.Init(lackTollReason, block_tollList, srcPlayer, targetPlayer, tileIdx, lackState, landTruePrice, landTakeOverPrice);
		}
	}
}
