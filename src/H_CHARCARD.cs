/// <summary>
/// Card grades from C at 1 rising through SSS at 6, with R at 7.
/// </summary>
public class H_CHARCARD
{
    public const int C							= 1;
    public const int B							= 2;
    public const int A							= 3;
    public const int S							= 4;
    public const int SS							= 5;
    public const int SSS						= 6;
    public const int R		    				= 7;
};
