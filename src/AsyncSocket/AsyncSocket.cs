/*
 * Wraps one TCP client socket in Unity events. Connect starts an asynchronous connect and waits up
 * to a timeout, and OnConnectCallback stores the socket in the connection field, raises OnConnect
 * and starts the receive loop. Receive and OnReceiveCallBack then re-arm each other, with a fresh
 * StateObject each pass, until a read returns zero bytes. Send, Close and IsDisconnected all use
 * that stored field, so they rely on a connect that has completed. Socket errors in connect, send,
 * receive and close go to OnError instead of being thrown, and the callbacks may run off Unity's
 * main thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

namespace AsyncSocket
{
    public class AsyncSocketErrorEvent : UnityEvent<Exception> { }
    /// <summary>
    /// Raised with the byte count from EndReceive and the receive buffer; only the first count
    /// bytes of the array hold received data.
    /// </summary>
    public class ASyncSocketReceiveEvent : UnityEvent<int, byte[]> { }
    public class AsyncSocketSendEvent : UnityEvent<int> { }

    /// <summary>
    /// Carries the socket and its destination buffer through BeginReceive as the async state, so
    /// the callback ends the read on the same socket and reads the same array.
    /// </summary>
    public class StateObject
    {
        private const int BUFFER_SIZE = 2048;

        private Socket socket;
        private byte[] buffer;

        public StateObject(Socket socket)
        {
            this.socket = socket;
            // Each instance gets its own 2048-byte array, and Receive makes a new instance for
            // every read, so a buffer handed to OnReceive is not overwritten by the next read.
            this.buffer = new byte[BUFFER_SIZE];
        }

        public Socket Worker
        {
            get { return socket; }
            set { socket = value; }
        }
        public byte[] Buffer
        {
            get { return buffer; }
            set { buffer = value; }
        }
        /// <summary>
        /// Receive passes this constant as the read count, so any array assigned to Buffer must
        /// hold at least 2048 bytes.
        /// </summary>
        public int BufferSize { get { return BUFFER_SIZE; } }
    }

    public class AsyncSocketClient
    {
        public UnityEvent OnConnect = new UnityEvent();
        public UnityEvent OnClose = new UnityEvent();
        public AsyncSocketErrorEvent OnError = new AsyncSocketErrorEvent();
        public ASyncSocketReceiveEvent OnReceive = new ASyncSocketReceiveEvent();
        public AsyncSocketSendEvent OnSend = new AsyncSocketSendEvent();

        /// <summary>
        /// Assigned only after EndConnect succeeds in OnConnectCallback; until then it is null,
        /// which Connected and IsDisconnected treat as not connected.
        /// </summary>
        private Socket connection;
        public bool Connected
        {
            get
            {
                if (connection == null)
                    return false;
                else
                    return connection.Connected;
            }
        }

        /// <summary>
        /// hostAddress must be a literal IPv4 address, since it goes through IPAddress.Parse into
        /// an InterNetwork socket. The result is false only when a SocketException is thrown while
        /// starting; a wait that times out is only logged and still returns true, so OnConnect is
        /// what signals a finished connect.
        /// </summary>
        public bool Connect(string hostAddress, int port, int millisecondsTimeout)
        {
            Debug.Log(string.Format("Connect ==> Address: {0}, Port: {1}", hostAddress, port));

            try
            {
                IPAddress ipAddress = IPAddress.Parse(hostAddress);
                IPEndPoint remoteEndPoint = new IPEndPoint(ipAddress, port);

                Socket connection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                connection.Blocking = true;

                IAsyncResult asyncResult = connection.BeginConnect(remoteEndPoint, new AsyncCallback(OnConnectCallback), connection);
                // Blocks the calling thread for up to millisecondsTimeout, e.g. 3000 waits at most
                // three seconds; a connect still pending when the wait ends carries on in the
                // background.
                bool success = asyncResult.AsyncWaitHandle.WaitOne(millisecondsTimeout, true);

                if (success == true)
                    Debug.Log(string.Format("BeginConnect to Lobby: {0}", success));
                else
                    Debug.Log(string.Format("BeginConnect to Lobby: {0}", success));
            }
            catch (SocketException ex)
            {
                this.OnError.Invoke(ex);
                return false;
            }

            return true;
        }
        void OnConnectCallback(IAsyncResult result)
        {
            try
            {
                Socket connection = result.AsyncState as Socket;
                // EndConnect throws if the connect failed, so the field, OnConnect and the receive
                // loop are reached only on success.
                connection.EndConnect(result);

                this.connection = connection;
                this.OnConnect.Invoke();
                this.Receive();
            }
            catch (SocketException ex)
            {
                this.OnError.Invoke(ex);
            }
        }

        public void Receive()
        {
            try
            {
                StateObject state = new StateObject(this.connection);
                state.Worker.BeginReceive(state.Buffer, 0, state.BufferSize, SocketFlags.None, new AsyncCallback(OnReceiveCallBack), state);
            }
            catch (SocketException ex)
            {
                this.OnError.Invoke(ex);
            }
        }
        void OnReceiveCallBack(IAsyncResult result)
        {
            try
            {
                StateObject state = (StateObject)result.AsyncState;
                int length = state.Worker.EndReceive(result);
                // A zero length means the peer closed its side; the loop then stops without
                // re-arming and without raising OnClose.
                if (length > 0)
                {
                    this.OnReceive.Invoke(length, state.Buffer);

                    this.Receive();
                }
            }
            catch (SocketException ex)
            {
                this.OnError.Invoke(ex);
            }
        }

        /// <summary>
        /// 연결이 끊겼는지 여부를 반환합니다.
        /// </summary>
        public bool IsDisconnected()
        {
            try
            {
                if (connection == null)
                    return true;

                // Poll waits 10000 microseconds, i.e. 10 ms. Readable with nothing available means
                // the peer has closed: Poll true with Available 0 gives true, while Poll true with
                // 12 bytes waiting gives false.
                return connection.Poll(10000, SelectMode.SelectRead) && (connection.Available == 0);
            }
            catch (SocketException ex)
            {
                // Errors here are logged with their codes and message and counted as disconnected,
                // not raised through OnError.
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("{0}", "IsDisconnected");
                builder.AppendLine();
                builder.AppendFormat("{0}", ex.SocketErrorCode);
                builder.AppendLine();
                builder.AppendFormat("{0}", ex.ErrorCode);
                builder.AppendLine();
                builder.AppendFormat("{0}", ex.Message);
                Debug.LogError(builder.ToString());

                return true;
            }
        }
        /// <summary>
        /// Sends the whole buffer with one BeginSend and waits up to millisecondsTimeout. As with
        /// Connect, false comes only from a SocketException while starting; a timed-out wait is
        /// logged as an error but still returns true, and OnSend reports the byte count.
        /// </summary>
        public bool Send(byte[] buffer, int millisecondsTimeout)
        {
            try
            {
                Socket connection = this.connection;
                IAsyncResult asyncResult = connection.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(OnSendCallback), connection);
                bool success = asyncResult.AsyncWaitHandle.WaitOne(millisecondsTimeout, true);
                if (success == true)
                    Debug.Log(string.Format("BeginSend ==> {0}", success));
                else
                    Debug.LogError(string.Format("BeginSend ==> {0}", success));
            }
            catch (SocketException ex)
            {
                this.OnError.Invoke(ex);
                return false;
            }

            return true;
        }
        void OnSendCallback(IAsyncResult result)
        {
            try
            {
                Socket connection = result.AsyncState as Socket;
                int length = connection.EndSend(result);
                this.OnSend.Invoke(length);
            }
            catch (SocketException ex)
            {
                this.OnError.Invoke(ex);
            }
        }

        public void Close()
        {
            try
            {
                Socket connection = this.connection;
                // Shutdown stops both directions before the asynchronous disconnect; false tells
                // BeginDisconnect not to keep the socket for reuse.
                connection.Shutdown(SocketShutdown.Both);
                connection.BeginDisconnect(false, new AsyncCallback(OnCloseCallback), connection);
            }
            catch (SocketException ex)
            {
                this.OnError.Invoke(ex);
            }
        }
        void OnCloseCallback(IAsyncResult result)
        {
            try
            {
                Socket connection = result.AsyncState as Socket;
                connection.EndDisconnect(result);
                // The socket is closed only after EndDisconnect succeeds, and OnClose is raised
                // only if both steps succeed.
                connection.Close();
                this.OnClose.Invoke();
            }
            catch (SocketException ex)
            {
                this.OnError.Invoke(ex);
            }
        }
    }
}
