/*
 * Names five achievement category codes, 1 through 5; zero has no name.
 */
using UnityEngine;

public class H_ACHIEVEMENT_PART {
    
	public const int ACHIEVE_PART_GROW  = 1;
	public const int ACHIEVE_PART_PVP  = 2;
	public const int ACHIEVE_PART_CHALLENGE  = 3;
	public const int ACHIEVE_PART_STORY  = 4;
	public const int ACHIEVE_PART_SOCIAL  = 5;
};
