#region Using Directives

using System;
using UnityEngine;

#endregion

/// <summary>
/// Shows a number by putting one digit texture per renderer slot.
/// </summary>
public sealed class LandOwnerTag : MonoBehaviour {
	#region Enum

	public enum Type
	{
		ONE_DIGIT = 0,
		TWO_DIGIT,
		THREE_DIGIT,
	}

	#endregion



	#region Private Data Member

	[SerializeField]
	private LandOwnerTag.Type type;
	[SerializeField]
	private Renderer[] renderers;

	#endregion

	#region Public Method

	/// <summary>
	/// Peels digits from the lowest place upward; zero or negative numbers set nothing.
	/// </summary>
	public void SetNumber(int number)
	{
		int count = 0;
		while (number > 0)
		{
			int rest = number % 10;
			string textureKey = string.Format("number_{0}", rest);
			string path = UnityHelper.Utility.CombinePath("textures", textureKey);

			Texture texture = UnityHelper.ResourceManager.Load<Texture>(path, false, string.Empty);

			// Each digit is written to every renderer from its slot to the end, so a later, higher
			// digit overwrites the lower slots. For 42: slots 0 and up get "2", then slots 1 and
			// up get "4".
			for (int rendererIndex = count; rendererIndex < renderers.Length; rendererIndex++)
			{
				Renderer renderer = renderers[rendererIndex];

				if (renderer == null)
				{
					continue;
				}

				for (int materialIndex = 0; materialIndex < renderer.materials.Length; materialIndex++)
				{
					Material material = renderer.materials[materialIndex];

					if (material == null)
					{
						continue;
					}

					material.mainTexture = texture;
				}
			}

			number /= 10;
			count++;
		}
	}

	#endregion
}
