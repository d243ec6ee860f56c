using System;
using System.Collections;
using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client
{
	/// <summary>
	/// 캐릭터 변경 (HERO 영입 시 메시지 받은 뒤 발동됨)
	/// </summary>
	public sealed class CActionPvpCharChange : CActionBase
	{
		public CActionPvpCharChange() : base()
		{
			// 1. AppearNPC 메시지를 받은 뒤 발동(CActionPvpAppearHero)
			Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
		}

		public override void Enter()
		{
		}

		/// <summary>
		/// Applies the change in the first Update and returns true, so the action always ends after
		/// one frame.
		/// </summary>
		public override bool Update(float deltaTime)
		{
            // 2. 캐릭터 변경
            PacketEvent packetEvent = (PacketEvent)Params[0];
			IDictionary<string, Newtonsoft.Json.Linq.JToken> Param = packetEvent.Param;
			GameController gameController = GameController.Instance;
			long UserId = (long)Param["UserId"];
			int HeroIdx = Convert.ToInt32(Param["HeroIdx"]);
			CPlayer player = gameController.GetPlayerByTurn(UserId);
			// A HeroIdx of zero or less leaves the player's look unchanged.
			if (HeroIdx > 0)
			{
				// GetPlayerByTurn is not checked for null here, so an unknown UserId reaches this
				// call.
				player.PolymorphToNpc(HeroIdx);
			}

			return true;
		}
	}
}
