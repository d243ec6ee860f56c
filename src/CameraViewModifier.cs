/*
 * Once, at Start, fits the assigned camera's rendering to the device safe area through Config.
 */
using UnityEngine;

public sealed class CameraViewModifier : MonoBehaviour
{
    public Camera camera;

    void Start()
    {
        Config.AdjustCameraRenderSpaceToSafeArea(camera);
    }
}
