/// <summary>
/// One Facebook friend of the invite list: the friend's Facebook data and whether the player has
/// invited the friend already.
/// </summary>
public class FaceBookData
{
    public Facebook.UserInfo userInfo;
    public bool invited;
}
