/*
 * Gives other code the popup's character texture through GetTexture.
 */
using UnityEngine;

public class UI_MailGetCharPopup : MonoBehaviour
{
    public UITexture character_texture;

    public UITexture GetTexture()
    {
        return character_texture;
    }
}
