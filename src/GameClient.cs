/*
 * Runs the game-server TCP connection on Unity's main thread while socket callbacks fill shared
 * state from worker threads. Outgoing requests are serialized to JSON, usually encrypted, framed
 * behind a 24-byte header and sent asynchronously. Incoming bytes are appended to a buffer under a
 * lock; Update cuts at most one frame per call, decodes it into a PacketEvent, queues it and
 * dispatches one queued event per call to the listeners registered for its command. Socket
 * outcomes are recorded as flags or a stored exception and raised as UnityEvents from Update. Once
 * in game it runs a ping timer and a bounded auto-reconnect flow that replays missed packets, plus
 * an idle sleep timer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Text;
using System.Net;
using System.Net.Sockets;
using UnityEngine.Events;
using UnityHelper;
using UnityHelper.Network;
using dalmeTra.BlueMarbleM.Client;

/// <summary>
/// Cross-platform Socket Wrapper (https://www.assetstore.unity3d.com/kr/#!/content/13530)
/// AsyncSocket.UnityEvents
///     public UnityEvent OnConnectEvent = new UnityEvent();
///     public UnityEvent OnCloseEvent = new UnityEvent();
///     public AsyncSocketSendEvent OnSendEvent = new AsyncSocketSendEvent();
///     public AsyncSocketErrorEvent OnErrorEvent = new AsyncSocketErrorEvent();
/// </summary>
[Persistent(true)]
public sealed class GameClient : MonoSingleton<GameClient>
{
    /// <summary>
    /// Connection phase shared by Update, the reconnect flow and GetPacketData; Connect and
    /// ReConnect set it before connecting, OnConnect sets Connect on success, and Update sets
    /// Disconnect whenever a stored exception is handled.
    /// </summary>
    public enum RequestState
    {
        None,
        Connect,
        ReConnect,
        Disconnect,
        GameOut,
        Close
    }

    /// <summary>
    /// Whole seconds without a touch, counted by SleepTimer and compared with Config.Sleeptime.
    /// </summary>
    private float currenttime = 0;
    /// <summary>
    /// Seconds of unscaled time between client pings while in game; a received ping resets the
    /// count.
    /// </summary>
    private static readonly float DISCONNECTED_CHECK_MAX_TIME = 16;

    /// <summary>
    /// Set by Update on a mouse or touch release and cleared by the sleep loop; IsTime is true
    /// while a SleepTimer runs, IsSleep after sleep mode was applied.
    /// </summary>
    private bool IsTouch = false;
    private bool IsTime = false;
    private bool IsSleep = false;

    #region Variable UnityEvent

    //Unity Events
    public UnityEvent OnConnectEvent = new UnityEvent();
    /// <summary>
    /// All four events are invoked from Update, so their listeners run on the main thread even
    /// though the socket work that causes them does not.
    /// </summary>
    public UnityEvent OnCloseEvent = new UnityEvent();
    public AsyncSocket.AsyncSocketSendEvent OnSendEvent = new AsyncSocket.AsyncSocketSendEvent();
    public AsyncSocket.AsyncSocketErrorEvent OnErrorEvent = new AsyncSocket.AsyncSocketErrorEvent();

    /// <summary>
    /// Pooled network notice spawned by TryReConnect or ShowReconnectFailedMessage; recycling does
    /// not clear this field, so the null checks spawn it only once and later calls reuse the same
    /// object.
    /// </summary>
    private UINoticeNetwork noticeNetwork = null;

    #endregion

    #region Props

    /// <summary>
    /// Turns on the ping timer in CheckDissconnected and the toast shown by Close; set by
    /// ReceiveJoinGame and ReceiveReconnectComplete.
    /// </summary>
    public bool IsEnterGame
    {
        get;
        set;
    }

    /// <summary>
    /// Set when the server answers a reconnect with a non-negative error code; while true
    /// RequestReconnect does nothing and OnGameError only recycles the notice.
    /// </summary>
    public bool IsReConnectError
    {
        get;
        set;
    }

    public RequestState State
    {
        get;
        set;
    }

    public GameController.GameMode GameMode
    {
        get;
        set;
    }

    /// <summary>
    /// Becomes true in ReceiveReadyToGo; OnGameError starts a reconnect from the Disconnect state
    /// only after this is set.
    /// </summary>
    public bool ReadyToGo
    {
        get;
        private set;
    }

    /// <summary>
    /// Highest send counter read from incoming headers; ReceiveReConnect sends it so the server can
    /// resend what came after it.
    /// </summary>
    public int LastPacketIndex
    {
        get;
        private set;
    }

    /// <summary>
    /// Set from lobby or join-game packets; Reset puts -1 here and in ServerIndex.
    /// </summary>
    public int RoomIndex
    {
        get;
        private set;
    }

    public int ServerIndex
    {
        get;
        private set;
    }

    public bool IsPlaying
    {
        get;
        private set;
    }

    public bool IsReconnect
    {
        get;
        private set;
    }

    /// <summary>
    /// Set by ResultGame; while true Send passes only the room-out command, errors are not raised
    /// and reconnect attempts stop.
    /// </summary>
    public bool IsResult
    {
        get;
        private set;
    }

    /// <summary>
    /// Error code of the last SocketException handled in Update; other exception types leave it
    /// unchanged.
    /// </summary>
    public int LastErrorCode
    {
        get;
        private set;
    }

    #endregion

    /// <summary>
    /// Two separate registries: the global one is fired only through DispatchGlobalPacketEvent,
    /// while OnPacketEvent is what DispatchEvent uses for every decoded packet.
    /// </summary>
    private Dictionary<int, PacketDelegateEvent> GlobalPacketEventListener = new Dictionary<int, PacketDelegateEvent>();
    private Dictionary<int, PacketEvent.HandlePacketEvent> OnPacketEvent = new Dictionary<int, PacketEvent.HandlePacketEvent>();

    /// <summary>
    /// client is the socket being tried during Connect; it is copied to connection only once a
    /// connect succeeds.
    /// </summary>
    private Socket connection;
    /// <summary>
    /// These flags and the exception field are written by socket callbacks and consumed, then
    /// reset, by Update.
    /// </summary>
    private bool onConnectCall;
    private bool onSendCall;
    private bool onCloseCall;
    private int sendBytes;
    private Exception exception;
    /// <summary>
    /// Received bytes not yet cut into frames; every read or replacement happens inside a lock on
    /// LockObject.
    /// </summary>
    private byte[] buffer;
    /// <summary>
    /// Decoded packets waiting for dispatch; Update dequeues one per call.
    /// </summary>
    private Queue<PacketEvent> packetEventQueue = new Queue<PacketEvent>();        

    /// <summary>
    /// Kept from the public Connect so ReConnect can dial the same endpoint.
    /// </summary>
    private string hostAddress = string.Empty;
    private int port;
    private static readonly object LockObject = new object();

    private Socket client;
    private bool active;

    public TimeSpan ConnectTimeout { get; set; }

    #region Variable For Reconnect

    /// <summary>
    /// Seconds since the last ping was sent or received; compared with DISCONNECTED_CHECK_MAX_TIME.
    /// </summary>
    private float elapsedTime = 0;
    private bool exiting = false;
    private int currentReconnectCount = 0;
    /// <summary>
    /// Upper bound for AutoReConnect; OnConnect and ReceiveReconnectComplete set the current count
    /// back to zero.
    /// </summary>
    private int maximumReconnetCount = 5;

    public bool ReplayMode = false;
    public bool SpectorMode = false;

    #endregion

    /// <summary>
    /// Ignored while the singleton is in replay mode; the first listener for a command creates its
    /// PacketDelegateEvent, later ones share it.
    /// </summary>
    public void AddGlobalPacketEventListener(int serverPacket, System.Action<PacketEvent> listener)
    {
        if (GameClient.Instance != null && GameClient.Instance.ReplayMode)
        {
            return;
        }

        PacketDelegateEvent delegateEvent = null;
        if (GlobalPacketEventListener.ContainsKey(serverPacket))
        {
            delegateEvent = GlobalPacketEventListener[serverPacket];
        }
        else
        {
            delegateEvent = new PacketDelegateEvent();
            GlobalPacketEventListener[serverPacket] = delegateEvent;
        }
        delegateEvent.AddListener(listener);
    }

    public void RemoveGlobalPacketEventListener(int command, System.Action<PacketEvent> listener)
    {
        // Unknown commands and null listeners are ignored; the emptied entry stays in the
        // dictionary.
        if (listener == null)
        {
            return;
        }
        if (!GlobalPacketEventListener.ContainsKey(command))
        {
            return;
        }
        PacketDelegateEvent delegateEvent = GlobalPacketEventListener[command];
        delegateEvent.RemoveListener(listener);
    }

    public void DispatchGlobalPacketEvent(int command, PacketEvent packetEvent)
    {
        // Commands with no registered entry are dropped silently.
        if (!GlobalPacketEventListener.ContainsKey(command))
        {
            return;
        }            
        PacketDelegateEvent delegateEvent = GlobalPacketEventListener[command];
        delegateEvent.Handle(packetEvent);
    }

    /// <summary>
    /// 패킷 커맨드 리스너 추가
    /// </summary>
    /// <param name="command"></param>
    /// <param name="callback"></param>
    public void AddPacketEventListener(int command, UnityAction<PacketEvent> callback)
    {
        // Replay mode and null callbacks are ignored; a missing handler list for the command is
        // created and stored before the callback is added.
        if (GameClient.Instance != null && GameClient.Instance.ReplayMode)
        {
            return;
        }

        if (callback == null)
        {
            return;
        }

        PacketEvent.HandlePacketEvent handlePacketEvent;
        if (!OnPacketEvent.TryGetValue(command, out handlePacketEvent))
        {
            handlePacketEvent = new PacketEvent.HandlePacketEvent();
            OnPacketEvent.Add(command, handlePacketEvent);
        }
        handlePacketEvent.Add(callback);
    }

    /// <summary>
    /// 패킷 커맨드 리스너 삭제
    /// </summary>
    /// <param name="command"></param>
    /// <param name="callback"></param>
    public void RemovePacketEventListener(int command, UnityAction<PacketEvent> callback)
    {
        // Only removes from an existing handler list; the command key itself is never removed
        // here.
        if (callback == null)
        {
            return;
        }

        PacketEvent.HandlePacketEvent handlePacketEvent;
        if (OnPacketEvent.TryGetValue(command, out handlePacketEvent))
        {
            handlePacketEvent.Remove(callback);
        }
    }

    /// <summary>
    /// 메모리 반환이 필요한 경우 호출
    /// </summary>
    public void Reset()
    {
        // Clears packet listeners and listeners of all four UnityEvents, drops buffered bytes and
        // queued packets, and returns every flag and counter to its start value; the global
        // registry and socket are left as they are.
        OnPacketEvent.Clear();
        OnConnectEvent.RemoveAllListeners();
        OnCloseEvent.RemoveAllListeners();
        OnSendEvent.RemoveAllListeners();
        OnErrorEvent.RemoveAllListeners();

        packetEventQueue.Clear();
        exception = null;
        sendBytes = 0;
        onSendCall = false;
        onConnectCall = false;
        buffer = null;
        elapsedTime = 0;
        exiting = false;
        currentReconnectCount = 0;
        IsEnterGame = false;
        IsReConnectError = false;
        IsPlaying = false;
        IsResult = false;
        RoomIndex = -1;
        ServerIndex = -1;
        LastPacketIndex = 0;
        ReadyToGo = false;
        State = RequestState.None;
        this.ReplayMode = false;
        this.SpectorMode = false;

        if (noticeNetwork != null)
        {
            InGamePoolManager.Recycle(noticeNetwork.gameObject);
        }
    }

    protected override void OnAwake()
    {
        
    }

    /// <summary>
    /// MainScene에서 LobbyServer 접속
    /// </summary>
    /// <param name="hostAddress"></param>
    /// <param name="port"></param>
    /// <returns></returns>
    public bool Connect(string hostAddress, int port)
    {
        // Clears the connection reference before the timed connect, so Connect does not close the
        // previous socket; the endpoint is stored for later ReConnect calls.
        connection = null;
        this.hostAddress = hostAddress;
        this.port = port;
        State = RequestState.Connect;
        return Connect(hostAddress, port, 5000);
    }

    private bool ReConnect()
    {
        // The old socket is disconnected first; removing ReceiveReConnect before adding it keeps a
        // single registration across repeated attempts.
        if (connection != null && connection.Connected)
        {
            connection.Disconnect(false);
        }

        //Event
        OnConnectEvent.RemoveListener(ReceiveReConnect);
        OnConnectEvent.AddListener(ReceiveReConnect);
        State = RequestState.ReConnect;
        return Connect(hostAddress, port, 5000);
    }

    /// <summary>
    /// 패킷 데이터를 전송
    /// </summary>
    /// <param name="command"></param>
    /// <param name="param"></param>
    /// <param name="millisecondsTimeout"></param>
    public void Send(int command, Dictionary<string, object> param, int millisecondsTimeout = 5000)
    {
        // Replay mode sends nothing; in the result state only the room-out request gets through.
        if (ReplayMode)
        {
            return;
        }

        if (IsResult && command != RequestPacketDefine.GAME_ROOM_OUT)
        {
            // 결과창이 표시되었는데 게임을 들어가기 위한 로비 입장 패킷은 예외
            return;
        }

        // A null or empty serialization result yields a payload of zero bytes, so only the 24-byte
        // header goes out.
        string data = Facebook.MiniJSON.Json.Serialize(param);
        if (command == RequestPacketDefine.PING)
        {
            Debug.Log(string.Format("<color=red>GameClient.Send() : Ping SendData ==> Command: {0}, Raw: {1}</color>", command, data));
        }
        else
        {
            Debug.Log(string.Format("<color=cyan>GameClient.Send() : Game SendData ==> Command: {0}, Raw: {1}</color>", command, data));
        }

        // In the Disconnect state the request is logged and dropped, not queued for later.
        if (State == RequestState.Disconnect)
        {
            Debug.LogWarning(string.Format("<color=red>GameClient.Send() : Game SendData</color> ==> Command: {0}, Raw: {1}, State: {2}", command, data, State));
            return;
        }

        // Type 1 payloads go through PacketSend.GetEncryptedData; the three commands listed below
        // are sent as plain UTF-8 and marked with type 0.
        byte encType = 1;
        if (command == RequestPacketDefine.JOIN_GAME || command == RequestPacketDefine.UNSEND || command == RequestPacketDefine.JOIN_OBSERVER)
        {
            //암호화 여부
            encType = 0;
        }

        byte[] bytes = null;
        if (!string.IsNullOrEmpty(data))
        {
            if (encType == 0)
            {
                bytes = Encoding.UTF8.GetBytes(data);
            }
            else
            {
                bytes = PacketSend.GetEncryptedData(data);
            }
        }

        // Header layout in host byte order: length 4, command 4, type 1, a zero byte, checksum 4
        // (always 0), 10 reserved zero bytes; for example a 100-byte payload gives a 124-byte
        // packet with the payload at offset 24.
        int length = bytes != null ? bytes.Length : 0;
        byte[] packetBytes = new byte[24 + length];
        byte[] lengthBytes = BitConverter.GetBytes(length);
        byte[] commandBytes = BitConverter.GetBytes(command);

        int index = 0;

        Buffer.BlockCopy(lengthBytes, 0, packetBytes, index, lengthBytes.Length);
        index += lengthBytes.Length;

        Buffer.BlockCopy(commandBytes, 0, packetBytes, index, commandBytes.Length);
        index += commandBytes.Length;

        packetBytes[index++] = encType;
        packetBytes[index++] = 0x00;

        Int32 checkSum = 0;
        byte[] checkSumByte = BitConverter.GetBytes(checkSum);
        Buffer.BlockCopy(checkSumByte, 0, packetBytes, index, checkSumByte.Length);
        index += checkSumByte.Length;

        // The 10 reserved bytes are skipped and stay zero from the array allocation.
        index += 10;

        if (bytes != null)
        {
            Buffer.BlockCopy(bytes, 0, packetBytes, index, length);
            index += bytes.Length;
        }

        // Hands the frame to the async byte-array Send; failures surface later through the stored
        // exception.
        this.Send(packetBytes, millisecondsTimeout);
    }

    private void OnConnect()
    {
        // Called on the connecting thread: clears reconnect counters and error state, and leaves
        // the OnConnectEvent invocation to Update through the flag.
        onConnectCall = true;
        State = RequestState.Connect;
        elapsedTime = 0;
        currentReconnectCount = 0;
        IsReConnectError = false;
    }

    private void OnClose()
    {
        // Only flags the close; Update sets State to Close and invokes OnCloseEvent.
        onCloseCall = true;
    }

    private void OnError(Exception exception)
    {
        // Update raises this stored exception on its next call and then clears it; a newer
        // exception overwrites an unhandled one.
        this.exception = exception;
    }

    private void OnSend(int sendBytes)
    {
        // The byte count is kept for Update to pass to OnSendEvent.
        onSendCall = true;
        this.sendBytes = sendBytes;
    }

    private void DispatchEvent(PacketEvent packetEvent)
    {
        // Runs on the main thread from Update; any exception thrown by a callback is caught and
        // logged so later packets keep flowing.
        Debug.LogWarning(string.Format("GameClient.DispatchEvent() : Game DispatchEvent ==> Command: {0}, Raw: {1}", packetEvent.Command, packetEvent.Raw));

        try
        {
            // 게임 시작패킷이면 로딩씬 시작 이벤트 (SocketMGR.OnEnterIngame 구독자)
            if (packetEvent.Command == ResponsePacketDefine.GAME_READY_TO_GO)
                SocketMGR.OnEnterIngame();

            PacketEvent.HandlePacketEvent handlePacketEvent;
            // Commands with no handler list are logged and discarded.
            if (OnPacketEvent.TryGetValue(packetEvent.Command, out handlePacketEvent))
            {
                Debug.LogWarning(string.Format("<color=magenta>GameClient.DispatchEvent() : Command: {0}, Persistent Count: {1}</color>", packetEvent.Command, handlePacketEvent.PersistentCount));

                // Listing each callback's declaring type and method is done only when the root
                // manager's logging is on.
                if (RootManager.Instance.LogEnabled)
                {
                    for (int i = 0; i < handlePacketEvent.Callbacks.Count; i++)
                    {
                        Debug.LogWarning(string.Format("<color=magenta>GameClient.DispatchEvent() : Callback ==> Class: {0}, Method: {1}</color>",
                            handlePacketEvent.Callbacks[i].Method.DeclaringType,
                            handlePacketEvent.Callbacks[i].Method.Name));
                    }
                }

                handlePacketEvent.Invoke(packetEvent);
            }
            else
            {
                Debug.LogWarning(string.Format("<color=red>GameClient.DispatchEvent() : Not handle Command: {0}</color>", packetEvent.Command));
            }
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("GameClient.DispatchEvent() : Message: {0}, StackTrace: {1},", e.Message, e.StackTrace));
        }
    }

    /// <summary>
    /// 암호화된 패킷 데이터를 파싱함
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="command"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool GetPacketData(byte[] buffer, out int command, out string data)
    {
        // Returns false only for a null or too-short buffer; command and data keep -1 and an empty
        // string in that case.
        command = -1;
        data = string.Empty;
        if (buffer == null || buffer.Length < 10)
        {
            Debug.LogError("Wrong packet!");
            return false;
        }
        int pos = 0;
        Int32 length = BitConverter.ToInt32(buffer, pos);
        pos += sizeof(Int32);
        command = BitConverter.ToInt32(buffer, pos);
        pos += sizeof(Int32);
        Int32 encType = buffer[pos++];
        Int32 compType = buffer[pos++];
        // The send counter sits at offset 10, after length, command and the two type bytes; it
        // only moves LastPacketIndex forward, and not while State is ReConnect.
        Int32 send_count = BitConverter.ToInt32(buffer, pos);
        if (this.State != RequestState.ReConnect && LastPacketIndex < send_count)
        {
            //*** PingPacket, 리커넥트때만 사용함
            LastPacketIndex = send_count;
        }
        pos += sizeof(Int32);
        // Skips the 10 reserved bytes so the payload starts at offset 24, matching the layout
        // written by Send.
        pos += 10;
        byte[] encPacket = new byte[buffer.Length - pos];
        Buffer.BlockCopy(buffer, pos, encPacket, 0, buffer.Length - pos);
        // The payload is Base64-encoded because AESDecrypt256 takes a string; the decoded bytes
        // are the payload again and are used for plain UTF-8 text.
        string base64Data = Convert.ToBase64String(encPacket);
        byte[] encBytes = Convert.FromBase64String(base64Data);
        // Only type 1 is decrypted; every other type value is read as UTF-8.
        if (encType == 1)
        {
            data = AES256.AESDecrypt256(base64Data);
        }
        else
        {
            data = Encoding.UTF8.GetString(encBytes, 0, encBytes.Length);
        }

        if (UnityEngine.Debug.unityLogger.logEnabled)
        {
            string message = string.Empty;
            if (command != RequestPacketDefine.PING)
            {
                // Live builds log the raw text, others a prettified JSON form.
                string prettyData = AppSettings.Instance.IsLive ? data : UnityHelper.Utility.ConvertJsonPrettify(data);
                message = string.Format("<color=#0000FF>GameClient.GetPacketData() : Receive Protocol ==> [Command] = {0}</color>" + Environment.NewLine +
                   "[Data] = " + Environment.NewLine +
                   "{1}" + Environment.NewLine,
                   command, prettyData);
            }
            else
            {
                string prettyData = AppSettings.Instance.IsLive ? data : UnityHelper.Utility.ConvertJsonPrettify(data);
                message = string.Format("<color=#EFEFEF>GameClient.GetPacketData() : Receive Ping ==> [Command] = {0}</color>" + Environment.NewLine +
               "[Data] = " + Environment.NewLine +
               "{1}" + Environment.NewLine,
               command, prettyData);
            }
            Debug.Log(message);
        }

        return true;
    }

    private void ProcessPacket()
    {
        // Cuts at most one frame per call; Update calls it inside the lock and only once at least
        // 4 bytes have arrived.
        if (buffer == null)
        {
            return;
        }

        Int32 length = BitConverter.ToInt32(buffer, 0);
        // A negative length or one that would overflow 24 + length drops the whole buffer, since
        // no frame boundary can be trusted after it.
        if (length < 0 || length > Int32.MaxValue - 24)
        {
            Debug.LogError("Wrong packet length: " + length);
            buffer = null;
            return;
        }
        int sumLength = 24 + length;

        // Incomplete frames stay buffered until more bytes arrive; for example with 130 bytes
        // buffered and a length field of 100, the first 124 bytes form the frame and 6 remain.
        if (buffer.Length >= sumLength)
        {
            byte[] sumBytes = new byte[sumLength];
            Buffer.BlockCopy(buffer, 0, sumBytes, 0, sumLength);

            int command = -1;
            string data = string.Empty;

            try
            {
                // A decode failure is logged and the frame is still removed, so one bad packet
                // does not block the stream.
                if (GetPacketData(sumBytes, out command, out data))
                {
                    PacketEvent pe = new PacketEvent(command, data);
                    packetEventQueue.Enqueue(pe);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }

            byte[] tempBytes = null;
            // Leftover bytes become the new buffer; none left resets it to null.
            int count = buffer.Length - sumLength;
            if (count > 0)
            {
                tempBytes = new byte[count];
                Buffer.BlockCopy(buffer, sumLength, tempBytes, 0, count);
                buffer = tempBytes;
            }
            else
            {
                buffer = null;
            }
        }
    }

    /// <summary>
    /// 연결 상태 확인
    /// </summary>
    /// <param name="socket"></param>
    /// <returns></returns>
    private bool IsDisconnected(Socket socket)
    {
        try
        {
            bool part = socket.Poll(10000, SelectMode.SelectRead);
            Debug.Log("<color=green>CanRead ==> </color>" + part);
            Debug.Log("Available ==> " + socket.Available);
            return (part && (socket.Available == 0));
        }
        catch (SocketException e)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0}", "IsDisconnected");
            sb.AppendLine();
            sb.AppendFormat("{0}", e.SocketErrorCode);
            sb.AppendLine();
            sb.AppendFormat("{0}", e.ErrorCode);
            sb.AppendLine();
            sb.AppendFormat("{0}", e.Message);
            Debug.LogError(sb.ToString());

            return true;
        }
    }

    private void CheckDissconnected()
    {
        // The ping timer runs only in game, with a live connection and outside Disconnect;
        // unscaled time keeps it independent of the time scale.
        if (State != RequestState.Disconnect && connection != null && IsEnterGame)
        {
            elapsedTime += Time.unscaledDeltaTime;
            if (elapsedTime >= DISCONNECTED_CHECK_MAX_TIME)
            {
                elapsedTime = 0;
                PacketSend.Ping();
            }
        }

        // Once connected again, a still visible network notice is hidden.
        if (State == RequestState.Connect)
        {
            if (noticeNetwork != null && noticeNetwork.IsVisible)
            {
                noticeNetwork.Visible = false;
            }
        }
    }
    private void Update()
    {
        // Order matters: a pending close returns before anything else, so errors, packets and
        // input wait until the next frame.
        CheckDissconnected();

        if (onCloseCall)
        {
            Debug.Log("게임서버 닫기성공.");
            State = RequestState.Close;
            onCloseCall = false;
            OnCloseEvent.Invoke();
            return;
        }
        // Connect and send notifications run before error handling in the same frame.
        if (onConnectCall)
        {
            Debug.Log("게임서버 연결성공.");
            OnConnectEvent.Invoke();
            onConnectCall = false;
        }
        if (onSendCall)
        {
            Debug.Log("게임서버 보내기성공. ==> " + sendBytes);
            OnSendEvent.Invoke(sendBytes);
            onSendCall = false;
        }
        // Any stored exception moves State to Disconnect before OnErrorEvent fires, so listeners
        // such as OnGameError always see that state when raised from here.
        if (exception != null)
        {
            State = RequestState.Disconnect;

            SocketException socketException = this.exception as SocketException;
            if (socketException != null)
            {
                Debug.LogWarning(string.Format("<color=red>{0}({1})</color>", socketException.Message, socketException.ErrorCode));
            }
            else
            {
                Debug.LogWarning(string.Format("<color=red>{0}</color>", this.exception.Message));
            }

            if (socketException != null)
            {
                LastErrorCode = socketException.ErrorCode;
            }                

            // In the result state the error is recorded but no listener is told.
            if (!IsResult)
            {
                if (socketException != null)
                {
                    OnErrorEvent.Invoke(socketException);
                }
                else
                {
                    OnErrorEvent.Invoke(this.exception);
                }
            }                

            exception = null;
        }

        // Framing and dispatch are separate: one frame is decoded and one queued event is
        // dispatched per frame, so a burst of packets is spread over several frames.
        if (buffer != null && buffer.Length >= 4)
        {
            lock (LockObject)
            {
                ProcessPacket();
            }
        }
        if (packetEventQueue.Count > 0)
        {
            DispatchEvent(packetEventQueue.Dequeue());
        }            

        // A release also ends sleep mode at once instead of waiting for the sleep loop.
        if (Input.GetMouseButtonUp(0))
        {
            IsTouch = true;
            if (IsSleep)
            {
                Config.ApplySleepMode(false);
                IsSleep = false;
            }
        }
    }

    public void ReceiveFromLobby(PacketEvent packetEvent)
    {
        // Any positive IsPlaying value counts as playing.
        RoomIndex = packetEvent.GetIntegerValue("RoomIdx");
        IsPlaying = packetEvent.GetIntegerValue("IsPlaying") > 0 ? true : false;
        Debug.LogFormat("GameClient.ReceiveFromLobby() : ReceiveFromLobby ==> RoomIndex: {0}", RoomIndex);
    }

    public void ReceiveFromLobby(ResponseFromLobby response)
    {
        RoomIndex = response.RoomIdx;
        IsPlaying = response.IsPlaying > 0 ? true : false;
        Debug.LogFormat("GameClient.ReceiveFromLobby() : ReceiveFromLobby ==> RoomIndex: {0}", RoomIndex);
    }
    
    public void ReceiveJoinGame(PacketEvent packetEvent)
    {
        // Entering the game switches on the ping timer in CheckDissconnected.
        IsEnterGame = true;
        RoomIndex = packetEvent.GetIntegerValue("RoomIdx");
        ServerIndex = packetEvent.GetIntegerValue("ServerId");
        Debug.LogFormat("GameClient.ReceiveFromLobby() : ReceiveJoinGame ==> RoomIndex: {0}", RoomIndex);
    }

    #region Connect

    /// <summary>
    /// Socket 연결
    /// </summary>
    /// <param name="hostAddress"></param>
    /// <param name="port"></param>
    /// <param name="millisecondsTimeout"></param>
    /// <returns></returns>
    public bool Connect(string hostAddress, int port, int millisecondsTimeout)
    {
        Debug.LogFormat("GameClient.ReceiveFromLobby() : Connect ==> Address: {0}, Port: {1}", hostAddress, port);

        // ConnectTimeout takes the given timeout, so a positive value uses the timed BeginConnect
        // branch below.
        ConnectTimeout = TimeSpan.FromMilliseconds(millisecondsTimeout);
        // Any existing connection is closed and buffered bytes are dropped under the lock, so no
        // bytes from the old socket are framed after the new connect.
        if (connection != null)
        {
            connection.Close();
            connection = null;
        }
        lock (LockObject)
        {
            buffer = null;
        }
        try
        {
            // Tries each resolved address until one connects. Failures record the exception, which
            // is cleared once an address connects; otherwise Update raises the last one through OnErrorEvent.
            IPAddress[] addresses = Dns.GetHostAddresses(hostAddress);
            for (int i = 0; i < addresses.Length; i++)
            {
                try
                {
                    IPAddress address = addresses[i];
                    // Wildcard addresses cannot be dialed, so they raise a SocketException that is
                    // caught below and the loop moves to the next address.
                    if (address.Equals(System.Net.IPAddress.Any) || address.Equals(System.Net.IPAddress.IPv6Any))
                    {
                        throw new SocketException(10049);
                    }

                    // Each attempt closes the previous candidate socket and creates a new one in
                    // the address's family.
                    active = false;
                    if (client != null)
                    {
                        client.Close();
                        client = null;
                    }
                    client = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    Debug.LogFormat("GameClient.Connect() : Address: {0}, Family: {1}", address.ToString(), address.AddressFamily);
                    if (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork && address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                    {
                        throw new NotSupportedException("This method is only valid for sockets in the InterNetwork and InterNetworkV6 families");
                    }
                    IPEndPoint ipEndPoint = new IPEndPoint(address, port);
                    if (ConnectTimeout > TimeSpan.Zero)
                    {
                        var mre = new System.Threading.ManualResetEvent(false);
                        var async = client.BeginConnect(ipEndPoint, (res) =>
                        {
                            mre.Set();
                        }, null);

                        // WaitOne blocks the calling thread for up to ConnectTimeout on each
                        // address, so a host with three unreachable addresses and a 5000 ms
                        // timeout can block for about 15 seconds.
                        active = mre.WaitOne(ConnectTimeout);
                        if (active)
                        {
                            client.EndConnect(async);

                            connection = client;
                            this.exception = null;
                            OnConnect();
                            // Starting the receive loop before breaking means bytes are buffered
                            // from the moment the connection exists.
                            this.Receive();
                            break;
                        }
                        else
                        {
                            try
                            {
                                client.Close();
                            }
                            catch (Exception ex)
                            {
                                this.exception = ex;
                                Debug.LogWarning(string.Format("<color=red>GameClient.Connect() : Message = {0}</color>", ex.Message));
                            }
                            // The timeout is thrown so the per-address catch stores it and the
                            // loop tries the next address.
                            throw new TimeoutException("Connection timed out!");
                        }
                    }
                    else
                    {
                        client.Connect(hostAddress, port);
                        active = true;
                        connection = client;
                        this.exception = null;
                        OnConnect();
                        this.Receive();
                        break;
                    }
                }
                catch (Exception ex2)
                {
                    this.exception = ex2;
                    Debug.LogWarning(string.Format("<color=red>GameClient.Connect() : Message = {0}</color>", ex2.Message));
                }
            }
            // True means only that the name resolved; connection failures are reported through the
            // stored exception, and an empty address list returns true with nothing connected.
            return true;
        }
        catch (Exception ex)
        {
            Debug.LogWarning(string.Format("<color=red>GameClient.Connect() : Message = {0}</color>", ex.Message));
            this.exception = ex;
            return false;
        }
        finally
        {
        }
    }

    private void OnConnectCallback(IAsyncResult result)
    {
        UICamera.ignoreAllEvents = false;

        try
        {
            Socket client = (Socket)result.AsyncState;
            client.EndConnect(result);
            connection = client;
            Debug.Log("GameClient.OnConnectCallback() : SendTimeOut " + connection.SendTimeout);
            Debug.Log("GameClient.OnConnectCallback() : SendBufferSize " + connection.SendBufferSize);
            Debug.Log("GameClient.OnConnectCallback() : ReceiveBufferSize " + connection.ReceiveBufferSize);
            Debug.Log("GameClient.OnConnectCallback() : ReceiveTimeout " + connection.ReceiveTimeout);
            OnConnect();

            Receive();
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("GameClient.OnConnectCallback() : EndConnect ==> <color=red>{0}</color>", e.Message));
            exception = e;
        }
    }

    #endregion

    #region Receive

    /// <summary>
    /// 패킷 데이터 받음
    /// </summary>
    public void Receive()
    {
        try
        {
            // Each read uses a new StateObject and takes up to 2048 bytes into its buffer.
            StateObject stateObject = new StateObject();
            stateObject.workSocket = connection;
            stateObject.workSocket.BeginReceive(stateObject.buffer, 0, 2048, SocketFlags.None, new AsyncCallback(OnReceiveCallBack), stateObject);
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("GameClient.Receive() : BeginReceive ==> <color=red>{0}</color>", e.Message));
            exception = e;
        }
    }

    private void OnReceiveCallBack(IAsyncResult result)
    {
        try
        {
            StateObject stateObject = (StateObject)result.AsyncState;
            Int32 address = stateObject.workSocket.EndReceive(result);

            // A zero-byte read means the peer closed its side; no new read is started then, and no
            // event is raised from here.
            if (address > 0)
            {
                lock (LockObject)
                {
                    // Appending and issuing the next read happen under the same lock that
                    // ProcessPacket uses.
                    buffer = PacketSend.Combine(buffer, stateObject.buffer, address);
                    this.Receive();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("GameClient.OnReceiveCallBack() : EndReceive ==> <color=red>{0}</color>", e.Message));
            exception = e;
        }
    }

    #endregion


    #region Send

    /// <summary>
    /// 패킷 데이터 전송
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="millisecondsTimeout"></param>
    public bool Send(byte[] buffer, int millisecondsTimeout)
    {
        try
        {
            // Begins an asynchronous send; a null connection throws here and is stored as the
            // exception for Update.
            Socket workSocket = connection;
            workSocket.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(OnSendCallback), workSocket);
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("GameClient.Send() : BeginSend ==> <color=red>{0}</color>", e.Message));
            exception = e;
            return false;
        }

        return true;
    }

    private void OnSendCallback(IAsyncResult result)
    {
        try
        {
            Socket client = (Socket)result.AsyncState;
            // The sent byte count is only flagged here; OnSendEvent fires from Update.
            Int32 sendBytes = client.EndSend(result);
            OnSend(sendBytes);
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("GameClient.Send() : EndSend ==> <color=red>{0}</color>", e.Message));
            exception = e;
        }
    }

    #endregion

    #region Close

    /// <summary>
    /// 연결 끊김, 서버에서 처리
    /// </summary>
    public void Close()
    {
        // In game, a toast is shown before the socket is shut down.
        if (IsEnterGame)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 683), 0, Global.ToastType.toast_default, 1.0f);
        }
        try
        {
            Socket client = connection;
            // Shutdown precedes the async disconnect; any failure, including a null connection,
            // becomes the stored exception and reaches OnErrorEvent listeners.
            client.Shutdown(SocketShutdown.Both);
            client.BeginDisconnect(false, new AsyncCallback(OnCloseCallback), client);
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("GameClient.Close() : BeginDissconnect ==> <color=red>{0}</color>", e.Message));
            exception = e;
        }
    }

    private void OnCloseCallback(IAsyncResult result)
    {
        try
        {
            Socket client = (Socket)result.AsyncState;
            client.EndDisconnect(result);
            client.Close();
            connection = null;
            // Only a completed disconnect sets the close flag, which Update turns into State Close
            // and OnCloseEvent.
            onCloseCall = true;
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("GameClient.OnCloseCallback() : EndDisconnect ==> <color=red>{0}</color>", e.Message));
            exception = e;
        }
    }

    #endregion

    #region GameServer Action

    /// <summary>
    /// 게임 종료
    /// </summary>
    public void ExitGame()
    {
        // The exiting flag makes repeated calls a no-op until Reset clears it.
        if (exiting)
        {
            return;
        }

        Debug.LogWarningFormat("<color=cyan>GameClient.ExitGame()</color>");

        IsEnterGame = false;
        exiting = true;
        // All packet listeners are cleared first so only the room-out reply is handled during the
        // exit.
        OnPacketEvent.Clear();
        AddPacketEventListener(ResponsePacketDefine.GAME_ROOM_OUT, ReceiveGameRoomOut);
        // The game mode name is sent in upper case.
        PacketSend.GameRoomOut(GameMode.ToString().ToUpper());
    }

    private void ReceiveGameRoomOut(PacketEvent packetEvent)
    {
        // The room-out reply closes the socket; ReceiveClose then finishes the exit when
        // OnCloseEvent fires.
        RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_OUT, ReceiveGameRoomOut);
        OnCloseEvent.AddListener(ReceiveClose);
        Close();
    }

    private void ReceiveClose()
    {
        // All error listeners are removed so a late socket error cannot start a reconnect after
        // the close.
        OnErrorEvent.RemoveAllListeners();
        OnCloseEvent.RemoveListener(ReceiveClose);
        // In the result state the app stays where it is; otherwise the app-level exit runs.
        if (IsResult)
        {
            // 결과창 표시 중에는 나가지 않음
            return;
        }
        SingletonGO<AppMGR>.Instance.ExitGame();            
    }

    public void ResultGame(bool isExit = true)
    {
        // Setting IsResult first stops error reporting and reconnects before ExitGame closes the
        // socket; passing false keeps the connection open.
        IsResult = true;
        if (noticeNetwork != null)
        {
            InGamePoolManager.Recycle(noticeNetwork.gameObject);
        }
        if (isExit)
        {
            ExitGame();
        }            
    }

    #endregion

    #region Reconnect
    
    /// <summary>
    /// 게임 서버 접속 완료
    /// </summary>
    public void ReceiveReadyToGo()
    {
        // From here socket errors go to OnGameError, which drives reconnection, and server pings
        // are answered.
        ReadyToGo = true;
        elapsedTime = 0;
        OnErrorEvent.AddListener(OnGameError);
        AddPacketEventListener(ResponsePacketDefine.PING, OnReceivePing);
    }

    private void OnGameError(Exception exception)
    {
        UICamera.ignoreAllEvents = false;

        // In the result or reconnect-error state only the notice is recycled; the reconnect branch
        // below needs a state other than Close or Disconnect.
        if (IsResult || IsReConnectError)
        {
            if (noticeNetwork != null)
            {
                InGamePoolManager.Recycle(noticeNetwork.gameObject);
            }
        }
        else
        {
            if (State != RequestState.Close && State != RequestState.Disconnect)
            {
                elapsedTime = 0;
                State = RequestState.Disconnect;
                RequestReconnect();
            }
        }           

        // A failure during a reconnect attempt drops its handlers and schedules another attempt
        // through RequestReconnect.
        if (State == RequestState.ReConnect)
        {
            RemovePacketEventListener(ResponsePacketDefine.UNSEND, ReceiveUnSend);
            OnConnectEvent.RemoveListener(ReceiveReConnect);
            State = RequestState.Disconnect;
            RequestReconnect();
        }
        else
        {
            if (!IsResult)
            {
                // When raised from Update the state is already Disconnect, so after ready-to-go
                // this branch is the one that starts reconnecting.
                if (ReadyToGo)
                {
                    if (State == RequestState.Disconnect)
                    {
                        RemovePacketEventListener(ResponsePacketDefine.UNSEND, ReceiveUnSend);
                        OnConnectEvent.RemoveListener(ReceiveReConnect);
                        State = RequestState.Disconnect;
                        RequestReconnect();
                    }
                }
            }

            // An error during ExitGame ends the exit without waiting for the room-out reply or the
            // close.
            if (exiting)
            {
                RemovePacketEventListener(ResponsePacketDefine.GAME_ROOM_OUT, ReceiveGameRoomOut);
                OnErrorEvent.RemoveAllListeners();
                OnCloseEvent.RemoveListener(ReceiveClose);
                if (!IsResult)
                {
                    SingletonGO<AppMGR>.Instance.ExitGame();
                }
            }
        }
    }

    private void ReceiveReConnect()
    {
        // Called through OnConnectEvent after the new socket connects; it marks the game as
        // entered again and then asks the server for missed packets.
        ReceiveReconnectComplete();
        OnConnectEvent.RemoveListener(ReceiveReConnect);
        AddPacketEventListener(ResponsePacketDefine.UNSEND, ReceiveUnSend);
        AddPacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, ReceiveReconnectError);
        // The request carries the room, the last counter seen and a flag of 1 in spectator mode, 0
        // otherwise.
        PacketSend.ReqUnSendPacket(RoomIndex, LastPacketIndex, SpectorMode ? 1 : 0);
        Debug.LogWarning("GameClient.ReceiveReConnect() : UnSendPacket ==> " + LastPacketIndex);
    }

    private void ReceiveUnSend(PacketEvent packetEvent)
    {
        // The server's reply with missed packets is handed to the game controller after the
        // reconnect is marked complete.
        ReceiveReconnectComplete();
        SingletonGO<ViewControllerMGR>.Instance.ShowToast(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 682), 0, Global.ToastType.toast_default, 2.0f);
        if (GameController.Instance != null)
        {
            GameController.Instance.ReceiveUnSend(packetEvent);
        }
        if (noticeNetwork != null)
        {
            InGamePoolManager.Recycle(noticeNetwork.gameObject);
        }
    }

    private IEnumerator TryReConnect(float delayTime, bool directMessage = false)
    {
        // AutoReConnect increments the counter before starting this, so the first automatic
        // attempt sees 1 and waits one extra second; later attempts skip that wait.
        if (currentReconnectCount == 0 || currentReconnectCount == 1)
        {
            // 1회는 뷰컨트롤러에 Reconnect 표시할 시간을 부여함
            yield return new WaitForSeconds(1);
        }

        // A result screen reached during the wait cancels the attempt.
        if (IsResult)
        {
            yield break;
        }

        // UI input is blocked while the notice and waits run and is enabled again just before
        // reconnecting.
        UICamera.ignoreAllEvents = true;

        if (noticeNetwork == null)
        {
            GameObject noticeNetworkObject = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "ui_notice_network", "ui_notice_network", true);
            noticeNetworkObject.SetLayer(LayerMask.NameToLayer("PopupUI"));
            noticeNetwork = noticeNetworkObject.GetComponent<UINoticeNetwork>();
        }

        // A direct retry skips the two-second disconnect notice; the automatic path with delay 2
        // takes about 1 + 2 + 2 seconds on the first attempt.
        if (directMessage)
        {
            yield return StartCoroutine(ShowConnectingMessage(delayTime));
        }
        else
        {
            string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 815);
            string desc = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 816);
            noticeNetwork.SetDisconnect(title, desc);
            yield return new WaitForSeconds(2);
            yield return StartCoroutine(ShowConnectingMessage(delayTime));
        }

        UICamera.ignoreAllEvents = false;
        ReConnect();
    }

    private IEnumerator ShowConnectingMessage(float delay)
    {
        // Without a notice object the message falls back to an emergency toast shown for the same
        // delay.
        string message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 681);
        if (noticeNetwork == null)
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowToast(message, 0, Global.ToastType.Emergency, delay);
        }
        else
        {
            noticeNetwork.SetConnect(message);
        }
        yield return new WaitForSeconds(delay);
    }

    private void RequestReconnect()
    {
        // In the lobby scene there is no automatic retry; the popup hands control to the app's
        // lobby disconnect handling.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Lobby"))
        {
            UI_CommonPopup.DelOk delOk = () =>
            {
                SingletonGO<AppMGR>.Instance.OnGameServerDissconnectFromLobby();
            };

            string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);
            string message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 680);
            SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(title, message, delOk, null,null,null,null);
        }
        else
        {
            // In the result or reconnect-error state nothing is retried.
            if (IsResult || IsReConnectError)
            {
                return;
            }

            // With the count at its limit, the failure message offers a manual retry; that retry
            // runs with the count still at 5, so another failure comes straight back here.
            if (!this.AutoReConnect())
            {
                // 재접속 재시도 횟수 초과, 게임 서버에 접속 중 에러 발생했을때 보여줌
                if (GameController.Instance != null)
                {
                    this.ShowReconnectFailedMessage();
                }
                else
                {
                    UI_CommonPopup.DelOk delOk = () =>
                    {
                        StartCoroutine(TryReConnect(2, true));
                    };
                    UI_CommonPopup.DelCancel delCancel = () =>
                    {
                        this.InGameOutError();
                    };
                    string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);
                    string message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 679);
                    SingletonGO<ViewControllerMGR>.Instance.ShowMessageBox(title, message, delOk, delCancel);
                }                    
            }
        }
    }

    private bool AutoReConnect()
    {
        // With a maximum of 5, attempts run while the count is 0 to 4, so the sixth consecutive
        // failure returns false.
        if (this.maximumReconnetCount > this.currentReconnectCount)
        {
            this.currentReconnectCount++;
            StartCoroutine(TryReConnect(2));
            return true;
        }
        else
        {
            return false;
        }
    }

    private void ReceiveReconnectError(PacketEvent packetEvent)
    {
        // The notice is recycled even in the result state, before the early return.
        if (noticeNetwork != null)
        {
            InGamePoolManager.Recycle(noticeNetwork.gameObject);
        }

        if (IsResult)
        {
            return;
        }

        UICamera.ignoreAllEvents = false;
        IsEnterGame = false;
        RemovePacketEventListener(ResponsePacketDefine.ERROR_RECONNECT, ReceiveReconnectError);
        int errorCode = packetEvent.ErrorCode;
        // Non-negative codes mark a final reconnect error that blocks further automatic retries;
        // negative codes leave retries allowed.
        if (errorCode >= 0)
        {
            IsReConnectError = true;
        }
        else
        {
            IsReConnectError = false;
        }
        string message = ErrorCodeMessage.GetMessage(errorCode);
        if (GameController.Instance != null)
        {
            GameController.Instance.ShowMessageBox(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), message, () =>
            {
                // Confirming the message moves to GameOut and tears the game down through
                // InGameOutError.
                State = RequestState.GameOut;
                this.InGameOutError();
            });
        }
        else
        {
            SingletonGO<ViewControllerMGR>.Instance.ShowMessageBox(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), message, () =>
            {
                State = RequestState.GameOut;
                this.InGameOutError();
            });
        }
    }

    public void InGameOutError()
    {
        // IsResult is cleared so that a socket error during this close still reaches OnErrorEvent
        // listeners.
        IsEnterGame = false;
        IsResult = false;
        SingletonGO<LandMGR>.Instance.Release();
        SingletonGO<ScriptMGR>.Instance.Reset();
        SingletonGO<DiceMGR>.Instance.Release();
        SingletonGO<EventMGR>.Instance.Release();
        SingletonGO<GuiMGR>.Instance.Reset(true);
        OnPacketEvent.Clear();
        OnErrorEvent.RemoveAllListeners();
        // Either outcome ends the game: a clean close calls ReceiveClose, a socket error calls
        // ReceiveGameOutSocketError, and both run the app-level exit.
        OnErrorEvent.AddListener(ReceiveGameOutSocketError);
        OnCloseEvent.AddListener(ReceiveClose);
        Close();
    }

    private void ReceiveGameOutSocketError(Exception exception)
    {
        // Both handlers are removed so the close that may still finish later does not run the app
        // exit a second time.
        IsEnterGame = false;
        OnErrorEvent.RemoveListener(ReceiveGameOutSocketError);
        OnCloseEvent.RemoveListener(ReceiveClose);
        SingletonGO<AppMGR>.Instance.ExitGame();
    }

    public void ReceiveReconnectComplete()
    {
        if (noticeNetwork != null)
        {
            InGamePoolManager.Recycle(noticeNetwork.gameObject);
        }
        // Resets the attempt counter so a later disconnect gets the full number of automatic
        // attempts.
        IsEnterGame = true;
        currentReconnectCount = 0;
        State = RequestState.Connect;
    }

    public void OnReceivePing(PacketEvent packetEvent)
    {
        // Pings are answered with a ping while not in the result state, which also restarts the
        // local ping timer.
        if (IsResult)
        {
            return;
        }
        elapsedTime = 0;
        PacketSend.Ping();
    }

    private void ShowReconnectFailedMessage()
    {
        try
        {
            // The finally block still shows a message if spawning the notice throws, using the
            // game controller's message box as fallback.
            if (noticeNetwork == null)
            {
                GameObject noticeNetworkObject = InGamePoolManager.SpawnUI(Global.AssetBundlePathes.Ui_Prefab_Game, "ui_notice_network", "ui_notice_network", true);
                noticeNetworkObject.SetLayer(LayerMask.NameToLayer("PopupUI"));
                noticeNetwork = noticeNetworkObject.GetComponent<UINoticeNetwork>();
            }
        }
        finally
        {
            if (noticeNetwork != null)
            {
                string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 817);
                string desc = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 818);
                // The notice's button starts a direct retry without the disconnect message.
                noticeNetwork.SetDisconnect(title, desc, () =>
                {
                    StartCoroutine(TryReConnect(2, true));
                });
            }
            else
            {                    
                UI_CommonPopup.DelOk delOk = () =>
                {
                    StartCoroutine(TryReConnect(2, true));
                };
                string title = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626);
                string message = SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 679);
                GameController.Instance.ShowMessageBox(title, message, delOk);
            }
        }
    }

    #endregion

    #region SleepMode

    private bool IsInGame
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("InGame"); }
    }

    private Coroutine sleepcheckCoroutine;

    public void SleepCoroutinecheck()
    {
        // At most one check loop is kept in sleepcheckCoroutine; turning the setting off stops and
        // forgets it.
        if (Config.GetSleepOn())
        {
            if (sleepcheckCoroutine == null)
                sleepcheckCoroutine = CoroutineManager.Instance.StartCoroutine(Sleepcheck());
        }
        else if (sleepcheckCoroutine != null)
        {
            CoroutineManager.Instance.StopCoroutine(sleepcheckCoroutine);
            sleepcheckCoroutine = null;
        }         
    }

    IEnumerator Sleepcheck()
    {
        while (true)
        {
            // 화면이 켜져 있는 동안 계속 while문을 돌려준다.
            if (Config.GetSleepOn())
            {

                // A touch restarts the idle count and wakes the screen if it was asleep.
                if (IsTouch)
                {
                    currenttime = 0;
                    IsTouch = false;
                    if (IsSleep)
                    {
                        Config.ApplySleepMode(false);
                        IsSleep = false;
                    }
                }
                else if (!IsSleep && !IsTime)
                {
                    // IsTime stays true while a timer runs, so this starts at most one SleepTimer
                    // at a time.
                    CoroutineManager.Instance.StartCoroutine(SleepTimer());
                }
            }
            else if (IsSleep)
            {
                // With the setting off, a sleeping screen is woken.
                Config.ApplySleepMode(false);
            }

            yield return null;
        }
    }

    IEnumerator SleepTimer()
    {
        // The timer ends on a touch or when sleep is applied, clearing IsTime in both cases.
        IsTime = true;
        while (true)
        {
            // 타이머 실행
            // 정해진 시간 동안 터치가 감지 되지 않을 때 코드 실행
            yield return new WaitForSeconds(1);
            // The count is checked before it is incremented, so with Config.Sleeptime at 3 sleep
            // is applied after about 4 seconds without a touch.
            if (IsTouch)
            {
                IsSleep = false;
                IsTime = false;
                currenttime = 0;
                break;
            }
            else if (currenttime == Config.Sleeptime)
            {
                IsSleep = true;
                IsTime = false;
                Config.ApplySleepMode(true);
                break;
            }
            currenttime++;
        }
    }

    #endregion

    protected override void OnApplicationQuit()
    {
        // Shutdown and close run only when the socket is connected or the player is in game.
        if (connection != null)
        {
            if (connection.Connected || IsEnterGame)
            {
                connection.Shutdown(SocketShutdown.Both);
                connection.Close();
            }
        }            
        base.OnApplicationQuit();
    }
}
