/// <summary>
/// What a hero skill slot shows: the slot, whether it is open, and the hero (with its user copy)
/// placed in it.
/// </summary>
public class DataUI_HeroSkill
{
    public int m_SlotIdx;
    public int m_SlotOpenType;
    public int m_UserHeroIdx;
    public int m_ResIdx;
    public int m_Used;
    public int m_HeroIdx;
    public int m_HeroLevel;
    public int m_PieceCnt;

    /// <summary>
    /// A hero taken during the game rather than brought in the deck.
    /// </summary>
    public bool AcquireHero;
    public int diceCriticalRate;
}
