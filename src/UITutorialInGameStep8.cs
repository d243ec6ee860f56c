/*
 * Runs an in-game tutorial sequence whose one localized line is shown at step 1. Awake hides all
 * contents and loads that line. The Execute overrides wire clicks to OnStepFinished, and
 * NextContent runs the contents in order until the index passes the last one.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class UITutorialInGameStep8 : UITutorialInGameBase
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
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_29")
		});
	}

	protected override void ExecuteScript(TutorialScript target)
	{
		// Any step other than 1 misses the lookup and gets no SetScript.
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
		if (OnStepFinished != null)
		{
			// The step passed on is the current Step, before NextContent increments it.
			OnStepFinished(base.Step);
		}
	}
}
