/*
 * Names two AI pattern codes, 1 and 2; zero has no name.
 */
using UnityEngine;

public class H_AIPATTERN {
    
	public const int FORCE_DICE  = 1;
	public const int PATTERN  = 2;
};
