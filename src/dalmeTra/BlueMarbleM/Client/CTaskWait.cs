/*
 * Task that stops the actor's player, then completes after Params[0] seconds of accumulated frame
 * time.
 */
namespace dalmeTra.BlueMarbleM.Client {
    using UnityEngine;

    public sealed class CTaskWait : CTask {

        public override void Enter() {
            base.Enter();
            if (this.Actor != null) {
                CPlayer action = this.Actor.GetComponent<CPlayer>();
                if (action != null) {
                    action.Stop(false);
                }
            }

            if (Params.Length > 0) {
                // Params[0] must be a boxed float; the unboxing cast fails for an int.
                this.waitTime = (float)Params[0];
            }
        }

        private float elaspedTime = 0;

        private float waitTime = 0;

        public override bool Update(float deltaTime) {
            // A missing actor or empty Params ends the wait immediately.
            if (this.Actor == null || this.Params == null || this.Params.Length < 1) {
                return true;
            }

            this.elaspedTime += deltaTime;

            // A zero or negative wait completes on the first Update. For example, a 1.5 s wait
            // with 0.5 s frames reaches 1.5 and completes on the third call.
            if (waitTime <= 0 || this.elaspedTime >= this.waitTime) {
                return true;
            }

            return false;
        }

    }

}
