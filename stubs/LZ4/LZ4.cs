// Stand-in for LZ4 for Unity's LZ4 class (a Unity plugin wrapping the LZ4 library): decompressBuffer,
// the only member the game calls, decodes an LZ4 block here in C#. With useFooter the buffer ends with
// the decompressed size (4 bytes, little-endian), as the plugin's compressBuffer writes it; otherwise
// customLength gives that size. A buffer that is not a valid LZ4 block gives null, as in the plugin.
using System;

public static class LZ4
{
    public static byte[] decompressBuffer(byte[] inBuffer, bool useFooter = true, int customLength = 0)
    {
        if (inBuffer == null)
            return null;
        int inLength = inBuffer.Length;
        int outLength = customLength;
        if (useFooter)
        {
            if (inLength < 4)
                return null;
            inLength -= 4;
            outLength = BitConverter.ToInt32(inBuffer, inLength);
            if (!BitConverter.IsLittleEndian)
                outLength = System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(outLength);
        }
        if (outLength < 0)
            return null;

        var output = new byte[outLength];
        int ip = 0, op = 0;
        while (ip < inLength)
        {
            int token = inBuffer[ip++];

            // Literals: the token's high half gives their count, 15 meaning more bytes follow.
            int literals = token >> 4;
            if (literals == 15 && !ReadLength(inBuffer, inLength, ref ip, ref literals))
                return null;
            if (literals > inLength - ip || literals > outLength - op)
                return null;
            Buffer.BlockCopy(inBuffer, ip, output, op, literals);
            ip += literals;
            op += literals;
            if (ip == inLength)
                break;

            // Match: a 2-byte offset back into the output, then the token's low half + 4 bytes long.
            if (inLength - ip < 2)
                return null;
            int offset = inBuffer[ip] | (inBuffer[ip + 1] << 8);
            ip += 2;
            int match = token & 15;
            if (match == 15 && !ReadLength(inBuffer, inLength, ref ip, ref match))
                return null;
            match += 4;
            if (offset == 0 || offset > op || match > outLength - op)
                return null;
            for (int i = 0; i < match; i++, op++)
                output[op] = output[op - offset];
        }
        return op == outLength ? output : null;
    }

    static bool ReadLength(byte[] buffer, int end, ref int ip, ref int length)
    {
        int b;
        do
        {
            if (ip >= end)
                return false;
            b = buffer[ip++];
            length += b;
            if (length < 0)
                return false;
        } while (b == 255);
        return true;
    }
}
