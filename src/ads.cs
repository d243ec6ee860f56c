/// <summary>
/// Serializable ad record of AdIdx, RewardCnt and RemindTime integers for JSON binding.
/// </summary>
[System.Serializable]
public class ads {
    public int AdIdx;
    public int RewardCnt;
    public int RemindTime;
}
