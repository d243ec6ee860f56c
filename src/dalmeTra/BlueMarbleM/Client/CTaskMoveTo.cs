/*
 * Task that teleports the actor's player to a destination block with one of three animations.
 * NORMAL scales out and back in, UPDOWN rises and drops while scaling, and ICARUS wraps the
 * rise-and-drop in wing clips. Enter reads the block from Params[0] and an optional type from
 * Params[1] through ComUtils.GetTeleportType, then starts Teleport on CoroutineManager. Teleport
 * runs the chosen animation coroutine and waits for isAniDone, which each animation sets after
 * placing the player on the block. It then sets isEnterDone, the flag Update waits on.
 */
namespace dalmeTra.BlueMarbleM.Client {
    using UnityEngine;
    using UnityHelper;
    using DG.Tweening;
    using System.Collections;
    using k = GameSettingsData.GameSettings;
    using util = ComUtils;

    public sealed class CTaskMoveTo : CTask {

        /// <summary>
        /// Selects which animation coroutine Teleport starts.
        /// </summary>
        public enum TELEPORTTYPE {
            NORMAL = 0,
            UPDOWN = 1,
            ICARUS = 2
        }

        /// <summary>
        /// Teleport style, the wait before vanishing, and the wait between vanishing and placement
        /// on the destination.
        /// </summary>
        public struct TeleportInfo {
            public TELEPORTTYPE type;
            public float startDelay;
            public float endDelay;

            public TeleportInfo(TELEPORTTYPE t, float sd, float ed) {
                this.type = t;
                this.startDelay = sd;
                this.endDelay = ed;
            }
        }

        /// <summary>
        /// Stays -1 until Enter reads a destination; it is the slot passed to
        /// SetPositionToSpecificLandBlock.
        /// </summary>
        private int destinationLandBlockIndex = -1;
        private Vector3 targetPosition = Vector3.zero;
        private TeleportInfo teleportInfo = default(TeleportInfo);
        private CPlayer player = null;
        /// <summary>
        /// Set by the animation coroutine that finishes; Teleport polls it before marking entry
        /// done.
        /// </summary>
        private bool isAniDone = false;

        /// <summary>
        /// Shared by TeleportScale and TeleportMoveY so that their WaitWhile checks follow the
        /// vanish tween.
        /// </summary>
        private Tween tweenBeforTeleport;

        public override void Enter() {
            base.Enter();

            if (this.Actor == null) {
                Debug.LogError("CTackMoveTo.Enter() : Actor is null!");
                return;
            }

            player = this.Actor.GetComponent<CPlayer>();

            CBlock dst = null;
            if (Params != null && Params.Length > 0) {
                dst = Params[0] as CBlock;
            }

            if (dst != null) {
                targetPosition = dst.transform.position;
                destinationLandBlockIndex = dst.SlotId;
            }
            // Default when no type is given: NORMAL, no start delay, and 0.2 s between vanishing
            // and reappearing.
            teleportInfo = new TeleportInfo(TELEPORTTYPE.NORMAL, 0f, 0.2f);
            if (Params != null && Params.Length > 1) {
                // Convert.ToInt32 accepts any IConvertible parameter, such as an int or an enum
                // value.
                int type = System.Convert.ToInt32(Params[1]);
                teleportInfo = util.GetTeleportType(type);
            }

            //no movement
            if(dst == null) {
                this.isEnterDone = true;
                return;
            }

            // Cleared before the coroutine starts so that the wait in Teleport depends only on
            // this run.
            this.isAniDone = false;

            //start teleport action
            MonoSingleton<CoroutineManager>.Instance.StartCoroutine(Teleport());

        }

        private IEnumerator Teleport() {
            float startDelay = teleportInfo.startDelay;
            float endDelay = teleportInfo.endDelay;

            switch(teleportInfo.type) {
                case TELEPORTTYPE.NORMAL:
                    MonoSingleton<CoroutineManager>.Instance.StartCoroutine(TeleportScale(startDelay, endDelay));
                    break;
                case TELEPORTTYPE.UPDOWN:
                    MonoSingleton<CoroutineManager>.Instance.StartCoroutine(TeleportMoveY(startDelay, endDelay));
                    break;
                case TELEPORTTYPE.ICARUS:
                    MonoSingleton<CoroutineManager>.Instance.StartCoroutine(ActionIcarusWing(startDelay, endDelay));
                    break;
                default:
                    break;
            }

            yield return new WaitUntil(() => isAniDone == true);

            this.isEnterDone = true;
        }

