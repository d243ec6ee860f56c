/// <summary>
/// Three chapter codes, numbered 1 to 3, with no zero entry.
/// </summary>
public class H_PVPCHAPTER
{
    public const int CHAPTER_WORLDHERO = 1;

    public const int CHAPTER_WORLDWAR = 2;

    public const int CHAPTER_GODWAR = 3;
}
