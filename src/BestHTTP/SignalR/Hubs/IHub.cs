/*
 * Contract for a SignalR hub bound to a Connection. Call sends a ClientMessage and returns a bool,
 * HasSentMessageId checks an id, and OnMethod and OnMessage take incoming server messages. The
 * delegates report calls, failures, progress and results.
 */
using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    public interface IHub
    {
        Connection Connection { get; set; }

        bool Call(ClientMessage msg);
        bool HasSentMessageId(ulong id);
        void Close();
        void OnMethod(MethodCallMessage msg);
        void OnMessage(IServerMessage msg);
    }

    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);

    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);

    public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);

    public delegate void OnMethodProgressDelegate(Hub hub, ClientMessage originialMessage, ProgressMessage progress);

    public delegate void OnMethodResultDelegate(Hub hub, ClientMessage originalMessage, ResultMessage result);
}
