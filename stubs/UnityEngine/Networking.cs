// Stands in for the Unity engine: UnityEngine.Networking (UnityWebRequest, its download and upload
// handlers, UnityWebRequestTexture) and the older WWW. Requests are real: http(s) goes out through
// HttpClient and file:// reads the file. The answer lands on the main thread at the start of a
// frame, where the request becomes done and its AsyncOperation completes, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        internal bool m_Done;

        public bool isDone { get { return m_Done; } }
        public byte[] data { get { return m_Data; } }
        /// <summary>
        /// This stub always decodes the body as UTF-8. Unity takes the charset from the response's
        /// Content-Type and uses UTF-8 only when none is given.
        /// </summary>
        public string text { get { return m_Data != null ? System.Text.Encoding.UTF8.GetString(m_Data) : null; } }

        // Called on the main thread with the whole body once it has arrived.
        internal virtual void Receive(byte[] body) { m_Data = body; m_Done = true; }
        public void Dispose() { }

        internal static T Handler<T>(UnityWebRequest www) where T : DownloadHandler
        {
            T h = www.downloadHandler as T;
            if (h == null) throw new InvalidOperationException("The UnityWebRequest has no " + typeof(T).Name + ".");
            return h;
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public DownloadHandlerBuffer() { }
        public static string GetContent(UnityWebRequest www) { return Handler<DownloadHandlerBuffer>(www).text; }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D m_Texture;
        private bool m_Decoded;

        public DownloadHandlerTexture() { }

        /// <summary>The picture the body holds, or null if it is no image this player can read (PNG).</summary>
        public Texture2D texture
        {
            get
            {
                if (!m_Decoded && m_Done)
                {
                    m_Decoded = true;
                    var t = new Texture2D(2, 2);
                    if (t.LoadImage(m_Data ?? new byte[0])) m_Texture = t;
                }
                return m_Texture;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www) { return Handler<DownloadHandlerTexture>(www).texture; }
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        private readonly string m_Url;
        private AssetBundle m_Bundle;
        private bool m_Loaded;

        /// <summary>
        /// This stub ignores crc and hash. Unity checks a nonzero CRC against the bundle and fails
        /// the load on a mismatch, and uses the hash for its bundle cache.
        /// </summary>
        public DownloadHandlerAssetBundle(string url, uint crc) { m_Url = url; }
        public DownloadHandlerAssetBundle(string url, Hash128 hash, uint crc) { m_Url = url; }

        /// <summary>The bundle the body holds (read from the file itself for a file:// address).</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Loaded && m_Done)
                {
                    m_Loaded = true;
                    string file = UnityWebRequest.LocalFile(m_Url);
                    m_Bundle = file != null ? AssetBundle.LoadFromFile(file) : AssetBundle.LoadFromMemory(m_Data);
                }
                return m_Bundle;
            }
        }

        public static AssetBundle GetContent(UnityWebRequest www) { return Handler<DownloadHandlerAssetBundle>(www).assetBundle; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerTexture(), null);
        }
    }

    public class UnityWebRequest : IDisposable
    {
        internal const string kHttpVerbGET = "GET";

        private static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true, MaxAutomaticRedirections = 32 }) { Timeout = Timeout.InfiniteTimeSpan };

        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        private CancellationTokenSource m_Cancel;
        private UnityWebRequestAsyncOperation m_Operation;
        private bool m_Sent, m_Disposed;

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        /// <summary>Seconds before the request is given up; 0 waits as long as it takes.</summary>
        public int timeout { get; set; }

        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return isDone && !isNetworkError && responseCode >= 400; } }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        }

        public static UnityWebRequest GetAssetBundle(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, 0u), null);
        }
        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, hash, crc), null);
        }

        public void SetRequestHeader(string name, string value)
        {
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot modify headers");
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            m_Headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again");
            m_Sent = true;
            m_Operation = new UnityWebRequestAsyncOperation();
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            Task.Run(() => Run(m_Cancel.Token));
            return m_Operation;
        }

        public void Abort()
        {
            if (!m_Sent || isDone) return;
            m_Aborted = true;
            try { m_Cancel.Cancel(); } catch (ObjectDisposedException) { }
        }
        private volatile bool m_Aborted;

        public void Dispose()
        {
            if (m_Disposed) return;
            m_Disposed = true;
            Abort();
            if (downloadHandler != null) downloadHandler.Dispose();
            if (uploadHandler != null) uploadHandler.Dispose();
        }

        /// <summary>The local file a file:// address names, or null for another address. As the player reads
        /// it on this system: on Windows "file:///C:/a" is C:/a; elsewhere the slashes after "file://" that
        /// begin the path count as one (the Windows player's prefix "file:///" before "/tmp/a" gives
        /// "file:////tmp/a", which is /tmp/a).</summary>
        internal static string LocalFile(string address)
        {
            const string scheme = "file://";
            if (address == null || !address.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)) return null;
            string path = Uri.UnescapeDataString(address.Substring(scheme.Length));
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                return path.Length >= 3 && path[0] == '/' && path[2] == ':' ? path.Substring(1) : path;
            return "/" + path.TrimStart('/');
        }

        // Off the main thread: does the request, then hands the outcome to the frame loop.
        private async Task Run(CancellationToken token)
        {
            long code = 0;
            byte[] body = null;
            string failure = null;
            try
            {
                Uri target;
                string file = LocalFile(url);
                if (file != null)
                {
                    if (method != kHttpVerbGET) failure = "Cannot connect to destination host";
                    else if (!File.Exists(file)) failure = "Cannot connect to destination host";
                    else { body = await File.ReadAllBytesAsync(file, token); }
                }
                else if (!Uri.TryCreate(url, UriKind.Absolute, out target)) failure = "Cannot resolve destination host";
                else if (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps)
                {
                    failure = "Unsupported Protocol";
                }
                else
                {
                    using (var msg = new HttpRequestMessage(new HttpMethod(method), target))
                    {
                        string contentType = null;
                        foreach (var h in m_Headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
                            msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        if (uploadHandler != null && uploadHandler.data != null)
                        {
                            msg.Content = new ByteArrayContent(uploadHandler.data);
                            string ct = contentType ?? "application/octet-stream";
                            msg.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
                        }
                        using (var resp = await s_Client.SendAsync(msg, HttpCompletionOption.ResponseContentRead, token))
                        {
                            code = (long)resp.StatusCode;
                            body = await resp.Content.ReadAsByteArrayAsync(token);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                failure = m_Aborted ? "Request aborted" : "Request timeout";
            }
            catch (HttpRequestException e)
            {
                failure = e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound
                    ? "Cannot resolve destination host" : "Cannot connect to destination host";
            }
            catch (IOException) { failure = "Cannot connect to destination host"; }
            catch (UnauthorizedAccessException) { failure = "Cannot connect to destination host"; }

            Player.Post(() => Finish(code, body, failure));
        }

        // On the main thread, at the start of a frame.
        private void Finish(long code, byte[] body, string failure)
        {
            if (failure != null)
            {
                isNetworkError = true;
                error = failure;
                responseCode = 0;
            }
            else
            {
                responseCode = code;
                if (code >= 400) error = "HTTP/1.1 " + code + " " + ReasonPhrase(code);
                if (downloadHandler != null) downloadHandler.Receive(body ?? new byte[0]);
            }
            isDone = true;
            m_Operation.SetDone();
        }

        private static string ReasonPhrase(long code)
        {
            string s = ((System.Net.HttpStatusCode)code).ToString();
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (i > 0 && char.IsUpper(s[i]) && !char.IsUpper(s[i - 1])) sb.Append(' ');
                sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    /// <summary>The older web request: a UnityWebRequest underneath, waited on by `yield return www`.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly UnityWebRequest m_Request;

        public WWW(string url)
        {
            m_Request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbGET, new DownloadHandlerBuffer(), null);
            m_Request.SendWebRequest();
        }

        public bool isDone { get { return m_Request.isDone; } }
        public override bool keepWaiting { get { return !m_Request.isDone; } }
        public string error { get { return m_Request.isDone ? m_Request.error : null; } }

        /// <summary>The picture that was downloaded; a blank 8 x 8 one if the body is no image this player can read.</summary>
        public Texture2D texture
        {
            get
            {
                Wait();
                var t = new Texture2D(2, 2);
                // This stub returns a blank 8 x 8 texture when the data is not an image. Unity
                // gives a small question-mark image in that case.
                if (!t.LoadImage(m_Request.downloadHandler.data ?? new byte[0])) t = new Texture2D(8, 8);
                return t;
            }
        }

        private void Wait()
        {
            if (!m_Request.isDone) throw new UnityException("WWW is not ready downloading yet");
        }

        public void Dispose() { m_Request.Dispose(); }

        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
