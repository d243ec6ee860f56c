namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// The kinds of the top menu's mission and achievement alert popup: the three mission tabs
    /// (101 daily, 102 weekly, 103 special; minus 101 gives the mission menu's tab index) and the
    /// achievements.
    /// </summary>
    public enum EMnAPopUp
    {
        Daily = 101,
        Weekly = 102,
        Special = 103,
        Achievement = 104,
    }
}
