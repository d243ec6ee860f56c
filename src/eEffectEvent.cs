/// <summary>
/// Two effect events: rendering on, value 0, or off, value 1.
/// </summary>
public enum eEffectEvent
{
    RenderOn,
    RenderOff,
}
