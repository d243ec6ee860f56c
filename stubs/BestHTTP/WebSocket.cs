// Stand-in for BestHTTP's WebSocket and WebSocketFrameReader (the BestHTTP plugin for Unity), named by
// the delegates in src/BestHTTP/WebSocket. The game opens no web socket, so they carry no members.
namespace BestHTTP.WebSocket
{
    public sealed class WebSocket
    {
    }
}

namespace BestHTTP.WebSocket.Frames
{
    public class WebSocketFrameReader
    {
    }
}
