// Stands in for DOTween (DG.Tweening.Plugins, DG.Tweening.Plugins.Options, DG.Tweening.Core.Easing): how a
// tween of each value kind (float, int, long, Vector3, rotation, jump) takes its start value and sets the
// value between start and end, the options of those kinds, and the ease curves.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
	public struct NoOptions { }

	public struct FloatOptions { public bool snapping; }

	public struct VectorOptions { public AxisConstraint axisConstraint; public bool snapping; }

	public struct QuaternionOptions
	{
		public RotateMode rotateMode;
		public AxisConstraint axisConstraint;
		public Vector3 up;
		internal bool lookAt;  // the end value is a point to look at, turned into a rotation when the tween starts
	}
}

namespace DG.Tweening.Plugins.Core
{
	/// <summary>
	/// Internal here, while DOTween's plugin base is public so other code can write its own value
	/// plugins and pass them to DOTween.To; this stub allows no such plugin.
	/// </summary>
	internal abstract class TweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
	{
		internal abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
		internal abstract T2 Add(T2 a, T2 b);
		internal abstract void SetChangeValue(TweenerCore<T1, T2, TPlugOptions> t);
		internal abstract float Distance(TweenerCore<T1, T2, TPlugOptions> t);
		// Sets start + change * (eased + loopIndex) through the setter.
		internal abstract void Apply(TweenerCore<T1, T2, TPlugOptions> t, float eased, int loopIndex);
	}

	internal sealed class FloatPlugin : TweenPlugin<float, float, FloatOptions>
	{
		internal static readonly FloatPlugin Instance = new FloatPlugin();
		internal override float ConvertToStartValue(TweenerCore<float, float, FloatOptions> t, float value) { return value; }
		internal override float Add(float a, float b) { return a + b; }
		internal override void SetChangeValue(TweenerCore<float, float, FloatOptions> t) { t.changeValue = t.endValue - t.startValue; }
		internal override float Distance(TweenerCore<float, float, FloatOptions> t) { return Math.Abs(t.changeValue); }
		internal override void Apply(TweenerCore<float, float, FloatOptions> t, float eased, int loopIndex)
		{
			float v = t.startValue + t.changeValue * (eased + loopIndex);
			t.setter(t.plugOptions.snapping ? (float)Math.Round(v) : v);
		}
	}

	internal sealed class IntPlugin : TweenPlugin<int, int, NoOptions>
	{
		internal static readonly IntPlugin Instance = new IntPlugin();
		internal override int ConvertToStartValue(TweenerCore<int, int, NoOptions> t, int value) { return value; }
		internal override int Add(int a, int b) { return a + b; }
		internal override void SetChangeValue(TweenerCore<int, int, NoOptions> t) { t.changeValue = t.endValue - t.startValue; }
		internal override float Distance(TweenerCore<int, int, NoOptions> t) { return Math.Abs(t.changeValue); }
		internal override void Apply(TweenerCore<int, int, NoOptions> t, float eased, int loopIndex)
		{
			t.setter((int)Math.Round(t.startValue + (double)t.changeValue * (eased + loopIndex)));
		}
	}

	internal sealed class LongPlugin : TweenPlugin<long, long, NoOptions>
	{
		internal static readonly LongPlugin Instance = new LongPlugin();
		internal override long ConvertToStartValue(TweenerCore<long, long, NoOptions> t, long value) { return value; }
		internal override long Add(long a, long b) { return a + b; }
		internal override void SetChangeValue(TweenerCore<long, long, NoOptions> t) { t.changeValue = t.endValue - t.startValue; }
		internal override float Distance(TweenerCore<long, long, NoOptions> t) { return Math.Abs(t.changeValue); }
		internal override void Apply(TweenerCore<long, long, NoOptions> t, float eased, int loopIndex)
		{
			t.setter((long)Math.Round(t.startValue + (double)t.changeValue * (eased + loopIndex)));
		}
	}

