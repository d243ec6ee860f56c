/*
 * Callback signatures for the request lifecycle: connection recycling, a hook before headers are
 * sent, redirect approval, upload and download progress, header enumeration, and completion.
 * Progress callbacks pass bytes so far together with the total length, and the redirect callback
 * returns a bool. RetryCauses and SupportedProtocols are numbered from zero, with None and Unknown
 * as zero.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);

    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    internal enum RetryCauses
    {
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate
    }

    public enum SupportedProtocols
    {
        Unknown,
        HTTP,
        WebSocket,
        ServerSentEvents
    }
}
