/// <summary>
/// Maximum values per event kind: 10 for MAX_ALLWELFARE, MAX_TAXBOMB and MAX_WELFARE, 5 for the
/// rest.
/// </summary>
public class H_EVENT_MAX_DEF {
	public const int	MAX_CITYMANAGEMENT				= 5;
	public const int	MAX_ALLWELFARE					= 10;
	public const int	MAX_INFLATION					= 5;
	public const int	MAX_POPULARITY					= 5;
	public const int	MAX_TAXBOMB						= 10;
	public const int MAX_RICH						= 5;
	public const int MAX_WELFARE						= 10;
};
