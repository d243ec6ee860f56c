/// <summary>
/// Holds one player's result entry with settable fields, except BattlePtVar, which only
/// SetBattlePtVar assigns by adding its two arguments, so 10 and 5 give 15.
/// </summary>
public sealed class ResultUserInfo
{
    public ResultUserInfo() { }

    public long UserId {
        get;
        set;
    }

    public int Ranking {
        get;
        set;
    }

    public int Team {
        get;
        set;
    }

    public int BattlePtVar {
        get;
        private set;
    }

    public int CharacterId {
        get;
        set;
    }

    public int CostumeId {
        get;
        set;
    }

    public string Nickname {
        get ;
        set ;
    }

    public int CharLevel {
        get;
        set;
    }

    public void SetBattlePtVar(int defCrown, int getCrown)
    {
        BattlePtVar = defCrown + getCrown;
    }
}
