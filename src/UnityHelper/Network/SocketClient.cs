/*
 * Keeps one TCP connection to a host and turns incoming bytes into PacketEvent objects, each a
 * command number plus a text body, which Dispatch hands to listeners registered per command. There
 * are two connect paths, each with its own receive path. Connect connects synchronously and
 * appends raw reads to a shared byte buffer, which Update later cuts into header-plus-body
 * packets. BeginConnect connects asynchronously and, on socket callbacks, reads a 24-byte header
 * and then exactly its body. Both receive paths queue packets under lockObject, and Dispatch takes
 * one per call, so Update and Dispatch need regular calls, such as once per frame. Failures on
 * socket threads only set a flag, which Update turns into OnErrorCallback.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;

namespace UnityHelper.Network
{
    public class SocketClient
    {
        /// <summary>
        /// Taken around the reads and writes of buffer, header, received and packetEventQueue in
        /// the receive callbacks, Update and Dispatch, because the callbacks run on socket threads
        /// rather than the caller's thread.
        /// </summary>
        private readonly object lockObject = new object();
        /// <summary>
        /// Decoded packets waiting for Dispatch. RecieveDataCallback or Update fills it, Dispatch
        /// takes one per call, and Reset clears it.
        /// </summary>
        private System.Collections.Generic.Queue<PacketEvent> packetEventQueue = new System.Collections.Generic.Queue<PacketEvent>();

        /// <summary>
        /// Per-command listeners that Reset and ClearPacketEventListener drop. When a command has
        /// an entry here, Dispatch calls it instead of the persistent one.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, HandlePacketEvent> OnPacketEventCallback = new System.Collections.Generic.Dictionary<int, HandlePacketEvent>();

        /// <summary>
        /// Per-command listeners that survive Reset and ClearPacketEventListener. Dispatch uses
        /// them only for commands with no entry in OnPacketEventCallback.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, HandlePacketEvent> OnPersistentPacketEventCallback = new System.Collections.Generic.Dictionary<int, HandlePacketEvent>();

        /// <summary>
        /// Invoked with true once a connection opens, and with false when starting a connect throws
        /// a SocketException.
        /// </summary>
        public BoolEventDelegate OnConnectCallback = new BoolEventDelegate(true);

        /// <summary>
        /// Raised from Update, on the caller's thread, after a socket failure or a peer close has
        /// set error.
        /// </summary>
        public EventDelegate OnErrorCallback = new EventDelegate(false);

        private TcpClient client;

        /// <summary>
        /// Header of the packet being read. RecieveHeaderCallback writes it on the asynchronous
        /// path and Update writes it on the buffered path.
        /// </summary>
        private PacketHeader header;

        /// <summary>
        /// Raw bytes from OnReceiveCallback that Update has not yet cut into packets. Null means
        /// empty.
        /// </summary>
        private byte[] buffer;

        /// <summary>
        /// Bytes gathered so far into the current header or body on the asynchronous path. It is
        /// reset to 0 before each new header or body read.
        /// </summary>
        private int received;

        /// <summary>
        /// Set to Time.time by Connect(string, int) and BeginSend, and set to 0 by RecvHeartBeat.
        /// </summary>
        private float lastSendTime;

        /// <summary>
        /// Unscaled seconds since the last heartbeat. Update sends a heartbeat and resets this to 0
        /// once it reaches 16.
        /// </summary>
        private float lastPingTime;

        /// <summary>
        /// Set by callbacks on any thread when the link fails or closes, and cleared by Update as
        /// it raises OnErrorCallback, so error handlers run on the caller's thread.
        /// </summary>
        private bool error;

        /// <summary>
        /// Returns a new array holding all of a followed by the first length bytes of b, and treats
        /// a null a as empty. For example, a 3-byte a and a length of 5 give 8 bytes, with b[0..4]
        /// at offsets 3 to 7. Each call copies everything gathered so far.
        /// </summary>
        public static byte[] Combine(byte[] a, byte[] b, int length)
        {
            byte[] result;
            if (a == null)
            {
                result = new byte[length];
                Buffer.BlockCopy(b, 0, result, 0, length);
            }
            else
            {
                result = new byte[a.Length + length];
                Buffer.BlockCopy(a, 0, result, 0, a.Length);
                Buffer.BlockCopy(b, 0, result, a.Length, length);
            }
            return result;
        }

        /// <summary>
        /// Starts with no recorded error. Reset leaves the buffer null and the event type None.
        /// </summary>
        public SocketClient()
        {
            this.TryConnecting = false;
            this.LastSocketErrorCode = SocketError.Success;
            this.LastSocketErrorMessage = string.Empty;
            this.LastSocketException = null;
            this.Reset();
        }

        public SocketError LastSocketErrorCode
        {
            get;
            private set;
        }

        public NetworkEventType LastNetworkEventType
        {
            get;
            private set;
        }

        public SocketException LastSocketException
        {
            get;
            private set;
        }

        public string LastSocketErrorMessage
        {
            get;
            private set;
        }

        public bool Connected
        {
            get;
            private set;
        }

        public string HostName
        {
            get;
            private set;
        }

        public int Port
        {
            get;
            private set;
        }

        public bool TryConnecting
        {
            get;
            private set;
        }

        /// <summary>
        /// Drops unparsed bytes, queued packets and the non-persistent listeners. The persistent
        /// listeners, the client and the Connected flag are kept.
        /// </summary>
        public void Reset()
        {
            this.buffer = null;
            this.LastNetworkEventType = NetworkEventType.None;
            this.packetEventQueue.Clear();
            this.OnPacketEventCallback.Clear();
        }

        /// <summary>
        /// Makes the command's entry on first use and then adds the callback to it. A null callback
        /// is ignored.
        /// </summary>
        public void AddPersistentPacketEventListener(int command, UnityEngine.Events.UnityAction<PacketEvent> callback)
        {
            if (callback == null)
                return;
            HandlePacketEvent handlePacket;
            if (!this.OnPersistentPacketEventCallback.TryGetValue(command, out handlePacket))
            {
                handlePacket = new HandlePacketEvent();
                this.OnPersistentPacketEventCallback.Add(command, handlePacket);
            }
            handlePacket.AddListener(callback);
        }

        /// <summary>
        /// Same as the persistent version, but these listeners are lost on Reset or
        /// ClearPacketEventListener.
        /// </summary>
        public void AddPacketEventListener(int command, UnityEngine.Events.UnityAction<PacketEvent> callback)
        {
            if (callback == null)
                return;
            HandlePacketEvent handlePacket;
            if (!this.OnPacketEventCallback.TryGetValue(command, out handlePacket))
            {
                handlePacket = new HandlePacketEvent();
                this.OnPacketEventCallback.Add(command, handlePacket);
            }
            handlePacket.AddListener(callback);
        }

        /// <summary>
        /// The command's entry stays even after its last listener is removed, so Dispatch still
        /// picks that empty entry over any persistent listeners for the command.
        /// </summary>
        public void RemovePacketEventListener(int command, UnityEngine.Events.UnityAction<PacketEvent> callback)
        {
            if (callback == null)
                return;
            HandlePacketEvent handlePacket;
            if (this.OnPacketEventCallback.TryGetValue(command, out handlePacket))
            {
                handlePacket.RemoveListener(callback);
            }
        }

        /// <summary>
        /// Removes the entries as well as the listeners, so persistent listeners handle those
        /// commands again.
        /// </summary>
        public void ClearPacketEventListener()
        {
            this.OnPacketEventCallback.Clear();
        }

        /// <summary>
        /// Handles at most one packet per call, so a backlog of n packets needs n calls. The count
        /// is read before the lock is taken. The dequeue and the listeners both run under
        /// lockObject, so a slow listener also holds up receive callbacks that are waiting on the
        /// lock.
        /// </summary>
        public void Dispatch()
        {
            if (this.packetEventQueue.Count > 0)
            {
                lock (this.lockObject)
                {
                    try
                    {
                        PacketEvent packet = this.packetEventQueue.Dequeue();
                        Debug.LogWarningFormat("SocketClient.Dispatch() : Lobby DispatchEvent ==> <color=green>Command: {0}, Raw: {1}</color>", packet.Command, packet.RawPacket);
                        HandlePacketEvent handlePacket = null;
                        // Non-persistent listeners win: when this command has an entry here, its
                        // persistent listeners are not called for this packet.
                        if (this.OnPacketEventCallback.TryGetValue(packet.Command, out handlePacket))
                        {
                            handlePacket.Invoke(packet);
                        }
                        else if (this.OnPersistentPacketEventCallback.TryGetValue(packet.Command, out handlePacket))
                        {
                            handlePacket.Invoke(packet);
                        }
                        else
                        {
                            Debug.LogWarningFormat("SocketClient.Dispatch() : Not handle Command: <color=red>{0}</color>", packet.Command);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A listener that throws loses only this packet, which is already
                        // dequeued. The rest of the queue stays.
                        Debug.LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Starts an asynchronous connect and returns at once. ConnectCallback finishes it on a
        /// socket thread and starts the header-then-body read loop. Only a SocketException thrown
        /// while starting is handled here: it clears the client, reports false and calls Reset.
        /// TryConnecting is not touched on this path.
        /// </summary>
        public void BeginConnect(string hostName, int port)
        {
            this.LastNetworkEventType = NetworkEventType.Connect;
            
            this.HostName = hostName;
            this.Port = port;
            try
            {
                // Closes any earlier client first, so its pending receive callbacks find a null
                // client or a closed socket and stop.
                this.Disconnect();
                this.client = new TcpClient();
                this.client.BeginConnect(hostName, port, new AsyncCallback(this.ConnectCallback), null);
            }
            catch (SocketException ex)
            {
                this.client = null;
                this.Connected = false;
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("Connect Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.OnConnectCallback.Invoke(false);
                this.Reset();
            }
        }

        /// <summary>
        /// Runs on a socket thread. On success it makes the socket non-blocking, reports true and
        /// starts the first header read. A failed connect only records the exception and sets
        /// error, so the failure reaches the caller through OnErrorCallback in Update, not through
        /// OnConnectCallback(false).
        /// </summary>
        private void ConnectCallback(IAsyncResult result)
        {
            Debug.LogWarning("ConnectCallback");
            try
            {
                this.client.EndConnect(result);
                this.client.Client.Blocking = false;
                this.Connected = true;
                this.OnConnectCallback.Invoke(true);
                this.RecieveHeader();
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("EndConnect Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.error = true;
            }
        }

        /// <summary>
        /// Stores the target, clears the recorded error and the heartbeat timer, then connects
        /// through Connect(). The caller is blocked until that connect succeeds or fails.
        /// </summary>
        public void Connect(string hostName, int port)
        {
            this.TryConnecting = true;
            this.LastNetworkEventType = NetworkEventType.None;
            this.LastSocketErrorCode = SocketError.Success;
            this.LastSocketErrorMessage = string.Empty;
            this.lastSendTime = Time.time;
            this.lastPingTime = 0f;
            this.HostName = hostName;
            this.Port = port;
            this.Connect();
        }

        /// <summary>
        /// Connects to the stored HostName and Port, blocking inside TcpClient.Connect. It then
        /// starts the buffered receive loop, whose bytes Update cuts into packets. On a
        /// SocketException it clears the client, reports false and calls Reset.
        /// </summary>
        public void Connect()
        {
            this.LastNetworkEventType = NetworkEventType.Connect;
            try
            {
                this.Disconnect();
                this.client = new TcpClient();
                this.client.Connect(this.HostName, this.Port);
                this.client.Client.Blocking = true;
                this.TryConnecting = false;
                this.Connected = true;
                this.OnConnectCallback.Invoke(true);
                this.BeginReceive();
            }
            catch (SocketException ex)
            {
                this.client = null;
                this.TryConnecting = false;
                this.Connected = false;
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("Connect Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.OnConnectCallback.Invoke(false);
                this.Reset();
            }
        }

        /// <summary>
        /// Any receive still pending ends quietly in its callback, so closing sets no error flag.
        /// Connected becomes false even when there was no client.
        /// </summary>
        public void Disconnect()
        {
            this.LastNetworkEventType = NetworkEventType.Disconnect;
            this.Connected = false;
            if (this.client != null)
            {
                this.client.Close();
                this.client = null;
            }
        }

        /// <summary>
        /// Reads up to 2048 bytes into a fresh StateObject. OnReceiveCallback appends them and
        /// calls this again, so one read is pending at a time while the link lasts.
        /// </summary>
        private void BeginReceive()
        {
            this.LastNetworkEventType = NetworkEventType.Receive;
            try
            {
                StateObject stateObject = new StateObject();
                this.client.Client.BeginReceive(stateObject.Buffer, 0, 2048, SocketFlags.None, new AsyncCallback(this.OnReceiveCallback), stateObject);
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("BeginReceive Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.Connected = false;
                this.error = true;
            }
        }

        /// <summary>
        /// Runs on a socket thread. It appends each read to buffer under lockObject and starts the
        /// next read. A read of 0 bytes means the peer closed, which clears Connected and sets
        /// error.
        /// </summary>
        private void OnReceiveCallback(IAsyncResult result)
        {
            this.LastNetworkEventType = NetworkEventType.Receive;
            try
            {
                StateObject stateObject = result.AsyncState as StateObject;
                TcpClient tcp = this.client;
                Socket socket = tcp != null ? tcp.Client : null;
                // Disconnect closed the socket while this receive was pending (the client, or its closed socket, is
                // gone): nothing more comes.
                if (socket == null)
                    return;
                int bytesRead = socket.EndReceive(result);
                if (bytesRead > 0)
                {
                    lock (this.lockObject)
                    {
                        this.buffer = Combine(this.buffer, stateObject.Buffer, bytesRead);
                        this.BeginReceive();
                    }
                }
                else
                {
                    this.Connected = false;
                    this.error = true;
                }
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("EndReceive Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.Connected = false;
                this.error = true;
            }
            catch (ObjectDisposedException)
            {
                // Disconnect closed the socket while this receive was pending: nothing more comes.
            }
        }

        /// <summary>
        /// Starts reading one 24-byte header into a fresh StateObject, counting from 0.
        /// RecieveHeaderCallback carries on from there.
        /// </summary>
        private void RecieveHeader()
        {
            this.LastNetworkEventType = NetworkEventType.Receive;
            Debug.LogWarning("RecieveHeader");
            try
            {
                StateObject stateObject = new StateObject();
                this.received = 0;
                this.client.Client.BeginReceive(stateObject.Header, 0, 24, SocketFlags.None, new AsyncCallback(this.RecieveHeaderCallback), stateObject);
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("BeginReceive Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.Connected = false;
                this.error = true;
            }
        }

        private void RecieveHeaderCallback(IAsyncResult result)
        {
            this.LastNetworkEventType = NetworkEventType.Receive;
            Debug.LogWarning("RecieveHeaderCallback");
            try
            {
                StateObject stateObject = result.AsyncState as StateObject;
                TcpClient tcp = this.client;
                Socket socket = tcp != null ? tcp.Client : null;
                // Disconnect closed the socket while this receive was pending: nothing more comes.
                if (socket == null)
                    return;
                int bytesRead = socket.EndReceive(result);
                Debug.LogWarningFormat("Read {0} bytes to server", bytesRead);
                if (bytesRead > 0)
                {
                    lock (this.lockObject)
                    {
                        // TCP may deliver the header in pieces: read on until all 24 bytes have come.
                        this.received += bytesRead;
                        // For example, a first read of 10 bytes leaves received at 10, so the next
                        // request asks for the 14 bytes at offsets 10 to 23. Once received reaches
                        // 24, the header is decoded.
                        if (this.received < 24)
                        {
                            socket.BeginReceive(stateObject.Header, this.received, 24 - this.received, SocketFlags.None, new AsyncCallback(this.RecieveHeaderCallback), stateObject);
                            return;
                        }
                        // The decoded ContentSize sets the body read, and Encrypt and Command are
                        // used once the body is in.
                        this.header = PacketHeader.Decoded(stateObject.Header);
                        this.RecieveData();
                    }
                }
                else
                {
                    this.Connected = false;
                    this.error = true;
                }
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("EndReceive Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.Connected = false;
                this.error = true;
            }
            catch (ObjectDisposedException)
            {
                // Disconnect closed the socket while this receive was pending: nothing more comes.
            }
        }

        /// <summary>
        /// Starts reading exactly header.ContentSize body bytes into a new array. A negative size
        /// is treated as a broken stream: the link is marked down and no further read is started,
        /// which ends the loop.
        /// </summary>
        private void RecieveData()
        {
            this.LastNetworkEventType = NetworkEventType.Receive;
            Debug.LogWarningFormat("RecieveData ==> {0}", header.ContentSize);
            try
            {
                if (this.header.ContentSize < 0)
                {
                    this.Connected = false;
                    this.error = true;
                    return;
                }
                StateObject stateObject = new StateObject();
                stateObject.Content = new byte[this.header.ContentSize];
                this.received = 0;
                this.client.Client.BeginReceive(stateObject.Content, 0, this.header.ContentSize, SocketFlags.None, new AsyncCallback(this.RecieveDataCallback), stateObject);
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("BeginReceive Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.Connected = false;
                this.error = true;
            }
        }

        /// <summary>
        /// Runs on a socket thread. It gathers the body the way the header is gathered, turns it
        /// into text, queues a PacketEvent and starts the next header read. That keeps the
        /// header-body loop going while the link is up.
        /// </summary>
        private void RecieveDataCallback(IAsyncResult result)
        {
            this.LastNetworkEventType = NetworkEventType.Receive;
            Debug.LogWarning("RecieveDataCallback");
            try
            {
                StateObject stateObject = result.AsyncState as StateObject;
                TcpClient tcp = this.client;
                Socket socket = tcp != null ? tcp.Client : null;
                // Disconnect closed the socket while this receive was pending: nothing more comes.
                if (socket == null)
                    return;
                int bytesRead = socket.EndReceive(result);
                Debug.LogWarningFormat("Read {0} bytes to server", bytesRead);
                if (bytesRead > 0)
                {
                    lock (this.lockObject)
                    {
                        // A body longer than one segment comes in several reads: read on until all of it has come.
                        this.received += bytesRead;
                        if (this.received < this.header.ContentSize)
                        {
                            socket.BeginReceive(stateObject.Content, this.received, this.header.ContentSize - this.received, SocketFlags.None, new AsyncCallback(this.RecieveDataCallback), stateObject);
                            return;
                        }
                        // The body goes to Base64 here because AES256.AESDecrypt256 takes a
                        // string. The plain branch decodes it straight back, so its result is just
                        // the body read as UTF-8.
                        string resultBase64 = System.Convert.ToBase64String(stateObject.Content);

                        // 解密 or DECODE
                        string rawPacket = string.Empty;
                        // An Encrypt value of 1 selects decryption. Any other value is read as
                        // plain UTF-8.
                        if (header.Encrypt == 1)
                        {
                            rawPacket = AES256.AESDecrypt256(resultBase64);
                        }
                        else
                        {
                            byte[] data = System.Convert.FromBase64String(resultBase64);
                            rawPacket = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                        }

                        // Parsing 封包
                        Debug.LogWarningFormat("RecieveData: <color=yellow>{0}</color>", rawPacket);
                        PacketEvent packet = new PacketEvent(this.header.Command, rawPacket);
                        this.packetEventQueue.Enqueue(packet);

                        // Called while lockObject is still held. It only starts a read, so the
                        // lock is released right after.
                        this.RecieveHeader();
                    }
                }
                else
                {
                    this.Connected = false;
                    this.error = true;
                }
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("EndReceive Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.Connected = false;
                this.error = true;
            }
            catch (ObjectDisposedException)
            {
                // Disconnect closed the socket while this receive was pending: nothing more comes.
            }
        }

        /// <summary>
        /// Starts an asynchronous send of the whole array and records the time. SendCallback
        /// completes it. This needs a live client, because only SocketException is handled here.
        /// </summary>
        public void BeginSend(byte[] buffer)
        {
            this.lastSendTime = Time.time;
            this.LastNetworkEventType = NetworkEventType.Send;
            try
            {
                this.client.Client.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(this.SendCallback), null);
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("BeginSend Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.Connected = false;
                this.error = true;
            }
        }

        /// <summary>
        /// Runs on a socket thread. A SocketException marks the link down for Update to report.
        /// </summary>
        private void SendCallback(IAsyncResult result)
        {
            this.LastNetworkEventType = NetworkEventType.Send;
            try
            {
                int bytesSent = this.client.Client.EndSend(result);
            }
            catch (SocketException ex)
            {
                this.LastSocketException = ex;
                this.LastSocketErrorCode = ex.SocketErrorCode;
                this.LastSocketErrorMessage = ex.Message;
                Debug.LogWarningFormat("EndSend Error ==> <color=red>Message: {0}, Code: {1}</color>", this.LastSocketErrorMessage, this.LastSocketErrorCode);
                this.Connected = false;
                this.error = true;
            }
        }

        /// <summary>
        /// Sets lastSendTime to 0. Heartbeats are sent from Update.
        /// </summary>
        public void RecvHeartBeat()
        {
            this.lastSendTime = 0f;
        }

        /// <summary>
        /// Each call does three things: it sends the heartbeat when due, raises a pending error on
        /// this thread, and cuts at most one packet out of buffer on the synchronous-connect path.
        /// </summary>
        public void Update()
        {
            if (this.client != null && this.Connected)
            {
                // Unscaled time keeps the heartbeat counting while Time.timeScale is 0 or slowed.
                this.lastPingTime += Time.unscaledDeltaTime;
                if (this.lastPingTime >= 16f)
                {
                    this.lastPingTime = 0f;
                    PacketSend.HeartBeat(this);
                }
            }
            if (this.error)
            {
                this.error = false;
                this.OnErrorCallback.Invoke();
            }
            // Waits until a whole 24-byte header is buffered. Shorter buffers wait for more reads.
            if (this.buffer != null && this.buffer.Length >= 24)
            {
                lock (this.lockObject)
                {
                    try
                    {
                        this.header = PacketHeader.Decoded(this.buffer);
                        // A negative size, or one large enough that adding the 24 header bytes
                        // would pass int.MaxValue, drops the buffer and marks the link down
                        // instead of overflowing packetSize.
                        if (this.header.ContentSize < 0 || this.header.ContentSize > int.MaxValue - 24)
                        {
                            this.buffer = null;
                            this.Connected = false;
                            this.error = true;
                            return;
                        }
                        // For example, a ContentSize of 100 gives a packetSize of 124. A 150-byte
                        // buffer yields bytes 24 to 123 as the body and keeps the last 26 bytes,
                        // while a 110-byte buffer waits for more.
                        int packetSize = this.header.ContentSize + 24;
                        if (this.buffer.Length >= packetSize)
                        {
                            int remainSize = this.buffer.Length - packetSize;
                            byte[] contentData = new byte[this.header.ContentSize];
                            Buffer.BlockCopy(this.buffer, 24, contentData, 0, this.header.ContentSize);
                            // Leftover bytes start the next packet. Because only one packet is
                            // taken per call, several packets from one read take several Update
                            // calls.
                            if (remainSize > 0)
                            {
                                byte[] remainData = new byte[remainSize];
                                Buffer.BlockCopy(this.buffer, packetSize, remainData, 0, remainSize);
                                this.buffer = remainData;
                            }
                            else
                            {
                                this.buffer = null;
                            }
                            string resultBase64 = System.Convert.ToBase64String(contentData);
                            string rawPacket = string.Empty;
                            // 解密 or DECODE
                            if (header.Encrypt == 1)
                            {
                                rawPacket = AES256.AESDecrypt256(resultBase64);
                            }
                            else
                            {
                                byte[] data = System.Convert.FromBase64String(resultBase64);
                                rawPacket = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                            }
                            PacketEvent packet = new PacketEvent(header.Command, rawPacket);
                            this.packetEventQueue.Enqueue(packet);
                        }

                    }
                    catch (System.Exception ex)
                    {
                        // A decode failure is only logged. That packet's bytes have already been
                        // removed from buffer.
                        Debug.LogError(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the client on quit. Pending receive callbacks then stop without raising an error.
        /// </summary>
        public void OnApplicationQuit()
        {
            this.Disconnect();
        }

    }
}
