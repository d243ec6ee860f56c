/*
 * Write-only property that forwards text to the serialized message label.
 */
using UnityEngine;

public sealed class UI_NotifyMessage : MonoBehaviour
{
    [SerializeField]
    private UILabel messageLabel;

    public string Message
    {
        set
        {
            messageLabel.text = value;
        }
    }
}
