/*
 * Controls a tutorial board piece: it plays animation clips by state, places itself on blocks and
 * moves with DOTween. Move(WayPoint) walks each target in turn, tagging tweens with the instance
 * ID so a new move kills the old one, calling OnStep after each arrival and pausing while that
 * target's Wait is set, then settles through Arrived. Happy, Sad and Skill play one clip and fall
 * back to idle when it stops; the under-board is hidden while moving.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class TutorialPlayer : MonoBehaviour
{
	public enum AnimationState
	{
		NONE,
		IDLE,
		MOVE,
		WALK,
		HAPPY,
		SAD,
		Skill
	}

	private Animation animation;

	public AnimationState State { get; private set; }

	public TutorialBlock AboveBlock { get; private set; }

	public GameObject UnderBoard { get; private set; }

	public int ColorIndex { get; set; }

	/// <summary>
	/// Starting at NONE lets Idle's guard pass so the idle clip really plays.
	/// </summary>
	private void Start()
	{
		State = AnimationState.NONE;
		animation = GetComponentInChildren<Animation>(true);
		Idle();
	}

	/// <summary>
	/// The board is parented here with zero offset and unit scale, then shown.
	/// </summary>
	public void SetUnderBoard(GameObject instance)
	{
		UnderBoard = instance;
		UnderBoard.SetParent(base.transform);
		UnderBoard.transform.localPosition = Vector3.zero;
		UnderBoard.transform.localScale = Vector3.one;
		VisibleUnderBoard(true);
	}

	public void VisibleUnderBoard(bool visible)
	{
		if (!(UnderBoard == null))
		{
			UnderBoard.SetActive(visible);
		}
	}

	public void WarpBlock(TutorialBlock block)
	{
		AboveBlock = block;
		base.transform.position = AboveBlock.GetPosition();
		base.transform.localRotation = Quaternion.Euler(0f, 135f, 0f);
	}

	/// <summary>
	/// NONE maps to no clip and nothing plays; a clip missing from the Animation is skipped,
	/// leaving the current one running.
	/// </summary>
	private void PlayAnimation(AnimationState state, float fadeLength = 0.2f)
	{
		string text = string.Empty;
		switch (state)
		{
		case AnimationState.IDLE:
			text = "idle";
			break;
		case AnimationState.WALK:
			text = "walk";
			break;
		case AnimationState.MOVE:
			text = "move";
			break;
		case AnimationState.HAPPY:
			text = "happy";
			break;
		case AnimationState.SAD:
			text = "sad";
			break;
		case AnimationState.Skill:
			text = "skill";
			break;
		}
		if (!string.IsNullOrEmpty(text))
		{
			AnimationClip clip = animation.GetClip(text);
			if (clip == null)
			{
				return;
			}
			animation.clip = clip;
			animation.CrossFade(text, fadeLength);
		}
	}

	/// <summary>
	/// Calls while already happy are ignored, so one return-to-idle coroutine runs per reaction.
	/// </summary>
	public void Happy()
	{
		if (State != AnimationState.HAPPY)
		{
			State = AnimationState.HAPPY;
			PlayAnimation(State);
			StartCoroutine(WaitAnimation("happy", delegate
			{
				State = AnimationState.IDLE;
				PlayAnimation(State);
			}));
		}
	}

	public void Sad()
	{
		if (State != AnimationState.SAD)
		{
			State = AnimationState.SAD;
			PlayAnimation(State);
			StartCoroutine(WaitAnimation("sad", delegate
			{
				State = AnimationState.IDLE;
				PlayAnimation(State);
			}));
		}
	}

	public void Skill()
	{
		if (State != AnimationState.Skill)
		{
			State = AnimationState.Skill;
			PlayAnimation(State);
			StartCoroutine(WaitAnimation("skill", delegate
			{
				State = AnimationState.IDLE;
				PlayAnimation(State);
			}));
		}
	}

	public void Idle()
	{
		if (State != AnimationState.IDLE)
		{
			State = AnimationState.IDLE;
			PlayAnimation(State);
			base.transform.DOScale(Vector3.one, 0.5f);
			FrontLookAt();
		}
	}

	/// <summary>
	/// Unlike Idle this has no state guard, so it always resets clip, scale and facing, and it
	/// shows the under-board again.
	/// </summary>
	private void Arrived()
	{
		State = AnimationState.IDLE;
		PlayAnimation(State);
		base.transform.DOScale(Vector3.one, 0.5f);
		FrontLookAt();
		VisibleUnderBoard(true);
	}

	public void Move(WayPoint wayPoint)
	{
		StartCoroutine(MoveAction(wayPoint));
	}

	/// <summary>
	/// A non-looping clip is waited on until the Animation stops playing; for a looping or missing
	/// clip the callback runs at once.
	/// </summary>
	private IEnumerator WaitAnimation(string clipName, UnityAction callback)
	{
		AnimationClip clip = animation.GetClip(clipName);
		if (clip != null && !clip.isLooping)
		{
			while (animation.isPlaying)
			{
				yield return null;
			}
		}
		if (callback != null)
		{
			callback();
		}
	}

	private IEnumerator MoveAction(WayPoint wayPoint)
	{
		// An empty target list does nothing, not even OnComplete.
		if (wayPoint.Targets.Count > 0)
		{
			VisibleUnderBoard(false);
			int count = 0;
			if (DOTween.IsTweening(GetInstanceID()))
			{
				DOTween.Kill(GetInstanceID());
			}
			base.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);
			State = AnimationState.MOVE;
			PlayAnimation(State);
			while (true)
			{
				if (count >= wayPoint.Targets.Count)
				{
					break;
				}
				TargetInfo info = wayPoint.Targets[count];
				TutorialBlock targetBlock = info.Block;
				Vector3 target = targetBlock.GetPosition();
				Vector3 direction = target - base.transform.position;
				base.transform.LookAt(target);
				bool finished = false;
				base.transform.DOLocalMove(target, info.Duration).SetTarget(GetInstanceID()).SetEase(Ease.Linear)
					.OnComplete(delegate
					{
						finished = true;
					});
				while (!finished)
				{
					yield return null;
				}
				count++;
				AboveBlock = targetBlock;
				if (wayPoint.OnStep != null)
				{
					wayPoint.OnStep(info);
				}
				// Holds here for as long as info.Wait is true.
				while (info.Wait)
				{
					yield return null;
				}
			}
			AboveBlock = wayPoint.LastBlock;
			Arrived();
			if (wayPoint.OnComplete != null)
			{
				wayPoint.OnComplete();
			}
		}
	}

	/// <summary>
	/// Ends through Idle, whose guard passes because State is MOVE by then.
	/// </summary>
	public void Move(Vector3 target, float duration)
	{
		if (DOTween.IsTweening(GetInstanceID()))
		{
			DOTween.Kill(GetInstanceID());
		}
		base.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f);
		Vector3 direction = target - base.transform.position;
		base.transform.LookAt(target);
		State = AnimationState.MOVE;
		PlayAnimation(State);
		base.transform.DOLocalMove(target, duration).SetTarget(GetInstanceID()).SetEase(Ease.Linear)
			.OnComplete(delegate
			{
				Idle();
			});
	}

	/// <summary>
	/// Turns back to the 135-degree yaw that WarpBlock also sets; onComplete runs after the tween
	/// ends.
	/// </summary>
	public void FrontLookAt(float duration = 0.5f, UnityAction onComplete = null)
	{
		base.transform.DOLocalRotate(new Vector3(0f, 135f, 0f), duration).OnComplete(delegate
		{
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}
}
