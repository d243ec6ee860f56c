/*
 * Wraps m_ExternalCoroutine as a queued action. Enter runs it on the ActionMGR object, and Update
 * reports done only after it has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityHelper;

using Hashtable = System.Collections.Generic.Dictionary<string, object>;
using ArrayList = System.Collections.Generic.List<object>;

namespace dalmeTra.BlueMarbleM.Client
{
	public sealed class CActionCoroutine : CPlayerAction
	{
		private bool finished = false;

		public CActionCoroutine()
			: base()
		{
			Init(ActionQueueType.ByOrder, ActorType.None, ActorType.None, null);
		}
		
		public override void Enter()
		{
			SingletonGO<ActionMGR>.Instance.StartCoroutine(Action());
		}

		public override bool Update(float deltaTime)
		{
			return this.finished;
		}

		/// <summary>
		/// Yielding the nested StartCoroutine makes this routine wait for the external coroutine to
		/// complete before it raises the flag that Update returns.
		/// </summary>
		private System.Collections.IEnumerator Action()
		{
			yield return SingletonGO<ActionMGR>.Instance.StartCoroutine(this.m_ExternalCoroutine);

			this.finished = true;
		}
	}
}
