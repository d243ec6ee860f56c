namespace UnityHelper.Network
{
    /// <summary>
    /// SocketClient가 마지막으로 처리한 소켓 작업 (LastNetworkEventType)
    /// </summary>
    public enum NetworkEventType
    {
        None,
        Connect,
        Disconnect,
        Receive,
        Send,
    }
}
