/*
 * Shows the critical-dice guide text, chosen by Set from an order (1 to 3) and a remaining
 * critical count (1 to 3). Only order 1 with count 1 runs the scripted sequence: six script keys
 * typed one after another, advanced by taps or by a delay after each line finishes. It also waits
 * for the camera and dice word and then sets Time.timeScale to 0. Every other case types a single
 * line and closes after the delay. Each line registers OnFinished on the typewriter, which starts
 * DelayNextScript. That in turn calls NextScript or Close. Close invokes OnCloseCallback once and
 * returns the object to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using UnityHelper;
using dalmeTra.BlueMarbleM.Client;

public sealed class GameUI_GuideCritical : ViewController
{
	[SerializeField]
	private GameObject scriptRoot;
	[SerializeField]
	private UILabel scriptLabel;
	[SerializeField]
	private TypewriterEffect typewriterEffect;
	[SerializeField]
	private GameObject guideBlockRoot;
	[SerializeField]
	private GameObject[] guideSteps;

	/// <summary>
	/// Position in scripts; SetText also uses it to pick which guide step highlight is shown.
	/// </summary>
	private int index;
	private int order;
	private int remainCriticalCount;
	/// <summary>
	/// True only for the scripted sequence; it decides whether the delay advances or closes,
	/// whether taps do anything, and whether guideBlockRoot is shown.
	/// </summary>
	private bool scriptAction;
	/// <summary>
	/// At most one pending delay; OnFinished stops the old one before starting a new one.
	/// </summary>
	private Coroutine delayCoroutine;

	public UnityAction OnCloseCallback;

	[SerializeField]
	private float delayTime = 2;
	/// <summary>
	/// ShowRemainCriticalCount shows 3 minus the remaining count.
	/// </summary>
	private int maximumCriticalCount = 3;
	private List<string> scripts = new List<string>();
	
	/// <summary>
	/// Awake runs once per component, so the script list is filled once and not duplicated by later
	/// Set calls.
	/// </summary>
	private void Awake()
	{
		AllowBackKey = true;

		index = 0;
		Initialize();
	}
	
	private void Initialize()
	{
		scripts.Add("GUIDE_CRITICAL_ACT1_STEP1");
		scripts.Add("GUIDE_CRITICAL_ACT1_STEP2");
		scripts.Add("GUIDE_CRITICAL_ACT1_STEP3");
		scripts.Add("GUIDE_CRITICAL_ACT1_STEP4");
		scripts.Add("GUIDE_CRITICAL_ACT1_STEP5");
		scripts.Add("GUIDE_CRITICAL_ACT1_STEP6");
	}
	
	private void OnFinished()
	{
        if (delayCoroutine != null)
            StopCoroutine(delayCoroutine);

        // A coroutine cannot be started on an inactive object, so no delay is started once the
        // guide is hidden.
        if (gameObject.activeSelf)
			delayCoroutine = StartCoroutine(DelayNextScript(delayTime));
    }
	
	/// <summary>
	/// Counts unscaled time because WaitCameraZoom sets Time.timeScale to 0. With delayTime 2 it
	/// loops until more than 2 seconds have passed, then advances in scripted mode or closes
	/// otherwise.
	/// </summary>
	private IEnumerator DelayNextScript(float time)
	{
		float elapsedTime = 0;
		
		while (elapsedTime <= time)
		{
			elapsedTime += Time.unscaledDeltaTime;
			yield return null;
		}
		
		if (scriptAction)
			NextScript();
		else
			Close();
	}

    /// <summary>
    /// Resets index and scriptAction on each call. An order outside 1 to 3 closes at once; a count
    /// outside 1 to 3 under a known order sets no text.
    /// </summary>
    public void Set(int order, int remainCriticalCount)
	{
        gameObject.SetActive(true);

		this.index = 0;
		this.scriptAction = false;
        this.order = order;
        this.remainCriticalCount = remainCriticalCount;
		
		switch (this.order)
		{
		    case 1:
			switch (this.remainCriticalCount)
			{
			case 1:
					// Runs alongside the typing; the first line starts at once and does not wait
					// for the zoom.
					StartCoroutine(WaitCameraZoom());
					scriptAction = true;
					SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, scripts[index]));
				break;
			case 2:
				ShowRemainCriticalCount();
				SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, "GUIDE_CRITICAL_ACT2_AI1_STEP2"));
				break;
			case 3:
				ShowRemainCriticalCount();
				SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, "GUIDE_CRITICAL_ACT2_AI1_STEP3"));
				break;
			}
			break;
		case 2:
			ShowRemainCriticalCount();
			switch (this.remainCriticalCount)
			{
			case 1:
				SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, "GUIDE_CRITICAL_ACT2_AI2_STEP1"));
				break;
			case 2:
				SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, "GUIDE_CRITICAL_ACT2_AI2_STEP2"));
				break;
			case 3:
				SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, "GUIDE_CRITICAL_ACT2_AI2_STEP3"));
				break;
			}
			break;
		case 3:
			ShowRemainCriticalCount();
			switch (this.remainCriticalCount)
			{
			case 1:
				SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, "GUIDE_CRITICAL_ACT2_AI3_STEP1"));
				break;
			case 2:
				SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, "GUIDE_CRITICAL_ACT2_AI3_STEP2"));
				break;
			case 3:
				SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, "GUIDE_CRITICAL_ACT2_AI3_STEP3"));
				break;
			}
			break;
		default:
			Close();
			break;
        }

        guideBlockRoot.SetActive(scriptAction);
    }

	/// <summary>
	/// When zoom is on, waits for the camera to reach Ready plus 2 seconds, then waits for the
	/// critical word to end, and finally freezes game time.
	/// </summary>
	private IEnumerator WaitCameraZoom()
	{
		if (Config.GetIsZoom())
		{
			while (SingletonGO<CamMGR>.Instance.GetState() != CamMGR.States.Ready)
				yield return null;

			yield return new WaitForSeconds(2f);
		}

		while(SingletonGO<DiceMGR>.Instance.diceBtnUI.IsPlayingCriticalWord)
			yield return null;
		
		Time.timeScale = 0;
	}

	private void SetText(string text)
	{
		// Index 3 shows the first step highlight, index 4 the second, and any other index hides
		// both.
		if (index == 3)
		{
			guideSteps[0].SetActive(true);
			guideSteps[1].SetActive(false);
		}
		else if (index == 4)
		{
			guideSteps[0].SetActive(false);
			guideSteps[1].SetActive(true);
			
		}
		else
		{
			guideSteps[0].SetActive(false);
			guideSteps[1].SetActive(false);
		}
		
		scriptLabel.text = text;
		
		// On the last script (index 5) the scripted sequence also shows the remaining count tip.
		if (scriptAction && index == 5)
		{
			ShowRemainCriticalCount();
		}
		
		typewriterEffect.ResetToBeginning();

        // The true argument makes the callback one-shot, so each typed line fires OnFinished once.
        EventDelegate.Add(typewriterEffect.onFinished, OnFinished, true);
    }
	
	private void ShowRemainCriticalCount()
	{
		// For example, remaining 1 gives a tip count of 2, while remaining 3 gives 0 and shows no
		// tip.
		int count = maximumCriticalCount - remainCriticalCount;
		if (count > 0)
		{
			//GuideDice btn
			SingletonGO<DiceMGR>.Instance.diceBtnUI.ShowGuideCriticalTip = true;
			SingletonGO<DiceMGR>.Instance.diceBtnUI.GuideCriticalCount = count;
		}
	}
	
	private void Finished()
	{
		if (scriptAction)
			Close();
	}
	
	private void NextScript()
	{
		// Pre-increment: after index 5 it becomes 6, equal to scripts.Count, and the sequence
		// finishes.
		if (++index >= scripts.Count)
		{
			Finished();
            return;
		}
		
		SetText(SingletonGO<StrMGR>.Instance.GetString(Category.GUIDE, scripts[index]));
	}

	/// <summary>
	/// Ignored outside scripted mode. A tap while typing completes the line, and a tap after that
	/// advances; either way the pending delay is cancelled.
	/// </summary>
	public void OnClickNext()
	{
		if(scriptAction)
		{
            if (delayCoroutine != null)
                StopCoroutine(delayCoroutine);

			if (typewriterEffect.isActive)
			{
				typewriterEffect.Finish();
			}
			else
			{
				NextScript();
			}
        }
    }

    protected override void BackButton()
    {
        OnClickNext();
    }
	
	/// <summary>
	/// The callback is cleared after one call so a pooled reuse does not invoke it again.
	/// </summary>
	public override void Close()
	{
        if (delayCoroutine != null)
            StopCoroutine(delayCoroutine);

        if (OnCloseCallback != null)
			OnCloseCallback();
        OnCloseCallback = null;

        InGamePoolManager.Recycle(gameObject, 0f);
    }
}
