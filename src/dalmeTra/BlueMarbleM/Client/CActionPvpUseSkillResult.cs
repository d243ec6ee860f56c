/*
 * Queued action that applies a skill-use result packet from the server. Enter starts the Action
 * coroutine on ActionMGR. The coroutine decodes the packet from Params[0] and marks the hero skill
 * as used when the packet names the local user. It then turns that player's hero into NPC form,
 * removes the hero from the 3D UI, plays sounds and a land effect, and finally sets finished.
 * Update only returns that flag, so the queue holds this action until the coroutine ends.
 */
namespace dalmeTra.BlueMarbleM.Client {
    using System.Collections;
    using UnityEngine;
    using UnityHelper;

    public sealed class CActionPvpUseSkillResult : CActionBase {

        /// <summary>
        /// Set only as the coroutine's last step.
        /// </summary>
        private bool finished;

        public CActionPvpUseSkillResult()
            :base() {
            this.Command = H_SERVERPACKET.CA_USE_S2AC;
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override bool Update(float deltaTime) {
            return this.finished;
        }

        public override void Enter() {
            ActionMGR.Instance.StartCoroutine(this.Action());
        }

        private IEnumerator Action() {
            PacketEvent packetEvent = (PacketEvent)this.Params[0];
            ResponseUseSkillResult response = ResponseGame.Create<ResponseUseSkillResult>(packetEvent);
            // UseHeroSkill is raised only when the packet's user is the local account.
            if (UserAccount.Instance.UserInfo.UserId == response.UserId) {
                GameController.Instance.UseHeroSkill = true;
            }
            // A player that is not a CNetPlayer, or no player at all, skips every visual and sound
            // step.
            CNetPlayer player = GameController.Instance.GetPlayerByTurn(response.UserId) as CNetPlayer;
            if (player != null) {
                player.PolymorphToNpc(response.HeroIdx);
                // The second argument is true only when the response Type is 7.
                player.UI3d.RemoveHero(response.HeroIdx, (response.Type == 7) ? true : false, true);
                MonoSingleton<SoundManager>.Instance.PlaySound("IN_HERO_USE", SoundInfoData.SoundType.FX);
                MonoSingleton<SoundManager>.Instance.PlaySoundHeroUse(response.HeroIdx);

                var land = LandMGR.Instance.GetBlock(player.SlotId);
                if (land != null) {
                    land.ShowNoticeFx("fx_capital_up", true, true, 3f);
                }
            }

            // In replay mode completion is delayed by one second; otherwise the action finishes in
            // the same frame it starts.
            if (MonoSingleton<GameClient>.Instance.ReplayMode) {
                yield return new WaitForSeconds(1f);
            }       

            this.finished = true;
        }
    }
}
