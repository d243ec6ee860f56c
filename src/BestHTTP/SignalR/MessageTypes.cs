using System;
using System.Linq;

using BestHTTP.Extensions;
using BestHTTP.SignalR.Messages;
using BestHTTP.SignalR.JsonEncoders;
using BestHTTP.Logger;

namespace BestHTTP.SignalR
{
    /// <summary>
    /// Values follow declaration order, KeepAlive 0 to Progress 6. An unset MessageTypes reads as
    /// KeepAlive, and reordering changes what each stored number means.
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        ///  Used as a keep-alive message from the server to indicate the connection is still there.
        /// </summary>
        KeepAlive,
        /// <summary>
        ///   Used for general groups to send a message to all listening users to the group.
        /// </summary>
        Data,
        /// <summary>
        /// Used for a package transfer all in one, containing Group message information.
        /// </summary>
        Multiple,
        /// <summary>
        /// Used for a method call return result.
        /// </summary>
        Result,
        /// <summary>
        /// Used in case of an unsuccesful method call.
        /// </summary>
        Failure,
        /// <summary>
        ///  Used for method invocation.
        /// </summary>
        MethodCall,
        /// <summary>
        /// Used to report long running method progress.
        /// </summary>
        Progress
    }

}