        private IEnumerator TeleportScale(float startDelay, float endDelay) {

            yield return new WaitForSeconds(startDelay);

            // Shrinks to zero over 0.25 s and waits for that tween to stop before moving.
            tweenBeforTeleport = this.Actor.gameObject.transform.DOScale(0f, 0.25f);
            yield return new WaitWhile(() => tweenBeforTeleport.IsPlaying());

            //wait finishing animation
            yield return new WaitForSeconds(endDelay);

            // Placement happens while the actor is invisible at scale zero.
            player.SetPositionToSpecificLandBlock(destinationLandBlockIndex, false, 0f);

            // Grows back to the configured minimum character scale, not to 1.
            Tween tweenAfterTeleport = this.Actor.gameObject.transform.DOScale(k.CHARICTER_SCALE_MIN, 0.25f);
            yield return new WaitWhile(() => tweenAfterTeleport.IsPlaying());

            this.isAniDone = true;
        }

        /// <summary>
        /// The done flag lets ActionIcarusWing reuse this animation with false; it then sets
        /// isAniDone itself after the closing wing clip.
        /// </summary>
        private IEnumerator TeleportMoveY(float startDelay, float endDelay, bool done = true) {
            if (startDelay > 0.0f) {
                yield return new WaitForSeconds(startDelay);
            }

            if (player != null) {
                player.TeleportStart();
            }

            // Rises to world y 10 while scaling to zero in parallel; only the move tween is
            // awaited, and both last 0.25 s.
            tweenBeforTeleport = this.Actor.gameObject.transform.DOMoveY(10.0f, 0.25f);
            var tween = this.Actor.gameObject.transform.DOScale(0f, 0.25f);

            yield return new WaitWhile(() => tweenBeforTeleport.IsPlaying());
            yield return new WaitForSeconds(endDelay);

            // Passes true and the actor's current raised y, then tweens y back to 0 and restores
            // the minimum scale.
            player.SetPositionToSpecificLandBlock(destinationLandBlockIndex, true, Actor.transform.position.y);
            Tween tweenAfterTeleport = this.Actor.gameObject.transform.DOMoveY(0.0f, 0.25f);
            this.Actor.gameObject.transform.DOScale(k.CHARICTER_SCALE_MIN, 0.25f);

            yield return new WaitWhile(() => tweenAfterTeleport.IsPlaying());

            if (player != null) {
                player.TeleportEnd();
            }

            this.isAniDone = done;
        }

        private IEnumerator ActionIcarusWing(float startDelay, float endDelay) {
            float elapsedTime = Time.time;
            float totalTime = Time.time;
            yield return new WaitForSeconds(startDelay);
            var go = CreateIcarusWing();
            var anim = go.GetComponentInChildren<Animation>();
            // Runs in order: the target2 wing clip, the rise-and-drop without a start delay, then
            // the target clip. Each step is awaited by yielding its nested coroutine.
            yield return MonoSingleton<CoroutineManager>.Instance.StartCoroutine(IcarusWingPlay(anim, "board_obj_icarus_target2"));
            yield return MonoSingleton<CoroutineManager>.Instance.StartCoroutine(TeleportMoveY(0.0f, endDelay, false));
            yield return MonoSingleton<CoroutineManager>.Instance.StartCoroutine(IcarusWingPlay(anim, "board_obj_icarus_target"));
            go.Recycle(2.0f);
            this.isAniDone = true;
        }

        private IEnumerator IcarusWingPlay(Animation animation, string clipName) {
            // Makes the named clip the default so that Play() plays it, then waits until playback
            // stops.
            animation.clip = animation.GetClip(clipName);
            var state = animation.Play();
            yield return new WaitWhile(() => animation.isPlaying);
        }

        private GameObject CreateIcarusWing() {
            string name = "board_obj_icarus_target";
            string path = Utility.CombinePath("effect", name);
            // Parented to the player's BackBone when a player exists; the local transform is reset
            // so the wing sits at the parent's origin.
            var parent = player != null ? player.BackBone : null;
            var go = PoolManager.Spawn(path, name, parent, true, 1, PoolManager.PoolMode.Once);
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            return go;
        }

        /// <summary>
        /// Completes when the actor is gone, or once Teleport or the no-destination path sets
        /// isEnterDone.
        /// </summary>
        public override bool Update(float deltaTime) {
            if (this.Actor == null) {
                return true;
            }

            if (this.isEnterDone == false) {
                return false;
            }
            return true;
        }

    }

}
