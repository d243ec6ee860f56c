/*
 * Applies one alpha to every active UILabel and UISprite on this object and its children. It does
 * this once in Awake and again whenever the alpha field changes, so widgets added later are
 * updated only on the next change.
 */
using UnityEngine;

public class GandaAlpha : MonoBehaviour 
{
    public float alpha = 1.0f;
	private float tempAlpha = -999f;
	
	void Awake()
    {
        var labels = gameObject.transform.GetComponentsInChildren<UILabel>();
        var sprs = gameObject.transform.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < labels.Length; i++)
            labels[i].alpha = alpha;
        for (int i = 0; i < sprs.Length; i++)
            sprs[i].alpha = alpha;

        tempAlpha = alpha;
    }
	
	void Update()
    {
		// Comparing against the last applied value avoids searching the children every frame.
		if(tempAlpha != alpha)
		{
	        var labels = gameObject.transform.GetComponentsInChildren<UILabel>();
	        var sprs = gameObject.transform.GetComponentsInChildren<UISprite>();
	        for (int i = 0; i < labels.Length; i++)
	            labels[i].alpha = alpha;
	        
			for (int i = 0; i < sprs.Length; i++)
	            sprs[i].alpha = alpha;
	
	        tempAlpha = alpha;
		}
	}
}
