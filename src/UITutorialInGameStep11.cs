/*
 * Runs one in-game tutorial sequence that can hide two dice-related objects, then steps through
 * its contents by index. Awake first checks the AppMGR flag, then hides every content and loads
 * localized lines for steps 1, 4, 5 and 7. Click callbacks report the current step through
 * OnStepFinished, and NextContent either runs the next content or calls Finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UITutorialInGameStep11 : UITutorialInGameBase
{
	[SerializeField]
	private GameObject DiceBackNumObj;

	[SerializeField]
	private GameObject FxSummonObj;

	private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

	private void Awake()
	{
		// When the dice danger system is off, both serialized objects are deactivated. Each object
		// is null-checked, so either one can be left unassigned.
		if (!SingletonGO<AppMGR>.Instance.UseDiceDangerSystem)
		{
			if (DiceBackNumObj != null)
			{
				DiceBackNumObj.SetActive(false);
			}
			if (FxSummonObj != null)
			{
				FxSummonObj.SetActive(false);
			}
		}
		for (int i = 0; i < base.Contents.Length; i++)
		{
			base.Contents[i].Visible = false;
		}
		// The keys skip some values, so steps 0, 2, 3 and 6 show no new text when they run.
		scriptTextList.Add(1, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_37")
		});
		scriptTextList.Add(4, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_38")
		});
		scriptTextList.Add(5, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_44")
		});
		scriptTextList.Add(7, new List<string>
		{
			SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_40")
		});
	}

	protected override void ExecuteScript(TutorialScript target)
	{
		if (scriptTextList.ContainsKey(base.Step))
		{
			target.SetScript(scriptTextList[base.Step]);
		}
		// The handler checks IsActive when the click happens, so clicks made while the script is
		// still active do nothing.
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
		// For example, with 8 contents, moving from Step 7 to 8 calls Finished.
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
