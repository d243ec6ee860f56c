/*
 * Runs an in-game tutorial sequence with localized lines at steps 1, 4, 6 and 7. Awake hides every
 * content and fills the map. Execute overrides attach click handlers that send the current Step to
 * OnStepFinished, and NextContent advances Step, calling Finished once it reaches Contents.Length
 * and Execute otherwise.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class UITutorialInGameStep7 : UITutorialInGameBase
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
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_23")
		});
		// Steps 0, 2, 3 and 5 have no key, so no SetScript call is made for them.
		scriptTextList.Add(4, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_25")
		});
		scriptTextList.Add(6, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_27")
		});
		scriptTextList.Add(7, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_28")
		});
	}

	protected override void ExecuteScript(TutorialScript target)
	{
		if (scriptTextList.ContainsKey(base.Step))
		{
			target.SetScript(scriptTextList[base.Step]);
		}
		// The step is reported only from a click made after the script has become inactive.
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
		// Any action click reports the step immediately.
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
		// For example, with 8 contents, moving from Step 7 to 8 ends the sequence.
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
