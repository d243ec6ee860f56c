/// <summary>
/// A finer dice grade scale than H_DICE: codes 1 to 13 rise from C through RRR, with XXX set apart
/// at 999.
/// </summary>
public class H_DICE_GRADE {
    public const int C                 = 1;
    public const int B                 = 2;
    public const int BB                = 3;
    public const int BBB               = 4;
    /// <summary>
    /// The same letter differs between the scales: A is 5 here but 3 in H_DICE.
    /// </summary>
    public const int A                 = 5;
    public const int AA                = 6;
    public const int AAA               = 7;
    public const int S                 = 8;
    public const int SS                = 9;
    public const int SSS               = 10;
    public const int R                 = 11;
    public const int RR                = 12;        
    public const int RRR               = 13;        
	public const int XXX			   = 999;
};
