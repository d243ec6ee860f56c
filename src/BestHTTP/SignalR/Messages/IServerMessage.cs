/*
 * Hub messages carry an invocation id; server messages report their type and parse data.
 */
namespace BestHTTP.SignalR.Messages
{
    public interface IHubMessage
    {
        ulong InvocationId { get; }
    }

    public interface IServerMessage
    {
        MessageTypes Type { get; }

        void Parse(object data);
    }
}
