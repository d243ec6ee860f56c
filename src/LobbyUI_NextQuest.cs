/*
 * Pages through a tutorial's description strings in one label: Init looks up the tutorial row and
 * loads its strings, then OnClickNext steps through them and leaves the view after the last.
 */
using System.Collections.Generic;

public class LobbyUI_NextQuest : ViewController
{
    public UILabel DescLabel;

    private int DescStep;
    private int nextidx;
    private int afterTutorialIdx;
    private List<string> TutorialTypeStringList = new List<string>();


    public void Init(int nexttutorialidx)
    {
        nextidx = nexttutorialidx;

        DescStep = 0;

        CTutorialQuestDataInfo info = SingletonGO<TableMGR>.Instance.TutorialQuestData.FindFromTutorialIdx(nexttutorialidx);

        if (info != null)
            afterTutorialIdx = info.AfterTutorialIdx;

        if (info == null)
            return;

        // Reads StringCnt strings from consecutive indices, so a start of 500 with a count of 3
        // loads strings 500, 501 and 502.
        for (int i = 0; i < info.StringCnt; ++i)
            TutorialTypeStringList.Add(SingletonGO<StrMGR>.Instance.GetString(info.StartStringIdx + i));
        
        DescLabel.text = TutorialTypeStringList[DescStep];
    }

    public void OnClickNext()
    {
        DescStep++;

        if (DescStep >= TutorialTypeStringList.Count)
        {
            // An after-tutorial index of -1 triggers a shortcut move; any other value just closes
            // this view.
            if(afterTutorialIdx == -1)
                ComUtils.ShortCut.MoveShortCut(-1);
            else
                SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);

            return;
        }

        DescLabel.text = TutorialTypeStringList[DescStep];
    }
}
