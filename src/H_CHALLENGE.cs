/// <summary>
/// Challenge kind codes, numbered 201 to 203 rather than from 0.
/// </summary>
public class H_CHALLENGE
{	
    public const int CHALLENGE_GOLD			= 201;
    public const int CHALLENGE_GRAND		= 202;
    public const int CHALLENGE_HERO			= 203;
};
