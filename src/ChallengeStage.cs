/*
 * A stage kind with no behavior beyond BaseStage's parameterless construction.
 */
using UnityEngine;

public class ChallengeStage : BaseStage
{
	public ChallengeStage() : 
		base()
	{

	}
}
