/*
 * Holds a set of LandOwnerTag digit displays and a label. Init stores the number, writes it into
 * the tag chosen by the digit count ComUtils.GetDigits returns, and activates only that tag.
 */
#region Using Directives

using UnityEngine;

#endregion


public sealed class LandOwnerTagController : MonoBehaviour {
	#region Private Data Member

	[SerializeField]
	private UILabel label;
	[SerializeField]
	private LandOwnerTag[] digits;
	private int number = -1;

	#endregion
	
	#region Public Method

	public void Init(int number = 1)
	{
		this.number = number;

		// For zero or negative numbers, or an empty tag array, the tags are left as they were,
		// though Rate still returns the new number.
		if (this.number > 0 && digits.Length > 0)
		{
			int index = ComUtils.GetDigits(this.number) - 1;
			digits[index].SetNumber(this.number);

			Reset(index);
		}
	}

	#endregion

	#region Private Method

	private void Reset(int index)
	{
		if (digits.Length > 0)
		{
			for (int i = 0; i < digits.Length; ++i)
			{
				LandOwnerTag go = digits[i];

				if (go == null)
				{
					continue;
				}

				if (i == index)
				{
					go.gameObject.SetActive(true);
				}
				else
				{
					go.gameObject.SetActive(false);
				}
			}
		}
	}

	#endregion


	#region Public Property

	public string Label
	{
		set
		{
			if (label == null)
				return;

			label.text = value;
		}
	}
    
	public int Rate
	{
		get { return number; }
	}


	#endregion
}
