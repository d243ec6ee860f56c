namespace BestHTTP.SocketIO.Events
{
    /// <summary>
    /// Callback used for event callbacks.
    /// </summary>
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);

    /// <summary>
    /// Callback used for acknowledgment.
    /// </summary>
    public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);
}
