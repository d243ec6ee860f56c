/*
 * Runs an in-game tutorial sequence with localized lines for steps 0 and 1. Awake hides every
 * content and fills the step-to-text map. Each Execute override wires a click callback that passes
 * Step to OnStepFinished, and NextContent increments Step and either finishes or runs the next
 * content.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class UITutorialInGameStep2 : UITutorialInGameBase
{
	private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

	private void Awake()
	{
		for (int i = 0; i < base.Contents.Length; i++)
		{
			base.Contents[i].Visible = false;
		}
		// Dictionary.Add throws on a duplicate key, so each step number may appear only once.
		scriptTextList.Add(0, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_11")
		});
		scriptTextList.Add(1, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_12")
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
			// The step is reported only while the script is inactive.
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

	private void StepFinished()
	{
		if (OnStepFinished != null)
		{
			OnStepFinished(base.Step);
		}
	}

	public override void NextContent()
	{
		// With 2 contents and Step at 1, the increment gives 2 and Finished is called.
		if (++base.Step >= base.Contents.Length)
		{
			Finished();
		}
		else
		{
			Execute();
		}
	}
}
