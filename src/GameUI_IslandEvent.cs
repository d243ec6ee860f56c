/*
 * A MonoBehaviour with only an empty public constructor and no behaviour.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class GameUI_IslandEvent : MonoBehaviour {
	
	public GameUI_IslandEvent() { }
	
}
