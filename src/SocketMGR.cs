/*
 * Keeps TCP connections to a lobby server and one game server. It frames outgoing requests into a
 * fixed-header binary packet and turns received bytes back into PacketEvent objects, which go to
 * listeners registered per command. Socket callbacks run off the main thread and only append raw
 * bytes to a shared buffer under LockObject. Update, on the main thread, cuts at most one complete
 * packet from that buffer and dispatches at most one queued event per frame. Errors raised on
 * callback threads are stored as flags and text and shown as message boxes from Update. After a
 * reconnect, the next Update sends an unsend request carrying the room and the last packet index
 * seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityHelper;

public class SocketMGR : MonoBehaviour
{

    /// <summary>
    /// Only JOIN_LOBBY requests are sent on the lobby socket; every other command goes to the game
    /// socket.
    /// </summary>
    private Socket lobbySocket;
    private Socket gameSocket;

    /// <summary>
    /// Guards buffer between the receive callback thread, which appends to it, and Update, which
    /// consumes it.
    /// </summary>
    private static readonly object LockObject = new object();

    /// <summary>
    /// Received bytes not yet parsed, from whichever socket is receiving; null means nothing is
    /// pending.
    /// </summary>
    private byte[] buffer;

    /// <summary>
    /// Seconds; every connect and send wait multiplies it by 1000, giving 5000 ms.
    /// </summary>
    private static readonly int TIMEOUT = 5;

    /// <summary>
    /// Seconds of accumulated frame time between disconnection polls of the game socket.
    /// </summary>
    private static readonly float DISCONNECTED_CHECK_MAX_TIME = 10f;

    public const int HEADER_SIZE_CONTENTS_SIZE = 4;
    /// <summary>
    /// Width of the command field; GetPacketData advances past the command by this amount.
    /// </summary>
    public const int HEADER_SIZE_PACKET_COMMON = 4;
    public const int HEADER_SIZE_PACKET_IDX = 4;
    public const int HEADER_SIZE_PACKET_RESERVE = 10;
    /// <summary>
    /// Fixed header of every packet, 24 bytes: contents size (4), command (4), compress flag (1),
    /// key byte (1), packet index (4), reserve (10). A 100-byte body makes a 124-byte packet.
    /// </summary>
    public const int HEADER_SIZE_PACKET_ALL =
        HEADER_SIZE_CONTENTS_SIZE +
        HEADER_SIZE_PACKET_COMMON +
        sizeof(byte) + sizeof(byte) +
        HEADER_SIZE_PACKET_IDX +
        HEADER_SIZE_PACKET_RESERVE;

    /// <summary>
    /// Text of the first socket error waiting to be shown; the flag is cleared by Update once the
    /// box is shown.
    /// </summary>
    private string lastSocketError;
    private bool lastSocketErrorFlag;

    /// <summary>
    /// Text of a non-socket error; a newer message overwrites an older one that Update has not
    /// shown yet.
    /// </summary>
    private string lastNormalError;
    private bool lastNormalErrorFlag;

    /// <summary>
    /// Set while a reconnect is pending and cleared in ReConnectCallBack; Send drops requests and
    /// Update skips disconnect polls while it is set.
    /// </summary>
    private bool reconnecting;
    /// <summary>
    /// Set on the connect callback thread so that Update sends the unsend request from the main
    /// thread.
    /// </summary>
    private bool requestUnsend;
    /// <summary>
    /// Set by each reported SocketException; it blocks Send and disconnect polling until
    /// RequestUnsend clears it.
    /// </summary>
    private bool socketError;
    /// <summary>
    /// Set while leaving the game server. SocketErrorMessage then swallows one socket error,
    /// DispatchEvent drops events, and SendData closes the game socket after a completed send.
    /// </summary>
    private bool requestGameOut;

    /// <summary>
    /// Becomes true only in the lobby connect callback when the socket is connected; RecvFromLobby,
    /// DisconnectLobby and Reset clear it.
    /// </summary>
    public bool IsConnectionToLobby { get; private set; }
    public bool Isplaying = false;
    public bool IsReconnect { get; set; }

    /// <summary>
    /// Highest packet index read from received headers, frozen while IsReconnectDirectMode is set;
    /// RequestUnsend sends it back to the server.
    /// </summary>
    public int LastPacketIndex { private get; set; }

    private float elapsedTime;

    /// <summary>
    /// Game server endpoint, normally filled by RecvFromLobby; it must be a literal IPv4 address
    /// because the connect methods use IPAddress.Parse.
    /// </summary>
    public string Address { get; set; }
    public int Port { get; set; }
    public string GameMode { get; set; }
    public int RoomIndex { get; set; }
    public bool IsConnected { get; private set; }

    /// <summary>
    /// FIFO of parsed packets waiting for dispatch; Update adds and removes entries one at a time.
    /// </summary>
    private List<PacketEvent> packetEventQueue = new List<PacketEvent>();
    /// <summary>
    /// Command to listener group; a command with no entry is reported as an error when a packet for
    /// it arrives.
    /// </summary>
    private Dictionary<int, PacketDelegateEvent> eventListener = new Dictionary<int, PacketDelegateEvent>();

    /// <summary>
    /// Starts as an empty lambda, so DispatchEvent can invoke it unless it is reassigned to null.
    /// </summary>
    public static UnityEngine.Events.UnityAction OnEnterIngame = () => { };

    /// <summary>
    /// -1 means no server error has been reported. Any other value turns on disconnect polling and
    /// stops socket errors from being stored for display.
    /// </summary>
    private int errorCode = -1;

    /// <summary>
    /// Room index sent in the unsend request after a reconnect.
    /// </summary>
    private long m_RoomIdx = -1;

    public long RoomIdx
    {
        get { return m_RoomIdx; }
        set { m_RoomIdx = value; }
    }

    /// <summary>
    /// Set by RequestUnsend so that replayed packets no longer advance LastPacketIndex; only Reset
    /// clears it.
    /// </summary>
    public bool IsReconnectDirectMode { get; set; }

	/// <summary>
	/// Returns flags and parse state to the unconnected state. It does not close sockets, and it
	/// keeps listeners, Address, Port, RoomIdx and LastPacketIndex.
	/// </summary>
	public void Reset()
    {
        requestGameOut = false;
        IsConnectionToLobby = false;
        IsConnected = false;
        lastSocketErrorFlag = false;
        lastSocketError = string.Empty;
        lastNormalErrorFlag = false;
        lastNormalError = string.Empty;
        elapsedTime = 0;
        reconnecting = false;
        errorCode = -1;
        socketError = false;
        buffer = null;

        // Events queued from an earlier connection are dropped without being dispatched.
        packetEventQueue.Clear();
        IsReconnectDirectMode = false;

        IsReconnect = false;
        nReconnectCount = 0;
    }

    /// <summary>
    /// Starts one asynchronous read of up to 2048 bytes into a fresh StateObject. ReceiveCallback
    /// calls this again after each read, so each socket has a chain of single outstanding receives.
    /// </summary>
    private void BeginReceive(Socket socket)
    {
        try
        {
            StateObject state = new StateObject();
            state.workSocket = socket;

            socket.BeginReceive(state.buffer, 0, 2048, SocketFlags.None, new AsyncCallback(ReceiveCallback), state);
        }
        catch (SocketException e)
        {
            SocketErrorMessage("BeginReceive", e);
        }
    }

    /// <summary>
    /// Returns a new array holding all of a followed by the first length bytes of b, and treats a
    /// null a as empty. With a of 10 bytes and length 6, the result has 16 bytes and b's bytes sit
    /// at positions 10 to 15.
    /// </summary>
    private byte[] Combine(byte[] a, byte[] b, int length)
    {
        byte[] c;

        if (a == null)
        {
            c = new byte[length];
            Buffer.BlockCopy(b, 0, c, 0, length);
        }
        else
        {
            c = new byte[a.Length + length];
            Buffer.BlockCopy(a, 0, c, 0, a.Length);
            Buffer.BlockCopy(b, 0, c, a.Length, length);
        }

        return c;
    }


    /// <summary>
    /// Formats the action, the socket error code, the numeric code and the message on four lines,
    /// then records the error for display from Update.
    /// </summary>
    private void SocketErrorMessage(string action, SocketException exception)
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("{0}", action);
        sb.AppendLine();
        sb.AppendFormat("{0}", exception.SocketErrorCode);
        sb.AppendLine();
        sb.AppendFormat("{0}", exception.ErrorCode);
        sb.AppendLine();
        sb.AppendFormat("{0}", exception.Message);

        // One socket error raised while leaving the game is discarded, and the flag is consumed,
        // so socketError stays unset for it.
        if (requestGameOut)
        {
            requestGameOut = false;
            return;
        }

        // Keeps only the first error until Update shows it. It stores nothing once the server has
        // reported an error code.
        if (!lastSocketErrorFlag && errorCode == -1)
        {
            lastSocketErrorFlag = true;
            lastSocketError = sb.ToString();
        }

        socketError = true;
    }

    /// <summary>
    /// Only records the message; Update shows it later on the main thread.
    /// </summary>
    private void ErrorMessage(string message)
    {
        lastNormalError = message;
        lastNormalErrorFlag = true;
    }

    /// <summary>
    /// Runs on a callback thread. A read of zero bytes, which a closed connection produces, ends
    /// the receive chain for that socket without recording an error.
    /// </summary>
    private void ReceiveCallback(IAsyncResult result)
    {
        try
        {
            StateObject state = (StateObject) result.AsyncState;
            int length = state.workSocket.EndReceive(result);

            if (length > 0)
            {
                Debug.Log(string.Format("Recv {0} bytes from server.", length));

                // The next receive is started inside the lock, after the bytes are appended, so
                // appends from one socket stay in arrival order.
                lock (LockObject)
                {
                    buffer = Combine(buffer, state.buffer, length);

                    BeginReceive(state.workSocket);
                }
            }
        }
        catch (SocketException e)
        {
            SocketErrorMessage("ReceiveCallback", e);
        }
    }

    /// <summary>
    /// Reads the battle server endpoint and whether a game is already in progress from a lobby
    /// response. Each key is optional, and a missing key leaves the old value.
    /// </summary>
    public void RecvFromLobby(PacketEvent packetEvent)
    {
        var packetParam = packetEvent.Param;

        if (packetParam.ContainsKey("BattleIp"))
        {
            Address = (string) packetParam["BattleIp"];
        }
        if (packetParam.ContainsKey("BattlePort"))
        {
            Port = Convert.ToInt32(packetParam["BattlePort"]);
        }
        if (packetParam.ContainsKey("IsPlaying"))
        {
            int isPlaying = Convert.ToInt32(packetParam["IsPlaying"]);
            // For example, IsPlaying 1 gives true; 0 or a negative value gives false.
            IsReconnect = (isPlaying <= 0) ? false : true;
        }

        // Only the flag is cleared here; the lobby socket stays open until DisconnectLobby runs.
        IsConnectionToLobby = false;
    }

    /// <summary>
    /// Runs under LockObject from Update once at least 4 bytes are buffered. It cuts exactly one
    /// complete packet from the front, queues its event and keeps the remaining bytes.
    /// </summary>
    private void ProcessPacket()
    {
        if (buffer == null) {
            return;
        }

        // BitConverter uses the machine byte order, the same order Send uses to write this field.
        int length = BitConverter.ToInt32(buffer, 0);
        // Rejects negative sizes and sizes whose addition to the header would overflow int.
        // Framing is lost after a bad size, so the whole buffer is discarded.
        if (length < 0 || length > int.MaxValue - HEADER_SIZE_PACKET_ALL)
        {
            ErrorMessage(string.Format("Invalid packet length: {0}", length));
            buffer = null;
            return;
        }

        // For example, a body size of 100 gives a 124-byte packet. A buffer of 130 bytes yields
        // that packet and leaves 6 bytes as the start of the next one.
        int packetSize = HEADER_SIZE_PACKET_ALL + length;

        // The packet is incomplete; the bytes wait for more data and a later frame.
        if (buffer.Length < packetSize)
        {
            return;
        }

        byte[] realPacket = new byte[packetSize];

        Buffer.BlockCopy(buffer, 0, realPacket, 0, packetSize);

        int command = -1;
        string data = string.Empty;

        // Even when parsing throws, the packet's bytes are still removed below, so one bad packet
        // is not parsed again every frame.
        try
        {
            if (GetPacketData(realPacket, out command, out data))
            {
                PacketEvent packetEvent = new PacketEvent(command, data);
                packetEventQueue.Add(packetEvent);
            }
        }
        catch (Exception e)
        {
            ErrorMessage(e.Message);
        }

        byte[] temp = null;
        // The bytes after this packet become the new buffer; when there are none, the buffer goes
        // back to null.
        int remainLength = buffer.Length - packetSize;
        if (remainLength > 0)
        {
            temp = new byte[remainLength];
            Buffer.BlockCopy(buffer, packetSize, temp, 0, remainLength);
            buffer = temp;
        }
        else
        {
            buffer = null;
        }
    }
    /// <summary>
    /// Main-thread pump. In order, it may poll the game socket, sends a pending unsend request,
    /// shows stored errors, parses one packet and dispatches one event.
    /// </summary>
    private void Update()
    {
        elapsedTime += Time.deltaTime;

        // Every 10 seconds it polls the game socket. This happens only when the socket exists, no
        // reconnect or socket error is pending, and the server has reported an error code.
        if (elapsedTime >= DISCONNECTED_CHECK_MAX_TIME)
        {
            elapsedTime = 0;

            if (gameSocket != null && !reconnecting && !socketError)
            {
                if (errorCode != -1)
                {
                    Debug.Log("Connected: " + gameSocket.Connected);
                    Debug.Log("IsDisconnected: " + IsDisconnected(gameSocket));

                    bool isDisconnected = IsDisconnected(gameSocket);

                    if (isDisconnected)
                    {
                        RequestReconnect();
                    }
                }
            }
        }

        // Sends the unsend request here because ReConnectCallBack runs off the main thread.
        if (requestUnsend) { RequestUnsend(); }

        // Confirming the socket error box starts ReConnect.
        if (lastSocketErrorFlag)
        {
            lastSocketErrorFlag = false;
            GameController.Instance.ShowMessageBox(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 259), lastSocketError, () =>
            {
                lastSocketError = null;
                ReConnect();
            });
        }

        if (lastNormalErrorFlag)
        {
            lastNormalErrorFlag = false;
            GameController.Instance.ShowMessageBox(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI2, 259), lastNormalError, () =>
            {
                lastNormalError = null;
            });
        }

        // At least 4 bytes are needed to read the size prefix. The lock stops the callback thread
        // from replacing buffer during parsing.
        if (buffer != null && buffer.Length >= 4)
        {
            lock (LockObject)
            {
                ProcessPacket();
            }
        }

        // Dispatches one event per frame, so a burst of N packets takes at least N frames to reach
        // listeners.
        if (packetEventQueue.Count > 0)
        {
            var packetEvent = packetEventQueue[0];

            DispatchEvent(packetEvent);
            packetEventQueue.Remove(packetEvent);
        }
    }
    /// <summary>
    /// Returns the socket's Connected state and gives false for a null socket or any exception.
    /// </summary>
    public static bool IsSocketAvailable(Socket socket)
    {
        try
        {
            if (socket == null)
                return false;

            Debug.Log("Socket Connected : " + socket.Connected);
            return socket.Connected;
        }
        catch (ObjectDisposedException e)
        {
            socket.Close();
            socket = null;
            Debug.LogError("IsConnected error : " + e.Message);
            return false;
        }
        catch (Exception e)
        {
            Debug.LogError("IsConnected error : " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// Sets reconnecting first so that polling and sends pause while the box is open. OK
    /// reconnects, and Cancel exits the game.
    /// </summary>
    private void RequestReconnect()
    {
        Debug.LogError("ErrorCode : " + errorCode);

        reconnecting = true;

        UI_CommonPopup.DelOk dOk = () =>
        {
			ReConnect();
		};
        UI_CommonPopup.DelCancel dCancel = () =>
        {
            SingletonGO<AppMGR>.Instance.ExitGame();
        };

        GameController.Instance.ShowMessageBox(SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 626), SingletonGO<StrMGR>.Instance.GetString(Category.OUTGAMEUI, 679), dOk, dCancel);
    }

    /// <summary>
    /// Creates the listener group on the first registration for a command; later listeners join the
    /// same group.
    /// </summary>
    public void AddEventListener(int serverPacket, Action<PacketEvent> listener)
    {
        PacketDelegateEvent packetDelegateEvent;

        if (eventListener.ContainsKey(serverPacket))
        {
            packetDelegateEvent = eventListener[serverPacket];
        }
        else
        {
            packetDelegateEvent = new PacketDelegateEvent();
            eventListener[serverPacket] = packetDelegateEvent;
        }

        packetDelegateEvent.AddListener(listener);
    }

    /// <summary>
    /// Ignores a null listener or an unknown command. The group stays in the dictionary even when
    /// it is empty, so DispatchEvent still treats the command as handled.
    /// </summary>
    public void RemoveEventListener(int commnad, Action<PacketEvent> listener)
    {
        if (listener == null)
        {
            return;
        }

        if (!eventListener.ContainsKey(commnad))
        {
            return;
        }

        PacketDelegateEvent packetDelegateEvent = eventListener[commnad];
        packetDelegateEvent.RemoveListener(listener);
    }

    /// <summary>
    /// Hands one parsed packet to the listener group for its command. Any exception, including one
    /// thrown by a listener, becomes an error box.
    /// </summary>
    private void DispatchEvent(PacketEvent packetEvent)
    {
        Debug.Log(string.Format("DispatchEvent ==> Command: {0}, Raw: {1}", packetEvent.Command, packetEvent.Raw));

        try
        {
        // While leaving the game, queued packets are dropped without dispatch.
        if (requestGameOut)
            return;
        
            if (!eventListener.ContainsKey(packetEvent.Command))
        {
                ErrorMessage(string.Format("Not handle Command: {0}", packetEvent.Command));
                return;
            }

        // For the game-start packet, the lobby socket is closed and OnEnterIngame runs before the
        // command's listeners receive the packet.
        if (packetEvent.Command == ResponsePacketDefine.GAME_READY_TO_GO && OnEnterIngame != null)
        {
            // 로비와 연결된 소켓을 닫는다.
            DisconnectLobby();

            // 게임 시작패킷이고, 로딩씬 시작 이벤트가 구독 상태인 경우
            OnEnterIngame();
        }

        PacketDelegateEvent packetDelegateEvent = eventListener[packetEvent.Command];
        packetDelegateEvent.Handle(packetEvent);
    }
        catch(System.Exception e)
        {
            ErrorMessage(e.Message);
        }
    }

    /// <summary>
    /// A second registry that received packets never reach; only calls to DispatchGlobalEvent use
    /// it.
    /// </summary>
    private Dictionary<int, PacketDelegateEvent> m_GlobalEventListener = new Dictionary<int, PacketDelegateEvent>();

    public void AddGlobalEventListener(int serverPacket, Action<PacketEvent> listener)
    {
        PacketDelegateEvent packetDelegateEvent;

        if (m_GlobalEventListener.ContainsKey(serverPacket))
        {
            packetDelegateEvent = m_GlobalEventListener[serverPacket];
        }
        else
        {
            packetDelegateEvent = new PacketDelegateEvent();
            m_GlobalEventListener[serverPacket] = packetDelegateEvent;
        }

        packetDelegateEvent.AddListener(listener);
    }

    public void RemoveGlobalEventListener(int commnad, Action<PacketEvent> listener)
    {
        if (listener == null)
        {
            return;
        }

        if (!m_GlobalEventListener.ContainsKey(commnad))
        {
            return;
        }

        PacketDelegateEvent packetDelegateEvent = m_GlobalEventListener[commnad];
        packetDelegateEvent.RemoveListener(listener);
    }

    /// <summary>
    /// Looks up listeners by commnad, which may differ from packetEvent.Command; an unknown command
    /// is ignored silently.
    /// </summary>
    public void DispatchGlobalEvent(int commnad, PacketEvent packetEvent)
    {
        if (!m_GlobalEventListener.ContainsKey(commnad))
        {
            return;
        }

        PacketDelegateEvent mPacketDelegateEvent = m_GlobalEventListener[commnad];
        mPacketDelegateEvent.Handle(packetEvent);
    }

    /// <summary>
    /// Returns null for null or empty text; otherwise it encrypts the UTF-8 bytes with the AES256
    /// helper.
    /// </summary>
    private byte[] GetEncryptedData(string value)
    {
        byte[] data = null;

        if (!string.IsNullOrEmpty(value))
        {
            data = AES256.AESEncrypt256(Encoding.UTF8.GetBytes(value));
        }

        return data;
    }

    /// <param name="command">
    ///     200010(1,10) : 로비입장
    ///     300010(2,10) : 컴퓨터 매칭 요청
    ///     300020(2,20) : 게임매칭하기
    ///     320000(3,20) : 인게임 관련된 거~
    /// </param>
    public void Send(int command, Dictionary<string, object> param)
    {
        // Serializes param to JSON, builds the 24-byte header plus body, and sends it. Requests
        // are dropped without notice while a socket error or a reconnect is pending.
        if (socketError || reconnecting)
        {
            return;
        }

        string jsonStr = JsonConvert.SerializeObject(param);

        Debug.Log(string.Format("SendPacketData ==> Command: {0}, Raw: {1}", command, jsonStr));

        byte compressType = 0;
        byte[] data = null;

        // JOIN_GAME, JOIN_LOBBY and UNSEND travel as plain UTF-8 with flag 0. All other commands
        // are encrypted with flag 1, the value GetPacketData checks before decrypting.
        if (command == RequestPacketDefine.JOIN_GAME ||
            command == RequestPacketDefine.JOIN_LOBBY ||
            command == RequestPacketDefine.UNSEND)
        {
            if (!string.IsNullOrEmpty(jsonStr))
            {
                data = Encoding.UTF8.GetBytes(jsonStr);
            }
        }
        else
        {
            data = GetEncryptedData(jsonStr);
            compressType = 1;
        }

        // The size field holds the body length after encryption, not the JSON length.
        int dataLength = (data != null) ? data.Length : 0;

        // For example, a 40-byte body gives a 64-byte buffer.
        byte[] sendBuff = new byte[HEADER_SIZE_PACKET_ALL + dataLength];

        byte[] contentsSize = BitConverter.GetBytes(dataLength);
        byte[] commandBytes = BitConverter.GetBytes(command);

        int offset = 0;

        Buffer.BlockCopy(contentsSize, 0, sendBuff, offset, contentsSize.Length);
        offset += contentsSize.Length;

        Buffer.BlockCopy(commandBytes, 0, sendBuff, offset, commandBytes.Length);
        offset += commandBytes.Length;

        sendBuff[offset++] = compressType;
        // This byte is the key byte, always sent as 0.
        sendBuff[offset++] = 0;

        // [4byte : PacketIdx]
        int packetIdx = 0;
        // The packet index field is always sent as zero.
        byte[] bytePacketIdx = BitConverter.GetBytes(packetIdx);
        Buffer.BlockCopy(bytePacketIdx, 0, sendBuff, offset, bytePacketIdx.Length);
        offset += bytePacketIdx.Length;

        //reserve
        offset += HEADER_SIZE_PACKET_RESERVE;

        // The reserve bytes were only skipped, so they stay zero from the array allocation; the
        // body starts at offset 24.
        if (data != null)
        {
            Buffer.BlockCopy(data, 0, sendBuff, offset, dataLength);
            offset += data.Length;
        }

        if (command == RequestPacketDefine.JOIN_LOBBY)
        {
            SendData(command, sendBuff, lobbySocket);
        }
        else
        {
            SendData(command, sendBuff, gameSocket);
        }
    }

    /// <summary>
    /// Reset runs first, so pending bytes and events from any earlier connection are discarded. The
    /// connect then blocks for up to 5 seconds.
    /// </summary>
    public void ConnectToLobby(string serverIP, int serverPort)
    {
        Reset();
            
        CreateLobbySocket(serverIP, serverPort);
    }

    /// <summary>
    /// Connects to the Address and Port set earlier, usually by RecvFromLobby.
    /// </summary>
    public void ConnectBattleGame()
    {
        Reset();

        ConnectBattleServer();
    }

    public void ConnectStoryGame()
    {
        Reset();

        ConnectStoryServer();
    }

    public void ConnectChallengeGame()
    {
        Reset();

        ConnectChallengeServer();
    }

    public void Release()
    {
        RequestToDisconnectFromBattleServer();
    }

    /// <summary>
    /// Sets requestGameOut first so that errors from closing sockets are swallowed. If the game
    /// socket is still alive, a room-out request is sent instead of closing here; SendData closes
    /// the socket after a completed send while the flag is set.
    /// </summary>
    public void RequestToDisconnectFromBattleServer()
    {
        requestGameOut = true;

        DisconnectLobby();

        if (IsConnected)
        {
            IsConnected = false;

            if (gameSocket != null)
            {
                Debug.Log("Connected: " + gameSocket.Connected);
                Debug.Log("IsDisconnected: " + IsDisconnected(gameSocket));

                var isDisconnected = IsDisconnected(gameSocket);
                if (!isDisconnected)
                {
                    PacketSend.GameRoomOut(GameMode);
                }
                else
                {
                    DisconnectGame();
                }
            }
            else
            {
                DisconnectGame();
            }
        }
    }

    /// <summary>
    /// Closes the game socket if there is one, and always exits the game through AppMGR.
    /// </summary>
    private void DisconnectGame()
    {
        if (gameSocket != null)
        {
            gameSocket.Close();
            gameSocket = null;
        }
        SingletonGO<AppMGR>.Instance.ExitGame();
    }

    /// <summary>
    /// Clears the lobby flag and closes the lobby socket; it is safe to call when no lobby socket
    /// exists.
    /// </summary>
    private void DisconnectLobby()
    {
        IsConnectionToLobby = false;

        if (lobbySocket != null)
        {
            lobbySocket.Close();
            lobbySocket = null;
        }
    }
    
    /// <summary>
    /// Creates a new blocking IPv4 TCP socket. The previous socket is closed first so that its
    /// receive chain ends on it and not on the new one.
    /// </summary>
    private void CreateGameSocket()
    {
        if (gameSocket != null)
        {//재접속등으로 재연결 요청할 시, 기존 소캣 동기화 문제 방지
            gameSocket.Close();
            gameSocket = null;
        }
        gameSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        gameSocket.Blocking = true;
    }

    /// <summary>
    /// Unlike ConnectToLobby, it neither calls Reset nor closes an existing lobby socket. Any
    /// exception is caught and discarded.
    /// </summary>
    public void ConnectLobby(string hostAddress, int port)
    {
        try
        {
            IPAddress ipAddress = IPAddress.Parse(hostAddress);

            IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);
            lobbySocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            lobbySocket.Blocking = true;
            IAsyncResult result = lobbySocket.BeginConnect(remoteEP, new AsyncCallback(ConnectLobbyCallBack), null);
            // The wait result is only logged; IsConnectionToLobby is set by the callback.
            bool success = result.AsyncWaitHandle.WaitOne(TIMEOUT * 1000, true);

            if (success)
            {
                Debug.Log(string.Format("BeginConnect to Lobby: {0}", success));
            }
            else
            {
                Debug.Log(string.Format("BeginConnect to Lobby: {0}", success));
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Replaces any existing lobby socket, then waits up to 5 seconds for the connect attempt to
    /// finish.
    /// </summary>
    private void CreateLobbySocket(string serverIP, int serverPort)
    {
        try
        {
            Debug.Log(string.Format("Connect to Lobby Server {0}:{1}", serverIP, serverPort));

            IPAddress ipAddress = IPAddress.Parse(serverIP);

            IPEndPoint remoteEP = new IPEndPoint(ipAddress, serverPort);

            if (lobbySocket != null) //로비방 요청을 몇차례 하면 실행 됨
            {//재접속등으로 재연결 요청할 시, 기존 소캣 동기화 문제 방지
                lobbySocket.Close();
                lobbySocket = null;
            }

            lobbySocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            lobbySocket.Blocking = true;
            IAsyncResult result = lobbySocket.BeginConnect(remoteEP, new AsyncCallback(ConnectLobbyCallBack), null);
            bool success = result.AsyncWaitHandle.WaitOne(TIMEOUT * 1000, true);

            if (success)
            {
                Debug.Log(string.Format("BeginConnect to Lobby: {0}", success));
            }
            else
            {
                Debug.Log(string.Format("BeginConnect to Lobby: {0}", success));
            }
        }
        catch (SocketException e)
        {
            SocketErrorMessage("CreateLobbySocket", e);
        }
    }

    /// <summary>
    /// Runs on a callback thread and checks the lobbySocket field. Receiving starts only when that
    /// field reports connected.
    /// </summary>
    private void ConnectLobbyCallBack(IAsyncResult result)
    {
        Debug.Log(string.Format("ConnectLobbyCallBack Completed: {0}", result.IsCompleted));

        if (lobbySocket.Connected)
        {
            Debug.Log(string.Format("ConnectLobbyCallBack Connected: {0}", lobbySocket.Connected));

            IsConnectionToLobby = true;
            BeginReceive(lobbySocket);
        }
        else
        {
            Debug.LogError(string.Format("ConnectLobbyCallBack Connected: {0}", lobbySocket.Connected));

            IsConnectionToLobby = false;
        }
    }

    /// <summary>
    /// Success here means the attempt finished within 5 seconds, which sets IsConnected;
    /// ConnectCallBack starts receiving.
    /// </summary>
    private void ConnectChallengeServer()
    {
        try
        {
            Debug.Log(string.Format("Connect to Challenge Server {0}:{1}", Address, Port));

            IPAddress ipAddress = IPAddress.Parse(Address);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);
            CreateGameSocket();
            IAsyncResult result = gameSocket.BeginConnect(remoteEP, new AsyncCallback(ConnectCallBack), gameSocket);
            bool success = result.AsyncWaitHandle.WaitOne(TIMEOUT * 1000, true);

            if (success)
            {
            IsConnected = true;
        }
            else
            {
        }
        }
        catch (SocketException e)
        {
            SocketErrorMessage("ConnectChallengeServer", e);
        }
    }

    /// <summary>
    /// Same sequence as ConnectChallengeServer; it differs only in the log text.
    /// </summary>
    private void ConnectBattleServer()
    {
        try
        {
            Debug.Log(string.Format("Connect to Battle Server {0}:{1}", Address, Port));

            IPAddress ipAddress = IPAddress.Parse(Address);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);
            CreateGameSocket();
            IAsyncResult result = gameSocket.BeginConnect(remoteEP, new AsyncCallback(ConnectCallBack), gameSocket);
            bool success = result.AsyncWaitHandle.WaitOne(TIMEOUT * 1000, true);

            if (success)
            {
            IsConnected = true;
        }
            else
            {
        }
        }
        catch (SocketException e)
        {
            SocketErrorMessage("ConnectChallengeServer", e);
        }
    }

    /// <summary>
    /// Same sequence as ConnectChallengeServer; it differs only in the log text.
    /// </summary>
    private void ConnectStoryServer()
    {
        try
        {
            Debug.Log(string.Format("Connect to Story Server {0}:{1}", Address, Port));

            IPAddress ipAddress = IPAddress.Parse(Address);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);
            CreateGameSocket();
            IAsyncResult result = gameSocket.BeginConnect(remoteEP, new AsyncCallback(ConnectCallBack), gameSocket);
            bool success = result.AsyncWaitHandle.WaitOne(TIMEOUT * 1000, true);

            if (success)
            {
                IsConnected = true;
            }
            else
            {
            }
        }
        catch (SocketException e)
        {
            SocketErrorMessage("ConnectChallengeServer", e);
        }
    }

    /// <summary>
    /// Takes the socket from AsyncState, which is the socket that started this connect, and starts
    /// its receive chain.
    /// </summary>
    private void ConnectCallBack(IAsyncResult result)
    {
        Debug.Log("ConnectCallBack");

        Socket socket = (Socket)result.AsyncState;

        Debug.Log("Connected: " + socket.Connected);

        Debug.Log("IsDisconnected: " + IsDisconnected(socket));

        BeginReceive(socket);
    }

    /// <summary>
    /// Stays in the reconnecting state until ReConnectCallBack runs; a socket exception keeps it
    /// set.
    /// </summary>
    private void ReConnect()
    {
        reconnecting = true;

        try
        {
            Debug.Log(string.Format("ReConnect {0}:{1}", Address, Port));

            CreateGameSocket();
            IPAddress ipAddress = IPAddress.Parse(Address);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);
            IAsyncResult result = gameSocket.BeginConnect(remoteEP, new AsyncCallback(ReConnectCallBack), gameSocket);
            bool success = result.AsyncWaitHandle.WaitOne(TIMEOUT * 1000, true);

            if (success)
            {
                Debug.Log(string.Format("BeginConnect to ReConnect: {0}", success));
            }
            else
            {
                Debug.Log(string.Format("BeginConnect to ReConnect: {0}", success));
            }
        }
        catch (SocketException e)
        {
            SocketErrorMessage("ReConnect", e);
        }
    }

    /// <summary>
    /// Waits up to 10000 microseconds, which is 10 ms, for readability. A readable socket with zero
    /// bytes available means the peer closed it. Any socket exception also counts as disconnected.
    /// </summary>
    private bool IsDisconnected(Socket socket)
    {
        try
        {
            return socket.Poll(10000, SelectMode.SelectRead) && (socket.Available == 0);
        }
        catch(SocketException e)
        {
            StringBuilder sb = new StringBuilder();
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

    /// <summary>
    /// Restarts receiving on the new socket, ends the reconnecting state and asks Update to send
    /// the unsend request.
    /// </summary>
    private void ReConnectCallBack(IAsyncResult result)
    {
        Debug.Log("ReConnectCallBack");

        Socket socket = (Socket)result.AsyncState;
         
        Debug.Log("Connected: " + socket.Connected);

        Debug.Log("IsDisconnected: " + IsDisconnected(socket));

        BeginReceive(socket);

        reconnecting = false;
        requestUnsend = true;
    }

    /// <summary>
    /// Clears socketError so Send works again. It enters direct mode, which freezes
    /// LastPacketIndex, and sends 1 for spectator mode or 0 otherwise.
    /// </summary>
    private void RequestUnsend()
    {
        socketError = false;
        requestUnsend = false;
        IsReconnectDirectMode = true;

        PacketSend.ReqUnSendPacket(RoomIdx, LastPacketIndex,MonoSingleton<GameClient>.Instance.SpectorMode?1:0);
    }

    private int nReconnectCount = 0;
    public static readonly float RECONNECT_MAX_COUNT = 5f;
    /// <summary>
    /// Coroutine that waits time seconds, then makes one connect attempt. The counter rises before
    /// each attempt, so five attempts are made and the sixth call requests an exit and resets the
    /// counter.
    /// </summary>
    private IEnumerator ReConnectBattleServer(float time = 0f)
    {
        yield return new WaitForSeconds(time);

        if (nReconnectCount >= RECONNECT_MAX_COUNT)
        {
            SingletonGO<AppMGR>.Instance.RequestExitVersusMode(string.Empty, string.Empty);
            nReconnectCount = 0;
            yield break;
        }

        nReconnectCount++;

        bool _success = false;
        try
        {            
            IPAddress ipAddress = IPAddress.Parse(Address);
            IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);

            Debug.Log(string.Format("ReConnect to Server {0}:{1}", Address, Port));

            CreateGameSocket();
            IAsyncResult result = gameSocket.BeginConnect(remoteEP, new AsyncCallback(ReConnectCallBack), gameSocket);
            _success = result.AsyncWaitHandle.WaitOne(TIMEOUT * 1000, true);
        }
        catch (SocketException e)
        {
            Debug.Log(e.Message);
        }

        if (!_success)
        {
            Debug.Log("ReConnectBattleServer fail");
        }
        else
        {
            Debug.Log("ReConnectBattleServer success");
            IsConnected = true;
        }
    }

    /// <summary>
    /// Parses one packet cut by ProcessPacket. The body is every byte after the 24-byte header, so
    /// its length comes from buff, not from the size field.
    /// </summary>
    private bool GetPacketData(byte[] buff, out int command, out string data)
    {
        command = -1;
        data = string.Empty;

        if (buff == null || buff.Length < HEADER_SIZE_PACKET_RESERVE)
        {
            Debug.LogError("wrong packet!");
            return false;
        }
        int offset = 0;

        //body size
        int size = BitConverter.ToInt32(buff, offset);
        offset += HEADER_SIZE_CONTENTS_SIZE;

        //command
        command = BitConverter.ToInt32(buff, offset);
        offset += HEADER_SIZE_PACKET_COMMON;

        //body compress
        int compress = buff[offset++];

        //compressKey
        int key = buff[offset++];

        //이 클라에서 받은 idx 래서 마지막 idx 로 저장해둔다.

        int nPacketIdx = BitConverter.ToInt32(buff, offset);
        // The index only moves forward, and it stops moving once direct mode is set after a
        // reconnect.
        if (!IsReconnectDirectMode && LastPacketIndex < nPacketIdx)
        {
            LastPacketIndex = nPacketIdx;
        }
        offset += HEADER_SIZE_PACKET_IDX;

        //reserve
        offset += HEADER_SIZE_PACKET_RESERVE;

        //body
        byte[] realData = new byte[buff.Length - offset];
        Buffer.BlockCopy(buff, offset, realData, 0, buff.Length - offset);

        // The Base64 round trip gives the decryptor a string form of the body. For plain bodies,
        // to64 holds the same bytes as realData.
        string b64Str = Convert.ToBase64String(realData);
        byte[] to64 = Convert.FromBase64String(b64Str);
        // Flag 1 means decrypt; any other value is read as plain UTF-8.
        if (compress == 1)
        {
            data = AES256.AESDecrypt256(b64Str);
        }
        else
        {
            data = Encoding.UTF8.GetString(to64, 0, to64.Length);
        }        

        return true;
    }

    /// <summary>
    /// Shows a popup whose OK resets the lobby scene.
    /// </summary>
    private void ConnectError()
    {
        UI_CommonPopup.DelOk dOk = () =>
        {
            LobbySceneController.Instance.resetScene();            
        };

        SingletonGO<ViewControllerMGR>.Instance.CreateCommonPopup(
                SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 99),
                SingletonGO<StrMGR>.Instance.GetString(Category.INGAMEUI, 100),
                dOk, null, null, null, null);
    }

    /// <summary>
    /// Ignores null data and reports a missing socket as an error. Otherwise it waits up to 5
    /// seconds for the send to finish.
    /// </summary>
    private void SendData(int command, byte[] data, Socket socket)
    {
        if (data == null)
        {
            return;
        }

        if (socket == null)
        {
            string errorMessage = string.Format("Command: {0} ==> {1}", command, "소켓이 생성되어 있지 않습니다.");
            ErrorMessage(errorMessage);

            return;
        }

        try
        {
            IAsyncResult result = socket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(RecvSendCallback), socket);
            bool success = result.AsyncWaitHandle.WaitOne(TIMEOUT * 1000, true);

            if (success)
            {
                Debug.Log(string.Format("BeginSend ==> Command: {0}, Success: {1}", command, success));

                // This closing step is how a room-out request ends the game connection.
                if (requestGameOut)
                {
                    DisconnectGame();
                }
            }
            else
            {
                Debug.LogError(string.Format("BeginSend ==> Command: {0}, Success: {1}", command, success));
            }
        }
        catch (SocketException e)
        {
            SocketErrorMessage("SendData", e);
        }
    }

    /// <summary>
    /// Runs on a callback thread; it completes the send and logs the byte count, and any socket
    /// error goes to SocketErrorMessage.
    /// </summary>
    private void RecvSendCallback(IAsyncResult result)
    {
        try
        {
            Socket socket = (Socket)result.AsyncState;
            int length = socket.EndSend(result);

            Debug.Log(string.Format("Sent {0} bytes to server.", length));
        }
        catch (SocketException e)
        {
            SocketErrorMessage("RecvSendCallback", e);
        }
    }

    /// <summary>
    /// Any value other than -1 turns on disconnect polling in Update and stops socket error text
    /// from being stored.
    /// </summary>
    public void OnServerError(int errorCode)
    {
        this.errorCode = errorCode;

        Debug.LogError("ErrorCode : " + this.errorCode);
    }
}
