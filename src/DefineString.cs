/// <summary>
/// Holds shared string constants: a sound key, a slot-data key and three underscore-prefixed
/// suffixes.
/// </summary>
public static class DefineString
{
    public const string SoundData = "Sound";
    public const string SlotData = "SlotData";
    public const string Setting = "_setting";
    public const string Map = "_map";
    public const string Script = "_script";
}
