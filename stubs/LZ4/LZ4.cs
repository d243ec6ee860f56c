// Stand-in for LZ4 for Unity's LZ4 class (a Unity plugin wrapping the LZ4 library): decompressBuffer,
// the only member the game calls, hands the LZ4 block on to K4os.Compression.LZ4. With useFooter the buffer
// ends with the decompressed size (4 bytes, little-endian); otherwise customLength gives that size. A buffer
// that is not a valid LZ4 block of that size gives null.
using System;
using System.Buffers.Binary;
using K4os.Compression.LZ4;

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
            outLength = BinaryPrimitives.ReadInt32LittleEndian(inBuffer.AsSpan(inLength));
        }
        if (outLength < 0)
            return null;
        var output = new byte[outLength];
        return LZ4Codec.Decode(inBuffer, 0, inLength, output, 0, outLength) == outLength ? output : null;
    }
}
