/// <summary>
/// Moments an event can fire, as bit flags: EF_NONE is 0 and each other constant takes one bit, so
/// several can be OR-ed into one mask.
/// </summary>
public class H_EVENTFIRE_DEF {
	public const int	EF_NONE							= 0;
	public const int	EF_CREATE						= (1 << 0);
	public const int	EF_START						= (1 << 1);
	public const int	EF_BEFORE_DICE					= (1 << 2);
	public const int	EF_DICE							= (1 << 3);
	public const int	EF_VISIT						= (1 << 4);
	public const int	EF_BATTLE						= (1 << 5);
	public const int	EF_PAY							= (1 << 6);
	public const int	EF_BUY							= (1 << 7);
	public const int	EF_TAKEOVER						= (1 << 8);
	public const int	EF_CHANCECARD					= (1 << 9);
	public const int	EF_TURNEND						= (1 << 10);
	public const int	EF_SPACESHIP					= (1 << 11);
	public const int	EF_DESTROY_BUILD				= (1 << 12);
	/// <summary>
	/// This is the highest bit used, bit 13 (8192).
	/// </summary>
	public const int	EF_ROB_MONEY					= (1 << 13);
};
