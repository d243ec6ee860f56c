/*
 * Unity component whose trigger-enter handler is empty, so colliders entering it cause nothing.
 */
using UnityEngine;

public class DicePlane : MonoBehaviour {

	void OnTriggerEnter(Collider _col)
	{
	}


};
