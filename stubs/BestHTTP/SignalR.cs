// Stand-in for the SignalR types of BestHTTP (the BestHTTP plugin for Unity) that the plugin's pieces
// in src/BestHTTP/SignalR name: Connection, Hub, the messages, TransportBase, TransportStates and
// IAuthenticationProvider. The game opens no SignalR connection, so they carry no members.
namespace BestHTTP.SignalR
{
    public sealed class Connection
    {
    }
}

namespace BestHTTP.SignalR.Hubs
{
    public class Hub
    {
    }
}

namespace BestHTTP.SignalR.Messages
{
    public struct ClientMessage
    {
    }

    public sealed class MethodCallMessage
    {
    }

    public sealed class ResultMessage
    {
    }

    public sealed class FailureMessage
    {
    }

    public sealed class ProgressMessage
    {
    }
}

namespace BestHTTP.SignalR.Transports
{
    public enum TransportStates
    {
        Initial,
        Connecting,
        Reconnecting,
        Starting,
        Started,
        Closing,
        Closed
    }

    public abstract class TransportBase
    {
    }
}

namespace BestHTTP.SignalR.Authentication
{
    public interface IAuthenticationProvider
    {
    }
}
