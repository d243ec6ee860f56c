/// <summary>
/// Dice grades C to SSSS as plain codes 1 to 7, later letters getting larger values.
/// </summary>
public class H_DICE {
    public const int GRADE_C				    = 1;
	public const int GRADE_B				    = 2;
	public const int GRADE_A				    = 3;
	public const int GRADE_S				    = 4;
	public const int GRADE_SS				    = 5;
	public const int GRADE_SSS				    = 6;
	public const int GRADE_SSSS				    = 7;
};
