using System;
using System.Collections.Generic;

namespace BestHTTP.SocketIO.JsonEncoders
{
    /// <summary>
    /// Interface to decouple the plugin from any JSon parsing library.
    /// </summary>
    public interface IJsonEncoder
    {
        /// <summary>
        /// Decodes a json string into a List&lt;object&gt;.
        /// </summary>
        List<object> Decode(string json);

        /// <summary>
        /// Encodes an object into its json counterpart.
        /// </summary>
        String Encode(List<object> obj);
    }
}
