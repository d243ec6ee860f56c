/*
 * Runs an in-game tutorial sequence with text for step 0 and a two-line script for step 2. Awake
 * hides all contents before loading the text. The Execute overrides connect clicks to
 * OnStepFinished with the current step, and NextContent runs contents in index order until it
 * passes the end.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class UITutorialInGameStep3 : UITutorialInGameBase
{
	private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

	private void Awake()
	{
		for (int i = 0; i < base.Contents.Length; i++)
		{
			base.Contents[i].Visible = false;
		}
		scriptTextList.Add(0, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_13")
		});
		// Step 2 passes both strings to SetScript in list order: first IN_TUTORIAL_14, then
		// IN_TUTORIAL_15.
		scriptTextList.Add(2, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_14"),
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_15")
		});
	}

	protected override void ExecuteScript(TutorialScript target)
	{
		if (scriptTextList.ContainsKey(base.Step))
		{
			target.SetScript(scriptTextList[base.Step]);
		}
		target.ClickCallback = delegate
		{
			// An inactive script is the condition for reporting the step.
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
		// Reaching Step equal to Contents.Length ends the sequence through Finished.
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
