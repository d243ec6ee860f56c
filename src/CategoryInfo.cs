/*
 * Bundles icon, label and object references, serialized so Unity can assign them.
 */
using UnityEngine;

[System.Serializable]
public sealed class CategoryInfo
{
    public UISprite Icon = null;
    public UILabel  Name = null;
    public GameObject New = null;
}
