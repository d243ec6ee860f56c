/// <summary>
/// Player type that adds nothing to CPlayer; its constructor only calls the base constructor.
/// </summary>
public class CGamePlayer : CPlayer
{
    public CGamePlayer() : base() { }
}
