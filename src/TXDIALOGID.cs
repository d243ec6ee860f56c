/// <summary>
/// Gives the five dialog talk constants the contiguous ids 0 through 4.
/// </summary>
public class TXDIALOGID
{
	public const int DIALOGTALK_NAPOLEON = 0;

	public const int DIALOGTALK_OSTERREICH = 1;

	public const int DIALOGTALK_ALLIANCE = 2;

	public const int DIALOGTALK_FRANCE = 3;

	public const int DIALOGTALK_RUSSIA = 4;
}
