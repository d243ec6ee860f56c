namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// An adventure group's State (AdventureGroup.State), as the adventure menu reads it: 0 is
    /// closed (no panel shown); 1 ready to start, 2 under way and 3 done are the open states.
    /// </summary>
    public enum ADVENTURE_STATE_IDX
    {
        CLOSE = 0,
    }
}
