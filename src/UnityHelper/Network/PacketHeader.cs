/*
 * Decodes the fixed 24-byte packet header: two 4-byte integers for content size and command, one
 * byte each for the encryption and compression flags, a 4-byte index, and 10 reserved bytes.
 */
using System;
using System.Text;

namespace UnityHelper.Network
{
    public class PacketHeader
    {
        public const int HEADER_SIZE_CONTENTS_SIZE = 4;
        public const int HEADER_SIZE_PACKET_COMMAND = 4;
        public const int HEADER_SIZE_ENCRYPT = 1;
        public const int HEADER_SIZE_COMPRESS = 1;
        public const int HEADER_SIZE_PACKET_IDX = 4;
        public const int HEADER_SIZE_PACKET_RESERVE = 10;
        /// <summary>
        /// The sum of the field sizes above: 4 + 4 + 1 + 1 + 4 + 10 = 24.
        /// </summary>
        public const int HEADER_SIZE_PACKET_ALL = 24;

        public int ContentSize;
        public int Command;
        public int Encrypt;
        public int Compress;

        public int Index;

        public override string ToString()
        {
            // Index is left out of this text.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine( "[Header]" );
            builder.AppendFormat( "Content Size: {0} ", ContentSize );
            builder.AppendLine();
            builder.AppendFormat( "Command: {0} ", Command );
            builder.AppendLine();
            builder.AppendFormat( "Encrypt: {0} ", Encrypt );
            builder.AppendLine();
            builder.AppendFormat( "Compress: {0} ", Compress );
            return builder.ToString();
        }

        public static PacketHeader Decoded( byte[] buffer )
        {
            int count = 0;
            PacketHeader header = new PacketHeader();
            // Fields are read at offsets 0, 4, 8, 9 and 10 in the machine's byte order. The buffer
            // needs at least 14 bytes or BitConverter throws, and the reserved tail is never read.
            header.ContentSize = BitConverter.ToInt32( buffer, count );
            count += HEADER_SIZE_CONTENTS_SIZE;
            header.Command = BitConverter.ToInt32( buffer, count );
            count += HEADER_SIZE_PACKET_COMMAND;
            header.Encrypt = buffer[count];
            count += HEADER_SIZE_ENCRYPT;
            header.Compress = buffer[count];
            count += HEADER_SIZE_COMPRESS;
            header.Index = BitConverter.ToInt32( buffer, count );
            count += HEADER_SIZE_PACKET_IDX;
            count += HEADER_SIZE_PACKET_RESERVE; // /* RESERVE 부분 크기 만큼 건너뜀 */

            return header;
        }
    }
}
