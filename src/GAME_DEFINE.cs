namespace GameDefine
{
    /// <summary>
    /// Game constants: DES_KEY is the key FileIO mixes into the strings it saves. The key itself is
    /// not part of the sources; the placeholder stands where it goes (as NetworkCommon.ENC_KEY and
    /// TableMGR.ResourceKey do).
    /// </summary>
    public static class GAME_DEFINE
    {
        public const string DES_KEY = "DES_KEY_PLACEHOLDER";
    }
}