	internal class Vector3Plugin : TweenPlugin<Vector3, Vector3, VectorOptions>
	{
		internal static readonly Vector3Plugin Instance = new Vector3Plugin();
		internal override Vector3 ConvertToStartValue(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 value) { return value; }
		internal override Vector3 Add(Vector3 a, Vector3 b) { return a + b; }
		internal override void SetChangeValue(TweenerCore<Vector3, Vector3, VectorOptions> t) { t.changeValue = t.endValue - t.startValue; }
		internal override float Distance(TweenerCore<Vector3, Vector3, VectorOptions> t) { return t.changeValue.magnitude; }
		internal override void Apply(TweenerCore<Vector3, Vector3, VectorOptions> t, float eased, int loopIndex)
		{
			Set(t, t.startValue + t.changeValue * (eased + loopIndex));
		}

		// Only the constrained axis moves (DOMoveX, DOLocalMoveY...); the others keep their current value.
		internal static void Set(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 v)
		{
			AxisConstraint c = t.plugOptions.axisConstraint;
			if (c != AxisConstraint.None)
			{
				Vector3 cur = t.getter();
				if ((c & AxisConstraint.X) != 0) cur.x = v.x;
				if ((c & AxisConstraint.Y) != 0) cur.y = v.y;
				if ((c & AxisConstraint.Z) != 0) cur.z = v.z;
				v = cur;
			}
			if (t.plugOptions.snapping) v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
			t.setter(v);
		}
	}

	// Rotations tween their Euler angles; Fast takes the shortest way round on each axis.
	internal sealed class QuaternionPlugin : TweenPlugin<Quaternion, Vector3, QuaternionOptions>
	{
		internal static readonly QuaternionPlugin Instance = new QuaternionPlugin();

		internal override Vector3 ConvertToStartValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Quaternion value)
		{
			Vector3 start = value.eulerAngles;
			if (t.plugOptions.lookAt)
			{
				Transform tr = (Transform)t.target;
				Vector3 dir = t.endValue - tr.position;
				AxisConstraint c = t.plugOptions.axisConstraint;
				if ((c & AxisConstraint.X) != 0) dir.x = 0f;
				if ((c & AxisConstraint.Y) != 0) dir.y = 0f;
				if ((c & AxisConstraint.Z) != 0) dir.z = 0f;
				t.endValue = dir == Vector3.zero ? start : Quaternion.LookRotation(dir, t.plugOptions.up).eulerAngles;
			}
			return start;
		}

		internal override Vector3 Add(Vector3 a, Vector3 b) { return a + b; }

		internal override void SetChangeValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
		{
			Vector3 s = t.startValue, e = t.endValue;
			// WorldAxisAdd and LocalAxisAdd fall into the plain end-minus-start branch here, so
			// their end angles act as absolute Euler angles like FastBeyond360; in DOTween those
			// modes add the given rotation around the world or local axes to the current rotation.
			if (t.plugOptions.rotateMode == RotateMode.Fast && !t.isRelative)
				t.changeValue = new Vector3(Mathf.DeltaAngle(s.x, e.x), Mathf.DeltaAngle(s.y, e.y), Mathf.DeltaAngle(s.z, e.z));
			else
				t.changeValue = e - s;
		}

		internal override float Distance(TweenerCore<Quaternion, Vector3, QuaternionOptions> t) { return t.changeValue.magnitude; }

