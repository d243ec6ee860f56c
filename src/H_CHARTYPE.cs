/// <summary>
/// Character type codes: player 1, hero 2, NPC 3, with no code at 0.
/// </summary>
public class H_CHARTYPE {
    public const int PLAYER				= 1;
    public const int HERO				= 2;
    public const int NPC				= 3;
};
