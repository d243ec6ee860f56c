/*
 * Places a front-of-block object by the board line its land block sits on: Initialize asks LandMGR
 * for the block's line count, finds the serialized TransformByLine entry with that lineNumber, and
 * applies that entry's local position and Euler rotation.
 */
#region Using Directives

using System.Linq;
using UnityEngine;
#endregion

public sealed class FrontBlockObject : MonoBehaviour
{
	#region Public Data Member

	public TransformByLine[] transformByLines;

	#endregion

	#region Public Method

	public void Initialize (CBlock landBlock)
	{
		int lineCount = SingletonGO<LandMGR>.Instance.GetLineCount (landBlock);

		// A count of zero or less, or no entry with a matching lineNumber, leaves the transform as
		// it was.
		if (lineCount <= 0)
		{
			return;
		}

		TransformByLine transformByLine = GetTransformByLine (lineCount);

		if (transformByLine == null)
		{
			return;
		}

		transform.SetLocalPosition (transformByLine.localPosition);
		transform.SetLocalRotation (transformByLine.localAngleEuler);
	}

	#endregion

	#region Private Method

	private TransformByLine GetTransformByLine (int lineNumber)
	{
		return transformByLines.FirstOrDefault (target => target.lineNumber == lineNumber);
	}

	#endregion



	[System.Serializable]
	public sealed class TransformByLine
	{
		#region Public Data Member

		public int lineNumber;
		public Vector3 localPosition;
		public Vector3 localAngleEuler;

		#endregion
	}
}
