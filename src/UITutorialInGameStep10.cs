/*
 * Runs one in-game tutorial sequence and attaches localized lines to steps 1, 2 and 3. Awake hides
 * every content and loads the text. The Execute overrides wire click callbacks that report the
 * current step through OnStepFinished, and NextContent moves the index forward until it passes the
 * last content.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class UITutorialInGameStep10 : UITutorialInGameBase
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
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_34")
		});
		scriptTextList.Add(2, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_35")
		});
		scriptTextList.Add(3, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_36")
		});
	}

	protected override void ExecuteScript(TutorialScript target)
	{
		// A step with no entry, such as step 0, gets no SetScript call at all.
		if (scriptTextList.ContainsKey(base.Step))
		{
			target.SetScript(scriptTextList[base.Step]);
		}
		target.ClickCallback = delegate
		{
			// A click finishes the step only after the script reports that it is no longer active.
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
		// Step is incremented before the check, so with 4 contents and Step at 3 it becomes 4 and
		// Finished runs instead of Execute.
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
