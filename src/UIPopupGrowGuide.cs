/*
 * Shows a guide dialogue one line at a time, taking the lines from the guide table entry named by
 * the last game result. That guide value is reset to STEP_NONE as soon as it is read, so the same
 * guide is not shown again. Each click, or the back key, moves to the next line, and the popup
 * removes itself after the last one.
 */
using static dalmeTra.BlueMarbleM.Client.Global;

public class UIPopupGrowGuide : ViewController
{
    public UILabel m_DialogueText;

    int m_TextIdx;
    int m_TextCnt;
    int m_ClickCnt;

    /// <summary>
    /// When no guide is pending, no text is loaded, but the back key still works.
    /// </summary>
    public override void CreateContents()
    {
        if (SingletonGO<UserAccount>.Instance.ThisResultGame.Guide != (int)AppConstants.GuideTutorialStep.STEP_NONE)
        {
            SetTextData();
        }

        AllowBackKey = true;
    }
    void SetTextData()
    {
        int Idx = SingletonGO<UserAccount>.Instance.ThisResultGame.Guide;
        SingletonGO<UserAccount>.Instance.ThisResultGame.Guide = (int)AppConstants.GuideTutorialStep.STEP_NONE;
        GrowGuideInfoData.GrowGuideData data = SingletonGO<TableMGR>.Instance.GrowGuideInfoData.FindByIndex(Idx);
        m_ClickCnt = 0;
        m_TextIdx = data.GuideStringIdx;
        m_TextCnt = data.GuideTextCnt;
        SetTextDialogue();
    }

    /// <summary>
    /// Returns false after showing a line and true once all are used. The lines shown are
    /// GuideTextCnt+1, because ClickCnt runs from 0 to TextCnt. For example, a count of 2 shows
    /// idx, idx+1 and idx+2, and the fourth click closes the popup.
    /// </summary>
    bool SetTextDialogue()
    {
        if (m_ClickCnt <= m_TextCnt)
        {
            m_DialogueText.text = SingletonGO<StrMGR>.Instance.GetString(m_TextIdx);
            m_ClickCnt++;
            m_TextIdx++;
            return false;
        }

        return true;
    }

    public void OnClickStep()
    {
        if (SetTextDialogue())
        {
            SingletonGO<ViewControllerMGR>.Instance.RemoveViewController(this, true);
        }
    }

    protected override void BackButton()
    {
        if (AllowBackKey)
            OnClickStep();
    }
}
