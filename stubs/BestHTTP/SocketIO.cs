// Stand-in for BestHTTP's SocketIO Socket and Packet (the BestHTTP plugin for Unity), named by the
// callbacks in src/BestHTTP/SocketIO/Events. The game opens no Socket.IO socket, so they carry no members.
namespace BestHTTP.SocketIO
{
    public sealed class Socket
    {
    }

    public sealed class Packet
    {
    }
}
