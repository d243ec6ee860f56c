/// <summary>
/// One row of the story PlayerInfo table: a player slot of the stage Index. CharType 1 is the
/// player (HeroChangeID is the hero it turns into), 2 an enemy hero, 3 an enemy NPC.
/// </summary>
public class CPlayerInfo : CInfoBase
{
    public int Index { get; set; }
    public int CharType { get; set; }
    public int CharacterId { get; set; }
    public int HeroChangeID { get; set; }
}
