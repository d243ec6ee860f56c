/*
 * Runs an in-game tutorial sequence with a single localized line, used at step 1. Awake hides all
 * contents and builds the map. Clicks report the current step through OnStepFinished, and
 * NextContent either executes the next index or calls Finished once the indices run out.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class UITutorialInGameStep5 : UITutorialInGameBase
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
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_19")
		});
	}

	protected override void ExecuteScript(TutorialScript target)
	{
		// Steps other than 1 skip SetScript.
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
		// If no listener is attached, a finished step is not reported.
		if (OnStepFinished != null)
		{
			OnStepFinished(base.Step);
		}
	}
}
