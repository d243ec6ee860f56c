/*
 * Socket.IO error categories, numbered from zero in the listed order.
 */
namespace BestHTTP.SocketIO
{
    public enum SocketIOErrors
    {
        UnknownTransport,
        UnknownSid,
        BadHandshakeMethod,
        BadRequest,
        Internal,
        User,
        Custom
    }
}
