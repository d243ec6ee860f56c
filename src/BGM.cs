/*
 * Names thirteen background music codes, 0 through 12. TITLE is 0, and every other code carries a
 * BGM_ prefix.
 */
using UnityEngine;

	

public class BGM {
    public const int TITLE = 0;
	public const int BGM_LOBBY = 1;
	public const int BGM_COLOSSEUM = 2;
	public const int BGM_EASTERISLAND = 3;
	public const int BGM_PYRAMID = 4;
	public const int BGM_ATLANTIS = 5;
	public const int BGM_ROYALTOMB = 6;
	public const int BGM_HALLOFFAME = 7;
	public const int BGM_STORY_1 = 8;
	public const int BGM_CHALLENGE_HERO = 9;
	public const int BGM_CHALLENGE_1 = 10;
	public const int BGM_CHALLENGE_2 = 11;
	public const int BGM_CHALLENGE_COLLABO_MUDO = 12;
};
