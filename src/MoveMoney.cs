/*
 * Returns the world position of a serialized center transform by index, or Vector3.zero when the
 * array is null or the index is past its end.
 */
#region Using Directives

using UnityEngine;

#endregion

public class MoveMoney : MonoBehaviour
{
	#region Private Data Member

	[SerializeField]
	private Transform[] centerPositions;

	#endregion

	#region Public Method

	public Vector3 GetCenterPosition(int index)
	{
		if (centerPositions == null || index >= centerPositions.Length)
		{
			return Vector3.zero;
		}

		return centerPositions[index].position;
	}

	#endregion
}
