/// <summary>
/// Land property codes are distinct bits, so NORMAL | COLOR_RED gives 5.
/// </summary>
public class H_LANDPROPERTY
{
    public const int NONE = 0;
    public const int NORMAL = 1;
    public const int CHANGE = 2;
    public const int COLOR_RED = 4;
    public const int COLOR_BLUE = 8;
    public const int COLOR_YELLOW = 16;
    public const int COLOR_GREEN = 32;
}
