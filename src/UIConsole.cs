/*
 * Shows text in a label and flips its own GameObject's visibility on each Toggle call.
 */
using UnityEngine;

public sealed class UIConsole : MonoBehaviour
{
    [SerializeField]
    private UILabel label;

    public void Toggle()
    {
        base.gameObject.SetActive(!base.gameObject.activeSelf);
    }

    public string Message
    {
        set
        {
            label.text = value;
        }
    }
}
