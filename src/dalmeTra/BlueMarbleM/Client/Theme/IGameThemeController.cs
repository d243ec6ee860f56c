namespace dalmeTra.BlueMarbleM.Client.Theme
{
    /// <summary>
    /// A receiver of the game theme, listed with GameThemeControllerManager: it turns a theme into
    /// theme actions (Apply), takes each action's result back (ApplyResult) and can go back to its
    /// default look (Default).
    /// </summary>
    public interface IGameThemeController
    {
        void Register();
        void Unregister();
        void Default();
        bool Apply(GameTheme theme, out GameThemeAction.Argument[] arguments);
        void ApplyResult(GameThemeAction.Result result);
        GameTheme CurrentTheme { get; }
    }
}
