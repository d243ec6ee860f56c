// Stands in for DOTween (DG.Tweening): the DOTween class that makes, finds and kills tweens, the enums and
// the callback delegate. The live tweens are run on the engine's frames by one hidden MonoBehaviour
// (DG.Tweening.Core.DOTweenComponent, on a DontDestroyOnLoad object made with the first tween).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
		InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
		Flash, InFlash, OutFlash, InOutFlash
	}

	public enum LoopType { Restart, Yoyo, Incremental }

	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	[Flags]
	public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

	public static class DOTween
	{
		internal const Ease DefaultEase = Ease.OutQuad;

		static readonly List<Tween> s_Tweens = new List<Tween>();
		static DOTweenComponent s_Component;

		// ------------------------------------------------------------------ making tweens

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, FloatPlugin.Instance));
		}

		public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Add(new TweenerCore<int, int, NoOptions>(getter, setter, endValue, duration, IntPlugin.Instance));
		}

		public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
		{
			return Add(new TweenerCore<long, long, NoOptions>(getter, setter, endValue, duration, LongPlugin.Instance));
		}

		/// <summary>
		/// Internal here, while DOTween's To overloads for Vector3, and for Quaternion with Euler
		/// end angles, are public; code outside this assembly reaches these tweens only through the
		/// Transform shortcuts.
		/// </summary>
		internal static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Add(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, Vector3Plugin.Instance));
		}

		internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
		{
			return Add(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration, QuaternionPlugin.Instance));
		}

		/// <summary>
		/// Internal here, while DOTween.Sequence() is public, so outside code cannot start an empty
		/// sequence of its own.
		/// </summary>
		internal static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		internal static T Add<T>(T t) where T : Tween
		{
			if (s_Component == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Component = go.AddComponent<DOTweenComponent>();
			}
			s_Tweens.Add(t);
			return t;
		}

		// ------------------------------------------------------------------ finding and controlling tweens

		static bool Matches(Tween t, object targetOrId)
		{
			return targetOrId != null && (Equals(targetOrId, t.id) || Equals(targetOrId, t.target));
		}

		static List<Tween> Find(object targetOrId, bool idOnly)
		{
			List<Tween> r = new List<Tween>();
			foreach (Tween t in s_Tweens)
				if (t.active && (idOnly ? targetOrId != null && Equals(targetOrId, t.id) : Matches(t, targetOrId))) r.Add(t);
			return r;
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			List<Tween> found = Find(targetOrId, false);
			foreach (Tween t in found) KillTween(t, complete);
			return found.Count;
		}

		public static int KillAll(bool complete = false)
		{
			List<Tween> all = new List<Tween>(s_Tweens);
			foreach (Tween t in all) KillTween(t, complete);
			return all.Count;
		}

		public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
		{
			foreach (Tween t in Find(targetOrId, false))
				if (!alsoCheckIfIsPlaying || t.isPlaying) return true;
			return false;
		}

		/// <summary>The active tweens with that id, or null when there are none.</summary>
		public static List<Tween> TweensById(object id, bool playingOnly = false)
		{
			List<Tween> found = Find(id, true);
			if (playingOnly) found.RemoveAll(t => !t.isPlaying);
			return found.Count > 0 ? found : null;
		}

		public static int Complete(object targetOrId, bool withCallbacks = false)
		{
			int n = 0;
			foreach (Tween t in Find(targetOrId, false))
				if (t.Complete(withCallbacks)) n++;
			return n;
		}

		// DOTweenAnimation's DOPlay/DOPause/... act on every tween of its GameObject.
		internal static int Each(object targetOrId, Action<Tween> action)
		{
			List<Tween> found = Find(targetOrId, false);
			foreach (Tween t in found) action(t);
			return found.Count;
		}

		internal static void Detach(Tween t) { s_Tweens.Remove(t); }

		internal static void KillTween(Tween t, bool complete)
		{
			if (!t.active) return;
			if (complete && !t.isComplete) t.Complete(true);
			if (!t.active) return;  // completing killed it (auto-kill)
			t.active = false;
			t.isPlaying = false;
			s_Tweens.Remove(t);
			Sequence s = t as Sequence;
			if (s != null) foreach (Tween c in s.children) c.active = false;
			t.Call(t.onKill);
		}

		// ------------------------------------------------------------------ the frame loop

		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			if (s_Tweens.Count == 0) return;
			foreach (Tween t in s_Tweens.ToArray())
				if (t.active && t.sequenceParent == null) t.Step(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
		}

		// The driver object went (the player was reset or shut down): its tweens go without callbacks.
		internal static void Clear(DOTweenComponent component)
		{
			if (!ReferenceEquals(component, s_Component)) return;
			foreach (Tween t in s_Tweens) { t.active = false; t.isPlaying = false; }
			s_Tweens.Clear();
			s_Component = null;
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>Runs the live tweens each frame (DOTween's own update component).</summary>
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime); }
		void OnDestroy() { DOTween.Clear(this); }
	}
}
