/*
 * Critical-roll number display. Each Number set restores full label alpha and restarts
 * PlayAnimation, which waits for the Animation to finish, fades the label out over half a second
 * with DOTween and then deactivates the object.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public sealed class UI_DiceCriticalNumber : MonoBehaviour
{
	[SerializeField]
	private Animation animation;

	[SerializeField]
	private UILabel label;

	public UISprite sptDouble;

	public UISprite stat;

	public UILabel tripleTxt;
	
	private Coroutine coroutine;

	public int Number
	{
		set
		{
			label.text = value.ToString();
			label.alpha = 1f;
			if (coroutine != null)
			{
				StopCoroutine(coroutine);
			}
			coroutine = StartCoroutine(PlayAnimation());
		}
	}

	private void OnDisable()
	{
		// Disabling hides the stat and double sprites, so the next enable starts with them hidden.
		stat.gameObject.SetActive(false);
		sptDouble.gameObject.SetActive(false);
	}

	private IEnumerator PlayAnimation()
	{
		animation.Play();
		while (animation.isPlaying)
		{
			yield return null;
		}
		DOTween.To(() => label.alpha, alpha => label.alpha = alpha, 0f, 0.5f).OnComplete(() =>
		{
			this.gameObject.SetActive(false);
		});
	}
}
