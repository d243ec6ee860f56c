using BestHTTP.Logger;
using UnityEngine;

namespace BestHTTP.SocketIO.Transports
{
    /// <summary>
    /// Describes the possible states of the transport.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        /// Initial state.
        /// </summary>
        Connecting,

        /// <summary>
        /// Waiting for the open packet.
        /// </summary>
        Opening,

        /// <summary>
        /// Opened and ready to send/receive messages.
        /// </summary>
        Open,

        /// <summary>
        /// Closed.
        /// </summary>
        Closed,

        /// <summary>
        /// Paused.
        /// </summary>
        Paused
    }

    /// <summary>
    /// The possible transport implementations.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// POST and GET requests only.
        /// </summary>
        Polling,

        /// <summary>
        /// Using websocket connection for the whole communication.
        /// </summary>
        WebSocket
    }
}
