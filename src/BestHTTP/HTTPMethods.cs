namespace BestHTTP
{
    /// <summary>
    /// HTTP verbs a request can be sent with.
    /// </summary>
    public enum HTTPMethods : byte
    {
        /// <summary>
        /// Backed by byte: Get is 0 and Merge is 6.
        /// </summary>
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch,
        Merge
    }
}
