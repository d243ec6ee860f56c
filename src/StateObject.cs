using System.Net.Sockets;

public class StateObject
{
    public Socket   workSocket  = null;         // 클라이언트 소켓
    /// <summary>
    /// Each receive fills at most 2048 bytes of buffer.
    /// </summary>
    public const int BufferSize = 2048;         // Receive Buffer Size
    public byte[]   buffer      = new byte[BufferSize]; // Receive Buffer
}
