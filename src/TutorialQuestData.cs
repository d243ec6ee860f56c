/*
 * Finds a tutorial quest row by TutorialIdx through a linear search, giving null when no row
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("Tutorial_Quest")]
public class TutorialQuestData : BaseResourceData<List<CTutorialQuestDataInfo>>
{

    public TutorialQuestData(string name) : base(name, typeof(TutorialQuestData))
    { }

    public CTutorialQuestDataInfo FindFromTutorialIdx(int Idx)
    {
        return Value.Find(item => item.TutorialIdx == Idx);

    }
}
