namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// The marks the adventure item popup keeps per weekday slot: IS_NO_CLEAR for a day the
    /// adventure is open (every day, or today), IS_CLEAR for the other days.
    /// </summary>
    public enum STATE_IDX
    {
        IS_CLEAR = 0,
        IS_NO_CLEAR = 1,
    }
}
