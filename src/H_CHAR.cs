/// <summary>
/// Holds two independent code sets for characters: TYPE_ values with gaps (1, 3, 5, 10, 90) and
/// COL_ values 1 to 3.
/// </summary>
public class H_CHAR
{
    public const int TYPE_NORMAL				= 1;
    public const int TYPE_ENHANCE				= 3;
    public const int TYPE_COLLABO				= 5;
    public const int TYPE_HERO					= 10;
    public const int TYPE_NPC					= 90;

    public const int COL_MUDO                   = 1;
    public const int COL_YEOLGANG               = 2;
    public const int COL_RAPPER   		        = 3;
};
