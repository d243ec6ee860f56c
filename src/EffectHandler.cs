/*
 * Turns effect objects on or off by index. The index picks a name from EffectList, and Find looks
 * that name up under this transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectHandler : MonoBehaviour {


	public List < string >				EffectList;
	public List < Transform >			TrEffectList;

	public void SetEffect ( int _id )
	{
		Set(_id, true);
	}


	public void UnsetEffect ( int _id )
	{
		Set(_id, false);
	}


    private void Set ( int _id, bool _bOn )
	{ 
		// Ids at or past the list end, a null list or a name that Find can't resolve are ignored
		// silently.
		if ( EffectList == null || EffectList.Count <= _id)
			return;

		Transform trEffect = transform.Find( EffectList[_id] );

		if (trEffect == null)
			return;
		trEffect.gameObject.SetActive( _bOn);
	}
};
