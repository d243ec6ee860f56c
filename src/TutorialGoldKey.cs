/*
 * Activates the object, plays goldkey_open, waits for it to end plus two seconds, plays
 * goldkey_close and waits again, then calls onComplete and deactivates itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public sealed class TutorialGoldKey : MonoBehaviour
{
	[SerializeField]
	private Animation animation;

	public void Execute(UnityAction onComplete)
	{
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
		StartCoroutine(Play(onComplete));
	}

	private IEnumerator Play(UnityAction onComplete)
	{
		animation.clip = animation.GetClip("goldkey_open");
		animation.Play();
		yield return new WaitUntil(() => !animation.isPlaying);
		yield return new WaitForSeconds(2f);
		animation.clip = animation.GetClip("goldkey_close");
		animation.Play();
		yield return new WaitUntil(() => !animation.isPlaying);
		if (onComplete != null)
		{
			onComplete();
		}
		gameObject.SetActive(false);
	}
}
