// Stands in for the Unity engine: the namespaces that some files name in a `using` (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.Rendering, UnityEngine.Assertions), with the one member of
// each that they need nothing of beyond the namespace itself.
namespace UnityEngine.UI
{
    /// <summary>The stage of a canvas rebuild (Unity UI).</summary>
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The events an EventTrigger answers (Unity's event system).</summary>
    public enum EventTriggerType
    {
        PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6,
        Scroll = 7, UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12,
        BeginDrag = 13, EndDrag = 14, Submit = 15, Cancel = 16
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine.Assertions
{
    // Assertions are compiled out of a release player (UNITY_ASSERTIONS is not defined).
    public static class Assert { }
}
