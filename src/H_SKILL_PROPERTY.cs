/// <summary>
/// H_skill.
/// スキル属性値
/// </summary>
public class H_SKILL_PROPERTY
{
    /// <summary>
    /// Values run from 0 to 9 in steps of one with PROP_NONE as zero, so each constant is distinct
    /// and a fresh int field defaults to PROP_NONE.
    /// </summary>
    public const int PROP_NONE = 0;
    public const int PROP_MY_BLOCK = 1;
    public const int PROP_OPP_BLOCK = 2;
    public const int PROP_BLANK_BLOCK = 3;
    public const int PROP_MY_LANDMARK = 4;
    public const int PROP_BUILD_ALL = 5;
    public const int PROP_DOUBLE = 6;
    public const int PROP_OPP_POS = 7;
    public const int PROP_SPACETRIP = 8;
    public const int PROP_ISLAND = 9;
}
