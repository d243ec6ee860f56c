// Stands in for DOTween (DG.Tweening): the chained settings (SetEase, SetDelay, SetLoops, SetId, OnComplete...),
// the controls of a tween (Kill, IsPlaying, PlayForward) and the DO* shortcuts on Transform and Component.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		/// <summary>
		/// DOTween's setters hand back a null or killed tween untouched; these throw on null and
		/// still change a tween that has been killed.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; t.delayComplete = delay <= 0f; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
		/// <summary>true: the tween runs on unscaled time (Time.timeScale does not slow it).</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
		/// <summary>The duration becomes a speed (units a second), turned into a duration when the tween starts.</summary>
		public static T SetSpeedBased<T>(this T t) where T : Tween { t.isSpeedBased = true; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
	}

	public static class TweenExtensions
	{
		/// <summary>
		/// These three throw on a null tween, while DOTween checks for null, logs a warning and
		/// returns, with IsPlaying then giving false.
		/// </summary>
		public static void Kill(this Tween t, bool complete = false) { DOTween.KillTween(t, complete); }
		public static bool IsPlaying(this Tween t) { return t.active && t.isPlaying; }
		public static void PlayForward(this Tween t) { t.PlayDirection(false); }
	}

	public static class ShortcutExtensions
	{
		static TweenerCore<Vector3, Vector3, VectorOptions> Move(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, AxisConstraint axis, bool snapping)
		{
			TweenerCore<Vector3, Vector3, VectorOptions> t = DOTween.To(getter, setter, endValue, duration);
			t.plugOptions.axisConstraint = axis;
			t.plugOptions.snapping = snapping;
			t.target = target;
			return t;
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Move(target, () => target.position, x => target.position = x, endValue, duration, AxisConstraint.None, snapping);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Move(target, () => target.position, x => target.position = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y, snapping);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Move(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, AxisConstraint.None, snapping);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Move(target, () => target.localPosition, x => target.localPosition = x, new Vector3(endValue, 0f, 0f), duration, AxisConstraint.X, snapping);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Move(target, () => target.localPosition, x => target.localPosition = x, new Vector3(0f, endValue, 0f), duration, AxisConstraint.Y, snapping);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Move(target, () => target.localScale, x => target.localScale = x, endValue, duration, AxisConstraint.None, false);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			TweenerCore<Quaternion, Vector3, QuaternionOptions> t = DOTween.To(() => target.rotation, x => target.rotation = x, endValue, duration);
			t.plugOptions.rotateMode = mode;
			t.target = target;
			return t;
		}

		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			TweenerCore<Quaternion, Vector3, QuaternionOptions> t = DOTween.To(() => target.localRotation, x => target.localRotation = x, endValue, duration);
			t.plugOptions.rotateMode = mode;
			t.target = target;
			return t;
		}

		/// <summary>Turns the transform to look at towards (taken when the tween starts), on the constrained axis only if one is given.</summary>
		public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
		{
			TweenerCore<Quaternion, Vector3, QuaternionOptions> t = DOTween.To(() => target.rotation, x => target.rotation = x, towards, duration);
			t.plugOptions.lookAt = true;
			t.plugOptions.axisConstraint = axisConstraint;
			t.plugOptions.up = up ?? Vector3.up;
			t.target = target;
			return t;
		}

		/// <summary>Moves to endValue in numJumps hops of jumpPower height.</summary>
		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			TweenerCore<Vector3, Vector3, VectorOptions> path = new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.position, x => target.position = x, endValue, duration, new JumpPathPlugin(jumpPower, numJumps));
			path.plugOptions.snapping = snapping;
			path.easeType = Ease.Linear;
			path.target = target;
			Sequence s = DOTween.Sequence().Append(DOTween.Add(path));
			s.target = target;
			return s;
		}

		/// <summary>Kills the tweens whose target or id is this component.</summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}
	}
}
