/*
 * Animation-event hook that stops the camera from following immediately.
 */
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public class EventAnimCallback : MonoBehaviour 
{
    public void OnZoomOutCallback()
    {
        SingletonGO<CamMGR>.Instance.UnFollowiImmediate();
    }
}
