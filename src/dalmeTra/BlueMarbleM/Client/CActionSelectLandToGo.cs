/*
 * Lets the current player pick a land on the board. Enter puts LandMGR into select mode and opens
 * a cancel popup. Update waits for a chosen block and sends its slot to the server. Release ends
 * select mode and recycles the popup.
 */
using UnityEngine;
using static dalmeTra.BlueMarbleM.Client.Global;

namespace dalmeTra.BlueMarbleM.Client
{
	public sealed class CActionSelectLandToGo : CActionBase
	{
		private GameUI_SelectCancelPopup selectCancelPopup;

		public CActionSelectLandToGo()
			: base()
		{
			Init(ActionQueueType.Immediate, ActorType.PlayerActive, ActorType.None, new object[] { 0 });
		}

		private void EnterSub()
		{
			CPlayer curPlayer = GameController.Instance.CurrentPlayer;

			SingletonGO<LandMGR>.Instance.SetForSelect(0, SingletonGO<AppMGR>.Instance.UseSpaceTrip);
			
			selectCancelPopup = (GameUI_SelectCancelPopup)InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, ("SelectCancelPopup"), true);
			selectCancelPopup.Init(curPlayer, 0);
			base.Enter();
		}

		public override void Enter()
		{
			// Clearing TargetObj makes Update start in the waiting branch.
			TargetObj = null;
			EnterSub();
		}

		public override bool Update(float _deltaTime)
		{
			CPlayer curPlayer = GameController.Instance.CurrentPlayer;

			if (TargetObj == null)
			{
                // When LandMGR reports select mode off, the action ends without sending anything.
                if (SingletonGO<LandMGR>.Instance.bLandSelect == false)
                    return true;

                CBlock target = null;
                // Only a CNetPlayer current player can choose here. The chosen block is stored
                // this frame, and its slot is sent and the action finished on the next Update.
                if (curPlayer is CNetPlayer &&
                    SingletonGO<LandMGR>.Instance.UpdateSpaceTrip(out target) == true)
				{
					TargetObj = target;
				}
			}
			else
			{
				int slot_id = ((CBlock)TargetObj).GetSlotId();

				PacketSend.SelectTarget(0, slot_id);

				return true;
			}

			return false;
		}

        public override void Release()
        {
            SingletonGO<LandMGR>.Instance.SetForSelectEnd();

			if (selectCancelPopup != null)
			{
				InGamePoolManager.Recycle(selectCancelPopup.gameObject, 0.0f);
			}

			base.Release();
        }
    }
}
