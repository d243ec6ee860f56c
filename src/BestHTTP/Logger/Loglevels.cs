namespace BestHTTP.Logger
{
    /// <summary>
    /// Loglevels used by the Logger system.
    /// </summary>
    public enum Loglevels : byte
    {
        /// <summary>
        /// Log all messages.
        /// </summary>
        All,

        /// <summary>
        /// Log informations, warnings, errors, exceptions.
        /// </summary>
        Information,

        /// <summary>
        /// Log warnings, errors, exceptions.
        /// </summary>
        Warning,

        /// <summary>
        /// Log errors and exceptions.
        /// </summary>
        Error,

        /// <summary>
        /// Log only exceptions.
        /// </summary>
        Exception,

        /// <summary>
        /// Don't log anything.
        /// </summary>
        None
    }
}
