/// <summary>
/// Holds the player's background music and sound effect settings as two integers in a singleton.
/// </summary>
public class UserOptionValue : Singleton<UserOptionValue> {
    public int iBGMState;
    public int iFXState;
}
