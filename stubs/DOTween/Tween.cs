// Stands in for DOTween (DG.Tweening): Tween, Tweener, Sequence and TweenerCore. A tween waits its delay,
// takes its start value when it starts, then sets its target's value from the start to the end value over
// its duration with its ease, loop by loop (Restart, Yoyo, Incremental), and calls OnComplete at the end;
// an auto-killed tween is then killed. A Sequence runs its parts on one timeline, in order.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		public object id;
		public object target;
		public bool isBackwards;
		public TweenCallback onUpdate, onComplete, onKill;

		internal float duration, delay, elapsedDelay, elapsed;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease easeType = DOTween.DefaultEase;
		internal bool autoKill = true, isIndependentUpdate, isRelative, isSpeedBased;
		internal bool active = true, isPlaying = true, startupDone, isComplete, delayComplete;
		internal Sequence sequenceParent;

		/// <summary>The time elapsed, loops included, delay excluded; setting it goes there (Goto).</summary>
		public float fullPosition
		{
			get { return elapsed; }
			set { Goto(value, isPlaying); }
		}

		float TotalDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

		// Takes the start values (and the duration of a speed-based tween); false if the tween was killed.
		internal bool Startup()
		{
			if (startupDone) return true;
			startupDone = true;
			try { OnStartup(); }
			catch (Exception e) { return SafeModeKill(e); }
			return active;
		}

		internal abstract void OnStartup();

		// Sets the value for the eased time; loopIndex counts the Incremental loops done.
		internal abstract void ApplyValue(float eased, int loopIndex);

		internal void Step(float dt)
		{
			if (!active || !isPlaying) return;
			if (!delayComplete)
			{
				elapsedDelay += dt;
				if (elapsedDelay < delay) return;
				dt = elapsedDelay - delay;
				elapsedDelay = delay;
				delayComplete = true;
			}
			if (!Startup()) return;
			GotoInternal(isBackwards ? elapsed - dt : elapsed + dt, true);
		}

		internal void Goto(float to, bool andPlay)
		{
			if (!active) return;
			delayComplete = true;
			if (!Startup()) return;
			isPlaying = andPlay;
			GotoInternal(to, false);
		}

		internal void GotoInternal(float to, bool stepping)
		{
			bool wasComplete = isComplete;
			float total = TotalDuration;
			if (to < 0f) to = 0f;
			if (to > total) to = total;
			elapsed = to;
			isComplete = loops >= 0 && to >= total;
			if (!Apply()) return;
			Call(onUpdate);
			if (!active) return;
			if (isComplete && !wasComplete)
			{
				if (sequenceParent == null) isPlaying = false;
				Call(onComplete);
				if (autoKill && sequenceParent == null) DOTween.KillTween(this, false);
			}
			else if (stepping && isBackwards && to <= 0f) isPlaying = false;
		}

		bool Apply()
		{
			UnityEngine.Object o = target as UnityEngine.Object;
			if (!ReferenceEquals(o, null) && o == null) return SafeModeKill(null);
			int loopIndex;
			float t;
			if (duration <= 0f || isComplete) { loopIndex = Math.Max(0, isComplete ? loops - 1 : 0); t = 1f; }
			else { loopIndex = (int)(elapsed / duration); t = (elapsed - loopIndex * duration) / duration; }
			if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) t = 1f - t;
			try { ApplyValue(EaseManager.Evaluate(easeType, t), loopType == LoopType.Incremental ? loopIndex : 0); }
			catch (Exception e) { return SafeModeKill(e); }
			return active;
		}

		// DOTween's safe mode: a tween whose target went, or whose getter/setter throws, is killed quietly.
		bool SafeModeKill(Exception e)
		{
			if (e != null) Debug.LogWarning("DOTween: a tween's target threw (" + e.Message + "): the tween was killed");
			if (sequenceParent != null) DOTween.KillTween(sequenceParent, false);
			else DOTween.KillTween(this, false);
			return false;
		}

		internal void Call(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal bool Complete(bool withCallbacks)
		{
			if (!active || isComplete || loops < 0) return false;
			if (!withCallbacks)
			{
				TweenCallback c = onComplete, u = onUpdate;
				onComplete = onUpdate = null;
				Goto(TotalDuration, false);
				onComplete = c; onUpdate = u;
				if (autoKill && active && sequenceParent == null) DOTween.KillTween(this, false);
			}
			else Goto(TotalDuration, false);
			return true;
		}

		internal void Restart(bool includeDelay)
		{
			if (!active) return;
			Rewind(includeDelay);
			isPlaying = true;
		}

		internal void Rewind(bool includeDelay)
		{
			if (!active) return;
			isBackwards = false;
			isPlaying = false;
			delayComplete = !includeDelay || delay <= 0f;
			elapsedDelay = includeDelay ? 0f : delay;
			isComplete = false;
			elapsed = 0f;
			if (startupDone) Apply();
		}

		internal void PlayDirection(bool backwards)
		{
			if (!active) return;
			isBackwards = backwards;
			if (backwards ? elapsed > 0f : !isComplete) isPlaying = true;
		}
	}

	public abstract class Tweener : Tween
	{
		/// <summary>Changes the end value (and the duration when newDuration is above 0) and rewinds the tween, which keeps playing.</summary>
		public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false);
	}

	/// <summary>Parts placed on one timeline: each runs when the sequence's time reaches it.</summary>
	public sealed class Sequence : Tween
	{
		internal readonly List<Tween> children = new List<Tween>();
		readonly List<float> starts = new List<float>();
		float lastStart;

		internal Sequence() { duration = 0f; }

		internal Sequence Insert(float atPosition, Tween t)
		{
			DOTween.Detach(t);  // the sequence runs it from now on
			t.sequenceParent = this;
			t.isPlaying = true;
			children.Add(t);
			starts.Add(atPosition);
			lastStart = atPosition;
			duration = Math.Max(duration, atPosition + t.delay + (t.loops < 0 ? t.duration : t.duration * t.loops));
			return this;
		}

		internal Sequence Append(Tween t) { return Insert(duration, t); }
		internal Sequence Join(Tween t) { return Insert(lastStart, t); }

		internal override void OnStartup() { }

		internal override void ApplyValue(float eased, int loopIndex)
		{
			float time = eased * duration;
			for (int i = 0; i < children.Count && active; i++)
			{
				Tween c = children[i];
				float local = time - starts[i] - c.delay;
				if (local < 0f && !c.startupDone) continue;
				if (!c.Startup()) return;
				c.GotoInternal(local, true);
			}
		}
	}
}

