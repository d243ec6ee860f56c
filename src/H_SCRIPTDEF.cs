/// <summary>
/// Holds script definition codes: 0 and 1 for the tutorial and story types, 2 to 11 for land kinds,
/// 12 for the out-of-game type and 13 to 26 for UI screens.
/// </summary>
public class H_SCRIPTDEF
{
	public const int TYPE_TUTORIAL = 0;
	
	public const int TYPE_STORY = 1;
	
	public const int LAND_EMPTYCITY = 2;
	
	public const int LAND_PRISON = 3;
	
	public const int LAND_GOLDKEY = 4;
	
	public const int LAND_SPACETRIP = 5;
	
	public const int LAND_STARTPOINT = 6;
	
	public const int LAND_SOCIALFUNDPAY = 7;
	
	public const int LAND_SOCIALFUNDGET = 8;
	
	public const int LAND_BASE = 9;
	
	public const int LAND_MART = 10;
	
	public const int LAND_ENERGY = 11;
	
	public const int TYPE_OUTGAME = 12;
	
	public const int UI_LOBBY = 13;
	
	public const int UI_STAGESELECT = 14;
	
	public const int UI_OWNERCARD = 15;
	
	public const int UI_MAILBOX = 16;
	
	public const int UI_CHARACTERCREATION = 17;
	
	public const int UI_CHARACTERINFORMATION = 18;
	
	public const int UI_CHANCECARDENCHANT = 19;
	
	public const int UI_CHANCECARDTRADE = 20;
	
	public const int UI_STARTEVENT = 21;
	
	public const int UI_SUDDENEVENT = 22;
	
	public const int UI_CHARACTERUPGRADE = 23;
	
	public const int UI_CHARACTERMIX = 24;
	
	public const int UI_CHARACTERSELL = 25;
	
	public const int UI_DICEWEARING = 26;
	
	/// <summary>
	/// LAND_ENEMY repeats 26, the value of UI_DICEWEARING, so comparing a value to 26 cannot tell
	/// them apart, and the two cannot both be case labels in one switch.
	/// </summary>
	public const int LAND_ENEMY = 26;
}
