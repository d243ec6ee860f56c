/*
 * Sends a dice action with the index in Params[0] to the server, then lets the action queue move
 * on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityHelper;

using ArrayList = System.Collections.Generic.List<object>;
using Hashtable = System.Collections.Generic.Dictionary<string, object>;

namespace dalmeTra.BlueMarbleM.Client
{
	public sealed class CActionGetDiceValue : CActionBase
	{
		private List<int> m_DiceValues = null;
		private float m_PvpRemainTime = 1.0f;
		private float m_RemainTime = 0.5f;

		public CActionGetDiceValue()
			: base()
		{
			Init(ActionQueueType.ByOrder, ActorType.Game, ActorType.PlayerActive, null);
		}

		public override void Enter()
		{
			if ((Params != null) && (Params.Length > 0))
			{
                int index = (int)Params[0];

                PacketSend.DiceAction(index);

                // Zeroing the timer makes the first Update return true. Without a valid index, the
                // 1.0 second default runs down instead, so the action still ends.
                m_PvpRemainTime = 0f;
			}
			else
			{
				Debug.LogError("Error on GetDiceValue");
			}
		}

		public override bool Update(float deltaTime)
		{
			m_RemainTime -= deltaTime;
			m_PvpRemainTime -= deltaTime;

			if (m_PvpRemainTime <= 0)
			{
				return true;
			}
			return false;
		}
	}
}
