/*
 * Sets a face texture chosen by index from Textures on the character's renderer. When
 * faceMaterialIndex is set, it edits that slot through materials, which gives this renderer its
 * own instances. At -1, it edits every shared material equal to FaceMaterial, which changes the
 * asset for all renderers using it.
 */
using UnityEngine;


public sealed class CharAnimController : MonoBehaviour
{
	private Renderer  meshRenderer;


	//----------------------------------------
	public Transform TrRenderer;
	public Material	FaceMaterial;
	public Texture[] Textures;
	
	[SerializeField]
	private int faceMaterialIndex  = -1;

	void Start()
	{
		if(TrRenderer != null)
		    meshRenderer = TrRenderer.GetComponent<Renderer>();

	}
	
	public void SetFaceAnim(int _id)
	{	
		// A null Textures array or an index outside it leaves the face unchanged.
		if(Textures == null || (_id < 0 || _id >= Textures.Length))
			return;

		if (faceMaterialIndex != -1)
		{
			if (meshRenderer == null || meshRenderer.materials.Length == 0)
				return;
			
			// The loop only writes the slot at faceMaterialIndex; an index past the end of the
			// array changes nothing.
			for (int i = 0; i < meshRenderer.materials.Length; i++)
			{
				if (i == faceMaterialIndex)
				{
					meshRenderer.materials[i].mainTexture = Textures[_id];
					break;
				}
			}
		}
		else
		{
			if (meshRenderer == null || meshRenderer.sharedMaterials.Length == 0)
				return;
			
			for (int i = 0; i < meshRenderer.sharedMaterials.Length; i++)
			{
				if (meshRenderer.sharedMaterials[i] == FaceMaterial)
				{
					meshRenderer.sharedMaterials[i].mainTexture = Textures[_id];
				}
			}
		}
	}
}
