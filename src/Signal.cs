namespace UnityHelper.Network
{
    /// <summary>
    /// Commands of the lobby socket's packets, as the Protocol attribute of each response class
    /// (ProtocolData.cs) numbers them.
    /// </summary>
    public static class Signal
    {
        public const int RespFriendBattleInvite = 30011;        // ResponseFriendBattleInvite
        public const int RespFriendBattleInviteResult = 30201;  // ResponseFriendBattleInviteResult
    }
}