namespace DG.Tweening.Core
{
	using DG.Tweening.Plugins.Core;

	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		public T2 startValue, endValue, changeValue;
		public TPlugOptions plugOptions;
		public DOGetter<T1> getter;
		public DOSetter<T1> setter;
		internal readonly TweenPlugin<T1, T2, TPlugOptions> plugin;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, TweenPlugin<T1, T2, TPlugOptions> plugin)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.plugin = plugin;
		}

		internal override void OnStartup()
		{
			startValue = plugin.ConvertToStartValue(this, getter());
			if (isRelative) endValue = plugin.Add(startValue, endValue);
			plugin.SetChangeValue(this);
			if (isSpeedBased) duration = duration > 0f ? plugin.Distance(this) / duration : 0f;
		}

		internal override void ApplyValue(float eased, int loopIndex)
		{
			plugin.Apply(this, eased, loopIndex);
		}

		public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false)
		{
			endValue = (T2)newEndValue;
			if (newDuration > 0f) duration = newDuration;
			if (startupDone)
			{
				if (snapStartValue) startValue = plugin.ConvertToStartValue(this, getter());
				plugin.SetChangeValue(this);
			}
			bool playing = isPlaying;
			Rewind(false);
			isPlaying = playing;
			return this;
		}
	}
}
