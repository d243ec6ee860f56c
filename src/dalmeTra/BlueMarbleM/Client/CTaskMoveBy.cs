/*
 * Task that runs the actor's player along a list of blocks. It completes once IsRunning turns
 * false, or when no player was found.
 */
namespace dalmeTra.BlueMarbleM.Client {
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class CTaskMoveBy : CTask {

        private CPlayer player = null;

        public override void Enter() {
            player = Actor.GetComponent<CPlayer>();
            // Params[0] must be a List<CBlock>; an empty list is allowed and is logged as Null.
            List<CBlock> destBlockList = (List<CBlock>)Params[0];
            bool showBalloon = true;
            int showBalloonIndex = -1;
            // Params[1] is optional and may be a bool (show-balloon flag) or an int (balloon
            // index). Any other type keeps the defaults true and -1.
            if (Params.Length > 1)
            {
                if (Params[1] is bool)
                {
                    showBalloon = (bool)Params[1];
                }
                else if (Params[1] is int)
                {
                    showBalloonIndex = (int)Params[1];
                }
            }

            Debug.LogWarningFormat("<color=cyan>Target: {0}, DestBlock: {1}</color>"
                , Actor, destBlockList.Count > 0 ? destBlockList[0].ToString() : "Null");
            player.Run(destBlockList, showBalloon, showBalloonIndex);
            player.ShowBalloon(CPlayer.eBaloonType.NONE, true);
            this.isEnterDone = true;
        }

        public override bool Update(float deltaTime) {
            if (this.player == null || this.player.IsRunning == false) {
                return true;
            }

            return false;
        }

    }

}
