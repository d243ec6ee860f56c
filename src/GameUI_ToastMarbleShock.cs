/*
 * Resizes the title sprite to its pixel-perfect size each time it's enabled.
 */
using UnityEngine;

public sealed class GameUI_ToastMarbleShock : MonoBehaviour {

    public UISprite uiSpriteTitle;

    private void OnEnable()
    {
        if (uiSpriteTitle != null)
        {
            uiSpriteTitle.MakePixelPerfect();
        }
    }

}
