/// <summary>
/// Numbered kinds of stage clear grade conditions, running from TYPE_STAGECLEAR at 0 up to
/// TYPE_DESTROY_BLOCK_ARRIVALCITY at 23.
/// </summary>
public class H_CLEARGRADE
{
    /// <summary>
    /// These are plain sequential codes, not bit flags, so each value stands alone and 0 is a real
    /// kind rather than an empty value.
    /// </summary>
    public const int TYPE_STAGECLEAR                = 0;
    public const int TYPE_CAPITALACQUISITION        = 1;
    public const int TYPE_TURNSAVE                  = 2;
    public const int TYPE_BUY_BLOCK                 = 3;
    public const int TYPE_BUILD_LANDMARK            = 4;
    public const int TYPE_GRADE                     = 5;
    public const int TYPE_GOLDKEY                   = 6;
    public const int TYPE_PRISON                    = 7;
    public const int TYPE_BANKRUPT                  = 8;
    public const int TYPE_SOCIALFUNDPAY             = 9;
    public const int TYPE_STEALCITY                 = 10;
    public const int TYPE_GET_SALLARY               = 11;
    public const int TYPE_SOCIALFUNDGET             = 12;
    public const int TYPE_ATTRACTION                = 13;
    public const int TYPE_DOUBLE                    = 14;
    public const int TYPE_SHUTTLE                   = 15;
    public const int TYPE_COLOR                     = 16;
    public const int TYPE_ARRIVALCITY               = 17;
    public const int TYPE_DESTROY_BLOCK             = 18;
    public const int TYPE_MONOPOLY_COLOR            = 19;
    public const int TYPE_VISIT_BLOCK               = 20;
    public const int TYPE_BUY_ALL_TARGET_BLOCK      = 21;
    /// <summary>
    /// The sequence skips 22: TYPE_BUY_ALL_TARGET_BLOCK is 21 and this one is 23, so no constant
    /// here has the value 22.
    /// </summary>
    public const int TYPE_DESTROY_BLOCK_ARRIVALCITY = 23;
};
