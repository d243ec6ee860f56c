/*
 * Defines four integer option codes, 1 through 4; zero has no name.
 */
using UnityEngine;

	

public class AIOPTIONTYPE {
    public const int MONEY_UP = 1;
	public const int MONEY_DOWN = 2;
	public const int COUNT_OF_OTHER_PLAYER_OWNER_LAND = 3;
	public const int DIFF_TOLL  = 4;
};
