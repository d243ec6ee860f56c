/// <summary>
/// Layers the UI sets by number. UI_PAIR is 17, the layer the code gives the popups it opens over
/// another screen's own popups (the rematch popups of the result screens).
/// </summary>
public enum UILayerList
{
    UI_PAIR = 17,
}
