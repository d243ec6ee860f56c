using VivoxUnity;

/// <summary>
/// The chat and voice client that CommunicationManager creates: the player's session with the voice and
/// text service at the end point the server list named (UserAccount.VivoxInfo). It is in one channel at a
/// time, with its text and its voice as asked; a line sent goes to the channel's members, this player too,
/// and each line of the channel that arrives goes to onChannelMessageReceivedMethod (the sender's nation
/// as profileurl).
/// </summary>
public sealed class VivoxCommunicate : Communicate
{
    readonly ChatService service = new ChatService();
    string channel = null;
    // Counts the joins, so that the answer of a join left since is dropped.
    int joins = 0;

    public VivoxCommunicate()
    {
        service.Received = line =>
        {
            if (line.Channel != null && onChannelMessageReceivedMethod != null)
                onChannelMessageReceivedMethod(line.Nation, line.Name, line.Text, line.UserId);
        };
        service.Lost = () => { channel = null; TextState = AudioState = ChannelConnectionState.Disconnected; LoginState = CommunicateLoginState.LoggedOut; };
    }

    public override CommunicateLoginState LoginState { get; set; }

    /// <summary>
    /// A login already done or under way is not asked again. A refused login sets IsException, which the
    /// lobby's wait takes as the end of it.
    /// </summary>
    public override void Login(string UserId)
    {
        if (LoginState == CommunicateLoginState.LoggedIn || LoginState == CommunicateLoginState.LoggingIn) return;

        LoginState = CommunicateLoginState.LoggingIn;
        IsException = false;
        service.Login(SingletonGO<UserAccount>.Instance.VivoxInfo.VivoxAPIEndPoint, UserId, ok =>
        {
            LoginState = ok ? CommunicateLoginState.LoggedIn : CommunicateLoginState.LoggedOut;
            IsException = !ok;
        });
    }

    public override void LogOut()
    {
        LeaveChannel();
        service.Logout();
        LoginState = CommunicateLoginState.LoggedOut;
    }

    /// <summary>
    /// Leaves the channel it is in first. Before the login only the kinds asked are kept, and ReJoinIn joins
    /// once it is done. The voice, once connected, tells the listeners that this player and the others are
    /// in (no one speaks: there is no device).
    /// </summary>
    public override void JoinIn(string channelName, bool isVoice, bool isText)
    {
        LeaveChannel();
        IsVoice = isVoice;
        IsText = isText;
        if (LoginState != CommunicateLoginState.LoggedIn) return;

        int join = ++joins;
        channel = channelName;
        if (isText) TextState = ChannelConnectionState.Connecting;
        if (isVoice) AudioState = ChannelConnectionState.Connecting;
        service.Join(channelName, ok =>
        {
            if (join != joins) return;
            if (!ok)
            {
                IsException = true;
                LeaveChannel();
                return;
            }
            if (isText) TextState = ChannelConnectionState.Connected;
            if (isVoice)
            {
                AudioState = ChannelConnectionState.Connected;
                if (onAfterValueUpdatedMethod != null)
                {
                    onAfterValueUpdatedMethod(true, false, true);
                    onAfterValueUpdatedMethod(false, false, true);
                }
            }
        });
    }

    public override void ReJoinIn()
    {
        if (!string.IsNullOrEmpty(SingletonGO<UserAccount>.Instance.ChannelName))
            JoinIn(SingletonGO<UserAccount>.Instance.ChannelName, IsVoice, IsText);
    }

    public override void LeaveChannel()
    {
        joins++;
        TextState = AudioState = ChannelConnectionState.Disconnected;
        if (channel == null) return;

        service.Leave(channel);
        channel = null;
    }

    public override bool IsNotNullChannel()
    {
        return channel != null;
    }

    public override void SendMessage(string message)
    {
        if (channel == null || TextState != ChannelConnectionState.Connected) return;

        UserInfo me = SingletonGO<UserAccount>.Instance.UserInfo;
        service.Send(channel, null, me.NickName, me.Nation, message);
    }

    /// <summary>
    /// A line with no text to that player alone (the callers give none); it is no channel's line, so it
    /// reaches no onChannelMessageReceivedMethod.
    /// </summary>
    public override void SendDirectMessage(string userid)
    {
        if (LoginState != CommunicateLoginState.LoggedIn) return;

        UserInfo me = SingletonGO<UserAccount>.Instance.UserInfo;
        service.Send(null, userid, me.NickName, me.Nation, string.Empty);
    }

    public override void SetInputVolume(bool IsSpeak)
    {
        service.SetInput(IsSpeak);
    }

    public override void MuteOther(string userid, bool mute)
    {
        service.Mute(userid, mute);
    }
}
