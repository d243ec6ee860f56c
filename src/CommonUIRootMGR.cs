/*
 * Persistent singleton holding the Transform that common UI is parented under.
 */
using UnityEngine;
using UnityHelper;

[Persistent(true)]
public class CommonUIRootMGR : MonoSingleton<CommonUIRootMGR>
{
    [Header("Common UI Root Parent Transform")]
    public Transform RootTransform;
}
