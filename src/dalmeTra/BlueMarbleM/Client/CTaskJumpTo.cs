/*
 * Task that makes the actor's CPlayer jump from one block to another and completes when the jump
 * ends. Enter reads the start and destination blocks from Params, starts the jump and marks entry
 * done. Update returns true once IsJumping is false, or when no player was found.
 */
namespace dalmeTra.BlueMarbleM.Client {
    using UnityEngine;

    public sealed class CTaskJumpTo : CTask {

        private CPlayer player = null;
        private CBlock startLandBlock = null;
        private CBlock destLandBlock = null;

       #region Override/CTask
        //===============================================
        // Override
        //===============================================
        public override void Enter() {
            SetupParameters();
            player.Jump(startLandBlock, destLandBlock);
            this.isEnterDone = true;
        }

        public override bool Update(float deltaTime) {
            if (player == null || player.IsJumping == false) {
                return true;
            }

            return false;
        }

        private void SetupParameters() {
            player = this.Actor.GetComponent<CPlayer>();

            // Missing entries leave the block null, and that null is passed to Jump unchanged.
            if(Params.Length > 0) {
                startLandBlock = (CBlock)Params[0];
            }
            if (Params.Length > 1) {
                destLandBlock = (CBlock)Params[1];
            }

        }
        #endregion //Override/CTask
    }

}
