/*
 * One entry in the server list: it shows a server name, lights its own highlight when clicked, and
 * forwards the click to the owning picker. Highlight is write-only and is set off at Awake.
 */
using UnityEngine;

public sealed class UIServerItem : MonoBehaviour
{
    [SerializeField]
    private UISelectServer observer;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private GameObject highlight;

    private void Awake()
    {
        this.Highlight = false;
    }

    public void Set(string name)
    {
        nameLabel.text = name;
        ServerName = name;
    }

    /// <summary>
    /// Invoked through NGUI's OnClick message.
    /// </summary>
    private void OnClick()
    {
        highlight.SetActive(true);
        observer.OnItemClick(this);
    }

    public string ServerName
    {
        get;
        private set;
    }

    public bool Highlight
    {
        set
        {
            highlight.SetActive(value);
        }
    }
}
