/*
 * Each frame shows the statue model while no player stands on the assigned land block, and hides
 * it while one does.
 */
#region Using Directives

using UnityEngine;

#endregion

public sealed class LandBlockObjectHeroStatue : MonoBehaviour
{
	#region Public Data Member

	[HideInInspector]
	public CBlock landBlock;

	#endregion

	#region Private Method

	void Awake()
	{
	}

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		UpdateDisplayStatue();
	}

	private void UpdateDisplayStatue()
	{
		if (landBlock == null)
		{
			return;
		}

		if (!landBlock.ExistPlayerOnTheLandBlock)
		{
			// The activeSelf checks skip SetActive when the state already matches; with no
			// landBlock nothing changes.
			if (!model.activeSelf)
			{
				model.SetActive(true);
			}
		}
		else
		{
			if (model.activeSelf)
			{
				model.SetActive(false);
			}
		}
	}

	#endregion

	[SerializeField]
	private GameObject model;
}
