/*
 * Task that mounts the actor's player on the vehicle whose id is Params[0]. It completes once
 * IsVehicleReadyToGo reports true.
 */
namespace dalmeTra.BlueMarbleM.Client {
    using UnityEngine;

    public sealed class CTaskRideOn : CTask {

        private CPlayer player = null;

        public override void Enter() {
            if (this.Actor == null) {
                Debug.LogError("Actor is null @CTaskMoveBy!");
                return;
            }

            player = this.Actor.GetComponent<CPlayer>();
            if (player == null) {
                Debug.LogError("No PLAYER is not attached on Actor @CTaskMoveBy!");
                return;
            }

            int vehicleId = -1;
            if (this.Params != null && this.Params.Length > 0) {
                // Params[0] must be a boxed int for this cast to succeed.
                vehicleId = (int)this.Params[0];
            }

            // A missing or negative id skips mounting and leaves isEnterDone false.
            if (vehicleId < 0) {
                return;
            }

            player.RideOnVehicle(vehicleId);
            this.isEnterDone = true;
        }

        public override bool Update(float deltaTime) {
            // A null player also counts as complete.
            if (this.player == null || this.player.IsVehicleReadyToGo()) {
                return true;
            }

            return false;
        }
    }

}
