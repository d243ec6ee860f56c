/*
 * Byte-backed protocol versions and transport choices, both numbered from zero.
 */
namespace BestHTTP.SignalR
{
    public enum ProtocolVersions : byte
    {
        Protocol_2_0,
        Protocol_2_1,
        Protocol_2_2
    }

    public enum TransportTypes
    {
        WebSocket,
        ServerSentEvents,
        LongPoll
    }
}
