namespace dalmeTra.BlueMarbleM.Client
{
    /// <summary>
    /// How ActionMGR.RequestAction queues an action: ByOrder waits in the reserved queue and joins
    /// the waypoints in order, Immediate enters at once and runs beside the current waypoint,
    /// AfterActivePlayerIsDone stays reserved until the current player has finished acting.
    /// </summary>
    public enum ActionQueueType
    {
        ByOrder,
        Immediate,
        AfterActivePlayerIsDone,
    }
}
