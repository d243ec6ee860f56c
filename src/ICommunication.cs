

/// <summary>
/// Contract for a chat service: login state, login and logout, joining or leaving voice and text
/// channels, input volume, muting, and sending messages.
/// </summary>
public interface ICommunication
{
    CommunicateLoginState LoginState { get; set; }

    void LogOut();
    void Login(string UserId);
    void ReJoinIn();
    void JoinIn(string channelName, bool isVoice, bool isText);
    void LeaveChannel();

    void SetInputVolume(bool IsSpeak);
    void MuteOther(string userid, bool mute);

    void SendMessage(string message);
    void SendDirectMessage(string userid);
}