		internal override void Apply(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float eased, int loopIndex)
		{
			t.setter(Quaternion.Euler(t.startValue + t.changeValue * (eased + loopIndex)));
		}
	}
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	using DG.Tweening.Plugins.Core;

	// The path of DOJump: straight from start to end, with numJumps parabolic hops of jumpPower height on top.
	internal sealed class JumpPathPlugin : Vector3Plugin
	{
		readonly float jumpPower;
		readonly int numJumps;

		internal JumpPathPlugin(float jumpPower, int numJumps) { this.jumpPower = jumpPower; this.numJumps = Math.Max(1, numJumps); }

		internal override void Apply(TweenerCore<Vector3, Vector3, VectorOptions> t, float eased, int loopIndex)
		{
			Vector3 v = t.startValue + t.changeValue * (eased + loopIndex);
			float hop = eased * numJumps;
			float p = hop - (float)Math.Floor(hop);
			if (eased >= 1f) p = 0f;
			// With p = 0.5, in the middle of a hop, 4 * 0.5 * 0.5 = 1 adds the full jumpPower.
			// DOTween builds the hops from a relative DOMoveY looped up and down as a yoyo beside
			// separate X and Z moves, not from one path tween.
			v.y += jumpPower * 4f * p * (1f - p);
			Set(t, v);
		}
	}
}

namespace DG.Tweening.Core.Easing
{
	internal static class EaseManager
	{
		/// <summary>
		/// Fixed here, as are the Elastic periods of 0.3 and 0.45, while DOTween lets each tween
		/// set its own overshoot, or Elastic amplitude and period, through extra SetEase arguments.
		/// </summary>
		const float Overshoot = 1.70158f;
		const float HalfPi = (float)(Math.PI / 2), TwoPi = (float)(Math.PI * 2);

		/// <summary>The eased time (0 to 1, Back and Elastic overshoot) for a time from 0 to 1.</summary>
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
				case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return -t * (t - 2f);
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
				case Ease.InQuart: return t * t * t * t;
				case Ease.OutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
				case Ease.InOutQuart: { if (t < 0.5f) return 8f * t * t * t * t; float u = t - 1f; return 1f - 8f * u * u * u * u; }
				case Ease.InQuint: return t * t * t * t * t;
				case Ease.OutQuint: { float u = t - 1f; return u * u * u * u * u + 1f; }
				case Ease.InOutQuint: { if (t < 0.5f) return 16f * t * t * t * t * t; float u = t - 1f; return 1f + 16f * u * u * u * u * u; }
				case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
				case Ease.InOutExpo:
					if (t <= 0f) return 0f;
					if (t >= 1f) return 1f;
					return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
				case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
				case Ease.OutCirc: { float u = t - 1f; return (float)Math.Sqrt(1f - u * u); }
				case Ease.InOutCirc:
					return t < 0.5f ? 0.5f * (1f - (float)Math.Sqrt(1f - 4f * t * t)) : 0.5f * ((float)Math.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f);
				case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
				case Ease.OutBack: { float u = t - 1f; return u * u * ((Overshoot + 1f) * u + Overshoot) + 1f; }
				case Ease.InOutBack:
				{
					const float s = Overshoot * 1.525f;
					if (t < 0.5f) { float u = 2f * t; return 0.5f * (u * u * ((s + 1f) * u - s)); }
					float w = 2f * t - 2f; return 0.5f * (w * w * ((s + 1f) * w + s) + 2f);
				}
				case Ease.InElastic:
					if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
					return -(float)(Math.Pow(2, 10 * (t - 1f)) * Math.Sin(((t - 1f) - 0.075f) * TwoPi / 0.3f));
				case Ease.OutElastic:
					if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
					return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075f) * TwoPi / 0.3f)) + 1f;
				case Ease.InOutElastic:
				{
					if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
					float u = 2f * t - 1f;
					const float p = 0.45f, s = p / 4f;
					if (u < 0f) return -0.5f * (float)(Math.Pow(2, 10 * u) * Math.Sin((u - s) * TwoPi / p));
					return (float)(Math.Pow(2, -10 * u) * Math.Sin((u - s) * TwoPi / p)) * 0.5f + 1f;
				}
				case Ease.InBounce: return 1f - OutBounce(1f - t);
				case Ease.OutBounce: return OutBounce(t);
				case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * t)) : 0.5f * OutBounce(2f * t - 1f) + 0.5f;
				// DOTween's Flash eases flicker between the start and end values rather than
				// moving evenly as they do here.
				default: return t;  // Linear, Unset and the Flash eases
			}
		}

		static float OutBounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		}
	}
}
