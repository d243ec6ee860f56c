/*
 * Names six building style codes, 1 through 6; zero has no name.
 */
using UnityEngine;

public class H_BUILDINGSTYLE {
    
	public const int ECONOMY_CUR  = 1;
	public const int WAR_MODERNEUR  = 2;
	public const int ECONOMY_COLUMBUS  = 3;
	public const int STORY_CLEO  = 4;
	public const int ECONOMY_CUR_MUDO  = 5;
	public const int ECONOMY_CUR_CHINA  = 6;
};
