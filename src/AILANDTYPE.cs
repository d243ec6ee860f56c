/*
 * Defines twelve public integer constants, 1 through 12, that name kinds of land; zero has no
 * name.
 */
using UnityEngine;

	

public class AILANDTYPE {
    /// <summary>
    /// These owner codes, 1 to 3, are not the 110 to 112 that H_AI uses for its owner codes.
    /// </summary>
    public const int OWNER_ME = 1;
	public const int OWNER_OTHER = 2;
	public const int OWNER_NONE = 3;
	public const int START_POINT = 4;
	public const int MUISLAND = 5;
	public const int GOLDKEY = 6;
	public const int FUND_PAY = 7;
	public const int FUND_GET = 8;
	public const int SPACETRIP = 9;
	public const int DANGER = 10;
	public const int BASE = 11;
	public const int MISSION = 12;
};
