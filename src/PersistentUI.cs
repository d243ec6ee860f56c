/*
 * Keeps a UIRoot reachable across scenes and forwards scale-mode changes to it. If none is
 * assigned, it falls back on awake to this object's own UIRoot.
 */
using UnityHelper;
using UnityEngine;

[Persistent(true)]
public sealed class PersistentUI : MonoSingleton<PersistentUI>
{
    [SerializeField]    private UIRoot          root = null;
    [SerializeField]    private GameObject      frameObject = null;

    public bool VisibleFrame
    {
        // Write-only, and frameObject must be assigned before it is set.
        set { frameObject.SetActive(value); }
    }

    protected override void OnAwake()
    {
        if (root == null)
        {
            root = GetComponent<UIRoot>();
        }
    }

    public void UpdateScaleMode(AppMGR.UIScaleMode scaleMode)
    {
        if (root != null)
        {
            root.UpdateScaleMode(scaleMode);
        }
    }
}
