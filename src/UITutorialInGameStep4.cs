/*
 * Runs an in-game tutorial sequence with localized lines for steps 1 and 2. Awake hides every
 * content and loads the map. The Execute overrides attach click callbacks that report Step through
 * OnStepFinished, and NextContent advances Step until it reaches the content count.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class UITutorialInGameStep4 : UITutorialInGameBase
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
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_17")
		});
		scriptTextList.Add(2, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_18")
		});
	}

	protected override void ExecuteScript(TutorialScript target)
	{
		// For step 0 the lookup misses, so the target receives no text from this map.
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
		// The picture, like the script, reports only after it becomes inactive.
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
		// The pre-increment means Execute always sees the new step value.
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
