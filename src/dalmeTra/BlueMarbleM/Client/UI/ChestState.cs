namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// The state of a PvP reward chest slot, as the server sends it (ChestReadyData.State): 0 can
    /// start unlocking, 1 is unlocking (counting down), 2 is unlocked and can be opened. The PvP
    /// menu turns the waiting chests (0) into 4, locked, while another one is unlocking. None is
    /// an empty slot, for which the server sends no chest.
    /// </summary>
    public enum ChestState
    {
        ReleasePossible = 0,
        Releasing = 1,
        Compelete = 2,
        None = 3,
        Locked = 4,
    }
}
