// Stand-in for BestHTTP's HTTPRequest and HTTPRequestStates (the BestHTTP plugin for Unity): a
// request that really goes out through .NET's HttpClient (see HTTPManager). Its callbacks, OnProgress
// and the request's visible State change only on the engine's main thread, in HTTPUpdateDelegator's
// Update, as the plugin does. With UseStreaming the callback runs in the Processing state whenever
// fragments of StreamFragmentSize bytes of a successful answer have arrived, and once more in the
// Finished state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP.Forms;

namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }

    public sealed class HTTPRequest : IEnumerator, IEnumerator<HTTPRequest>
    {
        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; private set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public OnDownloadProgressDelegate OnProgress { get; set; }

        public HTTPRequestStates State { get; internal set; }
        public HTTPResponse Response { get; private set; }
        public Exception Exception { get; private set; }

        public TimeSpan ConnectTimeout { get; set; }
        public TimeSpan Timeout { get; set; }
        public bool DisableCache { get; set; }
        public HTTPFormUsage FormUsage { get; set; }
        public bool UseStreaming { get; set; }
        public int StreamFragmentSize { get; set; }

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly CancellationTokenSource abort = new CancellationTokenSource();
        internal volatile bool ConnectTimedOut;
        int progressQueued, fragmentsQueued;
        long downloaded, downloadLength;

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback) { }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            // Fixed at 20 and 60 seconds here, while the plugin starts each request from
            // HTTPManager's global ConnectTimeout and RequestTimeout defaults.
            ConnectTimeout = TimeSpan.FromSeconds(20);
            Timeout = TimeSpan.FromSeconds(60);
            StreamFragmentSize = 4 * 1024;
            State = HTTPRequestStates.Initial;
        }

        /// <summary>Asks for the content from byte firstBytePos to its end (a Range header).</summary>
        public void SetRangeHeader(int firstBytePos)
        {
            headers["Range"] = "bytes=" + firstBytePos + "-";
        }

        public HTTPRequest Send()
        {
            HTTPManager.SendRequest(this);
            return this;
        }

        /// <summary>Stops the request; the callback (if still set) then sees the Aborted state.</summary>
        public void Abort()
        {
            if (State >= HTTPRequestStates.Finished)
                return;
            abort.Cancel();
        }

        // A coroutine that yields the request waits until it has ended.
        public object Current { get { return null; } }
        HTTPRequest IEnumerator<HTTPRequest>.Current { get { return this; } }
        public bool MoveNext() { return State < HTTPRequestStates.Finished; }
        public void Reset() { throw new NotImplementedException(); }
        public void Dispose() { }

        internal async Task Process(HttpClient client)
        {
            HTTPResponse response = null;
            HTTPRequestStates final = HTTPRequestStates.Finished;
            var wait = CancellationTokenSource.CreateLinkedTokenSource(abort.Token);
            try
            {
                State = HTTPRequestStates.Processing;
                var message = new HttpRequestMessage(ToHttpMethod(MethodType), Uri);
                foreach (var header in headers)
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                message.Options.Set(HTTPManager.RequestKey, this);

                // Connecting may take ConnectTimeout (HTTPManager.Connect), the answer's headers
                // ConnectTimeout + Timeout in all, then each read of the body Timeout.
                wait.CancelAfter(ConnectTimeout + Timeout);
                using (var answer = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, wait.Token))
                {
                    response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase ?? string.Empty);
                    // Only a successful answer is streamed; an error page stays whole in Data.
                    bool streaming = UseStreaming && response.IsSuccess;
                    downloadLength = answer.Content.Headers.ContentLength ?? 0;
                    wait.CancelAfter(Timeout);
                    using (var body = await answer.Content.ReadAsStreamAsync(wait.Token))
                    {
                        var data = new System.IO.MemoryStream();
                        var buffer = new byte[Math.Max(1, streaming ? StreamFragmentSize : 64 * 1024)];
                        int filled = 0, read;
                        while ((read = await body.ReadAsync(buffer, filled, buffer.Length - filled, wait.Token)) > 0)
                        {
                            // Each read that brings data restarts the Timeout, so a slow download
                            // that keeps receiving bytes never reaches TimedOut; in the plugin,
                            // Timeout bounds the whole request once the connection is made.
                            wait.CancelAfter(Timeout);
                            Interlocked.Add(ref downloaded, read);
                            if (!streaming)
                            {
                                data.Write(buffer, 0, read);
                            }
                            else if ((filled += read) == buffer.Length)
                            {
                                AddFragment(response, buffer, filled);
                                filled = 0;
                            }
                            QueueProgress();
                        }
                        if (streaming && filled > 0)
                            AddFragment(response, buffer, filled);
                        if (!streaming)
                            response.Data = data.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                response = null;
                if (abort.IsCancellationRequested)
                    final = HTTPRequestStates.Aborted;
                else if (ConnectTimedOut)
                    final = HTTPRequestStates.ConnectionTimedOut;
                else if (wait.IsCancellationRequested)
                    final = HTTPRequestStates.TimedOut;
                else
                {
                    final = HTTPRequestStates.Error;
                    Exception = e;
                }
            }
            wait.Dispose();

            HTTPManager.Post(() =>
            {
                if (final == HTTPRequestStates.Finished)
                    OnProgress?.Invoke(this, Interlocked.Read(ref downloaded), downloadLength);
                Response = response;
                if (response != null)
                    response.IsStreamingFinished = true;
                State = final;
                Callback?.Invoke(this, response);
            });
        }

        void AddFragment(HTTPResponse response, byte[] buffer, int count)
        {
            var fragment = new byte[count];
            Buffer.BlockCopy(buffer, 0, fragment, 0, count);
            response.AddStreamedFragment(fragment);
            if (Interlocked.Exchange(ref fragmentsQueued, 1) == 0)
                HTTPManager.Post(() =>
                {
                    Interlocked.Exchange(ref fragmentsQueued, 0);
                    if (State == HTTPRequestStates.Processing && response.HasStreamedFragments)
                        Callback?.Invoke(this, response);
                });
        }

        void QueueProgress()
        {
            if (Interlocked.Exchange(ref progressQueued, 1) == 0)
                HTTPManager.Post(() =>
                {
                    Interlocked.Exchange(ref progressQueued, 0);
                    if (State == HTTPRequestStates.Processing)
                        OnProgress?.Invoke(this, Interlocked.Read(ref downloaded), downloadLength);
                });
        }

        static HttpMethod ToHttpMethod(HTTPMethods method)
        {
            switch (method)
            {
                case HTTPMethods.Head: return HttpMethod.Head;
                case HTTPMethods.Post: return HttpMethod.Post;
                case HTTPMethods.Put: return HttpMethod.Put;
                case HTTPMethods.Delete: return HttpMethod.Delete;
                case HTTPMethods.Patch: return HttpMethod.Patch;
                case HTTPMethods.Merge: return new HttpMethod("MERGE");
                default: return HttpMethod.Get;
            }
        }
    }
}
