// Stand-in for Crosstales' File Browser (Crosstales.FB, a native file dialog for Unity). This player
// opens no dialog: OpenSingleFile returns an empty string, as the plugin does when nothing is chosen.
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
        public static string OpenSingleFile(string title, string directory, params ExtensionFilter[] extensions)
        {
            return string.Empty;
        }
    }
}
