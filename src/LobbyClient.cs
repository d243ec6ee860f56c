using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using Newtonsoft.Json;
using UnityHelper;
using UnityHelper.Network;
using dalmeTra.BlueMarbleM.Client;
using static dalmeTra.BlueMarbleM.Client.Global;
using UnityEngine.SceneManagement;

/// <summary>
/// SocketClient에서 Lobby서버의 통신모듈을 분리
/// </summary>
[Persistent(true)]
public sealed class LobbyClient : MonoSingleton<LobbyClient>
{
    public enum RequestState
    {
        None,
        Connect,
        JoinLobby,
        OutLobby,

        Close,
        Disconnect,
    }

    private Socket connection;
    private bool onConnectCall;
    private bool onSendCall;
    private bool onCloseCall;
    private int sendBytes;
    private Exception exception;
    private int port;
    private byte[] buffer;
    private Socket client;
    private bool active;
    public SocketClient SocketClient;

    public AsyncSocket.AsyncSocketSendEvent OnSendEvent = new AsyncSocket.AsyncSocketSendEvent();
    public AsyncSocket.ASyncSocketReceiveEvent OnReceiveEvent = new AsyncSocket.ASyncSocketReceiveEvent();

    private Dictionary<int, PacketEvent.HandlePacketEvent> OnPacketEvent = new Dictionary<int, PacketEvent.HandlePacketEvent>();
    private Queue<PacketEvent> packetEventQueue = new Queue<PacketEvent>();

    private string hostAddress = string.Empty;
    private float reConnectDelayTime = 1.0f;

    private static readonly object LockObject = new object();

    public bool IsEnterJoin { get; set; }
    public RequestState State { get; set; }
    

    public int LastErrorCode { get; private set; }

    public TimeSpan ConnectTimeout { get; set; }

    public string BattleIp { get; private set; }
    public int BattlePort { get; private set; }
    public int MapIdx { get; private set; }
    public long MatchedUserId { get; private set; }
    public int MaxUserCnt { get; private set; }
    public long[] MatchedUserIds { get; private set; }
    public bool IsPlaying { get; private set; }

    public void SetFromLobby(ResponseFromLobby response)
    {
        BattleIp = response.BattleIp;
        BattlePort = response.BattlePort;
        MatchedUserId = response.MatchedUserId;
        IsPlaying = response.IsPlaying > 0 ? true : false;
        MaxUserCnt = response.MaxUserCnt;
        MatchedUserIds = response.MatchedUserIds;
        MapIdx = response.MapIdx;
    }

    public bool Connected
    {
        get { return SocketClient.Connected; }
    }

    /// <summary>
    /// Clears all listeners and queued packets as well as the socket state. Anything registered
    /// with the ...2 methods must be added again afterwards.
    /// </summary>
    public void Reset()
    {
        OnPacketEvent.Clear();
        OnSendEvent.RemoveAllListeners();
        OnReceiveEvent.RemoveAllListeners();
        packetEventQueue.Clear();

        exception = null;

        sendBytes = 0;
        onSendCall = false;
        onConnectCall = false;

        buffer = null;

        IsEnterJoin = false;
        State = RequestState.None;

        SocketClient.Reset();
    }

    /// <summary>
    /// The persistent listeners are registered once, when the singleton wakes. Reset on
    /// SocketClient is assumed to keep them, since this method does not add them again.
    /// </summary>
    protected override void OnAwake()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;

