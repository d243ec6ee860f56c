/*
 * Removes a hero from a city within one Update. It reads BlockIdx from the packet parameters, ends
 * the NPC event, and resets the block's event type and id to -1. Indices of 0 or less are ignored,
 * and the action always finishes at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
	/// <summary>
	/// HERO 퇴장(Disappear 처리)
	/// </summary>
	public sealed class CActionPvpDisappearHero : CActionBase
	{
		public CActionPvpDisappearHero() : base()
		{
			Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
		}

		public override void Enter()
		{
		}

		public override bool Update(float deltaTime)
		{
			// HERO 삭제 
			PacketEvent packetEvent = (PacketEvent)Params[0];
			IDictionary<string, Newtonsoft.Json.Linq.JToken> Param = packetEvent.Param; 
			int BlockIdx = Convert.ToInt32(Param["BlockIdx"]);
			if (BlockIdx > 0)
			{
				GameController.Instance.EndNPCEvent(BlockIdx);
				
				CBlock block = SingletonGO<LandMGR>.Instance.GetLandByCityIndex(BlockIdx);
				if (block != null)
				{
					block.m_BlockInfoData.EventType = -1;
					block.m_BlockInfoData.EventId = -1;
				}
			}

			return true;
		}
	}
}
