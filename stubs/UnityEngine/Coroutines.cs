// Stands in for the Unity engine (UnityEngine.Coroutine, AsyncOperation and the yield instructions).
// The frame loop in Player.cs resumes coroutines as Unity does: null waits a frame, WaitForSeconds waits
// in scaled time, WaitForEndOfFrame runs after LateUpdate, a nested IEnumerator or Coroutine is waited for,
// an AsyncOperation until isDone, a CustomYieldInstruction while keepWaiting.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Running, NextFrame, Seconds, EndOfFrame, FixedUpdate, OnCoroutine, OnAsync }

		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal readonly string m_MethodName;
		internal bool m_Done;
		internal Wait m_Wait;
		internal int m_WaitFrame;
		internal double m_ResumeTime;
		internal object m_WaitOn;
		internal Coroutine m_Nested;            // the coroutine made for a yielded IEnumerator; stops with this one
		internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName) { m_Owner = owner; m_Routine = routine; m_MethodName = methodName; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	// Waits in unscaled time (the engine's clock: Time.realtimeSinceStartup).
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_WaitUntilTime = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (m_WaitUntilTime < 0f) m_WaitUntilTime = Time.realtimeSinceStartup + waitTime;
				bool wait = Time.realtimeSinceStartup < m_WaitUntilTime;
				if (!wait) m_WaitUntilTime = -1f;
				return wait;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;
		Action<AsyncOperation> m_Completed;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
		// A handler added after the operation is done is called at once, as in Unity.
		public event Action<AsyncOperation> completed
		{
			add { if (m_IsDone) { if (value != null) value(this); } else m_Completed += value; }
			remove { m_Completed -= value; }
		}

		// Marks the operation done (progress 1) and raises `completed`.
		internal void SetDone()
		{
			if (m_IsDone) return;
			m_IsDone = true;
			m_Progress = 1f;
			Action<AsyncOperation> c = m_Completed;
			m_Completed = null;
			if (c == null) return;
			try { c(this); } catch (Exception e) { Debug.LogException(e); }
		}
	}
}
