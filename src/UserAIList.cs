/// <summary>
/// A serializable record of one listed player: rank, AI level, friend fields, id, nickname, profile
/// image, nation, character and battle points.
/// </summary>
[System.Serializable]
public class UserAIList {
    public int Rank;
    public int AILevel;
    public int friend;
    public int friendInvite;
    public long UserId;
    public string NickName;
    public string ProfileImage;
    public string Nation;
    public int CharIdx;
    public int CharLevel;
    public int BattlePt;
    public int LoginDate;
    public int friendRequest;
}
