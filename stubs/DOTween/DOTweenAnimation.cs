// Stands in for DOTween Pro (DG.Tweening.DOTweenAnimation): the component that a scene set up with one tween
// of its GameObject (move, rotate or scale to an end value). It makes its tween when it wakes, plays it at
// once if autoPlay, and DOPlay/DORestart/DORewind/DOPause/DOKill... act on the tweens of its GameObject.
// With no scene data its animationType is None: its tween then only lasts `duration` and moves nothing.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale }
}

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public DOTweenAnimationType animationType;
		public float delay;
		public float duration = 1f;
		public Ease easeType = DOTween.DefaultEase;
		public LoopType loopType;
		public int loops = 1;
		public string id = "";
		public bool isRelative;
		public bool isIndependentUpdate;
		public bool autoKill = true;
		public bool autoPlay = true;
		public Vector3 endValueV3;
		public Tween tween;

		void Awake() { CreateTween(); }

		void OnDestroy()
		{
			if (tween != null) tween.Kill();
			tween = null;
		}

		void CreateTween()
		{
			Transform tr = transform;
			Tween t;
			switch (animationType)
			{
				case DOTweenAnimationType.Move: t = tr.DOMove(endValueV3, duration); break;
				case DOTweenAnimationType.LocalMove: t = tr.DOLocalMove(endValueV3, duration); break;
				case DOTweenAnimationType.Rotate: t = tr.DORotate(endValueV3, duration); break;
				case DOTweenAnimationType.LocalRotate: t = tr.DOLocalRotate(endValueV3, duration); break;
				case DOTweenAnimationType.Scale: t = tr.DOScale(endValueV3, duration); break;
				default: float idle = 0f; t = DOTween.To(() => idle, x => idle = x, 1f, duration); break;
			}
			t.isRelative = isRelative;
			t.SetTarget(gameObject).SetDelay(delay).SetLoops(loops, loopType).SetEase(easeType).SetUpdate(isIndependentUpdate);
			t.autoKill = autoKill;
			if (!string.IsNullOrEmpty(id)) t.SetId(id);
			Tween made = t;
			t.onKill = () => { if (tween == made) tween = null; };
			t.isPlaying = autoPlay;
			tween = t;
		}

		// A tween that was killed (auto-kill at its end) is made again when asked to play.
		void Ensure() { if (tween == null) { CreateTween(); tween.isPlaying = false; } }

		public void DOPlay() { Ensure(); DOTween.Each(gameObject, t => t.isPlaying = t.active && !t.isComplete); }
		public void DOPlayForward() { Ensure(); DOTween.Each(gameObject, t => t.PlayDirection(false)); }
		public void DOPlayBackwards() { Ensure(); DOTween.Each(gameObject, t => t.PlayDirection(true)); }
		public void DOPause() { DOTween.Each(gameObject, t => t.isPlaying = false); }
		public void DORewind() { DOTween.Each(gameObject, t => t.Rewind(true)); }
		public void DORestart(bool fromHere = false) { if (fromHere && isRelative) DOKill(); Ensure(); DOTween.Each(gameObject, t => t.Restart(true)); }
		public void DOKill() { DOTween.Kill(gameObject); tween = null; }
	}
}
