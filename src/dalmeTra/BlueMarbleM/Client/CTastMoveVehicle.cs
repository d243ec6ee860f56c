/*
 * Task that tweens the actor to a block's position over 0.5 s while turning it to face the block.
 * When the timer runs out, it snaps the actor to the exact position and zeroes its pitch.
 */
namespace dalmeTra.BlueMarbleM.Client {
    using UnityEngine;
    using UnityHelper;
    using DG.Tweening;

    public sealed class CTastMoveVehicle : CTask {
        private Vector3 DestPos;
        private float m_fTimer;
        public override void Enter() {

            if (this.Actor == null) {
                Debug.LogError("Actor is null @CTaskMoveTo!");
                return;
            }

            CBlock dst = null;
            if (Params != null && Params.Length > 0) {
                dst = Params[0] as CBlock;
            } else {
                // With no Params the target is world point (0, 10, 0); a Params[0] that is not a
                // CBlock leaves DestPos at its current value.
                DestPos = Vector3.up * 10f;
            }

            if (dst != null) {
                DestPos = dst.transform.position;
            }

            // The same 0.5 s serves as the tween duration and as the Update countdown.
            m_fTimer = 0.5f;
            Actor.transform.DOMove(DestPos, m_fTimer).SetEase(Ease.InOutQuad);
            Actor.transform.DOLookAt(DestPos, m_fTimer, AxisConstraint.None, null);
            isEnterDone = true;
        }

        public override bool Update(float _deltaTime) {
            if (Actor == null) return true;
            if (m_fTimer > 0f) {
                m_fTimer -= _deltaTime;
                return false;
            }
            // Clears the x rotation left by DOLookAt and forces the exact destination once the
            // countdown has passed.
            var angles = Actor.transform.eulerAngles;
            angles.x = 0f;
            Actor.transform.eulerAngles = angles;
            Actor.transform.position = DestPos;
            return true;
        }
    }
}
