/*
 * Drives a hold-and-release tutorial dice button. Pressing starts a progress-bar gauge that swings
 * back and forth; releasing stops it and turns the bar position into a total from 2 to 12, or -1
 * when it lands in an outer band. SelectNormalButton or SelectCriticalButton must run first,
 * because they assign activeProgressBar, which StartGauge, OnRelease and Reset read. Enabled gates
 * one press/release cycle: OnRelease clears it and Retry sets it again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using dalmeTra.BlueMarbleM.Client;
using dalmeTra.BlueMarbleM.Client.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityHelper;

public sealed class TutorialDiceButton : MonoBehaviour
{
	[SerializeField]
	private GameObject normalButtonObject;

	[SerializeField]
	private GameObject normalButtonCoverObject;

	[SerializeField]
	private GameObject criticalButtonObject;

	[SerializeField]
	private UIProgressBar normalProgressBar;

	[SerializeField]
	private UIProgressBar criticalProgressBar;

	[SerializeField]
	private UISprite normalIconTexture;

	[SerializeField]
	private UISprite criticalIconTexture;

	[SerializeField]
	private ItemUI_HeroSkillBtn heroCallButton;

	[SerializeField]
	private GameObject heroCallButton_Ready;

	[SerializeField]
	private GameObject heroCallButton_Active;

	[SerializeField]
	private GameObject getHeroEffect;

	[SerializeField]
	private GameObject dangerWordObject;

	[SerializeField]
	private GameObject DiceBackNumObj;

	[SerializeField]
	private GameObject FxSummonObj;

	private Tween tween;

	[HideInInspector]
	public float GaugeDuration = 1f;

	private string normalIconAssetName = string.Empty;

	private string criticalIconAssetName = string.Empty;

	public UnityAction OnDicePress;

	public UnityAction<int> OnDiceRelease;

	public bool Enabled { get; set; }

	public int Value { get; set; }

	private UIProgressBar activeProgressBar;

	private bool critical;

	public bool IsCoverActive
	{
		get
		{
			if (normalButtonCoverObject != null)
			{
				return normalButtonCoverObject.activeSelf;
			}
			return false;
		}
	}

	/// <summary>
	/// Without the danger system the cover is shown and the back-number and summon objects hidden;
	/// with it, the reverse. Each object is skipped when unassigned.
	/// </summary>
	private void Awake()
	{
		if (!SingletonGO<AppMGR>.Instance.UseDiceDangerSystem)
		{
			if (normalButtonCoverObject != null)
				normalButtonCoverObject.SetActive(true);
			if (DiceBackNumObj != null)
				DiceBackNumObj.SetActive(false);
			if (FxSummonObj != null)
				FxSummonObj.SetActive(false);
		}
		else
		{
			if (normalButtonCoverObject != null)
				normalButtonCoverObject.SetActive(false);
			if (DiceBackNumObj != null)
				DiceBackNumObj.SetActive(true);
			if (FxSummonObj != null)
				FxSummonObj.SetActive(true);
		}
	}

	/// <summary>
	/// Killing the running tween first keeps two tweens from driving the bar at once. The gauge
	/// setter moves the bar to its start value before DOTween.To reads it through the getter, so
	/// the yoyo swings between that start and endValue until OnRelease kills it.
	/// </summary>
	private void StartGauge(float duration)
	{
		if (tween != null && tween.IsPlaying())
		{
			tween.Kill();
		}
		float endValue = 1f;
		if (SingletonGO<AppMGR>.Instance.UseDiceDangerSystem)
		{
			if (critical)
			{
				endValue = SetCriticalGauge();
			}
			else
			{
				endValue = SetNormalGauge();
			}
		}
		else
		{
			// Without the danger system both buttons use the critical range.
			endValue = SetCriticalGauge();
		}
		tween = DOTween.To(() => activeProgressBar.value, delegate (float value)
		{
			activeProgressBar.value = value;
		}, endValue, duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
	}

	/// <summary>
	/// The bar swings from 0 to 0.697, which is also the divisor in CalculateDiceValue, so the
	/// swing covers the whole 0–999 scale.
	/// </summary>
	private float SetNormalGauge()
	{
		activeProgressBar.value = 0f;
		float result = 0.697f;
		return result;
	}

	private float SetCriticalGauge()
	{
		float result = 0.60909f;
		activeProgressBar.value = 0.0892f;
		return result;
	}

	/// <summary>
	/// Null, empty or unchanged names are ignored; otherwise the icon for the current mode gets the
	/// sprite and a width of 130.
	/// </summary>
	public void SetIcon(string assetName)
	{
		if (critical)
		{
			if (string.IsNullOrEmpty(assetName))
			{
				return;
			}
			if (criticalIconAssetName.Equals(assetName))
			{
				return;
			}
			criticalIconAssetName = assetName;
			criticalIconTexture.spriteName = assetName;
			criticalIconTexture.width = 130;
		}
		else
		{
			if (string.IsNullOrEmpty(assetName))
			{
				return;
			}
			if (normalIconAssetName.Equals(assetName))
			{
				return;
			}
			normalIconAssetName = assetName;
			normalIconTexture.spriteName = assetName;
			normalIconTexture.width = 130;
		}
	}

	public void OnProgressChange(float value)
	{
	}

	/// <summary>
	/// 127 or less and 873 or more give -1. Between them are bands for 2 to 12, most 74 wide, such
	/// as 166–239 giving 3.
	/// </summary>
	private int GetValue(int value)
	{
		if (value <= 127 || value >= 873)
			return -1;
		else if (value < 166)
			return 2;
		else if (value < 240)
			return 3;
		else if (value < 314)
			return 4;
		else if (value < 388)
			return 5;
		else if (value < 462)
			return 6;
		else if (value < 536)
			return 7;
		else if (value < 610)
			return 8;
		else if (value < 688)
			return 9;
		else if (value < 758)
			return 10;
		else if (value < 832)
			return 11;
		else
			return 12;
	}

	/// <summary>
	/// Example: 0.3485 / 0.697 = 0.5, times 999 is 499.5, truncated to 499, which is under 536 and
	/// gives 7.
	/// </summary>
	private int CalculateDiceValue(float value)
	{
		float ratio = value / 0.697f;
		value = ratio * 999f;
		return GetValue((int)value);
	}

	public void OnPress()
	{
		if (Enabled)
		{
			if (OnDicePress != null)
			{
				OnDicePress();
			}
			StartGauge(GaugeDuration);
		}
	}

	/// <summary>
	/// Value is computed only when OnDiceRelease has a listener; a -1 shows the danger word and is
	/// still passed on.
	/// </summary>
	public void OnRelease()
	{
		if (Enabled)
		{
			Enabled = false;
			if (tween != null && tween.IsPlaying())
			{
				tween.Kill();
			}
			if (OnDiceRelease != null)
			{
				Value = CalculateDiceValue(activeProgressBar.value);
				if (Value == -1)
				{
					ShowDangerWord();
				}
				OnDiceRelease(Value);
			}
		}
	}

	/// <summary>
	/// A -1 first becomes a random total from 2 to 12. For 9 the first roll of 1–6 is clamped up to
	/// at least 3, so the faces run from 3+6 to 6+3. For 4, Random.Range(1, 4) gives 1–3 and the
	/// second face is the rest.
	/// </summary>
	public List<int> SplitValue()
	{
		List<int> dice = new List<int>(2);
		if (Value == -1)
		{
			Value = Random.Range(2, 13);
		}
		if (Value > 6)
		{
			int minFirstDie = Value - 6;
			int firstDie = Mathf.Clamp(Random.Range(1, 7), minFirstDie, 7);
			dice.Add(firstDie);
			int secondDie = Value - firstDie;
			dice.Add(secondDie);
		}
		else
		{
			int firstDie = Mathf.Clamp(Random.Range(1, Value), 1, Value);
			dice.Add(firstDie);
			int secondDie = Value - firstDie;
			dice.Add(secondDie);
		}
		return dice;
	}

	public void Reset()
	{
		activeProgressBar.value = 0f;
		ShowHeroCallButton(false);
	}

	/// <summary>
	/// Showing plays the effect and sound at once and reveals the button a second later; hiding is
	/// immediate.
	/// </summary>
	public void ShowHeroCallButton(bool visible)
	{
		if (visible)
		{
			StartCoroutine(coShowHeroCallButton(visible));
		}
		else
		{
			getHeroEffect.SetActive(visible);
			heroCallButton.gameObject.SetActive(visible);
		}
	}

	private IEnumerator coShowHeroCallButton(bool visible)
	{
		getHeroEffect.SetActive(visible);
		MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("IN_HERO_GET", SoundInfoData.SoundType.FX);
		yield return new WaitForSeconds(1f);
		heroCallButton.gameObject.SetActive(visible);
		yield return null;
	}

	/// <summary>
	/// Any state other than 1 or 2 hides both objects.
	/// </summary>
	public void SetHeroCallButtonState(int state)
	{
		heroCallButton_Ready.SetActive(state == 1);
		heroCallButton_Active.SetActive(state == 2);
	}

	public void Retry()
	{
		Reset();
		Enabled = true;
		if (!base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The hide coroutine runs on CoroutineManager, so it still runs if this object is deactivated.
	/// </summary>
	public void ShowDangerWord()
	{
		dangerWordObject.SetActive(true);
		MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("DICE_BTN_DANGER", SoundInfoData.SoundType.FX);
		MonoSingleton<CoroutineManager>.Instance.StartCoroutine(Deactive(dangerWordObject, 2f));
	}

	/// <summary>
	/// Without the danger system the mode is still critical, but the normal button and bar are
	/// used.
	/// </summary>
	public void SelectCriticalButton()
	{
		if (SingletonGO<AppMGR>.Instance.UseDiceDangerSystem)
		{
			MonoSingleton<dalmeTra.BlueMarbleM.Client.SoundManager>.Instance.PlaySound("DICE_BTN_CRITICAL", SoundInfoData.SoundType.FX);
			normalButtonObject.SetActive(false);
			criticalButtonObject.SetActive(true);
			activeProgressBar = criticalProgressBar;
		}
		else
		{
			normalButtonObject.SetActive(true);
			criticalButtonObject.SetActive(false);
			activeProgressBar = normalProgressBar;
		}
		critical = true;
		Reset();
	}

	public void SelectNormalButton()
	{
		critical = false;
		activeProgressBar = normalProgressBar;
		normalButtonObject.SetActive(true);
		criticalButtonObject.SetActive(false);
		Reset();
	}

	private IEnumerator Deactive(GameObject target, float time)
	{
		yield return new WaitForSeconds(time);
		target.SetActive(false);
	}
}
