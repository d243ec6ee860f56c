/*
 * Assigns a configured material to a UI2DSprite once at Start, and does nothing when no sprite is
 * set.
 */
using UnityEngine;

public sealed class UI2DSpriteMaterial : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite ui2dSprite;
    [SerializeField]
    private Material material;

    private void Start()
    {
        if (ui2dSprite != null)
        {
            ui2dSprite.material = material;
        }
    }
}
