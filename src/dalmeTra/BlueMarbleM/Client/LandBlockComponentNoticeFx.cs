/*
 * Queues notice effects for a land block and spawns them one at a time. Register enqueues a
 * PoolingInfo and Initialize starts the UpdateSpawnFxs loop. That loop dequeues one entry, spawns
 * it from the pool under the block, and waits intervalSeconds before the next. Clear drops pending
 * entries, and First, Last and Get peek at the queue without removing anything.
 */
#region Using Directives

using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

#endregion

namespace dalmeTra.BlueMarbleM.Client
{
	[RequireComponent (typeof(CBlock))]
	[DisallowMultipleComponent]
	public sealed class LandBlockComponentNoticeFx : LandBlockComponent
	{
		#region Implemented Method (LandBlockComponent)

		public override void Initialize ()
		{
			StopCoroutine(UpdateSpawnFxs());
			StartCoroutine(UpdateSpawnFxs());

			initialized = true;
		}

		#endregion

		#region Public Method

		/// <summary>
		/// Empty or null names are ignored; duplicates queue separately and each spawns in turn.
		/// </summary>
		public void Register (string fxName, bool activeWhenGenerated = true, bool doRecycle = false, float waitingSecondsForRecycling = 0.0f)
		{
			if (string.IsNullOrEmpty(fxName))
			{
				return;
			}

			PoolingInfo newPoolingInfo = new PoolingInfo (fxName, activeWhenGenerated, doRecycle, waitingSecondsForRecycling);
			noticeFxNames.Enqueue (newPoolingInfo);
		}

		public void Clear ()
		{
			noticeFxNames.Clear ();
		}

		/// <summary>
		/// Index 0 is the next entry to spawn. An empty queue gives an empty string, and an index
		/// past the end throws from ElementAt.
		/// </summary>
		public string Get (int index)
		{
			PoolingInfo poolingInfo = GetByIndex (index);
			return (poolingInfo != null) ? poolingInfo.FxName : string.Empty;
		}

		#endregion

		#region Private Method

		private GameObject Generate (PoolingInfo poolingInfo)
		{
			if (poolingInfo == null)
			{
				return null;
			}

			if (string.IsNullOrEmpty (poolingInfo.FxName))
			{
				return null;
			}

			// Effects load from the effect folder under their own name and are parented to the
			// block.
			string path = UnityHelper.Utility.CombinePath ("effect", poolingInfo.FxName);
			GameObject fxGameObject = UnityHelper.PoolManager.Spawn (path, poolingInfo.FxName, landBlock.transform, poolingInfo.ActiveWhenGenerated, 1, UnityHelper.PoolManager.PoolMode.Once);

			if (fxGameObject == null)
			{
				return null;
			}

			fxGameObject.name = poolingInfo.FxName;
			fxGameObject.gameObject.SetActive (poolingInfo.ActiveWhenGenerated);

			// With DoRecycle set, the object is handed to Recycle with the stored delay right
			// after spawning.
			if (poolingInfo.DoRecycle)
			{
				fxGameObject.Recycle (poolingInfo.WaitingSecondsForRecycling);
			}

			return fxGameObject;
		}

		private IEnumerator UpdateSpawnFxs ()
		{
			while (true)
			{
				// An entry that is null or fails to spawn is skipped without waiting, so the loop
				// tries the next one in the same frame; three valid entries spawn about one second
				// apart.
				if (FxCount > 0)
				{
					PoolingInfo info = noticeFxNames.Dequeue ();

					if (info == null)
					{
						continue;
					}

					currentFx = Generate (info);

					if (currentFx == null)
					{
						continue;
					}

					yield return new WaitForSeconds (intervalSeconds);

					// currentFx only tracks the effect during its interval; nothing here removes
					// the effect itself.
					currentFx = null;
				}
	
				yield return null;
			}
		}

		#endregion

		#region Private Data Member

		private GameObject currentFx = null;
		private Queue<PoolingInfo> noticeFxNames = new Queue<PoolingInfo>();
		/// <summary>
		/// Gap between spawns, one second by default.
		/// </summary>
		private float intervalSeconds = 1.0f;

		#endregion

		#region Private Property

		private int FxCount
		{
			get { return noticeFxNames.Count; }
		}

		private PoolingInfo GetByIndex (int index)
		{
			if (FxCount <= 0)
			{
				return null;
			}

			return noticeFxNames.ElementAt (index);
		}

		private PoolingInfo GetByName (string fxName)
		{
			if (FxCount <= 0)
			{
				return null;
			}

			// First entry whose name equals fxName, or null.
			return noticeFxNames.FirstOrDefault (target => target.FxName.Equals (fxName));
		}

		#endregion

		#region Public Property

		public override LandBlockComponent.eType ComponentType
		{
			get { return eType.NoticeFx; }
		}

		public string First
		{
			get { return Get(0); }
		}

		public string Last
		{
			// Returns null on an empty queue, whereas First returns an empty string through Get.
			get { return (FxCount > 0) ? Get (FxCount - 1) : null; }
		}

		private float IntervalSeconds
		{
			get { return intervalSeconds; }
			set { intervalSeconds = value; }
		}

		#endregion



		/// <summary>
		/// Immutable spawn settings for one queued effect.
		/// </summary>
		private sealed class PoolingInfo
		{
			#region Private Data Member

			private string fxName;
			private bool activeWhenGenerated;
			private bool doRecycle;
			private float waitingSecondsForRecycling;

			#endregion

			#region Constructor

			internal PoolingInfo (string fxName, bool activeWhenGenerated , bool doRecycle, float waitingSecondsForRecycling)
			{
				this.fxName = fxName;
				this.activeWhenGenerated = activeWhenGenerated;
				this.doRecycle = doRecycle;
				this.waitingSecondsForRecycling = waitingSecondsForRecycling;
			}

			#endregion

			#region Public Property

			internal string FxName
			{
				get { return fxName; }
			}

			internal bool ActiveWhenGenerated
			{
				get { return activeWhenGenerated; }
			}

			internal bool DoRecycle
			{
				get { return doRecycle; }
			}

			internal float WaitingSecondsForRecycling
			{
				get { return waitingSecondsForRecycling; }
			}

			#endregion
		}
	}
}
