namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// The Type of the hero-skill packet (PacketSend.UseSkill): a hero of the player's own deck,
    /// or one the player won during the game (an NPC hero, DataUI_HeroSkill.AcquireHero).
    /// </summary>
    public static class NET_FuncItemKind
    {
        public const int HERO = 0;
        public const int HERO_QUEST = 1;
    }
}
