/// <summary>
/// Effect point codes numbered from 1, so NONE is 1, not 0.
/// </summary>
public class H_EFFECTPOINT {
    public const int NONE          = 1;
    public const int SAME          = 2;
    public const int MOVE          = 3;
    public const int UPON_ARRIVAL  = 4;
};
