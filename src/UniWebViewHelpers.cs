using UnityEngine;

/// <summary>
/// The face direction of <see cref="UniWebView"/> on full screen mode.
/// </summary>
public enum UniWebViewOrientation
{
    /// <summary>
    /// Portrait mode.
    /// </summary>
    Portrait,
    /// <summary>
    /// Landscape mode.
    /// </summary>
    LandScape
}

/// <summary>
/// The edge which a transition will be start form.
/// </summary>
public enum UniWebViewTransitionEdge
{
    /// <summary>
    /// No transition effect.
    /// </summary>
    None,
    /// <summary>
    /// The top edge of the screen.
    /// </summary>
    Top,
    /// <summary>
    /// The left edge of the screen.
    /// </summary>
    Left,
    /// <summary>
    /// The bottom edge of the screen.
    /// </summary>
    Bottom,
    /// <summary>
    /// The right edge of the screen.
    /// </summary>
    Right
}
