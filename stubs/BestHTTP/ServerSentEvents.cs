// Stand-in for BestHTTP's EventSource and its Message (the BestHTTP plugin for Unity), named by the
// delegates in src/BestHTTP/ServerSentEvents. The game opens no event source, so they carry no members.
namespace BestHTTP.ServerSentEvents
{
    public class EventSource
    {
    }

    public sealed class Message
    {
    }
}
