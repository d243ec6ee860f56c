using BestHTTP.Extensions;

namespace BestHTTP.Decompression.Zlib
{
    /// <summary>
    /// Results of one deflate step. The trailing comments say what each one asks of the caller
    /// next.
    /// </summary>
    internal enum BlockState
    {
#pragma warning disable 1591
        NeedMore,    // block not completed, need more input or more output
        BlockDone,   // block flush performed
        FinishStarted, // finish started, need only more output at next deflate
        FinishDone   // finish done, accept no more input or output
#pragma warning restore 1591
    };

    /// <summary>
    ///   Describes how to flush the current deflate operation.
    /// </summary>
    /// <remarks>
    ///   The different FlushType values are useful when using a Deflate in a streaming application.
    /// </remarks>
    public enum FlushType
    {
#pragma warning disable 1591
        /// <summary>
        /// Order matches zlib's flush values 0 through 4, from no flush to Finish. An unset
        /// FlushType therefore means no flush.
        /// </summary>
        None,
        Partial,
        Sync,
        Full,
        Finish
#pragma warning restore 1591
    };

    /// <summary>
    /// A bunch of constants used in Deflate compression.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        /// The default strategy is probably the best for normal data.
        /// </summary>
        Default,

        /// <summary>
        ///   The <c>Filtered</c> strategy is intended to be used for data generated from a
        ///   filter. Filtered data consists mostly of small values
        ///   with a somewhat random distribution. In this case, the compression algorithm is
        ///   tuned to compress them better.
        /// </summary>
        Filtered,

        /// <summary>
        ///   Use <c>HuffmanOnly</c> strategy to limit the search for matches to the
        ///   first entry on the dictionary chain.
        /// </summary>
        HuffmanOnly
    }

    internal enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }



    /// <summary>
    /// Compress is 0, so an unset CompressionMode means compress.
    /// </summary>
    public enum CompressionMode
    { Compress, Decompress }

    /// <summary>
    /// Explicit values 1950 to 1952 sit away from zero, so a default-initialised field matches no
    /// flavor.
    /// </summary>
    internal enum ZlibStreamFlavor { ZLIB = 1950, DEFLATE = 1951, GZIP = 1952 }
}
