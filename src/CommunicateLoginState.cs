/// <summary>
/// Lists four login phases: logged out, logged in, and the two transitions between them.
/// </summary>
public enum CommunicateLoginState
{
    LoggedOut,
    LoggedIn,
    LoggingIn,
    LoggingOut
}
