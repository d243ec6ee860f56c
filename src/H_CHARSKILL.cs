/// <summary>
/// Character skill type codes, numbered 1 to 4, with no code at 0.
/// </summary>
public class H_CHARSKILL {
    public const int DICE_SUCCESS				= 1;
	public const int START_MONEY				= 2;
	public const int CHANCECARD				    = 3;
	public const int DICE_DOUBLE				= 4;
}
