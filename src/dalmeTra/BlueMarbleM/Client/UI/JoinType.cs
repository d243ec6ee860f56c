namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// The join kind sent as Mode with PacketSend.JoinGame. The friend list joins the friendly
    /// room the lobby named (REENTER); the matchmaking join of AppMGR sends 2, which the project
    /// does not name. The project gives no number for REENTER: it takes 1.
    /// </summary>
    public enum JoinType
    {
        REENTER = 1,
    }
}
