using System;

using BestHTTP.Extensions;
using BestHTTP.WebSocket.Frames;
using BestHTTP.Logger;

namespace BestHTTP.WebSocket
{
    /// <summary>
    /// Delegate for the WebSocket's OnOpen event.
    /// </summary>
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    /// <summary>
    /// Delegate for the WebSocket's OnMessage event.
    /// </summary>
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    /// <summary>
    /// Delegate for the WebSocket's OnBinary event.
    /// </summary>
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);

    /// <summary>
    /// Delegate for the WebSocket's OnClosed event.
    /// </summary>
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);

    /// <summary>
    /// Delegate for the WebSocket's OnError event.
    /// </summary>
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    /// <summary>
    /// Delegate for the WebSocket's OnErrorDesc event.
    /// </summary>
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);

    /// <summary>
    /// Delegate for the WebSocket's OnIncompleteFrame event.
    /// </summary>
    public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, WebSocketFrameReader frame);
}
