using System;

namespace BestHTTP.Statistics
{
    /// <summary>
    /// Flags to specify what information to gather for a statistics structure.
    /// </summary>
    [Flags]
    public enum StatisticsQueryFlags : byte
    {
        /// <summary>
        /// If specified QueryStatistics will gather ConnectionStatistics about connection(s). Can have multiple meaning:
        /// 
        /// <see cref="HTTPManager.Setup"/> specifies the maximum number of connections per server.
        /// 
        /// Add this flag to get the list of connection(s).
        /// </summary>
        Connections = 1,
        
        /// <summary>
        /// If specified QueryStatistics will gather cache CacheStatistics.
        /// </summary>
        Cache = 1 << 1,

        /// <summary>
        /// If specified QueryStatistics will gather cookie CookieStatistics.
        /// </summary>
        Cookies = 1 << 2,

        /// <summary>
        /// A shortcut flag to gather all possible statistics information.
        /// </summary>
        All = 0xFF
    }
}
