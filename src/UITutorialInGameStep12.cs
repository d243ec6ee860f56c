/*
 * Runs a short in-game tutorial sequence whose only localized line belongs to step 1. Awake hides
 * all contents and loads that line. The Execute overrides hook click callbacks that pass the
 * current step to OnStepFinished, and NextContent advances until the index reaches the content
 * count.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class UITutorialInGameStep12 : UITutorialInGameBase
{
	private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

	private void Awake()
	{
		for (int i = 0; i < base.Contents.Length; i++)
		{
			base.Contents[i].Visible = false;
		}
		scriptTextList.Add(1, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_46")
		});
	}

	protected override void ExecuteScript(TutorialScript target)
	{
		// Every step except 1 runs without a SetScript call.
		if (scriptTextList.ContainsKey(base.Step))
		{
			target.SetScript(scriptTextList[base.Step]);
		}
		target.ClickCallback = delegate
		{
			if (!target.IsActive)
			{
				StepFinished();
			}
		};
	}

	protected override void ExecuteAction(TutorialAction target)
	{
		// An action click finishes the step at once, with no IsActive check.
		target.ClickCallback = delegate
		{
			StepFinished();
		};
	}

	protected override void ExecutePicture(TutorialPicture target)
	{
		if (scriptTextList.ContainsKey(base.Step))
		{
			target.SetScript(scriptTextList[base.Step]);
		}
		target.ClickCallback = delegate
		{
			if (!target.IsActive)
			{
				StepFinished();
			}
		};
	}

	public override void NextContent()
	{
		if (++base.Step >= base.Contents.Length)
		{
			Finished();
		}
		else
		{
			Execute();
		}
	}

	private void StepFinished()
	{
		if (OnStepFinished != null)
		{
			OnStepFinished(base.Step);
		}
	}
}
