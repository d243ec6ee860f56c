using System;

namespace BestHTTP.Extensions
{
    /// <summary>
    /// An interface to define objects that can update themselves at a regular rate.
    /// </summary>
    public interface IHeartbeat
    {
        /// <summary>
        /// This function is called by the HeartbeatManager at a regular rate.
        /// </summary>
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
