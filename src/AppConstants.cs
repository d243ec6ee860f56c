/// <summary>
/// Constants of the application.
/// </summary>
public static class AppConstants
{
    /// <summary>
    /// The growth guide step kept in UserAccount.ThisResultGame.Guide; STEP_NONE (0) when no
    /// guide waits to be shown.
    /// </summary>
    public enum GuideTutorialStep
    {
        STEP_NONE = 0,
    }
}
