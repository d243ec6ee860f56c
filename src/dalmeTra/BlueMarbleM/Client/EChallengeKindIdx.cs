namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// Challenge kinds (ChallengeKindIdx) the top menu picks its challenge icons by. The two
    /// win-count challenges are the permanent kinds (40000, 50000, as the challenge detail popup
    /// lays them out); the three collaboration challenges are 70001 (MuDo), 70002 (YulGang) and
    /// 70003 (rapper), as the challenge menus name them.
    /// </summary>
    public enum EChallengeKindIdx
    {
        WinCount3 = 40000,
        WinCount5 = 50000,
        Nightmare_MuDo = 70001,
        Nightmare_YulGang = 70002,
        Nightmare_RapperNudel = 70003,
    }
}
