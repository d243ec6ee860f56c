/// <summary>
/// One row of the DailyQuest table: a daily quest, its texts and its reward (an item and quest
/// points).
/// </summary>
public class CDailyQuestInfo : CInfoBase
{
    public int QuestIdx { get; set; }
    public int QuestScript { get; set; }
    public int QuestDetail { get; set; }
    public int QuestCnt { get; set; }
    public int ShortCut { get; set; }
    public int RewardType { get; set; }
    public int RewardIdx { get; set; }
    public int RewardCnt { get; set; }
    public int RewardQP { get; set; }
}
