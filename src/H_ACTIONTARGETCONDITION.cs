/*
 * Lays out condition codes as byte fields read with MASK_TYPE, MASK_PARAM and MASK_SELECT. The
 * PARAM_ codes are 1 to 8 shifted left by 8. For example, PLAYER_WHO_HAVE_MOST | PARAM_MONEY =
 * 1537; 1537 & 255 = 1 and 1537 & 65280 = 1536.
 */
using UnityEngine;

public class H_ACTIONTARGETCONDITION {
    
	public const int NONE  = 0;
	public const int PLAYER_WHO_HAVE_MOST  = 1;
	public const int PLAYER_ACTIVE  = 2;
	public const int PLAYER_WITH_INDEX  = 3;
	public const int PLAYER_WITH_NEXT_TO_ACTIVE_PLAYER  = 4;
	public const int PLAYER_WHO_HAVE_LEAST  = 5;

	public const int PARAM_HOTEL  = 256;
	public const int PARAM_VILLA  = 512;
	public const int PARAM_BUILDINGS  = 768;
	public const int PARAM_LANDMARK  = 1024;
	public const int PARAM_LAND  = 1280;
	public const int PARAM_MONEY  = 1536;
	public const int PARAM_ASSET  = 1792;
	public const int PARAM_CITY  = 2048;

	public const int SELECT_ANY  = 65281;
	public const int SELECT_BY_ORDER  = 130562;

	public const int MASK_TYPE  = 255;
	public const int MASK_PARAM  = 65280;
	public const int MASK_SELECT  = 16711680;
};