        SocketClient = new SocketClient();
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.Lobby.EMERGENCY_NOTICE, OnEmergencyNotice);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.Lobby.OPEN_CONTENT, OnOpenContent);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.Lobby.MISSION_COMPLETE, OnMissionComplete);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.Lobby.ACHIEVEMENT_COMPLETE, OnAchievementComplete);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.Lobby.BALLOON_GIFT, OnBalloonGift);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.Lobby.FRIEND_REQUEST, OnFriendRequest);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.Lobby.FRIENDSHIP_BATTLE, OnFriendShipBattle);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.FRIEND_BATTLE_INVITE_MESSAGE, OnFriendShipBattleMessage);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.PVP_REMATCH_MESSAGE, OnRematchMessage);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.PVPTEAMINVITEMSG, OnInviteTeam);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.LOBBY_GET_USER_S2C, OnRequestUserInfo);
        SocketClient.AddPersistentPacketEventListener(ResponsePacketDefine.PING, OnPing);
    }

    public void AddPacketEventListener(int command, UnityAction<UnityHelper.Network.PacketEvent> callback)
    {
        if (SocketClient == null)
        {
            return;
        }

        SocketClient.AddPacketEventListener(command, callback);
    }

    public void RemovePacketEventListener(int command, UnityAction<UnityHelper.Network.PacketEvent> callback)
    {
        if (SocketClient == null)
        {
            return;
        }

        SocketClient.RemovePacketEventListener(command, callback);
    }

    /// <summary>
    /// Registers on this class's own table, which only DispatchEvent reads. Those events come from
    /// the raw-socket path, not from SocketClient.
    /// </summary>
    public void AddPacketEventListener2(int command, UnityAction<PacketEvent> callback)
    {
        if (callback == null) return;

        PacketEvent.HandlePacketEvent handle;
        if (OnPacketEvent.TryGetValue(command, out handle) == false)
        {
            handle = new PacketEvent.HandlePacketEvent();
            OnPacketEvent.Add(command, handle);
        }

        handle.AddListener(callback);
    }

    public void RemovePacketEventListener2(int command, UnityAction<PacketEvent> callback)
    {
        if (callback == null) return;

        PacketEvent.HandlePacketEvent handle;
        if (OnPacketEvent.TryGetValue(command, out handle) == true)
        {
            handle.RemoveListener(callback);
        }
    }


    public bool Connect(string hostName, int port)
    {
        SocketClient.Connect(hostName, port);
        return true;
    }

    public bool Connect(string hostAddress, int port, int millisecondsTimeout)
    {
        Debug.LogFormat("Connect ==> Address: {0}, Port: {1}", hostAddress, port);

        ConnectTimeout = TimeSpan.FromMilliseconds(millisecondsTimeout);

        if (connection != null)
        {
            connection.Close();
            connection = null;
        }

        try
        {
            IPAddress[] addresses = Dns.GetHostAddresses(hostAddress);
            for (int i = 0; i < addresses.Length; i++)
            {
                try
                {
                    IPAddress address = addresses[i];
                    if (address.Equals(IPAddress.Any) || address.Equals(IPAddress.IPv6Any))
                    {
                        SocketException innerException = new SocketException(10049);
                        throw innerException;
                    }

                    active = false;
                    if (client != null)
                    {
                        client.Close();
                        client = null;
                    }

                    client = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    Debug.LogFormat("Address: {0}, Family: {1}", address.ToString(), address.AddressFamily);

                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                    }
                    else if (address.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                    }
                    else
                    {
                        throw new NotSupportedException("This method is only valid for sockets in the InterNetwork and InterNetworkV6 families");
                    }

                    IPEndPoint remoteEP = new IPEndPoint(address, port);
                    if (ConnectTimeout > TimeSpan.Zero)
                    {
                        ManualResetEvent ready = new ManualResetEvent(false);
                        IAsyncResult result = client.BeginConnect(remoteEP, (res) => { ready.Set(); }, null);
                        // Waits up to ConnectTimeout for the asynchronous connect. ConnectTimeout
                        // is set from millisecondsTimeout at the top of this method.
                        active = ready.WaitOne(ConnectTimeout);
                        if (active)
                        {
                            client.EndConnect(result);

                            connection = client;
                            OnConnect();

                            Receive();

                            return true;
                        }
                        else
                        {
                            try
                            {
                                client.Close();
                            }
                            catch (Exception e)
                            {
                                exception = e;
                                Debug.LogWarning(string.Format("<color=red>Connect: {0}</color>", e.Message));
                            }

                            throw new TimeoutException("Connection timed out!");
                        }
                    }
                    else
                    {
                        // Connects by host name rather than the resolved address, so the address
                        // family chosen above need not match the one actually used.
                        client.Connect(hostAddress, port);
                        active = true;

                        connection = client;
                        OnConnect();

                        Receive();

                        return true;
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                    Debug.LogWarning(string.Format("<color=red>Connect: {0}</color>", e.Message));
                }            
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("<color=red>Connect: {0}</color>", e.Message));
            exception = e;
            return false;
        }
        finally
        {
        }

        // Returns true even when every address failed. Callers must look at State or
        // LastErrorCode, which Update sets from the recorded exception.
        return true;
    }

    private void OnConnectCallback(IAsyncResult result)
    {
        UICamera.ignoreAllEvents = false;

        try
        {
            Socket socket = (Socket)result.AsyncState;
            socket.EndConnect(result);

            connection = socket;

            Debug.Log("SendTimeOut " + connection.SendTimeout);
            Debug.Log("SendBufferSize " + connection.SendBufferSize);
            Debug.Log("ReceiveBufferSize " + connection.ReceiveBufferSize);
            Debug.Log("ReceiveTimeout " + connection.ReceiveTimeout);

            OnConnect();

            Receive();
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("<color=red>Connect: {0}</color>", e.Message));
            exception = e;
        }
    }
    #region Receive
    public void Receive()
    {
        try
        {
            StateObject sobj = new StateObject();
            sobj.workSocket = connection;
            // A new StateObject is created per read, so each pending receive has its own 2048-byte
            // chunk buffer.
            sobj.workSocket.BeginReceive(sobj.buffer, 0, 2048, SocketFlags.None, new AsyncCallback(OnReceiveCallBack), sobj);
        }
        catch (Exception err)
        {
            Debug.LogWarning(string.Format("<color=red>{0}</color>", err.Message));
            exception = err;
        }
    }

    void OnReceiveCallBack(IAsyncResult result)
    {
        try
        {
            StateObject state = (StateObject)result.AsyncState;
            int read = state.workSocket.EndReceive(result);
            // A read of 0 means the peer closed the stream. No further receive is posted, the
            // socket is closed and the close flag is set.
            if (read > 0)
            {
                lock (LockObject)
                {
                    // Received bytes are appended to any unprocessed remainder. The next
                    // BeginReceive is issued only after that append, so chunks stay in order.
                    buffer = PacketSend.Combine(buffer, state.buffer, read);

                    Receive();
                }
            }
            else
            {
                state.workSocket.Close();
                OnClose();
            }
        }
        catch (Exception e)
        {
            exception = e;
        }
    }

    #endregion

    #region Send
    public bool Send(byte[] buffer, int millisecondsTimeout)
    {
        try
        {
            Socket client = connection;
            IAsyncResult resule = client.BeginSend(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(OnSendCallback), client);
        }
        catch (Exception e)
        {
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
            int sendBytes = client.EndSend(result);

            OnSend(sendBytes);
        }
        catch (Exception ex)
        {
            exception = ex;
        }
    }
    #endregion

    #region Close
    public void Close()
    {
        try
        {
            Socket client = connection;

            client.Shutdown(SocketShutdown.Both);
            client.BeginDisconnect(false, new AsyncCallback(OnCloseCallback), client);
        }
        catch (Exception ex)
        {
            exception = ex;
        }
    }
    #endregion

    #region Callback

    void OnConnect()
    {
        onConnectCall = true;
    }

    void OnClose()
    {
        onCloseCall = true;
    }

    void OnError(Exception exception)
    {
        this.exception = exception;
    }

    void OnSend(int sendBytes)
    {
        onSendCall = true;
        this.sendBytes = sendBytes;
    }

    private void OnCloseCallback(IAsyncResult result)
    {
        try
        {
            Socket client = (Socket)result.AsyncState;
            client.EndDisconnect(result);
            client.Close();
            connection = null;

            onCloseCall = true;
        }
        catch(Exception e)
        {
            exception = e;
        }
    }
    #endregion
    #region Send PacketData to Server
    public void Send(int command, Dictionary<string, object> param, int millisecondsTimeout = 5000)
    {
        switch (command)
        {
            // Sending the join or leave command moves State before the request goes out, whatever
            // the server later answers.
            case RequestPacketDefine.JOIN_LOBBY:
                {
                    State = RequestState.JoinLobby;
                    break;
                }
            case RequestPacketDefine.OUT_LOBBY:
                {
                    State = RequestState.OutLobby;
                    break;
                }
        }

        var raw = JsonConvert.SerializeObject(param);
        Debug.Log(string.Format("Lobby SendData ==> Command: {0}, Raw: {1}", command, raw));
        byte[] data = null;

        // A null param serializes to the text "null", which is not empty, so that text is sent as
        // the body.
        if (string.IsNullOrEmpty(raw) == false)
        {
            data = System.Text.Encoding.UTF8.GetBytes(raw);
        }

        var bytesLength = (data != null ? data.Length : 0);
        // Frame layout is a 24-byte header followed by the UTF-8 JSON body. The header holds body
        // length (4), command (4), encryption flag (1), compression flag (1), payload length (4,
        // always written as 0 here) and 10 zero bytes. A 30-byte body gives a 54-byte packet.
        byte[] outBytes = new byte[24 + bytesLength];
        // BitConverter uses the machine's byte order, so the length and command go out in host
        // order, which is little-endian on the usual mobile targets. GetPacketData reads them back
        // the same way.
        var byteLength = BitConverter.GetBytes(bytesLength);
        var byteCommand = BitConverter.GetBytes(command);


        int offset = 0;
        Buffer.BlockCopy(byteLength, 0, outBytes, offset, byteLength.Length);
        offset += byteLength.Length;

        Buffer.BlockCopy(byteCommand, 0, outBytes, offset, byteCommand.Length);
        offset += byteCommand.Length;

        outBytes[offset++] = 0;
        outBytes[offset++] = 0;

        int payloadLength = 0;
        var bytePayloadLength = BitConverter.GetBytes(payloadLength);
        Buffer.BlockCopy(bytePayloadLength, 0, outBytes, offset, bytePayloadLength.Length);
        offset += bytePayloadLength.Length;

        // These 10 bytes are left at zero to reach the 24-byte header size. The receiver skips the
        // same 10 bytes.
        offset += 10;

        if (data != null)
        {
            Buffer.BlockCopy(data, 0, outBytes, offset, bytesLength);
            offset += data.Length;
        }

        Send(outBytes, millisecondsTimeout);
    }
    #endregion
    private void DispatchEvent(PacketEvent packetEvent)
    {
        Debug.Log(string.Format("Lobby DispatchEvent ==> Command: {0}, Raw: {1}", packetEvent.Command, packetEvent.Raw));
        try
        {
            PacketEvent.HandlePacketEvent handle;
            if (OnPacketEvent.TryGetValue(packetEvent.Command, out handle) == true)
            {
                handle.Invoke(packetEvent);
            }
            else
            {
                Debug.LogError(string.Format("Not handle Command: {0}", packetEvent.Command));
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    void Update()
    {
        if (SocketClient != null)
        {
            SocketClient.Update();

            if(SocketClient.Connected == true)
            {
                SocketClient.Dispatch();
            }
        }

        // A finished close takes priority. Update returns early, so send events, errors and
        // packets wait for the next frame.
        if (onCloseCall == true)
        {
            State = RequestState.Close;
            onCloseCall = false;
            return;
        }

        if (onConnectCall == true)
        {
            onConnectCall = false;
        }

        if (onSendCall == true)
        {
            OnSendEvent.Invoke(sendBytes);
            onSendCall = false;
        }

        // Socket callbacks only store the exception. It is turned into the Disconnect state here
        // on the main thread, and then cleared so it is reported once.
        if(exception != null)
        {
            State = RequestState.Disconnect;

            var se = exception as SocketException;
            if (se != null)
            {
                Debug.LogWarning(string.Format("<color=red>{0}({1})</color>", se.Message, se.ErrorCode));
            }
            else 
            {
                Debug.LogWarning(string.Format("<color=red>{0}</color>", exception.Message));
            }

            if(se != null)
            {
                LastErrorCode = se.ErrorCode;
            }

            exception = null;
        }

        // ProcessPacket cuts out at most one packet per frame. With several packets buffered, the
        // rest wait for later frames.
        if(buffer != null && buffer.Length >= 4)
        {
            // The receive callback runs on a socket thread and replaces the buffer under the same
            // lock. Both sides must hold it, or appended bytes could be lost.
            lock (LockObject)
            {
                ProcessPacket();
            }
        }

        // Only one queued event is dispatched per frame, so bursts are spread across frames in
        // arrival order.
        if(packetEventQueue.Count > 0)
        {
            DispatchEvent(packetEventQueue.Dequeue());
        }
    }


    bool GetPacketData(byte[] buffer, out int command, out string data)
    {

        command = -1;
        data = string.Empty;

        // Anything shorter than 10 bytes cannot hold the length, command and flags, so it is
        // rejected before any read.
        if(buffer == null || buffer.Length < 10)
        {
            Debug.LogError(string.Format("Wrong packet!"));
            return false;
        }

        int offset = 0;
        int length = BitConverter.ToInt32(buffer, offset);
        offset += 4;

        command = BitConverter.ToInt32(buffer, offset);
        offset += 4;

        // The one-byte flags follow the length and command. Only a value of 1 selects AES
        // decryption. The compression flag is read but does not change how the body is decoded.
        int encryptionFlag = buffer[offset++];
        int compressFlag = buffer[offset++];
        int PayloadLength = BitConverter.ToInt32(buffer, offset);
        offset += sizeof(Int32);

        offset += 10;

        // The payload is taken as everything after the 24-byte header. ProcessPacket passes
        // exactly 24 + length bytes, so this equals the body.
        byte[] payload = new byte[buffer.Length - offset];
        Buffer.BlockCopy(buffer, offset, payload, 0, buffer.Length - offset);

        string encoded = Convert.ToBase64String(payload);
        byte[] encodedByte = Convert.FromBase64String(encoded);

        if (encryptionFlag == 1)
        {
            data = AES256.AESDecrypt256(encoded);
        }
        else
        {
            data = System.Text.Encoding.UTF8.GetString(encodedByte, 0, encodedByte.Length);
        }

        Debug.LogWarning(string.Format("Command: {0}, Data: {1}", command, data));

        return true;
    }
    #region Processing Queue
    void ProcessPacket()
    {
        if (buffer == null)
        {
            return;
        }

        // The first 4 bytes are the body length. The whole packet is 24 + length, so a length of
        // 100 needs 124 buffered bytes before it is cut out.
        int length = BitConverter.ToInt32(buffer, 0);
        // A negative length, or one that would overflow 24 + length, cannot be framed. The whole
        // buffer is dropped, and the following bytes are lost with it.
        if (length < 0 || length > int.MaxValue - 24)
        {
            Debug.LogError(string.Format("Wrong packet length: {0}", length));
            buffer = null;
            return;
        }

        int packetSize = 24 + length;

        // If the packet is incomplete, the buffer is left untouched and the check repeats on a
        // later Update, once more bytes have arrived.
        if(buffer.Length >= packetSize)
        {
            byte[] buf = new byte[packetSize];
            Buffer.BlockCopy(buffer, 0, buf, 0, packetSize);

            int command = -1;
            string data = string.Empty;

            try
            {
                if (GetPacketData(buf, out command, out data) == true)
                {
                    PacketEvent packetEvent = new PacketEvent(command, data);
                    packetEventQueue.Enqueue(packetEvent);
                }
            }
            catch(Exception e)
            {
                Debug.LogError(e.Message);
            }

            // Bytes past this packet belong to the next one. They are moved to the front so the
            // next call reads their length at offset 0.
            int remainedLength = buffer.Length - packetSize;

            byte[] reBuf = null;
            if (remainedLength > 0)
            {
                reBuf = new byte[remainedLength];
                Buffer.BlockCopy(buffer, packetSize, reBuf, 0, remainedLength);
                buffer = reBuf;
            }
            else
            {
                buffer = null;
            }
        } 
    }
    #endregion

    protected override void OnApplicationQuit()
    {
        if (SocketClient != null)
        {
            SocketClient.OnApplicationQuit();
        }

        base.OnApplicationQuit();
    }

    /// <summary>
    /// On success the retry delay goes back to 1 second. On failure each ReConnect attempt adds 1
    /// second, giving waits of 1, 2, 3 seconds and so on.
    /// </summary>
    private void OnConnectCallback(bool success)
    {
        if (success == true)
        {
            reConnectDelayTime = 1.0f;

            SocketClient.AddPacketEventListener(ResponsePacketDefine.INIT_LOBBY_S2C, (packetEvent) =>
            {

            });

            UnityHelper.Network.PacketSend.InitLobby(SocketClient);
        }
        else
        {
            if (Application.isEditor)
            {
                ViewControllerMGR.Instance.ShowToast(SocketClient.LastSocketErrorMessage, 0, dalmeTra.BlueMarbleM.Client.Global.ToastType.toast_default, 1.0f);
            }

            StartCoroutine(ReConnect());
        }
    }

    void OnErrorCallback()
    {
        Debug.LogWarning("LobbyClient.OnErrorCallback()");
        StartCoroutine(ReConnect());
    }

    bool IsAvailableScene
    {
        get
        {
            Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            bool isLobbyScene = scene.name.Equals("Lobby");
            bool isInGameScene = scene.name.Equals("InGame");

            return (isLobbyScene || isInGameScene) ? true : false;
        }
    }

    /// <summary>
    /// Reconnects only in the Lobby or InGame scene, and only when no connect is already in
    /// progress. This keeps scene loads and error callbacks from starting duplicate connects.
    /// </summary>
    IEnumerator ReConnect()
    {
        Debug.LogWarning("LobbyClient.Reconnect()");

        if (IsAvailableScene == false)
        {
            yield break;
        }


        if (reConnectDelayTime > 0)
        {
            yield return new WaitForSeconds(reConnectDelayTime);
        }

        if (SocketClient != null 
            && SocketClient.Connected == false
            && SocketClient.TryConnecting == false
            )
        {
            reConnectDelayTime += 1.0f;
            // Removing before adding keeps exactly one registration of each callback, however many
            // times reconnect runs.
            SocketClient.OnConnectCallback.RemoveListener(OnConnectCallback);
            SocketClient.OnConnectCallback.AddListener(OnConnectCallback);

            SocketClient.OnErrorCallback.RemoveListener(OnErrorCallback);
            SocketClient.OnErrorCallback.AddListener(OnErrorCallback);

            // Server group 1 supplies the lobby address.
            var info = NetworkMGR.Instance.GetServerbyGroup(1);
            SocketClient.Connect(info.Address, info.Port);
        }
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        bool isLobbyScene = scene.name.Equals("Lobby");
        bool isInGameScene = scene.name.Equals("InGame");

        if (isLobbyScene || isInGameScene)
        {
            StartCoroutine(ReConnect());
        }
    }

    #region 긴급 공지 메세지
    void OnEmergencyNotice(UnityHelper.Network.PacketEvent packetEvent)
    {
        var res = packetEvent.Create<ResponseEmergencyNotice>();
        string msg = string.Empty;
        // A language with no matching case, or an empty translation, falls back to the generic
        // Message. If both are empty, no toast is shown.
        switch (AppSettings.Instance.CurrentLanguage)
        {
            case AppSettings.eSupportLanguage.kr: { msg = res.kr; } break;
            case AppSettings.eSupportLanguage.en: { msg = res.en; } break;
            case AppSettings.eSupportLanguage.jp: { msg = res.jp; } break;
            case AppSettings.eSupportLanguage.cht: { msg = res.cht; } break;
            case AppSettings.eSupportLanguage.chs: { msg = res.chs; } break;
        }

        if (string.IsNullOrEmpty(msg) == true)
        {
            msg = res.Message;
        }

        if (string.IsNullOrEmpty(msg) == true)
        {
            return;
        }

        // 로비화면에 있을때
        if (ComUtils.IsActiveScene("Lobby"))
        {
            var toast = ViewControllerMGR.Instance.ShowToast(msg, 0, dalmeTra.BlueMarbleM.Client.Global.ToastType.Emergency, 5.0f);
            // In the lobby the toast is moved to a fixed height. In game it keeps its default
            // position.
            toast.Emergency.transform.localPosition = new Vector3(0, 257.0f, 0);
        }
        // 인게임에 있을때
        else if (ComUtils.IsActiveScene("InGame"))
        {
            ViewControllerMGR.Instance.ShowToast(msg, 0, dalmeTra.BlueMarbleM.Client.Global.ToastType.Emergency, 5.0f);
        }
    }
    #endregion

    #region 친구 요청
    void OnFriendRequest(UnityHelper.Network.PacketEvent packetEvent)
    {
        // 로비화면에 있을때
        if (ComUtils.IsActiveScene("Lobby"))
        {
            var res = packetEvent.Create<ResponseFriendRequest>();
        }
    }
    #endregion

    #region 친선전 초대 보내기
    void OnFriendShipBattle(UnityHelper.Network.PacketEvent packetEvent)
    {
    }
    #endregion

    #region 친선전 초대 받는 결과
    void OnFriendShipBattleMessage(UnityHelper.Network.PacketEvent packetEvent)
    {
        // 로비화면에 있을때
        if (ComUtils.IsActiveScene("Lobby"))
        {
            var res = packetEvent.Create<ResponseFriendBattleInviteMessage>();
            //친선전 초대 정보 표시
            LobbySceneController.Instance.SettingFriendInfo(res);
        }
    }
    #endregion

    #region 친선전 팀 초대 받는 결과
    void OnInviteTeam(UnityHelper.Network.PacketEvent packetEvent)
    {
        var res = packetEvent.Create<ResponsePvpTeamInviteMSG>();

        //친선전 초대 정보 표시
        if (ComUtils.IsActiveScene("Lobby"))
            LobbySceneController.Instance.InviteTeamReponse(res);
    }
    #endregion

    #region 재대결 요청받는 결과
    void OnRematchMessage(UnityHelper.Network.PacketEvent packetEvent)
    {
        var res = packetEvent.Create<ResponsePvpGameRematchMessage>();
        if (ComUtils.IsActiveScene("Lobby"))
            LobbySceneController.Instance.RematchReponse(res);
        else
        {
            // Outside the lobby, a rematch request is shown only while a PvP result screen is
            // active. The first such screen's popup is reused, or a new one is loaded if it has
            // none.
            for (int i = 0; i < ViewControllerMGR.Instance.m_ActiveList.Count; i++)
            {
                if (ViewControllerMGR.Instance.m_ActiveList[i].GetType() == typeof(GameUI_PVPResult))
                {
                    UIRematchResponseDisplayInfo tmp = null;
                    if ((ViewControllerMGR.Instance.m_ActiveList[i] as GameUI_PVPResult).ResponseObj == null)
                        tmp = ViewControllerMGR.Instance.LoadAndInstantiate(AssetBundlePathes.Ui_Prefab_Popup, "UI_MatchPopup") as UIRematchResponseDisplayInfo;
                    else
                        tmp = (ViewControllerMGR.Instance.m_ActiveList[i] as GameUI_PVPResult).ResponseObj;
                    tmp.Init(MatchState.Rematch, res.rUserID, res.sUserID, res.sNickname);
                    break;
                }
            }
        }
    }
    #endregion

    #region Request User Info
    void OnRequestUserInfo(UnityHelper.Network.PacketEvent packetEvent)
    {
        UnityHelper.Network.PacketSend.UserInfo(SocketClient);
    }
    #endregion

    #region OpenContent
    void OnOpenContent(UnityHelper.Network.PacketEvent packetEvent)
    {
        var res = packetEvent.Create<ResponseOpenContent>();
    }
    #endregion

    #region OnMissionComplete
    void OnMissionComplete(UnityHelper.Network.PacketEvent packetEvent)
    {
        var res = packetEvent.Create<ResponseMissionComplete>();
    }
    #endregion

    #region OnAchievementComplete
    void OnAchievementComplete(UnityHelper.Network.PacketEvent packetEvent)
    {
        var res = packetEvent.Create<ResponseAchievementComplete>();
    }
    #endregion

    #region OnBalloonGift
    void OnBalloonGift(UnityHelper.Network.PacketEvent packetEvent)
    {
        var res = packetEvent.Create<ResponseBalloonGift>();
    }
    #endregion

    /// <summary>
    /// Each server ping is answered with a heartbeat, and its arrival is recorded on SocketClient.
    /// </summary>
    public void OnPing(UnityHelper.Network.PacketEvent packetEvent)
    {
        UnityHelper.Network.PacketSend.HeartBeat(SocketClient);
        SocketClient.RecvHeartBeat();
    }


    /// <summary>
    /// Unsubscribes the scene hook so a destroyed instance no longer starts reconnects.
    /// </summary>
    protected override void OnDestroy()
    {

        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;

        base.OnDestroy();
    }
}
