/*
 * Dice number label whose Number setter sets the text at full alpha. SetDelay deactivates the
 * object after a delay, and disabling hides the stat, danger and lucky sprites.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public sealed class UI_DiceNumber : MonoBehaviour
{
	[SerializeField]
	private UILabel label;

	public UISprite sptDouble;

	public UISprite stat;

	public UISprite lucky;

	public UISprite danger;

	public UILabel tripleTxt;

	private Coroutine coroutine;

	public int Number
	{
		set
		{
			label.text = value.ToString();
			label.alpha = 1f;
		}
	}

	private void OnDisable()
	{
		stat.gameObject.SetActive(false);
		danger.gameObject.SetActive(false);
		lucky.gameObject.SetActive(false);
	}

	public void SetDelay(float delay)
	{
		// Stopping the previous coroutine keeps only the latest delay in effect. For example,
		// SetDelay(2) followed by SetDelay(1) hides the object one second after the second call.
		if (coroutine != null)
		{
			StopCoroutine(coroutine);
		}
		coroutine = StartCoroutine(coRecycle(delay));
	}

	private IEnumerator coRecycle(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.gameObject.SetActive(false);
	}
}
