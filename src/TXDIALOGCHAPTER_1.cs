/// <summary>
/// Numbers the 25 dialog texts of chapter 1 from zero, so each DIALOGTEXT1_n constant equals n − 1.
/// For example, DIALOGTEXT1_1 is 0 and DIALOGTEXT1_25 is 24, which makes the valid ids the
/// contiguous range 0 through 24.
/// </summary>
public class TXDIALOGCHAPTER_1
{
	public const int DIALOGTEXT1_1 = 0;

	public const int DIALOGTEXT1_2 = 1;

	public const int DIALOGTEXT1_3 = 2;

	public const int DIALOGTEXT1_4 = 3;

	public const int DIALOGTEXT1_5 = 4;

	public const int DIALOGTEXT1_6 = 5;

	public const int DIALOGTEXT1_7 = 6;

	public const int DIALOGTEXT1_8 = 7;

	public const int DIALOGTEXT1_9 = 8;

	public const int DIALOGTEXT1_10 = 9;

	public const int DIALOGTEXT1_11 = 10;

	public const int DIALOGTEXT1_12 = 11;

	public const int DIALOGTEXT1_13 = 12;

	public const int DIALOGTEXT1_14 = 13;

	public const int DIALOGTEXT1_15 = 14;

	public const int DIALOGTEXT1_16 = 15;

	public const int DIALOGTEXT1_17 = 16;

	public const int DIALOGTEXT1_18 = 17;

	public const int DIALOGTEXT1_19 = 18;

	public const int DIALOGTEXT1_20 = 19;

	public const int DIALOGTEXT1_21 = 20;

	public const int DIALOGTEXT1_22 = 21;

	public const int DIALOGTEXT1_23 = 22;

	public const int DIALOGTEXT1_24 = 23;

	public const int DIALOGTEXT1_25 = 24;
}
