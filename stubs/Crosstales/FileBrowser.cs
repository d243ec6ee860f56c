// Stand-in for Crosstales' File Browser (Crosstales.FB, a native file dialog for Unity). This player
// draws no dialog: the file the player picks is the path typed on the host (`pick PATH`, kept in Picked);
// OpenSingleFile returns it once, or an empty string, as the plugin does when nothing is chosen.
namespace Crosstales.FB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class FileBrowser
    {
        /// <summary>The file the player picks in the next dialog (the host's `pick PATH`).</summary>
        public static string Picked;

        public static string OpenSingleFile(string title, string directory, params ExtensionFilter[] extensions)
        {
            string path = Picked ?? string.Empty;
            Picked = null;
            return path;
        }
    }
}
