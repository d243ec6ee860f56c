/*
 * Defines the effect event kinds and a component holding body transforms, whose event and
 * activation methods have empty bodies.
 */
using UnityEngine;

public enum eEffectEvent
{
	Idle,
	Bad,
	Good,
	Reset,

	Max
}

public class EffectBase : MonoBehaviour {
    
	public Transform[] TrBody;
 
	public void SetEvt( eEffectEvent _evt )
	{
	}

	public void SetActive ( int _idx )
	{
	} 

	public void SetInactive ( int _idx )
	{
	} 
};
