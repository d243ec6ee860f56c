/// <summary>
/// One row of the Tutorial_Quest table: a tutorial quest, its texts, reward and the quest after it
/// (-1 for none).
/// </summary>
public class CTutorialQuestDataInfo : CInfoBase
{
    public int TutorialIdx { get; set; }
    public int AfterTutorialIdx { get; set; }
    public int TutorialNameIdx { get; set; }
    public int QuestScript { get; set; }
    public int QuestDetail { get; set; }
    public int QuestCnt { get; set; }
    public int ShortCut { get; set; }
    public int RewardIdx { get; set; }
    public int RewardIdxType { get; set; }
    public int RewardCnt { get; set; }
    public int StartStringIdx { get; set; }
    public int StringCnt { get; set; }
}
