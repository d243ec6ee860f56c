using System;

namespace UnityHelper.Network
{
    /// <summary>
    /// 소켓 통신 버퍼
    /// </summary>
    public class StateObject
    {
        /// <summary>
        /// Receive buffer of 2048 bytes; a message bigger than this must be read in several reads.
        /// </summary>
        public const int BufferSize = 1024 * 2;
        public byte[] Buffer = new byte[BufferSize];
        /// <summary>
        /// Matches the 24-byte header that PacketSend writes.
        /// </summary>
        public byte[] Header = new byte[24];

        /// <summary>
        /// Holds the body once the header has been read.
        /// </summary>
        public byte[] Content;
    }

    /// <summary>
    /// 헤더 처리중 예외
    /// </summary>
    public class HeaderException : Exception
    {
        /// <summary>
        /// Raised when the fixed header cannot be handled.
        /// </summary>
        public HeaderException(string message):base(message)
        {
           
        }
    }

    /// <summary>
    /// JSON컨버전 예외
    /// </summary>
    public class DataException : Exception
    {

        /// <summary>
        /// Raised when a body cannot be turned from JSON into a packet.
        /// </summary>
        public DataException(string message) : base(message)
        {
           
        }
    }
    
}
