// Stand-in for BestHTTP's HTTPResponse (the BestHTTP plugin for Unity): the status, the body (Data,
// DataAsText) of a request, or its streamed fragments, handed over a batch at a time.
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }
        public byte[] Data { get; internal set; }
        public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
        public bool IsStreamingFinished { get; internal set; }

        readonly List<byte[]> streamedFragments = new List<byte[]>();

        internal HTTPResponse(int statusCode, string message)
        {
            StatusCode = statusCode;
            Message = message;
        }

        internal bool HasStreamedFragments { get { lock (streamedFragments) return streamedFragments.Count > 0; } }

        internal void AddStreamedFragment(byte[] fragment)
        {
            lock (streamedFragments)
                streamedFragments.Add(fragment);
        }

        /// <summary>The fragments that arrived since the last call, or null if none did.</summary>
        public List<byte[]> GetStreamedFragments()
        {
            lock (streamedFragments)
            {
                if (streamedFragments.Count == 0)
                    return null;
                var fragments = new List<byte[]>(streamedFragments);
                streamedFragments.Clear();
                return fragments;
            }
        }
    }
}
