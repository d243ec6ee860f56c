// Stand-in for BestHTTP's HTTPManager, HTTPUpdateDelegator and ConnectionBase (the BestHTTP plugin for
// Unity). The requests go out on one shared .NET HttpClient; their results are queued and handed to
// the game on the engine's main thread by HTTPUpdateDelegator, a component on a DontDestroyOnLoad
// object that drains the queue in its Update, as the plugin's own does.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public static class HTTPManager
    {
        internal static readonly HttpRequestOptionsKey<HTTPRequest> RequestKey = new HttpRequestOptionsKey<HTTPRequest>("BestHTTP.HTTPRequest");

        static readonly ConcurrentQueue<Action> mainThreadQueue = new ConcurrentQueue<Action>();
        static HttpClient client;

        internal static void SendRequest(HTTPRequest request)
        {
            HTTPUpdateDelegator.CheckInstance();
            if (client == null)
            {
                var handler = new SocketsHttpHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                    UseCookies = false,
                    UseProxy = false,
                    ConnectCallback = Connect,
                };
                client = new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
            }
            request.State = HTTPRequestStates.Queued;
            Task.Run(() => request.Process(client));
        }

        // Opens the connection for the request that asked for it within that request's ConnectTimeout.
        static async ValueTask<System.IO.Stream> Connect(SocketsHttpConnectionContext context, CancellationToken token)
        {
            HTTPRequest request;
            context.InitialRequestMessage.Options.TryGetValue(RequestKey, out request);
            var socket = new System.Net.Sockets.Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            using (var connect = CancellationTokenSource.CreateLinkedTokenSource(token))
            {
                if (request != null && request.ConnectTimeout > TimeSpan.Zero)
                    connect.CancelAfter(request.ConnectTimeout);
                try
                {
                    await socket.ConnectAsync(context.DnsEndPoint, connect.Token);
                }
                catch (OperationCanceledException)
                {
                    socket.Dispose();
                    if (request != null && !token.IsCancellationRequested)
                        request.ConnectTimedOut = true;
                    throw;
                }
                catch
                {
                    socket.Dispose();
                    throw;
                }
            }
            return new NetworkStream(socket, true);
        }

        /// <summary>Queues work for the main thread's next HTTPUpdateDelegator.Update.</summary>
        internal static void Post(Action action)
        {
            mainThreadQueue.Enqueue(action);
        }

        /// <summary>Runs, on the main thread, what the requests have queued: callbacks and progress.</summary>
        public static void OnUpdate()
        {
            Action action;
            while (mainThreadQueue.TryDequeue(out action))
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>The component whose Update hands the requests' results to the game.</summary>
    public sealed class HTTPUpdateDelegator : MonoBehaviour
    {
        public static HTTPUpdateDelegator Instance { get; private set; }

        public static void CheckInstance()
        {
            if (Instance != null)
                return;
            var go = new GameObject("HTTP Update Delegator");
            Instance = go.AddComponent<HTTPUpdateDelegator>();
            DontDestroyOnLoad(go);
        }

        void Update()
        {
            HTTPManager.OnUpdate();
        }
    }

    /// <summary>The base of the plugin's connections; the stand-in's connections are HttpClient's.</summary>
    public abstract class ConnectionBase
    {
    }
}
