/*
 * Task that dismounts the actor's player from its vehicle in Enter. If the actor or its CPlayer is
 * missing, it logs an error and returns without setting isEnterDone.
 */
namespace dalmeTra.BlueMarbleM.Client {
    using UnityEngine;

    public sealed class CTaskRideOff : CTask {
        public override void Enter() {
            if (this.Actor == null) {
                Debug.LogError("Actor is null @CTaskMoveBy!");
                return;
            }

            var player = this.Actor.GetComponent<CPlayer>();
            if (player == null) {
                Debug.LogError("No PLAYER is not attached on Actor @CTaskMoveBy!");
                return;
            }

            player.RideOffVehicle();

            this.isEnterDone = true;
        }
    }

}
