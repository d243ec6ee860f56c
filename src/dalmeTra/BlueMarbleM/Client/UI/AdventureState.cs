namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// An adventure's State as the server sends it (AdventureDetail.State).
    /// </summary>
    public static class AdventureState
    {
        /// <summary>
        /// 1 is the state every adventure menu treats as open: the slot is drawn plain, the start
        /// popup lets a trip start (the tutorial opens it so) and the materials the adventure drops
        /// are shown as obtainable. The space menu names it Complete (the airship is prepared).
        /// </summary>
        public enum State
        {
            Ready = 1,
            Complete = Ready,
        }
    }
}
