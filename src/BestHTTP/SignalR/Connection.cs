/*
 * Callback signatures and enums for a SignalR connection's lifecycle. OnStateChanged carries the
 * old and new ConnectionStates. OnPrepareRequestDelegate receives each HTTPRequest with the
 * RequestTypes value naming its kind. Both enums are numbered from zero in the listed order, so
 * reordering members changes their values.
 */
using BestHTTP.Extensions;
using BestHTTP.Authentication;

namespace BestHTTP.SignalR
{
    public delegate void OnConnectedDelegate(Connection connection);

    public delegate void OnClosedDelegate(Connection connection);

    public delegate void OnErrorDelegate(Connection connection, string error);

    public delegate void OnNonHubMessageDelegate(Connection connection, object data);

    public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);

    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

    public enum ConnectionStates
    {
        Initial,
        Authenticating,

        Negotiating,
        Connecting,

        Connected,
        Reconnecting,

        Closed
    }

    public enum RequestTypes
    {
        Negotiate,
        Connect,
        Start,
        Poll,
        Send,
        Reconnect,
        Abort,
        Ping
    }
}
