/*
 * Handles the server's hero-appear packet. Enter starts a coroutine on ActionMGR that parses the
 * raw JSON, and Update reports done only after that coroutine sets finished. When both indices are
 * zero or more, it registers the NPC event, tags the city block with the hero event, and points
 * the camera at that block. It then holds for one second while the camera moves.
 */
using System;
using System.Collections;
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// HERO 영입(Appear 판정)
    /// </summary>
    public sealed class CActionPvpAppearHero : CActionBase
    {
        private bool finished = false;
        private ResponseAppearHero response;

        public CActionPvpAppearHero() : base()
        {
            // 1. AppearNPC 메시지를 받은 뒤
            Command = H_SERVERPACKET.GA_APPEARHERO_S2AC;
            Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
        }

        public override void Enter()
        {
            SingletonGO<ActionMGR>.Instance.StartCoroutine(Action());
        }

        public override bool Update(float deltaTime)
        {
            return finished;
        }

        private IEnumerator Action()
        {
            PacketEvent packetEvent = (PacketEvent)Params[0];
            // JsonUtility fills the public fields of ResponseAppearHero by name. Keys missing from
            // the packet leave those fields at 0.
            response = JsonUtility.FromJson<ResponseAppearHero>(packetEvent.Raw);

            // 2. 획득
            if (response.BlockIdx >= 0 && response.HeroIdx >= 0)
            {
                // 타도시 Event 발동
                GameController.Instance.SetNPCEvent(response.BlockIdx, response.HeroIdx);
                CBlock block = SingletonGO<LandMGR>.Instance.GetLandByCityIndex(response.BlockIdx);
                if (block != null)
                {
                    // 3. 카메라 포커스(연출)
                    block.m_BlockInfoData.EventType = H_EVENT_TYPE.TYPE_NPCHERO;
                    block.m_BlockInfoData.EventId = response.HeroIdx;
                    SingletonGO<CamMGR>.Instance.FollowEvent(block.gameObject, true);
                }
                // The one-second wait runs only when a hero appeared. Otherwise finished is set in
                // the same frame.
                yield return new WaitForSeconds(1f);
            }
            finished = true;
        }
        
        private struct ResponseAppearHero
        {
            public int BlockIdx;
            public int HeroIdx;
            public int LandId;
        }
    }
}
