using System.Collections.Generic;

namespace dalmeTra.BlueMarbleM.Client.Data
{
    /// <summary>
    /// The Theme table: one row per game theme, naming its BGM, title image, lobby theme and
    /// loading image. A row is also kept as JSON in PlayerPrefs ("GameThemeData") between runs.
    /// </summary>
    [ResourceData("Theme")]
    public class ThemeDataTable : BaseResourceData<List<ThemeDataTable.Data>>
    {
        [System.Serializable]
        public class Data
        {
            public int ThemeIdx;
            public bool IsDefaultTheme;
            public string BGM;
            public string TitleImg;
            public string Lobby;
            public string LoadingImg;
        }

        public ThemeDataTable(string name) : base(name, typeof(ThemeDataTable)) { }

        /// <summary>
        /// Returns the row with this ThemeIdx, or null.
        /// </summary>
        public Data Get(int themeIdx)
        {
            return Value.Find(item => item.ThemeIdx == themeIdx);
        }
    }
}
