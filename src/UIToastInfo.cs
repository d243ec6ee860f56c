/*
 * Sets the text of one label through a write-only property.
 */
using UnityEngine;

public sealed class UIToastInfo : MonoBehaviour
{
    [SerializeField]
    private UILabel label;

    public string Text
    {
        set
        {
            label.text = value;
        }
    }
}
