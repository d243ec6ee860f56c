/*
 * Runs the first in-game tutorial sequence. Awake hides every content and maps step numbers 0, 1,
 * 5, 6, 8, 9 and 10 to localized lines; step 6 has three lines. Script and picture contents
 * receive their step's lines. Clicks report the step through OnStepFinished. NextContent advances
 * Step and either executes the next content or finishes.
 */
using System.Collections.Generic;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;

public class UITutorialInGameStep1 : UITutorialInGameBase
{
    [SerializeField]
    private GameObject DiceCoverObj = null;

    Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();

    private void Awake()
    {
        // The dice cover is shown only when the dice danger system is off and the cover object is
        // assigned.
        if (!SingletonGO<AppMGR>.Instance.UseDiceDangerSystem && DiceCoverObj != null)
        {
            DiceCoverObj.SetActive(true);
        }

        for (int i = 0; i < Contents.Length; ++i)
        {
            Contents[i].Visible = false;
        }

        List<string> tmpStr = new List<string>();
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_1"));
        scriptTextList.Add(0, tmpStr);

        tmpStr = new List<string>();
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_2"));
        scriptTextList.Add(1, tmpStr);

        tmpStr = new List<string>();
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_3"));
        scriptTextList.Add(5, tmpStr);

        tmpStr = new List<string>();
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_4"));
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_5"));
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_6"));
        scriptTextList.Add(6, tmpStr);

        tmpStr = new List<string>();
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_7"));
        scriptTextList.Add(8, tmpStr);


        tmpStr = new List<string>();
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_8"));
        scriptTextList.Add(9, tmpStr);

        tmpStr = new List<string>();
        tmpStr.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "IN_TUTORIAL_10"));
        scriptTextList.Add(10, tmpStr);
    }

    protected override void ExecuteScript(TutorialScript target)
    {
        // Steps with no entry, such as 2, 3, 4 and 7, keep whatever script the content already
        // has.
        if (scriptTextList.ContainsKey(Step))
        {
            target.SetScript(scriptTextList[Step]);
        }

        // A click finishes the step only once the script reports it is inactive; clicks while it
        // is active do nothing here.
        target.ClickCallback = () =>
        {
            if (!target.IsActive)
            {
                StepFinished();
            }
        };
    }

    /// <summary>
    /// Action contents finish the step on any click.
    /// </summary>
    protected override void ExecuteAction(TutorialAction target)
    {
        target.ClickCallback = () =>
        {
            StepFinished();
        };
    }

    protected override void ExecutePicture(TutorialPicture target)
    {
        if (scriptTextList.ContainsKey(Step))
        {
            target.SetScript(scriptTextList[Step]);
        }

        target.ClickCallback = () =>
        {
            if (!target.IsActive)
            {
                StepFinished();
            }
        };
    }

    private void StepFinished()
    {
        OnStepFinished?.Invoke(Step);
    }

    /// <summary>
    /// When the China flag is on, advancing from step 7 lands on 8, which becomes 10, so contents 8
    /// and 9 are skipped. If Contents has 10 or fewer entries, that jump ends the sequence.
    /// </summary>
    public override void NextContent()
    {
        if (SingletonGO<AppMGR>.Instance.UseInGameTutorialToChina)
        {
            ++Step;
            if(Step == 8 || Step == 9)
            {
                Step = 10;
            }

            if (Step >= Contents.Length)
            {
                Finished();
            }
            else
            {
                Execute();
            }
        }
        else if (++Step >= Contents.Length)
        {
           Finished();
        }
        else
        {
            Execute();
        }
    }
}
