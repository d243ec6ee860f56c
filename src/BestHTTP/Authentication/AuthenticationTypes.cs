namespace BestHTTP.Authentication
{
    /// <summary>
    /// Uses for optimization. Since none of the three implemented authentication(Basic, Digest, NTLM) is supported only couple(Basic and Digest) of them,
    ///     this struct can decrease the authentication checks greatly.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        /// Unknown is 0, the default for an unset field. Only Basic and Digest follow it.
        /// </summary>
        Unknown,
        Basic,
        Digest
    }
}
