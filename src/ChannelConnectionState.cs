/// <summary>
/// Lists four connection phases: two settled states and the two transitions between them.
/// </summary>
public enum ChannelConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting
}
