/// <summary>
/// The game theme saved with the resources: GENERAL is the plain theme, with no theme data.
/// </summary>
public enum eGameTheme
{
    GENERAL = 0,
}
